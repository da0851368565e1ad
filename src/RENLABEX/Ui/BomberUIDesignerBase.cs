/*
 * A panel component that holds serialized skin references and display flags, and is bound to a
 * logic object through SetLogic, which then runs Init so that logic can show a blurred background
 * behind this panel when the flag is ticked. SetupAsChild puts another UI object under the attach
 * hook with a reset local transform. The light array and the visibility callback are exposed for
 * other code, and the empty virtual methods are hooks for subclasses.
 */
using UnityEngine;
using LiteCommon;

namespace RENLABEX.Ui
{
    public class BomberUIDesignerBase : BomberUiPanel
    {
        #region 需要导出的皮肤
        [SerializeField]
        public Transform mBlurBackgroundHook;
        [SerializeField]
        public BomberUiLogicBase.E_BackGroundType m_eBackgroundType;

        [SerializeField]
        public bool m_bShowBlackBackground;

        [SerializeField]
        protected Transform mChildAttachHook;
        #endregion

        #region 相关脚本使用参数
        [SerializeField]
        [Header("模糊背景")]
        public bool m_bShowBlurBackground;
        [SerializeField, Header("是否有二级面板")]
        public bool m_bShowSecondView;
        [SerializeField, Header("二级面板的类型（只有勾选ShowSecondView才生效）")]
        public BomberUiLogicBase.E_SecondViewType m_eSecondViewType;

        #endregion

        [SerializeField]
        [Header("灯光组件")]
        public GameObject[] m_arrLights;            //从关卡跳转到模块的灯光

        public DelegateVisibleChanged OnVisibleChangedNotify;
        /// <summary>
        /// 用于面板设置显隐状态的回调
        /// </summary>
        /// <param name="_bVisible"></param>
        public delegate void DelegateVisibleChanged(bool _bVisible);

        /// <summary>
        /// Assigns the logic before calling Init, because Init only asks for the blur once UiLogic
        /// is set.
        /// </summary>
        public virtual void SetLogic(BomberUiLogicBase iUiLogic)
        {
            UiLogic = iUiLogic;
            Init();
        }

        public override void Init()
        {
            base.Init();
            // The blur call is skipped both without a logic and with the flag off, so the second
            // argument passed is always true.
            if (UiLogic != null && m_bShowBlurBackground)
            {
                UiLogic.ShowBlurBackGround(transform, m_bShowBlurBackground);
            }
        }
        public virtual void SetAutoScreenSize()
        {

        }
        public override void Release()
        {
            base.Release();
        }

        public void SetupAsChild(GameObject objUi)
        {
            // If either the hook or the object is null, the object is left where it was.
            if (mChildAttachHook != null && objUi != null)
            {
                objUi.transform.parent = mChildAttachHook;
                // Assigning Transform.parent keeps the world placement, so the local position,
                // rotation and scale are reset to sit the object exactly on the hook.
                objUi.transform.localPosition = Vector3.zero;
                objUi.transform.localRotation = Quaternion.identity;
                objUi.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// 获得界面灯光gameobject
        /// </summary>
        /// <returns></returns>
        public GameObject[] GetLightGameObjects()
        {
            // Returns the serialized array itself, so changes made by callers change this
            // component's array.
            return m_arrLights;
        }

        /// <summary>
        /// 模块场景进入完成，影响UI进入方式
        /// </summary>
        public virtual void OnSelfEnterScene()
        {

        }
    }
}
