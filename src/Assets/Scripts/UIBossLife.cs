/*
 * Drives a boss's health bar and opens the boss upgrade choice when the boss is destroyed.
 * EnemyArcade.TakeDamage calls setLifeUI after each hit.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBossLife : MonoBehaviour
{
    public GameObject life;
    public EnemyArcade boss;

    public void setLifeUI()
    {
        if (boss.life > 0)
        {
            // Needs initialLife set beforehand, as SpawnEnemy does. Half life gives 0.5, which
            // halves to an x scale of 0.25; full health gives 0.5.
            float pourcentage = (float)boss.life / boss.initialLife;
            pourcentage /= 2;
            life.transform.localScale = new Vector3(pourcentage, 0.5f, 1);
        }
    }

    private void OnDestroy()
    {
        GameObject.Find("GameManager").GetComponent<GameManagerArcade>().uiUpgrade.SelectUpgradeBoss();
    }
}
