/*
 * Opens the obelisk panel on collision, shows the saved wave as stage then level, and freezes the
 * player's movement.
 */
using TMPro;
using UnityEngine;

public class ObeliskWarp : MonoBehaviour
{
    public GameObject obeliskUI;
    public PlayerCamp player;
    Data data;

    public TextMeshProUGUI textWave;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        data = GameObject.Find("Data").GetComponent<Data>();
        textWave.text = "Wave " + data.waveStage.ToString() + " - " + data.waveLevel.ToString();
        player.inUI = true;
        obeliskUI.SetActive(true);
    }
    
}
