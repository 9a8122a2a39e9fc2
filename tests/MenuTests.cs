/*
 * Drives level 0 and checks the menu traffic: when cars spawn and in what order, how a menu car
 * steers and stops, and how fast the menu bike moves. Cars are found by their Opponent_AI_Main
 * component, since spawned copies get "(Clone)" names.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	static GameObject[] MenuCars() => Host.objects.Where(o => o.GetComponent<Opponent_AI_Main>()).ToArray();

	[Fact]
	public void MainMenuSpawn_makes_the_next_car_every_time_seconds_from_one_second_on()
	{
		Load(0);
		// No car appears before one second; by 1.1 seconds there is exactly one, MenuCarB, and
		// MenuCarA follows 3 seconds later.
		Host.Run(0.9f);
		Assert.Empty(MenuCars());
		Host.Run(0.2f);
		Assert.Equal("MenuCarB(Clone)", MenuCars().Single().name);
		Assert.Equal(-90, MenuCars().Single().transform.eulerAngles.y, 2.0);
		Host.Run(3);
		Assert.Equal(new[] { "MenuCarB(Clone)", "MenuCarA(Clone)" }, MenuCars().Select(c => c.name));
	}

	[Fact]
	public void Menu_car_drives_picks_the_free_lane_and_steers_into_it()
	{
		Load(0);
		var car = Put(Find<MainMenuSpawn>().cars[0], 0, -100).GetComponent<Opponent_AI_Main>();
		car.transform.position = new Vector3(0, 0, -100);
		// The block takes the lane at x 3, so the car is expected to steer left and end up below x
		// 0.
		Box("Block", "Untagged", 3, -100, 1).transform.position = new Vector3(3, 0, -100);
		Host.Run(1);
		Assert.True(car.transform.position.x < 0);
		Assert.True(car.w_l.localEulerAngles.y < -5 && car.w_r.localEulerAngles.y < -5);
		Assert.Equal(car.m_torq, car.wheels_[0].motorTorque);
		// At a speed of 40 the car is expected to cut its motor torque to 0.
		car.rigidbody.velocity = new Vector3(0, 0, 40);
		Host.Frame();
		Assert.Equal(0, car.wheels_[1].motorTorque);
	}

	[Fact]
	public void Menu_car_stops_when_it_hits_the_player_and_is_over_a_second_later()
	{
		Load(0);
		var car = Put(Find<MainMenuSpawn>().cars[1], 0, 0).GetComponent<Opponent_AI_Main>();
		car.transform.position = Find<BikeControlMain>().transform.position;
		car.rigidbody.velocity = new Vector3(0, 0, 20);
		Host.Frame();
		Assert.Equal(0, car.rigidbody.velocity.z, 1);
		Assert.False(car.game_over);
		Host.Run(1.1f);
		Assert.True(car.game_over);
	}

	[Fact]
	public void Menu_bike_moves_forward_30_units_a_second()
	{
		Load(0);
		var bike = Find<BikeControlMain>().transform;
		Host.Run(1);
		// From z 10 to z 40 in one second is 30 units a second.
		Assert.Equal(40, bike.position.z, 3);
	}
}
