/*
 * Field projectile that flies to where its target was at launch. Initialisation sets the damage,
 * reserves it from the enemy's fictiveLife, records the position and turns the sprite; only then
 * does Update start moving it. On arrival it damages the enemy if the enemy still exists, plays a
 * short explosion and removes itself.
 */
using UnityEngine;

public class FireBolt : MonoBehaviour
{
    Enemy enemy;
    public float speedBullet;
    public float accelerator;
    private bool isReady;

    private Vector3 posTarget;
    private int damage;
    public GameObject fireExplosion;

    public void Initialisation(Enemy enemyScript, int _damage, int speedGame)
    {
        enemy = enemyScript;
        // Adds one to the given value, so 3 yields 4 damage.
        damage = 1 + _damage;
        enemy.fictiveLife -= damage;
        posTarget = enemy.gameObject.transform.position;
        RotateTowardsEnemy();
        accelerator = speedGame;
        isReady = true;
    }

    private void Update()
    {
        if (isReady)
        {
            Move();
        }
    }

    private void RotateTowardsEnemy()
    {
        if (enemy != null)
        {
            Vector3 moveDirection = (posTarget - transform.position).normalized;

            // Calculer l'angle entre la direction de déplacement et le vecteur (1, 0), qui est l'axe X positif

            float angle = Mathf.Atan2(moveDirection.y, moveDirection.x) * Mathf.Rad2Deg;

            // The extra 180 degrees flips the sprite: flying straight right (angle 0) sets a
            // rotation of 180.
            transform.rotation = Quaternion.Euler(0f, 0f, angle + 180);
        }
    }

    private void Move()
    {
        // Aims 1.25 units below the recorded position and does not follow the enemy after launch.
        Vector3 posTarget2 = new Vector3(posTarget.x, posTarget.y - 1.25f, posTarget.z);

        Vector3 dirArrow = (posTarget2 - transform.position).normalized;

        float distanceToMove = speedBullet * accelerator * Time.deltaTime;

        if (Vector3.Distance(transform.position, posTarget2) <= distanceToMove)
        {
            transform.position = posTarget2;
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
