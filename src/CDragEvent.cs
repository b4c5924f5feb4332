/*
 * Forwards drags and clicks on this object to m_Parent by SendMessage; if the parent has no
 * matching handler, the message is dropped.
 */
using UnityEngine;

public class CDragEvent : MonoBehaviour
{
    public CWindow m_Parent;

    private void OnDrag(Vector2 delta)
    {
        m_Parent.SendMessage("OnDragChild", delta, SendMessageOptions.DontRequireReceiver);
    }

    private void OnClick()
    {
        m_Parent.SendMessage("OnOnClickChild", SendMessageOptions.DontRequireReceiver);
    }
}
