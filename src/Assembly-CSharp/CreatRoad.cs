/*
 * Each road piece spawns the next piece once, when the main camera comes within 20 units of it in
 * z, placing it 23.44677 units further on. It then destroys itself once the camera is more than
 * 100 units past the new piece's z. With init_.z at 0, the next piece appears at z 23.44677 and
 * this one goes when the camera passes z 123.44677.
 */
using System;
using UnityEngine;

[global::System.Serializable]
public class CreatRoad : MonoBehaviour
{
	public GameObject road_;

	public Vector3 init_;

	public float next_pos;

	public float inc_;

	public GameObject cam_;

	/// <summary>
	/// Keeps each piece to a single spawn.
	/// </summary>
	public bool bool_;

	public CreatRoad()
	{
		this.inc_ = 23.44677f;
	}

    public virtual void Start()
	{
		this.cam_ = GameObject.FindGameObjectWithTag("MainCamera");
		this.bool_ = false;
	}

    public virtual void Update()
	{
		if (!(this.cam_.transform.position.z <= this.init_.z - 20f) && !this.bool_)
		{
			this.bool_ = true;
			this.init_.z = this.init_.z + this.inc_;
			UnityEngine.Object.Instantiate(this.road_, new Vector3(this.init_.x, this.init_.y, this.init_.z), Quaternion.identity);
		}
		if (!(this.cam_.transform.position.z <= this.init_.z + 100f))
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
