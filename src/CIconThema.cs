/*
 * Fills one thema inventory slot from the data tables and decides whether its button can be used.
 * SetIcon looks up the pan and object records and refreshes the icon and point text only when the
 * object id changes. It then shows the count and locks the button when data is missing or the
 * points fall short. The stored id is what OnSelectBtn passes to the active thema mission window.
 */
using UnityEngine;

public class CIconThema : MonoBehaviour {
	public UISprite Icon;
	public UILabel Point;
	public UILabel Count;
	public UIButton Btn;
	public int InventoryIdx;

	int ThemaObjectId { get; set; }


	public void SetIcon(int themaPanIdx, int themaObjId, int count, bool buttonDisable = false)
	{
		if (0 == themaObjId) {
			Debug.LogWarning ("ThemaObjectId Id == 0 check data");
			return;
		}

		SThemaPanObject? ThemaPanObj = Global.DataMgr.GetThemaPanObject (themaPanIdx);
		SThemaObject? ThemaObj = Global.DataMgr.GetThemaObject (themaObjId);

		if (ThemaObj != null) {
			// This skips the atlas and point refresh when the slot already shows this object.
			// ThemaObjectId starts at 0 and 0 is rejected above, so the first valid call always
			// refreshes.
			if(ThemaObjectId != themaObjId){
				Global.DataMgr.SetAtlasSprite (ThemaObj.Value.AtlasId, Icon);
				Point.text = ThemaObj.Value.Point.ToString();
			}
			if(false == Count.enabled){
				Count.enabled = true;
			}
			Count.text = string.Format ("x {0}", count);
		} else {
			Count.text = string.Empty;
			Count.enabled = false;
		}

		// The id is stored even when the object record is missing, so OnSelectBtn still sends the
		// requested id.
		ThemaObjectId = themaObjId;

		// Locked while the object's Point is below the pan's Star1 threshold, e.g. Star1 10 and
		// Point 8 gives a disabled button whatever buttonDisable says; also locked without data.
		if (ThemaPanObj == null || ThemaObj == null || ThemaPanObj.Value.Star1 > ThemaObj.Value.Point) {
			Btn.enabled = false;
			Btn.SetState (UIButtonColor.State.Disabled, true);
		} else {
			if (false == Btn.enabled) {
				Btn.enabled = true;
			}
			// buttonDisable only changes the button's look to disabled; Btn.enabled stays true in
			// this branch.
			if (buttonDisable) {
				Btn.SetState (UIButtonColor.State.Disabled, true);
			} else {
				Btn.SetState (UIButtonColor.State.Normal, true);
			}
		}
	}

	public void OnSelectBtn(){
		CThemaMissionWindow window = Global.WindowMgr.GetActiveWindow<CThemaMissionWindow> (EWINDOW_ID.WINDOW_ID_THEMA_MISSION);
		window.AttachThemaObject (ThemaObjectId);
	}
}
