/*
 * When destroyed, spawns amount copies of objectToSpawn at its own position. Each copy gets the
 * basic enemy speed settings and the same wave-scaled life that GameManagerArcade gives spawned
 * enemies.
 */
using UnityEngine;

public class DivisionSlimeArcade : MonoBehaviour
{
    public GameObject objectToSpawn;
    public int amount;
    private GameManagerArcade _gameManager;

    private void OnDestroy()
    {
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManagerArcade>();

        for (int i = 0; i < amount; i++)
        {
            EnemyArcade enemy = Instantiate(objectToSpawn, this.transform.position, Quaternion.identity).GetComponent<EnemyArcade>();
            enemy.GetComponent<EnemyBasicMoveArcade>().Init(1.5f, 9.5f);
            // Life is 1 + waveSpawned / 4 in integer division, so at wave 9 each spawned enemy has
            // 3 life.
            enemy.Initialisation(1 + _gameManager.waveSpawned / 4);
        }
    }
}
