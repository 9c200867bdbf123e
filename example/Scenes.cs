// The host's part of the game: builds in code the objects that the scripts expect, as the menu
// (build index 0) and game (build index 1) scenes would hold them. No art: sprites and clips are
// names only.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	/// <summary>The game scene's LevelManager.gameControll, which Unity's scene would hold.</summary>
	static LevelManager.Controll controls;

	/// <summary>
	/// The choice is kept in a static field because Game runs later, on each load of build index 1,
	/// and reads it there.
	/// </summary>
	public static void Register(LevelManager.Controll gameControll = LevelManager.Controll.dualJoystick)
	{
		controls = gameControll;
		Host.RegisterScene(0, Menu);
		Host.RegisterScene(1, Game);
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Children made under a hidden object stay inactive in the hierarchy until it is turned on.
	/// </summary>
	static GameObject Hidden(string name, GameObject parent = null)
	{
		GameObject go = Make(name, parent);
		go.SetActive(false);
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent)
	{
		UISprite sprite = Make(name, parent).AddComponent<UISprite>();
		// The sprite is named after its object, e.g. "Page1", so Show prints that name.
		sprite.spriteName = name;
		return sprite;
	}

	/// <summary>A button whose click runs the handler, as an NGUI button set up in the editor.</summary>
	static GameObject Button(string name, GameObject parent, MonoBehaviour target, string method)
	{
		GameObject go = Make(name, parent);
		// The click calls the method with this name on the target, so the name must match a public
		// method of the target's script.
		go.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
		go.AddComponent<BoxCollider2D>();
		return go;
	}

	/// <summary>
	/// Both scenes start with this camera and AudioManager, built before the objects of the scene
	/// itself.
	/// </summary>
	static void Common()
	{
		GameObject cameraObject = Make("Main Camera", null, 0, 0, -20);
		// Camera.main finds the camera by this tag.
		cameraObject.tag = "MainCamera";
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 10;
		cameraObject.AddComponent<CamerScaleForDevice>();

		GameObject audio = Make("AudioManager");
		AudioManager manager = audio.AddComponent<AudioManager>();
		manager.levelFinished = new AudioClip("levelFinished");
		manager.normalShipShoot = new AudioClip("normalShipShoot");
		manager.mineShipShoot = new AudioClip("mineShipShoot");
		manager.sniperShipShoot = new AudioClip("sniperShipShoot");
		manager.teleportShipShoot = new AudioClip("teleportShipShoot");
		manager.shipHit = new AudioClip("shipHit");
		manager.shipHit2 = new AudioClip("shipHit2");
		manager.explosionDeath = new AudioClip("explosionDeath");
		manager.explosionDeath2 = new AudioClip("explosionDeath2");
		manager.powerUpPlus = new AudioClip("powerUpPlus");
		manager.powerUpMinus = new AudioClip("powerUpMinus");
		manager.powerUpShield = new AudioClip("powerUpShield");
		// The sliders and sources are children of AudioManager, so "slider EffectsSlider 0.5"
		// reaches them by name.
		manager.effectsSlider = Make("EffectsSlider", audio).AddComponent<UISlider>();
		manager.musicSlider = Make("MusicSlider", audio).AddComponent<UISlider>();
		manager.music = Make("Music", audio).AddComponent<AudioSource>();
		manager.music.clip = new AudioClip("music");
		manager.movement = Make("Movement", audio).AddComponent<AudioSource>();
		manager.movement.clip = new AudioClip("movement");
	}

	static void Menu()
	{
		Common();
		Make("GameType").AddComponent<GameType>();

		MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
		// The button names match MainMenu's methods: Easy, Medium, Hard, Campaign and Survival.
		Button("Easy", menu.gameObject, menu, "Easy");
		Button("Medium", menu.gameObject, menu, "Medium");
		Button("Hard", menu.gameObject, menu, "Hard");
		Button("Campaign", menu.gameObject, menu, "Campaign");
		Button("Survival", menu.gameObject, menu, "Survival");

		// Seven hidden layouts, one for each screen shape, named e.g. "Layout1.33".
		AspectRatioManager ratio = Make("AspectRatioManager").AddComponent<AspectRatioManager>();
		ratio.debug = Label("Debug", ratio.gameObject);
		ratio.one = Layout("1.33", ratio.gameObject);
		ratio.two = Layout("1.5", ratio.gameObject);
		ratio.three = Layout("1.6", ratio.gameObject);
		ratio.four = Layout("1.67", ratio.gameObject);
		ratio.five = Layout("1.7", ratio.gameObject);
		ratio.six = Layout("1.77", ratio.gameObject);
		ratio.seven = Layout("1.78", ratio.gameObject);

		// The tutorial starts hidden; MainMenu.StartGame turns it on through menu.tutorial until
		// the tutorial is marked done.
		GameObject tutorialObject = Hidden("Tutorial");
		Tutorial tutorial = tutorialObject.AddComponent<Tutorial>();
		// currentSelected 1 matches the state left below, where only Page1 stays active and pages
		// 2 to 7 are hidden.
		tutorial.currentSelected = 1;
		tutorial.sprite1 = Sprite("Page1", tutorialObject);
		tutorial.sprite2 = Sprite("Page2", tutorialObject);
		tutorial.sprite3 = Sprite("Page3", tutorialObject);
		tutorial.sprite4 = Sprite("Page4", tutorialObject);
		tutorial.sprite5 = Sprite("Page5", tutorialObject);
		tutorial.sprite6 = Sprite("Page6", tutorialObject);
		tutorial.sprite7 = Sprite("Page7", tutorialObject);
		foreach (UISprite page in new[] { tutorial.sprite2, tutorial.sprite3, tutorial.sprite4, tutorial.sprite5, tutorial.sprite6, tutorial.sprite7 })
			page.gameObject.SetActive(false);
		tutorial.info = Label("Info", tutorialObject, "Swipe to read on");
		// The start button stays hidden until the tutorial turns it on.
		tutorial.start = Button("StartButton", tutorialObject, tutorial, "StartGame");
		tutorial.start.SetActive(false);
		tutorial.loadingScreen = Hidden("LoadingScreen", tutorialObject);
		Button("NextPage", tutorialObject, tutorial, "Next").AddComponent<ButtonBehaviour>();
		menu.tutorial = tutorialObject;
	}

	/// <summary>A layout for one screen shape, hidden until AspectRatioManager turns it on.</summary>
	static GameObject Layout(string ratio, GameObject parent)
	{
		// Builds one LevelButtons for each level from 1 to Consts.hardCampaignFinished, so list
		// index i holds level i + 1, as MainMenu.FillLevelButtons expects.
		GameObject layout = Hidden("Layout" + ratio, parent);
		UIMenuContainer container = layout.AddComponent<UIMenuContainer>();
		container.levelButtons = new List<LevelButtons>();
		for (int level = 1; level <= Consts.hardCampaignFinished; level++)
		{
			GameObject go = Make("Level" + level, layout);
			// The label is made first, so it is child 0 of the level object, which is where
			// FillLevelButtons reads the level number.
			Label("Label", go);
			LevelButtons button = go.AddComponent<LevelButtons>();
			button.star1Empty = Sprite("Star1Empty", go);
			button.star1Full = Sprite("Star1Full", go);
			button.star2Empty = Sprite("Star2Empty", go);
			button.star2Full = Sprite("Star2Full", go);
			button.star3Empty = Sprite("Star3Empty", go);
			button.star3Full = Sprite("Star3Full", go);
			button.checkPointFlag = Sprite("CheckPointFlag", go);
			container.levelButtons.Add(button);
		}
		return layout;
	}

	static void Game()
	{
		Common();

		LevelManager level = Make("LevelManager").AddComponent<LevelManager>();
		// The choice passed to Register reaches LevelManager here.
		level.gameControll = controls;
		level.projectilesPoolObject = Make("Projectiles");
		level.bonusesPoolObject = Make("Bonuses");
		level.joysticks = Make("Joysticks");
		// The horizontal stick sits at -12, -7 and the vertical one at 12, -7; the single stick
		// mode uses only the horizontal one.
		EasyJoystick rightLeft = Make("RightLeftJoystick", level.joysticks, -12, -7).AddComponent<EasyJoystick>();
		EasyJoystick upDown = Make("UpDownJoystick", level.joysticks, 12, -7).AddComponent<EasyJoystick>();

		GameObject prefabs = Make("Prefabs");
		GameObject projectile = Make("Projectile", prefabs);
		// The projectile is tagged Enemy and the bonus Bonus, and each gets a collider.
		projectile.tag = "Enemy";
		projectile.AddComponent<tk2dSprite>();
		projectile.AddComponent<tk2dSpriteAnimator>();
		projectile.AddComponent<CircleCollider2D>().radius = 0.3f;
		projectile.AddComponent<ProjectileStats>();
		Make("Trail1", projectile).AddComponent<TrailRenderer>();
		Make("Trail2", projectile).AddComponent<TrailRenderer>();
		GameObject bonus = Make("Bonus", prefabs);
		bonus.tag = "Bonus";
		bonus.AddComponent<tk2dSprite>();
		bonus.AddComponent<tk2dSpriteAnimator>();
		bonus.AddComponent<BoxCollider2D>();
		bonus.AddComponent<BonusClass>();
		GameObject trailPoint = Make("TrailPoint", prefabs);
		trailPoint.AddComponent<tk2dSprite>();
		trailPoint.AddComponent<TrailPoint>().scale = 1;

		ShipManager ships = Make("ShipManager").AddComponent<ShipManager>();
		// The last argument picks the aiming: blue, green and yellow get a turret with
		// FollowPlayer, while brown and purple get SpriteFollow on the ship.
		ships.blueShip = Ship<BlueShip>("BlueShip", prefabs, projectile, bonus, true);
		ships.greenShip = Ship<GreenShip>("GreenShip", prefabs, projectile, bonus, true);
		ships.brownShip = Ship<BrownShip>("BrownShip", prefabs, projectile, bonus, false);
		ships.purpleShip = Ship<PurpleShip>("PurpleShip", prefabs, projectile, bonus, false);
		ships.yellowShip = Ship<YellowShip>("YellowShip", prefabs, projectile, bonus, true);
		// Child 0 of the root is Ship and child 0 of Ship is Turret; ShootingPoint is already the
		// turret's child 0, so GunPoint1 and GunPoint2 become children 1 and 2.
		GameObject yellowTurret = ships.yellowShip.transform.GetChild(0).GetChild(0).gameObject;
		Make("GunPoint1", yellowTurret, -0.5f, -1);
		Make("GunPoint2", yellowTurret, 0.5f, -1);
		// Called only once every prefab and its children are built, including the yellow ship's
		// gun points.
		Host.Prefab(prefabs);

		GameObject hud = Make("HUD");
		// The player's z of -10 is the z that ShipManager gives the ships and their points.
		GameObject player = Make("Player", null, 0, 0, -10);
		DualJoystickMovement dual = player.AddComponent<DualJoystickMovement>();
		dual.rightLeftJoystick = rightLeft;
		dual.upDownJoystick = upDown;
		// Both movement scripts share the horizontal stick; DualJoystickMovement.Update returns at
		// once unless the dual stick mode is chosen.
		player.AddComponent<SingleJoystickMovement>().joystick = rightLeft;
		PlayerStats stats = player.AddComponent<PlayerStats>();
		// A triangle pointing up; LevelManager.UnregisterObject ends a level only while this
		// collider is enabled.
		player.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(0, 1), new Vector2(0.8f, -0.8f), new Vector2(-0.8f, -0.8f) };
		TrailMaker trail = player.AddComponent<TrailMaker>();
		trail.template = trailPoint;
		trail.beetweenPointsDistance = 0.5f;
		trail.lifeTime = 0.5f;
		GameObject playerSprite = Make("PlayerSprite", player);
		playerSprite.AddComponent<tk2dSprite>();
		playerSprite.AddComponent<tk2dSpriteAnimator>();
		stats.glow = Make("Glow", player);
		// The shield starts hidden.
		stats.invulnerableObject = Hidden("Shield", player);
		stats.invulnerableObject.AddComponent<tk2dSpriteAnimator>();
		stats.hpLabel = Make("HealthBar", hud).AddComponent<UISlider>();
		stats.scoreLabel = Label("Score", hud);
		stats.bonusLabel = Label("Combo", hud);
		stats.currentLevelLabel = Label("Level", hud);
		// LP_Gems writes the gem count on the Currency label through PlayerStats.instance.
		stats.currentCurrencyLabel = Label("Currency", hud);

		FrameCounter counter = Make("FrameCounter").AddComponent<FrameCounter>();
		counter.fps = Label("Fps", counter.gameObject);
		counter.drops = Label("Drops", counter.gameObject);

		// The background at z 10 and the environment at z 5 lie further from the camera at -20
		// than the player at -10.
		GameObject background = Make("Background", null, 0, 0, 10);
		background.AddComponent<SpriteRenderer>();
		Background backgroundScript = background.AddComponent<Background>();
		backgroundScript.background1 = new Sprite("background1");
		backgroundScript.background2 = new Sprite("background2");
		GameObject environment = Make("EnvironmentController", null, 0, 0, 5);
		environment.AddComponent<EnvironmentController>();
		Make("Decoration", environment, 6, 4).AddComponent<Environment>();

		GameObject adsObject = Make("AdsManager");
		// AdColony is the only messager in the ads manager's list, and it also holds the gems and
		// ads managers.
		LP_AdsManager ads = adsObject.AddComponent<LP_AdsManager>();
		LP_Gems gems = Make("Gems").AddComponent<LP_Gems>();
		LP_AdColony adColony = Make("AdColony").AddComponent<LP_AdColony>();
		adColony.version = "1.0";
		adColony.androidAppId = "app";
		adColony.androidZone1 = "zone1";
		adColony.androidZone2 = "zone2";
		adColony.androidv4vc = "v4vc";
		adColony.gemsManager = gems;
		adColony.adsManager = ads;
		ads.adMessagers = new List<LP_AdsMessager> { adColony };
		// The offer panel calls Accept or Decline, and the done panel calls Close; both start
		// hidden and carry an AdValue label.
		adColony.AdInterface = AdPanel("AdOffer");
		LP_InterfataReclama offer = adColony.AdInterface.GetComponent<LP_InterfataReclama>();
		Button("AcceptAd", adColony.AdInterface, offer, "Accept");
		Button("DeclineAd", adColony.AdInterface, offer, "Decline");
		adColony.AdInterfaceDone = AdPanel("AdDone");
		Button("CloseAd", adColony.AdInterfaceDone, adColony.AdInterfaceDone.GetComponent<LP_InterfataReclama>(), "Close");
		GameAds gameAds = Make("GameAds").AddComponent<GameAds>();
		gameAds.adsManager = ads;
		gameAds.gemManager = gems;
		Button("RunAd", gameAds.gameObject, gameAds, "RunAd");
		Button("RunIncentiveAd", gameAds.gameObject, gameAds, "RunIncentiveAd");
		Button("ShowIncentiveAd", adsObject, ads, "ShowIncentiveAdLogic");
		level.adsManager = ads;
		level.gemsManager = gems;
		// The hidden button gets its own UIButton that runs RunIncentiveAd, while its
		// ContinueButton child calls LevelManager.Continue; LevelManager.GameOver turns it on.
		level.watchAdButton = Hidden("WatchAdButton", hud);
		level.watchAdButton.AddComponent<UIButton>().onClick.Add(new EventDelegate(gameAds, "RunIncentiveAd"));
		Button("ContinueButton", level.watchAdButton, level, "Continue");

		// LevelFinished shows this panel in the campaign, and NextLevel hides it.
		level.nextLevelCampaignPanel = Hidden("NextLevelPanel", hud);
		Button("NextLevelButton", level.nextLevelCampaignPanel, level, "NextLevel");
		EndLevelStars stars = Make("EndLevelStars", hud).AddComponent<EndLevelStars>();
		// The star objects are children of the panel rather than of EndLevelStars, so they show
		// and hide with the panel.
		stars.star1Full = Make("Star1Full", level.nextLevelCampaignPanel);
		stars.star1Empty = Make("Star1Empty", level.nextLevelCampaignPanel);
		stars.star2Full = Make("Star2Full", level.nextLevelCampaignPanel);
		stars.star2Empty = Make("Star2Empty", level.nextLevelCampaignPanel);
		stars.star3Full = Make("Star3Full", level.nextLevelCampaignPanel);
		stars.star3Empty = Make("Star3Empty", level.nextLevelCampaignPanel);

		GameObject sceneObject = Make("SceneObject");
		sceneObject.AddComponent<CSVStreamReader>();
		// Show prints TestCSV's testString, testfloat and testArray for this object.
		sceneObject.AddComponent<TestCSV>();
		sceneObject.AddComponent<ExampleUseCsvSR>();
	}

	/// <summary>
	/// A ship prefab: a root that the ship's scripts move, with the ship as child 0 and its turret,
	/// holding the shooting point, as the ship's child 0.
	/// </summary>
	static GameObject Ship<T>(string name, GameObject prefabs, GameObject projectile, GameObject bonus, bool turretAims) where T : MonoBehaviour
	{
		// The root is what ShipManager places, pools and registers, and the ship with its scripts
		// is child 0.
		GameObject root = Make(name, prefabs);
		GameObject ship = Make("Ship", root);
		ship.AddComponent<tk2dSprite>();
		ship.AddComponent<tk2dSpriteAnimator>();
		ship.AddComponent<BoxCollider2D>();
		ShipStats stats = ship.AddComponent<ShipStats>();
		stats.projectile = projectile;
		stats.bonus = bonus;
		ship.AddComponent<T>();
		GameObject turret = Make("Turret", ship);
		turret.AddComponent<tk2dSprite>();
		turret.AddComponent<tk2dSpriteAnimator>();
		Make("ShootingPoint", turret, 0, -1);
		if (turretAims)
			turret.AddComponent<FollowPlayer>();
		else
			ship.AddComponent<SpriteFollow>();
		return root;
	}

	static GameObject AdPanel(string name)
	{
		// The panel starts hidden, and its AdValue label is given to the panel's script.
		GameObject panel = Hidden(name);
		LP_InterfataReclama reclama = panel.AddComponent<LP_InterfataReclama>();
		reclama.adValue = Label("AdValue", panel);
		return panel;
	}
}
