using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class LevelSelection : MonoBehaviour {
	//add lock sprite object in inspector
	public Sprite lockSprite;
	//list for selection buttons
	public List<Button> selectionButtons = new List<Button>();
	
	
	// Use this for initialization
	void  Start (){
		//for loop for buttons of levels selections
		for (int j = 0; j<selectionButtons.Count; j++) {
			// Buttons are zero-based, so with LevelUnlock 3 the buttons 0 to 2 stay clickable and
			// every later one is disabled.
			if(j < Preferences.Instance.LevelUnlock){
				selectionButtons[j].enabled=true;
			}else{
				selectionButtons[j].enabled=false;
				//clear the level image and put lock/unlock image
				selectionButtons[j].gameObject.transform.FindChild("Image").GetComponent<Image>().sprite = lockSprite;
			}
			
		}

	}
	
	// Update is called once per frame
	void  LateUpdate (){
		if (Input.GetKey (KeyCode.Escape)) {
		}
	}
	void  BackMainMenu (){
		Application.LoadLevel("Environment Selection");
		StartDialog();

	}
	void  LevelsCommon ( int LevelNumber){
		
		// The level number is stored before the scene load so the GamePlay scene can read which
		// level to start.
		Preferences.Instance.Level = LevelNumber;
		// The spinner starts before the load call so it shows while GamePlay loads.
		StartDialog();       
		Application.LoadLevel("GamePlay");
		
	}
	/// <summary>
	/// Level numbers passed here are 1-based, matching the unlock count checked in Start.
	/// </summary>
	public void Level1 (){
		LevelsCommon (1);
	}
	public void Level2 (){
		LevelsCommon (2);
	}
	public void Level3 (){
		LevelsCommon (3);		
	}
	public void Level4 (){
		LevelsCommon (4);
	}
	public void Level5 (){
		LevelsCommon (5);		
	}
	public void Level6 (){
		LevelsCommon (6);
	}	
	public void Level7 (){
		LevelsCommon (7);
	}
	public void Level8 (){
		LevelsCommon (8);
	}
	public void Level9 (){
		LevelsCommon (9);
	}
	public void Level10 (){
		LevelsCommon (10);
	}
	public static void StartDialog (){
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.InversedLarge);
		Handheld.StartActivityIndicator();
	}
}
