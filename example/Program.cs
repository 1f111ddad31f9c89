// The host's part: what Unity and the player do. It loads the "Main" scene, then reads one command a
// line and runs a frame after each; at the end of input it saves PlayerPrefs, as Unity does on quit.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Set before the scene loads, so scripts that read Application.platform from their first Awake on
// see Android instead of the WindowsEditor default.
Application.platform = RuntimePlatform.Android;
Scenes.Register ();
SceneManager.LoadScene ("Main");
// This first frame runs the new scene's Start methods before any command is read.
EngineLoop.Frame (Scenes.FrameSeconds);

string line;
while ((line = Console.ReadLine ()) != null) {
	// A line splits into at most three words, and in the default case the third keeps the rest of
	// the line: "Foo Bar a b" sends Bar with the argument "a b".
	var words = line.Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) continue;
	try {
		switch (words[0]) {
		case "wait":
			// Frames in real time: the ad retry timer reads the clock.
			for (float t = 0; t < float.Parse (words[1], CultureInfo.InvariantCulture); t += Scenes.FrameSeconds) {
				Thread.Sleep ((int)(Scenes.FrameSeconds * 1000));
				EngineLoop.Frame (Scenes.FrameSeconds);
			}
			break;
		case "back":
			Input.Press (KeyCode.Escape);
			break;
		case "drag":
			var content = MainManager.Instance.roleCreate.transform;
			// Only x is moved. On the next frame ScrollMoveCenter snaps to the nearest role: x =
			// -450 with spacing 200 rounds 2.25 to 2, which gives role 3 at x = -400.
			content.localPosition = new Vector3 (float.Parse (words[1], CultureInfo.InvariantCulture), content.localPosition.y, 0);
			MainManager.Instance.ScrollMoveCenter.GetComponent<ScrollMoveCenter> ().IsMove = true;
			break;
		case "trigger":
			GameObject.Find (words[1]).GetComponent<MoveObstacle> ().IsTrigger = true;
			break;
		case "show":
			Console.WriteLine ("scene " + SceneManager.GetActiveScene ().name);
			foreach (var root in SceneManager.GetActiveScene ().GetRootGameObjects ()) Show (root.transform, "");
			break;
		default:
			var target = GameObject.Find (words[0]);
			if (target == null) Console.WriteLine ("no object " + words[0]);
			else target.SendMessage (words.Length > 1 ? words[1] : "", words.Length > 2 ? words[2] : null);
			break;
		}
	} catch (Exception e) {
		Console.WriteLine (e.Message);
	}
	// A frame follows every line, failed ones too, so each command's effects settle before the
	// next command.
	EngineLoop.Frame (Scenes.FrameSeconds);
}
PlayerPrefs.Save ();

static void Show (Transform t, string path)
{
	path += "/" + t.gameObject.name;
	var shown = t.gameObject.GetComponents<Component> ().Select (c => c switch {
		Text x           => "text \"" + x.text + "\"",
		Button x         => "interactable " + x.interactable,
		Image x          => "alpha " + x.color.a,
		CanvasGroup x    => "canvas alpha " + x.alpha,
		Animator x       => "animator " + x.state,
		AudioSource x    => "audio playing " + x.isPlaying + " volume " + x.volume + " mute " + x.mute,
		ParticleSystem x => "particle time " + x.time,
		GameManager x    => "currentMonsterName " + x.currentMonsterName,
		_                => null,
	}).Where (s => s != null);
	Console.WriteLine (path + (t.gameObject.activeSelf ? " active" : " inactive") + " at " + t.position + " " + string.Join (", ", shown));
	foreach (Transform child in t) Show (child, path);
}
