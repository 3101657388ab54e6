/*
 * Plays a scripted session through every scene of the game and prints what its objects show after
 * each action. Main seeds the random generator, has Scenes register the scene builders, then runs
 * the welcome screen, shop, tutorial, two holes and a scene of course pieces in that order. Each
 * step begins in the scene the step before left open and finds that scene's controllers with
 * FindObjectOfType. Player input is made through Host frames, Input.SetKey, pointer calls, button
 * onClick and trigger or collision messages sent with SendMessage. After actions the saved profile
 * is read back from PlayerPrefs to show what the game stored.
 */
using System;
using Object = UnityEngine.Object;
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part (scenes, frames, input, triggers and clicks) and plays a short
/// session from the welcome screen, printing what the game's objects show.
/// </summary>
public static class Program
{
    static void Say(string line) => Console.WriteLine(line);
    /// <summary>
    /// Starts each section of the output with a blank line and a "== " heading.
    /// </summary>
    static void Title(string line) => Console.WriteLine(Environment.NewLine + "== " + line);

    /// <summary>
    /// Deserializes the JSON stored under the player key on each call, so it returns a snapshot of
    /// what was last saved rather than a live object, and changing it writes nothing back.
    /// </summary>
    public static Player Profile() => PlayerPrefs.GetString(Constances.UserPrefabs.Player).JsonToObject<Player>();

    /// <summary>
    /// Lists only direct children, joined by commas, and gives an empty string for none; it shows
    /// which accessories are parented to a ball.
    /// </summary>
    static string Children(Transform t) => string.Join(", ", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name));

    static string Played()
    {
        // AudioSource.Played collects the clips played so far; "nothing" stands in for an empty
        // list in the printout.
        string played = AudioSource.Played.Count == 0 ? "nothing" : string.Join(", ", AudioSource.Played);
        // Clearing the list means each call reports only sounds played since the previous call, so
        // a second call with nothing in between prints "nothing".
        AudioSource.Played.Clear();
        return played;
    }

    /// <summary>Runs frames while a loading panel shows, then one more so that the new scene starts.</summary>
    static void Load(GameObject loadingPanel, string scene)
    {
        // Scenes.Panel gives every loading panel two labels, "Text" for progress and "HintText"
        // for the hint, and these lookups depend on those names.
        Text progress = loadingPanel.transform.Find("Text").GetComponent<Text>();
        Say("loading panel: " + loadingPanel.transform.Find("HintText").GetComponent<Text>().text);
        // Holds the last progress text printed, so a label that stays the same over many frames is
        // printed once.
        string last = null;
        Host.RunUntil(() =>
        {
            // The progress line is skipped on the frame the scene has switched, since the panel
            // then belongs to the old scene.
            if (Host.Scene != scene && progress.text != last) Say("  " + (last = progress.text));
            return Host.Scene == scene;
        });
        // Callers look up the new scene's controllers as soon as Load returns, so they see the
        // scene after this extra frame.
        Host.Frame();
        Say("scene loaded: " + Host.Scene);
    }

    public static void Main()
    {
        // A fixed seed makes UnityEngine.Random give the same draws on each run, so the printout
        // repeats.
        UnityEngine.Random.InitState(7);
        // Must run before the first LoadScene, because every scene is built by a method registered
        // here.
        Scenes.Register();
        // The order matters: Shop and Tutorial find the WellcomeController of the welcome scene
        // that the step before them leaves open.
        WelcomeScreen();
        Shop();
        Tutorial();
        PlayHoles();
        CoursePieces();
    }

    static void WelcomeScreen()
    {
        Title("Welcome screen, first start");
        SceneManager.LoadScene("Welcome");
        // One frame lets the welcome controller start before its fields and the saved profile are
        // read.
        Host.Frame();
        var welcome = Object.FindObjectOfType<WellcomeController>();
        Player player = Profile();
        Say($"profile saved: {player.TotalCoin} coins, language {player.Language}, tutorial {player.Tutorial}");
        ShowWelcome(welcome);
        // Scenes.Welcome places the three balls at x -2, 0 and 2; their children show the items
        // each one wears.
        foreach (Transform ball in new[] { welcome.ballTransform1, welcome.ballTransform2, welcome.ballTransform3 })
            Say($"{ball.name} wears {Children(ball)}");

        Title("Language");
        welcome.ShowHideLanguePanel();
        Say("language panel open: " + welcome.langPanel.activeSelf);
        welcome.SetLanguage("TR");
        // Profile is read again after SetLanguage because the earlier snapshot does not change.
        Say($"TR chosen: panel open {welcome.langPanel.activeSelf}, saved language {Profile().Language}");
        ShowWelcome(welcome);

        Title("Settings");
        welcome.MusicOnOff(true);
        welcome.EffectOnOff(true);
        Say($"music on: playing {welcome.GetComponent<AudioSource>().isPlaying}, on button {welcome.soundOnButton.activeSelf}, off button {welcome.soundOffButton.activeSelf}");
        Say($"effects on: on button {welcome.effectOnButton.activeSelf}, off button {welcome.effectOffButton.activeSelf}");
        // The tutorial flag is turned off and back on, and the profile is re-read each time to
        // show both saved values.
        welcome.TutorialOnOff(false);
        Say($"tutorial off: saved {Profile().Tutorial}, on button {welcome.tutorialOnButton.activeSelf}, off button {welcome.tutorialOffButton.activeSelf}");
        welcome.TutorialOnOff(true);
        Say($"tutorial on: saved {Profile().Tutorial}; saved music {Profile().Music}, effects {Profile().Effect}");
        welcome.ShowHideSoundEffectPanel();
        // All three panels are printed after each open, to show which of them stay open together.
        Say($"sound panel opened: sound {welcome.soundEffectPanel.activeSelf}, level {welcome.levelPanel.activeSelf}, language {welcome.langPanel.activeSelf}");
        welcome.ShowHideLevelPanel();
        Say($"level panel opened: sound {welcome.soundEffectPanel.activeSelf}, level {welcome.levelPanel.activeSelf}, language {welcome.langPanel.activeSelf}");

        Title("Forest course with the coins the game gave");
        // The profile read at the start of this step holds the coins the game gave; this opens the
        // Forest course with them.
        welcome.OpenScene("ForestHole1");
        Host.Frame();
        Say($"level panel open: {welcome.levelPanel.activeSelf}; message: {welcome.messagePanel.GetComponentInChildren<Text>().text}");
        // Runs just past five seconds, then checks whether the message has hidden, which scene is
        // open and whether coins or owned items changed.
        Host.RunSeconds(5.1f);
        Say($"after 5 s: message shown {welcome.messagePanel.activeSelf}; scene {Host.Scene}; coins {Profile().TotalCoin}; Forest owned {Profile().PlayerItems.Contains("Forest")}");
    }

    static void ShowWelcome(WellcomeController welcome)
    {
        // The path follows Scenes.Welcome, LevelPanel/GridWithOutElementOrOption/ForestButton; its
        // "Text" child holds the price 10000, and its activeSelf tells whether the price is shown.
        Transform forest = welcome.levelPanel.transform.Find("GridWithOutElementOrOption/ForestButton");
        Say($"coins {welcome.totalCoinText.text}; texts: {welcome.soundText.text} / {welcome.effectText.text} / {welcome.tutorialText.text}; Forest price shown {forest.Find("Text").gameObject.activeSelf}");
        Say("hint: " + welcome.loadingPanel.transform.Find("HintText").GetComponent<Text>().text);
    }

    static void Shop()
    {
        Title("Shop");
        // The welcome controller starts the load, and Load runs frames on that same controller's
        // loading panel until the scene is "Accessory".
        Object.FindObjectOfType<WellcomeController>().OpenScene("Accessory");
        Load(Object.FindObjectOfType<WellcomeController>().loadingPanel, "Accessory");
        var shop = Object.FindObjectOfType<AccessorySceneController>();
        Say($"coins {shop.totalCoinText.text}; preview ball wears {Children(shop.ballTransform)}");
        // Each of the four lists gets its item buttons under a grid child once the shop has
        // started; every button is printed as its sprite name and label text.
        foreach (GameObject list in new[] { shop.headHorizontalItemListPanel, shop.faceHorizontalItemListPanel, shop.tailHorizontalItemListPanel, shop.ballHorizontalItemListPanel })
        {
            Transform grid = list.transform.Find("GridWithOutElementOrOption");
            Say(list.name + ": " + string.Join(", ", Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i))
                .Select(b => $"{b.GetComponent<Image>().sprite.name} [{b.GetComponentInChildren<Text>().text}]")));
        }
        // Twenty-five frames let the preview ball, camera and background move before their
        // positions are printed.
        Host.RunFrames(25);
        Say($"the ball rolls to {shop.ballTransform.position}; camera {shop.mainCamera.transform.position}, background {shop.backgrounds.transform.position}");

        shop.LoadPanel("BallHorizontalItemListPanel");
        // Scenes puts HeadItemsButton at x -300 and the other tabs at -280, so the printed x
        // values show whether choosing a tab moved them.
        Say($"ball tab: ball list shown {shop.ballHorizontalItemListPanel.activeSelf}, head list shown {shop.headHorizontalItemListPanel.activeSelf}; tab x: head {GameObject.Find("HeadItemsButton").transform.position.x}, ball {GameObject.Find("BallItemsButton").transform.position.x}");
        // ClickItem does not check whether the list is shown, so the cap can be clicked on the
        // head list while the ball tab is open.
        ClickItem(shop.headHorizontalItemListPanel, "cap");
        ClickItem(shop.ballHorizontalItemListPanel, "ball-2");
        Host.Frame();
        Say($"cap and ball-2 tried on: prices {shop.headItemText.text} and {shop.ballItemText.text}; ball wears {Children(shop.ballTransform)}");
        // Saving after the try-ons shows through the profile which items were bought and which
        // coins remain.
        shop.Save();
        Player player = Profile();
        Say($"saved: coins {shop.totalCoinText.text}, outfit {player.HeadItem} / {player.BallItem}, owned {string.Join(", ", player.PlayerItems)}; sparkle {shop.SaveSystem.isPlaying}");
        // The crown is priced at 2500 in Scenes.FillResources, and the second save shows the
        // message and coins that follow from that price.
        shop.AddHeadItem("crown");
        Say($"crown tried on: price {shop.headItemText.text}");
        shop.Save();
        Say($"saved again: message {shop.messagePanel.GetComponentInChildren<Text>().text}; coins {Profile().TotalCoin}, head item {Profile().HeadItem}");
        // Just over three seconds, to check whether the save message has hidden.
        Host.RunSeconds(3.1f);
        Say("after 3 s: message shown " + shop.messagePanel.activeSelf);
        shop.OpenScene("Welcome");
        Load(shop.loadingPanel, "Welcome");
        Say("welcome screen coins: " + Object.FindObjectOfType<WellcomeController>().totalCoinText.text);
    }

    /// <summary>The host holds a key down for some frames.</summary>
    public static void Hold(string key, int frames)
    {
        Input.SetKey(key, true);
        // The key is released only after the frames run, so each of those frames sees it held.
        Host.RunFrames(frames);
        Input.SetKey(key, false);
    }

    /// <summary>The host's finger comes down on a pad, drags by delta and stays there some frames.</summary>
    public static void Swipe(Component pad, Vector2 delta, int frames)
    {
        // Every swipe starts from the same point, (100, 100); the finger drags once to from +
        // delta and lifts at that same end point.
        var from = new Vector2(100, 100);
        Host.PointerDown(pad.gameObject, from);
        Host.Drag(pad.gameObject, from + delta);
        // The finger stays down at the end point for these frames before it is lifted.
        Host.RunFrames(frames);
        Host.PointerUp(pad.gameObject, from + delta);
    }

    /// <summary>The host's click on an item button of a shop list.</summary>
    public static void ClickItem(GameObject list, string item)
    {
        // Scenes.ItemList names each list's grid "GridWithOutElementOrOption"; the buttons are the
        // grid's children.
        Transform grid = list.transform.Find("GridWithOutElementOrOption");
        // Matches the button by its Image sprite name; First throws InvalidOperationException when
        // no button in the list matches.
        Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i))
            .First(b => b.GetComponent<Image>().sprite.name == item).GetComponent<Button>().onClick.Invoke();
    }

    static void Tutorial()
    {
        Title("First course while the tutorial flag is on");
        var welcome = Object.FindObjectOfType<WellcomeController>();
        // The tutorial flag was left on by WelcomeScreen, so opening GreenHole1 ends in the
        // "Tutorial" scene, which is what Load waits for.
        welcome.OpenScene("GreenHole1");
        Say("tutorial flag saved: " + Profile().Tutorial);
        Load(welcome.loadingPanel, "Tutorial");
        var tutorial = Object.FindObjectOfType<TutorialController>();
        foreach (Text label in new[] { tutorial.ForceDescText, tutorial.MoveDescText, tutorial.HitDescText, tutorial.ReloadDescText, tutorial.ScoreboardDesc })
            Say($"{label.name}: {label.text}");
    }

    static void PlayHoles()
    {
        Title("Hole 1");
        // The tutorial scene has no script to leave it: the host takes the player back to the menu.
        SceneManager.LoadScene("Welcome");
        Host.Frame();
        var welcome = Object.FindObjectOfType<WellcomeController>();
        welcome.OpenScene("GreenHole1");
        Load(welcome.loadingPanel, "GreenHole1");
        var game = Object.FindObjectOfType<GameControllerScript>();
        var ball = Object.FindObjectOfType<BallController>();
        var scores = Object.FindObjectOfType<ScoreManager>();
        // In Scenes.Hole the hit button's parent is the hole's canvas, so this reaches the canvas
        // through the ball's own field.
        GameObject canvas = ball.hitButton.transform.parent.gameObject;
        Say($"canvas shown {canvas.activeSelf}; camera flies from {game.cameraObj.position}; course pieces: {Object.FindObjectOfType<Pusher>().name}, {Object.FindObjectOfType<SliderCareusel>().name} ...");
        // Runs frames until the canvas shows; the next line prints the camera and ball from that
        // point.
        Host.RunUntil(() => canvas.activeSelf);
        Say($"after the flight: camera {game.cameraObj.position}, ball {ball.transform.position} + offset {game.offset}; canvas shown {canvas.activeSelf}");
        // In a hole the item has no ball as parent; its AccessoryController moves it each frame,
        // so its position is printed on its own.
        AccessoryController hat = Object.FindObjectOfType<AccessoryController>();
        Say($"ball wears {Children(ball.transform)}, colour {ball.GetComponentInChildren<MeshRenderer>().material.color}, and {hat.name} at {hat.transform.position}");
        // "You" is the player's own name in the score manager, the same name used with GetScore
        // below.
        Say("opponents: " + string.Join(", ", scores.GetPlayerNames().Where(n => n != "You")));
        Say($"texts: {ball.hitText.text}; {ball.scoreBoard.transform.Find("Title").GetComponent<Text>().text}; {ball.videoPanel.transform.Find("Text").GetComponent<Text>().text}");

        // Steering is shown two ways, with the A key held and with a drag across the touch pad,
        // printing yaw, arrow and camera after each.
        Hold("a", 30);
        Say($"A held 30 frames: ball yaw {ball.transform.eulerAngles.y}, arrow {game.arrowObj.eulerAngles}, camera {game.cameraObj.position}");
        Swipe(ball.touchPad, new Vector2(60, 0), 10);
        Say($"touch pad dragged right 10 frames: ball yaw {ball.transform.eulerAngles.y}, arrow {game.arrowObj.eulerAngles}, camera {game.cameraObj.position}");

        // Force is shown by the W key, the force pad and the plus and minus calls, each followed
        // by the force and the power bar or arrow.
        Hold("w", 20);
        Say($"W held 20 frames: force {ball.zForce}, power bar {ball.powerImage.fillAmount:F3}");
        Swipe(ball.fourcePad, new Vector2(0, 60), 5);
        Say($"force pad dragged up 5 frames: force {ball.zForce}, power bar {ball.powerImage.fillAmount:F3}");
        ball.IncreaseForce();
        Say($"+ : force {ball.zForce}, arrow length {game.arrowObj.localScale.y:F2}");
        ball.DecreaseForce();
        ball.DecreaseForce();
        Say($"- twice: force {ball.zForce}, arrow length {game.arrowObj.localScale.y:F2}, power bar {ball.powerImage.fillAmount:F3}");

        Played();
        Hit(ball, game);
        // The trap is found before the ball moves; after ten frames the trigger is sent by hand
        // with the trap's collider and the drag it leaves is printed.
        GameObject sand = GameObject.Find("SandTrap");
        Host.RunFrames(10);
        ball.SendMessage("OnTriggerEnter", sand.GetComponent<Collider>());
        Say($"into the sand trap at {ball.transform.position}: drag {ball.GetComponent<Rigidbody>().drag}");
        // Runs until the hit button shows again, which is how the ball is seen to have stopped.
        Host.RunUntil(() => ball.hitButton.activeSelf);
        Say($"stopped by itself at {ball.transform.position}: speed {ball.GetComponent<Rigidbody>().velocity.magnitude}, hit button {ball.hitButton.activeSelf}, arrow {game.arrowObj.localScale}");

        Hit(ball, game);
        // Host.Asset's SandSpray is spawned as a copy, so "(Clone)" is added to its name; the
        // check shows whether hitting from the sand spawned it.
        Say("sand spray: " + (GameObject.Find("SandSpray(Clone)") != null));
        Host.RunFrames(5);
        ball.SendMessage("OnTriggerExit", sand.GetComponent<Collider>());
        Host.RunFrames(5);
        GameObject coin = GameObject.Find("Coin");
        // After one frame, Find shows whether the coin object is gone and Played shows whether its
        // clip played.
        ball.SendMessage("OnTriggerEnter", coin.GetComponent<Collider>());
        Host.Frame();
        Say($"coin of {coin.GetComponent<CoinController>().CoinValue} collected: coin left {GameObject.Find("Coin") != null}; sound {Played()}");
        // The position before the boundary trigger is kept to compare with where the ball is put
        // back.
        Vector3 before = ball.transform.position;
        ball.SendMessage("OnTriggerEnter", GameObject.Find("baundry").GetComponent<Collider>());
        Say($"boundary at {before}: ball back at {ball.transform.position}, speed {ball.GetComponent<Rigidbody>().velocity.magnitude}");
        Hold("space", 2);
        Say($"Space: hit button {ball.hitButton.activeSelf}, arrow {game.arrowObj.localScale}");
        // Enter and exit are sent as a pair, so the ball does not stay marked as on a moving
        // object for the next hit.
        ball.SendMessage("OnTriggerEnter", GameObject.Find("Ramp").GetComponent<Collider>());
        Say("on the ramp: moving object " + ball.ballIsOnMovingObj);
        ball.SendMessage("OnTriggerExit", GameObject.Find("Ramp").GetComponent<Collider>());

        Hit(ball, game);
        Host.RunFrames(10);
        // Ten frames after the third hit the cup trigger is sent; one more frame lets the result
        // texts and saved coins update.
        ball.SendMessage("OnTriggerEnter", GameObject.Find("CupColider").GetComponent<Collider>());
        Host.Frame();
        Say($"in the cup: {GameObject.Find("GameResultText").GetComponent<Text>().text}; {ball.levelCoinText.text}; total coins {ball.totalCoinText.text}, saved {Profile().TotalCoin}; sounds {Played()}");
        ShowBoard(ball);
        // Both buttons start inactive in Scenes.Hole, so true shows the score board enabled them.
        Say($"next button {GameObject.Find("Canvas/ScoreBoard/NextLevelButton").activeSelf}, menu button {GameObject.Find("Canvas/ScoreBoard/MenuButton").activeSelf}");

        Title("Rewarded video");
        ball.ShowStandardVideoAd();
        Say($"{ball.levelCoinText.text}; total coins {ball.totalCoinText.text}, saved {Profile().TotalCoin}; {ball.videoPanel.transform.Find("Text").GetComponent<Text>().text}; watch button {ball.videoPanel.transform.Find("WatchVideoButton").gameObject.activeSelf}");

        Title("Next hole");
        game.NextLevel();
        // Scenes builds hole 1 with "GreenHole2" as its next hole, which is the scene Load waits
        // for.
        Load(game.loadingPanel, "GreenHole2");
        // Every reference is found again, since the old scene's objects were replaced by the load.
        game = Object.FindObjectOfType<GameControllerScript>();
        ball = Object.FindObjectOfType<BallController>();
        canvas = ball.hitButton.transform.parent.gameObject;
        Host.RunUntil(() => canvas.activeSelf);
        // ShowHide is called twice, with a frame between, so the board is printed open and then
        // shown closed.
        ball.ShowHide();
        Host.Frame();
        ShowBoard(ball);
        ball.ShowHide();
        Say("board closed: shown " + ball.scoreBoard.activeSelf);

        Title("Reload");
        // Two strokes are played with a Space press between, then Reload; the printout compares
        // the ball with its start and reads hole 2's score for "You".
        Vector3 start = ball.transform.position;
        Hit(ball, game);
        Host.RunFrames(20);
        Hold("space", 2);
        Hit(ball, game);
        Host.RunFrames(20);
        ball.Reload();
        Say($"reload after two strokes from {start}: ball at {ball.transform.position}, {ball.hitText.text}, hole score {Object.FindObjectOfType<ScoreManager>().GetScore("You", "hole2")}");

        Title("Menu");
        game.OpenScene("Welcome");
        Load(game.loadingPanel, "Welcome");
        Say("welcome screen coins: " + Object.FindObjectOfType<WellcomeController>().totalCoinText.text);
    }

    static void Hit(BallController ball, GameControllerScript game)
    {
        // Drains earlier sounds, so the Played after the hit lists only what the hit played.
        Played();
        ball.Hit();
        Host.Frame();
        Say($"hit: sound {Played()}; {ball.hitText.text}; speed {ball.GetComponent<Rigidbody>().velocity.magnitude:F2}; arrow {game.arrowObj.localScale}; hit button {ball.hitButton.activeSelf}");
    }

    static void ShowBoard(BallController ball)
    {
        // Each row is a copy of one of Scenes.Row's prefabs, with labels "Header.UserName",
        // "Header.Hole1" to "Header.Hole18" and "Header.Total"; only holes 1 and 2 are printed.
        Transform list = Object.FindObjectOfType<PlayerScoreList>().transform;
        Say($"score board shown {ball.scoreBoard.activeSelf}:");
        for (int i = 0; i < list.childCount; i++)
        {
            Transform row = list.GetChild(i);
            string Cell(string name) => row.Find(name).GetComponent<Text>().text;
            // The alignments -14 and -3 left-justify name and scores so that rows line up.
            Say($"  {Cell("Header.UserName"),-14} hole1 {Cell("Header.Hole1"),-3} hole2 {Cell("Header.Hole2"),-3} total {Cell("Header.Total")}");
        }
    }

    static void CoursePieces()
    {
        Title("Course pieces");
        // Scenes.Group is the scene that holds one of each course piece, the cup and the traps.
        SceneManager.LoadScene(Scenes.Group);
        // A bare ball is built here, tilted to yaw 45 and roll 10, so that the change the Pusher
        // makes to its rotation shows.
        var body = new GameObject("Ball");
        Rigidbody rigidbody = body.AddComponent<Rigidbody>();
        Collider collider = body.AddComponent<Collider>();
        body.transform.eulerAngles = new Vector3(0, 45, 10);
        Host.Frame();
        // The scene sets Pusher to force 200 on axis "X" and PusherDirection to force 100, the
        // values printed in these lines.
        GameObject.Find("Pusher").SendMessage("OnTriggerEnter", collider);
        Say($"Pusher (X, 200): ball turned to {body.transform.eulerAngles}, velocity {rigidbody.velocity}");
        GameObject.Find("PusherDirection").SendMessage("OnTriggerEnter", collider);
        Say($"PusherDirection (100): velocity {rigidbody.velocity}");
        // Velocity is zeroed so the pushes do not carry into the pieces tested next.
        rigidbody.velocity = Vector3.zero;

        // The cap's prefab has offset (0, 0.6, 0); with its ballObj set, moving the ball to (3, 0,
        // 4) should show the cap at (3, 0.6, 4) after a frame.
        var head = (GameObject)Object.Instantiate(Resources.Load("HeadItems/cap"));
        head.GetComponent<AccessoryController>().ballObj = body.transform;
        body.transform.position = new Vector3(3, 0, 4);
        Host.Frame();
        Say($"AccessoryController: ball moved to {body.transform.position}, its cap follows to {head.transform.position}");

        Transform putter = GameObject.Find("Putter").transform;
        Host.RunFrames(5);
        Say($"Putter before Fire1: at {putter.position}");
        // The Putter's position is printed before and after Fire1 is held ten frames, then an
        // empty Collision is sent to see whether the strike leaves it in the scene.
        Hold("Fire1", 10);
        Say($"Putter after Fire1: at {putter.position}");
        putter.SendMessage("OnCollisionEnter", new Collision());
        Host.Frame();
        Say("Putter after its strike: still there " + (GameObject.Find("Putter") != null));

        Transform windmill = GameObject.Find("Windmill").transform, club = GameObject.Find("Club").transform;
        Transform slider = GameObject.Find("Slider").transform, slider2 = GameObject.Find("Slider2").transform;
        // A stays held across all five frames so that the Club, which reads it, turns while the
        // windmill and the sliders move on their own.
        Input.SetKey("a", true);
        for (int frame = 1; frame <= 5; frame++)
        {
            Host.Frame();
            Say($"frame {frame}: Windmill {windmill.eulerAngles.z}, Club (A held) {club.eulerAngles.y}, Slider x {slider.position.x}, Slider2 x {slider2.position.x}");
        }
        Input.SetKey("a", false);

        Transform careusel = GameObject.Find("Careusel").transform;
        float lastX = careusel.position.x;
        // Runs until x goes down between two frames; lastX is updated every frame, so this stops
        // the first time the carousel jumps back from its max of 5.
        Host.RunUntil(() =>
        {
            bool wrapped = careusel.position.x < lastX;
            lastX = careusel.position.x;
            return wrapped;
        });
        Say($"SliderCareusel: carried along x to 5, then back to {careusel.position.x} and pushed again at {careusel.GetComponent<Rigidbody>().velocity}");
        // Both prices come from the scene's inspector values: 400 for fire-trail in FillResources
        // and 20 for the coin in GreenHoles.
        Say($"TrailController: {Resources.Load("TrailItems/fire-trail").name} costs {((GameObject)Resources.Load("TrailItems/fire-trail")).GetComponent<TrailController>().price} coins; CoinController: a coin is worth {GameObject.Find("Coin").GetComponent<CoinController>().CoinValue}");
    }
}
