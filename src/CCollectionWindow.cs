using UnityEngine;

/// <summary>
/// Collection list: one row per theme, each showing which of its objects the user owns.
/// </summary>
public class CCollectionWindow : CWindow
{
    public UIReuseGrid m_Grid;

    protected override void InitWindow()
    {
        m_Grid.InitData(null);
        for (int i = 0; i < GlobalValue.MaxThema; ++i)
        {
            CCollectionCellData data = new CCollectionCellData();
            data.ThemaIndex = i;
            m_Grid.AddItem(data);
        }
    }

    public override void OnActive(bool bActive)
    {
        base.OnActive(bActive);
        if (bActive) UpdateDataCell();
    }

    public void UpdateDataCell()
    {
        m_Grid.UpdateAllCellData();
    }

    public void OnBtnClose()
    {
        Global.PanMgr.swipeDector.enabled = true;
        Global.WindowMgr.HideWindow(EWINDOW_ID.ID_COLLECTION);
        Global.WindowMgr.ShowPlayGameWindow();
    }
}
