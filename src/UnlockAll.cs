/*
 * Each time a scene containing this loads, it writes saved data in Awake that marks missions 1 to
 * 10 and outfits one to three as unlocked and sets all four gear values to 5.
 */
using UnityEngine;

public class UnlockAll : MonoBehaviour
{
	
	void Awake ()
	{
		PlayerPrefs.SetInt ("mission1", 1);
		PlayerPrefs.SetInt ("mission2", 1);
		PlayerPrefs.SetInt ("mission3", 1);
		PlayerPrefs.SetInt ("mission4", 1);
		PlayerPrefs.SetInt ("mission5", 1);
		PlayerPrefs.SetInt ("mission6", 1);
		PlayerPrefs.SetInt ("mission7", 1);
		PlayerPrefs.SetInt ("mission8", 1);
		PlayerPrefs.SetInt ("mission9", 1);
		PlayerPrefs.SetInt ("mission10", 1);
		
		PlayerPrefs.SetInt (TAGS.isOutfitOne, 1);
		PlayerPrefs.SetInt (TAGS.isOutfitTwo, 1);
		PlayerPrefs.SetInt (TAGS.isOutfitThree, 1);
		
		
		PlayerPrefs.SetInt (TAGS.playerBloodGear, 5);
		PlayerPrefs.SetInt (TAGS.playerDelayAttackGear, 5);
		PlayerPrefs.SetInt (TAGS.playerMagnetGear, 5);
		PlayerPrefs.SetInt (TAGS.playerSpeedGear, 5);
		
		
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	
	void Update ()
	{
	
	}
}
