/*
 * Drives the main menu scene: it fills score and coin labels from saved user data, toggles the
 * record, sound, sign-in and shop controls, and opens panels through the UI animator. Each panel
 * open and close method sets AndroidBack, and Update reads it to decide what the Android back key
 * closes. Coins from rewarded video ads follow a per-day table. Start and LookAD reset the saved
 * count when the day changes. A poll loop of CheckAdStateAndSetButton, the timer and
 * RefreshQuestState keeps the ad button enabled only while an ad can play. Role unlocking either
 * spends coins or starts an in-app purchase, whose result returns through OnPurchaseRoleSuccess or
 * OnRestore.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

using Language;


public class MainManager : MonoBehaviour
{

	/// <summary>
	/// Cached by the Instance getter; it stays null until the first lookup finds the scene's
	/// component.
	/// </summary>
	private static MainManager instance;

	public	Text           txtLastScore;
	public Text           txtGameCount;
	public Text           txtMaxScore;
	public Text           txtGameCoin;
	public Text txtADGameCoin;
	public	Text           txtRoleProgress;
	public	Animator       UIAnim;
	public	GameObject     StartRecord;
	public	GameObject     StopRecord;
	public	GameObject     bot_choose;
	public	GameObject     bot_unlock;
	public	GameObject     ScrollMoveCenter;
	public	GameObject     ImgAudio;
	public	GameObject     AdGetGameCoin;
	public GameObject     AdMax;

	public	GameObject     StartBGLeft;
	public	GameObject     StartBGRight;
	public GameObject     LackCoin;

	public	Transform      LanguageSetting;

	public	Button         button_unlockAllRole;

	public	GameObject     btnGooglePlaySignIn;
	public	GameObject     btnGooglePlaySignOut;
	public	GameObject     btnRankingr;
	public	GameObject     btnAchievements;
	public	GameObject     btnShop;
	public	GameObject     btnMidautumnFestival;
	public	GameObject     btnMidautumnFestivalImg;
	public	GameObject     MidautumnFestivalDiscount;
	public GameObject[] MFDHalfPrice;
	public Image[] LocalizeImgHide;

	[HideInInspector]
	public int          	CurrentRole;
	[HideInInspector]
	public List<int>         RoleList;

	/// <summary>
	/// Counts taps in OnClickYakumo; it is not saved, so the count starts again at 0 each time the
	/// scene loads.
	/// </summary>
	int                 ClickCount        = 0;
	/// <summary>
	/// The knob's starting local position, read in Start; SetAudio uses it as the sound-on spot and
	/// 54 units left of it as the sound-off spot.
	/// </summary>
	private Vector3     ImgAudioLocalV3;

	public LSApi lsapi;

	private AudioSource bg_Audio;
	/// <summary>
	/// Set by RefreshQuestState, including through StopTimer; Update consumes it to run a single
	/// ad-readiness check, so checks happen on request rather than every frame.
	/// </summary>
	private bool        canRequestAdState = false;
	private bool        isAdReady = false;
	public Button lookAdButton;
	/// <summary>
	/// Seconds the timer waits before asking for another readiness check.
	/// </summary>
	private double      timeout             = 3;
	
	[HideInInspector]
	public bool         isSplashPlay = false;
	public GameObject   loadingLeft, loadingRight;
	
	public InitSingleton initSingleton;
	private bool        isTimerActive       = false;
	private double      elapsedTime         = 0;
	/// <summary>
	/// Coin reward for each ad of the day, indexed by the saved ADCount: the first ad pays 25 and
	/// the tenth 70, and the length of 10 is the daily limit checked elsewhere.
	/// </summary>
	private int[]       ADCoin = new int[]{25,30,35,40,45,50,55,60,65,70};
	/// <summary>
	/// Wall-clock seconds since DateTime.MinValue at the previous CheckTimer tick.
	/// </summary>
	private double      lasttime            = 0;

	public GameObject   restoreTips;
	public RoleCreate   roleCreate;
	public GameObject[] tipTextObj;

	public Font cntFont;
	public Font SkyLanternFont;

	/// <summary>
	/// Which panel the Android back key closes: 1 credits, 2 settings, 3 roles, 4 shop, 5 language,
	/// 6 game starting (key ignored), anything else the exit prompt.
	/// </summary>
	private int AndroidBack = 0;

	/// <summary>
	/// False while a coin-shortage or restore tip is fading, so CharacterUnLock does not start a
	/// second, overlapping fade.
	/// </summary>
	private bool DOTweenFlag = true;

	public static MainManager Instance
	{
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof(MainManager)) as MainManager;
			}
			return instance;
		}
	}

	/// <summary>
	/// Reads the unlocked roles and the current role in Awake, so they are set before any Start
	/// method in the scene runs.
	/// </summary>
	void Awake ()
	{
		RoleList     = UserDataManager.Instance.GetUnlockRoleList ();
		CurrentRole = UserDataManager.Instance.CurrentRole;
	}

	// Use this for initialization
	void Start ()
	{
		txtLastScore.text   = UserDataManager.Instance.LastScore.ToString ();
		txtGameCount.text   = UserDataManager.Instance.GameCount.ToString ();
		txtMaxScore.text    = UserDataManager.Instance.MaxScore.ToString ();
		txtGameCoin.text    = UserDataManager.Instance.GameCoin.ToString ();
		// Shows unlocked roles over the total; for example, 4 unlocked out of 12 shows 4/12.
		txtRoleProgress.text = RoleList.Count + "/" + UserDataManager.RoleCoin.Length;
		
		// The record buttons show only where replay is supported, and which one shows depends on
		// whether recording is already running.
		if (ReplayManager.IsSupportReplay ()) {
			if (!ReplayManager.RecordState) {
				StartRecord.SetActive (true);
				StopRecord.SetActive (false);
			} else {
				StartRecord.SetActive (false);
				StopRecord.SetActive (true);
			}
		} else {
			StartRecord.SetActive (false);
			StopRecord.SetActive (false);
		}
		ImgAudioLocalV3 = ImgAudio.GetComponent<Transform> ().localPosition;

		// With sound off, the knob starts 54 units left of its placed position, the same spot
		// SetAudio moves it to.
		if (!UserDataManager.Instance.SoundOnOff) {
			ImgAudio.GetComponent<Transform> ().localPosition = new Vector3 (ImgAudioLocalV3.x - 54, ImgAudioLocalV3.y, ImgAudioLocalV3.z);
		}
		int adCount = 0;
		// Today's date as an integer key. A mismatch with the saved ADTime means a new day, so the
		// saved ad count is reset to 0 and stored.
		var today= TimeTools.ConvertDateTimeInt(DateTime.Now.Date);
		if (UserDataManager.Instance.ADTime != today) {
			UserDataManager.Instance.ADCount = 0;
			UserDataManager.Instance.ADTime = today;
			UserDataManager.Instance.Save();
		} else {
			adCount = UserDataManager.Instance.ADCount;

		}
		// ADCoin has one entry for each of the day's ads, so adCount must stay below its length
		// before indexing; at that limit the offer is replaced by the max notice.
		if (adCount >= ADCoin.Length) {
			AdGetGameCoin.SetActive(false);
			AdMax.SetActive(true);
		} else {
			txtADGameCoin.text    = ADCoin[adCount].ToString ();
		}

		lsapi.InitSdk ();

		// Images in LocalizeImgHide become fully transparent for any language other than Chinese;
		// SelectLanguage applies the same rule when the language changes.
		if (LanguageService.Instance.Language.Name != "Chinese") {
			for (int i =0; i < 	 LocalizeImgHide.Length; i++) {
				LocalizeImgHide[i].color = new Color(1,1,1,0);
			}
		}

		
		GameObject audioManagerObject = GameObject.FindGameObjectWithTag ("AudioManager");
		if (audioManagerObject != null) {
			bg_Audio = audioManagerObject.GetComponent<AudioSource> ();
		}
		// When the saved flag asks for it, the loading panels start shown. After one second they
		// slide out to half the screen width on each side over 0.5 s. The flag is cleared when the
		// sequence starts, so the slide plays once.
		if (PlayerPrefs.GetInt("ShowSplashInMain", 0) == 1)
		{
				Sequence seq_UIEnter = DOTween.Sequence();
				float width          = UserDataManager.width;

				loadingLeft.SetActive (true);
				loadingRight.SetActive (true);
				seq_UIEnter.OnStart(() => {
						loadingLeft.SetActive (true);
						loadingRight.SetActive (true);
						PlayerPrefs.SetInt("ShowSplashInMain", 0);
				});	
				seq_UIEnter.AppendInterval(0.5f);
				seq_UIEnter.Insert (1f,loadingLeft.transform.DOLocalMoveX (-width / 2, 0.5f, false));
				seq_UIEnter.Insert (1f,loadingRight.transform.DOLocalMoveX (width / 2, 0.5f, false));			
		}
		// Ad-check state starts idle; readiness is not polled until ShowShop or RefreshQuestState
		// asks for it.
		isTimerActive      = false;
		canRequestAdState  = false;
		isAdReady          = false;

		AndroidBack = 0;
		// Leaderboard and achievement buttons appear only while the player is signed in.
		if (PrironorSDK.GetGooglePlayIsConnected ()) {
			btnGooglePlaySignIn.SetActive (false);
			btnGooglePlaySignOut.SetActive (true);
			btnAchievements.SetActive (true);
			btnRankingr.SetActive (true);
		} else {
			btnGooglePlaySignIn.SetActive (true);
			btnGooglePlaySignOut.SetActive (false);
			btnAchievements.SetActive (false);
			btnRankingr.SetActive (false);
		}

		// Inside this fixed time window, the shop button is swapped for the festival button, which
		// spins one full turn every 10 seconds without end, and the half-price markers show.
		DateTime startTime = new DateTime (2016, 9, 8, 0, 0, 0);
		DateTime endTime = new DateTime (2016, 9, 19, 23, 59, 59);
		DateTime nowTime = DateTime.Now;

		if (nowTime >= startTime && nowTime <= endTime) {
			btnShop.SetActive(false);
			btnMidautumnFestival.SetActive(true);
			MidautumnFestivalDiscount.SetActive(true);
				btnMidautumnFestivalImg.transform.DOLocalRotate (new Vector3 (0, 0, -360), 10, RotateMode.FastBeyond360)
				.SetEase(Ease.Linear)
				.SetLoops(-1);

			for(int i=0;i<MFDHalfPrice.Length;i++)
			{
				MFDHalfPrice[i].SetActive(true);
			}
		} else {
			btnShop.SetActive(true);
			btnMidautumnFestival.SetActive(false);

			for(int i=0;i<MFDHalfPrice.Length;i++)
			{
				MFDHalfPrice[i].SetActive(false);
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// The timer runs first, so a timeout that requests a check is handled in this same frame.
		CheckTimer ();
		// A request is dropped once an ad is ready; only CheckAdStateAndSetButton refreshes
		// isAdReady.
		if (!isAdReady && canRequestAdState){
			canRequestAdState = false;
			CheckAdStateAndSetButton ();
		}

		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{

				switch (AndroidBack) {
					case 1: HideCredits();
						break;
					case 2: HideSetting();
						break;
					case 3: HideRole();
						break;
					case 4: HideShop();
						break;
					case 5: HideLanguage();
						break;
					case 6:break;
					default : PrironorSDK.ShowGameExit();break;
					
				}
		}
	}

	/// <summary>
	/// Queries ad slot 0. If no ad can play, the button is disabled and the timer starts; after 3
	/// seconds the timer requests another check, and this repeats until an ad is ready. When an ad
	/// is ready, StopTimer also requests a check, but Update skips it because isAdReady is true.
	/// </summary>
	void CheckAdStateAndSetButton ()
	{
		isAdReady = lsapi.isAdPlayable(0);
		if (!isAdReady) {
			lookAdButton.interactable = false;
			StartTimer ();
		} else {
			lookAdButton.interactable = true;
			StopTimer ();
		}
	}

	public	void     RefreshQuestState ()
	{
		canRequestAdState  = true;		
	}

	/// <summary>
	/// Time is measured with DateTime.Now rather than frame time, so the 3-second timeout follows
	/// the wall clock.
	/// </summary>
	private void StartTimer ()
	{
		elapsedTime   = 0;
		lasttime      = DateTime.Now.Subtract (DateTime.MinValue).TotalSeconds;
		isTimerActive = true;
	}

	private void StopTimer ()
	{
		elapsedTime         = 0;
		isTimerActive       = false;
		RefreshQuestState ();
	}

	private void CheckTimer ()
	{
		if (isTimerActive)  {
			// Adds the seconds since the previous tick; for example, ticks at 100.0, 100.5 and
			// 101.0 add 0.5 each.
			elapsedTime += DateTime.Now.Subtract (DateTime.MinValue).TotalSeconds - lasttime;
			lasttime     = DateTime.Now.Subtract (DateTime.MinValue).TotalSeconds;
		}
		// This check runs even when the timer is inactive. StartTimer and StopTimer both zero
		// elapsedTime, so it fires only after an active timer passes 3 seconds.
		if (elapsedTime > timeout)  {
			StopTimer ();
		}  
	}

	public	void     StartGame ()
	{
		// A value of 6 makes the back key do nothing during the transition.
		AndroidBack = 6;
		Debug.Log("StartGame");
		Sequence sq = DOTween.Sequence();
		
		sq.Insert (0f, StartBGLeft.transform.DOLocalMoveX (0, 0.5f, false));

		sq.Insert (0f, StartBGRight.transform.DOLocalMoveX ( 0,  0.5f, false));
		// The two halves close to the center in 0.5 s, and the Game scene loads 1.5 s later
		// through Invoke.
		sq.OnComplete (() => {
				Invoke ("LoadGameScene", 1.5f);
		});

		GameManager.IsOpenAnim = true;
	}

	public	void     LoadGameScene ()
	{
		SceneManager.LoadScene ("Game");
	}

	public	void     ShowShop ()
	{
		AndroidBack = 4;
		// Opening the shop starts the readiness poll for the ad button.
		CheckAdStateAndSetButton();
		UIAnim.Play ("ShowShop");
	}

	public	void     HideShop ()
	{
		AndroidBack = 0;
		UIAnim.Play ("HideShop");
		// StopTimer sets canRequestAdState, so it is cleared afterwards to keep the poll stopped
		// while the shop is closed.
		StopTimer ();
		canRequestAdState = false;
	}

	public	void     ShowRole ()
	{
		AndroidBack = 3;
		UIAnim.Play ("ShowRole");
	}

	public	void     HideRole ()
	{
		AndroidBack = 0;
		UIAnim.Play ("HideRole");
	}


	public	void     ShowRank ()
	{
		UIAnim.Play ("ShowRank");
	}

	public	void     HideRank ()
	{
		UIAnim.Play ("HideRank");
	}

	public	void     ShowSetting ()
	{
		AndroidBack = 2;
		UIAnim.Play ("ShowSetting");
	}

	public	void     HideSetting ()
	{
		AndroidBack = 0;
		UIAnim.Play ("HideSetting");
	}

	public	void     ShowCredits ()
	{
		AndroidBack = 1;
		UIAnim.Play ("ShowCredits");
	}

	/// <summary>
	/// Credits sit on top of settings, so closing them reopens settings and sets the back key to
	/// close settings next.
	/// </summary>
	public	void     HideCredits ()
	{
		ShowSetting ();
	}

	public void ShowLanguage()
	{
		AndroidBack = 5;
		LanguageSetting.DOLocalMoveY (0, 0.3f, false);
	}
	public void HideLanguage()
	{
		// The language panel slides 1136 units down, and the back key returns to the settings
		// state.
		AndroidBack = 2;
		LanguageSetting.DOLocalMoveY (-1136 , 0.3f, false);
	}

	public	void		PlaySplash ()
	{
		PlayerPrefs.SetInt("ShowSplashInMain", 0);
		UIAnim.Play ("SplashInMain");
	}

	public	void     SetAudio ()
	{
		var audio = AudioManager.Instance.GetComponent<AudioSource> ();
		var tr    = ImgAudio.GetComponent<Transform> ();
		// The knob position decides the direction. At 82 or beyond it counts as on, mutes the
		// audio and moves 54 units left; otherwise it unmutes and returns to its starting spot.
		// The new setting is saved either way.
		if (tr.localPosition.x >= 82) {
			audio.mute = true;
			UserDataManager.Instance.SoundOnOff = false;
			tr.DOLocalMoveX (ImgAudioLocalV3.x - 54, 0.2f, true);
		} else {
			audio.mute = false;
			UserDataManager.Instance.SoundOnOff = true;
			tr.DOLocalMoveX (ImgAudioLocalV3.x, 0.2f, true);
		}
		UserDataManager.Instance.Save ();
	}

	public void StartRecording ()
	{
		if (!ReplayManager.RecordState) {
			ReplayManager.StartRecording ();
		}
	}

	public void StopRecording ()
	{
		if (ReplayManager.RecordState) {
			ReplayManager.StopRecording ();
		}
	}

	/// <summary>
	/// Takes the centered role from the scroll, saves it as current and tells the scroll to move.
	/// </summary>
	public	void     CharacterChoose ()
	{
		var ScrollObject = ScrollMoveCenter.GetComponent<ScrollMoveCenter> ();
		UserDataManager.Instance.CurrentRole = ScrollObject.GetRoleID ();
		UserDataManager.Instance.Save ();
		CurrentRole = ScrollObject.GetRoleID ();
		ScrollObject.IsMove = true;
	}

	public	void     CharacterUnLock ()
	{
		var ScrollObject = ScrollMoveCenter.GetComponent<ScrollMoveCenter> ();
		var coin         = UserDataManager.Instance.GameCoin;

		var needCoin     = UserDataManager.Instance.GetRoleCoin (ScrollObject.GetRoleID ());

		// RoleCoin values under 10000 are coin prices; larger ones encode an in-app role. For
		// example, needCoin 10003 gives roleid 3, so the product id ends with _3, and
		// GetRoleIndexByProductId later maps that back.
		if(needCoin<10000)
		{
		// When the player is short of coins, the shortage tip fades in over 0.5 s, holds for 1 s
		// and fades out over 0.5 s. DOTweenFlag keeps repeated taps from stacking fades.
		if (coin < needCoin) {
			if(DOTweenFlag)
			{
				Sequence seq_LackCoin = DOTween.Sequence();
				seq_LackCoin.OnStart(() => {
					DOTweenFlag = false;
				});	
				

				seq_LackCoin.Append(LackCoin.GetComponent<CanvasGroup> ().DOFade(1,0.5f));
				seq_LackCoin.AppendInterval(1f);
				seq_LackCoin.Append(LackCoin.GetComponent<CanvasGroup> ().DOFade( 0,0.5f));
				seq_LackCoin.OnComplete(() => {
					DOTweenFlag = true;
				});
			}
		} else {
			// For example, 500 coins and a price of 300 leave 200, which is saved and shown.
			coin -= needCoin;
	       
			UserDataManager.Instance.UnlockRole (ScrollObject.GetRoleID ());
			UserDataManager.Instance.GameCoin = coin;
			UserDataManager.Instance.Save ();
			RoleList           = UserDataManager.Instance.GetUnlockRoleList ();
			txtGameCoin.text   = coin.ToString ();
			txtRoleProgress.text = RoleList.Count + "/" + UserDataManager.RoleCoin.Length;
			ScrollObject.IsMove = true;
		}
		}
		else{
			var roleid = needCoin%10000;
			var productId = "com.dalnorex.darkknight.skylantern.role_"+roleid.ToString();
			initSingleton.Purchase(productId);
		}
	}

	/// <summary>
	/// Handles a purchase result: an id that maps to no role (0) changes nothing. Role numbers are
	/// 1-based, hence roleId-1 into RoleGameObjList.
	/// </summary>
	public void OnPurchaseRoleSuccess(string purRoleId){
		var roleId = GetRoleIndexByProductId(purRoleId);
			if(roleId!=0){
				UserDataManager.Instance.UnlockRole(roleId);
				RoleList = UserDataManager.Instance.GetUnlockRoleList();
				roleCreate.RoleGameObjList[roleId-1].GetComponent<RoleUIShow>().SetShowState();
				txtRoleProgress.text = RoleList.Count + "/" + UserDataManager.RoleCoin.Length;
				bot_choose.GetComponent<Button>().interactable = true;
				bot_unlock.GetComponent<Button>().interactable = false;
			}
	}

	/// <summary>
	/// Ads play only while today's count is below the table length, and a new day resets the saved
	/// count first. The reward callback is registered after the ad is requested.
	/// </summary>
	public	void     LookAD ()
	{
		var today = TimeTools.ConvertDateTimeInt(DateTime.Now.Date);
		if (UserDataManager.Instance.ADTime == today) {
			var adCount = UserDataManager.Instance.ADCount;
			if(adCount<ADCoin.Length){
				if (bg_Audio != null) {
					bg_Audio.Stop();
				}
				this.ShowVideoAd ();
				lsapi.SetRewardCallback(OnAdRewardCallback);
			}
		}else{
				UserDataManager.Instance.ADCount=0;
				UserDataManager.Instance.ADTime = today;
				UserDataManager.Instance.Save();
				if (bg_Audio != null) {
					bg_Audio.Stop();
				}
				this.ShowVideoAd ();
				lsapi.SetRewardCallback(OnAdRewardCallback);
		}
	}

	/// <summary>
	/// Plays from ad slot 1, while the button's readiness check queries slot 0. If no ad can play,
	/// the stopped background music restarts at once.
	/// </summary>
	private void ShowVideoAd ()
	{
		if (lsapi.isAdPlayable (1)) {
			lsapi.ShowVideoAd (1);
		} else {
			if (bg_Audio != null) {
				bg_Audio.Play ();
			}
		}
	}

	/// <summary>
	/// Pays the ADCoin entry at the current count, then advances the count. For example, with
	/// ADCount 2 and 100 coins the reward is 35, leaving 135 coins and ADCount 3. At the end of the
	/// table the offer is hidden and the poll stops.
	/// </summary>
	private void OnVideoAdWatched ()
	{
		if (bg_Audio != null) {
			bg_Audio.Play ();
		}
		var adCount                       = UserDataManager.Instance.ADCount;
		var coin                          = UserDataManager.Instance.GameCoin;
		coin                             += ADCoin[adCount];
		adCount                          += 1;
		UserDataManager.Instance.ADCount  = adCount;
		UserDataManager.Instance.GameCoin = coin;
		UserDataManager.Instance.Save ();
		txtGameCoin.text                  = coin.ToString ();
		if (adCount >= ADCoin.Length) {
			txtADGameCoin.text    = ADCoin[0].ToString ();
			AdGetGameCoin.SetActive (false);
			AdMax.SetActive (true);
			StopTimer ();
			canRequestAdState=false;
		} else {
			txtADGameCoin.text    = ADCoin[adCount].ToString ();
		}
	}
	public	void     OnClickYakumo ()
	{
		Debug.Log("on Click Yakumo" + ClickCount.ToString());
		// The 10-tap reward of 10000 coins and achievement progress is given only once, because
		// the saved GAME_SURPRISE flag blocks it in later sessions.
		var haveClick = PlayerPrefs.GetInt ("GAME_SURPRISE", 0);
		if (haveClick == 0) {
			ClickCount++;
			if (ClickCount == 10) {
				var Coin = UserDataManager.Instance.GameCoin;
				Coin += 10000;
				UserDataManager.Instance.GameCoin = Coin;
				txtGameCoin.text = Coin.ToString ();
				PrironorSDK.UnlockAchievements(UserDataManager.AIds[0]);
				PrironorSDK.UnlockAchievements(UserDataManager.AIds[1]);
				PrironorSDK.UnlockAchievements(UserDataManager.AIds[2]);
				PrironorSDK.UnlockAchievementsSteps(UserDataManager.AIds[3],4);
				PrironorSDK.UnlockAchievementsSteps(UserDataManager.AIds[4],2);
				PrironorSDK.UnlockAchievementsSteps(UserDataManager.AIds[5],2);
				PlayerPrefs.SetInt ("GAME_SURPRISE", 1);
			}
		}
	}

	public	void     ShowSupportPage ()
	{
        string feedbackUrl = "https://apps.example/developer/id000000000";
		Application.OpenURL (feedbackUrl);
	}

	public	void     SelectLanguage (string name)
	{
		// Stores the choice in both PlayerPrefs and user data, then rebuilds LanguageInfo and
		// refreshes text and fonts before switching the localized images.
		PlayerPrefs.SetString("CurrentLang",name);
		UserDataManager.Instance.Language = name;
		UserDataManager.Instance.Save();
		LanguageService.Instance.Language = new LanguageInfo (name);
		LanguageService.Instance.RefreshText();
		LanguageService.Instance.RefreshFont();
		if (LanguageService.Instance.Language.Name != "Chinese") {
			for (int i =0; i < 	 LocalizeImgHide.Length; i++) {
				LocalizeImgHide[i].color = new Color(1,1,1,0);
			}
		} else {
			for (int i =0; i < 	 LocalizeImgHide.Length; i++) {
				LocalizeImgHide[i].color = new Color(1,1,1,1);
			}
		}
	}
	/// <summary>
	/// Shows the total for both numbers, used once every role is unlocked.
	/// </summary>
	public void  SetRoleNumText(){
		int roleCount = UserDataManager.RoleCoin.Length;
		txtRoleProgress.text = roleCount+"/"+roleCount;
	}



	/// <summary>
	/// Handles a restore result: null shows the second tip object, and anything else shows the
	/// first. The string is a ';'-separated list of product ids. The unlock-all id unlocks every
	/// role and greys out the unlock-all button; otherwise each id is mapped to a single role.
	/// </summary>
	public void OnRestore(string productsStr)
	{
		if (productsStr == null)
				{
						if (tipTextObj != null)
						{
								tipTextObj[0].SetActive(false);
								tipTextObj[1].SetActive(true);
						}
				}
				else
				{
						if (tipTextObj != null)
						{
								tipTextObj[0].SetActive(true);
								tipTextObj[1].SetActive(false);
						}
						string[] products = productsStr.Split(new char[] { ';' });
						bool unlockAllRole = false;
						foreach (var oneProduct in products)
						{
								if (oneProduct == "com.dalnorex.darkknight.skylantern.unlockallcharacters")
								{
										unlockAllRole = true;
								}
						}
						if (unlockAllRole)
						{

							PlayerPrefs.SetInt("UnlockAllRoleButtonState", 1);
							UserDataManager.Instance.UnlockAllRole();
							if (button_unlockAllRole != null)
							{
								button_unlockAllRole.interactable = false;
								button_unlockAllRole.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0.5F);
							}
							RoleList = UserDataManager.Instance.GetUnlockRoleList();
							var ScrollObject = ScrollMoveCenter.GetComponent<ScrollMoveCenter>();
							if (ScrollObject != null)
							{
								ScrollObject.IsMove = true;
							}

								SetRoleNumText();
						}
						else
						{
								foreach (string productid in products)
								{
										// Split keeps empty entries, such as one after a trailing
										// ';', and these are skipped.
										if (productid != string.Empty)
										{
												var roleid = GetRoleIndexByProductId(productid);
												if (roleid != 0)
												{
														UserDataManager.Instance.UnlockRole(roleid);
														RoleList = UserDataManager.Instance.GetUnlockRoleList();
														roleCreate.RoleGameObjList[roleid - 1].GetComponent<RoleUIShow>().SetShowState();
												}
										}
								}
						}
				}
		// The restore tip always fades in and out, using the same flag as the coin-shortage tip.
		Sequence seq_RestoreTips = DOTween.Sequence();
		seq_RestoreTips.OnStart(() => {
			DOTweenFlag = false;
		});	
		
		
		seq_RestoreTips.Append(restoreTips.GetComponent<CanvasGroup> ().DOFade(1,0.5f));
		seq_RestoreTips.AppendInterval(1f);
		seq_RestoreTips.Append(restoreTips.GetComponent<CanvasGroup> ().DOFade( 0,0.5f));
		seq_RestoreTips.OnComplete(() => {
			DOTweenFlag = true;
		});
		
		}
	/// <summary>
	/// Maps a product id to a 1-based role index. The text after the first '_' is parsed and 10000
	/// is added, and the result is the position of the matching RoleCoin entry plus one. For suffix
	/// 3 with RoleCoin[4] == 10003, the result is 5; no match gives 0, and int.Parse throws if that
	/// text is not a whole number.
	/// </summary>
	private int GetRoleIndexByProductId(string productid)
	{
		int roleNumber = 0;
		string[] parts = productid.Split(new char[] { '_' });
		if (parts.Length > 1){
			roleNumber = int.Parse(parts[1]);
		}
		var id = roleNumber + 10000;
		for (int i = 0; i < UserDataManager.RoleCoin.Length; i++)
		{
			if (UserDataManager.RoleCoin[i] == id)
			{
				return i+1;
			}
		}
		return 0;
	}

	/// <summary>
	/// After the reward is paid, readiness is checked again so the button reflects the next ad.
	/// </summary>
	private void  OnAdRewardCallback() {
		OnVideoAdWatched();
		
		canRequestAdState  = false;
		CheckAdStateAndSetButton();
	}

	#region GooglePlay Service
	public void GooglePlaySignIn()
	{
		PrironorSDK.GooglePlaySignIn();
	}
	public void GooglePlaySignOut()
	{
		PrironorSDK.GooglePlaySignOut();
	}
	public void ShowGPLeaderBoards()
	{
		PrironorSDK.ShowLeaderBoard();
	}
	public void ShowAchievements()
	{
		PrironorSDK.ShowAchievements();
	}
	/// <summary>
	/// On sign-in the buttons switch, the best score is submitted, and unlocked achievements are
	/// replayed as step counts. Ids below 4, ids 5 or 6, and ids 7 or 8 feed three step
	/// achievements. For example, {1,2,5,7,8} sends 2, 1 and 2, and id 4 counts toward none.
	/// </summary>
	public void GooglePlaySignInsSuccess()
	{
		btnGooglePlaySignIn.SetActive(false);
		btnGooglePlaySignOut.SetActive(true);
		btnAchievements.SetActive (true);
		btnRankingr.SetActive (true);
		PrironorSDK.CommitScoreLeaderBoard(UserDataManager.Instance.MaxScore);
		List<int> list = UserDataManager.Instance.GetUnlockAchievementList();

		if (list!=null&&list.Count>0)
		{
			int count = 0;
			int count2 = 0;
			int count3 = 0;
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i]<4)
				{
					count++;
				}
				else if(list[i]==5||list[i]==6)
				{
					count2++;
				}
				else if(list[i]==7||list[i]==8)
				{
					count3++;
				}
			}
			if (count>0)
			{
				PrironorSDK.UnlockAchievementsSteps(UserDataManager.AIds[3],count);
			}
			if (count2>0)
			{
				PrironorSDK.UnlockAchievementsSteps(UserDataManager.AIds[4],count2);
			}
			if (count3>0)
			{
				PrironorSDK.UnlockAchievementsSteps(UserDataManager.AIds[5],count3);
			}
		}
	}
	public void GooglePlaySignOutSuccess()
	{
		btnGooglePlaySignIn.SetActive(true);
		btnGooglePlaySignOut.SetActive(false);
		btnAchievements.SetActive (false);
		btnRankingr.SetActive (false);
	}
	#endregion
}
