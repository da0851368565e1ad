/*
 * Backs the main skill bar with two lists, basic attacks and usable skills, taking the externally
 * carried skills in place of the role's own whenever any exist. The lists are rebuilt each time
 * the role's skill info raises its update event, and EventUseSkillUpdate is then raised so views
 * can redraw. The class also forwards the static on/off-car event, casts skills through the
 * player's own sprite and records newly unlocked skills. Open subscribes to the car, skill and
 * scene-entry events, and Close removes them and drops the lists.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using message;
using UnityEngine;
using RENLABEX.Data;


namespace RENLABEX.Ui
{
    public class UiMainSkillLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Both prefabs are registered in Open: the window loads as a UI resource and the animation
        /// prefab as a panel.
        /// </summary>
        public const string const_StrMainSkillWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MainSkillWindow/ui_MainSkillWindow.prefab";
        public const string const_StrNewSkillAnimator = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NewSkillWindow/NewSkillWindow_tuowei.prefab";

        public delegate void DelegateShowOrHide(ShowOrHideLogicType type, bool key);
        public enum ShowOrHideLogicType
        {
            enFunctiontableWindowLogic,
            enOperaBtnLogic,
            enTeaching,
            IN_PLAY_OR_REBORN,
            DIALOG_ING,
            Hide_Deadth,
        }

        // 车上发生变化
        public delegate void DelegateCarInfoChange(bool bIsTure);
        // 技能特效
        public delegate void DelegateSkillEffect(int EffectID);
        // 技能buff改变
        public delegate void DelegateBuffEffect(int BuffID, float time, E_BuffUpdateType BuffUpdateType);
        // 隐藏
        public delegate void DelegateHide(bool key);
        // newSkill Animator
        public delegate void DelegateNewSkillAnimator(SkillUpdateInfo SkillInfo, SkillPositionInfo newSkillPositionInfo);

        public delegate void DelegateRoleSkillUpdate();

        /// <summary>
        /// EventCarInfoChange is raised from OnCarPassengerChange, which passes on the flag from
        /// the static car event.
        /// </summary>
        public DelegateCarInfoChange EventCarInfoChange;
        public DelegateSkillEffect EventSkillEffect;
        public DelegateSkillEffect EventPuGongEffect;
        public DelegateBuffEffect EventBuffEffect;

        public DelegateHide EventHide;
        public DelegateShowOrHide EvtShowOrHide;
        public DelegateNewSkillAnimator EventNewSkillAnimator;


        /// <summary>
        /// 技能发生变化 -- 热点、图标显示状态
        /// </summary>
        public DelegateRoleSkillUpdate EventUseSkillUpdate;
        
        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// Walks the module, the world and the own sprite, and yields null at the first missing
        /// link, so callers must handle null before the player's own sprite exists.
        /// </summary>
        public CSkillMechanism SkillMechanism
        {
            get
            {
                if (this.m_iMoudlePlay != null
                    && this.m_iMoudlePlay.World != null
                    && this.m_iMoudlePlay.World.Self != null)
                    return this.m_iMoudlePlay.World.Self.MechSkill;
                return null;
            }
        }

        public CPlayerSelfSprite SelfSprite
        {
            get
            {
                if (this.m_iMoudlePlay != null
                    && this.m_iMoudlePlay.World != null)
                    return this.m_iMoudlePlay.World.Self;
                return null;
            }
        }

        /// <summary>
        /// Both lists are created in Open, refilled by RefreshSkill and set to null in Close, so
        /// they are null while the window is closed.
        /// </summary>
        private List<CSkillBase> m_ltRealNormalSkill;

        private List<CSkillBase> m_ltRealUseSkill;
        

        public UiMainSkillLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public List<CSkillBase> RealNormalSkill
        {
            get
            {
                return m_ltRealNormalSkill;
            }
        }

        public List<CSkillBase> RealUseSkill
        {
            get
            {
                return m_ltRealUseSkill;
            }
        }

        public void SyncToServer()
        {

        }

        public override void Open()
        {
            // Closing first removes the handlers added below, so reopening a showing window
            // doesn't subscribe them twice and RefreshSkill doesn't run twice per update.
            if (IsShowing)
            {
                Close();
            }

            // The lists must exist before RefreshSkill runs below, because it clears and fills
            // them.
            m_ltRealNormalSkill = new List<CSkillBase>();
            m_ltRealUseSkill = new List<CSkillBase>();

            // The car event is static, so this subscription keeps this instance reachable until
            // Close removes it.
            CCarSprite.EventSelfOnOrOffCar += OnCarPassengerChange;

            AddNeedResources(const_StrMainSkillWindowPath, TUiResourceType.EUi, false);
            AddNeedResources(const_StrNewSkillAnimator, TUiResourceType.EPanel, false);


            // Open and Close read RoleInfo.SkillInfo and World without checks, so both must be set
            // before either is called.
            m_iMoudlePlay.RoleInfo.SkillInfo.EventUseSkillUpdate += RefreshSkill;
            m_iMoudlePlay.World.EventSelfEnterScene += new CWorldPlay.DelegateSelfEnterScene(OnSelfEnterScene);

            // Fills the lists once now instead of waiting for the first update event.
            RefreshSkill();

            base.Open();
        }

        /// <summary>
        /// 数据刷新
        /// </summary>
        private void RefreshSkill()
        {
            // When role or skill info is missing, this returns without touching the lists or
            // raising EventUseSkillUpdate, so the view keeps what it last showed.
            if (this.m_iMoudlePlay.RoleInfo == null
                || this.m_iMoudlePlay.RoleInfo.SkillInfo == null)
            {
                return;
            }


            //// 设置全部技能
            CSkillInfo skillInfo = this.m_iMoudlePlay.RoleInfo.SkillInfo;

            //// 设置普攻技能，优先显示承载技能
            m_ltRealNormalSkill.Clear();
            m_ltRealUseSkill.Clear();
            // External basic attacks replace the role's own entirely rather than being merged.
            // With 2 external and 3 own, the list holds only the 2 external; with 0 external it
            // holds all 3 own. If either source is null this block is skipped and the list stays
            // empty.
            if (this.m_ltRealNormalSkill != null
                && skillInfo.ExternalNormalSkill != null
                && skillInfo.NormalSkillList != null)
            {
                int nMechNormalSkillCount = skillInfo.ExternalNormalSkill.Count;
                int nOldNormalSkillCount = skillInfo.NormalSkillList.Count;
                if (nMechNormalSkillCount == 0)
                {
                    for (int i = 0; i < nOldNormalSkillCount; i++)
                    {
                        m_ltRealNormalSkill.Add(skillInfo.NormalSkillList[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < nMechNormalSkillCount; i++)
                    {
                        m_ltRealNormalSkill.Add(skillInfo.ExternalNormalSkill[i]);
                    }
                }
            }

            //// 设置技能，优先显示承载技能
            if (this.m_ltRealUseSkill != null
                && skillInfo.ExternalSkill != null
                && skillInfo.useSkill != null)
            {
                // Usable skills follow the same rule, except that the role's own come from an
                // array and each external entry is unwrapped through its m_aCSkillBase.
                int nMechSkillCount = skillInfo.ExternalSkill.Count;
                int nOldSkillCount = skillInfo.useSkill.Length;
                if (nMechSkillCount == 0)
                {
                    for (int i = 0; i < nOldSkillCount; i++)
                    {
                        m_ltRealUseSkill.Add(skillInfo.useSkill[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < nMechSkillCount; i++)
                    {
                        m_ltRealUseSkill.Add(skillInfo.ExternalSkill[i].m_aCSkillBase);
                    }
                }
            }

            // Raised only after both lists are rebuilt, so handlers see both in their new state.
            if (EventUseSkillUpdate != null)
            {
                EventUseSkillUpdate();
            }
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();

            // Calls the same handler that Open subscribes to EventSelfEnterScene, so it also runs
            // once when loading finishes and not only on the next scene entry.
            OnSelfEnterScene();
        }

        private void OnCarPassengerChange(bool bHost)
        {

            // Passes the static event's flag to the view unchanged.
            if (EventCarInfoChange != null)
                EventCarInfoChange(bHost);
        }

        public override void Close()
        {
            // Removes the three handlers Open added and then drops the lists; after this the skill
            // info no longer calls RefreshSkill.
            m_iMoudlePlay.World.EventSelfEnterScene -= OnSelfEnterScene;
            CCarSprite.EventSelfOnOrOffCar -= OnCarPassengerChange;
            m_iMoudlePlay.RoleInfo.SkillInfo.EventUseSkillUpdate -= RefreshSkill;
            m_ltRealNormalSkill = null;
            m_ltRealUseSkill = null;

            base.Close();
        }

        /// <summary>
        /// 使用某个技能
        /// </summary>
        /// <param name="nSkillID"></param>
        public void UseSkill(int nSkillID)
        {
            // Does nothing when no own sprite exists yet; otherwise the id goes straight to the
            // sprite with the second argument set to true.
            if (this.SelfSprite != null)
            {
                this.SelfSprite.UseSkill(nSkillID, true);
            }
        }

        public void StartNewSkillAnimator(SkillUpdateInfo skillInfo, SkillPositionInfo newSkillPositionInfo)
        {
            // Only hands the data to the view; the stored skill info is left unchanged.
            if (EventNewSkillAnimator != null)
            {
                EventNewSkillAnimator(skillInfo, newSkillPositionInfo);   
            }
        }

        /// <summary>
        /// 打开技能解锁
        /// </summary>
        /// <param name="skillInfo"></param>
        public void OpenNewSkill(SkillUpdateInfo skillInfo, SkillPositionInfo aSkillPositionInfo)
        {
            // Writes the unlocked skill into the role's skill info under its id, with the given
            // position and 0f, and then signals the red-point logic. The whole step is skipped
            // when role or skill info is missing, and the signal is skipped when that logic or its
            // event is missing.
            if (m_iMoudlePlay.RoleInfo != null && m_iMoudlePlay.RoleInfo.SkillInfo != null)
            {
                m_iMoudlePlay.RoleInfo.SkillInfo.UpdateOneSkillInfo(skillInfo.id, skillInfo, aSkillPositionInfo, 0f);

                if (m_iMoudlePlay.LogicRedPoint != null && m_iMoudlePlay.LogicRedPoint.EventSkillRedPoint != null)
                {
                    m_iMoudlePlay.LogicRedPoint.EventSkillRedPoint();
                }
            }
        }

        // 重写：设置自己的GUI分组类型，因为在普通模式和小游戏模式中显示方式不同
        public override int GetUIGroup()
        {
            // The bitwise OR adds flag value 4 and keeps every group bit the base class reports.
            return 4 | base.GetUIGroup();
        }
    }
}
