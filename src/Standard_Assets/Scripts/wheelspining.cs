/*
 * Spins this object every frame, either by a fixed step about its local x axis or by a timed turn
 * of its z euler angle.
 */
using System;

[Serializable]
public class wheelspining : UnityEngine.MonoBehaviour
{
    public bool x;

    public wheelspining()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (x)
            this.gameObject.transform.Rotate(-10.0f, 0.0f, 0.0f);
        else
        {
            var _eulerAngles_z = this.gameObject.transform.eulerAngles;
            // Scaling by deltaTime keeps this rate steady across frame rates, unlike the fixed
            // per-frame step above; at 60 fps each frame adds 2.5 degrees.
            _eulerAngles_z.z = this.gameObject.transform.eulerAngles.z + UnityEngine.Time.deltaTime * 150.0f;
            this.gameObject.transform.eulerAngles = _eulerAngles_z;
        }
    }

    public virtual void Main()
    {
    }
}
