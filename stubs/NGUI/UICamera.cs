// Replaces NGUI: UICamera, with the host's click entry SimulateClick.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static List<UICamera> list = new List<UICamera>();

    public LayerMask eventReceiverMask = -1;

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    /// Sends OnClick to go, as a touch on it would. False, with nothing sent, when go is not active in the
    /// hierarchy or a live UICamera's eventReceiverMask is 0 (events blocked).
    public static bool SimulateClick(GameObject go)
    {
        if (!go.activeInHierarchy)
            return false;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].eventReceiverMask == 0)
                return false;
        }
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        return true;
    }
}
