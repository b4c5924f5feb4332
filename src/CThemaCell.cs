/*
 * Drives one theme entry in a reusable scroll list. UpdateData sets the button icon from atlas id
 * 1000 + theme and the lock sprite from 1100 + theme, then sets the lock and selection markers
 * from the user's save data. OnBtnSelect reads those markers back. A locked theme only shows
 * message 800. An unlocked, unselected theme asks with message 803; on yes it stores the
 * selection, calls the pan manager and calls UpdateDataCell on the open theme window, if there is
 * one.
 */
using UnityEngine;

public class CThemaCellData : IReuseCellData
{
    private int m_Idx;
    public CThemaCellData()
    {
    }

    public int Index
    {
        get
        {
            return m_Idx;
        }
        set
        {
            m_Idx = value;
        }
    }

    public int ThemaIndex
    {
        get;
        set;
    }
}

public class CThemaCell : UIReuseScrollViewCell
{
    public UIButton BtnIcon;
    public UISprite SprLock;
    public UISprite SprSelect;

    private int ThemaIdx;

    public override void UpdateData(IReuseCellData CellData)
    {
        CThemaCellData data = CellData as CThemaCellData;

        if (data == null)
        {
            Debug.LogError("ThemaCellData == null");
            return;
        }

        ThemaIdx = data.ThemaIndex;

        // When no atlas entry exists, the button keeps its previous normalSprite, which may be
        // left over from another theme the reused cell showed.
        var atlasFileData = Global.DataMgr.GetAtlasFileList(1000u + (uint)ThemaIdx);
        if( atlasFileData.HasValue )
        {
            BtnIcon.normalSprite = atlasFileData.Value.SpriteName;
        }

        Global.DataMgr.SetAtlasSprite(1100u + (uint)ThemaIdx, SprLock);

        // The lock is hidden only when this theme is in OpenThemaPage and the previous theme's
        // entry is above zero; theme 0 checks its own entry. Example: theme 3 is open but
        // OpenThemaPage[2] is 0, so the lock shows.
        if (Global.userDataMgr.userSaveData.OpenThemaPage.ContainsKey(ThemaIdx))
        {
            if (BtnIcon.enabled == false)
                BtnIcon.enabled = true;
            if (SprLock.gameObject.activeSelf == true)
                SprLock.gameObject.SetActive(false);
            // Clamping makes theme 0 compare against itself instead of index -1.
            int openThemaIdx = ThemaIdx - 1;
            if (openThemaIdx < 0)
                openThemaIdx = 0;
            if (Global.userDataMgr.userSaveData.OpenThemaPage.ContainsKey(openThemaIdx))
            {
                if (Global.userDataMgr.userSaveData.OpenThemaPage[openThemaIdx] > 0)
                {
                    if (SprLock.gameObject.activeSelf == true)
                        SprLock.gameObject.SetActive(false);
                }
                else
                {
                    if (SprLock.gameObject.activeSelf == false)
                        SprLock.gameObject.SetActive(true);
                }
            }
            else
            {
                if (SprLock.gameObject.activeSelf == false)
                    SprLock.gameObject.SetActive(true);
            }
        }
        else
        {
            if (SprLock.gameObject.activeSelf == false)
                SprLock.gameObject.SetActive(true);
        }

        // Only the theme saved as selected shows SprSelect.
        if (Global.userDataMgr.userSaveData.SelectThemaIdx == ThemaIdx)
        {
            if (SprSelect.gameObject.activeSelf == false)
                SprSelect.gameObject.SetActive(true);
        }
        else
        {
            if (SprSelect.gameObject.activeSelf == true)
                SprSelect.gameObject.SetActive(false);
        }
    }

    public void OnBtnSelect()
    {
        // The lock state left by the last UpdateData decides selectability. Message 800 gets the
        // zero-based ThemaIdx, and the box has no callback, so its answer changes nothing.
        if (SprLock.gameObject.activeSelf == true)
        {
            string str = string.Format(Global.DataMgr.GetInterFaceText(800), ThemaIdx);
            Global.WindowMgr.CreateMsgBox(str, EMSG_BOX_STYLE.MB_YESNO, (CWindow)null, null);
            return;
        }

        // Picking the theme that is already selected does nothing.
        if (Global.userDataMgr.userSaveData.SelectThemaIdx != ThemaIdx)
        {
            string str = Global.DataMgr.GetInterFaceText(803);
            Global.WindowMgr.CreateMsgBox(str, 
                EMSG_BOX_STYLE.MB_OKCANLE,
            null, (bool bYes) => {
                
                // The lambda captures this cell and reads ThemaIdx only when the answer arrives,
                // so if the cell is reused before then, the newer index is stored.
                if (bYes == true)
                {
                    // The selection is stored before the calls below, so anything they read from
                    // save data already holds the new theme.
                    Global.userDataMgr.userSaveData.SelectThemaIdx = ThemaIdx;

                    Global.PanMgr.PlayGameAndShowRewardVideoMsgBox();
                    Global.PanMgr.RestModelAll();

                    var themaWindows = Global.WindowMgr.GetActiveWindow<CThemaWindow>(EWINDOW_ID.WINDOW_ID_THEMA);
                    if(themaWindows != null)
                    {
                        themaWindows.UpdateDataCell();
                    }
                }
            });
        }
    }
}
