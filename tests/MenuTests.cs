/*
 * Drives the Main menu through SceneTest: each test seeds PlayerPrefs, loads the scene, sends the
 * messages a button tap or a platform callback would, steps frames, then checks the UI, the saved
 * prefs and the log. Prefs outlive a scene load, so a second Load within one test reads what the
 * first one saved. Coins, roles, rewarded videos and the daily offer, panels and the back key,
 * sound, recording, language and Google Play sign-in are covered here.
 */
using System.Linq;
using Language;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// A role that is locked enables only the unlock button, and an unlocked role enables only the
	/// choose button.
	/// </summary>
	static bool Interactable (GameObject button) { return button.GetComponent<Button> ().interactable; }
	/// <summary>
	/// Role ids start at 1, so role n is item n - 1 in RoleGameObjList, and an active Lock child
	/// means the role is locked.
	/// </summary>
	static bool Locked (MainManager main, int roleId) { return main.roleCreate.RoleGameObjList[roleId - 1].GetComponent<RoleUIShow> ().Lock.activeSelf; }
	/// <summary>
	/// The background music is the AudioSource on the object tagged AudioManager.
	/// </summary>
	static AudioSource Music () { return GameObject.FindGameObjectWithTag ("AudioManager").GetComponent<AudioSource> (); }

	[Fact]
	public void MenuOpensWithTheSavedState ()
	{
		PlayerPrefs.SetInt ("LastScore", 5);
		PlayerPrefs.SetInt ("GameCount", 3);
		PlayerPrefs.SetInt ("MaxScore", 9);
		PlayerPrefs.SetInt ("GameCoin", 120);
		PlayerPrefs.SetInt ("SoundOnOff", 0);
		PlayerPrefs.SetString ("UnlockRoleList", "1,4");
		PlayerPrefs.SetString ("CurrentLang", "Chinese");
		var main = Load ();
		var texts = new[] { main.txtLastScore, main.txtGameCount, main.txtMaxScore, main.txtGameCoin, main.txtRoleProgress, main.txtADGameCoin };
		// Role progress counts unlocked roles out of 12, so "1,4" gives 2/12, and with no ads
		// watched today the offer is 25 coins.
		Assert.Equal (new[] { "5", "3", "9", "120", "2/12", "25" }, texts.Select (t => t.text));
		// The sound knob sits at x 28 when SoundOnOff is 0 and at 82 when the sound is on.
		Assert.Equal (28, main.ImgAudio.transform.localPosition.x);
		Assert.True (Music ().mute);
		Assert.Equal (1, main.LocalizeImgHide[0].color.a);
		Assert.True (main.StartRecord.activeSelf && !main.StopRecord.activeSelf);
		Assert.True (main.btnGooglePlaySignIn.activeSelf && !main.btnGooglePlaySignOut.activeSelf && !main.btnRankingr.activeSelf);
		Assert.True (main.btnShop.activeSelf && !main.btnMidautumnFestival.activeSelf);
		Assert.True (main.AdGetGameCoin.activeSelf && !main.AdMax.activeSelf);
	}

	[Fact]
	public void SplashCurtainOpensOnceAsked ()
	{
		PlayerPrefs.SetInt ("ShowSplashInMain", 1);
		var main = Load ();
		Assert.True (main.loadingLeft.activeSelf);
		// Within 1.6 seconds both curtain halves slide out to x ±320, and the flag is cleared so
		// the splash plays only once.
		Frames (1.6f);
		Assert.Equal (-320, main.loadingLeft.transform.localPosition.x);
		Assert.Equal (320, main.loadingRight.transform.localPosition.x);
		Assert.Equal (0, PlayerPrefs.GetInt ("ShowSplashInMain", 1));
		Send ("PlaySplash");
		Assert.Equal ("SplashInMain", main.UIAnim.state);
	}

	[Theory]
	[InlineData ("ShowCredits", "ShowSetting")]
	[InlineData ("ShowSetting", "HideSetting")]
	[InlineData ("ShowRole", "HideRole")]
	[InlineData ("ShowShop", "HideShop")]
	public void BackKeyClosesTheOpenPanel (string show, string afterBack)
	{
		var main = Load ();
		// From credits, back returns to settings; from any other panel, back starts that panel's
		// hide animation.
		Send (show);
		Back ();
		Assert.Equal (afterBack, main.UIAnim.state);
	}

	[Fact]
	public void BackKeyLeavesLanguageForSettingsAsksToExitOnTheMenuAndWaitsForTheGame ()
	{
		var main = Load ();
		Send ("ShowLanguage");
		// The language panel slides between y 0 when open and y -1136 when closed, in under 0.4
		// seconds.
		Frames (0.4f);
		Assert.Equal (0, main.LanguageSetting.localPosition.y);
		Back ();
		Frames (0.4f);
		Assert.Equal (-1136, main.LanguageSetting.localPosition.y);
		Back ();
		Assert.Equal ("HideSetting", main.UIAnim.state);
		// On the menu itself Escape asks to exit, but once StartGame has run Escape adds no second
		// prompt, so the log holds exactly one.
		Back ();
		Send ("StartGame");
		Back ();
		Assert.Single (log.ToString ().Split ('\n'), l => l.Contains ("ShowGameExit"));
	}

	[Fact]
	public void StartGameClosesTheCurtainsAndLoadsTheGameTwoSecondsLater ()
	{
		var main = Load ();
		Send ("StartGame");
		// The curtains meet at x 0 after 0.6 seconds while Main is still active, and Game is
		// active by about 2.2 seconds in all.
		Frames (0.6f);
		Assert.Equal (0, main.StartBGLeft.transform.localPosition.x);
		Assert.Equal (0, main.StartBGRight.transform.localPosition.x);
		Assert.Equal ("Main", SceneManager.GetActiveScene ().name);
		Frames (1.6f);
		Assert.Equal ("Game", SceneManager.GetActiveScene ().name);
		Assert.True (GameManager.IsOpenAnim);
	}

	[Fact]
	public void SoundToggleMutesTheMusicAndIsSaved ()
	{
		var main = Load ();
		// Each SetAudio flips the sound, and 0.3 seconds lets the knob slide between 82 and 28.
		Send ("SetAudio");
		Frames (0.3f);
		Assert.True (Music ().mute);
		Assert.Equal (28, main.ImgAudio.transform.localPosition.x);
		Assert.Equal (0, PlayerPrefs.GetInt ("SoundOnOff", 1));
		Send ("SetAudio");
		Frames (0.3f);
		Assert.False (Music ().mute);
		Assert.Equal (82, main.ImgAudio.transform.localPosition.x);
		Assert.Equal (1, PlayerPrefs.GetInt ("SoundOnOff", 0));
	}

	[Fact]
	public void RecordingButtonsFollowThePlatformCallback ()
	{
		Load ();
		// Recording starts before the reload, so the new menu builds its buttons from the static
		// ReplayManager.RecordState, which lives on across scene loads.
		Send ("StartRecording");
		var main = Load ();
		Assert.True (ReplayManager.RecordState && !main.StartRecord.activeSelf && main.StopRecord.activeSelf);
		Send ("StopRecording");
		Assert.True (!ReplayManager.RecordState && main.StartRecord.activeSelf && !main.StopRecord.activeSelf);
	}

	[Fact]
	public void ChoosingAnUnlockedRoleSavesIt ()
	{
		PlayerPrefs.SetString ("UnlockRoleList", "1,3");
		var main = Load ();
		// Role 2 is not in the list, so only unlock is enabled; role 3 is in it, so only choose
		// is.
		Drag (2);
		Assert.True (!Interactable (main.bot_choose) && Interactable (main.bot_unlock));
		Drag (3);
		Assert.True (Interactable (main.bot_choose) && !Interactable (main.bot_unlock));
		Send ("CharacterChoose");
		Assert.Equal (3, PlayerPrefs.GetInt ("CurrentRole"));
		main = Load ();
		// The menu reopens centred on the saved role: role 3 sits at -(3 - 1) × 200 = -400.
		Assert.Equal (-400, main.roleCreate.transform.localPosition.x);
	}

	[Fact]
	public void UnlockingARoleWithCoinsPaysItsPrice ()
	{
		PlayerPrefs.SetInt ("GameCoin", 500);
		var main = Load ();
		Drag (3);
		Send ("CharacterUnLock");
		Frames (Scenes.FrameSeconds);
		// Role 3 costs 200 coins: 500 - 200 leaves 300, both shown and saved, and progress rises
		// from 1/12 to 2/12.
		Assert.Equal ("300", main.txtGameCoin.text);
		Assert.Equal (300, PlayerPrefs.GetInt ("GameCoin"));
		Assert.Equal ("2/12", main.txtRoleProgress.text);
		Assert.True (!Locked (main, 3) && Interactable (main.bot_choose));
	}

	[Fact]
	public void TooFewCoinsShowTheNoticeOnceAndChangeNothing ()
	{
		PlayerPrefs.SetInt ("GameCoin", 150);
		var main = Load ();
		var notice = main.LackCoin.GetComponent<CanvasGroup> ();
		Drag (3);
		Send ("CharacterUnLock");
		// With 150 coins, below the 200 that role 3 costs, the notice fades in to full alpha
		// within 0.6 seconds, and after the second tap and 1.5 more seconds it is hidden again.
		Frames (0.6f);
		Assert.Equal (1, notice.alpha);
		Send ("CharacterUnLock");
		Frames (1.5f);
		Assert.Equal (0, notice.alpha);
		Assert.Equal ("150", main.txtGameCoin.text);
		// Only role 1, the starting role, stays unlocked.
		Assert.Equal (new[] { 1 }, UserDataManager.Instance.GetUnlockRoleList ());
	}

	[Fact]
	public void EachPaidRoleIsAskedForUnpaidAndItsProductComesBackToIt ()
	{
		var main = Load ();
		for (int role = 10; role <= 12; role++) {
			// Roles 10 to 12 are paid, and ProductId taps unlock and reads back the product the
			// store was asked for.
			var product = ProductId (role);
			Assert.True (Locked (main, role));
			Send ("OnPurchaseRoleSuccess", product);
			Assert.Equal (new[] { 1, role }, UserDataManager.Instance.GetUnlockRoleList ());
			Assert.True (!Locked (main, role) && Interactable (main.bot_choose) && main.txtRoleProgress.text == "2/12");
			// The list is reset before the restore, so the restore alone must unlock the role
			// again; the reset after it starts each pass from [1].
			PlayerPrefs.SetString ("UnlockRoleList", "1");
			Send ("OnRestore", product);
			Assert.Equal (new[] { 1, role }, UserDataManager.Instance.GetUnlockRoleList ());
			PlayerPrefs.SetString ("UnlockRoleList", "1");
		}
	}

	[Fact]
	public void RestoreUnlocksAllOrTheListedRolesOrTellsOfNothing ()
	{
		var main = Load ();
		var role11 = ProductId (11);
		// A restore with no products shows the second tip, the one for nothing restored, and fades
		// the tip panel in within 0.6 seconds.
		Send ("OnRestore");
		Assert.True (!main.tipTextObj[0].activeSelf && main.tipTextObj[1].activeSelf);
		Frames (0.6f);
		Assert.Equal (1, main.restoreTips.GetComponent<CanvasGroup> ().alpha);
		// Restored ids arrive as a semicolon-separated list, and the empty entries after ";;"
		// unlock nothing.
		Send ("OnRestore", role11 + ";;");
		Assert.True (main.tipTextObj[0].activeSelf && !main.tipTextObj[1].activeSelf && !Locked (main, 11));
		Assert.Equal (new[] { 1, 11 }, UserDataManager.Instance.GetUnlockRoleList ());
		// Role 11's id, kept up to and including its last dot, followed by unlockallcharacters
		// gives the unlock-all product, which unlocks all 12 roles and dims its own button's text
		// to half alpha.
		Send ("OnRestore", role11.Remove (role11.LastIndexOf ('.') + 1) + "unlockallcharacters;");
		Assert.Equal (12, UserDataManager.Instance.GetUnlockRoleList ().Count);
		Assert.Equal ("12/12", main.txtRoleProgress.text);
		Assert.False (main.button_unlockAllRole.interactable);
		Assert.Equal (0.5f, main.button_unlockAllRole.GetComponentInChildren<Text> ().color.a);
	}

	[Fact]
	public void AVideoPaysCoinsAndTheButtonWaitsForTheNext ()
	{
		var main = Load ();
		Send ("ShowShop");
		Assert.True (main.lookAdButton.interactable);
		// The music stops while the video plays and starts again when the video pays, about 3
		// seconds later.
		Send ("LookAD");
		Assert.False (Music ().isPlaying);
		Frames (3.1f);
		// The first video pays the 25-coin offer, and the next offer rises by 5 to 30.
		Assert.Equal ("25", main.txtGameCoin.text);
		Assert.Equal ("30", main.txtADGameCoin.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("ADCount"));
		Assert.True (Music ().isPlaying);
		Assert.False (main.lookAdButton.interactable);
		// The button's wait is measured on the real clock, so these frames also sleep.
		Frames (3.5f, true);
		Assert.True (main.lookAdButton.interactable);
	}

	[Fact]
	public void AVideoPaysWithNoMusicInTheScene ()
	{
		// Loading by hand lets the AudioManager tag be removed before the first frame, so the menu
		// starts with no music found by tag.
		SceneManager.LoadScene ("Main");
		GameObject.FindGameObjectWithTag ("AudioManager").tag = "Untagged";
		Frames (Scenes.FrameSeconds);
		var main = MainManager.Instance;
		Send ("LookAD");
		Frames (3.1f);
		Assert.Equal ("25", main.txtGameCoin.text);
	}

	[Fact]
	public void TheTenthAdOfTheDayEndsTheOffer ()
	{
		PlayerPrefs.SetInt ("ADTime", Today ());
		PlayerPrefs.SetInt ("ADCount", 9);
		var main = Load ();
		// The offer is 25 + 5 × ADCount, so nine ads already seen today give 70.
		Assert.Equal ("70", main.txtADGameCoin.text);
		Send ("LookAD");
		Frames (3.1f);
		Assert.Equal ("70", main.txtGameCoin.text);
		// The tenth video brings the count to 10, which shows AdMax, and later videos pay nothing.
		Assert.True (main.AdMax.activeSelf && !main.AdGetGameCoin.activeSelf);
		Frames (3.1f);
		Send ("LookAD");
		Frames (3.1f);
		Assert.Equal ("70", main.txtGameCoin.text);
	}

	[Theory]
	[InlineData (0, 3, "40")]
	[InlineData (1, 10, "25")]
	public void TheOfferFollowsTodaysCountAndResetsOnAnotherDay (int daysAgo, int count, string offer)
	{
		// The saved ad day moves back by daysAgo days, and on another day the count starts over,
		// so a count of 10 still offers 25; loading also saves today as the ad day.
		PlayerPrefs.SetInt ("ADTime", Today () - daysAgo * 86400);
		PlayerPrefs.SetInt ("ADCount", count);
		Assert.Equal (offer, Load ().txtADGameCoin.text);
		Assert.Equal (Today (), PlayerPrefs.GetInt ("ADTime"));
	}

	[Fact]
	public void TenTapsOnYakumoGiveTheBonusOnce ()
	{
		var main = Load ();
		// Ten taps pay 10000 coins and report achievement 4 at step 4, and after a reload ten more
		// taps pay nothing because the bonus is saved.
		for (int i = 0; i < 10; i++) Send ("OnClickYakumo");
		Assert.Equal ("10000", main.txtGameCoin.text);
		Assert.Contains ("UnlockAchievementsSteps ACHIEVEMENT_ID_4 4", log.ToString ());
		main = Load ();
		for (int i = 0; i < 10; i++) Send ("OnClickYakumo");
		Assert.Equal (10000, UserDataManager.Instance.GameCoin);
	}

	[Fact]
	public void SupportPageOpens ()
	{
		Load ();
		// The support page is opened from an https link, which shows up in the log.
		Send ("ShowSupportPage");
		Assert.Contains ("OpenURL https://", log.ToString ());
	}

	[Fact]
	public void LanguageComesFromTheDeviceThenFromTheChoice ()
	{
		// LANG gives the device language, and French has no text set of its own, so the default
		// objects show.
		System.Environment.SetEnvironmentVariable ("LANG", "fr_FR.UTF-8");
		var main = Load ();
		var localize = GameObject.Find ("Localize").GetComponent<Localize> ();
		// The texts are gathered before the switch, so each one can be checked for the font that
		// Chinese and English set.
		var textFonts = UnityEngine.Object.FindObjectsOfType<Text> ();
		Assert.Equal ("France", LanguageService.Instance.Language.Name);
		Assert.True (localize.defaultShow[0].activeSelf && !localize.cn[0].activeSelf && !localize.en[0].activeSelf);
		Send ("SelectLanguage", "Chinese");
		Assert.True (localize.cn[0].activeSelf && !localize.en[0].activeSelf && !localize.defaultShow[0].activeSelf);
		Assert.Equal (1, main.LocalizeImgHide[0].color.a);
		Assert.All (textFonts, t => Assert.Equal (main.cntFont, t.font));
		Send ("SelectLanguage", "English");
		Assert.True (!localize.cn[0].activeSelf && localize.en[0].activeSelf);
		// English hides LocalizeImgHide, uses SkyLanternFont and is saved as CurrentLang.
		Assert.Equal (0, main.LocalizeImgHide[0].color.a);
		Assert.All (textFonts, t => Assert.Equal (main.SkyLanternFont, t.font));
		Assert.Equal ("English", PlayerPrefs.GetString ("CurrentLang"));
	}

	[Theory]
	[InlineData ("zh_CN.UTF-8", "Chinese")]
	[InlineData ("zh_TW.UTF-8", "Chinese")]
	[InlineData ("pt_BR.UTF-8", "Portuguese")]
	[InlineData ("xx_YY.UTF-8", "English")]
	[InlineData ("", "English")]
	public void DeviceLanguageMapsToTheGamesNames (string lang, string name)
	{
		// Both Chinese regions map to Chinese, and an unknown or empty LANG falls back to English.
		System.Environment.SetEnvironmentVariable ("LANG", lang);
		Assert.Equal (name, LanguageManager.GetDeviceLanguage ());
	}

	[Fact]
	public void GooglePlaySignInShowsItsButtonsAndReplaysScoreAndSteps ()
	{
		// Signing in sends the saved best score to the leaderboard and reports step progress for
		// the saved achievement list.
		PlayerPrefs.SetInt ("MaxScore", 42);
		PlayerPrefs.SetString ("UnlockAchievementList", "1,2,5,7");
		Load ();
		Send ("GooglePlaySignIn");
		// The reload shows that the menu reads the sign-in state when it is built.
		var main = Load ();
		Assert.True (!main.btnGooglePlaySignIn.activeSelf && main.btnGooglePlaySignOut.activeSelf && main.btnAchievements.activeSelf && main.btnRankingr.activeSelf);
		Send ("ShowGPLeaderBoards");
		Send ("ShowAchievements");
		foreach (var call in new[] { "CommitScoreLeaderBoard 42", "ACHIEVEMENT_ID_4 2", "ACHIEVEMENT_ID_5 1", "ACHIEVEMENT_ID_6 1", "ShowLeaderBoard", "ShowAchievements" }) {
			Assert.Contains (call, log.ToString ());
		}
		// Signing out hides the achievement button again and brings back the sign-in button.
		Send ("GooglePlaySignOut");
		Assert.True (main.btnGooglePlaySignIn.activeSelf && !main.btnGooglePlaySignOut.activeSelf && !main.btnAchievements.activeSelf);
	}
}
