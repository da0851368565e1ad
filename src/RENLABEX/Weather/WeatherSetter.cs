/*
 * Applies one weather state by showing its object group, writing stored fog, ambient, flare and
 * halo values into the global RenderSettings, and setting the camera background, far clip and
 * bloom. It then looks up a lightmap by id in the source table and hands its path to the lightmap
 * manager. Completed is set once that load reports back, or straight away when the id has no
 * entry. UnSet hides the group again before the base teardown runs.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using RENLABEX.Engine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Weather
{
    public class WeatherSetter : WeatherCompBase
    {
        [System.Serializable]
        public class RenderSetting
        {
            [SerializeField]
            private Color AmbientLight = new Color(0.5f, 0.5f, 0.5f);
            [SerializeField]
            private bool Fog;
            [SerializeField]
            private float FogStartDistance;
            /// <summary>
            /// The range only limits the inspector slider; ApplyRender passes the value through
            /// unchanged.
            /// </summary>
            [Range(0f, 8f)]
            [SerializeField]
            private float AmbientIntensity = 1;
            [SerializeField]
            private float FlareFadeSpeed = 3f;
            [SerializeField]
            private float FlareStrength = 1f;
            [SerializeField]
            private Color FogColor = new Color(1, 1, 1);
            [SerializeField]
            private float FogDensity = 0.01f;
            [SerializeField]
            private float FogEndDistance = 300;
            [SerializeField]
            private FogMode FogMode = FogMode.ExponentialSquared;
            [SerializeField]
            private float HaloStrength = 0.5f;
            public void ApplyRender()
            {
                RenderSettings.ambientLight = AmbientLight;
                RenderSettings.ambientIntensity = AmbientIntensity;
                RenderSettings.flareFadeSpeed = FlareFadeSpeed;
                RenderSettings.flareStrength = FlareStrength;
                RenderSettings.fog = Fog;
                RenderSettings.fogColor = FogColor;
                RenderSettings.fogDensity = FogDensity;
                RenderSettings.fogEndDistance = FogEndDistance;
                RenderSettings.fogMode = FogMode;
                RenderSettings.fogStartDistance = FogStartDistance;
                RenderSettings.haloStrength = HaloStrength;
            }
        }

        [System.Serializable]
        public class CameraSetter
        {
            [SerializeField]
            private Camera _camera;
            [SerializeField]
            private Color _background;
            [SerializeField]
            private float _farClip;
            [SerializeField]
            private Bloom _bloom;
            [SerializeField]
            private float _intensity;            
            [SerializeField]
            private float _threshold;

            public void ApplyCamera()
            {
                if (_camera)
                {
                    _camera.backgroundColor = _background;
                    // A far clip of zero or less keeps the camera's current far plane, so 0 means
                    // leave it as it is.
                    if (_farClip > 0)
                    {
                        _camera.farClipPlane = _farClip;
                    }
                }
                if (_bloom != null)
                {
                    _bloom.bloomIntensity = _intensity;
                    _bloom.bloomThreshold = _threshold;
                }
            }
        }

        [SerializeField,Header("需要显示的组")]
        private GameObject[] m_arrShowObjs;

		/// <summary>
		/// Key into the SourceData table; the SourcePath of the matching entry is the lightmap that
		/// gets loaded.
		/// </summary>
		[SerializeField,Header("设置的光照图")]
        private int m_nLightMapId;

        [SerializeField, Header("渲染参数设定")]
        private RenderSetting m_aRenderSetting;

        [SerializeField, Header("相机参数设定")]
        private CameraSetter m_aCameraSetter;

        /// <summary>
        /// Toggles every assigned object in the show group; a null array or null slots are skipped.
        /// </summary>
        private void _SetActive(bool active)
        {
            if (m_arrShowObjs != null)
            {
                for (int i = 0; i < m_arrShowObjs.Length;++i )
                {
                    if (m_arrShowObjs[i] != null)
                    {
                        m_arrShowObjs[i].SetActive(active);
                    }
                }                
            }
        }

        protected override void Apply()
        {
            base.Apply();
            _SetActive(true);

            if (m_aRenderSetting != null)
            {
                m_aRenderSetting.ApplyRender();
            }
            if (m_aCameraSetter != null)
            {
                m_aCameraSetter.ApplyCamera();
            }

			SourceData lightMapSource = null;

			// A missing id or a null entry completes immediately, so a weather without a lightmap
			// still finishes.
			if(AData<SourceData>.Dict.TryGetValue(m_nLightMapId, out lightMapSource) && lightMapSource != null)
			{
                // Completed waits for the callback and is set whether or not the load succeeded,
                // since bSuccess is ignored.
                CompLightMapManager.Instance.SetLightMap(lightMapSource.SourcePath, (bool bSuccess) => 
				    {
					    Completed = true;
				    });                
			}
			else
			{
				Completed = true;
			}
        }

        protected override void UnSet()
        {
            _SetActive(false);
            base.UnSet();
        }
    }
}
