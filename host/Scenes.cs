/*
 * Builds every scene in code for Engine. Register pairs each scene name with a builder. Each
 * builder makes GameObjects through small helpers: plain objects at world positions, RectTransform
 * elements with tags, texts, images and buttons, and box colliders. It then fills the scripts'
 * public fields and adds each button's handler to its onClick. Menu and Level both call Common,
 * which builds the shared windows under the canvas of the panel it is given, and then add their
 * own buttons. Level ends with Prefabs, which takes trees and animals out of the scene and
 * registers them with Resources under "Prefabs/..." paths.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built as the Unity editor would have saved them: the objects that the scripts
/// look up by name or tag or take in a public field, and each button wired to its handler.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The start scene holds only the start script, which picks the next scene in its first
        // frame.
        Engine.AddScene("start", () => Add<start>(Obj("start")));
        Engine.AddScene("language", Language);
        Engine.AddScene("menu", Menu);
        Engine.AddScene("preloader", Preloader);
        Engine.AddScene("18-11", Level);
    }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        // x, y and z are world coordinates applied after parenting, so a child given its parent's
        // coordinates sits on it: house_floor at (-20,0,-5) sits on the house at (-20,0,-5).
        go.transform.position = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    static GameObject Ui(string name, GameObject parent, bool active = true, string tag = "Untagged")
    {
        // Passing typeof(RectTransform) makes this a UI element, which is what Program.Screen
        // lists; no position is set.
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.parent = parent.transform;
        go.tag = tag;
        go.SetActive(active);
        return go;
    }

    static Text Txt(string name, GameObject parent, string tag = "Untagged") { return Add<Text>(Ui(name, parent, true, tag)); }

    static Image Img(string name, GameObject parent, bool active = true, string tag = "Untagged", bool shown = true)
    {
        var img = Add<Image>(Ui(name, parent, active, tag));
        // active switches the whole object, while shown switches only the Image component, which
        // Screen prints as " hidden".
        img.enabled = shown;
        return img;
    }

    static GameObject Btn(string name, GameObject parent, Action onClick, bool active = true, string tag = "Untagged")
    {
        GameObject go = Img(name, parent, active, tag).gameObject;
        // A button is an Image object with a Button added, and the given handler becomes its
        // onClick listener.
        Add<Button>(go).onClick.AddListener(onClick);
        return go;
    }

    static Collider Box(GameObject go, Vector3 center, Vector3 size, bool trigger = false)
    {
        var c = Add<Collider>(go);
        // center is an offset from the object's position and size the full extent, so center
        // (0,2,0) with height 4 spans from the object's y up to 4 above it.
        c.center = center; c.size = size; c.isTrigger = trigger;
        return c;
    }

    static AudioSource Sound(string name) { return Add<AudioSource>(Obj(name)); }

    /// <summary>
    /// The clip carries only a name and a length, with no curves.
    /// </summary>
    static void Clip(Animation a, string name, float length) { a.AddClip(new AnimationClip { length = length }, name); }

    static void Language()
    {
        var lang = Add<language>(Obj("language"));
        // The check sound gets its own object; the two buttons call onEng and onRus.
        lang.check = Sound("check");
        GameObject canvas = Ui("Canvas", null);
        Btn("btnEnglish", canvas, lang.onEng);
        Btn("btnRussian", canvas, lang.onRus);
    }

    /// <summary>What the menu and the level share: language table, windows, options, shop, new-game panel.</summary>
    static (UI_shooter ui, btn_main bm, GameObject canvas) Common(GameObject menu)
    {
        Add<lng>(Obj("lng"));
        Sound("click5");
        // The canvas is the menu panel's parent, so the caller must put the panel under a canvas
        // first: Menu nests MainMenu in a new Canvas, and Level passes PauseMenu already under its
        // canvas.
        GameObject canvas = menu.transform.parent.gameObject;
        var ui = Add<UI_shooter>(Obj("UI"));
        var bm = Add<btn_main>(Obj("btn_main"));
        // One panel serves as both UI_shooter's main-menu window and btn_main's menu.
        ui.wndMainMenu = bm.menu = menu;

        // Like every window here, wnd0 starts inactive and is tagged "wnd".
        ui.wnd0 = Ui("wnd0", canvas, false, "wnd");
        foreach (string t in new[] { "ttl_wnd0", "wnd0_txt", "wnd0_txt2", "wnd0_txt3" }) Txt(t, ui.wnd0);
        Img("img_wnd0", ui.wnd0, shown: false);
        Img("img_wnd0_border", ui.wnd0, shown: false);
        Btn("btnWnd0Close", ui.wnd0, ui.WndClose);

        bm.newGame = Ui("NewGame", canvas, false, "wnd");
        // menu1_0 to menu1_8 are tagged menu1. The six location buttons share btnGameType1 and are
        // tagged shop, and only locations 2 to 6 get a hidden lock image.
        for (int i = 0; i < 9; i++) Txt("menu1_" + i, bm.newGame, "menu1");
        for (int i = 1; i <= 6; i++) Btn("location" + i, bm.newGame, bm.btnGameType1, tag: "shop");
        for (int i = 2; i <= 6; i++) Img("lock_loc" + i, bm.newGame, tag: "img_car", shown: false);
        // The durations are 1, 2, 3 and 5, with no 4, and all of them share btnGameType2.
        foreach (int i in new[] { 1, 2, 3, 5 }) Btn("duration" + i, bm.newGame, bm.btnGameType2);
        for (int i = 1; i <= 4; i++) Img("lenmark" + i, bm.newGame, tag: "lunka");
        Btn("btnBack", bm.newGame, bm.btnExitNewGame);

        var op = Add<options>(Obj("options"));
        GameObject w = op.wndOptions = Ui("wndOptions", canvas, false, "wnd");
        for (int i = 0; i < 9; i++) Txt("settings_txt" + i, w, "settings_txt");
        // Five graphics buttons share onGraf and three difficulty buttons share btnDiff; graf_ind
        // and diff_ind are the indicator images.
        for (int i = 0; i < 5; i++) Btn("grafbtn_" + i, w, op.onGraf);
        for (int i = 0; i < 3; i++) Btn("diffbtn_" + i, w, op.btnDiff);
        op.graf1 = Img("graf_ind", w).gameObject;
        op.diff1 = Img("diff_ind", w).gameObject;
        op.bLng = Btn("btnLng", w, op.onBLng);
        op.bSound = Btn("btnSound", w, op.onSound);
        op.bHelp = Btn("btnHelp", w, op.onHelp);
        op.bAds = Btn("btnAds", w, op.onAds);
        Btn("btnApply", w, op.onOptionsSubmit);
        Btn("btnClose", w, op.onOptionsClose);

        var sh = Add<shop>(Obj("shop"));
        // The shop's message window is the same wnd0 that UI_shooter uses.
        sh.wnd01 = ui.wnd0;
        w = sh.wnd_shop = Ui("wndShop", canvas, false, "wnd");
        for (int i = 0; i < 8; i++) Txt("shop_txt" + i, w, "shop");
        // The six buy buttons share btnShopAllBtn and are tagged img_car; the marks shop_mark1 to
        // shop_mark6 are tagged wood and start hidden.
        for (int i = 1; i <= 6; i++) Btn("shop_buy_" + i, w, sh.btnShopAllBtn, tag: "img_car");
        for (int i = 1; i <= 6; i++) Img("shop_mark" + i, w, tag: "wood", shown: false);
        // Closing the shop calls ShowShop, the same handler that btnShop uses to open it.
        Btn("btnShopClose", w, sh.ShowShop);

        // These three buttons go on whichever panel was passed in, so the menu and the pause panel
        // both get them.
        Btn("btnOptions", menu, op.onOptionsShow);
        Btn("btnShop", menu, sh.ShowShop);
        Btn("btnQuit", menu, bm.btnQuit);
        return (ui, bm, canvas);
    }

    static void Menu()
    {
        // The main menu panel starts active, inside its own new Canvas.
        GameObject menu = Ui("MainMenu", Ui("Canvas", null), true, "wnd");
        var (ui, bm, canvas) = Common(menu);
        // These buttons exist only in the menu scene; the pause panel gets its own set in Level.
        Btn("btnPlay", menu, bm.btnPlay);
        Btn("btnNewGame", menu, bm.btnNewGame);
        Btn("btnRating", menu, bm.btnRating);
        Btn("btnSend", menu, bm.SubmScore);
        bm.leaderboardID = "winter_survival_rating";
        // Closing the shop or a message in the menu brings the main menu back.
        foreach (string close in new[] { "btnShopClose", "btnWnd0Close" })
            Engine.objects.First(g => g.name == close).GetComponent<Button>().onClick.AddListener(() => menu.SetActive(true));
        Add<testttt>(Obj("testttt"));
    }

    static void Preloader()
    {
        // The preloader scene has the preloader script and two images, Image and p2, on a canvas.
        Add<preloader>(Obj("preloader"));
        GameObject canvas = Ui("Canvas", null);
        Img("Image", canvas);
        Img("p2", canvas);
    }

    static void Level()
    {
        Add<Light>(Obj("Directional light"));
        GameObject plane = null, helicPlane = null;
        for (int i = 1; i <= 9; i++)
        {
            // Terrains: the pivot is a corner, the ground is the top of the box at y 0.
            GameObject p = Obj(i == 1 ? "Plane" : "Plane" + i, null, -72, -17, -66);
            p.layer = 16; p.tag = "Terrain";
            // All nine terrains are built alike at the same spot. The box's middle is at y -17 +
            // 16.5 = -0.5 and its height is 1, so the top is at 0; it covers x from -72 to 68 and
            // z from -66 to 74.
            Box(p, new Vector3(70, 16.5f, 70), new Vector3(140, 1, 140));
            // Plane becomes the house's parent and Plane9 the helicopter's parent.
            if (i == 1) plane = p;
            if (i == 9) helicPlane = p;
        }
        GameObject lake = Obj("lake", null, 30, -0.4f, 8);
        lake.layer = 17;
        // The middle is at -0.4 and the height is 1, so the lake's top is at y 0.1, the height at
        // which "lunka (1)" is placed; the lake is on layer 17.
        Box(lake, Vector3.zero, new Vector3(30, 1, 30));
        Obj("lunka (1)", null, 36, 0.1f, 14).tag = "lunka";
        GameObject ground = Obj("build_ground", null, -3, -0.45f, 12);
        ground.layer = 8;
        // The building ground, on layer 8, has its top at y 0.05.
        Box(ground, Vector3.zero, new Vector3(10, 1, 10));

        GameObject house = Obj("house", plane, -20, 0, -5);
        // The floor spans y 0 to 1 and the roof y 5 to 6, both on layer 9.
        Box(Obj("house_floor", house, -20, 0, -5), new Vector3(0, 0.5f, 0), new Vector3(8, 1, 8)).gameObject.layer = 9;
        Box(Obj("roof", house, -20, 5.5f, -5), Vector3.zero, new Vector3(8, 1, 8)).gameObject.layer = 9;
        GameObject doorGo = Obj("door", house, -16, 0, -4.5f);
        // A 4 by 4 by 4 trigger around the door. The DoorScript in this build sets CanUse while an
        // object tagged Player, such as playerGo, is inside it.
        Box(doorGo, new Vector3(0, 2, 0), new Vector3(4, 4, 4), true);
        Add<DoorScript>(doorGo);

        GameObject helic = Obj("helic", helicPlane, 0, 0, 0);
        // Under the unrotated Plane9 at (-72,-17,-66), the local offset (70,17,70) puts the
        // helicopter at world (-2,0,4), on the terrain surface.
        helic.transform.localPosition = new Vector3(70, 17, 70);
        Box(Obj("hel", helic, helic.transform.position.x, 0, helic.transform.position.z), new Vector3(0, 2, 0), new Vector3(10, 4, 10), true);
        // The helicopter is deactivated only after its trigger child is built, so the whole
        // helicopter starts hidden.
        helic.SetActive(false);

        // A tree that the level designer placed beside the start.
        Tree(Obj("tree_start", null, 1.5f, 0, -6.5f), 10);

        GameObject canvas = Ui("Canvas", null);
        GameObject hud = Ui("GamePlay", canvas);
        GameObject pause = Ui("PauseMenu", canvas, false, "wnd");
        var (ui, bm, _) = Common(pause);
        // The HUD panel becomes UI_shooter's gameplay window, while the inactive pause panel plays
        // the main-menu role through Common.
        ui.wndGamePlay = hud;

        GameObject playerGo = Obj("Player", null, 0, 2, 0);
        playerGo.tag = "Player";
        // The player stands at y 2 with a 1 by 2 by 1 controller.
        Add<CharacterController>(playerGo).size = new Vector3(1, 2, 1);
        Add<CharacterMotor>(playerGo);
        // The desktop input controller starts disabled, while the mobile one stays enabled.
        Add<FPSInputController>(playerGo).enabled = false;
        Add<FPSInputControllerMobile>(playerGo);
        Add<FPSController>(playerGo);
        var pl = Add<Player>(playerGo);
        var ml = Add<MouseLook>(playerGo);
        Add<GameSpace4>(playerGo);
        var tt = Add<tree_trigger>(playerGo);
        Add<WASD>(playerGo);
        GameObject cam = Obj("Main Camera", playerGo, 0, 3, 0);
        // The camera sits at world (0,3,0) with two 2-second clips, "New Animation" and "axe".
        Animation camAnim = Add<Animation>(cam);
        Clip(camAnim, "New Animation", 2);
        Clip(camAnim, "axe", 2);
        Obj("FPSmain", playerGo, 0, 3, 0);
        // The axe, both guns and bur hang under the camera and start inactive.
        tt.axe = Obj("axe", cam, 0, 3, 1, false);
        bm.gun1 = Obj("gun1", cam, 0.3f, 2.8f, 0.5f, false);
        bm.gun2 = Obj("gun2", cam, 0.3f, 2.8f, 0.5f, false);
        // Each gun gets a Gun component, whose AmmoPack Program.Describe prints.
        Add<Gun>(bm.gun1);
        Add<Gun>(bm.gun2);
        bm.bur = Obj("bur", cam, 0, 2.5f, 1, false);

        GameObject rod = Obj("Udochka", null, 0, -3.5f, 0);
        var rodAnim = Add<Animation>(rod);
        foreach (string c in new[] { "showrod", "hiderod", "NEWbobber_up", "NEWbobber_down", "NEWbobber_2ticks", "NEWbobber_3ticks", "NEWbobber_slow", "NEWbobber_slow2", "NEWbobber_slow3" })
            Clip(rodAnim, c, 0.5f);
        Add<Animation>(Obj("Katushka"));
        // A GUITexture reads its x and y as fractions of the screen, so this one sits near the
        // right edge.
        Add<GUITexture>(Obj("deepball", null, 0.9f, 0.39f, 1));
        Obj("lunka", null, 0, -2, 0).tag = "lunka";
        Obj("FISH", cam, 0, 3, 1);
        GameObject[] fish = new GameObject[6];
        string[] fishNames = { "Ersh", "Chebak", "Okun", "Shuka", "Karas", "Sudak" };
        for (int i = 0; i < 6; i++)
        {
            fish[i] = Obj(fishNames[i], cam, 0, 3, 1.5f, false);
            // Each tag is the lower-cased name, "Ersh" giving "ersh", and each fish's single
            // 2-second clip carries that same name.
            fish[i].tag = fishNames[i].ToLowerInvariant();
            Clip(Add<Animation>(fish[i]), fish[i].tag, 2);
        }
        // The fields are filled by index, so the order of fishNames decides which object each
        // field gets.
        ml.ersh = fish[0]; ml.chebak = fish[1]; ml.okun = fish[2]; ml.shuka = fish[3]; ml.karas = fish[4]; ml.sudak = fish[5];
        // Twelve icons, each a GUITexture that starts disabled.
        foreach (string ico in new[] { "hookss", "lock1hook", "lock2hook", "lock3hook", "lock4hook", "rod1", "rod2", "rod3", "rod4", "lock1", "lock2", "lock3" })
            Add<GUITexture>(Obj(ico)).enabled = false;
        ml.vsplesk2 = Sound("vsplesk2"); ml.SoundRodUp = Sound("SoundRodUp"); ml.SoundRodDown = Sound("SoundRodDown");
        ml.snow_steps = Sound("snow_steps"); ml.wrong = Sound("wrong"); ml.check = Sound("check");

        // The HUD.
        foreach (string t in new[] { "day_v", "time_v", "wood_txt", "BulletTxt", "BulletTxt2" }) Txt(t, hud);
        foreach (string s in new[] { "CScrollbar", "HScrollbar", "MScrollbar" }) Add<Scrollbar>(Ui(s, hud));
        // Death1 to Death6 are HUD images that start hidden.
        for (int i = 1; i <= 6; i++) Img("Death" + i, hud, shown: false);
        bm.gun_pan = Ui("gun_pan", hud, false);
        bm.btn_gun1 = Btn("btnGun", hud, bm.ShowGun);
        bm.btn_2gun = Btn("btn2Gun", hud, bm.ChangeGun, false);
        // The chained assignments make Player and btn_main share the same button objects; btnBuild
        // and btnFishing start inactive.
        pl.btn_build = bm.btn_build = Btn("btnBuild", hud, bm.ShowBuild, false);
        pl.btn_build_sub = Ui("btn_build_sub", hud, false);
        pl.btn_fish = bm.btn_fishing = Btn("btnFishing", hud, bm.ShowFishing, false);
        // fish_gui is a child of the fishing button, so it can show only while that button is
        // active.
        pl.fish_gui = Ui("fish_gui", pl.btn_fish, false);
        // The hatchet button calls tree_trigger's btnGetTree and starts hidden.
        tt.btn_hatchet2 = Btn("btnHatchet", hud, tt.btnGetTree, false);
        bm.btn_door = Btn("btnDoor", hud, bm.btnOpenDoor);
        var map = Add<wndmap>(Obj("wndmap"));
        map.wnd = Ui("wndMap", canvas, false, "wnd");
        bm.btn_map = Btn("btnMap", hud, map.onShow);
        // The pause button only activates the pause panel, with no script involved.
        Btn("btnPause", hud, () => pause.SetActive(true));
        Btn("btnContinue", pause, bm.btnContinue);
        Btn("btnMenu", pause, bm.btnMenu);
        Btn("btnNewGame", pause, bm.btnNewGame);
        // This button opens the new-game panel that Common built.
        Btn("btnLocations", pause, () => bm.newGame.SetActive(true));

        // The fishing panel.
        bm.pan_fishing = Ui("pan_fishing", hud, false);
        // fish_pan lies inside pan_fishing, so it shows only once both are active.
        ml.fish_pan = Ui("fish_pan", bm.pan_fishing, false);
        Btn("btnBox", ml.fish_pan, ml.btnBox);
        ml.deepball2 = Img("deepball2", ml.fish_pan).gameObject;
        ml.btn_hook = Btn("btnHook", bm.pan_fishing, ml.btnHook, false);
        ml.btn_reel_up = Btn("btnReelUp", bm.pan_fishing, ml.btnReelUp, false);
        ml.btn_reel_down = Btn("btnReelDown", bm.pan_fishing, ml.btnReelDown, false);
        ml.hooks = Ui("hooks", bm.pan_fishing, false);
        // The four counters are named "fishcnt", "fishcnt (1)", "fishcnt (2)" and "fishcnt (3)".
        for (int i = 0; i < 4; i++) Txt(i == 0 ? "fishcnt" : "fishcnt (" + i + ")", ml.hooks);
        ml.btn_hfish = Btn("btnHookF", ml.hooks, ml.btnHookF);
        ml.btn_hmor = Btn("btnHookMor", ml.hooks, ml.btnHookMor);
        ml.btn_hmot = Btn("btnHookMot", ml.hooks, ml.btnHookMot);
        ml.btn_hkukur = Btn("btnHookKukur", ml.hooks, ml.btnHookKukur);
        // The five hook images start inactive.
        ml.empty_hook = Img("empty_hook", bm.pan_fishing, false).gameObject;
        ml.hookfish = Img("hookfish", bm.pan_fishing, false).gameObject;
        ml.hookkukur = Img("hookkukur", bm.pan_fishing, false).gameObject;
        ml.hookmormish = Img("hookmormish", bm.pan_fishing, false).gameObject;
        ml.hookmotil = Img("hookmotil", bm.pan_fishing, false).gameObject;

        // The windows.
        ui.wnd1 = Ui("wnd1", canvas, false, "wnd");
        // "wnd0_txt" is also the name of texts in wnd0 and wnd2, so a lookup by that name alone
        // may hit any of them.
        Txt("wnd0_txt", ui.wnd1);
        // Btn returns the button object, so each label becomes a child of its button. Yes calls
        // ChangeMeatBullet and No calls WndClose.
        Txt("Ybtn1", Btn("btnYes", ui.wnd1, bm.ChangeMeatBullet));
        Txt("Ybtn2", Btn("btnNo", ui.wnd1, ui.WndClose));
        ui.wnd2 = Ui("wnd2", canvas, false, "wnd");
        Txt("wnd0_txt", ui.wnd2);
        Txt("wnd1_txt", ui.wnd2);
        // In the game-over window, repeat calls btnGameOverContinue and the second button starts a
        // new game.
        Txt("oText2", Btn("btnRepeat", ui.wnd2, bm.btnGameOverContinue));
        Txt("oText1", Btn("btnNewGame2", ui.wnd2, bm.btnNewGame));

        var bmode = Add<BuildMode>(Obj("BuildMode"));
        bmode.Types = Ui("Types", hud, false);
        Add<BuildManager>(Obj("BuildManager")).enabled = false;
        Add<ScoreManager>(Obj("ScoreManager"));
        Add<MsgSys>(Obj("MsgSys"));
        Add<HUDFPS>(Txt("HUDFPS", hud).gameObject);
        var lv = Add<levels>(Obj("levels"));
        // levels gets the house, its terrain, the helicopter and the helicopter's terrain.
        lv.house = house;
        lv.house_plane1 = plane;
        lv.helic = helic;
        lv.helic_plane = helicPlane;

        // Prefabs is called last, so trees and animals are registered only after the rest of the
        // scene exists.
        Prefabs();
    }

    /// <summary>A tree: a root and a child trigger carrying decor with the wood it gives.</summary>
    static GameObject Tree(GameObject root, int cost)
    {
        // The trunk takes the root's x and z at ground height 0 and is tagged noshoot.
        GameObject trunk = Obj("trunk", root, root.transform.position.x, 0, root.transform.position.z);
        trunk.tag = "noshoot";
        // The trigger spans y 0 to 4 around the trunk.
        Box(trunk, new Vector3(0, 2, 0), new Vector3(1.5f, 4, 1.5f), true);
        // The wood a tree gives: 10 for tree_start, 10 for TREE1 and 20 for TREE2.
        Add<decor>(trunk).tree_cost = cost;
        return root;
    }

    static void Prefabs()
    {
        for (int i = 1; i <= 2; i++)
        {
            GameObject tree = Tree(Obj("TREE" + i), 10 * i);
            tree.tag = "dec_par";
            // Tagged dec_par and stored as "Prefabs/Env/TREE1" and "Prefabs/Env/TREE2";
            // Resources.Register takes the root out of the scene through Engine.Unregister.
            Resources.Register("Prefabs/Env/" + tree.name, tree);
        }
        foreach (string kind in new[] { "BEAR", "BOAR", "FOX", "RABBIT", "STAG", "STANDARD_WOLF" })
        {
            GameObject go = Obj(kind);
            var cc = Add<CharacterController>(go);
            // The controller's middle is 1 up with height 2, so it reaches from the feet to y 2.
            cc.center = new Vector3(0, 1, 0); cc.size = new Vector3(1, 2, 1);
            Add<DamageManager>(go);
            Add<Animation>(go);
            var e = Add<Enemy>(go);
            e.WalkPose = "walk"; e.RunPose = "run";
            e.IdlePose = new[] { "idle" };
            e.AttackPose = new[] { "attack1", "attack2", "attack3", "attack4", "attack5", "attack6" };
            // BEAR gives "bear", BOAR "boar" and STANDARD_WOLF "wolf"; FOX, RABBIT and STAG get
            // "", so the next line marks them as not enemies.
            e.EnemyType = kind == "BEAR" ? "bear" : kind == "BOAR" ? "boar" : kind == "STANDARD_WOLF" ? "wolf" : "";
            e.isEnemy = e.EnemyType != "";
            Resources.Register("Prefabs/Enemy/" + kind, go);
        }
    }
}
