/*
 * Shows a boss in a path list: its name, its level and one status label. That label holds a banded
 * blood percentage while the boss is alive and a revive countdown while its BloodVolume is zero or
 * below. SetData fills the labels and calls RefreshCountDown. RefreshCountDown picks the mode and,
 * for a dead boss, runs RefreshTime now and then every second. RefreshTime stops its own timer
 * once blood becomes positive and switches the label to blood text. A click sends the stored boss
 * to the fight logic's FindPath.
 */
namespace RENLABEX.Ui
{
    using RENLABEX;
    using RENLABEX.Data;
    using RENLABEX.Game;
    using UnityEngine;

    [BomberUiPanelEditor]
    public class UiCrossBattleBossPathItemPanel : NGUIPanelBase
    {
        [SerializeField, Header("名字")]
        public UILabel m_LabelName;
        [SerializeField, Header("等级")]
        private UILabel m_LabelLevel;
        [SerializeField, Header("倒计时")]
        private UILabel m_LabelCountDown;
        [SerializeField, Header("点击collider")]
        private GameObject m_objClick;
        private CHieronBossInfo m_info;

        /// <summary>
        /// The data from the last SetData call; it is null before that and after Release.
        /// </summary>
        public CHieronBossInfo BossInfo
        {
            get
            {
                return this.m_info;
            }
        }

        /// <summary>
        /// Null input is ignored and keeps the old data.
        /// </summary>
        public void SetData(CHieronBossInfo info)
        {
            if (info != null)
            {
                this.m_info = info;
                MonsterData curBossData = this.m_info.CurBossData;
                if (curBossData != null)
                {
                    if (this.m_LabelName != null)
                    {
                        this.m_LabelName.text = curBossData.name;
                    }
                    if (this.m_LabelLevel != null)
                    {
                        this.m_LabelLevel.text = CTools.GetTextByStrID(90162101, new object[] { curBossData.nLevel });
                    }
                }
                // Needed here because the countdown label's mode depends on the new BloodVolume.
                this.RefreshCountDown();
            }
        }

        public override void Init()
        {
            base.Init();
            ToolsForUI.AddClickEvent(this.m_objClick, new UIEventListener.VoidDelegate(this.OnClickBtn));
        }

        /// <summary>
        /// Timers are stopped before m_info is cleared, so a pending RefreshTime tick cannot read a
        /// null m_info.
        /// </summary>
        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            this.m_info = null;
            base.Release();
        }

        /// <summary>
        /// Does nothing without data or a countdown label, and then starts no timer. Stopping first
        /// means repeated calls never stack timers.
        /// </summary>
        public void RefreshCountDown()
        {
            if ((this.m_info != null) && (this.m_LabelCountDown != null))
            {
                TimeCallBack.StopAllSelf(this);
                if (this.m_info.BloodVolume <= 0L)
                {
                    this.RefreshTime(null);
                    TimeCallBack.BeginForNormalCallBack(this, 1f, new TimeCallBack.DelegateNormalCallBack(this.RefreshTime), TimeCallBack.E_Style.E_Style_Repeat);
                }
                else
                {
                    this.m_LabelCountDown.text = this.GetLabelBloodText();
                }
            }
        }

        private void RefreshTime(object iTarget)
        {
            // Uses m_info without a null check; this relies on the timer running only after
            // SetData and being stopped in Release.
            int reLiveTime = this.m_info.ReLiveTime;
            if (this.m_info.BloodVolume <= 0L)
            {
                if (this.m_LabelCountDown != null)
                {
                    this.m_LabelCountDown.text = CTools.GetTextByStrID(90162528, new object[] { CTools.Get00_00_00TimeFormat(reLiveTime) });
                }
            }
            else
            {
                // The boss has revived, so the repeating timer ends here and the label shows the
                // blood band until RefreshCountDown is called again.
                TimeCallBack.StopAllSelf(this);
                if (this.m_LabelCountDown != null)
                {
                    this.m_LabelCountDown.text = this.GetLabelBloodText();
                }
            }
        }

        private string GetLabelBloodText()
        {
            string text = string.Empty;
            if ((this.m_info != null) && (this.m_info.MaxBlood > 0))
            {
                // Text stays empty while MaxBlood is not yet known. Callers reach this only with positive health.
                float ratio = ((float) this.m_info.BloodVolume) / ((float) this.m_info.MaxBlood);
                int percent = (int) (ratio * 100f);
                // Bands: below 30, 30 to 59, and 60 or more each use their own text ID; for
                // example 45 of 100 gives 45, which is the middle band.
                if (percent < 30)
                {
                    text = CTools.GetTextByStrID(90173384, new object[] { percent });
                }
                else if (percent >= 60)
                {
                    text = CTools.GetTextByStrID(90173240, new object[] { percent });
                }
                else
                {
                    text = CTools.GetTextByStrID(90173383, new object[] { percent });
                }
            }
            return text;
        }

        private void OnClickBtn(GameObject go)
        {
            // The as-cast means clicks do nothing when the panel's logic is not a fight logic.
            // m_info may still be null if no data was set.
            UiCrossBattleFightLogic fightLogic = base.UiLogic as UiCrossBattleFightLogic;
            if (fightLogic != null)
            {
                fightLogic.FindPath(this.m_info);
            }
        }
    }
}
