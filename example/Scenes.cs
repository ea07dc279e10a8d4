/*
 * Builds the three scenes in code. Register maps each scene name to a builder that Engine.Frame
 * runs when a load is pending. A builder creates objects with Obj or UI, places them with At,
 * hides them with Hidden or lifts templates out of the scene with Prefab, then fills the scripts'
 * public fields, so each field is set only after the object it points at exists. A new GameObject
 * joins Engine.objects as it is built, so all a builder makes belongs to the loaded scene unless
 * Prefab removes it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The three scenes, built in code with the objects, names, tags, children and wiring that the scripts look
/// up. Art is a blank placeholder; prefabs are kept out of the scene.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Engine.Frame indexes this dictionary with the pending scene name, so a name not
		// registered here throws KeyNotFoundException at load.
		Engine.scenes["Splash"] = Splash;
		Engine.scenes["Menu"] = Menu;
		Engine.scenes["Level1"] = Level1;
	}

	static GameObject Obj(string name, GameObject parent = null, params Type[] types)
	{
		var g = new GameObject(name, types);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	static GameObject UI(string name, GameObject parent, params Type[] types) => Obj(name, parent, types.Append(typeof(RectTransform)).ToArray());

	static GameObject At(GameObject g, float x, float y, float z)
	{
		// This sets the world position. Under a parent, Transform turns it into a local position
		// against the parent's pose at this moment, so turning the parent later moves the child.
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static GameObject Hidden(GameObject g)
	{
		// Engine.Frame only wakes components on objects active in the hierarchy, so everything
		// under a hidden object gets no Awake or Start until it is shown; SetActive sends
		// OnDisable only to awake components, and none are awake yet.
		g.SetActive(false);
		return g;
	}

	/// <summary>Takes the object and its children out of the scene, as an asset to Instantiate.</summary>
	static GameObject Prefab(GameObject g)
	{
		// Matching on the root drops the object and all its descendants from the scene list, while
		// they stay usable as Instantiate originals. Call it only on an object without a parent: a
		// child's root is another object, so nothing would be removed.
		Engine.objects.RemoveAll(o => o.transform.root == g.transform);
		return g;
	}

	static void Splash()
	{
		var splash = Obj("Splash").AddComponent<Splash>();
		splash.loader = splash.gameObject.AddComponent<bl_SceneLoader>();
		splash.loadingTexture = new Texture();
		Obj("LoadingScreen").AddComponent<LoadingScreen>();
	}

	// Canvases: 0 main menu, 1 car selection, 2 level selection, 3 quit warning, 4 store; camera mount i for each.
	static void Menu()
	{
		var camera = Obj("MenuCamera", null, typeof(Camera));
		camera.tag = "MainCamera";
		var fly = camera.AddComponent<Flying_Camera>();
		// Mount i stands at (10i, 2, -10), from Mount0 at (0, 2, -10) to Mount4 at (40, 2, -10).
		fly.alltarget = Enumerable.Range(0, 5).Select(i => At(Obj("Mount" + i), i * 10, 2, -10).transform).ToArray();
		fly.allcanvas = new[] { "MainMenu", "CarSelection", "LevelSelection", "QuitWarning", "Store" }.Select(n => Hidden(UI(n, null, typeof(Animator)))).ToArray();
		var click = Obj("ClickSound", null, typeof(AudioSource)).GetComponent<AudioSource>();
		var manager = Obj("GameManager").AddComponent<GameManager>();
		manager.flyingCamera = fly;
		manager.bttn = click;
		// anim[i] is the Animator of allcanvas[i], read back after the canvases exist.
		manager.anim = fly.allcanvas.Select(c => c.GetComponent<Animator>()).ToArray();

		var main = fly.allcanvas[0].AddComponent<MainMenuBttn_Click>();
		main.MainAnim = main.GetComponent<Animator>();
		main.soudnBttn = UI("SoundButton", main.gameObject, typeof(Image), typeof(Button)).GetComponent<Image>();
		main.soundBttnTexture = new[] { new Sprite { name = "SoundOn" }, new Sprite { name = "SoundOff" } };
		main.bttn = click;
		main.bg = Obj("Music", null, typeof(AudioSource));
		main.bg.GetComponent<AudioSource>().enabled = false;
		main.flyingCamera = fly;

		var canvas = fly.allcanvas[1];
		var cars = canvas.AddComponent<CarSelection>();
		cars.anim = canvas.GetComponent<Animator>();
		cars.bttn = click;
		cars.flyingCamera = fly;
		cars.loadingTexture = new Texture();
		cars.players = new[] { "1", "2", "3", "4", "5" };
		cars.playername = UI("CarName", canvas, typeof(Text)).GetComponent<Text>();
		cars.TotalCoin = UI("Coins", canvas, typeof(Text)).GetComponent<Text>();
		// The Text itself is active, but its panel is hidden, so it stays out of the active
		// hierarchy until the panel is shown.
		cars.insufficient = UI("Insufficient", Hidden(UI("InsufficientPanel", canvas)), typeof(Text)).GetComponent<Text>();
		cars.lockIcon = new[] { UI("Lock", canvas, typeof(Image)).GetComponent<Image>() };
		cars.buy = UI("Buy", canvas, typeof(Button)).GetComponent<Button>();
		cars.BuyText = new[] { UI("BuyText", cars.buy.gameObject, typeof(Text)) };
		cars.CostText = new[] { UI("Cost", UI("Price", canvas), typeof(Text)) };
		cars.drive = UI("Drive", canvas, typeof(Button)).GetComponent<Button>();
		UI("Prev", canvas, typeof(Button));
		UI("Next", canvas, typeof(Button));
		cars.storePanel = UI("StorePanel", canvas);
		cars.specs = new[] { "Speed", "Handling", "Grip" }.Select(n => UI(n, canvas, typeof(Image)).GetComponent<Image>()).ToArray();
		// Model i sits at (10 + 5i, 0, 0) and View i stands 2 higher and 8 nearer. For example, i
		// = 1 gives (15, 0, 0) and (15, 2, -8).
		cars.player = Enumerable.Range(1, 5).Select(i => At(Obj("Model" + i), 10 + i * 5, 0, 0)).ToArray();
		cars.VS_shift_tar = Enumerable.Range(1, 5).Select(i => At(Obj("View" + i), 10 + i * 5, 2, -8)).ToArray();
		cars.VS_shiftpos = fly.alltarget[1].gameObject;
		cars.OriginalVS_Pos = At(Obj("ViewOrigin"), 10, 2, -10);

		canvas = fly.allcanvas[2];
		var levels = canvas.AddComponent<LevelSelection>();
		levels.anim = canvas.GetComponent<Animator>();
		levels.flyingCamera = fly;
		levels.next = UI("NextPage", canvas, typeof(Button));
		levels.prev = UI("PrevPage", canvas, typeof(Button));
		levels.btnContainer = UI("Levels", canvas, typeof(Image)).GetComponent<Image>();
		for (int i = 1; i <= 20; i++)
		{
			var button = UI(i + "_Mission", levels.btnContainer.gameObject, typeof(Button));
			UI("Label", button, typeof(Text));
			var stars = UI("Stars", button);
			for (int j = 1; j <= 3; j++) Hidden(UI("Star" + j, stars, typeof(Image)));
		}
	}

	// UIHandler panels: 0 start, 1 stamina bar, 2 score and coins, 3 game over, 4 pause, 5 controls,
	// 6 get ready, 7 continue (buttons: 0 by coins, 1 by video).
	static void Level1()
	{
		var master = Obj("Masterplayer", null, typeof(AudioSource), typeof(UIHandler), typeof(soundControll), typeof(AD));
		var player = master.AddComponent<MasterPlayer>();
		// At runs while Masterplayer still has no rotation, so the camera's local position is (0,
		// 3, -6); the half turn about y set next carries it to world (0, 3, 6).
		player.camera = At(Obj("MainCamera", master, typeof(Camera), typeof(CameraShake), typeof(AutoCam), typeof(MotionBlur)), 0, 3, -6);
		master.transform.rotation = new Quaternion(0, 1, 0, 0);//runs towards -z, the camera behind at z 6
		player.camera.tag = "MainCamera";
		player.loadingTexture = new Texture();
		player.collisioneffect = Prefab(Obj("CollisionEffect"));
		// The collision effect and the five horses leave the scene as templates, so a search by
		// the Player tag finds only instantiated copies.
		player.playerarray = Enumerable.Range(1, 5).Select(i => Prefab(Horse(i))).ToArray();
		player.elements = new[] { "Hills", "Road", "Track" }.Select(n => Obj(n, null, typeof(ScrollingScript))).ToArray();
		foreach (var e in player.elements) e.GetComponent<ScrollingScript>().enabled = false;

		var canvas = UI("Canvas", null);
		var ui = master.GetComponent<UIHandler>();
		ui.UI = new[] { "StartPanel", "StaminaPanel", "ScorePanel", "GameOverPanel", "PausePanel", "ControlsPanel", "GetReadyPanel", "ContinuePanel" }
			.Select(n => Hidden(UI(n, canvas))).ToArray();
		UI("Stamina", ui.UI[1], typeof(Slider));
		Obj("Score", ui.UI[2], typeof(TextMesh));
		Obj("Coin", ui.UI[2], typeof(TextMesh));
		player.speedchange = UI("SpeedChange", ui.UI[2], typeof(Slider)).GetComponent<Slider>();
		player.Godmode = UI("Godmode", ui.UI[2], typeof(Image)).GetComponent<Image>();
		UI("TotalScore", ui.UI[3], typeof(Text));
		UI("HighScore", ui.UI[3], typeof(Text));
		var buttons = UI("Buttons", ui.UI[7]);
		UI("CoinButton", buttons, typeof(Button));
		UI("AdButton", buttons, typeof(Button));
		UI("TotalCoins", ui.UI[7], typeof(Text));
		UI("FPS", canvas, typeof(Text)).AddComponent<HUDFPS>();
		var touch = UI("TouchCanvas", null);
		((RectTransform)touch.transform).sizeDelta = new Vector2(800, 600);
		UI("TouchArea", touch, typeof(Image)).AddComponent<ETCArea>().show = false;

		var enemies = Obj("EnemyGenerator").AddComponent<enemyGenerator>();
		enemies.enemyparent = player.elements[1];
		enemies.prefab = Enumerable.Range(0, 3).Select(i => Prefab(Enemy(i))).ToArray();
		var powers = Obj("PowerUps").AddComponent<powerups>();
		powers.pArent = player.elements[2];
		powers.prefab = Enumerable.Range(0, 9).Select(i => Prefab(PowerUp(i))).ToArray();
		// Each generator gets three markers at z -60. Enemy markers sit on the ground at x -4, 0
		// and 4; power-up markers sit 2 to the right and 1 up, so x = -4 also gives one at (-2, 1,
		// -60).
		foreach (var x in new[] { -4, 0, 4 })
		{
			At(Obj("Marker", enemies.gameObject, typeof(MeshRenderer)), x, 0, -60);
			At(Obj("Marker", powers.gameObject, typeof(MeshRenderer)), x + 2, 1, -60);
		}
		At(Obj("Sky"), 0, 50, 200).AddComponent<FollowMasterplayer>();
	}

	static GameObject Horse(int i)
	{
		var horse = Obj("Horse" + i, null, typeof(Animator), typeof(ThirdPersonUserControl), typeof(ThirdPersonCharacter), typeof(HorseController));
		horse.tag = "Player";
		// Every Behaviour but the Animator is switched off, and MemberwiseClone copies enabled, so
		// each instantiated horse also starts with its controls off.
		foreach (var b in horse.GetComponents<Behaviour>().Where(b => !(b is Animator))) b.enabled = false;
		return horse;
	}

	// Its mesh leaves the camera's view and Remove destroys the enemy.
	static GameObject Enemy(int i)
	{
		var enemy = Obj("Enemy" + i, null, typeof(AudioSource));
		Obj("Mesh", Obj("Body", enemy, typeof(AudioSource)), typeof(MeshRenderer), typeof(Remove));
		return enemy;
	}

	// A row of one pickup: Remove destroys the power-up once out of view, and the row once it is empty.
	static GameObject PowerUp(int i)
	{
		var power = Obj("PowerUp" + i);
		var row = Obj("Row", power);
		// The row's Remove points nochild at the row itself, while the Pickup's Remove is left as
		// created.
		row.AddComponent<Remove>().nochild = row;
		Obj("Pickup", row, typeof(MeshRenderer), typeof(Remove));
		return power;
	}
}
