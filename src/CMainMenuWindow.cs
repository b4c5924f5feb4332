using UnityEngine;

/// <summary>
/// Bottom menu shown with the board. Its buttons open the theme mission, shop and collection
/// windows in place of the play window, and OnBtnGame returns to the board.
/// </summary>
public class CMainMenuWindow : CWindow
{
    protected override void InitWindow()
    {
    }

    public void OnBtnThema()
    {
        OpenMenuWindow(EWINDOW_ID.WINDOW_ID_THEMA_MISSION);
    }

    public void OnBtnShop()
    {
        OpenMenuWindow(EWINDOW_ID.WINDOW_ID_SHOP);
    }

    public void OnBtnCollection()
    {
        OpenMenuWindow(EWINDOW_ID.ID_COLLECTION);
    }

    /// <summary>
    /// The mission window has no close button of its own, so the menu brings the board back.
    /// </summary>
    public void OnBtnGame()
    {
        HideMenuWindows();
        Global.WindowMgr.ShowPlayGameWindow();
        Global.PanMgr.swipeDector.enabled = true;
    }

    private void OpenMenuWindow(EWINDOW_ID ID)
    {
        // As in CPlayGameWindow.OnBtnOption: swipes off, then the window replaces the play window.
        Global.PanMgr.swipeDector.enabled = false;
        HideMenuWindows();
        Global.WindowMgr.ShowWindow(ID, true);
        Global.WindowMgr.HideWindow(EWINDOW_ID.PLAY_GAME);
    }

    private void HideMenuWindows()
    {
        Global.WindowMgr.HideWindow(EWINDOW_ID.WINDOW_ID_THEMA_MISSION);
        Global.WindowMgr.HideWindow(EWINDOW_ID.WINDOW_ID_SHOP);
        Global.WindowMgr.HideWindow(EWINDOW_ID.ID_COLLECTION);
    }
}
