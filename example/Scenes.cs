// The scenes that Unity would load, built in code: the objects the scripts look up or are given
// in the Inspector, with the buttons wired as the scene wires them. Sprites, sound clips and
// animation clips are blank placeholders with a name.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public const int Levels = 60;

    /// <summary>
    /// These names are what Program's load command and the scripts' SceneManager calls use; an
    /// unknown name throws KeyNotFoundException in Engine.LoadScene. Each builder runs while
    /// Engine.LoadScene counts itself as loading, so nothing built is live and no Awake runs until
    /// the builder returns and every new root is activated; fields set after AddComponent are
    /// therefore in place when Awake reads them.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Loading", Loading);
        Engine.AddScene("Home", Home);
        Engine.AddScene("Select", Select);
        Engine.AddScene("Shop", Shop);
        Engine.AddScene("Item", Item);
        Engine.AddScene("Game", Game);
        Engine.AddScene("Drag", Drag);
    }

    static void Loading()
    {
        Add<AdsManager>(Obj("AdsManager"));
        var canvas = Obj("Canvas");
        var gm = Add<GM_Loading>(Obj("GM_Loading"));
        var bar = Img("fill_bar", canvas, "bar");
        bar.fillAmount = 0f;
        // GM_Loading keeps these as private serialized fields, so Set writes them by reflection;
        // the bar starts at fill 0, which Show prints as fill=0.00 until the bar reaches 1.
        Set(gm, "loading", true);
        Set(gm, "fillBar", bar);
        Set(gm, "txt_level", Txt("txt_percent", canvas));
        Set(gm, "loadingTime", 2f);
    }

    static void Home()
    {
        // Home is the only scene whose sound object gets isHome true, and the only one that wires
        // a sound button to it.
        var sound = Sound(true);
        var gm = Add<GM_Home>(Obj("GM_Home"));
        var canvas = Obj("Canvas");
        // Arguments the Inspector would store on each button are passed through lambdas: bt_shop
        // and bt_item both call btShop, each with the scene it opens.
        Btn("bt_play", canvas, "bt_play", () => gm.btPlay("Select"));
        Btn("bt_shop", canvas, "bt_shop", () => gm.btShop("Shop"));
        Btn("bt_item", canvas, "bt_item", () => gm.btShop("Item"));
        Btn("bt_rate", canvas, "bt_rate", gm.btRate);
        sound.btSound = Btn("bt_sound", canvas, "sound_on", sound.clickBtSound);
        // Both popups start inactive; bt_no and bt_quit are children of the quit popup, so they
        // stay hidden and cannot be clicked until it is shown.
        gm.bg_popup = Img("bg_popup", canvas, "bg_popup", false).gameObject;
        gm.popup_quit = Img("popup_quit", canvas, "popup_quit", false).gameObject;
        gm.popup_quit.transform.localScale = Vector3.zero;
        Btn("bt_no", gm.popup_quit, "bt_no", gm.btNo);
        Btn("bt_quit", gm.popup_quit, "bt_quit", gm.btQuit);
    }

    static void Select()
    {
        Sound(false);
        var gm = Add<GM_Select>(Obj("GM_Select"));
        var canvas = Obj("Canvas");
        gm.sp_bg_unblock = Sp("level_open");
        gm.sp_bg_select = Sp("level_selected");
        gm.sp_star = Sp("star");
        gm.bt_level = new Button[Levels];
        // The loop builds 60 level buttons, named from 1 while indexes start at 0, so bt_level_1
        // selects level 0.
        for (int i = 0; i < Levels; i++)
        {
            // level copies i so each lambda keeps its own index; capturing i itself would make
            // every button call btSelect(60) once the loop ends.
            int level = i;
            gm.bt_level[i] = Btn("bt_level_" + (i + 1), canvas, "level_locked", () => gm.btSelect(level));
            // Every level button starts disabled with the locked sprite, which Show marks with
            // (disabled).
            gm.bt_level[i].enabled = false;
            // Each button holds a hidden label, and each label holds five hidden star images,
            // star_0 to star_4.
            var label = Txt("txt_level_" + (i + 1), gm.bt_level[i].gameObject, "", false);
            for (int j = 0; j < 5; j++) Img("star_" + j, label.gameObject, "star_empty", false);
        }
        Btn("bt_play", canvas, "bt_play", gm.btPlay);
        Btn("bt_back", canvas, "bt_back", gm.btBack);
    }

    static void Shop()
    {
        Sound(false);
        var canvas = Obj("Canvas");
        Coin(canvas);
        var shop = Add<BuyHero>(Obj("BuyHero"));
        // Select's lambda parameter i is a fresh variable per element, so each bt_hero_N calls
        // btChoseHero(N) without the copy the Select scene needs.
        shop.hero = Enumerable.Range(0, 5).Select(i => Obj("hero_" + i, canvas, active: false)).ToArray();
        shop.bt_hero = Enumerable.Range(0, 5).Select(i => Btn("bt_hero_" + i, canvas, "hero_icon_" + i, () => shop.btChoseHero(i))).ToArray();
        // Sps gives hero_icon_0 to hero_icon_4 and their _selected versions, index for index with
        // the hero buttons.
        shop.sp_hero = Sps("hero_icon_{0}", 5);
        shop.sp_select_hero = Sps("hero_icon_{0}_selected", 5);
        shop.bt_buyHero = Btn("bt_buy_hero", canvas, "bt_buy", shop.btBuyHero);
        Txt("txt_price", shop.bt_buyHero.gameObject);
        // The three buy-button sprites go in the order buy, owned, selected, at indexes 0, 1 and
        // 2.
        shop.sp_buyHero = new[] { Sp("bt_buy"), Sp("bt_owned"), Sp("bt_selected") };
        Btn("bt_back", canvas, "bt_back", shop.btBack);
    }

    static void Item()
    {
        Sound(false);
        var canvas = Obj("Canvas");
        Coin(canvas);
        var gm = Add<GM_BuyItem>(Obj("GM_BuyItem"));
        Btn("bt_back", canvas, "bt_back", gm.btBack);
        // Three BuyItem panels, each with its own typeItem: four weapons, four buffs and three
        // skills.
        Panel(canvas, TypeItem.Weapon, "wp", 4);
        Panel(canvas, TypeItem.Buff, "buff", 4);
        Panel(canvas, TypeItem.Skill, "skill", 3);
    }

    // A BuyItem panel: a card per item (icon, then the buy button with its price) and three slots.
    static void Panel(GameObject canvas, TypeItem type, string kind, int items)
    {
        // The BuyItem script sits on the panel itself, so its cards and use slots are the panel's
        // children.
        var panel = Obj("panel_" + kind, canvas);
        var shop = Add<BuyItem>(panel);
        shop.typeItem = type;
        shop.list_item = Enumerable.Range(0, items).Select(i =>
        {
            // Cards are named like wp_card_2; the icon gets no sprite, and the price Text is a
            // child of the buy button.
            var card = Obj($"{kind}_card_{i}", panel);
            Img($"{kind}_icon_{i}", card, null);
            Txt($"{kind}_price_{i}", Btn($"bt_{kind}_{i}", card, "bt_buy").gameObject);
            return card;
        }).ToArray();
        // Locked and unlocked icon sprites for each item, for example wp_0_locked and wp_0 for
        // item 0.
        shop.sp_item = Sps(kind + "_{0}_locked", items);
        shop.sp_unlock_item = Sps(kind + "_{0}", items);
        shop.sp_bt_equip = new[] { Sp("bt_equip"), Sp("bt_equipped") };
        // Every panel gets three use slots whatever its item count, named like bt_skill_use_2,
        // while sp_use_item holds one sprite per item, so slots and items are indexed separately.
        shop.bt_use_item = Enumerable.Range(0, 3).Select(j => Btn($"bt_{kind}_use_{j}", panel, "slot_empty")).ToArray();
        shop.sp_use_item = Sps(kind + "_{0}_slot", items);
        shop.sp_lock_use_item = Sp("slot_empty");
    }

    static void Game()
    {
        Sound(false);
        var canvas = Obj("Canvas");
        var popup = Add<PopupGame>(Obj("PopupGame"));
        popup.popup_victory = Img("popup_victory", canvas, "victory", false).gameObject;
        popup.popup_defeat = Img("popup_defeat", canvas, "defeat", false).gameObject;

        // Effect prefabs are flagged by Engine.Prefab, so they never run or show themselves and
        // serve only as sources for copies.
        var hit = Prefab("eff_hit");
        Add<Disable_Particle>(hit).time = 0.3f;
        var thunder = Prefab("eff_thunder");
        // lifeTime is private, so Set is needed; ParticleDestruct and Check_Sound share the
        // thunder prefab.
        Set(Add<ParticleDestruct>(thunder), "lifeTime", 0.6f);
        Add<Check_Sound>(thunder).clip = Clip("thunder");
        var perfect = Prefab("eff_perfect");
        // A 0.5 s clip that does not loop, whose only event, DisableObj, falls at its very end.
        Add<Animator>(perfect).clips.Add(Anim("play", 0.5f, false, (0.5f, "DisableObj", null)));
        Add<Disable_Animation>(perfect);
        // Bullet prefabs are also registered in Resources under their names (weapon_2, perfect_0
        // to perfect_3) for scripts that load them by path; all share the hit effect.
        Bullet("weapon_2", hit, false);
        for (int k = 0; k < 4; k++) Bullet("perfect_" + k, hit, true);

        var map = Add<GM_Map>(Obj("GM_Map"));
        // Five hero prefabs, hero_0 to hero_4, all sharing the same hit and thunder prefabs.
        map.hero = Enumerable.Range(0, 5).Select(i => Hero(i, hit, thunder)).ToArray();
        // Two spawn points, 7 units to either side of the origin and slightly below it.
        map.trans_enemy = new[] { Obj("spawn_left", null, -7f, -0.4f).transform, Obj("spawn_right", null, 7f, -0.4f).transform };
        // Three monster prefabs in a fixed order: grunt (health 3, flash), brute (health 6) and
        // armed (health 2, weapon); every level's monster field is this same array.
        var monsters = new[] { Monster("grunt", 3, 0, true, false, hit), Monster("brute", 6, 1, false, false, hit), Monster("armed", 2, 2, false, true, hit) };
        map.levelProperties = new LevelProperties { level = new List<LevelProperties.Level>() };
        // Level 0 has two waves, and every later level has three that each grow by one monster
        // every ten levels: level 25 gives waves of 3, 4 and 7 and winGold 1000 + 100 × 25 = 3500.
        for (int i = 0; i < Levels; i++)
            map.levelProperties.level.Add(new LevelProperties.Level
            {
                delayOnWave = 2,
                winGold = 1000 + 100 * i,
                monster = monsters,
                wave = i == 0 ? new[] { Wave(2, "0"), Wave(1, "2") }
                    : new[] { Wave(1 + i / 10, "", monsters[1]), Wave(2 + i / 10, "0,2"), Wave(5 + i / 10, "0,1,2") },
            });
        map.img_final_wave = Img("img_final_wave", canvas, "final_wave", false).gameObject;
        map.txt_monster = Txt("txt_monster", canvas);

        var ui = Add<Hero_UI>(Obj("Hero_UI"));
        ui.health_bar = Img("health_bar", canvas, "health");
        // The punch bar array puts right first, then left.
        ui.img_bar_punch = new[] { Img("punch_right", canvas, "right_ready"), Img("punch_left", canvas, "left_ready") };
        // Three slot buttons per kind, named like bt_wp_slot_0 to bt_wp_slot_2, each with a hidden
        // cooldown image.
        ui.btWeapon = Slots("bt_wp_slot_", canvas);
        ui.btBuff = Slots("bt_buff_slot_", canvas);
        ui.btSkill = Slots("bt_skill_slot_", canvas);
        ui.img_perfect = Enumerable.Range(0, 4).Select(k => Img("img_perfect_" + k, canvas, "perfect_off")).ToArray();
        ui.sp_weapon = Sps("wp_{0}_slot", 4);
        ui.sp_buff = Sps("buff_{0}_slot", 4);
        ui.sp_skill = Sps("skill_{0}_slot", 3);
        ui.sp_perfect = new[] { Sp("perfect_off"), Sp("perfect_on") };
        ui.sp_left_punch = new[] { Sp("left_in_range"), Sp("left_ready"), Sp("left_missed") };
        ui.sp_right_punch = new[] { Sp("right_in_range"), Sp("right_ready"), Sp("right_missed") };
        ui.eff_perfect = perfect;
        // Four weapon entries, k from 0 to 3: maxAttack 3 to 6, damage 1 to 4 and cooldown 5 to 8
        // s.
        ui.weaponCollection = new WeaponCollection
        {
            attribute = Enumerable.Range(0, 4).Select(k => new WeaponCollection.Attribute { maxAttack = 3 + k, damage = 1 + k, cooldown = 5f + k }).ToArray(),
        };
        // The left punch passes -1 and the right passes 1.
        Btn("bt_left", canvas, "bt_left", () => ui.Punch(-1));
        Btn("bt_right", canvas, "bt_right", () => ui.Punch(1));

        var floating = Add<FloatingTextController>(Obj("FloatingTextController"));
        floating.canvas = canvas;
        floating.trans_txt = Obj("trans_txt", canvas, 0f, 2f).transform;
        // The popup text prefab holds the Text, a one-second float_up clip and FloatingText, whose
        // animator points at the prefab's own Animator; Engine.Instantiate remaps that reference,
        // so each copy drives its own Animator.
        floating.popupText = Prefab("floating_text");
        Add<Text>(floating.popupText);
        var clip = Add<Animator>(floating.popupText);
        clip.clips.Add(Anim("float_up", 1f, false));
        Add<FloatingText>(floating.popupText).animator = clip;

        // The camera is built last, and CameraFollow gets a speed of 0.3.
        var cam = Camera();
        cam.AddComponent<CameraFollow>().speed = 0.3f;
    }

    /// <summary>
    /// Engine.Drag needs Camera.main to turn positions into screen points and finds the object only
    /// through an enabled BoxCollider2D, so the box, placed at (1, 1), carries one next to
    /// DraggableTransform.
    /// </summary>
    static void Drag()
    {
        Camera();
        var box = Obj("box", null, 1f, 1f);
        Add<BoxCollider2D>(box);
        Add<DraggableTransform>(box);
    }

    static GameObject Camera()
    {
        var cam = Obj("Main Camera");
        // The MainCamera tag is what Camera.main looks for in Unity, and Show prints the x of
        // objects with this tag; z = -10 keeps objects at z = 0 in front of the camera.
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 0f, -10f);
        Add<Camera>(cam);
        return cam;
    }

    static GM_Sound Sound(bool isHome)
    {
        // All three AudioSources sit on one object; clips are named player_0 to player_12, enemy_0
        // to enemy_6, effect_0 to effect_6 and one bg_0, and sp_bt_sound holds off, then on.
        var g = Obj("GM_Sound");
        var sound = Add<GM_Sound>(g);
        sound.isHome = isHome;
        sound.bg_music = Add<AudioSource>(g);
        sound.sound_eff = Add<AudioSource>(g);
        sound.sound_loop = Add<AudioSource>(g);
        sound.sp_bt_sound = new[] { Sp("sound_off"), Sp("sound_on") };
        sound.player = Clips("player", 13);
        sound.enemy = Clips("enemy", 7);
        sound.effect = Clips("effect", 7);
        sound.bg = Clips("bg", 1);
        return sound;
    }

    /// <summary>
    /// The coin display used by Shop and Item; GM_Coin lives on its own root object.
    /// </summary>
    static void Coin(GameObject canvas) => Add<GM_Coin>(Obj("GM_Coin")).txt_coin = Txt("txt_coin", canvas);

    static Button[] Slots(string name, GameObject canvas) => Enumerable.Range(0, 3).Select(j =>
    {
        // The slot button's image starts as an empty slot, with its cooldown overlay as an
        // inactive child.
        var slot = Btn(name + j, canvas, "slot_empty");
        Img("cooldown", slot.gameObject, "cooldown", false);
        return slot;
    }).ToArray();

    static void Bullet(string name, GameObject hit, bool pierce)
    {
        // Each bullet prefab gets a SpriteRenderer, so a spawned copy takes part in the frame's
        // camera check and can receive OnBecameInvisible.
        var g = Prefab(name);
        Add<SpriteRenderer>(g);
        var bullet = Add<Bullet>(g);
        bullet.speed = 8f;
        bullet.isDestroy = pierce;
        bullet.eff_bullet = hit;
        UnityEngine.Resources.Add(name, g);
    }

    static GameObject Hero(int i, GameObject hit, GameObject thunder)
    {
        // Hero prefab i gets tag and layer hero, a 0.6 by 1.6 collider, health 100 + 25i and
        // damage 1 + i, so hero_4 has 200 health and 5 damage.
        var g = Prefab("hero_" + i);
        g.tag = "hero";
        g.layer = LayerMask.NameToLayer("hero");
        Add<BoxCollider2D>(g).size = new Vector2(0.6f, 1.6f);
        var hero = Add<Hero>(g);
        hero.health = 100 + 25 * i;
        hero.attackRange = 1.5f;
        hero.attackDamage = 1 + i;
        // The model child carries the Animator, SkeletonAnimator and BrigdeHero, so clip events
        // land on the model rather than on the Hero object.
        hero.hero = Obj("model", g);
        var animator = Add<Animator>(hero.hero);
        animator.clips.Add(Anim("stand", 1f, true));
        // The clips are a plain stand plus a stand for each weapon kind, atk1 to atk9, one attack
        // per weapon kind, four perfect attacks and a looping die.
        foreach (var kind in new[] { "1h_wp_", "2h_wp_", "thrown_wp_" }) animator.clips.Add(Anim(kind + "stand", 1f, true));
        for (int n = 1; n <= 9; n++) animator.clips.Add(Attack("atk" + n, "Attack"));
        animator.clips.AddRange(new[] { Attack("1h_wp_atk", "Attack"), Attack("2h_wp_atk", "Attack"), Attack("thrown_wp_atk", "Thrown") });
        foreach (var n in new[] { "", "2", "3", "4" }) animator.clips.Add(Attack("perfect_atk" + n, "skillPerfect"));
        animator.clips.Add(Anim("die", 1f, true));
        Add<SkeletonAnimator>(hero.hero);
        Add<BrigdeHero>(hero.hero);
        // Attachment points: the raycast origin at the hero, and the weapon and thrown points 0.3
        // units ahead, the thrown one also 0.2 up.
        hero.raycastOrigin = Obj("origin", g).transform;
        hero.trans_wp = Obj("trans_wp", g, 0.3f).transform;
        hero.trans_thrown = Obj("trans_thrown", g, 0.3f, 0.2f).transform;
        hero.eff_wp = hit;
        hero.eff_thunder = thunder;
        // Shield and heal effects start hidden under the hero; the shield's sound is set to loop.
        hero.eff_shield = Obj("eff_shield", g, active: false);
        var shieldSound = Add<Check_Sound>(hero.eff_shield);
        shieldSound.clip = Clip("shield");
        shieldSound.isLoop = true;
        hero.eff_health = Obj("eff_health", g, active: false);
        Add<Disable_Particle>(hero.eff_health).time = 1f;
        Add<Check_Sound>(hero.eff_health).clip = Clip("heal");
        return g;
    }

    /// <summary>
    /// A 0.3 s attack clip with two events: CallParent with the action name at 0.1 s and CallParent
    /// with AttackAgain at 0.25 s.
    /// </summary>
    static AnimationClip Attack(string name, string action)
        => Anim(name, 0.3f, false, (0.1f, "CallParent", action), (0.25f, "CallParent", "AttackAgain"));

    static GameObject Monster(string name, int health, int mode, bool flash, bool weapon, GameObject hit)
    {
        // Unlike heroes, monster prefabs get a Rigidbody2D; all share speed 1.5, flash speed 6,
        // attack speed 1.5, range 1 and damage 10.
        var g = Prefab(name);
        g.tag = "monster";
        g.layer = LayerMask.NameToLayer("monster");
        Add<BoxCollider2D>(g).size = new Vector2(0.6f, 1.6f);
        Add<Rigidbody2D>(g);
        var m = Add<Monster>(g);
        m.health = health;
        m.modeIndex = mode;
        m.isFlash = flash;
        m.isWeapon = weapon;
        m.speed = 1.5f;
        m.flashSpeed = 6f;
        m.attackSpeed = 1.5f;
        m.attackRange = 1f;
        m.attackDamage = 10;
        m.effAtk = hit;
        m.monster = Obj("model", g);
        var animator = Add<Animator>(m.monster);
        animator.clips.AddRange(new[] { "stand", "move", "idle_1" }.Select(n => Anim(n, 1f, true)));
        // Attack clips call CallParent with Attack halfway through, at 0.3 of 0.6 s; hit clips
        // carry no events, and die clips loop.
        animator.clips.AddRange(new[] { "atk1", "atk2", "atk3" }.Select(n => Anim(n, 0.6f, false, (0.3f, "CallParent", "Attack"))));
        animator.clips.AddRange(new[] { "hit1", "hit2" }.Select(n => Anim(n, 0.5f, false)));
        animator.clips.AddRange(new[] { "die", "die2", "die3" }.Select(n => Anim(n, 1f, true)));
        Add<BrigdeMonster>(m.monster);
        // The health bar sits one unit above the monster, with a Text child.
        m.bar_health = Obj("bar_health", g, 0f, 1f);
        Txt("txt_health", m.bar_health);
        m.raycastOrigin = Obj("origin", g).transform;
        return g;
    }

    /// <summary>
    /// Every wave waits 1.5 s between spawns, and monsterPrefab stays null unless one is given.
    /// </summary>
    static LevelProperties.Wave Wave(int number, string monsters, GameObject prefab = null)
        => new LevelProperties.Wave { monsterNumber = number, delayTimeSpawn = 1.5f, strMonster = monsters, monsterPrefab = prefab };

    // ---- building blocks ----
    static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, bool active = true)
    {
        var g = new GameObject(name);
        // Passing false keeps local values, but the next line sets the world position anyway, as
        // the parent's position plus the offset; trans_txt, for example, ends at (0, 2) under a
        // canvas at the origin.
        g.transform.SetParent(parent?.transform, false);
        g.transform.position = (parent?.transform.position ?? Vector3.zero) + new Vector3(x, y, 0f);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Prefab builds an ordinary object and then flags it, so Engine.Live excludes it: it is never
    /// activated, updated or found by click.
    /// </summary>
    static GameObject Prefab(string name) => Engine.Prefab(Obj(name));

    static T Add<T>(GameObject g) where T : Component, new() => g.AddComponent<T>();

    static Image Img(string name, GameObject parent, string sprite, bool active = true)
    {
        var image = Add<Image>(Obj(name, parent, active: active));
        // A null name gives no sprite, which Show prints as a bare sprite=.
        image.sprite = sprite == null ? null : Sp(sprite);
        return image;
    }

    static Text Txt(string name, GameObject parent, string text = "", bool active = true)
    {
        var t = Add<Text>(Obj(name, parent, active: active));
        t.text = text;
        return t;
    }

    static Button Btn(string name, GameObject parent, string sprite, UnityAction click = null)
    {
        // Every button is an Image showing the sprite plus a Button on the same object; the click
        // action is optional, and without one the button has no listener.
        var button = Add<Button>(Img(name, parent, sprite).gameObject);
        if (click != null) button.onClick.AddListener(click);
        return button;
    }

    static Sprite Sp(string name) => new Sprite { name = name };

    /// <summary>
    /// The format receives the index, so Sps("wp_{0}_slot", 4) gives wp_0_slot to wp_3_slot.
    /// </summary>
    static Sprite[] Sps(string format, int n) => Enumerable.Range(0, n).Select(i => Sp(string.Format(format, i))).ToArray();

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static AudioClip[] Clips(string prefix, int n) => Enumerable.Range(0, n).Select(i => Clip(prefix + "_" + i)).ToArray();

    /// <summary>
    /// Each tuple becomes an AnimationEvent holding its time, the function to call and that
    /// function's string argument; with no tuples the event list is empty.
    /// </summary>
    static AnimationClip Anim(string name, float length, bool loop, params (float time, string function, string arg)[] events)
        => new AnimationClip
        {
            name = name,
            length = length,
            loop = loop,
            events = events.Select(e => new AnimationEvent { time = e.time, functionName = e.function, stringParameter = e.arg }).ToList(),
        };

    // Sets a field as Unity's serializer would, private [SerializeField] ones included.
    static void Set(object target, string field, object value)
        => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
