// The game run as a player would: bike select, the ride, the main menu, the bike select again.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Builds the levels, then plays as a player would through the GUI clicks and device input that
	/// the stub host reads, printing what each screen shows; each Press and each Load runs one
	/// frame itself.
	/// </summary>
	public static void Main()
	{
		Levels.Register();
		// No main menu screen script is among the sources: the example loads the bike select where a player would press Play.
		Load(1);
		var select = Find<BikeSelect>();
		// This is 135 frames at the default 1/30 s, since Run stops half a step before the end.
		Host.Run(4.5f);
		// Substring(6) drops the "Label " prefix that GUI.Label puts on each drawn text, leaving
		// the first label's own text.
		Console.WriteLine($"Bike select: cash {Screen("Label ").Substring(6)}, {Screen("Texture title_")}, bike 0 at {select.biker_[0].transform.position}");
		Press("Button right_");
		Press("Button buy_");
		Console.WriteLine($"Bike {PlayerPrefs.GetInt("Bike_Num")}: {Screen("Texture title_")}, Buy with cash {PlayerPrefs.GetInt("Cash")}: sound {select.audio.clip.name}, BikeLock1 {PlayerPrefs.GetInt("BikeLock1")}");
		Press("Button left_");
		Press("Button play_");
		Host.Frame();
		Console.WriteLine($"Play: {Screen("Texture loading_")}");
		Host.Run(0.5f);
		Console.WriteLine($"Level {Application.loadedLevel}");

		Ride();

		Press("Button menu_btn");
		Host.Run(0.5f);
		Console.WriteLine($"Level {Application.loadedLevel}");
		Host.Run(8);
		// GetComponent gives null where the script is missing, and Object's bool conversion turns
		// that into false, so only opponents are listed.
		foreach (var car in Host.objects.Where(o => o.GetComponent<Opponent_AI_Main>()))
			Console.WriteLine($"  {car.name} at {car.transform.position}");

		Load(1);
		Host.Run(4.5f);
		Press("Button right_");
		Console.WriteLine($"Bike 1: cash {PlayerPrefs.GetInt("Cash")}, BikeLock1 {PlayerPrefs.GetInt("BikeLock1")}");
		Press("Button buy_");
		Host.Frame();
		Console.WriteLine($"Buy: cash {PlayerPrefs.GetInt("Cash")}, BikeLock1 {PlayerPrefs.GetInt("BikeLock1")}, {Screen("Texture title_")}");
	}

	// Bike 0 starts, tilts round the traffic, boosts, picks up ammo, shoots, then rides into the left wall.
	static void Ride()
	{
		var bike = Find<BikeControl>();
		var rider = bike.biker_.gameObject;
		for (int frame = 1; ; frame++)
		{
			if (frame == 15)
				bike.anim.state = "Base Layer.drivestart";
			if (frame == 45)
			{
				bike.anim.state = "Base Layer.Blend Tree";
				rider.SendMessage("IKEnable");
			}
			// Finger 1 goes down at (100, 60) and stays down until frame 180, which is 2 seconds
			// at 1/30 s.
			if (frame == 120)
				Input.BeginTouch(1, 100, 60);
			if (frame == 126)
				bike.anim.state = "Base Layer.Nitro";
			if (frame == 180)
			{
				Input.EndTouch(1);
				bike.anim.state = "Base Layer.Blend Tree";
			}
			// Checking the biker state stops the shoot button from being held again on every later
			// frame with 12 rounds.
			if (bike.biker_.ammo_count == 12 && bike.anim_biker.state != "Base Layer.MotorbikeShoot")
			{
				Press("Button shoot_btn", hold: true);
				bike.anim_biker.state = "Base Layer.MotorbikeShoot";
			}
			// This fires every tenth frame, only while more than 9 rounds remain, so it gives at
			// most three shots, from 12 down to 9.
			if (bike.anim_biker.state == "Base Layer.MotorbikeShoot" && frame % 10 == 0 && bike.biker_.ammo_count > 9)
				rider.SendMessage("FireGun");
			// Once those shots are spent and frame 300 (10 s) has passed, full left tilt replaces
			// steering.
			bool toWall = bike.biker_.ammo_count == 9 && frame > 300;
			Input.acceleration = new Vector3(toWall ? -1 : Steer(bike.transform.position), 0, 0);
			Host.Frame();
			if (frame % 30 == 0)
				Console.WriteLine($"{frame / 30,3}s  HUD {string.Join(" ", (Screen("km/h") ?? "Label -").Split(' ', '\n').Skip(1).Where(w => w != "")),-16} cash {PlayerPrefs.GetInt("Cash"),-4} ammo {bike.biker_.ammo_count,-2}  boost {bike.boost_amoutn,3:F0}  x {bike.transform.position.x,4:F1}  objects {Host.objects.Count}");
			if (Find<GameControl>().gameOver)
				break;
		}
		// Release ends the shoot hold, which otherwise lasts across frames; the extra frame
		// refreshes GUI.drawn before it is printed.
		Input.Release();
		Host.Frame();
		Console.WriteLine("Game over: " + string.Join(", ", GUI.drawn.Select(d => d.what)));
	}

	// A player's tilt: toward a pickup ahead, else away from traffic ahead.
	static float Steer(Vector3 bike)
	{
		var ahead = Host.objects.Where(o => o.active && o.transform.position.z > bike.z && o.transform.position.z < bike.z + 30);
		float x = bike.x;
		// Example: an enemy at x 8 with the bike at 7 gives a target of 4, and the tilt (4 - 7) /
		// 4 = -0.75 is clamped to -0.5.
		if (ahead.FirstOrDefault(o => o.tag == "Enemy" && Math.Abs(o.transform.position.x - bike.x) < 2.5f) is GameObject enemy)
			x = enemy.transform.position.x > 7 ? enemy.transform.position.x - 4 : enemy.transform.position.x + 4;
		else if (ahead.FirstOrDefault(o => o.tag == "Boost" || o.tag == "Ammo") is GameObject pickup)
			x = pickup.transform.position.x;
		return Mathf.Clamp((x - bike.x) / 4, -0.5f, 0.5f);
	}

	/// <summary>
	/// First throws when no active object has a T.
	/// </summary>
	public static T Find<T>() where T : Component => Host.objects.Where(o => o.active).Select(o => o.GetComponent<T>()).First(c => c != null);

	public static string Screen(string part) => GUI.drawn.Select(d => d.what).FirstOrDefault(w => w.Contains(part));

	// Clicks (or holds) the middle of what the screen drew last frame, for one frame.
	public static void Press(string what, bool hold = false)
	{
		// This uses the rects drawn in the previous frame; a click is cleared at the frame's end,
		// while a hold lasts until Input.Release.
		var r = GUI.drawn.First(d => d.what.StartsWith(what)).rect;
		if (hold)
			Input.Hold(r.x + r.width / 2, r.y + r.height / 2);
		else
			Input.Click(r.x + r.width / 2, r.y + r.height / 2);
		Host.Frame();
	}

	public static void Load(int level)
	{
		// LoadLevel only marks the level; the end of the frame empties the scene and builds it.
		Application.LoadLevel(level);
		Host.Frame();
	}
}
