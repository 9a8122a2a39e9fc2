// The host's part that Unity's scenes would play: each level built from GameObjects carrying the
// game's own components, wired as the scripts expect. Art and sound are blank placeholders.
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each level from code, adding the game's components and setting their fields. Objects
/// passed to Host.Prefab, along with their children, are taken out of the scene, so they only serve
/// as templates for the spawners and for the tests' Put.
/// </summary>
public static class Levels
{
	// The height of the road in the ride, where EnemySpawn puts its pickups.
	public const float Road = 96.68038f;

	/// <summary>
	/// Application.Register drops any entry with the same index before adding one, so each test
	/// constructor can call this again without creating duplicate levels.
	/// </summary>
	public static void Register()
	{
		Application.Register(0, "MainMenu", MainMenu);
		Application.Register(1, "BikeSelect", BikeSelect);
		Application.Register(2, "GamePlay", GamePlay);
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are a position in the scene, not an
	/// offset. Child does the adding itself.
	/// </summary>
	public static GameObject Obj(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		if (parent != null)
			o.transform.parent = parent.transform;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// Adds the offsets to the parent's position as it stands at the time of the call, along the
	/// scene's axes. For example, a car at the origin puts SteerLeft at (-1, 0, 1.2).
	/// </summary>
	static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, float z = 0) =>
		Obj(name, parent.transform.position.x + x, parent.transform.position.y + y, parent.transform.position.z + z, parent);

	/// <summary>
	/// The Collider here is a box of the given size. A trigger box lets the scripts be told about
	/// an overlap without acting as a solid.
	/// </summary>
	public static Collider Box(GameObject o, float x, float y, float z, bool trigger = false)
	{
		var c = o.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return c;
	}

	static Rigidbody Body(GameObject o, float mass)
	{
		var rb = o.AddComponent<Rigidbody>();
		rb.mass = mass;
		return rb;
	}

	static AudioSource Sound(GameObject parent, string name) => Child(parent, name).AddComponent<AudioSource>();

	/// <summary>
	/// The placeholder size is 200 by 100. The name is what GUI.DrawTexture records, so the tests'
	/// "Texture title_locked2" comes from here.
	/// </summary>
	static Texture Tex(string name) => new Texture { name = name, width = 200, height = 100 };

	// Unity gives every GUIStyle field a style; the art and sound fields get blank placeholders named after the field.
	static T Art<T>(T script) where T : Component
	{
		// Only public fields that are still null get filled, so anything assigned before this call
		// is kept. Naming a GUIStyle after its field is what turns a button drawn with style
		// right_ into the recorded "Button right_".
		foreach (var f in script.GetType().GetFields())
			if (f.GetValue(script) == null)
			{
				if (f.FieldType == typeof(GUIStyle))
					f.SetValue(script, new GUIStyle { name = f.Name });
				else if (f.FieldType == typeof(Texture))
					f.SetValue(script, Tex(f.Name));
				else if (f.FieldType == typeof(AudioClip))
					f.SetValue(script, new AudioClip { name = f.Name });
			}
		return script;
	}

	// Level 0: the main menu's background, with traffic.
	public static void MainMenu()
	{
		// The spawner faces yaw -90, and MenuTests expects its cars to face the same way. time is
		// 3, so a new car appears every 3 seconds.
		var spawn = Obj("MainMenuSpawn", 0, 0, 0).AddComponent<MainMenuSpawn>();
		spawn.transform.eulerAngles = new Vector3(0, -90, 0);
		spawn.time = 3;
		spawn.cars = new[] { MenuCar("MenuCarA", 500), MenuCar("MenuCarB", 700) };
		// The menu bike starts at z 10, and MenuTests expects it at z 40 after one second.
		var bike = Obj("MenuBike", 3.5f, 0, 10, tag: "Player");
		bike.AddComponent<BikeControlMain>();
		bike.AddComponent<b>();
		Box(bike, 0.8f, 1.5f, 2);
		// Both walls are 1200 long and centred on z 500, so each runs from z -100 to 1100, at x
		// -7.5 and 7.5.
		Box(Obj("WallLeft", -7.5f, 0, 500), 1, 4, 1200);
		Box(Obj("WallRight", 7.5f, 0, 500), 1, 4, 1200);
	}

	static GameObject MenuCar(string name, float torque)
	{
		var car = Obj(name, 0, 0, 0);
		Body(car, 1000);
		Box(car, 2, 1.5f, 4);
		var ai = car.AddComponent<Opponent_AI_Main>();
		ai.m_torq = torque;
		ai.Ai_ = true;
		ai.timer_AI = 2;
		// Two wheels, both at the front, facing yaw 90 like the car.
		ai.wheels_ = Wheels(car, 2, 90);
		ai.w_l = Child(car, "SteerLeft", -1, 0, 1.2f).transform;
		ai.w_r = Child(car, "SteerRight", 1, 0, 1.2f).transform;
		return Host.Prefab(car);
	}

	// Wheels facing the car's way (yaw), each turning its mesh with wheelspin.
	static WheelCollider[] Wheels(GameObject car, int count, float yaw)
	{
		// Even indices go left (x -1) and odd ones right (x 1); the first two sit at z 1.2 and the
		// rest at z -1.2, all at y -0.5. For count 4 this gives (-1, 1.2), (1, 1.2), (-1, -1.2)
		// and (1, -1.2). Each wheel has a Tyre child for wheelspin to turn.
		return Enumerable.Range(0, count).Select(i =>
		{
			var w = Child(car, "Wheel" + i, i % 2 == 0 ? -1 : 1, -0.5f, i < 2 ? 1.2f : -1.2f);
			w.transform.localEulerAngles = new Vector3(0, yaw, 0);
			var spin = w.AddComponent<wheelspin>();
			spin.wheelTransform = Child(w, "Tyre").transform;
			return w.AddComponent<WheelCollider>();
		}).ToArray();
	}

	// Level 1: the bike select.
	public static void BikeSelect()
	{
		var o = Obj("BikeSelect", 0, 0, 0);
		o.AddComponent<AudioSource>();
		o.AddComponent<Analytics>();
		var select = o.AddComponent<BikeSelect>();
		// All three bikes start at the same spot, (10, 1, -7).
		select.biker_ = Enumerable.Range(0, 3).Select(i => Obj("Bike" + i, 10, 1, -7)).ToArray();
		// Prices follow the bike index. With 400 cash, bike 2 at 400 is refused while bike 1 at 50
		// leaves 350, so the tests expect a price to be taken only when it is below the cash.
		select.price_ = new[] { 0, 50, 400 };
		select.title_locked = Enumerable.Range(0, 3).Select(i => Tex("title_locked" + i)).ToArray();
		select.title_unlocked = Enumerable.Range(0, 3).Select(i => Tex("title_unlocked" + i)).ToArray();
		select.objsound_ = Obj("Music", 0, 0, 0);
		select.objsound_.AddComponent<AudioSource>();
		// This runs after the array fields are set. They are not of the three field types Art
		// fills, so it only gives the single style, texture and clip fields their placeholders.
		Art(select);
		var bg = Obj("Background", 0, 0, 0).AddComponent<BgScript_BikeSelect1>();
		bg.speed = 20;
		// At speed 20, the road starting at x 124 is expected at x 104 one second later.
		bg.road_ = new[] { Obj("Road0", 0, 0, 0), Obj("Road1", 124, 0, 0) };
	}

	// Level 2: the ride.
	public static void GamePlay()
	{
		var gc = Obj("GameController", 0, 0, 0, tag: "GameController");
		gc.AddComponent<Analytics>();
		var control = Art(gc.AddComponent<GameControl>());
		control.objsound_ = Obj("Music", 0, 0, 0);
		control.objsound_.AddComponent<AudioSource>();
		// The camera sits 2 above the road and 4 behind the bikes' start; its SmoothFollow becomes
		// GameControl.cam_.
		var cam = Obj("Main Camera", 7, Road + 2, -4, tag: "MainCamera");
		control.cam_ = cam.AddComponent<SmoothFollow>();
		// A trigger box 40 wide, set 10 behind the camera, with a body of mass 1.
		var destroyMain = Child(cam, "DestroyMain", 0, 0, -10);
		destroyMain.AddComponent<DestroyMain>();
		Body(destroyMain, 1);
		Box(destroyMain, 40, 10, 2, true);
		var bullet = Obj("Bullet", 0, 0, 0, tag: "Bullet");
		bullet.AddComponent<Bullet>();
		Box(bullet, 0.2f, 0.2f, 0.5f, true);
		Host.Prefab(bullet);
		// Every bike is built inactive, and RideTests expects only the one picked by Bike_Num to
		// be active after Start.
		control.bikes_ = new[] { Bike(0, control, bullet), Bike(1, control, bullet), Bike(2, control, bullet) };

		var road = Obj("Road", 0, Road, 0);
		var creat = road.AddComponent<CreatRoad>();
		// CreatRoad is handed its own object and its starting position.
		creat.road_ = road;
		creat.init_ = road.transform.position;
		// The walls are as long as CreatRoad's own default inc_, since it is not set here. The
		// left wall's box spans x -1 to 0 and the right one's 14.75 to 15.75; both are tagged
		// SideHurdle.
		Box(Child(road, "WallLeft", -0.5f), 1, 4, creat.inc_).gameObject.tag = "SideHurdle";
		Box(Child(road, "WallRight", 15.25f), 1, 4, creat.inc_).gameObject.tag = "SideHurdle";

		// The spawner starts 60 along the road from the bikes' start, in the middle lane at x 7.
		var spawn = Obj("EnemySpawn", 7, Road, 60).AddComponent<EnemySpawn>();
		spawn.game_control = control;
		spawn.distance = 60;
		spawn.time = 2;
		spawn.min_point = 2;
		spawn.max_point = 12;
		// One explosion prefab is shared by every car and enemy bike.
		var explosion = Host.Prefab(Obj("Explosion", 0, 0, 0));
		spawn.cars = new[] { Car("CarRed", explosion), Car("CarBlue", explosion) };
		spawn.enemyBikes = new[] { EnemyBike("EnemyBikeA", explosion), EnemyBike("EnemyBikeB", explosion) };
		// Index 0 is the boost pickup and index 1 the ammo pickup; the tests rely on this order.
		spawn.bost_nos = new[] { Pickup("Boost"), Pickup("Ammo") };
	}

	static GameObject Pickup(string tag)
	{
		// The pickup's name and tag are both the string passed in.
		var p = Obj(tag, 0, 0, 0, tag: tag);
		Box(p, 1.5f, 2, 1.5f);
		return Host.Prefab(p);
	}

	static GameObject Car(string name, GameObject explosion)
	{
		var car = Obj(name, 0, 0, 0, tag: "Enemy");
		Body(car, 1000);
		Box(car, 2, 1.5f, 4);
		car.AddComponent<AudioSource>();
		var ai = car.AddComponent<Opponent_AI>();
		ai.m_torq = 1500;
		ai.timer_AI = 2;
		ai.explode = explosion;
		// Four wheels, facing yaw 90.
		ai.wheels_ = Wheels(car, 4, 90);
		ai.w_l = Child(car, "SteerLeft", -1, 0, 1.2f).transform;
		ai.w_r = Child(car, "SteerRight", 1, 0, 1.2f).transform;
		// DestroyPoint is given a distance of 20.
		car.AddComponent<DestroyPoint>().distance = 20;
		return Host.Prefab(car);
	}

	static GameObject EnemyBike(string name, GameObject explosion)
	{
		var bike = Obj(name, 0, 0, 0, tag: "Enemy");
		Body(bike, 200);
		Box(bike, 0.8f, 1.5f, 2);
		// A solid box for the body, and a larger trigger box around it.
		Box(bike, 2.6f, 2, 3, true);
		bike.AddComponent<AudioSource>();
		// The EnemyBike tag is on this child, not on the bike's root object, which is tagged
		// Enemy.
		Child(bike, "Marker").tag = "EnemyBike";
		var rider = Child(bike, "Rider");
		var ai = Art(bike.AddComponent<EnemyBikerAI>());
		ai.anim = rider.AddComponent<Animator>();
		ai.hit_bike = rider.AddComponent<EnemyBikerHitAI>();
		// Two wheels at yaw 180; wheel 0 is used as the front and wheel 1 as the back.
		var wheels = Wheels(bike, 2, 180);
		ai.wheel_front = wheels[0];
		ai.wheel_back = wheels[1];
		ai.w_l = wheels[0].transform;
		ai.w_r = wheels[1].transform;
		ai.cur_body_hide = Child(bike, "Body");
		Ragdoll(bike, out ai.rg_doll, out ai.rg_doll_rigid);
		ai.explode = explosion;
		bike.AddComponent<DestroyPoint>().distance = 20;
		return Host.Prefab(bike);
	}

	static void Ragdoll(GameObject bike, out GameObject ragdoll, out GameObject hips)
	{
		// The ragdoll sits 1 above its owner and stays inactive until the owner's script turns it
		// on. Its Hips body, of mass 70, is what the camera is expected to follow after a crash.
		ragdoll = Child(bike, "Ragdoll", 0, 1);
		hips = Child(ragdoll, "Hips");
		Body(hips, 70);
		ragdoll.SetActive(false);
	}

	static GameObject Bike(int i, GameControl control, GameObject bullet)
	{
		// Each bike starts in the middle of the road at x 7, tagged Player.
		var bike = Obj("Bike" + i, 7, Road, 0, tag: "Player");
		Body(bike, 100);
		bike.AddComponent<AudioSource>();
		Box(bike, 0.8f, 1.5f, 2);
		// A trigger box 3 by 2 by 4 around the solid one.
		Box(bike, 3, 2, 4, true);
		bike.AddComponent<Leaderboard>();
		var ride = Art(bike.AddComponent<BikeControl>());
		ride.game_control = control;
		ride.maincam = control.cam_;
		ride.anim = bike.AddComponent<Animator>();
		var wheels = Wheels(bike, 2, 0);
		ride.wheel_front = wheels[0];
		ride.wheel_back = wheels[1];
		// Only the front wheel gets a Spokes child that spins.
		Child(ride.wheel_front.gameObject, "Spokes").AddComponent<wheelspining>().x = true;
		ride.nos_ = new[] { Child(bike, "Nitro0"), Child(bike, "Nitro1") };
		// The nitro objects start hidden; RideTests expects both to show while the bike is in its
		// Nitro state.
		foreach (var nos in ride.nos_)
			nos.SetActive(false);
		ride.cur_body_hide = Child(bike, "Body");
		Ragdoll(bike, out ride.rg_doll, out ride.rg_doll_rigid);
		ride.cheer = Sound(bike, "Cheer");
		ride.ohNo = Sound(bike, "OhNo");
		ride.ammo_collect = Sound(bike, "AmmoCollect");
		ride.nitros_ = Sound(bike, "Nitros");
		ride.showcash_anim = Child(bike, "Cash100");
		ride.showcash_anim10 = Child(bike, "Cash10");
		ride.showcash_anim15 = Child(bike, "Cash15");
		foreach (var popup in new[] { ride.showcash_anim, ride.showcash_anim10, ride.showcash_anim15 })
			popup.AddComponent<SpriteAnimation>();

		var rider = Child(bike, "Rider");
		rider.AddComponent<AudioSource>();
		ride.anim_biker = rider.AddComponent<Animator>();
		var biker = ride.biker_ = rider.AddComponent<BikerControl>();
		biker.animator = ride.anim_biker;
		biker.gun_inhand = Child(rider, "GunInHand", 0.3f, 1);
		biker.gun_inhand.SetActive(false);
		biker.gun_pocket = Child(rider, "GunPocket", 0.3f, 0.5f);
		biker.target_rotation = Child(rider, "TargetRotation", 0.3f, 1);
		biker.bullet_point = Child(rider, "BulletPoint", 0.3f, 1, 1);
		// The bullet spawn point is turned to yaw 180 in its local frame.
		biker.bullet_point.transform.localEulerAngles = new Vector3(0, 180, 0);
		biker.bullet = bullet;

		// The shadow is a separate object half a unit below the road, not a child of the bike; it
		// is given the bike to follow.
		Obj("Shadow" + i, 7, Road - 0.5f, 0).AddComponent<shadow>().target = bike.transform;
		// The bike is turned to yaw 180 only after all its children are made, and it is left
		// inactive until GameControl activates it.
		bike.transform.eulerAngles = new Vector3(0, 180, 0);
		bike.SetActive(false);
		return bike;
	}
}
