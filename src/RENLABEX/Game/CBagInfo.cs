/*
 * Holds one bag's items from the server and a derived list of stack cells used to count occupied
 * slots. SetupFromServer fills the item list from each item-kind list in the message and sizes the
 * bag. The cells are built lazily, on the first read of Cells or call to InitCell or IsAddItem, by
 * splitting each item's count by its stack limit. Once cells exist, AddItem and DelItem keep both
 * lists in step and refresh the cached count of non-empty cells; before that only the item list
 * changes. ReSort rebuilds the cells from the items, and the query methods scan the item list.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
namespace RENLABEX.Game
{ 
	/// <summary>
	/// 普通物品冷却
	/// </summary>
	public class CNormalItemCDTime
	{
		public int nItemId;
		public int nItemType;
		public int nStartTime;
		public int nFinishTime;
		public int nTotalTime;
		
		public CNormalItemCDTime(){}
	}
	
	/// <summary>
	/// Keeps two views of the contents. m_ltItems has one entry per distinct item with its total
	/// count. m_ltItemsCelled has one entry per occupied slot, and a null entry there is a slot
	/// emptied by DelItem that AddItem may fill again.
	/// </summary>
	public class CBagInfo
	{	
		private int m_nBagType = 0;			         // 背包类型	
		private int m_nBagSize = 0;			     	 // 格子个数
		/// <summary>
		/// Bag size without the cells of the current extra grade, while m_nBagSize includes them;
		/// only VipLevelUpRefreshInfo sets either.
		/// </summary>
		private int m_nBagSizeReal = 0;
		private int m_extraGradeId = 0;
		public int ExtraGradeId{get{return m_extraGradeId;}}
		public int ExtraGradeCount{get{ return CTools.GetExtraBagCellCount (m_extraGradeId);}}
		public int ExtraGradePropCount {get{ return CTools.GetExtraBagCellPropCount (m_extraGradeId);}}
		
		/// <summary>
		/// Set to true by every SetupFromServer; this class never reads or clears it.
		/// </summary>
		public bool BRefreshCount {get;set;}
		
		/// <summary>
		/// Stays false until InitCell runs. While false, AddItem and DelItem leave the cell list
		/// alone, and the cells are later built from the item list in full.
		/// </summary>
		private bool m_bCellInit = false;
		
		private List<CItemBaseInfo> m_ltItems = new List<CItemBaseInfo>();                            // 物品
		private List<CItemBaseCell> m_ltItemsCelled = new List<CItemBaseCell>();					  // 物品归类
		
		public List<CItemBaseInfo> Items {get { return m_ltItems;} }
		
		/// <summary>
		/// Builds the cells on first read, so reading this also switches AddItem and DelItem to
		/// keeping cells in step.
		/// </summary>
		public List<CItemBaseCell> Cells
		{
			get 
			{ 
				if (m_bCellInit == false)
				{
					InitCell ();
				}
				
				return m_ltItemsCelled;	
			} 
			
		}
		
		public int BagType 
		{
			get { return m_nBagType;}	
		}
		
		public int BagSize 
		{
			get { return m_nBagSize;}	
		}
		
		public int RealBagSize
		{
		    get { return m_nBagSizeReal;}	
		}
		
		/// <summary>
		/// Empties both lists but keeps m_bCellInit, bag type and sizes, so a bag whose cells were
		/// built stays in cell-tracking mode with no cells.
		/// </summary>
		public void ReleaseBag()
		{
			if(null != m_ltItems)
			{
			     m_ltItems.Clear ();
			}
			
			if(null != m_ltItemsCelled)
			{
			     m_ltItemsCelled.Clear ();
			}
			
			m_nNoEmptyCellCount = 0;
			
		}
		
		
		/// <summary>
		/// Both sizes add the template's begin_max, the VIP backpack_grid and the extra cells
		/// already bought for m_extraGradeId; m_nBagSize also adds that grade's cell count.
		/// Example: 50, 10, 5 and 5 give BagSize 70 and RealBagSize 65.
		/// </summary>
		public void VipLevelUpRefreshInfo()
		{
			m_nBagSize = LiteExtra.AData<BagData>.Dict[this.m_nBagType].begin_max +
				CTools.GetVipPrivilege ().backpack_grid + CTools.GetAlreadyExtraBagCellCount(this.m_extraGradeId) +
				CTools.GetExtraBagCellCount(this.m_extraGradeId);
			
			m_nBagSizeReal = LiteExtra.AData<BagData>.Dict[this.m_nBagType].begin_max +
				CTools.GetVipPrivilege ().backpack_grid + CTools.GetAlreadyExtraBagCellCount(this.m_extraGradeId);
		}
		
		
		
		/// <summary>
		/// Appends to m_ltItems without clearing it, so loading the same bag twice without
		/// ReleaseBag stores each item twice. Cells are not touched here, so cells already built do
		/// not show these items until ReSort.
		/// </summary>
		public void SetupFromServer(message.BagItemDataInfo msgBagInfo)
		{
			
			m_nBagType = msgBagInfo.bagType;
			BRefreshCount = true;
			// The key used by the CTools grade lookups is one more than the server count:
			// extraGradeCount 2 gives 3.
			m_extraGradeId = msgBagInfo.extraGradeCount + 1;
		    // For bag type 7 the sizes keep their previous values, which are zero on a new
		    // instance, so IsAddItem and IsBagFull both return false for it.
		    if (msgBagInfo.bagType != 7)
			{
			    VipLevelUpRefreshInfo();
			}
			
			
			// Each item kind arrives in its own list and is wrapped in its matching client type.
			// Null lists and null entries are skipped, and the order of the kinds here sets the
			// order of m_ltItems.
			if (msgBagInfo.itemInfos != null)
			{
			    for (int i = 0; i < msgBagInfo.itemInfos.Count; ++i)
			    {
					message.NormalItemInfo itemInfo = msgBagInfo.itemInfos[i];
					
					if (itemInfo != null)
					{
					   CNormalItemInfo itemAdd = new CNormalItemInfo(itemInfo);							     
					   m_ltItems.Add(itemAdd);
					}
				}   
			}
			
			if (msgBagInfo.equipItemInfos != null)
			{
			    for (int i = 0; i < msgBagInfo.equipItemInfos.Count; ++i)
			    {
					message.EquipItemInfo equipInfo = msgBagInfo.equipItemInfos[i];
					
					if(equipInfo != null)
					{
					    CEquipItemInfo equipItem = new CEquipItemInfo(equipInfo);
					    m_ltItems.Add (equipItem);
					}
			    }   
			}
			
			if (msgBagInfo.antiqueItemInfo != null)
			{
			   for (int i = 0; i < msgBagInfo.antiqueItemInfo.Count; ++i)
			   {
					message.AntiqueItemInfo antiqueInfo = msgBagInfo.antiqueItemInfo[i];
						
					if(antiqueInfo != null)
					{
					     CAntiqueItemInfo antiqueItem = new CAntiqueItemInfo(antiqueInfo);
					     m_ltItems.Add(antiqueItem);	
					}
			    }	
			}
			
			if (msgBagInfo.litimedTimeItemInfo != null)
			{
				for (int i = 0; i < msgBagInfo.litimedTimeItemInfo.Count; ++i)
				{
					message.LitimedTimeItemInfo  litinodTimeInfo = msgBagInfo.litimedTimeItemInfo[i];
					
					if (litinodTimeInfo != null)
					{
						CLimitedTimeNoramlItemInfo limitedTime = new CLimitedTimeNoramlItemInfo(litinodTimeInfo);
						m_ltItems.Add(limitedTime);
					}
				}
			}
			
			if(msgBagInfo.amuletInfo != null && msgBagInfo.amuletInfo.Count > 0)
			{
			    for(int i = 0; i < msgBagInfo.amuletInfo.Count; i++)
				{
					message.AmuletInfo amuletItemInfo = msgBagInfo.amuletInfo[i];
					
					if(amuletItemInfo != null)
					{
					    CAmuletItemInfo amulet = new CAmuletItemInfo(amuletItemInfo);	
						m_ltItems.Add (amulet);
					}
				}
			}
			
			if(msgBagInfo.mountEquip != null && msgBagInfo.mountEquip.Count > 0)
			{
				  for (int i = 0; i < msgBagInfo.mountEquip.Count; i++)
				  {
						message.MountEquipInfo mItemInfo = msgBagInfo.mountEquip[i];
						
						if(mItemInfo != null)
						{
						    CMountPartItemInfo mountPart = new CMountPartItemInfo(mItemInfo);
						    m_ltItems.Add (mountPart);
						}
				  }		
			}
			
			if(msgBagInfo.spiritStoneEquip != null && msgBagInfo.spiritStoneEquip.Count > 0)
			{
				for(int i=0; i < msgBagInfo.spiritStoneEquip.Count; i++)
				{
					message.SpiritStoneEquipInfo sItemInfo = msgBagInfo.spiritStoneEquip[i];
					
					if(sItemInfo != null)
					{
					    CMountSpiritStonePartItemInfo mountSpiritStonePart = new CMountSpiritStonePartItemInfo (sItemInfo);							
						m_ltItems.Add (mountSpiritStonePart);
					}
				}	
			}
			
			if (msgBagInfo.diagramEquip != null && msgBagInfo.diagramEquip.Count > 0)
			{
				for (int i = 0; i < msgBagInfo.diagramEquip.Count; i++)
				{
					message.EightDiagramEquipInfo eInfo = msgBagInfo.diagramEquip[i];
					
					if (eInfo != null)
					{
						CEightDiagramEquipInfo eightDiagramEquip = new CEightDiagramEquipInfo (eInfo);
						m_ltItems.Add (eightDiagramEquip);
					}
				}
			}
		}
		
		private void SortBagItem()
		{
			if(null != m_ltItems)
			{
				for(int i = 0; i < m_ltItems.Count; ++i)
				{
					ItemBaseData itemData = m_ltItems[i].aModelData;
				}
			}
		}
		
		/// <summary>
		/// Appends to the cell list without clearing it; ReSort clears before calling it.
		/// </summary>
		public void InitCell()
		{
			SetupCell();
			
			m_bCellInit = true;
		}
		
		/// <summary>
		/// Splits each item's count into full stacks of num_limited plus one partial stack: count
		/// 25 with num_limited 10 gives cells of 10, 10 and 5. Items with no template, or with
		/// num_limited of 0 or less, get no cell and take no slot.
		/// </summary>
		public void SetupCell()
		{
			if (null == m_ltItems || null == m_ltItemsCelled)
			{
				return;
			}
			
			for (int i = 0; i < m_ltItems.Count; ++i)
			{
			        CItemBaseInfo item = m_ltItems[i];	
			
                    if (item != null && item.aModelData != null)
				    {   
					        int nModelId = item.nModelId;

					    if (item.aModelData.num_limited > 0)
					    {
						        int nFullCount = item.nCount/item.aModelData.num_limited;
						        int nNormal = item.nCount%item.aModelData.num_limited;
							
						        for (int j = 0; j < nFullCount; ++j)
						        {
							         CItemBaseCell itemCell = new CItemBaseCell(item);
							         itemCell.Count = item.aModelData.num_limited;
							         m_ltItemsCelled.Add (itemCell);	
						         }
						
						        if (nNormal > 0)
						        {
						      	    CItemBaseCell itemCell = new CItemBaseCell(item);
							        itemCell.Count = nNormal;
							        m_ltItemsCelled.Add (itemCell);
						        }
					    }  
				    }
			}
			
			// Cached so GetNoEmptyCellCount and IsBagFull need not rescan the cells.
			m_nNoEmptyCellCount = _GetNoEmptyCellCount ();
		}
		
		/// <summary>
		/// Returns true only when a new entry was added to m_ltItems. bMergedItemInfo is set when an
		/// existing entry was merged. outBNewCell
		/// reports whether any cell was created.
		/// </summary>
		public bool AddItem(CItemBaseInfo aItemAdd, out bool outBNewCell)
		{
			outBNewCell = false;
			// Items with no model id or no template are rejected before either list changes.
			if(aItemAdd.nModelId == 0 || aItemAdd.aModelData == null)
			{
				return false;
			}
			
			CItemBaseInfo itemCur = null;
			bool bMergedItemInfo = false;
			// Merges into the first entry that IsSame matches by adding the counts. The incoming
			// object is then not stored, and itemCur refers to the existing entry.
			for (int nIndex = 0; nIndex < m_ltItems.Count; ++nIndex)
			{
				if(m_ltItems[nIndex] != null && m_ltItems[nIndex].IsSame(aItemAdd))
				{
					m_ltItems[nIndex].nCount += aItemAdd.nCount;
				    itemCur = m_ltItems[nIndex];
					bMergedItemInfo = true;
					break;
				}
			}
			
			if(!bMergedItemInfo)
			{
				itemCur = aItemAdd;
				m_ltItems.Add(aItemAdd);
			}
			
			// add to cells
			if (m_bCellInit)
			{
				// Only the added amount is placed in cells, not the merged total; cells already
				// holding the same item are topped up first.
				int nRestCount = aItemAdd.nCount;
				int nCurEmptyPosIndex = -1;
				if(bMergedItemInfo)
				{
					// check and add left cells
					for (int i=0; i<m_ltItemsCelled.Count; ++i)
					{
						// Records the first null slot, so leftover stacks fill a hole left by
						// DelItem before the list grows.
						if (nCurEmptyPosIndex == -1 && m_ltItemsCelled[i] == null)
						{
							nCurEmptyPosIndex = i;	
						}
						
						if (m_ltItemsCelled[i] != null 
						     && m_ltItemsCelled[i].Meta != null 
						    && m_ltItemsCelled[i].Meta.IsSame(aItemAdd))
						{
							// The return value is taken as the amount still to place and carries
							// over to the next matching cell.
							nRestCount = m_ltItemsCelled[i].Add(nRestCount);
	
						    if (nRestCount <= 0)
						    {
							    break;	
						    }
						}
					}
				}
				
				// add new cells
				if (nRestCount > 0)
				{
					outBNewCell = true;
					
					// With no recorded hole the walk starts at slot 0. It steps past occupied
					// slots until it reaches a null slot, or the end of the list, where it
					// appends.
					if(nCurEmptyPosIndex == -1)
					{
						nCurEmptyPosIndex = 0;		
					}
						
				    // Each pass creates one cell, lets it take what it can through Add, and
				    // carries the remainder on to the next slot.
				    while (true)
					{
						if(m_ltItemsCelled.Count <= nCurEmptyPosIndex)
						{
							m_ltItemsCelled.Add(new CItemBaseCell(itemCur));
						}
						else if(m_ltItemsCelled[nCurEmptyPosIndex] == null)
						{
							m_ltItemsCelled[nCurEmptyPosIndex] = new CItemBaseCell(itemCur);
						}
						else
						{
							nCurEmptyPosIndex++;
							continue;
						}
						
					    nRestCount = m_ltItemsCelled[nCurEmptyPosIndex].Add(nRestCount);
						if (nRestCount <= 0)
						{
						    break;	
						}
						
						nCurEmptyPosIndex++;
					}
				}
				
				
				m_nNoEmptyCellCount = _GetNoEmptyCellCount ();
			}

			return !bMergedItemInfo;
		}
		
		/// <summary>
		/// Subtracts from the first matching entry and removes it only when its count reaches
		/// exactly zero; a count that drops below zero stays in the list. Cells are drained from
		/// the end backwards. An emptied cell becomes a null hole rather than being removed, so
		/// later slots keep their positions.
		/// </summary>
		public void DelItem(CItemBaseInfo aItemDel, out bool outBDelCell)
		{
			outBDelCell = false;
			for (int nIndex = 0; nIndex < m_ltItems.Count; ++nIndex)
			{
				if(m_ltItems[nIndex] != null && m_ltItems[nIndex].IsSame(aItemDel))
				{
					m_ltItems[nIndex].nCount -= aItemDel.nCount;
					if(m_ltItems[nIndex] != null)
					{
						if(m_ltItems[nIndex].nCount == 0)
						{
							m_ltItems.RemoveAt(nIndex);
						}
						break;
					}
				}
			}
			
			if (m_bCellInit)
			{
		        int nRestCount = aItemDel.nCount;
					
			    // check and remove from cells
			    for (int i = m_ltItemsCelled.Count - 1; i >= 0; --i)
			    {
				    if (m_ltItemsCelled[i] != null 
					       && m_ltItemsCelled[i].Meta != null 
					       && m_ltItemsCelled[i].Meta.IsSame(aItemDel))
					{
					       nRestCount = m_ltItemsCelled[i].Del(nRestCount);
						
						   if (m_ltItemsCelled[i].Count == 0)
						   {
							   m_ltItemsCelled[i] = null;
							   outBDelCell = true;
						   }
						
						   if (nRestCount <= 0)
						   {
							   break;	
						   }
					   }
				   } 
			    
			   
			    m_nNoEmptyCellCount = _GetNoEmptyCellCount ();
			}
		}
		
		/// <summary>
		/// Rebuilds the cells from m_ltItems, discarding the holes and partial stacks left by
		/// AddItem and DelItem. On a bag whose cells were never built it just builds them.
		/// </summary>
		public void ReSort()
		{
			if (m_bCellInit)
			{
			    m_ltItemsCelled.Clear();
			}
			
			InitCell();			
		}
		
		/// <summary>
		/// 道具数量
		/// </summary>
		public int NormalItemCount(int nItemModelId, bool bIsBind, long exLimitTime = 0)
		{
			// Returns the count of the first entry that matches model, bind flag and exLimitTime
			// exactly, not a sum, and does not check IsCanUse.
			if (m_ltItems != null)
			{
			    for (int i = 0; i < m_ltItems.Count; ++i)
				{
					CItemBaseInfo itemInfo = m_ltItems[i];
					
					if (itemInfo != null 
				         && itemInfo.nModelId == nItemModelId
				         && itemInfo.bIsBind == bIsBind
							&& itemInfo.nExLimitTime == exLimitTime)
					{
						 return itemInfo.nCount;
					}
			    }
			}
			
			return 0;
			
		}
		/// <summary>
		/// Sums every usable entry of the model. With forceUnbound true bound entries are left out;
		/// otherwise bind state is ignored.
		/// </summary>
		public int GetItemCountIgnoreBind(int nItemModelId, bool forceUnbound = false)
		{
			int count = 0;
			if (m_ltItems != null)
			{
				for (int i = 0; i < m_ltItems.Count; ++i)
				{
					CItemBaseInfo itemInfo = m_ltItems[i];
					
					if (itemInfo != null 
					    && itemInfo.nModelId == nItemModelId
					    && ((!forceUnbound) || (!itemInfo.bIsBind))
						 && itemInfo.IsCanUse)
					{
						count += itemInfo.nCount;

					}
				}
			}
			
			return count;
			
		}
		
		
		/// <summary>
		/// Sums the counts of antique entries of this model whose nRealOrFake is 0 and
		/// bAuthenticate is true. Every entry must be non-null, since GetItemType is called on
		/// each.
		/// </summary>
		public int  GetAntiqueIsTrueAndComp(int nItemModelId)
		{
			int count = 0;
			if (m_ltItems != null)
			{
				for (int i = 0; i < m_ltItems.Count; ++i)
				{
					CItemBaseInfo itemInfo = m_ltItems[i];
					if (itemInfo.GetItemType() == ItemType.Antique)
					{
						
						CAntiqueItemInfo tempInfo = m_ltItems[i] as CAntiqueItemInfo;
						if(null != tempInfo)
						{
					          if (tempInfo.nRealOrFake == 0 && tempInfo.bAuthenticate == true && itemInfo.nModelId == nItemModelId)
					          {
						
						          count += itemInfo.nCount;
					         }
						
							
						}
					}
				}
			}
			
			return count;
			
		}
		
		/// <summary>
		/// Same test as GetAntiqueIsTrueAndComp, summed across all antique models.
		/// </summary>
		public int GetAntiqueIsTrueAndCompCount()
		{
			int count = 0;
			if (m_ltItems != null)
			{
				for (int i = 0; i < m_ltItems.Count; ++i)
				{
					CItemBaseInfo itemInfo = m_ltItems[i];
					if (itemInfo.GetItemType() == ItemType.Antique)
					{
						CAntiqueItemInfo tempInfo = m_ltItems[i] as CAntiqueItemInfo;
						if(null != tempInfo)
						{
							if (tempInfo.nRealOrFake == 0 && tempInfo.bAuthenticate == true)
							{
								count += itemInfo.nCount;
							}
						}
					}
				}
			}
			return count;
		}
		
		/// <summary>
		/// 是否存在道具
		/// </summary>
		public bool HaveItem(int nItemModelId)
		{
			// True at the first usable entry of the model, whatever its count or bind state.
			if (m_ltItems != null)
			{
			    for (int i = 0; i < m_ltItems.Count; ++i)
				{
					CItemBaseInfo itemInfo = m_ltItems[i];
					
					if (itemInfo != null 
				         && itemInfo.nModelId == nItemModelId
				         && itemInfo.IsCanUse)
					{
						 return true;
					}
			    }	
				
			}
			return false;
		}
		
		
		/// <summary>
		/// 更新道具信息(特殊属性用)
		/// </summary>
		public static void UpdateEquipItemPropInfo(CEquipItemInfo info, message.SAuthenticateEquipProMsg129 msg, out E_EquipPropUpdateType outPropUpdateType)
		{
            outPropUpdateType = E_EquipPropUpdateType.None;
			// A null info leaves the output as None and changes nothing.
			if (info == null)
            {
                return;
            }
            info.SetupProp(msg.propInfo);
            // The raw name is kept here even when it is turned into text below.
            info.m_strNameSrc = msg.name;

            if (!string.IsNullOrEmpty(msg.name))
            {
                // The name may be a comma-separated list of text ids, each looked up and joined:
                // "12,34" becomes the text of id 12 followed by the text of id 34. If any part is
                // not an integer, the whole raw name is used.
                string[] names = msg.name.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                info.m_strName = "";
                for (int nameIndex = 0; nameIndex < names.Length; ++nameIndex )
                {
                    int tempValue = 0;
                    if (int.TryParse(names[nameIndex], out tempValue))
                    {
                        info.m_strName += CTools.GetTextByStrID(tempValue);
                    }
                    else
                    {
                        info.m_strName = msg.name;
                        break;
                    }
                }
            }

            info.nGSValue = msg.GSValue;
            // The stored type is checked before the overwrite below, so Authenticate is reported
            // only on a change from None to AuthenticateType_ok.
            if (info.eAuthenticateType == AuthenticateType.None || info.eAuthenticateType == AuthenticateType.None)
            {
                if (msg.authenticateType == (int)AuthenticateType.AuthenticateType_ok)
                {
                    outPropUpdateType = E_EquipPropUpdateType.Authenticate;
                }
            }
            info.eAuthenticateType = (AuthenticateType)msg.authenticateType;    // 鉴定状态
            info.nStrengthenLevel = msg.upgradeLevel;                           // 强化等级

            // 设置锻造信息
            info.SetupRefine(msg.refiningIndex);
		}
		
		/// <summary>
	    /// 更新装备信息(通过消息更新属性和名称信息)
	    /// </summary>
		public bool UpdateEquipItemPropInfo(message.SAuthenticateEquipProMsg129 msg, out E_EquipPropUpdateType outPropUpdateType)
		{
            // Updates the first equip entry whose strUid equals msg.equipId through the static
            // overload, and returns false when none matches.
            outPropUpdateType = E_EquipPropUpdateType.None;
			if (m_ltItems != null)
			{
			    for (int i=0; i<m_ltItems.Count; ++i)
				{
					if (m_ltItems[i].GetItemType() == ItemType.Equip)
					{
                        CEquipItemInfo info = (CEquipItemInfo)m_ltItems[i];
						
						if (info.strUid == msg.equipId)
						{
                            UpdateEquipItemPropInfo(info, msg, out outPropUpdateType);
							return true;
						}
                    }
				}
			}
			return false;
		}
		
		

		

		/// <summary>
		/// 根据类型获得道具
		/// </summary>
		public CNormalItemInfo[] GetNormalItemsByType(EItemType eType)
		{
			return GetNormalItemsByType((int)eType);
		}
		
		/// <summary>
		/// Keeps only usable normal items whose template type matches and whose count is positive.
		/// Returns null, not an empty array, when nothing matches or the bag is empty.
		/// </summary>
		public CNormalItemInfo[] GetNormalItemsByType(int nType)
		{
			if (m_ltItems != null && m_ltItems.Count > 0)
			{
				List<CNormalItemInfo> ltItemsRet = new List<CNormalItemInfo>();
				CNormalItemInfo itemCur = null;
				
				for (int i=0; i<m_ltItems.Count; i++)
				{
					if (m_ltItems[i] != null && m_ltItems[i].GetItemType() == ItemType.Normal)
					{
						itemCur = (CNormalItemInfo)m_ltItems[i];
						if (itemCur.aModelData != null && itemCur.aModelData.type == nType && itemCur.nCount > 0 && itemCur.IsCanUse)
						{
							ltItemsRet.Add(itemCur);	
						}
					}
				}
				
				if (ltItemsRet.Count > 0)
				{
					return ltItemsRet.ToArray();
				}
			}	
			
			return null;
		}
		
		/// <summary>
		/// 通过Uid查找设备  
		/// </summary>
		public CItemBaseInfo GetByStrId (string strEquipId)
		{
			// Linear search that returns the first entry with this strUid, or null.
			for (int i=0; i<m_ltItems.Count; ++i)
		    {
				if (m_ltItems[i] != null && m_ltItems[i] != null 
				    && m_ltItems[i].strUid == strEquipId)
				{
					return m_ltItems[i];	
				}
			}
			return null;
		}
		
		/// <summary>
		/// 更换品阶或者拆分 删除Uid 重新生成信息
		/// </summary>
		public void ChangeByStrId(CItemBaseInfo strEquipInfo)
		{
			// Removes the first entry with the same strUid and appends the new info at the end, so
			// its position changes. Nothing happens without a match, and the cells are not rebuilt
			// here.
			for (int i=0; i<m_ltItems.Count; ++i)
			{
				if (m_ltItems[i] != null && m_ltItems[i] != null 
					&& m_ltItems[i].strUid == strEquipInfo.strUid)
				{
					m_ltItems.RemoveAt(i);
					m_ltItems.Add (strEquipInfo);
					return;	
				}
			}
		
		}
		
		/// <summary>
		/// 通过道具模板Id返回道具
		/// </summary>
		public CNormalItemInfo GetByItemModelId(int nModelId)
		{
			// Returns a new summary object, not a stored entry. Its descriptive fields come from
			// the first entry of the model, and its count gets every matching entry's count added,
			// across bind states and item kinds. For example, bound 3 and unbound 4 add 7 with the
			// first entry's bind flag. Returns null when nothing matches.
			CNormalItemInfo ret = null;
			
			
			for (int i=0; i<m_ltItems.Count; ++i)
			{
				
				
				
				CItemBaseInfo item = m_ltItems[i];
				
				if (item != null && item.nModelId == nModelId)
				{
					if (ret == null)
					{
					    ret = new CNormalItemInfo(item.nModelId, item.bIsBind, item.nExLimitTime);
						ret.nExpireTime = item.nExpireTime;
						ret.nQuality = item.nQuality;
						ret.nSubType = item.nSubType;
						ret.nType = item.nType;
						ret.nFloat = item.nFloat;
					}
					ret.nCount += item.nCount;
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Non-antique entries are skipped before the cast, so the cast only sees antique entries.
		/// </summary>
		public CAntiqueItemInfo GetAntiqueItemByAntiqueStrId(string strAntiqueId)
		{
			for (int i=0; i<m_ltItems.Count; ++i)
			{
				if (m_ltItems[i] != null)
				{
					if (m_ltItems[i].GetItemType () == ItemType.Antique)
				    {
					    CAntiqueItemInfo itemInfo = (CAntiqueItemInfo)m_ltItems[i];	
						
					    if (itemInfo != null && itemInfo.KeyAntiqueId == strAntiqueId)  
					    {
							return itemInfo;	
						}
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Returns the value cached by the last cell build, AddItem, DelItem or IsAddItem; it is 0
		/// before the cells are built and after ReleaseBag.
		/// </summary>
		public int GetNoEmptyCellCount()
		{
			return m_nNoEmptyCellCount;
		}
		
		/// <summary>
		/// Counts cells that are non-null, have a positive count and have a Meta; null holes left
		/// by DelItem are not counted.
		/// </summary>
		private int _GetNoEmptyCellCount()
		{
			int nRet = 0;
			for (int i = 0; i < m_ltItemsCelled.Count; ++i)
			{
				if ( m_ltItemsCelled[i] != null  && m_ltItemsCelled[i].Count > 0 && m_ltItemsCelled[i].Meta != null)
				{
					nRet++;
				}
			}

			return nRet;
		}
		
		private int m_nNoEmptyCellCount = 0;
		
		/// <summary>
		/// 背包是否能增加道具
		/// </summary>
        public bool IsAddItem(ItemBaseData aData, int nCount, bool bIsBind = false, long exLimitTime = 0) 
		{
			// A size of 0 or less, as on a bag that VipLevelUpRefreshInfo never sized, refuses
			// every add.
			if (m_nBagSize > 0)
			{
				if (m_bCellInit == false)
				{
					InitCell ();
				}
				// Recounts here rather than trusting the cache.
				m_nNoEmptyCellCount = _GetNoEmptyCellCount ();
					
				// Any free slot accepts the add, whatever its amount.
				if (m_nNoEmptyCellCount < m_nBagSize)
				{
					return true;
				}
				
				if (aData.num_limited == 1 || aData.num_limited == 0)
			    {
				    return m_nNoEmptyCellCount < m_nBagSize;	
				}
				
				// A full bag accepts the add only if the existing partial stack has room. With
				// num_limited 10 and 23 held, 3 sit in a partial stack, so up to 7 more fit, and
				// an exact multiple leaves no room. Only the first entry matching bind and
				// exLimitTime is counted.
				int nItemCountCur = NormalItemCount(aData.iId, bIsBind, exLimitTime);
				
				int nItemCountCurModAdd = nItemCountCur % aData.num_limited;
				
				if (nItemCountCurModAdd > 0)
				{
					if (aData.num_limited - nItemCountCurModAdd >= nCount)
					{
					    return true;
					}
				}
		    } 
			
			return false;
		}
		
		/// <summary>
		/// Reads the cached count without recomputing it, and a bag with no size never counts as
		/// full.
		/// </summary>
		public bool IsBagFull()
		{
			if (m_nBagSize <= 0)
			{
				return false;	
			}
			return m_nNoEmptyCellCount >= m_nBagSize;
		}
		

	}
}
