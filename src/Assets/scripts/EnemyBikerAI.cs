/*
 * Drives one enemy biker that chases and kicks the player on a road held between x 3 and 12. Each
 * live frame Update turns body speed into km/h and lets speedControl retarget norm_speed from the
 * z gap to the player. It then applies motor or brake torque and runs AI, which either dodges an
 * obstacle ahead by setting a drift that LineChange applies, or steers in beside the player and
 * picks a kick animation. Only one biker attacks at a time, by writing its name into the shared
 * game_control.en_. A crash swaps in a ragdoll and sets game_over; explodeSelf later sets dest_,
 * which freezes the bike.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyBikerAI : MonoBehaviour {
	
	public WheelCollider wheel_front;
	public WheelCollider wheel_back;
	
	public GameObject rg_doll;
	public GameObject rg_doll_rigid;
	public GameObject cur_body_hide;
	
	public GameControl game_control;
	
	public Animator anim;
	public bool game_over;
	
	private float speed_cur;
	
	private NavMeshAgent agent;
	
	public GameObject target;
	
	public float speed;
	/// <summary>
	/// Target speed in km/h, compared with rigidbody speed times 3.6; speedControl overwrites it
	/// every live frame.
	/// </summary>
	public float norm_speed = 140;
	public float m_torq = 500;
	/// <summary>
	/// Set when the forward ray sees something within 10 units and cleared only when AI's attack
	/// branch runs, so the sideways drift can continue after the obstacle is gone.
	/// </summary>
	public bool Ai_;
	
	public bool dest_;
	
	public float timer_AI;
	private float timer_;
	
	public Transform w_l ;
	public Transform w_r ;
	public BikeControl player_control ;
	
	public GameObject player_;
	private float ai_timer;
	private float ai_timer2;
	
	public bool hitting;
	
	public EnemyBikerHitAI hit_bike ;
	
	private bool pri_right;
	private bool pri_left;
	
	/// <summary>
	/// AI always sets one of these true and the other false; Start sets right_, so the first drift
	/// goes right.
	/// </summary>
	public bool right_;
	public bool left_;
	
	
	public float cur_x;
	public float des_x ;
	public AudioClip crash_sound ;
	public GameObject explode;
	
	public virtual void Start () {
		
		// A stored Sound value of 0, also the default, means sound is on.
		if(PlayerPrefs.GetInt("Sound",0) == 0){
			audio.Play();
		}
		
		right_ = true;
		
		// Objects tagged GameController and Player must exist when Start runs, or the following
		// GetComponent calls throw.
		game_control = (GameControl)GameObject.FindWithTag ("GameController").GetComponent ("GameControl");
		player_ = GameObject.FindWithTag("Player");
		player_control = (BikeControl)player_.GetComponent("BikeControl");
	}
	
	public virtual void Update () {
		
		// A destroyed bike, or any bike after game over, is pinned with heavy brakes each frame
		// and no AI runs.
		if(dest_ || game_control.gameOver)
		{
			gameObject.rigidbody.velocity = Vector3.zero;
			gameObject.rigidbody.angularVelocity = Vector3.zero;
			
			wheel_back.brakeTorque = 3000;
			wheel_front.brakeTorque = 3000;
			wheel_front.motorTorque = 0;
			
			return;
			
		}
		
		if(!game_control.gameOver && player_ != null && !game_over)
		{
			// accelerate
			
			float speed = gameObject.rigidbody.velocity.magnitude * 3.6f;
			// This local speed shadows the public speed field, which stays untouched.
			speed_cur = speed;
			speedControl();
			// Below target, brakes are released and negative-signed drive torque goes to the front
			// wheel; at or above target a light brake of 300 holds it back.
			if (speed < norm_speed){
				wheel_back.brakeTorque = 0;
				wheel_front.brakeTorque = 0;
				wheel_front.motorTorque = (-1) *m_torq ;
			}
			else {
				wheel_back.brakeTorque = 300;
				wheel_front.brakeTorque = 300;
				wheel_front.motorTorque = 0;
			}
			
			// hit_bike.hit_ is cleared whenever the animator is in neither kick state, so it stays
			// set only while a kick plays.
			if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Kick1"))
			{
				if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Kick2"))
				{
					if(hit_bike.hit_)
					{
						hit_bike.hit_ = false;
					}
				}
			}
			
			AI();
			if(Ai_){
				LineChange();
			}
		}
		else {
			// Reached when the player object is gone or this bike has crashed but is not yet
			// dest_.
			gameObject.rigidbody.velocity = Vector3.zero;
			gameObject.rigidbody.angularVelocity = Vector3.zero;
			
			wheel_back.brakeTorque = 1000;
			wheel_front.brakeTorque = 1000;
			wheel_front.motorTorque = 0;
		}
		
		// Keeps the bike between x 3 and 12 after LineChange or MoveTowards; a drift to 12.4 is
		// pulled back to 12.
		var x = Mathf.Clamp (gameObject.transform.position.x , 3, 12);
		Vector3 pos = gameObject.transform.position;
		pos.x = x ;
		gameObject.transform.position = pos;
		
	}
	
	
	public virtual void speedControl (){
		
		// Within 2 units of the player's z the bike copies the player's target speed; the empty
		// branches just fall through to the adjustments below.
		if(gameObject.transform.position.z <= player_.transform.position.z - 2)
		{
			
		}
		else if(gameObject.transform.position.z >= player_.transform.position.z + 2)
		{
			
		}
		else{
			norm_speed = player_control.norm_speed;
			return;
		}
		
		if(gameObject.transform.position.z < player_.transform.position.z - 2)
		{
			// Behind by more than 2, the gap is added as km/h: player target 140 and 10 units
			// behind gives 150. At exactly 2 units, neither test matches and norm_speed keeps its
			// last value.
			norm_speed = player_control.norm_speed + (player_.transform.position.z - gameObject.transform.position.z);
		}
		else if(gameObject.transform.position.z > player_.transform.position.z + 2)
		{
			// Ahead by more than 2, the gap is subtracted and held between 40 and the player's
			// target: 30 ahead of 140 gives 110, 120 ahead gives 20, raised to 40.
			float ahead = gameObject.transform.position.z - player_.transform.position.z;
			norm_speed = player_control.norm_speed - Mathf.Clamp(ahead , 0 , player_control.norm_speed) ;
			norm_speed = Mathf.Clamp(norm_speed , 40, player_control.norm_speed) ;
		}	
	}
	
	public virtual void AI () {
		
		// A ray that hits nothing leaves its distance at 0.
		RaycastHit hit_right = new RaycastHit();
		RaycastHit hit_left = new RaycastHit();
		RaycastHit hit_mid = new RaycastHit();
		
		// Side rays start one unit out at height +1 and reach 100; the forward ray starts 2 ahead
		// and reaches 1500.
		Physics.Raycast(new Vector3(transform.position.x-1 , transform.position.y+1 , transform.position.z), Vector3.left, out hit_left, 100.00f);
		
		Physics.Raycast(new Vector3(transform.position.x+1 , transform.position.y+1 , transform.position.z), Vector3.right, out hit_right, 100.00f);
		
		Physics.Raycast(new Vector3(transform.position.x  , transform.position.y+1 , transform.position.z+2), Vector3.forward, out hit_mid, 1500.00f);
		Debug.DrawRay (new Vector3(transform.position.x,transform.position.y+1, transform.position.z+2), Vector3.forward*1500, Color.green);
		
		// Zero is excluded because it means no hit; an obstacle within 10 starts a dodge and holds
		// the attack off for 3 seconds through ai_timer.
		if(hit_mid.distance < 10 && hit_mid.distance != 0)
		{
			
			Ai_ = true;
			
			ai_timer = 3;
			ai_timer2 = 2;
			
			// A close hit on the right sends the bike left, otherwise a close hit on the left
			// sends it right; a side ray that missed also reads 0 and counts as close. If neither,
			// the previous direction is kept.
			if(hit_right.distance < 2)
			{
				left_ = true;
				right_ = false;
				return;
			}
			else if(hit_left.distance < 2)
			{
				right_ = true;
				left_ = false;
				return;
			}
			
		}
		else {
			
			// Attack only within 5 units of the player's z, after the dodge cooldown, and when the
			// shared slot holds "null" or this bike's name.
			if(gameObject.transform.position.z > player_.transform.position.z - 5
			   && gameObject.transform.position.z < player_.transform.position.z + 5
			   && ai_timer <= 0
			   && (game_control.en_.Equals( gameObject.name) || game_control.en_.Equals("null")))
			{
				Ai_ = false;
				game_control.en_ = gameObject.name;
				
				// More than 1.3 right of the player, slide toward 1.3 right and 1 ahead at 3 units
				// per second; inside that band and 0 to 2 ahead, close to 1 right and 0.7 ahead
				// and play kick 1. The left side mirrors this with kick 2.
				if(gameObject.transform.position.x > player_.transform.position.x + 1.3f)
				{
					gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(player_.transform.position.x + 1.3f,gameObject.transform.position.y,player_.transform.position.z + 1), 3*Time.deltaTime);
				}
				else if(gameObject.transform.position.x <= player_.transform.position.x + 1.3f && gameObject.transform.position.x > player_.transform.position.x)
				{
					if(gameObject.transform.position.z > player_.transform.position.z)
					{
						if(gameObject.transform.position.z < player_.transform.position.z + 2)
						{
							gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(player_.transform.position.x + 1,gameObject.transform.position.y,player_.transform.position.z + 0.7f), 3*Time.deltaTime);
							
							
							anim.SetInteger("Hit" , 1);
						}
					}
				}
				
				if(gameObject.transform.position.x < player_.transform.position.x - 1.3f)
				{
					gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(player_.transform.position.x - 1.3f,gameObject.transform.position.y,player_.transform.position.z + 1), 3*Time.deltaTime);
				}
				else if(gameObject.transform.position.x >= player_.transform.position.x - 1.3f && gameObject.transform.position.x < player_.transform.position.x)
				{
					if(gameObject.transform.position.z > player_.transform.position.z)
					{
						if(gameObject.transform.position.z < player_.transform.position.z + 2)
						{
							gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(player_.transform.position.x - 1,gameObject.transform.position.y,player_.transform.position.z + 0.7f), 3*Time.deltaTime);
							
							anim.SetInteger("Hit" , 2);
						}
					}
				}
			}
			else {
				// Outside the attack window: writes "null" into the slot, stops kicking and runs
				// down the dodge cooldown.
				game_control.en_ = "null";
				
				anim.SetInteger("Hit" , 0);
				
				if(ai_timer > 0)
					ai_timer -= Time.deltaTime ;
				
				
			}
			
		}
		
		if(ai_timer2 > 0)
			ai_timer2 -= Time.deltaTime;
	}
	
	public virtual void LineChange (){
		
		// Drifts 5 units per second; the clamp in Update stops it at the road edges.
		if(right_)
		{
			var x = gameObject.transform.position.x + Time.deltaTime*5;
			Vector3 pos = gameObject.transform.position;
			pos.x = x;
			gameObject.transform.position = pos;
		}
		
		if(left_)
		{
			var x = gameObject.transform.position.x - Time.deltaTime*5;
			Vector3 pos = gameObject.transform.position;
			pos.x = x;
			gameObject.transform.position = pos;
		}
	}
	
	public virtual void LateUpdate () {
		
		if(!game_over)
		{
		}
	}
	
	/// <summary>
	/// The ragdoll inherits the bike's velocity, then both get a z push of 80 times the last km/h,
	/// so 100 km/h gives 8000. The bike then explodes, frees the attacker slot and sends the player
	/// CashHandle with 100.
	/// </summary>
	public virtual void OnTriggerEnter(Collider ob){
		if(ob.gameObject.tag.Equals("Bullet") && !game_over)
		{	
			game_over = true;
			
			cur_body_hide.active = false;
			rg_doll.active = true;
			
			rg_doll_rigid.rigidbody.velocity = gameObject.rigidbody.velocity;
			
			gameObject.rigidbody.velocity = Vector3.zero;
			gameObject.rigidbody.angularVelocity = Vector3.zero;
			
			rg_doll_rigid.rigidbody.AddForce(new Vector3(0,0,80)*speed_cur);
			gameObject.rigidbody.AddForce(new Vector3(0,0,80)*speed_cur);
			
			StartCoroutine(explodeSelf());
			
			anim.SetBool("crash",true);
			
			game_control.en_ = "null";
			
			player_.SendMessage("CashHandle",100);
			
			if(PlayerPrefs.GetInt("Sound",0) == 0){
				audio.clip = crash_sound;
				audio.loop = false;
				audio.Play();
			}
			
		}else if(ob.gameObject.tag.Equals("Enemy") )
		{
			
			game_over = true;
			
			cur_body_hide.active = false;
			rg_doll.active = true;
			
			rg_doll_rigid.rigidbody.velocity = gameObject.rigidbody.velocity;
			
			gameObject.rigidbody.velocity = Vector3.zero;
			gameObject.rigidbody.angularVelocity = Vector3.zero;
			
			rg_doll_rigid.rigidbody.AddForce(new Vector3(0,0,80)*speed_cur);
			gameObject.rigidbody.AddForce(new Vector3(0,0,80)*speed_cur);
			
			anim.SetBool("crash",true);
			
			game_control.en_ = "null";
			
		}
	}
	
	/// <summary>
	/// Same crash as a bullet hit minus the cash reward.
	/// </summary>
	public virtual void GetHit()
	{
		game_over = true;
			
			cur_body_hide.active = false;
			rg_doll.active = true;
			
			rg_doll_rigid.rigidbody.velocity = gameObject.rigidbody.velocity;
			
			gameObject.rigidbody.velocity = Vector3.zero;
			gameObject.rigidbody.angularVelocity = Vector3.zero;
			
			rg_doll_rigid.rigidbody.AddForce(new Vector3(0,0,80)*speed_cur);
			gameObject.rigidbody.AddForce(new Vector3(0,0,80)*speed_cur);
			
			if(PlayerPrefs.GetInt("Sound",0) == 0){
				audio.clip = crash_sound;
				audio.loop = false;
				audio.Play();
			}
			
			StartCoroutine(explodeSelf());
			
			anim.SetBool("crash",true);
			
			game_control.en_ = "null";
	}
	
	public virtual void OnTriggerStay(Collider ob){
		// The flag is cleared before sending GetHit, so the player is hit once each time the flag
		// is set.
		if(ob.gameObject.tag.Equals("Player") && hit_bike.hit_)
		{
			hit_bike.hit_ = false;
			
			ob.gameObject.SendMessage("GetHit");
		}
	}
	
	
	/// <summary>
	/// Eases both wheel transforms' local yaw to 0 and the body's yaw to -90, then zeroes world
	/// pitch and roll.
	/// </summary>
	public virtual void StraightLine () {
		var w_l_y = Mathf.LerpAngle(w_l.localEulerAngles.y , 0 , Time.deltaTime*4);
		Vector3 w_l_angles = w_l.localEulerAngles;
		w_l_angles.y = w_l_y;
		w_l.localEulerAngles = w_l_angles;
		
		var w_r_y = Mathf.LerpAngle(w_r.localEulerAngles.y , 0 , Time.deltaTime*4);
		Vector3 w_r_angles = w_r.localEulerAngles;
		w_r_angles.y = w_r_y;
		w_r.localEulerAngles = w_r_angles;
		
		var current_y = Mathf.LerpAngle(gameObject.transform.localEulerAngles.y , -90 , Time.deltaTime*2);
		Vector3 local_angles = gameObject.transform.localEulerAngles;
		local_angles.y = current_y;
		gameObject.transform.localEulerAngles = local_angles;
		
		Vector3 euler_x = gameObject.transform.eulerAngles;
		euler_x.x = 0;
		gameObject.transform.eulerAngles = euler_x;
		
		Vector3 euler_z = gameObject.transform.eulerAngles;
		euler_z.z = 0;
		gameObject.transform.eulerAngles = euler_z;
	}
	
	public virtual void LineChangeleft () {
		// Eases yaw toward -100, 10 degrees off StraightLine's -90; LineChangeright mirrors it at
		// -80.
		var current_y = Mathf.LerpAngle(gameObject.transform.localEulerAngles.y , -100 , Time.deltaTime);
		Vector3 local_angles = gameObject.transform.localEulerAngles;
		local_angles.y = current_y;
		gameObject.transform.localEulerAngles = local_angles;
	}
	
	public virtual void LineChangeright () {
		var current_y = Mathf.LerpAngle(gameObject.transform.localEulerAngles.y , -80 , Time.deltaTime);
		Vector3 local_angles = gameObject.transform.localEulerAngles;
		local_angles.y = current_y;
		gameObject.transform.localEulerAngles = local_angles;
	}
	
	public virtual IEnumerator explodeSelf(){
		
		// Setting dest_ makes Update freeze and brake the bike at once; 0.8 seconds later the tag
		// becomes CarDestroy.
		gameObject.rigidbody.mass = 50;
		
		dest_ = true;
		
		yield return new WaitForSeconds(0.8f);
		
		gameObject.tag = "CarDestroy";
	}
	
}
