/*
 * Asset listing weapon attributes: an icon, maxAttack, damage and cooldown for each entry.
 */
using UnityEngine;

[CreateAssetMenu(menuName="Weapon Collection")]
public class WeaponCollection : ScriptableObject
{
    [System.Serializable]
    public struct Attribute
    {
        public Sprite icon;

        public int maxAttack;

        public int damage;

        public float cooldown;
    }

    public Attribute[] attribute;
}
