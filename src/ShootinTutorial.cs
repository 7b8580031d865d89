/*
 * Shows the shooting hint only once: the first Player or MyChar entry stores a saved flag that
 * blocks every later showing.
 */
using UnityEngine;

public class ShootinTutorial : MonoBehaviour {
	
	 
	 public GameObject text ;

    
	
	// Use this for initialization
	void Start () {
		
		
	}
	

	void Update () {
		
		
	}
	
	
	void OnTriggerEnter (Collider other) {
		if (PlayerPrefs.GetInt("Shooter")==0)
		{
			if (other.gameObject.tag == "Player" ||other.gameObject.tag == "MyChar"  )
			{  
				text.gameObject.SetActive(true);
				PlayerPrefs.SetInt("Shooter",1);
			}
			
		}
		
	}
}
