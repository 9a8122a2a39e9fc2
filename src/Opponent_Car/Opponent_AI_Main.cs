/*
 * Drives a car between lanes like Opponent_AI, but with no GameControl, sound, bullet damage or
 * game-over braking. When Ai_ is set, Update runs AI every timer_AI seconds. It then moves the car
 * toward des_x in LineChange and holds about 120 km/h by switching torque on the first two wheels.
 * LineChange also picks the steering pose from how far the car is from its target. Hitting a
 * Player stops the car and sets game_over one second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Opponent_AI_Main : MonoBehaviour 
{
	public WheelCollider[] wheels_;
	public Transform w_l;
	public Transform w_r;
	public bool game_over;
	public float m_torq;
	
	public float timer_AI;
	/// <summary>
	/// Because timer_ is public, a serialized starting value above 0 delays the first AI call.
	/// </summary>
	public float timer_;
	public bool Ai_;
	
	float cur_x;
	float des_x;
	
	public virtual void Awake()
	{
	}

    public virtual void Start () 
    {
		cur_x = gameObject.transform.position.x;
		des_x = gameObject.transform.position.x;
	}
	
	public virtual void Update () 
	{
		// The 120 km/h cap below is about 33.3 m/s.
		float forwardSpeed = (rigidbody.velocity.magnitude)*3.6f;
				
				if(Ai_)
			{
			if(!(timer_ <= 0))
				timer_ -= Time.deltaTime;
			else
			{
				timer_ = timer_AI;
				AI();
			}
			}
			LineChange();
			
			if(forwardSpeed < 120)
			{
				wheels_[0].motorTorque = m_torq;
				wheels_[1].motorTorque = m_torq;
			}
			else
			{
			    wheels_[0].motorTorque = 0;
				wheels_[1].motorTorque = 0;
			}	
	}
	
	public virtual void AI()
	{
		RaycastHit right_hit = new RaycastHit();
		RaycastHit left_hit = new RaycastHit();
		
		// Rays start one unit above the car and reach up to 100 units. A side counts as open when
		// its distance is over 4.5.
		Physics.Raycast(new Vector3(this.transform.position.x,this.transform.position.y+1,this.transform.position.z),-Vector3.right,out left_hit, 100);
		Physics.Raycast(new Vector3(this.transform.position.x,this.transform.position.y+1,this.transform.position.z),Vector3.right,out right_hit, 100);
		
        bool right_ = false;
		bool left_ = false;
		
		if(!(right_hit.distance <= 4.5f))
	    right_ = true;
		if(!(left_hit.distance <= 4.5f))
		left_ = true;
		
		int i_;
		// At x = -3.5 with the right open, des_x becomes 0. Otherwise a coin flip picks 3.5 or
		// -3.5, and if neither side is open, des_x stays as it was.
		if(!(cur_x <= 0.75f) && left_ != false)
		des_x = 0;
		else if(!(cur_x >= -0.75f) && right_ != false)
	    des_x = 0;
		else
		{
			i_ = Random.Range(0, 2);
			if(i_ > 0 && right_)
				des_x = 3.5f;
			else if(left_)
				des_x = -3.5f;
		}
	}
	
	public virtual void LineChange()
	{
		// At 60 fps the factor is about 0.0033, so the car closes about a third of a percent of
		// the gap per frame.
		float new_x = Mathf.Lerp(gameObject.transform.position.x,des_x, Time.deltaTime* 0.2f);
		Vector3 pos = gameObject.transform.position; 
		pos.x = new_x;
		gameObject.transform.position = pos;
		
		cur_x = gameObject.transform.position.x;
		
		// The pose follows the remaining offset with a 0.75 dead zone. Going from 0 toward 3.5, 0
		// < 2.75, so LineChangeright runs until cur_x passes 2.75, and then StraightLine takes
		// over.
		if(!(cur_x <= des_x+0.75f))
		LineChangeleft();
		else if(!(cur_x >= des_x-0.75f))
		LineChangeright();
		else
		StraightLine();
	}
	
	public virtual void StraightLine()
	{
	    
	    // Eases the wheels toward 0 at rate 4 and the body toward -90 at rate 2, taking the short
	    // way across the 0/360 wrap.
	    float steer1 = Mathf.LerpAngle(w_l.localEulerAngles.y, 0,Time.deltaTime*4);                  
		Vector3 newRot1 = w_l.localEulerAngles; 
		newRot1.y = steer1;                          
		w_l.localEulerAngles = newRot1;
		
		
		float steer2 = Mathf.LerpAngle(w_r.localEulerAngles.y, 0,Time.deltaTime*4);                  
		Vector3 newRot2 = w_r.localEulerAngles; 
		newRot2.y = steer2;                          
		w_r.localEulerAngles = newRot2;
		
		float angle =  Mathf.LerpAngle(gameObject.transform.localEulerAngles.y, -90,Time.deltaTime*2);
		Vector3 rot = gameObject.transform.localEulerAngles; 
		rot.y = angle;                          
		gameObject.transform.localEulerAngles = rot;
		
        // These two writes zero world pitch and then roll, keeping the car upright.
        gameObject.transform.eulerAngles = new Vector3(0,gameObject.transform.eulerAngles.y,gameObject.transform.eulerAngles.z);
        
        gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x,gameObject.transform.eulerAngles.y,0);
	   
	}
	
	public virtual void LineChangeleft()
	{
	    
	    // Steers the wheels toward -30 and yaws the body 10 degrees past -90, to -100.
	    float steer1 = Mathf.LerpAngle(w_l.localEulerAngles.y, -30,Time.deltaTime*2);                  
		Vector3 newRot1 = w_l.localEulerAngles; 
		newRot1.y = steer1;                          
		w_l.localEulerAngles = newRot1;
		
		
		float steer2 = Mathf.LerpAngle(w_r.localEulerAngles.y, -30,Time.deltaTime*2);                  
		Vector3 newRot2 = w_r.localEulerAngles; 
		newRot2.y = steer2;                          
		w_r.localEulerAngles = newRot2;
		
		float angle =  Mathf.LerpAngle(gameObject.transform.localEulerAngles.y, -100,Time.deltaTime);
		Vector3 rot = gameObject.transform.localEulerAngles; 
		rot.y = angle;                          
		gameObject.transform.localEulerAngles = rot;
		
	}
	
	public virtual void LineChangeright()
	{
	    
	    // Right steering moves the wheels at half the left rate, Time.deltaTime instead of
	    // Time.deltaTime*2.
	    float steer1 = Mathf.LerpAngle(w_l.localEulerAngles.y, 30,Time.deltaTime);                  
		Vector3 newRot1 = w_l.localEulerAngles; 
		newRot1.y = steer1;                          
		w_l.localEulerAngles = newRot1;
		
		
		float steer2 = Mathf.LerpAngle(w_r.localEulerAngles.y, 30,Time.deltaTime);                  
		Vector3 newRot2 = w_r.localEulerAngles; 
		newRot2.y = steer2;                          
		w_r.localEulerAngles = newRot2;
		
		float angle =  Mathf.LerpAngle(gameObject.transform.localEulerAngles.y, -80,Time.deltaTime);
		Vector3 rot = gameObject.transform.localEulerAngles; 
		rot.y = angle;                          
		gameObject.transform.localEulerAngles = rot;
		
	}
	
	public virtual void OnCollisionEnter(Collision obj)
	{
	    
		if(obj.gameObject.tag.Equals("Player"))
		{    
		    // Contact with the player stops the car at once. The flag is set only after
		    // Hit_Brake's one-second wait.
		    gameObject.rigidbody.velocity = Vector3.zero;
            gameObject.rigidbody.angularVelocity = Vector3.zero;
			StartCoroutine(Hit_Brake());
		}
	}
	
	public virtual IEnumerator Hit_Brake() 
	{
		yield return new WaitForSeconds(1f);
		game_over = true;
	}
}
