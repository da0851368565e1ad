/*
 * Shows a success or failure effect based on UiCommonResultEffectLogic.ResultState. Init hides
 * both objects. ShowFinished loads the effect under the matching object and shows only that one.
 * Release removes both effects before the base release.
 */
using RENLABEX.Ui;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiCommonResultEffectDesigner : NGUIDesignerBase
    {
        #region 界面组件
        [SerializeField, Header("成功")]
        public GameObject m_aSuccess;
        [SerializeField, Header("失败")]
        public GameObject m_aFailed;
        #endregion
        #region 变量
        /// <summary>
        /// One flag per effect, passed by ref to LoadUiEffect and RemoveUiEffect.
        /// </summary>
        bool SuccessKey = false;
        bool FailedKey = false;
        UiCommonResultEffectLogic m_uiCommResultEffectLogic;

        #endregion
        #region 函数
        public override void Init()
        {
            base.Init();
            // Without a logic object, m_uiCommResultEffectLogic stays null and ShowFinished does
            // nothing.
            if (UiLogic == null)
                return;
            m_uiCommResultEffectLogic = (UiCommonResultEffectLogic)this.UiLogic;
            CommonDesigner.SetObjectVisable(m_aSuccess, false);
            CommonDesigner.SetObjectVisable(m_aFailed, false);
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            if (m_uiCommResultEffectLogic == null)
                return;
            else
            {
                // The effect loads only for a Success result when the object exists. The
                // visibility call below runs either way.
                if (m_uiCommResultEffectLogic.ResultState == E_Result.Success && m_aSuccess != null)
                {
                    LoadUiEffect(91101092, m_aSuccess.transform, ref SuccessKey);
                }
                // A result that is neither Success nor Failed leaves both objects hidden.
                CommonDesigner.SetObjectVisable(m_aSuccess, m_uiCommResultEffectLogic.ResultState == E_Result.Success);
                if (m_uiCommResultEffectLogic.ResultState == E_Result.Failed && m_aFailed != null)
                {
                    LoadUiEffect(91101091, m_aFailed.transform, ref FailedKey);
                }
                CommonDesigner.SetObjectVisable(m_aFailed, m_uiCommResultEffectLogic.ResultState == E_Result.Failed);
            }
        }

        public override void Release()
        {
            // Remove is called for both objects, whichever one was shown, each with its own flag.
            if (m_aSuccess != null)
            {
                RemoveUiEffect(91101092, m_aSuccess.transform, ref SuccessKey);
            }
            if (m_aFailed != null)
            {
                RemoveUiEffect(91101091, m_aFailed.transform, ref FailedKey);
            }
            base.Release();
        }
        #endregion
    }
}
