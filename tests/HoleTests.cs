/*
 * Plays holes of the green course through the hole scene's BallController and checks aiming,
 * hitting, stopping, hazards, coins, the cup's results and the group's scores. Each test resets
 * the world. Play saves a profile with the cap, ball-2, an effects flag and a red colour, opens
 * the scene and runs frames until a stroke can be made. Trigger sends the ball a trigger message
 * carrying a named scene object's Collider. Strokes hits a given number of times and then runs one
 * frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HoleTests
{
    public HoleTests()
    {
        World.Fresh();
    }

    static BallController Play(string scene = "GreenHole1", bool effects = true)
    {
        var player = World.NewPlayer(1000, "EN", "cap", "ball-2");
        (player.HeadItem, player.BallItem, player.Effect, player.Color) = ("cap", "ball-2", effects, new Color(1, 0, 0));
        World.Save(player);
        var ball = World.Open<BallController>(scene);
        // Play waits for the hit button's parent, not the button itself, to become active.
        Host.RunUntil(() => ball.hitButton.transform.parent.gameObject.activeSelf);
        return ball;
    }

    static void Trigger(BallController ball, string name, string message = "OnTriggerEnter") =>
        ball.SendMessage(message, GameObject.Find(name).GetComponent<Collider>());

    static GameControllerScript Game => Object.FindObjectOfType<GameControllerScript>();
    static ScoreManager Scores => Object.FindObjectOfType<ScoreManager>();
    static string ResultText => GameObject.Find("GameResultText").GetComponent<Text>().text;

    static void Strokes(BallController ball, int count)
    {
        // All the hits land before a single frame runs.
        for (int i = 0; i < count; i++) ball.Hit();
        Host.Frame();
    }

    [Fact]
    public void AHoleStartsWithTheFlightTheOutfitAndThreeOpponents()
    {
        var ball = Play();
        Assert.Equal(ball.transform.position + Game.firstOffset, Game.cameraObj.position);
        // Three opponents besides "You" join the hole.
        Assert.Equal(3, Scores.GetPlayerNames().Count(n => n != "You"));
        var hat = Object.FindObjectOfType<AccessoryController>();
        // The accessory's position field is an offset from the ball.
        Assert.Equal(ball.transform.position + hat.position, hat.transform.position);
        Assert.Equal(new Color(1, 0, 0), ball.GetComponentInChildren<MeshRenderer>().material.color);
        Assert.Equal("Score Board", ball.scoreBoard.transform.Find("Title").GetComponent<Text>().text);
    }

    [Fact]
    public void KeysAndPadsTurnTheAimAndSetTheForce()
    {
        var ball = Play();
        // Holding a turns the ball and the arrow together to 350 degrees. The swipe then turns the
        // aim 20 degrees the other way, to 10, and the pad is released when it ends.
        Program.Hold("a", 10);
        Assert.Equal(350, ball.transform.eulerAngles.y, 2);
        Assert.Equal(350, Game.arrowObj.eulerAngles.y, 2);
        Program.Swipe(ball.touchPad, new Vector2(50, 0), 20);
        Assert.Equal(10, ball.transform.eulerAngles.y, 2);
        Assert.False(ball.touchPad.isUsingTouchPad);

        Program.Hold("w", 10);
        Program.Swipe(ball.fourcePad, new Vector2(0, 50), 5);
        ball.IncreaseForce();
        ball.DecreaseForce();
        ball.DecreaseForce();
        // The power bar shows zForce over 1500: 425 / 1500 ≈ 0.2833.
        Assert.Equal(425, ball.zForce);
        Assert.Equal(425f / 1500, ball.powerImage.fillAmount, 4);
        Assert.Equal(0.95f, Game.arrowObj.localScale.y, 4);
    }

    [Fact]
    public void AHitPlaysASoundByForceCountsTheStrokeAndPushesTheBall()
    {
        var ball = Play();
        AudioSource.Played.Clear();
        // A force of 500 selects golf-hit-2 and gives the ball a speed of 10. After the stroke the
        // force falls back to 300, the stroke is counted and the arrow is shrunk to zero.
        ball.zForce = 500;
        Strokes(ball, 1);
        Assert.Equal(new[] { "golf-hit-2" }, AudioSource.Played);
        Assert.Equal(("Hit : 1", 1, 300f), (ball.hitText.text, Scores.GetScore("You", "hole1"), ball.zForce));
        Assert.False(ball.hitButton.activeSelf);
        Assert.Equal(Vector3.zero, Game.arrowObj.localScale);
        Assert.Equal(10, ball.GetComponent<Rigidbody>().velocity.magnitude, 3);
    }

    [Fact]
    public void ABallStopsBelowTheThresholdButNotAtRestNorOnARamp()
    {
        var ball = Play();
        var body = ball.GetComponent<Rigidbody>();
        Strokes(ball, 1);
        // On the ramp a slow ball keeps rolling. Off the ramp a ball at exactly zero speed still
        // does not count as stopped. Only a slow but moving ball, at 0.1, brings back the hit
        // button and a full-size arrow.
        Trigger(ball, "Ramp");
        body.velocity = new Vector3(0, 0, 0.1f);
        Host.Frame();
        Assert.False(ball.hitButton.activeSelf);
        Trigger(ball, "Ramp", "OnTriggerExit");
        body.velocity = Vector3.zero;
        Host.Frame();
        Assert.False(ball.hitButton.activeSelf);
        body.velocity = new Vector3(0, 0, 0.1f);
        Host.Frame();
        Assert.True(ball.hitButton.activeSelf);
        Assert.Equal(Vector3.one, Game.arrowObj.localScale);
        Assert.False(ball.ballIsRolling);
    }

    [Fact]
    public void SandSlowsTheBallUntilItStopsAndAHitFromItSpraysSand()
    {
        var ball = Play();
        Strokes(ball, 1);
        Trigger(ball, "SandTrap");
        // The sand must bring the ball to rest within 100 frames. A stroke from the sand spawns
        // the spray, and leaving the sand resets the drag to 0.
        Assert.True(Host.RunUntil(() => ball.hitButton.activeSelf, 100));
        Strokes(ball, 1);
        Assert.NotNull(GameObject.Find("SandSpray(Clone)"));
        Trigger(ball, "SandTrap", "OnTriggerExit");
        Assert.Equal(0, ball.GetComponent<Rigidbody>().drag);
    }

    [Fact]
    public void ABoundaryPutsTheBallBackWhereItWasLastHitFrom()
    {
        var ball = Play();
        Strokes(ball, 1);
        Host.RunFrames(20);
        // The spot is taken after the first shot has rolled and space is held, right before the
        // second stroke. The boundary must return the ball to that spot with zero velocity.
        Program.Hold("space", 2);
        Vector3 spot = ball.transform.position;
        Strokes(ball, 1);
        Host.RunFrames(20);
        Trigger(ball, "baundry");
        Assert.Equal(spot, ball.transform.position);
        Assert.Equal(Vector3.zero, ball.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void ACoinSoundsOnceAtItsPlaceOnlyWithEffectsOn()
    {
        // Each pass starts from a fresh world. The coin is gone after one frame either way, but
        // its sound, logged with the coin's place, plays only when effects are on.
        foreach (bool effects in new[] { false, true })
        {
            World.Fresh();
            var ball = Play(effects: effects);
            AudioSource.Played.Clear();
            Trigger(ball, "Coin");
            Host.Frame();
            Assert.Null(GameObject.Find("Coin"));
            Assert.Equal(effects ? new[] { "coin at (0.00, 0.50, 8.00)" } : new string[0], AudioSource.Played);
        }
    }

    [Fact]
    public void TheCupFinishesTheHoleWithResultCoinsScoresAndTheBoard()
    {
        var ball = Play();
        // A coin and three strokes give "Par" and 70 level coins, so the total goes from 1000 to
        // 1070. The ad test below gets 50 for three strokes without a coin, which puts the coin's
        // worth at 20.
        Trigger(ball, "Coin");
        Strokes(ball, 3);
        AudioSource.Played.Clear();
        Trigger(ball, "CupColider");
        Host.Frame();
        Assert.Equal(("Par", "Coins: 70", "1070"), (ResultText, ball.levelCoinText.text, ball.totalCoinText.text));
        Assert.Equal(1070, Program.Profile().TotalCoin);
        Assert.StartsWith("golf-hole-in-", AudioSource.Played[0]);
        Assert.Equal("clap", AudioSource.Played[1]);
        // Each opponent gets a random hole1 score from 1 to 6.
        Assert.All(Scores.GetPlayerNames().Where(n => n != "You"), n => Assert.InRange(Scores.GetScore(n, "hole1"), 1, 6));
        Assert.Contains("hole1", PlayerPrefs.GetString("GreenHoles"));
        Assert.True(GameObject.Find("Canvas/ScoreBoard/NextLevelButton").activeSelf && GameObject.Find("Canvas/ScoreBoard/MenuButton").activeSelf);

        Transform rows = Object.FindObjectOfType<PlayerScoreList>().transform;
        // The list has five children: row 0 is not a player row, and rows 1 to 4 follow
        // GetPlayerNames' order.
        Assert.Equal(5, rows.childCount);
        string[] names = Enumerable.Range(1, 4).Select(i => rows.GetChild(i).Find("Header.UserName").GetComponent<Text>().text).ToArray();
        Assert.Equal(Scores.GetPlayerNames().Select(n => n == "You" ? "You" : n), names);
        Transform you = rows.GetChild(1 + names.ToList().IndexOf("You"));
        Assert.Equal(("3", "3"), (you.Find("Header.Hole1").GetComponent<Text>().text, you.Find("Header.Total").GetComponent<Text>().text));
    }

    [Fact]
    public void ResultsAndBonusesFollowTheStrokesAgainstPar()
    {
        // Cases as (par, strokes, result, coins). Par 2 with 1 stroke is "Hole In One" for 100,
        // par 3 with 4 is "Bogey" for 40, par 5 with 3 is "Eagle" for 70, and par 0 with 2 gives
        // an empty result and 0. The clap plays only when strokes ≤ par. No frame runs before
        // these checks.
        foreach (var (par, strokes, result, coins) in new[] { (2, 1, "Hole In One", 100), (3, 4, "Bogey", 40), (5, 3, "Eagle", 70), (0, 2, "", 0) })
        {
            World.Fresh();
            var ball = Play();
            ball.par = par;
            Strokes(ball, strokes);
            AudioSource.Played.Clear();
            Trigger(ball, "CupColider");
            Assert.Equal((result, "Coins: " + coins), (ResultText, ball.levelCoinText.text));
            Assert.Equal(strokes <= par, AudioSource.Played.Contains("clap"));
        }
    }

    [Fact]
    public void WithoutAResultTextAHoleInOneStillEndsTheHoleWithItsParticle()
    {
        var ball = Play();
        // With the result text hidden, a hole in one still spawns its particle and shows the menu
        // button, but earns 0 level coins and leaves the total at 1000.
        GameObject.Find("GameResultText").SetActive(false);
        Strokes(ball, 1);
        Trigger(ball, "CupColider");
        Assert.NotNull(GameObject.Find("HoleInOneParticle(Clone)"));
        Assert.Equal(("Coins: 0", 1000), (ball.levelCoinText.text, Program.Profile().TotalCoin));
        Assert.True(ball.scoreBoard.transform.Find("MenuButton").gameObject.activeSelf);
    }

    [Fact]
    public void AFinishedAdCreditsTheLevelsCoinsOnceMore()
    {
        var ball = Play();
        Strokes(ball, 3);
        Trigger(ball, "CupColider");
        // Three strokes earn 50. The finished ad credits them again, giving 1000 + 50 + 50 = 1100.
        ball.ShowStandardVideoAd();
        Assert.Equal(("Coins: 50 x 2", "1100", 1100), (ball.levelCoinText.text, ball.totalCoinText.text, Program.Profile().TotalCoin));
        Assert.Equal("Your coins are doubled!", ball.videoPanel.transform.Find("Text").GetComponent<Text>().text);
        Assert.False(ball.videoPanel.transform.Find("WatchVideoButton").gameObject.activeSelf);
    }

    [Fact]
    public void TheNextHoleKeepsTheGroupsScoresAndTheBoardOpensAndCloses()
    {
        var ball = Play();
        string[] players = Scores.GetPlayerNames();
        Strokes(ball, 2);
        Trigger(ball, "CupColider");
        // The next hole keeps the same group, compared sorted, and the hole1 score of 2. Opening
        // the board needs a frame; closing it does not.
        Game.NextLevel();
        Host.RunUntil(() => Host.Scene == "GreenHole2");
        Host.Frame();
        ball = Object.FindObjectOfType<BallController>();
        Assert.Equal(players.OrderBy(n => n), Scores.GetPlayerNames().OrderBy(n => n));
        Assert.Equal(2, Scores.GetScore("You", "hole1"));
        ball.ShowHide();
        Host.Frame();
        Assert.True(ball.scoreBoard.activeSelf);
        ball.ShowHide();
        Assert.False(ball.scoreBoard.activeSelf);
    }

    [Fact]
    public void OpponentsAreThreeDifferentNicks()
    {
        // Twelve seeded runs must each give four distinct names, "You" and three different
        // opponents.
        for (int seed = 0; seed < 12; seed++)
        {
            World.Fresh();
            UnityEngine.Random.InitState(seed);
            Play();
            Assert.Equal(4, Scores.GetPlayerNames().Distinct().Count());
        }
    }

    [Fact]
    public void AReloadPutsTheBallBackAtTheStartWithNoStrokes()
    {
        var ball = Play();
        Vector3 start = ball.transform.position;
        Strokes(ball, 1);
        Host.RunFrames(20);
        Strokes(ball, 1);
        Host.RunFrames(20);
        // After two strokes the reload returns the ball and camera to the start and clears the
        // stroke count and score.
        ball.Reload();
        Assert.Equal(start, ball.transform.position);
        Assert.Equal(("Hit : 0", 0), (ball.hitText.text, Scores.GetScore("You", "hole1")));
        Assert.Equal(start + Game.firstOffset, Game.cameraObj.position);
    }

    [Fact]
    public void TheMenuLeavesTheHoleThroughTheLoadingScreen()
    {
        Play();
        // The loading panel shows at once, and the scene changes only after frames run.
        Game.OpenScene("Welcome");
        Assert.True(Game.loadingPanel.activeSelf);
        Host.RunUntil(() => Host.Scene == "Welcome");
        Assert.Equal("Welcome", Host.Scene);
    }
}
