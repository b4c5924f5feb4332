/*
 * Shows a skill icon loaded from an atlas id and plays a pickup effect. SetAnimation scales the
 * icon out and pops a "+N" count label. The m_PlayForward flag makes the icon tween run forward
 * once, then in reverse once, then stop, when OnEndTweenScaleIcon is called after each pass.
 */
using UnityEngine;

public class CIconSkill : MonoBehaviour {
	public UISprite Background;

	public UI2DSprite Icon;

	public UISprite Select;

	public UILabel label;

	public TweenScale TweenScaleGetIcon;

	public UILabel GetCount;

	public TweenScale TweenScaleGetCount;


	bool m_PlayForward = false;

	public void SetIcon(uint atlasFileId){
		if (0 == atlasFileId) {
			Debug.LogWarning ("icon Id == 0 check data");
			return;
		}
		// The sprite arrives through the callback. A null result leaves the previous sprite in
		// place.
		Global.DataMgr.SetAtlasSprite2D (atlasFileId, (ID, Obj) => {
			if(Obj == null) { return; }
			Icon.sprite2D = Obj;
		});
	}

	public void SetAnimation(int Num){
		TweenScaleGetIcon.enabled = true;
		// Resetting the flag makes the next end call start the reverse pass, even if an earlier
		// cycle was interrupted.
		m_PlayForward = false;
		TweenScaleGetIcon.ResetToBeginning();
		TweenScaleGetIcon.PlayForward();

		GetCount.text = string.Format("+{0}", Num);
		if(false == GetCount.gameObject.activeSelf){
			GetCount.gameObject.SetActive(true);
		}
		TweenScaleGetCount.ResetToBeginning ();
		TweenScaleGetCount.PlayForward ();

	}

	/// <summary>
	/// The first call (flag false) plays the tween in reverse and sets the flag. The second call
	/// disables the tween and clears the flag.
	/// </summary>
	public void OnEndTweenScaleIcon(){
		if (false == m_PlayForward) {
			m_PlayForward = true;
			TweenScaleGetIcon.PlayReverse ();
		} else {
			m_PlayForward = false;
			TweenScaleGetIcon.enabled = false;
		}
	}

	public void OnEndTweenScale(){
		TweenScaleGetCount.gameObject.SetActive (false);
	}
}
