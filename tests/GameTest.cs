using System;
using System.IO;
using Billing;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from the scene the example builds, with empty saves, unpaid billing and fixed
// random draws, and drives it with the example's commands. Do returns what the game printed meanwhile and fails on
// any exception the game threw.
public abstract class GameTest
{
	protected GameTest()
	{
		BillingService.Reset();
		UnityEngine.Random.InitState(7);
		Capture(() => Scene.Build(null));
	}

	protected static string Do(params string[] lines)
	{
		return Capture(() =>
		{
			foreach (string line in lines)
			{
				Host.Execute(line);
			}
		});
	}

	static string Capture(Action action)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		string text = output.ToString();
		Assert.DoesNotContain("Exception", text);
		return text;
	}

	protected static GameManager Game { get { return GameManager.Instance; } }

	protected static NuttyPlayer Player { get { return GameManager.Instance.player; } }

	protected static GameManager.GameState Top { get { return MenuManager.Instance.NavigationStackPeek(); } }

	protected static T Shown<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	protected static GameObject Active(string name)
	{
		return Engine.FindActive(name);
	}
}
