/*
 * Backs the quick-use window by keeping the player's quick-use slot assignments and building item
 * lists, with bag counts, from config for the current category or role type. Open copies the item
 * logic's SpecialItemsArray into a local slot array. It also subscribes to bag updates, item use
 * results and the self character's physical and vitality changes, and Close removes those
 * subscriptions again. Slot edits go through SetUpQuickToUseItem, which writes back through
 * SaveQuickToUse and raises EventUpdateSpecialItem. The list properties build their lists lazily,
 * SetQuickToUse rebuilds them, and bag updates refresh counts in place and raise events so the
 * view can redraw.
 */
using System.Collections.Generic;
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;

namespace RENLABEX.Ui
{
	public class UiQuickToUesLogic : BomberUiLogicBase
	{
		public delegate void DelegateUpdateUesItem(int ItemID);
		public delegate void DelegateUpdateSpecialItem();
		/// <summary>
		/// Raised after a successful use changes the count of an entry in the role item list; the
		/// argument is that item's id.
		/// </summary>
		public DelegateUpdateUesItem EventUpdateUesItem;
		/// <summary>
		/// Raised at the end of every bag update, after counts in all lists have been refreshed.
		/// </summary>
		public DelegateUpdateSpecialItem EventUpdateItemNum;
		/// <summary>
		/// Raised by SaveQuickToUse after the slot assignments have been handed back.
		/// </summary>
		public DelegateUpdateSpecialItem EventUpdateSpecialItem;

		/// <summary>
		/// Forward the self character's physical (this one) and vitality (next one) changes as old
		/// and new values.
		/// </summary>
		public CPropertyFightMechanism.DelegatePropertyFightChange EventUpdateEnargy;
		public CPropertyFightMechanism.DelegatePropertyFightChange EventUpdateVigor;

		public const string const_strQuickToUseWindow  =  "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_BackPack_QuickUseWindow.prefab";
		public const string const_strQuickToUseSortItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/quickuseitem_classtoggleModel.prefab";
		public const string const_strQuickToUseItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/QuickuseSetWindow_quickuseitemlistModel.prefab";
		public const string const_strQuickToUseItemHasBtnPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/QuickuseSetWindow_quickbloodpoollistModel.prefab";

		private CMoudlePlay m_iMoudlePlay;
		public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

		private QuickToUseItemType m_eItemType;
		public QuickToUseItemType ItemType { get { return m_eItemType; } }

		List<QuickToUseModel> m_ltQuickToUseItem;
		/// <summary>
		/// Built on first read for the current m_eItemType; SetQuickToUse(QuickToUseItemType)
		/// rebuilds it when the category changes.
		/// </summary>
		public List<QuickToUseModel> QuickToUseItemList { get { if (m_ltQuickToUseItem == null) { SetUpQuickToUseItemList(); } return m_ltQuickToUseItem; } }

		QuickToUesRoleType m_eRoleType = QuickToUesRoleType.Enargy;
		public QuickToUesRoleType RoleType { get { return m_eRoleType; } }

		List<QuickToUseModel> m_ltQuickToUseRoleItem;
		/// <summary>
		/// Built on first read for the current m_eRoleType and sorted so that stocked items come
		/// first.
		/// </summary>
		public List<QuickToUseModel> QuickToUseRoleItemList { get { if (m_ltQuickToUseRoleItem == null) { SetUpQuickToUseRoleItemList(); } return m_ltQuickToUseRoleItem; } }
		/// <summary>
		/// Slot ids indexed by the cast QuickToUseItemType value, with 0 meaning an empty slot;
		/// null until Open runs.
		/// </summary>
		public int[] QuickToUseItems { get { return m_arrQuickToUseItems; } }
		/// <summary>
		/// Both special item arrays are null when the play module has no UISpecialItem.
		/// </summary>
		public int[] SpecialItemsArray { get { return m_iMoudlePlay.UISpecialItem == null?null:m_iMoudlePlay.UISpecialItem.InitialIcons; } }
		public int[] SpecialItemsNameArray { get { return m_iMoudlePlay.UISpecialItem == null?null:m_iMoudlePlay.UISpecialItem.InitialNames; } }
		int[] m_arrQuickToUseItems;
        UiItemTipsLogic m_aItemTipsLogic;

        List<QuickToUseModel> m_ltHealthPoolItem;
        /// <summary>
        /// Sorted by item id; Close sets it to null, so the next read rebuilds it with fresh
        /// counts.
        /// </summary>
        public List<QuickToUseModel> HealthPoolItemList { get { if (m_ltHealthPoolItem == null) { SetHealthPoolItemList(); } return m_ltHealthPoolItem; } }

        public UiQuickToUesLogic(CMoudlePlay iMoudle)
		{
			m_iMoudlePlay = iMoudle;
	
		}

		public override void Open()
		{
			AddNeedResources(const_strQuickToUseWindow, BomberUiLogicBase.TUiResourceType.EUi);
			AddNeedResources(const_strQuickToUseItemPanel, BomberUiLogicBase.TUiResourceType.EPanel);
			AddNeedResources(const_strQuickToUseItemHasBtnPanel, BomberUiLogicBase.TUiResourceType.EPanel);

			if (m_iMoudlePlay != null)
			{
				if (m_iMoudlePlay.ItemLogic != null)
				{
					// Copied element by element, so slot edits stay in this array until
					// SaveQuickToUse hands it over.
					m_arrQuickToUseItems = new int[m_iMoudlePlay.ItemLogic.SpecialItemsArray.Length];
                    for (int i = 0; i < m_arrQuickToUseItems.Length; i++)
                    {
                        m_arrQuickToUseItems[i] = m_iMoudlePlay.ItemLogic.SpecialItemsArray[i];
                    }

                    // Each handler added here is removed in Close, so Open and Close must be
                    // called in pairs.
                    m_iMoudlePlay.ItemLogic.EventOnBagUpdate += UpdateItem;
                    m_iMoudlePlay.ItemLogic.EventUseItemSuccess += UseItemSuccess;
                }

                if (m_iMoudlePlay.World != null) {
					if (m_iMoudlePlay.World.Self != null) {
						if (m_iMoudlePlay.World.Self.MechPropertyFight != null) {
							// These callbacks forward to EventUpdateEnargy and EventUpdateVigor.
							m_iMoudlePlay.World.Self.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_Physical,UpdatePhysical);
							m_iMoudlePlay.World.Self.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_Vitality,UpdateVitality);
						}
					}
				}
			}
			
			base.Open();
		}
		
		/// <summary>
		/// nPara1 selects what nPara2 sets: 1 sets the item category and 2 sets the role type,
		/// while any other value changes neither. For example, (2, 0) casts 0 to
		/// QuickToUesRoleType. Lists that are already built are not rebuilt here.
		/// </summary>
		public override void AnalyseParas(int nPara1, int nPara2) {
            base.AnalyseParas(nPara1, nPara2);
			if(nPara1==1){
				m_eItemType = (QuickToUseItemType)nPara2;
            }else if(nPara1==2){
				m_eRoleType = (QuickToUesRoleType)nPara2;
            }
        }
		

		public override void Close()
		{
            // Removes the handlers that Open added.
            m_iMoudlePlay.ItemLogic.EventUseItemSuccess -= UseItemSuccess;
            m_iMoudlePlay.ItemLogic.EventOnBagUpdate -= UpdateItem;

            // Dropping this list makes HealthPoolItemList rebuild on its next read.
            if (m_ltHealthPoolItem != null) {
                m_ltHealthPoolItem = null;
            }

            MoudlePlay.World.Self.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_Physical, UpdatePhysical);
			MoudlePlay.World.Self.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_Vitality, UpdateVitality);
			
			base.Close();
		}

		/// <summary>
		/// Hands m_arrQuickToUseItems to ItemLogic.SpecialItemsArray when both exist.
		/// EventUpdateSpecialItem is raised in every case, even when nothing was handed over.
		/// </summary>
		public void SaveQuickToUse() {
			if (m_arrQuickToUseItems != null) {
				if (m_iMoudlePlay != null) {
					if (m_iMoudlePlay.ItemLogic != null) {
						m_iMoudlePlay.ItemLogic.SpecialItemsArray = m_arrQuickToUseItems;
					}
				}
			}

            if (EventUpdateSpecialItem != null) {
                EventUpdateSpecialItem();
            }
			
		}

        void UpdatePhysical(float fOld, float fNew) {
			if (EventUpdateEnargy != null) {
				EventUpdateEnargy (fOld, fNew);
			}
		}

        void UpdateVitality(float fOld, float fNew) {
			if (EventUpdateVigor != null) {
				EventUpdateVigor (fOld, fNew);
			}
		}

        /// <summary>
        /// Refreshes only the role item list, and only the first entry whose id matches. The event
        /// fires only when a match is found.
        /// </summary>
        void UseItemSuccess(int nItemId, bool bBind)
        {
            if (m_ltQuickToUseRoleItem != null)
            {
                for (int i = 0; i < m_ltQuickToUseRoleItem.Count; i++)
                {
                    if (m_ltQuickToUseRoleItem[i].nID == nItemId)
                    {
                        m_ltQuickToUseRoleItem[i].nItemCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId, true);
                        if (EventUpdateUesItem != null) EventUpdateUesItem(nItemId);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reading the three list properties builds any list that is missing, so all three end up
        /// holding current counts. EventUpdateItemNum fires even when the module or its item logic
        /// is null.
        /// </summary>
        void UpdateItem(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            if (m_iMoudlePlay != null)
            {
                if (m_iMoudlePlay.ItemLogic != null)
                {
                    if (QuickToUseItemList != null)
                    {
                        for (int i = 0; i < m_ltQuickToUseItem.Count; i++)
                        {
                            if (m_ltQuickToUseItem[i] != null)
                            {
                                m_ltQuickToUseItem[i].nItemCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_ltQuickToUseItem[i].nID, true);
                            }
                        }
                    }

                    if (QuickToUseRoleItemList != null)
                    {
                        for (int i = 0; i < m_ltQuickToUseRoleItem.Count; i++)
                        {
                            if (m_ltQuickToUseRoleItem[i] != null)
                            {
                                m_ltQuickToUseRoleItem[i].nItemCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_ltQuickToUseRoleItem[i].nID, true);
                            }

                        }

                    }

                    if (HealthPoolItemList != null) {
                        for (int i = 0; i < HealthPoolItemList.Count; i++) {
                            if (HealthPoolItemList[i] != null) {
                                HealthPoolItemList[i].nItemCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(HealthPoolItemList[i].nID, true);
                            }
                        }

                    }
                }
            }

            if (EventUpdateItemNum != null) {
                EventUpdateItemNum();
            }

            
        }

        /// <summary>
        /// Toggles the slot for the current category. When the model already fills it, the slot is
        /// set to 0; otherwise the model's id is written. For example, with the category cast to 1
        /// and slot 1 holding 0, model id 42 writes 42, and a second call with the same model
        /// writes 0.
        /// </summary>
        public void SetUpQuickToUseItem(QuickToUseModel model)
        {
            if (m_arrQuickToUseItems != null)
            {
                if (!IsEquipItem(model.nID))
                {
                    int nTypePos = (int)m_eItemType;
                    // Category values past the end of the slot array leave the slots unchanged.
                    if (nTypePos < m_arrQuickToUseItems.Length)
                    {
                        m_arrQuickToUseItems[nTypePos] = model.nID;
                        SaveQuickToUse();
                    }
                }
                else
                {
                    m_arrQuickToUseItems[(int)m_eItemType] = 0;
                    SaveQuickToUse();
                }

            }
        }

        public void QuickBuyItem(QuickToUseModel model)
        {
            OpenItemTipsLogic(model, true);
        }

        /// <summary>
        /// True only when the id is non-zero and equals the slot for the current category, so id 0
        /// never counts as equipped.
        /// </summary>
        public bool IsEquipItem(int nModelID)
        {
            if (nModelID != 0)
            {
                if (m_arrQuickToUseItems[(int)m_eItemType] == nModelID)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// With stock, uses one of the item; without stock, opens the item tips with obtain
        /// information instead.
        /// </summary>
        public void UseItem(QuickToUseModel model)
        {
			if(model.nItemCount > 0)
			{
				m_iMoudlePlay.ItemLogic.UseNormalItem(m_iMoudlePlay.ItemLogic.GetNormalItemByModelId(model.nID), 1, false);
            }
			else
			{
				OpenItemTipsLogic(model,true);
			}
		}

        public void LookItemDetails(QuickToUseModel model)
        {
            OpenItemTipsLogic(model,true);
        }

        void OpenItemTipsLogic(QuickToUseModel model, bool bShowObtain = false)
        {
            // The tips logic is created once and then reused for every later call.
            if (m_aItemTipsLogic == null)
            {
                m_aItemTipsLogic = new UiItemTipsLogic(m_iMoudlePlay);
            }
            m_aItemTipsLogic.OpenWithItemData(model.aItemData, this, null, false, false, bShowObtain);
        }

        /// <summary>
        /// Sets the category and rebuilds the item list at once with current counts.
        /// </summary>
        public void SetQuickToUse(QuickToUseItemType eType) {
            m_eItemType = eType;
            SetUpQuickToUseItemList();
        }

        void SetUpQuickToUseItemList() {
            int[] specialItemList = null;
            // A category with no case here leaves specialItemList null, which gives an empty list.
            switch (m_eItemType) {
                case QuickToUseItemType.Drug:
                    specialItemList = GameConfigData.Get().drug_list;
                    break;
                case QuickToUseItemType.Bomb:
                    specialItemList = GameConfigData.Get().bomb_list;
                    break;
                case QuickToUseItemType.Spade:
                    specialItemList = GameConfigData.Get().spade_list;
                    break;
                case QuickToUseItemType.Scroll:
                    specialItemList = GameConfigData.Get().scroll_list;
                    break;

            }

            // The existing list object is cleared and refilled rather than replaced, so anything
            // holding it sees the new contents.
            if (m_ltQuickToUseItem != null) {
                m_ltQuickToUseItem.Clear();
            } else {
                m_ltQuickToUseItem = new List<QuickToUseModel>();
            }

            if (specialItemList == null) {
                return;
            }

            int nCount = 0;

            // Adds one model per config id, in config order, including items with a count of 0.
            for (int i =0; i < specialItemList.Length; i++) {
                nCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(specialItemList[i], true);
                m_ltQuickToUseItem.Add(new QuickToUseModel(specialItemList[i], nCount));
            }
        }

        public void SetQuickToUse(QuickToUesRoleType eType) {
            m_eRoleType = eType;
            SetUpQuickToUseRoleItemList();
        }

        /// <summary>
        /// Works like the category list but uses the role type, then sorts so that stocked items
        /// come first.
        /// </summary>
        void SetUpQuickToUseRoleItemList() {
            int[] specialItemList = null;
            switch (m_eRoleType) {
                case QuickToUesRoleType.Spirit:
                    specialItemList = GameConfigData.Get().spirit_list;
                    break;
                case QuickToUesRoleType.Enargy:
                    specialItemList = GameConfigData.Get().energy_list;
                    break;

            }

            if (m_ltQuickToUseRoleItem != null) {
                m_ltQuickToUseRoleItem.Clear();
            } else {
                m_ltQuickToUseRoleItem = new List<QuickToUseModel>();
            }

            int nCount = 0;
            if (specialItemList!=null) {
                for (int i = 0; i < specialItemList.Length; i++) {
                    nCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(specialItemList[i], true);
                    m_ltQuickToUseRoleItem.Add(new QuickToUseModel(specialItemList[i], nCount));
                }
            }
            QuickToUseSort(m_ltQuickToUseRoleItem);
        }

        /// <summary>
        /// Moves entries with a positive count in front of those with none and keeps the order
        /// within each group. For example, counts [0,3,0,5] become [3,0,0,5] at i=0, then [3,5,0,0]
        /// at i=1, and at i=2 the scan finds no stock and stops.
        /// </summary>
        void QuickToUseSort(List<QuickToUseModel> ltModels) {

            if(ltModels == null)
            {
                return;
            }

            int nIndex = 0;
            int nResIndex = 0;
            QuickToUseModel aModel = null;
            for(int i = 0; i < ltModels.Count; i++)
            {
                if (ltModels[i].nItemCount > 0)
                {
                    nIndex+=1;
                }
                else
                {
                    for (int j = i+1; j < ltModels.Count; j++)
                    {
                        if(ltModels[j].nItemCount > 0)
                        {
                            aModel = ltModels[j];
                            ltModels.RemoveAt(j);
                            // nIndex is the position just after the stocked prefix, so the found
                            // entry joins that prefix and the empty entry at i shifts right by
                            // one.
                            ltModels.Insert(nIndex++, aModel);
                            break;
                        }
                        nResIndex = j + 1;
                    }

                    // nResIndex reaches Count only when the scan after i found no stocked entry,
                    // so every remaining entry is empty and sorting is finished.
                    if(nResIndex >= ltModels.Count)
                    {
                        break;
                    }
                }
            }
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_QuickUse;
        }

        /// <summary>
        /// Unlike the other two lists, this one is sorted by ascending item id, not by stock.
        /// </summary>
        void SetHealthPoolItemList() {
            int[] specialItemList = GameConfigData.Get().bloodpool_list;

            if (m_ltHealthPoolItem == null) {
                m_ltHealthPoolItem = new List<QuickToUseModel>();
            }
            m_ltHealthPoolItem.Clear();

            if (specialItemList == null) {
                return;
            }
            int nCount = 0;

            for (int i = 0; i < specialItemList.Length; i++) {
                nCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(specialItemList[i], true);
                m_ltHealthPoolItem.Add(new QuickToUseModel(specialItemList[i], nCount));
            }

            m_ltHealthPoolItem.Sort(SortHealtPoolItemList);
        }

        int SortHealtPoolItemList(QuickToUseModel _item1, QuickToUseModel _item2)
        {
            return _item1.nID.CompareTo(_item2.nID);
        }
    }
}
