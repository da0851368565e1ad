/*
 * A two-button confirm dialog. Its text comes from the logic's Content, and a "no pop" toggle
 * starts at IsNoPop. The left button only closes the dialog. The right button passes the toggle
 * state to ClickOK. Release resets the toggle so a reused dialog starts unchecked.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX;

namespace RENLABEX.Ui
{
    public class UiOffLineCommonConfirmDesigner : NGUIDesignerBase
    {
        #region inspector

        [SerializeField]
        [Header("内容")]
        UILabel m_uiContent;
        [SerializeField]
        [Header("不在弹出的toggle")]
        UIToggle m_uiTipBtn;
        [SerializeField]
        [Header("左边按钮")]
        GameObject m_uiLeftBtn;
        [SerializeField]
        [Header("右边按钮")]
        GameObject m_uiRightBtn;

        
        UiOffLineCommonConfirmLogic mLogic;

        public override void Init()
        {
            base.Init();
            mLogic = UiLogic as UiOffLineCommonConfirmLogic;
            ToolsForUI.AddClickEvent(m_uiLeftBtn, ClickLeftBtn);
            ToolsForUI.AddClickEvent(m_uiRightBtn, ClickRightBtn);
            // mLogic is read without a null check, so UiLogic must be a
            // UiOffLineCommonConfirmLogic.
            SetLabelText(m_uiContent, mLogic.Content);
            if (m_uiTipBtn != null)
                m_uiTipBtn.value = mLogic.IsNoPop;
        }

        public override void Release()
		{
            //清理ui状态
            if (m_uiTipBtn != null)
                m_uiTipBtn.value = false;
            base.Release();
		}

        void ClickLeftBtn(GameObject go)
        {
            UiLogic.Close();
        }

        void ClickRightBtn(GameObject go)
        {
            bool isSelect = false;
            // With no toggle assigned, the choice counts as not selected.
            if (m_uiTipBtn != null)
                isSelect = m_uiTipBtn.value;
            mLogic.ClickOK(isSelect);
        }


        #endregion
    }

}
