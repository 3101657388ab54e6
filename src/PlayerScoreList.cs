/*
 * Rebuilds a score table under this object each time ScoreManager's change counter moves. Start
 * finds the ScoreManager and records its counter, so nothing is built until the first change.
 * Update polls the counter. On a change it destroys every child row, adds a header row, then one
 * row per player name showing eighteen hole scores and a total. The "You" entry uses its own
 * prefab and a localized label.
 */
using UnityEngine;

public class PlayerScoreList : MonoBehaviour
{
    public GameObject playerScoreEntryPrefab;
    public GameObject playerScoreHeaderPrefab;
    public GameObject playerYouScoreHeaderPrefab;

    private ScoreManager scoreManager;
    private int lastChangeCounter;

    // Use this for initialization
    void Start()
    {
        scoreManager = FindObjectOfType<ScoreManager>();
        lastChangeCounter = scoreManager.GetChangeCounter();
    }

    // Update is called once per frame
    void Update()
    {
        if (scoreManager == null)
        {
            Debug.Log("Where is Score Manager");
            return;
        }

        // Only equality is checked, so any change in the counter, up or down, triggers a rebuild;
        // otherwise the frame does nothing.
        if (scoreManager.GetChangeCounter() == lastChangeCounter)
        {
            return;
        }

        lastChangeCounter = scoreManager.GetChangeCounter();

        while (transform.childCount > 0)
        {
            Transform child = transform.GetChild(0);
            // Destroy only takes effect at frame end, so detaching first is what lowers
            // childCount. Without it this loop would never end.
            child.SetParent(null);
            Destroy(child.gameObject);
        }

        GameObject entryInstance;

        entryInstance = Instantiate(playerScoreHeaderPrefab);
        // SetParent appends as the last child, so the header comes first and player rows follow in
        // the order GetPlayerNames returns.
        entryInstance.transform.SetParent(transform);
        entryInstance.transform.FindChild("Header.UserName").GetComponent<UnityEngine.UI.Text>().text = LocalizationText.GetText("ScoreBoardPlayerTitle");

        string[] names = scoreManager.GetPlayerNames();

        foreach (string name in names)
        {
            // The match is exact and case-sensitive; any other spelling gets the ordinary entry
            // prefab.
            if (name == "You")
            {
                entryInstance = Instantiate(playerYouScoreHeaderPrefab);
            }
            else
            {
                entryInstance = Instantiate(playerScoreEntryPrefab);
            }

            entryInstance.transform.SetParent(transform);
            // For "You" the name doubles as the localization key; other names are shown as given.
            entryInstance.transform.FindChild("Header.UserName").GetComponent<UnityEngine.UI.Text>().text = name == "You" ? LocalizationText.GetText(name) : name;
            // Score keys are lowercase "hole1" to "hole18", while display children are
            // "Header.Hole1" to "Header.Hole18". Every row prefab needs all these children,
            // because FindChild returns null when one is absent and GetComponent on null throws.
            entryInstance.transform.FindChild("Header.Hole1").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole1").ToString();
            entryInstance.transform.FindChild("Header.Hole2").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole2").ToString();
            entryInstance.transform.FindChild("Header.Hole3").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole3").ToString();
            entryInstance.transform.FindChild("Header.Hole4").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole4").ToString();
            entryInstance.transform.FindChild("Header.Hole5").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole5").ToString();
            entryInstance.transform.FindChild("Header.Hole6").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole6").ToString();
            entryInstance.transform.FindChild("Header.Hole7").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole7").ToString();
            entryInstance.transform.FindChild("Header.Hole8").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole8").ToString();
            entryInstance.transform.FindChild("Header.Hole9").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole9").ToString();
            entryInstance.transform.FindChild("Header.Hole10").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole10").ToString();
            entryInstance.transform.FindChild("Header.Hole11").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole11").ToString();
            entryInstance.transform.FindChild("Header.Hole12").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole12").ToString();
            entryInstance.transform.FindChild("Header.Hole13").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole13").ToString();
            entryInstance.transform.FindChild("Header.Hole14").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole14").ToString();
            entryInstance.transform.FindChild("Header.Hole15").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole15").ToString();
            entryInstance.transform.FindChild("Header.Hole16").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole16").ToString();
            entryInstance.transform.FindChild("Header.Hole17").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole17").ToString();
            entryInstance.transform.FindChild("Header.Hole18").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScore(name, "hole18").ToString();
            // The total comes from ScoreManager rather than being summed from the cells above.
            entryInstance.transform.FindChild("Header.Total").GetComponent<UnityEngine.UI.Text>().text = scoreManager.GetScoreTotal(name).ToString();
        }
    }
}
