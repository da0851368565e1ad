/*
 * Stores color and direction lightmap textures as a serialized array on a component.
 */
using System;
using UnityEngine;

namespace RENLABEX.Game
{
    [Serializable]
    public class LightMapInfo
    {
        public Texture2D color;
        public Texture2D dir;
    }

    public class LightMapGroup : MonoBehaviour
    {
        [SerializeField]
        public LightMapInfo[] arrLightmap;
    }
}
