/*
 * Short-lived breath effect that lasts 0.3 seconds and is turned once toward the target from the
 * given start position. It damages every EnemyArcade whose collider enters its trigger, so the
 * target only sets the direction.
 */
using UnityEngine;

public class SouffleDraconiqueArcade : MonoBehaviour
{
    private EnemyArcade enemy;
    private int damage;
    private GameObject enemyGo;
    private Vector3 posPlayer;

    public void Initialisation(GameObject target, int _damage, Vector3 initPos )
    {
        enemy = target.GetComponent<EnemyArcade>();
        damage = _damage;
        enemyGo = target;
        posPlayer = initPos;
        RotateTowardsEnemy();
        Destroy(gameObject, 0.3f);
    }

    private void RotateTowardsEnemy()
    {
        Vector3 moveDirection = (enemyGo.transform.position - posPlayer).normalized;

        // Calculer l'angle entre la direction de déplacement et le vecteur (1, 0), qui est l'axe X positif

        float angle = Mathf.Atan2(moveDirection.y, moveDirection.x) * Mathf.Rad2Deg;

        // Unlike the projectiles, no 180 degrees is added here, so the rotation matches the
        // direction angle itself.
        transform.rotation = Quaternion.Euler(0f, 0f, angle);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        EnemyArcade enemy = collision.GetComponent<EnemyArcade>();

        if (enemy != null)
        {
            enemy.fictiveLife -= damage;
            enemy.TakeDamage(damage);
        }
    }
}
