/*
 * Field enemy that walks straight down each frame and reports to the scene's GameManager, found by
 * object name. Dying reports through DestroyEnemy. Reaching y 1.5 or lower calls the manager's
 * TakeDamage with barrierDamage; both calls pass this GameObject.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    [System.NonSerialized]
    public int life;

    [System.NonSerialized]
    public float speed;

    [System.NonSerialized]
    public int barrierDamage;

    /// <summary>
    /// Projectiles lower this at launch, before they hit, while life drops only on impact.
    /// </summary>
    [System.NonSerialized]
    public int fictiveLife;

    GameManager manager;

    public GameObject deathSlime;
    public GameObject warp;
    private void Start()
    {
        GetGameManager();
    }

    private void Update()
    {
        
        Move();
    }

    public void TakeDamage(int damage)
    {
        life -= damage;

        if (life <= 0)
        {
            Destroy(Instantiate(deathSlime, transform.position, Quaternion.identity), 0.25f);
            manager.DestroyEnemy(gameObject);
        }
    }

    private void GetGameManager()
    {
        manager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    private void Move()
    {
        transform.Translate(Vector3.down * speed * Time.deltaTime);
        if(transform.position.y <= 1.5f)
        {
            Destroy(Instantiate(warp, transform.position, Quaternion.identity), 0.5f);
            manager.TakeDamage(barrierDamage, gameObject);
        }
    }
}
