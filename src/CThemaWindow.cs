/*
 * Lists every theme in a reusable grid and slides a side selector panel in and out with a position
 * tween. OpenUI tracks whether the panel is open; the background and pan swiping are switched so
 * that swiping is off while the panel is open or sliding in.
 */
using UnityEngine;

public class CThemaWindow : CWindow
{
    public UIReuseGrid m_Grid;

    public TweenPosition tweenPos;
    public GameObject BG;

    private Vector3 defFrom = Vector3.zero;
    private Vector3 defTo = Vector3.zero;
    private bool OpenUI = false;
    
    protected override void InitWindow()
    {
        {
            // One cell is added per theme, with indices 0 to MaxThema - 1.
            m_Grid.InitData(null);
            for(int i = 0; i < GlobalValue.MaxThema; ++i)
            {
                CThemaCellData data = new CThemaCellData();
                data.ThemaIndex = i;
                m_Grid.AddItem(data);
            }
            m_Grid.UpdateAllCellData();
        }
    }

    public void CheckCloseUI()
    {
        if(OpenUI)
        {
            OpenUI = false;
            // Snaps straight to the closed position without a tween.
            tweenPos.transform.localPosition = defFrom;
            OnEndTweenPos();
        }
    }

    public void OnBtnSelectThema()
    {
        // Both ends start at zero, so the first press records the current position as closed and
        // 162 units to the left as open.
        if (defFrom == defTo) // 좌측 셀렉트 UI 표출 개선
        {
            defFrom = tweenPos.transform.localPosition;
            defTo = defFrom;
            defTo.x -= 162F;
        }

        if (OpenUI)
        {
            tweenPos.from = defTo;
            tweenPos.to = defFrom;
        }
        else
        {
            tweenPos.from = defFrom;
            tweenPos.to = defTo;
            if(BG.activeSelf == false)
            {
                BG.SetActive(true);
            }
            Global.PanMgr.swipeDector.enabled = false;
        }       
        OpenUI = !OpenUI;

        if(tweenPos.enabled == false)
        {
            tweenPos.enabled = true;
        }
        tweenPos.ResetToBeginning();
    }
    
    /// <summary>
    /// Only after a close does this hide the background and allow swiping again.
    /// </summary>
    public void OnEndTweenPos()
    {
        if( OpenUI == false)
        {
            if(BG.activeSelf == true)
            {
                BG.SetActive(false);
            }
            Global.PanMgr.swipeDector.enabled = true;
        }
    }

    public void UpdateDataCell()
    {
        m_Grid.UpdateAllCellData();
    }
}
