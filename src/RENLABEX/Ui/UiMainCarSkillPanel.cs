/*
 * Shows the player's car skills as a row of NGUI buttons, each with an icon, a fill-based cooldown
 * mask and a countdown label. InitLogic must be called before Setup, because Setup reads the
 * player's vehicle and skill environment through the window logic. Setup hides every slot, fills
 * slot i from car skill i and, for a cooling skill, starts a timer callback keyed on that skill
 * which runs RefreshCD until the cooldown ends. RefreshSkillCD restarts that display for one skill
 * id, and UseCarSkill routes button clicks to the window logic. Release stops the timers keyed on
 * each skill.
 */
using RENLABEX.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMainCarSkillPanel : NGUIPanelBase
    {
        /// <summary>
        /// Set by InitLogic; while it is null, RefreshCD and UseCarSkill return without doing
        /// anything.
        /// </summary>
        UiMainMotoringWindowLogic m_iUiLogic;
        /// <summary>
        /// Assigned in Setup only when the player's vehicle is a CCarSprite; RefreshSkillCD reads
        /// its skill mechanism, so it needs Setup to have run first.
        /// </summary>
        CCarSprite m_aCarSprite;
        [SerializeField]
        List<CSkillItemInfo> m_ltSkillItemInfo;
        /// <summary>
        /// Starts as an empty list, so Setup shows nothing if the vehicle is not a CCarSprite;
        /// Setup replaces it with the car's own list, and Release sets it to null.
        /// </summary>
        List<RENLABEX.Game.CSkillBase> ltCarSkill = new List<CSkillBase>();             //车辆技能列表 
        object updateTimeObj = new object();

        [Serializable]
        public class CSkillItemInfo
        {
            /// <summary>
            /// Filled by Setup; it is how clicks and RefreshSkillCD find the skill that belongs to
            /// a slot.
            /// </summary>
            [HideInInspector]
            public int nSkillID;               //技能ID
            public UIButton aBtn;              //按钮组件
            public RenlabexUISprite aIcon;           //技能图标
            public UILabel aCDTime;            //CD时间
            public UISprite aCDIcon;            //CD遮罩
            public GameObject objLockRoot;     //未解锁遮罩
        }

        public UiMainCarSkillPanel() : base()
        {
           
        }

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Stops the cooldown callbacks, which are keyed on each car skill.
        /// </summary>
        public override void Release()
        {
            base.Release();
            if (ltCarSkill != null && ltCarSkill.Count > 0)
            {
                for (int i = 0; i < ltCarSkill.Count; i++)
                {
                    if (ltCarSkill[i] != null)
                    {
                        TimeCallBack.StopAllSelf(ltCarSkill[i]);
                    }
                }
                // After this, Setup repopulates the list only if the vehicle is still a
                // CCarSprite; otherwise it returns at the null check.
                ltCarSkill = null;
            }
            TimeCallBack.StopAllSelf(updateTimeObj);
        }

        public void InitLogic(UiMainMotoringWindowLogic uiMainSkillLogic)
        {
            m_iUiLogic = uiMainSkillLogic;
        }

        /// <summary>
        /// Rebuilds every slot from the current vehicle's skill list. It can be called again,
        /// because the onClick assignment below replaces any earlier handler instead of adding
        /// another one.
        /// </summary>
        public void Setup()
        {
            //基本数据
            if (m_iUiLogic.MoudlePlay.World.SelfController.VehicleActor is CCarSprite)
            {
                m_aCarSprite = m_iUiLogic.MoudlePlay.World.SelfController.VehicleActor as CCarSprite;
                ltCarSkill = m_aCarSprite.CarSkillList;
            }


            if (null != m_ltSkillItemInfo)
            {
                for (int i = 0; i < m_ltSkillItemInfo.Count; i++)
                {
                    CSkillItemInfo skillItemInfo = m_ltSkillItemInfo[i];
                    if (skillItemInfo == null || null == skillItemInfo.aBtn)
                    {
                        continue;
                    }
                    // Every slot is hidden first, so slots with no matching skill, or with a null
                    // skill or skill data, stay hidden.
                    skillItemInfo.aBtn.gameObject.SetActive(false);
                }
            }

            if (ltCarSkill == null)
            {
                return;
            }

            //设置默认数据
            for (int i = 0; i < ltCarSkill.Count && i < m_ltSkillItemInfo.Count; i++)
            {
                if (ltCarSkill[i] == null || ltCarSkill[i].DatSkill == null)
                {
                    continue;
                }

                CSkillBase skill = ltCarSkill[i] as CSkillBase;

                // Skill i goes to slot i; skills beyond the last slot are not shown.
                CSkillItemInfo skillItemInfo = m_ltSkillItemInfo[i];
                if (skillItemInfo == null)
                {
                    continue;
                }

                if (skillItemInfo.aBtn != null) skillItemInfo.aBtn.gameObject.SetActive(true);
                skillItemInfo.nSkillID = skill.DatSkill.id;


                if (skillItemInfo.aBtn != null)
                {
                    UIEventListener listener = UIEventListener.Get(skillItemInfo.aBtn.gameObject);
                    listener.onClick = UseCarSkill;
                }

                if (skillItemInfo.aIcon != null)
                {
                    SetIcon(skillItemInfo.aIcon, ltCarSkill[i].DatSkill.icon, null);
                }
                if (skillItemInfo.aCDIcon != null)
                {
                    SetIcon(skillItemInfo.aCDIcon, ltCarSkill[i].DatSkill.icon, null);
                }

                //技能CD
                if (skillItemInfo.aCDIcon != null && skill.DatSkill.cdtime.ToFloat(0f, m_iUiLogic.SkillMechanism.GetSkillExpEnv(skill.DatSkill.id)) > 0)
                {
                    // The cooldown display is set up only when the skill's cdtime, evaluated in
                    // the skill's environment, is above zero.
                    if (skill.IsCooling())
                    {
                        skillItemInfo.aCDIcon.gameObject.SetActive(true);
                        float cdTime = skill.CDFinishTime - CTools.TickCount();
                        // Worked example: cdtime 5 with 2500 remaining gives 2500 / 5 / 1000 = 0.5
                        // fill and the label "2.5". RefreshCD instead divides by CDNeedTime.
                        var rate = cdTime / skill.DatSkill.cdtime.ToFloat() / 1000.0f;
                        if (skillItemInfo.aCDTime != null)
                            skillItemInfo.aCDTime.text = (cdTime / 1000.0f).ToString("F1");
                        m_ltSkillItemInfo[i].aCDIcon.fillAmount = rate;
                        // The span passed is the remaining time divided by 1000, plus one.
                        // RefreshCD itself stops every callback keyed on the skill once the
                        // remaining time reaches zero.
                        TimeCallBack.BeginForParamCallBack(skill, (skill.CDFinishTime - CTools.TickCount()) / 1000 + 1, m_ltSkillItemInfo[i], RefreshCD);
                    }
                    else
                    {
                        skillItemInfo.aCDIcon.gameObject.SetActive(false);
                        if (skillItemInfo.aCDTime != null)
                        {
                            skillItemInfo.aCDTime.gameObject.SetActive(false);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Timer callback: iTarget is the skill and param is its slot, as passed by Setup or
        /// RefreshSkillCD. Each call recomputes the remaining time from CDFinishTime and the
        /// current tick count, so missed ticks do not make the display drift.
        /// </summary>
        void RefreshCD(object iTarget, object param)
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            var skill = (CSkillBase)iTarget;
            var itemInfo = (CSkillItemInfo)param;
            float cdTime = skill.CDFinishTime - CTools.TickCount();
            // Once the cooldown is over, the label and mask are hidden and the timer is stopped,
            // so the skill reads as ready.
            if (cdTime <= 0)
            {
                TimeCallBack.StopAllSelf(iTarget);
                if (itemInfo.aCDTime != null)
                {
                    itemInfo.aCDTime.gameObject.SetActive(false);
                }
                itemInfo.aCDIcon.gameObject.SetActive(false);
                cdTime = 0;
                TimeCallBack.StopAllSelf(iTarget);
                return;
            }
            if(itemInfo.aCDIcon!=null)
            {
                itemInfo.aCDIcon.gameObject.SetActive(true);
                // For example, 1500 remaining out of a CDNeedTime of 3000 gives a mask fill of
                // 0.5.
                float rate = cdTime / skill.CDNeedTime;
                itemInfo.aCDIcon.fillAmount = rate;
            }
            if (itemInfo.aCDTime != null)
            {
                itemInfo.aCDTime.gameObject.SetActive(true);
                itemInfo.aCDTime.text = (cdTime / 1000.0f).ToString("F1");
            }
        }

        /// <summary>
        /// Called when a skill's cooldown state changes. Every slot whose stored id matches is
        /// redrawn from the skill held by the car's CSelfSkillMechanism, and if the skill is
        /// cooling the same timer callback as in Setup is started.
        /// </summary>
        public void RefreshSkillCD(int nSKillId)
        {
            for (int i = 0; i < m_ltSkillItemInfo.Count; i++)
            {
                CSkillItemInfo skillItemInfo = m_ltSkillItemInfo[i];
                if (skillItemInfo == null)
                {
                    continue;
                }
                if (skillItemInfo.nSkillID != nSKillId)
                {
                    continue;
                }

                // The cast assumes the car's MechSkill is a CSelfSkillMechanism.
                RENLABEX.Game.CSelfSkillMechanism mech = (RENLABEX.Game.CSelfSkillMechanism)m_aCarSprite.MechSkill;
                RENLABEX.Game.CSkillBase skill = mech.GetSkill(nSKillId);
                if (skill.IsCooling())
                {
                    skillItemInfo.aCDIcon.gameObject.SetActive(true);
                    if (skillItemInfo.aCDTime != null)
                    {
                        skillItemInfo.aCDTime.gameObject.SetActive(true);
                    }
                    float cdTime = skill.CDFinishTime - CTools.TickCount();
                    float rate = cdTime / skill.CDNeedTime;
                    if (skillItemInfo.aCDTime != null)
                    {
                        skillItemInfo.aCDTime.text = (cdTime / 1000.0f).ToString("F1");
                    }
                    skillItemInfo.aCDIcon.fillAmount = rate;
                    TimeCallBack.BeginForParamCallBack(skill, (skill.CDFinishTime - CTools.TickCount()) / 1000 + 1, m_ltSkillItemInfo[i], RefreshCD);
                }
                else
                {
                    skillItemInfo.aCDIcon.gameObject.SetActive(false);
                    if (skillItemInfo.aCDTime != null)
                    {
                        skillItemInfo.aCDTime.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Click handler that Setup attaches to each shown button. It maps the clicked GameObject
        /// back to its slot, and the first slot whose button matches wins.
        /// </summary>
        void UseCarSkill(GameObject aSender)
        {
            if (m_iUiLogic == null || m_iUiLogic.SelfSprite == null)
            {
                return;
            }

            CSkillItemInfo itemInfo = null;
            for (int i = 0; i < m_ltSkillItemInfo.Count; i++)
            {
                if (m_ltSkillItemInfo[i].aBtn.gameObject == aSender)
                {
                    itemInfo = m_ltSkillItemInfo[i];
                    break;
                }
            }
            if (itemInfo == null)
            {
                return;
            }

            // Sends the id that Setup stored for this slot, not a list index, so the window logic
            // receives the skill's data id.
            m_iUiLogic.UseCarSkill(itemInfo.nSkillID);
        }

    }
}
