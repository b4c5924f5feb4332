using UnityEngine;
using System.Collections;
using GiftBoxPopup;
using Firebase.Analytics;

public class COptionWindow : CWindow
{
	public UILabel LabelSound;
	public UILabel LabelLanguage;
	public GameObject PopupSelectLanguage;
	public UIButton GPGButton;
	public UIButton LogOut;
	public UILabel GPGText;

	
	bool CloudFirstInit = false;
	protected override void InitWindow ()
	{
		
	}
	
	public override void OnActive (bool bActive)
	{
		if (bActive)
		{
			UpdateService();
			
			UpdateDataSound();
			UpdateDataLanguage();
		}
	}
	
	bool IsLock = false;
	
	
	void UpdateService()
	{
		switch (Global.GameMgr.m_Option.AccountType)
		{
			case EACCOUNT_TYPE.SYSTEM:
			{
				LogOut.gameObject.SetActive(false);
				GPGButton.enabled = true;
				GPGButton.SetState(UIButtonColor.State.Normal, true);
				GPGText.text = Global.DataMgr.GetInterFaceText(203);
				break;
			}
			case EACCOUNT_TYPE.GOOGLE:
			{
				GPGText.text = Global.DataMgr.GetInterFaceText(210);
				break;
			}
			case EACCOUNT_TYPE.GOOGLE_FIREBASE:
			{
				GPGButton.enabled = false;
				GPGButton.SetState(UIButtonColor.State.Disabled, true);
				
				GPGText.text = string.Format("{0}: {1}", Global.DataMgr.GetInterFaceText(210), Global.GameServiceMgr.UserName);
				
				LogOut.gameObject.SetActive(true);
				break;
			}
			case EACCOUNT_TYPE.GAME_CENTER:
			{	
				GPGButton.enabled = false;
				GPGButton.SetState(UIButtonColor.State.Disabled, true);
				
				GPGText.text = string.Format("{0}: {1}", Global.DataMgr.GetInterFaceText(226), Global.GameServiceMgr.UserName);
				
				LogOut.gameObject.SetActive(false);
				break;
			}
		}
	}
	
	void UpdateDataSound()
	{
		uint Key = 200;
		if (!Global.GameMgr.m_Option.SE)
		{
			Key = 201;
		}
		LabelSound.text = Global.DataMgr.GetInterFaceText(Key);
	}
	
	void UpdateDataLanguage()
	{
		uint Key = (uint)(299 + Global.GameMgr.m_Option.Language);
		LabelLanguage.text = Global.DataMgr.GetInterFaceText(Key);
	}
	
	public void OnWindowClose()
	{
		Global.PanMgr.swipeDector.enabled = true;
		Global.WindowMgr.HideWindow(EWINDOW_ID.EW_OPTION_WINDOW);
		Global.WindowMgr.ShowPlayGameWindow();
	}
	
	public void OnSoundOnOff()
	{
		Global.GameMgr.m_Option.SE = !Global.GameMgr.m_Option.SE;
		Global.SoundAction.IsSE = Global.GameMgr.m_Option.SE;
		Global.GameMgr.m_Option.SaveData();
		UpdateDataSound();
	}
	
	public void OnLanguage()
	{
		PopupSelectLanguage.SetActive(true);
	}
	
	public void OnRecoveryPurchase()
	{
		Global.IAPMgr.RestorePurchases();
	}
	
	public void OnSigninGoogle()
	{
		if (!Global.GameServiceMgr.isAvailable)
		{
			string MSG = Global.DataMgr.GetInterFaceText(901);
			Global.WindowMgr.CreateMsgBox(MSG, EMSG_BOX_STYLE.EM_OK);
			return;
		}
		
		if (IsLock == true)
		{
			return;
		}
		Global.WindowMgr.CreateMsgBox(Global.DataMgr.GetInterFaceText(220),
		                              EMSG_BOX_STYLE.EM_YESNO, null,
		delegate(bool bYes) {
			if (bYes == true)
			{
				IsLock = true;
				Global.WindowMgr.WaitingWindow.Play(true);
				Global.GameServiceMgr.Signin((sucess, error) => {
					if (sucess == true)
					{
						Global.WindowMgr.WaitingWindow.Stop();
						if (Global.CloudServiceMgr.IsInit == true)
						{
							CloudFirstInit = true;
							StartChangeSignin();
						}
						else
						{
							StartInitCloudService();
						}
					}
					else
					{
						IsLock = false;
						Global.WindowMgr.WaitingWindow.Stop();
						Global.WindowMgr.CreateMsgBox(error, EMSG_BOX_STYLE.EM_OK);
					}
				}
				);
			}
		}
		);
	}
	
	void StartInitCloudService()
	{
		StopCoroutine("Co_WaitStartInitCloudService");
		StartCoroutine("Co_WaitStartInitCloudService");
	}
	
	IEnumerator Co_WaitStartInitCloudService()
	{
		yield return new WaitForSeconds(0.1f);
		PogressInitCloudService();
	}
	
	void PogressInitCloudService()
	{
		if (string.IsNullOrEmpty(Global.GameMgr.m_Option.BackupUserName) == true)
		{
			Global.WindowMgr.WaitingWindow.PlayCloseTimer(false, textMessage : Global.DataMgr.GetInterFaceText(224), CloseTime:10);
		}
		else
		{
			Global.WindowMgr.WaitingWindow.Play(false, textMessage : Global.DataMgr.GetInterFaceText(224));
		}
		
		Global.CloudServiceMgr.Init((Success) => {
			if (Success == false)
			{
				Global.WindowMgr.WaitingWindow.Stop();
				Global.WindowMgr.CreateMsgBox(Global.DataMgr.GetInterFaceText(221),
				                              EMSG_BOX_STYLE.EM_YESNO, null,
				delegate(bool bYes) {
					if (bYes == true)
					{
						StartInitCloudService();
					}
					else
					{
						StartProgressSignOut();
					}
				}
				);
			}
			else
			{
				StartChangeSignin();
			}
		}
		);
	}
	
	void StartChangeSignin()
	{
		StopCoroutine("Co_WaitStart_ChangeSignin");
		StartCoroutine("Co_WaitStart_ChangeSignin");
	}
	
	IEnumerator Co_WaitStart_ChangeSignin()
	{
		yield return new WaitForSeconds(0.1f);
		ChangeSignin();
	}
	
	void ChangeSignin()
	{
		if (CloudFirstInit == true)
		{
			if (Global.GameMgr.m_Option.BackupUserName == GlobalValue.GameServiceUserName)
			{
				Global.WindowMgr.WaitingWindow.Stop();
				Global.GameMgr.m_Option.SaveBackupName(string.Empty);
				Global.userDataMgr.RevertCloudData();
				Global.GameServiceMgr.LoadAndCheckAchievments();
				Global.GameServiceMgr.CheckLeaderboard();
			}
			else
			{
				Global.WindowMgr.WaitingWindow.Play(false, textMessage : Global.DataMgr.GetInterFaceText(224));
			}
			CloudFirstInit = false;
			OnWindowClose();
		}
		else
		{
			if (Global.GameMgr.m_Option.BackupUserName == GlobalValue.GameServiceUserName)
			{
				Global.WindowMgr.WaitingWindow.Stop();
				Global.GameMgr.m_Option.SaveBackupName(string.Empty);
				Global.userDataMgr.RevertCloudData();
				Global.GameServiceMgr.LoadAndCheckAchievments();
				Global.GameServiceMgr.CheckLeaderboard();
				OnWindowClose();
			}
		}
		
		#if UNITY_ANDROID
		
		Global.GameMgr.m_Option.SaveDataAccountType(EACCOUNT_TYPE.GOOGLE_FIREBASE, true);
		#elif UNITY_IOS
		
		Global.GameMgr.m_Option.SaveDataAccountType(EACCOUNT_TYPE.GAME_CENTER, true);
		#endif
		UpdateService();
		
		CPlayGameWindow PlayWindow = Global.WindowMgr.GetActiveWindow<CPlayGameWindow>(EWINDOW_ID.EW_PLAYGAME_WINDOW);
		if (PlayWindow != null)
		{
			if (Global.GameMgr.m_Option.AccountType == EACCOUNT_TYPE.GOOGLE_FIREBASE)
			{
				PlayWindow.GPGButton.SetActive(true);
			}
			else if (Global.GameMgr.m_Option.AccountType == EACCOUNT_TYPE.GAME_CENTER)
			{
				PlayWindow.GameCenterButton.SetActive(true);
			}
		}
		
		IsLock = false;
	}
	
	public void CloseSyncCloud()
	{
		Global.GameServiceMgr.LoadAndCheckAchievments();
		Global.GameServiceMgr.CheckLeaderboard();
		
		OnWindowClose();
	}
	
	void StartRetrySignOut()
	{
		Global.WindowMgr.WaitingWindow.Play();
		StopCoroutine("Co_WaitStartRetrySignOut");
		StartCoroutine("Co_WaitStartRetrySignOut");
	}
	
	IEnumerator Co_WaitStartRetrySignOut()
	{
		yield return new WaitForSeconds(0.1f);
		RetrySignOut();
	}
	
	void RetrySignOut()
	{
		Global.GameServiceMgr.SignOut((success, error) => {
			Global.WindowMgr.WaitingWindow.Stop();
			if (success == true)
			{
				StartProgressSignOut();
			}
			else
			{
				string MSG = string.Format(Global.DataMgr.GetInterFaceText(223), error);
				Global.WindowMgr.CreateMsgBox(MSG, EMSG_BOX_STYLE.EM_OK, null,
				delegate(bool bOK) {
					StartRetrySignOut();
				}
				);
			}
		}
		);
	}
	
	public void OnSigninFacebook()
	{
		
	}
	
	public void OnLogout()
	{
		if (IsLock == true)
		{
			return;
		}
		
		switch (Global.GameMgr.m_Option.AccountType)
		{
			case EACCOUNT_TYPE.SYSTEM:
			{
				Debug.LogWarning("check system");
				break;
			}
			case EACCOUNT_TYPE.GOOGLE:
			{
				break;
			}
			case EACCOUNT_TYPE.GOOGLE_FIREBASE:
			case EACCOUNT_TYPE.GAME_CENTER:
			{
				Global.WindowMgr.CreateMsgBox(Global.DataMgr.GetInterFaceText(216),
				                              EMSG_BOX_STYLE.EM_YESNO, null,
				delegate(bool ok) {
					if (ok == true)
					{
						IsLock = true;
						Global.WindowMgr.WaitingWindow.Play(true);
						Global.GameMgr.m_Option.SaveBackupName(GlobalValue.GameServiceUserName);
						GlobalValue.GameServiceUserName = string.Empty;
						StartCoroutine("Co_WaitStart_ProgressCloudSave");
					}
				}
				);
				
				break;
			}	
		}	
	}
	
	IEnumerator Co_WaitStart_ProgressCloudSave()
	{
		yield return new WaitForSeconds(0.1f);
		ProgressCloudSave();
	}
	
	void ProgressCloudSave()
	{
		Global.userDataMgr.SaveData();
		Global.CloudServiceMgr.Synchronise((ok) => {
			if (ok == false)
			{
				IsLock = false;
				Global.WindowMgr.WaitingWindow.Stop();
				Global.WindowMgr.CreateMsgBox(Global.DataMgr.GetInterFaceText(217), EMSG_BOX_STYLE.EM_YESNO, null, null);
			}
			else
			{
				StartProgressSignOut();
			}
		}
		);
	}
	
	void StartProgressSignOut()
	{
		StopCoroutine("Co_WaitStartPorgressSignOut");
		StartCoroutine("Co_WaitStartPorgressSignOut");
	}
	
	IEnumerator Co_WaitStartPorgressSignOut()
	{
		yield return new WaitForSeconds(0.1f);
		ProgressSignout();
	}
	
	void ProgressSignout()
	{
		Global.GameServiceMgr.SignOut((success, error) => {
			Global.WindowMgr.WaitingWindow.Stop();
			if (success == false)
			{
				StartRetrySignOut();
				return;
			}
			
			Global.WindowMgr.CreateMsgBox(Global.DataMgr.GetInterFaceText(222), EMSG_BOX_STYLE.EM_OK);
			
			CPlayGameWindow PlayWindow = Global.WindowMgr.GetActiveWindow<CPlayGameWindow>(EWINDOW_ID.EW_PLAYGAME_WINDOW);
			if (PlayWindow != null)
			{
				if (Global.GameMgr.m_Option.AccountType == EACCOUNT_TYPE.GOOGLE_FIREBASE)
				{
					PlayWindow.GPGButton.SetActive(false);
				}
				else if (Global.GameMgr.m_Option.AccountType == EACCOUNT_TYPE.GAME_CENTER)
				{
					PlayWindow.GameCenterButton.SetActive(false);
				}
			}
			
			Global.GameMgr.m_Option.SaveDataAccountType(EACCOUNT_TYPE.SYSTEM, true);
			Global.userDataMgr.ClearData();
			
			
			OnWindowClose();
			IsLock = false;
		}
		);
	}
	
	public void OnCloseSelectLanguage()
	{
		PopupSelectLanguage.SetActive(false);
	}
	
	void SelectLanguage(ELANGUAGE_TYPE type)
	{
		Global.WindowMgr.CreateMsgBox(Global.DataMgr.GetInterFaceText(214), EMSG_BOX_STYLE.EM_YESNO, null,
		delegate(bool bYes) {
			if (bYes == true)
			{
				Global.GameMgr.m_Option.Language = (int)type;
				GlobalLocal.SetSelectLanguage(type);
				Global.GameMgr.m_Option.SaveLanguage();
				Global.GameMgr.AppliactionQuit();
			}
		}
		);
	}
	
	public void OnSelectKOR()
	{
		SelectLanguage(ELANGUAGE_TYPE.KOR);
	}
	
	public void OnSelectENG()
	{
		SelectLanguage(ELANGUAGE_TYPE.ENG);
	}
	
	public void OnSelectGER()
	{
		SelectLanguage(ELANGUAGE_TYPE.GER);
	}
	
	public void OnSelectJPN()
	{
		SelectLanguage(ELANGUAGE_TYPE.JPN);
	}
	
	public void OnSelectCHN_tr()
	{
		SelectLanguage(ELANGUAGE_TYPE.CHN_tr);
	}
	
	public void OnSelectCHN_si()
	{
		SelectLanguage(ELANGUAGE_TYPE.CHN_si);
	}
	
	public void OnSelectSPA()
	{
		SelectLanguage(ELANGUAGE_TYPE.SPA);
	}
	
	public void OnSelectPOR()
	{
		SelectLanguage(ELANGUAGE_TYPE.POR);
	}
	
	public void OnSelectRUS()
	{
		SelectLanguage(ELANGUAGE_TYPE.RUS);
	}
	
	public void OnSelectITA()
	{
		SelectLanguage(ELANGUAGE_TYPE.ITA);
	}
	
	public void OnSelectTUR()
	{
		SelectLanguage(ELANGUAGE_TYPE.TUR);
	}
	
	public void OnSelectIDN()
	{
		SelectLanguage(ELANGUAGE_TYPE.IDN);
	}
	
	public void OnSelectTHA()
	{
		SelectLanguage(ELANGUAGE_TYPE.THA);
	}
	
	public void OnSelectVTN()
	{
		SelectLanguage(ELANGUAGE_TYPE.VTN);
	}
	
	public void OnSelectFRA()
	{
		SelectLanguage(ELANGUAGE_TYPE.FRA);
	}
	
	public void OnSelectDAN()
	{
		SelectLanguage(ELANGUAGE_TYPE.DAN);
	}
	
	public void OnSelectHIN()
	{
		SelectLanguage(ELANGUAGE_TYPE.HIN);
	}
	
	public void OnSelectSWE()
	{
		SelectLanguage(ELANGUAGE_TYPE.SWE);
	}
	
	public void OnSelectFIN()
	{
		SelectLanguage(ELANGUAGE_TYPE.FIN);
	}
	
	public void OnSelectNOR()
	{
		SelectLanguage(ELANGUAGE_TYPE.NOR);
	}
	
	public void OnSelectDUT()
	{
		SelectLanguage(ELANGUAGE_TYPE.DUT);
	}
	
	public void OnSelectCRO()
	{
		SelectLanguage(ELANGUAGE_TYPE.CRO);
	}
	
	public void OnSelectSWI()
	{
		SelectLanguage(ELANGUAGE_TYPE.SWI);
	}
	
	public void OnSelectPOL()
	{
		SelectLanguage(ELANGUAGE_TYPE.POL);
	}
}
