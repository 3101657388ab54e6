/*
 * Runs one golf hole from the ball's side. Start loads sounds, the player's cosmetics and the
 * opponents on the score board. Update turns the ball and tunes shot force from touch pads or
 * keys, and Hit pushes the ball along its facing with that force. Trigger callbacks handle what
 * the ball rolls into: the cup ends the level, sand raises drag, boundaries return the ball to
 * where it was struck, and coins add to the level total. LevelFinished scores the opponents, adds
 * a bonus for the result against par, saves scores and coins, and offers a rewarded video that
 * credits the level coins again.
 */
using Assets.Scripts;

using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class BallController : MonoBehaviour
{
    /// <summary>
    /// Its Y scale grows or shrinks with the force buttons, it is hidden at zero scale on a hit,
    /// and SetBallPosition copies its yaw into the ball.
    /// </summary>
    public Transform arrowObj;
    public Transform cameraObj;
    public Text ForceText;
    public SimpleTouchPad touchPad;
    public SimpleTouchPad fourcePad;
    /// <summary>
    /// Holds "y" while the ball is inside the SandTrap trigger and "n" otherwise; Hit checks it to
    /// spawn the sand spray.
    /// </summary>
    public string sandTrapped = "n";
    /// <summary>
    /// Holds "y" while the ball is inside any trigger whose name starts with "Ramp".
    /// </summary>
    public string ballIsOnMovingObj = "n";
    public bool ballIsRolling;
    public float zForce = 300f; // The force that will be added to the ball
    public GameObject gameController;
    public Transform SandSprayObj;
    public Text hitText;
    public GameObject scoreBoard;
    public Image powerImage;
    public GameObject holeInOneParticle;
    /// <summary>
    /// Drives the opponents' stroke range and the result bands in SetGameResultText.
    /// </summary>
    public int par;
    public Text totalCoinText;
    public Text levelCoinText;
    public GameObject hitButton;
    public GameObject videoPanel;

    /// <summary>
    /// These bounds only limit the force touch pad; the keys use 200 to 1200 and the force buttons
    /// 20 to 1200.
    /// </summary>
    private int maxZForce = 1500;
    private int minZForce = 50;
    private AudioSource hit1Audio;
    private AudioSource hit2Audio;
    private AudioSource hit3Audio;
    private AudioSource holeInAudio;
    private AudioSource clapAudio;

    /// <summary>
    /// firstPosition is the hole's start, used by Reload; lastPosition is where the last shot was
    /// struck, used by boundary triggers.
    /// </summary>
    private Vector3 firstPosition;
    private Vector3 lastPosition;
    /// <summary>
    /// Coins picked up on this hole plus the result bonus, credited to the player once the level
    /// ends.
    /// </summary>
    private int levelTotalCoin;
    private int hitCount;
    private GameControllerScript gameControllerScript;
    private ScoreManager scoreManager;
    /// <summary>
    /// Set by LevelFinished; after that Hit, Reload and ShowHide return at once.
    /// </summary>
    private bool isLevelEnded;
    private Player player;
    private GameObject canvas;

    // Use this for initialization
    void Start ()
    {
        // Each clip gets its own AudioSource on the ball so the sounds can be played
        // independently.
        hit1Audio = gameObject.AddComponent<AudioSource>();
        hit1Audio.clip = Resources.Load("AudioSources/golf-hit-1") as AudioClip;

        hit2Audio = gameObject.AddComponent<AudioSource>();
        hit2Audio.clip = Resources.Load("AudioSources/golf-hit-2") as AudioClip;

        hit3Audio = gameObject.AddComponent<AudioSource>();
        hit3Audio.clip = Resources.Load("AudioSources/golf-hit-3") as AudioClip;

        holeInAudio = gameObject.AddComponent<AudioSource>();
        // The int overload of Random.Range excludes its maximum, so this picks one of three
        // numbered hole-in clips.
        holeInAudio.clip = Resources.Load("AudioSources/golf-hole-in-" + Random.Range(1, 4)) as AudioClip;

        clapAudio = gameObject.AddComponent<AudioSource>();
        clapAudio.clip = Resources.Load("AudioSources/clap") as AudioClip;

        var gameId = "YOUR_GAME_ID";
        Advertisement.Initialize(gameId);

        // Without a game controller Start stops after audio and ad setup, scoreManager stays null,
        // and Update returns early every frame.
        if (gameController == null)
        {
            return;
        }

        canvas = GameObject.Find("Canvas");
        gameControllerScript = gameController.GetComponent<GameControllerScript>();
        player = gameControllerScript.GetPlayer();
        // The language is set before SetText so the panel texts come out localized.
        LocalizationText.SetLanguage(player.Language);
        SetText();

        scoreManager = FindObjectOfType<ScoreManager>();
        // Both positions start at the spawn point, so a boundary hit before the first shot returns
        // the ball there.
        lastPosition = transform.position;
        firstPosition = lastPosition;
        hitButton = GameObject.Find("HitButton");

        UpdatePowerBar(zForce);
        UpdateHitText(hitCount);

        // if it's not the first hole that is means we have played some hole and it means we have score
        if (gameControllerScript.HoleNumber != "hole1")
        {
            // Later holes reload the saved board for the hole group, which already holds the
            // opponents.
            scoreManager.LoadScore(gameControllerScript.HoleGroup);
        }
        else // if it's the first hole then pick the other players randomly
        {
            // Each nick is drawn from the names not yet on the board and added before the next
            // draw, so the three opponents differ.
            for (int i = 0; i < 3; i++)
            {
                var freeNicks = LocalizationText.PlayerNicks.Where(p => !scoreManager.GetPlayerNames().Contains(p)).ToArray();
                scoreManager.ChangeScore(freeNicks[Random.Range(0, freeNicks.Length)], gameControllerScript.HoleNumber, 0);
            }
        }

        // Toggles the score board and enters "You" on this hole with 0.
        ShowHide();

        if (!string.IsNullOrEmpty(player.HeadItem))
        {
            // Each accessory is placed at the ball plus the prefab's own position offset and given
            // the ball's transform.
            var headItem = (GameObject)Instantiate(Resources.Load("HeadItems/" + player.HeadItem));
            var headItemController = headItem.GetComponent<AccessoryController>();
            headItem.transform.position = transform.position + headItemController.position;
            headItemController.ballObj = transform;
        }

        if (!string.IsNullOrEmpty(player.FaceItem))
        {
            var faceItem = (GameObject)Instantiate(Resources.Load("FaceItems/" + player.FaceItem));
            var faceItemController = faceItem.GetComponent<AccessoryController>();
            faceItem.transform.position = transform.position + faceItemController.position;
            faceItemController.ballObj = transform;
        }
        if (!string.IsNullOrEmpty(player.TrailItem))
        {
            // The trail is parented to the ball so it moves with it.
            var trailItem = (GameObject)Instantiate(Resources.Load("TrailItems/" + player.TrailItem));
            trailItem.transform.position = transform.position;
            trailItem.transform.SetParent(transform);
        }

        // The previous ball model is removed first, so the newly instantiated one can take the
        // same name.
        Destroy(GameObject.Find("Golf_Ball_sale"));
        // Falls back to ball-1 when the player has no ball item.
        var ball = (GameObject)Instantiate(Resources.Load("BallItems/" + (string.IsNullOrEmpty(player.BallItem) ? "ball-1" : player.BallItem)));
        ball.transform.position = transform.position;
        ball.transform.rotation = transform.rotation;
        ball.name = "Golf_Ball_sale";
        ball.transform.SetParent(transform);

        var ballRenderer = ball.GetComponent<MeshRenderer>();
        // Tints the chosen model with the player's colour.
        ballRenderer.material.color = player.Color;
        canvas.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        if (scoreManager == null)
        {
            Debug.Log("Where is Score Manager");
            return;
        }
        // modify horizontal angle
        if (touchPad.isUsingTouchPad)
        {
            // Turns one degree per frame whatever the size of the pad's push.
            if (touchPad.GetDirection().x > 0)
                transform.Rotate(0, 1f, 0);
            else if (touchPad.GetDirection().x < 0)
                transform.Rotate(0, -1f, 0);
        }
        //for computer
        else
        {
            // The keys are only read while the direction pad is not in use.
            if (Input.GetKey("a"))
                transform.Rotate(0, -1f, 0);
            if (Input.GetKey("d"))
                transform.Rotate(0, 1f, 0);
        }
        if (fourcePad.isUsingTouchPad)
        {
            // The bound is checked before adding, so the force can pass it by one step; from 1495
            // a push up gives 1515.
            if (fourcePad.GetDirection().y > 0 && zForce < maxZForce)
            {
                zForce += 20f;
                UpdatePowerBar(zForce);
            }
            else if (fourcePad.GetDirection().y < 0 && zForce > minZForce)
            {
                zForce -= 20f;
                UpdatePowerBar(zForce);

            }
        }
        //for computer
        if (Input.GetKey("w") && zForce < 1200f)
        {
            zForce += 5f;
            UpdatePowerBar(zForce);
        }
        if (Input.GetKey("s") && zForce > 200f)
        {
            zForce -= 5f;
            UpdatePowerBar(zForce);

        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "CupColider")
        {
            // Only the cup's collider component is destroyed, so the trigger cannot finish the
            // level twice.
            Destroy(other);
            LevelFinished();
        }
        if (other.name == "SandTrap")
        {
            sandTrapped = "y";
            // Drag 5 slows the ball in sand; OnTriggerExit sets it back to 0.
            GetComponent<Rigidbody>().drag = 5f;
        }
        if (other.name.StartsWith("Ramp"))
        {
            ballIsOnMovingObj = "y";
        }
        // Boundary and coin names are matched case-insensitively, Ramp and SandTrap names exactly.
        if (other.name.ToLower().StartsWith("baundry"))
        {
            SetBallPosition(lastPosition);
        }
        if (other.name.ToLower().StartsWith("coin"))
        {
            var coinController = other.GetComponent<CoinController>();
            levelTotalCoin += coinController.CoinValue;
            var audio = other.GetComponent<AudioSource>();
            // The clip is played at the coin's position because the coin object is destroyed right
            // after, which would cut off its own AudioSource.
            // Like every effect, it is muted when the player's effect setting is off.
            if (player.Effect)
            {
                AudioSource.PlayClipAtPoint(audio.clip, other.transform.position);
            }
            // Destroying the coin stops it from being collected again.
            Destroy(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "SandTrap")
        {
            sandTrapped = "n";
            GetComponent<Rigidbody>().drag = 0f;
        }
        if (other.name.StartsWith("Ramp"))
        {
            ballIsOnMovingObj = "n";
        }
    }
    private void LevelFinished()
    {
        PlayEffect(holeInAudio);
        // The clap only plays when the hole is finished at or under par.
        if (hitCount <= par)
        {
            PlayEffect(clapAudio);
        }
        // Every name on the board other than "You" is treated as an opponent.
        var otherPlayers = scoreManager.GetPlayerNames().Where(p => p != "You").ToArray();
        // With par 3 the range is 1 to 7, and since the int Random.Range excludes the maximum,
        // each opponent scores 1 to 6; par 1 gives 1 to 4.
        var minScore = par - 2 <= 0 ? 1 : par - 2;
        var maxScore = par + 4;
        foreach (var otherPlayer in otherPlayers)
        {
            var randomStroke = Random.Range(minScore, maxScore);
            scoreManager.ChangeScore(otherPlayer, gameControllerScript.HoleNumber, randomStroke);
        }

        // The result bonus must be added before the level coin text and the total are written.
        SetGameResultText();

        levelCoinText.text = string.Format(LocalizationText.GetText("levelCoins"), levelTotalCoin);
        levelCoinText.gameObject.SetActive(true);
        videoPanel.SetActive(true);
        isLevelEnded = true;
        scoreManager.SaveScore(gameControllerScript.HoleGroup);
        scoreBoard.SetActive(true);

        // The level coins are added to the total here once; a finished ad adds them again.
        player.TotalCoin += levelTotalCoin;
        gameControllerScript.SavePlayer(player);

        totalCoinText.text = player.TotalCoin.ToString();
        totalCoinText.gameObject.SetActive(true);

        canvas.transform.Find("ScoreBoard/NextLevelButton").gameObject.SetActive(true);
        canvas.transform.Find("ScoreBoard/MenuButton").gameObject.SetActive(true);
    }

    private void SetGameResultText()
    {
        // If no GameResultText object exists, no result text is shown and no bonus is added.
        var gameResultText = GameObject.Find("GameResultText")?.GetComponent<Text>();

        // The hole-in-one effect appears one unit above the ball.
        if (hitCount == 1 && holeInOneParticle != null)
        {
            var holeInOneParticleInstance = Instantiate(holeInOneParticle);
            holeInOneParticleInstance.transform.position = transform.position + Vector3.up;
        }
        // Hole in one is tested first, so with par 1 a single hit counts as Hole In One, not Par.
        // With par 4, six hits is Double Bogey for 30 coins; more than par plus 3 gets no text and
        // no bonus.
        if (gameResultText != null && par > 0)
        {
            if (hitCount == 1)
            {
                gameResultText.text = "Hole In One";
                levelTotalCoin += 100;

            }
            else if (hitCount == par)
            {
                gameResultText.text = "Par";
                levelTotalCoin += 50;
            }
            else if (hitCount == (par + 1))
            {
                gameResultText.text = "Bogey";
                levelTotalCoin += 40;
            }
            else if (hitCount == (par + 2))
            {
                gameResultText.text = "Double Bogey";
                levelTotalCoin += 30;
            }
            else if (hitCount == (par + 3))
            {
                gameResultText.text = "Triple Bogey";
                levelTotalCoin += 20;
            }
            else if (hitCount == (par - 1))
            {
                gameResultText.text = "Birdie";
                levelTotalCoin += 60;
            }
            else if (hitCount == (par - 2))
            {
                gameResultText.text = "Eagle";
                levelTotalCoin += 70;
            }
            else if (hitCount == (par - 3))
            {
                gameResultText.text = "Double Eagle";
                levelTotalCoin += 80;
            }
            else if (hitCount == (par - 4))
            {
                gameResultText.text = "Triple Eagle";
                levelTotalCoin += 90;
            }
        }
    }

    private void UpdatePowerBar(float forceValue)
    {
        // The bar is scaled to the 1500 maximum, so the default 300 fills 0.2.
        powerImage.fillAmount = (forceValue / maxZForce);
    }

    public void Hit()
    {
        if (isLevelEnded)return;

        // The hit sound follows the force: below 500, from 500 up to 1000, and 1000 or more.
        if (zForce < 500f)
        {
            PlayEffect(hit1Audio);
        }
        else if (zForce >= 500f && zForce < 1000f)
        {
            PlayEffect(hit2Audio);
        }
        else
        {
            PlayEffect(hit3Audio);
        }

        hitButton.SetActive(false);

        // Records the stroke for "You" on this hole alongside hitCount.
        scoreManager.ChangeScore("You", gameControllerScript.HoleNumber, 1);
        hitCount++;
        UpdateHitText(hitCount);
        // The position before the shot is stored so that a boundary trigger can return the ball
        // to where it was struck.
        lastPosition = transform.position;
        ballIsRolling = true;
        arrowObj.localScale = Vector3.zero;
        // The force acts along the ball's local forward axis, so the turned facing sets the shot's
        // direction.
        GetComponent<Rigidbody>().AddRelativeForce(new Vector3(0, 0f, zForce)); // hit the ball
        zForce = 300; //back to default
        UpdatePowerBar(zForce);

        //get offsets STARTING POS ONLY
        gameControllerScript.HasDefaultPos = false;
        // Stores the camera-to-ball offset that SetBallPosition reuses to place the camera.
        gameControllerScript.offset = cameraObj.position - transform.position;

        if (sandTrapped == "y")
        {
            Instantiate(SandSprayObj, transform.position, GetComponent<Rigidbody>().rotation);
        }
    }
    public void IncreaseForce()
    {
        // The limit is checked before adding, so 1190 becomes 1215; each step also lengthens the
        // arrow by 0.05.
        if (zForce < 1200f)
        {
            zForce += 25f;
            UpdatePowerBar(zForce);
            float scaleY = arrowObj.localScale.y + 0.05f;
            arrowObj.localScale = new Vector3(arrowObj.localScale.x, scaleY, arrowObj.localScale.z);
        }
    }

    public void DecreaseForce()
    {
        // The same applies going down: 30 becomes 5 and shortens the arrow by 0.05.
        if (zForce > 20f)
        {
            zForce -= 25f;
            UpdatePowerBar(zForce);
            float scaleY = arrowObj.localScale.y - 0.05f;
            arrowObj.localScale = new Vector3(arrowObj.localScale.x, scaleY, arrowObj.localScale.z);
        }
    }

    /// <summary>
    /// Sends the ball back to the hole's start with the hole's score and hit count reset.
    /// </summary>
    public void Reload()
    {
        if (isLevelEnded) return;
        SetBallPosition(firstPosition, true);
    }

    private void UpdateHitText(int hitCount)
    {
        hitText.text = string.Format("Hit : {0}", hitCount);
    }

    /// <summary>
    /// Public so the UI can toggle the board; each call also enters "You" on this hole with 0.
    /// </summary>
    public void ShowHide()
    {
        if (isLevelEnded) return;
        scoreBoard.SetActive(!scoreBoard.activeSelf);
        scoreManager.ChangeScore("You", gameControllerScript.HoleNumber, 0);
    }
    private void SetBallPosition(Vector3 position, bool reload = false)
    {
        // Both velocities are zeroed so the ball stops dead at the new position.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        transform.position = position;
        Vector3 arrowAngles = arrowObj.eulerAngles;
        transform.eulerAngles = new Vector3(0, arrowAngles.y, arrowAngles.z); //For X and Z, angle is 0
        cameraObj.position = transform.position + (gameControllerScript.offset);
        if (reload)
        {
            // On reload the ball goes back to the start of the hole, faces straight ahead and the
            // arrow is reset. The hole's score and the hit count are set back to 0, and the camera
            // goes back to the starting offset, which replaces the offset from the last hit.
            transform.eulerAngles = Vector3.zero;
            arrowObj.position = transform.position;
            arrowObj.eulerAngles = new Vector3(90, 0, 0);
            scoreManager.SetScore("You", gameControllerScript.HoleNumber, 0);
            hitCount = 0;
            UpdateHitText(hitCount);
            cameraObj.position = transform.position + (gameControllerScript.firstOffset);
            gameControllerScript.offset = gameControllerScript.firstOffset;
        }
    }

    public void ShowStandardVideoAd()
    {
        // Shows the rewardedVideo zone with the default handler.
        ShowVideoAd(null, "rewardedVideo");
    }

    public void ShowVideoAd(System.Action<ShowResult> adCallBackAction = null, string zone = "")
    {
        // An empty zone is passed on as null, meaning no specific zone.
        if (string.IsNullOrEmpty(zone))
            zone = null;

        var options = new ShowOptions();
        if (adCallBackAction == null)
        {
            options.resultCallback = DefaultAdCallBackHandler;
        }
        else
        {
            options.resultCallback = adCallBackAction;
        }

        // When no ad is ready only a warning is logged and no callback runs.
        if (Advertisement.IsReady(zone))
        {
            Debug.Log("Showing ad for zone: " + zone);
            Advertisement.Show(zone, options);
        }
        else
        {
            Debug.LogWarning("Ad was not ready. Zone: " + zone);
        }
    }

    private void DefaultAdCallBackHandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // Adds the level coins a second time, matching the "x 2" shown, then hides the
                // watch button so it cannot be claimed again.
                player.TotalCoin += (levelTotalCoin);
                gameControllerScript.SavePlayer(player);
                levelCoinText.text = string.Format(LocalizationText.GetText("levelCoins"), (levelTotalCoin + " x 2"));
                totalCoinText.text = player.TotalCoin.ToString();
                videoPanel.transform.Find("Text").GetComponent<Text>().text = LocalizationText.GetText("DubledCoinText");
                videoPanel.transform.Find("WatchVideoButton").gameObject.SetActive(false);
                break;
            // Skipped or failed ads give no reward.
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    private void SetText()
    {
        // Start calls this after setting the language, so these texts follow the player's setting.
        videoPanel.transform.Find("Text").GetComponent<Text>().text = LocalizationText.GetText("WatchAdText");
        GameObject.Find("ScoreBoard/Title").GetComponent<Text>().text= LocalizationText.GetText("ScoreBoardTitle");
    }

    private void PlayEffect(AudioSource audioSource)
    {
        // Every sound effect is muted when the player's effect setting is off.
        if (player.Effect)
        {
            audioSource.Play();
        }
    }
}
