/*
 * Extension methods that turn a value into indented JSON with Unity's JsonUtility and parse JSON
 * back into a given type.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public static class Helper
    {
        public static string SerializeToJson<T>(this T serialize)
        {
            return UnityEngine.JsonUtility.ToJson(serialize, true);
        }

        public static T JsonToObject<T>(this string jsonString)
        {
            return JsonUtility.FromJson<T>(jsonString);
        }
    }
}
