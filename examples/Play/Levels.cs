// Does Unity's part for the game: builds level 0 (menu), 1 (game) and 2 (scores) in code from the
// game's own classes with the values a scene would hold, presses the buttons by name and tells
// what the screen would show.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays Unity's scene loader for the game. Each Build method fills the scene with the objects and
/// values a scene file would hold, and the static fields below keep the parts that Press and Status
/// read.
/// </summary>
public static class Levels
{
	// Frames that each input command runs, the input in the first.
	public const int Settle = 10;
	public static UIWidget menuWidget, userWidget, bannerWidget;
	public static ScoreButton scoreButton;
	public static UILabel distanceLabel, scoreLabel;
	public static GameObject goLabel;
	public static TutorialScript tutorial;
	public static Rating rating;

	public static void Register()
	{
		// The index is the level number that Press and Status compare with
		// Application.loadedLevel: 0 menu, 1 game, 2 scores.
		Host.levels[0] = BuildMenu;
		Host.levels[1] = BuildGame;
		Host.levels[2] = BuildScores;
	}

	/// <summary>
	/// The parent is set before localPosition because setting the parent keeps the world position.
	/// Written afterwards, x, y and z are offsets from the parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Make(string name, GameObject parent = null) { return Make(name, parent, 0, 0, 0); }

	/// <summary>
	/// The active flag is set before AddComponent, which wakes the component at once, so a hidden
	/// label is already inactive when it wakes.
	/// </summary>
	static T Label<T>(string name, GameObject parent, bool active = true) where T : Component, new()
	{
		GameObject go = Make(name, parent);
		go.SetActive(active);
		return go.AddComponent<T>();
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Clones copy the tag, so the tag given here is the one every instance carries. Status, for
	/// example, finds the runner clone by "Player".
	/// </summary>
	static GameObject Prefab(GameObject go, string tag)
	{
		go.tag = tag;
		Host.Prefab(go);
		return go;
	}

	static AnimationClip Clip(Animation anim, string name, float length, WrapMode mode)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length, wrapMode = mode };
		anim.AddClip(clip, name);
		return clip;
	}

	static void BuildMenu()
	{
		// The lost panel and its record label both start hidden. Status reports the record only
		// while both are active in the hierarchy.
		NGameMenu flow = Make("NGameMenu").AddComponent<NGameMenu>();
		flow.lostPanel = Make("LostPanel", flow.gameObject);
		flow.lostPanel.SetActive(false);
		flow.recordLabel = Label<UILabel>("RecordLabel", flow.lostPanel, false);

		UIRoot root = Make("UIRoot").AddComponent<UIRoot>();
		// BannerSetup is added, and woken, before any of its widgets exist. Its fields are only
		// complete after the three assignments below.
		menuWidget = root.gameObject.AddComponent<BannerSetup>().menuWidget = Label<UIWidget>("MenuWidget", root.gameObject);
		menuWidget.gameObject.AddComponent<NMenu>();
		scoreButton = Label<ScoreButton>("ScoreButton", menuWidget.gameObject);
		scoreButton.scoreButton = Make("Loading", scoreButton.gameObject);
		userWidget = Label<UIWidget>("UserWidget", root.gameObject);
		bannerWidget = Label<UIWidget>("BannerWidget", root.gameObject);
		BannerSetup banner = root.GetComponent<BannerSetup>();
		banner.userWidget = userWidget;
		banner.bannerWidget = bannerWidget;
		banner.uiRoot = root;

		GameObject shop = Make("CharactersMagaz");
		shop.AddComponent<CharactersMagaz>();
		Label<MenuCharacter>("MenuCharacter", shop);
		Make("ClearPlayerPrefs").AddComponent<ClearPlayerPrefs>().Clear = false;
	}

	static void BuildGame()
	{
		SoundPlayer sound = Make("SoundPlayer").AddComponent<SoundPlayer>();
		sound.gameObject.AddComponent<AudioSource>();
		foreach (string name in new[] { "slide", "bonus", "jump", "loose" })
			sound.clips.Add(new AudioClip { name = name });
		goLabel = Label<UILabel>("GoLabel", null).gameObject;
		goLabel.tag = "GoLabel";

		CharFabric fabric = Make("CharFabric").AddComponent<CharFabric>();
		distanceLabel = fabric.DistanceLabel = Label<UILabel>("DistanceLabel", fabric.gameObject);
		scoreLabel = fabric.scoreLabel = Label<UILabel>("ScoreLabel", fabric.gameObject);
		fabric.prefubs = new[] { BuildRunner() };

		// The "MainCamera" tag is what Camera.main looks up.
		GameObject cam = Make("Main Camera", null, 0, 6, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		RunnerFollowingCamera follow = fabric.cam = cam.AddComponent<RunnerFollowingCamera>();
		follow.TrackNumber = 1;
		CameraShake shake = cam.AddComponent<CameraShake>();
		shake.ShakedObject = Make("ShakePivot", cam).transform;
		shake.shakecoef = 0.01f;
		cam.AddComponent<Clicker>().speed = 5;

		tutorial = Make("Tutorial").AddComponent<TutorialScript>();
		tutorial.tag = "Tutorial";
		tutorial.runnerspeed = 8;
		GameObject ui = tutorial.gameObject;
		tutorial.SpriteRight = Label<UISprite>("SwipeRight", ui, false).gameObject;
		tutorial.SpriteLeft = Label<UISprite>("SwipeLeft", ui, false).gameObject;
		tutorial.SpriteUp = Label<UISprite>("SwipeUp", ui, false).gameObject;
		tutorial.SpriteDown = Label<UISprite>("SwipeDown", ui, false).gameObject;
		tutorial.skiptutorialGO = Label<UISprite>("Skip", ui, false).gameObject;
		// The trigger boxes lie across the road one after another, inside the first two segments.
		tutorial.RightTutorialGO = Trigger<RightTutorial>(3);
		tutorial.LeftTutorialGO = Trigger<LeftTutorial>(6);
		tutorial.UpTutorialGO = Trigger<UpTutorial>(9);
		tutorial.DownTutorialGO = Trigger<DownTutorial>(12);
		TutorialEnd end = Trigger<TutorialEnd>(14).GetComponent<TutorialEnd>();
		end.tutor = tutorial;
		end.Tutorial = ui;

		GameObject water = Make("Water", null, 0, -2, 0);
		water.AddComponent<Renderer>();
		water.AddComponent<WaterSimpleScript>().offestValue = new Vector2(0.01f, 0);
	}

	/// <summary>
	/// The box spans 9 across (segmentWidth), y 0 to 6 and 0.5 along the road. At z 3 it covers z
	/// 2.75 to 3.25. Being a trigger with no Rigidbody, it only reports the runner, whose body
	/// makes the pair count.
	/// </summary>
	static GameObject Trigger<T>(float z) where T : Component, new()
	{
		GameObject go = Make(typeof(T).Name, null, 0, 0, z);
		Box(go, new Vector3(0, 3, 0), new Vector3(9, 6, 0.5f), true);
		go.AddComponent<T>();
		return go;
	}

	static GameObject BuildRunner()
	{
		GameObject go = Make("Runner");
		Runner runner = go.AddComponent<Runner>();
		BarrierGenerator gen = runner.barrierGenerator = go.AddComponent<BarrierGenerator>();
		go.AddComponent<SwipeControl>();
		// With Y frozen, physics neither applies gravity nor pushes the runner along Y. Its box
		// bottom at y 0 meets the road top at y 0 exactly, which the skin of the overlap test
		// counts as apart.
		go.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
		Box(go, new Vector3(0, 1, 0), new Vector3(1, 2, 1), false);
		Animation anim = runner.anim = go.AddComponent<Animation>();
		// The names given to Clip are the ones runAnimation, jumpAnimation and fallAnimation refer
		// to below, so they must stay equal.
		anim.clip = Clip(anim, "run", 1, WrapMode.Loop);
		Clip(anim, "jump", 1.2f, WrapMode.Default);
		Clip(anim, "fall", 0.8f, WrapMode.Default);
		runner.jumpleft = Clip(anim, "jumpleft", 0.5f, WrapMode.Default);
		runner.jumpright = Clip(anim, "jumpright", 0.5f, WrapMode.Default);
		runner.flying = Clip(anim, "flying", 1, WrapMode.Default);
		runner.crashanim = Clip(anim, "crash", 1, WrapMode.Default);
		runner.runAnimation = "run";
		runner.jumpAnimation = "jump";
		runner.fallAnimation = "fall";
		runner.jumpCenter = 0.5f;
		runner.isJumpable = runner.isFallable = true;
		runner.speed = 8;
		runner.jumpImpuls = 6;
		runner.fallTime = 0.8f;
		runner.PowerUpTime = 3;
		runner.textStyle = new GUIStyle();
		runner.chest = Make("chest", go, 0, 0.8f, 0).transform;
		runner.head = Make("head", go, 0, 1.6f, 0).transform;
		Make("PointForCamera", go, 0, 1, 0);
		runner.PigHit = Label<UISprite>("PigHit", go, false).gameObject;
		runner.PigHit2 = Label<UISprite>("PigHit2", go, false).gameObject;

		GameObject particle = Make("BonusParticle");
		particle.AddComponent<LifetimeDestroyer>().LifeTime = 0.5f;
		particle.AddComponent<ParticleDestroyer>();
		runner.BonusParticle = Prefab(particle, "Untagged");

		gen.roadPrefub = Road(0);
		gen.roadprefab1 = Road(1);
		gen.roadprefab2 = Road(2);
		gen.roadprefab3 = Road(3);
		// These four arrays are read by the same index and are kept at length 2. barrierSizes
		// matches the size passed to Barrier.
		gen.barrierPrefubs = new[] { Barrier(1), Barrier(2) };
		gen.barrierSizes = new[] { 1, 2 };
		gen.barrierChance = new[] { 0.3f, 0.2f };
		gen.barrierChanceIncrement = new[] { 0.1f, 0.1f };
		GameObject bonus = Make("Bonus", null, 0, 0.6f, 0);
		bonus.AddComponent<Bonus>();
		Box(bonus, Vector3.zero, new Vector3(0.8f, 0.8f, 0.8f), true);
		bonus.AddComponent<Rigidbody>().useGravity = false;
		gen.bonusPrefub = Prefab(bonus, "Bonus");
		GameObject power = Make("PowerUp", null, 0, 0.5f, 0);
		Box(power, Vector3.zero, new Vector3(0.8f, 0.8f, 0.8f), true);
		gen.PowerUpPrefab = Prefab(power, "PowerUp");
		gen.bonusChance = 0.6f;
		gen.PowerUpChance = 0.15f;
		gen.difficultyCount = 5;
		gen.levelTime = 10;
		// The road box below is 9 wide and 10 long, matching segmentWidth and segmentLength.
		// Across 3 columns that gives 3 per column.
		gen.segmentLength = 10;
		gen.segmentWidth = 9;
		gen.rowCount = 2;
		gen.columnCount = 3;
		gen.Overtime = 2;
		// The "Player" tag is how Status finds the running instance.
		return Prefab(go, "Player");
	}

	static GameObject Road(int variant)
	{
		GameObject go = Make("Road" + variant);
		go.AddComponent<Road>();
		Box(go, new Vector3(0, -0.5f, 0), new Vector3(9, 1, 10), false);
		return Prefab(go, "ground");
	}

	static GameObject Barrier(int size)
	{
		GameObject go = Make("Barrier" + size);
		// Width 3 * size - 0.6 leaves a 0.6 gap within the columns it fills: size 1 is 2.4 wide,
		// size 2 is 5.4.
		Box(go, new Vector3(0, 0.5f, 0), new Vector3(3 * size - 0.6f, 1, 1), false);
		return Prefab(go, "Barrier");
	}

	static void BuildScores()
	{
		rating = Make("Rating").AddComponent<Rating>();
		for (int i = 0; i < Rating.COUNT; i++)
			rating.labelRows[i] = Label<UILabel>("Row" + (i + 1), rating.gameObject);
		rating.clearButton = Make("Clear", rating.gameObject);
		rating.okButton = Make("OK", rating.gameObject);
	}

	// Presses a button that the screen shows; false when there is none of that name.
	public static bool Press(string button)
	{
		// Each button counts only on its own level and while it is shown. A false return makes
		// Command answer "no ... here" without running frames.
		NGameMenu flow = NGameMenu.Instance;
		int level = Application.loadedLevel;
		bool lost = flow != null && flow.lostPanel.activeInHierarchy;
		if (button == "play" && level == 0 && NMenu.Instance != null && NMenu.Instance.gameObject.activeInHierarchy)
			flow.OnRestartButton_Click();
		else if (button == "scores" && level == 0 && scoreButton != null && scoreButton.gameObject.activeInHierarchy)
			scoreButton.OnButtonClick();
		else if (button == "restart" && lost)
			flow.OnRestartButton_Click();
		else if (button == "menu" && lost)
			flow.OnMenuButton_Click();
		else if (button == "clear" && level == 2 && rating != null)
			rating.ClearRating();
		else if (button == "ok" && level == 2 && rating != null)
			rating.OKButon();
		else if (button == "skip" && level == 1 && tutorial.skiptutorialGO.activeInHierarchy)
			tutorial.SkipTutorial();
		else
			return false;
		return true;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Host.Frame();
	}

	// A touch that begins at one point and ends at another a frame later.
	public static void Touch(Vector2 from, Vector2 to)
	{
		// Began goes in one frame and Ended in the next. With the rest, a touch runs Settle frames
		// in all (1 + 9).
		Input.AddTouch(from, TouchPhase.Began);
		Host.Frame();
		Input.AddTouch(to, TouchPhase.Ended);
		Frames(Settle - 1);
	}

	/// <summary>
	/// Runs one command line and answers with Status. An empty line runs 25 frames, and "run N"
	/// runs N frames; int.Parse throws on a word that is not a number. "tap" needs exactly two
	/// numbers.
	/// </summary>
	public static string Command(string line)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length == 0 ? "run" : words[0];
		Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
		Dictionary<string, Vector2> swipes = new Dictionary<string, Vector2>
		{
			{ "left", new Vector2(-300, 0) }, { "right", new Vector2(300, 0) }, { "up", new Vector2(0, 300) }, { "down", new Vector2(0, -300) }
		};
		// Swipes start at the screen centre and move 300 pixels in their direction.
		if (verb == "run")
			Frames(words.Length > 1 ? int.Parse(words[1]) : 25);
		else if (verb == "a" || verb == "d" || verb == "w" || verb == "s")
		{
			// "a" becomes "A", which is parsed as KeyCode.A.
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), verb.ToUpper()));
			Frames(Settle);
		}
		else if (swipes.ContainsKey(verb))
			Touch(centre, centre + swipes[verb]);
		else if (verb == "tap" && words.Length == 3)
		{
			Vector2 at = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
			Touch(at, at);
		}
		else if (verb == "info")
			return Info();
		else if (Press(verb))
			Frames(Settle);
		else
			return "no " + verb + " here";
		return Status();
	}

	static string Info()
	{
		string text = "languages: " + string.Join(", ", ProjectInfo.AvailableLanguages);
		foreach (ProjectInfo.Build build in ProjectInfo.Builds)
			text += "\nbuild:\n" + build.ToString();
		return text;
	}

	/// <summary>
	/// Gives the text only while the object exists and is active in the hierarchy, otherwise an
	/// empty string.
	/// </summary>
	static string Shown(GameObject go, string text)
	{
		return go != null && go.activeInHierarchy ? " | " + text : "";
	}

	/// <summary>
	/// Level 0 gives the banner layout and level 2 the score rows. Otherwise it gives the runner's
	/// state, or only the level and menu state when no "Player" is active.
	/// </summary>
	public static string Status()
	{
		NGameMenu flow = NGameMenu.Instance;
		string s = "level " + Application.loadedLevel + " " + (flow == null ? "" : flow.State.ToString());
		if (Application.loadedLevel == 0 && menuWidget != null)
			return s + " | banner " + (bannerWidget.gameObject.activeSelf ? "on" : "off") + ", menu bottom " + menuWidget.bottomAnchor.absolute
				+ ", user bottom " + userWidget.bottomAnchor.absolute + ", banner top " + bannerWidget.topAnchor.absolute;
		if (Application.loadedLevel == 2 && rating != null)
		{
			foreach (UILabel row in rating.labelRows)
				s += " | " + row.text;
			return s;
		}
		GameObject player = GameObject.FindWithTag("Player");
		if (player == null)
			return s;
		Runner runner = player.GetComponent<Runner>();
		// Math.Round(-0.001, 2) is negative zero, and adding 0.0 turns it into positive zero, so
		// the height reads "0.00" rather than "-0.00".
		s += " | distance " + distanceLabel.text + " | " + scoreLabel.text + " | lane " + runner.track
			+ " | height " + (Math.Round(player.transform.position.y, 2) + 0.0).ToString("0.00") + " | speed " + runner.speed.ToString("0.0")
			+ " | anim " + runner.anim.playingName + (runner.isFlying ? " | flying" : "");
		s += Shown(tutorial.SpriteRight, "prompt Right") + Shown(tutorial.SpriteLeft, "prompt Left") + Shown(tutorial.SpriteUp, "prompt Up")
			+ Shown(tutorial.SpriteDown, "prompt Down") + Shown(tutorial.skiptutorialGO, "skip") + Shown(goLabel, "go");
		s += Shown(flow.lostPanel, "lost: Restart, Menu") + Shown(flow.recordLabel.gameObject, "record " + flow.recordLabel.text);
		return s;
	}
}
