using UnityEngine;

public class Check_Sound : MonoBehaviour
{
    public AudioClip clip;
    public bool isLoop = false;

    private void Start()
    {
    }
    /// <summary>
    /// Plays clip once on each enable, or as the loop sound when isLoop is set. Does nothing before
    /// GM_Sound has an instance.
    /// </summary>
    private void OnEnable()
    {
        if (GM_Sound.ins != null)
        {
            if (isLoop == false)
            {
                GM_Sound.ins.PlaySound(clip);
            }
            else
            {
                GM_Sound.ins.LoopSound(clip);
            }
        }
    }
    /// <summary>
    /// Stops the single shared loop channel, whichever clip it holds. Like OnEnable, does nothing
    /// without a GM_Sound instance.
    /// </summary>
    private void OnDisable()
    {
        if (isLoop && GM_Sound.ins != null)
        {
            GM_Sound.ins.StopSoundLoop();
        }
    }
}
