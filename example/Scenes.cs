// The scenes and resources that Unity would load from the project's scene and prefab files, which
// are not in the sources: only the objects the game's code looks up or binds, wired field by field.
// Sprites and audio clips are blank placeholders.
using System.Collections;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code when Engine loads that scene, and registers the loadable
/// level layouts and sprites. Controllers get their references by direct field assignment, not by
/// lookup.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One language button is made for each entry, in this order.
    /// </summary>
    static readonly string[] Languages = { "English", "Vietnamese", "Russian", "Chinese", "French", "Portuguese", "Spanish", "Indonesian", "German" };

    public static void Register()
    {
        Engine.AddScene("Play", Play);
        Engine.AddScene("StageManager", StageManager);
        Engine.AddScene("GamePlay", GamePlay);
        // Levels 1 to 59 each get a layout at "Stage/Level n" and a sprite at "img/Level n". The
        // for-loop variable is shared by every iteration, so n copies it to give each lambda its
        // own number.
        for (int i = 1; i <= 59; i++)
        {
            int n = i;
            Engine.AddResource("Stage/Level " + n, () => Level(n));
            Engine.AddResource("img/Level" + n, () => new Sprite { name = "Level" + n });
        }
        // A root object with a UISprite; the builder returns its GameObject.
        Engine.AddResource("Hint/Hint1", () => Obj("Hint1", null).AddComponent<UISprite>().gameObject);
    }

    static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, bool active = true, string tag = "Untagged", bool rect = false)
    {
        // With rect, the object is created with a RectTransform as its transform.
        GameObject g = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // SetParent with false keeps the local values, so x and y below are relative to the
        // parent; with a null parent the object is a root.
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y);
        g.tag = tag;
        // Activation comes last, after parent, position and tag are set; an inactive object still
        // exists and can be wired into fields.
        g.SetActive(active);
        return g;
    }

    static UILabel Label(string name, Transform parent, string tag = "Untagged") => Obj(name, parent, tag: tag).AddComponent<UILabel>();

    static UISprite Sprite(string name, Transform parent, string sprite)
    {
        UISprite s = Obj(name, parent).AddComponent<UISprite>();
        s.spriteName = sprite;
        return s;
    }

    /// <summary>A tappable object named after the method it calls (or with a suffix).</summary>
    static GameObject Button(string name, Transform parent, MonoBehaviour target, string method = null, string parameter = null)
    {
        GameObject g = Obj(name, parent);
        Click(g, target, method ?? name, parameter);
        return g;
    }

    static void Click(GameObject g, MonoBehaviour target, string method, string parameter = null)
    {
        // Host.Tap checks this BoxCollider; the UIButton holds one EventDelegate with the target,
        // the method name and an optional string parameter such as a scene name.
        g.AddComponent<BoxCollider>();
        g.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method) { parameter = parameter });
    }

    /// <summary>A button with child 0 a sprite and child 1 a label, as the shop's tabs and packs.</summary>
    static GameObject Tab(string name, Transform parent, MonoBehaviour target)
    {
        // Child 0 is the "bg" sprite and child 1 the "txt" label, in that order.
        GameObject g = Button(name, parent, target);
        Sprite("bg", g.transform, "btnSelect");
        Label("txt", g.transform);
        return g;
    }

    static T Tween<T>(GameObject g, Vector3 from, Vector3 to, float duration = 0.5f) where T : UITweener
    {
        T t = g.AddComponent<T>();
        // Only TweenPosition and TweenScale get from and to; other tweener types keep their
        // defaults.
        if (t is TweenPosition p) { p.from = from; p.to = to; }
        if (t is TweenScale s) { s.from = from; s.to = to; }
        t.duration = duration;
        // Created disabled, so it does not run until something enables it.
        t.enabled = false;
        return t;
    }

    static GameObject AnimCoin(string name, Transform parent, EventDelegate.Callback finished)
    {
        // Hidden at first; once enabled, its label rises from 0 to 80 over 1 s and the tween then
        // calls finished, the owning controller's handler.
        GameObject g = Obj(name, parent, active: false);
        g.AddComponent<UILabel>();
        Tween<TweenPosition>(g, Vector3.zero, new Vector3(0, 80), 1).SetOnFinished(finished);
        return g;
    }

    /// <summary>Func, ShowAdmob and PurchaseInappHandler, which keep themselves across scenes.</summary>
    static void Kept(Transform parent)
    {
        // Func gets an AudioSource and five named blank clips. Each of the three objects is placed
        // under parent, or at the root when parent is null.
        GameObject f = Obj("Func", parent);
        f.AddComponent<AudioSource>();
        Func func = f.AddComponent<Func>();
        func._audio = new AudioClip[5];
        for (int i = 0; i < 5; i++) func._audio[i] = new AudioClip { name = "clip" + i };
        Obj("ShowAdmob", parent).AddComponent<ShowAdmob>();
        Obj("PurchaseInappHandler", parent).AddComponent<PurchaseInappHandler>();
    }

    static GameObject KeptForSceneOnItsOwn()
    {
        // The kept objects are built under an inactive _gb, and the calling scene hands that
        // object to its controller's _gb field.
        GameObject gb = Obj("_gb", null, active: false);
        Kept(gb.transform);
        return gb;
    }

    static GameObject PenPrefab()
    {
        // Shop pen template tagged PenC. Tapping it calls click on its own btnPen; _text holds the
        // price group (gia label and coin sprite), and imgPen the pen picture.
        GameObject g = Obj("click", null, tag: "PenC");
        g.AddComponent<UISprite>().spriteName = "KhungPen";
        btnPen pen = g.AddComponent<btnPen>();
        Click(g, pen, "click");
        Label("txt", Sprite("btn", g.transform, "btnSelect").transform);
        pen._text = Obj("price", g.transform);
        Label("gia", pen._text.transform);
        Sprite("coin", pen._text.transform, "coin");
        pen.imgPen = Sprite("pen", g.transform, "pen");
        // Turned into a template rather than left in the scene.
        return Engine.Prefab(g);
    }

    /// <summary>The shop panel (ShopCTL): coin packs, pens and their tabs, sliding in from below.</summary>
    static ShopCTL Shop(Transform parent, UILabel outerCoin, MonoBehaviour closer)
    {
        // Starts 773 units below centre; its disabled tween runs from there to 0,0.
        GameObject p = Obj("pnlShop", parent, 0, -773);
        Tween<TweenPosition>(p, new Vector3(0, -773), Vector3.zero);
        ShopCTL shop = p.AddComponent<ShopCTL>();
        // The outer coin label is passed in, so the shop and the screen that owns it update one
        // shared label; _txtCoin2 is the shop's own, with a 1.3× pulse tween.
        shop._txtCoin1 = outerCoin;
        shop._txtCoin2 = Label("txtCoin2", p.transform, "txtCoin");
        Tween<TweenScale>(shop._txtCoin2.gameObject, Vector3.one, new Vector3(1.3f, 1.3f, 1), 0.3f);
        shop._animCoin = AnimCoin("animCoin2", p.transform, shop._finishAnim);
        shop._allPnlInShop = Obj("allPnl", p.transform);
        GameObject pnlPen = Obj("pnlPen", shop._allPnlInShop.transform);
        // The pen panel is shown and the coin panel hidden at start.
        GameObject pnlCoin = Obj("pnlCoin", shop._allPnlInShop.transform, active: false);
        // Tab order is coin, then pen; each tab calls the ShopCTL method named after it.
        shop.btnAllInShop = new[] { Tab("_coin", p.transform, shop), Tab("_pen", p.transform, shop) };
        shop._btnBuyCoin = new GameObject[4];
        // Four packs named _congTien1 to _congTien4, each calling the ShopCTL method of that name.
        for (int i = 0; i < 4; i++) shop._btnBuyCoin[i] = Tab("_congTien" + (i + 1), pnlCoin.transform, shop);
        shop.ParentPen = Obj("ParentPen", pnlPen.transform);
        shop.ParentPen.AddComponent<UIGrid>();
        shop._penAvc = PenPrefab();
        shop._buttonPenList = new List<ShopCTL._Penimg>();
        // Four pen entries, numbered 0 to 3 through _numImg.
        for (int i = 0; i < 4; i++) shop._buttonPenList.Add(new ShopCTL._Penimg { _numImg = i });
        // Close calls closer._closeShop, whichever controller owns this shop.
        Button("_closeShop", p.transform, closer);
        return shop;
    }

    static void Play()
    {
        // Unlike the other scenes, the kept objects here are built at the root and active.
        Kept(null);
        Transform root = Obj("UI Root", null).transform;
        MainMenuCTL main = Obj("MainMenuCTL", root).AddComponent<MainMenuCTL>();
        ButtonCTL buttons = Obj("ButtonCTL", root).AddComponent<ButtonCTL>();
        Obj("IsTheFirstTimePlay", root).AddComponent<IsTheFirstTimePlay>();
        main._txtCoin1 = Label("txtCoin1", root, "txtCoin");
        // Tap-to-start: a _loadScene button on ButtonCTL with parameter "StageManager", which also
        // carries the label stored in _tapToStart.
        main._tapToStart = Button("_loadScene", root, buttons, parameter: "StageManager").AddComponent<UILabel>();
        main._BGnone = Obj("BGnone", root, active: false);
        main._animCoin = AnimCoin("animCoin", root, main._finishAnim);
        // Each name is both the object's name and the MainMenuCTL method it calls.
        foreach (string m in new[] { "_showShop", "_showpnlLanguage", "_congTien", "button1", "button2", "_quit" }) Button(m, root, main);
        // main is passed as closer, so the shop's close button calls main._closeShop.
        ShopCTL shop = Shop(root, main._txtCoin1, main);
        main._pnlShop = shop.gameObject;
        main._txtCoin2 = shop._txtCoin2;
        // Like the shop, the language panel starts 773 units below centre with a disabled tween up
        // to 0,0.
        main.pnlLanguage = Obj("pnlLanguage", root, 0, -773);
        Tween<TweenPosition>(main.pnlLanguage, new Vector3(0, -773), Vector3.zero);
        Transform list = Obj("Languages", main.pnlLanguage.transform).transform;
        foreach (string language in Languages)
        {
            // English is plain "_changeLanguage" and the others add their language, so Find can
            // tell the nine buttons apart.
            GameObject g = Obj(language == "English" ? "_changeLanguage" : "_changeLanguage" + language, list);
            btnLanguage b = g.AddComponent<btnLanguage>();
            Click(g, b, "_changeLanguage");
            b.Language = language;
            b._main = main;
            b._shop = shop;
            b._chang = new Sprite { name = "chosen" };
            b.defaultimg = new Sprite { name = "flag" };
            // Each language button reaches the shop's pen grid through _penPnl.
            b._penPnl = shop.ParentPen.transform;
            Obj("flag", g.transform).AddComponent<UI2DSprite>();
        }
        // Named _closeShop2 so it is distinct from the shop's close button, but it calls the same
        // main._closeShop.
        Button("_closeShop2", main.pnlLanguage.transform, main, "_closeShop");
    }

    static void StageManager()
    {
        GameObject gb = KeptForSceneOnItsOwn();
        Transform root = Obj("UI Root", null).transform;
        LevelMNGNgui levels = Obj("LevelMNGNgui", root).AddComponent<LevelMNGNgui>();
        levels._gb = gb;
        levels._numTranParent = 10;
        levels._levelList = new List<LevelMNGNgui._buttonCTl>();
        // One empty entry per level, 59 in all.
        for (int i = 0; i < 59; i++) levels._levelList.Add(new LevelMNGNgui._buttonCTl());
        GameObject view = Obj("ScrollView", root);
        view.AddComponent<UIPanel>();
        view.AddComponent<SpringPanel>();
        view.AddComponent<UICenterOnChild>();
        GameObject grid = Obj("Grid", view.transform, -292);
        // Pages sit in a grid 1196 units apart, and LevelMNGNgui and ScrollviewController share
        // this transform.
        grid.AddComponent<UIGrid>().cellWidth = 1196;
        levels._tran = grid.transform;
        GameObject page = Engine.Prefab(Obj("Level", null));
        UIGrid cells = page.AddComponent<UIGrid>();
        // Page template: a grid with three cells per line, each cell 250 units wide and high.
        cells.cellWidth = cells.cellHeight = 250;
        cells.maxPerLine = 3;
        levels._gird1 = page;
        GameObject button = Obj("Level", null, tag: "LevelButton");
        // The BoxCollider is what a locked level's ButtonNgui relies on to not respond.
        button.AddComponent<BoxCollider>();
        ButtonNgui level = button.AddComponent<ButtonNgui>();
        level._unlockImage = Sprite("lock", button.transform, "lock").gameObject;
        Obj("picture", button.transform).AddComponent<UI2DSprite>();
        level._star1 = Sprite("star1", button.transform, "star").gameObject;
        level._star2 = Sprite("star2", button.transform, "star").gameObject;
        level._star3 = Sprite("star3", button.transform, "star").gameObject;
        // All three stars start hidden.
        foreach (GameObject star in new[] { level._star1, level._star2, level._star3 }) star.SetActive(false);
        levels._button = Engine.Prefab(button);
        levels._sumStar = Label("sumStar", root).gameObject;
        levels._txtCoin = Label("txtCoin", root, "txtCoin").gameObject;
        levels._select = Label("select", root);
        levels._level = Label("level", root);
        ScrollviewController pages = Obj("ScrollviewController", root).AddComponent<ScrollviewController>();
        pages._tran = grid.transform;
        pages._tranDefault = Obj("centre", root).transform;
        pages.scrview = view.AddComponent<UIScrollView>();
        // Next and previous page call the ScrollviewController methods of the same names.
        Button("_nextGird", root, pages);
        Button("_preGird", root, pages);
        LevelStageCTL stage = Obj("LevelStageCTL", root).AddComponent<LevelStageCTL>();
        stage._bG = Obj("BG", root, active: false);
        // The shop here shares the coin label with LevelMNGNgui, and LevelStageCTL closes it.
        stage._pnlStore = Shop(root, levels._txtCoin.GetComponent<UILabel>(), stage).gameObject;
        Button("_showStore", root, stage);
        Mute(root);
        // Back to Play through a new ButtonCTL with parameter "Play".
        Button("_loadScene", root, Obj("ButtonCTL", root).AddComponent<ButtonCTL>(), parameter: "Play");
    }

    static void Mute(Transform root)
    {
        // Used by both StageManager and GamePlay; StageCTL keeps the _mute button, which has an
        // "unMute" icon child.
        StageCTL stage = Obj("StageCTL", root).AddComponent<StageCTL>();
        stage._btnMute = Button("_mute", root, stage);
        Sprite("icon", stage._btnMute.transform, "unMute");
    }

    static void GamePlay()
    {
        GameObject gb = KeptForSceneOnItsOwn();
        // Tagged MainCamera so it is the scene's main camera.
        Obj("Main Camera", null, tag: "MainCamera").AddComponent<Camera>();
        Transform root = Obj("UI Root", null).transform;
        LoadLevelPlay load = Obj("LoadLevelPlay", root).AddComponent<LoadLevelPlay>();
        load._gb = gb;
        GameObject holder = Obj("LevelHolder", root);
        SetStar setStar = holder.AddComponent<SetStar>();
        // _tran points at the holder that also carries SetStar.
        load._tran = holder.transform;
        GameObject manager = Obj("GamePlayManager", root);
        GamePlayManager play = manager.AddComponent<GamePlayManager>();
        // The popup controller sits on the same object as GamePlayManager.
        pnlCTL popups = manager.AddComponent<pnlCTL>();
        setStar._gamePlay = play;
        ButtonCTL buttons = Obj("ButtonCTL", root).AddComponent<ButtonCTL>();
        MiniCam miniCam = Obj("MiniCam", root).AddComponent<MiniCam>();
        Obj("miniCamera", miniCam.transform, active: false).AddComponent<Camera>();
        miniCam._image = Obj("miniImage", root, active: false).transform;
        miniCam._khungMission = Obj("khungMission", root);
        play._txtQuest = Label("txtQuest", miniCam._khungMission.transform).gameObject;
        play._txtLevel = Label("txtLevel", root).gameObject;
        play._showTime = Label("txtTime", root).gameObject;
        play._txtTimeBest = Label("txtTimeBest", root).gameObject;

        GameObject line = Obj("LinePhysics", root);
        LinePhysics lines = line.AddComponent<LinePhysics>();
        Obj("UILine", line.transform, rect: true).AddComponent<UILine>();
        // UILine gets a RectTransform, and the LineRenderer is given width 10.
        Obj("LineRenderer", line.transform).AddComponent<LineRenderer>().widthMultiplier = 10;
        lines._ignoreTags = new[] { "Zone" };
        lines._unDraw = new[] { "UnDraw" };
        lines._lineList = new List<Vector2>();
        lines._linePhysic = new PhysicsMaterial2D();
        // Two pen-cap templates, "cap0" and "cap1".
        lines._pen = new[] { Engine.Prefab(Sprite("cap", null, "cap0").gameObject), Engine.Prefab(Sprite("cap", null, "cap1").gameObject) };
        lines._minCam = miniCam;
        lines._lineShow = Label("lineShow", root);
        popups._Line = line;

        // A catcher for taps outside popups, hidden at start, that calls pnlCTL._closOutside.
        popups._pnlBG = Button("_closOutside", root, popups);
        popups._pnlBG.SetActive(false);
        // The ads panel starts 732 units below centre and its tween brings it to 0,0.
        popups._pnlADs = Obj("pnlADs", root, 0, -732);
        Tween<TweenPosition>(popups._pnlADs, new Vector3(0, -732), Vector3.zero);
        play.hint = Label("hint", popups._pnlADs.transform);
        play.Yes = Button("_yesAds", popups._pnlADs.transform, popups).AddComponent<UILabel>();
        play.No = Button("_closePnlAds", popups._pnlADs.transform, popups).AddComponent<UILabel>();
        // The hint panel starts 1529 units to the right and its tween brings it to 0,0.
        popups._pnlHint = Obj("pnlHint", root, 1529);
        Tween<TweenPosition>(popups._pnlHint, new Vector3(1529, 0), Vector3.zero);
        Obj("HintLoad", popups._pnlHint.transform).AddComponent<HintLoad>();
        Button("_closeHint", popups._pnlHint.transform, popups);
        popups._LineHint = Obj("LineHint", root, active: false);
        Tween<TweenPosition>(popups._LineHint, Vector3.zero, Vector3.zero);
        popups._pnlStore = Obj("pnlStore", root, 0, -773);
        Tween<TweenPosition>(popups._pnlStore, new Vector3(0, -773), Vector3.zero);
        Tween<TweenScale>(Label("txtCoin", popups._pnlStore.transform, "txtCoin").gameObject, Vector3.one, new Vector3(1.3f, 1.3f, 1), 0.3f);
        // The price for each pen index; pen 0 costs 0.
        int[] prices = { 0, 700, 900, 1000 };
        for (int i = 0; i < 4; i++)
        {
            // Named click, click2, click3 and click4, each with its index given to both btnPen and
            // ShowChoicePen.
            GameObject g = Obj(i == 0 ? "click" : "click" + (i + 1), popups._pnlStore.transform, tag: "PenC");
            g.AddComponent<UISprite>().spriteName = "KhungPen";
            btnPen pen = g.AddComponent<btnPen>();
            Click(g, pen, "click");
            pen._numPen = i;
            pen._gia = prices[i].ToString();
            g.AddComponent<ShowChoicePen>().numPen = i;
            Label("txt", Sprite("btn", g.transform, "btnSelect").transform);
            pen._text = Obj("price", g.transform);
            Label("gia", pen._text.transform);
            Sprite("coin", pen._text.transform, "coin");
        }
        Button("_closePnlStore", popups._pnlStore.transform, popups);
        Button("_showPnlAds", root, popups);
        Button("_showPnlStore", root, popups);

        Obj("PenShow", root, tag: "imgPen").AddComponent<UISprite>().gameObject.AddComponent<PenShow>();
        Mute(root);
        // One _loadScene button goes back to StageManager, and _loadScene2 calls the same method
        // to reload GamePlay.
        Button("_loadScene", root, buttons, parameter: "StageManager");
        Button("_loadScene2", root, buttons, "_loadScene", "GamePlay");
        Obj("NativeShare", root).AddComponent<NativeShare>();

        // The win panel starts hidden and scales up from zero in 0.3 s; WinAnimation starts its
        // events each time it is enabled.
        GameObject win = Obj("pnlWin", root, active: false);
        Tween<TweenScale>(win, Vector3.zero, Vector3.one, 0.3f);
        win.AddComponent<WinAnimation>();
        pnlWinCTL panel = win.AddComponent<pnlWinCTL>();
        setStar._pnlWin = win.transform;
        panel._line = line;
        panel._min = miniCam;
        panel._wwin = setStar;
        panel._txtTime = Label("txtTimeWin", win.transform).gameObject;
        panel._star1 = Sprite("star1", win.transform, "star").gameObject;
        panel._star2 = Sprite("star2", win.transform, "star").gameObject;
        panel._star3 = Sprite("star3", win.transform, "star").gameObject;
        foreach (GameObject star in new[] { panel._star1, panel._star2, panel._star3 }) star.SetActive(false);
        panel._coinAFterGame = Label("coinAfterGame", win.transform);
        // The x50 label is a child of the x2Coin button.
        panel.x50 = Label("x50", Button("x2Coin", win.transform, panel).transform);
        panel._nextButton = Button("_nextLevel", win.transform, buttons);
        Button("_share", win.transform, panel);
        Button("_loadScene3", win.transform, buttons, "_loadScene", "StageManager");
    }

    /// <summary>One placeholder layout for every level: a goal on the ground met by a touching line, a
    /// zone met while a ball is inside it, water that a touching ball makes unwinnable, a ball, a
    /// wall, a no-draw zone, a pair of magnet balls in reach of each other, a spike and a ball spawner.</summary>
    static GameObject Level(int n)
    {
        GameObject level = Obj("Level " + n, null);
        level.AddComponent<MissionTo>();
        // The ground, 1200 by 40 at y -300, is met when something tagged "Line" touches it.
        GameObject ground = Obj("Ground", level.transform, 0, -300, tag: "Ground");
        ground.AddComponent<BoxCollider2D>().size = new Vector2(1200, 40);
        Goal(ground, MissonCon.MissionType.Touch, "Line");
        // Each spawnable object has a template and a single placement list.
        InstanteObj place = Obj("Objects", level.transform).AddComponent<InstanteObj>();
        place._ball = Body("Ball", "Ball", 20);
        place._ballSet = Set(new Vector3(-300, 100));
        place._wall = Box("Wall", "Wall", new Vector2(20, 200));
        place._wallSet = Set(new Vector3(200, 0));
        place._unDrawn = Box("UnDraw", "UnDraw", new Vector2(200, 100));
        place._unDrawnSet = Set(new Vector3(-300, -150));
        place._ballMagnetCong = Body("MagnetPlus", "Ball+", 20);
        place._ballMagnetCong.AddComponent<MagnetBall>()._isPlus = true;
        place._ballMagnetTru = Body("MagnetMinus", "Ball-", 20);
        place._ballMagnetTru.AddComponent<MagnetBall>()._isPlus = false;
        // The magnet pair is placed 40 units apart, plus on the left.
        place._ballMagnetCongSet = Set(new Vector3(300, 200));
        place._ballMagnetTruSet = Set(new Vector3(340, 200));
        GameObject spike = Obj("Spike", level.transform, 450, -260, tag: "Gai");
        spike.AddComponent<BoxCollider2D>().size = new Vector2(60, 40);
        // The spike reacts to objects tagged "Ball" and "Line".
        spike.AddComponent<Gai>()._other = new[] { "Ball", "Line" };
        InstanteBall spawner = Obj("Spawner", level.transform, -500, 300).AddComponent<InstanteBall>();
        spawner._ball = place._ball;
        // The spawner holds 3 balls and shows its count in a UI Text.
        spawner._numBall = 3;
        spawner._txt = Obj("count", spawner.transform, rect: true).AddComponent<Text>();
        // Water lies 40 units below the ground with the same collider size; its RawImage is what
        // Show prints as a rect.
        GameObject water = Obj("Water", level.transform, 0, -340, rect: true);
        water.AddComponent<RawImage>().gameObject.AddComponent<WaveWater>()._speed = 0.1f;
        water.AddComponent<BoxCollider2D>().size = new Vector2(1200, 40);
        Goal(water, MissonCon.MissionType.NotWin, "Ball");
        GameObject zone = Obj("Zone", level.transform, -500, -240, tag: "Zone");
        BoxCollider2D area = zone.AddComponent<BoxCollider2D>();
        area.size = new Vector2(150, 80);
        // Only a trigger collider makes MissonCon's trigger handlers apply, and it also makes
        // Host.Contact send trigger messages: "hit Ball Zone" meets the goal and "part Ball Zone"
        // takes it back.
        area.isTrigger = true;
        Goal(zone, MissonCon.MissionType.InZone, "Ball");
        return level;
    }

    static void Goal(GameObject g, MissonCon.MissionType type, string other)
    {
        MissonCon goal = g.AddComponent<MissonCon>();
        goal._type = type;
        goal._other = other;
    }

    static List<InstanteObj.Objset> Set(Vector3 position) =>
        new List<InstanteObj.Objset> { new InstanteObj.Objset { _objPos = position, _objScale = Vector3.one } };

    static GameObject Body(string name, string tag, float radius)
    {
        GameObject g = Obj(name, null, tag: tag);
        g.AddComponent<CircleCollider2D>().radius = radius;
        g.AddComponent<Rigidbody2D>();
        // A circle collider with a dynamic-by-default Rigidbody2D, kept as a template.
        return Engine.Prefab(g);
    }

    static GameObject Box(string name, string tag, Vector2 size)
    {
        GameObject g = Obj(name, null, tag: tag);
        g.AddComponent<BoxCollider2D>().size = size;
        return Engine.Prefab(g);
    }
}

/// <summary>The win panel's animation: its events call _setStar2, _setStar3 and _soundEndStar3 in
/// turn after it shows, on real time.</summary>
public class WinAnimation : MonoBehaviour
{
    /// <summary>
    /// Runs each time the panel is enabled, so every showing replays the sequence.
    /// </summary>
    void OnEnable() { StartCoroutine(Play()); }

    IEnumerator Play()
    {
        foreach (string e in new[] { "_setStar2", "_setStar3", "_soundEndStar3" })
        {
            // Each event fires 0.4 s of real time after the one before it: _setStar2 at 0.4 s,
            // _setStar3 at 0.8 s and _soundEndStar3 at 1.2 s.
            yield return new WaitForSecondsRealtime(0.4f);
            // SendMessage calls the method on every component of the panel that has it.
            SendMessage(e);
        }
    }
}
