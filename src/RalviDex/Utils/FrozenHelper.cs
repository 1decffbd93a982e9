using System;
using UnityEngine;

namespace RalviDex.Utils
{
    /// <summary>
    /// Small extension methods used all over the game.
    /// </summary>
    public static class FrozenHelper
    {
        public static void EnableGO(this GameObject go, bool enable)
        {
            go.SetActive(enable);
        }

        public static void ChangePosition(this GameObject go, Vector3 position)
        {
            go.transform.position = position;
        }

        /// <summary>
        /// The first length characters of name, or the whole name when it is shorter.
        /// </summary>
        public static string TruncName(this string name, int length)
        {
            if (name.Length > length)
                return name.Substring(0, length);

            return name;
        }

        /// <summary>
        /// Throws ArgumentException when value names no member of T.
        /// </summary>
        public static T ConvertStringToEnum<T>(this string value)
        {
            return (T)Enum.Parse(typeof(T), value);
        }
    }
}
