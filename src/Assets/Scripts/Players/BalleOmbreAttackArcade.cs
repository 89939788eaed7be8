/*
 * Player skill fired with the Z key on a 15-second cooldown: when ready and a live target comes
 * back from player.SearchTarget, it spawns a BalleOmbreArcade bullet and passes it the target, the
 * player's damage and balleOmbreLv. The cooldown and the key are both frozen while player.inUI is
 * true, and elapsedTimeBalleOmbre is public so UIInfo can draw the cooldown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BalleOmbreAttackArcade : MonoBehaviour
{
    public PlayerArcade player;
    public GameObject balleOmbreGo;

    [System.NonSerialized]
    public float shootBasicIntervalBalleOmbre;
    private bool isReady = true;
    public float elapsedTimeBalleOmbre;

    // Start is called before the first frame update
    void Start()
    {
        // Starting elapsed at the full interval makes the skill usable at once and starts the
        // cooldown fill empty.
        elapsedTimeBalleOmbre = 15;
        shootBasicIntervalBalleOmbre = 15f;
        isReady = true;
    }

    void Update()
    {
        if (!player.inUI)
        {
            // Mettre à jour l'intervalle de tir
            if (!isReady)
            {
                elapsedTimeBalleOmbre += Time.deltaTime;
                if (elapsedTimeBalleOmbre >= shootBasicIntervalBalleOmbre)
                {
                    isReady = true;
                }
            }
            if (Input.GetKeyDown(KeyCode.Z))
            {
                if (isReady)
                {
                    EnemyArcade target = player.SearchTarget();

                    // Si on en trouve un saiyan shoot dessus
                    if (target != null && target.gameObject != null && target.fictiveLife > 0)
                    {
                        GameObject bullet = Instantiate(balleOmbreGo, transform.position, Quaternion.identity);
                        bullet.GetComponent<BalleOmbreArcade>().Initialisation(target.gameObject, player.damage, player.balleOmbreLv);

                        // Reset du cd
                        elapsedTimeBalleOmbre = 0;
                        // The cooldown restarts only when a bullet was actually fired; a press
                        // with no valid target leaves the skill ready.
                        isReady = false;
                    }
                }
            }
        }
    }
}
