/*
 * Spawns the next car prefab at this object's position and rotation every time seconds, starting
 * after one second. index advances before it is used, so starting from 0 the first spawn is
 * cars[1], and it wraps back to 0 after the last car.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuSpawn : MonoBehaviour 
{
	public GameObject[] cars;
	public GameObject[] Bikes;
	public float time;
	
	public int index;
	
	public MainMenuSpawn()
	{
		time = 1;
	}

    public virtual void Start () 
    {
		InvokeRepeating("spawn_obj", 1, time);
	}
	
	public virtual void Update () 
	{

	}
	
	public virtual void spawn_obj()
	{
		if(index < cars.Length-1)
		index++;
		else
		index =0;
		
		Instantiate(cars[index],this.gameObject.transform.position,this.gameObject.transform.rotation);
	}
}
