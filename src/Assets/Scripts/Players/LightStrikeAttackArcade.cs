using UnityEngine;

/// <summary>
/// Automatic strike. It is enabled by UIUpgrade.LightStrike when player.lightStrike goes from 0 to
/// 1.
/// </summary>
public class LightStrikeAttackArcade : MonoBehaviour
{
    public PlayerArcade player;
    public GameObject lightStrikeGo;
    private float elapsedTimeLightStrike;
    [System.NonSerialized]
    public float shootBasicIntervalLightStrike;

    // Start is called before the first frame update
    void Start()
    {
        elapsedTimeLightStrike = 2f;
        shootBasicIntervalLightStrike = 2f;
    }

    // Update is called once per frame
    void Update()
    {
        if (!player.inUI)
        {
            // The period is shootBasicIntervalLightStrike / lightStrike. Each level after the
            // first also cuts the base by 0.3 s, e.g. level 3 gives (2 - 0.6) / 3 ≈ 0.47 s.
            elapsedTimeLightStrike += Time.deltaTime;

            // Si l'intervalle de temps est dépassé
            if (elapsedTimeLightStrike >= shootBasicIntervalLightStrike / player.lightStrike)
            {
                EnemyArcade target = player.SearchTarget();

                // Si on en trouve un saiyan shoot dessus
                if (target != null && target.gameObject != null && target.fictiveLife > 0)
                {
                    // Spawned on the target itself rather than at the player.
                    GameObject lightStrike = Instantiate(lightStrikeGo, target.transform.position, Quaternion.identity);
                    lightStrike.GetComponent<LightStrikeArcade>().Initialisation(target.gameObject, player.damage);
                }
                // Resets even without a target, as the fireball does.
                elapsedTimeLightStrike = 0;
            }
        }
    }
}
