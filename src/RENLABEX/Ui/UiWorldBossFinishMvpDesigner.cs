/*
 * Shows the top player's damage, formatted by CTools.ShowWPipecesOver, on one label. The label is
 * set only once, in Init, and Release just defers to the base class.
 */
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Ui;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiWorldBossFinishMvpDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("显示文本")]
        private UILabel m_uiLable = null;

        //辅助数据
        private UiWorldBossFinishMvpLogic m_aUiLogic = null;


        #region NGUI虚函数
        public override void Init()
        {
            m_aUiLogic = UiLogic as UiWorldBossFinishMvpLogic;

            if(null != m_aUiLogic && null != m_uiLable)
            {
                m_uiLable.text = CTools.ShowWPipecesOver(m_aUiLogic.RewardInfo.nFirstPlayerDamage);
            }

            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }
        #endregion NGUI虚函数
    }
}
