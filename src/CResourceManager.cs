using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the game's assets from Resources, one folder per ERESOURCE_PATH kind.
/// </summary>
public class CResourceManager
{
    // 윈도우 ID -> UI/ 아래 뷰 이름 (별칭 ID는 같은 값이라 같은 항목을 찾는다)
    private Dictionary<EWINDOW_ID, string> m_WindowNames = new Dictionary<EWINDOW_ID, string>()
    {
        { EWINDOW_ID.WINDOW_ID_PLAY_GAME, "PlayGameWindow" },
        { EWINDOW_ID.WINDOW_ID_THEMA, "ThemaWindow" },
        { EWINDOW_ID.EW_MAINMENU_WINDOW, "MainMenuWindow" },
        { EWINDOW_ID.EW_OPTION_WINDOW, "OptionWindow" },
        { EWINDOW_ID.THEMA_STEP, "ThemaStepWindow" },
        { EWINDOW_ID.WINDOW_ID_THEMA_MISSION, "ThemaMissionWindow" },
        { EWINDOW_ID.WINDOW_ID_SHOP, "ShopWindow" },
        { EWINDOW_ID.ID_COLLECTION, "CollectionWindow" },
        { EWINDOW_ID.WINDOW_PRIVACY, "TOSWindow" },
        { EWINDOW_ID.ID_LOADING, "LoadingWindow" },
    };

    private string GetPath(ERESOURCE_PATH PathType, string Name)
    {
        switch (PathType)
        {
            case ERESOURCE_PATH.UI_TEXTURE:
                return "Texture/" + Name;
            case ERESOURCE_PATH.DATA_IN_ASSET:
            case ERESOURCE_PATH.DATA_IN_COMMON_ASSET:
            case ERESOURCE_PATH.DATA:
                return "Data/" + Name;
            case ERESOURCE_PATH.PREFAB_WINDOW_COMMON:
                return "UI/" + Name;
            default:
                return Name;
        }
    }

    public UnityEngine.Object Load(ERESOURCE_PATH PathType, string Name)
    {
        if (PathType == ERESOURCE_PATH.UI_TEXTURE)
            return Resources.Load(GetPath(PathType, Name), typeof(Sprite));

        return Resources.Load(GetPath(PathType, Name));
    }

    /// <summary>
    /// Calls back once, at once, with the asset or null.
    /// </summary>
    public void LoadAsync(ERESOURCE_PATH PathType, string Name, Action<UnityEngine.Object> CallBack)
    {
        CallBack(Load(PathType, Name));
    }

    /// <summary>
    /// Returns the window view instantiated under Parent, or null for an unknown id.
    /// </summary>
    public UnityEngine.Object LoadWindow(EWINDOW_ID ID, GameObject Parent)
    {
        string name;
        if (!m_WindowNames.TryGetValue(ID, out name))
        {
            Debug.LogWarningFormat("LoadWindow: no view for {0}", ID);
            return null;
        }

        GameObject prefab = Load(ERESOURCE_PATH.PREFAB_WINDOW_COMMON, name) as GameObject;
        if (prefab == null)
            return null;

        return NGUITools.AddChild(Parent, prefab);
    }

    public UIAtlas LoadUIAtlas(string Name)
    {
        GameObject go = Resources.Load("Atlas/" + Name) as GameObject;
        return go != null ? go.GetComponent<UIAtlas>() : null;
    }

    public AudioClip LoadAudioSource(string Name)
    {
        return Resources.Load("Sound/" + Name, typeof(AudioClip)) as AudioClip;
    }
}
