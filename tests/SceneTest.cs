using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Language;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// The shared setup: a first start with nothing saved, on an English Android device, the log kept.
public abstract class SceneTest
{
	protected readonly StringWriter log = new StringWriter ();

	protected SceneTest ()
	{
		PlayerPrefs.DeleteAll ();
		foreach (var type in new[] { typeof(UserDataManager), typeof(LanguageService) }) {
			type.GetField ("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		}
		PrironorSDK.GooglePlaySignOut ();
		ReplayManager.RecordState = false;
		Time.timeScale = 1;
		Application.platform = RuntimePlatform.Android;
		Environment.SetEnvironmentVariable ("LANG", "en_US.UTF-8");
		Scenes.Register ();
		Console.SetOut (log);
	}

	protected static MainManager Load (string scene = "Main")
	{
		SceneManager.LoadScene (scene);
		Frames (Scenes.FrameSeconds);
		return MainManager.Instance;
	}

	protected static void Frames (float seconds, bool realTime = false)
	{
		for (float t = 0; t < seconds; t += Scenes.FrameSeconds) {
			if (realTime) Thread.Sleep ((int)(Scenes.FrameSeconds * 1000));
			EngineLoop.Frame (Scenes.FrameSeconds);
		}
	}

	// What a tap on a button, or the platform's answer, sends; then a frame.
	protected static void Send (string method, object value = null)
	{
		GameObject.Find ("MainManager").SendMessage (method, value);
		Frames (Scenes.FrameSeconds);
	}

	protected static void Back ()
	{
		Input.Press (KeyCode.Escape);
		Frames (Scenes.FrameSeconds);
	}

	// Drags the carousel near the role's item and lets go.
	protected static void Drag (int roleId)
	{
		MainManager.Instance.roleCreate.transform.localPosition = new Vector3 (30 - (roleId - 1) * 200, 0, 0);
		MainManager.Instance.ScrollMoveCenter.GetComponent<ScrollMoveCenter> ().IsMove = true;
		Frames (Scenes.FrameSeconds);
	}

	// The product id that the unlock button asks the store for on a paid role.
	protected string ProductId (int roleId)
	{
		Drag (roleId);
		Send ("CharacterUnLock");
		var asked = Regex.Matches (log.ToString (), "purchase of (\\S+) refused");
		return asked[asked.Count - 1].Groups[1].Value;
	}

	protected static int Today ()
	{
		return TimeTools.ConvertDateTimeInt (DateTime.Now.Date);
	}
}
