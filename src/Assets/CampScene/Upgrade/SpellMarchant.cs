/*
 * Spell shop, opened on collision, that unlocks two spells at fixed prices. Each purchase sets the
 * spell's level to 1, shows Active and hides its button, and ButtonVisible saves Data after every
 * refresh. Buying the lightning chain here is what enables its upgrade row in GeneralUpgrade and
 * its choice in SorcManagement.
 */
using TMPro;
using UnityEngine;

public class SpellMarchant : MonoBehaviour
{
    Data data;
    public PlayerCamp player;
    public GameObject SpellMarchandUI;
    public TextMeshProUGUI textGold;

    int iaType1Cost;
    public TextMeshProUGUI textIaType1Cost;
    public GameObject iaType01Buy;

    int lightningChainCost;
    public TextMeshProUGUI textlightningChainCost;
    public GameObject lightningChainBuy;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        data = GameObject.Find("Data").GetComponent<Data>();

        player.inUI = true;
        SpellMarchandUI.SetActive(true);
        SetValueUI();
    }

    public void SetValueUI()
    {
        textGold.text = data.gold.ToString();

        iaType1Cost = 50000;

        textIaType1Cost.text = iaType1Cost.ToString();
        if (data.iaType01Lv == 1)
        {
            textIaType1Cost.text = "Active";
        }

        lightningChainCost = 100000;
        textlightningChainCost.text = lightningChainCost.ToString();
        if (data.lightningChainLv >= 1)
        {
            textlightningChainCost.text = "Active";
        }

        ButtonVisible();
    }

    private void ButtonVisible()
    {
        // A button needs gold strictly above the price (50000 or 100000) and the spell not yet
        // owned, so exactly 50000 gold cannot buy the first spell.
        if (data.gold > iaType1Cost && data.iaType01Lv == 0)
        {
            iaType01Buy.SetActive(true);
        }
        else
        {
            iaType01Buy.SetActive(false);
        }        
        if (data.gold > lightningChainCost && data.lightningChainLv == 0)
        {
            lightningChainBuy.SetActive(true);
        }
        else
        {
            lightningChainBuy.SetActive(false);
        }

        data.SaveInJson();
    }

    /// <summary>
    /// Charges the iaType1Cost that SetValueUI set when the panel opened.
    /// </summary>
    public void BuyIaType01()
    {
        data.gold -= iaType1Cost;
        data.iaType01Lv = 1;

        textGold.text = data.gold.ToString();
        textIaType1Cost.text = "Active";

        ButtonVisible();
    }
    public void BuyLightningChain()
    {
        data.gold -= lightningChainCost;
        data.lightningChainLv = 1;

        textGold.text = data.gold.ToString();
        textlightningChainCost.text = "Active";

        ButtonVisible();
    }

    /// <summary>
    /// Closing does not save; the buy paths have already saved through ButtonVisible.
    /// </summary>
    public void Close()
    {
        player.inUI = false;
        SpellMarchandUI.SetActive(false);
    }
    
}
