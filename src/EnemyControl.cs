using UnityEngine;

/// <summary>
/// A monster of a shoot zone. Once go is set (PlayerControl.TriggerEnemy) and while it is alive, it
/// throws a rock from its hand at the player every timeBetweenThrows seconds, one at a time. Shots
/// call GetHit; a kill counts for the missions and gives a diamond.
/// </summary>
public class EnemyControl : MonoBehaviour
{
    public bool go;
    public float health = 100f;
    public bool isEnemyDead;
    public bool alreadyThrow;
    public float nextTimeToThrow;
    public float damage = 50f;
    public float timeBetweenThrows = 3f;
    public float rockSpeed = 12f;
    public GameObject rockPrefab;

    private Animator anim;
    private Transform hand;
    private Transform player;
    private GameObject rock;

    void Start()
    {
        anim = GetComponent<Animator>();
        player = GameObject.FindWithTag(TAGS.player).transform;
        foreach (Transform child in GetComponentsInChildren<Transform>(true))
        {
            if (child.tag == TAGS.handHoldRockGolem || child.tag == TAGS.handHoldRockForest)
            {
                hand = child;
            }
        }
    }

    void Update()
    {
        if (alreadyThrow)
        {
            FlyRock();
        }
        else if (go && !isEnemyDead && Time.time >= nextTimeToThrow)
        {
            anim.SetTrigger(TAGS.AIThrow);
            rock = Instantiate(rockPrefab, hand.position, Quaternion.identity);
            alreadyThrow = true;
            nextTimeToThrow = Time.time + timeBetweenThrows;
        }
    }

    /// <summary>
    /// The rock flies at the player's chest. Once there it is removed on the next frame, so the
    /// physics step can report the hit to DetectRockCollision first; a rock shot down is gone already.
    /// </summary>
    void FlyRock()
    {
        Vector3 target = player.position + Vector3.up;
        if (rock == null || Vector3.Distance(rock.transform.position, target) < 0.1f)
        {
            RemoveRock();
            return;
        }
        rock.transform.position = Vector3.MoveTowards(rock.transform.position, target, rockSpeed * Time.deltaTime);
    }

    void RemoveRock()
    {
        if (rock != null)
        {
            Destroy(rock);
        }
        alreadyThrow = false;
    }

    void OnDisable()
    {
        // A monster hidden when the player leaves the zone takes its rock in flight with it.
        RemoveRock();
    }

    public void GetHit()
    {
        health -= damage;
        anim.SetFloat(TAGS.loseHealth, health);
        if (health <= 0 && !isEnemyDead)
        {
            isEnemyDead = true;
            GameManager.Instance.counterKillMonster++;
            GameManager.Instance.GetDiamondFromKillEnemy();
        }
    }
}
