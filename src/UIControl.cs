/*
 * Runs the main menu. On Start it sets up a top banner, preloads an interstitial through MoPubAds
 * and logs the screen. After that, buttons and the Escape key drive exiting, replaying, choosing a
 * level, opening store pages, the currency cheats and loading scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIControl : MonoBehaviour
{
	public GameObject loadingPanel;
	public GameObject exitPanel;
	public GameObject mainUi;
	private AudioSource audioClick;
	// Use this for initialization
	void Start ()
	{
		MoPubAds.initBanner (MoPubAds._bannerAdUnitId, MoPubAdPosition.TOP_CENTER);
		MoPubAds.showBanner (MoPubAds._bannerAdUnitId);
		MoPubAds.loadAd (MoPubAds._interstitialOnStartId);
		
		Analytics.LogScreen ("Main Menu");
		
		audioClick = GetComponent <AudioSource> ();
		
	}
	
	
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Exit ();
		}
	}

	public void MoreApps ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
		
	}
	
	public void RateUs ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.lost.temple.running");
		
	}
	
	public void Exit ()
	{
		// Exit is ignored while the loading panel is showing, so pressing Escape during a scene
		// load does not open the exit prompt.
		if (loadingPanel.gameObject.activeInHierarchy == false) {
			exitPanel.gameObject.SetActive (true);
			mainUi.gameObject.SetActive (false);
			MoPubAds.showAd (MoPubAds._interstitialOnStartId);
		}
	}
	
	public void Yes ()
	{
		
		Application.Quit ();
	}
	
	public void No ()
	{
		
		exitPanel.gameObject.SetActive (false);
		mainUi.gameObject.SetActive (true);
	}
	
	public void ReplayGame ()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}
	
	public void ChooseLevel ()
	{
		// missionSelect is static, so its value survives the load of scene 2.
		GameManager.missionSelect = 1;
		SceneManager.LoadScene (2);
	}
	
	public void CheatDiamond ()
	{
		int currentDiamond = PlayerPrefs.GetInt (TAGS.diamonHas);
		// Adds 500 to the saved count; a missing key reads as 0, so the first use stores 500.
		PlayerPrefs.SetInt (TAGS.diamonHas, currentDiamond + 500);
	}
	
	public void CheatCoin ()
	{
		int currentCoin = PlayerPrefs.GetInt (TAGS.coinHas);
		PlayerPrefs.SetInt (TAGS.coinHas, currentCoin + 500);
	}
	
	public void LoadMenu ()
	{
		loadingPanel.gameObject.SetActive (true);
		mainUi.gameObject.SetActive (false);
		audioClick.Play ();
		SceneManager.LoadSceneAsync (1);

	}
	
}
