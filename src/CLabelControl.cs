/*
 * Sets a UILabel's text from an interface text ID, either once at Start from the inspector value
 * or later through SetInterFaceText and UpdateText.
 */
using UnityEngine;

public class CLabelControl : MonoBehaviour
{
    /// <summary>
    /// Stored as a double but cast to uint wherever text is looked up, so any fractional part is
    /// dropped.
    /// </summary>
    public double m_InterfaceTextID;
    UILabel m_Label;

    void Start()
    {
        m_Label = gameObject.GetComponent<UILabel>();

        if (m_Label != null)
        {
            m_Label.text = Global.DataMgr.GetInterFaceText((uint)m_InterfaceTextID);
            // A nonzero ID removes this component after the first fill, so UpdateText can no
            // longer refresh it; with ID 0 the component stays for a later SetInterFaceText.
            if (m_InterfaceTextID != 0.0)
            {
                Destroy(GetComponent<CLabelControl>());
            }
        }
        else
        {
            Debug.LogError("m_Label == null");
        }
    }

    public void SetInterFaceText(uint InterfaceTextID)
    {
        m_InterfaceTextID = InterfaceTextID;
        if (m_Label == null)
            m_Label = gameObject.GetComponent<UILabel>();

        // ID 0 leaves the current label text unchanged.
        if (m_Label != null && m_InterfaceTextID != 0.0)
        {
            m_Label.text = Global.DataMgr.GetInterFaceText(InterfaceTextID);
        }
    }

    public void UpdateText()
    {
        if (m_Label != null)
        {
            m_Label.text = Global.DataMgr.GetInterFaceText((uint)m_InterfaceTextID);
        }
    }
}
