/*
 * Generic popup with either an OK button or Yes/No buttons. The choice is passed to a MsgBoxEvent
 * callback, and then the popup destroys itself. OnActive keeps the window manager's popup count in
 * step and takes the panel depth it returns. The CoolTime overload adds a countdown:
 * Coroutine_Time adds the remaining whole seconds to the text every second and closes the popup
 * with a false answer at zero. ResizeHeight makes the first child sprite taller to fit a tall
 * label.
 */
using UnityEngine;
using System.Collections;

public class CMsgBox : CWindow
{
	public UIButton			m_YesButton;
	public UIButton			m_NoButton;
	public UIButton			m_OkButton;
	public UILabel			m_TextLable;

	private UIPanel			m_WindowPanel;
	private MsgBoxEvent		m_BoxEvent;
	private float			m_CoolTime;
	private float			m_CoolStartTime;
	private string			m_BoxText;
	/// <summary>
	/// Height budget for the text before ResizeHeight enlarges the background.
	/// </summary>
	private int m_iMaxTextLabelSize = 182;

	protected override void		InitWindow()
	{
		m_WindowPanel = GetComponent<UIPanel>();

	}


	public override void	OnActive(bool bActive)
	{
		base.OnActive(bActive);

		if (!bActive)
		{
			Global.WindowMgr.DecPopupCount(this);
		}
		else
		{
			m_WindowPanel.depth = Global.WindowMgr.IncPopupCount(this);

			// The countdown starts on activation when a cool time was set earlier, for example by
			// the CoolTime overload called before the window became active.
			if (m_CoolTime != 0)
				StartCoroutine("Coroutine_Time");
		}	

	}

	public int		GetDepth() { return m_WindowPanel.depth; }
	public void		SetDepth(int Depth) { m_WindowPanel.depth = Depth; }

	public void		CreateMsgBox(string BoxText, EMSG_BOX_STYLE BoxStyle, MsgBoxEvent BoxEvent)
	{
		m_TextLable.text = BoxText;
		m_BoxEvent = BoxEvent;

		m_YesButton.gameObject.SetActive(false);
		m_NoButton.gameObject.SetActive(false);
		m_OkButton.gameObject.SetActive(false);

		if (BoxStyle == EMSG_BOX_STYLE.STYLE_ONE_BUTTON)
		{
			m_OkButton.gameObject.SetActive(true);
		}

		else
		{
			m_YesButton.gameObject.SetActive(true);
			m_NoButton.gameObject.SetActive(true);
		}
	}

	public void		CreateMsgBox(string BoxText, float CoolTime, EMSG_BOX_STYLE BoxStyle, MsgBoxEvent BoxEvent)
	{
		m_BoxText = BoxText;
		m_TextLable.text = BoxText;
		m_BoxEvent = BoxEvent;

		m_YesButton.gameObject.SetActive(false);
		m_NoButton.gameObject.SetActive(false);
		m_OkButton.gameObject.SetActive(false);

		m_CoolTime = CoolTime;
		m_CoolStartTime = Time.time;

		if (BoxStyle == EMSG_BOX_STYLE.STYLE_ONE_BUTTON)
		{
			m_OkButton.gameObject.SetActive(true);
		}

		else
		{
			m_YesButton.gameObject.SetActive(true);
			m_NoButton.gameObject.SetActive(true);
		}

		// If the window is already active, the countdown is restarted so the new cool time
		// replaces any running one.
		if (IsActive())
		{
			StopCoroutine("Coroutine_Time");		
			StartCoroutine("Coroutine_Time");		
		}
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

	public void		OnBtnOK()
	{
		SetActiveWindow(false);

		if (m_BoxEvent != null)
			m_BoxEvent(true);

		NGUITools.Destroy(this.gameObject);
	}

	IEnumerator		Coroutine_Time()
	{
		WaitForSeconds		Wait = new WaitForSeconds(1.0f);

		while (true)
		{
            // For example, CoolTime 5 with 2.3 s elapsed gives 2.7, which shows as "(2)". The
            // popup closes on the first tick at or below 0.
            float			CoolTime = m_CoolTime - (Time.time - m_CoolStartTime);
			m_TextLable.text = string.Format("{0} ({1})", m_BoxText, Mathf.FloorToInt(CoolTime));

			if (CoolTime <= 0)
			{
				SetActiveWindow(false);

				if (m_BoxEvent != null)
					m_BoxEvent(false);

				NGUITools.Destroy(gameObject);
				yield break;
			}

			yield return Wait;
		}
	}

	// label 의 텍스트 사이즈에 맞게 Sprite 사이즈 설정
	public void ResizeHeight() {
			// For example, fontSize 20 leaves 162. A label 200 high exceeds that, so the sprite
			// grows by 200 - 162 + 20 = 58.
			int subtractionSpriteHeight = m_iMaxTextLabelSize - m_TextLable.fontSize;

		if (m_TextLable.height > subtractionSpriteHeight) {
			float subtractionResult = m_TextLable.localSize.y - subtractionSpriteHeight;

			UISprite sprite = GetComponentInChildren<UISprite> ();
			if (null != sprite) {
				sprite.height = (int)(sprite.height + subtractionResult + m_TextLable.fontSize);
			}
		}
	}

}
