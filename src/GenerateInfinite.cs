/*
 * Recycles a fixed set of map sections by moving the next one behind the section that carries the
 * ActivateMap tag. Update rerolls indexOfNextSpawn every frame, so ChooseRandomSpawn and ChangeTag
 * must run in the same frame to act on the same section. ChooseRandomSpawn also stores currentMap,
 * which the tag coroutine untags later, so it has to run first.
 */
using UnityEngine;
using System.Collections;

public class GenerateInfinite : MonoBehaviour
{
    public GameObject[] loopRefabs;
    private Transform playerTransform;
    public GameObject currentMap;
    public int indexOfLoop;
    public int indexOfNextSpawn;
    public bool isAlreadySpawned;
    public int previousSpawnIndex;
    public int amnOnScreen=300;

    void Start()
    {
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        // Picks a random index that differs from the last one used. With a single section the
        // condition fails and that index repeats.
        do
        {
            indexOfNextSpawn = Random.Range(0, loopRefabs.Length);
        } while (indexOfNextSpawn == previousSpawnIndex && loopRefabs.Length > 1);

        
    }
    IEnumerator WaitToChangeTag()
    {
        loopRefabs[indexOfNextSpawn].tag = "ActivateMap";
        previousSpawnIndex = indexOfNextSpawn;
 
        // For these 1.5 seconds, both the new section and the old one carry the ActivateMap tag.
        yield return new WaitForSeconds(1.5f);

        currentMap.tag = "Untagged";

    }
    public void ChangeTag()
    {
        StartCoroutine(WaitToChangeTag());
    }

    IEnumerator WaitToChangeTag2()
    {
        loopRefabs[indexOfNextSpawn].tag = "ActivateMap";
        previousSpawnIndex = indexOfNextSpawn;

        yield return new WaitForSeconds(1.5f);

        currentMap.tag = "Untagged";

    }
    public void ChangeTag2()
    {
        StartCoroutine(WaitToChangeTag2());
    }

    public void ChooseRandomSpawn()
    {
        currentMap = GameObject.FindGameObjectWithTag("ActivateMap");

        Debug.Log(indexOfNextSpawn);

        // For example, a current section at y 0, z 500 puts the next one at y 1, z 300.
        loopRefabs[indexOfNextSpawn].transform.position = new Vector3(currentMap.transform.position.x, currentMap.transform.position.y + 1, currentMap.transform.position.z - 200);
        loopRefabs[indexOfNextSpawn].transform.rotation = currentMap.transform.rotation;
    }
    public void ChooseRandomSpawnForPath()
    {
        currentMap = GameObject.FindGameObjectWithTag("ActivateMap");

        Debug.Log(indexOfNextSpawn);

        loopRefabs[indexOfNextSpawn].transform.position = new Vector3(currentMap.transform.position.x, currentMap.transform.position.y + 2, currentMap.transform.position.z - 400);
        loopRefabs[indexOfNextSpawn].transform.rotation = currentMap.transform.rotation;
    }

}
