/*
 * Keeps the game's UI windows in a registry keyed by EWINDOW_ID. Each window is loaded through
 * Global.ResMgr under the main or popup root the first time it is asked for, and reused after
 * that. Show, hide and destroy calls all go through that registry, and the bulk versions sweep
 * numeric ranges of the enum, so a window's group depends on which marker values its ID falls
 * between. A separate display stack records the order in which windows and their popups were
 * opened, and PopDisplayStack unwinds it one step at a time, choosing by ID range whether to hide,
 * destroy or call AndroidBackBtn. Message boxes, the loading window and black screens are
 * instantiated from objects held by CWindowRoot, which must be assigned to Win_Root before any of
 * this runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CWindowManager
{
    // ** private variables **
    CWindowRoot					m_WindowRoot;

    /// <summary>
    /// Registry of loaded windows. Only the first window added under an ID is kept, and an entry
    /// stays until DestroyDynamicWindow or ClearWindowID removes it.
    /// </summary>
    private Dictionary<EWINDOW_ID, CWindow> m_Windows = new Dictionary<EWINDOW_ID, CWindow>(new WindowIdComparer());

    /// <summary>
    /// While this window is active, PopDisplayStack refuses to unwind anything.
    /// </summary>
    CWaitingWindow              m_WaitingWindow;    
	CLoginWindowN               m_LoginWindow;

    /// <summary>
    /// Windows counted by IncPopupCount and DecPopupCount. A window added twice is counted twice,
    /// and Remove takes out one occurrence at a time.
    /// </summary>
    List<CWindow>               m_BoxWindows = new List<CWindow>();

	/// <summary>
	/// Set only while a HideSystemWindow or HideSystemWindowbyArray sweep is running, so a nested
	/// call made during the sweep returns at once.
	/// </summary>
	private bool				m_bSystemUIHide;

    // 화면모드
    int                         m_nScreenModeIndex;

    /// <summary>
    /// Holds the UI camera's event mask while events are blocked. Zero means nothing is saved.
    /// </summary>
    LayerMask                   m_BackupLayerMask = 0;

    /// <summary>
    /// One entry of the display stack: a window plus the popups opened over it. Popups stays null
    /// until the first popup arrives. Because this is a class, an entry obtained with Peek can be
    /// changed in place.
    /// </summary>
    public class SDisplayStack
    {        
        public SDisplayStackPopup Win;
        public Stack<SDisplayStackPopup> Popups;

    }
    /// <summary>
    /// Being a struct, each popup record is copied when it is pushed or popped, so changing a
    /// popped copy does not alter the stack.
    /// </summary>
    public struct SDisplayStackPopup
    {
        public EWINDOW_ID WinID;
        public CWindow Windows;
    }
    /// <summary>
    /// The top entry is the most recently opened window. Its Popups stack holds the popups opened
    /// over it, newest first.
    /// </summary>
    private Stack<SDisplayStack> m_DisplayStack = new Stack<SDisplayStack>();

    public EWINDOW_SELECT WindowSelct { get; set; }
    /// <summary>
    /// Pushes a new entry with no popups. Win can be set field by field here because Q is a class
    /// instance, so Q.Win is a field and not a copied value.
    /// </summary>
    public void AddDisplayWindow(EWINDOW_ID id, CWindow win = null)
    {
        SDisplayStack Q = new SDisplayStack();
        Q.Win.WinID = id;
        Q.Win.Windows = win;
        Q.Popups = null;

        m_DisplayStack.Push(Q);
    }
    /// <summary>
    /// With an empty stack the popup is recorded as a window entry instead, so it still gets
    /// unwound by PopDisplayStack.
    /// </summary>
    public void AddDisplayPopup(EWINDOW_ID id, CWindow win = null)
    {
        if(m_DisplayStack.Count == 0)
        {
            AddDisplayWindow(id, win);
            return;
        }

        SDisplayStack Q = m_DisplayStack.Peek();

        // The popup stack is created lazily on the first popup for this entry.
        if (Q.Popups == null)
            Q.Popups = new Stack<SDisplayStackPopup>();
        
        SDisplayStackPopup temp;
        temp.WinID = id;
        temp.Windows = win;
        Q.Popups.Push(temp);
    }
    /// <summary>
    /// Drops the top entry, with any popups recorded under it, without hiding or destroying any
    /// window. It does nothing on an empty stack.
    /// </summary>
    public void RemoveDisplayStack()
    {
        if (m_DisplayStack.Count == 0)
            return;

        m_DisplayStack.Pop();
    }

    /// <summary>
    /// Returns false when the waiting window blocks the call and after an ordinary one-step unwind.
    /// Returns true when the stack is empty or a PopWindowId removal was done. A PopWindowId that
    /// matches neither the top entry nor anything else leaves the stack unchanged and still returns
    /// true.
    /// </summary>
    public bool PopDisplayStack(bool isAndroidBackBtn,EWINDOW_ID PopWindowId=EWINDOW_ID.ID_NONE)
    {
        if (m_WaitingWindow != null &&
            m_WaitingWindow.IsActive())
            return false;

        if (m_DisplayStack.Count == 0)
            return true;

        SDisplayStack Stack = m_DisplayStack.Peek();
        // Targeted removal runs only when the top entry is not the one named. For example, with
        // entries A, B, C from top to bottom and PopWindowId C, C is dropped, and any popup with
        // ID C is removed from A and B.
        if (PopWindowId != EWINDOW_ID.ID_NONE && Stack.Win.WinID != PopWindowId)
        {
            List<SDisplayStack> NewStack = new List<SDisplayStack>();
            // The count is captured before popping because m_DisplayStack.Count shrinks on every
            // Pop. Entries land in NewStack top first.
            for (int i = m_DisplayStack.Count, j = 0; j < i; ++j)
            {
                SDisplayStack data = m_DisplayStack.Pop();

                if (data.Win.WinID != PopWindowId)
                {
                    if (data.Popups != null && data.Popups.Count > 0)
                    {
                        // A single popup is dropped only if it matches. Longer popup stacks are
                        // filtered into a list and pushed back from the end, which restores their
                        // original top-to-bottom order.
                        if (data.Popups.Count == 1)
                        {
                            if (data.Popups.Peek().WinID == PopWindowId)
                                data.Popups.Pop();
                        }
                        else
                        {
                            List<SDisplayStackPopup> PopupNewStack = new List<SDisplayStackPopup>();
                            for (int x = data.Popups.Count, y = 0; y < x; ++y)
                            {
                                SDisplayStackPopup popup = data.Popups.Pop();
                                if (popup.WinID != PopWindowId)
                                {
                                    PopupNewStack.Add(popup);
                                }
                            }
                            for (int z = PopupNewStack.Count - 1; z >= 0; --z)
                            {
                                data.Popups.Push(PopupNewStack[z]);
                            }
                        }
                    }
                    NewStack.Add(data);
                }
            }

            // Pushing from the last kept entry back to the first rebuilds the stack in its
            // original order, without the removed entries.
            for (int i = NewStack.Count - 1; i >= 0; --i)
            {
                m_DisplayStack.Push(NewStack[i]);
            }

            return true;
        }

        // Without popups, the top window itself is unwound, and what happens depends on the range
        // its ID falls in.
        if (Stack.Popups == null ||
            Stack.Popups != null && Stack.Popups.Count == 0)
        {

            if (Stack.Win.WinID>EWINDOW_ID.ID_RESS_L1 )
            {
                // Only IDs above ID_RESS_L2 up to and including ID_RESS_L14 are handled here. Any
                // other ID above ID_RESS_L1 is popped and logged instead. In both cases the entry
                // leaves the stack.
                if (Stack.Win.WinID > EWINDOW_ID.ID_RESS_L2 &&
                    Stack.Win.WinID <= EWINDOW_ID.ID_RESS_L14)
                {
                    m_DisplayStack.Pop();

                    if (Stack.Win.Windows != null)
                    {
                        if (isAndroidBackBtn)
                            Stack.Win.Windows.AndroidBackBtn();
                    }
                    else
                    {
                        Debug.LogWarning("Window == null");
                    }

                }
                else
                {
                    m_DisplayStack.Pop();
                    Debug.LogWarning("PDS Out of Range");
                }
            }
            else if (EWINDOW_ID.ID_PRACTICL_START < Stack.Win.WinID &&
                Stack.Win.WinID < EWINDOW_ID.ID_GACHA_EFFECT_START ||
                Stack.Win.WinID == EWINDOW_ID.ID_INGAME)
            {
                // For base windows and ID_INGAME the window is only hidden, and the entry stays on
                // the stack.
                HideWindow(Stack.Win.WinID);
            }
            else if (EWINDOW_ID.ID_BLACK_SCREEN < Stack.Win.WinID &&
                     Stack.Win.WinID < EWINDOW_ID.ID_MSGBOX_FADE_OUT)
            {
                // The entry is always popped, but the window is destroyed only when
                // isAndroidBackBtn is true.
                m_DisplayStack.Pop();

                // 검정화면은 주의: 로딩창 가리고 있을때 Destroy 시 로딩바 까지 Destroy 됨.
                // IngameScene 에 FadeOut 생성할때 닫을것.
                if (isAndroidBackBtn)
                    DestroyDynamicWindow(Stack.Win.WinID);
            }
            else
            {
            }
        }
        else
        {
            // When the top entry is the named window, it is removed and its popups move onto the
            // entry below it through AddDisplayPopup. If the stack becomes empty, those popups
            // become window entries.
            if (PopWindowId != EWINDOW_ID.ID_NONE && Stack.Win.WinID == PopWindowId)
            {
                // A single popup is moved without comparing its ID to PopWindowId.
                if (Stack.Popups.Count == 1)
                {
                    m_DisplayStack.Pop();
                    SDisplayStackPopup Popups = Stack.Popups.Pop();
                    AddDisplayPopup(Popups.WinID, Popups.Windows);
                }
                else
                {
                    // The popups land top first. Re-adding them from the end keeps the newest
                    // popup on top after the move. Popups whose ID matches PopWindowId are left
                    // out.
                    List<SDisplayStackPopup> NewStackPopup = new List<SDisplayStackPopup>();
                    for (int i = Stack.Popups.Count, j = 0; j < i; ++j)
                    {
                        SDisplayStackPopup data = Stack.Popups.Pop();
                        if (data.WinID != PopWindowId)
                        {
                            NewStackPopup.Add(data);
                        }
                    }

                    m_DisplayStack.Pop();
                    for (int i = NewStackPopup.Count - 1; i >= 0; --i)
                    {
                        AddDisplayPopup(NewStackPopup[i].WinID, NewStackPopup[i].Windows);
                    }

                }

                return true;
            }

            // The ordinary case closes only the newest popup and leaves its owning window entry in
            // place.
            SDisplayStackPopup PopupData = Stack.Popups.Pop();

            // The popup record is already removed from the stack in every branch below, even when
            // isAndroidBackBtn is false and the window is left untouched.
            if (PopupData.WinID > EWINDOW_ID.ID_RESS_L1)
            {
                if (isAndroidBackBtn)
                    if (PopupData.Windows != null)
                        PopupData.Windows.AndroidBackBtn();
                
            }
            else if (EWINDOW_ID.ID_MSGBOX_DEF < PopupData.WinID &&
                     PopupData.WinID < EWINDOW_ID.ID_MSGBOX_CREATE)
            {
                if (isAndroidBackBtn)
                    HideWindow(PopupData.WinID);
                
            }
            else 
            {
                // Popups outside the two ranges above are destroyed whatever the value of
                // isAndroidBackBtn.
                DestroyDynamicWindow(PopupData.WinID);
            }
        }

        return false;
    }
    
    /// <summary>
    /// Empties the registry only. The window GameObjects are not destroyed, and any later lookup
    /// loads a fresh copy.
    /// </summary>
    public void ClearWindowID()
    {
        m_Windows.Clear();
    }
    public CWindowRoot Win_Root 
    {
        get { return m_WindowRoot; }
        set { m_WindowRoot = value; }
     }
    /// <summary>
    /// Needs Win_Root to be assigned first, or reading it throws.
    /// </summary>
    public GameObject PopUp_Root { get { return m_WindowRoot.m_MainUIRoot; } }

    public CWaitingWindow WaitingWindow {
        get { return m_WaitingWindow; }
        set { m_WaitingWindow = value; }
     }

	public CLoginWindowN LoginWindow 
    {
         get { return m_LoginWindow; }
         set { m_LoginWindow = value; }
    }
    public CLoginWindowN LoginWindowN { get; set; }

    /// <summary>
    /// Registers an existing window. If the ID is already present, the call is ignored and the
    /// registered window is kept.
    /// </summary>
    public void AddWindows(EWINDOW_ID ID,CWindow Win)
    {
        if(m_Windows.ContainsKey(ID) == false)
            m_Windows.Add(ID, Win);
    }

    /// <summary>
    /// Same as the two-argument overload, with the window activated when it is newly loaded.
    /// </summary>
    public T GetDynamicWindow<T>(EWINDOW_ID ID) where T : CWindow
    {
        return GetDynamicWindow<T>(ID, true);
    }
    /// <summary>
    /// Returns the registered window when there is one. In that case bActive is ignored, and a
    /// window registered under another type comes back as null from the as cast.
    /// </summary>
    public T GetDynamicWindow<T>(EWINDOW_ID ID, 
                                 bool bActive) where T : CWindow
    {
        if(m_Windows.ContainsKey(ID) == true)
            return m_Windows[ID] as T;

        GameObject window = null;

        // Each range check excludes its two bounds. Popup and message-box IDs are parented under
        // PopUp_Root, and the other ranges under the main UI root. An ID in none of these ranges
        // is never loaded and yields null.
        if(EWINDOW_ID.ID_SELECTMAP_START < ID &&
           ID < EWINDOW_ID.ID_MAINANI_START)
        {
            window = Global.ResMgr.LoadWindow(ID, Win_Root.m_MainUIRoot) as GameObject;
        }
        else if(EWINDOW_ID.ID_PRACTICL_START < ID &&
           ID < EWINDOW_ID.ID_GACHA_EFFECT_START)
        {
            window = Global.ResMgr.LoadWindow(ID, Win_Root.m_MainUIRoot) as GameObject;
        }
        else if (EWINDOW_ID.ID_BLACK_SCREEN < ID &&
                 ID < EWINDOW_ID.ID_MSGBOX_FADE_OUT)
        {
            window = Global.ResMgr.LoadWindow(ID, Win_Root.m_MainUIRoot) as GameObject;
        }
        else if(EWINDOW_ID.ID_POPUP_START < ID &&
                ID < EWINDOW_ID.ID_POPUP_END)
        {
            window = Global.ResMgr.LoadWindow(ID, PopUp_Root) as GameObject;
        }
        else if(EWINDOW_ID.ID_MSGBOX_DEF < ID &&
                 ID < EWINDOW_ID.ID_MSGBOX_CREATE)
        {
            window = Global.ResMgr.LoadWindow(ID, PopUp_Root) as GameObject;
        }

        if (window == null)
            return null;
        
        // Only a window whose object has a T component is registered. Otherwise null is returned
        // and the ID stays unregistered.
        T window_c = window.GetComponent<T>();

        if (window_c != null)
        {
            m_Windows.Add(ID, window_c);
            window_c.SetActiveWindow(bActive);
        }

        return window_c;
    }
    
    /// <summary>
    /// Returns whatever is registered under ID_MAIN_GAME, or null. It never loads a window.
    /// </summary>
    public CWindow GetMsgBoxDefWindow()
    {
        return GetActiveWindow<CWindow>(EWINDOW_ID.ID_MAIN_GAME);
    }
    /// <summary>
    /// Pure lookup: it never loads a window and does not check IsActive, so a hidden window is
    /// still returned.
    /// </summary>
    public T GetActiveWindow<T>(EWINDOW_ID ID) where T : CWindow
    {
        if(m_Windows.ContainsKey(ID) == true)
        {
            return m_Windows[ID] as T;
        }

        return null;
    }
    /// <summary>
    /// Unknown IDs are ignored. A window already marked bDestroy returns early and keeps its
    /// registry entry.
    /// </summary>
    public void DestroyDynamicWindow(EWINDOW_ID ID)
    {
        if(m_Windows.ContainsKey(ID) == false)
            return;

        // A destroyed Unity component compares equal to null, so a stale entry skips this block
        // and is only removed from the registry.
        if(m_Windows[ID] != null)
        {
            if (m_Windows[ID].bDestroy)
                return;

			m_Windows[ID].bDestroy = true;
			// OnActive(false) runs before the object is scheduled for destruction, so the window
			// still gets its deactivation call.
			m_Windows[ID].OnActive(false);
			GameObject.Destroy(m_Windows[ID].gameObject);
        }

        m_Windows.Remove(ID);
    }
    /// <summary>
    /// A window loaded here is already activated by GetDynamicWindow, so the IsActive check skips a
    /// second SetActiveWindow call. With bCreate false, an unregistered ID does nothing.
    /// </summary>
    public void ShowWindow(EWINDOW_ID ID,
                           bool bCreate = true)
    {
        CWindow win = GetActiveWindow<CWindow>(ID);

        if(bCreate && win == null)
        {
            win = GetDynamicWindow<CWindow>(ID);
        }

        if(win != null &&
           !win.IsActive())
        {
            win.SetActiveWindow(true);
        }
    }
    /// <summary>
    /// Unlike ShowWindow, this calls SetActiveWindow(true) even when the window is already active.
    /// A freshly loaded window therefore receives it twice.
    /// </summary>
    public void ActiveWindow(EWINDOW_ID ID,
                          bool bCreate = true)
    {
        CWindow win = GetActiveWindow<CWindow>(ID);

        if (bCreate && win == null)
        {
            win = GetDynamicWindow<CWindow>(ID);
        }

        if (win != null)
        {
            win.SetActiveWindow(true);
        }
    }

    /// <summary>
    /// Only registered windows are hidden. Nothing is loaded.
    /// </summary>
    public void HideWindow(EWINDOW_ID ID)
    {
        CWindow win = GetActiveWindow<CWindow>(ID);

        if(win != null)
        {
            win.SetActiveWindow(false);
        }
    }

    public void HideBaseWindowAll()
    {
        // The loop includes ID_PRACTICL_START itself and excludes ID_GACHA_EFFECT_START, and it
        // only touches windows that are registered and active.
        for(int i = (int)EWINDOW_ID.ID_PRACTICL_START; i < (int)EWINDOW_ID.ID_GACHA_EFFECT_START; i++)
        {
            EWINDOW_ID ID = (EWINDOW_ID)i;

            CWindow win = GetActiveWindow<CWindow>(ID);

            if(win != null &&
               win.IsActive())
            {
                win.SetActiveWindow(false);
            }
        }
    }
    /// <summary>
    /// Hides every registered, active window with an ID below ID_RESS_L1, except the IDs listed in
    /// caller. A null caller excludes nothing.
    /// </summary>
    public void HideWindowAll(EWINDOW_ID[] caller)
    {
        for (int i = (int)EWINDOW_ID.ID_NONE; i < (int)EWINDOW_ID.ID_RESS_L1; i++)
        {
            // Linear scan of caller for each ID. A match means the ID is skipped.
            if(caller != null)
            {
                bool bTrue = true;
                for(int j = 0; j < caller.Length; j++)
                {
                    if((int)caller[j] == i)
                    {
                        bTrue = false;
                        break;
                    }
                }

                if(!bTrue)
                    continue;
            }

            EWINDOW_ID ID = (EWINDOW_ID)i;

            CWindow win = GetActiveWindow<CWindow>(ID);

            if(win != null &&
               win.IsActive())
            {
                win.SetActiveWindow(false);
            }
        }
    }
    /// <summary>
    /// Same sweep and exclusion rule as HideWindowAll, but the matching windows are destroyed and
    /// unregistered.
    /// </summary>
    public void DestroyWindowAll(EWINDOW_ID[] caller)
    {
        for (int i = (int)EWINDOW_ID.ID_NONE; i < (int)EWINDOW_ID.ID_RESS_L1; i++)
        {
            if(caller != null)
            {
                bool bTrue = true;
                for(int j = 0; j < caller.Length; j++)
                {
                    if((int)caller[j] == i)
                    {
                        bTrue = false;
                        break;
                    }
                }

                if(!bTrue)
                    continue;
            }


            CWindow win = GetActiveWindow<CWindow>((EWINDOW_ID)i);

            // Inactive registered windows are skipped here, so they survive the sweep.
            if(win != null &&
               win.IsActive())
            {
                DestroyDynamicWindow((EWINDOW_ID)i);
            }
        }
    }

    /// <summary>
    /// Uses ShowWindow, so these windows are loaded if they are not registered yet.
    /// </summary>
    public void ShowPlayBaseWindow()
    {
        ShowWindow(EWINDOW_ID.ID_MAIN_GAME);
        ShowWindow(EWINDOW_ID.ID_THEMA_THEAM);
    }
    public void HidePlayBaseWindow()
    {
        HideWindow(EWINDOW_ID.ID_MAIN_GAME);
        HideWindow(EWINDOW_ID.ID_THEMA_THEAM);
    }
    public void ShowPlayGameWindow()
    {
        ShowWindow(EWINDOW_ID.ID_MAIN_GAME);
        ShowWindow(EWINDOW_ID.ID_MAIN_MENU);
        ShowWindow(EWINDOW_ID.ID_THEMA_THEAM);
    }
    public void HidePlayGameWindow()
    {
        HideWindow(EWINDOW_ID.ID_MAIN_GAME);
        HideWindow(EWINDOW_ID.ID_MAIN_MENU);
        HideWindow(EWINDOW_ID.ID_THEMA_THEAM);
    }

    public void DestroyPlayGameWindow()
    {
    }

    public void ShowBattleWindow()
    {
        ShowWindow(EWINDOW_ID.ID_MAIN_GAME);
    }

    public void HideBattleWindow()
    {
        HideWindow(EWINDOW_ID.ID_MAIN_GAME);
    }

    public void HideSystemWindow()
    {
        HideSystemWindow(null);
    }
    /// <summary>
    /// Hides the active message-box windows whose IDs lie strictly between ID_MSGBOX_DEF and
    /// ID_MSGBOX_CREATE, leaving the caller window alone. A null caller spares none.
    /// </summary>
    public void HideSystemWindow(CWindow caller)
    {
		// Returns at once when a sweep is already in progress.
		if (m_bSystemUIHide == true)
			return;

		m_bSystemUIHide = true;

        for (int i = (int)EWINDOW_ID.ID_SELECTMAP_START; i < (int)EWINDOW_ID.ID_SELECTMAP_START; ++i)
        {
            CWindow win = GetActiveWindow<CWindow>((EWINDOW_ID)i);

            if (win != null &&
               win != caller &&
               win.IsActive() == true)
            {
                win.SetActiveWindow(false);
            }
        }

        for (int i = (int)EWINDOW_ID.ID_MSGBOX_DEF + 1; i < (int)EWINDOW_ID.ID_MSGBOX_CREATE; ++i)
        {
            CWindow win = GetActiveWindow<CWindow>((EWINDOW_ID)i);

            if (win != null &&
               win != caller &&
               win.IsActive() == true)
            {
                win.SetActiveWindow(false);
            }
        }

		// Clearing the flag at the end lets each later, non-nested call run normally.
		m_bSystemUIHide = false;
    }

    /// <summary>
    /// Same sweep as HideSystemWindow, except that exclusions are given as IDs in an array instead
    /// of a single window reference.
    /// </summary>
    public void HideSystemWindowbyArray(EWINDOW_ID[] caller)
    {
        if (m_bSystemUIHide == true)
            return;

        m_bSystemUIHide = true;

        for (int i = (int)EWINDOW_ID.ID_SELECTMAP_START; i < (int)EWINDOW_ID.ID_SELECTMAP_START; ++i)
        {
            if (caller != null)
            {
                bool bTrue = true;
                for (int j = 0; j < caller.Length; j++)
                {
                    if ((int)caller[j] == i)
                    {
                        bTrue = false;
                        break;
                    }
                }

                if (!bTrue)
                    continue;
            }

            CWindow win = GetActiveWindow<CWindow>((EWINDOW_ID)i);

            if (win != null &&
               win.IsActive() == true)
            {
                win.SetActiveWindow(false);
            }
        }

        for (int i = (int)EWINDOW_ID.ID_MSGBOX_DEF + 1; i < (int)EWINDOW_ID.ID_MSGBOX_CREATE; ++i)
        {
            if (caller != null)
            {
                bool bTrue = true;
                for (int j = 0; j < caller.Length; j++)
                {
                    if ((int)caller[j] == i)
                    {
                        bTrue = false;
                        break;
                    }
                }

                if (!bTrue)
                    continue;
            }

            CWindow win = GetActiveWindow<CWindow>((EWINDOW_ID)i);

            if (win != null &&
               win.IsActive() == true)
            {
                win.SetActiveWindow(false);
            }
        }

        m_bSystemUIHide = false;
    }

    /// <summary>
    /// False for an unregistered ID. Otherwise it reports the window's own IsActive.
    /// </summary>
    public bool IsActiveWindow(EWINDOW_ID ID)
    {
        CWindow win = GetActiveWindow<CWindow>(ID);

        if(win != null)
            return win.IsActive();

        return false;
    }

    /// <summary>
    /// The message box is a new instance under PopUp_Root, and it is not entered in the window
    /// registry, so GetActiveWindow never finds it. The caller owns the returned box. If the prefab
    /// is not assigned on the root, a warning is logged and null is returned.
    /// </summary>
    public CMsgBox CreateMsgBox(string BoxText, EMSG_BOX_STYLE BoxStyle,
                                CWindow Parent = null,
                                MsgBoxEvent BoxEvent = null)
    {
        GameObject MsgBox_Prefab = m_WindowRoot.m_MsgBox_Prefab;

        if (MsgBox_Prefab != null)
        {
            MsgBox_Prefab = NGUITools.AddChild(PopUp_Root, MsgBox_Prefab);

            CMsgBox MsgBox = MsgBox_Prefab.GetComponent<CMsgBox>();
            // Initialization runs before CreateMsgBox fills in the text and style, and the box is
            // activated only after both have run.
            MsgBox.Initialization();
            MsgBox.CreateMsgBox(BoxText, BoxStyle, BoxEvent);
            MsgBox.OnActive(true);

            // When a parent window is given, the box is also handed to that window through AddBox.
            if (Parent != null)
                Parent.AddBox(MsgBox);

            return MsgBox;
        }

        Debug.LogWarning("Prefab == null");
        return null;
    }
    /// <summary>
    /// Same steps as the overload above, with CloseTime also passed on to the box. Parent and
    /// BoxEvent must be supplied here, though either may be null.
    /// </summary>
    public CMsgBox CreateMsgBox(string BoxText, float CloseTime, EMSG_BOX_STYLE BoxStyle,
                               CWindow Parent,
                               MsgBoxEvent BoxEvent)
    {
        GameObject MsgBox_Prefab = m_WindowRoot.m_MsgBox_Prefab;

        if (MsgBox_Prefab != null)
        {
            MsgBox_Prefab = NGUITools.AddChild(PopUp_Root, MsgBox_Prefab);

            CMsgBox MsgBox = MsgBox_Prefab.GetComponent<CMsgBox>();
            MsgBox.Initialization();
            MsgBox.CreateMsgBox(BoxText, CloseTime, BoxStyle, BoxEvent);
            MsgBox.OnActive(true);

            if (Parent != null)
                Parent.AddBox(MsgBox);

            return MsgBox;
        }

        Debug.LogWarning("Prefab == null");
        return null;
    }
    /// <summary>
    /// Builds a box with custom yes and no labels. Unlike CreateMsgBox, no parent window can be
    /// given.
    /// </summary>
    public CMsgBoxCustom CreateMsgBoxCustom(string BoxText,
                                            string YesText,
                                            string NoText,
                                            MsgBoxEvent BoxEvent)
    {
        GameObject MsgBoxCustom_Prefab = m_WindowRoot.m_MsgBoxCustom_Prefab;

        if (MsgBoxCustom_Prefab != null)
        {
            MsgBoxCustom_Prefab = NGUITools.AddChild(PopUp_Root, MsgBoxCustom_Prefab);

            CMsgBoxCustom MsgBoxCustom = MsgBoxCustom_Prefab.GetComponent<CMsgBoxCustom>();
            MsgBoxCustom.Initialization();
            MsgBoxCustom.CreateMsgBox(BoxText, YesText, NoText, BoxEvent);
            MsgBoxCustom.OnActive(true);

            return MsgBoxCustom;
        }

        Debug.LogWarning("Prefab == null");
        return null;
    }
    /// <summary>
    /// Builds its box from m_MsgBoxPoint, the same object that CreateMsgBoxThemaObject uses. The
    /// two differ only in which CMsgBoxPoint initializer they call.
    /// </summary>
    public CMsgBoxPoint CreateMsgBoxPoint(string BoxText, string OkText, int RewardId, MsgBoxEvent BoxEvent)
    {
        GameObject MsBoxPoint_Prefab = m_WindowRoot.m_MsgBoxPoint;

        if (MsBoxPoint_Prefab != null)
        {
            MsBoxPoint_Prefab = NGUITools.AddChild(PopUp_Root, MsBoxPoint_Prefab);

            CMsgBoxPoint MsgBoxPoint = MsBoxPoint_Prefab.GetComponent<CMsgBoxPoint>();
            MsgBoxPoint.Initialization();
            MsgBoxPoint.CreateMsgBox(BoxText, OkText, RewardId, BoxEvent);
            MsgBoxPoint.OnActive(true);

            return MsgBoxPoint;
        }

        Debug.LogWarning("Prefab == null");
        return null;
    }
    public CMsgBoxPoint CreateMsgBoxThemaObject(string BoxText, string OkText, int themaobjId, MsgBoxEvent BoxEvent)
    {
        GameObject MsBoxPoint_Prefab = m_WindowRoot.m_MsgBoxPoint;

        if (MsBoxPoint_Prefab != null)
        {
            MsBoxPoint_Prefab = NGUITools.AddChild(PopUp_Root, MsBoxPoint_Prefab);

            CMsgBoxPoint MsgBoxPoint = MsBoxPoint_Prefab.GetComponent<CMsgBoxPoint>();
            MsgBoxPoint.Initialization();
            MsgBoxPoint.CreateMsgBoxFromThemaObject(BoxText, OkText, themaobjId, BoxEvent);
            MsgBoxPoint.OnActive(true);

            return MsgBoxPoint;
        }

        Debug.LogWarning("Prefab == null");
        return null;
    }
	/// <summary>
	/// Instantiated under PopUp_Root in the same Initialization, CreateMsgBox, OnActive order as
	/// the other boxes.
	/// </summary>
	public CMsgBoxCash CreateMsgBoxCash(string BoxText, CMsgBoxCash.ECASH_TYPE cashType, int value, MsgBoxEvent BoxEvent = null)
	{
		GameObject MsgBoxCash_Prefab = m_WindowRoot.m_MsgBoxCash;

		if (MsgBoxCash_Prefab != null)
		{
			MsgBoxCash_Prefab = NGUITools.AddChild(PopUp_Root, MsgBoxCash_Prefab);

			CMsgBoxCash MsgBoxCash = MsgBoxCash_Prefab.GetComponent<CMsgBoxCash>();
			MsgBoxCash.Initialization();
			MsgBoxCash.CreateMsgBox(BoxText, cashType, value, BoxEvent);
			MsgBoxCash.OnActive(true);

			return MsgBoxCash;
		}

		Debug.LogWarning("Prefab == null");
		return null;
	}
    /// <summary>
    /// Takes only a thema object id and an event. The box builds its content from that id.
    /// </summary>
    public CMsgBoxBlockReward CreateMsgBoxBlockReward(int themaObjId, MsgBoxEvent BoxEvent)
    {
        GameObject MsgBoxBlockReward_Prefab = m_WindowRoot.m_MsgBoxBlockReward;

        if (MsgBoxBlockReward_Prefab != null)
        {
            MsgBoxBlockReward_Prefab = NGUITools.AddChild(PopUp_Root, MsgBoxBlockReward_Prefab);

            CMsgBoxBlockReward MsgBlockBlockReward = MsgBoxBlockReward_Prefab.GetComponent<CMsgBoxBlockReward>();
            MsgBlockBlockReward.Initialization();
            MsgBlockBlockReward.CreateMsgBox(themaObjId, BoxEvent);
            MsgBlockBlockReward.OnActive(true);

            return MsgBlockBlockReward;
        }

        Debug.LogWarning("Prefab == null");
        return null;
    }

    /// <summary>
    /// A null window is ignored, and so is a window that is not in the list.
    /// </summary>
    public void DecPopupCount(CWindow Win)
    {
        if (Win != null)
            m_BoxWindows.Remove(Win);
    }
    /// <summary>
    /// Returns the new count plus 200. For example, adding one window to an empty list returns 201,
    /// and a null window leaves the count unchanged.
    /// </summary>
    public int IncPopupCount(CWindow Win)
    {
        if(Win != null)
            m_BoxWindows.Add(Win);
        return m_BoxWindows.Count + 200;
    }

    public int GetPopupCount()
    {
        return m_BoxWindows.Count;
    }

    public void StartLoadLevel()
    {
    }
    public void AnsEnterMap()
    {
        ShowPlayGameWindow();
    }


    // Loading
    //-----------------------------------------------
    
    public CLoadingWindow OpenLoadingWindow(bool Active)
    {
        // Opening loads the loading window once into Win_Root and reuses it on later calls. It is
        // activated only if it is currently inactive. Null is returned when the object has no
        // CLoadingWindow component.
        if (Active)
        {
            if(Win_Root.m_LoadingWindow == null)
                Win_Root.m_LoadingWindow = Global.ResMgr.LoadWindow(EWINDOW_ID.ID_LOADING, Win_Root.m_MainUIRoot) as GameObject;

            CLoadingWindow win = Win_Root.m_LoadingWindow.GetComponent<CLoadingWindow>();
            if (win != null)
            {
                if(Win_Root.m_LoadingWindow.activeSelf == false)
                    win.SetActiveWindow(true);

                return win;
            }
        }
        else
        {
            // Closing deactivates the window, destroys it and clears the reference, so the next
            // open loads a fresh copy. The closing path always returns null.
            if(Win_Root.m_LoadingWindow != null)
            {
                CLoadingWindow win = Win_Root.m_LoadingWindow.GetComponent<CLoadingWindow>();
                if (win != null)
                    win.SetActiveWindow(false);

                GameObject.Destroy(Win_Root.m_LoadingWindow.gameObject);

                Win_Root.m_LoadingWindow = null;
            }
        }

        return null;
    }

    /// <summary>
    /// Instantiates the prefab under the main UI root. The result is not registered, so the caller
    /// owns it and must destroy it.
    /// </summary>
    public GameObject CreateBlackScreen(GameObject Prefab)
    {
        GameObject BlackScreen = GameObject.Instantiate(Prefab) as GameObject;

        // Assigning transform.parent keeps the world transform. Resetting the local position and
        // scale afterwards places the screen at the root's origin at unit scale.
        BlackScreen.transform.parent = m_WindowRoot.m_MainUIRoot.transform;
        BlackScreen.transform.localPosition = Vector3.zero;
        BlackScreen.transform.localScale = Vector3.one;

        return BlackScreen;
    }

    // ScreenShot
    //-----------------------------------------------

    public void SetScreenShotMode(int Index)
    {
        // Stores the index unchecked. ScreenModeIdex reads it back.
        m_nScreenModeIndex = Index;
    }
    public int ScreenModeIdex
    {
        get { return m_nScreenModeIndex; }
    }

    // Block
    //-----------------------------------------------

    public void UIEventBlockAll(bool Block)
    {
        // A mask of zero on the NGUI UI camera stops every layer from receiving UI events.
        if(Block)
        {
            // The mask is saved only on the first block. For example, with a mask of 4, two blocks
            // in a row keep 4 saved, and the next unblock restores 4 and clears the backup.
            if (m_BackupLayerMask == 0)
                m_BackupLayerMask = Global.WindowMgr.Win_Root.m_UICamera.eventReceiverMask;

            Global.WindowMgr.Win_Root.m_UICamera.eventReceiverMask = 0;
        }
        else if (m_BackupLayerMask != 0)
        {
            // Unblocking without a prior block leaves the mask as it is.
            Global.WindowMgr.Win_Root.m_UICamera.eventReceiverMask = m_BackupLayerMask;
            m_BackupLayerMask = 0;
        }
    }


    /// <summary>
    /// UI에서 Cloudservice 정보 처리 갱신
    /// </summary>
    /// <param name="themaClose">true - 테마 상단바 없앰, false - 강제로 테마 상단바 UI를 열음</param>
    public void UpdateCloudServiceFromWindowUI(bool themaClose)
    {
        // Each window is refreshed only if it is registered under the expected type. Missing
        // windows are skipped, and none are loaded.
        CPlayGameWindow playGameWin = GetActiveWindow<CPlayGameWindow>(EWINDOW_ID.ID_MAIN_GAME);

        if (null != playGameWin)
        {
            playGameWin.UpdateDataCoin();            
            playGameWin.UpdateItemCount();
            playGameWin.UpdateDataScoreBest();
        }

        CThemaWindow themaWin = GetActiveWindow<CThemaWindow>(EWINDOW_ID.ID_THEMA_THEAM);
        if (null != themaWin)
        {
            themaWin.UpdateDataCell();

            if (themaClose)
                themaWin.CheckCloseUI();
        }


        CThemaMissionWindow missionWin = GetActiveWindow<CThemaMissionWindow>(EWINDOW_ID.WINDOW_ID_THEMA_MISSION);

        if (null != missionWin)
            missionWin.LoadThemaPan(true);
   

        CCollectionWindow colWin = GetActiveWindow<CCollectionWindow>(EWINDOW_ID.ID_COLLECTION);

        if (null != colWin)
        {
            colWin.UpdateDataCell();
        }        
    }
    

    /// <summary>
    /// Equality uses the enum's == operator, and the hash is the enum's integer value, so each
    /// distinct ID hashes to its own number.
    /// </summary>
    class WindowIdComparer : IEqualityComparer<EWINDOW_ID>
    {
        // 키가 같은지 비교
        public bool Equals(EWINDOW_ID x, EWINDOW_ID y)
        {
            return x == y;
        }

        // 32비트 해시 코드를 반환합니다.
        public int GetHashCode(EWINDOW_ID obj)
        {
            return (int)obj;
        }
    }

}
