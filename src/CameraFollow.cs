using UnityEngine;

/// <summary>
/// On the main camera. Keeps the offset it starts with to the player while enabled; GameManager
/// switches it off at death and on again at the revive.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    private Transform player;
    private Vector3 offset;

    void Start()
    {
        player = GameObject.FindWithTag(TAGS.player).transform;
        offset = transform.position - player.position;
    }

    void LateUpdate()
    {
        transform.position = player.position + offset;
    }
}
