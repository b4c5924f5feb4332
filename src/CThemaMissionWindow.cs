/*
 * Shows one theme page at a time as a board of pan slots, lets the player page left or right, and
 * moves theme objects between a per-page inventory and those slots. The shared save data links the
 * flow: SelectThemaPanPageIdx picks the page, ThemaPans holds each page's slot object ids,
 * Inventory holds object id to count per ThemaPageIdx, and OpenThemaPage decides whether a page is
 * locked. LoadThemaPan must run before the selector methods, because LoadDataSelector reads
 * LoadThemaIdx. Attaching or detaching updates inventory and slot together, then recomputes the
 * page's mission points.
 */
using UnityEngine;
using System.Collections.Generic;

public class CThemaMissionWindow : CWindow
{
    public UIButton Left;
    public UIButton Right;
    public UILabel ThemaPage;
    public UILabel MissionPoint;
    public UIButton ThemaPageIcon;
    public TweenAlpha newTweenAlpha;
    public CThemaPanObject[] ThemaPanObjects;
    
    public GameObject Selector; 
    public CIconThema[] IconThemas;

    /// <summary>
    /// Slot chosen through OpenSelector; OnOpenSelectorView sets it to INVALID_VALUE, so
    /// AttachThemaObject ignores picks made from that view.
    /// </summary>
    private int mSelectThemaPanIdx;
    /// <summary>
    /// Starts at -1 so the first LoadThemaPan never skips, since the selected page index is kept at
    /// zero or above.
    /// </summary>
    private int LoadThemaIdx = -1;
    
    protected override void InitWindow()
    {
        // Each slot object learns its own index, presumably so it can report which slot it is when
        // it calls OpenSelector.
        for (int i = 0; i < ThemaPanObjects.Length; i++)
        {
            ThemaPanObjects[i].ThemaPanIdx = i;
        }
        
        LoadThemaPan(); // 초기로드
               
        // Only one arrow is hidden here; for a middle page both stay visible.
        if(Global.userDataMgr.userSaveData.SelectThemaPanPageIdx == 0)
        {
            Left.gameObject.SetActive(false);
        }
        else if (Global.userDataMgr.userSaveData.SelectThemaPanPageIdx == (Global.DataMgr.GetThemaPageMax() -1))
        {
            Right.gameObject.SetActive(false);
        }
    }

    public override void OnActive(bool bActive)
    {
        base.OnActive(bActive);
        
        // Hides the selector on every activation so the window never reopens with a stale item
        // list.
        if( bActive ) // 창이 뜰때 마다 닫아 준다.
        {
            if (Selector.activeSelf == true)
            {
                Selector.SetActive(false);
            }            
        }
    }
    
    public void OnBtnLeft()
    {
        // Decrement then clamp: on page 0 the index stays 0, and LoadThemaPan returns early
        // because the page did not change.
        Global.userDataMgr.userSaveData.SelectThemaPanPageIdx--;
        if(Global.userDataMgr.userSaveData.SelectThemaPanPageIdx < 0)
        {
            Global.userDataMgr.userSaveData.SelectThemaPanPageIdx = 0;
        }

        if(Global.userDataMgr.userSaveData.SelectThemaPanPageIdx == 0)
        {
            Left.gameObject.SetActive(false);
        }
        // Leaving the last page by moving left always makes the right arrow usable again.
        if(Right.gameObject.activeSelf == false)
        {
            Right.gameObject.SetActive(true);
        }
        
        // 테마 Icon UI 갱신()
        UpdateThemaPageIcon();

        LoadThemaPan();
    }

    public void OnBtnRight()
    {
        Global.userDataMgr.userSaveData.SelectThemaPanPageIdx++;
        // Clamp to the last page: with 5 pages, index 5 becomes 4, and the right arrow is then
        // hidden.
        if(Global.userDataMgr.userSaveData.SelectThemaPanPageIdx >= Global.DataMgr.GetThemaPageMax())
        {
            Global.userDataMgr.userSaveData.SelectThemaPanPageIdx = Global.DataMgr.GetThemaPageMax() - 1;
        }

        if(Global.userDataMgr.userSaveData.SelectThemaPanPageIdx == (Global.DataMgr.GetThemaPageMax() -1))
        {
            Right.gameObject.SetActive(false);
        }
        if(Left.gameObject.activeSelf == false)
        {
            Left.gameObject.SetActive(true);
        }
        
        // 테마 Icon UI 갱신()
        UpdateThemaPageIcon();

        LoadThemaPan();
    }
    
    private void UpdateThemaPageIcon()
    {
        // The page data and atlas entry must exist, or the .Value reads throw
        // InvalidOperationException.
        SThemaPage? pageData = Global.DataMgr.GetThemaPage(Global.userDataMgr.userSaveData.SelectThemaPanPageIdx);
        SAtlasFileList? list = Global.DataMgr.GetAtlasFileList(pageData.Value.AtlasId);
        ThemaPageIcon.normalSprite = list.Value.SpriteName;
        // A page flagged new gets its badge tween restarted from the start and shown; otherwise
        // the tween is stopped and the badge hidden.
        if (GlobalValue.IsNew[pageData.Value.ThemaPageIdx])
        {
            if( newTweenAlpha.enabled == false)
            {
                newTweenAlpha.enabled = true;
            }
            newTweenAlpha.ResetToBeginning();
            if( newTweenAlpha.gameObject.activeSelf == false)
            {
                newTweenAlpha.gameObject.SetActive(true);
            }
        }
        else
        {
            if (newTweenAlpha.enabled == true)
            {
                newTweenAlpha.enabled = false;
            }
            if (newTweenAlpha.gameObject.activeSelf == true)
            {
                newTweenAlpha.gameObject.SetActive(false);
            }
        }
    }
    
    public void UpdateDataMissionPoint()
    {
        // A page without a ThemaPans entry leaves the label unchanged. Example: ids [3,
        // INVALID_VALUE, 7] with points 10 and 5 give "15", since empty slots are skipped.
        if(Global.userDataMgr.userSaveData.ThemaPans.ContainsKey(LoadThemaIdx))
        {
            int total = 0;
            List<int> ThemaObjIds = Global.userDataMgr.userSaveData.ThemaPans[LoadThemaIdx];
            for(int i = 0; i < ThemaObjIds.Count; i++)
            {
                if (ThemaObjIds[i] != GlobalValue.INVALID_VALUE)
                {
                    SThemaObject? themaObject = Global.DataMgr.GetThemaObject(ThemaObjIds[i]);
                    total += themaObject.Value.Point;
                }
            }

            MissionPoint.text = total.ToString();
        }
    }
    
    /// <summary>
    /// Same sum as UpdateDataMissionPoint but over every page; the save data decides if the total
    /// is a new best, and the file is saved only then.
    /// </summary>
    private void CheckTotalMissionPoint()
    {
        int total = 0;
        Dictionary<int, List<int>>.Enumerator itr = Global.userDataMgr.userSaveData.ThemaPans.GetEnumerator();
        while(itr.MoveNext())
        {
            List<int> ThemaObjIds = itr.Current.Value;
            for(int i = 0; i < ThemaObjIds.Count; i++)
            {
                if (ThemaObjIds[i] != GlobalValue.INVALID_VALUE)
                {
                    SThemaObject? themaObject = Global.DataMgr.GetThemaObject(ThemaObjIds[i]);
                    total += themaObject.Value.Point;
                }
            }
        }

        if (Global.userDataMgr.userSaveData.UpdateTotalBestThemaMissionScore(total))
            Global.userDataMgr.SaveData();
    }

    public void LoadThemaPan(bool forceUpdate = false)
    {
        // Skips reloading the same page unless forceUpdate is set, so callers that change slot
        // data for the current page must pass true.
        if (LoadThemaIdx == Global.userDataMgr.userSaveData.SelectThemaPanPageIdx && !forceUpdate)
            return;
    
        LoadThemaIdx = Global.userDataMgr.userSaveData.SelectThemaPanPageIdx;
        // The page label is 1-based: index 0 shows as page 1 in interface text 401.
        ThemaPage.text = string.Format(Global.DataMgr.GetInterFaceText(401), LoadThemaIdx + 1);
        
        if( Global.userDataMgr.userSaveData.OpenThemaPage.ContainsKey(LoadThemaIdx))
        {
            Global.userDataMgr.userSaveData.CheckOpenThemaPanAndPage(LoadThemaIdx);
            
            SThemaPage? themaPage = Global.DataMgr.GetThemaPage(LoadThemaIdx);            
            int PanObjectTableIdx = themaPage.Value.ThemaPanObjectId;

            List<int> ThemaObjIds = Global.userDataMgr.userSaveData.ThemaPans[LoadThemaIdx];

            // Slot i shows table entry ThemaPanObjectId + i; the page's id list must not be longer
            // than ThemaPanObjects.
            for(int i = 0; i < ThemaObjIds.Count; i++)
            {
                ThemaPanObjects[i].SetObject(PanObjectTableIdx + i, ThemaObjIds[i]);
            }
        }
        else
        {
            // 자물쇠 처리            
            for (int i = 0; i < ThemaPanObjects.Length; i++)
            {
                ThemaPanObjects[i].SetLockState();
            }
        }

        UpdateDataMissionPoint();
    }

    public void OnOpenSelectorView()
    {
        SThemaPage? themaPage = Global.DataMgr.GetThemaPage(Global.userDataMgr.userSaveData.SelectThemaPanPageIdx);
        // Browse mode: the list opens with buttons disabled and no slot chosen.
        if( Global.userDataMgr.userSaveData.Inventory.ContainsKey(themaPage.Value.ThemaPageIdx))
        {
            Selector.SetActive(true);         
            mSelectThemaPanIdx = GlobalValue.INVALID_VALUE;
            LoadDataSelector(themaPage.Value.ThemaPageIdx, true);
        }
    }

    public void OpenSelector(int ThemaPanIdx)
    {
        mSelectThemaPanIdx = ThemaPanIdx;
        // pan의 인벤토리를 가지고와서 있는지 체크해서..
        SThemaPage? themaPage = Global.DataMgr.GetThemaPage(Global.userDataMgr.userSaveData.SelectThemaPanPageIdx);
        int ThemaPageIdx = themaPage.Value.ThemaPageIdx;
        // Slot mode: the list opens with buttons enabled, and the page's new flag is cleared once
        // items are shown; with nothing to show, message 402 appears instead.
        if (LoadDataSelector(ThemaPageIdx, false))
        {
            Selector.SetActive(true);
            if (GlobalValue.IsNew[themaPage.Value.ThemaPageIdx] == true)
            {
                GlobalValue.IsNew[themaPage.Value.ThemaPageIdx] = false;
            }
        }
        else
        {
            // 메시지 박스 생성후 이탈
            Global.WindowMgr.CreateMsgBox(Global.DataMgr.GetInterFaceText(402), EMSG_BOX_STYLE.OK);
        }
    }

    private bool LoadDataSelector(int ThemaPageIdx, bool DisableBtn)
    {
        // Uses LoadThemaIdx while callers use SelectThemaPanPageIdx; the two match once
        // LoadThemaPan has run for the current page.
        SThemaPage? themaPage = Global.DataMgr.GetThemaPage(LoadThemaIdx);            
        int selectThemaPanTableIdx = mSelectThemaPanIdx + themaPage.Value.ThemaPanObjectId;

        if ( Global.userDataMgr.userSaveData.Inventory.ContainsKey(ThemaPageIdx))
        {
            // Each inventory entry (object id, count) fills one icon in dictionary enumeration
            // order, so IconThemas needs at least as many entries as the page has distinct
            // objects.
            Dictionary<int,int>.Enumerator itr = Global.userDataMgr.userSaveData.Inventory[ThemaPageIdx].GetEnumerator();
            int index = 0;
            while( itr.MoveNext())
            {
                // active 체크
                if( IconThemas[index].gameObject.activeSelf == false)
                {
                    IconThemas[index].gameObject.SetActive(true);
                }
                
                IconThemas[index].SetIcon( selectThemaPanTableIdx, itr.Current.Key, itr.Current.Value, DisableBtn);
                ++index;
            }

            // 데이터가 존재하지 않으면 종료
            if( index == 0)
                return false;

            // 사용하지 않는 아이콘 표시 끄기
            for(int i = index; i < IconThemas.Length; ++i)
            {
                // active 체크
                if( IconThemas[i].gameObject.activeSelf == true)
                {
                    IconThemas[i].gameObject.SetActive(false);
                }
            }
            
            return true;
        }

        return false;
    }

    public void OnCloseSelector()
    {
        Selector.SetActive(false);
    }

    public void AttachThemaObject(int themaObjectId)
    {
        Selector.SetActive(false);

        // Picks from browse mode carry no slot and change nothing.
        if( mSelectThemaPanIdx == GlobalValue.INVALID_VALUE)
            return;

        SThemaPage? themaPage = Global.DataMgr.GetThemaPage(Global.userDataMgr.userSaveData.SelectThemaPanPageIdx);
        int PageSelectIdx = Global.userDataMgr.userSaveData.SelectThemaPanPageIdx;
        
        int ThemaPageIdx = themaPage.Value.ThemaPageIdx;
        // The chosen id overwrites the slot; the object that was there is not returned to
        // inventory here.
        Global.userDataMgr.userSaveData.ThemaPans[PageSelectIdx][mSelectThemaPanIdx] = themaObjectId; // 받은 템아이디를 현재 Page에 저장
                
        // One copy leaves inventory: count 3 becomes 2, and count 1 removes the key so empty
        // entries never stay behind.
        int numHave = Global.userDataMgr.userSaveData.Inventory[ThemaPageIdx][themaObjectId];
        numHave--;        
        if( numHave == 0)
        {
            Global.userDataMgr.userSaveData.Inventory[ThemaPageIdx].Remove(themaObjectId);
        }
        else
        {
            Global.userDataMgr.userSaveData.Inventory[ThemaPageIdx][themaObjectId] = numHave;
        }
        
        int themaObjectTableIdx = themaPage.Value.ThemaPanObjectId;
        ThemaPanObjects[mSelectThemaPanIdx].SetObject(themaObjectTableIdx + mSelectThemaPanIdx, themaObjectId);
        
        UpdateDataMissionPoint();
        
        // Points are refreshed for the page first, then the all-page best is checked, which may
        // save; a cleared page saves too.
        CheckTotalMissionPoint();
        
        if( Global.userDataMgr.userSaveData.CheckClearThemaPan(PageSelectIdx))
        {
            Global.userDataMgr.SaveData();
        }
    }

    public void DeattachThemaObject(int themaObjectId, int selectThemaPanIdx)
    {
        SThemaPage? themaPage = Global.DataMgr.GetThemaPage(Global.userDataMgr.userSaveData.SelectThemaPanPageIdx);        
        int ThemaPageIdx = themaPage.Value.ThemaPageIdx;
        // The slot is emptied first, then the object goes back to inventory: an existing count
        // goes up by one, a new id is added with count 1.
        Global.userDataMgr.userSaveData.ThemaPans[Global.userDataMgr.userSaveData.SelectThemaPanPageIdx][selectThemaPanIdx] = GlobalValue.INVALID_VALUE;
        
        // 인벤토리에 이미 있는 것인가
        if( Global.userDataMgr.userSaveData.Inventory[ThemaPageIdx].ContainsKey(themaObjectId))
        {
            int numHave = Global.userDataMgr.userSaveData.Inventory[ThemaPageIdx][themaObjectId];
            numHave++;
            Global.userDataMgr.userSaveData.Inventory[ThemaPageIdx][themaObjectId] = numHave;
        }
        else
        {
            Global.userDataMgr.userSaveData.Inventory[ThemaPageIdx].Add(themaObjectId, 1);
        }
        
        ThemaPanObjects[selectThemaPanIdx].SetObject(themaPage.Value.ThemaPanObjectId + selectThemaPanIdx, GlobalValue.INVALID_VALUE);
        UpdateDataMissionPoint();
    }
}
