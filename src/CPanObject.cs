/*
 * Holds one board cell's tile index and its row and column, and switches the selection look of the
 * cell and of its model. Selection changes instance material values; deselection destroys the
 * instance material and puts the shared material back.
 */
using UnityEngine;

public class CPanObject : MonoBehaviour
{
    private Transform mTransform;
    private MeshRenderer meshRenderer;
    public CDecoControl decoControl;

    public int numTableIdx;
    public int indexY;      // row 
    public int indexX;      // column
    public bool sum = false;

    void Awake()
    {
        this.mTransform = base.transform;
        this.meshRenderer = base.GetComponent<MeshRenderer>();
    }

    public Vector3 GetPos() { return this.mTransform.position; }

    /// <summary>
    /// Returns null when the cell has no model.
    /// </summary>
    public Transform GetModel()
    {
        if (decoControl.model != null)
            return decoControl.model.transform;

        return null;
    }

    public void SelectMode(bool enable)
    {
        decoControl.SetClickArea(enable);

        if (enable)
        {
            // Reading .material gives this renderer its own instance, so the change affects only
            // this cell.
            this.meshRenderer.material.SetFloat(Global.ShaderManager.ShaderMeltalic, 0f);
        }
        else
        {
            // Only a per-instance material is destroyed; the shared material itself is left alone.
            if (this.meshRenderer.material != Global.ShaderManager.PanSharedMaterial)
            {
                Destroy(this.meshRenderer.material);
                this.meshRenderer.material = Global.ShaderManager.PanSharedMaterial;
            }
        }
    }

    public void SelectModelMode(bool enable)
    {
        if (enable)
        {
            if (decoControl.model != null)
            {
                // The shared material is registered before .material creates an instance, so
                // RecoveryMaterial can later find it by the renderer's name.
                Global.ShaderManager.AddModelSharedMaterial(this.decoControl.model.meshRendererGound.name, this.decoControl.model.meshRendererGound.sharedMaterial);
                decoControl.model.meshRendererGound.material.SetFloat(Global.ShaderManager.ShaderMeltalic, 0.5f);
            }
        }
        else
        {
            if (decoControl.model != null)
            {
                decoControl.model.RecoveryMaterial();
            }
        }
    }
}
