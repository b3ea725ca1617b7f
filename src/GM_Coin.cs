/*
 * Keeps the coin balance behind a static instance and mirrors it to a text label and to
 * PlayerPrefs under "coin", which starts at 10 when nothing is saved. return_coin is the real
 * balance and cur_coin is the count on screen. AddCoin moves the balance at once, then walks the
 * label up one coin per 0.01 s. TruCoin lowers both values and saves immediately. Added coins
 * reach PlayerPrefs only on the next TruCoin or saveCoin. Both purchase checks compare against the
 * real balance, not the animated one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GM_Coin : MonoBehaviour
{
    public Text txt_coin;
    public static GM_Coin ins;

    private int cur_coin;
    private int return_coin;

    void Awake()
    {
        // Set in Awake so other scripts can use it from their own Start.
        ins = this;
    }

    void Start()
    {
        return_coin = PlayerPrefs.GetInt("coin", 10);
        cur_coin = return_coin;
        txt_coin.text = return_coin.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if( Input.GetKeyDown(KeyCode.C))
        {
            AddCoin(10);
        }
    }

    public void AddCoin(int coin)
    {
        StartCoroutine(_addCoin(coin));
    }

    public void TruCoin(int coin)
    {
        return_coin -= coin;
        cur_coin -= coin;
        txt_coin.text = return_coin.ToString();
        PlayerPrefs.SetInt("coin", return_coin);
        PlayerPrefs.Save();
    }

    public bool checkBuyHero(int coin)
    {
        if( return_coin >= coin)
        {
            return true; 
        }
        else
        {
            return false;
        }
    }

    public bool checkBuyItem(int coin)
    {
        if( return_coin >= coin)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public int getCoin()
    {
        return return_coin;
    }

    /// <summary>
    /// Saves the current balance as it stands, in place of the saved value.
    /// </summary>
    public void saveCoin()
    {
        PlayerPrefs.SetInt("coin", return_coin);
        PlayerPrefs.Save();
    }

    private IEnumerator _addCoin(int coin)
    {
        return_coin += coin;
        // Adding 10 to a shown 10 displays 11 through 20, one per wait. Zero or negative amounts
        // skip the loop and change only the balance.
        for (int i = coin; i > 0; i--)
        {
            cur_coin++;
            txt_coin.text = cur_coin.ToString();
            yield return new WaitForSeconds(0.01f);
        }
    }

    private IEnumerator _truCoin(int coin)
    {
        return_coin -= coin;
        for (int i = coin; i > 0; i--)
        {
            cur_coin--;
            txt_coin.text = cur_coin.ToString();
            yield return new WaitForSeconds(0.001f);
        }
    }

}
