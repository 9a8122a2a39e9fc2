/*
 * Destroys its object once it falls more than distance units behind the selected bike in z. The
 * bike comes from GameControl's bikes_ list, using the saved "Bike_Num".
 */
using System;
using UnityEngine;

[global::System.Serializable]
public class DestroyPoint : MonoBehaviour
{
	public GameObject player;

	public float distance;

	public GameControl gameControl;

	public DestroyPoint()
	{
	}

    public virtual void Start()
	{
		this.gameControl = (GameControl)GameObject.FindWithTag("GameController").GetComponent("GameControl");
		this.player = this.gameControl.bikes_[PlayerPrefs.GetInt("Bike_Num", 0)];
	}

    public virtual void Update()
	{
		if (this.player != null)
		{
			// With distance 10 and the bike at z 50, this object goes once its z drops below 40.
			if (!(this.gameObject.transform.position.z >= this.player.transform.position.z - this.distance))
			{
				UnityEngine.Object.Destroy(this.gameObject);
			}
		}
	}

	public virtual void Main()
	{
	}
}
