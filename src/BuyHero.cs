/*
 * Runs the hero shop screen, where each hero has a preview object, a picker button and a price.
 * Ownership is kept in PlayerPrefs under the hero name prefix plus the hero index, with 1 meaning
 * owned. i_hero holds the previewed hero: picking moves the preview and highlight, and the buy
 * button buys that hero with coins or selects an owned one. changeStateBtBuyHero redraws the buy
 * button after each step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class BuyHero : MonoBehaviour
{
    public GameObject[] hero;
    public Button[] bt_hero;
    public Sprite[] sp_hero;
    public Sprite[] sp_select_hero;
    public Button bt_buyHero;
    public Sprite[] sp_buyHero;
    private Text txt_buyHero;
    private int[] price_hero;
    private int i_hero,coin;
    private string name_hero;

    void Start()
    {
        Initialize();
    }

    void Initialize()
    {
        int selected = selectedHero();
        price_hero = Data.price_hero;
        name_hero = Data.name_hero;
        i_hero = selected;
        coin = GM_Coin.ins.getCoin();
        // Hero 0 is written as owned on every start, so it can always be selected.
        PlayerPrefs.SetInt(name_hero + 0, 1);
        bt_hero[selected].GetComponent<Image>().sprite = sp_select_hero[selected];
        txt_buyHero = bt_buyHero.transform.GetChild(0).GetComponent<Text>();
        // Only the selected index is activated and highlighted here; other previews keep their
        // scene state.
        for (int i = 0; i < bt_hero.Length; i++)
        {
            if (i == selected)
            {
                bt_hero[i].GetComponent<Image>().sprite = sp_select_hero[i];
                hero[i].SetActive(true);
                changeStateBtBuyHero(selected);
            }
        }
    }

    public void btBack()
    {
        soundClickBT(0);
        SceneManager.LoadScene("Home");
    }

    public void btChoseHero(int i)
    {
        soundClickBT(1);
        int owned = PlayerPrefs.GetInt(name_hero + i, 0);
        // The old preview is hidden before the new one is shown, so choosing the hero already
        // previewed leaves it visible and highlighted.
        hero[i_hero].SetActive(false);
        hero[i].SetActive(true);
        bt_hero[i_hero].GetComponent<Image>().sprite = sp_hero[i_hero];
        bt_hero[i].GetComponent<Image>().sprite = sp_select_hero[i];
        if (owned == 0)
        {
            // Price text is set only for unowned heroes; changeStateBtBuyHero then shows or hides
            // it.
            txt_buyHero.text = price_hero[i].ToString();
        }
        changeStateBtBuyHero(i);
        i_hero = i;
    }
    public void btBuyHero()
    {
        soundClickBT(1);
        if (isBuyHero(i_hero))
        {
            PlayerPrefs.SetInt("select_hero", i_hero);
            changeStateBtBuyHero(i_hero);
        }
        else if (GM_Coin.ins.checkBuyHero(price_hero[i_hero]))
        {
            // With enough coins the hero is marked owned, the price is deducted and the button
            // takes the owned sprite.
            PlayerPrefs.SetInt(name_hero + i_hero, 1);
            GM_Coin.ins.TruCoin(price_hero[i_hero]);
            txt_buyHero.gameObject.SetActive(false);
            bt_buyHero.GetComponent<Image>().sprite = sp_buyHero[1];
        }
    }

    /// <summary>
    /// Sprite 0 with price means not owned, 1 owned, 2 selected with the button disabled.
    /// </summary>
    void changeStateBtBuyHero(int i) //inactive,active,select
    {
        bt_buyHero.enabled = true;
        if (isBuyHero(i))
        {
            txt_buyHero.gameObject.SetActive(false);
            if (i == selectedHero())
            {
                bt_buyHero.GetComponent<Image>().sprite = sp_buyHero[2];
                bt_buyHero.enabled = false;
            }
            else
            {
               
                bt_buyHero.GetComponent<Image>().sprite = sp_buyHero[1];
            }
        }
        else
        {
            bt_buyHero.GetComponent<Image>().sprite = sp_buyHero[0];
            txt_buyHero.gameObject.SetActive(true);
        }
    }

    bool isBuyHero(int i)
    {
        // Only a stored 1 counts as owned; a missing key reads as 0.
        if (PlayerPrefs.GetInt(name_hero + i, 0) == 1)
        {
            return true;
        }
        return false;
    }

    int selectedHero()
    {
        return Data.iSelectedHero();
    }

    void soundClickBT(int i)
    {
        GM_Sound.ins.PlaySound("effect", i);
    }
}
