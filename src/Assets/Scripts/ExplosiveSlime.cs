/*
 * On destruction, spawns an ExplosionZone here and removes it after 0.33 seconds.
 */
using UnityEngine;

public class ExplosiveSlime : MonoBehaviour
{
    public GameObject ExplosionZone;
    private void OnDestroy()
    {
        Destroy(Instantiate(ExplosionZone, gameObject.transform.position, Quaternion.identity), 0.33f);
    }
}
