// The host's part of Unity's editor work: it builds the two scenes and the prefabs the scripts
// use, in code, with blank placeholder art, and lists the animation events the scripts expect.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register fills the static fields below through BuildAssets; BuildMenu and BuildRun, handed to
/// Engine.RegisterScene, only read them, so Register must run before the first Engine.LoadScene, as
/// Game.Boot does after Engine.Reset and PlayerPrefs.Load.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Prefab templates made by BuildAssets and wired by the scene builders into the scripts'
    /// fields.
    /// </summary>
    static GameObject effect, doubleBlock, boom, end, zero, fonsound, shieldBonus, finishSection;
    static GameObject[] blocks, nulls, menuRobots, runRobots, tracksInfinite, tracksLevels, tutorials, hints;
    static GameObject buttonLvls, unlockLvl;
    static Sprite[] sprites;

    public static void Register()
    {
        // Each entry is clip:seconds:event names; "boom:0.3:Effects:BoomM" splits into the clip
        // boom, 0.3 seconds and the two events Effects and BoomM, while "effect:0.3:Delet" has the
        // single event Delet. Anim's defaultState refers to these clips by name.
        foreach (var c in new[] { "AutoFade2:1:LoadLevel", "startplay:1:StartPlay", "Bonus_table_open:1:Done", "ConfirmAnim_end:0.5:Hide",
            "pauseEnd:0.5:End", "EndButtons:1:GuiStart", "EndButtons_dead:1:GuiStart", "EndButtons_lvls:1:GuiStart", "menuground:1:StartGame",
            "effect:0.3:Delet", "boom:0.3:Effects:BoomM", "tablenum:0.5:Ebala" })
        {
            var p = c.Split(':');
            // Parsing with the invariant culture keeps "0.5" a half under a locale that writes a
            // comma as the decimal separator.
            Animator.Clip(p[0], float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture), p.Skip(2).ToArray());
        }
        // All assets exist before either scene builder is registered, and BuildAssets depends on
        // its own order too: end is built before the run robots that point at it.
        Engine.Quietly(BuildAssets);
        Engine.RegisterScene("gg", BuildMenu);
        Engine.RegisterScene("restartLvl", BuildRun);
    }

    // ---- helpers ----

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        // Untagged is the default; the tags callers pass, such as "Player", "Coin" or "5", are
        // what the scripts compare against.
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent;
        // Set after parenting, so x and y are relative to the parent; with no parent they are
        // world coordinates, and z is 0 until Camera moves its object to -10.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>A placeholder box: a blank sprite and a collider.</summary>
    static GameObject Box(string name, Transform parent, float x, float y, float w = 0.8f, float h = 0.8f, string tag = "Untagged", bool trigger = false)
    {
        // The collider's w by h, not the sprite, is the shape that takes contacts, and Game.Spot
        // aims taps at the collider's centre.
        var go = Obj(name, parent, x, y, tag);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        // Triggers report overlaps instead of colliding; pickups, kill zones and markers are
        // triggers here, while the blocks are solid.
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// defaultState names one of the clips listed in Register, e.g. "menuground", whose StartGame
    /// event comes at 1 second; callers that pass nothing leave it null.
    /// </summary>
    static Animator Anim(GameObject go, string defaultState = null)
    {
        var a = go.AddComponent<Animator>();
        a.defaultState = defaultState;
        return a;
    }

    /// <summary>
    /// Runs set on the new component right after adding it, which is how these builders supply what
    /// the Inspector would; the component is returned so callers can keep it, as BuildMenu does
    /// with menu and gift.
    /// </summary>
    static T With<T>(GameObject go, System.Action<T> set = null) where T : Component, new()
    {
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// A Text on a bare object at the origin, with no collider; Game.Status prints its text while
    /// the object is active and the Text enabled.
    /// </summary>
    static Text Label(string name, Transform parent = null)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    static GameObject Prefab(GameObject go) { return Engine.Asset(go); }

    /// <summary>
    /// Kinematic bodies also get gravity scale 0; dynamic ones, such as the bonus pickups, the run
    /// robots and the pusher, keep the default gravity.
    /// </summary>
    static void Body(GameObject go, bool kinematic = false)
    {
        var rb = go.AddComponent<Rigidbody2D>();
        rb.isKinematic = kinematic;
        if (kinematic) rb.gravityScale = 0;
    }

    /// <summary>
    /// Names run from prefix0 to prefix(n-1): Sprites("star", 3) gives star0, star1 and star2.
    /// </summary>
    static Sprite[] Sprites(string prefix, int n) { return Enumerable.Range(0, n).Select(i => new Sprite(prefix + i)).ToArray(); }

    // ---- assets ----

    static void BuildAssets()
    {
        // Ten number sprites, sprite0 to sprite9, later given to NumberButton.SpriteNumer.
        sprites = Sprites("sprite", 10);
        effect = Prefab(Obj("effect"));
        With<DeletEffect>(effect);
        // The default state is the clip carrying the Delet event 0.3 seconds in, on the same
        // object as DeletEffect.
        Anim(effect, "effect");
        Resources.Add("effect", effect);

        // Coins are 0.6-square triggers tagged "Coin", stored under the path Coin.
        var coin = Prefab(Box("Coin", null, 0, 0, 0.6f, 0.6f, "Coin", true));
        Resources.Add("Coin", coin);
        // Blocks/Up1 to Blocks/Up4 are solid blocks tagged "0".
        for (int i = 1; i <= 4; i++) Resources.Add("Blocks/Up" + i, Prefab(Box("Up" + i, null, 0, 0, 0.9f, 0.9f, "0")));
        // The flow blocks are 1 by 0.4 and tagged "5", like the Block and null prefabs.
        for (int i = 1; i <= 3; i++) Resources.Add("Blocks/flow" + i, Prefab(Box("flow" + i, null, 0, 0, 1, 0.4f, "5")));
        // Each bonus name yields two prefabs: Bonuses/<name>, a solid block tagged BonusBlock with
        // a smaller trigger child holding BonusCheckerAfterPush, and Bonuses/<name>_bonus, a
        // trigger pickup tagged Bonus on a dynamic body, so it falls under gravity.
        foreach (var name in StaticParams.list_BonusesNames)
        {
            var block = Box(name, null, 0, 0, 0.9f, 0.9f, "BonusBlock");
            With<BonusCheckerAfterPush>(Box("checker", block.transform, 0, 0, 0.5f, 0.5f, "Untagged", true));
            Resources.Add("Bonuses/" + name, Prefab(block));
            var bonus = Box(name + "_bonus", null, 0, 0, 0.8f, 0.8f, "Bonus", true);
            Body(bonus);
            Resources.Add("Bonuses/" + name + "_bonus", Prefab(bonus));
        }
        Resources.Add("Bonuses/Laser_effect", Prefab(Obj("Laser_effect")));
        Resources.Add("Bonuses/shildAnimation", Prefab(Obj("shildAnimation")));
        Resources.Add("Bonuses/laser_Icon", new Sprite("laser_Icon_1"));
        // All three sprites go under the one path spriteSkills, added in the order freeze, bomb,
        // shield.
        foreach (var s in new[] { "freeze", "bomb", "shield" }) Resources.Add("spriteSkills", new Sprite(s));

        // The bomb's trigger covers 16 by 10 units around its centre; its body is kinematic, so it
        // stays where it is placed.
        var bomb = Box("BonusBomb", null, 0, 0, 16, 10, "Untagged", true);
        Body(bomb, true);
        With<BombController>(bomb, b => b.effect = effect);
        Resources.Add("BonusBomb", Prefab(bomb));
        shieldBonus = Box("BonusShield", null, 0, 0, 2.4f, 1.6f, "Untagged", true);
        With<ShieldController>(shieldBonus, s => s.effect = effect);
        Resources.Add("BonusShield", Prefab(shieldBonus));

        // One clip per AuType name, e.g. Audio/coin for AuType.coin; simple is left out of that
        // list and gets simple_1 and simple_2 instead, both of which contain its name, plus
        // font_music.
        foreach (var clip in new[] { "font_music", "simple_1", "simple_2" }.Concat(System.Enum.GetNames(typeof(AuType)).Where(n => n != "simple")))
            Resources.Add("Audio/" + clip, new AudioClip(clip));

        // The fonsound prefab carries only an AudioSource and is handed to SoundController in
        // Common.
        fonsound = Prefab(Obj("fonsound"));
        fonsound.AddComponent<AudioSource>();

        // DoubleBlock is tagged "DoubleTwo"; the five Block and two null prefabs that follow are 1
        // by 0.4 blocks tagged "5", and Controller gets all of them.
        doubleBlock = Prefab(Box("DoubleBlock", null, 0, 0, 0.9f, 0.9f, "DoubleTwo"));
        blocks = Enumerable.Range(0, 5).Select(i => Prefab(Box("Block" + i, null, 0, 0, 1, 0.4f, "5"))).ToArray();
        nulls = Enumerable.Range(0, 2).Select(i => Prefab(Box("null" + i, null, 0, 0, 1, 0.4f, "5"))).ToArray();
        // Boom is a 3 by 3 kinematic trigger whose default state is the boom clip with the Effects
        // and BoomM events at 0.3 seconds; its one field points at the Boom object itself and
        // DownBlock at the null prefabs.
        boom = Box("Boom", null, 0, 0, 3, 3, "Untagged", true);
        Body(boom, true);
        Anim(boom, "boom");
        With<Boom>(boom, b => { b.effect = effect; b.DownBlock = nulls; b.one = boom; });
        Prefab(boom);
        // end is 10 units tall and its Dest points at itself; it must be built before RunRobot,
        // which hands it to BallTriggers.end.
        end = Box("end", null, 0, 0, 1, 10, "Untagged", true);
        With<BallTriggersEnd>(end, e => e.Dest = end);
        Prefab(end);
        // Zero runs ahead of the robot in the ground row; it is the one "ball" that BallTriggersEnd waits for.
        zero = Box("Zero", null, 0, 0, 1, 1, "ball", true);
        // Kinematic, so Zero keeps its course without gravity; MenuGround.Zero gets this prefab in
        // the run scene.
        Body(zero, true);
        With<MoveCube>(zero);
        With<Finish>(zero);
        Prefab(zero);

        // Five menu robots named 0 to 4, as many as the entries of
        // ShopRobotsController.list_price; their colliders are removed so they take no contacts.
        menuRobots = Enumerable.Range(0, 5).Select(i => Prefab(Box(i.ToString(), null, 0, 0))).ToArray();
        foreach (var r in menuRobots) Object.Destroy(r.GetComponent<BoxCollider2D>());
        // The run robots robot0 to robot4 go to GameSceneAnimFirst.Robots.
        runRobots = Enumerable.Range(0, 5).Select(i => Prefab(RunRobot("robot" + i))).ToArray();

        // Each Named call copies section as it stands at that moment, so the 148 endless-run
        // sections track0 to track147 hold only what Section built.
        var section = Section("section");
        tracksInfinite = Enumerable.Range(0, 148).Select(i => Named(section, "track" + i)).ToArray();
        // finishSection is a full Section plus a Finish trigger at x 6.2, 10 units tall.
        finishSection = Section("finish");
        Box("Finish", finishSection.transform, 6.2f, 2, 0.5f, 10, "Finish", true);
        // Index 0 of the level list is the finish section, then level1 to level135, 136 entries in
        // all, so index n for n of 1 or more is the copy named "level" + n; e.g. index 5 is
        // level5.
        tracksLevels = new[] { Prefab(finishSection) }.Concat(Enumerable.Range(1, 135).Select(i => Named(section, "level" + i))).ToArray();
        // The tutorial template is another copy of section with a trigger at x -8.5, just right of
        // startTrigger at -9; TutorialTrigger writes the PlayerPrefs key named after its parent,
        // so in the copy named Tutorial3 it sets Tutorial3 to 1.
        var tutorial = (GameObject)Object.Instantiate(section);
        With<TutorialTrigger>(Box("tutorial", tutorial.transform, -8.5f, 0, 0.2f, 1, "Untagged", true));
        tutorials = Enumerable.Range(1, 7).Select(i => Named(tutorial, "Tutorial" + i)).ToArray();
        Prefab(tutorial);
        // Seven 4 by 2 hints, Hint1 to Hint7, for GameSceneAnimFirst.tutorial; the collider is
        // what receives the tap that TutorialHint's OnMouseDown handles.
        hints = Enumerable.Range(1, 7).Select(i => Box("Hint" + i, null, 0, 0, 4, 2)).ToArray();
        foreach (var hint in hints) Prefab(With<TutorialHint>(hint).gameObject);
        // section itself becomes a prefab only after all copies of it are made.
        Prefab(section);

        // ButtonLvls is tagged ButtonLvl; the NumberButton arrays hold one slot per level button,
        // ten in all, while SpriteRenderNumber is left empty.
        buttonLvls = Obj("ButtonLvls", null, 0, 0, "ButtonLvl");
        Anim(buttonLvls);
        var numbers = With<NumberButton>(buttonLvls);
        numbers.SpriteNumer = sprites;
        numbers.SpriteStar = Sprites("star", 3);
        numbers.SpriteRenderButton = new SpriteRenderer[10];
        numbers.SpriteRenderCloseButton = new GameObject[10];
        numbers.SpriteRenderStar = new SpriteRenderer[10];
        numbers.SpriteRenderNumber = new SpriteRenderer[0];
        for (int i = 0; i < 10; i++)
        {
            // Buttons are named 1 to 10 and laid out at x -5 to 4, y 1, so a command such as click
            // 3 presses the third.
            var button = Box((i + 1).ToString(), buttonLvls.transform, -5 + i, 1);
            numbers.SpriteRenderButton[i] = button.GetComponent<SpriteRenderer>();
            numbers.SpriteRenderCloseButton[i] = Obj("Lock", button.transform);
            // Stars go to slot (i + 1) % 10: button 1 (i = 0) fills slot 1, button 9 fills slot 9
            // and button 10 wraps to slot 0.
            numbers.SpriteRenderStar[(i + 1) % 10] = Obj("Stars", button.transform).AddComponent<SpriteRenderer>();
        }
        Prefab(buttonLvls);
        // UnlockLvl, tagged UnlockLvl, holds the buttons Buy5, Buy10 and Buy20 at x -5, -4 and -3.
        unlockLvl = Obj("UnlockLvl", null, 0, 0, "UnlockLvl");
        Anim(unlockLvl);
        for (int i = 0; i < 3; i++) Box("Buy" + new[] { 5, 10, 20 }[i], unlockLvl.transform, -5 + i, 0);
        Prefab(unlockLvl);
    }

    /// <summary>
    /// The copy is renamed, so Find and TutorialTrigger see names such as track7 or Tutorial3
    /// rather than the name Instantiate gave it.
    /// </summary>
    static GameObject Named(GameObject template, string name)
    {
        var copy = (GameObject)Object.Instantiate(template);
        copy.name = name;
        return Prefab(copy);
    }

    /// <summary>
    /// The run robot is tagged Player, which TutorialTrigger checks; it falls under gravity on a
    /// dynamic body, and BallTriggers gets the robot's own Animator and the end prefab.
    /// </summary>
    static GameObject RunRobot(string name)
    {
        var robot = Box(name, null, 0, 0, 1, 1, "Player");
        Body(robot);
        var anim = Anim(robot);
        With<BallTriggers>(robot, b => { b.animRobot = anim; b.end = end; });
        With<TakeBonusController>(robot);
        return robot;
    }

    /// <summary>
    /// The placeholder track section, 18 units wide: in the robot's path one "1" block to clear,
    /// above it one block of each other kind Controller.OnTriggerCommon handles and three "0"
    /// bonus markers, in the ground row a kill1 pit, and a startTrigger at its left edge.
    /// </summary>
    static GameObject Section(string name)
    {
        var s = Obj(name);
        With<DeletInstanCube>(s);
        var t = s.transform;
        // startTrigger spans the left edge at x -9, 10 units tall, so the robot crosses it on
        // entering the section.
        Box("startTrigger", t, -9, 2, 0.5f, 10, "startTrigger", true);
        Box("1", t, -1, 0.6f, 0.9f, 0.9f, "1");
        Box("kill1", t, 7, -1, 1, 0.6f, "kill1", true);
        float x = -8;
        // Six blocks 1.2 apart from x -8: the three "0" markers at -8, -6.8 and -5.6, then "2" at
        // -4.4, "Double" at -3.2 and "DoubleTwo" at -2.0, all at height 2.5 like the rest of the
        // upper row.
        foreach (var tag in new[] { "0", "0", "0", "2", "Double", "DoubleTwo" }) { Box(tag, t, x, 2.5f, 0.9f, 0.9f, tag); x += 1.2f; }
        // ShieldGroup is a 3.4-wide kinematic trigger around the shield block, and its
        // ShieldEffect drives the block's own Animator through Efect.
        var shield = Box("ShieldGroup", t, 0, 2.5f, 3.4f, 0.9f, "Untagged", true);
        Body(shield, true);
        var shieldBlock = Box("shield", shield.transform, 0, 0, 0.9f, 0.9f, "shield");
        With<ShieldEffect>(shield, e => e.Efect = Anim(shieldBlock));
        // The pusher sits on a dynamic body with a trigger 1.2 units to each side; both triggers
        // start inactive, Pusher gets both, and each side script points back at the pusher.
        var pusher = Box("pusher", t, 2.4f, 2.5f, 0.9f, 0.9f, "pusher");
        Body(pusher);
        Anim(pusher);
        var left = Box("PusherLeft", pusher.transform, -1.2f, 0, 1, 0.6f, "Untagged", true);
        var right = Box("PusherRight", pusher.transform, 1.2f, 0, 1, 0.6f, "Untagged", true);
        With<Pusher_left>(left, p => p.Pusher = pusher);
        With<Pusher_Right>(right, p => p.Pusher = pusher);
        left.SetActive(false);
        right.SetActive(false);
        With<Pusher>(pusher, p => { p.GOleft = left; p.GOright = right; });
        // A block tagged Boom, a different object from the Boom prefab built in BuildAssets.
        Box("Boom", t, 3.6f, 2.5f, 0.9f, 0.9f, "Boom");
        x = 4.8f;
        // Sliders 0.6 apart from x 4.8: slider at 4.8, slider1 at 5.4, slider2 at 6.0 and slider3
        // at 6.6.
        foreach (var tag in new[] { "slider", "slider1", "slider2", "slider3" }) { Box(tag, t, x, 2.5f, 0.5f, 0.5f, tag); x += 0.6f; }
        Box("dontDest", t, 7.4f, 2.5f, 0.9f, 0.9f, "dontDest");
        // lightning groups an animated block tagged lightning and, 0.9 below it, a lightningkill
        // trigger; at x 8.6 it is the rightmost item, inside the section's half width of 9.
        var lightning = Obj("lightning", t, 8.6f, 2.5f);
        Anim(Box("lightning sprite 1_0", lightning.transform, 0, 0, 0.9f, 0.9f, "lightning"));
        Box("lightningkill", lightning.transform, 0, -0.9f, 0.9f, 0.6f, "lightningkill", true);
        return s;
    }

    // ---- the menu ----

    /// <summary>What both scenes hold: the fade, the ad objects and the sound; returns the fade.</summary>
    static GameObject Common()
    {
        // The returned fade goes unused in the menu and becomes PauseController.AutoFake in the
        // run scene.
        var fade = Obj("AutoFade");
        Anim(fade);
        With<AutoFade>(fade);
        With<AdmobVNTIS>(Obj("AdmobVNTISObject"));
        With<AdmobVNTIS_Interstitial>(Obj("AdmobVNTISInterstitialObject"));
        // FontMusic's AudioSource becomes SoundController.audioSourceFont, separate from the
        // AudioSource on Sound itself.
        var font = Obj("FontMusic").AddComponent<AudioSource>();
        var sound = Obj("Sound");
        sound.AddComponent<AudioSource>();
        With<SoundController>(sound, s => { s.audioSourceFont = font; s.fonsound = fonsound; });
        return fade;
    }

    static GameObject Camera(Transform parent, float x)
    {
        // Tagged MainCamera, which Camera.main, and through it Game.Find and Game.Spot, rely on; z
        // is reset to -10 after Obj placed it at 0.
        var cam = Obj("Main Camera", parent, x, 0, "MainCamera");
        cam.transform.localPosition = new Vector3(x, 0, -10);
        cam.AddComponent<Camera>();
        Anim(cam);
        return cam;
    }

    static void BuildMenu()
    {
        Camera(null, 0);
        var one = Obj("OneMenu");
        Anim(one);
        // Main-menu buttons in a row at y 4, x -7 to -4; the second menu's buttons and the arrows
        // follow at y 3 and y 2.
        Box("start", one.transform, -7, 4); Box("Shope", one.transform, -6, 4); Box("Rating", one.transform, -5, 4); Box("volume", one.transform, -4, 4);
        var two = Obj("TwoMenu");
        Anim(two);
        Box("Adventure", two.transform, -7, 3); Box("Free Run", two.transform, -6, 3);
        Box("ArrowLeft", null, -7, 2); Box("ArrowRight", null, -6, 2);

        var shopMenu = Obj("ShopMenu");
        Anim(shopMenu);
        foreach (var (tab, x) in new[] { ("Robots", -7), ("Skills", -6), ("Coins", -5) }) Anim(Box(tab, shopMenu.transform, x, -1));
        var buttonBuy = Obj("ButtonBuy");
        Anim(buttonBuy);
        var buyRobot = Box("ButtonBuyRobot", buttonBuy.transform, -4, -1);
        var robotsText = Label("TextRobotsShop");
        With<ShopRobotsController>(Obj("ShopeGoRobots"), r =>
        {
            r.textTextRobotsShop = robotsText; r.goButtonBuyRobot = buyRobot; r.spriteBuy = new Sprite("buy"); r.spriteSelect = new Sprite("select");
            // Five prices, as many as the menu robots.
            r.list_price = new[] { 0, 1, 2, 3, 300 };
        });

        var circlesText = Label("TextBonusShopLevel");
        var circles = Obj("ShopCircles");
        // One item per bonus name, in list_BonusesNames order, each with a SpriteRenderer and a
        // Level child renderer.
        var items = StaticParams.list_BonusesNames.Select(n =>
        {
            var item = Obj(n, circles.transform);
            item.AddComponent<SpriteRenderer>();
            Obj("Level", item.transform).AddComponent<SpriteRenderer>();
            return item;
        }).ToList();
        // Circle1 to Circle5 at x = -7 + 2.5i: -4.5, -2, 0.5, 3 and 5.5, all at y -3.
        for (int i = 1; i <= 5; i++) Obj("Circle" + i, circles.transform, -7 + 2.5f * i, -3);
        Box("ButtonBuyBonus", circles.transform, -3, -1);
        var confirm = Obj("ConfirmTable", circles.transform);
        Anim(confirm);
        With<ShopCircles_HideConfirmTable>(confirm);
        Box("ConfirmButtonYES", confirm.transform, -2, -1); Box("ConfirmButtonNO", confirm.transform, -1, -1);
        // The confirm table starts inactive, so Find skips ConfirmButtonYES and ConfirmButtonNO
        // until it is activated.
        confirm.SetActive(false);
        With<ShopCirclesController>(circles, c =>
        {
            c.swipeSpeed = 5; c.speedOfChangeColor = 1; c.list_Bonuses = items; c.textBonusShopLevel = circlesText;
            // Six level sprites, level0 to level5.
            c.list_SpritesOfLevel = Sprites("level", 6).ToList(); c.spriteLockedPassive = new Sprite("locked"); c.spriteUNLockedPassive = new Sprite("unlocked");
            c.goConfirmTable = confirm; c.spriteBuy = new Sprite("buy"); c.spriteUpgrade = new Sprite("upgrade");
        });

        var menuObject = Obj("MenuController");
        // Menu and ShopCoinsController share the MenuController object; Menu gets the ButtonLvls
        // and UnlockLvl prefabs and the five menu robots.
        var menu = With<Menu>(menuObject, m =>
        {
            m.ButtonLvls = buttonLvls; m.UnlockLvl = unlockLvl; m.Robots = menuRobots;
            m.star = new GUIStyle(); m.gold = new GUIStyle(); m.starText = new GUIStyle(); m.goldText = new GUIStyle();
        });
        With<ShopCoinsController>(menuObject);
        Common();
        var tableNum = Obj("TableNum");
        // Default state tablenum, the clip with the Ebala event at 0.5 seconds.
        Anim(tableNum, "tablenum");
        With<TableNum>(tableNum, t => t.Number = 1);

        var coins = Obj("ShopCoins");
        // Coin-pack buttons Coin50, Coins100, Coins500 and AD at x 0 to 3, y -1.
        foreach (var (name, x) in new[] { ("Coin50", 0), ("Coins100", 1), ("Coins500", 2), ("AD", 3) }) Box(name, coins.transform, x, -1);

        var table = Obj("GiftTable");
        // The gift table opens with Bonus_table_open, whose Done event comes at 1 second;
        // GiftRandomCoinsOnTableEvent on the same object gets the gift.
        Anim(table, "Bonus_table_open");
        var take = Box("TakeBonus", null, 4, -1);
        take.AddComponent<Button>();
        var giftText = Label("GiftCoins");
        var gift = With<GiftRandomCoinsInStart>(Obj("Gift"), g =>
        {
            // Nine pairs in which each maximum is 10 above its minimum, from 10 to 20 up to 90 to
            // 100.
            g.masMinValueToGet = new[] { 10, 20, 30, 40, 50, 60, 70, 80, 90 };
            g.masMaxValueToGet = new[] { 20, 30, 40, 50, 60, 70, 80, 90, 100 };
            g.goTableWithAnim = table; g.goButtonTakeBonus = take; g.textGiftCoins = giftText;
        });
        With<GiftRandomCoinsOnTableEvent>(table, e => e.giftRandomCoinsInStart = gift);
    }

    // ---- the run ----

    static void BuildRun()
    {
        // The background trails the robot by 9.5 units: old sections and coins are removed behind it.
        var background = Obj("background", null, -19);
        // The camera's parent Cam sits at the background's origin and the camera 15 units to its
        // right, so it starts at world x -4 (-19 + 15) and moves with the background.
        var cam = Camera(Obj("Cam", background.transform).transform, 15);
        // HUD objects are children of the camera, so they keep their place on screen as it moves.
        var hud = cam.transform;
        Obj("BonusHolder", hud, 2, 3);
        // BonusActivation is a 1 by 1 trigger at camera-local (-6, 1), where ButtonBase and
        // BonusActivationButton also sit.
        var activation = Box("BonusActivation", hud, -6, 1, 1, 1, "Untagged", true);
        With<BonusActivator>(activation);
        Obj("ButtonBase", hud, -6, 1); Obj("BonusActivationButton", hud, -6, 1).AddComponent<SpriteRenderer>();
        Obj("CoinsTargetLerp", hud, -6, 4);
        var freeze = Obj("FreezeAnimation", hud);
        // FreezeAnimation's renderer starts disabled.
        freeze.AddComponent<SpriteRenderer>().enabled = false;
        Anim(freeze);
        Anim(Obj("BombAnimation", hud));

        var endMenu = Obj("EndMenu", hud, 0, 0);
        Anim(endMenu);
        Obj("text", endMenu.transform).AddComponent<SpriteRenderer>();
        Obj("Star", endMenu.transform).AddComponent<SpriteRenderer>();
        // The end menu's Menu, Restart and Next buttons at x -2, 0 and 2; EndMenu.ButtonRender
        // holds their objects in that order.
        var endButtons = new[] { ("Menu", -2), ("Restart", 0), ("Next", 2) }.Select(b => Box(b.Item1, endMenu.transform, b.Item2, -2).GetComponent<SpriteRenderer>()).ToArray();
        Box("Rating", endMenu.transform, 4, -2);
        With<EndMenu>(endMenu, e =>
        {
            e.SpriteStar = Sprites("star", 3); e.ButtonRender = endButtons.Select(b => b.gameObject).ToArray();
            e.Text = Sprites("title", 2); e.Button = Sprites("button", 3); e.styleButton = new GUIStyle();
        });
        // EndMenu starts inactive, so Find skips its buttons until it is shown; moveblock still
        // gets the reference through EndMenu_temp.
        endMenu.SetActive(false);

        // moveblock and CoinsGameController sit on the background, which carries the camera, the
        // HUD and DeletAll with it.
        With<moveblock>(background, m => m.EndMenu_temp = endMenu);
        With<CoinsGameController>(background);
        foreach (var n in new[] { "bushes", "hills", "clouds" }) Anim(Obj(n));
        // This robot box has its collider disabled, so it takes no contacts; x -9.5 is 9.5 units
        // right of the background's start.
        Box("robot", null, -9.5f, -2.05f).GetComponent<BoxCollider2D>().enabled = false;

        var controllerObject = Obj("Controller");
        // Two small kinematic triggers with TouchPointController, children of the Controller
        // object.
        foreach (var n in new[] { "TouchPoint1", "TouchPoint2" })
        {
            var p = Box(n, controllerObject.transform, 0, 0, 0.2f, 0.2f, "Untagged", true);
            Body(p, true);
            With<TouchPointController>(p);
        }
        var pause = Obj("Pause", hud);
        Anim(pause);
        // The pause panel reuses the names Menu, Restart and Next; Find skips inactive objects, so
        // a command such as click Restart reaches whichever panel is active.
        foreach (var (n, x) in new[] { ("Menu", -2), ("Restart", 0), ("Next", 2) }) Box(n, pause.transform, x, 1);
        // Controller, StaticParams and ScoreController share one object, which PauseController
        // reaches through goController.
        With<Controller>(controllerObject, c => { c.effect = effect; c.DoubleBlock = doubleBlock; c.Boom = boom; c.Block = blocks; c.nulls = nulls; c.goPause = pause; });
        // StaticParams gets the 136 level tracks, the 148 endless tracks and the seven tutorial
        // sections.
        With<StaticParams>(controllerObject, s => { s.list_AllTracks = tracksLevels.ToList(); s.list_AllTracksInfiniteRun = tracksInfinite.ToList(); s.list_goTutorials = tutorials; });
        With<ScoreController>(controllerObject);
        var pauseController = With<PauseController>(pause, p => p.goController = controllerObject);

        var scene = Obj("GameScene");
        Anim(scene);
        With<GameSceneAnimFirst>(scene, g => { g.Robots = runRobots; g.tutorial = hints; });
        With<BallTriggersOne>(Obj("Track"));
        // Common runs here after the pause panel exists, and its fade becomes
        // PauseController.AutoFake.
        pauseController.AutoFake = Common();
        // The pause panel is deactivated only after its components are wired.
        pause.SetActive(false);

        var ground = Obj("MenuGround");
        // MenuGround starts with the menuground clip, whose StartGame event comes at 1 second, and
        // gets the Zero prefab.
        Anim(ground, "menuground");
        With<MenuGround>(ground, g => g.Zero = zero);
        // GlobalGO gets the effect prefab and the first null prefab.
        With<GlobalGO>(Obj("GlobalGO"), g => { g.effect = effect; g.Nulls = nulls[0]; });
        // Touch sits at world (-4, 3), on the camera's starting x, and is not a child of the
        // background.
        With<Touch>(Box("Touch", null, -4, 3));
        // DeletAll rides with the robot along the ground row, where the fillers of cleared blocks land.
        var deletAll = Box("DeletAll", background.transform, 9.5f, -2.8f, 0.4f, 0.4f, "Untagged", true);
        // Kinematic, so DeletAll follows its parent without falling; at local x 9.5 it starts at
        // world -9.5, the robot box's x.
        Body(deletAll, true);
        With<DeletAll>(deletAll);
        // Temp gets the BonusShield prefab.
        With<Temp>(Obj("Temp"), t => t.goShield = shieldBonus);
    }
}
