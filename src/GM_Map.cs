/*
 * Runs one level's waves. It reads the level index from PlayerPrefs "cur_level" and the wave list
 * from levelProperties, spawns the selected hero, and starts the first wave after the level's
 * delayOnWave. _spawnMonsterOnWave sets monsterLeft to the wave's count and spawns one monster per
 * delayTimeSpawn at a random entry point. Each MonsterDead call counts one off. At zero the next
 * wave follows after a delay, and a final-wave banner is shown before the last wave. Clearing the
 * last wave opens the Victory popup. Defeat opens its popup once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GM_Map : MonoBehaviour
{
    public static GM_Map ins;
    public GameObject[] hero;
    public Transform[] trans_enemy;
    public LevelProperties levelProperties;
    public GameObject img_final_wave;
    public Text txt_monster;
    public bool isTest;

    private float delayOnWave;

    private int waveTotal;

    /// <summary>
    /// -Monsters left to spawn in this wave
    /// </summary>
    private int monsterLeft;

    /// <summary>
    /// - Current wave the player is performing
    /// </summary>
    private int currentWave;

    private int currentGold;

    private int currentLevel; 
    private int totalMonster;
    private int curMonster;
    private int win_gold;
    private int win_star;
    private bool isDefeat;
    private bool isFinalWave;
    private bool[] arrPosenemy;
    private int i_pos_enemy;

    // Use this for initialization
    void Awake()
    {
        ins = this;
    }
    void Start()
    {
        Initialize();
        // Invoke finds NextWave by name, so renaming that method breaks this call and
        // startDropMonster without a compile error.
        Invoke("NextWave", delayOnWave);
    }

    // Update is called once per frame
    void Update()
    {
        if( Input.GetKeyDown(KeyCode.T))
        {
        }
    }

    public void startDropMonster()
    {
        Invoke("NextWave", 4f);
    }

    private void Initialize()
    {
        int iSelected = Data.iSelectedHero();
        currentLevel = 2;
        // Indexes levelProperties.level directly, so a saved level outside that array throws on
        // the lines below.
        currentLevel = PlayerPrefs.GetInt("cur_level", 0);
        win_star = 5;
        arrPosenemy = new bool[trans_enemy.Length];
        win_gold = levelProperties.level[ currentLevel].winGold;
        delayOnWave = levelProperties.level[currentLevel].delayOnWave;
        currentWave = 0;
        waveTotal = levelProperties.level[currentLevel].wave.Length;
        // Sums every wave up front so the label counts kills left in the whole level: waves of 5,
        // 8 and 12 show 25.
        for (int i = 0; i < waveTotal; i++)
        {
            totalMonster += levelProperties.level[currentLevel].wave[i].monsterNumber;
        }
        txt_monster.text = totalMonster.ToString();
        Instantiate(hero[iSelected], new Vector3(0f, -0.4f, 0f), Quaternion.identity);
    }

    public void addTotalMonster(int n_total)
    {
        // Raises only the count the current wave waits on; the level-wide label total is
        // unchanged.
        monsterLeft += n_total;
    }

    public void MonsterDead()
    {
        StartCoroutine(_monsterDead());
    }

    private IEnumerator _monsterDead()
    {
        // Both counters stop at zero, so extra death reports cannot push them negative.
        if( totalMonster > 0) {
            totalMonster--;
            txt_monster.text = totalMonster.ToString();
        }
        if( monsterLeft > 0) {
            monsterLeft -= 1;
        }

        // currentWave has already been advanced by NextWave. With 3 waves, clearing wave 1 or 2
        // starts the next one, the banner comes before wave 3, and clearing wave 3 (3 < 3 false)
        // leads to Victory.
        if (monsterLeft == 0)
        {
            if (currentWave < waveTotal)
            {
                // Before the last wave, the banner shows 0.5 s after the kill for 2 s. delayOnWave
                // grows by 1.7 s, which also lengthens the wait below.
                if (currentWave + 1 == waveTotal)
                {
                    isFinalWave = true;
					delayOnWave += 1.7f;
                    yield return new WaitForSeconds(0.5f);
                    img_final_wave.SetActive(true);
                    GM_Sound.ins.PlaySound("effect", 3);
                    yield return new WaitForSeconds(2f);
                    img_final_wave.SetActive(false);
                }
                yield return new WaitForSeconds(delayOnWave);
                NextWave();
            }
            else
            {
                yield return new WaitForSeconds(1.5f);
                PopupGame.ins.Victory();
            }
        }
    }

    void disableFinalWave()
    {
        Destroy(img_final_wave);
    }

    public void NextWave()
    {
        // Does nothing while the current wave still has counted monsters alive.
        if (monsterLeft > 0)
        {
            return;
        }
        currentWave++;

        // currentWave is 1-based; the spawn coroutine reads wave[currentWave - 1]. Calls after the
        // last wave still increment but spawn nothing.
        if (currentWave <= waveTotal)
        {
            StartCoroutine(_spawnMonsterOnWave());
        }
    }

    void SpawnMonster(GameObject monster)
    {
        int index = iPosEnemy();
	    SmartPool.Spawn (monster, trans_enemy [index].position, Quaternion.identity);
    }


    private IEnumerator _spawnMonsterOnWave()
    {
        int monsterIndex = -1;
		int i_start = 0;
        // monsterLeft gets the full count before the first spawn, so deaths during the spawn
        // delays cannot end the wave early.
        int currentWaveMonsterCount = monsterLeft = levelProperties.level[currentLevel].wave[currentWave - 1].monsterNumber;

        int[] arrMonster = getArrMonster(levelProperties.level[currentLevel].wave[currentWave - 1].strMonster);

        while (currentWaveMonsterCount > 0)
        {
            currentWaveMonsterCount--;
            // With no fixed prefab, monsters come from the level's monster list in the order given
            // by strMonster, cycling.
            if( levelProperties.level[currentLevel].wave[currentWave - 1].monsterPrefab == null) {
                // With "0,2" and 5 monsters, the types spawned are 0,2,0,2,0. In the final wave
                // i_start becomes 1 after the first spawn, so wraps restart at the second entry:
                // "0,1,2" gives 0,1,2,1,2.
                monsterIndex = (monsterIndex+1) < arrMonster.Length ? (monsterIndex + 1) : i_start;
				if (isFinalWave) {
					isFinalWave = false;
					i_start = 1;
				}

                SpawnMonster(levelProperties.level[currentLevel].monster[arrMonster[monsterIndex]]);
            } else {
                SpawnMonster(levelProperties.level[currentLevel].wave[currentWave - 1].monsterPrefab);
            }
			curMonster++;
			yield return new WaitForSeconds (levelProperties.level[currentLevel].wave[currentWave - 1].delayTimeSpawn);
        }
    }

    /// <summary>
    /// An empty string yields {0}, the level's first monster. Otherwise every comma-separated entry
    /// must parse as an int or int.Parse throws; "1,3" gives {1, 3}.
    /// </summary>
    private int[] getArrMonster(string str)
    {
        if (str == string.Empty)
        {
            return new int[1];
        }
        string[] stringArray = str.Split(',');
        return System.Array.ConvertAll<string, int>(stringArray, int.Parse);
    }
	


    public void Defeat()
    {
        // isDefeat latches, so repeated calls open the popup only once.
        if (!isDefeat)
        {
            isDefeat = true;
            PopupGame.ins.Defeat();
        }
    }

    public int WinStar()
    {
        return win_star;
    }

    public int WinGold()
    {
        return win_gold;
    }

    private int iPosEnemy()
    {
        // The int overload excludes the upper bound, so the index is valid whenever trans_enemy is
        // non-empty.
        return Random.Range(0, trans_enemy.Length);
    }

    void resetPosEnemy()
    {
        for (int i = 0; i < trans_enemy.Length; i++)
        {
            arrPosenemy[i] = false;
        }
    }
}
