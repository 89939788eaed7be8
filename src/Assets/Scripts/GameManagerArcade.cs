/*
 * Runs the arcade game. It builds a 9 by 9 grid of cell objects from miniQuadList and spawns timed
 * waves of enemies in a band about three cells from the player's cell. It also tracks experience,
 * level and score. MiniQuad reports the player's cell through SetPosPlayer, SpawnEnemy reads that
 * cell, and EnemyArcade calls GiveExp when an enemy dies. Each wave raises waveSpawned, which
 * scales enemy life, speed and experience, and SetWave then raises the enemy count and shortens
 * the spawn interval. A level-up pauses time and opens the upgrade UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameManagerArcade : MonoBehaviour
{
    /// <summary>
    /// Indexed [x, y] with both in 0..8, filled in Start.
    /// </summary>
    public GameObject[,] miniQuad;
    public List<GameObject> miniQuadList;

    [System.NonSerialized]
    public int x;
    [System.NonSerialized]
    public int y;

    float spawnXMin;
    float spawnXMax;
    float spawnYMin;
    float spawnYMax;
    float posX;
    float posY;

    public GameObject enemyBasic;
    public GameObject enemyBoss;
    public GameObject enemyExplosive;
    public GameObject enemyShooter;
    public GameObject enemyDivision;

    private int enemyToSpawn;
    private float elapsedTime;
    private float spawnInterval;

    [System.NonSerialized]
    public int waveSpawned;
        
    Vector3 spawnPos;

    public PlayerArcade player;
    private int exp;
    private int expToLevelUp;
    private int level;
    public UIUpgrade uiUpgrade;
    public TextMeshProUGUI textLevel;
    public TextMeshProUGUI textExp;
    public Image imageToFill;
    public float fillSpeed = 1.0f;
    private float targetFillAmount = 1.0f;
    public TextMeshProUGUI textScore;

    [System.NonSerialized]
    public int score;

    /// <summary>
    /// Boss life per wave number, raised by SetWave at higher player levels.
    /// </summary>
    private int scaleLifeBoss = 25;
    // Start is called before the first frame update
    void Start()
    {
        miniQuad = new GameObject[9, 9];
        for (int i = 0; i < miniQuadList.Count; i++)
        {
            MiniQuad mi = miniQuadList[i].GetComponent<MiniQuad>();
            // List order is row by row; entry 20 becomes cell (2, 2).
            mi.x = i % 9;
            mi.y = i / 9;

            miniQuad[i % 9, i / 9] = miniQuadList[i];
        }

        enemyToSpawn = 8;
        spawnInterval = 10;
        waveSpawned = 0;
        // Starting above spawnInterval makes the first wave spawn on the first Update.
        elapsedTime = 15;
        exp = 0;
        level = 0;
        expToLevelUp = 20;

        SetUIExpLevel();
    }

    // Update is called once per frame
    void Update()
    {
        elapsedTime += Time.deltaTime;

        if (elapsedTime >= spawnInterval)
        {
            elapsedTime = 0f;

            SpawnEnemy(enemyToSpawn);
        }
    }

    public void SetPosPlayer(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
    void SpawnEnemy (int nbEnemyToSpawn)
    {

        // Bounds sit three cells from the player and are mirrored to the other side when they fall
        // off the grid. With x = 1, x - 3 is negative, so min becomes 4, and max is also 4. With x
        // = 4 the range is 1 to 7.
        spawnXMin = x - 3 >= 0 ? x - 3 : x + 3;
        spawnXMax = x + 3 < 9 ? x + 3 : x - 3;
        spawnYMin = y - 3 >= 0 ? y - 3 : y + 3;
        spawnYMax = y + 3 < 9 ? y + 3 : y - 3;

        // side fixes one coordinate of the band's edge here; the loop below randomises the other
        // coordinate for each enemy.
        int side = Random.Range(0, 3);
        switch (side)
        {
            case 0:
                posY = spawnYMin;
                break;
            case 1:
                posX = spawnXMax;
                break;
            case 2:
                posY = spawnYMax;
                break;
            case 3:
                posX = spawnXMax;
                break;
        }

        for (int i = 0; i < nbEnemyToSpawn; i++)
        {

            switch (side)
            {
                case 0:
                    posX = Random.Range(spawnXMin, spawnXMax);
                    break;
                case 1:
                    posY = Random.Range(spawnYMin, spawnYMax);
                    break;
                case 2:
                    posX = Random.Range(spawnXMin, spawnXMax);
                    break;
                case 3:
                    posY = Random.Range(spawnYMin, spawnYMax);
                    break;
            }


            // The float cell coordinates are truncated to grid indices, and enemies appear within
            // 2 units of that cell's centre.
            float randomX = Random.Range(miniQuad[(int)posX, (int)posY].transform.position.x - 2, miniQuad[(int)posX, (int)posY].transform.position.x + 2);
            float randomY = Random.Range(miniQuad[(int)posX, (int)posY].transform.position.y - 2, miniQuad[(int)posX, (int)posY].transform.position.y + 2);

            spawnPos = new Vector3(randomX, randomY, -1);

            // Special enemies are spawned in addition to the basic one for that index. After wave
            // 5, indices 0, 6, 12 and so on also spawn a shooter.
            if (waveSpawned > 5)
            {
                if (i%6 == 0)
                {
                    EnemyArcade enemy = Instantiate(enemyShooter, spawnPos, Quaternion.identity).GetComponent<EnemyArcade>();
                    enemy.GetComponent<EnemyBasicMoveArcade>().Init(1f, 8.5f);
                    enemy.GetComponent<EnemyBasicMoveArcade>().isSlimeShooter = true;
                    enemy.Initialisation(1 + waveSpawned / 4);
                }
            }

            if (waveSpawned > 15)
            {
                if (i % 12 == 0)
                {
                    EnemyArcade enemy = Instantiate(enemyExplosive, spawnPos, Quaternion.identity).GetComponent<EnemyArcade>();
                    enemy.GetComponent<EnemyBasicMoveArcade>().Init(1.75f, 11f);
                    enemy.Initialisation(1 + waveSpawned / 4);
                }
            }

            if (waveSpawned > 25)
            {
                if (i % 21 == 0)
                {
                    EnemyArcade enemy = Instantiate(enemyDivision, spawnPos, Quaternion.identity).GetComponent<EnemyArcade>();
                    enemy.GetComponent<EnemyBasicMoveArcade>().Init(1.5f, 9.5f);
                    enemy.Initialisation(1 + waveSpawned / 4);
                }
            }

            EnemyArcade e = Instantiate(enemyBasic, spawnPos, Quaternion.identity).GetComponent<EnemyArcade>();
            e.GetComponent<EnemyBasicMoveArcade>().Init(1.5f, 9.5f);

            e.Initialisation(1 + waveSpawned / 4);
        }

        // Every tenth wave, excluding wave 0, adds a boss at the last enemy's position.
        if (waveSpawned % 10 == 0 && waveSpawned != 0)
        {
            EnemyArcade enemyb = Instantiate(enemyBoss, spawnPos, Quaternion.identity).GetComponent<EnemyArcade>();
            enemyb.GetComponent<EnemyBasicMoveArcade>().Init(1.5f, 9.5f);

            enemyb.Initialisation(scaleLifeBoss * waveSpawned);
            // initialLife is set here because Initialisation does not set it, and UIBossLife
            // divides by it. With scale 25 at wave 10 the boss has 250 life.
            enemyb.initialLife = scaleLifeBoss * waveSpawned;
        }

        // The increment comes after spawning, so wave n's enemies are scaled with waveSpawned = n.
        waveSpawned++;

        SetWave();
    }

    void SetWave()
    {
        // Runs after the increment: 8 enemies for the first two waves, then 10 from the third,
        // growing by 2 every second wave.
        if (waveSpawned % 2 == 0)
        {
            enemyToSpawn += 2;
        }

        spawnInterval -= 0.5f;
        // The interval drops from 10 to 8 over four waves. After that every call lands in this
        // branch, because 8 - 0.5 is below 8, so the player's level then sets the interval and
        // boss scaling.
        if (spawnInterval < 8)
        {
            spawnInterval = 8;

            if (level > 80)
            {
                spawnInterval = 3;
                scaleLifeBoss = 150;
            }
            else if (level > 60)
            {
                spawnInterval = 4;
                scaleLifeBoss = 100;
            }
            else if (level > 40)
            {
                spawnInterval = 5;
                scaleLifeBoss = 75;
            }
            else if (level > 20)
            {
                spawnInterval = 6;
                scaleLifeBoss = 50;
            }
        }
    }

    public void GiveExp(int expGiven)
    {
        this.exp += expGiven;
        // Score weights each reward by the current wave count.
        score += expGiven * waveSpawned;
        textExp.text = this.exp.ToString();

        if (this.exp >= expToLevelUp)
        {
            level++;
            // Only one level is gained per call. Example: 18 exp plus 8 is 26, against a threshold
            // of 20, so level 1 is reached, exp becomes 6 and the threshold becomes 30.
            this.exp = this.exp % expToLevelUp;

            expToLevelUp += 10 * level;
            
            // Time stops until the upgrade UI restores it.
            Time.timeScale = 0f;
            uiUpgrade.SelectUpgradeLv();
        }

        SetUIExpLevel();
    }

    void SetUIExpLevel()
    {
        textExp.text = this.exp.ToString() + " / " + expToLevelUp.ToString();

        textLevel.text = "Lv." + level.ToString();
        // Float division gives the bar ratio; 6 of 30 fills 0.2.
        targetFillAmount = (float)exp / expToLevelUp;
        imageToFill.fillAmount = targetFillAmount;
    }
}
