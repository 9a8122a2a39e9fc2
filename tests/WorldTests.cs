/*
 * xUnit tests that build a game scene through the inherited fixture, place objects in it, advance
 * simulated time with Host.Frame or Host.Run, and assert on the resulting positions, tags, flags
 * and component values. Behaviours are triggered by name through SendMessage, as the animation
 * events would, so each test exercises the message handlers directly. xUnit creates a fresh class
 * instance per test, so fixture state is not shared between tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Game
{
	[Fact]
	public void With_IK_on_the_rider_aims_at_the_nearest_enemy_ahead_and_fires_at_it()
	{
		var biker = Ride().biker_;
		float z = biker.transform.position.z;
		// The enemy behind is closer in z (3 against 6), so the expected choice shows that targets
		// behind the rider are skipped.
		Box("Behind", "Enemy", 7, z - 3);
		var ahead = Box("Ahead", "Enemy", 11, z + 6);
		biker.gameObject.SendMessage("IKEnable");
		Host.Frame();
		Assert.Same(ahead, biker.target_obj);
		Assert.Equal(1, biker.animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
		// The right hand is expected to aim 1.2 units above the target's origin.
		Near(ahead.transform.position + new Vector3(0, 1.2f, 0), biker.animator.GetIKPosition(AvatarIKGoal.RightHand));
		biker.gameObject.SendMessage("GunEnable");
		Assert.True(biker.gun_inhand.active && !biker.gun_pocket.active);
		biker.gameObject.SendMessage("GunDisable");
		Assert.True(!biker.gun_inhand.active && biker.gun_pocket.active);
		biker.ammo_count = 1;
		biker.gameObject.SendMessage("FireGun");
		// With one round loaded, the second shot must do nothing: ammo stops at 0 and Single below
		// requires exactly one bullet.
		biker.gameObject.SendMessage("FireGun");
		Assert.Equal(0, biker.ammo_count);
		Assert.True(biker.audio.isPlaying);
		Assert.Same(ahead.transform, Host.objects.Single(o => o.GetComponent<Bullet>()).GetComponent<Bullet>().target);
		// A second IKEnable turns the hand weight back to 0, so the message acts as a toggle.
		biker.gameObject.SendMessage("IKEnable");
		Host.Frame();
		Assert.Equal(0, biker.animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
	}

	[Fact]
	public void A_bullet_flies_to_its_target_or_straight_on()
	{
		var biker = Ride().biker_;
		var car = Put(spawn.cars[0], 12, 30).GetComponent<Opponent_AI>();
		biker.ammo_count = 2;
		// The first shot has no target; the second, fired after target_obj is set, homes on the
		// car.
		biker.gameObject.SendMessage("FireGun");
		biker.target_obj = car.gameObject;
		biker.gameObject.SendMessage("FireGun");
		// The first bullet in the object list is taken to be the untargeted one.
		var straight = Host.objects.First(o => o.GetComponent<Bullet>()).transform;
		float z = straight.position.z;
		Host.Run(0.5f);
		// It travels 40 units in 0.5 s, a speed of 80 units per second along z.
		Assert.Equal(z + 40, straight.position.z, 0.5);
		Assert.Equal(2, car.power_);
	}

	[Fact]
	public void Spawner_sends_cars_enemy_bikes_and_pickups_ahead_of_the_player()
	{
		Load(2);
		var spawn = Find<EnemySpawn>();
		Host.Frame();
		var names = Host.objects.Select(o => o.name);
		// Clone names carry a running spawn counter, so the suffixes 0 to 3 also check the order
		// in which things appear.
		Assert.Contains("Boost(Clone)0", names);
		Assert.Contains("CarBlue(Clone)1", names);
		Host.Run(1);
		Assert.Contains("EnemyBikeB(Clone)2", names);
		Host.Run(2.1f);
		Assert.Contains("CarRed(Clone)3", names);
		Assert.Single(GameObject.FindGameObjectsWithTag("Ammo"));
		// After spawning, the spawner sits 60 units ahead of the player and is moved sideways
		// inside 1.5 to 12.5, never left at x 7.
		Assert.Equal(spawn.player.transform.position.z + 60, spawn.transform.position.z, 0.01);
		Assert.InRange(spawn.transform.position.x, 1.5f, 12.5f);
		Assert.NotEqual(7, spawn.transform.position.x);
	}

	[Fact]
	public void Spawner_keeps_to_four_enemy_bikes_and_stops_at_game_over()
	{
		Load(2);
		for (int i = 0; i < 4; i++)
			Box("Rider", "EnemyBike", 0, -100 - 10 * i);
		Host.Run(1.2f);
		Assert.DoesNotContain(Host.objects, o => o.GetComponent<EnemyBikerAI>());
		Find<GameControl>().gameOver = true;
		// The count is taken after gameOver is set; four more seconds must add no traffic car.
		int count = Host.objects.Count(o => o.GetComponent<Opponent_AI>());
		Host.Run(4);
		Assert.Equal(count, Host.objects.Count(o => o.GetComponent<Opponent_AI>()));
	}

	[Fact]
	public void Enemy_bike_is_faster_behind_slower_ahead_steers_away_and_stands_still_at_game_over()
	{
		var bike = Ride();
		float z = bike.transform.position.z;
		var behind = Put(spawn.enemyBikes[0], 12, z - 10).GetComponent<EnemyBikerAI>();
		var ahead = Put(spawn.enemyBikes[1], 6, z + 30).GetComponent<EnemyBikerAI>();
		// The rock stands 6 units ahead of the leading bike in its own lane, x 6.
		Box("Rock", "Untagged", 6, z + 36, 3);
		Host.Frame();
		Assert.True(behind.norm_speed > bike.norm_speed && ahead.norm_speed < bike.norm_speed);
		// A negative motorTorque relative to m_torq is what this enemy bike is expected to apply.
		Assert.Equal(-behind.m_torq, behind.wheel_front.motorTorque);
		Host.Run(0.5f);
		// Within 0.5 s the leading bike must take over steering and move past x 8, away from the
		// rock.
		Assert.True(ahead.Ai_ && ahead.transform.position.x > 8);
		Find<GameControl>().gameOver = true;
		Host.Frame();
		Assert.Equal(0, behind.rigidbody.velocity.magnitude);
		Assert.Equal(3000, behind.wheel_back.brakeTorque);
	}

	[Fact]
	public void Alongside_the_enemy_kicks_and_its_hit_knocks_the_player_down()
	{
		var bike = Ride();
		bike.anim.state = "Base Layer.drivestart";
		Host.Run(3);
		var p = bike.transform.position;
		// From further right it closes in and comes alongside.
		var enemy = Put(spawn.enemyBikes[0], p.x + 3, p.z + 1).GetComponent<EnemyBikerAI>();
		enemy.rigidbody.velocity = bike.rigidbody.velocity;
		Host.Run(4);
		// Hit set to 1 means the kick has started, yet the player stays up until the hit event
		// fires during Kick1.
		Assert.Equal(1, enemy.anim.GetInteger("Hit"));
		Assert.False(bike.game_over);
		enemy.anim.state = "Base Layer.Kick1";
		enemy.hit_bike.gameObject.SendMessage("HitEnemyLeft");
		Host.Frame();
		Assert.True(bike.game_over);
		// After landing the kick, hit_ is cleared again.
		Assert.False(enemy.hit_bike.hit_);
	}

	[Fact]
	public void A_bullet_downs_the_enemy_bike_for_100_and_it_is_destroyed_0_8_s_later()
	{
		var bike = Ride();
		var enemy = Put(spawn.enemyBikes[0], 12, 40).GetComponent<EnemyBikerAI>();
		Host.Frame();
		Put(bike.biker_.bullet, 12, 40);
		Host.Frame();
		Assert.True(enemy.game_over && enemy.rg_doll.active && !enemy.cur_body_hide.active);
		// The cash check expects a reward of 100 for the downed rider.
		Assert.Equal(100, Cash);
		Host.Run(0.7f);
		// At 0.7 s the tag is still Enemy; by 0.9 s it has become CarDestroy, so the change falls
		// in between.
		Assert.Equal("Enemy", enemy.tag);
		Host.Run(0.2f);
		Assert.Equal("CarDestroy", enemy.tag);
	}

	[Fact]
	public void Hit_events_set_and_clear_hit()
	{
		Ride();
		var hit = Put(spawn.enemyBikes[0], 12, 40).GetComponent<EnemyBikerAI>().hit_bike;
		foreach (var side in new[] { "Left", "Right" })
		{
			hit.gameObject.SendMessage("HitEnemy" + side);
			Assert.True(hit.hit_);
			// Each side's False event undoes its own set event.
			hit.gameObject.SendMessage("HitEnemy" + side + "False");
			Assert.False(hit.hit_);
		}
	}

	[Fact]
	public void Traffic_car_drives_below_40_and_explodes_on_the_third_bullet()
	{
		var bike = Ride();
		var car = Put(spawn.cars[0], 12, 40).GetComponent<Opponent_AI>();
		Host.Frame();
		Assert.Equal(car.m_torq, car.wheels_[0].motorTorque);
		car.rigidbody.velocity = new Vector3(0, 0, 12);
		Host.Frame();
		// At 12 along z, drive torque on the wheel is cut to zero.
		Assert.Equal(0, car.wheels_[1].motorTorque);
		for (int shot = 1; shot <= 3; shot++)
		{
			Assert.False(car.dest_);
			// Each bullet is placed at the car's current z, since the car keeps moving between
			// shots.
			Put(bike.biker_.bullet, 12, car.transform.position.z);
			Host.Frame();
		}
		Assert.True(car.dest_ && Host.objects.Exists(o => o.name == "Explosion(Clone)"));
		Host.Run(0.8f);
		Assert.Equal("CarDestroy", car.tag);
	}

	[Fact]
	public void Traffic_car_stops_for_the_player_and_brakes_silent_at_game_over()
	{
		var bike = Ride();
		var car = Put(spawn.cars[1], 7, bike.transform.position.z).GetComponent<Opponent_AI>();
		car.rigidbody.velocity = new Vector3(0, 0, 5);
		Host.Frame();
		// A car level with the player in lane x 7 stops in the same frame.
		Assert.Equal(0, car.rigidbody.velocity.z);
		Host.Run(2.4f);
		Assert.False(car.game_over);
		// game_over flips between 2.4 and 2.6 s after the stop.
		Host.Run(0.2f);
		Assert.True(car.game_over);
		Find<GameControl>().gameOver = true;
		Host.Frame();
		Assert.All(car.wheels_, w => Assert.Equal(100, w.brakeTorque));
		Assert.False(car.audio.isPlaying);
	}

	[Fact]
	public void The_camera_follows_distance_set_behind_and_above_its_target()
	{
		var bike = Ride();
		var cam = Find<GameControl>().cam_.transform;
		bike.transform.position = new Vector3(7, Levels.Road, 50);
		Host.Run(3);
		// At rest the camera settles 4 units behind in z, higher than the bike, pitched downward
		// and facing along z.
		Assert.Equal(bike.transform.position.z - 4, cam.position.z, 0.2);
		Assert.True(cam.position.y > bike.transform.position.y && cam.eulerAngles.x > 0);
		Assert.Equal(0, cam.eulerAngles.y, 0.1);
		bike.anim.state = "Base Layer.drivestart";
		Host.Run(3);
		Assert.True(bike.rigidbody.velocity.z > 10);
		Assert.Equal(bike.transform.position.z - 4, cam.position.z, 0.01);
		bike.boost_amoutn = 50;
		bike.anim.state = "Base Layer.Nitro";
		Input.BeginTouch(1, 100, 60);
		Host.Run(1);
		Assert.True(bike.nos_[0].active);
		// With nitro active the follow distance grows from 4 to 4.7.
		Assert.Equal(bike.transform.position.z - 4.7f, cam.position.z, 0.01);
	}

	[Fact]
	public void The_road_copies_itself_ahead_of_the_camera_and_goes_100_behind_it()
	{
		Ride();
		var roads = Host.objects.Where(o => o.GetComponent<CreatRoad>()).ToArray();
		Assert.Equal(23.44677f, roads.Single(r => r.name == "Road(Clone)").transform.position.z, 0.001);
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("SideHurdle").Length);
		var cam = Find<GameControl>().cam_;
		// Clearing the target stops the camera following, so it stays where it is placed.
		cam.target = null;
		cam.transform.position = new Vector3(7, Levels.Road, 130);
		Host.Frame();
		// Unity's overloaded equality makes destroyed objects compare equal to null; only the
		// first road copy is gone.
		Assert.True(roads[0] == null && roads[1] != null);
	}

	[Fact]
	public void What_falls_distance_behind_the_player_is_destroyed()
	{
		float z = Ride().transform.position.z;
		var near = Put(spawn.cars[0], 12, z - 15);
		var far = Put(spawn.cars[1], 3, z - 25);
		Host.Frame();
		// A car 15 behind survives and one 25 behind is removed, so the cutoff lies between the
		// two.
		Assert.True(far == null && near != null);
	}

	[Fact]
	public void A_hurdle_in_the_destroy_trigger_is_destroyed()
	{
		Ride();
		var trigger = Find<DestroyMain>().transform.position;
		var hurdle = Box("Hurdle", "Hurdle", trigger.x, trigger.z);
		var rock = Box("Rock", "Untagged", trigger.x + 2, trigger.z);
		Host.Frame();
		// Only the Hurdle-tagged object is removed; the untagged rock 2 units aside stays.
		Assert.True(hurdle == null && rock != null);
	}

	[Fact]
	public void Wheels_spin_and_the_shadow_follows_its_active_bike()
	{
		var bike = Ride();
		var car = Put(spawn.cars[0], 12, 40).GetComponent<Opponent_AI>();
		var spokes = Host.objects.First(o => o.active && o.GetComponent<wheelspining>()).transform;
		float x = spokes.localEulerAngles.x;
		Host.Run(1);
		Assert.True(car.wheels_[0].gameObject.GetComponent<wheelspin>().wheelTransform.localEulerAngles.z < -10);
		// The spokes turn -300 degrees about x in one second.
		Assert.Equal(x - 300, spokes.localEulerAngles.x, 0.1);
		// Clearing x moves the spin onto the z axis.
		spokes.gameObject.GetComponent<wheelspining>().x = false;
		Host.Run(1);
		Assert.Equal(150, spokes.localEulerAngles.z, 1.0);
		bike.transform.position = new Vector3(9, Levels.Road, 30);
		Host.Frame();
		var shadows = Host.objects.Where(o => o.GetComponent<shadow>()).Select(o => o.transform.position).ToArray();
		// The first shadow follows the bike to (9, 30); the second is expected at (7, 0).
		Assert.Equal(new[] { 9f, 30f, 7f, 0f }, new[] { shadows[0].x, shadows[0].z, shadows[1].x, shadows[1].z });
	}
}
