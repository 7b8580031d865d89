/*
 * Opens the tutorial panel the first time Player or MyChar enters this trigger; the saved Tutorial
 * flag blocks any repeat.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {
	
	 
	 public GameObject tutorialPanel ;
    
	
	// Use this for initialization
	void Start () {
		
	}
	

	void Update () {
		
	}
	
	
	void OnTriggerEnter (Collider other) {
		if (PlayerPrefs.GetInt("Tutorial")==0)
		{
			if (other.gameObject.tag == "Player" ||other.gameObject.tag == "MyChar"  )
			{  
				tutorialPanel.gameObject.SetActive(true);
				PlayerPrefs.SetInt("Tutorial",1);
			}
			
		}
		
	}
}
