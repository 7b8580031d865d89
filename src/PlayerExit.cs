/*
 * When a Player-tagged collider enters this trigger, it activates the next path piece and the
 * environment spawner, then deactivates its own GameObject so it fires only once until it is
 * enabled again.
 */
using UnityEngine;

public class PlayerExit : MonoBehaviour {
    public GameObject envSpawner;
    public GameObject activeNextPathch;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            ActiveEnv();
        }
    }

    void ActiveEnv()
    {
        activeNextPathch.gameObject.SetActive(true);
        envSpawner.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
    }
}
