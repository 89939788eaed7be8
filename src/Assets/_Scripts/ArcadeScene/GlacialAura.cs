/*
 * Slows enemies inside its trigger by multiplying their speed by (10 - glacialAura)/10 on entry
 * and dividing by the same factor on exit; at level 3, speed 2 becomes 1.4 and then returns to 2.
 */
using UnityEngine;

public class GlacialAura : MonoBehaviour
{
    public PlayerArcade player;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<EnemyArcade>() != null)
        {
            collision.GetComponent<EnemyBasicMoveArcade>().speed = collision.GetComponent<EnemyBasicMoveArcade>().speed * (10f - player.glacialAura) / 10f;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.GetComponent<EnemyArcade>() != null)
        {
            collision.GetComponent<EnemyBasicMoveArcade>().speed /= (10f - player.glacialAura) / 10f;
        }
    }
}
