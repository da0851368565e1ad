/*
 * This rule window, once shown, fills a picture and two text labels from three description ids
 * supplied by UiDragonVeinRuleWndLogic, and it closes through that logic.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiDragonVeinRuleDesigner : NGUIDesignerBase
    {

        [Header("关闭按钮")]
        public GameObject m_objCloseBtn;


        [Header("规则底图")]
        public UITexture m_uiPic;

        [Header("进攻规则介绍文字")]
        public UILabel m_uiAttackLabel;

        [Header("防守规则介绍文字")]
        public UILabel m_uiDefendLabel;


        UiDragonVeinRuleWndLogic m_uiLogic;

        #region implemented abstract members of NGUIDesignerBase

        public override void Init() {
            m_uiLogic = UiLogic as UiDragonVeinRuleWndLogic;
            ToolsForUI.AddClickEvent(m_objCloseBtn, OnClickClose);
            base.Init();
        }

        public override void ShowFinished() {
            base.ShowFinished();
            var ids = m_uiLogic.GetDesIdsInts();
            // Anything other than exactly three ids leaves the window untouched. Otherwise ids[0]
            // sets the texture, ids[1] the attack label and ids[2] the defend label.
            if (null != ids && ids.Length == 3 )
            {
                SetTexture(m_uiPic, ids[0], false);
                SetLabelText(m_uiAttackLabel, ids[1]);
                SetLabelText(m_uiDefendLabel, ids[2]);
            }
        }

        public override void Release() {
            base.Release();
        }

        #endregion

        /// <summary> 点击关闭按钮 </summary>
        void OnClickClose(GameObject go)
        {
            // This is null when UiLogic is not a UiDragonVeinRuleWndLogic, and then clicking does
            // nothing.
            if( null != m_uiLogic )
            {
                m_uiLogic.Close();
            }
        }

    }
}
