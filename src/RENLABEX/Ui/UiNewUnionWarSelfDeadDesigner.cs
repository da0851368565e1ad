/*
 * Death screen for union war. It shows who killed the player and counts down a revive timer once a
 * second. When the count runs out, it sends the relive message and closes. The countdown starts in
 * Init from the logic's DeathCD, and Release stops the timer.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarSelfDeadDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("杀人者Label")]
        UILabel m_uiKillerName;
        [SerializeField]
        [Tooltip("剩余时间Label")]
        UILabel m_uiLeftTimeLable;

        /// <summary>
        /// Seconds still to show. Each tick displays this value and then decrements it.
        /// </summary>
        int leftTime;
        private UiNewUnionWarSelfDeadLogic m_iLogic;

        public override void Init()
        {
            m_iLogic = UiLogic as UiNewUnionWarSelfDeadLogic;
            leftTime = m_iLogic.DeathCD;
            // Called at once, so the first value appears without waiting a second. Example: with
            // DeathCD 3 the label shows 3, 2 and 1, and the relive message goes out on the tick
            // that shows 1, two seconds after Init.
            RefreshLeftTime(null);
            TimeCallBack.BeginForNormalCallBack(this, 1f, RefreshLeftTime, TimeCallBack.E_Style.Loop);
            base.Init();
        }

        public override void ShowFinished()
        {
            SetUiInfo();
            base.ShowFinished();
        }

        /// <summary>
        /// 设置ui信息
        /// </summary>
        void SetUiInfo()
        {
            if(m_uiKillerName!=null)
            {
                m_uiKillerName.text = CTools.GetTextByStrID(90173558, m_iLogic.KillerName);
            }
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            leftTime = 0;
            base.Release();
        }

        void RefreshLeftTime(object target)
        {
            if(m_uiLeftTimeLable!=null)
            {
                m_uiLeftTimeLable.text=CTools.GetTextByStrID(90173559,leftTime);
            }
            leftTime--;
            // Stopping the loop first ends the ticks before the relive message is sent and the
            // window closes.
            if (leftTime <= 0)
            {
                TimeCallBack.StopAllSelf(this);
                //发送复活消息     
                m_iLogic.SendReliveMsg();
                m_iLogic.Close();
            }
        }
    }
}
