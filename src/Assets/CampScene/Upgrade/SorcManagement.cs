/*
 * Panel for choosing each sorcerer's attack, opened on collision. It shows one slot per sorcerer
 * with that turret's attack icon and lets a slot be selected and its attack type changed. It saves
 * the shared Data on each change and on closing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SorcManagement : MonoBehaviour
{
    Data data;
    public PlayerCamp player;
    public GameObject SorcManagUI;
    public List<GameObject> sorcObjs; 
    public List<Image> sorcBg;
    public List<Image> sorcAtk = new List<Image>();
    public Sprite fireBolt;
    public Sprite lightningChain;
    int sorcIdSelected;

    public GameObject lightningChainObj;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        data = GameObject.Find("Data").GetComponent<Data>();
        player.inUI = true;
        SorcManagUI.SetActive(true);
        SetUI();
    }

    private void SetUI()
    {
        // sorcObjs, sorcAtk and turretList are indexed up to nbSorcerer, so each must hold at
        // least that many entries.
        for (int i = 0; i < data.nbSorcerer; i++)
        {
            sorcObjs[i].SetActive(true);
            if (data.turretList[i].attackType == Data.AttackType.fireBolt) 
            {
                sorcAtk[i].sprite = fireBolt;
            }
            else if(data.turretList[i].attackType == Data.AttackType.lightningChain)
            {
                sorcAtk[i].sprite = lightningChain;
            }
        }

        // The lightning chain choice is shown only once lightningChainLv is above zero.
        if (data.lightningChainLv > 0)
        {
            lightningChainObj.SetActive(true);
        }
    }
    
    public void SetAttack(int idAttack)
    {
        // idAttack is cast straight to AttackType (0 is fireBolt, 1 is lightningChain).
        // sorcIdSelected is 0 until a slot is selected, so the first sorcerer is the one changed
        // by default.
        data.turretList[sorcIdSelected].attackType = (Data.AttackType)idAttack;
        switch (idAttack)
        {
            case 0:
                sorcAtk[sorcIdSelected].sprite = fireBolt;
                break;
            case 1:
                sorcAtk[sorcIdSelected].sprite = lightningChain;
                break;            
            default:
                break;
        }

        data.SaveInJson();
    }

    public void SelectSorcered(int id)
    {
        ResetBg();
        sorcBg[id].color = Color.green;
        sorcIdSelected = id;
    }

    private void ResetBg()
    {
        foreach (Image image in sorcBg)
        {
            image.color = Color.black;
        }
    }

    public void Close()
    {
        data.SaveInJson();
        player.inUI = false;
        SorcManagUI.SetActive(false);
    }
}
