/*
 * Lists owned items that can be inlaid into one hole and reports the player's choice.
 * OpenWithParams stores the hole and callback, registers designer and panel resources from Paras,
 * and opens. Open builds entries from the hole's explicit item id list if it is non-empty,
 * otherwise from its type-and-quality pairs. Items are merged into one entry per model id, with
 * counts summed, and sorted high to low by quality, subtype and level limit. OnClickCommit passes
 * the hole id, the chosen item id and the hole's required count to the callback, then closes,
 * which drops both.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteCommon;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;


namespace RENLABEX.Ui
{  
    public class UiFuncInlayListLogic : BomberUiLogicBase
    {
        public string strDesignerPath = "";
        public string strItemPanelPath = "";

        public CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Called with hole id, item id and the hole's required count; null after Close.
        /// </summary>
        private System.Action<int, int,int> _SelectCallback;
        ///镶嵌回调


        CTempletInlayHoleInfo m_aHoleInfo;
        /// <summary>
        /// One entry per distinct model id, with itemNum holding the merged count.
        /// </summary>
        List<CSelectItemBasePack> m_ltItemPack;
        List<CItemBaseInfo> m_ltItemCell;

        public UiFuncInlayListLogic(CMoudlePlay m_iMoudlePlay)
        {
            this.m_iMoudlePlay = m_iMoudlePlay;
        }

        /// <summary>
        /// Open reads m_aHoleInfo, so this must be used instead of calling Open directly.
        /// UiInlayFuncTemplateLogic.OpenSelectPanel sets Paras with SetupParas just before calling
        /// it.
        /// </summary>
        public void OpenWithParams( CTempletInlayHoleInfo holeInfo, System.Action<int, int,int> selectCallback)
        {
            m_aHoleInfo = holeInfo;
            _SelectCallback = selectCallback;

            if (Paras.Length >= 2)
            {
                strDesignerPath = Paras[0].ToString();
                strItemPanelPath = Paras[1].ToString();
                AddNeedResources(strDesignerPath, TUiResourceType.EUi);
                AddNeedResources(strItemPanelPath, TUiResourceType.EPanel);
            }
            Open();
        }

        #region 独有数据源 显示列表

        public override void Open()
        {
            LoadUpgradeConsumeItem();
            base.Open();
        }

        /// <summary>
        /// The count sent is the hole's required nNum, not how many of the item the player owns.
        /// </summary>
        public void OnClickCommit(int itemId)
        {
            if (_SelectCallback != null)
            {
                _SelectCallback(m_aHoleInfo.HoleId, itemId,m_aHoleInfo.InlayHoleData.nNum);
            }
            Close();
        }

        /// <summary>
        /// 获取需要的物品描述
        /// </summary>
        /// <returns></returns>
        public string GetNeedItemDesc()
        {
            // Needs m_aHoleInfo, so it only works between OpenWithParams and Close.
            return CTools.GetTextByStrID(m_aHoleInfo.InlayHoleData.nDesc);
        }

        public int GetNeedItemCount()
        {
            // Returns 0 once Close has cleared the hole info.
            if (m_aHoleInfo != null)
            {
                return m_aHoleInfo.InlayHoleData.nNum;
            }
            return 0;
        }

        public List<CSelectItemBasePack> ItemPackList
        {
            get
            {
                return m_ltItemPack;
            }
        }

        /**
             * @brief:加载强化物品数据
             */
        public void LoadUpgradeConsumeItem()
        {
            if (null == m_ltItemPack)
            {
                m_ltItemPack = new List<CSelectItemBasePack>();
            }
            m_ltItemPack.Clear();
            if (null != m_ltItemCell)
            {
                m_ltItemCell.Clear();
            }
             // The explicit item id list takes precedence over type-and-quality pairs.
             if( m_aHoleInfo.InlayHoleData.arrItemId != null
                    && m_aHoleInfo.InlayHoleData.arrItemId.Length != 0)
             {
                //根据具体一Itemid
                 m_ltItemCell = m_iMoudlePlay.ItemLogic.GetItemsBaseInfoByFilter(new CInlayHoleTempConsumeItemByItemidFilter(m_aHoleInfo.InlayHoleData.arrItemId));
             }
             else if(m_aHoleInfo.InlayHoleData.ltItemTypeAndQuality != null
                    && m_aHoleInfo.InlayHoleData.ltItemTypeAndQuality.Count >0)
             {
                 //需要物品
                    m_ltItemCell = m_iMoudlePlay.ItemLogic.GetItemsBaseInfoByFilter(new CInlayHoleTempConsumeItemFilter(m_aHoleInfo.InlayHoleData.ltItemTypeAndQuality));
             }

             // When there are no rules, or the query returns null, the list stays empty.
             if (null == m_ltItemCell)
             {
                 return;
             }

             foreach (CItemBaseInfo itemInfo in m_ltItemCell)
             {
                 if (itemInfo == null)
                 {
                     continue;
                 }
                 // Merges records by model id: two records of one model with counts 5 and 3 give a
                 // single entry with itemNum 8, keeping the first record as iItemBaseInfo.
                 CSelectItemBasePack itemPack = m_ltItemPack.Find(p =>
                 {
                     return p.iItemBaseInfo.nModelId == itemInfo.nModelId;
                 });

                 if (itemPack == null)
                 {
                     m_ltItemPack.Add(new CSelectItemBasePack(itemInfo));
                 }
                 else
                 {
                     itemPack.itemNum += itemInfo.nCount;
                 }

             }


            m_ltItemCell.Clear();
            m_ltItemPack.Sort(SortItemSort); 
         }

        /// <summary>
        /// Same ordering as the devour list: descending quality, then subtype, then level_limited,
        /// with 0 on a full tie.
        /// </summary>
        private int SortItemSort(CSelectItemBasePack x, CSelectItemBasePack y)
        {
            //品质 子类型 物品阶数
            if (x.iItemBaseInfo.nQuality > y.iItemBaseInfo.nQuality)
            {
                return -1;
            }
            else if (x.iItemBaseInfo.nQuality < y.iItemBaseInfo.nQuality)
            {
                return 1;
            }
            else
            {
                if (x.iItemBaseInfo.nSubType > y.iItemBaseInfo.nSubType)
                {
                    return -1;
                }
                else if (x.iItemBaseInfo.nSubType < y.iItemBaseInfo.nSubType)
                {
                    return 1;
                }
                else
                {
                    //物品阶数
                    if (x.iItemBaseInfo.aModelData.level_limited > y.iItemBaseInfo.aModelData.level_limited)
                    {
                        return -1;
                    }
                    else if (x.iItemBaseInfo.aModelData.level_limited < y.iItemBaseInfo.aModelData.level_limited)
                    {
                        return 1;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Sets the state instead of toggling it and leaves other entries untouched, so keeping a
        /// single choice is up to the caller. Returns null for a missing list or an out-of-range
        /// index.
        /// </summary>
        public CSelectItemBasePack DoSelectOrCancelByIndex(int nIndex,bool selectState)
        {
            if (null == m_ltItemPack)
            {
                return null;
            }

            if (nIndex < 0 || nIndex >= m_ltItemPack.Count)
            {
                return null;
            }
             m_ltItemPack[nIndex].Selected = selectState;
            return m_ltItemPack[nIndex];
        }

        #endregion


        /// <summary>
        /// Callback and hole info are dropped; the entry list stays until the next Open rebuilds
        /// it.
        /// </summary>
        public override void Close()
        {
           _SelectCallback = null;
           m_aHoleInfo = null;
           base.Close();
        }


        /// <summary>
        /// Compares each pair's nID against the item type and nValue against the quality, accepting
        /// on the first match.
        /// </summary>
        class CInlayHoleTempConsumeItemFilter : CItemBaseInfoFilter
        {
            List<IdAndIntValue> consumeList;

            public CInlayHoleTempConsumeItemFilter(List<IdAndIntValue> ltConsume)
            {
                consumeList = ltConsume;
            }

            public override bool Filter(CItemBaseInfo aItemBaseCell)
            {
                if (aItemBaseCell == null
                    || aItemBaseCell.aModelData == null
                    || consumeList == null)
                {
                    return false;
                }

                for (int i = 0; i < consumeList.Count; ++i)
                {
                    //道具类型  道具品质 
                    if (consumeList[i].nID == aItemBaseCell.nType
                        && consumeList[i].nValue == aItemBaseCell.nQuality)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Accepts items whose model id appears in the array; rejects a null item, missing model
        /// data or a null array.
        /// </summary>
        class CInlayHoleTempConsumeItemByItemidFilter : CItemBaseInfoFilter
        {
            int[] consumeList;

            public CInlayHoleTempConsumeItemByItemidFilter(int[] ltConsume)
            {
                consumeList = ltConsume;
            }

            public override bool Filter(CItemBaseInfo aItemBaseinfo)
            {
                if (aItemBaseinfo == null
                    || aItemBaseinfo.aModelData == null
                    || consumeList == null)
                {
                    return false;
                }

                for (int i = 0; i < consumeList.Length; ++i)
                {
                    if (consumeList[i] == aItemBaseinfo.nModelId)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

    }

    /// <summary>
    /// Selection wrapper around an item record, shared by both lists. itemNum starts at the
    /// record's count and in the inlay list accumulates merged stacks. The constructor reads
    /// baseinfo.nCount, so baseinfo must be non-null.
    /// </summary>
    public class CSelectItemBasePack
    {
        public CItemBaseInfo iItemBaseInfo;
        public int itemNum;
        public bool Selected;
        public CSelectItemBasePack(CItemBaseInfo baseinfo)
        {
            iItemBaseInfo = baseinfo;
            Selected = false;
            itemNum = baseinfo.nCount;
        }
    }
}
