using UnityEngine;

public class ShieldArcade : MonoBehaviour
{
    public PlayerArcade player;

    [System.NonSerialized]
    public bool activated;

    private float elapsedTime;

    private int timer = 35;

    private void Start()
    {
        // Starting above any threshold makes the shield come up on the first frame.
        elapsedTime = 100;
    }
    private void Update()
    {
        if(!activated)
        {
            elapsedTime += Time.deltaTime;

            if (elapsedTime >= timer - player.shield*5) // Temps écoulé depuis le dernier rechargement du bouclier. Si shield vaut 0, le temps est de 35 secondes. Si shield vaut 5, le temps est de 10 secondes
            {
                elapsedTime = 0;
                activated = true;
                GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }

    /// <summary>
    /// The recharge countdown only resumes after this call, and it starts from the 0 that was set
    /// on activation.
    /// </summary>
    public void DesactivateShield()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        activated = false;
    }
}
