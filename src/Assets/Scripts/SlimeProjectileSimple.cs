using UnityEngine;

public class SlimeProjectileSimple : MonoBehaviour
{
    private GameObject target;
    private PlayerArcade playerScript;
    private Vector3 targetDir;
    private float speed = 3.5f;

    /// <summary>
    /// The direction is fixed once here, toward the target's position at launch. The projectile
    /// then flies straight and never re-aims.
    /// </summary>
    public void Init(GameObject _target)
    {
        target = _target;
        playerScript = target.GetComponent<PlayerArcade>();
        RotateTowardsTarget();
    }
    // Update is called once per frame
    void Update()
    {

        // Speed is 3.5 units per second, independent of frame rate. Without Init, targetDir stays
        // zero and the projectile does not move.
        float distance = speed * Time.deltaTime;

        // Déplacer l'objet vers la position cible
        transform.position += targetDir * distance;
    }

    void RotateTowardsTarget()
    {
        // Vérifier si la cible est valide
        if (target != null)
        {
            // Calculer la direction vers la cible
            targetDir = (target.transform.position - transform.position).normalized;

            // Calculer l'angle de rotation en degrés
            float angle = Mathf.Atan2(targetDir.y, targetDir.x) * Mathf.Rad2Deg;

            // Appliquer la rotation à l'objet
            transform.rotation = Quaternion.Euler(0, 0, angle + 90);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<PlayerArcade>() != null)
        {
            // Damages the player stored at Init by 1, bypassing the shield, then removes the
            // projectile.
            playerScript.life -= 1;
            playerScript.SetUpLifeUI();
            Destroy(gameObject);
        }
    }
}
