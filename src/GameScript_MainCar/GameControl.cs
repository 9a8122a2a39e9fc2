/*
 * Runs the in-race HUD, pause screen and game-over screen for the player's bike. Start enables the
 * bike picked by the saved Bike_Num index and points the follow camera at it. Update's Escape key
 * and the HUD pause button freeze play by setting Time.timeScale to 0, and PausePopUp's buttons
 * set it back to 1. OnGUI draws everything in a fixed 1280x800 layout scaled to the real screen,
 * and picks what to show from pause_, gameOver and hit_bol. GameOver only sets the flag that OnGUI
 * reads, and every scene change goes through the delayed Load_level coroutine.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameControl : MonoBehaviour 
{
    public bool gameOver;
	
	public GameObject[] bikes_;
	public SmoothFollow cam_;
	public bool pause_;
	/// <summary>
	/// Virtual layout size. Every Rect below is in these units, and AutoResize scales them to the
	/// real screen.
	/// </summary>
	int Swidth = 1280;
    int Sheight = 800;
	public Texture pause_bg;
	public Texture gameover_bg;
	public GUIStyle pause_btn;
	public GUIStyle cash_;

	public GUIStyle menu_btn;
	public GUIStyle retry_btn;
	public GUIStyle resume_btn;
	public Texture lb_tex;
	public GUIStyle yes_btn;
	public GUIStyle no_btn;
	
	public GameObject objsound_;
	public GUIStyle textStyle;
	public GUIStyle text_Style;
	bool play_signin;
	public string en_ = "null";
	/// <summary>
	/// While true, the cash label and pause button are hidden even when the game is neither paused
	/// nor over.
	/// </summary>
	public bool hit_bol;
	
	/// <summary>
	/// Makes sure the game-over interstitial is requested only once, rather than on every OnGUI
	/// pass while gameOver stays true.
	/// </summary>
	bool ad_bool;
	
    public virtual void Start()
    {
		AdsManager.SharedObject().ShowBanner();
		
		// The saved index must lie inside bikes_. The same index is read again for the camera
		// target and for the distance in GameOver_popup.
		bikes_[PlayerPrefs.GetInt("Bike_Num")].active = true; 
		
		// A Sound value of 0 enables playback. Any other value leaves objsound_ silent.
		if(PlayerPrefs.GetInt("Sound") == 0)
		objsound_.audio.Play();
		cam_.target = bikes_[PlayerPrefs.GetInt("Bike_Num")].transform;
		textStyle.normal.textColor = Color.white;
    }

    public virtual void Update()
    {
    	// Escape toggles pause but is ignored once the game is over. Pausing requests an
    	// interstitial before freezing time.
    	if(Input.GetKeyDown(KeyCode.Escape))
			if(!pause_ && !gameOver)
			{
				AdsManager.SharedObject().ShowAdmobInterstitial();
				pause_ = true;
				Time.timeScale = 0;
			}	
			else if(pause_)
			{
			    pause_ = false;
			    Time.timeScale = 1; 
			}
    }

    public virtual void GameOver()
    {
        gameOver = true;
    }

    public virtual void OnGUI()
    {
    	AutoResize(Swidth,Sheight); 
        if(!pause_ && !gameOver && !hit_bol)
		{
			// The label is right-aligned to the layout edge, so x = 1280 - 268 = 1012.
			GUI.Label(new Rect(Swidth-268,60,268,90),string.Empty+(PlayerPrefs.GetInt("Cash")).ToString(),cash_);
			// The button sits 10 units in from the right edge, so x = 1280 - 72 - 10 = 1198.
			if(GUI.Button(new Rect(Swidth-72-10,160,72,70),string.Empty,pause_btn))
			{
				AdsManager.SharedObject().ShowAdmobInterstitial();
				pause_ = true;
				Time.timeScale = 0;
			}
		}
		
		if(pause_)
		PausePopUp();
		
		if(gameOver)
		{
		  if(!ad_bool)
		  {
		  ad_bool = true;
		  AdsManager.SharedObject().ShowAdmobInterstitial();
		  }
			GameOver_popup();
		}	
		
    }
     public virtual void LeaderBoard_PopUp()
	{
			// Centred on the layout. For a 400-wide texture, x = 640 - 200 = 440.
			GUI.DrawTexture(new Rect(Swidth/2-lb_tex.width/2,Sheight/2-lb_tex.height/2,lb_tex.width, lb_tex.height),lb_tex);
			
			GUI.Label (new Rect(Swidth/2-125,Sheight/2,300,100), string.Empty+(PlayerPrefs.GetFloat("HighScore")).ToString("F0")+" km",text_Style);
			if(GUI.Button(new Rect(Swidth/2-159-40,Sheight/2+80,159, 127),string.Empty,yes_btn))
			play_signin = false;
			if(GUI.Button(new Rect(Swidth/2+40,Sheight/2+80,159, 127),string.Empty,no_btn))
			play_signin = false;
	}
	
	/// <summary>
	/// Waits half a second of scaled time before loading. With Time.timeScale at 0 the wait would
	/// never end, which is why the pause buttons restore the scale to 1 before starting this.
	/// </summary>
	public virtual IEnumerator Load_level(int i)
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(i);
	}
	
	public virtual void PausePopUp()
    {
		
	    GUI.DrawTexture(new Rect(0,0,Swidth, Sheight),pause_bg);
		
		if(GUI.Button(new Rect(Swidth*0.55f, Sheight*0.55f, Swidth*0.14f, Sheight*0.12f),string.Empty,menu_btn))
		{	
		    Time.timeScale = 1;
			StartCoroutine(this.Load_level(0));
			
			// Analytics are sent only when SendAnalytics is 0. SendMessage calls ButtonPressed on
			// components of this GameObject.
			if(PlayerPrefs.GetInt("SendAnalytics") == 0)
			this.gameObject.SendMessage("ButtonPressed","Pause Menu Btn");
		}

        if(GUI.Button(new Rect(Swidth*0.31f, Sheight*0.55f, Swidth*0.14f, Sheight*0.12f),string.Empty,retry_btn))
        {
            Time.timeScale = 1;
            StartCoroutine(this.Load_level(2));
            if(PlayerPrefs.GetInt("SendAnalytics") == 0)
			this.gameObject.SendMessage("ButtonPressed","Pause Retry Btn");
        }
        
		// Clearing pause_ makes the next OnGUI pass show the HUD again.
		if(GUI.Button(new Rect(Swidth*0.43f, Sheight*0.4f, Swidth*0.14f, Sheight*0.12f),string.Empty,resume_btn))
		{   
		    Time.timeScale = 1;
		    pause_ = false;
		    if(PlayerPrefs.GetInt("SendAnalytics") == 0)
			this.gameObject.SendMessage("ButtonPressed","Pause Resume Btn");
		}
		
    }

    public virtual void GameOver_popup()
    {
		GUI.DrawTexture(new Rect(0,0,Swidth, Sheight),gameover_bg);
		
		// Distance is the bike's z position divided by 200. For z = 10000 the label shows 50 km,
		// and F0 rounds it to a whole number.
		float distance_covered = (bikes_[PlayerPrefs.GetInt("Bike_Num")].transform.position.z/200);
		
		GUI.Label (new Rect(Swidth/2,Sheight*0.405f,300,100), string.Empty+(PlayerPrefs.GetFloat("HighScore")).ToString("F0")+" km",textStyle);
		GUI.Label (new Rect(Swidth/2,Sheight*0.4702f,300,100), string.Empty+(distance_covered).ToString("F0")+" km",textStyle);
		
		if(GUI.Button(new Rect(Swidth*0.32f, Sheight*0.55f, Swidth*0.14f, Sheight*0.12f),string.Empty,retry_btn))
		{
			StartCoroutine(this.Load_level(2));
			
			if(PlayerPrefs.GetInt("SendAnalytics") == 0)
			this.gameObject.SendMessage("ButtonPressed","GameOver Retry Btn"); 
		}
		
		if(GUI.Button(new Rect(Swidth*0.54f, Sheight*0.55f, Swidth*0.14f, Sheight*0.12f),string.Empty,menu_btn))
		{
			StartCoroutine(this.Load_level(0));
			
			if(PlayerPrefs.GetInt("SendAnalytics") == 0)
			this.gameObject.SendMessage("ButtonPressed","GameOver Menu Btn");
		}
    }
    
  /// <summary>
  /// Builds a scale-only GUI matrix from the design size to the real screen. On a 1920x1200 screen
  /// the ratio is 1.5 by 1.5, so a 72-unit button draws 108 pixels wide. The two axes scale
  /// separately, so a different aspect ratio stretches the layout.
  /// </summary>
  public static void AutoResize(int screenWidth, int screenHeight) 
    {
      Vector2 resizeRatio = new Vector2(Screen.width / (float)screenWidth, Screen.height / (float)screenHeight);
        
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1.0f));
    }
}
