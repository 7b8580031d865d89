/*
 * Turns physics contacts on this body into player and game-state events. Collisions and trigger
 * entries are acted on only while GameManager reports the game as running. Trigger exits are
 * always passed on, so the hole-zone state can be cleared. Each pickup is deactivated on contact,
 * so it fires once.
 */
using UnityEngine;

public class DetectCollision : MonoBehaviour
{

    public PlayerControl charControl;

    public Rigidbody mybody;

    Animator anim;

    public Collider[] col;
    public Rigidbody[] rb;

    void Awake()
    {
        // Needs an object with the player tag that carries PlayerControl when this wakes. Without
        // one, this line throws.
        charControl = GameObject.FindWithTag(TAGS.player).GetComponent<PlayerControl>();
        mybody = GetComponent<Rigidbody>();
        anim = GetComponentInParent<Animator>();
    }
    void Start()
    {
    }
    void Update()
    {
    }
    void OnCollisionEnter(Collision collision)
    {

        if (GameManager.Instance.gameStatus)
        {
            if (collision.gameObject.tag == TAGS.propsEnviroment)
            {
                charControl.CollisionHappend();
                // Turning off kinematic on each assigned body hands it to the physics engine, so
                // those parts start responding to forces and gravity.
                foreach (Rigidbody r in rb)
                {
                    r.isKinematic = false;
                }

                SoundSystem.Instance.PlayOneShot(SoundSystem.Instance.hitWallSound);
            }

            if (collision.gameObject.tag == TAGS.groundEnv)
            {
                GameManager.Instance.FinishedGame();
            }

        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (GameManager.Instance.gameStatus)
        {
            if (other.gameObject.tag == TAGS.holeZone)
            {
                charControl.TriggerInHoleZone();
                SoundSystem.Instance.PlayOneShot(SoundSystem.Instance.fallSound);
            }

            if (other.gameObject.tag == TAGS.pickupCoin)
            {
                GameManager.Instance.GetCoinPickup();
                other.gameObject.SetActive(false);
                SoundSystem.Instance.PlayOneShot(SoundSystem.Instance.coinCollectSound);
            }

            if (other.gameObject.tag == TAGS.magnetProps)
            {
                charControl.isMagnet = true;
                other.gameObject.SetActive(false);
            }

            if (other.gameObject.tag == TAGS.pickupSpeedUp)
            {
                charControl.isSpeedUp = true;
                other.gameObject.SetActive(false);
            }
            if (other.gameObject.tag == TAGS.specialItems)
            {
                GameManager.Instance.isGetSpecialItem = true;
                other.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// This is not checked against gameStatus, so leaving a hole zone is still reported after the
    /// game stops.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == TAGS.holeZone)
        {
            charControl.TriggerExitHoleZone();
        }
    }
}
