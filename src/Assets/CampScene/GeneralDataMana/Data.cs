/*
 * Holds the run's progress (wave, gold, upgrade levels, sorcerer count and each sorcerer's attack
 * type) in one object that survives scene loads. The camp scripts find it by the GameObject name
 * "Data" and edit its fields in place. Start fills the fields from gameData.json in the persistent
 * data folder or, when that file is absent, from starting values. SaveInJson copies the fields
 * into the nested GameData class and overwrites the file. The fields are NonSerialized, so no
 * Inspector value seeds them and they stay zero until Start has run.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Data : MonoBehaviour
{
    [System.NonSerialized]
    public int waveLevel;
    [System.NonSerialized]
    public int waveStage;
    [System.NonSerialized]
    public int gold;
    [System.NonSerialized]
    public int sorcererDamageLv;
    [System.NonSerialized]
    public int sorcererAttackSpeedLv;
    [System.NonSerialized]
    public int lifeBaseLv;
    [System.NonSerialized]
    public int nbSorcerer;
    [System.NonSerialized]
    public int iaType01Lv;
    [System.NonSerialized]
    public int lightningChainLv;
    [System.NonSerialized]
    public List<Turret> turretList;

    private void Start()
    {
        if(FindObjectsOfType<Data>().Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
        
        string path = Path.Combine(Application.persistentDataPath, "gameData.json");

        if (File.Exists(path)) // Pour retourner dans la scène de jeu si l'utilisateur quitte l'appli
        {
            string json = File.ReadAllText(path);
            GameData data = JsonUtility.FromJson<GameData>(json);

            // A zero read from the file counts as missing. waveLevel, waveStage and nbSorcerer
            // fall back to 1, so a saved nbSorcerer of 0 loads as 1; the other ternaries return 0
            // either way.
            waveLevel = (data.waveLevel != 0) ? data.waveLevel : 1;
            waveStage = (data.waveStage != 0) ? data.waveStage : 1;
            gold = (data.gold != 0) ? data.gold : 0;
            sorcererDamageLv = (data.sorcererDamageLv != 0) ? data.sorcererDamageLv : 0;
            sorcererAttackSpeedLv = (data.sorcererAttackSpeedLv != 0) ? data.sorcererAttackSpeedLv : 0;
            lifeBaseLv = (data.lifeBaseLv != 0) ? data.lifeBaseLv : 0;
            nbSorcerer = (data.nbSorcerer != 0) ? data.nbSorcerer : 1;
            iaType01Lv = (data.iaType01Lv != 0) ? data.iaType01Lv : 0;
            lightningChainLv = (data.lightningChainLv != 0) ? data.lightningChainLv : 0;

            turretList = new List<Turret>();
            // An absent or empty saved list is rebuilt with one default Turret per sorcerer, and a
            // new Turret's attackType is fireBolt, the enum's first value.
            if (data.turretList != null && data.turretList.Count > 0 )
            {
                turretList = data.turretList;
            }
            else
            {
                for (int i = 0; i < nbSorcerer; i++)
                {
                    turretList.Add(new Turret());
                }
            }
        }
        else // Partie jeu débute
        {            
            waveLevel = 1;
            waveStage = 1;
            gold = 0;
            nbSorcerer = 1;
            sorcererDamageLv = 0;
            sorcererAttackSpeedLv = 0;
            lifeBaseLv = 0;
            iaType01Lv = 0;
            lightningChainLv = 0;

            turretList = new List<Turret>();

            // One turret per sorcerer keeps turretList as long as nbSorcerer, which the sorcerer
            // management screen indexes by.
            for (int i = 0; i < nbSorcerer; i++)
            {
                turretList.Add(new Turret());
            }
        }
    }

    /// <summary>
    /// Overwrites the save file with every field. The camp panels call this after purchases and
    /// attack changes, so the file follows the in-memory state.
    /// </summary>
    public void SaveInJson()
    {
        GameData data = new GameData
        {
            waveLevel = waveLevel,
            waveStage = waveStage,
            gold = gold,
            lifeBaseLv = lifeBaseLv,
            sorcererDamageLv = sorcererDamageLv,
            sorcererAttackSpeedLv = sorcererAttackSpeedLv,
            nbSorcerer = nbSorcerer,
            iaType01Lv = iaType01Lv,
            lightningChainLv = lightningChainLv,

            turretList = turretList
        };

        string json = JsonUtility.ToJson(data);

        string path = Path.Combine(Application.persistentDataPath, "gameData.json");
        File.WriteAllText(path, json);
    }

    /// <summary>
    /// Mirror of the fields for JsonUtility, which writes the public fields of [Serializable]
    /// classes; the list is written too because Turret is [Serializable].
    /// </summary>
    [System.Serializable]
    private class GameData
    {
        public int waveLevel;
        public int waveStage;
        public int gold;
        public int lifeBaseLv;
        public int sorcererDamageLv;
        public int sorcererAttackSpeedLv;
        public int nbSorcerer;
        public int iaType01Lv;
        public int lightningChainLv;

        public List<Turret> turretList;
    }

    [System.Serializable]
    public class Turret
    {
        public AttackType attackType;
    }
    /// <summary>
    /// Stored in the JSON as its integer value: fireBolt is 0 and lightningChain is 1, the same ids
    /// that SorcManagement.SetAttack casts from.
    /// </summary>
    public enum AttackType
    {
        fireBolt,
        lightningChain
    }
}
