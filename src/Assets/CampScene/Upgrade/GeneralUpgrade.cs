/*
 * Shop panel for sorcerer damage, attack speed, base life, extra sorcerers and lightning chain
 * levels, opened when something collides with this object. Opening it fetches the shared Data,
 * freezes the player and computes every price. Each buy method deducts gold, raises a level,
 * recomputes its own price with the same formula and calls ButtonVisible. ButtonVisible shows only
 * the affordable, uncapped buttons and saves to disk. The buy methods use the price fields that
 * SetValueUI computes, so the panel must have been opened first.
 */
using TMPro;
using UnityEngine;

public class GeneralUpgrade : MonoBehaviour
{
    public GameObject generalUpgradeUI;
    Data data;

    public GameObject lightningChain;

    public TextMeshProUGUI textGold;
    public TextMeshProUGUI textDamageCost;
    public TextMeshProUGUI textAttackSpeedCost;
    public TextMeshProUGUI textLifeBaseCost;
    public TextMeshProUGUI textSorcererAddCost;
    public TextMeshProUGUI textLightningChainCost;

    public TextMeshProUGUI textDamageLv;
    public TextMeshProUGUI textAttackSpeedLv;
    public TextMeshProUGUI textLifeBaseLv;
    public TextMeshProUGUI textSorcererAddLv;
    public TextMeshProUGUI textLightningChainLv;


    int damageCost;
    int attackSpeedCost;
    int lifeBaseCost;
    int sorcererAddCost;
    int lightningChainCost;

    public GameObject damageUpgrade;
    public GameObject attackSpeedUpgrade;
    public GameObject lifeUpgrade;
    public GameObject sorcererUpgrade;
    public GameObject lightningChainUpgrade;
    public PlayerCamp player;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        data = GameObject.Find("Data").GetComponent<Data>();

        player.inUI = true;
        generalUpgradeUI.SetActive(true);
        SetValueUI();
    }

    public void Close()
    {
        player.inUI = false;
        generalUpgradeUI.SetActive(false);
    }

    public void SetValueUI()
    {
        // Prices grow with level: damage is 10 + 10·lv (lv 3 costs 40), attack speed is 10 + 20·lv
        // (lv 2 costs 50), life is 5 + 5·lv, and sorcerers cost 500·n² (with 2 sorcerers, the
        // third costs 2000).
        damageCost = 10 + data.sorcererDamageLv*10;
        attackSpeedCost = 10 + (data.sorcererAttackSpeedLv * 20);
        lifeBaseCost = 5 + (data.lifeBaseLv * 5);
        sorcererAddCost = (data.nbSorcerer*500)*data.nbSorcerer;

        textGold.text = data.gold.ToString();

        textDamageCost.text = damageCost.ToString();
        textAttackSpeedCost.text = attackSpeedCost.ToString();
        textLifeBaseCost.text = lifeBaseCost.ToString();
        textSorcererAddCost.text = sorcererAddCost.ToString();

        textDamageLv.text = "Lv." +  data.sorcererDamageLv.ToString();
        textAttackSpeedLv.text = "Lv." + data.sorcererAttackSpeedLv.ToString();
        textLifeBaseLv.text = "Lv." + data.lifeBaseLv.ToString();
        textSorcererAddLv.text = "Nb." + data.nbSorcerer.ToString();

        // Lightning chain levels start only after the spell merchant sets lightningChainLv to 1.
        // Until then its row is not activated here and its price is not recomputed.
        if (data.lightningChainLv > 0 )
        {
            lightningChain.SetActive(true);
            lightningChainCost = data.lightningChainLv * 50000;
            textLightningChainCost.text = lightningChainCost.ToString();
            textLightningChainLv.text = "Lv." + data.lightningChainLv.ToString();
        }

        ButtonVisible();
    }

    /// <summary>
    /// A button appears only when gold strictly exceeds the price, so gold equal to the cost hides
    /// it. Every upgrade except damage also has a level cap (attack speed 90, life 890, sorcerers
    /// 7, lightning chain 5), and at the cap the price text becomes Max.
    /// </summary>
    private void ButtonVisible()
    {
        if (data.gold > damageCost)
        {
            damageUpgrade.SetActive(true);
        }
        else
        {
            damageUpgrade.SetActive(false);
        }
        if (data.gold > attackSpeedCost && data.sorcererAttackSpeedLv < 90)
        {
            attackSpeedUpgrade.SetActive(true);
        }
        else
        {
            if (data.sorcererAttackSpeedLv >= 90)
            {
                textAttackSpeedCost.text = "Max";
            }
            attackSpeedUpgrade.SetActive(false);
        }


        if (data.gold > lifeBaseCost && data.lifeBaseLv < 890)
        {
            lifeUpgrade.SetActive(true);
        }
        else
        {
            if (data.lifeBaseLv >= 890)
            {
                textLifeBaseCost.text = "Max";
            }
            lifeUpgrade.SetActive(false);
        }


        if (data.gold > sorcererAddCost && data.nbSorcerer < 7)
        {
            sorcererUpgrade.SetActive(true);
        }
        else
        {
            if(data.nbSorcerer >= 7) 
            { 
                textSorcererAddCost.text = "Max";
            }
            sorcererUpgrade.SetActive(false);
        }


        if (data.gold > lightningChainCost && data.lightningChainLv < 5)
        {
            lightningChainUpgrade.SetActive(true);
        }
        else
        {
            if (data.lightningChainLv >= 5)
            {
                textLightningChainCost.text = "Max";
            }
            lightningChainUpgrade.SetActive(false);
        }

        // Because the save happens here, opening the panel and every purchase write the new state
        // to gameData.json.
        data.SaveInJson();
    }

    /// <summary>
    /// Charges the price shown at the last refresh. For example, life lv 2 costs 15 gold, and
    /// afterwards the lv 3 price of 20 is displayed.
    /// </summary>
    public void UpgradeLife()
    {
        data.gold -= lifeBaseCost;
        data.lifeBaseLv++;
        lifeBaseCost = 5 + (data.lifeBaseLv * 5);

        textLifeBaseCost.text = lifeBaseCost.ToString();
        textGold.text = data.gold.ToString();
        textLifeBaseLv.text = "Lv." + data.lifeBaseLv.ToString();

        ButtonVisible();
    }

    public void UpgradeAttackSpeed()
    {
        data.gold -= attackSpeedCost;
        data.sorcererAttackSpeedLv++;
        attackSpeedCost = 10 + (data.sorcererAttackSpeedLv * 20);

        textGold.text = data.gold.ToString();
        textAttackSpeedCost.text = attackSpeedCost.ToString();
        textAttackSpeedLv.text = "Lv." + data.sorcererAttackSpeedLv.ToString();

        ButtonVisible();
    }
    public void UpgradeDamage()
    {
        data.gold -= damageCost;
        data.sorcererDamageLv++;
        damageCost = 10 + data.sorcererDamageLv*10;

        textGold.text = data.gold.ToString();
        textDamageCost.text = damageCost.ToString();
        textDamageLv.text = "Lv." + data.sorcererDamageLv.ToString();

        ButtonVisible();
    }
    /// <summary>
    /// Adding a Turret keeps turretList as long as nbSorcerer, which SorcManagement reads by index;
    /// the new turret starts with fireBolt.
    /// </summary>
    public void SorcererAdd()
    {
        data.gold -= sorcererAddCost;
        data.nbSorcerer++;
        Data.Turret newTurret = new Data.Turret();
        data.turretList.Add(newTurret);

        sorcererAddCost = (data.nbSorcerer * 500) * data.nbSorcerer;

        textGold.text = data.gold.ToString();
        textSorcererAddCost.text = sorcererAddCost.ToString();
        textSorcererAddLv.text = "Nb." + data.nbSorcerer.ToString();

        ButtonVisible();
    }

    /// <summary>
    /// Each level costs 50000 times the current level: from lv 1 the next level costs 50000, and
    /// from lv 2 it costs 100000.
    /// </summary>
    public void UpgradeLightningChain()
    {
        data.gold -= lightningChainCost;
        data.lightningChainLv++;
        lightningChainCost = 50000 * data.lightningChainLv;

        textGold.text = data.gold.ToString();
        textLightningChainCost.text = lightningChainCost.ToString();
        textLightningChainLv.text = "Lv." + data.lightningChainLv.ToString();

        ButtonVisible();
    }
}
