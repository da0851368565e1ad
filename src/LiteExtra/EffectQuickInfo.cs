/*
 * Holds two serialized GameObject arrays, both null by default, and has no behavior of its own.
 */
using UnityEngine;

using static UnConfuse;

namespace LiteExtra
{
    [UnConfuseAll]
    public class EffectQuickInfo : MonoBehaviour
    {
        public GameObject[] arrGoSuoFang=null;
        public GameObject[] arrGoHead = null;
    }
}
