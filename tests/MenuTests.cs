/*
 * Tests the splash and menu scenes through the Game helpers. Each test starts a scene with
 * optional saved prefs, moves time on and clicks or presses keys through Do, then checks objects
 * found by name, PlayerPrefs values and component state. Prefs passed to Start are saved before
 * the first wait lets the scene's scripts run. Wait lengths fall just before and just after the
 * delays the menu uses, so each pair of checks pins down when a change happens.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class MenuTests
{
	[Fact]
	public void Splash_holds_then_loads_the_menu_keeping_the_loading_screen()
	{
		Start("Splash");
		// Nothing exists at 3.4 s and the menu is there at 3.6 s, so the splash hands over between
		// the two.
		Do("wait 3.4");
		Assert.Null(Find("MenuCamera"));
		Do("wait 0.2");
		Assert.True(Active("MenuCamera"));
		// The loading screen is still active after the scene change, so it is among the objects
		// kept across the load.
		Assert.True(Active("LoadingScreen"));
		// Expected first-run defaults: menu number 0, panel 0, and sound and music volumes of 1.
		Assert.Equal((0, 0, 1f, 1f), (Int("UINumber"), Int("Panel"), PlayerPrefs.GetFloat("sound"), PlayerPrefs.GetFloat("music")));
	}

	[Fact]
	public void Menu_start_writes_the_defaults_on_the_first_run_only()
	{
		Start("Menu");
		// The listener is paused before the first frame, so the check further down shows that the
		// menu's first run clears the pause.
		AudioListener.pause = true;
		Do("wait 0.1");
		// With no prefs saved this counts as a first run. It writes the login flag, volume 0.5,
		// car 1 owned and chosen, and sound on (0).
		Assert.Equal(("True", 0.5f, 1, 1, 0), (PlayerPrefs.GetString("_isLoginOnce"), PlayerPrefs.GetFloat("VolumeLevel"), Int("car1"), Int("car"), Int("soundOnOff")));
		Assert.Equal(0.5f, Get<AudioSource>("Music").volume);
		Assert.True(Get<AudioSource>("Music").enabled);
		Assert.False(AudioListener.pause);
		Assert.Equal("SoundOn", Get<Image>("SoundButton").overrideSprite.name);

		// A saved "True" login flag makes this a later run. The given car, volume and mute choice
		// (1 means muted) are kept, not overwritten.
		Start("Menu", ("_isLoginOnce", "True"), ("VolumeLevel", 0.2f), ("car", 3), ("soundOnOff", 1));
		Do("wait 0.1");
		Assert.True(AudioListener.pause);
		Assert.Equal((3, 0.2f), (Int("car"), Get<AudioSource>("Music").volume));
		Assert.Equal("SoundOff", Get<Image>("SoundButton").overrideSprite.name);
	}

	[Fact]
	public void Sound_button_toggles_the_listener_and_the_saved_choice_that_the_run_honours()
	{
		Start("Menu");
		// One click of soundOnOff mutes the game and saves 1; a second click unmutes it and saves
		// 0.
		Do("wait 0.1", "click MainMenu soundOnOff");
		Assert.True(AudioListener.pause);
		Assert.Equal(("SoundOff", 1), (Get<Image>("SoundButton").overrideSprite.name, Int("soundOnOff")));
		Do("click MainMenu soundOnOff");
		Assert.Equal((false, "SoundOn", 0), (AudioListener.pause, Get<Image>("SoundButton").overrideSprite.name, Int("soundOnOff")));

		// muteSound leaves the listener paused while the saved choice is 1 and unpauses it once
		// the choice is 0, so it follows the pref.
		var sound = Run(prefs: ("soundOnOff", 1)).GetComponent<soundControll>();
		AudioListener.pause = true;
		sound.sound_();
		sound.muteSound();
		Assert.True(AudioListener.pause);
		PlayerPrefs.SetInt("soundOnOff", 0);
		sound.muteSound();
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void Menu_navigation_moves_the_camera_and_switches_canvases_after_their_delays()
	{
		// UINumber 2 makes the third canvas the only active one and the third mount the camera's
		// target at start.
		Start("Menu", ("UINumber", 2));
		Do("wait 0.1");
		var fly = Get<Flying_Camera>("MenuCamera");
		Assert.Equal(new[] { false, false, true, false, false }, fly.allcanvas.Select(c => c.activeSelf));
		Assert.Same(fly.alltarget[2], fly.currentMount);
		Do("wait 1");
		Assert.True((fly.transform.position - fly.currentMount.position).magnitude < 0.1f);

		// The mount change takes effect between 2 and 2.2 s after the click. CarSelection is
		// active by 2.95 s. LevelSelection goes off only between 2.95 and 3.05 s.
		Do("click MenuCamera setMount Mount1", "click MenuCamera activate CarSelection", "click MenuCamera deactivate LevelSelection", "wait 2");
		Assert.Same(fly.alltarget[2], fly.currentMount);
		Do("wait 0.2");
		Assert.Same(fly.alltarget[1], fly.currentMount);
		Do("wait 0.75");
		Assert.True(Active("CarSelection"));
		Assert.True(Active("LevelSelection"));
		Do("wait 0.1");
		Assert.False(Active("LevelSelection"));

		// setMenuNumber saves UINumber. animationreverse 1 sets "In" to 1 on every animator in the
		// GameManager's anim list.
		Do("click GameManager setMenuNumber 1", "click MainMenu play", "click GameManager animationreverse 1");
		Assert.Equal(1, Int("UINumber"));
		Assert.All(Get<GameManager>("GameManager").anim, a => Assert.Equal(1, a.GetInteger("In")));
		Assert.Contains("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en", Do("click MainMenu Moregames"));
	}

	[Fact]
	public void Escape_shows_the_quit_warning_and_escape_or_cancel_goes_back()
	{
		Start("Menu");
		var fly = Get<Flying_Camera>("MenuCamera");
		// The quit warning appears between 1.4 and 1.6 s after Escape, as canvas 3 with mount 3.
		Do("wait 0.1", "key Escape", "wait 1.4");
		Assert.False(Active("QuitWarning"));
		Do("wait 0.2");
		Assert.Equal(new[] { false, false, false, true, false }, fly.allcanvas.Select(c => c.activeSelf));
		Assert.Same(fly.alltarget[3], fly.currentMount);
		// A second Escape goes back to canvas 0 and mount 0 within 3.1 s.
		Do("key Escape", "wait 3.1");
		Assert.Equal(new[] { true, false, false, false, false }, fly.allcanvas.Select(c => c.activeSelf));
		Assert.Same(fly.alltarget[0], fly.currentMount);

		Do("key Escape", "wait 1.6", "click GameManager warning_cancel", "wait 1.6");
		Assert.False(Active("QuitWarning"));
		Assert.True(Active("MainMenu"));
		// Quit_app ends up in Application.Quit, which only sets Engine.quit here.
		Do("click GameManager Quit_app");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Car_selection_browses_buys_and_drives()
	{
		// No login flag is saved, so the first-run defaults make car 1 owned; the 3 s wait lets
		// the selection canvas appear.
		Start("Menu", ("TotalCoin", 600));
		Do("wait 0.1", "click MenuCamera activate CarSelection", "wait 3");
		var cars = Get<CarSelection>("CarSelection");
		// Car 1 is owned, so it shows no lock, Buy is off, Drive is on, and Prev is hidden on the
		// first car. The name text begins with a space.
		Assert.Equal(("600", " 1", false, false, false), (Get<Text>("Coins").text, Get<Text>("CarName").text, Active("Prev"), cars.lockIcon[0].enabled, cars.buy.interactable));
		Assert.True(cars.drive.interactable);

		// Car 2 costs 500 and is locked, so Drive is off until it is bought.
		Do("click CarSelection right_bttn", "wait 0.1");
		Assert.Equal((" 2", "500", true, true, false), (Get<Text>("CarName").text, Get<Text>("Cost").text, Active("Prev"), cars.lockIcon[0].enabled, cars.drive.interactable));
		Do("click CarSelection Buy_bttn", "click CarSelection Drive_bttn");
		// Buying takes 600 down to 100, marks car2 as owned, and Drive saves 2 as the chosen car.
		Assert.Equal((100, 1, 2), (Int("TotalCoin"), Int("car2"), Int("car")));
		Do("click MenuCamera deactivate CarSelection", "wait 3.1", "click MenuCamera activate CarSelection", "wait 3");
		// Reopening the selection shows the new balance, so the coin text is read again when the
		// canvas opens.
		Assert.Equal("100", Get<Text>("Coins").text);

		// With 100 coins car 3 cannot be bought: the insufficient panel opens, car3 stays 0, and
		// Drive keeps car 2 because car 3 is not owned.
		Do("click CarSelection busselection 3", "click CarSelection Buy_bttn", "click CarSelection Drive_bttn");
		Assert.True(Active("InsufficientPanel"));
		Assert.Equal((100, 0, 2), (Int("TotalCoin"), Int("car3"), Int("car")));

		Do("click CarSelection busselection 5", "wait 0.1");
		// Next is hidden on car 5, so 5 is the last car, and Mount1 jumps to that car's view
		// point.
		Assert.False(Active("Next"));
		Assert.Equal(Find("View5").transform.position, Find("Mount1").transform.position);
		float before = cars.specs[2].rectTransform.sizeDelta.x;
		Do("wait 1");
		// The third spec bar grows by at least 1 over a second and never passes 25.
		Assert.InRange(cars.specs[2].rectTransform.sizeDelta.x, before + 1, 25);
		// Back returns Mount1 to the origin view and sets the panel animator's "In" to 1.
		Do("click CarSelection Back_bttn");
		Assert.Equal(Find("ViewOrigin").transform.position, Find("Mount1").transform.position);
		Assert.Equal(1, cars.anim.GetInteger("In"));
	}

	[Fact]
	public void Level_selection_pages_missions_and_loads_the_chosen_one()
	{
		// Car1Level 1 unlocks missions 0 and 1, so level n opens n+1 missions; Star_i gives
		// mission i's star count.
		Start("Menu", ("Car1Level", 1), ("Star_0", 3), ("Star_1", 1));
		Do("wait 0.1", "click MenuCamera activate LevelSelection", "wait 3");
		var buttons = Find("Levels").transform;
		Button Mission(int i) => buttons.GetChild(i).GetComponent<Button>();
		// A mission's stars are the active ones among the first three children of its second
		// child.
		int Stars(int i) => Enumerable.Range(0, 3).Count(j => buttons.GetChild(i).GetChild(1).GetChild(j).gameObject.activeSelf);
		Assert.Equal("MISSION 20", buttons.GetChild(19).GetChild(0).GetComponent<Text>().text);
		Assert.Equal((true, true, false), (Mission(0).interactable, Mission(1).interactable, Mission(2).interactable));
		Assert.Equal((3, 1), (Stars(0), Stars(1)));
		// Twenty mission buttons are shown four at a time. Four right clicks reach buttons 16 to
		// 19, the last page, where NextPage hides.
		Assert.Equal(new[] { 0, 1, 2, 3 }, Enumerable.Range(0, 20).Where(i => buttons.GetChild(i).gameObject.activeSelf));
		Assert.Equal((true, false), (Active("NextPage"), Active("PrevPage")));
		Do("click LevelSelection right_bttn", "click LevelSelection right_bttn", "click LevelSelection right_bttn", "click LevelSelection right_bttn", "wait 0.1");
		Assert.Equal(new[] { 16, 17, 18, 19 }, Enumerable.Range(0, 20).Where(i => buttons.GetChild(i).gameObject.activeSelf));
		Assert.Equal((false, true), (Active("NextPage"), Active("PrevPage")));

		// Without an argument levelLoad changes nothing checked here: CurrentLevel stays 0 and the
		// selection stays open.
		Do("click LevelSelection levelLoad", "wait 3.1");
		Assert.Equal(0, Int("CurrentLevel"));
		Assert.True(Active("LevelSelection"));
		Do("click GameManager setMenuNumber 2", "click LevelSelection levelLoad 3_Mission", "wait 2.9");
		// "3_Mission" saves CurrentLevel 3 and resets UINumber from 2 to 0; Level1's Masterplayer
		// appears between 2.9 and 3.1 s.
		Assert.Equal((3, 0), (Int("CurrentLevel"), Int("UINumber")));
		Assert.Null(Find("Masterplayer"));
		Do("wait 0.2");
		Assert.NotNull(Find("Masterplayer"));
	}
}
