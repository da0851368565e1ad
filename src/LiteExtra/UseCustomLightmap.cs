/*
 * On Awake, replaces the scene's lightmap color textures with every Texture2D found under a
 * Resources folder, but only when the counts match; otherwise it logs an error and leaves the
 * lightmaps as they were.
 */
using LitJson;
using LiteCommon;
using UnityEngine;

namespace LiteExtra
{
    [UnConfuseAll]
    public class UseCustomLightmap:MonoBehaviour
    {
        public string LightmapDir;
        private void Awake()
        {
            Texture2D[] texArray = Resources.LoadAll<Texture2D>(LightmapDir);

            // An empty or missing folder yields zero textures, so it fails here unless the scene
            // has no lightmaps.
            if (LightmapSettings.lightmaps.Length != texArray.Length)
            {
                BLog.E(this, "Can't load the exr file in `"+LightmapDir+"`");
                return;
            }

            // Each new LightmapData gets only its color texture assigned.
            var _lightmapDatas = new LightmapData[texArray.Length];
            for (int i = 0; i < texArray.Length; i++)
            {
                _lightmapDatas[i] = new LightmapData();
                _lightmapDatas[i].lightmapColor = texArray[i];
            }
            LightmapSettings.lightmaps = _lightmapDatas;
            Resources.UnloadUnusedAssets();
        }

    }
}
