/*
 * Four quality levels, ordered from High at zero down to Fastest at three.
 */
using UnityEngine;

namespace BloomProNS
{
    public enum EffectsQuality
    {
        High,

        Normal,

        Fast,

        Fastest,
    }
}
