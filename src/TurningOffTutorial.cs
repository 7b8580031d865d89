using UnityEngine;

public class TurningOffTutorial : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
    {
        // Each enable schedules hiding after 3 seconds. Invoke looks the method up by its name
        // string, so renaming TurnItOff stops the call.
        Invoke("TurnItOff", 3f);
    }
	
	public void TurnItOff()
	{
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
