/*
 * Drives level 2 through Ride, with the chosen bike started and no traffic, and checks pausing,
 * the HUD, game over, driving, boost, stunts, fights, ammo, near-miss cash and crashes. Tests move
 * objects or set animator states by hand and then step frames. Touches use a bottom-left origin,
 * and buttons are pressed by their recorded labels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RideTests : Game
{
	[Fact]
	public void Start_activates_the_chosen_bike_plays_music_and_aims_the_camera()
	{
		Ride(1);
		var control = Find<GameControl>();
		Assert.Equal(new[] { false, true, false }, control.bikes_.Select(b => b.active));
		Assert.Same(control.bikes_[1].transform, control.cam_.target);
		Assert.True(control.objsound_.audio.isPlaying && Logged("Ads: banner"));
	}

	[Fact]
	public void Escape_or_the_pause_button_pause_and_escape_or_resume_go_on()
	{
		Ride();
		var control = Find<GameControl>();
		Input.Press(KeyCode.Escape);
		Host.Frame();
		Assert.True(control.pause_ && Time.timeScale == 0 && Logged("Ads: Admob interstitial"));
		Input.Press(KeyCode.Escape);
		Host.Frame();
		Assert.False(control.pause_);
		Assert.Equal(1, Time.timeScale);
		Program.Press("Button pause_btn");
		Assert.Equal(0, Time.timeScale);
		Program.Press("Button resume_btn");
		Assert.False(control.pause_);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Logged("Analytics: Pause Resume Btn"));
	}

	[Fact]
	public void Pause_retry_rides_again_and_pause_menu_goes_to_level_0()
	{
		Ride();
		var control = Find<GameControl>();
		Program.Press("Button pause_btn");
		Program.Press("Button retry_btn");
		Host.Run(0.6f);
		Assert.NotSame(control, Find<GameControl>());
		Program.Press("Button pause_btn");
		Program.Press("Button menu_btn");
		Host.Run(0.5f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Logged("Analytics: Pause Menu Btn"));
	}

	[Fact]
	public void HUD_while_riding_then_one_interstitial_and_the_game_over_popup()
	{
		var bike = Ride();
		var control = Find<GameControl>();
		PlayerPrefs.SetInt("Cash", 40);
		Host.Frame();
		Assert.True(Drawn("Label 40") && Drawn("Button pause_btn"));
		PlayerPrefs.SetFloat("HighScore", 7);
		// The tests expect 200 units per km: z 1000 shows as 5 km, and z 2000 as 10 km.
		bike.transform.position = new Vector3(7, Levels.Road, 1000);
		control.gameOver = true;
		Host.Run(0.2f);
		// Several game-over frames pass, but only one interstitial is expected.
		Assert.Equal(1, Debug.log.Count(l => l == "Ads: Admob interstitial"));
		Assert.True(Drawn("Texture gameover_bg") && Drawn("Label 7 km") && Drawn("Label 5 km") && !Drawn("Button pause_btn"));
		control.LeaderBoard_PopUp();
		Assert.True(Drawn("Texture lb_tex") && Drawn("Button yes_btn") && Drawn("Button no_btn"));
		Program.Press("Button retry_btn");
		Host.Run(0.5f);
		Assert.False(Find<GameControl>().gameOver);
	}

	[Fact]
	public void Once_started_the_bike_drives_to_its_speed_tilts_within_the_road_and_shows_speed_and_km()
	{
		var bike = Ride();
		Host.Frame();
		Assert.Equal(0, bike.wheel_front.motorTorque);
		// Torque stays at 0 until the animator reports the drivestart state.
		bike.anim.state = "Base Layer.drivestart";
		Host.Run(2);
		Assert.Equal(-bike.m_torq, bike.wheel_front.motorTorque);
		Assert.True(bike.rigidbody.velocity.z > 10);
		// At 50 the bike is expected to stop driving and brake with 300.
		bike.rigidbody.velocity = new Vector3(0, 0, 50);
		Host.Frame();
		Assert.Equal(0, bike.wheel_front.motorTorque);
		Assert.Equal(300, bike.wheel_front.brakeTorque);
		float x = bike.transform.position.x;
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Host.Run(0.2f);
		Assert.True(bike.transform.position.x > x + 1 && bike.transform.eulerAngles.z > 10);
		// x 30 is clamped to 14.7, just left of the right wall's box, which starts at 14.75.
		bike.transform.position = new Vector3(30, Levels.Road, 2000);
		Host.Frame();
		Assert.Equal(14.7f, bike.transform.position.x);
		Assert.True(Drawn("Label 140 km/h \n  10 km"));
		Assert.Equal(10, PlayerPrefs.GetFloat("HighScore"), 0.1);
	}

	[Fact]
	public void A_touch_on_the_boost_zone_spends_boost_for_max_speed_and_nitro()
	{
		var bike = Ride();
		bike.anim.state = "Base Layer.drivestart";
		// A touch at (100, 60) lands in the boost zone. Nothing changes while boost is 0; with 50
		// boost, one second spends 10 of it.
		Input.BeginTouch(1, 100, 60);
		Host.Frame();
		Assert.Equal(bike.norm_speed, bike.speed_);
		bike.boost_amoutn = 50;
		Host.Run(1);
		Assert.Equal(40, bike.boost_amoutn, 0.5);
		Assert.Equal(bike.max_speed, bike.speed_);
		Assert.Equal(25, bike.anim.GetInteger("special"));
		bike.anim.state = "Base Layer.Nitro";
		Host.Frame();
		Assert.True(bike.nos_[0].active && bike.nos_[1].active && bike.maincam.distance_set == 4.7f);
		Input.EndTouch(1);
		Host.Frame();
		Assert.Equal(bike.norm_speed, bike.speed_);
		Assert.False(bike.nos_[0].active);
	}

	[Fact]
	public void A_boost_pickup_adds_35_up_to_100()
	{
		var bike = Ride();
		Put(spawn.bost_nos[0], 7, bike.transform.position.z);
		Host.Frame();
		Assert.Equal(35, bike.boost_amoutn);
		bike.boost_amoutn = 80;
		Put(spawn.bost_nos[0], 7, bike.transform.position.z + 1);
		Host.Frame();
		Assert.Equal(100, bike.boost_amoutn);
	}

	[Fact]
	public void Each_stunt_from_the_stunt_zone_pays_10()
	{
		var bike = Ride();
		for (int stunt = 1; stunt <= 2; stunt++)
		{
			// A touch at (50, 200) lands in the stunt zone; each pass expects the special value to
			// count up and 10 more cash.
			Input.BeginTouch(2, 50, 200);
			Host.Frame();
			Assert.Equal(stunt, bike.anim.GetInteger("special"));
			bike.anim.state = "Base Layer.Action";
			Host.Frame();
			Assert.Equal(10 * stunt, Cash);
			Input.EndTouch(2);
			bike.anim.state = "Base Layer.Blend Tree";
			Host.Frame();
		}
		Assert.True(Logged("Animation: Cash10"));
	}

	[Fact]
	public void Punch_and_kick_hit_an_enemy_bike_on_that_side_for_100()
	{
		var bike = Ride();
		Program.Press("Button punch_btn");
		Assert.Equal(1, bike.anim_biker.GetInteger("Hit"));
		Program.Press("Button kick_btn");
		Assert.Equal(2, bike.anim.GetInteger("Hit"));
		var p = bike.transform.position;
		// One enemy bike goes 1 to the left and 1.6 behind the bike, the other 1 to the right and
		// 1.6 ahead.
		var left = Put(spawn.enemyBikes[0], p.x - 1, p.z - 1.6f).GetComponent<EnemyBikerAI>();
		var right = Put(spawn.enemyBikes[1], p.x + 1, p.z + 1.6f).GetComponent<EnemyBikerAI>();
		Host.Frame();
		bike.gameObject.SendMessage("HitEnemyLeft");
		Host.Frame();
		Assert.True(left.game_over);
		Assert.False(right.game_over);
		Assert.Equal(100, Cash);
		bike.gameObject.SendMessage("HitEnemyRight");
		Host.Frame();
		Assert.True(right.game_over);
		Assert.Equal(200, Cash);
	}

	[Fact]
	public void Shoot_needs_ammo_and_an_ammo_pickup_gives_12()
	{
		var bike = Ride();
		Assert.False(Drawn("Button shoot_btn"));
		Put(spawn.bost_nos[1], 7, bike.transform.position.z);
		Host.Frame();
		Assert.Equal(12, bike.biker_.ammo_count);
		Program.Press("Button shoot_btn");
		Assert.Equal(3, bike.anim_biker.GetInteger("Hit"));
		Assert.Equal(5, bike.anim_biker.GetInteger("special"));
	}

	[Fact]
	public void A_car_close_by_pays_15_once_per_2_seconds_and_100_in_a_stunt()
	{
		var bike = Ride();
		// The car's box is 1.5 to the right of the bike. The first payment of 15 comes within two
		// frames; the next is held back for about 2 seconds. With the Stunt tag, one payment of
		// 100 falls in the following 2 seconds.
		Box("Car", "Enemy", 8.5f, bike.transform.position.z);
		Host.Run(2 / 30f);
		Assert.Equal(15, Cash);
		Host.Run(1.8f);
		Assert.Equal(15, Cash);
		Host.Run(0.3f);
		Assert.Equal(30, Cash);
		bike.anim.stateTag = "Stunt";
		Host.Run(2);
		Assert.Equal(130, Cash);
		Assert.False(bike.game_over);
	}

	[Fact]
	public void A_side_wall_crashes_the_bike_in_slow_motion_and_is_game_over_4_seconds_later()
	{
		var bike = Ride();
		var control = Find<GameControl>();
		// The bike's box, 0.8 wide at x 0.2, reaches x -0.2 and overlaps the left wall's box,
		// which spans -1 to 0.
		bike.transform.position = new Vector3(0.2f, Levels.Road, 0);
		Host.Frame();
		Assert.Same(bike.crash_clip, bike.audio.clip);
		Assert.True(bike.audio.isPlaying && bike.rg_doll.active && !bike.cur_body_hide.active);
		Assert.Same(bike.rg_doll_rigid.transform, bike.maincam.target);
		Assert.Equal(0.4f, Time.timeScale);
		Assert.True(Logged("Leaderboard: score 0 km"));
		// At a time scale of 0.4, 4 seconds of game time take 10 seconds of frames, so game over
		// is not expected at 9.5 seconds but is by 10.1.
		Host.Run(9.5f);
		Assert.False(control.gameOver);
		Host.Run(0.6f);
		Assert.True(control.gameOver);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Touching_a_hurdle_is_game_over_at_once()
	{
		var bike = Ride();
		// Touching a box tagged Hurdle is expected to end the game within two frames, with no
		// slow-motion delay.
		Box("Hurdle", "Hurdle", 7, bike.transform.position.z);
		Host.Run(2 / 30f);
		Assert.True(Find<GameControl>().gameOver && bike.anim.GetBool("crash"));
	}
}
