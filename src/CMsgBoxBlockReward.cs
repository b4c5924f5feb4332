/*
 * Popup that shows a thema object reward for a block challenge. CreateMsgBox sets the first reward
 * sprite from the object's atlas id and keeps the callback. ChangeMode then changes the layout
 * after the challenge and hides the challenge button either way. On success it places a second
 * reward sprite beside the first and shows success text; on failure it shows failure text. OK
 * reports true. Going to thema missions opens the main menu's thema view and reports false.
 */
using UnityEngine;

public class CMsgBoxBlockReward : CWindow
{
    public UISprite m_Reward1;
    public UISprite m_Reward2;
    public UILabel m_RewardText;
    public GameObject m_ChallengeBtn;

	private UIPanel m_WindowPanel;
    /// <summary>
    /// First has no case in ChangeMode, so passing it only logs an error.
    /// </summary>
    public enum EMODE
    { 
        First,
        Reward_Success,
        Reward_Fail,
    }

	private MsgBoxEvent m_BoxEvent;

	protected override void		InitWindow()
	{
		m_WindowPanel = GetComponent<UIPanel>();
	}

    public override void OnActive(bool bActive)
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
	public void CreateMsgBox(int themaobjId, MsgBoxEvent BoxEvent)
	{
		// themaobjId must name an existing thema object, because .Value is read directly.
		SThemaObject? themaobj = Global.DataMgr.GetThemaObject(themaobjId);

        Global.DataMgr.SetAtlasSprite(themaobj.Value.AtlasId, m_Reward1);

		m_BoxEvent = BoxEvent;
	}

    public void ChangeMode(CMsgBoxBlockReward.EMODE mode, int themaobjId)
    {
        switch (mode)
        {
            case CMsgBoxBlockReward.EMODE.Reward_Success:
                m_ChallengeBtn.gameObject.SetActive(false);
                // On success, reward 1 moves to x -100 and reward 2 to x 100, with y and z kept,
                // so the two sit side by side around the centre.
                Vector3 v = m_Reward1.transform.localPosition;
                v.x = -100f;
                m_Reward1.transform.localPosition = v;

                m_Reward2.gameObject.SetActive(true);
                v = m_Reward2.transform.localPosition;
                v.x = 100f;
                m_Reward2.transform.localPosition = v;

                m_RewardText.gameObject.SetActive(true);
                m_RewardText.text = Global.DataMgr.GetInterFaceText(1005);

                // This lookup uses ChangeMode's own id, which may differ from the one given to
                // CreateMsgBox.
                SThemaObject? themaobj = Global.DataMgr.GetThemaObject(themaobjId);

                Global.DataMgr.SetAtlasSprite(themaobj.Value.AtlasId, m_Reward2);
                m_Reward2.MakePixelPerfect();

                break;
            case CMsgBoxBlockReward.EMODE.Reward_Fail:
                m_ChallengeBtn.gameObject.SetActive(false);

                m_RewardText.gameObject.SetActive(true);
                m_RewardText.text = Global.DataMgr.GetInterFaceText(1006);
                break;
            default:
                Debug.LogErrorFormat("out of range... mode: {0}", mode.ToString());
                break;
        }
    }

	public void	OnBtnOK()
	{
		SetActiveWindow(false);

		if (m_BoxEvent != null)
			m_BoxEvent(true);

		NGUITools.Destroy(this.gameObject);
	}

    public void OnGotoThemaMission()
    {
		SetActiveWindow(false);

		CMainMenuWindow window = Global.WindowMgr.GetActiveWindow<CMainMenuWindow>(EWINDOW_ID.WINDOW_MAIN);
		// The thema view opens only if the main menu is active. The callback still gets false
		// either way.
		if (null != window) {
			window.OnBtnThema ();
		}
		//메인 메뉴
		if (m_BoxEvent != null)
			m_BoxEvent(false);

		NGUITools.Destroy(this.gameObject);
    }
    public void OnChallenge()
    {
        // This only starts the rewarded video. The popup stays open and keeps its callback.
        Global.unityAds.ShowRewardedVideoFromBlockReward();
    }
}
