/*
 * Each grid cell tracks the enemies inside it and relays who enters it. An entering enemy moves
 * from its old cell's list into this one and is set to home on the player if the cell lies near
 * the player's cell, or to a fixed heading otherwise. An entering player updates the player cell
 * stored by both GameManagerArcade and PlayerArcade, which spawning and targeting read.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniQuad : MonoBehaviour
{
    [System.NonSerialized]
    public GameManagerArcade gameManager;
    [System.NonSerialized]
    public int x;
    [System.NonSerialized]
    public int y;

    [System.NonSerialized]
    public List<EnemyArcade> listEnemy = new List<EnemyArcade>();

    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerArcade>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<EnemyArcade>() != null)
        {
            // Removing the enemy from its previous cell keeps each enemy in only one cell's list.
            if (collision.GetComponent<EnemyArcade>().miniQuad != null)
            {
                collision.GetComponent<EnemyArcade>().miniQuad.listEnemy.Remove(collision.GetComponent<EnemyArcade>());
            }

            listEnemy.Add(collision.gameObject.GetComponent<EnemyArcade>());

            // Strict bounds make this a 5 by 5 block, from the player's cell minus 2 to plus 2 on
            // each axis.
            if (gameManager.x - 3 < x && x < gameManager.x + 3 && gameManager.y - 3 < y && y < gameManager.y + 3)
            {
                if (collision.gameObject.GetComponent<EnemyBasicMoveArcade>() != null)
                {
                    // Once set, homing stays on until SetDirection is called when the enemy enters
                    // a cell outside the block.
                    collision.gameObject.GetComponent<EnemyBasicMoveArcade>().accurateFollow = true;
                }
                collision.gameObject.GetComponent<EnemyArcade>().miniQuad = this;
            }
            else
            {
                if (collision.gameObject.GetComponent<EnemyBasicMoveArcade>() != null)
                {
                    Vector3 dir = new Vector3(x, y, -1);
                    collision.gameObject.GetComponent<EnemyBasicMoveArcade>().SetDirection(dir);
                }
                // The enemy records this cell in both branches, so TakeDamage can later remove it
                // from this list.
                collision.gameObject.GetComponent<EnemyArcade>().miniQuad = this;
            }
        }
        else if (collision.gameObject.GetComponent<PlayerArcade>() != null)
        {
            // The manager and the player each keep their own copy of the player's cell, so both
            // are updated here.
            gameManager.SetPosPlayer(x, y);

            PlayerArcade p = collision.gameObject.GetComponent<PlayerArcade>();
            p.x = this.x;
            p.y = this.y;
        }
    }
}
