/*
 * Shows the current power value. Init caches the upgrade logic cast from UiLogic, and RefreshPower
 * copies its CurPowerValue into the label. Until Init has run with UiLogic set, refreshing does
 * nothing.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;

    public class UiNewMouthCardUpradePowerPanel : NGUIPanelBase
    {
        /// <summary>
        /// 战斗力美术字
        /// </summary>
        [SerializeField]
        [Header("战力")]
        private UILabel m_labelGs;

        [SerializeField]
        [Header("提示按钮")]
        private GameObject m_uiTipsBtn;

        /// <summary>
        /// Last value written to the label. It is reset to 0 on release.
        /// </summary>
        private float m_PowerValule;

        private UiNewMouthCardUpradeLogic m_iLogic;

        public override void Init()
        {
            base.Init();
            if (this.UiLogic != null)
            {
                this.m_iLogic = this.UiLogic as UiNewMouthCardUpradeLogic;
            }
        }

        public override void Release()
        {
            if (this.m_iLogic != null)
            {
                this.m_iLogic = null;
            }

            this.m_PowerValule = 0;
            base.Release();
        }

        public void RefreshPower()
        {
            LoadPower();
        }

        public void LoadPower()
        {
            if (this.m_iLogic != null)
            {
                // The float is written with default ToString formatting, so the label shows
                // whatever that yields.
                m_PowerValule = m_iLogic.CurPowerValue;
                if (this.m_labelGs != null)
                {
                    this.m_labelGs.text = m_PowerValule.ToString();
                }
            }
        }
    }
}
