/*
 * Drives the player's bike each frame: device tilt becomes lean and sideways drift, wheel torques
 * hold a target speed, and the boost, stunt, shoot, punch and kick controls become Animator
 * integer parameters. Awake lays out the boost and stunt touch zones, and FireButton and
 * StuntButton poll them on each unpaused Update. OnGUI draws buttons scaled from a 1280x800
 * reference and records the distance high score. Trigger contacts refill ammo and boost and award
 * cash through CashHandle. Crashes through GetHit or OnCollisionEnter swap in a ragdoll and end
 * the run via SetGameOver.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BikeControl : MonoBehaviour
{
    public WheelCollider wheel_front;

    public WheelCollider wheel_back;

    public Texture[] Rider_Tex;

    public Texture[] bike1_Tex;

    public Texture[] bike2_Tex;

    /// <summary>
    /// Two nitro effect objects, at indices 0 and 1, switched on and off together.
    /// </summary>
    public GameObject[] nos_;

    public float tilt_speed;

    public Animator anim;

    public Animator anim_biker;

    /// <summary>
    /// Target speed in km/h while boosting, compared with the rigidbody speed times 3.6.
    /// </summary>
    public float max_speed;

    /// <summary>
    /// Target km/h when not boosting; it is also the divisor that scales tilt by the current speed.
    /// </summary>
    public float norm_speed;

    public float brake_torq;

    /// <summary>
    /// Active target speed, switched between norm_speed and max_speed.
    /// </summary>
    public float speed_;

    public float tilt_max;

    public GameObject rg_doll;

    public GameObject rg_doll_rigid;

    public GameObject cur_body_hide;

    public SmoothFollow maincam;

    public GameControl game_control;

    public bool game_over;

    public float m_torq;

    public bool start_;

    public AudioClip eng_start;

    public AudioClip eng_drive;

    public AudioClip crash_clip;

    public AudioSource cheer;

    public bool cheer_;

    /// <summary>
    /// Stunt number passed to the Animator; it starts at 1 and cycles 1 to 4 after each rewarded
    /// Action state.
    /// </summary>
    private int special_action;

    public Texture help_;

    public Texture help_1;

    public BikerControl biker_;

    public bool help_bool;

    /// <summary>
    /// Only x is used: the rounded tilt times 100, which sets the sideways drift rate.
    /// </summary>
    public Vector3 a;

    /// <summary>
    /// Current speed in km/h; it also scales the forward push applied on a crash.
    /// </summary>
    private float speed_cur;

    /// <summary>
    /// Seconds of cooldown after any cash award; car-contact payouts wait until it falls to 0.
    /// </summary>
    private float cash_time;

    public GUIStyle text_;

    public GUIStyle boost_btn;

    public GUIStyle stunt_btn;

    /// <summary>
    /// Seconds before a stunt may start; shooting sets it to 5.
    /// </summary>
    public float stunt_timer;

    public GUIStyle punch_btn;

    public GUIStyle kick_btn;

    public GUIStyle shoot_btn;

    public GUIStyle meeter_;

    public GUIStyle meeter_km;

    public GUIStyle ammo_style;

    /// <summary>
    /// Boost fuel from 0 to 100, shown as a percentage; it drains 10 per second while boosting.
    /// </summary>
    public float boost_amoutn;

    public GameObject showcash_anim;

    public GameObject showcash_anim10;

    public GameObject showcash_anim15;

    /// <summary>
    /// Armed by the HitEnemyLeft message and consumed by one enemy strike in OnTriggerStay;
    /// hit_right works the same way.
    /// </summary>
    public bool hit_left;

    public bool hit_right;

    public AudioSource ohNo;

    public AudioSource ammo_collect;

    public AudioSource nitros_;

    private float fingerDownTime;

    public int tapCount;

    /// <summary>
    /// While above 0, a new tap in the boost zone increments tapCount instead of restarting the
    /// count at 1.
    /// </summary>
    public float tapTimeWindow;

    public Rect touchZone;

    public bool touchPad;

    /// <summary>
    /// The value -1 means no finger currently owns the boost zone.
    /// </summary>
    public int lastFingerId;

    public float tapTimeDelta;

    public bool Fire_Btn;

    public bool Fire_Btn_down;

    /// <summary>
    /// Reference GUI width; Awake sets it to 1280 and Sheight to 800.
    /// </summary>
    public float Swidth;

    public float Sheight;

    public Vector2 ratio;

    public int StunttapCount;

    public float StunttapTimeWindow;

    public Rect StunttouchZone;

    public bool StunttouchPad;

    public int StuntlastFingerId;

    public float StunttapTimeDelta;

    public bool Stunt_Btn;

    public bool Stunt_Btn_down;

    public BikeControl()
    {
        max_speed = 220;
        norm_speed = 140;
        brake_torq = 500;
        tilt_max = 30;
        m_torq = 1050;
        special_action = 1;
        lastFingerId = -1;
        tapTimeDelta = 0.3f;
        StuntlastFingerId = -1;
        StunttapTimeDelta = 0.3f;
    }

    public virtual void Start()
    {
        meeter_.normal.textColor = new Color(0.74f, 0.16f, 0.34f);
        boost_btn.hover.textColor = Color.black;
        // Begins at normal speed with a small forward z velocity of 1.2.
        speed_ = norm_speed;
        var velocity = rigidbody.velocity;
        velocity.z = 1.2f;
        rigidbody.velocity = velocity;
        // A Sound preference of 0 means sound is on; most audio calls in this class check it.
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            cheer.Play();
            StartCoroutine(BikeEngine());
        }
    }

    /// <summary>
    /// After 8 seconds of scaled time, shows help, pauses the engine sound and freezes the game
    /// with a timeScale of 0.
    /// </summary>
    public virtual IEnumerator helpPause()
    {
        yield return new WaitForSeconds(8);
        help_bool = true;
        audio.Pause();
        Time.timeScale = 0;
    }

    public virtual void showhelp()
    {
        if (!help_bool)
        {
            help_bool = true;
            return;
        }

        help_bool = false;
    }

    /// <summary>
    /// Plays the start clip after 1.3 s, then switches to the drive clip 3 s later.
    /// </summary>
    public virtual IEnumerator BikeEngine()
    {
        yield return new WaitForSeconds(1.3f);
        audio.clip = eng_start;
        audio.Play();
        yield return new WaitForSeconds(3);
        audio.clip = eng_drive;
        audio.Play();
    }

    public virtual void Update()
    {
        if (game_over && PlayerPrefs.GetInt("Sound", 0) == 0 && nitros_.isPlaying)
        {
            nitros_.Stop();
        }

        if (!(cash_time <= 0))
        {
            cash_time -= Time.deltaTime;
        }

        // While paused, only the engine sound is paused; no input, torque or steering runs this
        // frame.
        if (game_control.pause_)
        {
            if (audio.isPlaying)
            {
                audio.Pause();
            }
        }
        else
        {
            StuntButton();
            FireButton();
            // Resumes the engine sound unless the bike has crashed or help is showing.
            if (!audio.isPlaying && !game_over && !help_bool)
            {
                audio.Play();
            }

            // Converts m/s to km/h; for example, 25 m/s becomes 90 km/h.
            float magnitude = rigidbody.velocity.magnitude;
            magnitude *= 3.6f;
            speed_cur = magnitude;
            // Doubles the accelerometer reading and caps it at unit length.
            var tilt = Input.acceleration * 2;
            if (!(tilt.sqrMagnitude <= 1))
            {
                tilt.Normalize();
            }

            // Scales lean by speed. At 70 km/h with norm_speed 140, tilt.x 0.5 gives
            // 0.5*70/140*1.5 = 0.375. At 140 km/h the halved formula also gives 0.5*0.5*1*1.5 =
            // 0.375.
            tilt.x = !(magnitude >= 120)
                ? tilt.x * magnitude / norm_speed * 1.5f
                : tilt.x * 0.5f * (magnitude / norm_speed) * 1.5f;
            // For example, 0.375 becomes 38, which moves the bike sideways by 38/5 = 7.6 units per
            // second further down.
            a.x = Mathf.Round(tilt.x * 100);
            // After a crash, the rear wheel is braked and spin is stopped, and none of the
            // steering or torque code below runs.
            if (anim.GetBool("crash"))
            {
                wheel_back.brakeTorque = 4000;
                wheel_front.motorTorque = 0;
                rigidbody.angularVelocity = Vector3.zero;
            }
            else
            {
                // Boost needs the boost zone held, the start animation reached, and fuel above 0.
                if (Fire_Btn && start_ && !(boost_amoutn <= 0))
                {
                    boost_amoutn -= Time.deltaTime * 10;
                    anim.SetInteger("special", 25);
                    anim_biker.SetInteger("special", 25);
                    speed_ = max_speed;
                    if (!help_bool)
                    {
                        var angles = gameObject.transform.eulerAngles;
                        angles.z = tilt_max * tilt.x;
                        gameObject.transform.eulerAngles = angles;
                    }

                    wheel_back.brakeTorque = 0;
                    wheel_front.motorTorque = -400.5f * m_torq;
                    // The effects, nitro sound, higher pitch and pulled-back camera switch on
                    // once, when the Animator enters the Nitro state; the inactive check on
                    // nos_[0] keeps this one-shot.
                    if (!nos_[0].active && anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Nitro"))
                    {
                        nos_[0].active = true;
                        nos_[1].active = true;
                        if (audio.pitch != 1.6f && PlayerPrefs.GetInt("Sound", 0) == 0)
                        {
                            nitros_.Play();
                        }

                        audio.pitch = 1.6f;
                        maincam.distance_set = 4.7f;
                    }
                }
                else if (audio.pitch != 1)
                {
                    // When not boosting, restores normal pitch and stops the nitro sound.
                    audio.pitch = 1;
                    if (PlayerPrefs.GetInt("Sound", 0) == 0)
                    {
                        nitros_.Stop();
                    }
                }

                // Below the target speed both brakes are released and the front wheel is driven;
                // at or above it both wheels brake with 300 and torque is cut.
                if (!(magnitude >= speed_) && start_)
                {
                    wheel_back.brakeTorque = 0;
                    wheel_front.brakeTorque = 0;
                    wheel_front.motorTorque = -1 * m_torq;
                }
                else
                {
                    wheel_back.brakeTorque = 300;
                    wheel_front.brakeTorque = 300;
                    wheel_front.motorTorque = 0;
                }

                // Until the Animator reaches drivestart, start_ stays false, so neither drive
                // torque nor boost is applied.
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.drivestart"))
                {
                    start_ = true;
                }

                // Pays 10 once per stunt: cheer_ is armed when a stunt begins and cleared here
                // when the Action state is reached, and then the next stunt number is chosen.
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Action") && cheer_)
                {
                    if (cheer_)
                    {
                        CashHandle(10);
                    }

                    cheer_ = false;
                    if (special_action < 4)
                    {
                        special_action++;
                    }
                    else
                    {
                        special_action = 1;
                    }
                }

                if (!(stunt_timer <= 0))
                {
                    stunt_timer -= Time.deltaTime;
                }

                // The stunt branch runs only when the stunt zone is held, the boost zone is not,
                // and the biker's special value is not 3; every other case runs the reset branch.
                if (Fire_Btn || !Stunt_Btn || anim_biker.GetInteger("special") == 3)
                {
                    // While boosting with fuel left, nothing is reset, so the boost animation and
                    // effects stay on.
                    if (!Fire_Btn || !(boost_amoutn > 0))
                    {
                        maincam.distance_set = 4f;
                        // Clears the bike's action parameters unless it is already back in its
                        // Blend Tree state.
                        if (anim.GetInteger("special") != 0 && !anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Blend Tree"))
                        {
                            anim.SetInteger("special", 0);
                            anim.SetInteger("Hit", 0);
                        }

                        // A shooting animation is left to finish instead of being cleared.
                        if (anim_biker.GetInteger("special") != 0 && !anim_biker.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.MotorbikeShoot") &&
                            !anim_biker.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Blend Tree"))
                        {
                            anim_biker.SetInteger("special", 0);
                            anim_biker.SetInteger("Hit", 0);
                            anim.SetInteger("Hit", 0);
                        }

                        wheel_back.motorTorque = 0;
                        speed_ = norm_speed;
                        if (!help_bool)
                        {
                            var angles = gameObject.transform.eulerAngles;
                            // Normal lean is 10 degrees wider than the boost or stunt lean; for
                            // example, tilt.x 0.375 gives a 15 degree roll.
                            angles.z = (tilt_max + 10) * tilt.x;
                            gameObject.transform.eulerAngles = angles;
                        }

                        anim.SetFloat("speed", 0);
                        if (nos_[0].active)
                        {
                            nos_[0].active = false;
                            nos_[1].active = false;
                        }
                    }
                }
                else
                {
                    // A stunt cannot start until stunt_timer has run out, so a shot blocks stunts
                    // for 5 seconds.
                    if (stunt_timer <= 0)
                    {
                        if (special_action <= 4)
                        {
                            anim.SetInteger("special", special_action);
                        }

                        anim_biker.SetInteger("special", special_action);
                        // Arms the 10 cash reward, to be paid when the Action state is reached.
                        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Action"))
                        {
                            cheer_ = true;
                        }

                        if (!help_bool)
                        {
                            var angles = gameObject.transform.eulerAngles;
                            angles.z = tilt_max * tilt.x;
                            gameObject.transform.eulerAngles = angles;
                        }
                    }
                }

                // Forces the yaw back to 180 degrees every frame, so physics cannot turn the bike
                // off course.
                var heading = transform.eulerAngles;
                heading.y = 180;
                transform.eulerAngles = heading;
                var position = gameObject.transform.position;
                position.x += Time.deltaTime * a.x / 5;
                gameObject.transform.position = position;
                position = gameObject.transform.position;
                // Keeps the bike inside x 0.05 to 14.7, whatever the drift.
                position.x = Mathf.Clamp(position.x, 0.05f, 14.7f);
                gameObject.transform.position = position;
            }
        }
    }

    public virtual void OnGUI()
    {
        if (game_over)
        {
            if (PlayerPrefs.GetInt("Sound", 0) == 0)
            {
                nitros_.Stop();
            }
        }
        else if (!game_control.pause_ && !game_control.gameOver)
        {
            // The results of these two buttons are ignored; boost and stunt input comes from the
            // touch polling in FireButton and StuntButton.
            GUI.Button(touchZone, boost_amoutn.ToString("F0") + "%", boost_btn);
            GUI.Button(StunttouchZone, string.Empty, stunt_btn);
            // Everything drawn after this line uses 1280x800 reference coordinates.
            AutoResize((int) Swidth, (int) Sheight);
            // Shooting needs ammo and no stunt held. It starts biker special 5 with Hit 3 and
            // blocks stunts for 5 s.
            if (biker_.ammo_count > 0 &&
                GUI.RepeatButton(new Rect(Swidth - 138, Sheight - 138, 136, 136), string.Empty,
                    shoot_btn) && !Stunt_Btn)
            {
                anim.SetInteger("special", 0);
                anim_biker.SetInteger("Hit", 3);
                anim_biker.SetInteger("special", 5);
                stunt_timer = 5;
            }

            GUI.Label(new Rect(Swidth / 2 - 150, Sheight - 100, 300, 60), biker_.ammo_count + "/" + 12,
                ammo_style);
            // Punch sets Hit 1 and kick below sets Hit 2; both use biker special 5.
            if (GUI.RepeatButton(new Rect(Swidth - 138 - 138 - 20, Sheight - 138 - 50, 136, 136), string.Empty,
                punch_btn))
            {
                anim.SetInteger("Hit", 1);
                anim_biker.SetInteger("Hit", 1);
                anim_biker.SetInteger("special", 5);
            }

            if (GUI.RepeatButton(new Rect(Swidth - 138 - 20, Sheight - 138 - 138 - 20, 136, 136), string.Empty,
                kick_btn))
            {
                anim.SetInteger("Hit", 2);
                anim_biker.SetInteger("Hit", 2);
                anim_biker.SetInteger("special", 5);
            }

            // The help overlays stop once the Help preference becomes 1, which the first 100 cash
            // reward sets.
            if (help_bool && PlayerPrefs.GetInt("Help", 0) == 0)
            {
                GUI.DrawTexture(new Rect(Swidth - help_.width, 80, help_.width, help_.height), help_);
                GUI.DrawTexture(new Rect(50, Sheight - help_1.height, help_1.width, help_1.height), help_1);
            }

            // Distance in km is z/200; for example, z 3000 shows 15 km.
            float km = gameObject.transform.position.z / 200;
            // The displayed speed is capped at the current target speed.
            if (!(speed_cur >= speed_))
            {
                GUI.Label(new Rect(Swidth / 2 + 40, Sheight - 240, 205, 42),
                    speed_cur.ToString("F0") + " km/h \n  " + km.ToString("F0") + " km", meeter_);
            }
            else
            {
                GUI.Label(new Rect(Swidth / 2 + 40, Sheight - 240, 205, 42),
                    speed_.ToString("F0") + " km/h \n  " + km.ToString("F0") + " km", meeter_);
            }

            // Saves the distance whenever it beats the stored HighScore.
            if (!(km <= PlayerPrefs.GetFloat("HighScore", 0)))
            {
                PlayerPrefs.SetFloat("HighScore", km);
            }
        }
    }

    /// <summary>
    /// Scales the GUI from the reference size to the real screen; 1280x800 on a 2560x1600 screen
    /// gives a factor of 2 on both axes.
    /// </summary>
    public static void AutoResize(int screenWidth, int screenHeight)
    {
        Vector2 vector = new Vector2(Screen.width / (float)screenWidth,
            Screen.height / (float)screenHeight);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(vector.x, vector.y, 1f));
    }

    public virtual void OnTriggerEnter(Collider obj)
    {
        if (obj.gameObject.tag.Equals("Ammo"))
        {
            // Ammo is refilled to the full 12, not added to.
            biker_.ammo_count = 12;
            if (PlayerPrefs.GetInt("Sound", 0) == 0)
            {
                ammo_collect.Play();
            }
        }

        // Adds 35 boost capped at 100; for example, 80 goes to 115 and is clamped to 100, and
        // pickups at 100 are ignored.
        if (obj.gameObject.tag.Equals("Boost") && !(boost_amoutn >= 100))
        {
            boost_amoutn += 35;
            if (!(boost_amoutn <= 100))
            {
                boost_amoutn = 100;
            }
        }
    }

    /// <summary>
    /// Adds 100, 10 or 15 to the stored Cash, plays the matching popup and starts a 2 s cooldown;
    /// any other amount does nothing.
    /// </summary>
    public virtual void CashHandle(int cash)
    {
        if (cash == 100)
        {
            cash_time = 2;
            int total = PlayerPrefs.GetInt("Cash", 0);
            total += 100;
            showcash_anim.SendMessage("PlayAnimation", 0);
            // The first 100 reward also marks help as seen and cancels a pending showhelp Invoke.
            if (PlayerPrefs.GetInt("Help", 0) == 0)
            {
                PlayerPrefs.SetInt("Help", 1);
                CancelInvoke("showhelp");
                help_bool = false;
            }

            PlayerPrefs.SetInt("Cash", total);
        }

        if (cash == 10)
        {
            cash_time = 2;
            int total = PlayerPrefs.GetInt("Cash", 0);
            total += 10;
            showcash_anim10.SendMessage("PlayAnimation", 0);
            PlayerPrefs.SetInt("Cash", total);
        }

        if (cash == 15)
        {
            cash_time = 2;
            int total = PlayerPrefs.GetInt("Cash", 0);
            total += 15;
            showcash_anim15.SendMessage("PlayAnimation", 0);
            PlayerPrefs.SetInt("Cash", total);
        }
    }

    public virtual void HitEnemyLeft()
    {
        hit_left = true;
    }

    public virtual void HitEnemyLeftFalse()
    {
        hit_left = false;
    }

    public virtual void HitEnemyRight()
    {
        hit_right = true;
    }

    public virtual void HitEnemyRightFalse()
    {
        hit_right = false;
    }

    /// <summary>
    /// An enemy that is not a car pays 100 when it lies on the side whose hit flag is armed, and
    /// the flag is cleared so one strike pays once. Car contact pays 100 during a Stunt-tagged
    /// state or 15 otherwise, but only once cash_time has expired.
    /// </summary>
    public virtual void OnTriggerStay(Collider ob)
    {
        if (ob.gameObject.tag.Equals("Enemy") && !ob.gameObject.name.Contains("Car"))
        {
            if (!(ob.gameObject.transform.position.x >= gameObject.transform.position.x) && hit_left)
            {
                hit_left = false;
                ob.gameObject.SendMessage("GetHit");
                CashHandle(100);
            }
            else
            {
                if (!(ob.gameObject.transform.position.x <= gameObject.transform.position.x) && hit_right)
                {
                    hit_right = false;
                    ob.gameObject.SendMessage("GetHit");
                    CashHandle(100);
                }
            }
        }

        if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Stunt") && !(cash_time > 0) && ob.gameObject.name.Contains("Car"))
        {
            CashHandle(100);
        }

        // This check cannot pay twice in the same call, because a payout above sets cash_time to
        // 2.
        if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("Stunt") && !(cash_time > 0) && ob.gameObject.name.Contains("Car"))
        {
            CashHandle(15);
        }
    }

    /// <summary>
    /// The game_over guard makes the crash sequence run only once. The bike's velocity is handed to
    /// the ragdoll, the bike is stopped, and both get a forward push of 80 times speed_cur (at 90
    /// km/h, a force of 7200 along z).
    /// </summary>
    public virtual void GetHit()
    {
        if (!game_over)
        {
            if (PlayerPrefs.GetInt("Sound", 0) == 0 && !game_over)
            {
                audio.loop = false;
                audio.volume = 1;
                audio.clip = crash_clip;
                audio.Play();
            }

            game_over = true;
            cur_body_hide.active = false;
            rg_doll.active = true;
            maincam.target = rg_doll_rigid.transform;
            rg_doll_rigid.rigidbody.velocity = gameObject.rigidbody.velocity;
            gameObject.rigidbody.velocity = Vector3.zero;
            gameObject.rigidbody.angularVelocity = Vector3.zero;
            rg_doll_rigid.rigidbody.AddForce(new Vector3(0, 0, 80) * speed_cur, ForceMode.Force);
            gameObject.rigidbody.AddForce(new Vector3(0, 0, 80) * speed_cur, ForceMode.Force);
            // Slows time to 0.4; the crash flag also makes Update brake and stop steering.
            Time.timeScale = 0.4f;
            StartCoroutine(SetGameOver());
            anim.SetBool("crash", true);
            gameObject.SendMessage("Score");
        }
    }

    /// <summary>
    /// Runs the same crash sequence as GetHit, for SideHurdle or Enemy contact.
    /// </summary>
    public virtual void OnCollisionEnter(Collision ob)
    {
        if ((ob.gameObject.tag.Equals("SideHurdle") || ob.gameObject.tag.Equals("Enemy")) && !game_over)
        {
            if (PlayerPrefs.GetInt("Sound", 0) == 0 && !game_over)
            {
                audio.loop = false;
                audio.volume = 1;
                audio.clip = crash_clip;
                audio.Play();
            }

            game_over = true;
            cur_body_hide.active = false;
            rg_doll.active = true;
            maincam.target = rg_doll_rigid.transform;
            rg_doll_rigid.rigidbody.velocity = gameObject.rigidbody.velocity;
            gameObject.rigidbody.velocity = Vector3.zero;
            gameObject.rigidbody.angularVelocity = Vector3.zero;
            rg_doll_rigid.rigidbody.AddForce(new Vector3(0, 0, 80) * speed_cur, ForceMode.Force);
            gameObject.rigidbody.AddForce(new Vector3(0, 0, 80) * speed_cur, ForceMode.Force);
            Time.timeScale = 0.4f;
            StartCoroutine(SetGameOver());
            anim.SetBool("crash", true);
            gameObject.SendMessage("Score");
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so at a timeScale of 0.4 the 1 s wait takes 2.5 real
    /// seconds and the 3 s wait takes 7.5, before time is restored and gameOver is set.
    /// </summary>
    public virtual IEnumerator SetGameOver()
    {
        game_control.hit_bol = true;
        yield return new WaitForSeconds(1);
        if (PlayerPrefs.GetInt("Sound", 0) == 0 && !game_control.gameOver)
        {
            ohNo.Play();
        }

        yield return new WaitForSeconds(3);
        Time.timeScale = 1;
        game_control.gameOver = true;
    }

    /// <summary>
    /// A Hurdle ends the game at once, with no ragdoll, sound or delay.
    /// </summary>
    public virtual void OnCollisionStay(Collision ob)
    {
        if (ob.gameObject.tag.Equals("Hurdle") && !game_over)
        {
            game_over = true;
            game_control.gameOver = true;
            anim.SetBool("crash", true);
        }
    }

    /// <summary>
    /// Polls every touch. The y value is flipped so touch coordinates match the top-left origin of
    /// the Rect. The first finger to land in the zone claims it, and Fire_Btn stays true until that
    /// finger ends or is cancelled, even if it slides out of the zone.
    /// </summary>
    public virtual void FireButton()
    {
        int touchCount = Input.touchCount;
        for (int i = 0; i < touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);

            bool inZone = false;
            Vector2 position = touch.position;
            position.y = Screen.height - position.y;
            if (touchZone.Contains(position))
            {
                inZone = true;
            }

            // On later frames the claiming finger fails this test, so Fire_Btn_down is true only
            // on the frame the finger began.
            if (inZone && (lastFingerId == -1 || lastFingerId != touch.fingerId))
            {
                lastFingerId = touch.fingerId;
                if (!(tapTimeWindow <= 0))
                {
                    tapCount++;
                }
                else
                {
                    tapCount = 1;
                    tapTimeWindow = tapTimeDelta;
                }

                if (touch.phase == TouchPhase.Began)
                {
                    Fire_Btn_down = true;
                }
            }
            else
            {
                Fire_Btn_down = false;
            }

            if (lastFingerId == touch.fingerId)
            {
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    Fire_Btn = false;
                    Fire_Btn_down = false;
                    lastFingerId = -1;
                }
                else
                {
                    Fire_Btn = true;
                }
            }
        }
    }

    /// <summary>
    /// Zones are sized by ratio.x alone, so they keep their reference proportions. At 2560 pixels
    /// wide, ratio.x is 2 and the boost zone is 700x240 with its top at screen height minus 250.
    /// </summary>
    public virtual void Awake()
    {
        Swidth = 1280;
        Sheight = 800;
        ratio.x = Screen.width / Swidth;
        ratio.y = Screen.height / Sheight;
        touchZone = new Rect(10, Screen.height - 120 * ratio.x - 10, 350 * ratio.x, 120 * ratio.x);
        // The stunt zone is a square of 120 reference units, placed 20 units above the boost zone.
        StunttouchZone = new Rect(10, Screen.height - 120 * ratio.x - 120 * ratio.x - 20, 120 * ratio.x,
            120 * ratio.x);
    }

    /// <summary>
    /// Handles the stunt zone the same way FireButton handles the boost zone, setting Stunt_Btn
    /// while the claiming finger is down.
    /// </summary>
    public virtual void StuntButton()
    {
        int touchCount = Input.touchCount;
        for (int i = 0; i < touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            bool inZone = false;
            Vector2 position = touch.position;
            position.y = Screen.height - position.y;
            if (StunttouchZone.Contains(position))
            {
                inZone = true;
            }

            if (inZone && (StuntlastFingerId == -1 || StuntlastFingerId != touch.fingerId))
            {
                StuntlastFingerId = touch.fingerId;
                if (!(StunttapTimeWindow <= 0))
                {
                    StunttapCount++;
                }
                else
                {
                    StunttapCount = 1;
                    StunttapTimeWindow = StunttapTimeDelta;
                }

                if (touch.phase == TouchPhase.Began)
                {
                    Stunt_Btn_down = true;
                }
            }
            else
            {
                Stunt_Btn_down = false;
            }

            if (StuntlastFingerId == touch.fingerId)
            {
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    Stunt_Btn = false;
                    Stunt_Btn_down = false;
                    StuntlastFingerId = -1;
                }
                else
                {
                    Stunt_Btn = true;
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
