/*
 * Moves an enemy each frame, either homing on the player or travelling along a fixed direction,
 * and lets shooter slimes fire projectiles on a cooldown. MiniQuad switches between the two modes
 * by setting accurateFollow or calling SetDirection. Init must be called before the first Update
 * because it sets speed.
 */
using UnityEngine;

public class EnemyBasicMoveArcade : MonoBehaviour
{
    [System.NonSerialized]
    public bool accurateFollow;
    [System.NonSerialized]
    public float speed;
    private GameObject player;
    private GameManagerArcade manager;
    private Vector3 directionFixe;

    [System.NonSerialized]
    public bool isSlimeShooter;
    /// <summary>
    /// Shooters start able to fire; after a shot this stays false until the cooldown of
    /// intervalShoot seconds has passed.
    /// </summary>
    private bool canShoot;
    private float intervalShoot;
    private float timeIntervalShoot;
    public GameObject simpleProjectile;
    void Start()
    {
        player = GameObject.Find("Player");
        canShoot = true;
        intervalShoot = 2;
    }

    // Update is called once per frame
    void Update()
    {
        if (accurateFollow)
        {
            // A shooter that can fire stands still on that frame and fires instead of moving.
            if (isSlimeShooter && canShoot)
            {
                GameObject go = Instantiate(simpleProjectile, transform.position, Quaternion.identity);
                go.GetComponent<SlimeProjectileSimple>().Init(player);
                // Projectiles are removed after 6 seconds if nothing destroys them first.
                Destroy(go, 6);
                timeIntervalShoot = 0f;
                canShoot = false;
            }
            else
            {
                Vector3 direction = (player.transform.position - transform.position).normalized;
                transform.Translate(direction * speed * Time.deltaTime);
            }
        }
        else
        {
            transform.Translate(directionFixe * speed * Time.deltaTime);
        }

        // The cooldown keeps counting even while the enemy moves in fixed-direction mode.
        if (!canShoot)
        {
            timeIntervalShoot += Time.deltaTime;

            if (timeIntervalShoot > intervalShoot)
            {
                canShoot = true;
            }
        }
    }

    /// <summary>
    /// Stores a direction toward the player's current position and stops homing; the enemy then
    /// keeps this heading until homing is turned back on.
    /// </summary>
    public void SetDirection(Vector3 posTarget)
    {
        directionFixe = (player.transform.position - transform.position).normalized;
        accurateFollow = false;
    }

    public void Init(float _speed, float maxSpeed)
    {
        manager = GameObject.Find("GameManager").GetComponent<GameManagerArcade>();

        // The integer division raises speed by 0.2 every 5 waves. At wave 12 a base of 1.5 gives
        // 1.5 + 2 * 0.2 = 1.9.
        speed = _speed + (manager.waveSpawned / 5) * 0.2f;

        // The cap stops speed from growing without limit in long runs; a base of 1.5 reaches 9.5
        // after 40 steps, which is at wave 200.
        if (speed > maxSpeed)
        {
            speed = maxSpeed;
        }
    }
}
