/*
 * Drives one shop list of weapons, buffs or skills. Initialize reads PlayerPrefs to set sprites
 * and wire the buttons. After that, a click on an item goes through btBtItem to buyItem or
 * equipItem, and a click on a slot goes to btUseItem to unequip it. A bought item is stored under
 * name_item + index as 1. Each equip slot j stores its item index under name_item + "use_" + j, or
 * -1 when empty, and check_use_item mirrors those slot keys in memory.
 */
using UnityEngine;
using UnityEngine.UI;
public enum TypeItem { Weapon, Buff,Skill };
public class BuyItem : MonoBehaviour {

    /// <summary>
    /// Chooses the Data price table and key prefix. price_item, sp_item, sp_unlock_item and
    /// sp_use_item are indexed by item, so each needs at least list_item.Length entries.
    /// </summary>
    public TypeItem typeItem;
    private int total_item;
    private int[] price_item;
    private string name_item;
    /// <summary>
    /// Last slot written by equipItem. It starts at -1 so that, with every slot full, the first
    /// rotation lands on slot 0.
    /// </summary>
    private int i_use_item;

    public GameObject[] list_item;
    public Sprite[] sp_item;
    public Sprite[] sp_unlock_item;
    public Sprite[] sp_bt_equip;

    public UnityEngine.UI.Button[] bt_use_item;
    public Sprite[] sp_use_item;
    public Sprite sp_lock_use_item;

    private UnityEngine.UI.Button[] bt_buy_item;
    private UnityEngine.UI.Image[] img_icon_item;
    private UnityEngine.UI.Text[] txt_price_item;

    /// <summary>
    /// For each equip slot, the item index held there, or -1 when the slot is empty.
    /// </summary>
    private int[] check_use_item;
    
    void Start () {
        Initialize();
	}

    void Initialize()
    {
        i_use_item = -1;
        total_item = list_item.Length;

        switch (typeItem)
        {
            case TypeItem.Weapon:
                price_item = Data.price_weapon;
                name_item = Data.name_weapon;
                break;

            case TypeItem.Buff:
                price_item = Data.price_buff;
                name_item = Data.name_buff;
                break;

            case TypeItem.Skill:
                price_item = Data.price_skill;
                name_item = Data.name_skill;
                break;
        }

        img_icon_item = new Image[total_item];
        txt_price_item = new Text[total_item];
        bt_buy_item = new Button[total_item];
        check_use_item = new int[bt_use_item.Length];
        
        for (int i = 0; i < total_item; i++)
        {
            // Each entry expects its icon Image as child 0 and a buy Button as child 1, with the
            // price Text beneath that button.
            img_icon_item[i] = list_item[i].transform.GetChild(0).GetComponent<Image>();
            txt_price_item[i] = list_item[i].transform.GetChild(1).GetComponentInChildren<Text>();
            bt_buy_item[i] = list_item[i].transform.GetChild(1).GetComponent<Button>();
            if (isBuy(i))
            {
                img_icon_item[i].sprite = sp_unlock_item[i];
                bt_buy_item[i].GetComponent<Image>().sprite = sp_bt_equip[0];
                txt_price_item[i].gameObject.SetActive(false);
                
            }
            else
            {
                img_icon_item[i].sprite = sp_item[i];
                txt_price_item[i].text = price_item[i].ToString();       
            }
            SetButtonOnClickBtItem(bt_buy_item[i], i);

        }
        // Restores equipped slots from PlayerPrefs, and the equipped item's buy button is shown as
        // equipped and disabled so it cannot be equipped twice. Empty slots get no listener here.
        for (int j = 0; j < bt_use_item.Length; j++)
        {
            int i_check = PlayerPrefs.GetInt(name_item + "use_"+j, -1);
            if (i_check >= 0)
            {
                check_use_item[j] = i_check;
                bt_use_item[j].GetComponent<Image>().sprite = sp_use_item[i_check];
                SetButtonOnClickBtUseItem(bt_use_item[j], j);

                bt_buy_item[i_check].GetComponent<Image>().sprite = sp_bt_equip[1];
                bt_buy_item[i_check].enabled = false;
            }
            else
            {
                check_use_item[j] = -1;
            }
        }
    }

    void SetButtonOnClickBtItem(UnityEngine.UI.Button button, int i)
    {
        // i is this method's own parameter, so each lambda keeps its own index. A lambda in the
        // for loop would share the loop variable, which ends as total_item for every button.
        button.onClick.AddListener(() =>
             btBtItem(i)
        );
    }

    void SetButtonOnClickBtUseItem(UnityEngine.UI.Button button, int i)
    {
        // A slot is set again on each equip, so its earlier listener goes first.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
             btUseItem(i)
        );
    }
    public void btBtItem(int i)
    {
        if(isBuy(i))
        {
            equipItem(i);
        }
        else
        {
            buyItem(i);
        }
    }

    void equipItem(int i)
    {
        soundClickBT(1);

        int i_pos = -1;
        for(int j =0; j < bt_use_item.Length; j++)
        {
            if (check_use_item[j] == -1)
            {
                i_pos = j;
                break;
            }
        }
        
        // With all slots full, slots are replaced in turn: with 3 slots and i_use_item at 2, the
        // next equip goes to slot 0.
        if (i_pos > -1)
        {
            i_use_item = i_pos;
        }

        else
        {
            i_use_item = i_use_item + 1 < bt_use_item.Length ? i_use_item + 1 : 0;
        }

        PlayerPrefs.SetInt(name_item + "use_" + i_use_item, i);

        // The displaced item gets its buy button re-enabled and reset to the owned sprite.
        if(check_use_item[i_use_item] > -1)
        {
            bt_buy_item[check_use_item[i_use_item]].GetComponent<Image>().sprite = sp_bt_equip[0];
            bt_buy_item[check_use_item[i_use_item]].enabled = true;
        }

        check_use_item[i_use_item] = i;

        bt_buy_item[i].GetComponent<Image>().sprite = sp_bt_equip[1];
        bt_buy_item[i].enabled = false;
        
        bt_use_item[i_use_item].GetComponent<Image>().sprite = sp_use_item[i];
        SetButtonOnClickBtUseItem(bt_use_item[i_use_item], i_use_item);
    }
    void buyItem(int i)
    {
        soundClickBT(0);
        // Only if GM_Coin.ins.checkBuyItem accepts the price is the purchase saved and TruCoin
        // called with that price. The item is not equipped automatically.
        if (GM_Coin.ins.checkBuyItem(price_item[i]))
        {
            PlayerPrefs.SetInt(name_item+ i, 1);
            GM_Coin.ins.TruCoin(price_item[i]);
            bt_buy_item[i].GetComponent<Image>().sprite = sp_bt_equip[0];
            img_icon_item[i].sprite = sp_unlock_item[i];
            txt_price_item[i].gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// Clears slot i and frees its item's buy button. The slot keeps its listener, but the -1 check
    /// makes later clicks do nothing.
    /// </summary>
    void btUseItem(int i)
    {
        soundClickBT(0);
        if (check_use_item[i] > -1)
        {
            
            bt_use_item[i].GetComponent<Image>().sprite = sp_lock_use_item;   
            bt_buy_item[check_use_item[i]].GetComponent<Image>().sprite = sp_bt_equip[0];
            bt_buy_item[check_use_item[i]].enabled = true;
            check_use_item[i] = -1;
            PlayerPrefs.SetInt(name_item + "use_" + i, -1);
        }
    }

    bool isBuy(int i)
    {
        // Any stored value other than 1, including a missing key, counts as not bought.
        if(PlayerPrefs.GetInt(name_item + i,0) == 1)
        {
            return true;
        }
        return false;
    }

    void soundClickBT(int i)
    {
        GM_Sound.ins.PlaySound("effect", i);
    }
}
