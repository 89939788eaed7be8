using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ArcadeTests : HostTest
{
    GameManagerArcade manager;
    PlayerArcade player;

    static List<EnemyArcade> Enemies => UnityEngine.Object.FindObjectsOfType<EnemyArcade>().ToList();
    static UIInfo Info => Find<UIInfo>("UIInfo");
    static List<string> Offers => Find<UIUpgrade>("UIUpgrade").texts.Select(t => t.text).ToList();

    static int Count(string name)
    {
        return Engine.Objects.Count(o => o.name == name);
    }

    // From the camp's warp into the arcade, whose first frame spawns the first wave.
    void EnterArcade()
    {
        Host.Start();
        Walk(0, -6);
        Host.Press("GoToArcade");
        Host.Wait(Host.Step);
        manager = Find<GameManagerArcade>("GameManager");
        player = Find<PlayerArcade>("Player");
    }

    // Frames until done, taking at each level-up the first offer that is not the shield.
    static bool Play(float seconds, Func<bool> done)
    {
        for (int i = 0; i < seconds / Host.Step; i++)
        {
            if (done())
            {
                return true;
            }
            if (Shown("UIUpgrade") && Time.timeScale == 0)
            {
                Host.Press("Upgrade" + Offers.FindIndex(offer => offer != "Shield"));
            }
            else
            {
                Host.Wait(Host.Step);
            }
        }
        return done();
    }

    // Whether a box of that size overlaps the player's, or the player's aura (mine 6).
    bool Touching(Component other, float size, float mine = 1)
    {
        Vector3 d = other.transform.position - player.transform.position;
        return Math.Abs(d.x) * 2 < mine + size && Math.Abs(d.y) * 2 < mine + size;
    }

    // Once ready, stops every enemy where it stands, a frame for their squares to settle. An enemy that crosses a
    // square's corner may end counted in a square out of reach: then they walk on (at wave 0's speed) until ready again.
    List<EnemyArcade> FreezeWhen(Func<bool> ready)
    {
        for (int i = 0; i < 10; i++)
        {
            Assert.True(Play(10, ready));
            Enemies.ForEach(e => e.GetComponent<EnemyBasicMoveArcade>().speed = 0);
            Host.Wait(Host.Step);
            if (ready())
            {
                break;
            }
            Enemies.ForEach(e => e.GetComponent<EnemyBasicMoveArcade>().speed = 1.5f);
        }
        return Enemies;
    }

    // Right clicks until the player stands there: a collision stops a walk.
    void Reach(float x, float y)
    {
        Vector3 target = new Vector3(x, y, 0);
        for (int i = 0; i < 20 && Vector3.Distance(player.transform.position, target) > 0.01f; i++)
        {
            Host.Click(1, x, y);
            Play(1, () => Vector3.Distance(player.transform.position, target) < 0.01f);
        }
    }

    static bool InReach(EnemyArcade enemy, PlayerArcade player)
    {
        return Math.Abs(enemy.miniQuad.x - player.x) <= 1 && Math.Abs(enemy.miniQuad.y - player.y) <= 1;
    }

    [Fact]
    public void WavesSpawnAroundThePlayerEachInterval()
    {
        EnterArcade();
        Assert.Equal(8, Count("EnemyBasic(Clone)"));
        Assert.All(Enemies, e => Assert.True(Math.Max(Math.Abs(e.transform.position.x), Math.Abs(e.transform.position.y)) > 12.5f));

        manager.waveSpawned = 30;
        Host.Wait(9.4f);
        Assert.Equal(0, Count("EnemyBoss(Clone)"));
        Host.Wait(0.2f);
        Assert.Equal(new[] { 2, 1, 1, 1 }, new[] { "EnemyShooter(Clone)", "EnemyExplosive(Clone)", "EnemyDivision(Clone)", "EnemyBoss(Clone)" }.Select(Count));
        Assert.Equal(25 * 30, Find<EnemyArcade>("EnemyBoss(Clone)").life);
        Assert.Equal(31, manager.waveSpawned);
    }

    [Fact]
    public void RightClickWalks()
    {
        EnterArcade();
        Host.Click(0, 3, 4);
        Host.Wait(0.5f);
        Assert.Equal(Vector3.zero, player.transform.position);
        Host.Click(1, 3, 4);
        Host.Wait(2.1f);
        Assert.Equal(new Vector3(3, 4, 0), player.transform.position);
    }

    [Fact]
    public void SquaresTrackEnemiesAndPlayerNearEnemiesChaseAndShootersHit()
    {
        EnterArcade();
        Assert.Equal((4, 4, 4, 4), (manager.x, manager.y, player.x, player.y));
        player.life = 100;
        Host.Wait(5);
        Assert.All(Enemies, e =>
        {
            Assert.Contains(e, e.miniQuad.listEnemy);
            Assert.Equal(Math.Abs(e.miniQuad.x - 4) <= 2 && Math.Abs(e.miniQuad.y - 4) <= 2, e.GetComponent<EnemyBasicMoveArcade>().accurateFollow);
        });

        manager.waveSpawned = 6;
        Assert.True(Play(30, () => Shown("SlimeProjectileSimple(Clone)")));
        GameObject projectile = GameObject.Find("SlimeProjectileSimple(Clone)");
        Vector3 last = projectile.transform.position;
        int life = player.life;
        Play(7, () =>
        {
            if (projectile != null)
            {
                last = projectile.transform.position;
                life = player.life;
            }
            return projectile == null;
        });
        Assert.True(Vector3.Distance(last, player.transform.position) < 1.2f, "the projectile reached the player");
        Assert.True(player.life < life);

        Reach(5.5f, 0);
        Assert.Equal((5, 4, 5, 4), (manager.x, manager.y, player.x, player.y));
    }

    [Fact]
    public void FireBallKillsTheClosestEnemyInReachForExpAndScore()
    {
        EnterArcade();
        Assert.True(Play(15, () => Shown("FireBall(Clone)")));
        EnemyArcade target = Enemies.Single(e => e.fictiveLife <= 0);
        Assert.Same(Enemies.Where(e => InReach(e, player)).OrderBy(e => Vector3.Distance(e.transform.position, player.transform.position)).First(), target);

        Assert.True(Play(5, () => target == null));
        Assert.Equal("2 / 20", Text("textExp"));
        Assert.Equal(2, manager.score);

        // While fire balls fly to the enemies in the player's square, the next goes for one in a square around.
        player.life = 100;
        player.fireBallAttack.enabled = false;
        List<EnemyArcade> mine = manager.miniQuad[player.x, player.y].GetComponent<MiniQuad>().listEnemy;
        FreezeWhen(() => mine.Count is 1 or 2 && mine.All(e => Vector3.Distance(e.transform.position, player.transform.position) > 1.5f)
            && Enemies.Any(e => !mine.Contains(e) && InReach(e, player)));
        List<EnemyArcade> dying = mine.ToList();
        player.fireBallAttack.enabled = true;
        player.nbFireBall = 4;
        player.fireBallAttack.shootBasicIntervalFireBall = 0.2f;
        Assert.True(Play(1, () => dying.All(e => e.fictiveLife <= 0)));
        Assert.True(Play(0.1f, () => Enemies.Any(e => !dying.Contains(e) && e.fictiveLife <= 0)));
        Assert.All(dying, e => Assert.True(e != null));
    }

    [Fact]
    public void LevelUpPausesAndAPressedOfferAppliesAndResumes()
    {
        EnterArcade();
        player.life = 100;
        Assert.True(Play(60, () => Shown("UIUpgrade")));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Lv.1", Text("textLevel"));
        Vector3 frozen = Enemies[0].transform.position;
        Host.Wait(1);
        Assert.Equal(frozen, Enemies[0].transform.position);

        string offer = Offers[0];
        float before = Stat(offer);
        Assert.True(Host.Press("Upgrade0"));
        Assert.NotEqual(before, Stat(offer));
        Assert.False(Shown("UIUpgrade"));
        Assert.Equal(1, Time.timeScale);
    }

    float Stat(string offer)
    {
        switch (offer.Split(' ')[0])
        {
            case "Fire": return player.nbFireBall;
            case "Atk": return offer.StartsWith("Atk speed") ? player.fireBallAttack.shootBasicIntervalFireBall : player.damage;
            case "Move": return player.vitesseDeplacement;
            case "Life": return player.life;
            case "Shield": return player.shield + (player.shieldGo.activeSelf ? 10 : 0);
            case "Glacial": return player.glacialAura + (player.glacialAuraGo.activeSelf ? 10 : 0);
            case "Light": return player.lightStrike + (player.lightStrikeAttack.enabled ? 10 : 0);
            case "Balle": return player.balleOmbreLv + (player.balleOmbreAttack.enabled && Shown("imgBalleOmbreCd") ? 10 : 0);
            default: return player.souffleDraconiqueAttack.enabled && Shown("imgDragonSouffleCd") ? 1 : 0;
        }
    }

    private static string BossLifeShown()
    {
        return Host.Show().Split('\n').Single(line => line.StartsWith("BossLife ")).TrimEnd();
    }

    [Fact]
    public void BossLifeBarScalesAndItsDeathOffersBossRewards()
    {
        EnterArcade();
        player.life = 100;
        player.damage = 100;
        player.nbFireBall = 4;
        manager.waveSpawned = 10;
        Assert.True(Play(15, () => Shown("EnemyBoss(Clone)")));
        UIBossLife boss = Find<UIBossLife>("EnemyBoss(Clone)");
        Assert.Equal(250, boss.boss.initialLife);
        Assert.EndsWith(" scale (0.50, 0.50, 1.00)", BossLifeShown());
        boss.GetComponent<EnemyBasicMoveArcade>().speed = 0;
        Play(1, () => boss.boss.miniQuad != null);
        int x = boss.boss.miniQuad.x - Math.Sign(boss.boss.miniQuad.x - 4);
        int y = boss.boss.miniQuad.y - Math.Sign(boss.boss.miniQuad.y - 4);
        Reach((x - 4) * 5, 0);
        Reach((x - 4) * 5, (y - 4) * 5);
        Assert.True(Play(20, () => boss.boss.life < 250));
        Assert.InRange(boss.boss.life, 1, 249);
        Assert.EndsWith(FormattableString.Invariant($" scale ({boss.boss.life / 500f:0.00}, 0.50, 1.00)"), BossLifeShown());

        Assert.True(Play(30, () => boss == null));
        Assert.Equal(0, Time.timeScale);
        Assert.Subset(new HashSet<string> { "Glacial aura +1", "Light strike +1", "Balle Ombre", "Souffle draconique" }, Offers.ToHashSet());
        string offer = Offers[0];
        float before = Stat(offer);
        Assert.True(Host.Press("Upgrade0"));
        Assert.True(Stat(offer) > before, offer);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LightStrikeStrikesAnEnemyInReachOnceUnlocked()
    {
        EnterArcade();
        player.fireBallAttack.enabled = false;
        player.life = 100;
        Play(6, () => false);
        Assert.Equal(0, Count("LightStrike(Clone)"));

        player.lightStrike = 1;
        player.lightStrikeAttack.enabled = true;
        List<(EnemyArcade enemy, Vector3 position)> before = null;
        Assert.True(Play(10, () =>
        {
            bool struck = Shown("LightStrike(Clone)");
            before = struck ? before : Enemies.Select(e => (e, e.transform.position)).ToList();
            return struck;
        }));
        Vector3 strike = GameObject.Find("LightStrike(Clone)").transform.position;
        Assert.True(before.Single(b => b.position.Equals(strike)).enemy == null);
        Assert.True(manager.score > 0);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(1, 3)]
    [InlineData(2, 5)]
    public void BalleOmbreOnZHitsTheTargetsSquareAndMoreSquaresByLevel(int level, int zones)
    {
        EnterArcade();
        player.fireBallAttack.enabled = false;
        player.balleOmbreAttack.enabled = true;
        player.balleOmbreLv = level;
        Host.Key(KeyCode.Z);
        Assert.Equal(0, Count("BalleOmbre(Clone)"));
        Assert.Equal(0, Info.cdBalleOmbre.fillAmount);

        List<EnemyArcade> enemies = FreezeWhen(() => player.SearchTarget() != null);
        MiniQuad square = player.SearchTarget().miniQuad;
        List<bool> hit = enemies.Select(e =>
        {
            int dx = Math.Abs(e.miniQuad.x - square.x);
            int dy = Math.Abs(e.miniQuad.y - square.y);
            return dx + dy == 0 || level == 1 && dy == 0 && dx == 1 || level == 2 && dx + dy == 1;
        }).ToList();
        Host.Key(KeyCode.Z);
        Assert.Equal(1, Count("BalleOmbre(Clone)"));
        Assert.True(Info.cdBalleOmbre.fillAmount > 0.99f);

        Assert.True(Play(3, () => Count("ZoneOmbre(Clone)") > 0));
        Assert.Equal(zones, Count("ZoneOmbre(Clone)"));
        Assert.Equal(hit, enemies.Select(e => e == null));
    }

    [Fact]
    public void SouffleDraconiqueOnABurnsTheEnemiesInsideIt()
    {
        EnterArcade();
        player.fireBallAttack.enabled = false;
        player.souffleDraconiqueAttack.enabled = true;
        List<EnemyArcade> enemies = FreezeWhen(() => player.SearchTarget() != null && Vector3.Distance(player.SearchTarget().transform.position, player.transform.position) < 5.5f);
        Vector3 toward = (player.SearchTarget().transform.position - player.transform.position).normalized;
        Host.Key(KeyCode.A);
        GameObject souffle = GameObject.Find("SouffleDraconique(Clone)");
        Assert.True(Vector3.Distance(player.transform.position + toward * 4, souffle.transform.position) < 0.001f);
        Assert.True(Info.cdSouffleDraco.fillAmount > 0.99f);

        List<bool> inside = enemies.Select(e => Math.Abs(e.transform.position.x - souffle.transform.position.x) < 2.5f && Math.Abs(e.transform.position.y - souffle.transform.position.y) < 2.5f).ToList();
        Assert.Contains(true, inside);
        Host.Wait(Host.Step);
        Assert.Equal(inside, enemies.Select(e => e == null));
        Host.Wait(0.3f);
        Assert.False(Shown("SouffleDraconique(Clone)"));
    }

    [Fact]
    public void ShieldTakesOneHitInsteadOfThePlayerAndChargesAgain()
    {
        EnterArcade();
        player.fireBallAttack.enabled = false;
        player.life = 100;
        player.shield = 5;
        player.shieldGo.SetActive(true);
        Host.Wait(Host.Step);
        ShieldArcade shield = player.shieldGo.GetComponent<ShieldArcade>();
        Assert.True(shield.activated && shield.GetComponent<SpriteRenderer>().enabled);

        int contacts = 0;
        List<EnemyArcade> touching = new List<EnemyArcade>();
        Assert.True(Play(20, () =>
        {
            contacts += touching.Count(e => e == null);
            touching = Enemies.Where(e => Touching(e, 1)).ToList();
            return !shield.activated;
        }));
        Assert.Equal(100 - (contacts - 1), player.life);
        Assert.False(shield.GetComponent<SpriteRenderer>().enabled);
        Assert.False(Play(9.8f, () => shield.activated));
        Assert.True(Play(0.4f, () => shield.activated));
    }

    [Fact]
    public void GlacialAuraSlowsEnemiesInsideAndGivesTheirSpeedBack()
    {
        EnterArcade();
        player.fireBallAttack.enabled = false;
        player.glacialAura = 1;
        player.glacialAuraGo.SetActive(true);
        EnemyArcade enemy = null;
        Assert.True(Play(10, () => (enemy = Enemies.FirstOrDefault(e => Touching(e, 1, 6))) != null));
        EnemyBasicMoveArcade move = enemy.GetComponent<EnemyBasicMoveArcade>();
        Assert.True(Play(1, () => move.speed < 1.5f));
        Assert.Equal(1.35f, move.speed, 4);

        Vector3 away = player.transform.position + (player.transform.position - enemy.transform.position).normalized * 15;
        for (int i = 0; i < 8 && Touching(enemy, 1, 6); i++)
        {
            Host.Click(1, away.x, away.y);
            Play(1, () => !Touching(enemy, 1, 6));
        }
        Host.Wait(Host.Step);
        Assert.Equal(1.5f, move.speed, 4);
    }

    [Fact]
    public void ContactsProjectilesAndExplosionsCostLifeAndDivisionSplits()
    {
        EnterArcade();
        player.fireBallAttack.enabled = false;
        player.life = 100;
        manager.waveSpawned = 26;
        int contacts = 0, projectiles = 0, explosions = 0;
        List<UnityEngine.Object> touching = new List<UnityEngine.Object>();
        HashSet<object> seen = new HashSet<object>(ReferenceEqualityComparer.Instance);
        List<EnemyArcade> divisions = new List<EnemyArcade>();
        int smalls = 0;
        bool Account()
        {
            contacts += touching.Count(o => o is EnemyArcade && o == null);
            projectiles += touching.Count(o => o is SlimeProjectileSimple && o == null);
            touching = Enemies.Where(e => Touching(e, e.GetComponent<Collider2D>().size.x)).Cast<UnityEngine.Object>()
                .Concat(UnityEngine.Object.FindObjectsOfType<SlimeProjectileSimple>().Where(p => Touching(p, 0.5f))).ToList();
            explosions += UnityEngine.Object.FindObjectsOfType<ExplosionSlime>().Count(x => Touching(x, 3) && seen.Add(x));
            smalls += Enemies.Count(e => e.gameObject.name == "EnemyDivisionSmall(Clone)" && seen.Add(e));
            divisions.AddRange(Enemies.Where(e => e.gameObject.name == "EnemyDivision(Clone)" && seen.Add(e)));
            return explosions > 0 && projectiles > 0 && divisions.Any(d => d == null);
        }
        Assert.True(Play(60, Account));
        Play(0.5f, () => !Account());
        Assert.Equal(100 - contacts - projectiles - 2 * explosions, player.life);
        Assert.Equal(2 * divisions.Count(d => d == null), smalls);
    }

    [Fact]
    public void DeathShowsTheScoreAndPausesThenRetryOrGoToCamp()
    {
        EnterArcade();
        player.life = 1;
        int score = 0;
        Assert.True(Play(20, () =>
        {
            bool dead = Shown("UIClose");
            score = dead ? score : manager.score;
            return dead;
        }));
        Assert.Equal(0, Time.timeScale);
        Assert.StartsWith("Score\n", Text("textScore"));
        Assert.InRange(int.Parse(Text("textScore").Substring(6)), score, manager.score);
        Assert.Equal(Color.red, player.imgLife.color);

        Assert.True(Host.Press("Retry"));
        Assert.EndsWith("scene ArcadeScene\n", output.ToString());
        Assert.Equal(1, Time.timeScale);
        Host.Wait(Host.Step);
        Find<PlayerArcade>("Player").life = 1;
        Assert.True(Play(20, () => Shown("UIClose")));
        Assert.True(Host.Press("GoToCamp"));
        Assert.EndsWith("scene CampScene\n", output.ToString());
        Assert.Equal(1, Time.timeScale);
    }
}
