/*
 * Reward notice popup with a title, an OK caption, a reward icon and a count. CreateMsgBox reads a
 * reward record: COIN uses one fixed sprite, ITEM picks a sprite by the item type held in Value,
 * and other types only log. The count shows as "x" plus Count. CreateMsgBoxFromThemaObject shows a
 * thema object's sprite instead and hides the count. OK passes true to the stored callback and
 * destroys the popup.
 */
using UnityEngine;

public class CMsgBoxPoint : CWindow
{
	public UILabel			m_TextLabel;
	public UILabel			m_OKLabel;

	public UISprite			m_RewardIcon;
	public UILabel			m_RewardCount;

	private UIPanel			m_WindowPanel;
	private MsgBoxEvent		m_BoxEvent;

	//---------------------------------------------------------------------------------------------------
	// 각종 초기화 함수들
	//---------------------------------------------------------------------------------------------------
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
		}
		else
		{
			m_WindowPanel.depth = Global.WindowMgr.IncPopupCount(this);
		}	
	}

	public void	CreateMsgBox(string TitleText, string OkText, int rewardId, MsgBoxEvent BoxEvent)
	{
		m_TextLabel.text = TitleText;
		m_OKLabel.text = OkText;

		// rewardId must name an existing reward, because .Value is read directly.
		SReward? reward = Global.DataMgr.GetReward(rewardId);

		switch ((EPOINT_TYPE)reward.Value.Type) {
		case EPOINT_TYPE.COIN:
			Global.DataMgr.SetAtlasSprite (1, m_RewardIcon);
			break;
		case EPOINT_TYPE.ITEM:
			// For ITEM rewards, Value holds the item type. An unknown type logs and leaves the
			// icon unchanged.
			switch((EITEM_TYPE)reward.Value.Value)
			{
			case EITEM_TYPE.UNDO:
				Global.DataMgr.SetAtlasSprite (3, m_RewardIcon);
				break;
			case EITEM_TYPE.UPGRADE:
				Global.DataMgr.SetAtlasSprite (4, m_RewardIcon);
				break;
			case EITEM_TYPE.CLEAN:
				Global.DataMgr.SetAtlasSprite (5, m_RewardIcon);
				break;
			default:
				Debug.LogErrorFormat("out of range... Value: {0}", reward.Value.Value);
				break;
			}
			break;
		default:
			Debug.LogErrorFormat("out of range... type: {0}", reward.Value.Type);
			break;
		}

		// The count label is turned back on in case CreateMsgBoxFromThemaObject hid it. For
		// example, Count 3 shows "x3".
		if(false == m_RewardCount.enabled)
		{
			m_RewardCount.enabled = true;
		}
		m_RewardCount.text = string.Format ("x{0}", reward.Value.Count);

		m_BoxEvent = BoxEvent;

	}

	public void CreateMsgBoxFromThemaObject(string TitleText, string OkText, int themaobjId, MsgBoxEvent BoxEvent)
	{
		m_TextLabel.text = TitleText;
		m_OKLabel.text = OkText;

		SThemaObject? themaobj = Global.DataMgr.GetThemaObject (themaobjId);

		// themaobjId must name an existing thema object, because .Value is read directly.
		Global.DataMgr.SetAtlasSprite (themaobj.Value.AtlasId, m_RewardIcon);

		// This resizes the icon to the sprite's own size. CreateMsgBox leaves the icon size as it
		// is.
		m_RewardIcon.MakePixelPerfect ();

		m_RewardCount.enabled = false;

		m_BoxEvent = BoxEvent;
	}


	// OK 버튼
	public void		OnBtnOK()
	{
		SetActiveWindow(false);

		if (m_BoxEvent != null)
			m_BoxEvent(true);

		NGUITools.Destroy(this.gameObject);
	}
}
