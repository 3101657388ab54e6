/*
 * Builds every scene of the game in code and registers each builder with Host under its scene
 * name. Register must run before any scene loads; it also fills Resources with the item prefabs,
 * sprites and audio clips that the scripts load by path. Each builder creates named objects
 * through the Obj, Add, Label and Panel helpers and assigns them to the public fields of the
 * game's controllers, so object names and field wiring match what the scripts and Program look up.
 * Holes are built by one method, set apart by hole number, next scene and par.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes built in code, with the objects, names and inspector values that the scripts
/// use, and Resources filled with blank placeholder prefabs and assets.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The group's scene name; it is given to each hole as HoleGroup and is what Program's
    /// CoursePieces loads.
    /// </summary>
    public const string Group = "GreenHoles";

    public static void Register()
    {
        // Resources are filled first, so the clip lookups done while building a scene find their
        // assets.
        FillResources();
        Host.RegisterScene("Welcome", Welcome);
        Host.RegisterScene("Accessory", Accessory);
        Host.RegisterScene("Tutorial", Tutorial);
        // Hole 1 leads to GreenHole2 with par 3, and hole 2 leads back to the welcome scene with
        // par 2.
        Host.RegisterScene("GreenHole1", () => Hole("hole1", "GreenHole2", 3));
        Host.RegisterScene("GreenHole2", () => Hole("hole2", "Welcome", 2));
        Host.RegisterScene(Group, GreenHoles);
    }

    /// <summary>
    /// Defaults give a root object at the origin; the position is set after parenting, so it is a
    /// world position, and the active flag is set last.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true, Vector3 position = default)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent);
        g.transform.position = position;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The new() constraint lets Add create any of the components used here under a new named
    /// object.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() =>
        Obj(name, parent, active).AddComponent<T>();

    static Text Label(string name, Transform parent, bool active = true) => Add<Text>(name, parent, active);

    /// <summary>
    /// A panel starts inactive, while its labels, named by texts, are active children of it.
    /// </summary>
    static GameObject Panel(string name, Transform parent, params string[] texts)
    {
        GameObject panel = Obj(name, parent, false);
        foreach (string text in texts) Label(text, panel.transform);
        return panel;
    }

    static void Music(GameObject owner) =>
        owner.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("AudioSources/background-music");

    /// <summary>
    /// Registers four accessories with prices and offsets, two trails, three balls that also get a
    /// MeshRenderer, and nine audio clips.
    /// </summary>
    static void FillResources()
    {
        Item("HeadItems/cap", 300, new Vector3(0, 0.6f, 0));
        Item("HeadItems/crown", 2500, new Vector3(0, 0.7f, 0));
        Item("FaceItems/glasses", 200, new Vector3(0, 0.1f, 0.45f));
        Item("FaceItems/mustache", 150, new Vector3(0, -0.1f, 0.45f));
        Priced("TrailItems/fire-trail", 400);
        Priced("TrailItems/star-trail", 600);
        Priced("BallItems/ball-1", 0).AddComponent<MeshRenderer>();
        Priced("BallItems/ball-2", 500).AddComponent<MeshRenderer>();
        Priced("BallItems/ball-3", 900).AddComponent<MeshRenderer>();
        foreach (string clip in new[] { "background-music", "golf-hit-1", "golf-hit-2", "golf-hit-3", "golf-hole-in-1", "golf-hole-in-2", "golf-hole-in-3", "clap", "coin" })
            Resources.Add("AudioSources/" + clip, new AudioClip());
    }

    /// <summary>
    /// An accessory gets an AccessoryController holding its price and its offset from the ball,
    /// plus a Sprite registered under "Accessory/" followed by the object's name.
    /// </summary>
    static void Item(string path, int price, Vector3 offset)
    {
        var item = new GameObject();
        var controller = item.AddComponent<AccessoryController>();
        controller.price = price;
        controller.position = offset;
        Resources.Add(path, item);
        Resources.Add("Accessory/" + item.name, new Sprite());
    }

    /// <summary>
    /// Returns the object so callers can add more components, as the balls do with MeshRenderer.
    /// </summary>
    static GameObject Priced(string path, int price)
    {
        var item = new GameObject();
        item.AddComponent<TrailController>().price = price;
        Resources.Add(path, item);
        Resources.Add("Accessory/" + item.name, new Sprite());
        return item;
    }

    public static void Welcome()
    {
        Transform canvas = Obj("Canvas").transform;
        GameObject owner = Obj("WellcomeController");
        Music(owner);
        var c = owner.AddComponent<WellcomeController>();
        // The three welcome balls stand at x -2, 0 and 2.
        c.ballTransform1 = Obj("Ball1", null, true, new Vector3(-2, 0, 0)).transform;
        c.ballTransform2 = Obj("Ball2").transform;
        c.ballTransform3 = Obj("Ball3", null, true, new Vector3(2, 0, 0)).transform;
        c.langPanel = Obj("LanguePanel", canvas, false);
        c.levelPanel = Obj("LevelPanel", canvas, false);
        GameObject forest = Obj("ForestButton", Obj("GridWithOutElementOrOption", c.levelPanel.transform).transform);
        Add<Image>("Image", forest.transform);
        // The Forest price label that Program's ShowWelcome checks for being shown.
        Label("Text", forest.transform).text = "10000";
        // The sound, effect and tutorial buttons and texts all sit under this panel, which starts
        // hidden like the language and level panels.
        c.soundEffectPanel = Obj("SoundEffectPanel", canvas, false);
        Transform sound = c.soundEffectPanel.transform;
        c.soundOnButton = Obj("SoundOnButton", sound);
        c.soundOffButton = Obj("SoundOffButton", sound);
        c.effectOnButton = Obj("EffectOnButton", sound);
        c.effectOffButton = Obj("EffectOffButton", sound);
        c.tutorialOnButton = Obj("TutorialOnButton", sound);
        c.tutorialOffButton = Obj("TutorialOffButton", sound);
        c.soundText = Label("SoundText", sound);
        c.effectText = Label("EffectText", sound);
        c.tutorialText = Label("TutorialText", sound);
        c.messagePanel = Panel("MessagePanel", canvas, "Text");
        c.totalCoinText = Label("TotalCoinText", canvas);
        // Loading panels carry "Text" and "HintText" labels, the names that Program.Load reads.
        c.loadingPanel = Panel("LoadingPanel", canvas, "Text", "HintText");
    }

    public static void Accessory()
    {
        Transform canvas = Obj("Canvas").transform;
        GameObject owner = Obj("AccessorySceneController");
        Music(owner);
        var c = owner.AddComponent<AccessorySceneController>();
        GameObject ball = Obj("Ball");
        ball.AddComponent<Rigidbody>();
        c.ballTransform = ball.transform;
        // Only the head list starts shown; the face, tail and ball lists start hidden.
        c.headHorizontalItemListPanel = ItemList("HeadHorizontalItemListPanel", canvas, true);
        c.faceHorizontalItemListPanel = ItemList("FaceHorizontalItemListPanel", canvas, false);
        c.tailHorizontalItemListPanel = ItemList("TailHorizontalItemListPanel", canvas, false);
        c.ballHorizontalItemListPanel = ItemList("BallHorizontalItemListPanel", canvas, false);
        // Tab buttons get distinct positions: head at x -300 and the others at -280, with y
        // falling by 80 down the column.
        Obj("HeadItemsButton", canvas, true, new Vector3(-300, 200, 0));
        Obj("FaceItemsButton", canvas, true, new Vector3(-280, 120, 0));
        Obj("TailItemsButton", canvas, true, new Vector3(-280, 40, 0));
        Obj("BallItemsButton", canvas, true, new Vector3(-280, -40, 0));
        GameObject itemButton = new GameObject("ItemButton");
        itemButton.AddComponent<Button>();
        itemButton.AddComponent<Image>();
        Label("Text", itemButton.transform);
        // The item button is registered as an asset through Host.Asset and given to the shop as
        // the template for its item buttons.
        c.itemPrefab = Host.Asset(itemButton);
        c.mainCamera = Obj("Main Camera", null, true, new Vector3(0, 1, -6));
        c.mainCamera.AddComponent<Camera>();
        c.backgrounds = Obj("Backgrounds", null, true, new Vector3(0, 0, 10));
        // The four price labels start hidden.
        c.headItemText = Label("HeadItemText", canvas, false);
        c.faceItemText = Label("FaceItemText", canvas, false);
        c.trailItemText = Label("TrailItemText", canvas, false);
        c.ballItemText = Label("BallItemText", canvas, false);
        c.totalCoinText = Label("TotalCoinText", canvas);
        c.SaveSystem = Add<ParticleSystem>("SaveParticle");
        c.messagePanel = Panel("MessagePanel", canvas, "Text");
        c.loadingPanel = Panel("LoadingPanel", canvas, "Text", "HintText");
    }

    /// <summary>
    /// Every list gets a grid child named "GridWithOutElementOrOption", which Program's ClickItem
    /// and Shop look up by that name.
    /// </summary>
    static GameObject ItemList(string name, Transform canvas, bool active)
    {
        GameObject panel = Obj(name, canvas, active);
        Obj("GridWithOutElementOrOption", panel.transform);
        return panel;
    }

    public static void Tutorial()
    {
        Transform canvas = Obj("Canvas").transform;
        var c = Obj("TutorialController").AddComponent<TutorialController>();
        c.ForceDescText = Label("ForceDescText", canvas);
        c.MoveDescText = Label("MoveDescText", canvas);
        c.HitDescText = Label("HitDescText", canvas);
        c.ReloadDescText = Label("ReloadDescText", canvas);
        c.ScoreboardDesc = Label("ScoreboardDesc", canvas);
    }

    public static void Hole(string holeNumber, string nextHole, int par)
    {
        Transform canvas = Obj("Canvas").transform;
        GameObject controller = Obj("GameController");
        // The ball starts at (0, 0.1, 0) with a Rigidbody; the camera starts at (0, 2, -5) and has
        // a Rigidbody too.
        GameObject ballObj = Obj("Ball", null, true, new Vector3(0, 0.1f, 0));
        ballObj.AddComponent<Rigidbody>();
        GameObject arrow = Obj("Arrow");
        arrow.transform.eulerAngles = new Vector3(90, 0, 0);
        GameObject cam = Obj("Main Camera", null, true, new Vector3(0, 2, -5));
        cam.AddComponent<Camera>();
        cam.AddComponent<Rigidbody>();
        // One touch pad is shared by the game controller, the ball, the arrow and the camera, so a
        // single swipe reaches all of them.
        var touchPad = Add<SimpleTouchPad>("TouchPad", canvas);
        var forcePad = Add<SimpleTouchPad>("ForcePad", canvas);
        GameObject scoreBoard = Obj("ScoreBoard", canvas);
        Label("Title", scoreBoard.transform);
        // Both buttons start hidden and are found by Program under Canvas/ScoreBoard by name.
        Add<Button>("NextLevelButton", scoreBoard.transform, false);
        Add<Button>("MenuButton", scoreBoard.transform, false);
        GameObject videoPanel = Panel("VideoPanel", canvas, "Text");
        Add<Button>("WatchVideoButton", videoPanel.transform);

        var game = controller.AddComponent<GameControllerScript>();
        game.arrowObj = arrow.transform;
        game.cameraObj = cam.transform;
        game.ballObj = ballObj.transform;
        game.touchPad = touchPad;
        game.scoreBoard = scoreBoard;
        game.HoleNumber = holeNumber;
        game.HoleGroup = Group;
        game.NextHole = nextHole;
        // Two camera path points, given to GameControllerScript.
        game.CameraPath = new List<Vector3> { new Vector3(0, 12, 30), new Vector3(6, 6, 12) };
        game.loadingPanel = Panel("LoadingPanel", canvas, "Text", "HintText");

        Obj("ScoreManager").AddComponent<ScoreManager>();
        var list = Add<PlayerScoreList>("PlayerScoreList", scoreBoard.transform);
        // The three row prefabs share one layout from Row.
        list.playerScoreHeaderPrefab = Row("HeaderRow");
        list.playerScoreEntryPrefab = Row("PlayerRow");
        list.playerYouScoreHeaderPrefab = Row("YouRow");

        var ball = ballObj.AddComponent<BallController>();
        ball.arrowObj = arrow.transform;
        ball.cameraObj = cam.transform;
        ball.touchPad = touchPad;
        ball.fourcePad = forcePad;
        ball.gameController = controller;
        ball.par = par;
        ball.SandSprayObj = Host.Asset(new GameObject("SandSpray")).transform;
        ball.holeInOneParticle = Host.Asset(new GameObject("HoleInOneParticle"));
        ball.ForceText = Label("ForceText", canvas);
        ball.hitText = Label("HitText", canvas);
        ball.scoreBoard = scoreBoard;
        ball.powerImage = Add<Image>("PowerImage", canvas);
        ball.totalCoinText = Label("TotalCoinText", canvas, false);
        ball.levelCoinText = Label("LevelCoinText", canvas, false);
        ball.hitButton = Add<Button>("HitButton", canvas).gameObject;
        ball.videoPanel = videoPanel;
        // Found by name from Program, so it is created without being assigned to any field.
        Label("GameResultText", canvas);

        // The arrow and the camera get the same touch pad as the ball.
        arrow.AddComponent<ArrowController>().touchPad = touchPad;
        var follow = cam.AddComponent<CameraController>();
        follow.ballObj = ballObj.transform;
        follow.touchPad = touchPad;
    }

    static GameObject Row(string name)
    {
        var row = new GameObject(name);
        Label("Header.UserName", row.transform);
        // Each row has 20 labels: the name, one per hole from 1 to 18, and the total.
        for (int hole = 1; hole <= 18; hole++) Label("Header.Hole" + hole, row.transform);
        Label("Header.Total", row.transform);
        return Host.Asset(row);
    }

    /// <summary>The group's course: the cup, the traps and one of each course piece.</summary>
    public static void GreenHoles()
    {
        // These colliders are found by name in Program and sent to the ball by hand as trigger
        // messages.
        Add<Collider>("CupColider");
        Add<Collider>("SandTrap");
        Add<Collider>("baundry");
        Add<Collider>("Ramp");
        // The coin sits at (0, 0.5, 8), is worth 20 and carries the coin clip.
        GameObject coin = Obj("Coin", null, true, new Vector3(0, 0.5f, 8));
        coin.AddComponent<Collider>();
        coin.AddComponent<CoinController>().CoinValue = 20;
        coin.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("AudioSources/coin");

        GameObject pusher = Obj("Pusher");
        pusher.AddComponent<Collider>();
        Pusher push = pusher.AddComponent<Pusher>();
        push.force = 200;
        push.PushAxis = "X";
        Add<Assets.Scripts.PusherDirection>("PusherDirection").force = 100;
        // The putter starts at z -2 with a constant force of 50 along z.
        GameObject putter = Obj("Putter", null, true, new Vector3(0, 0, -2));
        putter.AddComponent<Rigidbody>();
        putter.AddComponent<ConstantForce>().force = new Vector3(0, 0, 50);
        putter.AddComponent<Putter>();
        // The windmill tumbles 0.2 about z, and the club has no settings.
        RandomRotaitor windmill = Add<RandomRotaitor>("Windmill");
        windmill.tumble = 0.2f;
        windmill.RotationAxis = "z";
        Add<RotateClub>("Club");
        // Both sliders share speed 50 and a range from -1 to 1.
        SliderController slider = Add<SliderController>("Slider");
        slider.speed = 50;
        slider.min = -1;
        slider.max = 1;
        SliderController2 slider2 = Add<SliderController2>("Slider2");
        slider2.speed = 50;
        slider2.min = -1;
        slider2.max = 1;
        // The carousel starts at x -5, its own min, and its max is 5 along x.
        GameObject careusel = Obj("Careusel", null, true, new Vector3(-5, 0, 20));
        careusel.AddComponent<Rigidbody>();
        SliderCareusel carry = careusel.AddComponent<SliderCareusel>();
        carry.min = -5;
        carry.max = 5;
        carry.direction = "x";
    }
}
