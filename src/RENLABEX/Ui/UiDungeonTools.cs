/*
 * Scales a 2D point by an integer factor, e.g. (0.5, 0.25) with size 100 gives (50, 25).
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiDungeonTools
    {
        public static Vector2 ConvertToMap(Vector2 v2, int size)
        {
            return (v2) * size;
        }
    }
}
