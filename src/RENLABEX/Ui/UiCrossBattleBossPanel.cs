/*
 * Shows one boss entry of a cross-battle screen: its icon, name, a tag that depends on a config
 * flag, and either a banded blood-percentage text or a revive countdown while the boss is dead.
 * Init hooks the click collider and subscribes to the main logic's selection event. It also starts
 * a one-second repeating timer that rewrites the countdown from ReLiveTime. SetData stores the
 * boss, restarts that timer and refills the labels, then syncs the highlight through
 * UpDataSelectedID. Release reverses the subscription, clears the click handler and stored data,
 * and stops every timer owned by this panel.
 */
namespace RENLABEX.Ui
{
    using RENLABEX;
    using RENLABEX.Data;
    using RENLABEX.Game;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class UiCrossBattleBossPanel : NGUIPanelBase
    {
        [SerializeField, Header("头像")]
        private UISprite m_uiBossIcon;
        [SerializeField, Header("名字")]
        private UILabel m_uiBossName;
        [SerializeField, Header("等级")]
        private UILabel m_uiBossLV;
        [SerializeField, Header("血量")]
        private UILabel m_uiBossBlood;
        [SerializeField, Header("点击显示")]
        private GameObject m_uiButtonDownSprite;
        [SerializeField, Header("倒计时")]
        private UILabel m_uiCountdown;
        [SerializeField, Header("点击挂点")]
        private GameObject m_uiButton;
        [SerializeField, Header("首领boss特殊标识挂点")]
        private GameObject m_uiBossTag;
        /// <summary>
        /// Invoked by ButtonDown with this panel's boss data; Release sets it to null, so outside
        /// subscribers are dropped on release.
        /// </summary>
        public UiCrossBattleBossPanel.DelegateOnClickBossPanel EventRefreshBossInfo;
        private CHieronBossInfo m_aBossData;
        private UiCrossBattleMainLogic m_aCrossBattleBossLogic;
        /// <summary>
        /// Remaining revive seconds from the last timer tick, clamped to 0 by ReFreshTime.
        /// </summary>
        private int leftTime;

        /// <summary>
        /// Does nothing until SetData has stored boss data, so a click on an empty panel raises no
        /// event.
        /// </summary>
        private void ButtonDown(GameObject go)
        {
            if ((this.m_aBossData != null) && (this.EventRefreshBossInfo != null))
            {
                this.EventRefreshBossInfo(this.m_aBossData);
            }
        }

        public override void Init()
        {
            base.Init();
            // A direct cast, so Init throws InvalidCastException if the panel's logic is another
            // type.
            this.m_aCrossBattleBossLogic = (UiCrossBattleMainLogic) base.UiLogic;
            if (this.m_uiButton != null)
            {
                UIEventListener.Get(this.m_uiButton).onClick = new UIEventListener.VoidDelegate(this.ButtonDown);
            }
            UiCrossBattleMainLogic aCrossBattleBossLogic = this.m_aCrossBattleBossLogic;
            // Removing before adding keeps a repeated Init from subscribing UpDataSelectedID
            // twice; removal works with a new delegate instance because delegates compare by
            // target and method.
            aCrossBattleBossLogic.EventUpDataSelectedHieronBossInfo = (UiCrossBattleMainLogic.DelegateUpDataSelectedHieronBossInfo) Delegate.Remove(aCrossBattleBossLogic.EventUpDataSelectedHieronBossInfo, new UiCrossBattleMainLogic.DelegateUpDataSelectedHieronBossInfo(this.UpDataSelectedID));
            UiCrossBattleMainLogic info2 = this.m_aCrossBattleBossLogic;
            info2.EventUpDataSelectedHieronBossInfo = (UiCrossBattleMainLogic.DelegateUpDataSelectedHieronBossInfo) Delegate.Combine(info2.EventUpDataSelectedHieronBossInfo, new UiCrossBattleMainLogic.DelegateUpDataSelectedHieronBossInfo(this.UpDataSelectedID));
            // Writes the countdown only if boss data was set before Init; otherwise it returns at
            // once.
            this.ReFreshTime(null);
            CommonDesigner.SetObjectVisable(this.m_uiBossLV, false);
            CommonDesigner.SetObjectVisable(this.m_uiBossTag, false);
            // Runs while no data is set as well; each tick simply does nothing until SetData
            // supplies a boss.
            TimeCallBack.BeginForNormalCallBack(this, 1f, new TimeCallBack.DelegateNormalCallBack(this.ReFreshTime), TimeCallBack.E_Style.E_Style_Repeat);
        }

        public override void Release()
        {
            CommonDesigner.SetObjectVisable(this.m_uiBossTag, false);
            this.EventRefreshBossInfo = null;
            this.m_aBossData = null;
            UiCrossBattleMainLogic aCrossBattleBossLogic = this.m_aCrossBattleBossLogic;
            // Without this removal the main logic would keep calling UpDataSelectedID on a
            // released panel.
            aCrossBattleBossLogic.EventUpDataSelectedHieronBossInfo = (UiCrossBattleMainLogic.DelegateUpDataSelectedHieronBossInfo) Delegate.Remove(aCrossBattleBossLogic.EventUpDataSelectedHieronBossInfo, new UiCrossBattleMainLogic.DelegateUpDataSelectedHieronBossInfo(this.UpDataSelectedID));
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        private void ReFreshTime(object iTarget)
        {
            if (this.m_aBossData != null)
            {
                // Read fresh on every tick, so the countdown follows whatever ReLiveTime reports
                // rather than counting down locally.
                this.leftTime = this.m_aBossData.ReLiveTime;
                // At zero or below the timer stops, and a later SetData starts it again.
                // Negative values show as 0.
                if (this.leftTime <= 0)
                {
                    TimeCallBack.StopAllSelf(this);
                    this.leftTime = 0;
                }
                if (this.m_uiCountdown != null)
                {
                    this.m_uiCountdown.text = CTools.GetTextByStrID(90173241, new object[] { CTools.Get00_00TimeFormat(this.leftTime) });
                }
            }
        }

        /// <summary>
        /// Ignores null data and data without a CurCrossBattleBossData, leaving the previous
        /// content in place.
        /// </summary>
        public void SetData(CHieronBossInfo aBossData)
        {
            if ((aBossData != null) && (aBossData.CurCrossBattleBossData != null))
            {
                this.m_aBossData = aBossData;
                // Stopping first keeps exactly one repeating timer per panel when SetData is
                // called again; this also restarts a timer that ReFreshTime had stopped at zero.
                TimeCallBack.StopAllSelf(this);
                TimeCallBack.BeginForNormalCallBack(this, 1f, new TimeCallBack.DelegateNormalCallBack(this.ReFreshTime), TimeCallBack.E_Style.E_Style_Repeat);
                if (this.m_uiBossIcon != null)
                {
                    base.SetIcon(this.m_uiBossIcon, aBossData.CurCrossBattleBossData.boss_icon, null, false);
                }
                if (this.m_uiBossTag != null)
                {
                    // The tag is shown only when boss_roof equals 1.
                    CommonDesigner.SetObjectVisable(this.m_uiBossTag, aBossData.CurCrossBattleBossData.boss_roof == 1);
                }
                MonsterData curBossData = aBossData.CurBossData;
                if (curBossData != null)
                {
                    if (this.m_uiBossName != null)
                    {
                        this.m_uiBossName.text = curBossData.name;
                    }
                    if (this.m_uiBossLV != null)
                    {
                        this.m_uiBossLV.text = curBossData.nLevel.ToString() + "级";
                        // The level text is filled but kept hidden, matching Init.
                        CommonDesigner.SetObjectVisable(this.m_uiBossLV, false);
                    }
                    if (this.m_uiBossBlood != null)
                    {
                        this.m_uiBossBlood.text = string.Empty;
                        // A BloodVolume of zero is the dead case: blood text stays empty and the
                        // countdown is written straight away instead of waiting for the next tick.
                        if (aBossData.BloodVolume != 0L)
                        {
                            // With no MaxBlood the raw BloodVolume is passed to the low-band text,
                            // which avoids dividing by zero.
                            if (aBossData.MaxBlood == 0L)
                            {
                                this.m_uiBossBlood.text = CTools.GetTextByStrID(90173384, new object[] { aBossData.BloodVolume });
                            }
                            else
                            {
                                float fBloodRate = ((float) aBossData.BloodVolume) / ((float) aBossData.MaxBlood);
                                // The cast truncates: 599 of 1000 gives 0.599, then 59.9, then 59,
                                // which falls in the middle band.
                                int nBloodPercent = (int) (fBloodRate * 100f);
                                if (nBloodPercent < 30)
                                {
                                    this.m_uiBossBlood.text = CTools.GetTextByStrID(90173384, new object[] { nBloodPercent });
                                }
                                else if (nBloodPercent >= 60)
                                {
                                    this.m_uiBossBlood.text = CTools.GetTextByStrID(90173240, new object[] { nBloodPercent });
                                }
                                else
                                {
                                    this.m_uiBossBlood.text = CTools.GetTextByStrID(90173383, new object[] { nBloodPercent });
                                }
                            }
                        }
                        else
                        {
                            this.m_uiCountdown.text = CTools.GetTextByStrID(90173241, new object[] { CTools.Get00_00TimeFormat(aBossData.ReLiveTime) });
                        }
                    }
                }
                // The countdown is visible only while BloodVolume is exactly zero; the timer keeps
                // updating its text while it is hidden.
                CommonDesigner.SetObjectVisable(this.m_uiCountdown, aBossData.BloodVolume == 0L);
                this.UpDataSelectedID();
            }
        }

        /// <summary>
        /// Shows the highlight sprite only when the main logic's current selection equals this
        /// panel's boss data when compared with ==; with no logic or no match it is hidden.
        /// </summary>
        private void UpDataSelectedID()
        {
            if (this.m_uiButtonDownSprite != null)
            {
                if ((this.m_aCrossBattleBossLogic != null) && (this.m_aCrossBattleBossLogic.CurSelectHieronBossInfo == this.m_aBossData))
                {
                    this.m_uiButtonDownSprite.SetActive(true);
                }
                else
                {
                    this.m_uiButtonDownSprite.SetActive(false);
                }
            }
        }

        public delegate void DelegateOnClickBossPanel(CHieronBossInfo info);
    }
}
