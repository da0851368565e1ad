/*
 * Runs the four-slot quick-use bar for special items on the main UI. Slot contents come from
 * ItemLogic.SpecialItemsArray, a list of model ids with 0 for an empty slot, and are mirrored into
 * an array of cells that the SpecialItems property creates on first read. Bag and special-item
 * events refresh those cells. When a slot's count drops to 0, SetupOne swaps in the best usable
 * item of the same type and writes it back into SpecialItemsArray. Each change reaches the view
 * through the public delegates, and the UseItem methods consume one item from a slot or by id.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using System.Collections.Generic;
	using RENLABEX.Data;
	using RENLABEX.Game;
	using LiteExtra;

    public class UiSpecialItemLogic : BomberUiLogicBase
    {
		/// <summary>
		/// Values are slot indices 0 to 3, cast to int by UseItem and AutoUseItem to index the slot
		/// array.
		/// </summary>
		public enum E_SpecialItemPositionType
        {
			E_Medicines = 0,
            E_Boomer,
            E_Candle,
            E_FlashLight,
        }
        private const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UseSpecialItemWindow/ui_UseSpecialItemWindow.prefab";
        public const string const_strItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UseSpecialItemWindow/UseSpecialItemWindow_toolModel.prefab";


        private RENLABEX.Game.CMoudlePlay m_moudlePlay;

        /// <summary>
        /// Parallel to m_aryNames and exposed through InitialIcons and InitialNames.
        /// OpenQuickUseWindou matches an id against this array first to pick the default slot.
        /// </summary>
        private int[] m_aryIcons = new int[]{ 91200307, 91200305, 91201979, 91206839};
        private int[] m_aryNames = new int[] { 90094516, 90094517, 90094519, 90176547 };

        /// <summary>
        /// Fallback item type per slot index, read by UpdateSpeicalItemListCount when a slot has
        /// neither a cell nor a configured model id.
        /// </summary>
        private EItemType[] m_aryType = new EItemType[] { EItemType.E_Medicines, EItemType.E_Candle, EItemType.E_shovel, EItemType.E_CallScroll };
        /// <summary>
        /// Stays null until SpecialItems is first read; the update methods leave the slots alone
        /// before then.
        /// </summary>
        private CItemBaseCell[] m_arySpecialItems = null;

        public UiSpecialItemLogic(CMoudlePlay moudlePlay)
        {
            m_moudlePlay = moudlePlay;
        }

		public CMoudlePlay MoudlePlay
        {
            get { return m_moudlePlay; }
        }

		public CSprite m_aSptite
		{
			get
			{
				return null;
			}
		}
		
        #region Public
        /// <summary>
        /// 打开功能窗口。允许重复打开;
        /// </summary>
        public override void Open () 
		{ 
            // Closing first removes the previous Open's subscriptions, so a repeated Open does not
            // add each handler twice.
            if (this.IsShowing)
            {
                this.Close();
            }
           
            AddNeedResources(UiSpecialItemLogic.const_strUiPath, TUiResourceType.EUi, false);
            AddNeedResources(UiSpecialItemLogic.const_strItemPanel, TUiResourceType.EPanel, false);
            
            // Subscriptions are made only when ItemLogic exists, and Close removes them under the
            // same test, so the two stay paired.
            if (null != m_moudlePlay && null != m_moudlePlay.ItemLogic)
            {
                m_moudlePlay.World.EventSelfEnterScene += OnSelfEnterScene;
                m_moudlePlay.ItemLogic.EventOnBagUpdate += OnBagInfoUpdate;
                m_moudlePlay.ItemLogic.EventUpdateSpecialItem += OnBagInfoUpdate;
                m_moudlePlay.ItemLogic.EventNormalItemUseCDTimeUpdate += OnNormalItemUseCDTimeUpdate;
                m_moudlePlay.LogicActivity.EventDiggingTreasureOpenQuickUse += SelectShovelitem;
            }
			// This event is static, so until Close removes the handler it holds a reference to
			// this instance.
			CCarSprite.EventSelfOnOrOffCar += OnCarPassengerChange;
			
            base.Open ();
        }

        public void SelectShovelitem()
        {
            if (EventSelectShovelItem != null)
            {
                EventSelectShovelItem(); 
            }
            if (MoudlePlay.UIActivityLogic.IsShowing)
            {
                MoudlePlay.UIActivityLogic.Close();
            }
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();

            // Runs the enter-scene handler once, so its setup also covers the scene already
            // current when loading finishes.
            OnSelfEnterScene();
        }

		private void OnCarPassengerChange(bool bIsTrue)
		{
			if (null != EventCarInfoChange)
			{
				EventCarInfoChange(bIsTrue);
			}
		}

        public override void Close()
        {
            if (null != m_moudlePlay && null != m_moudlePlay.ItemLogic)
            {
                m_moudlePlay.World.EventSelfEnterScene -= OnSelfEnterScene;
                m_moudlePlay.ItemLogic.EventOnBagUpdate -= OnBagInfoUpdate;
                m_moudlePlay.ItemLogic.EventUpdateSpecialItem -= OnBagInfoUpdate;
                m_moudlePlay.ItemLogic.EventNormalItemUseCDTimeUpdate -= OnNormalItemUseCDTimeUpdate;
                m_moudlePlay.LogicActivity.EventDiggingTreasureOpenQuickUse -= SelectShovelitem;  
            }
			CCarSprite.EventSelfOnOrOffCar -= OnCarPassengerChange;
			
			base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        #region Logic Event
        /// <summary>
        /// Handles the special-item event with a full rebuild of the slots. The two-argument
        /// overload below handles bag changes with a count refresh only. Each subscription in Open
        /// binds to the overload whose signature matches its event's delegate.
        /// </summary>
        private void OnBagInfoUpdate()
        {
            UpdateSpeicalItemList();
            if (null != EventUpdate)
            {
                EventUpdate();
            }
        }    
        private void OnBagInfoUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            UpdateSpeicalItemListCount();
            if (null != EventUpdate)
            {
                EventUpdate();
            }
        } 
        /// <summary>
        /// The type and time are dropped, because the relayed delegate takes no arguments.
        /// </summary>
        private void OnNormalItemUseCDTimeUpdate(int nType, int nTimeS)
        {
            if (null != EventNormalItemUseCDTimeUpdate)
            {
                EventNormalItemUseCDTimeUpdate();
            }
        }
        #endregion

        /// <summary>
        /// Among the player's items of this type that pass the level check, returns the model id
        /// with the highest para5, or -1 when none qualifies. Ties keep the first because the
        /// comparison is strict, and para5 of 0 still beats the starting -1. Example: items with
        /// para5 2 and 3 passing and 5 failing give the id of the para5 3 item.
        /// </summary>
        private int SetupOne(EItemType eType)
        {
            int nModelId = -1;
                    
            if (null != m_moudlePlay)
            {
                CNormalItemInfo[] itemInfos = m_moudlePlay.ItemLogic.GetNormalItemsByType((int)eType);
                if (null != itemInfos)
                {
                    int smallLevel = -1;
                    for (int i = 0; i < itemInfos.Length; i++)
                    {
                        int smallLevel1 = itemInfos[i].aModelData.para5;
                        if (MoudlePlay.RoleInfo.ComparisonLevel(itemInfos[i].aModelData.level_limited) && smallLevel1 > smallLevel)
                        {
                            nModelId = itemInfos[i].aModelData.iId;
                            smallLevel = smallLevel1;
                        }
                    }
                }
            }
            return nModelId;
        }
        private void InitSpeicalItemsList()
        {
                UpdateSpeicalItemList();
        }

        /// <summary>
        /// Rebuilds the slots from SpecialItemsArray, where 0 means an empty slot. Entries past the
        /// four slots are skipped, and nothing is done until the slot array exists.
        /// </summary>
        private void UpdateSpeicalItemList()
        {
                if (m_arySpecialItems != null && m_moudlePlay.ItemLogic.SpecialItemsArray != null)
                {
                    for (int i = 0; i < m_moudlePlay.ItemLogic.SpecialItemsArray.Length; i++)
                    {
                        if (i >= m_arySpecialItems.Length || m_moudlePlay.ItemLogic.SpecialItemsArray[i] == 0)
                        {
							if (i < m_arySpecialItems.Length)
							{
								m_arySpecialItems[i] = null;
							}
                            continue;
                        }

						// A new cell is made on each rebuild, and its Count is read with binding
						// ignored.
						m_arySpecialItems[i] = new CItemBaseCell(m_moudlePlay.ItemLogic.GetNormalItemByModelId(m_moudlePlay.ItemLogic.SpecialItemsArray[i]) as CItemBaseInfo);
						m_arySpecialItems[i].Count = m_moudlePlay.ItemLogic.GetItemCountIgnoreBind(m_moudlePlay.ItemLogic.SpecialItemsArray[i], true);
                    }
                }
            }

        /// <summary>
        /// The default index is the id's position in m_aryIcons, so the third entry gives index 2.
        /// Failing that, it is the slot whose model id equals the id. With no match the quick-use
        /// window opens on index 0.
        /// </summary>
        public void OpenQuickUseWindou(int nDefaultIconId)
        {
            if (m_moudlePlay != null)
            {
                int nDefaultIndex = -1;
                for (int i = 0; i < m_aryIcons.Length; i++)
                {
                    if (m_aryIcons[i] == nDefaultIconId)
                    {
                        nDefaultIndex = i;
                        break;
                    }
                }
                if (nDefaultIndex == -1 && m_arySpecialItems != null)
                {
                    for (int i = 0; i < m_arySpecialItems.Length; i++)
                    {
                        if (m_arySpecialItems[i] != null && m_arySpecialItems[i].Meta != null && m_arySpecialItems[i].Meta.nModelId == nDefaultIconId)
                        {
                            nDefaultIndex = i;
                            break;
                        }
                    }
                }

                m_moudlePlay.OpenUiForType(E_UIForType.UI_QuickUse, 1, nDefaultIndex == -1 ? 0 : nDefaultIndex);
            }
        }

        public void OnClickAutoTreasure()
        {
            int fengLv = MoudlePlay.RoleInfo.FengShuiLevel;
            // Works only when the world template has world_type 1 and a non-zero wb_fengshui.
            // There, if SelectMaxTrans finds nothing, the method ends without a notice.
            if( MoudlePlay.World.DatWorldTemplate.world_type == 1 && MoudlePlay.World.DatWorldTemplate.wb_fengshui != 0)
            {
                //寻找地图类型
	            WorldData info = SelectMaxTrans(fengLv);
                //打开自动补满
                if (info != null)
                {
                    MoudlePlay.ChapterProgressMainLogic.ChapterProgressLogic.OneKeyFindAcupointShovelLogic.SetDataInfo(info, TreasureDataType.Shovel);
                    MoudlePlay.ChapterProgressMainLogic.ChapterProgressLogic.OneKeyFindAcupointShovelLogic.Open();
                    return;
                }

            }
            else
            {
                MoudlePlay.ShowNotice(90176463);
                //不是野外地图 不能自动补满
            }
        }

        /// <summary>
        /// Scans treasure rows of type 5 whose chapter is open and splits each row's para1 on
        /// commas into world ids; text that fails to parse becomes 0. It keeps the world with the
        /// highest wb_fengshui not above fengLv: with fengLv 4 and worlds needing 2, 5 and 3, the
        /// one needing 3 wins. Equal levels keep the first found. When none qualifies, iMaxFengLvId
        /// stays 0 and the result is a collected world with id 0, if any, else null.
        /// </summary>
        private WorldData SelectMaxTrans(int fengLv)
        {
            Dictionary<int, TreasureData> src = AData<TreasureData>.Dict.GetRawDict();

            List<int> lChapterId = new List<int>();

            Dictionary<int, WorldData> mapDict = new Dictionary<int,WorldData>();
            int iMaxFengLv = 0;
            int iMaxFengLvId = 0;
            foreach (var kv in src)
            {
                TreasureData tempData = kv.Value;
                if (tempData == null)
                {
                    continue;
                }

                if (tempData.type != 5)
                {
                    continue;
                }

                int nChapterId = tempData.chapter_id;
                if (!this.MoudlePlay.LogicTreasure.IsOpenChapterById(nChapterId))
                {
                    continue;
                }


                // The list is cleared for each row, so a row whose chapter is missing from the
                // chapter table adds no ids.
                lChapterId.Clear();
                ChapterData chapterData;
                if (AData<ChapterData>.Dict.TryGetValue(nChapterId, out chapterData))
                {
                    string[] temp = tempData.para1.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    for (int j = 0; j < temp.Length; j++)
                    {
                        int iTemp = 0;
                        int.TryParse(temp[j], out iTemp);
                        lChapterId.Add(iTemp);
                    }
                }
                for (int i = 0; i < lChapterId.Count; i++)
                {
                    WorldData info = null;
                    if (AData<WorldData>.Dict.TryGetValue(lChapterId[i], out info))
                    {
                        if (fengLv >= info.wb_fengshui && info.wb_fengshui > iMaxFengLv)
                        {
                            iMaxFengLv = info.wb_fengshui;
                            iMaxFengLvId = info.iId;
                        }
                        // A world id listed in more than one row is stored once.
                        mapDict[info.iId] = info;
                    }
                }
            }
            if (mapDict.ContainsKey(iMaxFengLvId))
            {
                return mapDict[iMaxFengLvId];
            }
            return null;
        }

        /// <summary>
        /// Refreshes slot counts and builds a replacement for SpecialItemsArray in nModelIds.
        /// There, 0 means keep the current entry, -1 means clear it, and any other value is a new
        /// model id. A slot that ran out gets the best item of its own type. An empty, unconfigured
        /// slot gets the best item of its m_aryType type.
        /// </summary>
        private void UpdateSpeicalItemListCount()
        {
            int nModelId = -1;
            int[] nModelIds = null;  // 数量为0的索引，使用同类型的

				if (m_arySpecialItems != null)
				{
					if (nModelIds == null)
					{
					nModelIds = new int[m_moudlePlay.ItemLogic.SpecialItemsArray.Length];
					}
					// SpecialItemsArray is indexed for each of the four slots, so it needs at
					// least four entries.
					for( int i = 0; i< m_arySpecialItems.Length;i++)
					{
						// 有物品
						if (m_arySpecialItems[i] != null && m_arySpecialItems[i].Meta != null)
						{
							
							m_arySpecialItems[i].Count = m_moudlePlay.ItemLogic.GetItemCountIgnoreBind(m_moudlePlay.ItemLogic.SpecialItemsArray[i], true);
							if (m_arySpecialItems[i].Count == 0)
							{
								nModelId = SetupOne((EItemType)m_arySpecialItems[i].Meta.aModelData.type);
								if (nModelId != -1)
								{
									nModelIds[i] = nModelId;
								}
								else
								{
									m_arySpecialItems[i] = null;
									nModelIds[i] = -1;
								}
								
							}
							
						}
						// 没有物品
						else if (m_moudlePlay.ItemLogic.SpecialItemsArray[i] != 0)
						{
							m_arySpecialItems[i] = new CItemBaseCell(m_moudlePlay.ItemLogic.GetNormalItemByModelId(m_moudlePlay.ItemLogic.SpecialItemsArray[i]) as CItemBaseInfo);
							m_arySpecialItems[i].Count = m_moudlePlay.ItemLogic.GetItemCountIgnoreBind(m_moudlePlay.ItemLogic.SpecialItemsArray[i], true);
						}
						else if (i < m_aryType.Length)
						{
							nModelId = SetupOne(m_aryType[i]);
							if (nModelId != -1)
							{
								nModelIds[i] = nModelId;
							}
						}
					}
					// Example: start with [A, 0, C, D], where A ran out and has substitute B, slot
					// 1 has no fallback item, and C ran out with none. The result is [B, 0, 0, D],
					// and C's cell is removed. A's cell keeps count 0 until the next full rebuild.
					if (nModelIds != null)
					{
						for (int i = 0; i < m_moudlePlay.ItemLogic.SpecialItemsArray.Length; ++i)
						{
							if (nModelIds[i] == 0)
							{
								nModelIds[i] = m_moudlePlay.ItemLogic.SpecialItemsArray[i];
							}
							else if (nModelIds[i] == -1)
							{
								nModelIds[i] = 0;
							}
						}
						m_moudlePlay.ItemLogic.SpecialItemsArray = nModelIds;
					}
					
				}
		}
        #endregion
        #region Public Function
        /// <summary>
        /// With no stock, shows a notice and opens the quick-use window on the slot holding that
        /// model id. Otherwise uses one item and raises EventUseItem, unless the item table gives
        /// type 17.
        /// </summary>
        public void UseItem(int itemId)
        {
            if (m_moudlePlay != null && m_moudlePlay.ItemLogic != null)
            {
                if (m_moudlePlay.ItemLogic.GetItemCountIgnoreBind(itemId, true) < 1)
                {
                    m_moudlePlay.ShowNotice(90091175);
                    OpenQuickUseWindou(itemId);
                    return;
                }

                m_moudlePlay.ItemLogic.UseNormalItem(itemId, 1);

                ItemBaseData info = AData<ItemBaseData>.Dict[itemId];
                if (info != null)
                {
                    if (info.type != 17 && EventUseItem != null)
                    {
                        EventUseItem();
                    }
                }
                else if (EventUseItem != null)
                    EventUseItem();
            }
        }
        /// <summary>
        /// Uses one item from the slot without a count or cooldown check. AutoUseItem also needs
        /// CanUseItem to pass and para8 to be 0.
        /// </summary>
        public void UseItem(E_SpecialItemPositionType eType)
        {
            int index = (int)eType;
            if (m_arySpecialItems != null && m_arySpecialItems.Length > index)
            {
                if (m_arySpecialItems[index] != null && m_arySpecialItems[index].Meta != null)
                {
                    m_moudlePlay.ItemLogic.UseNormalItem(m_arySpecialItems[index].Meta.aModelData.iId, 1);
                    if (EventUseItem != null)
                        EventUseItem();
                }
            }
        }
        public void AutoUseItem(E_SpecialItemPositionType eType)
        {
            int index = (int)eType;
            if (m_arySpecialItems != null && m_arySpecialItems.Length > index)
            {
				if (m_arySpecialItems[index] != null && m_arySpecialItems[index].Meta != null && CanUseItem(m_arySpecialItems[index].Meta.aModelData) && m_arySpecialItems[index].Meta.aModelData.para8 == 0)
                {
                    m_moudlePlay.ItemLogic.UseNormalItem(m_arySpecialItems[index].Meta.aModelData.iId, 1);
                    if (EventUseItem != null)
                        EventUseItem();
                }
            }
        }

        /// <summary>
        /// An item is usable when no cooldown record exists or its finish time is not after
        /// CTools.TickCount(). alone_cd equal to 1 is passed as bAloneCd. A missing module also
        /// yields no record, so the result is true.
        /// </summary>
        public bool CanUseItem(ItemBaseData itemData)
        {
            if (itemData == null)
            {
                return false;
            }

            // 具有CD
            CNormalItemCDTime cdtime = GetItemCDTimeByTypeOrId(itemData.type, itemData.alone_cd==1, itemData.iId, itemData.Type_CD_S);
            if (cdtime == null ||cdtime.nFinishTime <= CTools.TickCount())
            {
                return true;
            }

            return false;
        }

        public CNormalItemCDTime GetItemCDTimeByTypeOrId(int nType, bool bAloneCd, int nItemId, int nTotalTime = 0)
        {
            if (m_moudlePlay != null)
            {
                return m_moudlePlay.ItemLogic.GetNormalItemUseCDTime(nType, bAloneCd, nItemId, nTotalTime);
            }
            return null;
        }

        public int GetItemCountIgnoreBind(int nMoudelId)
        {
            if (m_moudlePlay != null)
            {
                return m_moudlePlay.ItemLogic.GetItemCountIgnoreBind(nMoudelId, true);
            }
            return 0;
        }

        public void SendGetOutMsg()
        {
            if (m_moudlePlay != null && m_moudlePlay.World.SelfController.VehicleActor is CCarSprite)
            {
                (m_moudlePlay.World.SelfController.VehicleActor as CCarSprite).SendCGetOffCarSpriteMsg();
            }
        }

        /// <summary>
        /// Raises EventHide with true and leaves the slots unchanged.
        /// </summary>
        public void Reset()
        {
            if (null != this.EventHide)
            {
                this.EventHide(true);
            }
        }

        #endregion

        public int[] InitialIcons
        {
            get { return m_aryIcons; }
        }
        public int[] InitialNames
        {
            get { return m_aryNames; }
        }

        /// <summary>
        /// The first read creates four empty slots and fills them from SpecialItemsArray. Later
        /// reads return the same array, which the update methods change in place.
        /// </summary>
        public CItemBaseCell[] SpecialItems
        {
            get
            {
                if (m_arySpecialItems == null)
                {
                    m_arySpecialItems = new CItemBaseCell[4];
                    InitSpeicalItemsList();
                }

                return m_arySpecialItems;
            }
        }
        #region Event

        public delegate void DelegateUpdate( );
		public delegate void DelegateNormalItemUseCDTimeUpdate();
        public delegate void DelegateUseItem();
		public delegate void DelegateCarInfoChange(bool bIsTrue);
		public delegate void DelegateHide(bool key);
		public delegate void DelegateSelectShovelItem();

        /// <summary>
        /// These public delegate fields are raised only after a null check. EventUpdate follows
        /// both the full rebuild and the count refresh.
        /// </summary>
        public DelegateUpdate EventUpdate;
        public DelegateNormalItemUseCDTimeUpdate EventNormalItemUseCDTimeUpdate;
        public DelegateUseItem EventUseItem;
		public DelegateCarInfoChange EventCarInfoChange;
		public DelegateHide		EventHide;
		public DelegateSelectShovelItem EventSelectShovelItem;
        #endregion

    }
}
