/*
 * Each LateUpdate, while the target is alive, keeps this object distance_set behind the target on
 * world z and height above it, snapping z but easing x and y, then turns it to face the target.
 */
using System;

[Serializable]
public class SmoothFollow : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform target;
    public float distance_set;
    public float height;
    public float damping;

    public SmoothFollow()
    {
        this.distance_set = 4.0f;
        this.height = 2.0f;
        this.damping = 5.0f;
    }

    public virtual void Start()
    {
    }

    public virtual void LateUpdate()
    {
        if (!this.target)
            return;
        var _wanted = this.target.position - UnityEngine.Vector3.forward * this.distance_set;
        _wanted.y = this.target.position.y + this.height;
        // With damping 5 at 1/30 s, each frame covers one sixth of the gap.
        var _pos = UnityEngine.Vector3.Lerp(this.transform.position, _wanted, this.damping * UnityEngine.Time.deltaTime);
        _pos.z = _wanted.z;
        this.transform.position = _pos;
        this.transform.LookAt(this.target.position);
    }

    public virtual void Main()
    {
    }
}
