/*
 * Runs the accessory shop scene. It rebuilds the player's saved look on a rolling ball and fills
 * four grids (head, face, trail, ball) with buttons built from the Resources folders, so the
 * player can try items on before paying. Start loads the player record and sets everything up. The
 * Add methods swap the previewed object and, through SetPriceText, show an unowned item's price in
 * a label for that slot. Save adds up the visible labels, takes the coins, writes the player back
 * to PlayerPrefs as JSON and hides the labels.
 */
using Assets.Scripts;
using static Assets.Scripts.Constances;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AccessorySceneController : MonoBehaviour
{
    public Transform ballTransform;
    public GameObject headHorizontalItemListPanel;
    public GameObject faceHorizontalItemListPanel;
    public GameObject tailHorizontalItemListPanel;
    public GameObject ballHorizontalItemListPanel;
    public GameObject messagePanel;
    public GameObject itemPrefab;
    public GameObject mainCamera;
    public GameObject backgrounds;
    public Text headItemText;
    public Text faceItemText;
    public Text trailItemText;
    public Text ballItemText;
    public Text totalCoinText;
    public ParticleSystem SaveSystem;
    public GameObject loadingPanel;
    /// <summary>
    /// The items currently previewed, each parented to the ball. Save works out the stored item
    /// names from the names of these instances.
    /// </summary>
    GameObject goHeadItem;
    GameObject goFaceItem;
    GameObject goTrailItem;
    GameObject goBallItem;
    /// <summary>
    /// Holds the instance name of the ball model before it is renamed to Golf_Ball_sale, for
    /// example "ball-1(Clone)". Save strips "(Clone)" from it to get the Resources name back.
    /// </summary>
    string ballItemName;
    Player player;
    /// <summary>
    /// These x positions are read in Start from the head and face tab buttons. LoadPanel moves the
    /// selected tab to activeX and the other tabs to inActiveX.
    /// </summary>
    float activeX;
    float inActiveX;
    /// <summary>
    /// Both offsets are taken once in Start. Update subtracts them from the ball position every
    /// frame, so the camera and backgrounds follow the ball's movement but not its rotation.
    /// </summary>
    Vector3 cameraOffset;
    Vector3 backgroundsOffset;

    Text loadingText;
    Text hintText;
    /// <summary>
    /// Holds the last percentage shown on the loading panel. It starts at 0, so the first text
    /// shown reads 0.
    /// </summary>
    int loadProgress = 0;

    private void Start()
    {
        // The player record must come first, because its Music, Language, coin, item and colour
        // values drive the rest of Start.
        player = GetPlayer();
        if (!player.Music)
        {
            GetComponent<AudioSource>().Stop();
        }
        LocalizationText.SetLanguage(player.Language);
        loadingText = loadingPanel.transform.Find("Text").GetComponent<Text>();
        hintText = loadingPanel.transform.Find("HintText").GetComponent<Text>();
        // Random.Range with int arguments excludes the upper bound, so this picks HintText1,
        // HintText2 or HintText3.
        hintText.text = LocalizationText.GetText($"HintText{Random.Range(1, 4)}");
        // The tab positions must be read here, before LoadPanel moves any button.
        activeX = GameObject.Find("HeadItemsButton").transform.position.x;
        inActiveX = GameObject.Find("FaceItemsButton").transform.position.x;

        totalCoinText.text = player.TotalCoin.ToString();


        // Removes the ball model already placed in the scene. The instance created below is given
        // that same name, Golf_Ball_sale, in its place.
        Destroy(GameObject.Find("Golf_Ball_sale"));
        if (!string.IsNullOrEmpty(player.HeadItem))
        {
            goHeadItem = Instantiate((GameObject)Resources.Load("HeadItems/" + player.HeadItem));
            var itemController = goHeadItem.GetComponent<AccessoryController>();
            // The accessory's position field is an offset added to the ball's centre before
            // parenting. The item therefore keeps that offset once it becomes a child of the ball.
            goHeadItem.transform.position = ballTransform.position + itemController.position;
            itemController.ballObj = ballTransform;
            goHeadItem.transform.SetParent(ballTransform);
            goHeadItem.transform.rotation = ballTransform.rotation;
        }
        if (!string.IsNullOrEmpty(player.FaceItem))
        {
            goFaceItem = Instantiate((GameObject)Resources.Load("FaceItems/" + player.FaceItem));
            var itemController = goFaceItem.GetComponent<AccessoryController>();
            goFaceItem.transform.position = ballTransform.position + itemController.position;
            itemController.ballObj = ballTransform;
            goFaceItem.transform.SetParent(ballTransform);
            goFaceItem.transform.rotation = ballTransform.rotation;
        }
        if (!string.IsNullOrEmpty(player.TrailItem))
        {
            goTrailItem = Instantiate((GameObject)Resources.Load("TrailItems/" + player.TrailItem));
            goTrailItem.transform.position = ballTransform.position;
            goTrailItem.transform.SetParent(ballTransform);
        }
        // When no ball item is stored, the "ball-1" model is used.
        goBallItem = Instantiate((GameObject)Resources.Load("BallItems/" + (string.IsNullOrEmpty(player.BallItem) ? "ball-1" : player.BallItem)));
        goBallItem.transform.position = ballTransform.position;
        goBallItem.transform.rotation = ballTransform.rotation;
        // Keeps the clone name, for example "ball-1(Clone)", for Save before the object is
        // renamed.
        ballItemName = goBallItem.name;
        goBallItem.name = "Golf_Ball_sale";
        goBallItem.transform.SetParent(ballTransform);
        // Tints the ball with the saved colour. Reading .material gives this renderer its own
        // material instance, so other objects using the shared material are not tinted.
        goBallItem.GetComponent<MeshRenderer>().material.color = player.Color;

        // Each head prefab gets a shop button. The button's sprite comes from Accessory/<name>. A
        // temporary instance is created only to read its price and is then destroyed. The label
        // stays empty for items already in PlayerItems.
        Object[] headItems = Resources.LoadAll("HeadItems");
        foreach (var item in headItems)
        {
            GameObject itemObj = Instantiate(itemPrefab);
            Button button = itemObj.GetComponent<Button>();
            // Since C# 5 a foreach variable is new on each pass, so each listener captures its own
            // item name.
            button.onClick.AddListener(() =>
            {
                AddHeadItem(item.name);
            });
            button.GetComponent<Image>().sprite = Resources.Load<Sprite>("Accessory/" + item.name);
            GameObject itemChild = Instantiate((GameObject)Resources.Load("HeadItems/" + item.name));
            AccessoryController itemController = itemChild.GetComponent<AccessoryController>();
            Text text = itemObj.GetComponentInChildren<Text>();
            text.text = player.PlayerItems.Contains(item.name) ? string.Empty : itemController.price.ToString();
            // Each button is scaled by 2.5 and then placed in the panel's
            // GridWithOutElementOrOption child.
            itemObj.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
            itemObj.transform.SetParent(headHorizontalItemListPanel.transform.Find("GridWithOutElementOrOption"));
            Destroy(itemChild);

        }
        // Face items are listed the same way as head items, into the face panel.
        Object[] faceItems = Resources.LoadAll("FaceItems");
        foreach (var item in faceItems)
        {
            GameObject itemObj = Instantiate(itemPrefab);
            Button button = itemObj.GetComponent<Button>();
            button.onClick.AddListener(() =>
            {
                AddFaceItem(item.name);
            });
            button.GetComponent<Image>().sprite = Resources.Load<Sprite>("Accessory/" + item.name);
            GameObject itemChild = Instantiate((GameObject)Resources.Load("FaceItems/" + item.name));
            AccessoryController itemController = itemChild.GetComponent<AccessoryController>();
            Text text = itemObj.GetComponentInChildren<Text>();
            text.text = player.PlayerItems.Contains(item.name) ? string.Empty : itemController.price.ToString();
            itemObj.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
            itemObj.transform.SetParent(faceHorizontalItemListPanel.transform.Find("GridWithOutElementOrOption"));
            Destroy(itemChild);
        }
        // Trail prefabs carry a TrailController, and its price field is shown here.
        Object[] trailItems = Resources.LoadAll("TrailItems");
        foreach (var item in trailItems)
        {
            GameObject itemObj = Instantiate(itemPrefab);
            Button button = itemObj.GetComponent<Button>();
            button.onClick.AddListener(() =>
            {
                AddTrail(item.name);
            });
            button.GetComponent<Image>().sprite = Resources.Load<Sprite>("Accessory/" + item.name);
            GameObject itemChild = Instantiate((GameObject)Resources.Load("TrailItems/" + item.name));
            TrailController itemController = itemChild.GetComponent<TrailController>();
            Text text = itemObj.GetComponentInChildren<Text>();
            text.text = player.PlayerItems.Contains(item.name) ? string.Empty : itemController.price.ToString();
            itemObj.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
            itemObj.transform.SetParent(tailHorizontalItemListPanel.transform.Find("GridWithOutElementOrOption"));
            Destroy(itemChild);
        }
        // Ball prefabs also read their price from a TrailController component, so a ball prefab
        // without one has no price to read.
        Object[] ballItems = Resources.LoadAll("BallItems");
        foreach (var item in ballItems)
        {
            GameObject itemObj = Instantiate(itemPrefab);
            Button button = itemObj.GetComponent<Button>();
            button.onClick.AddListener(() =>
            {
                AddBallItem(item.name);
            });
            button.GetComponent<Image>().sprite = Resources.Load<Sprite>("Accessory/" + item.name);
            GameObject itemChild = Instantiate((GameObject)Resources.Load("BallItems/" + item.name));
            TrailController itemController = itemChild.GetComponent<TrailController>();
            Text text = itemObj.GetComponentInChildren<Text>();
            text.text = player.PlayerItems.Contains(item.name) ? string.Empty : itemController.price.ToString();
            itemObj.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
            itemObj.transform.SetParent(ballHorizontalItemListPanel.transform.Find("GridWithOutElementOrOption"));
            Destroy(itemChild);
        }
        // The offsets are taken before the push, so the camera and backdrop keep the distance they
        // had from the ball when the scene started.
        cameraOffset = ballTransform.position - mainCamera.transform.position;
        backgroundsOffset = ballTransform.position - backgrounds.transform.position;
        // A force of 150 along the ball's local x axis starts it rolling for the preview.
        ballTransform.gameObject.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(150, 0, 0));


        
    }
    private void Update()
    {
        mainCamera.transform.position = ballTransform.position - cameraOffset;
        backgrounds.transform.position = ballTransform.position - backgroundsOffset;
    }
    public void Save()
    {
        // Reloads the stored record, so what PlayerPrefs holds replaces the in-memory player
        // before any change is made.
        player = GetPlayer();
        // Only active labels count, and SetPriceText shows a label only for a priced item the
        // player does not own. For example, a visible head label of 300 and a trail label of 150
        // give a total of 450.
        var totalPrice = 0;
        if (headItemText.IsActive())
            totalPrice = totalPrice + int.Parse(headItemText.text);
        if (faceItemText.IsActive())
            totalPrice = totalPrice + int.Parse(faceItemText.text);
        if (trailItemText.IsActive())
            totalPrice = totalPrice + int.Parse(trailItemText.text);
        if (ballItemText.IsActive())
            totalPrice = totalPrice + int.Parse(ballItemText.text);

        // If the player has too few coins, nothing is changed and the message stays up for three
        // seconds.
        if (player.TotalCoin < totalPrice)
        {
            ShowMessage(LocalizationText.GetText("EnoughCoinMessage"));
            return;
        }
        player.TotalCoin = player.TotalCoin - totalPrice;
        // Each name comes from the instance name with "(Clone)" removed, so "hat(Clone)" becomes
        // "hat". A missing instance stores null.
        player.HeadItem = goHeadItem != null ? goHeadItem.name.Replace("(Clone)", string.Empty) : null;
        player.FaceItem = goFaceItem != null ? goFaceItem.name.Replace("(Clone)", string.Empty) : null;
        player.TrailItem = goTrailItem != null ? goTrailItem.name.Replace("(Clone)", string.Empty) : null;
        player.BallItem = ballItemName.Replace("(Clone)", string.Empty);

        // Each newly worn item is added to PlayerItems; the Contains checks keep duplicates out of
        // the list.
        if (!string.IsNullOrEmpty(player.HeadItem) && !player.PlayerItems.Contains(player.HeadItem))
        {
            player.PlayerItems.Add(player.HeadItem);
        }
        if (!string.IsNullOrEmpty(player.FaceItem) && !player.PlayerItems.Contains(player.FaceItem))
        {
            player.PlayerItems.Add(player.FaceItem);
        }
        if (!string.IsNullOrEmpty(player.TrailItem) && !player.PlayerItems.Contains(player.TrailItem))
        {
            player.PlayerItems.Add(player.TrailItem);
        }
        if (!string.IsNullOrEmpty(player.BallItem) && !player.PlayerItems.Contains(player.BallItem))
        {
            player.PlayerItems.Add(player.BallItem);
        }

        // The whole record is serialised and stored under the same UserPrefabs.Player key that
        // GetPlayer reads.
        var playerJson = JsonUtility.ToJson(player);
        PlayerPrefs.SetString(UserPrefabs.Player, playerJson);
        // Plays the save particle effect, tinted with the player's colour.
        SaveSystem.startColor = player.Color;
        SaveSystem.Play();

        totalCoinText.text = player.TotalCoin.ToString();
        // Passing price 0 makes SetPriceText hide each label, so a second Save with no changes
        // charges nothing.
        SetPriceText(string.Empty, headItemText, 0);
        SetPriceText(string.Empty, faceItemText, 0);
        SetPriceText(string.Empty, trailItemText, 0);
        SetPriceText(string.Empty, ballItemText, 0);
    }
    public void OpenScene(string sceneName)
    {
        // The coroutine waits three seconds before it starts loading the named scene.
        StartCoroutine(DisplayLoadingScreen(sceneName));
    }
    /// <summary>
    /// Returns the player stored as JSON in PlayerPrefs. When nothing is stored, it returns a new
    /// record with white colour, no items, 2000 coins, English language and the tutorial flag set.
    /// That new record is not written back here.
    /// </summary>
    Player GetPlayer()
    {
        Player player = null;
        var playerJson = PlayerPrefs.GetString(UserPrefabs.Player);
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
        }
        else
        {
            player = Helper.JsonToObject<Player>(playerJson);

        }
        return player;
    }
    /// <summary>
    /// Replaces the previewed head item. An empty name only removes the item and hides the head
    /// price label. Otherwise the prefab is placed at its offset, parented to the ball and turned
    /// to match it, and its price is shown if the player does not own it.
    /// </summary>
    public void AddHeadItem(string itemName)
    {
        if (goHeadItem != null)
        {
            Destroy(goHeadItem);
        }
        if (string.IsNullOrEmpty(itemName))
        {
            headItemText.gameObject.SetActive(false);
            return;
        }
        goHeadItem = Instantiate((GameObject)Resources.Load("HeadItems/" + itemName));
        var itemController = goHeadItem.GetComponent<AccessoryController>();
        // itemController.position is an offset from the ball's centre, in world axes.
        goHeadItem.transform.position = ballTransform.position + itemController.position;
        itemController.ballObj = ballTransform;
        goHeadItem.transform.SetParent(ballTransform);
        goHeadItem.transform.rotation = ballTransform.rotation;
        SetPriceText(itemName, headItemText, itemController.price);
    }
    /// <summary>
    /// Works the same way as AddHeadItem, for the face slot and its label.
    /// </summary>
    public void AddFaceItem(string itemName)
    {
        if (goFaceItem != null)
        {
            Destroy(goFaceItem);
        }
        if (string.IsNullOrEmpty(itemName))
        {
            faceItemText.gameObject.SetActive(false);
            return;
        }
        goFaceItem = Instantiate((GameObject)Resources.Load("FaceItems/" + itemName));
        var itemController = goFaceItem.GetComponent<AccessoryController>();
        goFaceItem.transform.position = ballTransform.position + itemController.position;
        itemController.ballObj = ballTransform;
        goFaceItem.transform.SetParent(ballTransform);
        goFaceItem.transform.rotation = ballTransform.rotation;
        SetPriceText(itemName, faceItemText, itemController.price);
    }
    /// <summary>
    /// Shows the one list panel whose name matches and hides the other three. It then moves that
    /// panel's tab button to activeX and the other tabs to inActiveX, keeping each button's y and
    /// setting z to 0. Any other name leaves everything as it is.
    /// </summary>
    public void LoadPanel(string panelName)
    {
        if (panelName == "HeadHorizontalItemListPanel")
        {
            headHorizontalItemListPanel.SetActive(true);
            faceHorizontalItemListPanel.SetActive(false);
            tailHorizontalItemListPanel.SetActive(false);
            ballHorizontalItemListPanel.SetActive(false);
            GameObject.Find("HeadItemsButton").transform.position = new Vector3(activeX, GameObject.Find("HeadItemsButton").transform.position.y, 0);
            GameObject.Find("FaceItemsButton").transform.position = new Vector3(inActiveX, GameObject.Find("FaceItemsButton").transform.position.y, 0);
            GameObject.Find("TailItemsButton").transform.position = new Vector3(inActiveX, GameObject.Find("TailItemsButton").transform.position.y, 0);
            GameObject.Find("BallItemsButton").transform.position = new Vector3(inActiveX, GameObject.Find("BallItemsButton").transform.position.y, 0);
        }
        else if (panelName == "FaceHorizontalItemListPanel")
        {
            headHorizontalItemListPanel.SetActive(false);
            faceHorizontalItemListPanel.SetActive(true);
            tailHorizontalItemListPanel.SetActive(false);
            ballHorizontalItemListPanel.SetActive(false);
            GameObject.Find("HeadItemsButton").transform.position = new Vector3(inActiveX, GameObject.Find("HeadItemsButton").transform.position.y, 0);
            GameObject.Find("FaceItemsButton").transform.position = new Vector3(activeX, GameObject.Find("FaceItemsButton").transform.position.y, 0);
            GameObject.Find("TailItemsButton").transform.position = new Vector3(inActiveX, GameObject.Find("TailItemsButton").transform.position.y, 0);
            GameObject.Find("BallItemsButton").transform.position = new Vector3(inActiveX, GameObject.Find("BallItemsButton").transform.position.y, 0);
        }
        else if (panelName == "TailHorizontalItemListPanel")
        {
            headHorizontalItemListPanel.SetActive(false);
            faceHorizontalItemListPanel.SetActive(false);
            tailHorizontalItemListPanel.SetActive(true);
            ballHorizontalItemListPanel.SetActive(false);
            GameObject.Find("HeadItemsButton").transform.position = new Vector3(inActiveX, GameObject.Find("HeadItemsButton").transform.position.y, 0);
            GameObject.Find("FaceItemsButton").transform.position = new Vector3(inActiveX, GameObject.Find("FaceItemsButton").transform.position.y, 0);
            GameObject.Find("TailItemsButton").transform.position = new Vector3(activeX, GameObject.Find("TailItemsButton").transform.position.y, 0);
            GameObject.Find("BallItemsButton").transform.position = new Vector3(inActiveX, GameObject.Find("BallItemsButton").transform.position.y, 0);
        }
        else if (panelName == "BallHorizontalItemListPanel")
        {
            headHorizontalItemListPanel.SetActive(false);
            faceHorizontalItemListPanel.SetActive(false);
            tailHorizontalItemListPanel.SetActive(false);
            ballHorizontalItemListPanel.SetActive(true);
            GameObject.Find("HeadItemsButton").transform.position = new Vector3(inActiveX, GameObject.Find("HeadItemsButton").transform.position.y, 0);
            GameObject.Find("FaceItemsButton").transform.position = new Vector3(inActiveX, GameObject.Find("FaceItemsButton").transform.position.y, 0);
            GameObject.Find("TailItemsButton").transform.position = new Vector3(inActiveX, GameObject.Find("TailItemsButton").transform.position.y, 0);
            GameObject.Find("BallItemsButton").transform.position = new Vector3(activeX, GameObject.Find("BallItemsButton").transform.position.y, 0);
        }
    }
    /// <summary>
    /// Swaps the trail like the other Add methods, but places it at the ball's centre with no
    /// offset and zero rotation.
    /// </summary>
    public void AddTrail(string itemName)
    {
        if (goTrailItem != null)
        {
            Destroy(goTrailItem);
        }
        if (string.IsNullOrEmpty(itemName))
        {
            trailItemText.gameObject.SetActive(false);
            return;
        }
        goTrailItem = Instantiate((GameObject)Resources.Load("TrailItems/" + itemName));
        goTrailItem.transform.position = ballTransform.position;
        goTrailItem.transform.rotation = Quaternion.EulerAngles(Vector3.zero);
        goTrailItem.transform.SetParent(ballTransform);
        var itemController = goTrailItem.GetComponent<TrailController>();
        SetPriceText(itemName, trailItemText, itemController.price);
        // The ball is stopped, its rotation reset and then pushed again, so the new trail starts
        // from a fresh roll in the same direction as in Start.
        ballTransform.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        ballTransform.gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        ballTransform.eulerAngles = Vector3.zero;
        ballTransform.gameObject.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(150, 0, 0));
    }
    /// <summary>
    /// Swaps the ball model. As in Start, the instance is renamed Golf_Ball_sale, its clone name is
    /// kept in ballItemName for Save, and the player's colour is applied again.
    /// </summary>
    public void AddBallItem(string itemName)
    {
        if (goBallItem != null)
        {
            Destroy(goBallItem);
        }
        if (string.IsNullOrEmpty(itemName))
        {
            ballItemText.gameObject.SetActive(false);
            return;
        }
        goBallItem = Instantiate((GameObject)Resources.Load("BallItems/" + itemName));
        var itemController = goBallItem.GetComponent<TrailController>();
        goBallItem.transform.position = ballTransform.position;
        goBallItem.transform.SetParent(ballTransform);
        goBallItem.transform.rotation = ballTransform.rotation;

        ballItemName = goBallItem.name;
        goBallItem.name = "Golf_Ball_sale";
        goBallItem.GetComponent<MeshRenderer>().material.color = player.Color;
        SetPriceText(itemName, ballItemText, itemController.price);
    }
    /// <summary>
    /// Shows the label only when the price is above zero and the item is not in PlayerItems. A
    /// price of 0, or an owned item, hides it. Save depends on this, because it adds up only the
    /// active labels.
    /// </summary>
    void SetPriceText(string itemName, Text textItem, int price)
    {
        if (price <= 0)
        {
            textItem.gameObject.SetActive(false);
            return;
        }
        if (!player.PlayerItems.Contains(itemName))
        {
            textItem.gameObject.SetActive(true);
            textItem.text = price.ToString();
        }
        else
        {
            textItem.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Shows the message and schedules HideMessage after 3 seconds. Invoke finds the method by its
    /// name as a string, so renaming HideMessage would leave the panel open.
    /// </summary>
    void ShowMessage(string message)
    {
        messagePanel.SetActive(true);
        var text = messagePanel.GetComponentInChildren<Text>();
        text.text = message;
        Invoke("HideMessage", 3);
    }
    void HideMessage()
    {
        messagePanel.SetActive(false);
        var text = messagePanel.GetComponentInChildren<Text>();
        text.text = string.Empty;
    }
    /// <summary>
    /// Shows the loading panel with the current percentage and waits three seconds. It then loads
    /// the scene asynchronously and updates the text once per frame. LoadingProgress is a format
    /// string with the percentage in slot 0, so a progress of 0.9 shows 90.
    /// </summary>
    IEnumerator DisplayLoadingScreen(string scene)
    {
        loadingPanel.SetActive(true);
        loadingText.text = string.Format(LocalizationText.GetText("LoadingProgress"), loadProgress);
        yield return new WaitForSeconds(3);
        AsyncOperation async = SceneManager.LoadSceneAsync(scene);
        while (!async.isDone)
        {
            loadProgress = (int)(async.progress * 100);
            loadingText.text = string.Format(LocalizationText.GetText("LoadingProgress"), loadProgress);
            yield return null;
        }
    }


}
