/*
 * A tile model that glides toward a point or a Transform over several frames, replays its scale
 * tween, and switches its ground renderer back to a shared material. Each movement runs as a
 * coroutine and calls its callback once the model is close enough to where it is heading.
 */
using System.Collections;
using UnityEngine;

public class CModel : MonoBehaviour
{
    private Transform mTransform;
    private TweenScale tweenScale;

    // default state material
    public MeshRenderer meshRendererGound;

    /// <summary>
    /// This is compared with a squared distance, so it stops the move within about 0.14 units.
    /// </summary>
    private float closeDistance = 0.02f;

    void Awake()
    {
        this.mTransform = base.transform;
        if (this.tweenScale == null)
            this.tweenScale = this.mTransform.GetComponentInChildren<TweenScale>();
    }


    public Transform transEffect { get; set; }

    #region ==================== MoveObject

    public void MoveTarget(EDirection dir, Transform target, System.Action callback)
    {
        base.StartCoroutine(SmoothMovementTarget(target, callback));
    }

    private IEnumerator SmoothMovementTarget(Transform target, System.Action callback)
    {
        float sqrRemainingDistance = (this.mTransform.position - target.position).sqrMagnitude;

        // Each frame moves a fraction of the remaining gap, deltaTime × inverseMoveTime. The model
        // therefore slows as it approaches and is not snapped onto the target when the loop ends.
        // target.position is read again every frame, so a moving target is followed.
        while (sqrRemainingDistance > closeDistance)
        {
            this.mTransform.position = Vector3.Lerp(this.mTransform.position, target.position, Time.deltaTime * Global.PanMgr.inverseMoveTime);

            sqrRemainingDistance = (this.mTransform.position - target.position).sqrMagnitude;

            yield return null;
        }

        if (callback != null)
            callback();
    }

    public void Move(EDirection dir, Vector3 end, System.Action callback)
    {
        base.StartCoroutine(SmoothMovement(end, callback));
    }

    private IEnumerator SmoothMovement(Vector3 end, System.Action callback)
    {
        float sqrRemainingDistance = (this.mTransform.position - end).sqrMagnitude;

        while (sqrRemainingDistance > closeDistance)
        {
            this.mTransform.position = Vector3.Lerp(this.mTransform.position, end, Time.deltaTime * Global.PanMgr.inverseMoveTime);

            sqrRemainingDistance = (this.mTransform.position - end).sqrMagnitude;

            yield return null;
        }

        if (callback != null)
            callback();
    }
    #endregion

    public void SetTweenScale()
    {
        if(this.tweenScale.enabled == false)
            this.tweenScale.enabled = true;

        this.tweenScale.ResetToBeginning();
    }

    public void RecoveryMaterial()
    {
        // Looks up the shared material that ShaderManager holds under this renderer's name. With
        // no entry, the method does nothing.
        var material = Global.ShaderManager.GetModelMaterial(this.meshRendererGound.name);
        if (material == null)
            return;

        if(this.meshRendererGound.material != material)
        {
            // The per-instance material is destroyed before the shared one is put back, so the
            // replaced copy does not stay in memory.
            Destroy(this.meshRendererGound.material);
            this.meshRendererGound.material = material;
        }
    }
}
