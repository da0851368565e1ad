/*
 * A Unity camera component that keeps a stack of filter configs, with the most recently added one
 * active, and applies the active one as a post-process in OnRenderImage. AddConfig pushes the
 * current config onto the list before replacing it, while RemoveConfig pops the list only when the
 * active config is removed. Ready recomputes the support and downsample flags after each change to
 * the active config and again at Start. ToFilter lets other materials draw with the active
 * config's shader and pass.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Engine;

namespace LiteExtra
{
    [RequireComponent(typeof(Camera)), UnConfuseAll]
    public class CameraFilter : MonoBehaviour, ICameraFilter
    {
        private CameraFilterConfig m_Config;
        /// <summary>
        /// Earlier active configs, oldest first; the last entry becomes active again when the
        /// current one is removed.
        /// </summary>
        private List<CameraFilterConfig> m_ltConfigs = new List<CameraFilterConfig>();
        private bool m_IsSupported = true;
        private bool m_NeedDownSample = false;

        public CameraFilter()
        {
        }

        public CameraFilterConfig Config { get { return m_Config; } }

        /// <summary>
        /// 删除一个config
        /// </summary>
        /// <param name="aConfig">A config.</param>
        public void RemoveConfig(CameraFilterConfig aConfig)
        {
            if (aConfig == null)
            {
                return;
            }

            if (m_Config == aConfig)
            {
                // 删除最后一个了
                if (null != m_ltConfigs && m_ltConfigs.Count > 0)
                {
                    // Example: after adding A, B, then C, m_Config is C and the list holds A and
                    // B; removing C makes B active and leaves only A in the list.
                    m_Config = m_ltConfigs[m_ltConfigs.Count-1];
                    m_ltConfigs.RemoveAt(m_ltConfigs.Count - 1);
                }
                else
                {
                    m_Config = null;
                }

                Ready();
            }
            else
            {
                // The active config is unchanged here, so Ready is not called again.
                m_ltConfigs.Remove(aConfig);
            }
        }

        /// <summary>
        /// 添加一个config
        /// </summary>
        /// <param name="aConfig">A config.</param>
        public void AddConfig(CameraFilterConfig aConfig)
        {
            // Adding the already active config is ignored, so it is not also pushed onto the list.
            if (m_Config == aConfig)
            {
                return;
            }
            else if (m_Config != null)
            {
                m_ltConfigs.Add(m_Config);
            }

            m_Config = aConfig;

            Ready();
        }

        private void Ready()
        {
            m_IsSupported = true;
            // When m_IsSupported is false, OnRenderImage copies the source straight through and
            // ToFilter does nothing.
            if (null == Config || Config.FilterType == CameraFilterConfig.EFilterType.None)
            {
                m_IsSupported = false;
            }

            if (!SystemInfo.supportsImageEffects || !SystemInfo.supportsRenderTextures)
            {
                m_IsSupported = false;
            }

            m_NeedDownSample = false;
            // This flag alone does not downsample; OnRenderImage also requires DownSample to be
            // something other than None.
            if (Config == null || !string.IsNullOrEmpty(Config.DownSampleTextureName) ||
                Config.DownSample == CameraFilterConfig.EDownSample.None)
            {
                m_NeedDownSample = true;
            }
        }

        private void Awake()
        {
            // Registration happens in Awake, before Start calls Ready, and is keyed by the
            // GameObject name.
            CameraFilterManager.Instance[name] = this;
        }

        private void Start()
        {
            Ready();
        }

        private void OnRenderImage(RenderTexture _Source, RenderTexture _Destination)
        {
            // A plain copy still delivers the image when the filter is unsupported, has no
            // material, or the device's soft light setting is not SoftLightEn.
            if (!m_IsSupported || null == Config.FilterMaterial ||
                PerformanceDeviceManager.GetInstance().AccuracyData.SoftLight != E_SoftLightType.SoftLightEn)
            {
                Graphics.Blit(_Source, _Destination);
                return;
            }

            RenderTexture rt = null;
            if (m_NeedDownSample && Config.DownSample != CameraFilterConfig.EDownSample.None)
            {
                // The enum value is the divisor; for DivideCustom the configured value is clamped
                // to 1..256, so 4 on a 1920x1080 source gives a 480x270 texture.
                int value = (int)Config.DownSample;
                if (Config.DownSample == CameraFilterConfig.EDownSample.DivideCustom)
                {
                    value = (int)Config.DownSampleValue;
                    value = Mathf.Clamp(value, 1, 256);
                }

                int nWidth = _Source.width / value;
                int nHeight = _Source.height / value;
                // The temporary texture keeps the source depth and format; it is released only
                // after the final blit, because the material reads it during that blit.
                rt = RenderTexture.GetTemporary(nWidth, nHeight, _Source.depth, _Source.format);
                rt.filterMode = Config.DownSampleFilterMode;
                rt.anisoLevel = Config.DownSampleAnisoLevel;
                Graphics.Blit(_Source, rt);
                Config.FilterMaterial.SetFloat(Config.DownSampleTextureWidthName, nWidth);
                Config.FilterMaterial.SetFloat(Config.DownSampleTextureHeightName, nHeight);
                Config.FilterMaterial.SetTexture(Config.DownSampleTextureName, rt);
                Config.SetWeight();
            }

            if (Config.m_ToSetTwistPower)
            {
                Config.SetTwistPower();
            }

            // The final pass draws the source through the filter material using its CameraPass.
            Graphics.Blit(_Source, _Destination, Config.FilterMaterial, Config.CameraPass);

            if (rt != null)
            {
                RenderTexture.ReleaseTemporary(rt);
            }
        }

        public string Name { get { return name; } }

        /// <summary>
        /// 应用
        /// </summary>
        /// <param name="_Material"></param>
        public void ToFilter(Material _Material, Vector4 _Coord)
        {
            if (!m_IsSupported || null == Config.FilterMaterial || null == _Material)
            {
                return;
            }

            // The shader is assigned only when it differs, so repeated calls leave the material's
            // shader alone.
            if (_Material.shader != Config.FilterMaterial.shader)
            {
                _Material.shader = Config.FilterMaterial.shader;
            }

            _Material.SetVector("_ImageCoord", _Coord);

            // SetPass activates ImagePass for whatever the caller draws next.
            _Material.SetPass(Config.ImagePass);
        }
    }
}
