/*
 * Follows one press of the left mouse button across frames: Update stores the press point, and the
 * release sends it by detecorMode to DetectSwipe or DetectClick. These raise the static OnSwipe or
 * OnClick events. Because the events are static, every enabled detector reports to the same
 * subscribers.
 */
using System;
using UnityEngine;

/// <summary>
/// Board input from the mouse. Swipe mode reports a drag of more than minDistanceForSwipe pixels
/// by its larger axis; Click mode reports the board cell under the release point.
/// </summary>
public class SwipeDetector : MonoBehaviour
{
    public EDETECTOR_MODE detecorMode = EDETECTOR_MODE.Swipe;
    public float minDistanceForSwipe = 50f;

    public static event Action<SwipeData> OnSwipe;
    public static event Action<CPanObject> OnClick;

    private Vector3 m_DownPosition;
    /// <summary>
    /// Only a press seen by this detector sets this, so a release after OnDisable cleared it
    /// reports nothing.
    /// </summary>
    private bool m_bDown;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_DownPosition = Input.mousePosition;
            m_bDown = true;
        }

        if (Input.GetMouseButtonUp(0) && m_bDown)
        {
            m_bDown = false;
            if (detecorMode == EDETECTOR_MODE.Click)
            {
                DetectClick(Input.mousePosition);
            }
            else
            {
                DetectSwipe(Input.mousePosition);
            }
        }
    }

    void OnDisable()
    {
        m_bDown = false;
    }

    private void DetectSwipe(Vector3 upPosition)
    {
        float x = upPosition.x - m_DownPosition.x;
        float y = upPosition.y - m_DownPosition.y;
        // Example: a drag of (30, -40) has a larger axis of 40, which is not above the default 50,
        // so nothing is reported.
        if (Mathf.Max(Mathf.Abs(x), Mathf.Abs(y)) <= minDistanceForSwipe)
            return;

        SwipeData data = new SwipeData();
        // Ties go to the vertical branch, so a drag of (60, 60) reports Up.
        if (Mathf.Abs(x) > Mathf.Abs(y))
        {
            data.Direction = x > 0 ? SwipeDirection.Right : SwipeDirection.Left;
        }
        else
        {
            data.Direction = y > 0 ? SwipeDirection.Up : SwipeDirection.Down;
        }

        if (OnSwipe != null)
            OnSwipe(data);
    }

    private void DetectClick(Vector3 upPosition)
    {
        Ray ray = Camera.main.ScreenPointToRay(upPosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit) == false)
            return;

        // GetComponentInParent lets the ray hit a child collider, such as a cell's Deco box, and
        // still reach the cell's CPanObject.
        CPanObject pan = hit.collider.GetComponentInParent<CPanObject>();
        if (pan != null && OnClick != null)
            OnClick(pan);
    }
}
