/*
 * A lazily created singleton that mirrors five integers in PlayerPrefs. The constructor loads
 * them, with a default of 1 for level and unlocked level and 0 for the rest, and each property
 * setter writes all five back and saves at once.
 */
using UnityEngine;

public class Preferences
{
	private static Preferences _instance;
	int _ads;
	int _score;
	int _rateUs;
	int _level = 1;
	int _levelUnlock = 1;

	private Preferences()
	{
		Load();
	}

	public static Preferences Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Preferences();
			}
			return _instance;
		}
	}

	private void Load()
	{
		_level = PlayerPrefs.GetInt("level", 1);
		_ads = PlayerPrefs.GetInt("ads", 0);
		_score = PlayerPrefs.GetInt("score", 0);
		_rateUs = PlayerPrefs.GetInt("rateUs", 0);
		_levelUnlock = PlayerPrefs.GetInt("levelUnlock", 1);
	}

	private void Save()
	{
		PlayerPrefs.SetInt("level", _level);
		PlayerPrefs.SetInt("score", _score);
		PlayerPrefs.SetInt("rateUs", _rateUs);
		PlayerPrefs.SetInt("ads", _ads);
		PlayerPrefs.SetInt("levelUnlock", _levelUnlock);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Deletes every PlayerPrefs key, not just these five, then reloads so the fields go back to
	/// their defaults.
	/// </summary>
	public void Reset()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		Load();
	}
	public int Level
	{
		get {return _level;}
		set{_level = value; Save();}
	}
	public int Score
	{
		get {return _score;}
		set{_score = value; Save();}
	}
	public int RateUs
	{
		get {return _rateUs;}
		set{_rateUs = value; Save();}
	}
	public int LevelUnlock
	{
		get {return _levelUnlock;}
		set{_levelUnlock = value; Save();}
	}
	public int RemoveAds
	{
		get {return _ads;}
		set{_ads = value; Save();}
	}
}
