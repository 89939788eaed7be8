using System;
using UnityEngine;

/// <summary>
/// Fires automatically at the player's current target.
/// </summary>
public class FireBallAttackArcade : MonoBehaviour
{
    public PlayerArcade player;
    public GameObject fireBall;
    private float elapsedTimeFireBall;

    [System.NonSerialized]
    public float shootBasicIntervalFireBall;

    // Start is called before the first frame update
    void Start()
    {
        // Starting elapsed at the interval makes the first shot come on the first frame.
        elapsedTimeFireBall = 2f;
        shootBasicIntervalFireBall = 2f;
    }

    // Update is called once per frame
    void Update()
    {
        if (!player.inUI)
        {
            // A shot is due every shootBasicIntervalFireBall / nbFireBall seconds, e.g. 2 s with 4
            // fireballs gives 0.5 s. If nbFireBall is 0 the threshold is infinite.
            elapsedTimeFireBall += Time.deltaTime;

            // Si l'intervalle de temps est dépassé
            if (elapsedTimeFireBall >= shootBasicIntervalFireBall / player.nbFireBall)
            {

                // Chercher la cible
                EnemyArcade target = player.SearchTarget();

                // Si on en trouve un saiyan shoot dessus
                if (target != null && target.gameObject != null && target.fictiveLife > 0)
                {
                    GameObject bullet = Instantiate(fireBall, transform.position, Quaternion.identity);
                    bullet.GetComponent<FireBallArcade>().Initialisation(target.gameObject, player.damage);
                }
                // The timer also resets when no target was found, so the next attempt waits a full
                // interval.
                elapsedTimeFireBall = 0;
            }
        }
    }
}
