// What the menu and the game do, on the example's scenes, then the rules that they rest on.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share the Engine, Input, GUI and PlayerPrefs statics, which is why parallel runs are
/// off and each test begins with Engine.Start.
/// </summary>
public class GameTests {
	// A new run at the menu, one frame played so that Start has run.
	static void Menu() {
		Engine.Start(Program.Menu, Program.Game);
		// This rounds to one frame, which calls Start on every menu behaviour.
		Run("wait 0.01");
	}

	static void Game() {
		Menu();
		// A level asked for during a frame loads only at that frame's end, and its behaviours
		// start in the next frame, hence two one-frame waits.
		Run("click PlayGame", "wait 0.01", "wait 0.01");
	}

	static void Run(params string[] lines) {
		// The line is the failure message, so a failing test names its command.
		foreach (string line in lines) Assert.True(Program.Run(line), line);
	}

	static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	static float Scale(string name) => GameObject.Find(name).transform.localScale.x;
	static float Alpha(string name) => Get<UIWidget>(name).alpha;
	/// <summary>
	/// This reads the gun's Animator, where a bool that was never set reads false.
	/// </summary>
	static bool Flag(string name) => Get<Animator>("Gun").GetBool(name);
	/// <summary>
	/// Clones are named with "(Clone)" and drop out of the scene once their Destroy delay has
	/// passed.
	/// </summary>
	static int Count(string name) => Engine.objects.FindAll(o => o.name == name).Count;

	[Fact]
	public void StartKeepsFalseAndTurnsMissingIntoTrue() {
		Engine.Start(Program.Menu, Program.Game);
		PlayerPrefs.SetString("SoundOn", "False");
		Run("wait 0.01");
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
	}

	[Fact]
	public void MusicButtonsStoreTheSettingAndMuteTheMenu() {
		Menu();
		Run("click MusicOn");
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Assert.True(Get<AudioSource>("UI Root").mute);
		Assert.Equal((0f, 1f), (Alpha("Button-music-on"), Alpha("Button-music-off")));
		Run("click MusicOff");
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Assert.False(Get<AudioSource>("UI Root").mute);
		Assert.Equal((1f, 0f), (Alpha("Button-music-on"), Alpha("Button-music-off")));
	}

	[Fact]
	public void SoundButtonsStoreTheSetting() {
		Menu();
		Run("click SoundOn");
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal((0f, 1f), (Alpha("Button-sound-on"), Alpha("Button-sound-off")));
		Run("click SoundOff");
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal((1f, 0f), (Alpha("Button-sound-on"), Alpha("Button-sound-off")));
	}

	[Fact]
	public void HelpAndBackSwapThePanels() {
		Menu();
		// Half a second is 30 frames, past the 0.3 second tweens, and the clamp leaves the scales
		// at exactly 0 or 1.
		Run("click HelpGame", "wait 0.5");
		Assert.Equal((1f, 0f, 0f), (Scale("Panel-Help"), Scale("Main-Menu"), Scale("Panel-quit")));
		Run("click Back", "wait 0.5");
		Assert.Equal((0f, 1f, 0f), (Scale("Panel-Help"), Scale("Main-Menu"), Scale("Panel-quit")));
	}

	[Fact]
	public void EscapeAsksToQuitAndNoQuitKeepsTheMusicSetting() {
		Menu();
		Run("press Escape", "wait 0.5");
		Assert.Equal((0f, 0f, 1f), (Scale("Panel-Help"), Scale("Main-Menu"), Scale("Panel-quit")));
		Run("click noQuit", "wait 0.5");
		Assert.Equal((0f, 1f, 0f), (Scale("Panel-Help"), Scale("Main-Menu"), Scale("Panel-quit")));
		Assert.False(Get<AudioSource>("UI Root").mute);
		Run("click MusicOn", "click noQuit");
		Assert.True(Get<AudioSource>("UI Root").mute);
		Run("click QuitTheGame");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void PlayLoadsTheGame() {
		Game();
		Assert.Equal(1, Engine.level);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));
	}

	[Fact]
	public void MoreGamesOpensTheStore() {
		Menu();
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try { Run("click MoreGames"); } finally { Console.SetOut(console); }
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer", output.ToString());
	}

	[Fact]
	public void PlayerWalksTurnsAndJumps() {
		Game();
		Transform player = GameObject.Find("Player").transform;
		Run("axis 1 Vertical", "wait 0.5");
		// Forward at 5 units a second for 30 frames of 1/60 s gives 2.5, if Vertical reaches
		// FPSController as forward 1.
		Assert.InRange(player.position.z, 2.4f, 2.6f);
		Run("axis 0 Vertical", "axis 4 Mouse X", "wait 0.1");
		Assert.NotEqual(0f, player.rotation.eulerAngles.y);
		Run("press Jump", "wait 0.2");
		// Frame by frame, 12 frames after take-off at 5 against gravity 9.81 give a height of
		// about 0.82 (1 − 9.81 · 66 / 3600).
		Assert.True(player.position.y > 0.5f);
		Run("release Jump", "wait 2");
		// Landing comes after about 63 frames, long before the wait ends, and is clamped back to
		// exactly the take-off height 0.
		Assert.Equal(0f, player.position.y);
	}

	[Fact]
	public void MovementThresholds() {
		Game();
		Movement m = Get<Movement>("Player");
		Run("axis 0.2 Horizontal", "axis 4 Mouse X", "wait 0.05");
		Assert.False(m.Walk);
		Assert.True(m.aim);
		Run("axis -0.3 Horizontal", "axis 1 Mouse X", "wait 0.05");
		Assert.True(m.Walk);
		Assert.True(m.aim);
		Run("axis 0 Mouse X", "wait 0.05");
		Assert.False(m.aim);
	}

	[Fact]
	public void SliderZoomsAndUnzooms() {
		Game();
		Run("slider 20", "wait 2");
		Assert.InRange(Camera.main.fieldOfView, 20, 25);
		Assert.False(Get<Camera>("GunView").enabled);
		Assert.True(Flag("zoom"));
		Run("slider 45", "wait 2");
		Assert.InRange(Camera.main.fieldOfView, 55, 60);
		Assert.True(Get<Camera>("GunView").enabled);
		Assert.False(Flag("zoom"));
	}

	[Theory]
	[InlineData("slider 5", "wait 0.05", true)]
	[InlineData("slider 40", "wait 0.05", true)]
	[InlineData("press Fire3", "wait 0.01", true)]
	public void ZoomRange(string command, string wait, bool zoomed) {
		Game();
		Run(command, wait);
		Assert.Equal(zoomed, Get<GunBehaviour>("Gun").Zooming);
	}

	[Fact]
	public void HeldFireShootsOncePerDelayWhileZoomed() {
		Game();
		GunBehaviour.gunShoot = AS_BulletHiter.isKilled = false;
		Run("slider 20", "wait 0.2", "press Fire1", "wait 0.5");
		Assert.Equal((5, 5, 5), (Count("AS_Bullet(Clone)"), Count("SparkyMuzzleFire(Clone)"), Count("Shell(Clone)")));
		Assert.Equal(5, Get<AudioSource>("Gun").plays);
		Assert.True(GunBehaviour.gunShoot && AS_BulletHiter.isKilled && Flag("shoot"));
		Assert.True(Get<Rigidbody>("Shell(Clone)").velocity.z > 0);
		Run("release Fire1", "wait 0.01");
		Assert.False(Flag("shoot"));
		Run("wait 2");
		// Every shell's Destroy delay has come due within these 2 seconds.
		Assert.Equal(0, Count("Shell(Clone)"));
	}

	[Fact]
	public void NoShotUnzoomedAndNoSoundWithSoundOff() {
		Game();
		Run("press Fire1", "wait 0.1");
		Assert.True(Flag("shoot"));
		Assert.Equal(0, Count("AS_Bullet(Clone)"));
		Get<GunBehaviour>("Gun").ShootFalse();
		Assert.False(Flag("shoot"));
		PlayerPrefs.SetString("SoundOn", "False");
		Run("slider 20", "wait 0.2");
		Assert.NotEqual(0, Count("AS_Bullet(Clone)"));
		// plays counts AudioSource.Play calls, so the shots went off without sound.
		Assert.Equal(0, Get<AudioSource>("Gun").plays);
	}

	[Fact]
	public void OverlayDrawsCrosshairOrScopeScaledToTheScreen() {
		Game();
		Run("screen 2560 1600", "wait 0.01");
		Assert.Equal("crosshair", GUI.drawn[0].texture.name);
		// 2560 by 1600 is twice 1280 by 800, so the crosshair's (615, 375, 50, 50) is drawn
		// doubled as (1230, 750, 100, 100).
		Assert.Equal(new Rect(1230, 750, 100, 100), GUI.drawn[0].rect);
		Run("slider 20", "wait 0.05");
		Assert.Equal("scope", GUI.drawn[0].texture.name);
		Assert.Equal(new Rect(0, 0, 2560, 1600), GUI.drawn[0].rect);
	}

	[Fact]
	public void GunAnimationFollowsThePlayer() {
		Game();
		Run("axis 1 Horizontal", "axis 4 Mouse X", "axis 4 Mouse Y", "wait 0.05");
		Assert.True(Flag("walk") && Flag("aim") && Flag("aimY"));
		Run("axis 0 Horizontal", "axis 0 Mouse X", "axis 0 Mouse Y", "wait 0.05");
		Assert.False(Flag("walk") || Flag("aim") || Flag("aimY"));
	}
}
