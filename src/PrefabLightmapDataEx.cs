/*
 * When the object wakes, including in edit mode, replaces the scene's lightmap array with this
 * component's serialized textures and gives each stored renderer back its lightmap index and
 * scale-offset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PrefabLightmapDataEx : MonoBehaviour
{
    [System.Serializable]
    private struct RendererInfo
    {
        public Renderer renderer;
        public int lightmapIndex;
        public Vector4 lightmapOffsetScale;
    }

    [SerializeField]
    private RendererInfo[] m_RendererInfo;
    [SerializeField]
    private Texture2D[] m_LightmapsFar;
    [SerializeField]
    private Texture2D[] m_LightmapNear;

    void Awake()
    {
        // With no renderer info, the scene's lightmaps stay untouched.
        if (this.m_RendererInfo == null || this.m_RendererInfo.Length == 0)
        {
            return;
        }

        // Apply lightmaps
        LightmapData[] currlightmaps = LightmapSettings.lightmaps;
        // m_LightmapsFar sets the array length, so m_LightmapNear must hold at least as many
        // entries.
        LightmapData[] currprefablightmaps = new LightmapData[m_LightmapsFar.Length];

        for (int i = 0; i < m_LightmapsFar.Length; ++i)
        {
            currprefablightmaps[i] = new LightmapData();
            currprefablightmaps[i].lightmapColor = m_LightmapsFar[i];
            currprefablightmaps[i].lightmapDir = m_LightmapNear[i];
        }
        
        
        ApplyRendererInfo(this.m_RendererInfo, currlightmaps.Length);

        // The scene array is replaced rather than extended, so a stored lightmapIndex of 0 refers
        // to the first entry of m_LightmapsFar.
        LightmapSettings.lightmaps = currprefablightmaps;

    }

    static private void ApplyRendererInfo(RendererInfo[] infos, int lightmapOffsetIndex)
    {
        for (int i = 0; i < infos.Length; ++i)
        {
            var info = infos[i];

            // Entries whose renderer is gone are skipped without stopping the loop.
            if (info.renderer == null)
            {
                continue;
            }

            info.renderer.lightmapIndex = info.lightmapIndex;
            info.renderer.lightmapScaleOffset = info.lightmapOffsetScale;

            /*
             * 这样Lightmap就和prefab对应起来了
             * 这种方法适合于场景里面并没有Terrain的情况
             */

        }
    }
}
