/*
 * Yes/No popup whose button captions are set by the caller. Besides the popup count, OnActive
 * pushes the window onto the window manager's display stack and pops it again on close. The
 * Android back button answers like No and destroys the popup.
 */
using UnityEngine;

public class CMsgBoxCustom : CWindow {
	public UILabel m_YesLabel;
	public UILabel m_NoLabel;
	public UILabel m_TextLabel;
	private UIPanel			m_WindowPanel;
	private MsgBoxEvent		m_BoxEvent;

	protected override void		InitWindow()
	{
		m_WindowPanel = GetComponent<UIPanel>();
	}

	//---------------------------------------------------------------------------------------------------
	// 각종 편의 함수들
	//---------------------------------------------------------------------------------------------------
	public override void	OnActive(bool bActive)
	{
		base.OnActive(bActive);

		if (!bActive)
		{
			Global.WindowMgr.DecPopupCount(this);
			// The display stack entry is removed along with the popup count, so the two stay
			// paired with AddDisplayPopup.
			Global.WindowMgr.PopDisplayStack(false, EWINDOW_ID.WINDOW_MSGBOX_CUSTOM);
		}
		else
		{
			m_WindowPanel.depth = Global.WindowMgr.IncPopupCount(this);
			Global.WindowMgr.AddDisplayPopup(EWINDOW_ID.WINDOW_MSGBOX_CUSTOM, this);
		}	
	}

	/// <summary>
	/// This reports false like OnBtnNo, but it decrements the popup count itself instead of going
	/// through SetActiveWindow.
	/// </summary>
	public override bool	AndroidBackBtn()
	{
		if (m_BoxEvent != null)
			m_BoxEvent(false);
		Global.WindowMgr.DecPopupCount (this);
		NGUITools.Destroy(gameObject);

		return true;
	}

	/// <summary>
	/// Only text and the callback change. Both buttons are always shown.
	/// </summary>
	public void	CreateMsgBox(string BoxText, string YesText, string NoText, MsgBoxEvent BoxEvent)
	{
		m_TextLabel.text = BoxText;
		m_YesLabel.text = YesText;
		m_NoLabel.text = NoText;

		m_BoxEvent = BoxEvent;
	}
		
	public void		OnBtnYes()
	{
		SetActiveWindow(false);

		if (m_BoxEvent != null)
			m_BoxEvent(true);
		
		NGUITools.Destroy(this.gameObject);
	}

	public void		OnBtnNo()
	{
		SetActiveWindow(false);

		if (m_BoxEvent != null)
			m_BoxEvent(false);

		NGUITools.Destroy(this.gameObject);
	}
}
