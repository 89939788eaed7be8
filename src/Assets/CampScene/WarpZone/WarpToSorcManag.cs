/*
 * On collision, moves the player into the sorcerer room, half a unit right of and five units below
 * targetZone, and fixes the camera on the zone by setting inRoom.
 */
using UnityEngine;

public class WarpToSorcManag : MonoBehaviour
{
    public GameObject player;
    public GameObject cam;
    public Transform targetZone;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        player.GetComponent<PlayerCamp>().inRoom = true;
        player.transform.position = new Vector3(targetZone.position.x + 0.5f, targetZone.position.y - 5, player.transform.position.z);

        cam.transform.position = new Vector3(targetZone.position.x, targetZone.position.y, cam.transform.position.z);
    }
}
