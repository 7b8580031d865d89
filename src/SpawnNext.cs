/*
 * When the player enters this trigger, it has the GenerateInfinite component found by the
 * Generated tag choose the next spawn and then change tags, in that order.
 */
using UnityEngine;

public class SpawnNext : MonoBehaviour
{

    private GenerateInfinite generateInfiniteMap;
    public GameObject currentMap;
    // Use this for initialization
    void Start()
    {
        generateInfiniteMap = GameObject.FindGameObjectWithTag("Generated").GetComponent<GenerateInfinite>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            generateInfiniteMap.ChooseRandomSpawn();
            generateInfiniteMap.ChangeTag();
        }
    }
}
