/*
 * Central audio player with one source each for background music, one-shot effects and a looping
 * sound. Clips are picked from four arrays by category name and index. The saved "sound" flag (1
 * on, 0 off, default 1) sets all three volumes, and on the home scene it also swaps the sound
 * button sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class GM_Sound : MonoBehaviour
{
    public static GM_Sound ins = null;
    public bool isHome;
    public AudioSource bg_music;
    public AudioSource sound_eff;
    public AudioSource sound_loop;
    public Button btSound;
    public Sprite[] sp_bt_sound;

    public AudioClip[] player;
    public AudioClip[] enemy;
    public AudioClip[] effect;
    public AudioClip[] bg;


    public bool clipFound;
    private float volume_music;
    private float volume_sound;

    void Awake()
    {
        // Each newly awakened instance replaces ins, with no check for an existing one.
        ins = this;

        setVoulume();

        if (isHome)
        {
            stateSound();
        }

    }
    /// <summary>
    /// Flips the saved flag, then reapplies volumes, which also overrides values set through
    /// setVoulumeMusic or setVoulumeSound.
    /// </summary>
    public void clickBtSound()
    {
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            PlayerPrefs.SetInt("sound", 0);
        }
        else
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        setVoulume();
        if (isHome)
        {
            stateSound();
        }
    }

    public void enemyHit()
    {
        int i = Random.Range(0, enemy.Length);
        PlaySound(enemy[i]);
    }

    public void heroHit()
    {
        int i = Random.Range(0, player.Length);
        PlaySound(player[i]);
    }

    public void heroPunch()
    {
        // Random.Range with ints excludes the upper bound, so punch uses player clips 0-4, chem
        // 5-8 and thrown 9-12; player needs at least 13 clips.
        int i = Random.Range(0, 5);
        PlaySound(player[i]);
    }
    public void heroChem()
    {
        int i = Random.Range(5, 9);
        PlaySound(player[i]);
    }
    public void heroThrown()
    {
        int i = Random.Range(9, 13);
        PlaySound(player[i]);
    }
    public void bossDeath()
    {
        // Boss death uses enemy clips 0-3 and boss punch uses 4-6.
        int i = Random.Range(0, 4);
        PlaySound(enemy[i]);
    }

    public void bossPunch()
    {
        int i = Random.Range(4, 7);
        PlaySound(enemy[i]);
    }

    public void bossChem()
    {
       
    }

    public void useSkill()
    {
        PlaySound(effect[4]);
    }

    public void setBgSound(int i)
    {
        bg_music.clip = checkType("bg",i);
        bg_music.Play();
    }
    public void PlaySound(AudioClip audio_clip)
    {
        // PlayOneShot lets overlapping effects play together on sound_eff.
        sound_eff.PlayOneShot(audio_clip);
    }

    public void PlaySound(string type, int i)
    {
        
        sound_eff.PlayOneShot(checkType(type, i));
    }

    public void LoopSound(AudioClip audio_clip)
    {
        // The loop source holds one clip, so a new loop replaces whatever was playing.
        sound_loop.clip = audio_clip;
        sound_loop.loop = true;
        sound_loop.Play();
    }

    public void LoopSound(string type, int i)
    {

        sound_loop.clip = checkType(type, i);
        sound_loop.loop = true;
        sound_loop.Play();
    }

    public void StopSoundLoop()
    {
        sound_loop.Stop();
    }

    public void setVoulumeMusic(float val)
    {
        volume_music = val;
        bg_music.volume = volume_music;
    }
    public void setVoulumeSound(float val)
    {
        volume_sound = val;
        sound_eff.volume = volume_sound;
        sound_loop.volume = volume_sound;
    }
    public void setVoulume()
    {

        // When on, music plays at 0.6 and effects at 1.0; when off, both are 0.
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            
            volume_music = 0.6f;
            volume_sound = 1f;
        }
        else
        {
            volume_music = 0.0f;
            volume_sound = 0.0f;
        }
        bg_music.volume = volume_music;
        sound_eff.volume = volume_sound;
        sound_loop.volume = volume_sound;
       
    }
    void stateSound()
    {
        // Sprite 1 shows sound on, and sprite 0 shows it off.
        if (PlayerPrefs.GetInt("sound", 1) == 1)
            btSound.GetComponent<Image>().sprite = sp_bt_sound[1];
        else
            btSound.GetComponent<Image>().sprite = sp_bt_sound[0];
    }

    AudioClip checkType(string type,int i)
    {
        // Unknown type names fall back to effect[0], and an index outside the chosen array throws.
        AudioClip ac = effect[0];
        
        switch (type)
        {
            case "player":
                ac = player[i];
                break;

            case "enemy":
                ac = enemy[i];
                break;

            case "effect":
                ac = effect[i];
                break;


            case "bg":
                ac = bg[i];
                break;

        }
        return ac;
    }
}
