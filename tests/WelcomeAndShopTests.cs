/*
 * Drives the Welcome scene's WellcomeController and the Accessory shop. It checks first and later
 * starts, language and sound settings, opening courses through the loading panel, buying the
 * forest course, the tutorial, and buying and removing outfit items. Each test resets the world.
 * Price finds the grid button whose sprite has the item's name and returns its Text, and OpenShop
 * saves a default profile before opening the shop.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WelcomeAndShopTests
{
    public WelcomeAndShopTests()
    {
        World.Fresh();
    }

    static string Price(GameObject list, string item)
    {
        Transform grid = list.transform.Find("GridWithOutElementOrOption");
        // First throws InvalidOperationException if no button's sprite matches.
        // GetComponentInChildren skips inactive children, so a hidden price label gives a null
        // Text and throws here.
        return Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i))
            .First(b => b.GetComponent<Image>().sprite.name == item).GetComponentInChildren<Text>().text;
    }

    [Fact]
    public void AFirstStartSavesANewProfileAndDressesThePreviewBalls()
    {
        var welcome = World.Open<WellcomeController>("Welcome");
        // A first start saves a profile with 2000 coins, English and the tutorial on.
        var player = Program.Profile();
        Assert.Equal((2000, "EN", true), (player.TotalCoin, player.Language, player.Tutorial));
        Assert.Equal(("2000", "Music"), (welcome.totalCoinText.text, welcome.soundText.text));
        foreach (Transform ball in new[] { welcome.ballTransform1, welcome.ballTransform2, welcome.ballTransform3 })
        {
            // Each preview ball gets a head item as child 0, a face item as child 1 and the ball
            // mesh as child 2.
            Assert.Contains(ball.GetChild(0).name, new[] { "cap(Clone)", "crown(Clone)" });
            Assert.Contains(ball.GetChild(1).name, new[] { "glasses(Clone)", "mustache(Clone)" });
            Assert.Equal("Golf_Ball_sale", ball.GetChild(2).name);
        }
    }

    [Fact]
    public void ALaterStartReadsTheProfileAndHidesTheForestPriceOnceOwned()
    {
        // A saved profile with 500 coins, Turkish and the Forest item shows Turkish labels and
        // hides both parts of the forest price.
        World.Save(World.NewPlayer(500, "TR", "Forest"));
        var welcome = World.Open<WellcomeController>("Welcome");
        Transform forest = welcome.levelPanel.transform.Find("GridWithOutElementOrOption/ForestButton");
        Assert.Equal(("500", "Müzik"), (welcome.totalCoinText.text, welcome.soundText.text));
        Assert.False(forest.Find("Image").gameObject.activeSelf || forest.Find("Text").gameObject.activeSelf);
    }

    [Fact]
    public void ChoosingALanguageSavesItClosesThePanelAndChangesTheTexts()
    {
        var welcome = World.Open<WellcomeController>("Welcome");
        // Choosing a language closes the panel, saves the language and relabels at once, here
        // "Efektler".
        welcome.ShowHideLanguePanel();
        welcome.SetLanguage("TR");
        Assert.False(welcome.langPanel.activeSelf);
        Assert.Equal(("TR", "Efektler"), (Program.Profile().Language, welcome.effectText.text));
    }

    [Fact]
    public void SettingsAreSavedAndSwapTheirButtonsAndOnePanelAtMostIsOpen()
    {
        var welcome = World.Open<WellcomeController>("Welcome");
        var music = welcome.GetComponent<AudioSource>();
        // Music on starts the audio and swaps the on and off buttons. The later off, effects on
        // and tutorial off are all saved to the profile.
        welcome.MusicOnOff(true);
        Assert.True(music.isPlaying && welcome.soundOnButton.activeSelf && !welcome.soundOffButton.activeSelf);
        welcome.MusicOnOff(false);
        welcome.EffectOnOff(true);
        welcome.TutorialOnOff(false);
        var player = Program.Profile();
        Assert.Equal((false, true, false), (player.Music, player.Effect, player.Tutorial));
        Assert.False(music.isPlaying || welcome.effectOffButton.activeSelf || welcome.tutorialOnButton.activeSelf);

        welcome.ShowHideLevelPanel();
        // Opening the sound panel closes the level panel, and a second call closes the sound panel
        // itself.
        welcome.ShowHideSoundEffectPanel();
        Assert.Equal((false, true, false), (welcome.levelPanel.activeSelf, welcome.soundEffectPanel.activeSelf, welcome.langPanel.activeSelf));
        welcome.ShowHideSoundEffectPanel();
        Assert.False(welcome.soundEffectPanel.activeSelf);
    }

    [Fact]
    public void OpeningACourseShowsTheLoadingPanelThenLoadsTheTutorialOnceWhileItsFlagIsOn()
    {
        var welcome = World.Open<WellcomeController>("Welcome");
        // The panel opens at 0% with a hint. Its first change shows 30%, and with the tutorial
        // flag set the Tutorial scene loads in place of GreenHole1 and the flag is cleared.
        welcome.OpenScene("GreenHole1");
        Text progress = welcome.loadingPanel.transform.Find("Text").GetComponent<Text>();
        Assert.True(welcome.loadingPanel.activeSelf);
        Assert.StartsWith("Hint", welcome.loadingPanel.transform.Find("HintText").GetComponent<Text>().text);
        Assert.Equal("Loading... 0%", progress.text);
        Host.RunUntil(() => progress.text != "Loading... 0%");
        Assert.Equal("Loading... 30%", progress.text);
        Host.RunUntil(() => Host.Scene != "Welcome");
        Assert.Equal("Tutorial", Host.Scene);
        Assert.False(Program.Profile().Tutorial);
    }

    [Fact]
    public void AForestCourseShortOfCoinsShowsTheMessageForFiveSecondsAndLoadsNothing()
    {
        var welcome = World.Open<WellcomeController>("Welcome");
        // With 2000 coins the forest course cannot be bought. The level panel closes and the
        // message stays at 4.9 s but is gone by 5.1 s, with no scene change and no coins taken.
        welcome.ShowHideLevelPanel();
        welcome.OpenScene("ForestHole1");
        Assert.False(welcome.levelPanel.activeSelf);
        Assert.Equal("You don't have enough coins.", welcome.messagePanel.GetComponentInChildren<Text>().text);
        Host.RunSeconds(4.9f);
        Assert.True(welcome.messagePanel.activeSelf);
        Host.RunSeconds(0.2f);
        Assert.False(welcome.messagePanel.activeSelf);
        Assert.Equal(("Welcome", 2000), (Host.Scene, Program.Profile().TotalCoin));
    }

    [Fact]
    public void TheForestLevelIsBoughtOnceFor10000Coins()
    {
        // Registers an empty ForestHole1 scene so that the load can finish.
        Host.RegisterScene("ForestHole1", () => { });
        World.Save(World.NewPlayer(12000));
        var welcome = World.Open<WellcomeController>("Welcome");
        // The first open buys the course, 12000 − 10000 = 2000. The second finds Forest owned and
        // charges nothing.
        welcome.OpenScene("ForestHole1");
        welcome.OpenScene("ForestHole1");
        Assert.Equal(2000, Program.Profile().TotalCoin);
        Assert.Contains("Forest", Program.Profile().PlayerItems);
        Host.RunUntil(() => Host.Scene == "ForestHole1");
        Assert.Equal("ForestHole1", Host.Scene);
    }

    [Fact]
    public void TheTutorialShowsItsLabelsInTheProfilesLanguage()
    {
        var player = World.NewPlayer(language: "TR");
        player.Tutorial = true;
        World.Save(player);
        // Even the lower-case course name ends in the Tutorial scene while the tutorial flag is
        // set.
        World.Open<WellcomeController>("Welcome").OpenScene("greenhole1");
        Host.RunUntil(() => Host.Scene == "Tutorial");
        Host.Frame();
        var tutorial = Object.FindObjectOfType<TutorialController>();
        Assert.Equal("Topa vurmak için Vur'a bas.", tutorial.HitDescText.text);
        Assert.Equal("Skorları görmek için tabloya bas.", tutorial.ScoreboardDesc.text);
    }

    static AccessorySceneController OpenShop()
    {
        World.Save(World.NewPlayer());
        return World.Open<AccessorySceneController>("Accessory");
    }

    [Fact]
    public void TheShopWearsTheSavedOutfitListsThePricesAndSwitchesTabs()
    {
        var player = World.NewPlayer(1000, "EN", "cap");
        player.HeadItem = "cap";
        World.Save(player);
        var shop = World.Open<AccessorySceneController>("Accessory");
        // The ball wears the saved cap first, then the ball mesh.
        Assert.Equal(new[] { "cap(Clone)", "Golf_Ball_sale" }, Enumerable.Range(0, 2).Select(i => shop.ballTransform.GetChild(i).name));
        // The owned cap shows an empty price. The others show crown 2500, mustache 150, star-trail
        // 600 and ball-3 900.
        Assert.Equal(("", "2500", "150", "600", "900"), (Price(shop.headHorizontalItemListPanel, "cap"), Price(shop.headHorizontalItemListPanel, "crown"),
            Price(shop.faceHorizontalItemListPanel, "mustache"), Price(shop.tailHorizontalItemListPanel, "star-trail"), Price(shop.ballHorizontalItemListPanel, "ball-3")));
        // Over ten frames the ball moves to x > 0.5 while the camera keeps the same offset from
        // it.
        Vector3 cameraOffset = shop.ballTransform.position - shop.mainCamera.transform.position;
        Host.RunFrames(10);
        Assert.True(shop.ballTransform.position.x > 0.5f);
        Assert.Equal(cameraOffset, shop.ballTransform.position - shop.mainCamera.transform.position);

        shop.LoadPanel("TailHorizontalItemListPanel");
        Assert.True(shop.tailHorizontalItemListPanel.activeSelf && !shop.headHorizontalItemListPanel.activeSelf);
        // After the switch the tail tab button sits at x −300 and the head tab button at −280.
        Assert.Equal(-300, GameObject.Find("TailItemsButton").transform.position.x);
        Assert.Equal(-280, GameObject.Find("HeadItemsButton").transform.position.x);
    }

    [Fact]
    public void SavingChargesTheShownPricesOnceAndOwnedItemsCostNothing()
    {
        var shop = OpenShop();
        // From the default 2000 coins, the cap at 300 and fire-trail at 400 cost 700, leaving
        // 1300. Saving also records ball-1 as the ball item and as owned.
        Program.ClickItem(shop.headHorizontalItemListPanel, "cap");
        shop.AddTrail("fire-trail");
        Assert.Equal(("300", "400"), (shop.headItemText.text, shop.trailItemText.text));
        shop.Save();
        var player = Program.Profile();
        Assert.Equal((1300, "cap", "fire-trail", "ball-1"), (player.TotalCoin, player.HeadItem, player.TrailItem, player.BallItem));
        Assert.Equal(new[] { "cap", "fire-trail", "ball-1" }, player.PlayerItems);
        Assert.Equal("1300", shop.totalCoinText.text);

        // A second save charges nothing. Picking the owned cap after crown hides the price, so
        // 1300 stays.
        shop.Save();
        shop.AddHeadItem("crown");
        shop.AddHeadItem("cap");
        Assert.False(shop.headItemText.IsActive());
        shop.Save();
        Assert.Equal(1300, Program.Profile().TotalCoin);
    }

    [Fact]
    public void AnEmptyNameTakesAnItemOff()
    {
        var shop = OpenShop();
        shop.AddFaceItem("glasses");
        // An empty name takes the glasses off: the price hides, the clone is gone after a frame,
        // and a save keeps 2000 coins and no face item.
        shop.AddFaceItem("");
        Host.Frame();
        Assert.False(shop.faceItemText.IsActive());
        Assert.DoesNotContain("glasses(Clone)", Enumerable.Range(0, shop.ballTransform.childCount).Select(i => shop.ballTransform.GetChild(i).name));
        shop.Save();
        Assert.Equal((2000, null), (Program.Profile().TotalCoin, Program.Profile().FaceItem));
    }

    [Fact]
    public void ShortOfCoinsSavingChangesNothingAndShowsTheMessageForThreeSeconds()
    {
        var shop = OpenShop();
        // The crown at 2500 exceeds 2000, so nothing is saved and the message hides within 3.05 s.
        shop.AddHeadItem("crown");
        shop.Save();
        Assert.Equal("You don't have enough coins.", shop.messagePanel.GetComponentInChildren<Text>().text);
        Assert.Equal((2000, null), (Program.Profile().TotalCoin, Program.Profile().HeadItem));
        Host.RunSeconds(3.05f);
        Assert.False(shop.messagePanel.activeSelf);
    }

    [Fact]
    public void TheShopIsLeftThroughTheLoadingScreen()
    {
        var shop = OpenShop();
        // Leaving the shop shows the loading panel before the Welcome scene loads.
        shop.OpenScene("Welcome");
        Assert.True(shop.loadingPanel.activeSelf);
        Host.RunUntil(() => Host.Scene == "Welcome");
        Assert.Equal("Welcome", Host.Scene);
    }
}
