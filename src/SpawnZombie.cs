/*
 * Extends the zombie map once per activation. This happens on contact with the player, or in
 * Update once the map carries the ActivateMap tag and the player is at least 1 unit away. It then
 * generates the next environment through ZombieLoop and refreshes coins, power-ups and enemies
 * through GameManager. Finally it turns on the zombie object and deactivates itself; OnDisable
 * clears generated so the object can fire again once re-enabled.
 */
using UnityEngine;

public class SpawnZombie : MonoBehaviour
{

    private ZombieLoop zombieLoop;
    public GameObject currentMap;
    public bool isChange;
    public GameObject turnOnZombie;
    public GameObject map;
    public GameObject player;
    public bool generated;
    // Use this for initialization
    void Start()
    {
        zombieLoop = GameObject.FindGameObjectWithTag("GeneratedZombie").GetComponent<ZombieLoop>();
        isChange = false;
        generated = false;
    }
    // Update is called once per frame

    void Update()
    {
        if (generated == false && map.tag == "ActivateMap")
        {
            float dist = Vector3.Distance(this.gameObject.transform.position, player.transform.position);
            if (dist >= 1f)
            {
                generated = true;
                CollisionHappened();
            }
        }
    }

    void OnDisable()
    {
        generated = false;
    }

    void OnTriggerEnter(Collider col)
    {
         if (col.gameObject.tag == "Player" || col.gameObject.tag == "MyChar")
        {
            CollisionHappened();
        }
    }

    void CollisionHappened()
    {
        zombieLoop.GenerateEnv();
        GameManager.Instance.EnableAllCoinPickups();
        GameManager.Instance.RandomMagnetWhenPassThePrefab();
        GameManager.Instance.RandomSpeedupWhenPassThePrefab();
        GameManager.Instance.ShowUpEnemyWhenPassThePrefab();
        Debug.Log(map.name);
        turnOnZombie.gameObject.SetActive(true);
        // Deactivating here also runs OnDisable, which resets generated.
        this.gameObject.SetActive(false);
    }
}
