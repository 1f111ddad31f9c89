// The host's scenes: the "Main" and "Game" scenes that the Unity editor would hold, built from the
// game's own classes with every field that the scripts read wired up.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Used both as the engine's frame step and, by the host's wait command, as the real sleep
	/// between frames.
	/// </summary>
	public const float FrameSeconds = 1f / 30;

	public static void Register ()
	{
		// LoadScene calls these by name, so a scene name without an entry here throws.
		SceneManager.sceneLoaders["Main"] = BuildMain;
		SceneManager.sceneLoaders["Game"] = BuildGame;
	}

	static GameObject Child (Transform parent, string name)
	{
		var child = new GameObject (name);
		child.transform.parent = parent;
		return child;
	}

	static void BuildMain ()
	{
		var canvas = new GameObject ("Canvas").transform;
		var main   = new GameObject ("MainManager").AddComponent<MainManager> ();
		// Each field gets an object of its kind named after it; an array gets two.
		foreach (var field in typeof(MainManager).GetFields ()) {
			var type = field.FieldType.IsArray ? field.FieldType.GetElementType () : field.FieldType;
			if (type == typeof(Font)) field.SetValue (main, new Font (field.Name));
			// RoleCreate is skipped because it is made at the end under the carousel's Content,
			// where its Start puts the role items.
			if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom (type) || type == typeof(RoleCreate)) continue;
			var items = Array.CreateInstance (type, field.FieldType.IsArray ? 2 : 1);
			for (int i = 0; i < items.Length; i++) {
				var item = Child (canvas, field.Name + (field.FieldType.IsArray ? i.ToString () : ""));
				// A Transform field takes the child's own transform, which its GameObject already
				// has, instead of adding a second one.
				items.SetValue (type == typeof(GameObject) ? item : type == typeof(Transform) ? item.transform : item.AddComponent (type), i);
			}
			field.SetValue (main, field.FieldType.IsArray ? items : items.GetValue (0));
		}
		main.ImgAudio.transform.localPosition     = new Vector3 (82, 0, 0);
		// The two halves start one reference width out to each side, at x = -640 and 640.
		main.StartBGLeft.transform.localPosition  = new Vector3 (-UserDataManager.width, 0, 0);
		main.StartBGRight.transform.localPosition = new Vector3 (UserDataManager.width, 0, 0);
		main.LanguageSetting.localPosition        = new Vector3 (0, -1136, 0);
		main.loadingLeft.SetActive (false);
		main.loadingRight.SetActive (false);
		main.AdMax.SetActive (false);
		main.MidautumnFestivalDiscount.SetActive (false);
		// ScrollMoveCenter.Update reads a Button on these two to set which one can be pressed.
		main.bot_choose.AddComponent<Button> ();
		main.bot_unlock.AddComponent<Button> ();
		foreach (var button in new[] { main.bot_choose, main.bot_unlock, main.button_unlockAllRole.gameObject, main.lookAdButton.gameObject }) {
			Child (button.transform, "Text").AddComponent<Text> ();
		}
		main.LackCoin.AddComponent<CanvasGroup> ().alpha    = 0;
		main.restoreTips.AddComponent<CanvasGroup> ().alpha = 0;
		main.ScrollMoveCenter.AddComponent<ScrollMoveCenter> ();
		main.roleCreate = Child (main.ScrollMoveCenter.transform, "Content").AddComponent<RoleCreate> ();

		// Named this way because ReplayManager's answers look the object up by this name.
		var callback = new GameObject ("PlatformCallback").AddComponent<PlatformCallback> ();
		callback.StartRecord = main.StartRecord;
		callback.StopRecord  = main.StopRecord;

		var music = new GameObject ("AudioManager");
		music.tag = "AudioManager";
		music.AddComponent<AudioSource> ();
		// AudioManager.Start mutes the AudioSource on its own object, so both go on this one.
		music.AddComponent<AudioManager> ();

		var localize = new GameObject ("Localize").AddComponent<Localize> ();
		localize.cn          = new[] { Child (localize.transform, "cn") };
		localize.en          = new[] { Child (localize.transform, "en") };
		localize.defaultShow = new[] { Child (localize.transform, "defaultShow") };
		localize.defaultShow[0].SetActive (false);
	}

	static void BuildGame ()
	{
		new GameObject ("GameManager").AddComponent<GameManager> ();
		foreach (var name in new[] { "Mouse", "Fish", "UFO" }) {
			var obstacle = new GameObject (name);
			obstacle.transform.localPosition = new Vector3 (10, 0, 0);
			obstacle.AddComponent<AudioSource> ();
			var move = obstacle.AddComponent<MoveObstacle> ();
			// The names let the host's trigger command find each obstacle with GameObject.Find.
			move.ObstacleName = name;
			move.Speed        = 2;
			move.Move         = new Vector3 (0, 5, 0);
		}
		var particles = new GameObject ("Particles");
		particles.AddComponent<ParticleSystem> ();
		particles.AddComponent<ParticaleAnimator> ();
	}
}
