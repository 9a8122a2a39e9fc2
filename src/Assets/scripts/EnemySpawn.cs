/*
 * Spawns traffic, enemy bikes and boost pickups from a point that sweeps back and forth in x and
 * rides a fixed distance ahead of the player. Start repeats spawn_obj every time seconds, and each
 * car spawn queues InsEnemy, which adds a bike a second later if fewer than 4 exist. playerselect
 * picks the player bike by the stored Bike_Num after 0.4 seconds and sets start a second later;
 * until then the spawner does not follow. Car spawns stop once game_control reports game over.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemySpawn : MonoBehaviour {
	
	public GameObject[] cars;
	public GameObject[] bost_nos;
	public GameObject[] enemyBikes;
	
	public float distance;	
	public GameObject player;	
	/// <summary>
	/// Read once by InvokeRepeating in Start; later changes have no effect.
	/// </summary>
	public float time = 1;
	private bool start;
	public GameControl game_control;
	
	public float min_point;
	public float max_point;
	public bool increase;
	public float speed;
	
	public int count_;
	
	/// <summary>
	/// Counts only during leftward sweeps, so the 10 second boost interval runs longer than real
	/// time.
	/// </summary>
	public float ab_timer;
	
	public virtual void Start () {
		InvokeRepeating("spawn_obj",0 , time);
		StartCoroutine(playerselect());		
	}
	
	public virtual IEnumerator playerselect () {
		yield return new WaitForSeconds(0.4f);
		player = game_control.bikes_[PlayerPrefs.GetInt("Bike_Num",0)];
		
		yield return new WaitForSeconds(1);
		start = true;
	}
	
	public virtual void Update () {
		if(increase)
		{
			if(gameObject.transform.position.x < max_point)
			{
				// Random.Range with int arguments returns 2 to 9, so the sweep speed changes each
				// frame.
				var x = gameObject.transform.position.x + Time.deltaTime*Random.Range(2,10);
				Vector3 pos = gameObject.transform.position;
				pos.x = x;
				gameObject.transform.position = pos;
			}
			else 
				increase = false;
		}
		else {
				if(gameObject.transform.position.x > min_point)
				{
					var x = gameObject.transform.position.x - Time.deltaTime*Random.Range(2,10);
					Vector3 pos = gameObject.transform.position;
					pos.x = x;
					gameObject.transform.position = pos;
				}
				else 
					increase = true;
				
				if(ab_timer > 0)
					ab_timer -= Time.deltaTime;
				else {
					ab_timer = 10;
					
					StartCoroutine(spawn_bos_nos());
				}
		}
		// game_control must be assigned in the Inspector; nothing here finds it.
		if(!game_control.gameOver)
		{
			if(start)
			{
				Vector3 pos = gameObject.transform.position;
				pos.z = player.transform.position.z + distance;
				gameObject.transform.position = pos;
			}
			
		}
		else {
			CancelInvoke("spawn_obj");
		}
	}
	
	
	public virtual void spawn_obj (){
		// The index advances before use, so the first car is cars[1]: with 3 cars the order is 1,
		// 2, 0, 1.
		if(index < cars.Length - 1)
			index++;
		else
			index = 0;
		
		GameObject obj_spawn = (GameObject)Instantiate(cars[index],gameObject.transform.position,Quaternion.identity);
		// count_ is shared by all spawns, giving each a unique name suffix; EnemyBikerAI compares
		// names for its attacker slot.
		obj_spawn.name = obj_spawn.name + string.Empty + count_;
		count_++;
		StartCoroutine(InsEnemy());
	}
	
	public virtual IEnumerator spawn_bos_nos()
	{
		// Needs at least two entries; the second pickup appears 3 seconds later wherever the
		// spawner then is, at the same fixed height.
		GameObject obj_spawn = (GameObject)Instantiate(bost_nos[0],new Vector3(gameObject.transform.position.x,96.68038f,gameObject.transform.position.z),Quaternion.identity);
		obj_spawn.name = obj_spawn.name + string.Empty + count_;
		count_++;
		yield return new WaitForSeconds(3);
		GameObject obj_spawn2 = (GameObject)Instantiate(bost_nos[1],new Vector3(gameObject.transform.position.x,96.68038f,gameObject.transform.position.z),Quaternion.identity);
		obj_spawn2.name = obj_spawn2.name + string.Empty + count_;
		count_++;
	}
	private int index;
	private int bike_index;
	
	public virtual IEnumerator InsEnemy (){
		
		yield return new WaitForSeconds(1);
		
		// After the 1 second wait the bike spawns at the spawner's current position, not where the
		// car appeared.
		GameObject[] bikes = GameObject.FindGameObjectsWithTag("EnemyBike");
		
		if(bikes.Length < 4)
		{
			if(bike_index < enemyBikes.Length - 1)
				bike_index++;
			else
				bike_index = 0;
			
			GameObject obj_spawn = (GameObject)Instantiate(enemyBikes[bike_index],gameObject.transform.position,Quaternion.identity);
			obj_spawn.name = obj_spawn.name + string.Empty + count_;
			count_++;
		}
		
	}
	
}
