/*
 * Same cooldown pattern as the Z-key shadow bullet, but bound to the A key with a 30-second
 * interval: pressing A when ready, with a live target, spawns a SouffleDraconiqueArcade 4 units
 * from the player toward that target. Nothing ticks and no input is read while player.inUI is
 * true. elapsedTimeSouffleDraconique is public so UIInfo can show the remaining cooldown.
 */
using UnityEngine;

public class SouffleDraconiqueAttackArcade : MonoBehaviour
{
    public PlayerArcade player;
    [System.NonSerialized]
    public float elapsedTimeSouffleDraconique;
    public GameObject souffleDraconiqueGo;

    [System.NonSerialized]
    public float shootBasicIntervalSouffleDraconique;
    private bool isReady = true;

    // Start is called before the first frame update
    void Start()
    {
        // Elapsed equals the interval at start, so the skill is ready as soon as the component
        // runs.
        elapsedTimeSouffleDraconique = 30;
        shootBasicIntervalSouffleDraconique = 30f;
        isReady = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!player.inUI)
        {
            // Mettre à jour l'intervalle de tir
            if (!isReady)
            {
                // Time accumulates only while cooling down; once ready, elapsed keeps its last
                // value.
                elapsedTimeSouffleDraconique += Time.deltaTime;
                if (elapsedTimeSouffleDraconique >= shootBasicIntervalSouffleDraconique)
                {
                    isReady = true;
                }
            }
            if (Input.GetKeyDown(KeyCode.A))
            {
                if (isReady)
                {
                    EnemyArcade target = player.SearchTarget();

                    // Si on en trouve un saiyan shoot dessus
                    if (target != null && target.gameObject != null && target.fictiveLife > 0)
                    {
                        var dir = (target.gameObject.transform.position - transform.position).normalized;
                        // dir is a unit vector, so the breath appears exactly 4 units from the
                        // player; a target due right puts it at player x + 4.
                        var spawningPos = transform.position + dir * 4;
                        GameObject souffleDraconique = Instantiate(souffleDraconiqueGo, spawningPos, Quaternion.identity);
                        // The player's own position is passed as well as the target, separate from
                        // the spawn point used above.
                        souffleDraconique.GetComponent<SouffleDraconiqueArcade>().Initialisation(target.gameObject, player.damage, transform.position);

                        // Reset du cd
                        elapsedTimeSouffleDraconique = 0;
                        isReady = false;
                    }
                }
            }
        }
    }
}
