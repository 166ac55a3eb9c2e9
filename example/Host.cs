// The host's part, which Unity would play: the two scenes, built in code, and typed commands for
// the player's touches and keys and for the physics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Handlers for the on-screen fire buttons, keyed by the button object's name and given true on
	/// press and false on release. GamePlay fills it; being static it outlives the scene, so press
	/// and release also require an active object of that name.
	/// </summary>
	static readonly Dictionary<string, Action<bool>> fireButtons = new Dictionary<string, Action<bool>>();

	static void Main()
	{
		// Parsing and printing then use '.' as the decimal mark whatever the machine's culture, so
		// wait 0.5 and the floats Show prints read the same everywhere.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Start();
		string line;
		// Most commands reply with an empty string, so only show and refusals print anything.
		while (!Application.quit && (line = Console.ReadLine()) != null)
			Console.Write(Run(line));
	}

	/// <summary>
	/// LoadLevel only records the name; the Step builds MainMenu and runs its Awake and Start.
	/// Registering again replaces the builders, so this can be called repeatedly to reopen the
	/// menu.
	/// </summary>
	public static void Start()
	{
		Engine.Register("MainMenu", MainMenu);
		Engine.Register("GamePlay", GamePlay);
		Application.LoadLevel("MainMenu");
		Engine.Step();
	}

	/// <summary>Every command but show is followed by one frame.</summary>
	public static string Run(string line)
	{
		// Splits on whitespace but keeps a double-quoted span as one word without its quotes: axis
		// "Mouse X" 1 gives axis, Mouse X and 1.
		string[] w = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
		if (w.Length == 0)
			return "";
		try
		{
			switch (w[0])
			{
				case "show":
					return Show();
				case "wait":
					// Seconds become whole frames of fixedDeltaTime, rounded: wait 0.44 gives 22
					// frames and wait 3 gives 150. While paused the frames still run, with a zero
					// deltaTime. This case returns before the Step below, so it adds no extra
					// frame.
					for (int i = (int)Math.Round(Number(w[1]) / Time.fixedDeltaTime); i > 0; i--)
						Engine.Step();
					return "";
				case "click":
					// A missing or inactive object throws inside Find and becomes an error line;
					// any refusal returns before the frame is stepped.
					Button button = Find(w[1]).GetComponent<Button>();
					if (button == null || !button.enabled)
						return w[1] + " is not an enabled button\n";
					button.onClick();
					break;
				case "press":
				case "release":
					// A word naming a KeyCode member is a keyboard key; anything else must be a
					// registered fire button whose object is active.
					if (Enum.TryParse(w[1], out KeyCode key))
						Input.SetKey(key, w[0] == "press");
					else if (fireButtons.ContainsKey(w[1]) && GameObject.Find(w[1]) != null)
						fireButtons[w[1]](w[0] == "press");
					else
						return "no key or fire button " + w[1] + "\n";
					break;
				case "axis":
					Input.axes[w[1]] = Number(w[2]);
					break;
				case "tilt":
					Input.acceleration = Vector(w, 1);
					break;
				case "move":
					Find(w[1]).transform.position = Vector(w, 2);
					break;
				case "hit":
					GameObject target = Find(w[1]);
					GameObject other = GameObject.Find(w[2]);
					// With no active object of that name, a throwaway one is made with the tag in
					// the fourth word, or Untagged, and queued for destruction so it is gone after
					// the Step below: hit Player Tower buildings makes Tower tagged buildings.
					if (other == null)
					{
						other = new GameObject(w[2]) { tag = w.Length > 3 ? w[3] : "Untagged" };
						UnityEngine.Object.Destroy(other);
					}
					Engine.Collide(target, other);
					break;
				default:
					return "unknown command " + w[0] + "\n";
			}
			Engine.Step();
			return "";
		}
		catch (Exception e)
		{
			// Catches what fails here, such as a missing word or a number that doesn't parse; an
			// exception inside a script's message is logged by the engine instead.
			return "error: " + e.Message + "\n";
		}
	}

	static GameObject Find(string name) { return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name); }
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
	static Vector3 Vector(string[] w, int at) { return new Vector3(Number(w[at]), Number(w[at + 1]), Number(w[at + 2])); }

	static string Show()
	{
		StringBuilder text = new StringBuilder("scene " + Application.loadedLevelName + "\n");
		// One line per object active in the hierarchy, in creation order: its path, then each
		// component state that isn't null.
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
			text.AppendLine(string.Join(" ", new[] { Engine.Path(o) }.Concat(o.components.Select(State).Where(s => s != null))));
		Preferences prefs = Preferences.Instance;
		text.AppendLine("timeScale " + Time.timeScale + ", audio paused " + AudioListener.pause + ", skybox " + (RenderSettings.skybox == null ? "" : RenderSettings.skybox.name) + ", spinner " + Handheld.spinning);
		text.AppendLine("saved: level " + prefs.Level + ", unlocked " + prefs.LevelUnlock + ", visits " + prefs.RateUs + ", ads " + prefs.RemoveAds);
		text.AppendLine("ads: banner " + ConsoliAds.Instance.bannerShown + ", interstitials [" + string.Join(" ", ConsoliAds.Instance.interstitials) + "], last URL " + Application.openedURL);
		return text.ToString();
	}

	/// <summary>
	/// The cases are tried in order, so a Button, a Camera or an AudioSource that isn't playing
	/// falls to the Behaviour case and shows only when disabled, as Button=off.
	/// </summary>
	static string State(Component c)
	{
		switch (c)
		{
			case Transform t:
				return t.parent == null && !t.position.Equals(Vector3.zero) ? "at " + t.position + " turned " + t.eulerAngles : null;
			case Text t:
				return "text=" + t.text;
			case Slider s:
				return "value=" + s.value;
			case Image i:
				return "sprite=" + i.sprite.name;
			case Rigidbody r:
				return "force=" + r.force;
			case ParticleEmitter e:
				return e.emit ? "smoke=" + e.minEmission + "-" + e.maxEmission : null;
			case Animator a:
				return "anim=" + a.state;
			case AudioSource a when a.isPlaying:
				return "playing=" + a.clip.name;
			case Behaviour b:
				return b.enabled ? null : b.GetType().Name + "=off";
		}
		return null;
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent == null ? null : parent.transform;
		o.SetActive(active);
		return o;
	}

	static Button Buttons(GameObject parent, object target, params string[] methods)
	{
		Button button = null;
		foreach (string method in methods)
		{
			button = Make(method, parent).AddComponent<Button>();
			// Binds each button to the target's method of the same name, so a misspelt name throws
			// while the scene is built; the name is also the object name that click looks up. The
			// last button made is returned.
			button.onClick = (Action)Delegate.CreateDelegate(typeof(Action), target, method);
		}
		return button;
	}

	/// <summary>
	/// Runs inside Engine.Step before its Awake and Start passes, so every field wired here is set
	/// when the scripts first run.
	/// </summary>
	static void MainMenu()
	{
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<Blur>().enabled = false;
		GameObject canvas = Make("Canvas");
		MainMenuUI menu = canvas.AddComponent<MainMenuUI>();
		menu.allAnim = canvas.AddComponent<Animator>();
		menu.mainmenu = Make("mainmenu", canvas);
		menu.levels = Make("levels", canvas);
		menu.exit = Make("exit", canvas);
		menu.help = Make("help", canvas);
		Buttons(menu.mainmenu, menu, "Play", "MoreFun", "RateUs", "Help", "Settings", "RemoveAdsUp", "Exit");
		Buttons(menu.levels, menu, "CloseLevelSelection", "NextArrow", "PrevArrow");
		Buttons(menu.exit, menu, "NoExit", "YesExit");
		Buttons(menu.help, menu, "CloseHelp");
		Buttons(canvas, menu, "RateUsNow", "RateUsLater");
		LevelSelection selection = menu.levels.AddComponent<LevelSelection>();
		selection.lockSprite = new Sprite { name = "lock" };
		for (int i = 1; i <= 10; i++)
		{
			Button level = Buttons(menu.levels, selection, "Level" + i);
			Make("Image", level.gameObject).AddComponent<Image>().sprite = new Sprite { name = "level" + i };
			selection.selectionButtons.Add(level);
		}
		ConsoliAds.Instance.moreFunURL = "market://search?q=pub:Example+Games";
		ConsoliAds.Instance.rateUsURL = "market://details?id=com.example.aircombat";
	}

	static void GamePlay()
	{
		GameObject canvas = Make("Canvas");
		canvas.AddComponent<Animator>();
		// The ammo labels sit in Text children of btnBullet and btnMissile; these names are also
		// the fireButtons keys below.
		Make("Text", Make("btnBullet", canvas)).AddComponent<Text>();
		Make("Text", Make("btnMissile", canvas)).AddComponent<Text>();
		Make("sliderPlayerHealth", canvas).AddComponent<Slider>().maxValue = 300;
		HittedGUI hitted = Make("HittedGUI", canvas).AddComponent<HittedGUI>();
		hitted.overlay = Make("overlay", hitted.gameObject, false);

		GameObject managers = Make("GameManager");
		LevelManager levels = managers.AddComponent<LevelManager>();
		GameManager game = managers.AddComponent<GameManager>();
		game.explosionClip = new AudioClip { name = "explosion" };
		Buttons(canvas, game, "NextLevel").gameObject.name = "btnNext";
		Buttons(canvas, game, "Pause", "Continue", "Retry", "MainMenu", "NextLevel");
		levels.skyBox = new[] { "day", "dusk", "night" }.Select(n => new Material { name = n }).ToArray();
		levels.storyBoard = Enumerable.Range(1, 6).Select(i => Make("Story" + i, canvas, false)).ToArray();
		for (int i = 1; i <= 6; i++)
		{
			GameObject level = Make("Level" + i, null, false);
			levels.Levels.Add(level);
			for (int j = 1; j <= 2; j++)
			{
				GameObject enemy = Make("Enemy" + j, level);
				enemy.tag = "Enemy";
				enemy.AddComponent<EnemyControl>();
			}
		}
		levels.touchControl = Make("TouchControl");

		GameObject player = levels.Player = Make("Player");
		player.transform.position = new Vector3(0, 100, 0);
		PlayerControl control = player.AddComponent<PlayerControl>();
		player.AddComponent<RadarSystem>();
		player.AddComponent<Indicator>();
		player.AddComponent<Rigidbody>();
		Make("Smoke", player).AddComponent<ParticleEmitter>();
		GameObject weapon = Make("weapon", player);
		control.muzzles = new[] { Make("Muzzle1", weapon).AddComponent<ParticleSystem>(), Make("Muzzle2", weapon).AddComponent<ParticleSystem>() };
		control.missileshootParticle = Make("MissileFlash", weapon).AddComponent<ParticleSystem>();
		// Projectile templates are inactive roots, and each copy is named with (Clone) added, such
		// as bullet_player(Clone), the name EnemyControl checks. This launcher keeps the default
		// fireDelay of 0.1 s.
		Make("Bullet", weapon).AddComponent<WeaponLauncher>().projectile = Make("bullet_player", null, false);
		WeaponLauncher missiles = control.m_WeaponLauncher = Make("Missile", weapon).AddComponent<WeaponLauncher>();
		missiles.projectile = Make("missile_player", null, false);
		missiles.isMissile = true;
		missiles.fireDelay = 0.5f;
		control.touchCtrl = levels.touchControl.AddComponent<TouchController>();
		control.hittedGUI = hitted;
		control.deadObj = Make("PlayerWreck", null, false);
		fireButtons["btnBullet"] = down => { if (down) control.EnableShootBullet(); else control.DisableShootBullet(); };
		fireButtons["btnMissile"] = down => { if (down) control.EnableShootMissile(); else control.DisableShootMissile(); };

		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		camera.AddComponent<CameraShake>();
		camera.AddComponent<CameraSmoothFollow>().Target = player;
	}
}
