/*
 * Moves the camp character toward the last left-click point at a constant speed and keeps the
 * camera on it within fixed bounds. Other camp scripts set inUI to freeze both while a panel is
 * open. They set inRoom to stop the camera following, so it stays where a warp placed it.
 */
using UnityEngine;

public class PlayerCamp : MonoBehaviour
{
    public float vitesseDeplacement = 5.0f;

    public Camera mainCamera;
    private Vector3 positionCible;
    private bool deplacementEnCours;

    [System.NonSerialized]
    public bool inUI;

    [System.NonSerialized]
    public bool inRoom;


    private void Update()
    {
        if (!inUI)
        {
            Move();

            if(!inRoom)
            {
                CameraFollow();
            }
        }
    }

 
    private void CameraFollow()
    {
        // The camera takes the player's x and y but keeps its own z, and each axis is then clamped
        // to ±10.5 and ±6.5.
        Vector3 cameraPos = new Vector3(transform.position.x, transform.position.y, mainCamera.transform.position.z);

        if (transform.position.x > 10.5)
        {
            cameraPos.x = 10.5f;
        }
        else if (transform.position.x < -10.5)
        {
            cameraPos.x = -10.5f;
        }

        if (transform.position.y > 6.5)
        {
            cameraPos.y = 6.5f;
        }
        if (transform.position.y < -6.5)
        {
            cameraPos.y = -6.5f;
        }
        mainCamera.transform.position = cameraPos;
    }

    private void Move()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // z is reset to the player's so that the direction and distance stay in the 2D plane.
            positionCible = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            positionCible.z = transform.position.z;

            deplacementEnCours = true;
            
        }

        if (deplacementEnCours)
        {
            Vector3 deplacement = (positionCible - transform.position).normalized;

            float distanceToMove = vitesseDeplacement * Time.deltaTime;

            // Snapping once the gap is within one frame's step keeps the player from overshooting
            // and oscillating around the target.
            if (Vector3.Distance(transform.position, positionCible) <= distanceToMove)
            {
                transform.position = positionCible;
                deplacementEnCours = false;
                return;
            }
            transform.position += deplacement * distanceToMove;
        }
    }

    /// <summary>
    /// Any collision ends the current walk, so the player stops at whatever it hits.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        deplacementEnCours = false;
    }
}
