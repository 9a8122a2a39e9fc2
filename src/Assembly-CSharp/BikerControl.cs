/*
 * Drives the rider's aim and gun. While IK is switched on, each animator IK pass picks the nearest
 * enemy ahead, turns the head toward it and puts the right hand at a point above it. FireGun
 * spends ammo and spawns a bullet, passing along the last target that pass found. Update pins the
 * rider to its parent's origin during the riding and nitro animation states.
 */
using System;
using UnityEngine;

[global::System.Serializable]
public class BikerControl : MonoBehaviour
{
	public GameObject gun_inhand;

	public GameObject gun_pocket;

	public bool ik_;

	public GameObject target_obj;

	public GameObject target_rotation;

	public Animator animator;

	public GameObject bullet;

	public GameObject bullet_point;

	public int ammo_count;

	public BikerControl()
	{
	}

    public virtual void Start()
	{
	}

    /// <summary>
    /// Flips IK on or off on each call.
    /// </summary>
    public virtual void IKEnable()
	{
		if (!this.ik_)
		{
			this.ik_ = true;
		}
		else
		{
			this.ik_ = false;
		}
	}

    /// <summary>
    /// target_obj is refreshed only here and only while IK is on, so FireGun uses whatever this
    /// pass last stored.
    /// </summary>
    public virtual void OnAnimatorIK()
	{
		if (this.animator)
		{
			if (this.ik_)
			{
				this.target_obj = this.GetTarget();
				if (this.target_obj != null)
				{
					this.animator.SetLookAtWeight(1f);
					this.animator.SetLookAtPosition(this.target_obj.transform.position);
				}
				if (this.target_obj != null)
				{
					// The hand aims 1.2 units above the enemy's pivot; target_rotation is turned
					// toward that point so its rotation can be copied to the hand.
					Vector3 aimPoint = new Vector3(this.target_obj.transform.position.x, this.target_obj.transform.position.y + 1.2f, this.target_obj.transform.position.z);
					this.target_rotation.transform.LookAt(aimPoint);
					this.animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1f);
					this.animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1f);
					this.animator.SetIKPosition(AvatarIKGoal.RightHand, aimPoint);
					this.animator.SetIKRotation(AvatarIKGoal.RightHand, this.target_rotation.transform.rotation);
				}
			}
			else
			{
				this.animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0f);
				this.animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0f);
				this.animator.SetLookAtWeight(0f);
			}
		}
	}

    /// <summary>
    /// Returns the nearest "Enemy" by squared distance, or null if none qualify. Enemies more than
    /// 2 units behind in z are skipped: with the rider at z 10, an enemy at z 8 is skipped and one
    /// at z 8.5 counts.
    /// </summary>
    public virtual GameObject GetTarget()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject closest = null;
		float closestDistance = float.PositiveInfinity;
		Vector3 position = this.transform.position;
		for (int i = 0; i < enemies.Length; i++)
		{
			GameObject enemy = enemies[i];
			Vector3 offset = enemy.transform.position - position;
			float sqrMagnitude = offset.sqrMagnitude;
			if (!(sqrMagnitude >= closestDistance) && !(enemy.transform.position.z <= this.gameObject.transform.position.z - 2f))
			{
				closest = enemy;
				closestDistance = sqrMagnitude;
			}
		}
		return closest;
	}

    public virtual void Update()
	{
		// In any other animator state, the local position is left as it is.
		if (!this.animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Blend Tree") && !this.animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Nitro"))
		{
			return;
		}
		this.gameObject.transform.localPosition = Vector3.zero;
	}

    public virtual void LateUpdate()
	{
	}

    public virtual void GunEnable()
	{
		this.gun_inhand.SetActive(true);
		this.gun_pocket.SetActive(false);
	}

    public virtual void GunDisable()
	{
		this.gun_inhand.SetActive(false);
		this.gun_pocket.SetActive(true);
	}

    public virtual void FireGun()
	{
		Debug.Log("Thuss Thuss");
		if (this.ammo_count > 0)
		{
			this.ammo_count--;
			if (PlayerPrefs.GetInt("Sound", 0) == 0)
			{
				this.audio.Play();
			}
			if (this.target_obj != null)
			{
				// The bullet is detached from any parent and, when a target exists, told to follow
				// it through SelectTarget.
				GameObject shot = (GameObject)UnityEngine.Object.Instantiate(this.bullet, this.bullet_point.transform.position, this.bullet_point.transform.rotation);
				shot.transform.parent = null;
				shot.SendMessage("SelectTarget", this.target_obj.transform);
			}
			else
			{
				GameObject shot = (GameObject)UnityEngine.Object.Instantiate(this.bullet, this.bullet_point.transform.position, this.bullet_point.transform.rotation);
				shot.transform.parent = null;
			}
		}
	}

	public virtual void Main()
	{
	}
}
