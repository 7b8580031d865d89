/*
 * When the player enters this trigger, it has the NoZombieLoop found by tag choose the next spawn,
 * asks GameManager to show enemies, and then changes tags.
 */
using UnityEngine;

public class SpawnNoZombie : MonoBehaviour {
	
	private NoZombieLoop noZombieLoop;
	public GameObject currentMap;
	// Use this for initialization
	void Start () {
		noZombieLoop = GameObject.FindGameObjectWithTag ("NoGeneratedZombie").GetComponent<NoZombieLoop>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter (Collider col)
	{
		if (col.tag == "Player") {
			noZombieLoop.ChooseRandomSpawn();
            GameManager.Instance.ShowUpEnemyWhenPassThePrefab();
			noZombieLoop.ChangeTag();
		}
	}
}
