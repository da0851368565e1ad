/*
 * Drives the window that levels up one hole of a treasure by consuming items. Open(treasureID,
 * holeIndex) stores the target and queues three prefabs before the base open. InitLogic then fills
 * m_ltItemPack with one CItemBasePack per item accepted by CHoleConsumeItemFilter, sorted for
 * display. The view toggles packs by index or by a level threshold. DoSwallow checks the hole
 * against the chart's level cap, totals the selected packs per model id and sends them in one
 * request.
 */
using System;
using System.Collections.Generic;
using LiteNet;
using message;
using RENLABEX.Net;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureHoleUpgradeLogic : BomberUiLogicBase
    {

        private const string strNationalTreasureHoleUpgradeWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/ui_NationalTreasure_HoleLvUpWindow.prefab";
        public const string strNationalTreasurePropertyModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailsWindow_PropertyModel.prefab";
        public const string strNationalTreasureSwallowJewel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureHoleLvUpWindow_itemModel.prefab";

        private int m_nTreasureID;
        private int m_nHoleIndex;//点击的位置
        /// <summary>
        /// Scratch map from model id to total count. DoSwallow rebuilds it on each call, and Close
        /// only clears it, so the same dictionary is reused.
        /// </summary>
        private Dictionary<int, int> m_ltTempSelect;

        /// <summary>
        /// Holds the filter result only while LoadUpgradeConsumeItem wraps it. It is emptied right
        /// after, so outside readers find it empty and should use ItemPackList.
        /// </summary>
        public List<CItemBaseCell> m_ltItemCell;
        private List<CItemBasePack> m_ltItemPack;
        private CMoudlePlay m_iMoudlePlay;

        public int TreasureID { get { return m_nTreasureID; } }
        public int HoleIndex { get { return m_nHoleIndex; } }
        public List<CItemBasePack> ItemPackList { get { return m_ltItemPack; } }
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
        public CLogicItem ItemLogic { get { return m_iMoudlePlay.ItemLogic; } }

        public UiNationalTreasureHoleUpgradeLogic(CMoudlePlay moudlePlay)
        { 
            m_iMoudlePlay = moudlePlay;
        }
        
        /// <summary>
        /// The target is stored before the base open so that DoSwallow and any view reading
        /// TreasureID or HoleIndex work on this treasure and hole.
        /// </summary>
        public void Open(int nTreasureID, int nHoleIndex)
        {            
            m_nTreasureID = nTreasureID;
            m_nHoleIndex = nHoleIndex;
            Open();
        }

        /// <summary>
        /// The window prefab is queued as a UI resource and the two item templates as panels before
        /// base.Open runs.
        /// </summary>
        public override void Open()
        {            
           	AddNeedResources(strNationalTreasureHoleUpgradeWindow, TUiResourceType.EUi, false);
            AddNeedResources(strNationalTreasurePropertyModel, TUiResourceType.EPanel, false);
            AddNeedResources(strNationalTreasureSwallowJewel, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void Close()
        {
            // Each list is cleared before its reference is dropped, so any holder of the same
            // list, for example through ItemPackList, also sees it empty.
            if (m_ltItemCell != null)
            {
                m_ltItemCell.Clear();
                m_ltItemCell = null;
            }
            if (m_ltItemPack != null)
            {
                m_ltItemPack.Clear();
                m_ltItemPack = null;
            }
            if (m_ltTempSelect != null)
            {
                // The dictionary is cleared but kept, so the next DoSwallow can reuse it.
                m_ltTempSelect.Clear();
            }
            base.Close();
        }

        public override void InitLogic()
        {
            base.InitLogic();
            // Runs after base.InitLogic, so the pack list is rebuilt from the current bag each
            // time the logic initialises.
            LoadUpgradeConsumeItem();
        }

        /// <summary>
        /// Selects every pack whose item level is strictly below nItemLevel and deselects the rest.
        /// With nItemLevel 3, levels 1 and 2 become selected and level 3 or above become
        /// unselected.
        /// </summary>
        public void DoSelectByItemLevel(int nItemLevel)
        {
            if (m_ltItemPack == null)
            {
                return;
            }
            foreach (CItemBasePack info in m_ltItemPack)
            {
                // A pack without cell, meta or model data keeps whatever selection it already had.
                if (info != null && info.iBaseCell != null && info.iBaseCell.Meta != null && info.iBaseCell.Meta.aModelData != null)
                {
                    if (info.iBaseCell.Meta.aModelData.item_level < nItemLevel)
                    {
                        info.bSelect = true;
                    }
                    else
                    {
                        info.bSelect = false;
                    }
                }
            }
        }

        //返回被选中或取消选中的cp
        public CItemBasePack DoSelectOrCancelByIndex(int nIndex)
        {
            if (m_ltItemPack == null)
            {
                return null;
            }
            if (nIndex < 0 || nIndex >= m_ltItemPack.Count)
            {
                return null;
            }
            // Flips the selection and returns the same pack, so the caller can refresh just that
            // cell. A missing list or an out-of-range index returns null and changes nothing.
            m_ltItemPack[nIndex].bSelect = !m_ltItemPack[nIndex].bSelect;
            return m_ltItemPack[nIndex];
        }

        public void DoSwallow()
        {
            if (m_ltItemPack == null)
            {
                return;
            }
            // Each missing piece of server or chart data ends the method silently, with no notice
            // and no request.
            Treasure CurNationalTreasureSvr = MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(m_nTreasureID);
            if (CurNationalTreasureSvr == null || CurNationalTreasureSvr.chartInfo == null)
            {
                return;
            }
            StarHole CurHole = MoudlePlay.NationalTreasureLogic.GetNationalTreasureHole(m_nTreasureID, m_nHoleIndex);
            if (CurHole == null)
            {
                return;
            }
            NationalTreasureChartLevelUpData aTreasureChartLvData = null;
            if (!MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartLevelUpData(out aTreasureChartLvData, m_nTreasureID, CurNationalTreasureSvr.chartInfo.level))
            {
                return;
            }
            // The cap comes from the level-up data of the treasure's current chart level. If that
            // data gives a limit of 10 and the hole is at 10, the player gets notice 90162148 and
            // nothing is sent.
            if (CurHole.level == aTreasureChartLvData.nLevelUpLimit)
            {
                MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162148), (int)UiMainNoticeLogic.ENoticeType.Normal, true, false);
                return;
            }

            //统计
            if (m_ltTempSelect == null)
            {
                m_ltTempSelect = new Dictionary<int, int>();
            }
            m_ltTempSelect.Clear();
            // Selected packs are merged by model id. Two selected packs of model 3001 holding 5
            // and 7 become one entry, 3001 → 12.
            foreach (CItemBasePack info in m_ltItemPack)
            {
                if (info != null && info.bSelect)
                {
                    if (m_ltTempSelect.ContainsKey(info.iBaseCell.Meta.nModelId))
                    {
                        m_ltTempSelect[info.iBaseCell.Meta.nModelId] += info.iBaseCell.Count;
                    }
                    else
                    {
                        m_ltTempSelect.Add(info.iBaseCell.Meta.nModelId, info.iBaseCell.Count);
                    }
                }
            }
            // If nothing is selected, the player gets notice 90162149 and no request goes out.
            if (m_ltTempSelect.Count == 0)
            {
                MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162149), (int)UiMainNoticeLogic.ENoticeType.Normal, true, false);
                return;
            }

            // One ItemPair is built per distinct model id, carrying the merged count.
            List<ItemPair> ltItemPair = new List<ItemPair>();
            foreach (var item in m_ltTempSelect)
            {
                ItemPair aItemPair = new ItemPair();
                aItemPair.itemId = item.Key;
                aItemPair.itemNum = item.Value;
                ltItemPair.Add(aItemPair);
            }
            SendCTreasureChartHoleLevelUpMsg1719(m_nTreasureID, m_nHoleIndex, ltItemPair);
        }

        public void LoadUpgradeConsumeItem()
        {
            if (m_ltItemPack == null)
            {
                m_ltItemPack = new List<CItemBasePack>();
            }
            m_ltItemPack.Clear();
            // If the bag fetched for type 3 is missing or empty, the method returns with an empty
            // pack list and leaves m_ltItemCell as it was.
            CBagInfo bag = MoudlePlay.ItemLogic.GetBagByType(3);
            if (bag == null || bag.Items.Count <= 0)
            {
                return;
            }

            if (m_ltItemCell != null)
            {
                m_ltItemCell.Clear();
            }
            //是否符合条件
            m_ltItemCell = MoudlePlay.ItemLogic.GetItemsByFilter(CHoleConsumeItemFilter.Instance);
            if (m_ltItemCell == null)
            {
                return;
            }
            foreach(CItemBaseCell info in m_ltItemCell)
            {
                m_ltItemPack.Add(new CItemBasePack(info));
            }
            // The packs keep references to the cells, so only the temporary list is emptied here.
            m_ltItemCell.Clear();
			m_ltItemPack.Sort(ItemPackSort);
        }

        /// <summary>
        /// Sorts by type, then model id, then stack count, all descending. Type 5 comes before type
        /// 3. With the same type, model 1002 comes before 1001. With the same model, a stack of 20
        /// comes before a stack of 5.
        /// </summary>
        private int ItemPackSort(CItemBasePack a, CItemBasePack b)
        {
            //物品类型降序
            if (a.iBaseCell.Meta.nType > b.iBaseCell.Meta.nType)
            {
                return -1;
            }
            else if (a.iBaseCell.Meta.nType < b.iBaseCell.Meta.nType)
            {
                return 1;
            }

            if (a.iBaseCell.Meta.nModelId > b.iBaseCell.Meta.nModelId)
            {
                return -1;
            }
            else if (a.iBaseCell.Meta.nModelId < b.iBaseCell.Meta.nModelId)
            {
                return 1;
            }

            if (a.iBaseCell.Count > b.iBaseCell.Count)
            {
                return -1;
            }
            else if (a.iBaseCell.Count < b.iBaseCell.Count)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Packs the treasure id, hole index and merged item pairs into one message and sends it
        /// through ATPackage on the game connection.
        /// </summary>
        private void SendCTreasureChartHoleLevelUpMsg1719(int nTreasureID, int nHoleIndex, List<ItemPair> ltItemPair)
        {
            CTreasureChartHoleLevelUpMsg1719 aCTreasureChartHoleLevelUpMsg1719 = new CTreasureChartHoleLevelUpMsg1719();
            aCTreasureChartHoleLevelUpMsg1719.treasureId = nTreasureID;
            aCTreasureChartHoleLevelUpMsg1719.holeIndex = nHoleIndex;
            aCTreasureChartHoleLevelUpMsg1719.items.AddRange(ltItemPair);
            ATPackage.Instance.SendToServer(aCTreasureChartHoleLevelUpMsg1719, CGameMaster.Instance.NetGame);           
        }
    }
}
