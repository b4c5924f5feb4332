/*
 * Purchase confirmation popup that shows a title and one of three content layouts chosen by cash
 * type. CreateMsgBox maps the type to a layout through CheckType and fills it. Single-item types
 * set a fixed atlas sprite and a count, Package only shows layout 3, and Thema derives the sprite
 * id from value. The callback is stored last, and OK passes true to it before destroying the
 * popup.
 */
using UnityEngine;

public class CMsgBoxCash : CWindow
{
    /// <summary>
    /// Coin and the three item types use layout 1, Thema uses layout 2 and Package uses layout 3.
    /// </summary>
    public enum ECASH_TYPE
    {
        Coin,
        ItemUndo,
        ItemUpgrade,
        ItemClean,
        Package,
        Thema
    }

	public UILabel			m_TextLabel;

    public GameObject m_Type1;
    public GameObject m_Type2;
    public GameObject m_Type3;

    public UISprite	m_Type1Icon;
    public UILabel m_Type1Count;

    public UISprite m_Type2Icon;
    private UIPanel m_WindowPanel;
    private MsgBoxEvent m_BoxEvent;

    protected override void InitWindow()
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

    public void CreateMsgBox(string TitleText, ECASH_TYPE cashType, int value, MsgBoxEvent BoxEvent)
    {
        m_TextLabel.text = TitleText;

        switch (cashType)
        {
            case ECASH_TYPE.Coin:
                CheckType(1);
                // Sprite id 1 is fixed here for Coin. The item cases use 3, 4 and 5 in the same
                // way.
                Global.DataMgr.SetAtlasSprite(1, m_Type1Icon);
                m_Type1Icon.MakePixelPerfect();
                m_Type1Count.text = value.ToString();
                break;
            case ECASH_TYPE.ItemUndo:
                CheckType(1);
                Global.DataMgr.SetAtlasSprite(3, m_Type1Icon);
                m_Type1Icon.MakePixelPerfect();
                m_Type1Count.text = value.ToString();
                break;
            case ECASH_TYPE.ItemUpgrade:
                CheckType(1);
                Global.DataMgr.SetAtlasSprite(4, m_Type1Icon);
                m_Type1Icon.MakePixelPerfect();
                m_Type1Count.text = value.ToString();
                break;
            case ECASH_TYPE.ItemClean:
                CheckType(1);
                Global.DataMgr.SetAtlasSprite(5, m_Type1Icon);
                m_Type1Icon.MakePixelPerfect();
                m_Type1Count.text = value.ToString();
                break;
            case ECASH_TYPE.Package:
                CheckType(3);
                break;
            case ECASH_TYPE.Thema:
                CheckType(2);
                // Here value is an offset, not a count: value 5 gives sprite id 11005. The count
                // label is not filled in this case.
                uint themaObjId = (uint)(11000 + value);
                Global.DataMgr.SetAtlasSprite(themaObjId,m_Type2Icon);
                m_Type2Icon.MakePixelPerfect();
                break;
            default:
                // An unknown type only logs, and the layouts stay as they were.
                Debug.LogErrorFormat("out of range... cashtype: {0}", cashType.ToString());
                break;
        }

        // The callback is set after the switch, so an unknown cash type still keeps it.
        m_BoxEvent = BoxEvent;
    }

    /// <summary>
    /// Activates exactly one of the three layout objects and only touches those whose state must
    /// change. Any other Type leaves all three as they are.
    /// </summary>
    public void CheckType(int Type)
    {
        switch (Type)
        {
            case 1:
                if (!m_Type1.activeSelf)
                    m_Type1.SetActive(true);
                if(m_Type2.activeSelf)
                    m_Type2.SetActive(false);
                if (m_Type3.activeSelf)
                    m_Type3.SetActive(false);
                break;
            case 2:
                if (m_Type1.activeSelf)
                    m_Type1.SetActive(false);
                if (!m_Type2.activeSelf)
                    m_Type2.SetActive(true);
                if (m_Type3.activeSelf)
                    m_Type3.SetActive(false);
                break;
            case 3:
                if (m_Type1.activeSelf)
                    m_Type1.SetActive(false);
                if (m_Type2.activeSelf)
                    m_Type2.SetActive(false);
                if (!m_Type3.activeSelf)
                    m_Type3.SetActive(true);
                break;
        }
    }

    public void OnBtnOK()
    {
        SetActiveWindow(false);

        if (m_BoxEvent != null)
            m_BoxEvent(true);

        NGUITools.Destroy(this.gameObject);
    }
}
