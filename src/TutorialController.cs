/*
 * Fills five tutorial labels once at start with localized text. Each label is looked up by a key
 * equal to its field's name.
 */
using static Assets.Scripts.Constances;
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour
{
    public Text ForceDescText;
    public Text MoveDescText;
    public Text HitDescText;
    public Text ReloadDescText;
    public Text ScoreboardDesc;

    void Start()
    {
        ForceDescText.text = LocalizationText.GetText("ForceDescText");
        MoveDescText.text = LocalizationText.GetText("MoveDescText");
        HitDescText.text = LocalizationText.GetText("HitDescText");
        ReloadDescText.text = LocalizationText.GetText("ReloadDescText");
        ScoreboardDesc.text = LocalizationText.GetText("ScoreboardDesc");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
