/*
 * On Start, hands its own GameObject, layer name and scales to the effect camera controller, if
 * one exists.
 */
using UnityEngine;

namespace LiteExtra
{
    [UnConfuseAll]
    public class BindIntoEffectCamera : MonoBehaviour
    {
        /// <summary>
        /// Must match an EffectCameraLayer Name, or AddEffect ignores the object.
        /// </summary>
        public string EffectLayerName = string.Empty;
        public float ScaleRatio = 1f;
        public float ColorScale = 1f;
        public float AlphaScale = 1f;

        private void Start()
        {
            if (EffectCameraController.Instance != null)
            {
                EffectCameraController.Instance.AddEffect(gameObject, EffectLayerName, ScaleRatio, ColorScale, AlphaScale);
            }
        }
    }
}
