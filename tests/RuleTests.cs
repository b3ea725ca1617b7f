/*
 * Checks the name tables in Data and the sound-group lookup in GM_Sound. Two fight rules are then
 * driven through Fight: a perfect attack needs bare hands, and the shield and thunder buffs behave
 * as timed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Fight
{
    [Fact]
    public void SkinsAndAnimationsFollowTheWeaponKind()
    {
        Assert.Equal(("default", "thrown_wp1", "1h_wp11"), (Data.nameSkinHero(0), Data.nameSkinHero(2), Data.nameSkinHero(22)));
        // Indices 0 to 22 are valid; 23 runs past the end of the skin lookup.
        Assert.Throws<System.IndexOutOfRangeException>(() => Data.nameSkinHero(23));
        // The attack animation follows the weapon-kind prefix. A name with no known prefix gives
        // "", while default picks one of atk1 to atk9.
        var attacks = new[] { "1h_wp3", "2h_wp1", "thrown_wp2", "stick" }.Select(Data.nameAnimHeroAtk);
        Assert.Equal(new[] { "1h_wp_atk", "2h_wp_atk", "thrown_wp_atk", "" }, attacks);
        Assert.Matches("^atk[1-9]$", Data.nameAnimHeroAtk("default"));
        // Idle names follow the same prefixes, and unknown kinds such as stick fall back to stand.
        var idles = new[] { "default", "1h_wp3", "2h_wp1", "thrown_wp2", "stick" }.Select(Data.nameAnimIdle);
        Assert.Equal(new[] { "stand", "1h_wp_stand", "2h_wp_stand", "thrown_wp_stand", "stand" }, idles);
        Assert.StartsWith("perfect_atk", Data.nameAnimHeroPerfect());
    }

    [Fact]
    public void ClipsAreLookedUpByGroupAndUnknownGroupsPlayTheFirstEffect()
    {
        Do("load Home");
        Said();
        // The calls print, in order, bg_0, effect_0 for the unknown group thunder whatever its
        // index, enemy_3 marked as a loop, and a player clip from 9 to 12 for heroThrown.
        GM_Sound.ins.PlaySound("bg", 0);
        GM_Sound.ins.PlaySound("thunder", 5);
        GM_Sound.ins.LoopSound("enemy", 3);
        GM_Sound.ins.heroThrown();
        Assert.Matches("bg_0 (.|\n)*effect_0 (.|\n)*enemy_3 \\(loop\\)(.|\n)*player_(9|1[0-2]) ", Said());
    }

    [Fact]
    public void APerfectAttackNeedsBareHands()
    {
        Start(1, ("wp_use_0", 0));
        Do("wait 0.1");
        // Four Perfect calls charge the skill. With a weapon equipped the attack still plays
        // 1h_wp_atk, and the charge stays available.
        for (int i = 0; i < 4; i++) Hero_UI.ins.Perfect();
        Do("click bt_wp_slot_0", "click bt_right", "wait 0.05");
        Assert.Equal("1h_wp_atk", Anim(Hero.gameObject));
        Assert.True(Hero_UI.ins.checkSkillPerfect());
    }

    [Fact]
    public void TheShieldBlocksDamageForFourSecondsAndThunderWithNoTargetStrikesTwoSpots()
    {
        Start(1, ("buff_use_0", 3), ("buff_use_1", 2));
        // With no monster in reach, thunder strikes at x -2.5 and -5.
        Do("wait 0.1", "click bt_left", "wait 1", "click bt_buff_slot_1");
        var spots = Engine.SceneObjects.Where(g => g.name == "eff_thunder(Clone)").Select(g => g.transform.position.x);
        Assert.Equal(new[] { -2.5f, -5f }, spots.OrderByDescending(x => x));
        // Frames are stepped, at most 500, until a monster is fighting, so the shield starts while
        // the hero is under attack.
        for (int i = 0; i < 500 && Monsters.All(m => m.state != State.FIGHT); i++) Engine.Frame();
        Do("click bt_buff_slot_0");
        Assert.Contains("sound: shield (loop)", Said());
        // Health stays full through 3.9 s, the shield loop stops just after 4 s, and damage lands
        // within the next 1.5 s.
        Do("wait 3.9");
        Assert.Equal(1f, Hero._getHealth());
        Do("wait 0.2");
        Assert.Contains("sound stopped: shield", Said());
        Do("wait 1.5");
        Assert.True(Hero._getHealth() < 1f);
    }
}
