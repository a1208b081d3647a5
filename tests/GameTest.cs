using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine and PlayerPrefs, with the example's scenes, and reads what was printed.</summary>
public abstract class GameTest : IDisposable
{
	static GameTest()
	{
		Scenes.Register();
	}

	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Engine.Reset();
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected string Output => output.ToString();

	/// <summary>Loads the scene and runs its first frame.</summary>
	protected static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		Wait(2 * Program.Frame);
	}

	/// <summary>Opens the play scene and starts the level through the selection panel, past its intro.</summary>
	protected static void Play(int level)
	{
		Load("GamePlay");
		Program.Click("LevelSelection", "SelectLevel", level);
		Program.Click("GameManager", "SkipIntro");
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static void Wait(float seconds)
	{
		Program.Wait(seconds);
	}
}
