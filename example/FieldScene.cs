// Part of the host: FieldScene as its .unity file would hold it. The GameManager with its enemy and fire-bolt
// prefabs, and seven sorcerer places on the wall, below y 1.5 where the enemies reach it.
using System.Collections.Generic;
using UnityEngine;
using static SceneParts;

public static class FieldScene
{
    public static void Build()
    {
        GameManager manager = Make("GameManager").AddComponent<GameManager>();

        Enemy enemy = Make("Enemy").AddComponent<Enemy>();
        enemy.deathSlime = Effect("DeathSlime");
        enemy.warp = Effect("Warp");
        manager.enemyPrefab = Engine.Prefab(enemy.gameObject);

        FireBolt fireBolt = Make("FireBolt").AddComponent<FireBolt>();
        fireBolt.speedBullet = 10;
        fireBolt.fireExplosion = Effect("FireExplosion");
        manager.fireBoltPrefab = Engine.Prefab(fireBolt.gameObject);

        manager.sorcererPlaces = new List<Transform>();
        for (int i = 0; i < 7; i++)
        {
            manager.sorcererPlaces.Add(Make("SorcererPlace" + i, i - 3, 0.5f).transform);
        }
    }
}
