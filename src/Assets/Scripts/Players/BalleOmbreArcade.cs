/*
 * Homing projectile that flies to the position of the grid cell (MiniQuad) its target stood in
 * when fired, then damages every enemy in that cell and, at higher levels, in neighbouring cells.
 * The launcher instantiates it and must call Initialisation at once; until then isReady is false
 * and Update does nothing, because miniQuad and the aim point are still unset. Each frame Update
 * turns the sprite toward the aim point, then steps it forward. On arrival the level chooses which
 * cells are hit and how many short-lived zone effects appear, and the bullet destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class BalleOmbreArcade : MonoBehaviour
{
    private int damage;
    [System.NonSerialized]
    public float speedBullet;
    private GameObject miniQuadGo;
    /// <summary>
    /// Aim point captured once in Initialisation; the bullet does not follow the enemy afterwards,
    /// only the cell it was in.
    /// </summary>
    private Vector3 miniQuadPosition;
    private bool isReady;
    private MiniQuad miniQuad;
    /// <summary>
    /// Chooses the blast pattern in Move: 0 hits one cell, 1 adds the left and right cells, 2 also
    /// adds the cells above and below.
    /// </summary>
    private int level;
    /// <summary>
    /// Prefab for the visual blast; one copy is spawned per hit position and each is destroyed
    /// after 0.25 s.
    /// </summary>
    public GameObject zoneOmbreGo;

    public void Initialisation(GameObject target, int _damage, int _level)
    {
        // The target's cell is stored rather than the target, so the blast hits whatever enemies
        // that cell lists on arrival.
        miniQuad = target.GetComponent<EnemyArcade>().miniQuad;
        miniQuadGo = miniQuad.gameObject;
        miniQuadPosition = miniQuadGo.transform.position;
        // Because Vector3.Distance and the step both include z, the bullet also travels to depth
        // -1 and sits there after the snap.
        miniQuadPosition.z = -1;
        damage = _damage;
        // The bullet always outruns its target by 8 units/s: an enemy with speed 2 gives a bullet
        // speed of 10.
        speedBullet = 8f + target.GetComponent<EnemyBasicMoveArcade>().speed;
        isReady = true;
        level = _level;
    }

    private void Update()
    {

        if (isReady)
        {
            RotateTowardsEnemy();
            Move();
        }
    }

    private void RotateTowardsEnemy()
    {
        Vector3 direction = (miniQuadPosition - transform.position).normalized;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        // Adding 180° makes the sprite's local −x axis face the aim point; a target straight up
        // (90°) gives a rotation of 270°.
        transform.rotation = Quaternion.Euler(0f, 0f, angle + 180);
    }

    private void Move()
    {
        float distanceToMove;

        Vector3 direction = (miniQuadPosition - transform.position).normalized;
        // If the remaining distance fits in this frame's step, the bullet snaps onto the aim point
        // and explodes instead of overshooting: at 10 units/s and 0.02 s per frame the step is
        // 0.2, so a bullet 0.15 away lands this frame.
        distanceToMove = speedBullet * Time.deltaTime;

        // si int le miniQuad
        if (Vector3.Distance(transform.position, miniQuadPosition) <= distanceToMove)
        {
            // aller au miniQuad
            transform.position = miniQuadPosition;

            // blaster tous les saiyans (en tt small, mid ou aggro) du mini quad
            switch (level)
            {
                // Level 0 hits only the target's own cell.
                case 0:
                    var enemies = miniQuad.listEnemy;
                    // Walking from the end keeps the indices valid if TakeDamage removes the enemy
                    // from listEnemy during the loop.
                    for (int i = enemies.Count - 1; i >= 0; i--)
                    {
                        // fictiveLife is the value the launchers check before firing, so it is
                        // lowered together with the real damage.
                        enemies[i].fictiveLife -= damage;
                        enemies[i].TakeDamage(damage);
                    }
                    var spawningPos = new Vector3(miniQuadPosition.x, miniQuadPosition.y, transform.position.z);
                    Destroy(Instantiate(zoneOmbreGo, spawningPos, Quaternion.identity), 0.25f);
                    Destroy(gameObject);
                    break;
                case 1:
                    // Copied so that AddRange below appends neighbour enemies to this local list,
                    // not to this cell's own listEnemy.
                    var enemies1 = new List<EnemyArcade>(miniQuad.listEnemy);

                    // Ajouter les enemies des minis quads adjacents
                    if (miniQuad.x < 8)
                    {
                        // Neighbour indices stay within 0 to 8: the right cell is read only when x
                        // < 8 and the left only when x > 0.
                        enemies1.AddRange(miniQuad.gameManager.miniQuad[miniQuad.x + 1, miniQuad.y].GetComponent<MiniQuad>().listEnemy);
                    }
                    if (miniQuad.x > 0)
                    {
                        enemies1.AddRange(miniQuad.gameManager.miniQuad[miniQuad.x - 1, miniQuad.y].GetComponent<MiniQuad>().listEnemy);
                    }

                    for (int i = enemies1.Count - 1; i >= 0; i--)
                    {
                        enemies1[i].fictiveLife -= damage;
                        enemies1[i].TakeDamage(damage);
                    }

                    var spawningPos1 = new Vector3(miniQuadPosition.x, miniQuadPosition.y, transform.position.z);
                    // Side effects are placed 5 world units left and right of the aim point.
                    var spawningPos2 = new Vector3(miniQuadPosition.x + 5, miniQuadPosition.y, transform.position.z);
                    var spawningPos3 = new Vector3(miniQuadPosition.x - 5, miniQuadPosition.y, transform.position.z);
                    Destroy(Instantiate(zoneOmbreGo, spawningPos1, Quaternion.identity), 0.25f);
                    Destroy(Instantiate(zoneOmbreGo, spawningPos2, Quaternion.identity), 0.25f);
                    Destroy(Instantiate(zoneOmbreGo, spawningPos3, Quaternion.identity), 0.25f);
                    Destroy(gameObject);
                    break;
                case 2:
                    // Level 2 adds the same left and right cells plus the cells at y + 1 and y −
                    // 1, so up to five cells are hit.
                    var enemies2 = new List<EnemyArcade>(miniQuad.listEnemy);
                    // Ajouter les enemies des minis quads adjacents
                    if (miniQuad.x < 8)
                    {
                        enemies2.AddRange(miniQuad.gameManager.miniQuad[miniQuad.x + 1, miniQuad.y].GetComponent<MiniQuad>().listEnemy);
                    }
                    if (miniQuad.x > 0)
                    {
                        enemies2.AddRange(miniQuad.gameManager.miniQuad[miniQuad.x - 1, miniQuad.y].GetComponent<MiniQuad>().listEnemy);
                    }
                    if (miniQuad.y < 8)
                    {
                        enemies2.AddRange(miniQuad.gameManager.miniQuad[miniQuad.x, miniQuad.y + 1].GetComponent<MiniQuad>().listEnemy);
                    }
                    if (miniQuad.y > 0)
                    {
                        enemies2.AddRange(miniQuad.gameManager.miniQuad[miniQuad.x, miniQuad.y - 1].GetComponent<MiniQuad>().listEnemy);
                    }
                    for (int i = enemies2.Count - 1; i >= 0; i--)
                    {
                        // An EnemyArcade compares equal to null once its Unity object is
                        // destroyed, so such entries are skipped.
                        if(enemies2[i] != null)
                        {
                            enemies2[i].fictiveLife -= damage;
                            enemies2[i].TakeDamage(damage);
                        } 
                    }

                    // Five effects in a plus shape: the centre and 5 units along each axis.
                    var spawningPosA = new Vector3(miniQuadPosition.x, miniQuadPosition.y, transform.position.z);
                    var spawningPosB = new Vector3(miniQuadPosition.x + 5, miniQuadPosition.y, transform.position.z);
                    var spawningPosC = new Vector3(miniQuadPosition.x - 5, miniQuadPosition.y, transform.position.z);
                    var spawningPosD = new Vector3(miniQuadPosition.x, miniQuadPosition.y + 5, transform.position.z);
                    var spawningPosE = new Vector3(miniQuadPosition.x, miniQuadPosition.y - 5, transform.position.z);
                    Destroy(Instantiate(zoneOmbreGo, spawningPosA, Quaternion.identity), 0.25f);
                    Destroy(Instantiate(zoneOmbreGo, spawningPosB, Quaternion.identity), 0.25f);
                    Destroy(Instantiate(zoneOmbreGo, spawningPosC, Quaternion.identity), 0.25f);
                    Destroy(Instantiate(zoneOmbreGo, spawningPosD, Quaternion.identity), 0.25f);
                    Destroy(Instantiate(zoneOmbreGo, spawningPosE, Quaternion.identity), 0.25f);
                    Destroy(gameObject);
                    break;
            }
        }
        else
        {
            // Not yet in reach: advance exactly one step along the unit direction.
            transform.position += direction * distanceToMove;
        }

    }
}
