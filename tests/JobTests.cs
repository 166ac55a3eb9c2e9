/*
 * Drives the whole game through the host's typed commands and direct Engine steps, and checks
 * saved preferences, the ad stub's records, the canvas animator's state and which objects are
 * active. The game and the engine keep their state in statics, so the GameTest constructor resets
 * that state before each test and reopens the main menu, and the assembly attribute keeps tests
 * from running at the same time. Most tests enter a level with Play, which skips the menu and
 * level selection.
 */
using System.Linq;
using UnityEngine;
using static GlobalGameState;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts at the main menu of a first run, as the host opens it.</summary>
public abstract class GameTest
{
	/// <summary>
	/// Host.Start requests the scene and steps once, so the menu's Awake and Start have run when
	/// each test begins.
	/// </summary>
	protected GameTest()
	{
		Prefs.Reset();
		Ads.interstitials.Clear();
		Handheld.spinning = false;
		Input.axes.Clear();
		Input.acceleration = Vector3.zero;
		Host.Start();
	}

	/// <summary>
	/// Any reply fails the test: an error line, a disabled button or an unknown key; show always
	/// replies, so it is never sent through here.
	/// </summary>
	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Assert.Equal("", Host.Run(command));
	}

	protected static Preferences Prefs { get { return Preferences.Instance; } }
	protected static ConsoliAds Ads { get { return ConsoliAds.Instance; } }
	protected static Slider Health { get { return GameManager.sliderPlayerHealth; } }
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static string Anim() { return Find("Canvas").GetComponent<Animator>().state; }
	protected static bool On<T>(string name) where T : Behaviour { return Find(name).GetComponent<T>().enabled; }
	protected static string Label(string button) { return Find(button + "/Text").GetComponent<Text>().text; }
	protected static int Count(string name) { return Engine.objects.Count(o => o.name == name); }
	protected static bool Frozen() { return Time.timeScale == 0 && AudioListener.pause; }

	/// <summary>
	/// Two 50-point missile hits take an enemy's 100 health to 0; since no missile clone exists,
	/// each hit makes a throwaway one with that name.
	/// </summary>
	protected static void DestroyBothEnemies()
	{
		Run("hit Enemy1 missile_player(Clone)", "hit Enemy1 missile_player(Clone)", "hit Enemy2 missile_player(Clone)", "hit Enemy2 missile_player(Clone)");
	}

	/// <summary>Loads GamePlay at that level, as LevelSelection does.</summary>
	protected static void Play(int level)
	{
		// Steps once, so the scene is built and its scripts have run Awake and Start before the
		// test looks.
		Prefs.Level = level;
		Application.LoadLevel("GamePlay");
		Engine.Step();
	}
}

public class JobTests : GameTest
{
	[Fact]
	public void ProgressIsSavedInPlayerPrefsAndResetGivesTheDefaults()
	{
		Prefs.Level = 4;
		Prefs.LevelUnlock = 5;
		Prefs.RemoveAds = 1;
		// rateUs reads 1 because the constructor's visit to the menu counted once.
		Assert.Equal(new[] { 4, 5, 1, 1 }, new[] { "level", "levelUnlock", "ads", "rateUs" }.Select(k => PlayerPrefs.GetInt(k, 0)));
		Preferences.Instance.Reset();
		Assert.Equal(new[] { 1, 1, 0, 0 }, new[] { Prefs.Level, Prefs.LevelUnlock, Prefs.RemoveAds, Prefs.RateUs });
	}

	[Fact]
	public void MainMenuOpensWithAdsAndAsksForARatingEveryThirdVisit()
	{
		Assert.True(Find("mainmenu") != null && Find("levels") == null && Find("exit") == null && Find("help") == null);
		Assert.True(Ads.bannerShown);
		Assert.Equal(new[] { 0 }, Ads.interstitials);
		Time.timeScale = 0;
		AudioListener.pause = true;
		// The second and third visits; the third is expected to open the rating prompt and to undo
		// the pause set just above.
		Host.Start();
		Host.Start();
		Assert.Equal("RateUsAnim", Anim());
		Assert.True(Find("mainmenu") == null && Time.timeScale == 1 && !AudioListener.pause);
	}

	[Fact]
	public void MenuButtonsOpenAndCloseTheirPanels()
	{
		Run("click Play");
		Assert.True(Find("levels") != null && Find("mainmenu") == null);
		Run("click CloseLevelSelection", "click Help");
		Assert.True(Find("help") != null && On<Blur>("Main Camera"));
		Run("click CloseHelp");
		Assert.True(Find("mainmenu") != null && Find("help") == null && !On<Blur>("Main Camera"));
		Run("press Escape", "release Escape");
		Assert.NotNull(Find("exit"));
		Run("click NoExit");
		Assert.Null(Find("exit"));
		Run("click Exit", "click YesExit");
		Assert.True(Application.quit);
	}

	[Fact]
	public void RateAndLinkButtonsOpenTheStoreAndPlayAnimations()
	{
		Run("click RateUs");
		Assert.Equal(Ads.rateUsURL, Application.openedURL);
		Run("click MoreFun");
		Assert.Equal(Ads.moreFunURL, Application.openedURL);
		Run("click RateUsNow");
		Assert.Equal(Ads.rateUsURL, Application.openedURL);
		Run("click Play", "click NextArrow");
		Assert.Equal("LevelCompleteAnim2", Anim());
		Run("click PrevArrow");
		Assert.Equal("LevelCompleteAnim3", Anim());
		Run("click RateUsLater");
		Assert.True(Anim() == "MainMenuAnim" && Find("mainmenu") != null);
	}

	[Fact]
	public void LockedLevelsAreDisabledAndAnUnlockedOneStartsGamePlay()
	{
		Prefs.LevelUnlock = 2;
		Run("click Play");
		Assert.Equal("level2", Find("Level2/Image").GetComponent<Image>().sprite.name);
		Assert.Equal("lock", Find("Level3/Image").GetComponent<Image>().sprite.name);
		// Level3 is still locked, so click must refuse it with a reply.
		Assert.NotEqual("", Host.Run("click Level3"));
		Run("click Level2");
		Assert.True(Prefs.Level == 2 && Handheld.spinning && Application.loadedLevelName == "GamePlay");
	}

	[Fact]
	public void LevelStartsBehindItsStoryScreenForThreeSeconds()
	{
		RenderSettings.skybox = null;
		Play(2);
		Assert.True(Find("Level2") != null && Find("Level1") == null && Find("Story2") != null && Find("TouchControl") == null);
		Assert.NotNull(RenderSettings.skybox);
		Assert.False(On<RadarSystem>("Player") || On<Indicator>("Player"));
		Run("wait 3");
		Assert.True(Find("Story2") == null && Find("TouchControl") != null && On<RadarSystem>("Player") && On<Indicator>("Player"));
	}

	[Fact]
	public void RoundStartsWithTheLevelsAmmoFullHealthAndItsEnemies()
	{
		Play(3);
		Assert.Equal(g_bulletCount[2] + " " + g_missileCount[2], Label("btnBullet") + " " + Label("btnMissile"));
		Assert.Equal(300, Health.value);
		Assert.Equal(2, Find("GameManager").GetComponent<GameManager>().TotalEnemies);
		Assert.False(Ads.bannerShown);
		c_bulletCount = 5;
		// One frame later the label shows the count set directly, so the label is expected to
		// follow the global each frame.
		Run("wait 0.02");
		Assert.Equal("5", Label("btnBullet"));
	}

	[Fact]
	public void TouchPushesThePlaneOnceTheControlIsOnAndTiltTurnsIt()
	{
		Play(1);
		Rigidbody body = Find("Player").GetComponent<Rigidbody>();
		// During the story screen the touch pad is off and TouchController reads every axis as 0,
		// so no force builds up yet.
		Run("axis Vertical 1", "wait 1");
		Assert.Equal(0, body.force.z);
		Run("wait 2.1", "axis \"Mouse X\" 1", "tilt 0.5 0.5 0", "wait 0.5");
		Assert.True(body.force.z > 0 && body.force.x < 0);
		Vector3 turn = Find("Player").transform.eulerAngles;
		Assert.True(turn.x > 0 && turn.y > 0 && turn.z < 0);
	}

	[Fact]
	public void FiringShootsRoundsAndEnoughHitsDestroyAnEnemy()
	{
		Play(1);
		Run("press btnBullet", "wait 0.44", "release btnBullet");
		// wait 0.44 is 22 frames; at one shot per 0.1 s the test expects five rounds gone from
		// level 1's 60.
		Assert.Equal(55, c_bulletCount);
		Run("press Space", "wait 0.1", "release Space");
		Assert.True(c_bulletCount < 55);
		// Each shot leaves a bullet_player(Clone) that nothing destroys, so the clones match the
		// rounds used.
		Assert.Equal(60 - c_bulletCount, Count("bullet_player(Clone)"));
		// Nine 10-point hits leave the enemy on 10 health; the tenth brings it to 0.
		for (int i = 0; i < 9; i++)
			Run("hit Enemy1 bullet_player(Clone)");
		Assert.NotNull(Find("Enemy1"));
		Run("hit Enemy1 bullet_player(Clone)");
		Assert.Null(Find("Enemy1"));
		Assert.Equal(1, Find("GameManager").GetComponent<GameManager>().TotalEnemies);
	}

	[Fact]
	public void HitsTakeHealthFlashSmokeAndKillThePlane()
	{
		Play(1);
		Run("hit Player bullet_enemy(Clone)");
		// An enemy bullet takes 5 of the 300 health and shows the overlay.
		Assert.True(Health.value == 295 && Find("HittedGUI/overlay") != null);
		Run("hit Player Tower buildings");
		Assert.Equal(45, Health.value);
		Assert.Equal(90, Find("Player/Smoke").GetComponent<ParticleEmitter>().minEmission);
		Run("hit Player Tower buildings");
		Assert.Null(Find("Player"));
		// The camera then follows the wreck; at time scale 1 each LateUpdate closes 2 × 0.02 = 4%
		// of the gap, so from x 0 it passes 400 after about 40 of the 130 frames.
		Run("move PlayerWreck(Clone) 500 100 0", "wait 2.6");
		Assert.Equal("GameOverAnim", Anim());
		Assert.True(Find("Main Camera").transform.position.x > 400);
	}

	[Fact]
	public void RunningOutOfAmmoEndsTheGameThenFreezesIt()
	{
		Play(1);
		// 6.5 s covers 60 bullets at ten a second and 3.5 s covers 6 missiles at two a second, so
		// both run dry.
		Run("press btnBullet", "wait 6.5", "release btnBullet", "press btnMissile", "wait 3.5");
		Assert.Equal(0, c_bulletCount + c_missileCount);
		DestroyBothEnemies();
		Run("wait 2");
		AudioSource sound = Find("Main Camera").GetComponent<AudioSource>();
		Assert.True(Anim() == "GameOverAnim" && sound.isPlaying && sound.clip.name == "explosion" && !Frozen());
		Run("wait 2");
		// A lost round leaves LevelUnlock at 1.
		Assert.True(Frozen() && Ads.interstitials.Last() == 3 && Prefs.LevelUnlock == 1);
	}

	[Fact]
	public void DestroyingEveryEnemyCompletesTheLevelAndUnlocksTheNext()
	{
		Play(1);
		DestroyBothEnemies();
		Assert.Equal(2, Prefs.LevelUnlock);
		Assert.True(Anim() == "LevelCompleteAnim" && !On<RadarSystem>("Player") && Find("btnNext") != null);
		Run("wait 2");
		Assert.True(Frozen() && Ads.interstitials.Last() == 3);
	}

	[Fact]
	public void PauseContinueRetryNextLevelAndMainMenu()
	{
		Play(1);
		Run("click Pause", "wait 1.6");
		Assert.True(Anim() == "PauseAnim" && Frozen() && !On<Indicator>("Player"));
		Run("click Continue");
		Assert.True(Anim() == "PauseOutAnim" && Time.timeScale == 1 && !AudioListener.pause && On<RadarSystem>("Player") && On<Indicator>("Player"));
		// A Continue right after Pause keeps the game from freezing later.
		Run("click Pause", "click Continue", "wait 1.6");
		Assert.False(Frozen());
		GameObject player = Find("Player");
		Run("click Retry");
		// Retry rebuilds the scene, so Player is a new object.
		Assert.True(Find("Player") != player && Find("Level1") != null);
		Run("click NextLevel");
		Assert.True(Prefs.Level == 2 && Find("Level2") != null);
		Run("click MainMenu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
