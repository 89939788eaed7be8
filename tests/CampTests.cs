/*
 * Drives the camp scene end to end through the host. Each test may write a save file, then starts
 * the host, walks the player by clicking on the ground and presses named buttons. It then checks
 * positions, on-screen texts, which objects exist and the save file on disk. Walking to (6, 0),
 * (-6, 0), (-6, 6), (0, 6) or (0, -6) reaches the general upgrades, the spell merchant, the
 * sorcerers' room, the obelisk or the arcade warp. A rewritten save only counts after the host is
 * started again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CampTests : HostTest
{
    /// <summary>
    /// Looked up again on every read rather than cached, so each assertion sees the Player and Main
    /// Camera that exist after the latest start or scene load.
    /// </summary>
    static Vector3 PlayerPosition => GameObject.Find("Player").transform.position;
    static Vector3 CameraPosition => GameObject.Find("Main Camera").transform.position;

    [Fact]
    public void WalkFollowedByTheCameraWithinItsBoundsAndStoppedByACollision()
    {
        Host.Start();
        Walk(-12, -8);
        Assert.Equal(new Vector3(-12, -8, 0), PlayerPosition);
        // The player reaches (-12, -8) exactly, but the camera stops at (-10.5, -6.5) with its own
        // z of -10, because its x and y are held inside the camp's bounds.
        Assert.Equal(new Vector3(-10.5f, -6.5f, -10), CameraPosition);

        // The walk towards the merchant at (-6, 0) ends early against a wall. That point lies
        // inside the camera's bounds, so the camera tracks the player exactly there.
        Walk(-6, 0);
        Vector3 stopped = PlayerPosition;
        Assert.True(stopped.y < -1, "the walk stops at the merchant's wall");
        Assert.Equal(new Vector3(stopped.x, stopped.y, -10), CameraPosition);
        // Closing the merchant panel and waiting a second checks that no leftover walk target
        // moves the player again.
        Host.Press("CloseSpellMarchant");
        Host.Wait(1);
        Assert.Equal(stopped, PlayerPosition);
    }

    [Fact]
    public void SorcerersRoomWarpsInAndOut()
    {
        Host.Start();
        Walk(-6, 6);
        // Arriving at (-6, 6) warps the player into the sorcerers' room at (40.5, -5) and moves
        // the camera to (40, 0). The exit at (40, -8) brings the player back to (-6, 3).
        Assert.Equal(new Vector3(40.5f, -5, 0), PlayerPosition);
        Assert.Equal(new Vector3(40, 0, -10), CameraPosition);

        Walk(40, -8);
        Assert.Equal(new Vector3(-6, 3, 0), PlayerPosition);
        Assert.Equal(new Vector3(-6, 3, -10), CameraPosition);
    }

    [Fact]
    public void GeneralUpgradesBoughtWhileGoldIsMoreThanTheCostAndSaved()
    {
        // The saved gold makes each purchase traceable. Lightning chain for 50000 leaves 530 and
        // doubles its cost. A sorcerer for 500 leaves 30 and adds a second turret. Damage for 10
        // leaves 20.
        Save("\"gold\":50530,\"lightningChainLv\":1");
        Host.Start();
        Walk(6, 0);
        Assert.Equal("50530", Text("textGold"));
        Assert.Equal(new[] { "10", "Lv.0", "10", "5", "500", "Nb.1", "50000", "Lv.1" },
            new[] { "textDamageCost", "textDamageLv", "textAttackSpeedCost", "textLifeBaseCost", "textSorcererAddCost", "textSorcererAddLv", "textLightningChainCost", "textLightningChainLv" }.Select(Text));

        Assert.True(Host.Press("UpgradeLightningChain"));
        Assert.Equal(new[] { "530", "100000", "Lv.2" }, new[] { "textGold", "textLightningChainCost", "textLightningChainLv" }.Select(Text));
        Assert.True(Host.Press("SorcererAdd"));
        Assert.Equal(new[] { "30", "2000", "Nb.2" }, new[] { "textGold", "textSorcererAddCost", "textSorcererAddLv" }.Select(Text));
        Assert.Equal(2, Data.turretList.Count);
        Assert.True(Host.Press("UpgradeDamage"));
        Assert.Equal(new[] { "20", "20", "Lv.1" }, new[] { "textGold", "textDamageCost", "textDamageLv" }.Select(Text));
        // The comparison is strict, so equal gold and cost refuses the buy and leaves gold and
        // level unchanged.
        Assert.False(Host.Press("UpgradeDamage"), "20 gold is not more than the cost of 20");
        Assert.Equal(20, Data.gold);
        Assert.Equal(1, Data.sorcererDamageLv);
        // Attack speed for 10 and life for 5 take the remaining 20 down to 5.
        Assert.True(Host.Press("UpgradeAttackSpeed"));
        Assert.True(Host.Press("UpgradeLife"));
        Assert.Equal(new[] { "5", "Lv.1", "Lv.1" }, new[] { "textGold", "textAttackSpeedLv", "textLifeBaseLv" }.Select(Text));

        // The written save fixes the field order and holds one fire-bolt entry in turretList per
        // sorcerer.
        Assert.Equal("{\"waveLevel\":1,\"waveStage\":1,\"gold\":5,\"lifeBaseLv\":1,\"sorcererDamageLv\":1,\"sorcererAttackSpeedLv\":1,\"nbSorcerer\":2,\"iaType01Lv\":0,\"lightningChainLv\":2,\"turretList\":[{\"attackType\":0},{\"attackType\":0}]}",
            System.IO.File.ReadAllText(SavePath));
        // Closing both hides the panel and clears the player's inUI flag.
        Assert.True(Host.Press("CloseGeneralUpgrade"));
        Assert.False(Shown("GeneralUpgradeUI"));
        Assert.False(Find<PlayerCamp>("Player").inUI);
    }

    [Fact]
    public void GeneralUpgradesShowMaxAtTheirCaps()
    {
        // These saved levels are the ones expected to read Max. Damage has no cap at level 0, so
        // its button stays.
        Save("\"gold\":1000000,\"sorcererAttackSpeedLv\":90,\"lifeBaseLv\":890,\"nbSorcerer\":7,\"lightningChainLv\":5");
        Host.Start();
        Walk(6, 0);
        Assert.Equal(new[] { "Max", "Max", "Max", "Max" },
            new[] { "textAttackSpeedCost", "textLifeBaseCost", "textSorcererAddCost", "textLightningChainCost" }.Select(Text));
        // Shown relies on GameObject.Find, which skips inactive objects, so a capped upgrade's
        // button is gone from the scene, not merely disabled.
        Assert.Equal(new[] { false, false, false, false, true },
            new[] { "UpgradeAttackSpeed", "UpgradeLife", "SorcererAdd", "UpgradeLightningChain", "UpgradeDamage" }.Select(Shown));
    }

    [Fact]
    public void SpellMerchantSellsIaType01AndLightningChainOnce()
    {
        // 150001 gold covers both spells, 100000 plus 50000, leaving 1. Each bought spell then
        // reads Active and its buy button disappears.
        Save("\"gold\":150001");
        Host.Start();
        Walk(-6, 0);
        Assert.Equal(new[] { "150001", "50000", "100000" }, new[] { "textGold", "textIaType1Cost", "textlightningChainCost" }.Select(Text));

        Assert.True(Host.Press("BuyLightningChain"));
        Assert.Equal(new[] { "50001", "Active" }, new[] { "textGold", "textlightningChainCost" }.Select(Text));
        Assert.True(Host.Press("BuyIaType01"));
        Assert.Equal(new[] { "1", "Active" }, new[] { "textGold", "textIaType1Cost" }.Select(Text));
        Assert.Equal((1, 1), (Data.iaType01Lv, Data.lightningChainLv));
        Assert.False(Shown("BuyIaType01") || Shown("BuyLightningChain"));

        Assert.True(Host.Press("CloseSpellMarchant"));
        Assert.False(Shown("SpellMarchandUI"));
    }

    [Fact]
    public void SorcererManagementSetsTheSelectedSorcerersAttack()
    {
        Save("\"nbSorcerer\":2");
        Host.Start();
        Walk(-6, 6);
        Walk(40, 3);
        Assert.False(Shown("SetAttack1"), "no lightning chain before it is bought");

        // The second start reads the new save, so the room is entered again with the lightning
        // chain owned.
        Save("\"nbSorcerer\":2,\"lightningChainLv\":1");
        Host.Start();
        Walk(-6, 6);
        Walk(40, 3);
        Assert.Equal(new[] { true, true, false }, new[] { "Sorcerer0", "Sorcerer1", "Sorcerer2" }.Select(Shown));
        // Both sorcerers begin on fireBolt, matching the attackType 0 entries in turretList.
        Assert.Equal("fireBolt", Find<Image>("SorcAtk1").sprite.name);

        // Selecting slot 1 turns it green and leaves slot 0 black. SetAttack1 then changes only
        // the selected sorcerer's sprite.
        Assert.True(Host.Press("SelectSorcered1"));
        Assert.Equal(Color.green, Find<Image>("SelectSorcered1").color);
        Assert.Equal(Color.black, Find<Image>("SelectSorcered0").color);
        Assert.True(Host.Press("SetAttack1"));
        Assert.Equal("lightningChain", Find<Image>("SorcAtk1").sprite.name);
        Assert.Equal("fireBolt", Find<Image>("SorcAtk0").sprite.name);

        // Deleting the save first means the file read below can only have been written by closing
        // the room.
        System.IO.File.Delete(SavePath);
        Assert.True(Host.Press("CloseSorcManagement"));
        Assert.False(Shown("SorcManagUI"));
        Assert.Contains("\"turretList\":[{\"attackType\":0},{\"attackType\":1}]", System.IO.File.ReadAllText(SavePath));
    }

    [Fact]
    public void ObeliskShowsTheWaveAndLoadsTheField()
    {
        // The obelisk shows the stage first and the level second, so stage 2 and level 3 read Wave
        // 2 - 3.
        Save("\"waveStage\":2,\"waveLevel\":3");
        Host.Start();
        Walk(0, 6);
        Assert.Equal("Wave 2 - 3", Text("textWave"));
        Assert.True(Host.Press("BackCamp"));
        Assert.False(Shown("ObeliskUI"));

        // Stepping off and back onto the obelisk reopens the panel that BackCamp closed.
        Walk(0, 0);
        Walk(0, 6);
        Assert.True(Host.Press("GoField"));
        // Carriage returns are stripped so the logged scene line compares the same whatever line
        // ending the writer uses.
        Assert.EndsWith("scene FieldScene\n", output.ToString().Replace("\r", ""));
        Assert.NotNull(Find<GameManager>("GameManager"));
    }

    [Fact]
    public void ArcadeWarpClosesOrLoadsTheArcade()
    {
        Host.Start();
        Walk(0, -6);
        Assert.True(Host.Press("CloseArcadeWarp"));
        Assert.False(Shown("ArcadeWarpUI"));
        Assert.False(Find<PlayerCamp>("Player").inUI);

        // Stepping off and back on reopens the warp panel after it was closed.
        Walk(0, 0);
        Walk(0, -6);
        Assert.True(Host.Press("GoToArcade"));
        Assert.NotNull(Find<GameManagerArcade>("GameManager"));
    }

    [Fact]
    public void SaveDataDefaultsLoadsAndIsKeptAcrossScenes()
    {
        Host.Start();
        Host.Wait(0.02f);
        Assert.Equal((1, 1, 0, 1), (Data.waveStage, Data.waveLevel, Data.gold, Data.nbSorcerer));
        Assert.Equal(Data.AttackType.fireBolt, Data.turretList.Single().attackType);

        // The Data instance must survive the trip to the field and back. After 20 seconds there is
        // still one Data, and it holds the 7 set here plus the 6 a cleared first wave pays.
        Data kept = Data;
        kept.gold = 7;
        Walk(0, 6);
        Host.Press("GoField");
        Host.Wait(20);
        Assert.EndsWith("scene CampScene\n", output.ToString().Replace("\r", ""));
        Assert.Same(kept, Object.FindObjectsOfType<Data>().Single());
        Assert.Equal(7 + 6, kept.gold);

        // Fields missing from the save keep their defaults, so waveStage stays 1. Three sorcerers
        // yield three turrets even without a saved turretList.
        Save("\"gold\":42,\"nbSorcerer\":3,\"waveLevel\":4");
        Host.Start();
        Host.Wait(0.02f);
        Assert.Equal((1, 4, 42, 3), (Data.waveStage, Data.waveLevel, Data.gold, Data.nbSorcerer));
        Assert.Equal(3, Data.turretList.Count);
    }
}
