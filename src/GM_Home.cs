/*
 * Drives the home screen: its buttons load a named scene, open the rate link or quit the app, and
 * Escape or showQuit opens a quit popup that btNo closes. Each button first plays an "effect" clip
 * through GM_Sound, with index 1 for play and 0 for the others. The popup's background turns on
 * only after the popup's 0.4 s bounce, and both turn off only after the 0.2 s shrink ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GM_Home : MonoBehaviour
{
    public GameObject bg_popup;

    public GameObject popup_quit;

    /// <summary>
    /// Passed as-is to Application.OpenURL by btRate.
    /// </summary>
    public string url = "market://details?id=YOUR_APP_ID";

    private void Start()
    {
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            showQuit();
        }
    }

    public void btPlay(string scene)
    {
        soundClickBT(1);
        SceneManager.LoadScene(scene);
    }

    public void btSound()
    {
    }

    public void btShop(string scene)
    {
        soundClickBT(0);
        SceneManager.LoadScene(scene);
    }

    public void btRate()
    {
        soundClickBT(0);
        Application.OpenURL(url);
    }

    public void showQuit()
    {
        soundClickBT(0);
        StartCoroutine(_showPopup());
    }

    public void btNo()
    {
        soundClickBT(0);
        StartCoroutine(_hidePopup());
    }

    public void btQuit()
    {
        soundClickBT(0);
        Application.Quit();
    }

    private IEnumerator _showPopup()
    {
        popup_quit.SetActive(true);
        iTween.ScaleTo(popup_quit,iTween.Hash("scale",new Vector3(1f,1f,1f),"time",0.4f,"easetype",iTween.EaseType.easeOutBounce));
        yield return new WaitForSeconds(0.4f);
        bg_popup.SetActive(true);
    }

    private IEnumerator _hidePopup()
    {
        iTween.ScaleTo(popup_quit,iTween.Hash("scale",new Vector3(0f,0f,0f),"time",0.2f,"easetype",iTween.EaseType.linear));
        // Waits as long as the tween, so the popup is hidden only after it has shrunk to zero.
        yield return new WaitForSeconds(0.2f);
        popup_quit.SetActive(false);
        bg_popup.SetActive(false);
    }

    private void soundClickBT(int i)
    {
        GM_Sound.ins.PlaySound("effect",i);
    }
}
