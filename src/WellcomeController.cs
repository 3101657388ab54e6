/*
 * Runs the welcome screen. It loads or creates the saved player profile, shows its coins and
 * localized labels, and dresses three display balls with random accessories. It also handles the
 * buttons for language, sound, effects, tutorial and level choice. The player object is the shared
 * state, and each setting change or purchase is written back at once as JSON to PlayerPrefs under
 * the player key. Choosing a level may first charge coins or divert to the tutorial, then loads
 * the scene asynchronously behind a loading panel.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts;
using static Assets.Scripts.Constances;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WellcomeController : MonoBehaviour
{
    public Transform ballTransform1;
    public Transform ballTransform2;
    public Transform ballTransform3;
    public GameObject langPanel;
    public GameObject levelPanel;
    public GameObject soundEffectPanel;
    public GameObject soundOnButton;
    public GameObject soundOffButton;
    public GameObject effectOnButton;
    public GameObject effectOffButton;
    public GameObject tutorialOnButton;
    public GameObject tutorialOffButton;
    public GameObject messagePanel;
    public Text totalCoinText;
    public Text soundText;
    public Text effectText;
    public Text tutorialText;
    public GameObject loadingPanel;
    /// <summary>
    /// SetText finds this inside loadingPanel; DisplayLoadingScreen writes to it, so SetText must
    /// run before any scene loads.
    /// </summary>
    private Text loadingText;
    private Text hintText;

    

    /// <summary>
    /// Last reported load percentage, from 0 to 100; it starts at 0, so the first loading text
    /// shows 0.
    /// </summary>
    private int loadProgress;
    /// <summary>
    /// Each RandomizeBall call overwrites these, so after Start they hold the third ball's items.
    /// </summary>
    private GameObject goHeadItem;
    private GameObject goFaceItem;
    private GameObject goBallItem;
    private Player player;

    // Use this for initialization
    void Start() {

        // Must come first, because every later step reads the player.
        player = GetPlayer();
        SetText();
        CheckLevelBought("Forest", "ForestButton");
        totalCoinText.text = player.TotalCoin.ToString();

        Object[] headItems = Resources.LoadAll("HeadItems");
        Object[] faceItems = Resources.LoadAll("FaceItems");
        Object[] ballItems = Resources.LoadAll("BallItems");
        
        RandomizeBall(ballTransform1, headItems, faceItems, ballItems);
        RandomizeBall(ballTransform2, headItems, faceItems, ballItems);
        RandomizeBall(ballTransform3, headItems, faceItems, ballItems);

        // These calls also save the player again and set each on/off button pair to match the
        // stored flag.
        MusicOnOff(player.Music);
        EffectOnOff(player.Effect);
        TutorialOnOff(player.Tutorial);

        if (!player.Music)
        {
            GetComponent<AudioSource>().Stop();
        }
    }

    private void CheckLevelBought(string level, string button)
    {
        if (player.PlayerItems.Contains(level))
        {
            // Once the level is owned, hides the price image and label on the forest button.
            Transform btn = levelPanel.transform.Find("GridWithOutElementOrOption/ForestButton");
            btn.Find("Image").gameObject.SetActive(false);
            btn.Find("Text").gameObject.SetActive(false);
        }
    }

    private void SetText()
    {
        LocalizationText.SetLanguage(player.Language);
        loadingText = loadingPanel.transform.Find("Text").GetComponent<Text>();
        hintText = loadingPanel.transform.Find("HintText").GetComponent<Text>();
        // Range with int arguments excludes the upper bound, so the key is HintText1, HintText2 or
        // HintText3.
        hintText.text = LocalizationText.GetText("HintText" + UnityEngine.Random.Range(1, 4));
        soundText.text = LocalizationText.GetText("Sound");
        effectText.text = LocalizationText.GetText("Effect");
        tutorialText.text = LocalizationText.GetText("PlayTutorial");
    }

    private void RandomizeBall(Transform ballTransform, Object[] headItems, Object[] faceItems, Object[] ballItems)
    {
        // Each pick is independent and uniform over the loaded items, so two balls can get the
        // same combination.
        var headItem = headItems[UnityEngine.Random.Range(0, headItems.Length)];
        var faceItem = faceItems[UnityEngine.Random.Range(0, faceItems.Length)];
        var ballItem = ballItems[UnityEngine.Random.Range(0, ballItems.Length)];
        goHeadItem = (GameObject)Instantiate(headItem);
        var hController = goHeadItem.GetComponent<AccessoryController>();
        // The accessory's own position field is an offset from the ball's centre; setting the
        // parent afterwards makes it follow the ball.
        goHeadItem.transform.position = ballTransform.position + hController.position;
        hController.ballObj = ballTransform;
        goHeadItem.transform.SetParent(ballTransform);
        goHeadItem.transform.rotation = ballTransform.rotation;

        goFaceItem = (GameObject)Instantiate(faceItem);

       
        var fController = goFaceItem.GetComponent<AccessoryController>();
        goFaceItem.transform.position = ballTransform.position + fController.position;
        fController.ballObj = ballTransform;
        goFaceItem.transform.SetParent(ballTransform);
        goFaceItem.transform.rotation = ballTransform.rotation;

        goBallItem = (GameObject)Instantiate(ballItem);
        goBallItem.transform.position = ballTransform.position;
        goBallItem.transform.rotation = ballTransform.rotation;
        // The new ball gets a fixed name whichever prefab was picked.
        goBallItem.name = "Golf_Ball_sale";
        goBallItem.transform.SetParent(ballTransform);
    }

    private Player GetPlayer()
    {
        Player player = null;

        string playerJson = PlayerPrefs.GetString(UserPrefabs.Player);
        // On first run a default profile is saved at once, with 2000 coins, English, white colour
        // and the tutorial on, so later reads find it.
        if (string.IsNullOrEmpty(playerJson))
        {
            player = new Player()
            {
                Color = Color.white,
                PlayerItems = new List<string>(),
                TotalCoin = 2000,
                Language = "EN",
                Tutorial = true
            };

            playerJson = JsonUtility.ToJson(player);

            PlayerPrefs.SetString(UserPrefabs.Player, playerJson);
        }
        else
        {
            player = Helper.JsonToObject<Player>(playerJson);
        }

        return player;
    }

    public void OpenScene(string sceneName)
    {
        bool levelBought = true;
        // The prefix check ignores case, so "Forest2" also goes through the purchase check; a
        // failed purchase stops here and no scene loads.
        if (sceneName.ToLower().StartsWith("forest"))
        {
            levelBought = BuyLevel("Forest", 10000);
        }

        if(!levelBought) { return; }

        // The first start of greenhole1 with the tutorial flag set goes to the Tutorial scene and
        // clears the flag, so the next start loads greenhole1 itself.
        if (sceneName.ToLower().StartsWith("greenhole1") && player.Tutorial)
        {
            player.Tutorial = false;
            SavePlayer(player);
            StartCoroutine(DisplayLoadingScreen("Tutorial"));
        }
        else
        {
            StartCoroutine(DisplayLoadingScreen(sceneName));
        }
    }

    private bool BuyLevel(string level, int coinAmount)
    {
        // An owned level is not charged again.
        if (player.PlayerItems.Contains(level))
        {
            return true;
        }

        // Example: the starting 2000 coins are below the 10000 forest price, so the level panel
        // closes and a message shows for 5 seconds.
        if (player.TotalCoin < coinAmount)
        {
            levelPanel.SetActive(false);
            ShowMessage(LocalizationText.GetText("EnoughCoinMessage"), 5);

            return false;
        }

        // The coins are taken, the item recorded and the profile saved together, so the purchase
        // survives a restart.
        player.TotalCoin -= coinAmount;
        player.PlayerItems.Add(level);
        SavePlayer(player);

        return true;
    }

    public void SetLanguage(string language)
    {
        player.Language = language;
        string playerJson = JsonUtility.ToJson(player);
        PlayerPrefs.SetString(UserPrefabs.Player, playerJson);

        // Toggles the language panel, which closes it when the choice came from there, then
        // relabels everything, including a new random hint.
        ShowHideLanguePanel();
        SetText();
    }

    public void ShowHideLanguePanel()
    {
        // Each panel toggle closes the other two, so opening one panel leaves the others closed.
        soundEffectPanel.SetActive(false);
        levelPanel.SetActive(false);
        langPanel.SetActive(!langPanel.activeSelf);
    }

    public void ShowHideLevelPanel()
    {
        soundEffectPanel.SetActive(false);
        langPanel.SetActive(false);
        levelPanel.SetActive(!levelPanel.activeSelf);

    }

    public void ShowHideSoundEffectPanel()
    {
        levelPanel.SetActive(false);
        langPanel.SetActive(false);
        soundEffectPanel.SetActive(!soundEffectPanel.activeSelf);
    }

    public void MusicOnOff(bool value)
    {
        player.Music = value;
        string playerJson = JsonUtility.ToJson(player);
        PlayerPrefs.SetString(UserPrefabs.Player, playerJson);

        if (value)
        {
            soundOnButton.SetActive(true);
            soundOffButton.SetActive(false);
            GetComponent<AudioSource>().Play();
        }
        else
        {
            soundOnButton.SetActive(false);
            soundOffButton.SetActive(true);
            GetComponent<AudioSource>().Stop();
        }
    }

    public void EffectOnOff(bool value)
    {
        player.Effect = value;
        string playerJson = JsonUtility.ToJson(player);
        PlayerPrefs.SetString(UserPrefabs.Player, playerJson);

        if (value)
        {
            effectOnButton.SetActive(true);
            effectOffButton.SetActive(false);
        }
        else
        {
            effectOnButton.SetActive(false);
            effectOffButton.SetActive(true);
        }
    }

    public void TutorialOnOff(bool value)
    {
        player.Tutorial = value;
        string playerJson = JsonUtility.ToJson(player);
        PlayerPrefs.SetString(UserPrefabs.Player, playerJson);

        if (value)
        {
            tutorialOnButton.SetActive(true);
            tutorialOffButton.SetActive(false);
        }
        else
        {
            tutorialOnButton.SetActive(false);
            tutorialOffButton.SetActive(true);
        }
    }

    private IEnumerator DisplayLoadingScreen(string scene)
    {
        loadingPanel.SetActive(true);
        loadingText.text = string.Format(LocalizationText.GetText("LoadingProgress"), loadProgress);
        // Keeps the loading panel up for a fixed three seconds before loading starts.
        yield return new WaitForSeconds(3.0f);

        var async = SceneManager.LoadSceneAsync(scene);
        while (!async.isDone)
        {
            // progress runs from 0 to 1, so 0.45 shows as 45; the percentage goes into the
            // localized LoadingProgress format.
            loadProgress = (int)(async.progress * 100);
            loadingText.text = string.Format(LocalizationText.GetText("LoadingProgress"), loadProgress);
            // Waits one frame between updates until the new scene has loaded.
            yield return null;
        }
    }

    private void SavePlayer(Player player)
    {
        string playerJson = JsonUtility.ToJson(player);
        PlayerPrefs.SetString(UserPrefabs.Player, playerJson);
    }

    private void ShowMessage(string message, int duration)
    {
        messagePanel.SetActive(true);
        var text = messagePanel.GetComponentInChildren<Text>();
        text.text = message;
        // HideMessage is called by name after duration seconds, so renaming it breaks the hide.
        Invoke("HideMessage", duration);
    }

    private void HideMessage()
    {
        messagePanel.SetActive(false);
        var text = messagePanel.GetComponentInChildren<Text>();
        // Clears the text so the next message starts empty.
        text.text = string.Empty;
    }
}
