using UnityEngine;

public class FailMusic : MonoBehaviour
{
    public static FailMusic Instance = null;
    // Use this for initialization

    void Start()
    {
        // Keeps a single instance across scene loads. Any duplicate created after it destroys
        // itself in Start.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
         else if (Instance != null)
            Destroy(this.gameObject);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
