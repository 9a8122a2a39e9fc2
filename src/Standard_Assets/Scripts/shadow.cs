/*
 * Makes this object follow the target across the horizontal plane: each frame, while the target is
 * active, the target's world x and z are copied and this object's own y stays unchanged.
 */
using System;

[Serializable]
public class shadow : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform target;

    public shadow()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // The target must be assigned before Update runs, or this access throws.
        if (target.active)
        {
            var _position_x = this.gameObject.transform.position;
            _position_x.x = target.transform.position.x;
            this.gameObject.transform.position = _position_x;
            var _position_z = this.gameObject.transform.position;
            _position_z.z = target.transform.position.z;
            this.gameObject.transform.position = _position_z;
        }
    }

    public virtual void Main()
    {
    }
}
