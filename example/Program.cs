using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Invector.CharacterController;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Plays Unity's part: registers the scenes, loads the first, runs frames of a fixed step and reads
/// typed commands, one a line, until "quit" or the end of input.
/// </summary>
public static class Program
{
	public const float Frame = 1f / 32;
	static readonly string[] prefs = { "UnlockLevels", "CurrentLevel", "isAdsoff", "ShowAdsNum", "ShowRate", "RateUs" };

	public static void Main()
	{
		Scenes.Register();
		SceneManager.LoadScene(0);
		Engine.Step(Frame);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) {
				continue;
			}
			Console.WriteLine("> " + line);
			try {
				if (!Command(word)) {
					return;
				}
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine("cannot read: " + line);
			}
		}
	}

	static bool Command(string[] word)
	{
		switch (word[0]) {
		case "wait": Wait(float.Parse(word[1])); break;
		case "click": Click(word[1], word[2], word.Skip(3).Select(w => (object)int.Parse(w)).ToArray()); break;
		case "touch": Touch(word[1], word.Length > 2 ? word[2] : "SpiderMan"); break;
		case "press": CrossPlatformInputManager.SetButtonDown(word[1]); break;
		case "axis": CrossPlatformInputManager.SetAxis(word[1], float.Parse(word[2])); break;
		case "jump": Ground(false); break;
		case "land": Ground(true); break;
		case "show": Show(); break;
		case "quit": return false;
		default: Console.WriteLine("unknown command: " + word[0]); break;
		}
		return true;
	}

	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) {
			Engine.Step(Frame);
		}
	}

	static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null) {
			Console.WriteLine("no active object " + name);
		}
		return found;
	}

	/// <summary>As a UI button's onClick: a public method of a script on the named object.</summary>
	public static void Click(string name, string method, params object[] args)
	{
		GameObject target = Find(name);
		if (target == null) {
			return;
		}
		Button button = target.GetComponent<Button>();
		if (button != null && !button.interactable) {
			Console.WriteLine(name + " is not interactable");
			return;
		}
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>()) {
			MethodInfo m = script.GetType().GetMethods().FirstOrDefault(x => x.Name == method && !x.IsStatic && x.GetParameters().Length == args.Length);
			if (m != null) {
				try {
					m.Invoke(script, args);
				} catch (TargetInvocationException e) {
					Console.WriteLine("Exception in " + method + ": " + e.InnerException);
				}
				return;
			}
		}
		Console.WriteLine(name + " has no " + method);
	}

	/// <summary>The other object, the player unless named, enters the object's trigger.</summary>
	public static void Touch(string name, string other = "SpiderMan")
	{
		GameObject a = Find(name), b = Find(other);
		if (a != null && b != null) {
			Engine.Touch(a, b);
		}
	}

	static void Ground(bool grounded)
	{
		GameObject player = Find("SpiderMan");
		if (player != null) {
			player.GetComponent<vThirdPersonController>().isGrounded = grounded;
		}
	}

	static void Show()
	{
		Console.WriteLine("scene " + Engine.ActiveScene + ", time " + Time.time + ", time scale " + Time.timeScale);
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy)) {
			var states = o.GetComponents<Component>().Where(c => c.ToString() != c.GetType().ToString()).Select(c => c.ToString()).Where(s => s != null);
			Console.WriteLine("  " + o.name + (states.Any() ? ": " + string.Join("; ", states) : ""));
		}
		Console.WriteLine("  PlayerPrefs: " + string.Join(", ", prefs.Select(k => k + " " + PlayerPrefs.GetInt(k))));
	}
}
