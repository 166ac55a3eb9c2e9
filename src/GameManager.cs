/*
 * Runs one gameplay session. Awake caches the HUD objects and the player in static fields, Start
 * loads the level's ammo counts and counts the objects tagged Enemy, and FixedUpdate refreshes the
 * ammo text and checks for defeat (no bullets and no missiles left) or victory (no enemies left).
 * Both outcomes play a canvas animation and then, through LateGamePause, freeze time and audio and
 * may show an interstitial ad. The button handlers clear ispause and load scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	public static GameObject btnBullet;
	public static GameObject btnMissile;
	public static Text txtBullet;
	public static Text txtMissile;
	public static Slider sliderPlayerHealth;
	public Slider enemiesSlider;
	/// <summary>
	/// True once game over, level complete or the pause menu has begun; it stops FixedUpdate from
	/// starting those again.
	/// </summary>
	bool ispause;
	public static GameObject Player;
	static Animator animatorCanvas;
	public GameObject[] enemies;
	private int _totalEnemies;
	public AudioClip explosionClip;
	/// <summary>
	/// Set after the first completion, so the unlock and the animation run only once even after
	/// Continue clears ispause.
	/// </summary>
	bool flagOnceGameComplete;
	IEnumerator pauseRoutine;

	public int TotalEnemies
	{
		get
		{
			return this._totalEnemies;
		}
		set
		{
			this._totalEnemies = value;
		}
	}
	void Awake()
	{
		// Time scale and audio pause are global and survive a scene load, so a scene loaded from a
		// paused or finished game would otherwise start frozen.
		Time.timeScale = 1;
		AudioListener.pause = false;
		ispause = false;
		btnBullet = GameObject.Find("btnBullet");
		btnMissile = GameObject.Find("btnMissile");
		txtBullet = btnBullet.transform.FindChild("Text").gameObject.GetComponent<Text>();
		txtMissile = btnMissile.transform.FindChild("Text").gameObject.GetComponent<Text>();
		sliderPlayerHealth = GameObject.Find("sliderPlayerHealth").GetComponent<Slider>();
		animatorCanvas = GameObject.Find("Canvas").GetComponent<Animator>();
		Player = GameObject.Find("Player");
	}

	void Start()
	{

		// Level is 1-based and the tables are 0-based, so level 3 reads index 2.
		GlobalGameState.c_bulletCount = GlobalGameState.g_bulletCount[Preferences.Instance.Level - 1];
		GlobalGameState.c_missileCount = GlobalGameState.g_missileCount[Preferences.Instance.Level - 1];
		txtBullet.text = GlobalGameState.c_bulletCount.ToString();
		txtMissile.text = GlobalGameState.c_missileCount.ToString();
		sliderPlayerHealth.value = sliderPlayerHealth.maxValue;
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
		TotalEnemies = enemies.Length;
		ConsoliAds.Instance.HideBanner();
	}

	void FixedUpdate()
	{
		Debug.Log("Total Enemies Are:" + TotalEnemies);
		txtBullet.text = GlobalGameState.c_bulletCount.ToString();
		txtMissile.text = GlobalGameState.c_missileCount.ToString();


		if (GlobalGameState.c_bulletCount <= 0 && GlobalGameState.c_missileCount <= 0 && !ispause)
		{
			GameOver();
		}

		if (TotalEnemies <= 0 && !flagOnceGameComplete && !ispause)
		{
			if (Preferences.Instance.Level == 6)
			{
				GameObject.Find("btnNext").SetActive(false);
			}
			// Unlocks a level only when the player has just beaten their highest unlocked one:
			// Level 2 with LevelUnlock 2 makes it 3, while replaying level 1 changes nothing.
			if (Preferences.Instance.Level == Preferences.Instance.LevelUnlock && Preferences.Instance.Level < 6)
			{
				Preferences.Instance.LevelUnlock++;
			}
			ispause = true;
			animatorCanvas.Play("LevelCompleteAnim");
			Player.GetComponent<RadarSystem>().enabled = false;
			StartCoroutine(LateGamePause(2f));
			flagOnceGameComplete = true;
		}
	}



	IEnumerator BeforeGameOver()
	{
		yield return new WaitForSeconds(2.5f);
		animatorCanvas.Play("GameOverAnim");
		GameObject.Find("Main Camera").GetComponent<AudioSource>().clip = explosionClip;
		GameObject.Find("Main Camera").GetComponent<AudioSource>().Play();
		StartCoroutine(LateGamePause(2f));
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so the wait must end before timeScale drops to 0. An
	/// interstitial is shown only when RemoveAds is 0.
	/// </summary>
	IEnumerator LateGamePause(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		AudioListener.pause = true;
		Time.timeScale = 0;
		if (Preferences.Instance.RemoveAds == 0)
		{
			ConsoliAds.Instance.ShowInterstitial(3);
		}
	}

	public void GameOver()
	{
		ispause = true;
		Player.GetComponent<Indicator>().enabled = false;
		StartCoroutine(BeforeGameOver());
	}

	public void MainMenu()
	{
		ispause = false;
		Application.LoadLevel("MainMenu");
	}

	public void Pause()
	{
		if (!ispause)
		{
			ispause = true;
			animatorCanvas.Play("PauseAnim");
			Player.GetComponent<RadarSystem>().enabled = false;
			Player.GetComponent<Indicator>().enabled = false;
			StartCoroutine(pauseRoutine = LateGamePause(1.5f));
		}
	}

	public void Continue()
	{
		// Cancels a pause freeze that is still waiting, which would otherwise set timeScale to 0
		// after the game had resumed.
		if (pauseRoutine != null)
			StopCoroutine(pauseRoutine);
		ispause = false;
		Time.timeScale = 1;
		AudioListener.pause = false;
		Player.GetComponent<RadarSystem>().enabled = true;
		Player.GetComponent<Indicator>().enabled = true;
		animatorCanvas.Play("PauseOutAnim");
	}

	public void Retry()
	{
		ispause = false;
		Application.LoadLevel("GamePlay");
	}

	public void NextLevel()
	{
		ispause = false;
		// Needs a LevelManager on the same GameObject. Level stops at that component's Levels
		// count, so on the last level this reloads the same level.
		if (Preferences.Instance.Level < this.gameObject.GetComponent<LevelManager>().Levels.Count)
			Preferences.Instance.Level++;
		Application.LoadLevel("GamePlay");
	}
}
