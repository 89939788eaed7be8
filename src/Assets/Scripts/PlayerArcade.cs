/*
 * Controls the player: right-click movement, contact damage with a shield check, the health bar
 * and the death screen. It also finds a target by searching its own grid cell and then the ring of
 * neighbouring cells, using each MiniQuad's enemy list. x and y come from MiniQuad triggers, and
 * movement is skipped while inUI is set. Retry and GoToCamp reset the time scale, which death and
 * level-ups set to zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerArcade : MonoBehaviour
{
    [System.NonSerialized]
    public int damage = 1;
    [System.NonSerialized]
    public int nbFireBall = 1;
    [System.NonSerialized]
    public int life = 10;

    /// <summary>
    /// Damage taken from an ExplosionSlime contact when the shield is not active.
    /// </summary>
    private int ExplosionSlimeDamage = 2;


    //SPEED

    public float vitesseDeplacement = 2.5f; // La vitesse de déplacement du personnage

    /// <summary>
    /// World-space destination chosen by the last right-click.
    /// </summary>
    private Vector3 positionCible; // La position cible du déplacement
    private bool deplacementEnCours; // Indique si le déplacement est en cours ou non

    [System.NonSerialized]
    public int x;
    [System.NonSerialized]
    public int y;

    /// <summary>
    /// Overwritten in Start by looking up the object named GameManager.
    /// </summary>
    public GameManagerArcade manager;

    [System.NonSerialized]
    public bool inUI;

    public GameObject shieldGo;
    public GameObject glacialAuraGo;
    public FireBallAttackArcade fireBallAttack;
    public LightStrikeAttackArcade lightStrikeAttack;
    public BalleOmbreAttackArcade balleOmbreAttack;
    public SouffleDraconiqueAttackArcade souffleDraconiqueAttack;

    [System.NonSerialized]
    public int shield;
    [System.NonSerialized]
    public int glacialAura;
    [System.NonSerialized]
    public int lightStrike;
    [System.NonSerialized]
    public int balleOmbreLv;


    public GameObject UIClose;
    public Image imgLife;
    public GameObject imgDragonSouffleCd;
    public GameObject imgBalleOmbreCd;

    void Start()
    {
        // Both the health bar and GameManagerArcade must exist before Start runs.
        manager = GameObject.Find("GameManager").GetComponent<GameManagerArcade>();
        imgLife.color = Color.green;
        imgLife.fillAmount = 1.0f;

        // Only the fireball attack is active at the start; the other attacks begin disabled.
        fireBallAttack.enabled = true;
        lightStrikeAttack.enabled = false;
        balleOmbreAttack.enabled = false;
        souffleDraconiqueAttack.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!inUI)
        {
            Move();
        }
    }

    /// <summary>
    /// Right-click sets a destination, and the player then moves toward it at vitesseDeplacement
    /// units per second until it arrives.
    /// </summary>
    void Move()
    {
        // Vérifier si la souris est cliquée pour commencer le déplacement
        if (Input.GetMouseButtonDown(1))
        {
            // Convertir la position de la souris en position dans le monde
            positionCible = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            positionCible.z = transform.position.z; // Conserver la position Z du personnage

            deplacementEnCours = true; // Commencer le déplacement
        }

        if (deplacementEnCours)
        {
            // Calculer la direction du déplacement
            Vector3 directionDeplacement = (positionCible - transform.position).normalized;

            // Calculer la distance à parcourir à chaque image
            float distanceDeplacement = vitesseDeplacement * Time.deltaTime;

            // Vérifier si le personnage est suffisamment proche de la position cible
            if (Vector3.Distance(transform.position, positionCible) <= distanceDeplacement)
            {
                // Snapping when within one frame's step keeps the player from overshooting and
                // jittering around the target. At speed 2.5 and 0.02 s per frame the step is 0.05
                // units.
                transform.position = positionCible; // Placer le personnage à la position cible
                deplacementEnCours = false; // Arrêter le déplacement
            }
            else
            {
                // Déplacer le personnage vers la position cible
                transform.position += directionDeplacement * distanceDeplacement;
            }
        }
    }


    /// <summary>
    /// Applies contact damage from enemies and explosion zones and stops the current movement.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Any collision cancels the move, so the player does not keep pushing into an obstacle.
        deplacementEnCours = false;

        if (collision.gameObject.GetComponent<EnemyArcade>() != null)
        {
            // An active shield absorbs the whole hit and is used up.
            if (shieldGo.GetComponent<ShieldArcade>().activated)
            {
                shieldGo.GetComponent<ShieldArcade>().DesactivateShield();
            }
            else
            {
                // Subtracts the enemy's damage value, which is 1 unless changed elsewhere.
                life -= collision.gameObject.GetComponent<EnemyArcade>().damage;
                SetUpLifeUI();
            }
            // The touching enemy dies even when the shield blocked the hit; any positive life
            // minus int.MaxValue reaches zero or below, so it also gives experience.
            collision.gameObject.GetComponent<EnemyArcade>().TakeDamage(int.MaxValue);
        }

        if (collision.gameObject.GetComponent<ExplosionSlime>() != null)
        {
            if (shieldGo.GetComponent<ShieldArcade>().activated)
            {
                shieldGo.GetComponent<ShieldArcade>().DesactivateShield();
            }
            else
            {
                // A fixed 2 life is lost per explosion contact unless the shield absorbs it.
                life -= ExplosionSlimeDamage;
                SetUpLifeUI();
            }
        }
    }

    /// <summary>
    /// Refreshes the health bar and shows the end screen when life runs out; SlimeProjectileSimple
    /// also calls it after its own damage.
    /// </summary>
    public void SetUpLifeUI()
    {
        // On death the final score is written, the close panel opens and time stops until Retry or
        // GoToCamp.
        if(life <= 0)
        {
            manager.textScore.text = "Score\n" + manager.score;
            UIClose.SetActive(true);
            Time.timeScale = 0f;
        }
        // Life above 3 shows green, so 3 or less shows red.
        imgLife.color = life > 3 ? Color.green : Color.red;
        // The bar assumes a maximum of 10 life; 7 life fills 0.7 and negative life clamps to an
        // empty bar.
        imgLife.fillAmount = life / 10.0f;
    }

    /// <summary>
    /// Returns the nearest living enemy in the player's own cell, or else the nearest in the
    /// adjacent cells. It returns null when none is found, and cells two or more steps away are
    /// never searched.
    /// </summary>
    public EnemyArcade SearchTarget()
    {
        List<EnemyArcade> tmpList = new List<EnemyArcade>();

        // If every enemy here has fictiveLife at or below zero, GetClosestEnemy returns null and
        // the search goes on to the neighbours.
        if (manager.miniQuad[x,y].GetComponent<MiniQuad>().listEnemy.Count > 0)
        {

            EnemyArcade tmp = GetClosestEnemy(manager.miniQuad[x, y].GetComponent<MiniQuad>().listEnemy);

            if (tmp != null)
            {
                return tmp;
            }
        }
        // Interior cells have all 8 neighbours; the branches below handle corners with 3
        // neighbours and edges with 5 so the grid index never leaves 0..8.
        if (x != 0 && y != 0 && x != 8 && y != 8)
        {
            // Neighbour lists are merged into one list, so distance, not cell order, decides the
            // result.
            tmpList.AddRange(manager.miniQuad[x - 1, y - 1].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x - 1, y].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x-1, y+1].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x, y - 1].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x, y + 1].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x + 1, y].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x + 1, y + 1].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x + 1, y - 1].GetComponent<MiniQuad>().listEnemy);

            if (tmpList.Count > 0)
            {
                return GetClosestEnemy(tmpList);
            }
        }
        else if (x == 0 && y == 0 || x == 0 && y == 8)
        {
            // Corner (0, 0): the neighbours are above, to the right and diagonally up-right.
            if (y == 0)
            {
                tmpList.AddRange(manager.miniQuad[x, y + 1].GetComponent<MiniQuad>().listEnemy);
                tmpList.AddRange(manager.miniQuad[x + 1, y].GetComponent<MiniQuad>().listEnemy);
                tmpList.AddRange(manager.miniQuad[x + 1, y + 1].GetComponent<MiniQuad>().listEnemy);

                if (tmpList.Count > 0)
                {
                    return GetClosestEnemy(tmpList);
                }
            }
            else if (y == 8)
            {
                // Corner (0, 8): the neighbours are to the right, down-right and below.
                tmpList.AddRange(manager.miniQuad[x + 1, y].GetComponent<MiniQuad>().listEnemy);
                tmpList.AddRange(manager.miniQuad[x + 1, y - 1].GetComponent<MiniQuad>().listEnemy);
                tmpList.AddRange(manager.miniQuad[x, y - 1].GetComponent<MiniQuad>().listEnemy);

                if (tmpList.Count > 0)
                {
                    return GetClosestEnemy(tmpList);
                }
            }
        }
        else if (x == 8 && y == 0 || x == 8 && y == 8)
        {
            if (y == 0)
            {
                // Corner (8, 0): the neighbours are to the left, up-left and above.
                tmpList.AddRange(manager.miniQuad[x -1, y].GetComponent<MiniQuad>().listEnemy);
                tmpList.AddRange(manager.miniQuad[x - 1, y + 1].GetComponent<MiniQuad>().listEnemy);
                tmpList.AddRange(manager.miniQuad[x, y + 1].GetComponent<MiniQuad>().listEnemy);

                if (tmpList.Count > 0)
                {
                    return GetClosestEnemy(tmpList);
                }
            }
            else if (y == 8)
            {
                // Corner (8, 8): the neighbours are to the left, down-left and below.
                tmpList.AddRange(manager.miniQuad[x - 1, y].GetComponent<MiniQuad>().listEnemy);
                tmpList.AddRange(manager.miniQuad[x - 1, y - 1].GetComponent<MiniQuad>().listEnemy);
                tmpList.AddRange(manager.miniQuad[x, y - 1].GetComponent<MiniQuad>().listEnemy);

                if (tmpList.Count > 0)
                {
                    return GetClosestEnemy(tmpList);
                }
            }
        }
        else if (y == 0 && x != 0 && x != 8)
        {
            // Bottom edge, y = 0 with x in 1..7: the three cells above plus the two side cells.
            tmpList.AddRange(manager.miniQuad[x - 1, y + 1].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x, y + 1].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x + 1, y + 1].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x - 1, y].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x + 1, y].GetComponent<MiniQuad>().listEnemy);

            if (tmpList.Count > 0)
            {
                return GetClosestEnemy(tmpList);
            }
        }
        else if (y == 8 && x != 0 && x != 8)
        {
            // Top edge, y = 8 with x in 1..7: the three cells below plus the two side cells.
            tmpList.AddRange(manager.miniQuad[x - 1, y - 1].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x, y - 1].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x + 1, y - 1].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x - 1, y].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x + 1, y].GetComponent<MiniQuad>().listEnemy);

            if (tmpList.Count > 0)
            {
                return GetClosestEnemy(tmpList);
            }
        }
        else if (x == 0 && y != 0 && y != 8)
        {
            // Left edge, x = 0 with y in 1..7: the three cells to the right plus those above and
            // below.
            tmpList.AddRange(manager.miniQuad[x + 1, y - 1].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x + 1, y].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x + 1, y + 1].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x, y+1].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x, y - 1].GetComponent<MiniQuad>().listEnemy);

            if (tmpList.Count > 0)
            {
                return GetClosestEnemy(tmpList);
            }
        }
        else if (x == 8 && y != 0 && y != 8)
        {
            // Right edge, x = 8 with y in 1..7: the three cells to the left plus those above and
            // below.
            tmpList.AddRange(manager.miniQuad[x - 1, y - 1].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x - 1, y].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x - 1, y + 1].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x,y+1].GetComponent<MiniQuad>().listEnemy);
            tmpList.AddRange(manager.miniQuad[x, y - 1].GetComponent<MiniQuad>().listEnemy);

            if (tmpList.Count > 0)
            {
                return GetClosestEnemy(tmpList);
            }
        }
        return null;
    }

    /// <summary>
    /// Linear scan for the enemy nearest the player; destroyed entries and enemies with fictiveLife
    /// at or below zero are skipped.
    /// </summary>
    EnemyArcade GetClosestEnemy(List<EnemyArcade> enemyList)
    {
        // Vérifiez si la liste d'ennemis n'est pas vide
        if (enemyList.Count > 0)
        {
            EnemyArcade closestEnemy = null;
            // Starting at infinity makes the first valid enemy always win the first comparison.
            float closestDistance = Mathf.Infinity;

            // Parcourez tous les ennemis dans la liste
            foreach (EnemyArcade enemy in enemyList)
            {
                // Vérifiez si l'ennemi est valide
                if (enemy != null && enemy.fictiveLife > 0)
                {
                    // Calculez la distance entre le joueur et l'ennemi
                    float distance = Vector3.Distance(transform.position, enemy.transform.position);

                    // Vérifiez si cette distance est plus petite que la distance actuelle la plus proche
                    if (distance < closestDistance)
                    {
                        // The strict comparison keeps the earlier enemy when two are at equal
                        // distance.
                        closestEnemy = enemy;
                        closestDistance = distance;
                    }
                }
            }

            // Retournez l'ennemi le plus proche ou null s'il n'y a pas d'ennemis valides
            if (closestEnemy != null)
            {
                return closestEnemy;
            }
            else
            {
                return null;
            }
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Time scale is restored first, since death or a level-up may have left it at zero, and then
    /// the arcade scene reloads.
    /// </summary>
    public void Retry()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("ArcadeScene");
    }

    /// <summary>
    /// Restores time scale in the same way before loading the camp scene.
    /// </summary>
    public void GoToCamp()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("CampScene");
    }
}
