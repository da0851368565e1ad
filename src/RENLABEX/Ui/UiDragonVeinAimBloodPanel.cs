/*
 * Shows the health header of one dragon vein pillar and keeps it updated. Setup stores the target
 * type, organ data and sprite, and wires the icon click. Unless the pillar is the special held
 * pillar, it also subscribes to the sprite's death and HP events. SetPillar chooses icons and
 * visibility by alive or held state, SetupHp fills the bar and percent label, and SetPillarNotice
 * switches the hit and warning effects from three flags. HP changes drive those flags through two
 * timer handles, while a held pillar shows a capture countdown driven by a third. Release
 * unsubscribes and stops all three handles.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using Object = UnityEngine.Object;

namespace RENLABEX.Ui
{ 
    /// <summary>
    /// 龙脉战 龙柱血条界面(探照灯)
    /// </summary>
	[BomberUiPanelEditor]
    public class UiDragonVeinAimBloodPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("龙柱名称")]
        private UILabel m_uiLabelPillarName;
        [SerializeField, Tooltip("龙柱血量百分比")]
        private UILabel m_uiLabelPillarBloodPercent;
        [SerializeField, Tooltip("龙柱主体Icon")]
        private UISprite m_uiSpritePillarIcon;
        [SerializeField, Tooltip("龙柱残骸Icon")]
        private UISprite m_uiSpritePillarBrokeIcon;
        [SerializeField, Tooltip("当前龙柱是目标时显示的特效")]
        private UiEffectLoadPanel m_uiTargetObj;
        [SerializeField, Tooltip("龙柱被攻击红色边框")]
        private GameObject m_uiAttachedObj;
        [SerializeField, Tooltip("龙柱血条ProgressBar")]
        private UIProgressBar m_aBloodProgress;
        [SerializeField, Tooltip("龙柱血条Icon")]
        private RenlabexUISprite m_aBloodIcon;
        [SerializeField, Tooltip("被攻击扩散特效")]
        private GameObject m_uiLowBloodNoticeObj;
        [SerializeField, Tooltip("天梁文字背景")]
        private UISprite m_uiSpritePillarNameBG;
        [SerializeField, Tooltip("危险警告")]
        private UILabel m_uiLabelDanger;

        /// <summary>
        /// Compared with the battle's currently selected target type, and passed to FindAim and
        /// DestroyTargetType.
        /// </summary>
        private E_DragonVeinChangeTarget m_eTargetType;
        private OrganData m_aOrganData;
        private COrganSpriteBase m_aSprite;
        /// <summary>
        /// Turns on the hit border effect; OnHpChange sets it and RefreshAttach or OnDead clears
        /// it.
        /// </summary>
        private bool m_bIsShowAttached;
        /// <summary>
        /// Turns on the warning effect; set on a hit only when m_bIsNoticeCD is false.
        /// </summary>
        private bool m_bIsShowNotice;
        /// <summary>
        /// Cooldown flag that stops the warning from being retriggered until RefreshNotice runs
        /// five seconds later.
        /// </summary>
        private bool m_bIsNoticeCD;

        //attach刷新timer
        private TimeCallBack.Timer m_timer = new TimeCallBack.Timer();
        /// <summary>
        /// Key for the five-second repeating warning cooldown; TimeCallBack stops and starts
        /// callbacks by this object.
        /// </summary>
        private TimeCallBack.Timer m_timer2 = new TimeCallBack.Timer();
        /// <summary>
        /// Key for the one-second repeating capture countdown of the held pillar.
        /// </summary>
        private TimeCallBack.Timer m_timer3 = new TimeCallBack.Timer();

        /// <summary>
        /// 是否正在被持有
        /// </summary>
        private bool IsHoldPillar
        {
            // When true, the panel skips the HP and death subscriptions and shows a full bar and a
            // capture countdown instead of a health percent.
            get
            {
                return m_eTargetType == E_DragonVeinChangeTarget.HeroicSmallPillar&& CGameMaster.Instance.MoudlePlay.LogicDragonVein.curDragonVeinId== 68000003;//根据策划要求需特殊判定这个型号柱的事件做特定UI表现
            }
        }

        //自己公会是否持有
        public bool IsSelfUnionHolding
        {
            get 
            {
                // False when the player has no union info; otherwise compares the player's union
                // id with the battle's holding union id.
                return CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo != null && CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionId == LogicDragonVein.DragonVeinBattleInfo.HoldingUnionId; 
            }
        }

        CLogicDragonVein LogicDragonVein
        {
            get { return CGameMaster.Instance.MoudlePlay.LogicDragonVein; }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // Must run before m_aSprite is cleared below, because unsubscribing reads the sprite's
            // mechanisms.
            InitNormalPillarEvent(false);
            m_aOrganData = null;
            m_aSprite = null;
            m_eTargetType = E_DragonVeinChangeTarget.None;
            m_bIsShowAttached = false;
            m_bIsShowNotice = false;
            m_bIsNoticeCD = false;
            TimeCallBack.StopAllSelf(m_timer);
            TimeCallBack.StopAllSelf(m_timer2);
            TimeCallBack.StopAllSelf(m_timer3);
            ReleaseEffectObject(m_uiAttachedObj);
            ReleaseEffectObject(m_uiLowBloodNoticeObj);
            base.Release();
        }

        /// <summary>
        /// 龙柱头部 初始化设置
        /// </summary>
        public void Setup( E_DragonVeinChangeTarget type,OrganData aOrganData, COrganSpriteBase aSprite)
        {
            m_eTargetType = type;
            m_aOrganData = aOrganData;
            m_aSprite = aSprite;
            // Removes this panel's handlers from the sprite before adding them back, so calling
            // Setup again on the same sprite does not register them twice.
            InitNormalPillarEvent(false);
            if (null != m_uiSpritePillarIcon)
            {
                ToolsForUI.AddClickEvent(m_uiSpritePillarIcon.gameObject, OnClickBtn);
            }
            if (!IsHoldPillar)
            {
                InitNormalPillarEvent(true);
            }
            SetPillar();
            RefreshTarget();
        }

        private void SetPillar()
        {
            if (null == m_aOrganData)
            {
                return;
            }
            // The organ data params supply the icons: para5 for the body, para6 for the blood icon
            // and para7 for the wreck icon.
            SetIcon(m_uiSpritePillarIcon, m_aOrganData.para5);
            // The name background appears only for the HeroicSmallPillar type, whether or not it
            // is held.
            CommonDesigner.SetObjectVisable(m_uiSpritePillarNameBG, m_eTargetType == E_DragonVeinChangeTarget.HeroicSmallPillar);
            if (IsHoldPillar)//中心柱
            {
                CommonDesigner.SetObjectVisable(m_uiLabelPillarBloodPercent, true);
                CommonDesigner.SetObjectVisable(m_uiSpritePillarIcon, true);
                CommonDesigner.SetObjectVisable(m_uiSpritePillarBrokeIcon, false);
                CommonDesigner.SetObjectVisable(m_aBloodIcon, true);
                RefreshSmallBattleCaptureChange();
            }
            else
            {
                if (m_uiLabelPillarName != null)
                {
                    m_uiLabelPillarName.text = CTools.GetTextByStrID(m_aOrganData.nName);
                }
                SetIcon(m_aBloodIcon,m_aOrganData.para6);
                SetIcon(m_uiSpritePillarBrokeIcon, m_aOrganData.para7);
                // A null sprite counts as dead, so the wreck icon is shown and the percent label
                // and blood icon are hidden.
                bool isAlive = false;
                if (null != m_aSprite)
                {
                    isAlive = m_aSprite.MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Dead;
                }
                CommonDesigner.SetObjectVisable(m_uiLabelPillarBloodPercent, isAlive);
                CommonDesigner.SetObjectVisable(m_uiSpritePillarIcon, isAlive);
                CommonDesigner.SetObjectVisable(m_aBloodIcon, isAlive);
                CommonDesigner.SetObjectVisable(m_uiSpritePillarBrokeIcon, !isAlive);
            }
            // Runs after the visibility choices, then SetPillarNotice applies the current flags to
            // the effects.
            SetupHp(); //根据不同状态来设置血量显示
            SetPillarNotice();
        }

        /// <summary>
        /// 血量刷新
        /// </summary>
        private void SetupHp()
        {
            // Stays 0 for a null sprite, so the bar is empty and the label reads 0%.
            float pro = 0f;

            if (IsHoldPillar)
            {
                // A held pillar always shows a full bar, and its percent label is left for the
                // capture countdown.
                pro = 1f;
            }
            else
            {
                if (null != m_aSprite)
                {
                    // HP divided by max HP, for example 450 / 1500 = 0.3.
                    pro = m_aSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.HP]
                        / m_aSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.hpMax];
                }
                if (m_uiLabelPillarBloodPercent != null)
                {
                    // The cast truncates, so 0.299 becomes 29; at exactly 30 the second color tag
                    // is used because the test is strictly greater than 30.
                    int perInt = (int)(pro * 100);
                    string colorStr = perInt > 30 ? "[24ff71]" : "[E66456FF]";
                    m_uiLabelPillarBloodPercent.text = colorStr + perInt.ToString() +"%";
                }
            }

            if (m_aBloodProgress != null)
            {
                m_aBloodProgress.value = pro;
            }
        }

        /// <summary>
        /// 设置当前选定目标
        /// </summary>
        public void RefreshTarget()
        {
            // Without a sprite there is no alive state to check, so the target effect is left
            // unchanged.
            if (null == m_aSprite)
            {
                return;
            }
            if (m_uiTargetObj != null)
            {
                bool aveAlive = m_aSprite.MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Dead;
                CDragonVeinSelectTargetInfo targetInfo = LogicDragonVein.DragonVeinBattleInfo.DragonVeinSelectTargetInfo;
                if (null != targetInfo)
                {
                    // The arrow shows only for a living, non-held pillar whose type matches the
                    // battle's selected target type.
                    bool bShow = !IsHoldPillar && aveAlive && m_eTargetType == targetInfo.CurrTragetType;
                    m_uiTargetObj.SetActive(bShow);
                    if (bShow)
                    {
                        // Timers keyed on this panel are shared with OnClickBtn and OnDead.
                        // Stopping them first cancels a pending hide, so the arrow stays visible
                        // for a full arrows_update_time after the latest refresh.
                        TimeCallBack.StopAllSelf(this);
                        int time = CGameMaster.Instance.MoudlePlay.LogicDragonVein.GetDragonVeinConfigData.arrows_update_time;
                        TimeCallBack.BeginForNormalCallBack(this, time, (p) =>
                        {
                            m_uiTargetObj.SetActive(false);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// 设置警示通知
        /// </summary>
        public void SetPillarNotice()
        {
            if (null == m_aOrganData)
            {
                return;
            }
            //被击中
            if (m_bIsShowAttached)
            {
                // The effect id is only pushed while the flag is on; SetEffectIdAndRoot skips the
                // reload when the id is unchanged.
                SetEffectIdAndRoot(m_uiAttachedObj, m_aOrganData.para10);
            }
            // Visibility is applied whether the flag is on or off, so clearing a flag hides the
            // effect.
            SetEffectShowStatus(m_uiAttachedObj, m_bIsShowAttached);

            //受伤
            if (m_bIsShowNotice)
            {
                SetEffectIdAndRoot(m_uiLowBloodNoticeObj, m_aOrganData.para4);
            }
            SetEffectShowStatus(m_uiLowBloodNoticeObj, m_bIsShowNotice);
            CommonDesigner.SetObjectVisable(m_uiLabelDanger, LogicDragonVein.DragonVeinBattleInfo.IsShowDanger);
        }


        private  void RefreshOccupyTime(object obj)
        {
            // Treated as milliseconds, since it is divided by 1000 to compare with dragon_time.
            int leftTime = LogicDragonVein.DragonVeinBattleInfo.CaptureTime - CTools.TickCount();
            if (null != m_uiLabelPillarBloodPercent)
            {
                string colorStr = IsSelfUnionHolding ? "[24ff71]" : "[E66456FF]";
                // Integer division: with dragon_time 60, leftTime 60999 gives 60 and is shown as a
                // countdown, while 61000 falls to the else branch.
                if (leftTime > 0 && leftTime / 1000 <= GameConfigData.Get().dragon_time)
                {
                    m_uiLabelPillarBloodPercent.text = colorStr + CTools.Get00_00TimeFormat(leftTime);
                }
                else
                {
                    // With dragon_time 60, a remaining 90000 is shown as 60000 and a negative
                    // value as 0. In both cases the repeating timer stops until
                    // RefreshSmallBattleCaptureChange restarts it.
                    leftTime = leftTime > 0 ? GameConfigData.Get().dragon_time * 1000 : 0;
                    TimeCallBack.StopAllSelf(m_timer3);
                    m_uiLabelPillarBloodPercent.text = colorStr + CTools.Get00_00TimeFormat(leftTime);
                }
            }
        }

        /// <summary>
        /// 龙柱(固定型龙柱)监听事件设置
        /// </summary>
        private  void InitNormalPillarEvent(bool isListening) 
        {
            // Any missing mechanism skips both subscribing and unsubscribing.
            if (null == m_aSprite || null == m_aSprite.MechStatus || null == m_aSprite.MechPropertyFight)
            {
                return;
            }
            if (isListening)
            {
                m_aSprite.MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, OnDead);
                // HP and max HP both feed the ratio in SetupHp, so a change to either one triggers
                // OnHpChange.
                m_aSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.HP, OnHpChange);
                m_aSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.hpMax, OnHpChange);
            }
            else
            {
                m_aSprite.MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, OnDead);
                m_aSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.HP, OnHpChange);
                m_aSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.hpMax, OnHpChange);
            }
        }

        /// <summary>
        /// Called from SetPillar for the held pillar; it reads m_aOrganData without its own null
        /// check. The name text id and the blood icon param depend on whether the player's union
        /// holds the pillar.
        /// </summary>
        public void RefreshSmallBattleCaptureChange()
        {
            if (IsSelfUnionHolding)
            {
                if (m_uiLabelPillarName != null)
                {
                    m_uiLabelPillarName.text = CTools.GetTextByStrID(90098396);
                }
                SetIcon(m_aBloodIcon,m_aOrganData.para6);
            }
            else
            {
                if (m_uiLabelPillarName != null)
                {
                    m_uiLabelPillarName.text = CTools.GetTextByStrID(90098395);
                }
                SetIcon(m_aBloodIcon, m_aOrganData.para7);
            }
            // Fills the label at once rather than waiting a second for the first tick. The
            // argument only serves as a key and is not read.
            RefreshOccupyTime(m_timer3);
            // Stopping before starting keeps a single repeating countdown, even when this method
            // is called again.
            TimeCallBack.StopAllSelf(m_timer3);
            TimeCallBack.BeginForNormalCallBack(m_timer3, 1f, RefreshOccupyTime, TimeCallBack.E_Style.E_Style_Repeat);
            SetPillarNotice();
        }

        /// <summary>
        /// 死亡时，重置状态
        /// </summary>
        private  void OnDead(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            // Clears all effect flags and stops the hit and warning timers, so the SetPillar call
            // below hides both effects while it rebuilds the icons.
            m_bIsShowAttached = false;
            m_bIsShowNotice = false;
            m_bIsNoticeCD = false;
            TimeCallBack.StopAllSelf(m_timer);
            TimeCallBack.StopAllSelf(m_timer2);
            SetPillar();
            // Notifies the progress logic that this target type is destroyed, then cancels the
            // pending arrow hide and hides the arrow.
            CGameMaster.Instance.MoudlePlay.LogicDragonVein.DragonVeinProgressLogic.DestroyTargetType(m_eTargetType);
            TimeCallBack.StopAllSelf(this);
            if (m_uiTargetObj != null)
            {
                m_uiTargetObj.SetActive(false);
            }
        }

        /// <summary>
        /// 血量改变时，保持激活状态
        /// </summary>
        private  void OnHpChange(float fOld, float fNew) 
        {
            // The old and new values are ignored; SetupHp reads both properties from the sprite
            // again.
            SetupHp();
            m_bIsShowAttached = true;
            // Each change restarts the repeating one-second timer, so RefreshAttach clears the hit
            // border one second after the last change.
            TimeCallBack.StopAllSelf(m_timer);//伤害数值非持续性，1秒内无伤害自动停止被击打特效
            TimeCallBack.BeginForNormalCallBack(m_timer, 1f, RefreshAttach, TimeCallBack.E_Style.E_Style_Repeat);
            // For example, with hits at 0 s, 2 s and 6 s, the warning shows at 0 s, clears at 5 s
            // when RefreshNotice runs, and shows again at 6 s.
            if (!m_bIsNoticeCD)
            {
                m_bIsShowNotice = true;
                m_bIsNoticeCD = true;
                TimeCallBack.StopAllSelf(m_timer2);
                TimeCallBack.BeginForNormalCallBack(m_timer2, 5f, RefreshNotice, TimeCallBack.E_Style.E_Style_Repeat);
            }
            SetPillarNotice();
        }


        private void RefreshAttach(object obj)
        {
            m_bIsShowAttached = false;
            SetPillarNotice();
        }
        private void RefreshNotice(object obj)
        {
            m_bIsShowNotice = false;
            m_bIsNoticeCD = false;
            SetPillarNotice();
        }



        private void OnClickBtn(GameObject go)
        {
            // Cancels the pending arrow hide and hides the arrow, then asks the logic to aim at
            // this pillar's target type.
            TimeCallBack.StopAllSelf(this);
            if (m_uiTargetObj != null)
            {
                m_uiTargetObj.SetActive(false);
            }
            LogicDragonVein.FindAim(m_eTargetType);
        }


        private void ReleaseEffectObject(GameObject effectLoadObj)
        {
            if (effectLoadObj == null)
            {
                return;
            }
            // The effect object has to carry a UiEffectLoadPanel; without one, nothing is
            // released.
            UiEffectLoadPanel loadPanel = effectLoadObj.GetComponent<UiEffectLoadPanel>();
            if (loadPanel != null)
            {
                loadPanel.Release();
            }
        }
        //设置显示情况
        private void SetEffectShowStatus(GameObject effectLoadObj, bool bShow)
        {
            if (null != effectLoadObj)
            {
                UiEffectLoadPanel loadPanel = effectLoadObj.GetComponent<UiEffectLoadPanel>();
                // SetActive is called only when the object's own active state differs from the
                // requested one.
                if (null != loadPanel && effectLoadObj.activeSelf != bShow)
                {
                    loadPanel.SetActive(bShow);
                }
            }
        }

        //设置特效Id，和挂点
        private void SetEffectIdAndRoot(GameObject effectLoadObj, int effectId)
        {
            if (null != effectLoadObj)
            {
                UiEffectLoadPanel loadPanel = effectLoadObj.GetComponent<UiEffectLoadPanel>();
                // The effect is reloaded only when its id changes, so repeated SetPillarNotice
                // calls do not restart it.
                if (null != loadPanel &&loadPanel.EffectId != effectId)
                {
                    loadPanel.SetEffectIdAndParent(effectId);
                }
            }
        }
    }
}
