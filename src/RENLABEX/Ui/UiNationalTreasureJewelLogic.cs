/*
 * Backs the inlay window for one stone slot in a treasure's element stone group.
 * OpenNationalTreasureJewelUI records the treasure, group and stone index. Open queues the prefabs
 * and subscribes to inlay, put-off and material events, and Close unsubscribes and drops all
 * lists. InitLogic creates the lists, then loads the gem now in the slot and the owned gems whose
 * type matches the group's type, sorted by level. Successful results and gem updates reload that
 * data and notify the window through two public delegates. Requests go out as inlay and put-off
 * messages built from the stored indices.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LiteExtra;
using System.Linq;
using LiteCommon;
using RENLABEX.Net;
using RENLABEX.Game;
using RENLABEX.Data;
using message;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureJewelLogic : BomberUiLogicBase
    {
        #region Constants
        private const string strInlayWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/ui_NationalTreasure_InlayWindow.prefab";
        public const string strInlayItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureInlayWindow_LeftModel.prefab";
        #endregion

        #region Delegates
        public delegate void DelegateUpdateTreasureJewelList(int nItemId);
        public delegate void DelegateUpdateTreasureInlayJewel();

        /// <summary>
        /// These are public delegate fields rather than events. While they are null,
        /// OnUpdateMaterial and the result callbacks skip the reload entirely.
        /// </summary>
        public DelegateUpdateTreasureJewelList EventUpdateTreasureJewelList;
        public DelegateUpdateTreasureInlayJewel EventUpdateTreasureInlayJewel;
        #endregion

        #region Functions
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public FiveElementsGemData CurrInlayJewel
        {
            get { return m_iCurrInlayJewel; }
        }

        public List<FiveElementsGemData> FiveElementJwewl
        {
            get { return ltFiveElementJewel; }
        }

        public int TreasureID
        {
            get { return m_nNationalTreasureID; }
        }

        public int GroupIndex
        {
            get { return m_nGroupIndex; }
        }

        public int StoneIndex
        {
            get { return m_nStoneIndex; }
        }
        #endregion

        #region Fields
        private CMoudlePlay m_iMoudlePlay;
        private FiveElementsGemData m_iCurrInlayJewel;

        /// <summary>
        /// Holds the owned gems of the group's type, with at most one entry per item ID, ordered by
        /// descending nJewelLevel. ltTempList is scratch space for the sort, and ltItemID records
        /// item IDs already handled.
        /// </summary>
        private List<FiveElementsGemData> ltFiveElementJewel;
        private List<FiveElementsGemData> ltTempList;
        /// <summary>
        /// Holds the gem table reference, fetched on first use and dropped on Close.
        /// </summary>
        private Dictionary<int, FiveElementsGemData> m_dicGemData;
        private List<int> ltItemID;
        private int m_nNationalTreasureID;
        private int m_nGroupIndex;
        private int m_nStoneIndex;
        #endregion

        #region Constructor
        public UiNationalTreasureJewelLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }
        #endregion

        #region Open Close Init
        public void OpenNationalTreasureJewelUI(int nNationalTreasureID, int nGroupIndex, int nStoneIndex)
        {
            m_nNationalTreasureID = nNationalTreasureID;
            m_nGroupIndex = nGroupIndex;
            m_nStoneIndex = nStoneIndex;
            Open();
        }

        public override void Open()
        {
            AddNeedResources(strInlayWindowPath, TUiResourceType.EUi);
            AddNeedResources(strInlayItemPath, TUiResourceType.EPanel);

            // Each subscription here is matched by a removal in Close.
            MoudlePlay.NationalTreasureLogic.EventInlayTreasureResult += OnInlayTreasureResult;
            MoudlePlay.NationalTreasureLogic.EventPutoffTreasureResult += OnPutoffTreasureResult;
            MoudlePlay.ItemLogic.EventUpdateMaterial += OnUpdateMaterial;
            base.Open();
        }

        public override void Close()
        {
            MoudlePlay.ItemLogic.EventUpdateMaterial -= OnUpdateMaterial;
            MoudlePlay.NationalTreasureLogic.EventInlayTreasureResult -= OnInlayTreasureResult;
            MoudlePlay.NationalTreasureLogic.EventPutoffTreasureResult -= OnPutoffTreasureResult;

            // Only the group and stone indices are reset. The treasure ID keeps its value until
            // the next OpenNationalTreasureJewelUI.
            m_nGroupIndex = 0;
            m_nStoneIndex = 0;

            if (ltTempList != null)
            {
                ltTempList.Clear();
                ltTempList = null;
            }
            if (ltFiveElementJewel != null)
            {
                ltFiveElementJewel.Clear();
                ltFiveElementJewel = null;
            }
            if (ltItemID != null)
            {
                ltItemID.Clear();
                ltItemID = null;
            }
            m_dicGemData = null;
            m_iCurrInlayJewel = null;
            base.Close();
        }

        public override void InitLogic()
        {
            base.InitLogic();
            // Lists are created only when missing, so they exist before the loads below clear and
            // fill them.
            if (ltFiveElementJewel == null)
            {
                ltFiveElementJewel = new List<FiveElementsGemData>();
            }
            if (ltTempList == null)
            {
                ltTempList = new List<FiveElementsGemData>();
            }
            if (ltItemID == null)
            {
                ltItemID = new List<int>();
            }
            // Both loads return early when the treasure, its groups or the group index are not
            // valid. In that case no gem is shown and the lists stay empty.
            LoadInlayJewel();
            LoadJewelData();
        }
        #endregion

        #region DoSomething
        public void OpenJewelGetWindow()
        {
            Treasure treasure = MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(m_nNationalTreasureID);
            // Requires server data for the treasure and a group index in range. Otherwise nothing
            // opens.
            if (treasure == null || treasure.elementStoneGroups == null || treasure.elementStoneGroups.Count == 0
                || m_nGroupIndex < 0 || m_nGroupIndex >= treasure.elementStoneGroups.Count)
            {
                return;
            }
            ElementStoneGroup elementStoneGroup = treasure.elementStoneGroups[m_nGroupIndex];
            if (elementStoneGroup == null)
            {
                return;
            }
            // The pay UI opens only when both shop tables have an entry for the group's type. The
            // type-table value and the shop-table value are passed as its two arguments.
            if (NationalTreasureConfigData.Get().dicFiveElementsShop != null 
                && NationalTreasureConfigData.Get().dicFiveElementsShop.ContainsKey(elementStoneGroup.type)
                && NationalTreasureConfigData.Get().dicFiveElementsShopType != null
                && NationalTreasureConfigData.Get().dicFiveElementsShopType.ContainsKey(elementStoneGroup.type))
            {
                MoudlePlay.OpenUiForType(E_UIForType.UI_Pay, NationalTreasureConfigData.Get().dicFiveElementsShopType[elementStoneGroup.type], NationalTreasureConfigData.Get().dicFiveElementsShop[elementStoneGroup.type]);
            }
        }

        public void OpenNationalJewelCombine()
        {
            MoudlePlay.NationalTreasureLogic.UINationalTreasureJewelCombineLogic.Open();
        }

        /// <summary>
        /// Sends the slot recorded at open. No local state changes here; the shown gem is reloaded
        /// only in OnInlayTreasureResult.
        /// </summary>
        public void DoSendCTreasureInlayMsg1707(int nItemID)
        {
            SendCTreasureInlayMsg1707(m_nNationalTreasureID, m_nGroupIndex, m_nStoneIndex, nItemID);
        }

        public void DoSendCTreasurePutoffMsg1709()
        {
            SendCTreasurePutoffMsg1709(m_nNationalTreasureID, m_nGroupIndex, m_nStoneIndex);
        }
        #endregion

        #region RealDo
        private void LoadJewelData()
        {
            Treasure treasure = MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(m_nNationalTreasureID);
            if (treasure == null || treasure.elementStoneGroups == null || treasure.elementStoneGroups.Count == 0
                || m_nGroupIndex < 0 || m_nGroupIndex >= treasure.elementStoneGroups.Count)
            {
                return;
            }
            ElementStoneGroup elementStoneGroup = treasure.elementStoneGroups[m_nGroupIndex];
            if (elementStoneGroup == null)
            {
                return;
            }

            // Filters by the group's type, so only gems with that type are listed.
            GetAllNationalTreasureJewelByType(elementStoneGroup.type);
        }

        private void LoadInlayJewel()
        {
            // Cleared first, so an empty slot, an unmatched stone index or any invalid index
            // leaves no gem from an earlier load.
            m_iCurrInlayJewel = null;
            Treasure treasure = MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(m_nNationalTreasureID);
            if (treasure == null || treasure.elementStoneGroups == null || treasure.elementStoneGroups.Count == 0
                || m_nGroupIndex < 0 || m_nGroupIndex >= treasure.elementStoneGroups.Count)
            {
                return;
            }
            ElementStoneGroup elementStoneGroup = treasure.elementStoneGroups[m_nGroupIndex];
            if (elementStoneGroup == null)
            {
                return;
            }
            if (elementStoneGroup.stone == null || elementStoneGroup.stone.Count == 0)
            {
                return;
            }
            // Stones are matched by their index field, not by list position, and the first match
            // ends the search.
            for (int i = 0; i < elementStoneGroup.stone.Count; ++i)
            {
                if (elementStoneGroup.stone[i].index == m_nStoneIndex)
                {
                    // The out argument writes directly into the field, so a failed lookup also
                    // leaves it null.
                    GetInlayedJewelInfo(elementStoneGroup.stone[i].itemId, out m_iCurrInlayJewel);
                    return;
                }
            }
        }

        private void GetAllNationalTreasureJewelByType(int nJewelType)
        {
            // All three lists are cleared first, so each call rebuilds the result from the current
            // bag contents.
            ltFiveElementJewel.Clear();
            ltTempList.Clear();
            ltItemID.Clear();
            CNormalItemInfo[] iItemArray = MoudlePlay.ItemLogic.GetNormalItemsByType(EItemType.E_FiveElementGem);
            if (iItemArray == null)
            {
                return;
            }
            if (m_dicGemData == null)
            {
                m_dicGemData = AData<FiveElementsGemData>.Dict.GetRawDict();
            }
            if (m_dicGemData == null)
            {
                return;
            }
            for (int i = 0; i < iItemArray.Length; ++i)
            {
                int nItemId = iItemArray[i].nModelId;
                // Skips repeated item IDs. For example, two bag stacks of the same gem give one
                // entry.
                if (!ltItemID.Contains(nItemId))
                {
                    ltItemID.Add(nItemId);
                    // Scans the whole gem table for the first row with this item ID and the
                    // requested type. Item IDs with no such row add nothing.
                    foreach (FiveElementsGemData iJewelData in m_dicGemData.Values)
                    {
                        if (nItemId == iJewelData.nItemID && nJewelType == iJewelData.nType)
                        {
                            ltFiveElementJewel.Add(iJewelData);
                            break;
                        }
                    }
                }
            }
            // Every entry already has the requested type, so the grouping yields one group and the
            // net effect is a sort by nJewelLevel, highest first. For example, levels 2, 5, 3
            // become 5, 3, 2.
            var groupData = ltFiveElementJewel.GroupBy(p => p.nType);
            foreach (var iter in groupData)
            {
                var orderData = iter.OrderByDescending(P => P.nJewelLevel);
                foreach (var ite in orderData)
                {
                    ltTempList.Add(ite);
                }
            }
            // Refills the same list object, so a reference taken through FiveElementJwewl stays
            // valid.
            ltFiveElementJewel.Clear();
            ltFiveElementJewel.AddRange(ltTempList);
        }

        /// <summary>
        /// Works in two steps: the item's para5 is the key into the gem table. It returns false
        /// with a null gem when either lookup fails.
        /// </summary>
        private bool GetInlayedJewelInfo(int nItemID, out FiveElementsGemData iGemData)
        {
            ItemBaseData iItem;
            if (AData<ItemBaseData>.Dict.TryGetValue(nItemID, out iItem))
            {
                return AData<FiveElementsGemData>.Dict.TryGetValue(iItem.para5, out iGemData);
            }
            iGemData = null;
            return false;
        }

        private void SendCTreasureInlayMsg1707(int nTtreasureID, int nTypeIndex, int nIndex, int nItemID)
        {
            CTreasureInlayMsg1707 iMsg = new CTreasureInlayMsg1707();
            iMsg.treasureId = nTtreasureID;
            iMsg.typeIndex = nTypeIndex;
            // The stone index and item ID travel inside an ElementStone, while the group index is
            // sent as typeIndex.
            ElementStone iStone = new ElementStone();
            iStone.itemId = nItemID;
            iStone.index = nIndex;
            iMsg.elementStone = iStone;
            ATPackage.Instance.SendToServer(iMsg, CGameMaster.Instance.NetGame);
        }

        private void SendCTreasurePutoffMsg1709(int nTtreasureID, int nTypeIndex, int nIndex)
        {
            CTreasurePutoffMsg1709 iMsg = new CTreasurePutoffMsg1709();
            iMsg.treasureId = nTtreasureID;
            iMsg.typeIndex = nTypeIndex;
            iMsg.index = nIndex;
            ATPackage.Instance.SendToServer(iMsg, CGameMaster.Instance.NetGame);
        }
        #endregion

        #region EventCallback
        private void OnUpdateMaterial(int nItemID)
        {
            ItemBaseData iItem;
            // Only gem-type items trigger a rebuild. Other material updates are ignored.
            if (AData<ItemBaseData>.Dict.TryGetValue(nItemID, out iItem) && iItem.type == (int)EItemType.E_FiveElementGem)
            {
                if (EventUpdateTreasureJewelList != null)
                {
                    LoadJewelData();
                    EventUpdateTreasureJewelList(nItemID);
                }
            }
        }

        private void OnInlayTreasureResult(bool bResult, int nTreasureDataID, int nGroupIndex, int nStoneIndex, int nItemID)
        {
            // A failed result changes nothing. The IDs in the result are not compared with this
            // window's slot, so any successful inlay reloads the current slot.
            if (!bResult)
            {
                return;
            }
            if (EventUpdateTreasureInlayJewel != null)
            {
                LoadInlayJewel();
                EventUpdateTreasureInlayJewel();
            }
        }

        private void OnPutoffTreasureResult(bool bResult, int nTreasureDataID, int nGroupIndex, int nStoneIndex)
        {
            if (!bResult)
            {
                return;
            }
            // Works like the inlay handler: it reloads the current slot's gem after any successful
            // put-off.
            if (EventUpdateTreasureInlayJewel != null)
            {
                LoadInlayJewel();
                EventUpdateTreasureInlayJewel();
            }
        }
        #endregion
    }
}
