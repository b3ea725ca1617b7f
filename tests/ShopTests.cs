/*
 * Drives the Shop and Item scenes with a seeded coin pref. The tests cover buying and selecting
 * heroes, buying and equipping weapons and buffs into slots, slot rotation when all are full, and
 * the C key count-up. Purchases write prefs at once, and the later load Game steps check that the
 * saved hero and slots carry into the fight.
 */
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
    [Fact]
    public void HeroesAreBoughtWhenTheCoinsSufficeThenSelectedForTheFight()
    {
        PlayerPrefs.SetInt("coin", 1500);
        // Picking hero 1 shows its model and its 1000 price, with the buy sprite.
        Do("load Shop", "click bt_hero_1");
        Assert.True(Shown("hero_1") && !Shown("hero_0"));
        Assert.Equal(("1000", "bt_buy", "hero_icon_1_selected"), (Text("txt_price"), Sprite("bt_buy_hero"), Sprite("bt_hero_1")));
        // Buying takes 1000 of the 1500 and saves hero_1 as 1.
        Do("click bt_buy_hero");
        Assert.Equal((500, "500", "bt_owned", 1), (Pref("coin"), Text("txt_coin"), Sprite("bt_buy_hero"), Pref("hero_1")));
        // Hero 2 costs 5000, more than the 500 left, so coins are unchanged and hero_2 stays unset
        // (-99).
        Do("click bt_hero_2", "click bt_buy_hero");
        Assert.Equal((500, "5000", -99), (Pref("coin"), Text("txt_price"), Pref("hero_2")));
        // Clicking buy on an owned hero selects it and saves select_hero.
        Do("click bt_hero_1", "click bt_buy_hero");
        Assert.Equal((1, "bt_selected"), (Pref("select_hero"), Sprite("bt_buy_hero")));
        Do("click bt_buy_hero", "click bt_back");
        Assert.Equal("Home", Engine.Scene);
        Do("load Game");
        Assert.Equal("hero_1(Clone)", GameObject.FindGameObjectWithTag("hero").name);
    }

    [Fact]
    public void ItemsAreBoughtEquippedIntoSlotsAndEmptiedForTheFight()
    {
        PlayerPrefs.SetInt("coin", 400);
        // With 400 coins, weapon 0 and buff 3 are bought and the balance reaches 0, so buff 2
        // stays locked.
        Do("load Item", "click bt_wp_0", "click bt_buff_3", "click bt_buff_2");
        Assert.Equal((0, "wp_0", "bt_equip", 1, 1), (Pref("coin"), Sprite("wp_icon_0"), Sprite("bt_wp_0"), Pref("wp_0"), Pref("buff_3")));
        Assert.False(Shown("wp_price_0"));
        Assert.Equal((-99, "buff_2_locked"), (Pref("buff_2"), Sprite("buff_icon_2")));
        // A second click on an owned item equips it into a free slot and saves its id.
        Do("click bt_wp_0", "click bt_buff_3");
        Assert.Equal(("wp_0_slot", "bt_equipped", 0, 3), (Sprite("bt_wp_use_0"), Sprite("bt_wp_0"), Pref("wp_use_0"), Pref("buff_use_0")));
        // Clicking a filled slot empties it, saves -1 and turns the item button back to equip.
        Do("click bt_wp_use_0");
        Assert.Equal(("slot_empty", "bt_equip", -1), (Sprite("bt_wp_use_0"), Sprite("bt_wp_0"), Pref("wp_use_0")));
        // Slots survive a reload of Item and show up on the Game scene's slot buttons.
        Do("click bt_back", "load Item");
        Assert.Equal(("slot_empty", "buff_3_slot"), (Sprite("bt_wp_use_0"), Sprite("bt_buff_use_0")));
        Do("load Game", "wait 0.1");
        Assert.Equal(("slot_empty", "buff_3_slot"), (Sprite("bt_wp_slot_0"), Sprite("bt_buff_slot_0")));
    }

    [Fact]
    public void AFullSetOfSlotsRotatesFromTheLastUsed()
    {
        // Weapons 0 to 2 fill slots 0 to 2. Weapon 3 then replaces slot 0, the slot after the last
        // one used.
        for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("wp_" + i, 1);
        Do("load Item", "click bt_wp_0", "click bt_wp_1", "click bt_wp_2", "click bt_wp_3");
        Assert.Equal((3, 1, 2), (Pref("wp_use_0"), Pref("wp_use_1"), Pref("wp_use_2")));
        Assert.Equal(("bt_equip", "bt_equipped"), (Sprite("bt_wp_0"), Sprite("bt_wp_3")));
        // Rotation carries on: weapon 0 now replaces slot 1.
        Do("click bt_wp_0");
        Assert.Equal((3, 0, 2), (Pref("wp_use_0"), Pref("wp_use_1"), Pref("wp_use_2")));
        // After slot 2 is emptied, weapon 1 goes into it.
        Do("click bt_wp_use_2", "click bt_wp_1");
        Assert.Equal((3, 0, 1), (Pref("wp_use_0"), Pref("wp_use_1"), Pref("wp_use_2")));
    }

    [Fact]
    public void CCountsUpFromTheBalanceShownAndPurchasesTakeAndSave()
    {
        Do("load Item");
        Assert.Equal("10", Text("txt_coin"));
        // C adds one coin at once and counts on to 20 over 0.3 s; buying skill 0 takes 5 and saves
        // 15.
        Do("press C");
        Assert.Equal("11", Text("txt_coin"));
        Do("wait 0.3");
        Assert.Equal("20", Text("txt_coin"));
        Do("click bt_skill_0");
        Assert.Equal(("15", 15), (Text("txt_coin"), Pref("coin")));
        // A second C counts from the shown 15, and saveCoin then stores the displayed 25.
        Do("press C");
        Assert.Equal("16", Text("txt_coin"));
        Do("wait 0.3", "send GM_Coin saveCoin");
        Assert.Equal(("25", 25), (Text("txt_coin"), Pref("coin")));
    }
}
