/*
 * Drives an amulet equipment window. It asks the treasure logic for the amulet list and opens the
 * window only once that list arrives. It then feeds four data models that the panels observe. Open
 * subscribes to four NationalTreasureLogic events and sends the list request;
 * OnAmuletEquipListUpdate fills the list model, then loads resources and opens. SelectOne either
 * shows an amulet's cached detail or requests it, and the detail, skill and upgrade replies push
 * the selected amulet into the center, property and skill models. Close drops cached details,
 * clears pending requests, unsubscribes and resets every model.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiAmuletEquipLogic : BomberUiLogicBase
	{
        /// <summary>
        /// Holds the amulet list and the selected index. It raises EventListUpdate when the list is
        /// built or refreshed, and EventSelectChange when the selection moves to a valid index.
        /// </summary>
        public class AmuletEquipListModel : DataModel
		{
			public delegate void DelegateListUpdate();
			public delegate void DelegateSelectChange();

            public event DelegateListUpdate EventListUpdate;
            public event DelegateSelectChange EventSelectChange;

			private List<CAmuletEquipInfo> m_ltAmuletEquipInfo;
			private int m_power;
            /// <summary>
            /// An index into the list, not an amulet id. It starts at 0, so GetSelected returns the
            /// first amulet before any SetIndex call. Reset leaves it untouched, so a reopened
            /// window keeps the old index.
            /// </summary>
            private int m_select = 0;

			public List<CAmuletEquipInfo> LtAmuletEquipInfo
			{
				get { return m_ltAmuletEquipInfo; }
			}

			public int Power
			{
				get { return m_power; }
			}

            public int Select
            {
                get { return m_select; }
            }

            /// <summary>
            /// Copies incoming values onto existing entries matched by nId. Incoming entries with
            /// no match are not added, and unmatched existing entries are kept, so the list's
            /// length and order never change here. The list must already exist from
            /// MakeAmuletEquipList, which OnAmuletEquipListUpdate checks. Null input returns
            /// without raising EventListUpdate.
            /// </summary>
            public void UpdateAmuletEquipList(List<CAmuletEquipInfo> ltAmuletEquips)
            {
                if (ltAmuletEquips == null) return;

                for (int i = 0; i < m_ltAmuletEquipInfo.Count; ++i)
                {
					var temp = m_ltAmuletEquipInfo[i];
                    // Every incoming entry is compared, so if an id appears twice, SetUp runs once
                    // for each match in incoming order.
                    for (int j = 0; j < ltAmuletEquips.Count; ++j)
                    {
                        if (ltAmuletEquips[j].nId == temp.nId)
                        {
							temp.SetUp(ltAmuletEquips[j]);
						}
                    }
                }

                if (EventListUpdate != null)
                    EventListUpdate();
            }

			public void MakeAmuletEquipList(List<CAmuletEquipInfo> ltAmuletEquips)
			{
				if (ltAmuletEquips == null)
					return;
                
                // Stores the given list reference itself rather than a copy, so later changes made
                // to that list object show up here.
                m_ltAmuletEquipInfo = ltAmuletEquips;

				if (EventListUpdate != null)
					EventListUpdate();
			}

            /// <summary>
            /// Returns null when there is no list or the index is at or past Count. For example,
            /// with 5 entries, index 4 returns the last entry and index 5 returns null.
            /// </summary>
            public CAmuletEquipInfo GetByIndex(int nIdx)
            {
                if (m_ltAmuletEquipInfo == null)
                {
                    return null;
                }
                if (nIdx >= m_ltAmuletEquipInfo.Count)
                {
                    return null;
                }

                return m_ltAmuletEquipInfo[nIdx];
            }

            public CAmuletEquipInfo GetSelected()
            {
                return GetByIndex(m_select);
            }

            /// <summary>
            /// An index with no item leaves the current selection as it is and raises no event.
            /// </summary>
            public void SetIndex(int nIdx)
            {
                //  check
                var item = GetByIndex(nIdx);
                if (item == null)
                { return; }

                m_select = nIdx;

                if (EventSelectChange != null)
                    EventSelectChange();
            }

            /// <summary>
            /// Raises the base change notification without changing any data, so observers re-read
            /// the list as it stands.
            /// </summary>
            public void RefreshRedPoint()
            {
                this.ChangeNotify();
            }

            public override void Reset()
            {
                base.Reset();
			    m_ltAmuletEquipInfo = null;
		    }
        }

        /// <summary>
        /// Holds the amulet shown in the center panel. Of the callers, only OnSkillActiveCallBack
        /// passes a skillId; every other call leaves it at 0.
        /// </summary>
        public class AmuletEquipCenterModel : DataModel
        {
            private CAmuletEquipInfo m_aAmuletEquipInfo;
            public CAmuletEquipInfo EquipInfo { get { return m_aAmuletEquipInfo; } }
            /// <summary>
            /// A null amulet does nothing: the previous amulet stays and no notification is sent.
            /// </summary>
            public void MakeCenterModel(CAmuletEquipInfo aAmuletEquipInfo, E_CenterNotifyState notifyState, int skillId = 0)
            {
                if(aAmuletEquipInfo == null)
                {
                    return;
                }
                m_aAmuletEquipInfo = aAmuletEquipInfo;

                ChangeNotify(notifyState, skillId);
            }

            public override void Reset()
            {
                m_aAmuletEquipInfo = null;
                base.Reset();
            }
        }

        public enum E_CenterNotifyState
        {
            None = 0,
            SelectAmuletEquip = 1,
            Upgrade = 2,
            ActiveSkill = 3,
            // The center panel's names of the states above: a selection shows its details, an upgrade its effect.
            AmuletEquipClick = SelectAmuletEquip,
            LevelupClick = Upgrade,
            ShowSkillLevelupEffect = ActiveSkill,
        }

        /// <summary>
        /// Holds the talent property lists for an amulet's current level and, when it is below max
        /// level, for the next level.
        /// </summary>
        public class AmuletEquipPropertyModel : DataModel
        {
            private List<RENLABEX.Data.IdAndIntValue> m_aPropertyAddData;
            private List<RENLABEX.Data.IdAndIntValue> m_aNextPropertyAddData;
            public List<RENLABEX.Data.IdAndIntValue> PropertyAddData { get { return m_aPropertyAddData; } }
            public List<RENLABEX.Data.IdAndIntValue> NextPropertyAddData { get { return m_aNextPropertyAddData; } }

            private CAmuletEquipInfo m_aAmuletEquipInfo;

            public CAmuletEquipInfo AmuletEquipInfo { get { return m_aAmuletEquipInfo; } }

            /// <summary>
            /// The amulet must not be null, because its talent data is read at once. At max level
            /// the next-level list is not overwritten and may still hold an earlier value, so check
            /// AmuletEquipInfo.IsMaxLevel rather than testing NextPropertyAddData for null.
            /// </summary>
            public void MakePropertyModel(CAmuletEquipInfo aAmuletEquipInfo, E_PropertyNotifyState notifyState)
            {
                m_aPropertyAddData = aAmuletEquipInfo.AmuletEquipTalentData.amulettalentprop;
                if (!aAmuletEquipInfo.IsMaxLevel)
                {
                    m_aNextPropertyAddData = aAmuletEquipInfo.NextAmuletEquipTalentData.amulettalentprop;
                }

                m_aAmuletEquipInfo = aAmuletEquipInfo;
                ChangeNotify(notifyState);
            }

            /// <summary>
            /// Returns null when PropertyData.Dict has no entry for the id.
            /// </summary>
            public PropertyData GetPropertyData(int nId)
            {
                PropertyData aReturn = null;
                PropertyData.Dict.TryGetValue(nId, out aReturn);
                return aReturn;
            }

            public override void Reset()
            {
                m_aPropertyAddData = null;
                m_aNextPropertyAddData = null;
                m_aAmuletEquipInfo = null;
                base.Reset();
            }
        }

        /// <summary>
        /// The aliases share values: None, Init and E_Default are all 0, and E_UpdateAll equals
        /// Upgrade. An observer therefore cannot tell an alias from its base name.
        /// </summary>
        public enum E_PropertyNotifyState
        {
            Init = 0,
            Upgrade = 1,
            E_Default = Init,
            E_UpdateAll = Upgrade,
            None = Init,
        }

        public class AmuletEquipSkillPropertyModel : DataModel
        {
            private CAmuletEquipInfo.AmuletSkillInfo m_aAmuletSkillInfo;
            public CAmuletEquipInfo.AmuletSkillInfo SkillInfo { get { return m_aAmuletSkillInfo; } }

            public void MakeSkillPeopertyModel(CAmuletEquipInfo.AmuletSkillInfo aSkillInfo)
            {
                m_aAmuletSkillInfo = aSkillInfo;
                this.ChangeNotify();
            }

            /// <summary>
            /// Toggles the held skill only when its id matches. It returns true and notifies on a
            /// match, and otherwise returns false with nothing changed. MakeSkillPeopertyModel must
            /// have been called first, because SkillInfo is read directly.
            /// </summary>
            public bool ChangeSkillState(int skillId)
            {
                if(SkillInfo.skillId != skillId)
                {
                    return false;
                }
                m_aAmuletSkillInfo.SetState();

                this.ChangeNotify();

                return true;
            }

            public override void Reset()
            {
                m_aAmuletSkillInfo = null;
                base.Reset();
            }
        }

        /// <summary>
        /// Each model is created once with this logic and reused across opens; Close resets the
        /// models rather than replacing them.
        /// </summary>
        private AmuletEquipListModel m_aAmuletEquipListModel = new AmuletEquipListModel();
        public AmuletEquipListModel AmuletEquipListDataModel { get { return m_aAmuletEquipListModel; } }
        private AmuletEquipCenterModel m_aAmuletEquipCenterModel = new AmuletEquipCenterModel();
        public AmuletEquipCenterModel AmuletEquipCenterDataModel { get { return m_aAmuletEquipCenterModel; } }
        private AmuletEquipPropertyModel m_aAmuletEquipPropertyModel = new AmuletEquipPropertyModel();
        public AmuletEquipPropertyModel AmuletEquipPropertyDataModel { get { return m_aAmuletEquipPropertyModel; } }
        private AmuletEquipSkillPropertyModel m_aAmuletEquipSkillPropertyModel = new AmuletEquipSkillPropertyModel();
        public AmuletEquipSkillPropertyModel AmuletEquipSkillPropertyDataModel { get { return m_aAmuletEquipSkillPropertyModel; } }
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/ui_GodWeaponWindow.prefab";
        //ui文件路径
        public const string strGodWeaponPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/GodWeaponWindow_BottomListModel.prefab";
        //界面AmuletEquipList路径
        public const string strPropertyModelPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/GodWeaponWindow_AttributeModel.prefab";
        //界面AmuletEquipProperty路径
        public const string strSkillModelPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/GodWeaponWindow_SkillModel.prefab";
        //界面AmuletEquipSkill路径
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiAmuletEquipLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_AmuletEquipWnd;
        }

        public override bool FullScene()
        {
            return true;
        }

        /// <summary>
        /// Registers the window prefab as EUi, and the three panel prefabs plus two shared currency
        /// and background pieces as EPanel, before base.Open.
        /// </summary>
        private void _RealOpen()
		{
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi, false);
            AddNeedResources(strGodWeaponPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(strPropertyModelPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(strSkillModelPanelPath, TUiResourceType.EPanel, false);

            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencyBigModel.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab", TUiResourceType.EPanel, false);

            base.Open();
		}

        /// <summary>
        /// Holds the last index passed to SelectOne, not an amulet id. A value of -1 means nothing
        /// has been selected since Close.
        /// </summary>
        int m_previousSelectedId = -1;
        /// <summary>
        /// Ids of amulets whose detail request is still outstanding, in the order the requests were
        /// sent.
        /// </summary>
        private Queue<int> m_pendingDetailIds = new Queue<int>();

        public override void Open()
        {
            // Opening while already shown runs Close first, so cached details, pending requests
            // and all models start fresh.
            if (IsShowing)
            {
                Close();
            }

            // Removing each handler before adding it keeps exactly one subscription per handler.
            // This matters when Open runs twice before the list reply arrives, because IsShowing
            // stays false until _RealOpen.
            this.MoudlePlay.NationalTreasureLogic.EventAmuletEquipListUpdate -= this.OnAmuletEquipListUpdate;
            this.MoudlePlay.NationalTreasureLogic.EventAmuletEquipDetialCallBack -= this.OnAmuletEquipDetialCallBack;
            this.MoudlePlay.NationalTreasureLogic.EventSkillInfoRefresh -= this.OnSkillActiveCallBack;
            this.MoudlePlay.NationalTreasureLogic.EventAmuletEquipUpgradeCallBack-= this.OnAmuletEquipUpgradeCallBack;



            this.MoudlePlay.NationalTreasureLogic.EventAmuletEquipListUpdate += this.OnAmuletEquipListUpdate;
            this.MoudlePlay.NationalTreasureLogic.EventAmuletEquipDetialCallBack += this.OnAmuletEquipDetialCallBack;
            this.MoudlePlay.NationalTreasureLogic.EventSkillInfoRefresh += this.OnSkillActiveCallBack;
            this.MoudlePlay.NationalTreasureLogic.EventAmuletEquipUpgradeCallBack += this.OnAmuletEquipUpgradeCallBack;
            
            
            // The window becomes visible only when the reply raises EventAmuletEquipListUpdate.
            this.MoudlePlay.NationalTreasureLogic.SendGetAmuletEquipListMsg();
        }

        public override void Close()
        {
            var aAmuletEquipInfos = this.MoudlePlay.NationalTreasureLogic.AmuletEquipListInfo;
            // Clears the cached detail on every amulet, so SelectOne asks for detail again after
            // the next Open.
            for (int i = 0; i < aAmuletEquipInfos.Count; ++i)
            {
                aAmuletEquipInfos[i].ResetDetail();
            }

            m_previousSelectedId = -1;
            // With the queue empty, any detail reply still in flight returns early in
            // OnAmuletEquipDetialCallBack.
            m_pendingDetailIds.Clear();

            this.MoudlePlay.NationalTreasureLogic.EventAmuletEquipListUpdate -= this.OnAmuletEquipListUpdate;
            this.MoudlePlay.NationalTreasureLogic.EventAmuletEquipDetialCallBack -= this.OnAmuletEquipDetialCallBack;
            this.MoudlePlay.NationalTreasureLogic.EventSkillInfoRefresh -= this.OnSkillActiveCallBack;
            this.MoudlePlay.NationalTreasureLogic.EventAmuletEquipUpgradeCallBack -= this.OnAmuletEquipUpgradeCallBack;
            
            m_aAmuletEquipListModel.Reset();
            m_aAmuletEquipCenterModel.Reset();
            m_aAmuletEquipPropertyModel.Reset();
            m_aAmuletEquipSkillPropertyModel.Reset();
            base.Close();
        }

        private void OnAmuletEquipListUpdate(bool bInit)
        {
            if (m_aAmuletEquipListModel != null)
            {
                // An init update replaces the whole list. Any other update refreshes entries in
                // place, or builds the list if none exists yet.
                if (bInit)
                {
                    m_aAmuletEquipListModel.MakeAmuletEquipList(this.MoudlePlay.NationalTreasureLogic.AmuletEquipListInfo);
                }
                else
                {
                    if(m_aAmuletEquipListModel.LtAmuletEquipInfo == null)
                    {
                        m_aAmuletEquipListModel.MakeAmuletEquipList(this.MoudlePlay.NationalTreasureLogic.AmuletEquipListInfo);
                    }
                    else
                    {
                        m_aAmuletEquipListModel.UpdateAmuletEquipList(this.MoudlePlay.NationalTreasureLogic.AmuletEquipListInfo);
                    }
                }
            }

            // The first list reply opens the window; later replies only refresh the list model.
            if (!IsShowing)
                _RealOpen();
        }

        /// <summary>
        /// Replies are matched to requests in the order they were sent. A reply is applied only if
        /// its amulet is still selected; otherwise it is dropped and the detail is asked for again
        /// when that amulet is selected.
        /// </summary>
        private void OnAmuletEquipDetialCallBack(message.SRspAmuletEquipDetail2052 msg)
        {
            // Example: if A and then B are selected before any reply, the queue holds [A, B]. The
            // first reply dequeues A, finds B selected and is dropped; the second dequeues B and
            // is applied.
            if (m_pendingDetailIds.Count == 0)
            {
                return;
            }
            int nRequestedId = m_pendingDetailIds.Dequeue();
            var item = m_aAmuletEquipListModel.GetSelected();
            if(item == null || item.nId != nRequestedId)
            {
                return;
            }
            item.SetUpDetail(msg);
            this.AmuletEquipCenterDataModel.MakeCenterModel(item, E_CenterNotifyState.SelectAmuletEquip);
        }

        private void OnSkillActiveCallBack(int equipId, int skillId)
        {
            // A false result means the skill panel holds a different skill. The selected amulet's
            // own skill entries are then toggled directly.
            bool bSuccess = m_aAmuletEquipSkillPropertyModel.ChangeSkillState(skillId);
            if (!bSuccess)
            {
                RENLABEXDebug.LogError("Active skill not match!!!!!!!!!!!!!!!");
                var item = m_aAmuletEquipListModel.GetSelected(); 
                // If the selected amulet is not the one named in the reply, the method returns
                // without notifying the center model.
                if (item.nId != equipId)
                    return;
                for (int i = 0; i < item.ltSkillInfo.Count; ++i)
                {
                    if (item.ltSkillInfo[i].skillId == skillId)
                    {
                        item.ltSkillInfo[i].SetState();
                    }
                }
            }

            // Passes skillId through so the center panel knows which skill to show the effect for.
            m_aAmuletEquipCenterModel.MakeCenterModel(m_aAmuletEquipListModel.GetSelected(), E_CenterNotifyState.ActiveSkill, skillId);
        }

        private void OnAmuletEquipUpgradeCallBack(message.SRspAmuletEquipLevelUp2054 msg)
        {
            // A nonzero result is ignored, and no model is touched.
            if(msg.rst != 0)
            {
                return;
            }
            
            var item = m_aAmuletEquipListModel.GetSelected();

            // The new level is applied only if the selected amulet is the one upgraded. The list,
            // center and property models are still refreshed with the selected amulet either way.
            if(item.nId == msg.equip)
            {
                item.SetUpLevel(msg);
            }

            AmuletEquipListDataModel.RefreshRedPoint();
            m_aAmuletEquipCenterModel.MakeCenterModel(item, E_CenterNotifyState.Upgrade);
            m_aAmuletEquipPropertyModel.MakePropertyModel(item, E_PropertyNotifyState.Upgrade);
        }

        public void SelectOne(int nIdx)
        {
            // Choosing the same index again only re-notifies the center model, with no reselection
            // or detail request.
            if(m_previousSelectedId == nIdx)
            { 
                AmuletEquipCenterDataModel.MakeCenterModel(m_aAmuletEquipListModel.GetSelected(), E_CenterNotifyState.SelectAmuletEquip);
                return;
            }
            else
            { 
                m_previousSelectedId = nIdx; 
            }

            if (m_aAmuletEquipListModel == null
                || m_aAmuletEquipCenterModel == null
                || m_aAmuletEquipPropertyModel == null
                || m_aAmuletEquipSkillPropertyModel == null)
            {
                return;
            }

            m_aAmuletEquipListModel.SetIndex(nIdx);
            CAmuletEquipInfo m_aSelectedEquipInfo = m_aAmuletEquipListModel.GetSelected();

            if (m_aSelectedEquipInfo == null)
                return;

			// An amulet without EquipData still becomes selected, but the center model is not
			// notified.
			if (m_aSelectedEquipInfo.EquipData == null)
				return;

            if (m_aSelectedEquipInfo.bIsHaveDetailData)
            {
                AmuletEquipCenterDataModel.MakeCenterModel(m_aAmuletEquipListModel.GetSelected(), E_CenterNotifyState.SelectAmuletEquip);
                return;
            }
            else
            {
                // The id is queued before the request is sent, so the reply can be matched to it.
                m_pendingDetailIds.Enqueue(m_aSelectedEquipInfo.nId);
                this.MoudlePlay.NationalTreasureLogic.SendGetAmuletEquipDetailMsg(m_aSelectedEquipInfo.nId);

                return;
            }
        }

        /// <summary>
        /// Looks up the item for the selected amulet's model id, checking equipped slots first and
        /// then the hero-equipment bag. It returns the first match, so an equipped copy wins over a
        /// bag copy, or null if neither holds one. A selected amulet with EquipData must exist.
        /// </summary>
        public CItemBaseInfo GetAmuletEquipItemBaseInfo()
        {
            int iAmuletEquipModelId = m_aAmuletEquipListModel.GetSelected().EquipData.amuletequip;
            for (int i = 0; i < this.MoudlePlay.ItemLogic.Equipeds.Length; i++)
            {
                if (this.MoudlePlay.ItemLogic.Equipeds[i].Meta != null && this.MoudlePlay.ItemLogic.Equipeds[i].Meta.nModelId == iAmuletEquipModelId)
                {
                    return this.MoudlePlay.ItemLogic.Equipeds[i].Meta;
                }
            }

            var bag = this.MoudlePlay.ItemLogic.GetBagByType((int)RENLABEX.Game.ItemType.EHeroEquip);
            for (int i = 0; i < bag.Cells.Count; ++i)
            {
                // Empty bag cells are skipped.
                if (bag.Cells[i] != null && bag.Cells[i].Meta.nModelId == iAmuletEquipModelId)
                {
                    return bag.Cells[i].Meta;
                }
            }
            return null;
        }

        /// <summary>
        /// Sends the selected amulet's id with the skill; the reply arrives through
        /// EventSkillInfoRefresh in OnSkillActiveCallBack.
        /// </summary>
        public void SendSkillActiveRequest(int skill)
        {
            int equip = m_aAmuletEquipListModel.GetSelected().nId;
            this.MoudlePlay.NationalTreasureLogic.SendOpenAmuletEquipSkillMsg(equip, skill);
        }

        public void SendAmuletEquipUpgradeRequest(int equipId)
        {
            // Sends the id of the amulet shown in the center model. After selecting an amulet
            // whose detail is still pending, this is the previously shown amulet.
            this.MoudlePlay.NationalTreasureLogic.SendAmuletEquipUpgradeMsg(m_aAmuletEquipCenterModel.EquipInfo.nId);
        }

        public void OnClickAmuletExplain()
        {
            this.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.AmuletEquipAwaken);
        }
    }
}
