/*
 * Each frame turns both skill cooldowns into image fills: 1 at the moment of firing, falling to 0
 * when the skill is ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInfo : MonoBehaviour
{
    public BalleOmbreAttackArcade balleOmbreAttack;
    public SouffleDraconiqueAttackArcade souffleDraconiqueAttack;
    public Image cdBalleOmbre;
    public Image cdSouffleDraco;


    private void Update()
    {
        // With 6 of 15 seconds elapsed the fill is 1 − 0.4 = 0.6; Clamp01 holds it at 0 once
        // elapsed passes the interval.
        float progress = 1 - Mathf.Clamp01(balleOmbreAttack.elapsedTimeBalleOmbre / balleOmbreAttack.shootBasicIntervalBalleOmbre);
        cdBalleOmbre.fillAmount = progress;

       float progress1 = 1 - Mathf.Clamp01(souffleDraconiqueAttack.elapsedTimeSouffleDraconique / souffleDraconiqueAttack.shootBasicIntervalSouffleDraconique);
        cdSouffleDraco.fillAmount = progress1;
    }
}
