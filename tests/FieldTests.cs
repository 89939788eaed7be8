/*
 * Enters the field through the camp's obelisk and lets simulated time run to see how a wave ends.
 * A cleared wave pays gold, advances the wave and returns to camp, while a broken wall returns
 * without advancing it. Each test shapes the wave with a save written before the host starts, then
 * reads Data and the save once the camp is back.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FieldTests : HostTest
{
    // From the camp's obelisk into the field.
    void EnterField()
    {
        Host.Start();
        Walk(0, 6);
        Host.Press("GoField");
    }

    [Fact]
    public void ClearedWaveGivesGoldRaisesTheWaveAndReturnsToCamp()
    {
        EnterField();
        // After 1.1 seconds six enemies and a fire bolt exist. Half a second later the first enemy
        // has been destroyed or has moved down.
        Host.Wait(1.1f);
        Assert.Equal(6, Engine.Objects.Count(o => o.name == "Enemy(Clone)"));
        Enemy first = UnityEngine.Object.FindObjectsOfType<Enemy>().First();
        float y = first.transform.position.y;
        Assert.NotNull(GameObject.Find("FireBolt(Clone)"));
        Host.Wait(0.5f);
        Assert.True(first == null || first.transform.position.y < y);

        // Fifteen more seconds clear the wave: level 1 becomes 2, and 6 gold is paid and saved.
        Host.Wait(15);
        Assert.EndsWith("scene CampScene\n", output.ToString());
        Assert.Equal((1, 2, 6), (Data.waveStage, Data.waveLevel, Data.gold));
        Assert.Contains("\"waveLevel\":2,\"waveStage\":1,\"gold\":6", File.ReadAllText(SavePath));
        Walk(0, 6);
        Assert.Equal("Wave 1 - 2", Text("textWave"));
    }

    [Fact]
    public void BrokenWallReturnsToCampWithoutRaisingTheWave()
    {
        // At level 10 with one lightning-chain turret, all six enemies are still alive at 17.4
        // seconds. By 17.6 the camp is loaded again, with wave and gold unchanged.
        Save("\"waveLevel\":10,\"turretList\":[{\"attackType\":1}]");
        EnterField();
        Host.Wait(17.4f);
        Assert.Equal(6, UnityEngine.Object.FindObjectsOfType<Enemy>().Length);
        Host.Wait(0.2f);
        Assert.EndsWith("scene CampScene\n", output.ToString());
        Assert.Equal((1, 10, 0), (Data.waveStage, Data.waveLevel, Data.gold));
    }

    [Fact]
    public void EverySorcererFiresItsDamageLevelAndTheTenthLevelRaisesTheStage()
    {
        // Seven sorcerers each cast a fire bolt within 0.12 seconds. Clearing level 10 rolls over
        // to stage 2, level 1, and pays 150 gold.
        Save("\"waveLevel\":10,\"nbSorcerer\":7,\"sorcererDamageLv\":9,\"sorcererAttackSpeedLv\":90,\"lifeBaseLv\":5");
        EnterField();
        Host.Wait(0.12f);
        Assert.Equal(7, Engine.Objects.Count(o => o.name == "FireBolt(Clone)"));
        Host.Wait(10);
        Assert.EndsWith("scene CampScene\n", output.ToString());
        Assert.Equal((2, 1, 15 * 10), (Data.waveStage, Data.waveLevel, Data.gold));
    }
}
