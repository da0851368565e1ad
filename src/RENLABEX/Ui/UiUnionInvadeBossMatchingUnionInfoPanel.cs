/*
 * Shows one row of the union match list: a union's name and its join count as "current/max". The
 * boss screen sets UiLogic, calls Init, then calls SetData.
 */
using UnityEngine;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 公会入侵之boss争夺，匹配中显示的公会信息panel类
    /// </summary>
    public class UiUnionInvadeBossMatchingUnionInfoPanel : NGUIPanelBase
    {
        #region 组件成员
        [SerializeField, Header("公会名字")]
        private UILabel m_uiUnionNameLabel;

        [SerializeField, Header("参与人数")]
        private UILabel m_uiJoinMemberCountLabel;
        #endregion

        private UiUnionInvadeBossLogic m_aUiLogic;

        public override void Init()
        {
            m_aUiLogic = (UiUnionInvadeBossLogic)UiLogic;

            base.Init();
        }

        public override void Release()
        {

            base.Release();
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="aUnionInfo"></param>
        public void SetData(UiUnionInvadeBossLogic.CBossFightUnionInfo aUnionInfo)
        {
            if (aUnionInfo == null)
            {
                Debug.LogError("公会入侵之boss争夺，设置公会信息为null");
                return;
            }

            if (m_uiUnionNameLabel != null)
            {
                m_uiUnionNameLabel.text = aUnionInfo.strUnionName;
            }

            if (m_uiJoinMemberCountLabel != null)
            {
                m_uiJoinMemberCountLabel.text = aUnionInfo.nCurrNum.ToString() + "/" + aUnionInfo.nMaxNum.ToString();
            }

        }

    }
}
