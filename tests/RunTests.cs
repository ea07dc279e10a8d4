/*
 * Tests the Level1 run through the Game helpers. Run starts the scene with a chosen horse, clicks
 * startscreen and waits past the get-ready second. Each test then moves time on, presses keys and
 * clicks, and reads MasterPlayer, its UI panels, the horse's Animator "State" and the saved prefs.
 * Panels and Shown compare which panels are active against a list of indices. Seen and
 * FirstChildren check a parent's children once per simulated second, for things that spawn at
 * random. Ranges stand where timing or chance leaves the exact value open.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static Game;

public class RunTests
{
	static bool[] Panels(MasterPlayer m) => m.GetComponent<UIHandler>().UI.Select(p => p.activeSelf).ToArray();
	/// <summary>
	/// Eight flags with only the listed indices true, e.g. Shown(1, 6) gives false, true, false,
	/// false, false, false, true, false.
	/// </summary>
	static bool[] Shown(params int[] panels) => Enumerable.Range(0, 8).Select(panels.Contains).ToArray();
	/// <summary>
	/// From the tests below, State 1 is running, 2 is galloping and 3 is dead.
	/// </summary>
	static int State(MasterPlayer m) => m.player.GetComponent<Animator>().GetInteger("State");
	static GameObject[] Children(string name)
	{
		var t = Find(name).transform;
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).gameObject).ToArray();
	}

	/// <summary>The names of the object's children, looked at after each of the given seconds.</summary>
	static string[] Seen(string name, int seconds) =>
		Enumerable.Range(0, seconds).SelectMany(i => { Do("wait 1"); return Children(name); }).Select(c => c.name).ToArray();

	/// <summary>Runs up to the given seconds, a second at a time, until the object has a child; its children then.</summary>
	static GameObject[] FirstChildren(string name, int seconds)
	{
		// Stops at the first second in which a child exists, so the result is the first spawn; it
		// is empty if nothing spawns within the limit.
		for (int i = 0; i < seconds && Children(name).Length == 0; i++) Do("wait 1");
		return Children(name);
	}

	[Fact]
	public void Start_spawns_the_saved_horse_and_startscreen_starts_the_run()
	{
		Start("Level1", ("car", 3));
		Do("wait 0.1");
		var master = Get<MasterPlayer>("Masterplayer");
		Assert.Equal("Horse3(Clone)", master.player.name);
		// Car 3 spawns the Horse3 clone, and the master object becomes the horse's child.
		Assert.Same(master.player.transform, master.transform.parent);
		Assert.Equal(Shown(0, 5), Panels(master));

		// startscreen swaps panels 0 and 5 for 1 and 6 and enables the horse's controls at once.
		Do("click Masterplayer startscreen");
		Assert.Equal(Shown(1, 6), Panels(master));
		Assert.True(master.player.GetComponent<HorseController>().enabled);
		Assert.True(master.player.GetComponent<ThirdPersonUserControl>().enabled && master.player.GetComponent<ThirdPersonCharacter>().enabled);
		// The get-ready second: at 0.9 s the second element is not scrolling yet. By 1.1 s an
		// interstitial has loaded, every element scrolls, panel 2 shows and State is 1.
		Do("wait 0.9");
		Assert.False(master.elements[1].GetComponent<ScrollingScript>().enabled);
		Assert.Contains("HandleInterstitialLoaded event received.", Do("wait 0.2"));
		Assert.True(master.elements.All(e => e.GetComponent<ScrollingScript>().enabled));
		Assert.Equal(Shown(1, 2, 6), Panels(master));
		Assert.True(master.Gamestart);
		Assert.Equal(1, State(master));
	}

	[Fact]
	public void Running_scores_by_speed_gallops_and_counts_coins()
	{
		var master = Run();
		int score = master.Score;
		Do("wait 1");
		// Running adds about 10 points a second.
		Assert.InRange(master.Score - score, 9, 11);
		float z = master.elements[1].transform.position.z;
		Do("click Masterplayer Galloping", "wait 1");
		Assert.Equal(2, State(master));
		// After one running and one galloping second the gain is about 30, so galloping scores
		// about 20 a second and moves the scrolled element about 20 units.
		Assert.InRange(master.Score - score, 28, 32);
		Assert.InRange(master.elements[1].transform.position.z - z, 19, 21);
		// run puts State back to 1, and each Addcoin adds one to the coin text.
		Do("click Masterplayer run", "click Masterplayer Addcoin", "click Masterplayer Addcoin");
		Assert.Equal((1, "2"), (State(master), Get<TextMesh>("Coin").text));
	}

	[Fact]
	public void Speed_bands_set_speedup_blur_and_the_enemy_generator()
	{
		var master = Run();
		var generator = Get<enemyGenerator>("EnemyGenerator");
		var blur = Get<MotionBlur>("MainCamera");
		(int, float, bool) Band(int score)
		{
			// speedup and bluramount are set to 10 before each call, so the results depend on the
			// score and the horse's flags alone.
			master.Score = score;
			master.speedup = 10;
			master.bluramount = 10;
			master.Speed_UP();
			return (generator.density, master.speedup, blur.enabled);
		}
		Assert.Equal((3, 1f, false), Band(100));
		Assert.Equal((4, 2f, false), Band(700));
		// Blur turns on from the 1200 band up; density rises by one per band, from 3 up to 9.
		Assert.Equal((5, 2f, true), Band(1200));
		Assert.Equal((6, 3f, true), Band(1700));
		Assert.Equal((7, 3f, true), Band(2500));
		Assert.Equal((8, 4f, true), Band(4000));
		Assert.Equal((9, 5f, true), Band(6000));
		Assert.Equal(0.6f, blur.blurAmount);
		master.player.GetComponent<HorseController>().Slow = true;
		// Slow forces the lowest band even at 6000.
		Assert.Equal((3, 1f, false), Band(6000));
		master.player.GetComponent<HorseController>().Slow = false;
		master.player.GetComponent<HorseController>().fast = true;
		// fast gives top density and blur even at 100, and speedup comes back as the 10 that Band
		// wrote.
		Assert.Equal((9, 10f, true), Band(100));
	}

	[Fact]
	public void Escape_pauses_and_escape_or_cancel_resumes()
	{
		var master = Run();
		Do("key Escape");
		// Pausing sets timeScale to 0, so a simulated second adds no score while only panel 4
		// shows.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(Shown(4), Panels(master));
		int score = master.Score;
		Do("wait 1");
		Assert.Equal(score, master.Score);
		Do("key Escape");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Shown(1, 2, 6), Panels(master));
		// Cancel resumes exactly as a second Escape does.
		Do("key Escape", "click Masterplayer cancel");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Shown(1, 2, 6), Panels(master));
	}

	[Fact]
	public void Death_offers_a_continue_that_coins_pay_for()
	{
		var master = Run(prefs: ("TotalCoin", 1500));
		var camera = Find("MainCamera").transform;
		var rest = camera.localPosition;
		// A shake moves the camera; the death below must put it back at rest.
		Get<CameraShake>("MainCamera").ShakeCamera(1, 5);
		Do("wait 0.1");
		Assert.NotEqual(rest, camera.localPosition);
		// Draining 100 stamina kills the horse: State 3, controls and AutoCam off, and every
		// scroll speed zero.
		Do("click Masterplayer update_slider -100");
		Assert.Equal((3, false, false), (State(master), master.player.GetComponent<HorseController>().enabled, Get<AutoCam>("MainCamera").enabled));
		Assert.Equal(rest, camera.localPosition);
		Assert.All(master.elements, e => Assert.Equal(new Vector3(0, 0, 0), e.GetComponent<ScrollingScript>().speed));
		Do("wait 1.4");
		// The continue panel appears between 1.4 and 1.6 s after death. Two Escapes leave it
		// showing, with time still stopped.
		Assert.False(Active("ContinuePanel"));
		Do("wait 0.2", "key Escape", "key Escape");
		Assert.Equal(Shown(7), Panels(master));
		Assert.Equal((0f, "Total Coins: 1500"), (Time.timeScale, Get<Text>("TotalCoins").text));
		Assert.True(Get<Button>("CoinButton").interactable && Get<Button>("AdButton").interactable);

		Do("click Masterplayer ContinueGameByCoin", "wait 0.6");
		Assert.Equal(Shown(1, 2, 6), Panels(master));
		// Continuing by coin costs 1000 (1500 goes to 500) and refills stamina and its slider to
		// 100.
		Assert.Equal((500, 1, 100), (Int("TotalCoin"), State(master), master.stamina));
		Assert.True(master.player.GetComponent<HorseController>().enabled && Get<AutoCam>("MainCamera").enabled);
		Assert.Equal(100f, Get<Slider>("Stamina").value);
	}

	[Fact]
	public void Continue_by_video_revives_without_coins_and_the_coin_button_needs_a_thousand()
	{
		var master = Run(prefs: ("TotalCoin", 999));
		Do("click Masterplayer update_slider -100", "wait 1.6");
		// 999 coins leave the coin button off, so a coin continue needs at least 1000.
		Assert.False(Get<Button>("CoinButton").interactable);
		Do("click Masterplayer ContinueByVideo", "wait 0.6");
		Assert.Equal(Shown(1, 2, 6), Panels(master));
		Assert.Equal((999, 1f), (Int("TotalCoin"), Time.timeScale));
	}

	[Fact]
	public void With_neither_coins_nor_an_ad_or_after_three_continues_death_ends_the_run()
	{
		var master = Run();
		// With no coins and no ad ready, death goes straight to game over (panel 3).
		Advertisement.ready = false;
		Do("click Masterplayer update_slider -100", "wait 1.6");
		Assert.Equal(Shown(3), Panels(master));

		master = Run();
		for (int i = 0; i < 3; i++) Do("click Masterplayer update_slider -100", "wait 1.6", "click Masterplayer ContinueByVideo", "wait 0.6");
		// After three continues by video, the fourth death shows game over at once, with no wait.
		Do("click Masterplayer update_slider -100");
		Assert.Equal(Shown(3), Panels(master));
	}

	[Fact]
	public void Game_over_banks_the_coins_once_and_saves_the_scores()
	{
		var master = Run(prefs: new[] { ("TotalCoin", (object)40), ("HighScore", 1000) });
		Do("wait 1", "click Masterplayer Addcoin", "click Masterplayer Addcoin");
		// Cancelling twice still banks the two coins only once (40 goes to 42). The lower score
		// leaves HighScore at 1000, and an interstitial opens.
		var output = Do("click Masterplayer CancelContinue", "click Masterplayer CancelContinue");
		Assert.Equal(Shown(3), Panels(master));
		Assert.Equal((42, master.Score, 1000), (Int("TotalCoin"), Int("Score"), Int("HighScore")));
		Assert.Equal(("Score: " + master.Score, "H!ghScore: 1000"), (Get<Text>("TotalScore").text, Get<Text>("HighScore").text));
		Assert.Contains("HandleInterstitialOpened event received", output);

		master = Run(prefs: ("HighScore", 5));
		Do("wait 1", "click Masterplayer CancelContinue");
		// A score above the saved 5 replaces the high score and its text.
		Assert.Equal((master.Score, "H!ghScore: " + master.Score), (Int("HighScore"), Get<Text>("HighScore").text));
	}

	[Fact]
	public void Enemies_spawn_only_while_the_game_runs_and_deleteall_clears_them()
	{
		Start("Level1", ("car", 1), ("VolumeLevel", 0.3f));
		Do("wait 10");
		// Nothing spawns during ten seconds before the start; the generator's own children keep
		// their renderers hidden.
		Assert.Empty(Children("Road"));
		Assert.All(Children("EnemyGenerator"), m => Assert.False(m.GetComponent<MeshRenderer>().enabled));
		Do("click Masterplayer startscreen");
		var enemies = FirstChildren("Road", 40);
		Assert.InRange(enemies.Length, 1, 3);
		Assert.All(enemies, e => Assert.Matches("^Enemy[0-2]\\(Clone\\)$", e.name));
		// One to three Enemy0 to Enemy2 clones spawn within 40 s, each with the saved volume of
		// 0.3.
		Assert.All(enemies, e => Assert.Equal(0.3f, e.GetComponent<AudioSource>().volume));
		Do("click EnemyGenerator deleteall", "wait 1.9");
		// An object tests true until it is destroyed. deleteall removes the enemies between 1.9
		// and 2.1 s after the click.
		Assert.All(enemies, e => Assert.True(e));
		Do("wait 0.2");
		Assert.All(enemies, e => Assert.False(e));
	}

	[Fact]
	public void Power_ups_follow_the_roll_stamina_and_score()
	{
		Run();
		var seen = Seen("Track", 30);
		Assert.NotEmpty(seen);
		Assert.All(seen, n => Assert.Matches("^PowerUp[0-4]\\(Clone\\)$", n));

		var master = Run();
		master.Score = 2000;
		master.stamina = 50;
		seen = Seen("Track", 30);
		// By default only PowerUp0 to PowerUp4 clones appear. With score 2000 and stamina 50 some
		// name sorts after "PowerUp5", as "PowerUp5(Clone)" does, being longer with that prefix.
		Assert.Contains(seen, n => n.CompareTo("PowerUp5") > 0);
	}

	[Fact]
	public void Remove_clears_what_left_the_view_and_empty_rows()
	{
		var master = Run();
		var enemy = (GameObject)Object.Instantiate(Get<enemyGenerator>("EnemyGenerator").prefab[0], new Vector3(0, 0, -30), Quaternion.identity);
		var power = (GameObject)Object.Instantiate(Get<powerups>("PowerUps").prefab[0], new Vector3(0, 0, -30), Quaternion.identity);
		Do("wait 1");
		var row = power.transform.GetChild(0).gameObject;
		Assert.True(enemy && row);
		enemy.transform.position = new Vector3(0, 0, 50);
		Object.Destroy(row.transform.GetChild(0).gameObject);
		Do("wait 1.1");
		// Destroying the row's first child gets the row removed within 1.1 s.
		Assert.False(row);
		Do("wait 1.8");
		Assert.True(enemy);
		Do("wait 0.2");
		// The enemy moved to z 50 is removed between 2.9 and 3.1 s after the move.
		Assert.False(enemy);
	}

	[Fact]
	public void Follower_keeps_its_z_at_the_masterplayer()
	{
		var master = Run();
		master.player.transform.position = new Vector3(0, 0, -7);
		Do("wait 0.1");
		// The sky keeps x 0 and y 50 and copies only the horse's z.
		Assert.Equal(new Vector3(0, 50, -7), Find("Sky").transform.position);
	}

	[Fact]
	public void Fps_text_shows_the_interval_average_in_its_band_colour()
	{
		Start("Level1", ("car", 1));
		var fps = Get<Text>("FPS");
		// Each batch of frames spans 0.5 s, so the text shows frames over time, e.g. 4 / 0.5 = 8
		// in red, 16 in yellow and 32 in green.
		for (int i = 0; i < 4; i++) Engine.Frame(0.125f);
		Assert.Equal(("8", Color.red), (fps.text, fps.color));
		for (int i = 0; i < 8; i++) Engine.Frame(0.0625f);
		Assert.Equal(("16", Color.yellow), (fps.text, fps.color));
		for (int i = 0; i < 16; i++) Engine.Frame(0.03125f);
		Assert.Equal(("32", Color.green), (fps.text, fps.color));
	}

	[Fact]
	public void Touch_area_hides_its_image_and_fills_a_quarter_of_its_parent()
	{
		Start("Level1", ("car", 1));
		Do("wait 0.1");
		Assert.False(Get<Image>("TouchArea").enabled);
		var area = (RectTransform)Find("TouchArea").transform;
		Do("click TouchArea ApplyPreset TopRight");
		// TopRight gives a 400 by 300 rect anchored at (1, 1), offset by minus half its size.
		Assert.Equal((400f, 300f, new Vector2(-200, -150), new Vector2(1, 1)), (area.rect.width, area.rect.height, area.anchoredPosition, area.anchorMin));
		Do("click TouchArea ApplyPreset BottomLeft", "click TouchArea ApplyPreset Choose");
		Assert.Equal((new Vector2(200, 150), new Vector2(0, 0)), (area.anchoredPosition, area.anchorMax));
		// Remap maps 5 from the range 0 to 10 onto 100 to 200, halfway, which is 150.
		Assert.Equal(150f, 5f.Remap(0, 10, 100, 200));
	}

	[Fact]
	public void Interstitial_shows_once_loaded_and_is_not_ready_otherwise()
	{
		Run();
		// The first show uses the interstitial loaded at the start; the second finds none until
		// RequestInterstitial loads another.
		Assert.Contains("HandleInterstitialClosed event received", Do("click Masterplayer ShowInterstitial"));
		Assert.Contains("Interstitial is not ready yet.", Do("click Masterplayer ShowInterstitial"));
		Assert.Contains("HandleInterstitialOpened event received", Do("click Masterplayer RequestInterstitial", "click Masterplayer ShowInterstitial"));
	}
}
