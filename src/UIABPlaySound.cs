using UnityEngine;

/// <summary>
/// Plays a FILE_LIST sound through the sound action when its widget is clicked.
/// </summary>
public class UIABPlaySound : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
    }

    public int m_ID;
    public Trigger trigger = Trigger.OnClick;

    void OnClick()
    {
        Global.SoundAction.PlaySFX((uint)m_ID);
    }
}
