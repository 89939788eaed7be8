// Part of the host: CampScene as its .unity file would hold it. The camp's buildings around the player,
// each with a collider and a panel inactive until touched; the sorcerers' room away from the camp, at x 40.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneParts;

/// <summary>
/// Lays out the camp around the player at the origin. Four 2-by-2 solid buildings sit on the axes
/// at distance 6 and a door sits at (-6, 6), each with a hidden panel whose buttons call its
/// methods. A door pair leads to the room at x 40.
/// </summary>
public static class CampScene
{
    public static void Build()
    {
        // GameManager in FieldScene looks up an object by this name with GameObject.Find, which
        // sees active objects only.
        Make("Data").AddComponent<Data>();
        GameObject cam = Make("Main Camera");
        cam.transform.position = new Vector3(0, 0, -10);
        // The player is built before the camera component exists and is given it afterwards. The
        // camera sits at z -10 over the origin.
        PlayerCamp player = Box(Make("Player"), 1, 1).AddComponent<PlayerCamp>();
        player.mainCamera = cam.AddComponent<Camera>();

        GeneralUpgrade generalUpgrade = Box(Make("GeneralUpgrade", 6, 0), 2, 2).AddComponent<GeneralUpgrade>();
        // Panels start inactive, and Host.Press only reaches buttons whose whole parent chain is
        // active, so none of these buttons works until the panel is shown.
        GameObject panel = generalUpgrade.generalUpgradeUI = Hidden("GeneralUpgradeUI");
        generalUpgrade.player = player;
        generalUpgrade.textGold = Text("textGold", panel);
        generalUpgrade.textDamageCost = Text("textDamageCost", panel);
        generalUpgrade.textDamageLv = Text("textDamageLv", panel);
        generalUpgrade.damageUpgrade = Button("UpgradeDamage", panel, generalUpgrade.UpgradeDamage);
        generalUpgrade.textAttackSpeedCost = Text("textAttackSpeedCost", panel);
        generalUpgrade.textAttackSpeedLv = Text("textAttackSpeedLv", panel);
        generalUpgrade.attackSpeedUpgrade = Button("UpgradeAttackSpeed", panel, generalUpgrade.UpgradeAttackSpeed);
        generalUpgrade.textLifeBaseCost = Text("textLifeBaseCost", panel);
        generalUpgrade.textLifeBaseLv = Text("textLifeBaseLv", panel);
        generalUpgrade.lifeUpgrade = Button("UpgradeLife", panel, generalUpgrade.UpgradeLife);
        generalUpgrade.textSorcererAddCost = Text("textSorcererAddCost", panel);
        generalUpgrade.textSorcererAddLv = Text("textSorcererAddLv", panel);
        generalUpgrade.sorcererUpgrade = Button("SorcererAdd", panel, generalUpgrade.SorcererAdd);
        // This is a hidden holder inside the panel, so its upgrade button needs both it and
        // GeneralUpgradeUI to be active.
        GameObject lightningChain = generalUpgrade.lightningChain = Hidden("LightningChain", panel);
        generalUpgrade.textLightningChainCost = Text("textLightningChainCost", lightningChain);
        generalUpgrade.textLightningChainLv = Text("textLightningChainLv", lightningChain);
        generalUpgrade.lightningChainUpgrade = Button("UpgradeLightningChain", lightningChain, generalUpgrade.UpgradeLightningChain);
        Button("CloseGeneralUpgrade", panel, generalUpgrade.Close);

        SpellMarchant spellMarchant = Box(Make("SpellMarchant", -6, 0), 2, 2).AddComponent<SpellMarchant>();
        // The panel variable is reused for each building's UI. The earlier panels are already held
        // in their owners' fields.
        panel = spellMarchant.SpellMarchandUI = Hidden("SpellMarchandUI");
        spellMarchant.player = player;
        spellMarchant.textGold = Text("textGold", panel);
        spellMarchant.textIaType1Cost = Text("textIaType1Cost", panel);
        spellMarchant.iaType01Buy = Button("BuyIaType01", panel, spellMarchant.BuyIaType01);
        spellMarchant.textlightningChainCost = Text("textlightningChainCost", panel);
        spellMarchant.lightningChainBuy = Button("BuyLightningChain", panel, spellMarchant.BuyLightningChain);
        Button("CloseSpellMarchant", panel, spellMarchant.Close);

        GameObject obelisk = Box(Make("Obelisk", 0, 6), 2, 2);
        ObeliskWarp obeliskWarp = obelisk.AddComponent<ObeliskWarp>();
        GameManagerCamp gameManagerCamp = obelisk.AddComponent<GameManagerCamp>();
        // ObeliskWarp and GameManagerCamp share one object, one panel and one player, so either of
        // them can show or hide the same UI.
        panel = obeliskWarp.obeliskUI = gameManagerCamp.obeliskUI = Hidden("ObeliskUI");
        obeliskWarp.player = gameManagerCamp.player = player;
        obeliskWarp.textWave = Text("textWave", panel);
        Button("GoField", panel, gameManagerCamp.GoField);
        Button("BackCamp", panel, gameManagerCamp.BackCamp);

        WarpToArcadeMode warpToArcade = Box(Make("WarpToArcadeMode", 0, -6), 2, 2).AddComponent<WarpToArcadeMode>();
        panel = warpToArcade.ArcadeWarpUI = Hidden("ArcadeWarpUI");
        Button("GoToArcade", panel, warpToArcade.GoToArcade);
        Button("CloseArcadeWarp", panel, warpToArcade.Close);

        WarpToSorcManag door = Box(Make("WarpToSorcManag", -6, 6), 2, 2).AddComponent<WarpToSorcManag>();
        door.player = player.gameObject;
        door.cam = cam;
        // The room lies at x 40, far from the camp's buildings, which all sit within 6 units of
        // the origin.
        door.targetZone = Make("SorcRoom", 40, 0).transform;
        WarpToSorcManagBat exit = Box(Make("WarpToSorcManagBat", 40, -8), 2, 1).AddComponent<WarpToSorcManagBat>();
        exit.player = player.gameObject;
        // The exit lands at (-6, 3), below the door's 2-by-2 box spanning y 5 to 7, so the 1-unit
        // player arrives clear of it.
        exit.targetZone = Make("SorcRoomExit", -6, 3).transform;

        // This sits 3 above the room's arrival point at (40, 0) and 11 above the exit at y -8.
        SorcManagement sorcManagement = Box(Make("SorcManagement", 40, 3), 2, 2).AddComponent<SorcManagement>();
        panel = sorcManagement.SorcManagUI = Hidden("SorcManagUI");
        sorcManagement.player = player;
        sorcManagement.fireBolt = Art("fireBolt");
        sorcManagement.lightningChain = Art("lightningChain");
        sorcManagement.sorcObjs = new List<GameObject>();
        sorcManagement.sorcBg = new List<Image>();
        for (int i = 0; i < 7; i++)
        {
            // id copies i for the lambda. A for loop keeps one variable, so capturing i directly
            // would hand every button the final value 7.
            int id = i;
            GameObject sorcerer = Hidden("Sorcerer" + i, panel);
            sorcManagement.sorcObjs.Add(sorcerer);
            // The button's own Image becomes sorcBg[i], so the background list and the sorcerer
            // objects share indices.
            sorcManagement.sorcBg.Add(Button("SelectSorcered" + i, sorcerer, () => sorcManagement.SelectSorcered(id)).GetComponent<Image>());
            sorcManagement.sorcAtk.Add(Picture("SorcAtk" + i, sorcerer));
        }
        Button("SetAttack0", panel, () => sorcManagement.SetAttack(0));
        sorcManagement.lightningChainObj = Hidden("LightningChainObj", panel);
        // Attack 1's button sits inside a hidden holder and can only be reached once
        // LightningChainObj is activated. Attack 0's button is on the panel itself.
        Button("SetAttack1", sorcManagement.lightningChainObj, () => sorcManagement.SetAttack(1));
        Button("CloseSorcManagement", panel, sorcManagement.Close);
    }
}
