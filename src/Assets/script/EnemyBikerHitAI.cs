/*
 * Unity component keeping one shared hit flag, which either side's hit method sets and either
 * False method clears.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBikerHitAI : MonoBehaviour {
	
	public bool hit_;
	
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		
	}
	
	public virtual void HitEnemyLeft () {
		hit_ = true;
	}
	
	public virtual void HitEnemyRight () {
		hit_ = true;
	}
	
	/// <summary>
	/// Clears the flag even when the right-side method set it.
	/// </summary>
	public virtual void HitEnemyLeftFalse () {
		hit_ = false;
	}
	
	public virtual void HitEnemyRightFalse () {
		hit_ = false;
	}
}
