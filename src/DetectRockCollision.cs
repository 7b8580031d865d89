/*
 * Passes trigger contact with rock-tagged objects to the PlayerControl found on this object or a
 * parent at Start.
 */
using UnityEngine;

public class DetectRockCollision : MonoBehaviour
{
    [SerializeField]
    private PlayerControl playerCon;

    void Start()
    {
        playerCon = GetComponentInParent<PlayerControl>();
    }

    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == TAGS.rockEnemy)
        {
            playerCon.GetHitByRock();
        }
    }
}
