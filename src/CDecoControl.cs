/*
 * Shows the model for a single board cell. A pooled prefab is spawned whose name comes from the
 * tile index, it is placed at this object's origin, and a pooled effect is attached for indexes
 * above 11. imgaeNumTableIdx remembers the index that was last shown, so ResetModel can spawn it
 * again after DespawnModel. The click collider is turned off at Awake and stays off until
 * SetClickArea turns it on.
 */
using UnityEngine;

public class CDecoControl : MonoBehaviour
{
    public TextMesh textNumber;
    public TweenPosition textTweenPos;
    public CModel model;
    public Transform target;

    /// <summary>
    /// The index last spawned, or INVALID_VALUE when the cell is empty.
    /// </summary>
    int imgaeNumTableIdx = GlobalValue.INVALID_VALUE;

    public int NextMovePosX = GlobalValue.INVALID_VALUE;
    public int NextMovePosY = GlobalValue.INVALID_VALUE;

    private BoxCollider clickArea { get; set; }

    void Awake()
    {
        this.clickArea = base.GetComponent<BoxCollider>();
        if (this.clickArea.enabled == true)
            this.clickArea.enabled = false;
    }

    public void ChangeModel(int numTableIdx, bool tweenScale = false)
    {
        if (model != null)
        {
            // Any current model goes back to its pool first, so a call leaves at most one model
            // under this object.
            DespawnModel();
            imgaeNumTableIdx = GlobalValue.INVALID_VALUE;
        }

        // INVALID_VALUE leaves the cell empty once the old model has been despawned.
        if (numTableIdx == GlobalValue.INVALID_VALUE)
            return;

        if (imgaeNumTableIdx == numTableIdx)
            return;

        imgaeNumTableIdx = numTableIdx;
        // For example, index 5 gives the prefab name "deco_model_5".
        var prefabName = GetModelName(numTableIdx);
        var obj = Global.DynamicPoolMgr.Spawn(prefabName);
        obj.transform.parent = base.transform;
        obj.transform.localPosition = Vector3.zero;

        this.model = obj.GetComponent<CModel>();

        if(imgaeNumTableIdx > 11)
        {
            // The effect is stored on model.transEffect so that DespawnModel can send it back to
            // its own pool.
            CreateAttachEffect(obj.transform);
        }

        if (tweenScale == true)
        {
            this.model.SetTweenScale();

            // The number text is animated only when textNumber holds text. OnEndTween later hides
            // it and clears it.
            if (string.IsNullOrEmpty(textNumber.text) == false)
            {
                if (textTweenPos.gameObject.activeSelf == false)
                    textTweenPos.gameObject.SetActive(true);

                if (textTweenPos.enabled == false)
                    textTweenPos.enabled = true;

                textTweenPos.ResetToBeginning();
            }
        }
    }

    void CreateAttachEffect(Transform poolObj)
    {
        var objEff = Global.PoolMgr.Spawn("FX_eff");
        if (objEff != null)
        {
            objEff.transform.parent = poolObj;
            objEff.transform.localPosition = Vector3.zero;

            model.transEffect = objEff.transform;
        }
    }

    public void OnEndTween()
    {
        textTweenPos.gameObject.SetActive(false);
        textNumber.text = string.Empty;
    }

    public void DespawnModel()
    {
        if (this.model == null)
            return;

        if (this.model.transEffect != null)
        {
            // The effect is taken off the model before despawning, so it returns to its own pool
            // rather than staying a child of the model's object.
            this.model.transEffect.parent = Global.PoolMgr.BaseTransform;
            Global.PoolMgr.Despawn(this.model.transEffect.gameObject);
            this.model.transEffect = null;
        }

        Global.DynamicPoolMgr.Despawn(this.model.gameObject);
        this.model = null;
    }

    public void ResetModel()
    {
        // Refuses to spawn while a model exists, so two models are never stacked on one cell.
        if (this.model != null)
        {
            Debug.LogError("model != null check");
            return;
        }

        var prefabName = GetModelName(imgaeNumTableIdx);
        var obj = Global.DynamicPoolMgr.Spawn(prefabName);
        obj.transform.parent = base.transform;
        obj.transform.localPosition = Vector3.zero;

        this.model = obj.GetComponent<CModel>();

        if (imgaeNumTableIdx > 11)
        {
            CreateAttachEffect(obj.transform);
        }
    }

    static string GetModelName(int numTableIdx) { return string.Format("deco_model_{0}", numTableIdx); }

    public void SetClickArea(bool bEnable) { this.clickArea.enabled = bEnable; }
}
