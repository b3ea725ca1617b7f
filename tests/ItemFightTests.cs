/*
 * Drives fights in the Game scene through the Fight base. Each test seeds saved slot prefs with
 * Start, then issues timed clicks and waits with Do, and checks the hero's skin and animation,
 * monster health and pooled effect clones. The three helpers read the state the assertions
 * compare: the hero's Spine skin, the text on a monster's health bar, and the scene objects
 * spawned from a named prefab, found by the "(Clone)" suffix Unity appends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemFightTests : Fight
{
    static string Skin => Hero.hero.GetComponent<Spine.Unity.SkeletonAnimator>().skeleton.Skin;
    static string Health(Monster m) => m.bar_health.GetComponentInChildren<Text>().text;
    static GameObject[] Clones(string name) => Engine.SceneObjects.Where(g => g.name == name + "(Clone)").ToArray();

    [Fact]
    public void WeaponsChangeSkinAddDamageFlyRunOutAndCoolDown()
    {
        // Weapon ids 0 and 1 are saved in slots 0 and 1; Start stores lv as level + 1, here 2,
        // then goes through Select to the fight.
        Start(1, ("wp_use_0", 0), ("wp_use_1", 1));
        Do("wait 0.1", "click bt_wp_slot_0");
        Assert.Equal(("1h_wp1", "1h_wp_stand"), (Skin, Anim(Hero.gameObject)));
        // The slot button stays disabled while its weapon is in use; the last assertion checks
        // that it is enabled again after the cooldown.
        Assert.False(Find("bt_wp_slot_0").GetComponent<Button>().enabled);
        Assert.True(Punch());
        Do("wait 0.3", "click bt_wp_slot_1");
        var brute = Monsters.Single();
        // The slot 0 weapon's punch leaves the brute at 4, and picking slot 1 switches to the
        // thrown skin.
        Assert.Equal(("4", "thrown_wp1"), (Health(brute), Skin));
        // Turning toward the brute throws the weapon; the 0.12 s wait lets the weapon_2 clone
        // appear before it is looked up.
        Do(X(brute) > X(Hero) ? "click bt_right" : "click bt_left", "wait 0.12");
        var thrown = Clones("weapon_2").Single();
        Do("wait 0.5");
        Assert.Equal("1", Health(brute));
        // The throw takes health from 4 to 1, and the clone is deactivated once it has hit.
        Assert.False(thrown.activeSelf);
        Do(X(brute) > X(Hero) ? "click bt_left" : "click bt_right", "wait 0.12");
        // A second throw reuses the same pooled clone instead of creating another, so Single still
        // finds exactly one.
        Assert.Same(thrown, Clones("weapon_2").Single());
        Do("wait 1.5");
        Assert.False(thrown.activeSelf);
        // The remaining clicks use up the thrown weapon, and the hero falls back to the default
        // skin and stand.
        Do("click bt_left", "wait 0.3", "click bt_left", "wait 0.3");
        Assert.Equal(("default", "stand"), (Skin, Anim(Hero.gameObject)));
        Do("wait 2");
        Assert.True(Find("bt_wp_slot_0").GetComponent<Button>().enabled);
    }

    [Fact]
    public void BuffsStrikeSlowAndHealThenAreUsedUp()
    {
        Start(1, ("buff_use_0", 0), ("buff_use_1", 1), ("buff_use_2", 2), ("buff_2", 1));
        Do("wait 3");
        var brute = Monsters.Single();
        Do(X(brute) > X(Hero) ? "click bt_right" : "click bt_left", "click bt_buff_slot_2", "wait 0.2");
        Assert.Equal("5", Health(brute));
        Assert.InRange(X(Clones("eff_thunder").Single().transform) - X(brute), -0.3f, 0.3f);
        Assert.Equal((-1, 0), (Pref("buff_use_2"), Pref("buff_2")));
        Do("click bt_buff_slot_1");
        Assert.Equal(1.5f / 4, brute.speed);
        Do("wait 5");
        Assert.Equal(1.5f, brute.speed);
        for (int i = 0; i < 500 && Hero._getHealth() == 1f; i++) Engine.Frame();
        Do("click bt_buff_slot_0");
        Assert.Equal(1f, Find("health_bar").GetComponent<Image>().fillAmount, 3);
        Assert.Contains("sound: heal", Said());
        Assert.Equal((-1, -1, -1), (Pref("buff_use_0"), Pref("buff_use_1"), Pref("buff_use_2")));
    }

    [Fact]
    public void EffectsGoBackToThePoolAfterTheirTimeOrAnimation()
    {
        Start(1, ("buff_use_0", 2));
        Do("wait 0.1", "click bt_buff_slot_0");
        var thunder = Clones("eff_thunder");
        Assert.Equal(2, thunder.Count(g => g.activeSelf));
        Do("wait 0.6");
        Assert.DoesNotContain(thunder, g => g.activeSelf);
        Assert.True(Punch(true));
        Do("wait 0.15");
        var hit = Clones("eff_hit").Single();
        var perfect = Clones("eff_perfect").Single();
        Do("wait 0.3");
        Assert.False(hit.activeSelf);
        Assert.True(perfect.activeSelf);
        Do("wait 0.2");
        Assert.False(perfect.activeSelf);
        Assert.True(Punch(true));
        Do("wait 0.15");
        Assert.Same(hit, Clones("eff_hit").Single());
    }
}
