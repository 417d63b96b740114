// The start: builds each level from the game's scripts, as its Unity scenes would, and plays it one typed line a frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Layer index for floors and platforms. The player's ground mask is built as 1 &lt;&lt; 8 =
	/// 256, so the walls, the danger and the goal, all on layer 0, never count as ground.
	/// </summary>
	const int Ground = 8;
	/// <summary>
	/// Indexed together with the platform and HUD light loops, so entry i names the object whose
	/// ObjectController.Type or HUDElementController.Type has value i.
	/// </summary>
	static readonly string[] colours = { "Red", "Blue", "Green", "Yellow" };

	public static void Main()
	{
		Begin();
		var shown = new HashSet<string>();
		string line;
		// Stops at the end of input or once Application.Quit has set Engine.quit; frame starts at
		// 1 and only labels the output.
		for (int frame = 1; !Engine.quit && (line = Console.ReadLine()) != null; frame++)
		{
			// The snapshot is taken before the step because a destroyed object leaves Engine.scene
			// at the end of the frame and could not be found afterwards. Only objects whose Object
			// bool has turned false print as gone, so objects dropped by a level load do not.
			var objects = Engine.scene.ToList();
			Step(line);
			foreach (GameObject g in objects.Where(g => !g)) Console.WriteLine(frame + " " + g.name + " gone");
			// Printing only lines missing from the previous frame's set turns the output into a
			// diff. An unchanged object prints nothing, a moved one prints again, and identical
			// lines collapse into one.
			var screen = new HashSet<string>(Screen());
			foreach (string s in screen.Where(s => !shown.Contains(s))) Console.WriteLine(frame + " " + s);
			shown = screen;
		}
	}

	public static void Begin()
	{
		Engine.Begin(("Menu", Menu), ("Level1", Level), ("Final", Level));
	}

	public static void Step(string line)
	{
		// Words that hold '=' are axes written as name=value; all other words are buttons held for
		// this frame only, so a button must be repeated on every line to stay held. For example
		// "Jump Vertical=-1" holds Jump and sets Vertical to -1. Only the text between the first
		// and second '=' is parsed, with the invariant culture. "Vertical=" throws
		// FormatException, and naming one axis twice throws ArgumentException from ToDictionary.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Engine.Frame(words.Where(w => !w.Contains('=')), words.Where(w => w.Contains('=')).ToDictionary(w => w.Split('=')[0], w => float.Parse(w.Split('=')[1], CultureInfo.InvariantCulture)));
	}

	static IEnumerable<string> Screen()
	{
		// The first line names the loaded level. Each object then gets one line with its position
		// and its components' state, and the calls drawn in the last OnGUI pass come after those.
		yield return "level " + Application.loadedLevel + " " + Application.loadedLevelName;
		foreach (GameObject g in Engine.scene)
		{
			string s = g.name + " " + g.transform.position;
			foreach (Component c in g.GetComponents<Component>())
			{
				// A SpriteRenderer is also a Renderer, so it can add both a material part and a
				// sprite part.
				if (c is Renderer r && r.sharedMaterial) s += " material " + r.sharedMaterial.name + string.Concat(r.sharedMaterial.colors.Select(k => " " + k.Key + "=" + k.Value));
				if (c is SpriteRenderer sr && sr.sprite) s += " sprite " + sr.sprite.name;
				if (c is TextMesh t) s += " colour " + t.color;
				if (c is Animator a) s += (a.enabled ? " animated" : "") + (a.GetBool("visible") ? " visible" : "");
				if (c is Animation m && m.playing != null) s += " playing " + m.playing;
				if (c is AudioSource au && au.played > 0) s += " sound " + au.played;
				// Only enabled, non-trigger colliders are marked solid, which are the ones
				// Physics2D.Step blocks against.
				if (c is BoxCollider2D b && b.enabled && !b.isTrigger) s += " solid";
			}
			yield return s;
		}
		foreach (string d in GUI.drawn) yield return "gui " + d;
	}

	static GameObject Make(string name, float x, float y, string tag = "Untagged", int layer = 0)
	{
		var g = new GameObject(name) { tag = tag, layer = layer };
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>
	/// The box is width × height, centred on the object's position because BoxCollider2D.center
	/// stays zero. It returns the GameObject so calls can chain.
	/// </summary>
	static GameObject Box(GameObject g, float width, float height, bool trigger = false)
	{
		BoxCollider2D c = g.AddComponent<BoxCollider2D>();
		c.size = new Vector2(width, height);
		c.isTrigger = trigger;
		return g;
	}

	static Transform Child(string name, GameObject parent, float y)
	{
		// The child is a separate GameObject in Engine.scene, positioned relative to its parent.
		// For example, y -0.5 on the 1-high player puts the point on its bottom edge.
		Transform t = new GameObject(name).transform;
		t.parent = parent.transform;
		t.localPosition = new Vector3(0, y, 0);
		return t;
	}

	static void Menu()
	{
		Make("Records", 0, 0).AddComponent<RecordInitializer>();
		string[] names = { "New game", "Load level", "Quit" };
		var buttons = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Buttons stack downward at y 0, -1 and -2, and button i takes the MenuButton.Type of
			// value i. levelToLoad 2 is the index of "Final" in Begin's build settings and is set
			// on all three buttons.
			buttons[i] = Make(names[i], 0, -i);
			buttons[i].AddComponent<TextMesh>();
			MenuButton b = buttons[i].AddComponent<MenuButton>();
			b.type = (MenuButton.Type)i;
			b.levelToLoad = 2;
		}
		Make("Menu", 0, 1).AddComponent<MenuManager>().buttons = buttons;
	}

	// The player starts at x 0 facing left; a wall turns it right, over a gap only Red bridges, to the goal.
	static void Level()
	{
		// The floors span x -4 to 10 and x 14 to 30, with tops at y 0. This leaves a gap from 10
		// to 14, and the Danger box (y -5.5 to -4.5) lies at its bottom.
		Box(Make("Floor", 3, -5, layer: Ground), 14, 10);
		Box(Make("Floor", 22, -5, layer: Ground), 16, 10);
		// The walls are triggers, so they block nothing and only send OnTriggerEnter2D. They stand
		// on the floor tops, spanning y 0 to 3, at x -4 to -3 and x 30 to 31.
		Box(Make("Wall", -3.5f, 1.5f), 1, 3, true);
		Box(Make("Wall", 30.5f, 1.5f), 1, 3, true);
		Box(Make("Danger", 12, -5, "Danger"), 4, 1);
		// Each row gives x, y and width. Red covers x 10 to 14 and y -1 to 0, filling the floor
		// gap flush with the floor tops. Blue covers x -1 to 1 and y 0.5 to 1.5, overlapping the
		// player's start box (y 0 to 1).
		float[][] platforms = { new[] { 12, -.5f, 4 }, new[] { 0, 1f, 2 }, new[] { 18, 2.5f, 2 }, new[] { 24, 2.5f, 2 } };
		for (int i = 0; i < 4; i++)
		{
			GameObject platform = Box(Make(colours[i] + " platform", platforms[i][0], platforms[i][1], layer: Ground), platforms[i][2], 1);
			platform.AddComponent<Animator>();
			platform.AddComponent<ObjectController>().type = (ObjectController.Type)i;
		}
		GoalController goal = Box(Make("Goal", 28, 1, "Goal"), 1, 2, true).AddComponent<GoalController>();
		goal.clearText = "Level clear!";
		goal.textureHeight = .2f;
		goal.nextLevelDelay = 2;
		// 3 equals the number of levels passed to Engine.Begin.
		goal.totalLevels = 3;

		// At y 0.5 the 1-high box rests its bottom on the floor top at y 0. PlayerStart below sits
		// at the same point.
		GameObject player = Box(Make("Player", 0, .5f, "Player"), 1, 1);
		player.AddComponent<Rigidbody2D>().mass = 2;
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		var particles = new GameObject("Death particles");
		// Once out of the scene, this object gets no Start, Update or physics and is never
		// printed. It stays reachable only through m_deathParticles.
		Engine.scene.Remove(particles);
		particles.AddComponent<ParticleSystem>().duration = 1;
		particles.AddComponent<ParticleKiller>();
		Player p = player.AddComponent<Player>();
		p.m_groundLayerMask = 1 << Ground;
		p.m_groundCheck = Child("Ground check", player, -.5f);
		p.m_crushCheck = Child("Crush check", player, 0);
		p.m_deathParticles = particles;
		player.AddComponent<PlayerGoalChecker>();
		PlayerStart start = Make("PlayerStart", 0, .5f, "Start").AddComponent<PlayerStart>();
		start.m_playerTransform = player.transform;
		start.clearText = "Press any button";
		start.textureHeight = .2f;

		Make("Timer", 0, 0, "Timer").AddComponent<Timer>();
		HUDTimer hud = Make("HUD", 0, 0, "HUD").AddComponent<HUDTimer>();
		hud.currentTimeX = hud.currentTimeY = hud.recordTimeY = .05f;
		hud.recordTimeX = .8f;
		for (int i = 0; i < 4; i++)
		{
			GameObject light = Make(colours[i] + " light", i, 5);
			light.AddComponent<SpriteRenderer>();
			HUDElementController h = light.AddComponent<HUDElementController>();
			h.mType = (HUDElementController.Type)i;
			h.activeSprite = new Sprite { name = colours[i] + " on" };
			h.inactiveSprite = new Sprite { name = colours[i] + " off" };
		}
		GameObject background = Make("Background", 0, 0);
		background.AddComponent<Renderer>();
		BackgroundShaders shaders = background.AddComponent<BackgroundShaders>();
		shaders._zero = new Material { name = "zero" };
		shaders._one = new Material { name = "one" };
		shaders._two = new Material { name = "two" };
		shaders._three = new Material { name = "three" };
		shaders._four = new Material { name = "four" };
		// At 0.02 s a frame, 0.5 s is 25 frames, the interval the background test waits for.
		shaders._delay_seconds = .5f;
		Camera camera = Make("Camera", 0, 0).AddComponent<Camera>();
		camera.m_target = player.transform;
		camera.m_positionLerp = 5;
		GameObject music = Make("Music", 0, 0, "MusicManager");
		music.AddComponent<Animation>();
		music.AddComponent<AudioSource>();
		music.AddComponent<Fade>();
	}
}
