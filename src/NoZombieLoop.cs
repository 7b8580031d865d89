/*
 * Recycles a fixed set of map sections and looks up the player by the child-player tag. Update
 * rerolls indexOfNextSpawn every frame and avoids the previous index when there is more than one
 * section. ChooseRandomSpawn records currentMap and places the chosen section. ChangeTag marks
 * that section active, then clears currentMap's tag 1.5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class NoZombieLoop : MonoBehaviour
{
    public GameObject[] loopRefabs;
    private Transform playerTransform;
    public GameObject currentMap;
    public int indexOfLoop;
    public int indexOfNextSpawn;
    public bool isAlreadySpawned;
    public int previousSpawnIndex;
    public int amnOnScreen = 300;


    void Start()
    {
        playerTransform = GameObject.FindGameObjectWithTag(TAGS.childPlayer).transform;
    }

    void Update()
    {
        do
        {
            indexOfNextSpawn = Random.Range(0, loopRefabs.Length);
        } while (indexOfNextSpawn == previousSpawnIndex && loopRefabs.Length > 1);
    }
    IEnumerator WaitToChangeTag()
    {
        loopRefabs[indexOfNextSpawn].tag = "ActivateMap";
        previousSpawnIndex = indexOfNextSpawn;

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

        // Unlike the path variant, this places the section ahead in positive z. From z 500 it
        // lands at z 700, raised by 1 in y.
        loopRefabs[indexOfNextSpawn].transform.position = new Vector3(currentMap.transform.position.x, currentMap.transform.position.y + 1, currentMap.transform.position.z + 200);
        loopRefabs[indexOfNextSpawn].transform.rotation = currentMap.transform.rotation;
    }
    public void ChooseRandomSpawnForPath()
    {
        currentMap = GameObject.FindGameObjectWithTag("ActivateMap");

        // Places the section 400 units toward negative z and 2 units higher than the active one.
        loopRefabs[indexOfNextSpawn].transform.position = new Vector3(currentMap.transform.position.x, currentMap.transform.position.y + 2, currentMap.transform.position.z - 400);
        loopRefabs[indexOfNextSpawn].transform.rotation = currentMap.transform.rotation;
    }

}
