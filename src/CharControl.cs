/*
 * Moves the object between fixed lanes with the arrow keys while pushing it steadily toward
 * negative z. Start copies the current position into moveDirection. Update writes moveDirection to
 * the transform before changing it, so each step and key press appears one frame later.
 */
using UnityEngine;

public class CharControl : MonoBehaviour
{
    public CharacterController charControl;
    public Vector3 moveDirection;
    public Vector3 lockRotation;

    /// <summary>
    /// Stays at -3, 0 or 3, because each press steps it by 3 within those bounds. It is copied
    /// straight into world x.
    /// </summary>
    public int lane;

    public float gravity = 20.0f;

    // Use this for initialization
    void Start()
    {
        lane = 0;
        charControl = GetComponent<CharacterController>();
        lockRotation = new Vector3(0, 180, 0);
        moveDirection = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        transform.position = moveDirection;
    }

    // Update is called once per frame
    void Update()
    {

        transform.rotation = Quaternion.Euler(lockRotation);
        transform.position = moveDirection;
        moveDirection.z -= 0.2f;

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            if (lane > -3)
            {
                lane -= 3;
                moveDirection.x = lane;
            }
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if (lane < 3)
            {
                lane += 3;
                moveDirection.x = lane;
            }
        }
        // Vertical steps apply when the key is released and have no bound.
        if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            moveDirection.y += .5f;
        }
        if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            moveDirection.y -= .5f;
        }
    }
}
