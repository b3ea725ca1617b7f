/*
 * Static lookup tables for shop prices and PlayerPrefs key prefixes, plus helpers that turn a
 * weapon index into a skin name and a skin name into attack and idle animation names.
 */
using UnityEngine;

public class Data : MonoBehaviour
{

    /// <summary>
    /// Indexed by hero number, and hero 0 costs nothing.
    /// </summary>
    public static int[] price_hero = new int[] { 0, 1000, 5000, 15000, 40000 };

    public static int[] price_weapon = new int[]
    {
        200, 500, 700, 1000, 1500,
            1800, 2500, 2700, 3000, 3400,
            3800, 4400, 4700, 5600, 6500,
            7000, 7400, 8300, 9600, 10000,
            12000, 15000,
            1, 1
    };
    public static int[] price_buff = new int[]
    {
        200, 200, 200, 200
    };
    public static int[] price_skill = new int[]
    {
        5, 5, 5
    };
    /// <summary>
    /// Each prefix joined with an item index forms a PlayerPrefs key: "wp_" and 3 give "wp_3".
    /// </summary>
    public static string name_weapon = "wp_";
    public static string name_buff = "buff_";
    public static string name_skill = "skill_";
    public static string name_hero = "hero_";

    public static int iSelectedHero()
    {
        // Returns hero 0 when no selection has been saved.
        return PlayerPrefs.GetInt("select_hero", 0);

    }
    public static string nameSkinHero(int i_weapon)
    {
        string[] name_skin = new string[]
        {
            "default","1h_wp1","thrown_wp1","1h_wp3",
                "1h_wp2","1h_wp4","1h_wp5","thrown_wp2",
                "thrown_wp3","thrown_wp4","thrown_wp5","2h_wp1","thrown_wp6",
                "2h_wp2","2h_wp3","thrown_wp7","1h_wp6","1h_wp7","1h_wp8",
                "1h_wp9","2h_wp4"
                ,"1h_wp10","1h_wp11",
        };
        // Index 0 is the unarmed "default" skin, and the array is rebuilt on each call.
        return name_skin[i_weapon];
        
    }
    public static string nameAnimHeroPerfect()
    {
        string[] name_anim_atk = new string[]
       {
            "perfect_atk","perfect_atk2",
                "perfect_atk3","perfect_atk4"
       };
        // Random.Range with ints excludes the upper bound, so any of the four names can come back.
        return name_anim_atk[Random.Range(0, name_anim_atk.Length)];
    }

    public static string nameAnimHeroAtk(string nameSkin)
    {
        string name_anim_atk = string.Empty;

        string[] name_anim_atk_1h =new string[]
        {
            "atk1","atk2","atk3","atk4","atk5","atk6","atk7","atk8","atk9"
        };
        string anim_atk_1h = "1h_wp_atk";
        string anim_atk_2h = "2h_wp_atk";
        string anim_atk_thrown = "thrown_wp_atk";


        // The unarmed skin picks one of nine attacks at random. Other skins are classed by
        // substring in the order 1h_, 2h_, thrown_. nameSkin must not be null, since IndexOf is
        // called on it.
        if (nameSkin == "default")
        {
            int i = Random.Range(0, name_anim_atk_1h.Length);
            return name_anim_atk_1h[i];
        }
       
        else if (nameSkin.IndexOf("1h_") >= 0)
        {
            return anim_atk_1h;
        }
            
        else if (nameSkin.IndexOf("2h_") >= 0)
        {
            return anim_atk_2h;
        }
           
        else if (nameSkin.IndexOf("thrown_") >= 0)
        {
            return anim_atk_thrown;
        }
            
        // A skin matching no class gives an empty string here, whereas nameAnimIdle falls back to
        // "stand".
        return name_anim_atk;
    }
    public static string nameAnimIdle(string nameSkin)
    {

        string anim_none_wp_idle = "stand";
        string anim_1h_wp_idle = "1h_wp_stand";
        string anim_2h_wp_idle = "2h_wp_stand";
        string anim_thrown_wp_idle = "thrown_wp_stand";


        if (nameSkin == "default")
        {
            return anim_none_wp_idle;
        }
        else if (nameSkin.IndexOf("1h_") >= 0)
        {
            return anim_1h_wp_idle;
        }
        else if (nameSkin.IndexOf("2h_") >= 0)
        {
            return anim_2h_wp_idle;
        }
        else if (nameSkin.IndexOf("thrown_") >= 0)
        {
            return anim_thrown_wp_idle;
        }
        return anim_none_wp_idle;
    }

}
