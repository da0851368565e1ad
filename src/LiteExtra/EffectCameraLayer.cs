/*
 * Named parent transform that the effect camera controller looks up by Name.
 */
using UnityEngine;

namespace LiteExtra
{
    [UnConfuseAll]
    public class EffectCameraLayer : MonoBehaviour
    {
        public string Name;
    }
}
