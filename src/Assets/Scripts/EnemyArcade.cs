/*
 * Holds an enemy's life and experience reward and handles its death: it leaves its grid cell's
 * list, pays experience to the manager, and is destroyed. Initialisation must run before
 * TakeDamage, because it looks up the manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyArcade : MonoBehaviour
{
    [System.NonSerialized]
    public MiniQuad miniQuad;

    [System.NonSerialized]
    public int life;

    /// <summary>
    /// Copy of life taken at initialisation; GetClosestEnemy skips enemies whose fictiveLife is not
    /// above zero.
    /// </summary>
    [System.NonSerialized]
    public int fictiveLife;

    private int expGiven;

    [System.NonSerialized]
    public int initialLife;

    [System.NonSerialized]
    public int damage = 1;

    private GameManagerArcade manager;

    public void Initialisation(int _life)
    {
        manager = GameObject.Find("GameManager").GetComponent<GameManagerArcade>();

        life = _life;
        fictiveLife = life;
        // Reward grows with the wave; at wave 3 it gives 3 * 2 + 2 = 8 experience.
        expGiven = (manager.waveSpawned * 2) + 2;
    }

    public void TakeDamage(int damage)
    {
        life -= damage;

        if (this.GetComponent<UIBossLife>() != null)
        {
            this.GetComponent<UIBossLife>().setLifeUI();
        }

        if (life <= 0)
        {
            // miniQuad is set by MiniQuad when the enemy enters a cell trigger.
            miniQuad.listEnemy.Remove(this);
            manager.GiveExp(expGiven);
            Destroy(gameObject);
        }
    }
}
