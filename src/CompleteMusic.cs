/*
 * Keeps a single music object alive across scene loads; any later copy that starts destroys its
 * own GameObject.
 */
using UnityEngine;

public class CompleteMusic : MonoBehaviour {
    public static CompleteMusic Instance = null;
    // Use this for initialization
    void Start () {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
         else if (Instance != null)
            Destroy(this.gameObject);
    }
}
