/*
 * When loading is set, fills a progress bar from 0 to 100 % and then starts loading the Home scene
 * asynchronously, and AllowSceneActive lets that load activate.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GM_Loading : MonoBehaviour
{
    private Animator animator;
    private AsyncOperation asyncOperation;

    [SerializeField]
    private bool loading;
    [SerializeField]
    private Image fillBar;

    [SerializeField]
    private Text txt_level;

    [SerializeField]
    private float loadingTime;

    private void Start()
    {
        if (loading)
        {
            StartCoroutine(Loading("Home"));
        }
    }

    private IEnumerator Loading(string sceneName)
    {
        if (loading)
        {
            // Runs 101 steps of loadingTime/100 each, so a loadingTime of 2 gives 0.02 s steps and
            // about 2.02 s in total.
            for (int i = 0; i < 101; i++)
            {
                fillBar.fillAmount = (float) i/100;
                txt_level.text = i + " %";
                yield return new WaitForSeconds(loadingTime/100);
            }
        }

        asyncOperation = SceneManager.LoadSceneAsync(sceneName);
    }

    public void AllowSceneActive()
    {
        // asyncOperation is assigned only when Loading finishes, so this call must come after
        // that.
        asyncOperation.allowSceneActivation = true;
    }

}
