/*
 * Links the in-game HUD to the hero: the health bar, the two punch indicators, four perfect marks,
 * and weapon, buff and skill buttons filled from PlayerPrefs slots saved under Data names. Weapon
 * and buff buttons get click listeners at start. A press shows the button's cooldown fill,
 * disables the button until the fill drains, and forwards the action to Hero. A weapon lasts
 * maxAttack released attacks, counted through numAttackWeapon, and then the hero returns to bare
 * hands. Perfect hits light the marks, and once all four are lit Hero spends them on a perfect
 * punch.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Hero_UI : MonoBehaviour
{
	public static Hero_UI ins;
	public Image health_bar;
	public Image[] img_bar_punch;
	public Button[] btWeapon;
    public Button[] btBuff;
    public Button[] btSkill;
    public Image[] img_perfect;
    public Sprite[] sp_weapon;
    public Sprite[] sp_buff;
    public Sprite[] sp_skill;
    public Sprite[] sp_perfect;
    public Sprite[] sp_left_punch;
    public Sprite[] sp_right_punch;
    public GameObject eff_perfect;
    public WeaponCollection weaponCollection;

    private Image[] img_cooldown_weapon;
    private float[] time_cooldown_weapon;
    private int[] damage_weapon;
    private int[] maxAttackWeapon;
    private int curAttackWeapon;
    private Image[] img_cooldown_buff;
    private float[] time_cooldown_buff;
    private Image[] img_cooldown_skill;
    private float[] time_cooldown_skill;
    private bool isUseWeapon;
    private int i_perfect;

	void Awake ()
    {
        // Set in Awake so Hero can reach it from its first Update.
        ins = this;
	}

    void Start()
    {
        Initialize();
    }

    void Initialize()
    {
        isUseWeapon = false;
        i_perfect = 0;
        img_cooldown_weapon = new Image[btWeapon.Length];
        // Weapon stats are indexed by weapon type from weaponCollection, while cooldown images are
        // indexed by button slot.
        time_cooldown_weapon = new float[weaponCollection.attribute.Length];
        damage_weapon = new int[weaponCollection.attribute.Length];
        maxAttackWeapon = new int[weaponCollection.attribute.Length];
        img_cooldown_buff = new Image[btBuff.Length];
        // Buff cooldowns are looked up by buff type, as weapon cooldowns are.
        time_cooldown_buff = new float[] { 45, 35, 36, 40 };
        img_cooldown_skill = new Image[btSkill.Length];
        time_cooldown_skill = new float[] { 4, 5, 6, 7};

        for ( int i = 0; i < btWeapon.Length; i++)
        {
            // Each slot stores a weapon type, or -1 when empty. Empty slots get no listener and no
            // cooldown image.
            int i_weapon = PlayerPrefs.GetInt(Data.name_weapon + "use_" + i, -1);
            if (i_weapon != -1)
            {
                btWeapon[i].GetComponent<Image>().sprite = sp_weapon[i_weapon];
                onClickBtWeapon(btWeapon[i], i, i_weapon);
                img_cooldown_weapon[i] = btWeapon[i].transform.GetChild(0).GetComponent<Image>();
            }
        }

        for (int i = 0; i < btBuff.Length; i++)
        {
            int i_buff = PlayerPrefs.GetInt(Data.name_buff + "use_" + i, -1);
            if (i_buff != -1)
            {
                btBuff[i].GetComponent<Image>().sprite = sp_buff[i_buff];
                img_cooldown_buff[i] = btBuff[i].transform.GetChild(0).GetComponent<Image>();
                onClickBtBuff(btBuff[i], i, i_buff);
            }
        }

        for (int i = 0; i < btSkill.Length; i++)
        {
            // Skill slots only show their icon; no listener is attached.
            int i_skill = PlayerPrefs.GetInt(Data.name_skill + "use_" + i, -1);
            if (i_skill != -1)
            {
                btSkill[i].GetComponent<Image>().sprite = sp_skill[i_skill];
                img_cooldown_skill[i] = btSkill[i].transform.GetChild(0).GetComponent<Image>();
            }
        }
        for ( int i =0; i < weaponCollection.attribute.Length; i++)
        {
            time_cooldown_weapon[i] = weaponCollection.attribute[i].cooldown;
            maxAttackWeapon[i] = weaponCollection.attribute[i].maxAttack;
            damage_weapon[i] = weaponCollection.attribute[i].damage;
        }
    }

    public void barHealth( float cur_health)
    {
        health_bar.fillAmount = cur_health;
    }

    public void Punch(int i)
    {
        Hero.ins.Punch(i);
    }

    public void Perfect()
    {
        // Lights the next of four marks; perfects beyond the fourth are ignored until
        // resetPerfect.
        if( i_perfect < 4) {
            img_perfect[i_perfect].sprite = sp_perfect[1];
            SmartPool.Spawn(eff_perfect, img_perfect[i_perfect].transform.position, Quaternion.identity);
            i_perfect++;
        }
    }

    public bool checkSkillPerfect()
    {
        // i_perfect runs from 0 to 4, so this is true only after four perfects.
        if ( i_perfect > 3) {
            return true;
        }
        return false;
    }

    public void resetPerfect()
    {
        i_perfect = 0;
        for (int i = 0; i < img_perfect.Length; i++)
        {
            img_perfect[i].sprite = sp_perfect[0];
        }
    }

    public void numAttackWeapon()
    {
        // Each call spends one use; at zero the weapon is dropped and Hero restores base damage. A
        // maxAttack of 3 lasts three released attacks.
        if (isUseWeapon)
        {
            curAttackWeapon -= 1;
            if (curAttackWeapon <= 0)
            {
                isUseWeapon = false;
                Hero.ins.noneWeapon();
            }
        }
    }

    public void onClickBtWeapon(Button bt, int i, int i_weapon)
    {
        // The lambda captures this call's slot and weapon type, so each button keeps its own
        // values.
        bt.onClick.AddListener(() =>
        {
            useWeapon(i, i_weapon);
        });
    }

    void useWeapon(int i, int i_weapon)
    {
        GM_Sound.ins.useSkill();
        isUseWeapon = true;
        // The cooldown image comes from slot i and the duration from the weapon type; Hero
        // receives the type plus one.
        StartCoroutine(_coolDown(img_cooldown_weapon[i], time_cooldown_weapon[i_weapon]));
        // A new press resets the use count even while a weapon is already active.
        curAttackWeapon = maxAttackWeapon[i_weapon];
        Hero.ins.useWeapon(i_weapon + 1, damage_weapon[i_weapon]);
    }

    public void onClickBtBuff(Button bt, int i, int i_buff)
    {
        bt.onClick.AddListener(() =>
        {
            useBuff(i, i_buff);
        });
    }

    void useBuff(int i, int i_buff)
    {
        // The slot is cleared in PlayerPrefs and the saved value for this buff type is set to 0,
        // so Initialize finds the slot empty next time. In this session the listener stays, and
        // only the cooldown limits reuse.
        StartCoroutine(_coolDown(img_cooldown_buff[i], time_cooldown_buff[i_buff]));
        PlayerPrefs.SetInt(Data.name_buff + "use_" + i, -1);
        PlayerPrefs.SetInt(Data.name_buff + i_buff, 0);
        // Buff types 0 to 3 map to health, slow, thunder and shield.
        switch (i_buff)
        {
            case 0:
                Hero.ins.buffHealth();
                break;
            case 1:
                Hero.ins.buffTime();
                break;
            case 2:
                Hero.ins.buffThunder();
                break;
            case 3:
                Hero.ins.buffShield();
                break;
        }
    }

    /// <summary>
    /// An i of 1 updates the right indicator at index 0; any other value updates the left one at
    /// index 1. state picks the sprite, 0 to 2 as Hero uses them.
    /// </summary>
    public void checkBarPunch(int i, int state)
    {
        if( i == 1) {
            img_bar_punch[0].sprite = sp_right_punch[state];
        } else {
            img_bar_punch[1].sprite = sp_left_punch[state];
        }
    }

    private IEnumerator _coolDown( Image img_cooldown, float time)
    {
        float count = 0;
        img_cooldown.gameObject.SetActive(true);
        img_cooldown.fillAmount = 1f;
        img_cooldown.transform.parent.gameObject.GetComponent<Button>().enabled = false;
        // Steps every 0.02 s by 0.02/time, so a 45 s cooldown takes about 2250 steps. The image's
        // parent must hold the Button, which stays disabled throughout.
        while ( count < 1)
        {
            img_cooldown.fillAmount -= (0.02f / time);
            count += (0.02f / time);
            yield return new WaitForSeconds(0.02f);
        }
        img_cooldown.gameObject.SetActive(false);
        img_cooldown.transform.parent.gameObject.GetComponent<Button>().enabled = true;
    }
}
