/*
 * Builds the level-select grid from saved progress. The "lv" pref is the number of unlocked
 * levels, with a default of 1 and a cap of 60. Each unlocked button shows its number, its saved
 * stars and an unlocked background. The highest unlocked level starts out selected, and btSelect
 * moves the selection among unlocked levels. btPlay saves the selected zero-based index as
 * "cur_level" before loading Game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GM_Select : MonoBehaviour
{
    public Button[] bt_level;

    public Sprite sp_bg_unblock;

    public Sprite sp_bg_select;

    public Sprite sp_star;

    private int cur_level;

    public Text[] txt_level;

    private int i_select;

    private void Start()
    {
        cur_level = PlayerPrefs.GetInt("lv", 1);
        // Replaces any inspector assignment with each button's first child Text, one per button.
        txt_level = new Text[bt_level.Length];
        for (int i = 0; i < bt_level.Length; i++)
        {
            txt_level[i] = bt_level[i].transform.GetChild(0).GetComponent<Text>();
        }

        _setLevel();
    }

    private void _setLevel()
    {
        if (cur_level > 59)
        {
            cur_level = 60;
        }

        // bt_level needs at least cur_level entries; with lv 3, buttons 0 to 2 unlock and button
        // 2, labelled "3", is selected.
        for (int i = 0; i < cur_level; i++)
        {
            txt_level[i].gameObject.SetActive(true);
            txt_level[i].text = (i + 1).ToString();
            // The star count defaults to 1 and turns on that many children of the label, so each
            // label needs at least that many children.
            var stars = PlayerPrefs.GetInt("lv_" + i, 1);
            for (int j = 0; j < stars; j++)
            {
                txt_level[i].transform.GetChild(j).gameObject.SetActive(true);
                txt_level[i].transform.GetChild(j).GetComponent<Image>().sprite = sp_star;
            }

            bt_level[i].GetComponent<Image>().sprite = sp_bg_unblock;
            if (i == cur_level - 1)
            {
                bt_level[i].GetComponent<Image>().sprite = sp_bg_select;
                i_select = i;
            }

            bt_level[i].enabled = true;
        }

        Debug.Log(i_select);
    }

    public void btBack()
    {
        soundClickBT(0);
        SceneManager.LoadScene("Home");
    }

    public void btPlay()
    {
        if (i_select < cur_level)
        {
            soundClickBT(1);
            PlayerPrefs.SetInt("is_adventure", 0);
            PlayerPrefs.SetInt("cur_level", i_select);
            PlayerPrefs.Save();
            SceneManager.LoadScene("Game");
        }
    }

    public void btSelect(int i_level)
    {
        if (i_level < cur_level)
        {
            soundClickBT(0);
            bt_level[i_select].GetComponent<Image>().sprite = sp_bg_unblock;
            bt_level[i_level].GetComponent<Image>().sprite = sp_bg_select;
            i_select = i_level;
        }
    }

    private void soundClickBT(int i)
    {
        GM_Sound.ins.PlaySound("effect", i);
    }
}
