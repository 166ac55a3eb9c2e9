/*
 * Runs the main menu by switching which panel GameObject is active, with the main menu panel shown
 * and the other panels hidden at start. Start also resets time and audio, counts launches in
 * Preferences to show a rate prompt, and shows ads when RemoveAds is 0. The button handlers swap
 * panels, open ConsoliAds links or play Animator states.
 */
using UnityEngine;
using System.Collections;


public class MainMenuUI : MonoBehaviour {

	public Animator allAnim;
	
	public GameObject mainmenu;
	public GameObject levels;
	public GameObject exit;
	public GameObject help;
	
	void  Start (){
		
		mainmenu.SetActive (true);
		levels.SetActive (false);
		exit.SetActive (false);	
		help.SetActive (false);	
		// Restores normal time and audio in case an earlier scene left them paused.
		Time.timeScale = 1f;
		
		AudioListener.pause = false;

		Preferences.Instance.RateUs++;
		 // The counter rises once per Start, so values 3, 6 and 9 play the prompt. The main menu
		 // stays hidden until RateUsLater shows it again.
		 if(Preferences.Instance.RateUs % 3 == 0){
			allAnim.Play ("RateUsAnim");
			mainmenu.SetActive (false);
		}
       	if (Preferences.Instance.RemoveAds == 0)
		{

      		  ConsoliAds.Instance.ShowBanner(0);
			  ConsoliAds.Instance.ShowInterstitial(0);

       	}
	}	
	void  Update (){
		// Holding Escape sets the exit panel active on every frame, so NoExit can only hide it
		// once the key is released.
		if (Input.GetKey (KeyCode.Escape)) {
			exit.SetActive (true);
		}else if (Input.GetKey (KeyCode.Space)) {
		}
	}
	
	public void  Play (){
		
		mainmenu.SetActive (false);
		levels.SetActive (true);

		if (Preferences.Instance.RemoveAds == 0)
		{
			ConsoliAds.Instance.ShowInterstitial(1);
		}
	}
	public void  MoreFun (){
		
		Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
	}
	public void  RateUs (){
		
		Application.OpenURL(ConsoliAds.Instance.RateUsURL());
	}
	
	public void  Help (){
		
		mainmenu.SetActive (false);
		help.SetActive (true);	
		// Help and CloseHelp both need an object named exactly "Main Camera" that has a Blur
		// component.
		GameObject.Find ("Main Camera").GetComponent<Camera>().GetComponent <Blur>().enabled = true;
	}
	
	public void  CloseHelp (){
		
		help.SetActive (false);
		mainmenu.SetActive (true);
		GameObject.Find ("Main Camera").GetComponent<Camera>().GetComponent <Blur>().enabled = false;
	}
	
	public void  Settings (){
	}
	public void  RemoveAdsUp (){
		
		Debug.Log ("Remove ADs btn pressed");
	}
	
	public void  Exit (){
		
		exit.SetActive (true);
	}
	public void  CloseLevelSelection (){
		
		mainmenu.SetActive (true);
		levels.SetActive (false);
		if (Preferences.Instance.RemoveAds == 0)
		{
	ConsoliAds.Instance.ShowInterstitial(0);
		}
	}
	public void  NoExit (){
		exit.SetActive (false);
	}
	
	public void  YesExit (){
		
		Application.Quit ();
	}
	public void  RateUsNow (){
		
		Application.OpenURL(ConsoliAds.Instance.RateUsURL());
	}
	public void  RateUsLater (){
		
		allAnim.Play ("MainMenuAnim");
		mainmenu.SetActive (true);
		
	}	
	public void  NextArrow (){
		allAnim.Play ("LevelCompleteAnim2");
	}
	public void  PrevArrow (){
		allAnim.Play ("LevelCompleteAnim3");
	}
	/// <summary>
	/// Waits half a second, then plays LevelSelectionAnim, but only when started with
	/// StartCoroutine.
	/// </summary>
	IEnumerator  waitForSecond (){
		yield return new WaitForSeconds (0.5f);
		allAnim.Play ("LevelSelectionAnim");
	}
}
