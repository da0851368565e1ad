/*
 * Unity component whose Awake hook runs no code.
 */
using UnityEngine;


namespace Bomber.Level.Data.Test
{
    public class MathValueTest : MonoBehaviour
    {
        void Awake()
        {
        }
    }
}
