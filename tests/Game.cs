using UnityEngine;
using Xunit;

// The game through the levels that examples/Play builds, driven by frames and input as a
// player would. Each test starts clean: level 0, empty PlayerPrefs, a fixed Random seed.
public class Game
{
	/// <summary>
	/// xUnit builds a new Game for each test, so this reset runs before every test; the static
	/// flags of BarrierGenerator and CharFabric are set back here together with the host.
	/// </summary>
	public Game()
	{
		Host.Reset();
		BarrierGenerator.isFlying = false;
		CharFabric.isGameEnded = false;
		Levels.Register();
		Application.LoadLevel(0);
		Host.Frame();
	}

	/// <summary>
	/// Fails with the button's name as the message when Levels.Press finds no such button, then
	/// runs Levels.Settle frames so the press has taken effect before the next assert.
	/// </summary>
	static void Press(string button)
	{
		Assert.True(Levels.Press(button), button);
		Levels.Frames(Levels.Settle);
	}

	static void Key(KeyCode key)
	{
		Input.PressKey(key);
		Levels.Frames(Levels.Settle);
	}

	/// <summary>
	/// With skip false the tutorial stays on and the runner waits for its prompted move; the
	/// returned Runner is found through the object tagged Player.
	/// </summary>
	static Runner Play(bool skip = true)
	{
		Press("play");
		if (skip)
			Press("skip");
		return GameObject.FindWithTag("Player").GetComponent<Runner>();
	}

	// Takes the generated barriers, bonuses and power-ups off the road.
	static void ClearRoad()
	{
		foreach (string tag in new[] { "Barrier", "Bonus", "PowerUp" })
			Host.FindAll(tag).ForEach(Object.Destroy);
		Host.Frame();
	}

	static GameObject Put(GameObject prefab, Vector3 at)
	{
		return (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);
	}

	/// <summary>
	/// For example, a runner at (1, 0, 20) with z 3 and y 0.6 gives (1, 0.6, 23): same lane, z
	/// units ahead.
	/// </summary>
	static Vector3 Ahead(Runner runner, float z, float y)
	{
		return new Vector3(runner.transform.position.x, y, runner.transform.position.z + z);
	}

	/// <summary>
	/// Looks only among untagged objects, and clones carry the "(Clone)" suffix that Copy adds to a
	/// root's name.
	/// </summary>
	static GameObject Named(string name)
	{
		return Host.FindAll("Untagged").Find(go => go.name == name);
	}

	/// <summary>
	/// Counts exact log lines, such as the "sound: " plus clip name that AudioSource.PlayOneShot
	/// writes.
	/// </summary>
	static int Count(string line)
	{
		return Host.log.FindAll(l => l == line).Count;
	}

	[Fact]
	public void MenuShowsTheBannerAndMovesTheAnchors()
	{
		Assert.True(Levels.bannerWidget.gameObject.activeSelf);
		Assert.Equal(115, Levels.menuWidget.bottomAnchor.absolute);
		Assert.Equal(115, Levels.userWidget.bottomAnchor.absolute);
		Assert.Equal(115, Levels.bannerWidget.topAnchor.absolute);
	}

	[Fact]
	public void PlayLossRestartMenuAndScores()
	{
		NGameMenu flow = NGameMenu.Instance;
		CharactersMagaz shop = CharactersMagaz.Instance;
		Press("scores");
		Assert.Equal(2, Application.loadedLevel);
		Press("ok");
		Assert.Equal(0, Application.loadedLevel);
		Play(false);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(GameState.Game, flow.State);
		// The same instances after level 1 loads show that the flow and shop objects outlive the
		// level change.
		Assert.Same(flow, NGameMenu.Instance);
		Assert.Same(shop, CharactersMagaz.Instance);
		flow.OnLost();
		Assert.True(flow.lostPanel.activeSelf);
		Press("restart");
		Assert.Equal(GameState.Game, flow.State);
		Assert.False(flow.lostPanel.activeSelf);
		flow.OnLost();
		Press("menu");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(GameState.Menu, flow.State);
		// Back on the menu the restart button is no longer found, so Press reports false.
		Assert.False(Levels.Press("restart"));
	}

	[Fact]
	public void RoadIsBuiltAheadWithoutEarlyBarriersAndRemovedBehind()
	{
		Runner runner = Play();
		Assert.Equal(11, Host.FindAll("ground").Count);
		Assert.NotEmpty(Host.FindAll("Barrier"));
		Assert.All(Host.FindAll("Barrier"), b => Assert.True(b.transform.position.z > 15));
		Assert.NotEmpty(Host.FindAll("Bonus"));
		Assert.NotEmpty(Host.FindAll("PowerUp"));
		ClearRoad();
		Levels.Frames(120);
		Assert.True(runner.transform.position.z > 21);
		// After 120 frames the first road piece, at z 0, is gone and a piece at least 90 units
		// ahead of the runner has been added.
		Assert.DoesNotContain(Host.FindAll("ground"), road => road.transform.position.z == 0);
		Assert.Contains(Host.FindAll("ground"), road => road.transform.position.z >= runner.transform.position.z + 90);
	}

	[Fact]
	public void KeysAndSwipesChangeLaneJumpAndSlide()
	{
		Runner runner = Play();
		ClearRoad();
		Key(KeyCode.D);
		Assert.Equal(1, runner.track);
		Assert.Equal(1, Count("sound: slide"));
		Assert.True(runner.transform.position.y > 0.5f);
		Levels.Frames(60);
		Assert.Equal(0, runner.transform.position.y);
		Assert.Equal(1, Count("sound: jump"));
		Vector2 centre = new Vector2(540, 960);
		// A 300 pixel move to the left is a swipe back to track 0, while the 20 pixel move after
		// it is too short to count as one.
		Levels.Touch(centre, centre + new Vector2(-300, 0));
		Assert.Equal(0, runner.track);
		Levels.Touch(centre, centre + new Vector2(20, 0));
		Assert.Equal(0, runner.track);
		Assert.False(runner.GetComponent<SwipeControl>().wasASwipe);
		Levels.Frames(60);
		Key(KeyCode.W);
		Assert.True(runner.transform.position.y > 0.5f);
		Levels.Frames(60);
		Assert.Equal(0, runner.transform.position.y);
		Key(KeyCode.S);
		Assert.Equal("fall", runner.anim.playingName);
	}

	[Fact]
	public void BonusesScoreWithParticleAndSoundAndATapFlicksOneUp()
	{
		Runner runner = Play();
		ClearRoad();
		BarrierGenerator gen = runner.barrierGenerator;
		GameObject first = Put(gen.bonusPrefub, Ahead(runner, 3, 0.6f));
		GameObject second = Put(gen.bonusPrefub, Ahead(runner, 12, 0.6f));
		// Bonuses are worth 10 each; the particle of the first one is alive 20 frames in and gone
		// 50 frames in.
		Levels.Frames(20);
		Assert.Equal(10, Runner.score);
		Assert.NotNull(Named("BonusParticle(Clone)"));
		Levels.Frames(30);
		Assert.Null(Named("BonusParticle(Clone)"));
		Levels.Frames(30);
		Assert.Equal(20, Runner.score);
		Assert.Equal(2, Count("sound: bonus"));
		// Picked bonuses are destroyed, and a destroyed Object compares equal to null through the
		// == of the stub.
		Assert.True(first == null && second == null);

		Transform cam = Camera.main.transform;
		// The bonus sits 6 units straight ahead of the camera, so a tap at (540, 960), the point
		// the test uses as the screen's centre, sends the ray into it and flicks it up with a y
		// velocity of 5.
		Rigidbody bonus = Put(gen.bonusPrefub, cam.position + cam.forward * 6).rigidbody;
		Levels.Touch(new Vector2(540, 960), new Vector2(540, 960));
		Assert.Equal(5, bonus.velocity.y);
	}

	[Fact]
	public void PowerUpFliesAtHeightThreeShakesTheCameraAndRaisesBonuses()
	{
		Runner runner = Play();
		ClearRoad();
		BarrierGenerator gen = runner.barrierGenerator;
		Put(gen.PowerUpPrefab, Ahead(runner, 2, 1));
		// Put 80 units ahead and 6 units to the side of the runner's lane, so it is still on the
		// road while the flight lasts.
		GameObject bonus = Put(gen.bonusPrefub, Ahead(runner, 80, 0.6f) + new Vector3(6, 0, 0));
		Transform shaken = Camera.main.GetComponent<CameraShake>().ShakedObject;
		Quaternion still = shaken.rotation;
		Levels.Frames(30);
		Assert.True(runner.isFlying);
		Assert.Equal(3, runner.transform.position.y);
		Assert.True(runner.speed > 10);
		Assert.True(bonus.transform.position.y > 2.5f);
		Quaternion before = shaken.rotation;
		Host.Frame();
		// While flying the camera shake changes the rotation from one frame to the next; after the
		// flight it is back to its rotation from before.
		Assert.NotEqual(before, shaken.rotation);
		Levels.Frames(130);
		Assert.False(runner.isFlying);
		Assert.Equal(still, shaken.rotation);
		Levels.Frames(60);
		Assert.InRange(runner.transform.position.y, -0.05f, 0.05f);
		Assert.InRange(bonus.transform.position.y, 0.6f, 1);
	}

	[Fact]
	public void CrashStopsTheRunnerAndTheLossRecordsTheScore()
	{
		Runner runner = Play();
		ClearRoad();
		Runner.score = 30;
		// The first barrier prefab 3 units ahead stops the runner within 25 frames, yet the game
		// is not lost on this first hit.
		Put(runner.barrierGenerator.barrierPrefubs[0], Ahead(runner, 3, 0));
		Levels.Frames(25);
		Assert.Equal(0, runner.speed);
		Assert.True(runner.PigHit.activeSelf);
		Assert.Equal("crash", runner.anim.playingName);
		Assert.Equal(GameState.Game, NGameMenu.Instance.State);
		// Past 250 units the schedule accelerates, so the stopped runner creeps into the barrier again.
		runner.speedInc = 0.001f;
		Levels.Frames(150);
		// The second hit ends the run: the loss sound plays once, the body turns kinematic and 30
		// is stored both as the first record and as HighScore.
		Assert.Equal(1, Count("sound: loose"));
		Assert.Equal(GameState.Lost, NGameMenu.Instance.State);
		Assert.True(runner.rigidbody.isKinematic);
		Assert.True(NGameMenu.Instance.recordLabel.gameObject.activeInHierarchy);
		Assert.EndsWith(" - 30", NGameMenu.Instance.recordLabel.text);
		Assert.Equal(30, PlayerPrefs.GetInt("score0"));
		Assert.Equal(30, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void HudShowsDistanceAndScoreAndTheCameraFollowsAtItsStartHeight()
	{
		Runner runner = Play();
		ClearRoad();
		Put(runner.barrierGenerator.bonusPrefub, Ahead(runner, 2, 0.6f));
		// The Settle frames after the W key carry the runner over the bonus 2 units ahead, which
		// gives the 10 points shown.
		Key(KeyCode.W);
		Assert.Equal("Scores: 10", Levels.scoreLabel.text);
		Assert.Equal(CharFabric.distancetravelled.ToString(), Levels.distanceLabel.text);
		Assert.True(CharFabric.distancetravelled > 3);
		Transform cam = Camera.main.transform, point = runner.transform.FindChild("PointForCamera");
		Assert.True(point.position.y > 1.5f);
		Assert.InRange(cam.position.x - point.position.x, -0.01f, 0.01f);
		Assert.InRange(point.position.z - cam.position.z, 9.9f, 10.1f);
		// The camera stays in line with PointForCamera, 10 units behind it and at a height of 6.
		Assert.InRange(cam.position.y, 5.9f, 6.1f);
	}

	[Fact]
	public void TutorialPromptStopsTheRunnerUntilItsMove()
	{
		Runner runner = Play(false);
		Levels.Frames(20);
		Assert.True(Levels.tutorial.SpriteRight.activeSelf);
		Assert.Equal(0, runner.speed);
		Levels.Frames(500);
		Assert.Equal(0, runner.speed);
		// While the prompt waits, the first barrier chance stays near 0.4 and the skip button is
		// gone.
		Assert.InRange(runner.barrierGenerator.barrierChance[0], 0.39f, 0.41f);
		Assert.False(Levels.Press("skip"));
		// A leaves the track at 0; only the prompted right move hides the prompt and starts the
		// runner at speed 8.
		Key(KeyCode.A);
		Assert.Equal(0, runner.track);
		Key(KeyCode.D);
		Assert.Equal(1, runner.track);
		Assert.False(Levels.tutorial.SpriteRight.activeSelf);
		Assert.Equal(8, runner.speed);
	}

	[Fact]
	public void SkipUnlocksAllMovesAndTutorialEndRaisesChancesAndShowsGo()
	{
		Runner runner = Play();
		Assert.True(runner.canMoveLeft && runner.canMoveRight && runner.canMoveUp && runner.canMoveDown);
		// RightTutorialGO compares equal to null, which also holds once it has been destroyed.
		Assert.True(Levels.tutorial.RightTutorialGO == null);
		ClearRoad();
		Levels.Frames(70);
		Assert.True(runner.transform.position.z > 14);
		// Once the runner passes z 14, both barrier chances are 1, the tutorial is hidden and the
		// go label shows for less than 100 frames.
		Assert.Equal(new[] { 1f, 1f }, runner.barrierGenerator.barrierChance);
		Assert.True(Levels.goLabel.activeSelf);
		Assert.False(Levels.tutorial.gameObject.activeSelf);
		Levels.Frames(100);
		Assert.False(Levels.goLabel.activeSelf);
	}

	[Fact]
	public void RecordsTableKeepsTheOrderClearsAndGoesBack()
	{
		// Stored in the order 50, 80, 60, the table still lists them highest first and fills the
		// free rows with the dash placeholder.
		foreach (int score in new[] { 50, 80, 60 })
			Rating.SetRecord(score, null);
		Press("scores");
		Assert.EndsWith(" - 80", Levels.rating.labelRows[0].text);
		Assert.EndsWith(" - 60", Levels.rating.labelRows[1].text);
		Assert.EndsWith(" - 50", Levels.rating.labelRows[2].text);
		Assert.Equal("4)       -- / --      ", Levels.rating.labelRows[3].text);
		Press("ok");
		Assert.Equal(0, Application.loadedLevel);
		Press("scores");
		// Clear empties the records, so score0 reads 0 afterwards, and it goes on to level 1 in
		// the Game state.
		Press("clear");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(GameState.Game, NGameMenu.Instance.State);
		Assert.Equal(0, PlayerPrefs.GetInt("score0"));
	}

	[Fact]
	public void SoundPlayerPlaysTheNamedClipOnly()
	{
		Play(false);
		SoundPlayer.Instance.Play("jump");
		// A name with no clip logs nothing, so no sound line appears for it.
		SoundPlayer.Instance.Play("nothing");
		Assert.Equal(1, Count("sound: jump"));
		Assert.DoesNotContain("sound: nothing", Host.log);
	}

	[Fact]
	public void WaterScrollsItsTexture()
	{
		Play(false);
		Material water = Named("Water").GetComponent<Renderer>().material;
		float before = water.mainTextureOffset.x;
		Levels.Frames(5);
		// The offset grows by 0.05 over 5 frames, about 0.01 per frame.
		Assert.InRange(water.mainTextureOffset.x - before, 0.049f, 0.051f);
	}
}
