/*
 * Runs the title screen. InitWindow registers the window globally, shows the chosen rating and
 * title art, stops every logo tween and hides the login panel. Start prints the build version, and
 * StartLogo then picks a path: go straight to the login panel, load at once, or first play one or
 * two logo fades in a coroutine. InitGame loads assets behind a waiting window and then shows the
 * touch-to-start panel. OnGameStartBtnClick locks the button and starts play by account type; for
 * ANDROID and IOS it signs in first when needed.
 */
using UnityEngine;
using System.Collections;

public class CLoginWindowN : CWindow {
	public GameObject	m_WindowBack;
	public TweenColor	m_Logo1;
	public TweenColor	m_Logo1Back;
	public TweenColor[] m_Logo2;
	public TweenColor	m_Logo2Back;

	public UILabel		m_LabelVersion;			// version 출력용
	public UILabel		m_LabelInformation;		// information 출력용 라벨

	public GameObject	m_Login;				// 로그인 패널
	public GameObject[]	m_GameRatingSprite;
	public UIButton		m_GameStartBtn;
	public UILabel		m_GameStartLabel;

	public GameObject[] m_Title;
	protected override void InitWindow ()
	{
		Global.WindowMgr.LoginWindowN = this;

		for (int i = 0; i < m_GameRatingSprite.Length; ++i) {
			m_GameRatingSprite [i].SetActive (false);
		}
		// GameRatingId is checked against the sprite array, so -1 or an id past the end shows no
		// rating sprite.
		if (GlobalLocal.GameRating && -1 < GlobalLocal.GameRatingId && GlobalLocal.GameRatingId < m_GameRatingSprite.Length) {
			m_GameRatingSprite [GlobalLocal.GameRatingId].SetActive (true);
		}

		// Only the title at LoginTitleIdx stays active. An index outside the array hides all of
		// them.
		for (int i = 0; i < m_Title.Length; ++i) {
			if (GlobalLocal.LoginTitleIdx == i) {
				if (false == m_Title [i].activeSelf) {
					m_Title [i].SetActive (true);
				}
			} else {
				if (true == m_Title [i].activeSelf) {
					m_Title [i].SetActive (false);
				}
			}
		}

		// The tweens are switched off here so that Co_UpdateInput can enable them one stage at a
		// time.
		if (m_Logo1.enabled) {
			m_Logo1.enabled = false;
		}

		if (m_Logo1Back.enabled) {
			m_Logo1Back.enabled = false;
		}

		for(int i = 0; i < m_Logo2.Length; ++i){
			if (m_Logo2 [i].enabled) {
				m_Logo2 [i].enabled = false;
			}
		}

		if (m_Logo2Back.enabled) {
			m_Logo2Back.enabled = false;
		}

		if (m_Login.gameObject.activeSelf) {
			m_Login.SetActive (false);
		}
	}

	protected override void Start ()
	{
		m_LabelVersion.text = GlobalLocal.GetBuildVer(Global.GameMgr.m_StoreType, BuildNumber.Version);
	
		StartLogo();
	}

	void StartLogo(){
        // When data is already loaded, both logo backdrops are hidden first. The Lotus and Studio
        // cases below turn them on again.
        if (Global.DataMgr.m_bIsLoad)
        {
            m_Logo1Back.gameObject.SetActive(false);
            m_Logo2Back.gameObject.SetActive(false);
        }

		// 돌아가기로 들어오면 Logo는 스킵합니다.
		Global.GameMgr.IsBackLogin = false;

		// With IsHideLogo set, the logos and the asset load are skipped and the login panel is
		// shown at once.
		if (Global.GameMgr.IsHideLogo) {
			if (false == m_Login.gameObject.activeSelf) {
				SetLoginBtn (true);
			}
			return;
		}

		switch(GlobalLocal.LogoType){
		case ELOGO_TYPE.No_Logo:
            m_Logo1Back.gameObject.SetActive(false);
            m_Logo2Back.gameObject.SetActive(false);
            InitGame();
			break;
		case ELOGO_TYPE.Lotus_Logo:
                m_Logo1Back.gameObject.SetActive(false);
            m_Logo2Back.gameObject.SetActive(true);

            StartCoroutine("Co_UpdateInput");

			break;
		case ELOGO_TYPE.Studio_Logo:
            m_Logo1Back.gameObject.SetActive(true);
            m_Logo2Back.gameObject.SetActive(true);

            StartCoroutine("Co_UpdateInput");
			break;
		}
	}

	/// <summary>
	/// After a fixed 3 s pause, each logo stage enables its tweens, waits the logo tween's
	/// duration, disables them and then waits the backdrop tween's duration. Studio_Logo plays logo
	/// 1, waits 1.5 s more, then runs the Lotus sequence. For example, with each duration at 1 s,
	/// Lotus reaches InitGame about 5 s after start. The first m_Logo2 tween's duration times the
	/// whole group, so that array needs at least one entry.
	/// </summary>
	IEnumerator Co_UpdateInput() {
		yield return new WaitForSeconds (3f);

		switch (GlobalLocal.LogoType) {
		case ELOGO_TYPE.Lotus_Logo:
			for (int i = 0; i < m_Logo2.Length; ++i) {
				m_Logo2 [i].enabled = true;
			}
			m_Logo2Back.enabled = true;

			yield return new WaitForSeconds (m_Logo2 [0].duration);

			for (int i = 0; i < m_Logo2.Length; ++i) {
				m_Logo2 [i].enabled = false;
			}

			yield return new WaitForSeconds (m_Logo2Back.duration);

			m_Logo2Back.gameObject.SetActive (false);

			InitGame ();
			break;
		case ELOGO_TYPE.Studio_Logo:
			m_Logo1.enabled = true;
			m_Logo1Back.enabled = true;

			yield return new WaitForSeconds (m_Logo1.duration);

			m_Logo1.enabled = false;
			yield return new WaitForSeconds (m_Logo1Back.duration);

			m_Logo1Back.gameObject.SetActive (false);

			yield return new WaitForSeconds (1.5f);
			for (int i = 0; i < m_Logo2.Length; ++i) {
				m_Logo2 [i].enabled = true;
			}
			m_Logo2Back.enabled = true;
			yield return new WaitForSeconds (m_Logo2[0].duration);

			for (int i = 0; i < m_Logo2.Length; ++i) {
				m_Logo2 [i].enabled = false;
			}
			yield return new WaitForSeconds (m_Logo2Back.duration);

			m_Logo2Back.gameObject.SetActive (false);

			InitGame ();
			break;
		}
	}

	void InitGame() {
        // The waiting window stays up until the LoadAsset callback stops it.
        Global.WindowMgr.WaitingWindow.Play(true, true, false, null);
        Global.DataMgr.LoadAssetDynamicText_All();
        Global.DataMgr.LoadAsset(() =>
            {
                IGlobal.DestroyLoadCounter();
			
                SetLoginBtn(true);
                Global.WindowMgr.WaitingWindow.Stop(0.0f);
                // The terms window opens only for Language 1 while the tosName pref is still 0 or
                // missing.
                if (Global.GameMgr.m_Option.Language == 1 && PlayerPrefs.GetInt(CTOSWindow.tosName, 0) == 0)
                {
                    Global.WindowMgr.GetDynamicWindow<CTOSWindow>(EWINDOW_ID.WINDOW_PRIVACY);
                }
            });
	}

	void SetLoginBtn(bool bSet) {
		if (bSet) {
			m_Login.SetActive (true);
			m_GameStartLabel.text = "Touch Screen";
		} else {
			m_Login.SetActive (false);
		}
	}

	/// <summary>
	/// Hiding the button stops repeated taps while login runs. A failed sign-in calls this with
	/// false to show it again.
	/// </summary>
	public void SetLoginBtnLock(bool bLock){
		m_GameStartBtn.gameObject.SetActive (!bLock);
	}
	public void OnGameStartBtnClick() {
		if (null == Global.GameMgr)
			return;
		
		SetLoginBtnLock (true);

		Global.AdMob.RequestAd ();
		Global.FireBaseMgr.LogEvent (CFireBaseManager.LogType.Login, -1);
		// GUEST loads play at once. The NAVER case takes no action here.
		switch (Global.GameMgr.m_Option.AccountType) {
		case EACCOUNT_TYPE.GUEST:
			Global.GameControlMgr.LoadPlay ();
			break;
        case EACCOUNT_TYPE.NAVER:
			break;
		case EACCOUNT_TYPE.ANDROID:
		case EACCOUNT_TYPE.IOS:
			// A user who is already authenticated skips sign-in. Otherwise Signin answers through
			// the callback, which either continues the same way or shows the message and unhides
			// the button.
			if(Global.GameServiceMgr.IsAuthenticated){
				GlobalValue.GameServiceUserName = NPBinding.GameServices.LocalUser.Name;
				Global.CloudServiceMgr.Init(null);
                Global.GameControlMgr.LoadPlay();
			}
			else{
				System.Action<bool,string> loginFailCallback = delegate(bool sucess, string msg) {
					if(sucess){
						Global.CloudServiceMgr.Init(null);
						Global.GameControlMgr.LoadPlay ();
					}
					else{
						Global.WindowMgr.CreateMsgBox(msg, EMSG_BOX_STYLE.STYLE_ONE_BUTTON, null, null);
						SetLoginBtnLock(false);
						
					}
				};

				Global.GameServiceMgr.Signin (loginFailCallback);		
			}
			break;
		}
	}
}
