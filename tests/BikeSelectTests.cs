/*
 * Runs the bike select level frame by frame and checks its effect on prefs, audio, the recorded
 * GUI draws and the bikes' positions. Select loads level 1 and runs one frame, so Awake and Start
 * have run before a test looks. Buttons are named by their recorded draw label, which is "Button "
 * plus the style name Levels.Art gave them.
 */
using UnityEngine;
using Xunit;

public class BikeSelectTests : Game
{
	static BikeSelect Select()
	{
		Load(1);
		Host.Frame();
		return Find<BikeSelect>();
	}

	[Fact]
	public void Start_shows_ads_unlocks_bike_0_plays_music_and_slides_it_in()
	{
		var select = Select();
		Assert.True(Logged("Ads: banner") && Logged("Ads: Heyzap interstitial") && Logged("Analytics: screen 1"));
		Assert.Equal(1, PlayerPrefs.GetInt("BikeLock0"));
		Assert.True(select.objsound_.audio.isPlaying);
		Host.Run(1);
		Assert.Same(select.selectBike_, select.audio.clip);
		Host.Run(3);
		Near(select.pos_, select.biker_[0].transform.position);
	}

	[Fact]
	public void Left_and_right_browse_the_bikes_with_cash_and_title()
	{
		PlayerPrefs.SetInt("Cash", 250);
		var select = Select();
		Assert.False(Drawn("Button left_"));
		Assert.True(Drawn("Label 250") && Drawn("Texture title_unlocked0"));
		// Two steps right from bike 0 reach bike 2, the last one, so the next frame no longer
		// draws a right button.
		Program.Press("Button right_");
		Program.Press("Button right_");
		Assert.Equal(2, PlayerPrefs.GetInt("Bike_Num"));
		Host.Frame();
		Assert.False(Drawn("Button right_"));
		Assert.True(Drawn("Texture title_locked2"));
		Host.Run(4);
		Near(select.pos_, select.biker_[2].transform.position);
		Near(select.pos_2, select.biker_[1].transform.position);
		Program.Press("Button left_");
		Assert.Equal(1, PlayerPrefs.GetInt("Bike_Num"));
		Assert.Equal(select.pos_2, select.biker_[1].transform.position);
	}

	[Fact]
	public void Buy_takes_the_price_only_when_it_is_below_the_cash()
	{
		// With 400 cash, bike 2's price of 400 is not below the cash, so the buy is refused with
		// the buzz clip and nothing changes. Bike 1 at 50 then leaves 350.
		PlayerPrefs.SetInt("Cash", 400);
		var select = Select();
		Program.Press("Button right_");
		Program.Press("Button right_");
		Program.Press("Button buy_");
		Assert.Same(select.buzz_, select.audio.clip);
		Assert.Equal(400, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(0, PlayerPrefs.GetInt("BikeLock2"));
		Program.Press("Button left_");
		Program.Press("Button buy_");
		Assert.Equal(350, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(1, PlayerPrefs.GetInt("BikeLock1"));
		Assert.True(Logged("Analytics: Buy"));
		Host.Frame();
		Assert.True(Drawn("Texture title_unlocked1") && Drawn("Button play_"));
	}

	[Fact]
	public void Play_shows_loading_then_loads_GamePlay()
	{
		Select();
		Program.Press("Button play_");
		Host.Frame();
		Assert.True(Drawn("Texture loading_"));
		Host.Run(0.5f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotNull(Find<GameControl>());
	}

	[Fact]
	public void Back_button_and_escape_go_back_to_the_main_menu()
	{
		Select();
		Program.Press("Button back_");
		Host.Run(0.5f);
		Assert.NotNull(Find<MainMenuSpawn>());
		Select();
		Input.Press(KeyCode.Escape);
		Host.Run(0.6f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Logged("Analytics: Back To Main"));
	}

	[Fact]
	public void Background_roads_scroll_and_the_one_at_zero_sends_the_other_to_124()
	{
		Select();
		var bg = Find<BgScript_BikeSelect1>();
		Host.Run(1);
		// At speed 20, road 1 moves from x 124 to 104 in one second.
		Assert.Equal(104, bg.road_[1].transform.position.x, 1.0);
		// Road 1 reaches x 0 after 124 / 20 = 6.2 seconds, which sends road 0 to 124; one second
		// later road 0 is at 104.
		Host.Run(5.2f);
		Assert.Equal(124, bg.road_[0].transform.position.x);
		Host.Run(1);
		Assert.Equal(104, bg.road_[0].transform.position.x, 1.0);
	}
}
