/*
 * Runs one slot of the theme-mission board. SetLockState shows the block and hides everything
 * else. SetObject shows either an empty slot with its minimum points or a placed object with its
 * icon, points and up to three stars. A tap on a locked slot is ignored, a tap on an empty slot
 * opens the selector, and a tap on a filled slot asks yes or no, then detaches the object and
 * opens the selector. mThemaObjId records which object is placed.
 */
using UnityEngine;

public class CThemaPanObject : MonoBehaviour
{
    public UISprite Pan;
    public UISprite PanBlock;
    public UISprite Icon;
    public UILabel PointMin;
    public UILabel PointPlacement;

    public GameObject rootStars;
    public UISprite[] stars;

    /// <summary>
    /// INVALID_VALUE means nothing is placed in this slot.
    /// </summary>
    private int mThemaObjId = GlobalValue.INVALID_VALUE;

    public int ThemaPanIdx { get; set; }
    public int ThemaObjId { get { return mThemaObjId; } set { mThemaObjId = value; } }

    public void OnSelectObject()
    {
        // An active PanBlock marks the slot as locked, so the tap is ignored.
        if (PanBlock.gameObject.activeSelf == true)
            return;

        var mj = Global.WindowMgr.GetActiveWindow<CThemaMissionWindow>(EWINDOW_ID.WINDOW_ID_THEMA_MISSION);
        if (mj != null)
        {
            if (mThemaObjId == GlobalValue.INVALID_VALUE)
            {
                mj.OpenSelector(ThemaPanIdx);
            }
            else
            {
                string NoticeStr = Global.DataMgr.GetInterFaceText(403);
                Global.WindowMgr.CreateMsgBox(NoticeStr, EMSG_BOX_STYLE.MBOX_Y_N, null, (bool bYes) => {

                    if(bYes)
                    {
                        mj.DeattachThemaObject(mThemaObjId, ThemaPanIdx);
                        // The id is cleared before the selector opens, so a later tap treats the
                        // slot as empty.
                        mThemaObjId = GlobalValue.INVALID_VALUE;
                        mj.OpenSelector(ThemaPanIdx);
                    }

                });
            }
        }
    }

    public void SetLockState()
    {
        if (Icon.gameObject.activeSelf == true)
            Icon.gameObject.SetActive(false);

        if (Pan.enabled == true)
            Pan.enabled = false;

        if (PanBlock.gameObject.activeSelf == false)
            PanBlock.gameObject.SetActive(true);

        if (PointMin.gameObject.activeSelf == true)
            PointMin.gameObject.SetActive(false);

        if (PointPlacement.gameObject.activeSelf == true)
            PointPlacement.gameObject.SetActive(false);

        rootStars.SetActive(false);
    }

    public void SetObject(int themaPanObjId, int themaObjId)
    {
        var themaPanObj = Global.DataMgr.GetThemaPanObject(themaPanObjId);
        // When the data lookup fails, the method returns before anything is shown or changed.
        if(themaPanObj == null)
        {
            Debug.LogErrorFormat("themaPanObj == null Id:{0}", themaPanObjId);
            return;
        }

        if (Pan.enabled == false)
            Pan.enabled = true;

        if (PanBlock.gameObject.activeSelf == true)
            PanBlock.gameObject.SetActive(false);

        if (themaObjId == GlobalValue.INVALID_VALUE)
        {
            mThemaObjId = themaObjId;

            if (Icon.gameObject.activeSelf == true)
                Icon.gameObject.SetActive(false);

            if (rootStars.activeSelf == true)
                rootStars.SetActive(false);

            if (PointMin.gameObject.activeSelf == false)
                PointMin.gameObject.SetActive(true);

            // Shows the Star1 threshold followed by "+", the least a placed object needs.
            PointMin.text = string.Format("{0}+", themaPanObj.Value.Star1);

            if (PointPlacement.gameObject.activeSelf == true)
                PointPlacement.gameObject.SetActive(false);
        }
        else
        {
            var themaObj = Global.DataMgr.GetThemaObject(themaObjId);
            if(themaObj == null)
            {
                // At this point Pan is already on and PanBlock already hidden, but mThemaObjId and
                // the rest of the slot keep their old state.
                Debug.LogErrorFormat("themaObj == null Id:{0}", themaObjId);
                return;
            }

            mThemaObjId = themaObjId;

            if (Icon.gameObject.activeSelf == false)
                Icon.gameObject.SetActive(true);

            Global.DataMgr.SetAtlasSprite(themaObj.Value.AtlasId, Icon);
            var localPos = Icon.transform.localPosition;
            // Only the y value comes from the data; x and z keep the icon's current position.
            // MakePixelPerfect then sizes the sprite to its own size.
            localPos.y = themaObj.Value.CenterPosY;
            Icon.transform.localPosition = localPos;
            Icon.MakePixelPerfect();

            if (PointMin.gameObject.activeSelf == true)
                PointMin.gameObject.SetActive(false);

            if (PointPlacement.gameObject.activeSelf == false)
                PointPlacement.gameObject.SetActive(true);

            PointPlacement.text = themaObj.Value.Point.ToString();

            if (rootStars.activeSelf == false)
                rootStars.SetActive(true);

            // Each star lights when Point reaches its threshold, and a tie counts. For example,
            // with thresholds 10, 20 and 30 and a Point of 25, the first two stars light. stars
            // needs at least three elements.
            if (themaPanObj.Value.Star1 <= themaObj.Value.Point)
                stars[0].gameObject.SetActive(true);
            else
                stars[0].gameObject.SetActive(false);

            if (themaPanObj.Value.Star2 <= themaObj.Value.Point)
                stars[1].gameObject.SetActive(true);
            else
                stars[1].gameObject.SetActive(false);

            if (themaPanObj.Value.Star3 <= themaObj.Value.Point)
                stars[2].gameObject.SetActive(true);
            else
                stars[2].gameObject.SetActive(false);
        }
    }
}
