/*
 * Turns a wheel mesh each frame to match the spin of the WheelCollider on this object.
 */
using UnityEngine;

[System.Serializable]
public class wheelspin : MonoBehaviour 
{
   public Transform wheelTransform;
   public WheelCollider wheelCollider;
   
   public virtual void Start () 
   {
   		wheelCollider = gameObject.GetComponent(typeof(WheelCollider)) as WheelCollider;
	}
	
	public virtual void Update () 
	{
		// At 120 rpm and 0.02 s per frame, this turns -14.4 degrees about Z.
		wheelTransform.Rotate(0, 0, wheelCollider.rpm/60 * -360 * Time.deltaTime);
	}
}
