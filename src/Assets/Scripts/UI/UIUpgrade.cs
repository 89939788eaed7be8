/*
 * Level-up and boss-reward panel. SelectUpgradeLv and SelectUpgradeBoss each build a pool of
 * upgrades still allowed by the player's current stats and the caps below. Each draws up to three
 * distinct ones at random and binds them to the three buttons through SetUpButtonLv or
 * SetUpButtonBoss, filling spare buttons with a "Rien" option. Random amounts are rolled when a
 * button is built and captured by its listener, so the label and the applied value match. Every
 * handler applies its effect, sets Time.timeScale back to 1 and hides the panel, which is how a
 * choice ends the pause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UIUpgrade;

public class UIUpgrade : MonoBehaviour
{
    public PlayerArcade player;
    public FireBallAttackArcade fireBallAttackArcade;
    public LightStrikeAttackArcade lightStrikeAttackArcade;

    /// <summary>
    /// buttons and texts are indexed in parallel by slot 0 to 2; spritesLv holds icons 0 to 6 for
    /// nothing through shield, spritesBoss the four boss-reward icons.
    /// </summary>
    public List<Button> buttons;
    public List<Sprite> spritesLv;
    public List<TextMeshProUGUI> texts;
    public List<Sprite> spritesBoss;

    private List<UpgradeLv> upgradeList;
    private List<UpgradeBoss> upgradeBossList;

    /// <summary>
    /// Caps are used twice: they decide whether an upgrade is offered, and the speed caps also
    /// clamp the value applied.
    /// </summary>
    private const int nbFireBallMax = 4;
    private const float atkSpeedMin = 0.1f;
    private const float moveSpeedMax = 7f;
    private const int lifeMax = 10;
    private const int shieldMax = 5;
    private const int lightStrikeMax = 6;
    private const int balleOmbreMax = 2;
    private const int glacialAuraMax = 5;

    #region Upgrade level 

    /// <summary>
    /// nothing fills an empty slot; glacialAura and lightStrike appear in this pool only after they
    /// were unlocked as boss rewards.
    /// </summary>
    public enum UpgradeLv
    {
        nothing,
        fireball,
        atk,
        atkspd,
        movespd,
        life,
        shield,
        glacialAura,
        lightStrike
    }

    public void SelectUpgradeLv()
    {
        // Shown before the pool is built; in the one-option shortcut below, UpAtk hides it again
        // at once.
        gameObject.SetActive(true);
        upgradeList = new List<UpgradeLv>();

        // Atk always possible
        upgradeList.Add(UpgradeLv.atk);

        // Nb Fire Ball
        if (player.nbFireBall < nbFireBallMax)
        {
            upgradeList.Add(UpgradeLv.fireball);
        }

        // Fire Speed
        if (fireBallAttackArcade.shootBasicIntervalFireBall > atkSpeedMin)
        {
        upgradeList.Add(UpgradeLv.atkspd);
        }

        // Move Speed
        if (player.vitesseDeplacement < moveSpeedMax)
        {
            upgradeList.Add(UpgradeLv.movespd);
        }

        // Life
        if (player.life < lifeMax)
        {
            upgradeList.Add(UpgradeLv.life);
        }

        // Shield
        if (player.shield < shieldMax)
        {
            upgradeList.Add(UpgradeLv.shield);
        }

        // If boss Reward : Glacial Aura
        if (player.glacialAura > 0 && player.glacialAura < glacialAuraMax)
        {
            // Offered only once unlocked (above 0) and while below 5; the unlock itself comes from
            // SelectUpgradeBoss.
            upgradeList.Add(UpgradeLv.glacialAura);
        }

        // If boss Reward : Light strike
        if (player.lightStrikeAttack.enabled == true && player.lightStrike < lightStrikeMax)
        {
            // Offered only while the strike component is enabled and its level is below 6.
            upgradeList.Add(UpgradeLv.lightStrike);
        }

        // We only have atk possibility : spe case
        if (upgradeList.Count == 1)
        {
            // With attack as the sole option no choice is shown: a bonus of 1 to 6 is applied
            // directly, since the int overload of Random.Range excludes 7.
            UpAtk(UnityEngine.Random.Range(1, 7));
            return;
        }

        // Set up buttons with diff events
        for (int i = 0; i < 3; i++)
        {
            if (upgradeList.Count > 0)
            {
                // Drawing without replacement: each pick is removed, so the buttons never repeat
                // an upgrade; with only two options the third button becomes "Rien".
                var rand = UnityEngine.Random.Range(0, upgradeList.Count);
                SetUpButtonLv(upgradeList[rand], i);
                upgradeList.Remove(upgradeList[rand]);
            }
            else
            {
                SetUpButtonLv(UpgradeLv.nothing, i);
            }
        }
    }

    private void SetUpButtonLv(UpgradeLv upgr, int pos)
    {
        // A fresh ButtonClickedEvent replaces onClick, dropping the listeners left from the
        // previous choice instead of stacking them.
        Button.ButtonClickedEvent myButtonClickedEvent = new Button.ButtonClickedEvent();
        switch (upgr)
        {
            case UpgradeLv.nothing:
                buttons[pos].image.sprite = spritesLv[0];
                texts[pos].text = "Rien";
                myButtonClickedEvent.AddListener(() => { Nothing(); });
                buttons[pos].onClick = myButtonClickedEvent;
                break;
            case UpgradeLv.fireball:
                buttons[pos].image.sprite = spritesLv[1];
                texts[pos].text = "Fire ball +1";
                myButtonClickedEvent.AddListener(() => { UpFireBall(); });
                buttons[pos].onClick = myButtonClickedEvent;
                break;
            case UpgradeLv.atk:
                buttons[pos].image.sprite = spritesLv[2];
                // Rolled here rather than in UpAtk, so the label and the captured value are the
                // same number.
                int randomAtk = UnityEngine.Random.Range(1, 7);
                texts[pos].text = "Atk +" + randomAtk;
                myButtonClickedEvent.AddListener(() => { UpAtk(randomAtk); });
                buttons[pos].onClick = myButtonClickedEvent;
                break;
            case UpgradeLv.atkspd:
                buttons[pos].image.sprite = spritesLv[3];
                float randomAtkSpeed = UnityEngine.Random.Range(0.1f, 0.4f);
                // Rounded to two decimals, e.g. 0.2371 becomes 0.24, and the rounded value is the
                // one applied.
                randomAtkSpeed = (float)Math.Round(randomAtkSpeed, 2);
                texts[pos].text = "Atk speed -" + randomAtkSpeed + "s";
                myButtonClickedEvent.AddListener(() => { UpAtkSpeed(randomAtkSpeed); });
                buttons[pos].onClick = myButtonClickedEvent;
                break;
            case UpgradeLv.movespd:
                buttons[pos].image.sprite = spritesLv[4];
                float randomMoveSpeed = UnityEngine.Random.Range(0.1f, 0.5f);
                randomMoveSpeed = (float)Math.Round(randomMoveSpeed, 2);
                // Displayed scaled by ten, so a real gain of 0.24 reads as "+2.4".
                texts[pos].text = "Move speed +" + (randomMoveSpeed * 10);
                myButtonClickedEvent.AddListener(() => { UpMoveSpeed(randomMoveSpeed); });
                buttons[pos].onClick = myButtonClickedEvent;
                break;
            case UpgradeLv.life:
                buttons[pos].image.sprite = spritesLv[5];
                texts[pos].text = "Life +" + 1;
                myButtonClickedEvent.AddListener(() => { UpLife(1); });
                buttons[pos].onClick = myButtonClickedEvent;
                break;
            case UpgradeLv.shield:
                buttons[pos].image.sprite = spritesLv[6];
                texts[pos].text = "Shield";
                myButtonClickedEvent.AddListener(() => { UpShield(); });
                buttons[pos].onClick = myButtonClickedEvent;
                break;
            case UpgradeLv.glacialAura:
                buttons[pos].image.sprite = spritesBoss[0];
                texts[pos].text = "Glacial aura +1";
                myButtonClickedEvent.AddListener(() => { GlacialAura(); });
                buttons[pos].onClick = myButtonClickedEvent;
                break;
            case UpgradeLv.lightStrike:
                buttons[pos].image.sprite = spritesBoss[1];
                texts[pos].text = "Light strike +1";
                myButtonClickedEvent.AddListener(() => { LightStrike(); });
                buttons[pos].onClick = myButtonClickedEvent;
                break;
        }

    }

    public void Nothing()
    {
        // Picking nothing only resumes time and hides the panel.
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void UpFireBall()
    {
        // FireBallAttackArcade divides its interval by nbFireBall, so going from 1 to 2 halves the
        // time between shots; offered only while below 4.
        player.nbFireBall++;
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void UpAtk(int damageUp)
    {
        player.damage += damageUp;
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void UpAtkSpeed(float atkSpeedUp)
    {
        // if atkSpeed debuff goes in a too big reduction
        if (fireBallAttackArcade.shootBasicIntervalFireBall - atkSpeedUp < atkSpeedMin)
        {
            // Clamped at 0.1 s: an interval of 0.3 with a 0.24 cut would reach 0.06, so 0.1 is
            // stored instead.
            fireBallAttackArcade.shootBasicIntervalFireBall = atkSpeedMin;
        }
        else
        {
            fireBallAttackArcade.shootBasicIntervalFireBall = fireBallAttackArcade.shootBasicIntervalFireBall - atkSpeedUp;
        }

        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void UpMoveSpeed(float moveSpeedUp)
    {
        // if movespeed buff goes in a too big increase
        if (player.vitesseDeplacement + moveSpeedUp > moveSpeedMax)
        {
            // Same clamp upward: 6.8 + 0.4 would exceed 7, so the speed becomes exactly 7.
            player.vitesseDeplacement = moveSpeedMax;
        }
        else
        {
            player.vitesseDeplacement = player.vitesseDeplacement + moveSpeedUp;
        }

        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void UpLife(int life)
    {
        player.life += life;
        player.SetUpLifeUI();
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void UpShield()
    {
        if (player.shield == 0)
        {
            // The first shield point also activates the shield object; later points only raise the
            // count, which is offered while below 5.
            player.shield++;
            player.shieldGo.SetActive(true);
        }
        else
        {
            player.shield++;
        }

        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    #endregion

    #region Upgrade Boss reward

    /// <summary>
    /// Boss rewards unlock abilities; only balleOmbre can be taken more than once from this pool.
    /// </summary>
    public enum UpgradeBoss
    {
        nothing,
        glacialAura,
        lightStrike,
        balleOmbre,
        dragonSouffle
    }

    public void SelectUpgradeBoss()
    {
        // Pauses the game while the choice is on screen; every handler restores timeScale to 1.
        Time.timeScale = 0f;
        gameObject.SetActive(true);
        upgradeBossList = new List<UpgradeBoss>();         

        // If boss Reward : Glacial Aura
            if (player.glacialAura == 0)
            {
            // Unlocks are offered only at level 0; further levels come from the level-up pool.
            upgradeBossList.Add(UpgradeBoss.glacialAura);
            }

            // If boss Reward : Light strike
        if (player.lightStrike == 0)
        {
            upgradeBossList.Add(UpgradeBoss.lightStrike);
        }

        // If boss Reward : Balle Ombre
        if (player.balleOmbreLv < balleOmbreMax)
        {
            // Offered while balleOmbreLv is below 2, so the level tops out at 2, the last blast
            // pattern BalleOmbreArcade handles.
            upgradeBossList.Add(UpgradeBoss.balleOmbre);
        }

        // If boss Reward : Dragon Souffle
        if (!player.souffleDraconiqueAttack.enabled)
        {
            upgradeBossList.Add(UpgradeBoss.dragonSouffle);
        }

        // When every boss reward is already owned, the pause is undone and the panel closed with
        // no choice.
        if (upgradeBossList.Count == 0)
        {
            gameObject.SetActive(false);
            Time.timeScale = 1;
            return;
        }

        // Set up buttons with diff events
        for (int i = 0; i < 3; i++)
        {
            if (upgradeBossList.Count > 0)
            {
                var rand = UnityEngine.Random.Range(0, upgradeBossList.Count);
                SetUpButtonBoss(upgradeBossList[rand], i);
                upgradeBossList.Remove(upgradeBossList[rand]);
            }
            else
            {
                SetUpButtonBoss(UpgradeBoss.nothing, i);
            }
        }
    }

    public void SetUpButtonBoss(UpgradeBoss upgr, int pos)
    {
        Button.ButtonClickedEvent myButtonClickedEvent = new Button.ButtonClickedEvent();
        switch (upgr)
        {
            case UpgradeBoss.nothing:
                buttons[pos].image.sprite = spritesLv[0];
                texts[pos].text = "Rien";
                myButtonClickedEvent.AddListener(() => { Nothing(); });
                buttons[pos].onClick = myButtonClickedEvent;
                break;
            case UpgradeBoss.glacialAura:
                buttons[pos].image.sprite = spritesBoss[0];
                texts[pos].text = "Glacial aura +1";
                myButtonClickedEvent.AddListener(() => { GlacialAura(); });
                buttons[pos].onClick = myButtonClickedEvent;
                break;
            case UpgradeBoss.lightStrike:
                buttons[pos].image.sprite = spritesBoss[1];
                texts[pos].text = "Light strike +1";
                myButtonClickedEvent.AddListener(() => { LightStrike(); });
                buttons[pos].onClick = myButtonClickedEvent;
                break;
            case UpgradeBoss.balleOmbre:
                buttons[pos].image.sprite = spritesBoss[2];
                texts[pos].text = "Balle Ombre";
                myButtonClickedEvent.AddListener(() => { BalleOmbre(); });
                buttons[pos].onClick = myButtonClickedEvent;
                break;
            case UpgradeBoss.dragonSouffle:
                buttons[pos].image.sprite = spritesBoss[3];
                texts[pos].text = "Souffle draconique";
                myButtonClickedEvent.AddListener(() => { DragonSouffle(); });
                buttons[pos].onClick = myButtonClickedEvent;
                break;
        }

    }

    public void GlacialAura()
    {
        if (player.glacialAura == 0)
        {
            // The first level also shows glacialAuraGo; both paths raise the level by one.
            player.glacialAura++;
            player.glacialAuraGo.SetActive(true);
        }
        else
        {
            player.glacialAura++;
        }

        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void LightStrike()
    {
        if (player.lightStrike == 0)
        {
            player.lightStrike++;
            player.lightStrikeAttack.enabled = true;
        }
        else
        {
            player.lightStrike++;
            // LightStrikeAttackArcade fires every interval / lightStrike seconds, so from 2 s at
            // level 1 a second pick gives 1.7 / 2 = 0.85 s between strikes.
            lightStrikeAttackArcade.shootBasicIntervalLightStrike -= 0.3f;
        }

        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void BalleOmbre()
    {
        // The first pick enables the shadow bullet and its cooldown icon without changing
        // balleOmbreLv; only later picks raise the level.
        if (!player.balleOmbreAttack.enabled)
        {
            player.balleOmbreAttack.enabled = true;
            player.imgBalleOmbreCd.SetActive(true);
        }
        else
        {
            player.balleOmbreLv++;
        }

        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void DragonSouffle()
    {
        // A one-time unlock: this reward leaves the boss pool once the component is enabled.
        player.souffleDraconiqueAttack.enabled = true;
        player.imgDragonSouffleCd.SetActive(true);

        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    #endregion
}
