using UnityEngine;
using System.Collections;

/// <summary>
/// The road of the run, on the scheme of NoZombieLoop: SpawnZombie calls GenerateEnv as the player
/// arrives on a segment, and another segment is put directly ahead of it along the run (+z, the way
/// PlayerControl moves) at the same height. currentMap is the segment the player is on, whose first
/// child GameManager.SavePlayerPosition takes as the revive point.
/// </summary>
public class ZombieLoop : MonoBehaviour
{
    public static ZombieLoop _instance;
    public GameObject[] loopRefabs;
    public GameObject currentMap;
    public int indexOfNextSpawn;
    public float lengthOfMap = 200f;

    void Awake()
    {
        _instance = this;
    }

    IEnumerator WaitToChangeTag()
    {
        // As in NoZombieLoop, both segments carry "ActivateMap" for 1.5 s.
        loopRefabs[indexOfNextSpawn].tag = "ActivateMap";

        yield return new WaitForSeconds(1.5f);

        currentMap.tag = "Untagged";
    }

    public void GenerateEnv()
    {
        currentMap = GameObject.FindGameObjectWithTag("ActivateMap");

        // Never the segment the player is on, unless there is only one.
        do
        {
            indexOfNextSpawn = Random.Range(0, loopRefabs.Length);
        } while (loopRefabs[indexOfNextSpawn] == currentMap && loopRefabs.Length > 1);

        loopRefabs[indexOfNextSpawn].transform.position = new Vector3(currentMap.transform.position.x, currentMap.transform.position.y, currentMap.transform.position.z + lengthOfMap);
        loopRefabs[indexOfNextSpawn].transform.rotation = currentMap.transform.rotation;
        StartCoroutine(WaitToChangeTag());
    }
}
