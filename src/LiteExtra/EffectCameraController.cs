/*
 * Runs a single camera that renders effect objects into a render texture. Awake caches the camera,
 * indexes the layers by name, applies the mask and background, registers the instance and loads
 * the effect material; the load callback stores the material and points the camera at its main
 * texture. AddEffect moves objects under a named layer, and consumers passed to ToBindMaterial
 * wait in a static queue until the material is first set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LiteExtra
{
    [RequireComponent(typeof(Camera))]
    [UnConfuseAll]
    public class EffectCameraController : MonoBehaviour
    {
        /// <summary>
        /// Set only by TryBuild and cleared in OnDestroy by the owning instance; a second
        /// controller finds it set and destroys itself.
        /// </summary>
        public static EffectCameraController Instance;

        private int m_DstLayer;
        public string DstLayer = "EffectCamera";
        public LayerMask CullingMask;
        public Color BackgroundColor;

        [HideInInspector]
        public Camera EffectCamera;

        private Material m_EffectMaterial;
        public Material EffectMaterial
        {
            get
            {
                return m_EffectMaterial;
            }
            // Only an assignment made while the field is null takes effect; it then hands the
            // material to every queued consumer and empties the queue.
            set
            {
                if (m_EffectMaterial != null)
                {
                    return;
                }

                m_EffectMaterial = value;

                for (int i = 0; i < ms_PendingEffectMaterial.Count; i++)
                {
                    SetEffectMaterial(ms_PendingEffectMaterial[i]);
                }

                ms_PendingEffectMaterial.Clear();
            }
        }

        public EffectCameraLayer[] EffectLayers;
        private IDictionary<string, EffectCameraLayer> m_EffectLayerDict = new Dictionary<string, EffectCameraLayer>();

        public string EffectMaterialPath = string.Empty;
        /// <summary>
        /// Static, so consumers can queue before any controller exists.
        /// </summary>
        private static IList<IEffectMaterial> ms_PendingEffectMaterial = new List<IEffectMaterial>();

        private void Awake()
        {
            if (!TryBuild())
            {
                Destroy(gameObject);
                return;
            }
        }

        private void OnDestroy()
        {
            // A duplicate that destroyed itself in Awake must not release the material path or
            // clear the live instance.
            if (Instance != this)
            {
                return;
            }

            RENLABEX.Engine.ResourceManager.Instance.ReleaseResource(EffectMaterialPath);
            Instance = null;
        }

        private bool TryBuild()
        {
            // 已经构建过一次了
            if (Instance != null)
            {
                return false;
            }

            EffectCamera = GetComponent<Camera>();

            // 构建失败
            if (EffectCamera == null)
            {
                return false;
            }

            m_DstLayer = LayerMask.NameToLayer(DstLayer);

            // Null entries are skipped, and for duplicate names the first layer wins.
            for (int i = 0; i < EffectLayers.Length; i++)
            {
                var layer = EffectLayers[i];
                if (layer == null)
                {
                    continue;
                }

                if (m_EffectLayerDict.ContainsKey(layer.Name))
                {
                    continue;
                }

                m_EffectLayerDict.Add(layer.Name, layer);
            }

            EffectCamera.backgroundColor = BackgroundColor;
            EffectCamera.cullingMask = CullingMask;

            // Set before the load starts, because the callback works through Instance rather than
            // this.
            Instance = this;

            var loadedCallback = new RENLABEX.Engine.ResourceManager.DelegateResourceLoaded((string _ResPath, Object _Obj) => 
                {
                    if (_Obj == null)
                    {
                        return;
                    }

                    // A loaded object that is not a Material becomes null here; the setter ignores
                    // it if a material is already set.
                    Instance.EffectMaterial = _Obj as Material;

                    if (Instance.EffectCamera != null && Instance.EffectMaterial != null)
                    {
                        Instance.EffectCamera.targetTexture = Instance.EffectMaterial.mainTexture as RenderTexture;
                    }
                });

            RENLABEX.Engine.ResourceManager.Instance.LoadResource(EffectMaterialPath, RENLABEX.Engine.ResourceManager.E_ResourcePersistType.Forever, loadedCallback, null, false, RENLABEX.Engine.ResourceManager.E_LoadPRI.High_1, false);

            return true;
        }

        /// <summary>
        /// Ignores null objects and unknown layer names. Moves the object and all its descendants
        /// onto the render layer, parents it at the layer's origin and multiplies its scale, so a
        /// ratio of 2 turns scale 1 into 2.
        /// </summary>
        public void AddEffect(GameObject _Obj, string _LayerName, float _ScaleRatio, float _ColorScale, float _AlphaScale)
        {
            if (_Obj == null)
            {
                return;
            }

            EffectCameraLayer effectLayer;
            if (! m_EffectLayerDict.TryGetValue(_LayerName, out effectLayer))
            {
                return;
            }

            ChangeLayersRecursively(_Obj.transform, m_DstLayer);
            _Obj.transform.parent = effectLayer.transform;
            _Obj.transform.localPosition = Vector3.zero;
            _Obj.transform.localScale *= _ScaleRatio;

            // When this helper object is destroyed, it also destroys the effect.
            var to_destroy = new GameObject("to_destroy_" + _Obj.name);
            var destroy_script = to_destroy.AddComponent<DestroyAtSameTime>();
            destroy_script.Effect = _Obj;

            // Written to the single shared material, so the latest call sets these values for all
            // effects.
            if (EffectMaterial != null)
            {
                EffectMaterial.SetFloat("_ColorScale", _ColorScale);
                EffectMaterial.SetFloat("_AlphaScale", _AlphaScale);
            }
        }

        private void SetEffectMaterial(IEffectMaterial _EffectMaterial)
        {
            if (_EffectMaterial == null)
            {
                return;
            }

            _EffectMaterial.Set(EffectMaterial);
        }

        /// <summary>
        /// Before the material is available the consumer is queued; afterwards it receives the
        /// material at once.
        /// </summary>
        public static void ToBindMaterial(IEffectMaterial _EffectMaterial)
        {
            if (Instance == null || Instance.EffectMaterial == null)
            {
                ms_PendingEffectMaterial.Add(_EffectMaterial);
            }
            else
            {
                Instance.SetEffectMaterial(_EffectMaterial);
            }
        }

        /// <summary>
        /// Depth-first; the parameter is used as a layer index, not a mask.
        /// </summary>
        public static void ChangeLayersRecursively(Transform _Tran, int _LayerMask)
        {
            if (_Tran == null)
            {
                return;
            }

            _Tran.gameObject.layer = _LayerMask;

            for (int i = 0; i < _Tran.childCount; i++)
            {
                ChangeLayersRecursively(_Tran.GetChild(i), _LayerMask);
            }
        }
    }
}
