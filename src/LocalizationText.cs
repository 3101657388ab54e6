/*
 * Two fixed tables of texts, one per language code, sit behind one shared reference to the current
 * table. SetLanguage repoints that reference and GetText reads through it, so one SetLanguage call
 * changes what every later GetText call returns, anywhere in the game. The tables are never
 * changed here, and a code or key that is not in them throws instead of falling back.
 */
using System.Collections.Generic;

/// <summary>
/// The game's texts by key in the current language, EN or TR, and the computer opponents' nicks.
/// </summary>
public static class LocalizationText
{
    /// <summary>
    /// Ten nicks, indexes 0 to 9, kept outside the language tables, so they read the same in EN and
    /// TR.
    /// </summary>
    public static readonly string[] PlayerNicks =
    {
        "Birdie King", "Putt Master", "Lucky Bounce", "Green Ghost", "Hole Hunter",
        "Sand Shark", "Iron Mike", "Tiny Tee", "Eagle Eye", "Rolling Stone"
    };

    /// <summary>
    /// The outer key is the language code and the inner key is the text key, both matched
    /// case-sensitively; EN and TR hold the same 19 keys. levelCoins and LoadingProgress carry a
    /// {0} slot, so string.Format with 40 gives "Loading... 40%" in EN and "Yükleniyor... %40" in
    /// TR.
    /// </summary>
    private static readonly Dictionary<string, Dictionary<string, string>> texts = new Dictionary<string, Dictionary<string, string>>
    {
        {
            "EN", new Dictionary<string, string>
            {
                { "ForceDescText", "Slide up or down on the left pad, or use + and -, to set the power." },
                { "MoveDescText", "Slide left or right on the right pad to aim the ball." },
                { "HitDescText", "Press Hit to putt the ball." },
                { "ReloadDescText", "Press Reload to start the hole again." },
                { "ScoreboardDesc", "Press the board to see the scores." },
                { "levelCoins", "Coins: {0}" },
                { "LoadingProgress", "Loading... {0}%" },
                { "DubledCoinText", "Your coins are doubled!" },
                { "WatchAdText", "Watch a video to double your coins" },
                { "ScoreBoardTitle", "Score Board" },
                { "ScoreBoardPlayerTitle", "Player" },
                { "You", "You" },
                { "HintText1", "Hint: a ball in the sand rolls slower, hit it harder." },
                { "HintText2", "Hint: the fewer strokes, the more coins you earn." },
                { "HintText3", "Hint: spend your coins on hats and balls in the shop." },
                { "EnoughCoinMessage", "You don't have enough coins." },
                { "Sound", "Music" },
                { "Effect", "Effects" },
                { "PlayTutorial", "Tutorial" }
            }
        },
        {
            "TR", new Dictionary<string, string>
            {
                { "ForceDescText", "Gücü ayarlamak için sol pedde yukarı ya da aşağı kaydır, ya da + ve - tuşlarını kullan." },
                { "MoveDescText", "Nişan almak için sağ pedde sola ya da sağa kaydır." },
                { "HitDescText", "Topa vurmak için Vur'a bas." },
                { "ReloadDescText", "Deliğe baştan başlamak için Yenile'ye bas." },
                { "ScoreboardDesc", "Skorları görmek için tabloya bas." },
                { "levelCoins", "Altın: {0}" },
                { "LoadingProgress", "Yükleniyor... %{0}" },
                { "DubledCoinText", "Altınların ikiye katlandı!" },
                { "WatchAdText", "Altınlarını ikiye katlamak için video izle" },
                { "ScoreBoardTitle", "Skor Tablosu" },
                { "ScoreBoardPlayerTitle", "Oyuncu" },
                { "You", "Sen" },
                { "HintText1", "İpucu: kumdaki top daha yavaş yuvarlanır, daha sert vur." },
                { "HintText2", "İpucu: ne kadar az vuruş, o kadar çok altın." },
                { "HintText3", "İpucu: altınlarını mağazada şapka ve toplara harca." },
                { "EnoughCoinMessage", "Yeterli altının yok." },
                { "Sound", "Müzik" },
                { "Effect", "Efektler" },
                { "PlayTutorial", "Eğitim" }
            }
        }
    };

    /// <summary>
    /// Starts on EN, so GetText works before any SetLanguage call.
    /// </summary>
    private static Dictionary<string, string> current = texts["EN"];

    public static void SetLanguage(string language)
    {
        // A missing code throws KeyNotFoundException before the assignment, so the previous
        // language stays current.
        current = texts[language];
    }

    public static string GetText(string key)
    {
        // A key missing from the current table throws KeyNotFoundException.
        return current[key];
    }
}
