/*
 * Runs the bike selection screen, where the player browses bikes, buys locked ones with saved
 * cash, and starts the game. The chosen bike index, cash, lock flags and sound setting all live in
 * PlayerPrefs, so the gameplay scene can read the same "Bike_Num" value. OnGUI draws every control
 * in a fixed 1280x800 layout scaled to the real screen. Changing bikes slides the old model off
 * one side and the new one in from the other with iTween. Play and back buttons start a coroutine
 * that loads the next scene after half a second.
 */
using System;
using UnityEngine;
using System.Collections;

[global::System.Serializable]
public class BikeSelect : MonoBehaviour
{
	/// <summary>
	/// Indexed by the saved "Bike_Num"; title_locked, title_unlocked and price_ are indexed the
	/// same way, so each needs at least as many entries as this array.
	/// </summary>
	public GameObject[] biker_;

	public GUIStyle left_;

	public GUIStyle right_;

	public GUIStyle back_;

	public GUIStyle play_;

	public GUIStyle buy_;

	public GUIStyle cash_;

	public Texture title_;

	public Texture[] title_locked;

	public Texture[] title_unlocked;

	public Texture loading_;

	/// <summary>
	/// Once set by the play button, OnGUI draws only the loading texture and no buttons, so nothing
	/// can be clicked again before the scene loads.
	/// </summary>
	public bool load_;

	public int[] price_;

	/// <summary>
	/// pos_ is the centre spot, pos_1 lies off to the right (x 10) and pos_2 off to the left (x
	/// -10).
	/// </summary>
	public Vector3 pos_;

	public Vector3 pos_1;

	public Vector3 pos_2;

	public GameObject objsound_;

	public AudioClip sound_clip;

	public AudioClip purchase_sound;

	public AudioClip selectBike_;

	public AudioClip buzz_;

	/// <summary>
	/// Virtual screen size that all GUI rectangles are laid out in; AutoResize maps it to the real
	/// screen.
	/// </summary>
	public int Swidth;

	public int Sheight;

	public BikeSelect()
	{
		this.pos_ = new Vector3(0.4f, 1f, -7f);
		this.pos_1 = new Vector3(10f, 1f, -7f);
		this.pos_2 = new Vector3(-10f, 1f, -7f);
		this.Swidth = 1280;
		this.Sheight = 800;
	}

    public virtual void Start()
	{
		AdsManager.SharedObject().ShowBanner();
		AdsManager.SharedObject().ShowHeyzapInterstitial();
		// Every visit starts on bike 0 and marks bike 0 as owned, so the first bike can always be
		// played.
		PlayerPrefs.SetInt("Bike_Num", 0);
		PlayerPrefs.SetInt("BikeLock" + 0, 1);
		// A "Sound" value of 0 means sound is on, here and in every other check in this file.
		if (PlayerPrefs.GetInt("Sound", 0) == 0)
		{
			this.objsound_.audio.Play();
		}
		iTween.MoveTo(this.biker_[PlayerPrefs.GetInt("Bike_Num", 0)], this.pos_, 4f);
		this.StartCoroutine_Auto(this.soundPlay());
		// The analytics messages go to other components on this same GameObject through
		// SendMessage.
		if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
		{
			this.gameObject.SendMessage("ChangeScreen");
		}
	}

    public virtual IEnumerator soundPlay()
	{
		if (PlayerPrefs.GetInt("Sound", 0) == 0)
		{
			yield return new WaitForSeconds(1f);
			this.audio.clip = this.selectBike_;
			this.audio.Play();
		}
	}

    public virtual void Update()
	{
		// The Escape key takes the same route back to the main scene as the back button.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
			{
				this.gameObject.SendMessage("ButtonPressed", "Back To Main");
			}
			this.StartCoroutine_Auto(this.loadPre());
		}
	}

    public virtual void OnGUI()
	{
		BikeSelect.AutoResize(this.Swidth, this.Sheight);
		if (this.load_)
		{
			GUI.DrawTexture(new Rect(this.Swidth / 2 - this.loading_.width / 2, this.Sheight - this.loading_.height - 20, this.loading_.width, this.loading_.height), this.loading_);
		}
		else
		{
			// Shown only when a lower index exists. From bike 2, for example: bike 2 slides to x
			// 10, "Bike_Num" becomes 1, and bike 1 is placed at x -10 and then slides to the
			// centre.
			if (PlayerPrefs.GetInt("Bike_Num", 0) != 0 && GUI.Button(new Rect(this.Swidth * 0.05f, this.Sheight * 0.44f, this.Swidth * 0.06f, this.Sheight * 0.12f), string.Empty, this.left_))
			{
				if (PlayerPrefs.GetInt("Sound", 0) == 0)
				{
					this.audio.clip = this.sound_clip;
					this.audio.Play();
				}
				iTween.MoveTo(this.biker_[PlayerPrefs.GetInt("Bike_Num", 0)], this.pos_1, 4f);
				PlayerPrefs.SetInt("Bike_Num", PlayerPrefs.GetInt("Bike_Num", 0) - 1);
				this.biker_[PlayerPrefs.GetInt("Bike_Num", 0)].transform.position = this.pos_2;
				iTween.MoveTo(this.biker_[PlayerPrefs.GetInt("Bike_Num", 0)], this.pos_, 4f);
			}
			// Mirrors the left button: shown only below the last index, and the new bike enters
			// from pos_1.
			if (PlayerPrefs.GetInt("Bike_Num", 0) < this.biker_.Length - 1 && GUI.Button(new Rect(this.Swidth * 0.89f, this.Sheight * 0.44f, this.Swidth * 0.06f, this.Sheight * 0.12f), string.Empty, this.right_))
			{
				if (PlayerPrefs.GetInt("Sound", 0) == 0)
				{
					this.audio.clip = this.sound_clip;
					this.audio.Play();
				}
				iTween.MoveTo(this.biker_[PlayerPrefs.GetInt("Bike_Num", 0)], this.pos_2, 4f);
				PlayerPrefs.SetInt("Bike_Num", PlayerPrefs.GetInt("Bike_Num", 0) + 1);
				this.biker_[PlayerPrefs.GetInt("Bike_Num", 0)].transform.position = this.pos_1;
				iTween.MoveTo(this.biker_[PlayerPrefs.GetInt("Bike_Num", 0)], this.pos_, 4f);
			}
			// The cash box is 223 wide and sits 10 units from the right edge, at x 1047 in the
			// 1280-wide layout.
			GUI.Label(new Rect(this.Swidth - 223 - 10, 60f, 223f, 67f), PlayerPrefs.GetInt("Cash", 0).ToString(), this.cash_);
			// A lock key is "BikeLock" plus the index; a value of 0 (or no key) means locked and
			// shows the buy button in place of play.
			if (PlayerPrefs.GetInt("BikeLock" + PlayerPrefs.GetInt("Bike_Num", 0), 0) == 0)
			{
				GUI.DrawTexture(new Rect(this.Swidth / 2 - this.title_locked[PlayerPrefs.GetInt("Bike_Num", 0)].width / 2, 100f, this.title_locked[PlayerPrefs.GetInt("Bike_Num", 0)].width, this.title_locked[PlayerPrefs.GetInt("Bike_Num", 0)].height), this.title_locked[PlayerPrefs.GetInt("Bike_Num", 0)]);
				if (GUI.Button(new Rect(this.Swidth * 0.89f, this.Sheight * 0.86f, this.Swidth * 0.06f, this.Sheight * 0.12f), string.Empty, this.buy_))
				{
					if (PlayerPrefs.GetInt("Sound", 0) == 0)
					{
						this.audio.clip = this.purchase_sound;
						this.audio.Play();
					}
					// Cash must be strictly greater than the price; cash equal to the price goes
					// to the buzz branch.
					if (this.price_[PlayerPrefs.GetInt("Bike_Num", 0)] < PlayerPrefs.GetInt("Cash", 0))
					{
						if (PlayerPrefs.GetInt("Sound", 0) == 0)
						{
							this.audio.clip = this.purchase_sound;
							this.audio.Play();
						}
						// Takes the price from the cash and unlocks the bike, so on the next frame
						// the play button appears.
						PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) - this.price_[PlayerPrefs.GetInt("Bike_Num", 0)]);
						PlayerPrefs.SetInt("BikeLock" + PlayerPrefs.GetInt("Bike_Num", 0), 1);
					}
					else if (PlayerPrefs.GetInt("Sound", 0) == 0)
					{
						this.audio.clip = this.buzz_;
						this.audio.Play();
					}
					if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
					{
						this.gameObject.SendMessage("ButtonPressed", "Buy");
					}
				}
			}
			else
			{
				GUI.DrawTexture(new Rect(this.Swidth / 2 - this.title_unlocked[PlayerPrefs.GetInt("Bike_Num", 0)].width / 2, 100f, this.title_unlocked[PlayerPrefs.GetInt("Bike_Num", 0)].width, this.title_unlocked[PlayerPrefs.GetInt("Bike_Num", 0)].height), this.title_unlocked[PlayerPrefs.GetInt("Bike_Num", 0)]);
				if (GUI.Button(new Rect(this.Swidth * 0.89f, this.Sheight * 0.86f, this.Swidth * 0.06f, this.Sheight * 0.12f), string.Empty, this.play_))
				{
					if (PlayerPrefs.GetInt("Sound", 0) == 0)
					{
						this.audio.clip = this.sound_clip;
						this.audio.Play();
					}
					this.load_ = true;
					if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
					{
						this.gameObject.SendMessage("ButtonPressed", "Play Button");
					}
					this.StartCoroutine_Auto(this.loadNext());
				}
			}
			if (GUI.Button(new Rect(this.Swidth * 0.05f, this.Sheight * 0.86f, this.Swidth * 0.06f, this.Sheight * 0.12f), string.Empty, this.back_))
			{
				if (PlayerPrefs.GetInt("Sound", 0) == 0)
				{
					this.audio.clip = this.sound_clip;
					this.audio.Play();
				}
				if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
				{
					this.gameObject.SendMessage("ButtonPressed", "Back To Main");
				}
				this.StartCoroutine_Auto(this.loadPre());
			}
			GUI.DrawTexture(new Rect(this.Swidth * 0.2f, this.Sheight * 0.88f, this.Swidth * 0.6f, this.Sheight * 0.1f), this.title_);
		}
	}

    /// <summary>
    /// Loads the gameplay scene by name after half a second.
    /// </summary>
    public virtual IEnumerator loadNext()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("GamePlay");
	}

    /// <summary>
    /// Loads the scene at build index 0 after half a second.
    /// </summary>
    public virtual IEnumerator loadPre()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Scales GUI drawing from the given size to the real screen. A 1920x1200 screen with 1280x800
	/// gives a scale of 1.5 on both axes; a screen of another shape stretches each axis on its own.
	/// </summary>
	public static void AutoResize(int screenWidth, int screenHeight)
	{
		Vector2 scale = new Vector2(Screen.width / (float)screenWidth, Screen.height / (float)screenHeight);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale.x, scale.y, 1f));
	}

	public virtual void Main()
	{
	}
}
