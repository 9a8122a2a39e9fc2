/*
 * Moves a bullet each frame at speed units per second: it heads straight for the target once
 * SelectTarget sets one, and otherwise flies along its own forward axis.
 */
using UnityEngine;

[System.Serializable]
public class Bullet : MonoBehaviour {
	
	public Transform target;
	public float speed = 80;
	
	public virtual void Start () {
	}
	
	public virtual void SelectTarget (Transform target_) {
		target = target_;
	}
	
	public virtual void Update () {
		if(target != null)
			transform.position = Vector3.MoveTowards(transform.position, target.position, speed*Time.deltaTime);
		else
			transform.position = transform.position + transform.forward*speed*Time.deltaTime;
	}
}
