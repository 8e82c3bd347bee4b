// Stand-in for the Parse client, which stands in for the game's cloud server: a cloud function call
// prints the function and its parameters and completes at once with an empty result.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace Parse
{
	public class ParseInstallation
	{
		static ParseInstallation mCurrent;

		/// <summary>This device's installation, made on first use.</summary>
		public static ParseInstallation CurrentInstallation
		{
			get
			{
				if (mCurrent == null) mCurrent = new ParseInstallation();
				return mCurrent;
			}
		}

		public Guid InstallationId { get; private set; }

		ParseInstallation()
		{
			InstallationId = Guid.NewGuid();
		}
	}

	public static class ParseCloud
	{
		/// <summary>Prints "ParseCloud: name(key=value, ...)" and returns a completed task whose result is
		/// a new T (or T's default when T has no parameterless constructor).</summary>
		public static Task<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
		{
			StringBuilder line = new StringBuilder("ParseCloud: ").Append(name).Append('(');
			if (parameters != null)
			{
				bool first = true;
				foreach (KeyValuePair<string, object> p in parameters)
				{
					if (!first) line.Append(", ");
					line.Append(p.Key).Append('=').Append(p.Value);
					first = false;
				}
			}
			Debug.Log(line.Append(')').ToString());
			T result = default(T);
			if (typeof(T).IsValueType || typeof(T).GetConstructor(Type.EmptyTypes) != null)
				result = (T)Activator.CreateInstance(typeof(T));
			return Task.FromResult(result);
		}
	}
}
