/*
 * Names the PlayerPrefs key that holds the player's profile JSON.
 */
namespace Assets.Scripts
{
    public static class Constances
    {
        public static class UserPrefabs
        {
            public static string Player = "Player";
        }
    }
}
