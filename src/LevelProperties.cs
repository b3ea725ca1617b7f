/*
 * Asset holding a list of levels, each with a wave delay, a gold reward, waves and monster
 * prefabs. Each wave gives a count, a spawn delay, a prefab, a name string and a drop flag.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName="Level Properties")]
public class LevelProperties: ScriptableObject
{
    [System.Serializable]
    public struct Level
    {
        public int delayOnWave;
        public int winGold;

        public Wave[] wave;

        public GameObject[] monster;
    }

    [System.Serializable]
    public struct Wave
    {
        public int monsterNumber;

        public float delayTimeSpawn;
        
        public GameObject monsterPrefab;
        
        public string strMonster;

        public bool isDrop;
        
    }

    public List<Level> level;

}
