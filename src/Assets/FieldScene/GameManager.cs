/*
 * Runs one wave of the field. On start it reads the Data object found by name, sets the wall's
 * life and the fire interval, and spawns 5 + waveLevel enemies above the play area. Each time the
 * interval passes, every sorcerer whose turret uses fire bolts shoots at the first enemy whose
 * fictive life is above zero. Killed enemies pay gold and enemies reaching the wall cost wall
 * life, and both leave through RemoveEnemy. RemoveEnemy saves and returns to CampScene when the
 * wall falls or the list empties, raising the wave first in the second case.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public GameObject enemyPrefab;
    public GameObject fireBoltPrefab;
    public List<Transform> sorcererPlaces;

    Data data;
    int wallLife;
    List<Enemy> enemyList = new List<Enemy>();

    float elapsedTime;
    float attackInterval;

    private void Start()
    {
        data = GameObject.Find("Data").GetComponent<Data>();
        wallLife = 10 + data.lifeBaseLv;
        // Each attack-speed level takes 0.01 seconds off the interval, so level 10 fires every 0.9
        // seconds.
        attackInterval = 1 - 0.01f * data.sorcererAttackSpeedLv;

        for (int i = 0; i < 5 + data.waveLevel; i++)
        {
            // Enemy i starts at y 10 + i, so the enemies arrive one unit apart.
            Vector3 spawnPos = new Vector3(Random.Range(-4f, 4f), 10 + i, 0);
            Enemy enemy = Instantiate(enemyPrefab, spawnPos, Quaternion.identity).GetComponent<Enemy>();
            enemy.life = data.waveStage * data.waveLevel;
            enemy.fictiveLife = enemy.life;
            enemy.speed = 1;
            enemy.barrierDamage = 1;
            enemyList.Add(enemy);
        }
    }

    private void Update()
    {
        elapsedTime += Time.deltaTime;

        if (elapsedTime >= attackInterval)
        {
            elapsedTime = 0f;

            // Every sorcerer picks the same first enemy with fictiveLife above zero.
            // sorcererPlaces and turretList need at least nbSorcerer entries.
            for (int i = 0; i < data.nbSorcerer; i++)
            {
                Enemy target = enemyList.Find(enemy => enemy.fictiveLife > 0);

                if (target != null && data.turretList[i].attackType == Data.AttackType.fireBolt)
                {
                    FireBolt fireBolt = Instantiate(fireBoltPrefab, sorcererPlaces[i].position, Quaternion.identity).GetComponent<FireBolt>();
                    fireBolt.Initialisation(target, data.sorcererDamageLv, 1);
                }
            }
        }
    }

    public void DestroyEnemy(GameObject enemy)
    {
        data.gold += data.waveStage * data.waveLevel;
        RemoveEnemy(enemy);
    }

    public void TakeDamage(int damage, GameObject enemy)
    {
        wallLife -= damage;
        RemoveEnemy(enemy);
    }

    private void RemoveEnemy(GameObject enemy)
    {
        enemyList.Remove(enemy.GetComponent<Enemy>());
        Destroy(enemy);

        // The wall is checked first, so if the last enemy breaks the wall the wave ends as a loss
        // and does not advance.
        if (wallLife <= 0)
        {
            data.SaveInJson();
            SceneManager.LoadScene("CampScene");
        }
        else if (enemyList.Count == 0)
        {
            data.waveLevel++;
            // Clearing level 10 gives 11, which rolls over to level 1 of the next stage.
            if (data.waveLevel > 10)
            {
                data.waveStage++;
                data.waveLevel = 1;
            }
            data.SaveInJson();
            SceneManager.LoadScene("CampScene");
        }
    }
}
