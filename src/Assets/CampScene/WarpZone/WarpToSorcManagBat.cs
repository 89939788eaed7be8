/*
 * On collision, returns the player to targetZone and clears inRoom so the camp camera follows the
 * player again.
 */
using UnityEngine;


public class WarpToSorcManagBat : MonoBehaviour
{
    public GameObject player;
    public Transform targetZone;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        player.GetComponent<PlayerCamp>().inRoom = false;
        player.transform.position = new Vector3(targetZone.position.x, targetZone.position.y, player.transform.position.z);
    }
}
