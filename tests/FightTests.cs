/*
 * Scenario tests that start the fight scene with Start(0) or Start(1) and drive simulated time
 * through the Fight base class. Do runs commands such as "wait 3" or "click bt_right",
 * Engine.Frame steps a single frame, and Text, Sprite, Anim, Shown and Pref read the scene back.
 * The tests cover a won level's saved values, punches and perfect marks, the lockout after a miss,
 * the hero's defeat, a monster's life cycle, dashes, spawn order and how the camera follows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : Fight
{
    [Fact]
    public void WinningALevelKeepsGoldStarsAndTheNextLevel()
    {
        Start(0);
        Do("wait 3");
        Assert.Equal("3", Text("txt_monster"));
        bool banner = false;
        // banner is ORed on each pass because img_final_wave only has to have shown at some point
        // before the victory popup.
        for (int i = 0; i < 40 && !Shown("popup_victory"); i++)
        {
            Punch(seconds: 1f);
            banner |= Shown("img_final_wave");
        }
        Do("wait 2");
        Assert.True(banner);
        Assert.True(Shown("popup_victory"));
        Assert.Equal("0", Text("txt_monster"));
        Assert.Equal((1010, 5, 2), (Pref("coin"), Pref("lv_0"), Pref("lv")));
    }

    [Fact]
    public void PunchesHitKnockBackAndFillThePerfectMarks()
    {
        Start(1);
        Assert.True(Punch(true));
        var brute = Monsters.Single();
        float x = X(brute);
        Do("wait 0.5");
        Assert.Equal("5", brute.bar_health.GetComponentInChildren<UnityEngine.UI.Text>().text);
        Assert.True(System.Math.Abs(X(brute)) > System.Math.Abs(x));
        Assert.Equal("perfect_on", Sprite("img_perfect_0"));
        // After four Punch(true) calls light all four marks, a plain Punch must start perfect_atk,
        // leave a perfect_ object with a Bullet in the scene and turn mark 0 off.
        for (int i = 1; i < 4; i++) Assert.True(Punch(true));
        Do("wait 0.3");
        Assert.Equal("perfect_on", Sprite("img_perfect_3"));
        Assert.True(Punch());
        Do("wait 0.15");
        Assert.StartsWith("perfect_atk", Anim(Hero.gameObject));
        Assert.Contains(Engine.SceneObjects, g => g.name.StartsWith("perfect_") && g.GetComponent<Bullet>());
        Assert.Equal("perfect_off", Sprite("img_perfect_0"));
    }

    [Fact]
    public void AMissLocksPunchingForASecond()
    {
        Start(0);
        // The miss comes at 0 s; the left click at 0.4 s still leaves the hero on stand, and the
        // one at 1.25 s attacks, so the lock ends between those times.
        Do("click bt_right", "wait 0.2");
        Assert.Equal(("right_missed", "left_ready"), (Sprite("punch_right"), Sprite("punch_left")));
        Do("wait 0.2", "click bt_left", "wait 0.05");
        Assert.Equal("stand", Anim(Hero.gameObject));
        Do("wait 0.8", "click bt_left", "wait 0.05");
        Assert.Equal("left_ready", Sprite("punch_left"));
        Assert.StartsWith("atk", Anim(Hero.gameObject));
    }

    [Fact]
    public void MonstersWearTheHeroDownAndStandIdleAtTheDefeat()
    {
        Start(0);
        Do("wait 7");
        Assert.InRange(Find("health_bar").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.1f, 0.95f);
        Assert.False(Shown("popup_defeat"));
        Do("wait 30");
        Assert.Equal(0f, Find("health_bar").GetComponent<UnityEngine.UI.Image>().fillAmount);
        Assert.Equal("die", Anim(Hero.gameObject));
        Assert.All(Monsters, m => Assert.Equal((State.IDLE, "idle_1"), (m.state, Anim(m.gameObject))));
        Assert.True(Shown("popup_defeat"));
    }

    [Fact]
    public void MonstersRunStaggerStopSwingDieAndReturnToThePool()
    {
        Start(1);
        Do("wait 3");
        var brute = Monsters.Single();
        Assert.Equal((State.RUN, "move"), (brute.state, Anim(brute.gameObject)));
        brute.TakeDamage(1, Vector2.zero, Vector2.right, null);
        Do("wait 0.1");
        Assert.StartsWith("hit", Anim(brute.gameObject));
        // Frames step until the hero's health first leaves 1, at 0.9; it is still 0.9 after 1.4 s
        // more and 0.8 at 1.6 s, so the second swing lands between 1.4 s and 1.6 s after the
        // first.
        for (int i = 0; i < 500 && Hero._getHealth() == 1f; i++) Engine.Frame();
        Assert.Equal(State.FIGHT, brute.state);
        Do("wait 1.4");
        Assert.Equal(0.9f, Hero._getHealth(), 3);
        Do("wait 0.2");
        Assert.Equal(0.8f, Hero._getHealth(), 3);
        brute.TakeDamage(10, Vector2.zero, Vector2.right, null);
        Do("wait 0.1");
        Assert.StartsWith("die", Anim(brute.gameObject));
        Do("wait 2");
        Assert.False(brute.gameObject.activeSelf);
        Assert.NotNull(brute.GetComponent<PoolIdentify>());
    }

    [Fact]
    public void DashesComeWhenLowInModeZeroAndEveryFewHitsInModeOne()
    {
        Start(1);
        Do("wait 3");
        var brute = Monsters.Single();
        int hits = 0;
        // The brute must flash after three to five zero-damage hits, while a grunt ignores a
        // zero-damage hit and flashes on a hit of 1.
        for (; brute.state != State.FLASH && hits < 6; hits++) brute.TakeDamage(0, Vector2.zero, Vector2.right, null);
        Assert.InRange(hits, 3, 5);
        Do("wait 0.1");
        Assert.Equal("move", Anim(brute.gameObject));
        brute.TakeDamage(10, Vector2.zero, Vector2.right, null);
        Do("wait 6");
        var grunt = Monsters.First(m => m.name.StartsWith("grunt"));
        grunt.TakeDamage(0, Vector2.zero, Vector2.right, null);
        Assert.NotEqual(State.FLASH, grunt.state);
        grunt.TakeDamage(1, Vector2.zero, Vector2.right, null);
        Assert.Equal(State.FLASH, grunt.state);
    }

    [Fact]
    public void WavesCycleTheirMonstersAndSkipTheFirstAfterTheFinalWaveStarts()
    {
        Start(1);
        string spawned = "";
        for (int i = 0; i < 40 && !Shown("popup_victory"); i++)
        {
            // Each pass records the first letter of every monster alive before the frame and kills
            // it; the order must be b, ga, gbaba, with no victory before eight.
            var alive = Monsters;
            Engine.Frame();
            foreach (var m in alive)
            {
                spawned += m.name[0];
                m.TakeDamage(100, Vector2.zero, Vector2.right, null);
            }
            Assert.False(Shown("popup_victory") && spawned.Length < 8);
            Do("wait 1");
        }
        Assert.Equal("b" + "ga" + "gbaba", spawned);
        Assert.True(Shown("popup_victory"));
    }

    [Fact]
    public void CameraFollowsTheHeroSmoothly()
    {
        Start(0);
        var cam = Camera.main;
        // 0.1 s after the second click the camera trails the hero, between x = 0.05 and 0.01 short
        // of it; two seconds later it has caught up.
        Do("click bt_right", "wait 1.5", "click bt_right", "wait 0.1");
        Assert.InRange(X(cam), 0.05f, X(Hero) - 0.01f);
        Do("wait 2");
        Assert.Equal(X(Hero), X(cam), 2);
    }
}
