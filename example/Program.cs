// Plays the engine's part: builds the menu (level 0) and game (level 1) scenes as the Unity scenes
// would, and runs frames of the engine stand-in on commands typed one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Stands in for the engine host: Main feeds standard input to Run, and Menu and Game are the two
/// scene builders handed to Engine.Start, which the tests reuse.
/// </summary>
public static class Program {
	/// <summary>
	/// These are the only names that a click command may invoke on MenuNGUI by reflection; any
	/// other name makes Run return false.
	/// </summary>
	static readonly string[] menuButtons = { "PlayGame", "HelpGame", "Back", "MusicOn", "MusicOff", "SoundOn", "SoundOff", "MoreGames", "QuitTheGame", "noQuit" };

	public static void Main() {
		Engine.Start(Menu, Game);
		// One frame is played before the first command, so every menu behaviour has had its Start
		// called.
		Engine.Frame(1 / 60f);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			try {
				if (!Run(line)) Console.WriteLine("error: can't read '" + line + "'");
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				// A number that fails to parse or a missing word, such as "screen 800" with no
				// height, is reported like an unknown command instead of ending the run.
				Console.WriteLine("error: can't read '" + line + "'");
			}
		}
	}

	// Level 0: the menu's music, its three panels and its four buttons, sound and music on.
	public static void Menu() {
		GameObject root = new GameObject("UI Root");
		root.AddComponent<AudioSource>();
		root.AddComponent<MenuNGUI>();
		foreach (string name in new[] { "Main-Menu", "Panel-Help", "Panel-quit" }) {
			TweenScale tween = new GameObject(name).AddComponent<TweenScale>();
			tween.from = new Vector3(0, 0, 0);
			// Only Main-Menu starts open: factor 1 puts it at its to scale (one), and the two
			// other panels at from (zero).
			tween.tweenFactor = name == "Main-Menu" ? 1 : 0;
			tween.duration = 0.3f;
			tween.transform.localScale = tween.tweenFactor == 1 ? tween.to : tween.from;
		}
		foreach (string name in new[] { "Button-music-on", "Button-music-off", "Button-sound-on", "Button-sound-off" })
			new GameObject(name).AddComponent<UIWidget>().alpha = name.EndsWith("-on") ? 1 : 0;
	}

	// Level 1: the player, its two cameras and the gun, with the prefabs that the gun loads.
	public static void Game() {
		foreach (string name in new[] { "AS_Bullet", "SparkyMuzzleFire", "Shell", "BulletHitGround" }) {
			GameObject prefab = new GameObject(name);
			if (name == "Shell") prefab.AddComponent<Rigidbody>();
			// The prefabs are taken off the scene list so they get no frames and are not found by
			// name, while Resources.Load still returns them.
			Engine.objects.Remove(prefab);
			Resources.prefabs[name] = prefab;
		}
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<FPSController>();
		player.AddComponent<Movement>();
		Camera main = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		Camera gunView = new GameObject("GunView").AddComponent<Camera>();
		GameObject gun = new GameObject("Gun");
		gun.AddComponent<Animator>();
		gun.AddComponent<AudioSource>();
		GunBehaviour g = gun.AddComponent<GunBehaviour>();
		g.crosshairText = new Texture2D { name = "crosshair" };
		// This is a 50 by 50 square centred on (640, 400), the middle of the 1280 by 800 screen:
		// 615 + 25 = 640 and 375 + 25 = 400.
		g.crosshairR = new Rect(615, 375, 50, 50);
		g.ZoomText = new Texture2D { name = "scope" };
		g.ZoomR = new Rect(0, 0, 1280, 800);
		g.guiRect = new Rect(1200, 200, 30, 400);
		g.slider = new GUIStyle();
		g.thumb = new GUIStyle();
		g.NormalCamera = main;
		g.Camera2 = gunView;
		g.BulletSpawn = new GameObject("BulletSpawn").transform;
		g.MuzzleSpawn = new GameObject("MuzzleSpawn").transform;
		g.ShellSpawn = new GameObject("ShellSpawn").transform;
		g.Master = new GameObject("GameMaster").AddComponent<GameMaster>();
	}

	// Carries out one command; false when it is not one.
	public static bool Run(string line) {
		// The line splits in two at most, so the rest keeps its spaces: "axis 4 Mouse X" gives the
		// command "axis" and the rest "4 Mouse X", which the axis case splits again into "4" and
		// "Mouse X".
		string[] w = line.Trim().Split(' ', 2);
		string rest = w.Length > 1 ? w[1] : null;
		switch (w[0]) {
			case "press": Input.held.Add(rest ?? throw new FormatException()); return true;
			case "release": Input.held.Remove(rest); return true;
			case "axis":
				string[] a = rest.Split(' ', 2);
				Input.axes[a[1]] = Number(a[0]);
				return true;
			// The value is used up by the next VerticalSlider call, so it moves one slider once.
			case "slider": GUI.thumbTo = Number(rest); return true;
			case "screen":
				string[] s = rest.Split(' ');
				Screen.width = int.Parse(s[0]);
				Screen.height = int.Parse(s[1]);
				return true;
			case "wait":
				// Seconds become frames of 1/60 s, rounded: 0.5 runs 30 frames, 0.01 runs one (0.6
				// rounds to 1), and 0 or less runs none.
				for (int i = (int)Math.Round(Number(rest) * 60); i > 0 && !Engine.quit; i--) Engine.Frame(1 / 60f);
				return true;
			case "click":
				// The menu is looked up anew on every click, so once level 1 is loaded there is no
				// menu and every click returns false.
				MenuNGUI menu = Engine.objects.Select(o => o.GetComponent<MenuNGUI>()).FirstOrDefault(m => m != null);
				if (menu == null || !menuButtons.Contains(rest)) return false;
				typeof(MenuNGUI).GetMethod(rest).Invoke(menu, null);
				return true;
			case "show": Show(); return true;
		}
		return false;
	}

	/// <summary>
	/// Invariant culture means "0.5" reads the same whatever the machine's locale.
	/// </summary>
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static void Show() {
		foreach (GameObject o in Engine.objects) {
			Transform t = o.transform;
			Console.Write($"{o.name} [{o.tag}] at {t.position} facing {t.rotation.eulerAngles} scale {t.localScale}");
			foreach (Component c in o.components.Where(c => c != t))
				Console.Write(" | " + Dump(c));
			Console.WriteLine();
		}
		foreach ((Texture2D texture, Rect rect) d in GUI.drawn)
			Console.WriteLine($"GUI drew {d.texture?.name} in {d.rect}");
		Console.WriteLine($"SoundOn={PlayerPrefs.GetString("SoundOn")} MusicOn={PlayerPrefs.GetString("MusicOn")} level={Engine.level}");
	}

	static string Dump(Component c) {
		if (c is Animator anim) return "Animator " + string.Join(" ", anim.bools.Select(b => b.Key + "=" + b.Value));
		// Only public instance fields of primitive or Vector3 type are shown, inherited ones
		// included, so strings and references are left out; an AudioSource, for example, shows
		// mute, plays and enabled.
		return c.GetType().Name + " " + string.Join(" ", c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
			.Where(f => f.FieldType.IsPrimitive || f.FieldType == typeof(Vector3)).Select(f => f.Name + "=" + Convert.ToString(f.GetValue(c), CultureInfo.InvariantCulture)));
	}
}
