/*
 * Back button handler for the shop scene: plays click effect 0, then loads the Home scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GM_BuyItem : MonoBehaviour
{
    public void btBack()
    {
        soundClickBT();
        SceneManager.LoadScene("Home");
    }

    void soundClickBT()
    {
        GM_Sound.ins.PlaySound("effect", 0);
    }
}
