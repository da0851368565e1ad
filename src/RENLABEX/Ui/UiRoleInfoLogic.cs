/*
 * Backs the role info window: it exposes the player's sprite, equipment, role info and level type
 * read through the owning CMoudlePlay, and returns null or E_LevelType.None when a link is
 * missing. Open queues the window prefab and five sub-prefabs, then subscribes to equip changes,
 * self-sprite avatar changes and normal and peak level updates. The handlers relay these through
 * EventEquipedChange, EventAvatarChange and EventLevelUpdate to the view. Close removes the same
 * handlers, closes the title logic and then calls base.Close. Button methods open related windows
 * or the equipment tips.
 */
using RENLABEX.Game;
using message;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 玩家信息界面 逻辑
    /// </summary>
    public class UiRoleInfoLogic : UiFrameViewLogic
    {
        #region 代理
        /// <summary>
        /// Raised with the self sprite each time the world reports an avatar change while the
        /// window is subscribed.
        /// </summary>
        public delegate void DelegateAvatarChange(CPlayerSpriteBase aPlayerBase);
        public DelegateAvatarChange EventAvatarChange;

        /// <summary>
        /// Relays the item logic's equipped-slot changes with the slot position and the new
        /// equipment cell.
        /// </summary>
        public delegate void DelegateEquipedChange(int nEquipPosition, CEquipItemCell aEquipCell);
        public DelegateEquipedChange EventEquipedChange;
        #endregion

        #region 属性

        //属性界面
        public const string m_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_RoleInfoWindow.prefab";
        //属性面板
        public const string m_strAttrPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleAttribut_attribute_Model.prefab";
        //属性项
        public const string m_strAttrItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/Role_attribute_MODEL.prefab";
        //技能面板
        public const string m_strSkillPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleAttribut_SkillList_Model.prefab";
        //技能项
        public const string m_strSkillItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleAttribut_Skill_Model.prefab";
        // 巅峰等级属性加成
        public const string const_strPeakLevelAddPropLabel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleInfoWindow_peaklevellistmodel.prefab";
        //所属策划
        CMoudlePlay m_iMoudleplay;

        public string StrAttrPanel
        {
            get { return m_strAttrPanel; }
        }

        public string StrSkillPanel
        {
            get { return m_strSkillPanel; }
        }

        public string StrAttrItem
        {
            get { return m_strAttrItem; }
        }

        public string StrSkillItem
        {
            get { return m_strSkillItem; }
        }

		public CMoudlePlay MoudlePlay
        {
            get{return m_iMoudleplay;}
        }

        public CPlayerSelfSprite ShowSprite
        {
            get
            {
                // Returns null rather than throwing when the play module or its world is not set
                // yet, so the view must handle a missing sprite.
                if (m_iMoudleplay != null
                    && m_iMoudleplay.World != null)
                {
                    return m_iMoudleplay.World.Self;
                }
                return null;
            }
        }

        private UiTitleIconLogic m_iUiTitleLogic;

        public UiTitleIconLogic UiTitleLogic
        {
            get
            {
                // Created on first read and reused afterwards, so reading this property never
                // yields null.
                if (m_iUiTitleLogic == null)
                {
                    m_iUiTitleLogic = new UiTitleIconLogic(m_iMoudleplay);
                }

                return m_iUiTitleLogic;
            }
        }

        /// <summary>
        /// 玩家装备
        /// </summary>
        public CItemBaseCell[] Equipeds
        {
            get
            {
                // Null when the play module or item logic is absent; otherwise it returns whatever
                // array the item logic exposes.
                if (m_iMoudleplay != null && m_iMoudleplay.ItemLogic != null)
                {
                    CItemBaseCell[] iEquipItem = m_iMoudleplay.ItemLogic.Equipeds;

                    return iEquipItem;
                }

                return null;
            }
        }

        /// <summary>
        /// 当前等级类型
        /// </summary>
        public E_LevelType CurrentLevelType
        {
            get
            {
                // Falls back to E_LevelType.None when no role info is available.
                if (m_iMoudleplay == null || m_iMoudleplay.RoleInfo == null)
                {
                    return E_LevelType.None;
                }

                return m_iMoudleplay.RoleInfo.CurrentLevelType;
            }
        }

        /// <summary>
        /// 角色信息
        /// </summary>
        public CRoleInfo RoleInfo
        {
            get
            {
                if (m_iMoudleplay == null)
                {
                    return null;
                }

                return m_iMoudleplay.RoleInfo;
            }
        }
        #endregion

        #region 函数
        public UiRoleInfoLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudleplay = moudlePlay;
        }
        public override E_UIForType UIType()
        {
            return E_UIForType.UI_RoleInfo;
        }

		#region 打开关闭

        /// <summary>
        /// 打开
        /// </summary>
        public override void Open()
        {
            // The window prefab is registered as EUi and the five sub-prefabs as EPanel, all
            // before base.Open is called.
            AddNeedResources(m_strUiPath, TUiResourceType.EUi, false);
            AddNeedResources(m_strAttrPanel, TUiResourceType.EPanel, false);
            AddNeedResources(m_strAttrItem, TUiResourceType.EPanel, false);
            AddNeedResources(m_strSkillPanel, TUiResourceType.EPanel, false);
            AddNeedResources(m_strSkillItem, TUiResourceType.EPanel, false);
            AddNeedResources(const_strPeakLevelAddPropLabel, TUiResourceType.EPanel, false);

            // Close tests the same condition before removing these four handlers, so each
            // subscription made here is undone there.
            if (m_iMoudleplay != null && m_iMoudleplay.ItemLogic != null && m_iMoudleplay.World != null)
            {
                m_iMoudleplay.ItemLogic.EventEquipedChange += this.OnEquipedChange;
                m_iMoudleplay.World.EventSelfSpriteAvatarChange += this.OnAvatarChange;
                m_iMoudleplay.RoleInfo.EventRoleExpOrLevelUpdate += this.OnRoleLevelUpdate;
                m_iMoudleplay.RoleInfo.EventRolePeakExpOrLevelUpdate += this.OnRolePeakLevelUpdate;
            }

            base.Open();
        }

        private void SendTitleListMsg()
        {
            // Requests the title list only when none is cached; a null RoleInfo also leads to a
            // request.
            if (m_iMoudleplay.RoleInfo != null && m_iMoudleplay.RoleInfo.ltRoleTitleInfo.Count > 0)
            {
                return;
            }

            CTitleListMsg721 pMsg = new CTitleListMsg721();

            // Sends through the global game master's network connection rather than through
            // m_iMoudleplay.
            ATPackage.Instance.SendToServer(pMsg, CGameMaster.Instance.MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Both level handlers ignore the old level and both experience values and forward only the
        /// new level tagged with its level type, so one view handler serves normal and peak
        /// updates.
        /// </summary>
        private void OnRolePeakLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            if (EventLevelUpdate != null)
            {
                EventLevelUpdate(E_LevelType.Peak, nNewLevel);
            }
        }

        private void OnRoleLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            if (EventLevelUpdate != null)
            {
                EventLevelUpdate(E_LevelType.Normal, nNewLevel);
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public override void Close()
        {
            // Same guard as in Open, so handlers are removed only where they were added.
            if (m_iMoudleplay != null && m_iMoudleplay.ItemLogic != null && m_iMoudleplay.World != null)
            {
                m_iMoudleplay.ItemLogic.EventEquipedChange -= this.OnEquipedChange;
                m_iMoudleplay.World.EventSelfSpriteAvatarChange -= this.OnAvatarChange;
                m_iMoudleplay.RoleInfo.EventRoleExpOrLevelUpdate -= this.OnRoleLevelUpdate;
                m_iMoudleplay.RoleInfo.EventRolePeakExpOrLevelUpdate -= this.OnRolePeakLevelUpdate;
            }

            // Reading UiTitleLogic creates the title logic if it was never used, so this branch
            // always runs.
            if (UiTitleLogic != null)
            {
                UiTitleLogic.Close();
            }

            base.Close();
        }
        #endregion

        #region 打开子界面

        #region 装备
        /// <summary>
        /// 装备位置改变
        /// </summary>
        /// <param name="nEquipPosition">位置</param>
        /// <param name="aEquipCell">装备格子</param>
        private void OnEquipedChange(int nEquipPosition, CEquipItemCell aEquipCell)
        {
            if (EventEquipedChange != null)
            {
                EventEquipedChange(nEquipPosition, aEquipCell);
            }
        }

        public void OpenEquipInfo(int nEquipPosition)
        {


            // nEquipPosition is 1-based: position 1 reads Equipeds[0]. An empty slot opens
            // nothing.
            if (m_iMoudleplay != null && m_iMoudleplay.ItemLogic != null && m_iMoudleplay.ItemLogic.Equipeds[nEquipPosition - 1] != null)
            {
                // Opens the item compare window for the equipped item's Meta through the global
                // game master's play module.
                CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic.OpenWithItemInfo(m_iMoudleplay.ItemLogic.Equipeds[nEquipPosition - 1].Meta, true, false, false, false, true, true, false);
            }
        }
        #endregion

        /// <summary>
        /// 角色头像改变
        /// </summary>
        private void OnAvatarChange(CPlayerSpriteBase aPlayerSprite)
        {
            if (EventAvatarChange != null)
            {
                EventAvatarChange(aPlayerSprite);
            }
        }

        #region 巅峰玩家段位
        /// <summary>
        /// Carries either E_LevelType.Normal or E_LevelType.Peak together with the new level.
        /// </summary>
        public delegate void DelegateLevelUpdate(E_LevelType eLevelType, int nLevel);

        public DelegateLevelUpdate EventLevelUpdate;

        #endregion

        //角色称号界面
        public void OpenRoleTitle()
        {
            if (m_iMoudleplay != null)
            {
                m_iMoudleplay.OpenUiForType(E_UIForType.Ui_Designation);
            }
        }
		//双倍经验界面
		public void OpenDoubleExp()
        {
            if (m_iMoudleplay != null)
            {
                m_iMoudleplay.OpenUiForType(E_UIForType.UI_DoubleExp);
            }
        }

        public void OnClickNewMouthCard()
        {
			// While on a battle server the month card action is blocked and only a notice is
			// shown.
			if(m_iMoudleplay.bInBattleServer)
			{
				this.m_iMoudleplay.ShowNotice(90099269);
                return;
			}
			
			MoudlePlay.LogicNewMouthCard.OnClickNewMouthCard();
        }
        #endregion
        #endregion
    }
}
