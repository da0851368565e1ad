/*
 * Keeps a 3D model's root over a 2D UI anchor. ApplyParentTransform maps the anchor's position
 * through the UI camera to screen space and back out through the 3D target camera, then derives
 * the scale and copies the rotation. It runs on enable, from DoStart, and in each Update where the
 * anchor's transform reports a change, in edit mode as well. BomberUiManager.Refresh3DSpriteModel
 * assigns the four references and then calls DoStart.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// This concrete subclass exists because AddComponent cannot add an abstract type.
    /// </summary>
    internal class CUI3dModelAttachImp : CUI3dModelAttach
    {
    }

    /// <summary>
    /// 让3D模型跟随UI父节点的位置、缩放和旋转
    /// </summary>
    [ExecuteInEditMode]
    public abstract class CUI3dModelAttach : MonoBehaviour
    {
        [SerializeField]
        public bool bApplyZ = false;
        public Transform trsParent = null;
        public Transform trsRoot = null;
        public Camera cameraParent = null;
        public Camera cameraTarget = null;
        public bool bIsNeedReplace = false;

        private const float const_fFix = 0.8440797f;
        private Vector3 v3Tmp;

        /// <summary>
        /// The flag stays readable until the deferred destroy completes, and BomberUiManager checks
        /// it before reusing the component.
        /// </summary>
        private void OnDespawned()
        {
            Destroy(this);
            bIsNeedReplace = true;
        }

        private void OnEnable()
        {
            ApplyParentTransform();
        }

        private void Update()
        {
            if (null == trsParent)
            {
                return;
            }
            if (trsParent.hasChanged)
            {
                ApplyParentTransform();
            }
        }

        private void ApplyParentTransform()
        {
            // Does nothing until all four references are set, so a newly added component is inert
            // until BomberUiManager assigns them.
            if (null == cameraParent || null == cameraTarget || null == trsParent || null == trsRoot)
            {
                return;
            }

            // The anchor's z is replaced by 800, or offset by 800 when bApplyZ is set. After
            // projection through cameraParent, this value sets the screen depth that
            // ScreenToWorldPoint then uses as the distance from cameraTarget.
            v3Tmp = trsParent.localPosition;
            if (bApplyZ)
            {
                v3Tmp.z += 800f;
            }
            else
            {
                v3Tmp.z = 800f;
            }
            // trsParent.parent must exist, because its matrix turns the anchor's local position
            // into world space.
            v3Tmp = trsParent.parent.localToWorldMatrix.MultiplyPoint(v3Tmp);
            Vector3 v3ScreenPos = cameraParent.WorldToScreenPoint(v3Tmp);
            trsRoot.position = cameraTarget.ScreenToWorldPoint(v3ScreenPos);

            Vector3 v3Scale = cameraParent.transform.worldToLocalMatrix.MultiplyVector(trsParent.lossyScale);
            float fDesignRatio = 0.5625f;
            // With a design ratio of 0.5625, a 1920x1080 screen gives 1080/1920 = 0.5625 and a fix
            // of 1. A 1024x768 screen gives 0.75 and a fix of 0.5625/0.75 = 0.75. A wider screen
            // such as 2340x1080 keeps the fix at 1.
            float fScreenRatio = (float)Screen.height / (float)Screen.width;
            float fRatioFix = 1f;
            if (fDesignRatio <= fScreenRatio)
            {
                fRatioFix = fDesignRatio / fScreenRatio;
            }
            trsRoot.localScale = v3Scale * const_fFix * fRatioFix;
            trsRoot.localRotation = trsParent.localRotation;
        }

        public void DoStart()
        {
            ApplyParentTransform();
        }
    }
}
