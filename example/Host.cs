// The host: what Unity does around the scripts. It builds each scene in code when it loads, wiring the
// objects and fields a scene file would and binding the buttons, then runs frames and turns typed
// commands into taps, drags, keys and the physics engine's contacts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Each button made by Button maps to its click action here, and Tap looks a tapped object up
    /// here first. Build clears it on every scene load, so no entry for an object of the previous
    /// scene is left behind.
    /// </summary>
    static readonly Dictionary<GameObject, Action> _buttons = new Dictionary<GameObject, Action>();

    /// <summary>A fresh run that loads the scene and shows its first frame; setup, if given, sets what
    /// the device has saved before that.</summary>
    public static void Start(string scene, Action setup = null)
    {
        // setup runs after the reset and before the scene is loaded and built, so anything it
        // stores is already there when the scene's scripts first run.
        Engine.Reset();
        setup?.Invoke();
        // The handler is added before LoadScene so that the first scene is built too. It stays
        // subscribed, so each later LoadScene, such as the Play button's, also calls Build with
        // the new scene's name.
        SceneManager.sceneLoaded += (s, mode) => Build(s.name);
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>One typed command: tap, drag, key, wait, touch, leave, move or show.</summary>
    public static void Run(string command)
    {
        // The limit of 2 keeps everything after the first space in one string. For example, "touch
        // Ball Coin1" gives words ["touch", "Ball Coin1"] and two ["Ball", "Coin1"]. An empty line
        // gives words[0] == "" and falls to the usage text.
        string[] words = command.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        string[] two = rest.Split(' ');
        // Cases that break get one Engine.Frame at the end. Drag, key and wait run their own
        // frames, and show and the usage text run none.
        switch (words[0])
        {
            case "tap":
                Tap(rest);
                break;
            case "drag":
                // The invariant culture reads "1.5" the same on any machine locale. The numbers
                // are x, y pairs of pointer positions.
                Drag(two.Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray());
                return;
            case "key":
                // Enum.Parse throws on an unknown key name, and Program's loop catches and prints
                // it. The key is held for three frames, and no frame runs after it is released.
                KeyCode key = Enum.Parse<KeyCode>(rest);
                Input.SetKey(key, true);
                Frames(3);
                Input.SetKey(key, false);
                return;
            case "wait":
                Frames(int.Parse(rest));
                return;
            case "touch":
            case "leave":
                Contact(GameObject.Find(two[0]), GameObject.Find(two[1]), words[0] == "leave");
                break;
            case "move":
                // z is always 0. Fewer than three words make two[] throw, and a name that Find
                // does not return gives a null reference; Program's loop prints either.
                GameObject.Find(two[0]).transform.localPosition = new Vector3(float.Parse(two[1], CultureInfo.InvariantCulture), float.Parse(two[2], CultureInfo.InvariantCulture));
                break;
            case "show":
                Console.Write(Show());
                return;
            default:
                Console.WriteLine("commands: tap NAME, drag X1 Y1 X2 Y2 ..., key NAME, wait N, touch A B, leave A B, move NAME X Y, show");
                return;
        }
        // This one frame lets the effects of a tap, touch, leave or move show before the next
        // command.
        Engine.Frame();
    }

    /// <summary>
    /// A count of zero or less runs no frame.
    /// </summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>A finger on a button: nothing when it is inactive or its collider is off.</summary>
    static void Tap(string name)
    {
        // In Unity, GameObject.Find returns only active objects, so a tap on an inactive object or
        // on one under an inactive parent finds nothing.
        GameObject go = GameObject.Find(name);
        BoxCollider area = go == null ? null : go.GetComponent<BoxCollider>();
        // A missing object, an object with no BoxCollider, or a disabled collider (shown as
        // "locked" by Show) ends the tap silently.
        if (area == null || !area.enabled)
        {
            return;
        }
        // Objects made by Button run their bound action. Any other object with a BoxCollider, such
        // as a copy of StageManager's LevelButton prefab, is sent "LoadLevel" for whichever of its
        // scripts defines that method.
        if (_buttons.TryGetValue(go, out Action click))
        {
            click();
        }
        else
        {
            go.SendMessage("LoadLevel");
        }
    }

    /// <summary>Down at the first point, one frame a point, up in a frame of its own; in the level select
    /// the scroll view follows the pointer's x.</summary>
    static void Drag(float[] p)
    {
        // Only the StageManager scene builds a UIScrollView. Elsewhere view is null and a drag
        // only moves and presses the pointer.
        UIScrollView view = Object.FindObjectOfType<UIScrollView>();
        Input.mousePosition = new Vector3(p[0], p[1]);
        Input.SetMouseButton(true);
        view?.onDragStarted?.Invoke();
        Engine.Frame();
        // The loop starts at the second x, y pair, and an odd trailing number is ignored. For
        // example, "drag 600 300 400 300 200 300" presses at (600,300) for one frame, takes two
        // frames with dx -200 each, then releases in a fourth frame.
        for (int i = 2; i + 1 < p.Length; i += 2)
        {
            // dx is taken before mousePosition changes, so it is the pointer's x change since the
            // previous point.
            float dx = p[i] - Input.mousePosition.x;
            Input.mousePosition = new Vector3(p[i], p[i + 1]);
            if (view != null)
            {
                // The view moves by dx while its clip offset moves by -dx, so x plus clipOffset.x,
                // the centre Show measures against, stays fixed. For example, 292 and -292 become
                // 92 and -92, and the sum is still 0.
                view.transform.localPosition = view.transform.localPosition + new Vector3(dx, 0);
                view.GetComponent<UIPanel>().clipOffset = view.GetComponent<UIPanel>().clipOffset - new Vector2(dx, 0);
            }
            Engine.Frame();
        }
        // The button is released before onDragFinished, so a handler of that event sees the
        // pointer up. The last frame then runs with the drag over.
        Input.SetMouseButton(false);
        view?.onDragFinished?.Invoke();
        Engine.Frame();
    }

    /// <summary>The physics engine's contact: trigger enter when either collider is a trigger, else
    /// collision enter or exit, sent to both objects.</summary>
    static void Contact(GameObject a, GameObject b, bool leave)
    {
        // Both objects need a Collider2D. A name that Find does not return gives null here and
        // throws, which Program prints.
        Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
        // A trigger on either side makes both objects get trigger messages, each carrying the
        // other's collider. Otherwise each gets a Collision2D built from the other object. A leave
        // sends the exit messages even when no touch came first.
        if (ca.isTrigger || cb.isTrigger)
        {
            a.SendMessage(leave ? "OnTriggerExit2D" : "OnTriggerEnter2D", cb);
            b.SendMessage(leave ? "OnTriggerExit2D" : "OnTriggerEnter2D", ca);
        }
        else
        {
            a.SendMessage(leave ? "OnCollisionExit2D" : "OnCollisionEnter2D", new Collision2D(b));
            b.SendMessage(leave ? "OnCollisionExit2D" : "OnCollisionEnter2D", new Collision2D(a));
        }
    }

    /// <summary>The scene's name, then each active object that shows something, indented by depth.</summary>
    public static string Show()
    {
        // The scene name is the first line. Root objects are shown at depth 1, which is two
        // spaces.
        StringBuilder text = new StringBuilder(SceneManager.GetActiveScene().name + "\n");
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Show(root, 1, text);
        }
        // Each entry of GUI.labels is printed after the object tree, at depth 1, with an "FPS: "
        // prefix.
        foreach (string label in GUI.labels)
        {
            text.Append("  FPS: " + label + "\n");
        }
        return text.ToString();
    }

    static void Show(GameObject go, int depth, StringBuilder text)
    {
        // activeSelf is tested, but returning here also skips the children, so everything under an
        // inactive object stays hidden too.
        if (!go.activeSelf)
        {
            return;
        }
        // An object with no matching parts gets no line of its own, but its children are still
        // visited. For example, Play shows "Mute: button" and, indented under it, "Icon: sprite
        // unMute".
        List<string> parts = new List<string>();
        // An enabled collider reads "button" and a disabled one reads "locked", the same rule Tap
        // uses to accept or ignore a tap.
        if (go.GetComponent<BoxCollider>() != null) parts.Add(go.GetComponent<BoxCollider>().enabled ? "button" : "locked");
        if (go.GetComponent<UILabel>() != null) parts.Add("\"" + go.GetComponent<UILabel>().text + "\"");
        if (go.GetComponent<UISprite>() != null) parts.Add("sprite " + go.GetComponent<UISprite>().spriteName);
        if (go.GetComponent<UI2DSprite>() != null && go.GetComponent<UI2DSprite>().sprite2D != null) parts.Add("image " + go.GetComponent<UI2DSprite>().sprite2D.name);
        if (go.GetComponent<SpriteRenderer>() != null) parts.Add("colour " + go.GetComponent<SpriteRenderer>().color);
        if (go.GetComponent<UILine>() != null) parts.Add("line of " + go.GetComponent<UILine>().numPositions + " points");
        if (go.GetComponent<LineRenderer>() != null) parts.Add("line of " + go.GetComponent<LineRenderer>().positionCount + " points");
        if (go.GetComponent<Rigidbody2D>() != null) parts.Add("mass " + go.GetComponent<Rigidbody2D>().mass.ToString("0.###") + " velocity " + go.GetComponent<Rigidbody2D>().velocity);
        if (go.GetComponent<TweenPosition>() != null) parts.Add("at " + go.transform.localPosition);
        if (go.GetComponent<AudioSource>() != null) parts.Add("music " + go.GetComponent<AudioSource>().clip.name + (go.GetComponent<AudioSource>().isPlaying ? " playing" : " off"));
        if (go.GetComponent<UIGrid>() != null)
        {
            // centre is the world x at the middle of the scroll view's clip: its parent's x plus
            // clipOffset.x. The page in view is the grid child nearest to it, and OrderBy keeps
            // ties on the lower index. With Pages at world x 0 and pages at 0 and 1196, centre 0
            // gives page 0. After a leftward drag of 1196, the pages sit at -1196 and 0, so page 1
            // is in view.
            float centre = go.transform.parent.position.x + go.transform.parent.GetComponent<UIPanel>().clipOffset.x;
            parts.Add("page in view " + Enumerable.Range(0, go.transform.childCount).OrderBy(i => Math.Abs(go.transform.GetChild(i).position.x - centre)).First());
        }
        if (go.GetComponent<RawImage>() != null) parts.Add("uv x " + go.GetComponent<RawImage>().uvRect.x.ToString("0.###"));
        if (parts.Count > 0)
        {
            text.Append(new string(' ', depth * 2) + go.name + ": " + string.Join(", ", parts) + "\n");
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Show(go.transform.GetChild(i).gameObject, depth + 1, text);
        }
    }

    static void Build(string scene)
    {
        // A scene name other than the three below builds nothing.
        _buttons.Clear();
        if (scene == "Play")
        {
            BuildPlay();
        }
        else if (scene == "StageManager")
        {
            BuildStageManager();
        }
        else if (scene == "GamePlay")
        {
            BuildGamePlay();
        }
    }

    /// <summary>
    /// The parent is set before the position, so x and y are local to the parent. z is always 0.
    /// Passing active false hides the object and, for prefab holders, everything under it.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    static UILabel Label(string name, Transform parent = null)
    {
        return Make(name, parent).AddComponent<UILabel>();
    }

    static GameObject Sprite(string name, Transform parent, string sprite, bool active = true)
    {
        GameObject go = Make(name, parent, 0, 0, active);
        go.AddComponent<UISprite>().spriteName = sprite;
        return go;
    }

    /// <summary>
    /// The BoxCollider makes Tap accept the object. Because the click is stored with the object, a
    /// method group binds to the instance that was passed at build time.
    /// </summary>
    static GameObject Button(string name, Transform parent, Action click, bool active = true)
    {
        GameObject go = Make(name, parent, 0, 0, active);
        go.AddComponent<BoxCollider>();
        _buttons[go] = click;
        return go;
    }

    /// <summary>A panel that slides in with its TweenPosition, resting at (x, y) until then.</summary>
    static GameObject Panel(string name, Transform parent, float x, float y, bool active = true)
    {
        // The tween starts disabled, so the panel rests at (x, y) until a script enables it. from
        // is set to that rest point, so ResetToBeginning returns it there.
        GameObject go = Make(name, parent, x, y, active);
        TweenPosition tween = go.AddComponent<TweenPosition>();
        tween.from = new Vector3(x, y);
        tween.enabled = false;
        return go;
    }

    static void MainCamera()
    {
        // "MainCamera" is the tag Unity's Camera.main looks for.
        GameObject camera = Make("Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
    }

    /// <summary>The persistent Func object: music and sounds, the ads and the share.</summary>
    static GameObject FuncObject(bool active)
    {
        // Each clip is a bare AudioClip that carries only a name, and the order of the array sets
        // each clip's index in Func._audio. The Func object is built active in Play and inactive
        // in StageManager, where LevelMNGNgui gets it as _gb.
        GameObject go = Make("Func", null, 0, 0, active);
        go.AddComponent<AudioSource>();
        string[] clips = { "Music1", "Music2", "Sound", "Click", "Star" };
        go.AddComponent<Func>()._audio = clips.Select(n => new AudioClip { name = n }).ToArray();
        go.AddComponent<ShowAdmob>();
        go.AddComponent<NativeShare>();
        return go;
    }

    static void BuildPlay()
    {
        FuncObject(true);
        Make("FirstTime").AddComponent<IsTheFirstTimePlay>();
        StageCTL stage = Make("Stage").AddComponent<StageCTL>();
        // The Mute button calls the _mute method of this StageCTL. Its Icon child starts with the
        // sprite "unMute".
        stage._btnMute = Button("Mute", null, stage._mute);
        Sprite("Icon", stage._btnMute.transform, "unMute");
        // Loading StageManager here runs the sceneLoaded handler from Start, which builds that
        // scene.
        Button("Play", null, () => SceneManager.LoadScene("StageManager"));
    }

    static void BuildStageManager()
    {
        MainCamera();
        // The Prefabs holder is inactive, so the templates under it are hidden from Show, and from
        // Find as well.
        Transform prefabs = Make("Prefabs", null, 0, 0, false).transform;
        // The LevelButton template gets its BoxCollider directly and has no _buttons entry, so a
        // tap on any copy of it is sent "LoadLevel". Its three stars start inactive.
        GameObject button = Make("LevelButton", prefabs);
        button.tag = "LevelButton";
        button.AddComponent<BoxCollider>();
        ButtonNgui level = button.AddComponent<ButtonNgui>();
        level._unlockImage = Sprite("Lock", button.transform, "lock");
        Make("Thumbnail", button.transform).AddComponent<UI2DSprite>();
        level._star1 = Sprite("Star1", button.transform, "star", false);
        level._star2 = Sprite("Star2", button.transform, "star", false);
        level._star3 = Sprite("Star3", button.transform, "star", false);

        // The view at x 292 with clip offset -292 puts its centre at world x 0. Pages at local
        // -292 puts the grid's origin there too, and UIGrid spaces the pages 1196 apart.
        GameObject scroll = Make("ScrollView", null, 292, 0);
        UIScrollView view = scroll.AddComponent<UIScrollView>();
        scroll.AddComponent<UIPanel>().clipOffset = new Vector2(-292, 0);
        scroll.AddComponent<SpringPanel>();
        scroll.AddComponent<UICenterOnChild>();
        GameObject pages = Make("Pages", scroll.transform, -292, 0);
        pages.AddComponent<UIGrid>().cellWidth = 1196;

        LevelMNGNgui levels = Make("Levels").AddComponent<LevelMNGNgui>();
        levels._sumStar = Label("StarTotal").gameObject;
        levels._txtCoin = Label("Coin").gameObject;
        levels._select = Label("SelectLabel");
        levels._level = Label("LevelLabel");
        levels._numTranParent = 10;
        levels._gird1 = Make("Page", prefabs);
        levels._tran = pages.transform;
        levels._button = button;
        levels._gb = FuncObject(false);
        // Range(1, 59) yields 59 values, one fresh entry each; i itself is unused.
        levels._levelList = Enumerable.Range(1, 59).Select(i => new LevelMNGNgui._buttonCTl()).ToList();

        ScrollviewController pager = Make("Pager").AddComponent<ScrollviewController>();
        pager._tran = pages.transform;
        pager._tranDefault = Make("PanelCentre").transform;
        pager.scrview = view;
        Button("NextPage", null, pager._nextGird);
        Button("PrevPage", null, pager._preGird);

        LevelStageCTL shop = Make("LevelStage").AddComponent<LevelStageCTL>();
        shop._bG = Sprite("BG", null, "bg", false);
        // The store rests at y -773 and tweens to the origin once a script enables its
        // TweenPosition.
        shop._pnlStore = Panel("StorePanel", null, 0, -773);
        shop._pnlStore.GetComponent<TweenPosition>().to = Vector3.zero;
        Button("Shop", null, shop._showStore);
        Button("CloseShop", shop._pnlStore.transform, shop._closeShop);
        Make("FPS").AddComponent<ShowFPS>();
    }

    static void BuildGamePlay()
    {
        MainCamera();
        Transform prefabs = Make("Prefabs", null, 0, 0, false).transform;
        // Because Resources.Load checks registered assets first, loading "Hint/Hint1" returns this
        // hidden object rather than a file.
        Resources.Register("Hint/Hint1", Make("Hint1", prefabs));

        MiniCam mini = Make("MiniCam").AddComponent<MiniCam>();
        Make("MiniCamView", mini.transform, 0, 0, false);
        mini._image = Sprite("MiniCamImage", mini.transform, "miniCam", false).transform;
        mini._khungMission = Make("MissionFrame");

        GameObject lines = Make("Lines");
        LinePhysics draw = lines.AddComponent<LinePhysics>();
        Make("LineTemplate", lines.transform).AddComponent<UILine>();
        Make("LineRendererTemplate", lines.transform).AddComponent<LineRenderer>();
        // The pen's tip and cap live under the hidden Prefabs holder. The tags "NoDraw" and "Coin"
        // match the NoDrawZone and the coins of the sample level.
        draw._pen = new[] { Sprite("PenTip", prefabs, "penTip"), Sprite("PenCap", prefabs, "penCap") };
        draw._unDraw = new[] { "NoDraw" };
        draw._ignoreTags = new[] { "Coin" };
        draw._lineList = new List<Vector2>();
        draw._minCam = mini;
        draw._lineShow = Label("LineCount");
        draw._mater = new Material();
        draw._linePhysic = new PhysicsMaterial2D();
        Make("Pen").AddComponent<UISprite>().gameObject.AddComponent<PenShow>();

        GameObject game = Make("GameManager");
        GamePlayManager manager = game.AddComponent<GamePlayManager>();
        pnlCTL panels = game.AddComponent<pnlCTL>();
        manager._txtQuest = Label("Mission", mini._khungMission.transform).gameObject;
        manager._txtLevel = Label("LevelNumber").gameObject;
        manager._showTime = Label("Time").gameObject;
        manager._txtTimeBest = Label("BestTime").gameObject;
        panels._Line = lines;
        // The background button starts inactive, and its click runs _closOutside. It also gets a
        // UISprite so that Show lists its sprite.
        panels._pnlBG = Button("BG", null, panels._closOutside, false);
        panels._pnlBG.AddComponent<UISprite>().spriteName = "bg";
        Button("Ads", null, panels._showPnlAds);
        Button("Store", null, panels._showPnlStore);

        panels._pnlADs = Panel("AdsPanel", null, 0, -732);
        manager.hint = Label("Question", panels._pnlADs.transform);
        // Yes and No are buttons that also carry UILabels, which are handed to the manager.
        manager.Yes = Button("Yes", panels._pnlADs.transform, panels._yesAds).AddComponent<UILabel>();
        manager.No = Button("No", panels._pnlADs.transform, panels._closePnlAds).AddComponent<UILabel>();
        panels._pnlHint = Panel("HintPanel", null, 1529, 0);
        Make("HintImage", panels._pnlHint.transform).AddComponent<HintLoad>();
        Button("CloseHint", panels._pnlHint.transform, panels._closeHint);
        panels._LineHint = Panel("LineHint", null, 0, -100, false);
        panels._LineHint.GetComponent<TweenPosition>().to = Vector3.zero;
        panels._pnlStore = Panel("StorePanel", null, 0, -773);
        Button("CloseStore", panels._pnlStore.transform, panels._closePnlStore);

        // The win panel starts inactive. StarAnimation's Start, and so its three messages, runs
        // only once the panel becomes active.
        GameObject win = Make("WinPanel", null, 0, 0, false);
        pnlWinCTL won = win.AddComponent<pnlWinCTL>();
        win.AddComponent<StarAnimation>();
        won._line = lines;
        won._min = mini;
        won._wwin = Make("Stars", win.transform).AddComponent<SetStar>();
        won._star1 = Sprite("WinStar1", won._wwin.transform, "star", false);
        won._star2 = Sprite("WinStar2", won._wwin.transform, "star", false);
        won._star3 = Sprite("WinStar3", won._wwin.transform, "star", false);
        won._txtTime = Label("WinTime", win.transform).gameObject;
        won._coinAFterGame = Label("WinCoins", win.transform);
        GameObject bonus = Make("Bonus", win.transform);
        won.x50 = Label("BonusOffer", bonus.transform);
        // The x2Coin button's click goes to pnlWinCTL, while the button itself is handed to
        // pnlCTL.
        panels._btnX2Coin = Button("x2Coin", bonus.transform, won.x2Coin);
        Button("Share", win.transform, won._share);
        won._nextButton = Button("Next", win.transform, won._nextLevel);
        manager._pnlWin = win;
        BuildSampleLevel();
    }

    /// <summary>One sample level: a ball that wins with two coins, a rock, a no-draw zone, a paint zone,
    /// spikes, a spring and water.</summary>
    static void BuildSampleLevel()
    {
        GameObject ball = Circle("Ball", -400, 200, 20, "Ball").gameObject;
        ball.AddComponent<Rigidbody2D>();
        // _countWin 2 matches the two coins of this level.
        ball.AddComponent<EatCoin>()._countWin = 2;
        ball.AddComponent<setID>()._type = setID.IdName.Ball;
        // The coins are triggers, so "touch Ball Coin1" sends trigger messages. The rock is solid,
        // so "touch Ball Rock" sends collision messages.
        Circle("Coin1", 0, -200, 15, "Coin").isTrigger = true;
        Circle("Coin2", 200, -200, 15, "Coin").isTrigger = true;
        Circle("Rock", 200, 150, 50, "Untagged");
        Circle("NoDrawZone", -200, 200, 60, "NoDraw");
        // The zone reacts to the tag "Ball", which the ball has, and carries a red colour and the
        // new tag "RedBall".
        ChangeBall paint = Circle("PaintZone", -550, 0, 40, "Untagged").gameObject.AddComponent<ChangeBall>();
        paint.GetComponent<Collider2D>().isTrigger = true;
        paint._other = new[] { "Ball" };
        paint._color = new Color32(220, 40, 40, 255);
        paint._changeTag = "RedBall";
        Circle("Spikes", 550, -300, 30, "Untagged").gameObject.AddComponent<Gai>()._other = new[] { "Ball" };
        GameObject spring = Make("SpringBase", null, 450, -150);
        // Circle first places the spring at the root at (0, 1.6). In Unity, SetParent keeps the
        // world position, which would make its local position (-450, 151.6). Setting localPosition
        // again puts it at (0, 1.6) from the base.
        Test platform = Circle("Spring", 0, 1.6f, 20, "Untagged").gameObject.AddComponent<Test>();
        platform.transform.SetParent(spring.transform);
        platform.transform.localPosition = new Vector3(0, 1.6f);
        platform._body = Make("Coil", spring.transform).transform;
        GameObject water = Make("Water", null, 0, -340);
        water.AddComponent<RawImage>();
        water.AddComponent<WaveWater>()._speed = 0.1f;
    }

    /// <summary>
    /// The SpriteRenderer gives Show a colour to list. The collider stays solid unless the caller
    /// sets isTrigger.
    /// </summary>
    static CircleCollider2D Circle(string name, float x, float y, float radius, string tag)
    {
        GameObject go = Make(name, null, x, y);
        go.tag = tag;
        go.AddComponent<SpriteRenderer>();
        CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
        circle.radius = radius;
        return circle;
    }

    /// <summary>The win panel's star animation, an engine asset: its events reach the panel when it
    /// opens.</summary>
    class StarAnimation : MonoBehaviour
    {
        /// <summary>
        /// The three messages go in a row, in the first frame the panel is active, to every script
        /// on the win panel that defines them, such as pnlWinCTL.
        /// </summary>
        void Start()
        {
            gameObject.SendMessage("_setStar2");
            gameObject.SendMessage("_setStar3");
            gameObject.SendMessage("_soundEndStar3");
        }
    }
}
