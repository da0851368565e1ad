/*
 * Fades out renderers that lie on a ray from the camera, aimed at Target when one is set or along
 * the camera's forward axis otherwise, and fades them back in once the ray stops hitting them.
 * Each fixed step, FixedUpdate first advances every tracked fade and then pushes the objects from
 * the latest raycast, which is refreshed only every tenth step. Each hit object is wrapped in a
 * FadeObject that holds its matching materials together with their original shaders and colors.
 * These records move between a fade-out list and a fade-in list, and FadeObject swaps shaders,
 * writes the _Color alpha and shows or hides the renderer as alpha changes. Disabling or
 * destroying the component restores every tracked object.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace LiteExtra
{
    [RequireComponent(typeof(Camera))]
    public class ClearEyeBlock : MonoBehaviour
    {
        /// <summary>
        /// Seconds a full fade from opaque to hidden, or back, takes. Start turns it into a
        /// per-step alpha change, and 0 leaves that change at 0 so nothing fades.
        /// </summary>
        [Range(0f, 5f)]
        public float Interval = 1f;
        /// <summary>
        /// Optional. When set, the ray aims at it and stops at its distance, and hits on it or its
        /// children are ignored.
        /// </summary>
        public Transform Target;
        public LayerMask RaycastLayerMask;
        /// <summary>
        /// Shaders, matched by reference, whose materials may be faded, in addition to those named
        /// like the diffuse or transparent shader.
        /// </summary>
        public Shader[] TargetShaders;
        private Transform m_Transform;
        private Transform m_Camera;
        private float m_Distance;
        /// <summary>
        /// Alpha change per fixed step. With a fixedDeltaTime of 0.02 and an Interval of 1 it is
        /// 0.02, so a full fade spans 50 steps.
        /// </summary>
        private float m_AlphaOffset;
        /// <summary>
        /// Objects pushed since the last update. FadeListUpdate lowers their alpha and then moves
        /// them all to m_FadeInList, so an object keeps fading out only while it is pushed again
        /// every step.
        /// </summary>
        private List<FadeObject> m_FadeOutList = new List<FadeObject>();
        private List<FadeObject> m_FadeInList = new List<FadeObject>();
        /// <summary>
        /// Scratch lists reused by FadeListPush to gather matching materials without new lists per
        /// hit; they are copied to arrays before being stored.
        /// </summary>
        private List<Material> m_MaterialListTemp = new List<Material>();
        private List<Shader> m_ShaderListTemp = new List<Shader>();
        private List<Color> m_ColorListTemp = new List<Color>();
        private static Shader ms_ShaderDiffuse;
        /// <summary>
        /// Looked up by name on first use and cached in the static field. CheckShader reads the
        /// backing fields directly, so it relies on Start having called these properties.
        /// </summary>
        private static Shader ShaderDiffuse { get { if (ms_ShaderDiffuse == null) { ms_ShaderDiffuse = Shader.Find("CY/Diffuse"); } return ms_ShaderDiffuse; } }
        private static Shader ms_ShaderTransparentCutoutDiffuse;
        private static Shader ShaderTransparentCutoutDiffuse { get { if (ms_ShaderTransparentCutoutDiffuse == null) { ms_ShaderTransparentCutoutDiffuse = Shader.Find("CY/Transparent/Cutout/Diffuse"); } return ms_ShaderTransparentCutoutDiffuse; } }
        private static Shader ms_ShaderTransparent;
        private static Shader ShaderTransparent { get { if (ms_ShaderTransparent == null) { ms_ShaderTransparent = Shader.Find("CY/Transparent/Diffuse"); } return ms_ShaderTransparent; } }
        void Start()
        {
            m_Transform = transform;
            Camera camera = GetComponent(typeof(Camera)) as Camera;
            if (camera)
            {
                m_Camera = camera.transform;
            }
            if (m_Camera != null)
            {
                // Ray length is the largest of the far clip plane and the cull distances of every
                // layer in RaycastLayerMask. A layer distance of 0 leaves the far plane in place.
                m_Distance = camera.farClipPlane;
                int targetLayerMask = RaycastLayerMask.value;
                for (int i = 0; i < 32; ++i)
                {
                    if ((targetLayerMask & (1 << i)) == 0)
                    {
                        continue;
                    }
                    float distance = camera.layerCullDistances[i];
                    m_Distance = Math.Max(m_Distance, distance);
                }
                // 根据检测间隔设置每次透明度偏移值
                if (Interval != 0f)
                {
                    m_AlphaOffset = Time.fixedDeltaTime / Interval;
                }
            }
            // Disables the component when there is no layer to cast against, no camera, no ray
            // length, or either required shader is missing.
            if (RaycastLayerMask == 0 || !m_Camera || m_Distance <= 0f || ShaderDiffuse == null || ShaderTransparent == null)
            {
                enabled = false;
            }
        }
        /// <summary>
        /// Counts fixed steps between raycasts. The ray is cast on every tenth step, and no fading
        /// starts before the first cast.
        /// </summary>
        private int noCount = 0;
        void FixedUpdate()
        {
            if (!isActiveAndEnabled)
            {
                return;
            }
            // Fades advance before the new pushes, so objects that are still hit go back into
            // m_FadeOutList for the next update.
            FadeListUpdate();
            m_CenterRayOfScreen.origin = m_Transform.position;
            if (++noCount == 10)
            {
                float distance = m_Distance;
                if (Target)
                {
                    Vector3 toTarget = Target.position - m_Transform.position;
                    m_CenterRayOfScreen.direction = toTarget;
                    distance = Math.Min(m_Distance, toTarget.magnitude);
                }
                else
                {
                    m_CenterRayOfScreen.direction = m_Camera.forward;
                }
                // Hits are kept and reused until the next cast, so each hit object is pushed on
                // every step in between.
                m_HitsOfCenterRay = Physics.RaycastAll(m_CenterRayOfScreen, distance, RaycastLayerMask);
                noCount = 0;
            }
            if (m_HitsOfCenterRay == null)
            {
                return;
            }
            for (int i = 0; i < m_HitsOfCenterRay.Length; ++i)
            {
                Transform hit = m_HitsOfCenterRay[i].transform;
                // IsChildOf also returns true for Target itself, so the target never fades.
                if (Target && hit != null && hit.IsChildOf(Target))
                {
                    continue;
                }
                FadeListPush(hit);
            }
        }
        private void OnDisable()
        {
            FadeListReset();
        }
        private void OnDestroy()
        {
            FadeListReset();
        }
        /// <summary>
        /// True when the shader is one of TargetShaders or shares a name with the diffuse or
        /// transparent shader. A null shader is never faded.
        /// </summary>
        private bool CheckShader(Shader _Shader)
        {
            if (_Shader == null)
            {
                return false;
            }
            for (int i = 0; i < TargetShaders.Length; ++i)
            {
                if (_Shader != TargetShaders[i])
                {
                    continue;
                }
                return true;
            }
            return _Shader.name == ms_ShaderDiffuse.name || _Shader.name == ms_ShaderTransparent.name;
        }
        /// <summary>
        /// Starts fading an object hit this step. Objects that are already tracked go to
        /// FadeListAdjust instead, and objects without a Renderer or without any matching material
        /// are ignored.
        /// </summary>
        private void FadeListPush(Transform _Hit)
        {
            if (_Hit == null)
            {
                return;
            }
            GameObject gameObject = _Hit.gameObject;
            if (FadeListAdjust(gameObject))
            {
                return;
            }
            Renderer renderer = _Hit.GetComponent(typeof(Renderer)) as Renderer;
            if (renderer == null)
            {
                return;
            }
            // renderer.materials yields per-renderer material instances, so shader and color
            // changes affect only this object.
            Material[] materials = renderer.materials;
            m_MaterialListTemp.Clear();
            m_ShaderListTemp.Clear();
            m_ColorListTemp.Clear();
            for (int i = 0; i < materials.Length; ++i)
            {
                Material material = materials[i];
                if (material == null)
                {
                    continue;
                }
                if (!CheckShader(material.shader))
                {
                    continue;
                }
                m_MaterialListTemp.Add(material);
                m_ShaderListTemp.Add(material.shader);
                // The original shader and _Color are kept at the same index as their material so
                // FadeObject can restore them.
                m_ColorListTemp.Add(material.GetColor("_Color"));
            }
            if (m_MaterialListTemp.Count <= 0)
            {
                return;
            }
            FadeObject fadeObject = new FadeObject();
            fadeObject._Host = gameObject;
            fadeObject._Renderer = renderer;
            fadeObject._Alpha = 1f;
            fadeObject._Materials = m_MaterialListTemp.ToArray();
            fadeObject._Shaders = m_ShaderListTemp.ToArray();
            fadeObject._Colors = m_ColorListTemp.ToArray();
            fadeObject._IsTransparent = false;
            m_FadeOutList.Add(fadeObject);
        }
        /// <summary>
        /// Returns true when the object is already tracked. One in m_FadeOutList needs nothing
        /// more. One in m_FadeInList moves back to m_FadeOutList, so it reverses from its current
        /// alpha, for example 0.6, instead of restarting at 1.
        /// </summary>
        private bool FadeListAdjust(GameObject _Obj)
        {
            for (int i = 0; i < m_FadeOutList.Count; ++i)
            {
                if (m_FadeOutList[i]._Host != _Obj)
                {
                    continue;
                }
                return true;
            }
            for (int i = 0; i < m_FadeInList.Count; ++i)
            {
                var fadeObject = m_FadeInList[i];
                if (m_FadeInList[i]._Host != _Obj)
                {
                    continue;
                }
                m_FadeInList.RemoveAt(i);
                m_FadeOutList.Add(fadeObject);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Restores the original shaders, colors and renderer state of every tracked object.
        /// </summary>
        private void FadeListReset()
        {
            for (int i = 0; i < m_FadeOutList.Count; ++i)
            {
                m_FadeOutList[i].Reset();
            }
            for (int i = 0; i < m_FadeInList.Count; ++i)
            {
                m_FadeInList[i].Reset();
            }
        }
        /// <summary>
        /// Each step, pushed objects lose m_AlphaOffset and the rest gain it. All of them then wait
        /// in m_FadeInList, which drops any whose alpha has climbed back to 1.
        /// </summary>
        private void FadeListUpdate()
        {
            for (int i = 0; i < m_FadeOutList.Count; ++i)
            {
                m_FadeOutList[i].SetAlphaOffset(-m_AlphaOffset);
            }
            for (int i = 0; i < m_FadeInList.Count; ++i)
            {
                m_FadeInList[i].SetAlphaOffset(+m_AlphaOffset);
            }
            for (int i = 0; i < m_FadeOutList.Count; ++i)
            {
                m_FadeInList.Add(m_FadeOutList[i]);
            }
            m_FadeOutList.Clear();
            // The index advances only when nothing is removed, since RemoveAt shifts later items
            // down.
            for (int i = 0; i < m_FadeInList.Count;)
            {
                if (m_FadeInList[i]._Alpha < 1f)
                {
                    ++i;
                    continue;
                }
                m_FadeInList.RemoveAt(i);
            }
        }
        private Ray m_CenterRayOfScreen;
        private RaycastHit[] m_HitsOfCenterRay;
        /// <summary>
        /// One faded object: its renderer, its current alpha in 0..1, and parallel arrays of
        /// materials with their original shaders and colors.
        /// </summary>
        private class FadeObject
        {
            public GameObject _Host;
            public Renderer _Renderer;
            public float _Alpha = 1f;
            public Material[] _Materials;
            public Shader[] _Shaders;
            public Color[] _Colors;
            public bool _IsTransparent;
            /// <summary>
            /// Sets alpha back to 1 and returns each material to its original shader and original
            /// color at full alpha.
            /// </summary>
            public void Reset()
            {
                _IsTransparent = false;
                _Alpha = 1f;
                if (_Renderer != null)
                {
                    _Renderer.enabled = true;
                }
                ForEachMaterial(delegate (FadeObject _FadeObjectIn, Material _MaterialIn, Shader _Shader, Color _Color)
                {
                    if (_MaterialIn == null)
                    {
                        return;
                    }
                    // _Color is a copy, so changing its alpha here leaves the stored color
                    // untouched.
                    _Color.a = _FadeObjectIn._Alpha;
                    _MaterialIn.SetColor("_Color", _Color);
                    _MaterialIn.shader = _Shader;
                });
            }
            /// <summary>
            /// Moves alpha by the offset, clamped to 0..1, and applies it. At 1 the renderer is
            /// shown and the original shaders return, at 0 the renderer is hidden, and in between
            /// the materials use the transparent shader with _Color alpha set to the new value. A
            /// zero offset changes nothing.
            /// </summary>
            public void SetAlphaOffset(float _Offset)
            {
                if (_Offset == 0f)
                {
                    return;
                }
                _Alpha += _Offset;
                if (_Alpha > 1f)
                {
                    _Alpha = 1f;
                }
                else if (_Alpha < 0f)
                {
                    _Alpha = 0f;
                }
                if (_Renderer == null)
                {
                    // A destroyed renderer leaves alpha at 1, so FadeListUpdate drops the record.
                    _Alpha = 1f;
                    return;
                }
                if (_Alpha >= 1f)
                {
                    if (!_Renderer.enabled)
                    {
                        _Renderer.enabled = true;
                    }
                    if (_IsTransparent)
                    {
                        Reset();
                    }
                    return;
                }
                if (_Alpha <= 0f)
                {
                    if (_Renderer.enabled)
                    {
                        _Renderer.enabled = false;
                    }
                    return;
                }
                // Shaders are swapped only once per fade, on the first step below 1. The flag also
                // tells the alpha-1 branch that a restore is needed.
                if (!_IsTransparent)
                {
                    _IsTransparent = true;
                    ForEachMaterial(delegate (FadeObject _FadeObjectIn, Material _MaterialIn, Shader _Shader, Color _Color)
                    {
                        if (_MaterialIn == null)
                        {
                            return;
                        }
                        _MaterialIn.shader = ShaderTransparent;
                    });
                }
                if (!_Renderer.enabled)
                {
                    _Renderer.enabled = true;
                }
                ForEachMaterial(delegate (FadeObject _FadeObjectIn, Material _MaterialIn, Shader _Shader, Color _Color)
                {
                    if (_MaterialIn == null)
                    {
                        return;
                    }
                    _Color.a = _FadeObjectIn._Alpha;
                    _MaterialIn.SetColor("_Color", _Color);
                });
            }
            /// <summary>
            /// Calls the action for each material with the shader and color stored at the same
            /// index. A missing or empty material array does nothing.
            /// </summary>
            private void ForEachMaterial(Action<FadeObject, Material, Shader, Color> _Action)
            {
                if (_Action == null || _Materials == null || _Materials.Length <= 0)
                {
                    return;
                }
                for (int i = 0; i < _Materials.Length; ++i)
                {
                    _Action(this, _Materials[i], _Shaders[i], _Colors[i]);
                }
            }
        }
    }
}
