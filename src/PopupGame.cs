using System;
using UnityEngine;

/// <summary>
/// End-of-fight popups. Victory keeps the level's result in the keys that GM_Coin and GM_Select
/// read; GameOver stops the monsters through gameover before the defeat shows.
/// </summary>
public class PopupGame : MonoBehaviour
{
    public static PopupGame ins;
    public Action gameover;
    public GameObject popup_victory;
    public GameObject popup_defeat;

    void Awake()
    {
        ins = this;
    }

    public void Victory()
    {
        popup_victory.SetActive(true);
        int level = PlayerPrefs.GetInt("cur_level", 0);
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 10) + GM_Map.ins.WinGold());
        PlayerPrefs.SetInt("lv_" + level, GM_Map.ins.WinStar());
        // "lv" counts unlocked levels from 1, so the level after index level is level + 2.
        if (PlayerPrefs.GetInt("lv", 1) < level + 2)
        {
            PlayerPrefs.SetInt("lv", level + 2);
        }
        PlayerPrefs.Save();
    }

    public void GameOver()
    {
        if (gameover != null)
        {
            gameover();
        }
        GM_Map.ins.Defeat();
    }

    public void Defeat()
    {
        popup_defeat.SetActive(true);
    }
}
