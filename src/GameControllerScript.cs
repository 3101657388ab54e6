/*
 * Runs one hole of play. Start loads the HoleGroup scene on top of this one, reads the player
 * profile from PlayerPrefs, applies music and language, records the camera's offset from the ball,
 * and starts a coroutine that flies the camera along CameraPath before showing the canvas. Each
 * physics step, the ball is put back into aiming state when space was pressed or it slows below
 * 0.2. Aiming ends again once it speeds past 0.2. NextLevel and OpenScene show the loading panel,
 * wait three seconds, then load a scene asynchronously while printing percent progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Assets.Scripts;

public class GameControllerScript : MonoBehaviour {

	public Transform arrowObj;
	public Transform cameraObj;
	public Transform ballObj;
	public SimpleTouchPad touchPad;

	public bool HasDefaultPos;
	public GameObject scoreBoard;
	public Vector3 offset;
	public Vector3 firstOffset;
	private Vector3 defaultArrowScale;

	private BallController ballController;
	private Rigidbody ballRigidBody;
	private Transform arrowTransform;
	private Transform ballTransform;
	private GameObject hitButton;
	private bool stopPressed;

    public string NextHole = string.Empty;

    public string HoleNumber;
    public string HoleGroup;

    public List<Vector3> CameraPath;
    public float transitionDuration = 1.5f; // how fast

    public GameObject loadingPanel;
    private Text loadingText;
    private Text hintText;
    private int loadProgress;
    private Player player;
    private GameObject canvas;

    private AudioSource backgroundAudio;

    // Use this for initialization
    void Start () {
        loadingPanel.SetActive(true);
        SceneManager.LoadScene(this.HoleGroup, LoadSceneMode.Additive);
        player = GetPlayer();
        if (player.Music)
        {
            backgroundAudio = gameObject.AddComponent<AudioSource>();
            backgroundAudio.clip = Resources.Load("AudioSources/background-music") as AudioClip;
            backgroundAudio.Play();
        }
        LocalizationText.SetLanguage(player.Language);
        loadingText = loadingPanel.transform.Find("Text").GetComponent<Text>();
        hintText = loadingPanel.transform.Find("HintText").GetComponent<Text>();
        // Random.Range with int bounds excludes the upper one, so this picks HintText1, HintText2
        // or HintText3.
        hintText.text = LocalizationText.GetText(string.Format("HintText{0}", UnityEngine.Random.Range(1, 4)));
        // Both offsets are camera minus ball at start; offset is what FixedUpdate reuses to put
        // the camera back behind a stopped ball.
        offset = cameraObj.position - ballObj.position;
        firstOffset = cameraObj.position - ballObj.position;
        defaultArrowScale = arrowObj.localScale;

        ballController = ballObj.GetComponent<BallController> ();
		ballRigidBody = ballObj.GetComponent<Rigidbody> ();
		arrowTransform = arrowObj;
		ballTransform = ballObj;
		hitButton = GameObject.Find ("HitButton");
        // The last waypoint is the camera's current spot relative to the ball, so the fly-through
        // ends where play begins.
        CameraPath.Add(ballObj.position + offset);
        loadingPanel.SetActive(false);
        canvas = GameObject.Find("Canvas");
        StartCoroutine(Transition());  // start co routine
    }
	
	// A key press lasts one rendered frame, which may have no physics step, so it is kept for
	// the next FixedUpdate.
	void Update () {
		if (Input.GetKeyDown ("space")) stopPressed = true;
	}

	void FixedUpdate () {

		// The ball stops on space, or when it is moving but slower than 0.2, is not already
		// stopped, and is not on a moving object. For example, a speed of 0.15 with HasDefaultPos
		// false triggers it.
		if (stopPressed || (ballRigidBody.velocity.magnitude > 0 && ballRigidBody.velocity.magnitude < 0.2F && HasDefaultPos == false && ballController.ballIsOnMovingObj == "n")) {
			stopPressed = false;
			hitButton.SetActive (true);
			HasDefaultPos = true;
			ballController.ballIsRolling = false;
			ballRigidBody.velocity = Vector3.zero;
			ballRigidBody.angularVelocity = Vector3.zero;
			// Pitch is cleared while yaw and roll follow the arrow, so the ball faces the aiming
			// direction.
			ballTransform.eulerAngles = new Vector3 (0, arrowTransform.eulerAngles.y, arrowTransform.eulerAngles.z);
			cameraObj.position = ballObj.position + offset;
			arrowTransform.localScale = defaultArrowScale;
		}
		// Once a shot pushes the speed past 0.2, aiming ends and the arrow is hidden by scaling it
		// to zero.
		if (ballRigidBody.velocity.magnitude > 0.2F && HasDefaultPos == true) {
			HasDefaultPos = false;
			arrowTransform.localScale = Vector3.zero;
		}

		// The arrow follows the ball every step, even while hidden.
		arrowTransform.position = ballObj.position;
	}

    #region Other Functions

    public Player GetPlayer()
    {
        string playerJson = PlayerPrefs.GetString(Constances.UserPrefabs.Player);
        return playerJson.JsonToObject<Player>();
    }

    public void SavePlayer(Player player)
    {
        // Writes compact JSON under the same key GetPlayer reads, so the next load sees these
        // changes.
        string playerJson = JsonUtility.ToJson(player);
        PlayerPrefs.SetString(Constances.UserPrefabs.Player, playerJson);
    }
    public void NextLevel()
    {
        // An empty scene name makes DisplayLoadingScreen load NextHole instead.
        StartCoroutine(DisplayLoadingScreen(string.Empty));
    }

    public void OpenScene(string scene)
    {
        StartCoroutine(DisplayLoadingScreen(scene));
    }

    private IEnumerator DisplayLoadingScreen(string scene)
    {
        loadingPanel.SetActive(true);
        // The localized LoadingProgress text is a format string whose {0} receives the percent.
        loadingText.text = string.Format(LocalizationText.GetText("LoadingProgress"), loadProgress);
        yield return new WaitForSeconds(3);
        AsyncOperation async = SceneManager.LoadSceneAsync(scene == string.Empty ? NextHole : scene);
        // While the asynchronous operation to load the new scene is not yet complete, continue waiting until it's done.
        while (!async.isDone)
        {
            // Progress from 0 to 1 becomes a whole percent; for example 0.45 gives 45.
            loadProgress = (int)(async.progress * 100f);
            loadingText.text = string.Format(LocalizationText.GetText("LoadingProgress"), loadProgress);
            yield return null;
        }
    }

    IEnumerator Transition()
    {
        float t = 0.0f;
        Vector3 startPos = CameraPath[0];
        for (int i = 1; i < CameraPath.Count; i++)
        {
            t = 0f;
            while (t < 1)
            {
                // t gains deltaTime times timeScale over transitionDuration, so each leg takes
                // about transitionDuration seconds. At 60 frames per second and 1.5 seconds, t
                // grows about 0.011 per frame, roughly 90 frames. Lerp clamps t above 1 to the
                // waypoint.
                t += Time.deltaTime * (Time.timeScale / transitionDuration);
                cameraObj.position = Vector3.Lerp(startPos, CameraPath[i], t);
                yield return new WaitForEndOfFrame();
            }
            // The next leg starts from the waypoint just reached; with a single waypoint the loop
            // is skipped and the canvas appears at once.
            startPos = CameraPath[i];
        }
        canvas.SetActive(true);
        yield return false;

    }

    #endregion
}
