// Part of the host: ArcadeScene as its .unity file would hold it. A 9×9 grid of MiniQuad triggers, 5 units a square,
// list index i at column i % 9 and row i / 9, the player in the middle one; the player with its attacks, shield and aura;
// the UI; the enemy, attack and effect prefabs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneParts;

/// <summary>
/// Puts together the arcade scene's objects and hands each game script the references it reads,
/// wiring the enemies, the player's attacks and the UI to one GameManagerArcade.
/// </summary>
public static class ArcadeScene
{
    public static void Build()
    {
        Make("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        GameManagerArcade manager = Make("GameManager").AddComponent<GameManagerArcade>();
        manager.miniQuadList = new List<GameObject>();
        // Traced through the placement below: i = 0 lands at (-20, -20), i = 40 at (0, 0) under
        // the player, and i = 80 at (20, 20). The 5-unit squares span -22.5 to 22.5 and touch
        // without overlapping.
        for (int i = 0; i < 81; i++)
        {
            GameObject quad = Box(Make("MiniQuad" + i, (i % 9 - 4) * 5, (i / 9 - 4) * 5), 5, 5, true);
            quad.AddComponent<MiniQuad>();
            manager.miniQuadList.Add(quad);
        }

        // Every enemy prefab starts from Slime, so each carries EnemyArcade and
        // EnemyBasicMoveArcade. The variants only add parts or change the square's size.
        manager.enemyBasic = Engine.Prefab(Slime("EnemyBasic", 1));
        GameObject shooter = Slime("EnemyShooter", 1);
        GameObject projectile = Box(Make("SlimeProjectileSimple"), 0.5f, 0.5f, true);
        projectile.AddComponent<SlimeProjectileSimple>();
        // The projectile is a 0.5-unit trigger, and it becomes a prefab before the shooter that
        // holds it does.
        shooter.GetComponent<EnemyBasicMoveArcade>().simpleProjectile = Engine.Prefab(projectile);
        manager.enemyShooter = Engine.Prefab(shooter);
        GameObject explosive = Slime("EnemyExplosive", 1);
        GameObject explosion = Box(Make("ExplosionSlime"), 3, 3);
        explosion.AddComponent<ExplosionSlime>();
        // The explosion box is 3 by 3 and solid, because Box leaves isTrigger false by default.
        explosive.AddComponent<ExplosiveSlime>().ExplosionZone = Engine.Prefab(explosion);
        manager.enemyExplosive = Engine.Prefab(explosive);
        // The big slime is 1.5 units and hands over to two 0.5-unit ones. The small one is a plain
        // Slime without DivisionSlimeArcade, so it does not split again.
        DivisionSlimeArcade division = Slime("EnemyDivision", 1.5f).AddComponent<DivisionSlimeArcade>();
        division.objectToSpawn = Engine.Prefab(Slime("EnemyDivisionSmall", 0.5f));
        division.amount = 2;
        manager.enemyDivision = Engine.Prefab(division.gameObject);
        UIBossLife boss = Slime("EnemyBoss", 2).AddComponent<UIBossLife>();
        // Slime added EnemyArcade before this, so the lookup on the same object finds it.
        boss.boss = boss.GetComponent<EnemyArcade>();
        // Make sets the parent before the position, and Transform turns the world point into a
        // local offset. The boss sits at the origin, so the bar ends up 1.5 above it, and it is
        // then halved in x and y.
        boss.life = Make("BossLife", 0, 1.5f, boss.gameObject);
        boss.life.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        manager.enemyBoss = Engine.Prefab(boss.gameObject);

        GameObject playerGo = Box(Make("Player"), 1, 1);
        // Each chained assignment stores the new component both in a local and in the field that
        // reads it.
        PlayerArcade player = manager.player = playerGo.AddComponent<PlayerArcade>();
        FireBallAttackArcade fireBallAttack = player.fireBallAttack = playerGo.AddComponent<FireBallAttackArcade>();
        fireBallAttack.player = player;
        FireBallArcade fireBall = Make("FireBall").AddComponent<FireBallArcade>();
        // Make alone gives the fire ball, the light strike and the shadow ball no collider, unlike
        // the breath's 4-by-4 trigger below.
        fireBall.fireExplosion = Effect("FireExplosion");
        fireBallAttack.fireBall = Engine.Prefab(fireBall.gameObject);
        LightStrikeAttackArcade lightStrikeAttack = player.lightStrikeAttack = playerGo.AddComponent<LightStrikeAttackArcade>();
        lightStrikeAttack.player = player;
        lightStrikeAttack.lightStrikeGo = Engine.Prefab(Make("LightStrike").AddComponent<LightStrikeArcade>().gameObject);
        BalleOmbreAttackArcade balleOmbreAttack = player.balleOmbreAttack = playerGo.AddComponent<BalleOmbreAttackArcade>();
        balleOmbreAttack.player = player;
        BalleOmbreArcade balleOmbre = Make("BalleOmbre").AddComponent<BalleOmbreArcade>();
        balleOmbre.zoneOmbreGo = Effect("ZoneOmbre");
        balleOmbreAttack.balleOmbreGo = Engine.Prefab(balleOmbre.gameObject);
        SouffleDraconiqueAttackArcade souffleAttack = player.souffleDraconiqueAttack = playerGo.AddComponent<SouffleDraconiqueAttackArcade>();
        souffleAttack.player = player;
        GameObject souffle = Box(Make("SouffleDraconique"), 4, 4, true);
        souffle.AddComponent<SouffleDraconiqueArcade>();
        souffleAttack.souffleDraconiqueGo = Engine.Prefab(souffle);

        // The shield and the aura are inactive children of the player, so they follow it and stay
        // hidden until activated. The aura's 6-by-6 trigger is centred on the player.
        player.shieldGo = Hidden("Shield", playerGo);
        player.shieldGo.AddComponent<ShieldArcade>().player = player;
        player.shieldGo.AddComponent<SpriteRenderer>().sprite = Art("shield");
        player.glacialAuraGo = Box(Hidden("GlacialAura", playerGo), 6, 6, true);
        player.glacialAuraGo.AddComponent<GlacialAura>().player = player;

        // UIClose starts hidden, and Host.Press only finds objects active in the hierarchy, so
        // Retry and GoToCamp cannot be pressed until it is shown.
        player.UIClose = Hidden("UIClose");
        manager.textScore = Text("textScore", player.UIClose);
        Button("Retry", player.UIClose, player.Retry);
        Button("GoToCamp", player.UIClose, player.GoToCamp);
        // A null parent leaves these at the scene root, visible from the start.
        player.imgLife = Picture("imgLife", null, Art("life"));
        player.imgDragonSouffleCd = Hidden("imgDragonSouffleCd");
        player.imgBalleOmbreCd = Hidden("imgBalleOmbreCd");
        manager.textLevel = Text("textLevel", null);
        manager.textExp = Text("textExp", null);
        manager.imageToFill = Picture("imageToFill", null, Art("exp"));

        UIUpgrade uiUpgrade = manager.uiUpgrade = Hidden("UIUpgrade").AddComponent<UIUpgrade>();
        uiUpgrade.player = player;
        uiUpgrade.fireBallAttackArcade = fireBallAttack;
        uiUpgrade.lightStrikeAttackArcade = lightStrikeAttack;
        uiUpgrade.buttons = new List<Button>();
        uiUpgrade.texts = new List<TMPro.TextMeshProUGUI>();
        // Each of the three choices is an Image carrying the Button, plus a child text, so
        // buttons[i] and texts[i] belong to the same slot.
        for (int i = 0; i < 3; i++)
        {
            Image image = Picture("Upgrade" + i, uiUpgrade.gameObject);
            uiUpgrade.buttons.Add(image.gameObject.AddComponent<Button>());
            uiUpgrade.texts.Add(Text("textUpgrade" + i, image.gameObject));
        }
        uiUpgrade.spritesLv = new List<Sprite>();
        // List order fixes each sprite's index: seven sprites in this list and four in the boss
        // list below.
        foreach (string name in new[] { "nothing", "fireball", "atk", "atkspd", "movespd", "life", "shield" })
        {
            uiUpgrade.spritesLv.Add(Art(name));
        }
        uiUpgrade.spritesBoss = new List<Sprite>();
        foreach (string name in new[] { "glacialAura", "lightStrike", "balleOmbre", "dragonSouffle" })
        {
            uiUpgrade.spritesBoss.Add(Art(name));
        }

        // UIInfo's two pictures are children of the cooldown holders made hidden above, so they
        // show only once those holders are activated.
        UIInfo uiInfo = Make("UIInfo").AddComponent<UIInfo>();
        uiInfo.balleOmbreAttack = balleOmbreAttack;
        uiInfo.souffleDraconiqueAttack = souffleAttack;
        uiInfo.cdBalleOmbre = Picture("cdBalleOmbre", player.imgBalleOmbreCd, Art("balleOmbre"));
        uiInfo.cdSouffleDraco = Picture("cdSouffleDraco", player.imgDragonSouffleCd, Art("dragonSouffle"));
    }

    // An enemy prefab's parts: EnemyArcade, EnemyBasicMoveArcade and a solid box.
    private static GameObject Slime(string name, float size)
    {
        // The size gives a square, and the box is solid because isTrigger is left false.
        GameObject go = Box(Make(name), size, size);
        go.AddComponent<EnemyArcade>();
        go.AddComponent<EnemyBasicMoveArcade>();
        return go;
    }
}
