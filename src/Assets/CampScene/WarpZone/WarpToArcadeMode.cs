/*
 * Arcade warp panel: a collision stores the colliding PlayerCamp and freezes it, GoToArcade loads
 * ArcadeScene, and Close unfreezes that stored player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class WarpToArcadeMode : MonoBehaviour
{
    private PlayerCamp player;
    public GameObject ArcadeWarpUI;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        player = collision.gameObject.GetComponent<PlayerCamp>();
        player.inUI = true;
        ArcadeWarpUI.SetActive(true);
    }

    public void GoToArcade()
    {
        SceneManager.LoadScene("ArcadeScene");
    }

    public void Close()
    {
        player.inUI = false;
        ArcadeWarpUI.SetActive(false);
    }
}
