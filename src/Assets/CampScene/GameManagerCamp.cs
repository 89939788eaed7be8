/*
 * Obelisk panel actions: GoField loads FieldScene, and BackCamp hides the panel and lets the
 * player move again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManagerCamp : MonoBehaviour
{
    public GameObject obeliskUI;
    public PlayerCamp player;

    public void GoField()
    {
        SceneManager.LoadScene("FieldScene");
    }

    public void BackCamp()
    {
        player.inUI = false;
        obeliskUI.SetActive(false);
    }
}
