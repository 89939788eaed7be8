/*
 * Instant strike: Initialisation removes the damage from the enemy's fictiveLife and life at once,
 * and the effect object disappears 0.2 seconds later.
 */
using UnityEngine;

public class LightStrikeArcade : MonoBehaviour
{
    private EnemyArcade enemy;
    private int damage;

    public void Initialisation(GameObject target, int _damage)
    {
        enemy = target.GetComponent<EnemyArcade>();
        damage = _damage;
        enemy.fictiveLife -= damage;
        if (enemy != null)
        {
            enemy.TakeDamage(damage);
        }
        Destroy(gameObject, 0.2f);
    }
}
