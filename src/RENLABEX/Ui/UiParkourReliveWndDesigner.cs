/*
 * Shows the parkour revive window with the killer's name and a countdown for reviving in place.
 * After ShowFinished, SetUp reads the wait time from the world template. When that time is
 * positive and the label exists, SetUp starts a repeating one-second timer. Each tick takes 1000
 * off the time, and once less than 1000 is left it sends a nearby revive request and stops the
 * timer.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using UnityEngine;

    /// <summary>
    /// 跑酷复活界面
    /// </summary>
    public class UiParkourReliveWndDesigner : NGUIDesignerBase
    {
        #region o InspectorSet
        //o ======================= Inspector Set =======================
        [SerializeField]
        [Header("击杀者信息")]
        UILabel m_uiKillerNameLabel = default;
        [SerializeField]
        [Header("原地复活倒计时")]
        UILabel m_uiReliveCDLabel = default;
        #endregion

        /// <summary>
        /// 复活时间
        /// </summary>
        int m_ReliveTime = default;
        UiParkourReliveLogic m_uiLogic = default;

        public override void Init()
        {
            base.Init();

            m_uiLogic = (UiParkourReliveLogic)UiLogic;
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            SetUp();
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        public void SetUp()
        {
            if(m_uiKillerNameLabel != null)
            {
                m_uiKillerNameLabel.text = CTools.GetTextByStrID(90090014, new object[] { m_uiLogic.KillerName });
            }

            var worldData = m_uiLogic.MoudlePlay.World.DatWorldTemplate;
            m_ReliveTime = worldData.nNearByReliveWaitTime;
            if (m_ReliveTime > 0 && m_uiReliveCDLabel != null)
            {
                m_uiReliveCDLabel.text = CTools.GetTextByStrID(90300233, new object[] { CTools.Get00TimeFormat(m_ReliveTime) });
                // Stops any earlier timer so that a second SetUp call does not run two countdowns
                // at once.
                TimeCallBack.StopAllSelf(this);
                TimeCallBack.BeginForNormalCallBack(this, 1, UpdateRemainTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
        }

        void UpdateRemainTime(object obj)
        {
            // With a wait of 3000, the first two ticks show 2000 and 1000. The third tick reaches
            // 0 and sends the revive.
            m_ReliveTime -= 1000;
            if (m_ReliveTime < 1000)
            {
                m_uiLogic.SendReliveMsg(T_ReliveType.RELIVE_TYPE_NEARBY);
                TimeCallBack.StopAllSelf(this);
                return;
            }
            m_uiReliveCDLabel.text = CTools.GetTextByStrID(90300233, new object[] { CTools.Get00TimeFormat(m_ReliveTime) });
        }
    }
}
