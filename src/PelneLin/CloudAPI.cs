/*
 * Starts two Parse Cloud Code functions, "schedulePush" and "setInActiveSession", on behalf of
 * this device's current Parse installation. Both methods read the installation id, log it, pack it
 * with their arguments into a parameter dictionary, and start the call asynchronously. Neither
 * method waits, and both attach a continuation that ignores the finished task. As a result,
 * callers get no result or completion signal.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using Parse;

namespace PelneLin {	
	public class CloudAPI {

		public const int PUSH_TYPE_DAILY_BONUS = 1;
		public const int PUSH_TYPE_TICKER_TIMER = 2;

		public const int INACTIVE_SESSION_START = 0;
		public const int INACTIVE_SESSION_RESET = 1;

		/// <summary>
		/// 60 minutes × 60 seconds × 1000 ms = 3,600,000 milliseconds.
		/// </summary>
		public const int ONE_HOUR_MILLIS = 3600000; // 3600000 => 1hour

		/// <summary>
		/// Continuation attached to every schedulePush call. It receives the completed task but
		/// reads nothing from it.
		/// </summary>
		private static Action<Task<Dictionary<string,object>>> OnSchduled = delegate (Task<Dictionary<string,object>> t) {
			return;
		};
		private static Action<Task<Dictionary<string,object>>> OnInactiveSessionSet = delegate (Task<Dictionary<string,object>> t) {
			return;
		};

		/// <summary>
		/// pushType is sent under the key "pushType" and matches the PUSH_TYPE_* constants above, 1
		/// or 2. millis is sent as "milliSeconds".
		/// </summary>
		public static void schedulePush(long millis, int pushType) {
			ParseInstallation installation = ParseInstallation.CurrentInstallation;
			string currentInstallation = installation.InstallationId.ToString();
			Debug.Log("Installation ID : "+currentInstallation);
			var _params = new Dictionary<string, object>
			{
				{"pushType", pushType},
			    {"currentInstallation", currentInstallation},
			    {"milliSeconds", millis}
			};
			ParseCloud.CallFunctionAsync<Dictionary<string, object>>("schedulePush", _params).ContinueWith(OnSchduled);
		}

		/// <summary>
		/// sessionState is sent under the key "isReset", so INACTIVE_SESSION_START sends 0 and
		/// INACTIVE_SESSION_RESET sends 1.
		/// </summary>
		public static void setInActiveSession(int sessionState) {
			ParseInstallation installation = ParseInstallation.CurrentInstallation;
			string currentInstallation = installation.InstallationId.ToString();
			Debug.Log("Installation ID : "+currentInstallation);
			var _params = new Dictionary<string, object>
			{
				{"currentInstallation", currentInstallation}, {"isReset", sessionState}
			};
			// ContinueWith returns at once, so this method exits before the cloud function has
			// run.
			ParseCloud.CallFunctionAsync<Dictionary<string, object>>("setInActiveSession", _params).ContinueWith(OnInactiveSessionSet);
		}

	}

}
