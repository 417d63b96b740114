/*
 * Tests play the example game one frame per Program.Step call, then check scene objects, GUI.drawn
 * and PlayerPrefs. The constructor's Program.Begin resets the static engine (scene, input and
 * prefs) and loads the menu again, so each test starts from the menu's first frame. Because that
 * state is static and shared, the assembly attribute runs the tests one at a time. A frame lasts
 * 0.02 s, so frame counts convert to game time: 25 frames is 0.5 s. A button is held only on the
 * lines that name it, so an empty line releases everything.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game from the start, through the example's levels and its reading of a typed line.
public class GameTests
{
	/// <summary>
	/// The four button names that show every colour at once.
	/// </summary>
	const string allColours = "RedActivation BlueActivation GreenActivation YellowActivation";
	static readonly Vector3 start = new Vector3(0, .5f, 0);

	public GameTests() { Program.Begin(); }

	static void Play(string line, int frames = 1) { for (int i = 0; i < frames; i++) Program.Step(line); }
	/// <summary>
	/// The first empty frame runs the menu's Start methods. MenuAccept on the default focus then
	/// loads Level1 at the end of its frame, and the last empty frame runs the level's Start
	/// methods.
	/// </summary>
	static void NewGame() { Play(""); Play("MenuAccept"); Play(""); }
	static GameObject Find(string name) { return Engine.scene.First(g => g.name == name); }
	static Color Text(string button) { return Find(button).GetComponent<TextMesh>().color; }
	static Player Player { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<Player>(); } }
	static Material Background { get { return Find("Background").GetComponent<Renderer>().sharedMaterial; } }
	/// <summary>
	/// Matches only labels drawn while GUI.color was white.
	/// </summary>
	static bool Shown(string text) { return GUI.drawn.Contains("label " + text + " " + Color.white); }

	[Fact]
	public void VerticalMovesTheFocusOnceAndColoursIt()
	{
		Play("");
		Play("Vertical=-1", 2);
		Assert.Equal(Color.white, Text("New game"));
		Assert.Contains(Text("Load level"), new[] { Color.red, Color.blue, Color.green, Color.yellow });
		Assert.Equal(Color.white, Text("Quit"));
	}

	[Fact]
	public void FocusWrapsRoundBothWays()
	{
		Play("");
		Play("Vertical=1");
		Assert.NotEqual(Color.white, Text("Quit"));
		// The empty frame releases the axis; as the first test shows, a held axis moves the focus
		// only once.
		Play("");
		Play("Vertical=-1");
		Assert.NotEqual(Color.white, Text("New game"));
		Assert.Equal(Color.white, Text("Quit"));
	}

	[Fact]
	public void MenuAcceptRunsTheFocusedChoiceAndBackToMenuReturns()
	{
		Play("");
		Play("MenuAccept");
		Assert.Equal("Level1", Application.loadedLevelName);
		Play("BackToMenu");
		// The empty frame gives the newly loaded scene its Start calls before the focus is moved.
		Play("");
		Play("Vertical=-1");
		Play("MenuAccept");
		Assert.Equal("Final", Application.loadedLevelName);
		Play("BackToMenu");
		Play("");
		Play("Vertical=1");
		Play("MenuAccept");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MenuGivesOnlyLevelsWithoutARecordNaN()
	{
		// Set after the constructor's Begin has cleared the prefs and before the menu's first
		// frame, so key "1" is already present when the record initializer runs.
		PlayerPrefs.SetFloat("1", 5);
		Play("");
		Assert.True(float.IsNaN(PlayerPrefs.GetFloat("0")) && float.IsNaN(PlayerPrefs.GetFloat("2")));
		Assert.Equal(5, PlayerPrefs.GetFloat("1"));
	}

	[Fact]
	public void LevelWaitsForAButtonAndResetPutsThePlayerBack()
	{
		NewGame();
		Play("", 10);
		Assert.Equal("fadein", Find("Music").GetComponent<Animation>().playing);
		Assert.Contains("texture blank " + new Color(0, 0, 0), GUI.drawn);
		Assert.True(Shown("Press any button") && Shown("0.00"));
		Play("Jump");
		Play("", 10);
		Assert.False(Shown("Press any button"));
		Assert.Equal(Player.m_maxSpeed, Player.m_currSpeed);
		// Matches ten frames of 0.02 s.
		Assert.True(Shown("0.20"));
		Play("Reset");
		Play("", 5);
		// start is (0, 0.5, 0), where Level places both Player and PlayerStart.
		Assert.Equal(start, Player.transform.position);
		Assert.Equal(0, Player.m_currSpeed);
	}

	[Fact]
	public void PlayerRunsTheWayItFacesJumpsOnlyFromTheGroundAndTurnsAtWalls()
	{
		NewGame();
		// This Jump starts the level; the next Jump is the one checked for lift.
		Play("Jump");
		Play("");
		Rigidbody2D body = Player.rigidbody2D;
		Assert.Equal(-Player.m_maxSpeed, body.velocity.x);
		Play("Jump");
		// AddForce adds force / mass × deltaTime to the velocity, and Level sets the mass to 2;
		// the check is to three decimals.
		Assert.Equal(Player.m_jumpForce / body.mass * Time.deltaTime, body.velocity.y, 3);
		Play("", 5);
		float rising = body.velocity.y;
		// Five frames later the player is airborne, so this Jump is expected to add no lift.
		Play("Jump");
		Assert.True(body.velocity.y < rising);
		// Within 30 more frames the player is expected to reach the left wall trigger (x -4 to -3)
		// and turn right.
		Play("", 30);
		Assert.Equal(Player.m_maxSpeed, body.velocity.x);
	}

	[Fact]
	public void DangerSendsThePlayerBackWithParticlesThatGo()
	{
		NewGame();
		Play("Jump");
		// 130 frames (2.6 s) leave time to run left, turn, pass the floor edge at x 10 and fall
		// onto Danger at the bottom of the gap.
		Play("", 130);
		Assert.Equal(start, Player.transform.position);
		Assert.Equal(1, Player.audio.played);
		Assert.Contains(Engine.scene, g => g.GetComponent<ParticleKiller>());
		// 55 more frames (1.1 s) outlast the particle duration of 1 s set in Level.
		Play("", 55);
		Assert.DoesNotContain(Engine.scene, g => g.GetComponent<ParticleKiller>());
	}

	[Fact]
	public void CrushAndADangerTriggerSendThePlayerBackToo()
	{
		NewGame();
		// Blue's platform (x -1 to 1, y 0.5 to 1.5) appears over the player's start box.
		Play("BlueActivation", 2);
		Assert.Equal(1, Player.audio.played);
		Assert.Equal(start, Player.transform.position);
		// As a trigger, Danger is reached through OnTriggerEnter2D rather than OnCollisionEnter2D.
		Find("Danger").GetComponent<BoxCollider2D>().isTrigger = true;
		Play("");
		Play("Jump");
		Play("", 130);
		Assert.Equal(2, Player.audio.played);
	}

	[Fact]
	public void HeldColourMakesItsPlatformVisibleAndSolid()
	{
		NewGame();
		// Held for 90 frames (1.8 s), Red fills the gap at x 10 to 14 with its top at y 0, so the
		// player stands on it at y 0.5.
		Play("RedActivation", 90);
		BoxCollider2D red = Find("Red platform").GetComponent<BoxCollider2D>();
		Assert.True(red.enabled && red.GetComponent<Animator>().GetBool("visible"));
		Assert.InRange(Player.transform.position.x, 10.5f, 13.5f);
		Assert.Equal(.5f, Player.transform.position.y);
		Play("", 5);
		Assert.False(red.enabled || red.GetComponent<Animator>().GetBool("visible"));
		Assert.True(Player.transform.position.y < .5f);
	}

	[Fact]
	public void HeldColourLightsItsHudElement()
	{
		NewGame();
		Play("GreenActivation");
		Assert.Equal("Green on", Find("Green light").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("Red off", Find("Red light").GetComponent<SpriteRenderer>().sprite.name);
		Play("");
		Assert.Equal("Green off", Find("Green light").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void AllFourColoursRotateOnTheBackground()
	{
		NewGame();
		Play(allColours);
		Assert.Equal("four", Background.name);
		Assert.Equal(Color.red, Background.GetColor("_first_color"));
		// 25 frames are 0.5 s, the background's delay set in Level, and that moves red from the
		// first slot to the fourth.
		Play(allColours, 25);
		Assert.Equal(Color.blue, Background.GetColor("_first_color"));
		Assert.Equal(Color.red, Background.GetColor("_fourth_color"));
		Play("");
		Assert.Equal("zero", Background.name);
	}

	[Fact]
	public void BackgroundTakesOneTwoAndThreeHeldColoursInOrder()
	{
		NewGame();
		Play("GreenActivation");
		Assert.Equal("one", Background.name);
		Assert.Equal(Color.green, Background.GetColor("_Color"));
		Play("GreenActivation RedActivation");
		Assert.Equal("two", Background.name);
		Assert.Equal(new[] { Color.red, Color.green }, new[] { Background.GetColor("_first_color"), Background.GetColor("_second_color") });
		Play("GreenActivation RedActivation YellowActivation");
		Assert.Equal("three", Background.name);
		// This expects (1, 1, 0) for yellow, not Color.yellow's (1, 0.92, 0.016).
		Assert.Equal(new Color(1, 1, 0), Background.GetColor("_third_color"));
	}

	[Fact]
	public void FinishingSavesTheTimeAsTheRecord()
	{
		NewGame();
		// 170 frames (3.4 s) with Red held let the player cross the gap to the goal at x 27.5 to
		// 28.5. The record is stored under the level's index, 1.
		Play("RedActivation", 170);
		float record = PlayerPrefs.GetFloat("1");
		Assert.InRange(record, 3, 4);
		// HI still reads NaN, the value the menu's initializer gave key "1".
		Assert.True(Shown(record.ToString("0.00")) && Shown("HI: NaN"));
	}

	[Fact]
	public void SlowerTimeKeepsTheRecord()
	{
		// A stored 1 s beats this run's 3 to 4 s, so it is kept.
		PlayerPrefs.SetFloat("1", 1);
		NewGame();
		Play("RedActivation", 170);
		Assert.Equal(1, PlayerPrefs.GetFloat("1"));
		Assert.True(Shown("HI: 1.00"));
	}

	[Fact]
	public void GoalHaltsThePlayerShowsTheClearTextAndLoadsTheNextLevel()
	{
		NewGame();
		Play("RedActivation", 170);
		Assert.False(Player.enabled);
		Assert.True(Shown("Level clear!"));
		Assert.Equal("fadeout", Find("Music").GetComponent<Animation>().playing);
		// 100 frames (2 s) cover the goal's nextLevelDelay of 2.
		Play("", 100);
		Assert.Equal("Final", Application.loadedLevelName);
	}

	[Fact]
	public void FinalLevelStaysAfterItsGoal()
	{
		Play("");
		// This focuses Load level, whose levelToLoad 2 is Final.
		Play("Vertical=-1");
		Play("MenuAccept");
		Play("");
		Play("RedActivation", 170);
		// Final is index 2, so with totalLevels 3 there is no further level to load.
		Play("", 150);
		Assert.Equal("Final", Application.loadedLevelName);
		Assert.False(Player.enabled);
	}

	[Fact]
	public void CameraFollowsThePlayerAtZMinusTen()
	{
		NewGame();
		Play("RedActivation", 90);
		Vector3 camera = Find("Camera").transform.position;
		Assert.Equal(-10, camera.z);
		// With m_positionLerp 5 the camera trails the player, so after 90 frames its x is expected
		// to lie between 10 and the player's x.
		Assert.InRange(camera.x, 10, Player.transform.position.x);
	}
}
