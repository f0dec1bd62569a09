// The scenes, built in code as Unity would load them: each script's public fields are set as the scene's
// inspector would set them. Art is missing: skeletons get blank placeholder data with just the animations
// their scripts play, and names and prices of monsters and tools are placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene by making inactive objects, wiring script fields and button callbacks, then
/// waking the ones meant to start active in one pass at the end.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Objects made with active true, in order of creation, waiting for Load; all scenes share this
    /// list and Load empties it.
    /// </summary>
    static readonly List<GameObject> shown = new List<GameObject>();

    // An object stays inactive while the scene is built; Load wakes the ones that start active, in order.
    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // Deactivating first keeps AddComponent from enabling a script while its public fields are
        // still unset, since AddComponent only enables a MonoBehaviour on an object that is active
        // in the hierarchy.
        go.SetActive(false);
        if (active)
        {
            // Only objects that start active are queued; the rest keep active false until a script
            // turns them on.
            shown.Add(go);
        }
        if (parent != null)
        {
            // Parenting also ties activeInHierarchy to the parent, so a child queued here still
            // stays hidden while its parent is off.
            go.transform.SetParent(parent.transform);
        }
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        // The component is added while the object is still inactive, so it stays dormant until
        // Load wakes the object.
        return Make(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var label = Make<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The graphic T gives the button its line in Host.Show (the text for a Text, a bracketed name
    /// for an Image), and the Button beside it is what Host.Click looks up by name.
    /// </summary>
    static T Button<T>(string name, GameObject parent, Action onClick, bool active = true) where T : Component, new()
    {
        var graphic = Make<T>(name, parent, active);
        graphic.gameObject.AddComponent<Button>().onClick = onClick;
        return graphic;
    }

    /// <summary>
    /// Only the animations passed here exist, so a script that sets any other name on the state
    /// gets an ArgumentException from SetAnimation.
    /// </summary>
    static T Skeleton<T>(GameObject go, params Spine.Animation[] animations) where T : SkeletonRenderer, new()
    {
        var skeleton = go.AddComponent<T>();
        skeleton.skeletonDataAsset = new SkeletonDataAsset(animations);
        return skeleton;
    }

    static Spine.Animation[] Animations(params string[] names)
    {
        // Each placeholder animation lasts one second and fires no events.
        return names.Select(name => new Spine.Animation(name, 1f)).ToArray();
    }

    static string[] Numbered(string prefix, int count)
    {
        // Numbered("Tool ", 3) gives "Tool 1", "Tool 2", "Tool 3"; counting starts at 1.
        return Enumerable.Range(1, count).Select(i => prefix + i).ToArray();
    }

    static void Load()
    {
        // Waking in creation order activates a parent before the children made after it; a child
        // whose parent stays inactive only gets its own flag set.
        foreach (var go in shown)
        {
            go.SetActive(true);
        }
        // Clearing keeps the next scene built from waking these objects again.
        shown.Clear();
    }

    /// <summary>The game: menu, dungeon stages, defense, upgrades, tools, shop and rank.</summary>
    public static void Main()
    {
        Engine.Reset();
        var root = Make("Main");
        var main = root.AddComponent<Main>();
        root.AddComponent<check_l>();
        main.main_back = Make("main_back");
        // Index 0, the dungeon backdrop, starts shown; index 1 starts hidden.
        main.back = new[] { Make("DungeonBack"), Make("DefenseBack", null, false) };
        main.ShopCamara = Make("ShopCamara", null, false);
        main.Money = Label("Money", null);

        var menu = Make<Image>("main_ui");
        main.main_ui = menu;
        var m = menu.gameObject;
        var title = Label("Title", m);
        // Each menu entry is a Text with a Button, so its label is also one of the Langs below;
        // Defense and Shop pass true, while DefenseEnd and ShopEnd further down call the same
        // methods with false.
        var dungeon = Button<Text>("Dungeon", m, main.GameReady);
        var defense = Button<Text>("Defense", m, () => main.SkillButton(true));
        var upgrade = Button<Text>("Upgrade", m, main.UPButton);
        var tools = Button<Text>("Tools", m, main.ShopButton);
        var shop = Button<Text>("Shop", m, () => main.InappButton(true));
        var rank = Button<Text>("Rank", m, main.RankButtonClick);
        main.game_ready_view = Make<Image>("game_ready_view", m, false);
        var ready = main.game_ready_view.gameObject;
        main.Monster_name_text = Label("Monster_name_text", ready);
        main.View_stage = Label("View_stage", ready);
        // Pre passes true and Next passes false to the same GmaeStageSelect.
        main.pre_btn = Button<Text>("Pre", ready, () => main.GmaeStageSelect(true));
        main.next_btn = Button<Text>("Next", ready, () => main.GmaeStageSelect(false));
        main.GoButton = Button<Text>("Start", ready, main.GameStart);
        main.No_go = Label("No_go", ready);
        Button<Image>("ReadyEnd", ready, main.GameReadyEnd);
        // Langs holds the title, the six menu buttons' labels and the four texts of the ready
        // view, all Text components made above.
        main.Langs = new[] { title, dungeon, defense, upgrade, tools, shop, rank, main.pre_btn, main.next_btn, main.GoButton, main.No_go };

        // Prefabs sit under an inactive object; a copy made by Instantiate has no parent and wakes.
        var prefabs = Make("Prefabs", null, false);
        var impact = Make("Impact", prefabs);
        var dieEffect = Make("DieEffect", prefabs);
        // Select is lazy, so ToArray makes the three labels once here; enumerating the query again
        // would make new objects each time. Lucky_text alone gets im true and skill_text alone
        // gets skill true; UP_text has both false.
        var texts = new[] { "UP_text", "Lucky_text", "skill_text" }.Select(name =>
        {
            var text = Label(name, prefabs);
            var damage = text.gameObject.AddComponent<DamageText>();
            // my and me point back at the label's own object and Text.
            damage.my = text.gameObject;
            damage.me = text;
            damage.im = name == "Lucky_text";
            damage.skill = name == "skill_text";
            return text.gameObject;
        }).ToArray();
        // Six bullets, "Bullet 1" to "Bullet 6", each an Image with a Rigidbody, a 50 by 50
        // Collider and a BulletController whose impact effect is the shared Impact prefab.
        var bullets = Numbered("Bullet ", 6).Select(name =>
        {
            var bullet = Make<Image>(name, prefabs).gameObject;
            bullet.AddComponent<Rigidbody>();
            bullet.AddComponent<Collider>().size = new Vector3(50, 50, 1);
            bullet.AddComponent<BulletController>().ImpactEffect = impact;
            return bullet;
        }).ToArray();

        var ingame = Make<Image>("ingame_ui", null, false);
        main.ingame_ui = ingame;
        var g = ingame.gameObject;
        var game = g.AddComponent<InGame>();
        // Main and InGame share one player skeleton at x -450, and Eff_Point sits 50 to its right
        // at -400.
        main.player = game.player = Skeleton<SkeletonAnimation>(Make("player", g, true, -450, 0), Animations("Idle", "Attack"));
        game.Eff_Point = Make("Eff_Point", g, true, -400, 0);
        game.Effect_List = bullets;
        game.bun = Make("bun", g, false);
        game.bun0 = Make("bun0", g, false);
        // The clones are queued active but sit under bun and bun0, which start inactive, so they
        // stay hidden until those parents are turned on; they stand 100 above and below the
        // player, each with its own effect point 50 to the right.
        game.player_bun = new[]
        {
            Skeleton<SkeletonAnimation>(Make("Clone 1", game.bun, true, -450, 100), Animations("Idle", "Attack")),
            Skeleton<SkeletonAnimation>(Make("Clone 2", game.bun0, true, -450, -100), Animations("Idle", "Attack"))
        };
        game.Eff_Point_bun = Make("Eff_Point_bun", game.bun, true, -400, 100);
        game.Eff_Point_bun0 = Make("Eff_Point_bun0", game.bun0, true, -400, -100);
        game.Gage = Make<Image>("Gage", g);
        Button<Image>("Touch", g, game.Shot);
        // Three skill slots, each holding a gauge and a hidden NoMp image.
        game.skill_gage = new Image[3];
        game.no_mp = new Image[3];
        var skills = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            // Copying i is needed because a for loop shares one variable: without the copy every
            // lambda would see 3 after the loop and call SkiilButton(3), the potion's index.
            int what = i;
            skills[i] = Button<Image>("Skill" + i, g, () => game.SkiilButton(what));
            game.skill_gage[i] = Make<Image>("SkillGage" + i, skills[i].gameObject);
            game.no_mp[i] = Make<Image>("NoMp" + i, skills[i].gameObject, false);
        }
        // Only slots 1 and 2 get locks and icons, so index 0 of skill_lock and skill_icon belongs
        // to slot 1; slot 0 has neither.
        game.skill_lock = new[] { Make<Image>("Lock1", skills[1].gameObject), Make<Image>("Lock2", skills[2].gameObject) };
        game.skill_icon = new[] { Make<Image>("Icon1", skills[1].gameObject, false), Make<Image>("Icon2", skills[2].gameObject, false) };
        // Index 3 comes right after the three skill slots.
        var potion = Button<Image>("Potion", g, () => game.SkiilButton(3));
        game.Potion_count = Label("Potion_count", potion.gameObject);
        game.tutu = Make<Image>("tutu", g, false);
        Button<Image>("Tutorial", game.tutu.gameObject, game.tutus);
        game.back = Button<Image>("Back", g, main.EndGame);

        // Fifteen monsters, one per stage; stage s sits at index s - 1 of monster and of both name
        // lists.
        main.monster = new GameObject[15];
        main.monster_name = Numbered("요괴 ", 15);
        main.monster_name_en = Numbered("Goblin ", 15);
        // Index 13 is stage 14, whose names replace the numbered placeholders in both lists.
        main.monster_name[13] = "하늘의 병사";
        main.monster_name_en[13] = "Heavenly Soldier";
        for (int stage = 1; stage <= 15; stage++)
        {
            // Monsters start hidden at x 200 and each object takes its English name, so stage 14's
            // object is named Heavenly Soldier.
            var monster = Make(main.monster_name_en[stage - 1], null, false, 200, 0);
            monster.tag = "mon";
            monster.AddComponent<Collider>().size = new Vector3(200, 300, 1);
            var c = monster.AddComponent<chichen>();
            c.what = stage;
            // Stages 8 to 15 set who and play "Idle" and "Hit"; stages 1 to 7 play "01. idle" and
            // "04. hit".
            c.who = stage > 7;
            c.chicken = Skeleton<SkeletonAnimation>(monster, c.who ? Animations("Idle", "Hit") : Animations("01. idle", "04. hit"));
            // HP and reward grow with the square of the stage: stage 3 gives 10 × 9 = 90, stage 15
            // gives 2250.
            c.HP_max = 10 * stage * stage;
            c.getMoney = 10 * stage * stage;
            c.HP_gage = Make<Image>("HP", monster);
            // The damage point sits 150 above the monster's position.
            c.Spone_point = Make("DamagePoint", monster, true, 200, 150);
            // die_effect is the prefab under Prefabs, and die_effect_spone is the monster object
            // itself.
            c.die_effect = dieEffect;
            c.die_effect_spone = monster;
            // Every monster shares the same three text prefabs.
            c.UP_text = texts[0];
            c.Lucky_text = texts[1];
            c.skill_text = texts[2];
            main.monster[stage - 1] = monster;
        }

        main.UPView = Make<Image>("UPView", null, false);
        var u = main.UPView.gameObject;
        // ADUP and Boojuck share the UPView object and wake with it.
        var adup = u.AddComponent<ADUP>();
        adup.player = Skeleton<SkeletonAnimation>(Make("UpPlayer", u), Animations("Idle", "Attack"));
        // Six tool names per language, "Tool 1" to "Tool 6" in the English list.
        adup.name = Numbered("도구 ", 6);
        adup.name_en = Numbered("Tool ", 6);
        adup.Name_text = Label("Name_text", u);
        adup.Stat = Label("Stat", u);
        adup.Price_view = Label("Price_view", u);
        adup.up_textt = Button<Text>("Mastery", u, adup.Up);
        var boojuck = u.AddComponent<Boojuck>();
        // Two title labels and two buttons: CritChance calls up(true) and CritDamage calls
        // up(false).
        boojuck.Lang_t = new[]
        {
            Label("CritChanceTitle", u), Label("CritDamageTitle", u),
            Button<Text>("CritChance", u, () => boojuck.up(true)), Button<Text>("CritDamage", u, () => boojuck.up(false))
        };
        boojuck.spack_per = Label("spack_per", u);
        boojuck.spack_per_price = Label("spack_per_price", u);
        boojuck.spack_ad = Label("spack_ad", u);
        boojuck.spack_ad_price = Label("spack_ad_price", u);
        Button<Image>("UpgradeEnd", u, main.UPEnd);

        main.ShopView = Make<Image>("ShopView", null, false);
        var s = main.ShopView.gameObject;
        var effect = s.AddComponent<EffectUp>();
        // The box starts hidden and knows only "success" and "fail".
        effect.box = Skeleton<SkeletonGraphic>(Make("box", s, false), Animations("success", "fail"));
        effect.Satr = Make<Image>("Star", s, false);
        effect.name_str = Numbered("도구 ", 6);
        effect.name_str_en = Numbered("Tool ", 6);
        // One prefix per tool, in the order of name_str; every suffix is "%".
        effect.front_text = new[] { "공격력 +", "딜레이 -", "골드 +", "방어 공격력 +", "치명타 공격력 +", "특수" };
        effect.front_text_en = new[] { "Damage +", "Delay -", "Gold +", "Defense damage +", "Critical damage +", "Special" };
        effect.back_text = Enumerable.Repeat("%", 6).ToArray();
        effect.back_text_en = Enumerable.Repeat("%", 6).ToArray();
        effect.Name = Label("Name", s);
        effect.up_s = Label("up_s", s);
        // Five labels with no field of their own, held together in gojung.
        effect.gojung = new[] { Label("NowLabel", s), Label("AfterLabel", s), Label("Chance15", s), Label("Chance55", s), Label("Chance100", s) };
        effect.Before = Label("Before", s);
        effect.After = Label("After", s);
        effect.fail_m = Label("fail_m", s);
        // Three buttons, Enhance15, Enhance55 and Enhance100; each lambda keeps its own per, so
        // Enhance55 calls GoUp(55).
        effect.Up_price = new[] { 15, 55, 100 }.Select(per => Button<Text>("Enhance" + per, s, () => effect.GoUp(per))).ToArray();
        Button<Image>("EnhanceOk", s, effect.End);
        var mage = s.AddComponent<Mage>();
        // Six tool objects, each with a round component, all children of ShopView.
        mage.tools = Numbered("Tool ", 6).Select(name =>
        {
            var tool = Make(name, s);
            tool.AddComponent<round>();
            return tool;
        }).ToArray();
        // The menu's Tools button goes to ShopButton and this view's button to ShopEnd, while the
        // menu's Shop button and the button named ShopEnd below both go to InappButton, with true
        // and false.
        Button<Image>("ToolsEnd", s, main.ShopEnd);

        main.InappView = Make<Image>("InappView", null, false);
        Button<Image>("ShopEnd", main.InappView.gameObject, () => main.InappButton(false));

        main.SkillView = Make<Image>("SkillView", null, false);
        var k = main.SkillView.gameObject;
        var skill = k.AddComponent<Skill>();
        skill.sill1s = Make<Image>("sill1s", k);
        skill.skill_name = Label("skill_name", k);
        skill.skill_info = Label("skill_info", k);
        skill.gage = Make<Image>("gage", k);
        skill.gage_text = Label("gage_text", k);
        skill.lock1 = Make<Image>("lock1", k);
        skill.lock2 = Make<Image>("lock2", k);
        // Seven labels made in one pass, in this order.
        skill.Lang_t = new[] { "LevelInfo", "Lock1Text", "LionName", "LionInfo", "Lock2Text", "SpiritName", "SpiritInfo" }.Select(name => Label(name, k)).ToArray();
        Button<Image>("DefenseEnd", k, () => main.SkillButton(false));
        // Every object was inactive while its scripts were added, so none was enabled before this
        // single Load.
        Load();
    }

    /// <summary>The Spine warrior lane game.</summary>
    public static void Sample()
    {
        Engine.Reset();
        var camera = Make<Camera>("Main Camera");
        // A size of 320 with a 16:9 aspect gives a view 640 units high and about 1138 wide.
        camera.orthographicSize = 320;
        camera.aspect = 16f / 9f;
        var manager = Make<GameManager>("GameManager");
        manager.mainCamera = camera;
        manager.movePerSec = 200;
        manager.searchDistance = 100;
        var audio = Make<AudioManager>("AudioManager");
        audio.changeAudioClip = new AudioClip { name = "change" };
        audio.goAudioClip = new AudioClip { name = "go" };
        audio.damageAudioClip = new AudioClip { name = "damage" };
        audio.scoreAudioClip = new AudioClip { name = "score" };
        audio.bgmAudioClip = new AudioClip { name = "bgm" };
        audio.gameoverAudioClip = new AudioClip { name = "gameover" };
        var ui = Make<UIManager>("UIManager");
        ui.scoreText = Label("Score", null);
        // TapToStart calls OnStartClick and also carries a BlinkBehaviour.
        ui.tapToStartObj = Button<Image>("TapToStart", null, ui.OnStartClick).gameObject;
        ui.tapToStartObj.AddComponent<BlinkBehaviour>();
        // Game Over starts hidden and calls OnRestartClick when clicked.
        ui.gameOverObj = Button<Text>("GameOver", null, ui.OnRestartClick, false).gameObject;
        ui.gameOverObj.GetComponent<Text>().text = "Game Over";
        ui.changeButtonObj = Button<Text>("Change", null, ui.OnChangeClick).gameObject;
        ui.changeButtonObj.GetComponent<Text>().text = "Change";
        // CountDownText and the Go button go into no UIManager field here.
        Label("CountDownText", null);
        Button<Text>("Go", null, ui.OnGoClick).text = "Go";

        var prefabs = Make("Prefabs", null, false);
        // Attack fires AttackTiming half a second into each one-second play; the other three
        // animations fire nothing.
        var attack = new Spine.Animation("Attack", 1f, new Spine.Event(0.5f, new EventData("AttackTiming")));
        foreach (var type in CharacterBehaviour.warriorTypes)
        {
            // Each warrior type gets a prefab under Prefabs, stored in Engine.resources under
            // "Prefabs/" plus the type.
            Engine.resources["Prefabs/" + type] = Skeleton<SkeletonAnimation>(Make(type, prefabs), Animations("Idle", "Move", "Damage").Concat(new[] { attack }).ToArray()).gameObject;
        }
        Load();
    }

    /// <summary>The animation gallery.</summary>
    public static void Gallery()
    {
        Engine.Reset();
        Make<GalleryManager>("GalleryManager").AnimationInterval = 3;
        for (int i = 1; i <= 2; i++)
        {
            // Two characters, Character 1 and Character 2, each with the same four animations and
            // a GalleryCharacterBehaviour.
            Skeleton<SkeletonAnimation>(Make("Character " + i), Animations("Idle", "Move", "Attack", "Damage")).gameObject.AddComponent<GalleryCharacterBehaviour>();
        }
        // The manager shows the current animation type in this label.
        Make<GalleryUIManager>("GalleryUIManager").AnimationTypeText = Label("AnimationType", null);
        Load();
    }
}
