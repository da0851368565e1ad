/*
 * Shows the currently targeted sprite in a head panel: icon, name, level, HP, energy and shield
 * bars, and a list of the target's random buffs and skills. SetData binds the panel to a target.
 * It moves the property-change callbacks from the previous target to the new one, fills the static
 * info by sprite type, and then calls the three bar refreshers once. After that, property
 * callbacks and the PK-state events keep the bars and the enemy red colouring current. Boss
 * monsters get a multi-pipe HP display: BossHpChange records target pipe and remainder values, and
 * Update moves cached copies toward them to drain the middle bar gradually. Release unhooks the
 * callbacks and returns the pooled buff and skill panels.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 头像面板（横版）
    /// </summary>
    public class UiMainWndAimInfoPanel : NGUIPanelBase
    {
        [Header("玩家头像")]
        public UISprite    m_aAimHeadIcon = null;
        [Header("正常血条")]
        public UISprite    m_aAimHpBar = null;
		/// <summary>
		/// Alternative HP bar shown instead of m_aAimHpBar when the target is an enemy player;
		/// SetData and SpriteUpdatePKState pick between the two by pointing HP_Bar at one of them.
		/// </summary>
		[Header("杀戮PK红血条")]
		public UISprite    m_aAimHpRedBar = null;

		public UILabel     m_aAimLabelName = null;
        public UISprite    m_aAimEnergyBar = null;
        public UITable     m_aAinTabel = null;
        /// <summary>
        /// Scaled horizontally to the energy ratio and used as the parent of a UI effect that is
        /// loaded while the ratio is positive and removed in Release.
        /// </summary>
        public GameObject  m_objAimEnergyEmpty = null;
        /// <summary>
        /// Fill is the guard value divided by the larger of max HP and max guard, so guard and HP
        /// share one scale.
        /// </summary>
        public UISprite    m_aSpriteShield=null;
        /// <summary>
        /// Parent table for the pooled passive panels; buff and skill entries are both created
        /// under it and laid out together.
        /// </summary>
        public UITable     m_aTableAimPassive = null;

        [Header("显示等级")]
        public UILabel     m_aAimLabelLevel = null;
        [Header("显示等级背景")]
        public GameObject m_aLvObjNormal = null;
        [Header("巅峰等级背景")]
        public GameObject m_aLvObjPeak = null;
        [SerializeField]
        [Header("玩家可点击")]
        private GameObject m_ClickObj = null;
        [SerializeField]
        [Header("玩家头衔图标")]
        private UISprite m_aSpriteHonor = null;

        /// <summary>
        /// Whichever HP sprite is currently in use, either the normal bar or the red PK bar. Every
        /// HP fill and colour write goes through this reference, so switching it changes which bar
        /// is drawn.
        /// </summary>
        public UISprite HP_Bar = null;

        

        //被动
        private MemoryPool<UiMonsterPassivePanel> m_MonsterPassivePools = null;
        /// <summary>
        /// Panels currently taken from the pool for the target's buffs; returned to the pool at the
        /// start of every SetData and in Release.
        /// </summary>
        private List<UiMonsterPassivePanel> m_ltPassivePanel = new List<UiMonsterPassivePanel>();
        /// <summary>
        /// Same as the buff list, but for the target's random skills; kept separate so each list is
        /// filled from its own template list.
        /// </summary>
        private List<UiMonsterPassivePanel> m_ltSkillPanel = new List<UiMonsterPassivePanel>();
        /// <summary>
        /// Decides which energy effect id OnAimEnergyChange uses; it starts at Boss until SetData
        /// supplies the real type.
        /// </summary>
        private MonsterData.EType m_eBossType = MonsterData.EType.MonsterTypeBoss;
        /// <summary>
        /// Passed by reference to both LoadUiEffect and RemoveUiEffect, so the two calls share one
        /// flag for the effect on m_objAimEnergyEmpty.
        /// </summary>
        private bool AimEnergyEmptyKey = false;
        /// <summary>
        /// Effect id last chosen by OnAimEnergyChange; Release removes the effect only when this is
        /// non-zero.
        /// </summary>
        private int id;
        /// <summary>
        /// Current target. All property callbacks are registered on its MechPropertyFight, so it
        /// must be set before they are added and unhooked before it is replaced or cleared.
        /// </summary>
        private CSprite m_aAim = null;

        //Boss混沌海血条
        [Header("新增挂点")]
        [SerializeField]
        [Header("Boss中间层血条")]
        public UISprite m_aHpBar02 = null;
        [SerializeField]
        [Header("Boss最底层血条")]
        public UISprite m_aHpBar03 = null;
        [SerializeField]
        [Header("Boss血条比例")]
        public UILabel m_aHpBarRatio = null;
        [SerializeField]
        [Header("Boss剩余血条数量")]
        public UILabel m_aHpBarResidueNum = null;
        [SerializeField]
        [Header("Boss血条震动动画")]
        public TweenScale m_aHpBarTween = null;


		/// <summary>
		/// Main window logic cached once in Init; the enemy checks and the PK event subscriptions
		/// go through it.
		/// </summary>
		private UiMainWndLogic mUiLogic=null;
        public override void Init()
        {
            base.Init();
            // The cast yields null if the owning logic is a different type, and SetData then skips
            // its enemy colouring and event hookup.
            mUiLogic = this.UiLogic as UiMainWndLogic;
        }

        /// <summary>
        /// Handler for the world's organ-name event, subscribed only when the target is an Organ.
        /// The event is raised for any organ, so the name label changes only when the sprite id
        /// matches the current target.
        /// </summary>
        void OnUpdateOrganName(CSprite _Sprite)
        {
            if(m_aAimLabelName != null)
            {
                if (_Sprite != null)
                {
                    if(_Sprite.SpriteId == m_aAim.SpriteId)
                    {
                        m_aAimLabelName.text = _Sprite.GetHeadInfoName();
                    }                       
                }
            }
        }

        /// <summary>
        /// Undoes what SetData set up. The property callbacks are removed from m_aAim before it is
        /// cleared, and the pooled panels are handed back before the pool itself is released and
        /// its host panel removed.
        /// </summary>
        public override void Release()
        {
            if(this.UiLogic != null)
            {
                // The same SpriteUpdatePKState handler was added to both fight events, so it is
                // removed from both.
                CGameMaster.Instance.MoudlePlay.World.EventUpdateOrganName -= this.OnUpdateOrganName;
                CGameMaster.Instance.MoudlePlay.FightLogic.EventSpriteUpdatePKState -= this.SpriteUpdatePKState;
                CGameMaster.Instance.MoudlePlay.FightLogic.EventAimSpriteUpdate -= this.SpriteUpdatePKState;

                m_aAim.MechPropertyFight.DelPropertyFightChangeCB( CPropertyFightMechanism.TPropertyType.HpCur, OnAimHpChange );
                m_aAim.MechPropertyFight.DelPropertyFightChangeCB( CPropertyFightMechanism.TPropertyType.hpMax, OnAimHpChange );
                m_aAim.MechPropertyFight.DelPropertyFightChangeCB( CPropertyFightMechanism.TPropertyType.eMax, OnAimEnergyChange );
                m_aAim.MechPropertyFight.DelPropertyFightChangeCB( CPropertyFightMechanism.TPropertyType.ePer, OnAimEnergyChange );

                m_aAim.MechPropertyFight.DelPropertyFightChangeCB( CPropertyFightMechanism.TPropertyType.iGuard, OnAimShieldChange );
                m_aAim.MechPropertyFight.DelPropertyFightChangeCB( CPropertyFightMechanism.TPropertyType.MaxiGuard, OnAimShieldChange );

                m_aAim = null;

                // Panels go back into the pool first, so ReleaseMonsterPassivePool can dispose all
                // of them through its release callback.
                ToolsForUI.ClearPanelListPools<UiMonsterPassivePanel>(m_MonsterPassivePools, m_ltPassivePanel);
                ToolsForUI.ClearPanelListPools<UiMonsterPassivePanel>(m_MonsterPassivePools, m_ltSkillPanel);

                this.ReleaseMonsterPassivePool();
                this.UiLogic.RemovePanel(this.gameObject);

            }
           
            // Runs whether or not UiLogic is set, so the energy-empty effect is removed even when
            // the rest of the teardown is skipped.
            if(null != m_objAimEnergyEmpty)
            {
                if(0 != id)
                    RemoveUiEffect(id, m_objAimEnergyEmpty.transform, ref AimEnergyEmptyKey);
            }          

            //每次释放时把记录的满管个数置为0
            lastBloodBarNum = 0;

            base.Release();
        }

        /// <summary>
        /// Creates the pool lazily on first use and hooks its create and release callbacks, so
        /// pooled panels are built from the prefab and removed through UiLogic.
        /// </summary>
        protected MemoryPool<UiMonsterPassivePanel> MonsterPassivePools
        {
            get
            {
                if (m_MonsterPassivePools == null)
                {
                    m_MonsterPassivePools = new MemoryPool<UiMonsterPassivePanel>(5, 1.5f, 64, false);
                    m_MonsterPassivePools.OnInitializationItem += this.OnCreateMonsterPassivePanel;
                    m_MonsterPassivePools.OnReleaseItem += this.OnReleaseMonsterPassivePanel;
                }
                return m_MonsterPassivePools;
            }
        }

        Transform OnCreateMonsterPassivePanel()
        {
            // New pool items are instantiated from the passive prefab directly under the passive
            // table.
            GameObject p = this.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/Mainwindow_MonsterPassiveModel.prefab", m_aTableAimPassive.transform);
            return p.transform;
        }

        void OnReleaseMonsterPassivePanel(UiMonsterPassivePanel monster)
        {
            // Called by the pool when it discards an item; the panel's GameObject is removed
            // through the owning UI logic.
            this.UiLogic.RemovePanel(monster.gameObject);
        }

        /// <summary>
        /// Releases every pooled item, then unhooks the callbacks and clears the field so the
        /// property getter builds a fresh pool next time.
        /// </summary>
        void ReleaseMonsterPassivePool()
        {
            if (m_MonsterPassivePools != null)
            {
                m_MonsterPassivePools.Release(null);
                m_MonsterPassivePools.OnInitializationItem -= this.OnCreateMonsterPassivePanel;
                m_MonsterPassivePools.OnReleaseItem -= this.OnReleaseMonsterPassivePanel;
                m_MonsterPassivePools = null;
            }
        }

        /// <summary>
        /// Binds the panel to aAim and redraws everything. Calling it again with the same target
        /// leaves the callbacks as they are; a different target has its callbacks moved over. The
        /// buff and skill lists are rebuilt on every call.
        /// </summary>
        public void SetData(CSprite aAim,MonsterData.EType eBossType)
        {
            // Stored before anything else because OnAimEnergyChange, called at the end, reads it
            // to pick the effect id.
            m_eBossType = eBossType;

            if (m_ClickObj != null)
            {
                // Assigning onClick replaces the handler instead of adding one, so repeated
                // SetData calls do not stack clicks.
                UIEventListener.Get(m_ClickObj).onClick = this.ClickPlayerInfo;
            }

            if (m_aAimHpBar != null)
            {
                // Both HP sprites are hidden and HP_Bar falls back to the normal bar. The later
                // branches may switch it to the red bar, and the final OnAimHpChange shows only
                // the chosen one.
                ToolsForUI.FastSetActive(m_aAimHpBar, false);
            }

            if (m_aAimHpRedBar != null)
            {
                ToolsForUI.FastSetActive(m_aAimHpRedBar, false);
            }

            HP_Bar = m_aAimHpBar;

            //副本1内怪物头像不显示
            if (CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.iId == 32000011 && CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.isFinghting == true)
            {
                // Only the panel's visibility depends on this test; the rest of SetData still
                // runs, so the data is filled in even while the panel is hidden.
                this.gameObject.SetActive(false);
            }
            else
            {
                this.gameObject.SetActive(true);
            }
               

            if (m_aTableAimPassive)
            {
                ToolsForUI.FastSetActive(m_aTableAimPassive, true);
            }


            // First binding: the target is stored and its callbacks are added. The organ-name
            // event is hooked only here, for Organ targets.
            if (m_aAim == null)
            {
                m_aAim = aAim;
				if (m_aAim != null && m_aAim.SpriteType==CSprite.ESpriteType.Organ)
                {
                    CGameMaster.Instance.MoudlePlay.World.EventUpdateOrganName += OnUpdateOrganName;
                }
                m_aAim.MechPropertyFight.AddPropertyFightChangeCB( CPropertyFightMechanism.TPropertyType.HpCur, OnAimHpChange );
                m_aAim.MechPropertyFight.AddPropertyFightChangeCB( CPropertyFightMechanism.TPropertyType.hpMax, OnAimHpChange );
                m_aAim.MechPropertyFight.AddPropertyFightChangeCB( CPropertyFightMechanism.TPropertyType.eMax, OnAimEnergyChange );
                m_aAim.MechPropertyFight.AddPropertyFightChangeCB( CPropertyFightMechanism.TPropertyType.ePer, OnAimEnergyChange );

                m_aAim.MechPropertyFight.AddPropertyFightChangeCB( CPropertyFightMechanism.TPropertyType.iGuard, OnAimShieldChange );
                m_aAim.MechPropertyFight.AddPropertyFightChangeCB( CPropertyFightMechanism.TPropertyType.MaxiGuard, OnAimShieldChange );
            }
            else if(m_aAim != aAim)
            {
                // The old target's callbacks are removed before switching, otherwise its property
                // changes would keep redrawing this panel's bars.
                m_aAim.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.HpCur, OnAimHpChange);
                m_aAim.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.hpMax, OnAimHpChange);
                m_aAim.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.eMax, OnAimEnergyChange);
                m_aAim.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.ePer, OnAimEnergyChange);

                m_aAim.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.iGuard, OnAimShieldChange);
                m_aAim.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.MaxiGuard, OnAimShieldChange);
                m_aAim = aAim;
                m_aAim.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.HpCur, OnAimHpChange);
                m_aAim.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.hpMax, OnAimHpChange);
                m_aAim.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.eMax, OnAimEnergyChange);
                m_aAim.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.ePer, OnAimEnergyChange);

                m_aAim.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.iGuard, OnAimShieldChange);
                m_aAim.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.MaxiGuard, OnAimShieldChange);
            }

            string szHeadIcon = string.Empty;
            string szLevelText = string.Empty;

            // The previous target's buff and skill panels are returned before the new lists are
            // built, so entries never accumulate across targets.
            ToolsForUI.ClearPanelListPools<UiMonsterPassivePanel>(m_MonsterPassivePools, m_ltPassivePanel);
            ToolsForUI.ClearPanelListPools<UiMonsterPassivePanel>(m_MonsterPassivePools, m_ltSkillPanel);

            // Monster, Npc and Organ targets are all read as CMonsterSprite here, which gives them
            // head, level and passive lists from monster data.
            if (m_aAim.SpriteType == CSprite.ESpriteType.Monster || m_aAim.SpriteType == CSprite.ESpriteType.Npc || m_aAim.SpriteType==CSprite.ESpriteType.Organ)
            {
                CMonsterSprite aMonster = m_aAim as CMonsterSprite;
                if (aMonster == null)
                {
                    // A target of these types that is not a CMonsterSprite ends SetData here, so
                    // the icon, labels, honor sprite and bars are not refreshed.
                    return;
                }

                if (aMonster.RoleHead != null)
                {
                    szHeadIcon = aMonster.RoleHead;
                }
                if (m_aLvObjNormal != null)
                {
                    // Exactly one of the normal and peak level backgrounds is shown, split at the
                    // configured player max level.
                    m_aLvObjNormal.SetActive(aMonster.Level < GameConfigData.Get().player_max_level);
                }
                if (m_aLvObjPeak != null)
                {
                    m_aLvObjPeak.SetActive(aMonster.Level >= GameConfigData.Get().player_max_level);
                }

                UiMainWndLogic mWndLogic = this.UiLogic as UiMainWndLogic;
                //竞技场特殊处理等级
                if (CGameMaster.Instance.MoudlePlay.LogicCrossBattle.IsInCrossBattle && aMonster.DataMonster != null 
                    && aMonster.DataMonster.eLevel == MonsterData.EType.MonsterTypeBoss)
                {
                    // In a cross battle, boss levels are hidden as a red question mark, using NGUI
                    // colour markup.
                    szLevelText = "[FF0000]?[-]";
                }
                else
                {
                    // Level text is computed relative to the local player's level and peak level
                    // instead of being shown raw.
                    szLevelText = CommonLogicDesigner.MathchingMonsterLevel(aMonster.Level, mWndLogic.MoudlePlay.World.Self.Level, mWndLogic.MoudlePlay.World.Self.PeakLevel, mWndLogic.MoudlePlay);
                }

                if (m_aTableAimPassive)
                {
                    if (null != aMonster.RandomBuffIdList)
                    {
                        List<BuffTemplate> ltRandomBuff = new List<BuffTemplate>();

                        // A buff is listed only if its data exists, it is not hidden (nIsHide of
                        // 1), and its localized name is neither empty nor the literal "-1".
                        for (int i = 0; i < aMonster.RandomBuffIdList.Count; i++)
                        {
                            CBuffData buffData = aMonster.GetBuffData(aMonster.RandomBuffIdList[i]);
                            if (buffData == null)
                                continue;

                            //考虑到一些隐藏buff的情况
                            if (1 == buffData.nIsHide)
                                continue;

                            if (buffData.Template.namei18nByLanguage == string.Empty || buffData.Template.namei18nByLanguage == "-1")
                            {
                                continue;
                            }

                            ltRandomBuff.Add(buffData.Template);
                        }

                        // Fills each pooled panel with the name at the same index in the filtered
                        // buff list, so the count given to AddPanelListPools must equal that
                        // list's size.
                        NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiMonsterPassivePanel> OnUpdatePanel = delegate(UiMonsterPassivePanel aPanel, int nIndex)
                            {
                                if (null == aPanel)
                                {
                                    return;
                                }
                                aPanel.transform.parent = m_aTableAimPassive.transform;
                                BuffTemplate tempData = ltRandomBuff[nIndex];
                                if (tempData != null)
                                {
                                    aPanel.SetContent(tempData.namei18nByLanguage);
                                }
                            };

                        // Uses the lazy pool property, so the pool is created on the first target
                        // that has buffs.
                        ToolsForUI.AddPanelListPools<UiMonsterPassivePanel>(MonsterPassivePools, m_ltPassivePanel, UiLogic, ltRandomBuff.Count, OnUpdatePanel);
                    }

                    if (null != aMonster.RandomSkillIdList)
                    {
                        List<SkillTemplate> ltRandomSkill = new List<SkillTemplate>();


                        for (int i = 0; i < aMonster.RandomSkillIdList.Count; i++)
                        {
                            SkillTemplate skillTemp = null;
                            // Skill ids with no template are skipped, as are names that are empty
                            // or "-1", in the same way as the buffs.
                            SkillTemplate.Dict.TryGetValue(aMonster.RandomSkillIdList[i], out skillTemp);
                            if (skillTemp == null)
                                continue;

                            if (skillTemp.namei18nByLanguage == string.Empty || skillTemp.namei18nByLanguage == "-1")
                            {
                                continue;
                            }

                            ltRandomSkill.Add(skillTemp);
                        }


                        NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiMonsterPassivePanel> OnUpdatePanel = delegate(UiMonsterPassivePanel aPanel, int nIndex)
                        {
                            if (null == aPanel)
                            {
                                return;
                            }
                            aPanel.transform.parent = m_aTableAimPassive.transform;
                            SkillTemplate skillTemp = ltRandomSkill[nIndex];
                            if (skillTemp != null)
                            {
                                aPanel.SetContent(skillTemp.namei18nByLanguage);
                            }
                        };

                        // Skill panels go into their own list but share the same pool and table as
                        // the buff panels.
                        ToolsForUI.AddPanelListPools<UiMonsterPassivePanel>(MonsterPassivePools, m_ltSkillPanel, UiLogic,ltRandomSkill.Count, OnUpdatePanel);
                    }

                    // A single layout pass runs after both lists are filled, so buffs and skills
                    // appear in one table.
                    m_aTableAimPassive.Reposition();
                }

            }
            else if (m_aAim.SpriteType == CSprite.ESpriteType.PlayerOther || m_aAim.SpriteType == CSprite.ESpriteType.PlayerRobot)
            {
                COtherPlayerSprite other = (COtherPlayerSprite)m_aAim;
                if (other.DataRoleBase != null)
                {
                    szHeadIcon = other.DataRoleBase.GetHeadIconBySex(other.Sex);
                }

                if (mUiLogic != null)
                {
                    // Enemy players get the red HP bar; the name is coloured later in this method.
                    if (bOtherPlayerEmenry(mUiLogic.MoudlePlay.World.Self, other))
                    {
                        HP_Bar = m_aAimHpRedBar;
                    }

                    // Each handler is removed before it is added, so repeated SetData calls leave
                    // exactly one subscription per event.
                    mUiLogic.MoudlePlay.FightLogic.EventSpriteUpdatePKState -= new CLogicFight.DelegateSpriteUpdatePKState(this.SpriteUpdatePKState);
                    mUiLogic.MoudlePlay.FightLogic.EventSpriteUpdatePKState += new CLogicFight.DelegateSpriteUpdatePKState(this.SpriteUpdatePKState);

                    mUiLogic.MoudlePlay.FightLogic.EventAimSpriteUpdate -= new CLogicFight.DelegateSpriteUpdatePKState(this.SpriteUpdatePKState);
                    mUiLogic.MoudlePlay.FightLogic.EventAimSpriteUpdate += new CLogicFight.DelegateSpriteUpdatePKState(this.SpriteUpdatePKState);
                }

                int nLevel = 0;
                bool bPeakLevel = false;

                // Robots in an expedition use the other-player level rule with their peak level;
                // elsewhere they use the robot level rule.
                if (m_aAim.SpriteType == CSprite.ESpriteType.PlayerRobot)
                {
                    //远征中的机器人需要独立出来
                    if (CGameMaster.Instance.MoudlePlay.LogicExpedition.IsInExpedition)
                    {
                        bPeakLevel = CommonLogicDesigner.GetOtherPlayerLevel(other.Level, other.PeakLevel, ref nLevel);
                    }
                    else
                    {
                        bPeakLevel = CommonLogicDesigner.MathchingRobotLevel(other.Level, ref nLevel);
                    }
                }
                else
                {
                     bPeakLevel = CommonLogicDesigner.GetOtherPlayerLevel(other.Level, other.PeakLevel, ref nLevel);
                }

                // A peak level shows the peak background and a red number; otherwise the plain
                // number is shown and the peak background is hidden.
                if (bPeakLevel)
                {
                    CommonDesigner.SetObjectVisable(m_aLvObjPeak, true);
                    szLevelText = string.Format("[FF0000]{0}[-]", nLevel);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_aLvObjPeak, false);
                    szLevelText = nLevel.ToString();
                }
                
            }
            else if (m_aAim.SpriteType == CSprite.ESpriteType.Npc)
            {
                int nLevel = 0;
                bool bPeakLevel = false;

                CNpcSprite aNpc = m_aAim as CNpcSprite;
                if (aNpc != null)
                {
                    bPeakLevel = CommonLogicDesigner.GetOtherPlayerLevel(aNpc.Level, aNpc.TemplateData.npc_peak_level, ref nLevel);
                    if (bPeakLevel)
                    {
                        CommonDesigner.SetObjectVisable(m_aLvObjPeak, true);
                        szLevelText = string.Format("[FF0000]{0}[-]", nLevel);
                    }
                    else
                    {
                        CommonDesigner.SetObjectVisable(m_aLvObjPeak, false);
                        szLevelText = nLevel.ToString();
                    }
                }
            }
            else if (m_aAim.SpriteType == CSprite.ESpriteType.DartCar)
            {
                int nLevel = 0;
                bool bPeakLevel = false;

                CDartCarSprite aDart = m_aAim as CDartCarSprite;
                if (aDart != null)
                {
                    // Dart cars follow the same level rule as other players, using the cart's own
                    // level and peak level.
                    bPeakLevel = CommonLogicDesigner.GetOtherPlayerLevel(aDart.Level, aDart.PeakLevel, ref nLevel);
                    if (bPeakLevel)
                    {
                        CommonDesigner.SetObjectVisable(m_aLvObjPeak, true);
                        szLevelText = string.Format("[FF0000]{0}[-]", nLevel);
                    }
                    else
                    {
                        CommonDesigner.SetObjectVisable(m_aLvObjPeak, false);
                        szLevelText = nLevel.ToString();
                    }
                }
            }

            if (m_aAimHeadIcon != null)
            {
                // Called even when no branch found an icon, in which case the empty string from
                // the start of the method is passed.
                SetIcon(m_aAimHeadIcon, szHeadIcon);
            }

            if (m_aAimLabelLevel != null)
            {
                // Inside the ladder mode, player and robot levels are replaced by a red question
                // mark; other target types keep their computed text.
                if (CGameMaster.Instance.MoudlePlay.LogicLadder.IsInLadder)
                {
                    if (m_aAim.SpriteType == CSprite.ESpriteType.PlayerOther || m_aAim.SpriteType == CSprite.ESpriteType.PlayerRobot)
                    {
                        m_aAimLabelLevel.text = "[FF0000]?[-]";
                    }
                    else
                    {
                        m_aAimLabelLevel.text = szLevelText;
                    }
                }
                else
                {
                    m_aAimLabelLevel.text = szLevelText;
                }
            }

            if (m_aAimLabelName != null)
            {
                // Defaults to the head-info name; enemy players get it wrapped in red markup, and
                // Npc targets show their plain Name instead.
                string  aimName = m_aAim.GetHeadInfoName();
                if (m_aAim.SpriteType == CSprite.ESpriteType.PlayerOther || m_aAim.SpriteType == CSprite.ESpriteType.PlayerRobot)
                {
                    COtherPlayerSprite other = (COtherPlayerSprite)m_aAim;

                    if (mUiLogic != null)
                    {
                        if (bOtherPlayerEmenry(mUiLogic.MoudlePlay.World.Self, other))
                        {
                            aimName = "[ff0000]" + aimName + "[-]";
                        }
                    }

                }
                else if (m_aAim.SpriteType == CSprite.ESpriteType.Npc)
                {
                    aimName = m_aAim.Name;
                }
                
               m_aAimLabelName.text = aimName;
            }

            // 玩家头衔逻辑
            if (m_aSpriteHonor != null)
            {
                // The honor sprite is shown by default. Player sprites then get their icon from
                // honor level and role id, while other targets hide it.
                ToolsForUI.FastSetActive(m_aSpriteHonor, true);
            }

            CPlayerSpriteBase player = aAim as CPlayerSpriteBase;
            if (player != null && player.DataRoleBase != null)
            {
                SetHonorIconByID(m_aSpriteHonor, player.HonorLevel, player.DataRoleBase.iId);
                if (m_aAim.SpriteType == CSprite.ESpriteType.PlayerOther || m_aAim.SpriteType == CSprite.ESpriteType.PlayerRobot)
                {
                    // For other players and robots, the honor stays hidden while the ladder
                    // reports a UI change.
                    ToolsForUI.FastSetActive(m_aSpriteHonor, !CGameMaster.Instance.MoudlePlay.LogicLadder.IsChangeUIInLadder);
                }
            }
            else if (m_aSpriteHonor != null)
            {
                ToolsForUI.FastSetActive(m_aSpriteHonor, false);
            }

            if (m_aAinTabel != null)
            {
                m_aAinTabel.Reposition();
            }

            // Draws all three bars from the target's current properties. Passing an old value of 0
            // also makes OnAimHpChange clear lastBloodBarNum, so binding a boss never plays the
            // pipe-loss tween.
            OnAimHpChange(0, 0);
            OnAimEnergyChange(0, 0);
            OnAimShieldChange( 0, 0 );
        }
        /// <summary>
        /// 目标血量变化
        /// </summary>
        /// <param name="fOld"></param>
        /// <param name="fNew"></param>
        void OnAimHpChange(float fOld, float fNew)
        {
            // Reached both from property callbacks and from direct refresh calls; the bars are
            // always computed from the target's current properties, not from fOld or fNew.
            if (m_aAim == null)
            {
                return;
            }

            if (HP_Bar != null)
            {
                ToolsForUI.FastSetActive(HP_Bar, true);
            }

            float hp = m_aAim.MechPropertyFight[CPropertyFightMechanism.TPropertyType.HpCur];
            float hpMax = m_aAim.MechPropertyFight[CPropertyFightMechanism.TPropertyType.hpMax];

            //跳到第二段时将上面一段的血量计数清0
            if (CTools.GetEquals(fOld,0f))
            {
                // Any call whose old value equals 0, including the (0, 0) refreshes from SetData
                // and SpriteUpdatePKState, clears the pipe history so PlayBloodBarTween sees no
                // previous count.
                lastBloodBarNum = 0;
            }    
            bool blood = false;

            // Only Monster targets whose data level is Boss get the multi-pipe bar; Npc and Organ
            // targets use the single bar even when their data is boss level.
            if (m_aAim.SpriteType == CSprite.ESpriteType.Monster)
            {
                CMonsterSprite TargetMonster = m_aAim as CMonsterSprite;
                if (TargetMonster.DataMonster.eLevel == RENLABEX.Data.MonsterData.EType.MonsterTypeBoss)
                    blood = true;
            }

            if (blood)//混沌海血条UI
            {
                // Shows all boss layers and labels, then lets BossHpChange fill and colour them.
                ToolsForUI.FastSetActive(HP_Bar, true);
                ToolsForUI.FastSetActive(m_aHpBar02, true);
                ToolsForUI.FastSetActive(m_aHpBar03, true);
                ToolsForUI.FastSetActive(m_aHpBarRatio, true);
                ToolsForUI.FastSetActive(m_aHpBarResidueNum, true);
                BossHpChange(hp, hpMax);
            }
            else
            {
                ToolsForUI.FastSetActive(HP_Bar, true);
                // Non-boss targets hide the extra layers and labels so only the single bar
                // remains.
                ToolsForUI.FastSetActive(m_aHpBar02, false);
                ToolsForUI.FastSetActive(m_aHpBar03, false);
                ToolsForUI.FastSetActive(m_aHpBarRatio, false);
                ToolsForUI.FastSetActive(m_aHpBarResidueNum, false);
                // Fill is HP over max HP, e.g. 300 / 1200 = 0.25. With a max of 0 the bar keeps
                // its previous fill.
                if (m_aAimHpBar != null && hpMax > 0)
                {
                    float per = (hp / hpMax);
                    if (HP_Bar != null)
                    {
                        HP_Bar.transform.localScale = Vector3.one;
                        HP_Bar.fillAmount = per;
                    }
                }
            } 
        }
        /// <summary>
        /// 目标持续回复能量变化
        /// </summary>
        /// <param name="fOld"></param>
        /// <param name="fNew"></param>
        void OnAimEnergyChange(float fOld, float fNew)
        {
            if (m_aAim == null)
            {
                return;
            }

            // The ratio is the eMax property divided by the ePer property, e.g. 30 / 120 = 0.25;
            // it is 0 when the divisor equals 0.
            float eper = m_aAim.MechPropertyFight[CPropertyFightMechanism.TPropertyType.eMax];
            float emax = m_aAim.MechPropertyFight[CPropertyFightMechanism.TPropertyType.ePer];


            float per = CTools.GetEquals(emax, 0f) ? 0f : eper / emax;

            // The fill is written only when the divisor is positive; otherwise the bar keeps its
            // previous value.
            if (m_aAimEnergyBar != null && emax > 0)
            {
                m_aAimEnergyBar.transform.localScale = Vector3.one;
                m_aAimEnergyBar.fillAmount = per;
            }

            // Reset on every call and then chosen from m_eBossType: Boss and Elite each have their
            // own effect id, and any other type leaves 0.
            id = 0;
            if (m_eBossType == MonsterData.EType.MonsterTypeBoss)
            {
                id = 91101163;
            }
            if (m_eBossType == MonsterData.EType.MonsterTypeElite)
            {
                id = 91101186;
            }
                

            // 能量为空时特效
            if (null != m_objAimEnergyEmpty)
            {
                // The empty-energy object is stretched to the ratio (negatives clamp to 0). Its
                // effect is loaded only while the ratio is positive, and the object is hidden when
                // it is not.
                m_objAimEnergyEmpty.transform.localScale = new Vector3((per < 0) ? 0 : per, 1, 1);
                if (per > 0)
                    LoadUiEffect(id, m_objAimEnergyEmpty.transform, ref AimEnergyEmptyKey);
                m_objAimEnergyEmpty.SetActive(per>0);
            }
        }

        void OnAimShieldChange( float fOld, float fNew )
        {
            if ( m_aAim == null )
            {
                return;
            }

            float hpBarValue;
            float nShieldMaxValue;
            float maxBarValue;

            // Guard is clamped to max guard and divided by the larger of max HP and max guard.
            // E.g. guard 500, max guard 400, max HP 1000 gives 400 / 1000 = 0.4.
            hpBarValue = m_aAim.MechPropertyFight[CPropertyFightMechanism.TPropertyType.iGuard];
            nShieldMaxValue = m_aAim.MechPropertyFight[CPropertyFightMechanism.TPropertyType.MaxiGuard];
            maxBarValue = m_aAim.MechPropertyFight[CPropertyFightMechanism.TPropertyType.hpMax];
            
            //显示血蓝盾条值最大值判断
            if ( hpBarValue > nShieldMaxValue )
            {
                hpBarValue = nShieldMaxValue;
            }

            float fmaxHp = System.Math.Max( maxBarValue, nShieldMaxValue );
            
            
            // With both maxima at 0 the shield fill is left unchanged.
            if ( m_aSpriteShield != null && fmaxHp > 0 )
            {
                float per = ( hpBarValue ) / ( fmaxHp );
                m_aSpriteShield.fillAmount = per;
            }
        }

        void ClickPlayerInfo(GameObject go)
        {
            //如果显示自己 敌方目标不弹出操作窗口
            if (m_aAim != null)
            {
                // Only PlayerOther targets open the interaction window; robots, monsters and other
                // types ignore the click.
                if (m_aAim.SpriteType == CSprite.ESpriteType.PlayerOther)
                {
                    UiMainWndLogic mWndLogic = this.UiLogic as UiMainWndLogic;
                    if (mWndLogic != null)
                    {
                        mWndLogic.ShowAimInteraction(m_aAim);
                    }
                }
            }
        }

        /// <summary>
        /// Handler for both the PK-state and aim-sprite events. It ignores which sprite the event
        /// names and re-evaluates the current target, and does nothing while the panel's own
        /// GameObject is inactive.
        /// </summary>
        void SpriteUpdatePKState(CSprite aSprite)
        {
            if (!gameObject.activeSelf)
                return;

            if (m_aAim == null)
            {
                return;
            }

            // Both bars are hidden first so that only the one chosen below is shown again.
            if (m_aAimHpBar != null)
            {
                ToolsForUI.FastSetActive(m_aAimHpBar, false);
            }

            if (m_aAimHpRedBar != null)
            {
                ToolsForUI.FastSetActive(m_aAimHpRedBar, false);
            }

            if (m_aAim.SpriteType == CSprite.ESpriteType.PlayerOther ||
                m_aAim.SpriteType == CSprite.ESpriteType.PlayerRobot)
            {
                // Repeats the SetData enemy test so that a PK-state change can switch a player
                // target between the red and normal bar and name.
                if (bOtherPlayerEmenry(mUiLogic.MoudlePlay.World.Self, m_aAim as COtherPlayerSprite))
                {
                    HP_Bar = m_aAimHpRedBar;
                    if(m_aAimLabelName != null)
                    {
                        m_aAimLabelName.text = "[ff0000]" + m_aAim.GetHeadInfoName() + "[-]";
                    }
                }
                else
                {
                    HP_Bar = m_aAimHpBar;
                    if (m_aAimLabelName != null)
                    {
                        m_aAimLabelName.text = m_aAim.GetHeadInfoName();
                    }
                }

                if (HP_Bar != null)
                {
                    ToolsForUI.FastSetActive(HP_Bar, true);
                    // Redraws the fill on the newly chosen bar; the 0 old value also clears the
                    // pipe history.
                    OnAimHpChange(0, 0);
                }
            }
        }
		/// <summary>
		/// 玩家是否敌对
		/// </summary>
		/// <param name="_self"></param>
		/// <param name="_other"></param>
		/// <returns></returns>
		private bool bOtherPlayerEmenry(CPlayerSelfSprite _self ,COtherPlayerSprite _other)
		{


			// Decides whether another player is shown as an enemy. A true BOneSelfSide for the
			// other's sprite id decides it at once; the remaining tests apply only when
			// IsAntagonismByOwn holds, and anything else returns false.
			if (mUiLogic.MoudlePlay.LogicLadder.BOneSelfSide(_other.SpriteId))
			{
				return true;
			}

            if (_other.IsAntagonismByOwn(_self))
            {
                // The dragon vein stage check counts only when the current world id also matches.
                if (mUiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo.Stage >= E_DragonVeinBattleStage.Force2 &&
                mUiLogic.MoudlePlay.CurWorldId == 32000021
                )
                {
                    return true;
                }

                // Inside a pk-state instance, every antagonistic player counts as an enemy.
                if (mUiLogic.MoudlePlay.InstanceLogic.InstanceStateType == E_InstanceStateType.pk)
                {
                    return true;
                }
                //未开启切磋或者未解锁切磋
                if (!_other.IsOpenQieCuoState() || !_self.IsOpenQieCuoState())
                {
                    // If either side does not have the sparring state open, an antagonistic player
                    // is treated as an enemy.
                    return true;
                }
                //红名色 或者 不开启全体保护
                if ((_other.Level >= GameConfigData.Get().open_pk_level && _self.Level >= GameConfigData.Get().open_pk_level) &&//有一方未达到开放PK等级，不显示红名色和攻击准心
                   (_self.IsOpenPkState() || _other.UnPkStateCanHit()))
                {
                    // Otherwise both players must have reached the PK open level, and either the
                    // local player has PK on or the other can be hit outside PK.
                    return true;
                }
            }
			return false;
		}
        #region Boss的混沌血条UI

        /// <summary>
        /// The cache values start at -1, meaning not yet synced; Update copies the targets straight
        /// in the first time it sees a -1.
        /// </summary>
        int cachePipe = -1;//当前血条数
        int cacheHp = -1;//当前血量
        /// <summary>
        /// Targets are written by BossHpChange; they also start at -1, so Update has nothing to do
        /// until a boss is drawn.
        /// </summary>
        int targetPipeNum = -1;//目标血条数
        int targetHpNum = -1;//目标血量
        int nBloodPerBar = -1;//每管血的数值
        /// <summary>
        /// Built once from the configured hex strings and kept for later bosses; pipe colours cycle
        /// through this array.
        /// </summary>
        Color[] colors;//每根血条的颜色（多次血条重复用）
        Color colorHpBar02 = new Color(0.5f, 0.5f, 0.5f, 0.5f);//混沌血条第二层的颜色
        /// <summary>
        /// Pipe count from the previous BossHpChange, read by PlayBloodBarTween to detect a lost
        /// pipe.
        /// </summary>
        int lastBloodBarNum = 0;//记录上次满管个数
        /// <summary>
        /// Splits the boss HP into equal pipes, draws the top pipe's remainder in its colour and
        /// the next pipe below it, updates the labels, and records targets for Update.
        /// </summary>
        void BossHpChange(float fCur, float fMax)//混沌海血条UI改变时
        {
            //初始化血条颜色
            if (m_aAim.SpriteType == CSprite.ESpriteType.Monster)
            {
                // If the config colour list is missing or empty, an error is logged and nothing is
                // drawn; the build is retried on the next call because colors stays null.
                if (colors == null)
                {
                    if (Data.GameConfigData.Get().BossBloodColourList != null && Data.GameConfigData.Get().BossBloodColourList.Count > 0)
                    {
                        int count = Data.GameConfigData.Get().BossBloodColourList.Count;
                        colors = new Color[count];
                        for(int i = 0;i < count; i++)
                        {
                            colors[i] = CTools.HexStringToColor(Data.GameConfigData.Get().BossBloodColourList[i]);
                        }
                    }
                    else
                    {
                        LiteCommon.BLog.E("GameConfigData blood_colour null!");
                        return;
                    }
                }
                CMonsterSprite TargetMonster = m_aAim as CMonsterSprite;//获取目标怪
                //如果目标怪不为空，怪物为Boss级，而且是攻击目标
                if (TargetMonster != null && TargetMonster.DataMonster.eLevel == RENLABEX.Data.MonsterData.EType.MonsterTypeBoss &&
                    TargetMonster.BattleRelation == E_BattleRelation.ATTACK)
                {                  
                    int bloodNum = TargetMonster.DataMonster.blood_num;//max = 5  读表
                    // Integer division, e.g. max 10000 with 5 pipes gives 2000 per pipe.
                    int nBloodPerPipe = (int)fMax / bloodNum;//每管血量

                    // Rounds up to count a partial pipe, e.g. 4500 / 2000 gives 2 with remainder
                    // 500, so 3 pipes; exactly 4000 gives 2.
                    int curPipe = (int)fCur % nBloodPerPipe > 0 ? (int)fCur / nBloodPerPipe + 1 : (int)fCur / nBloodPerPipe;//当前血条数                              
                    nBloodPerBar = nBloodPerPipe;
                    //显示总的血量百分比
                    if (m_aHpBarRatio != null)
                    {
                        // Percentage rounded to two decimals, e.g. 4500 / 10000 shows 45.
                        m_aHpBarRatio.text = CTools.GetTextByStrID(90175257, System.Math.Round(fCur / fMax * 100, 2));
                    }

                    if (m_aHpBarResidueNum != null)
                    {
                        // Capped because integer rounding can exceed the total: with max 10001 the
                        // pipe size is 2000, so full HP gives 6 pipes, shown as 5.
                        m_aHpBarResidueNum.text = CTools.GetTextByStrID(90175258, curPipe > bloodNum ? bloodNum : curPipe);
                    }
                    // Colour index is the pipe count modulo the array length minus one, wrapping
                    // to the last entry. With 3 colours, pipes 1, 2 and 3 map to 0, 1 and 2, and
                    // preIndex is the entry before, wrapping from 0 to 2.
                    int index = (curPipe) % colors.Length - 1 >= 0 ? (curPipe) % colors.Length - 1 : colors.Length - 1;
                    int preIndex = index - 1 >= 0 ? index - 1 : colors.Length - 1;
                    if (m_aAimHpBar != null && fMax > 0)
                    {
                        // The top bar shows the remainder within the current pipe, e.g. 4500 gives
                        // 500 / 2000 = 0.25.
                        float per = (fCur % nBloodPerPipe)/ nBloodPerPipe;
                        if (HP_Bar != null)
                        {
                            HP_Bar.transform.localScale = Vector3.one;
                            HP_Bar.fillAmount = per;
                            HP_Bar.color = colors[index];
                        }
					}

                    targetPipeNum = curPipe;
                    // Update drains the grey middle layer toward these values.
                    targetHpNum = ((int)fCur % nBloodPerPipe);

                    // The bottom layer takes the previous colour so it looks like the next pipe
                    // underneath; it is hidden on the last pipe.
                    if (m_aHpBar03 != null && curPipe > 1)//如果大于1管 显示第三层血条背景
                    {
                        ToolsForUI.FastSetActive(m_aHpBar03, true);
                        m_aHpBar03.color = colors[preIndex];
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(m_aHpBar03, false);
                    }
                    PlayBloodBarTween(curPipe, bloodNum);

                }
            }

        }

        /// <summary>
        /// 播放震动效果
        /// </summary>
        void PlayBloodBarTween(int curBloodBarNum,int maxBloodBarNum)
        {
            // The shake plays only when the pipe count fell since the last call, is still below
            // the total, and a previous count exists. E.g. last 3, now 2, total 5 plays; last 0
            // after a reset does not.
            if(lastBloodBarNum > curBloodBarNum && curBloodBarNum < maxBloodBarNum && lastBloodBarNum > 0)
            {
                if (m_aHpBarTween != null)
                {
                    m_aHpBarTween.ResetToBeginning();
                    m_aHpBarTween.PlayForward();
                }
            }
            // Always recorded, so only a further drop triggers the next shake.
            lastBloodBarNum = curBloodBarNum;
        }

        /// <summary>
        /// Moves the cached pipe and remainder toward the targets set by BossHpChange a step at a
        /// time and redraws the grey middle layer whenever they change.
        /// </summary>
        void Update()
        {
            //防止一开始Tween没跑就跳血条
            bool bChange = false;

            //赋值能被掉在前！！！
            if(cacheHp == -1 || cachePipe == -1)
            {
                // The first sync copies the targets directly without animating, so the middle
                // layer starts level with the real HP.
                if (cacheHp != targetHpNum)
                {
                    //血量赋值
                    cacheHp = targetHpNum;
                    bChange = true;
                }

                if (cachePipe != targetPipeNum)
                {
                    //血管赋值
                    cachePipe = targetPipeNum;
                    bChange = true;
                }                
            }
            //己方血条比最后一格还少 则将多余的血记到末尾
            else if (cacheHp != targetHpNum || cachePipe != targetPipeNum)
            {
                // Each step is 5% of a pipe, clamped to 1..9999; e.g. 2000 per pipe gives 100, and
                // 10 gives 0, clamped to 1.
                int nMove = (int)(nBloodPerBar * 0.05f);
                nMove = Mathf.Clamp(nMove, 1, 9999);
                int mSubTract = cacheHp - nMove;

                //血量少了 动画或赋值命中时进入
                if (cacheHp > targetHpNum || cachePipe > targetPipeNum)
                {
                    //如果掉进血管了 上一管赋值
                    if (cachePipe > targetPipeNum)
                    {
                        //获取当前管血量并比较是否掉出当前血管 如果不是的话不掉落下一管
                        if (mSubTract <= 0)
                        {
                            // When the step empties the current cached pipe, the cache refills to
                            // a full pipe and the pipe count drops by one. E.g. remainder 50 minus
                            // step 100 gives -50, which becomes 2000 on the next pipe.
                            mSubTract = nBloodPerBar;
                            cachePipe--;
                        }
                    }
                    else if (cachePipe == targetPipeNum)                    
                    {
                        //不足一个时赋值到下界
                        if (mSubTract <= targetHpNum)
                        {
                            // On the target pipe the step stops at the target, e.g. 550 minus 100
                            // would give 450, so it is set to the target of 500.
                            mSubTract = targetHpNum;
                        }
                    }
                    
                    // If neither cached value is above its target, this assignment is skipped and
                    // only the redraw below runs.
                    cacheHp = mSubTract;
                }

                bChange = true;
            }

            if (bChange)
            {
                // The grey fill is the cached remainder over the pipe size, e.g. 1500 / 2000 =
                // 0.75; with no pipes left it is emptied.
                int cacheHpPercent = cacheHp;

                if (cachePipe != 0)
                {
                    if (m_aHpBar02 != null)
                    {
                        float per = (float)cacheHpPercent / nBloodPerBar;

                        m_aHpBar02.transform.localScale = Vector3.one;
                        m_aHpBar02.fillAmount = per;
                        m_aHpBar02.color = colorHpBar02;
                    }
                }
                else if (m_aHpBar02 != null)
                {
                    m_aHpBar02.transform.localScale = Vector3.one;
                    m_aHpBar02.fillAmount = 0f;
                    m_aHpBar02.color = colorHpBar02;
                }
            }
        }
        #endregion
    }
}
