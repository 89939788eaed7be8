/*
 * Arcade projectile that homes on a live target, re-aiming and turning toward it every frame and
 * dealing its damage on contact. Its speed is 5 plus the enemy's speed at launch. For example, an
 * enemy moving at 2 gives 7 units per second, so the ball outruns that enemy.
 */
using UnityEngine;

public class FireBallArcade : MonoBehaviour
{
    private EnemyArcade enemy;
    private bool isReady;
    private int damage;
    private GameObject enemyGo;
    public GameObject fireExplosion;

    private float speedBullet;

    public void Initialisation(GameObject target, int _damage)
    {
        enemy = target.GetComponent<EnemyArcade>();
        enemyGo = target;
        damage = _damage;
        // Damage is reserved on fictiveLife at launch, while life drops only when the ball lands.
        enemy.fictiveLife -= damage;
        speedBullet = 5 + target.GetComponent<EnemyBasicMoveArcade>().speed;
        isReady = true;
    }

    private void Update()
    {
        // If the target object is destroyed, the ball removes itself without an explosion. It also
        // does so before Initialisation, while enemy is still null, so Initialisation must follow
        // Instantiate before the first Update.
        if (isReady && enemy != null)
        {
            RotateTowardsEnemy();
            Move();
        }
        else if(enemy == null)
        {
            Destroy(gameObject);
        }
    }

    private void RotateTowardsEnemy()
    {
        if (enemy != null)
        {
            Vector3 moveDirection = (enemyGo.transform.position - transform.position).normalized;

            // Calculer l'angle entre la direction de déplacement et le vecteur (1, 0), qui est l'axe X positif

            float angle = Mathf.Atan2(moveDirection.y, moveDirection.x) * Mathf.Rad2Deg;

            transform.rotation = Quaternion.Euler(0f, 0f, angle + 180);
        }
    }

    private void Move()
    {   
        Vector3 dirArrow = (enemyGo.transform.position - transform.position).normalized;

        float distanceToMove = speedBullet * Time.deltaTime;

        if (Vector3.Distance(transform.position, enemyGo.transform.position) <= distanceToMove)
        {
            transform.position = enemyGo.transform.position;
            if (enemy != null)
            {
                enemy.TakeDamage(damage);
            }
            Destroy(Instantiate(fireExplosion, transform.position, Quaternion.identity), 0.25f);
            Destroy(gameObject);
            return;
        }
        transform.position += dirArrow * distanceToMove;
    }
}
