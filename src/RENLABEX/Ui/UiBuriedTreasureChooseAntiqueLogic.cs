/*
 * Builds the list of antiques that can be put into a buried treasure, tracks which entries the
 * player selects and how much exp they add, and returns the chosen ids through a callback.
 * Open(info, callback) stores both and then calls Open(), which closes any showing instance, loads
 * the prefabs, rebuilds the item list and opens. Selecting or filtering changes PreViewExp, which
 * raises PreViewChangeAction. OnClickCommit collects the ids, asks for confirmation if the exp
 * would pass the level maximum, then invokes the callback and closes. Close clears the preview and
 * the selection.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System;
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 选择文物页面
    /// </summary>
    public class UiBuriedTreasureChooseAntiqueLogic : BomberUiLogicBase
    {
        public const string strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectTreasureWindow/ui_Antique_CollectBagWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectTreasureWindow/Antique_CollectBagWindow_ItemModel.prefab";
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
        public UiBuriedTreasureChooseAntiqueLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public override void Open()
        {
            // Reopening while the window is shown runs Close first, so the previous preview exp
            // and selection are cleared before the list is rebuilt.
            if(IsShowing)
            {
                Close();
            }
            AddNeedResources(strPanelPath, TUiResourceType.EUi, false);
            AddNeedResources(strItemPath, TUiResourceType.EPanel, false);
            LoadUpgradeConsumeItem();
            base.Open();
        }
        /// <summary>
        /// The info must be set before Open(), because LoadUpgradeConsumeItem adds no items while
        /// mBuriedTreasureInfo is null.
        /// </summary>
        public void Open(BuriedTreasureInfo info,Action<int, List<string>> _selectCallback)
        {
            mBuriedTreasureInfo = info;
            SelectCallback = _selectCallback;
            Open();
        }

        #region 数据

        private BuriedTreasureInfo mBuriedTreasureInfo;

        /// <summary>
        /// 外部获得 当前要展示的寻宝信息
        /// </summary>
        public BuriedTreasureInfo CurBuriedTreasureItem
        {
            get
            {
                return mBuriedTreasureInfo;
            }
        }

        private int _previewExp = 0;

        /// <summary>
        /// Every assignment raises PreViewChangeAction, including the reset to 0 in
        /// GetItemByFilter.
        /// </summary>
        private int PreViewExp
        {
            get
            {
                return _previewExp;
            }
            set
            {
                _previewExp = value;
                if (PreViewChangeAction != null)
                    PreViewChangeAction.Invoke();
            }
        }

        /// <summary>
        /// 获取浏览值
        /// </summary>
        /// <returns></returns>
        public int GetPreviewExp()
        {
            // The sum of the exp already held and the exp of the selected items. For example,
            // CurrExp 30 with two selected antiques worth 10 each gives 50.
            return PreViewExp + CurrentExp;
        }

        public int CurrentExp
        {
            get
            {
                return mBuriedTreasureInfo.CurrExp;
            }
        }

        public int MaxExp
        {
            get
            {
                // Indexes collection_exp by the current level, so CurrLevel must be a valid index
                // into that array.
                return mBuriedTreasureInfo.GetCollectionLevelDatas.collection_exp[mBuriedTreasureInfo.CurrLevel];
            }
        }

        public Action<int, List<string>> SelectCallback;


        public Action PreViewChangeAction;
        #endregion

        #region 点击逻辑


        public void OnClickCommit()
        {
            List<String> itemIds = new List<string>();
            if (m_ltSelectedItem != null)
            {
                foreach (var item in m_ltSelectedItem)
                {
                    if (item.iItemBaseInfo != null)
                    {
                        // An entry with an empty uid is reported by its model id as a string
                        // instead of by its uid.
                        if (item.iItemBaseInfo.strUid == "")
                        {
                            itemIds.Add(item.iItemBaseInfo.aModelData.iId.ToString());
                        }
                        else
                        {
                            itemIds.Add(item.iItemBaseInfo.strUid);
                        }
                    }
                }
            }
            // With nothing selected, a notice is shown and the window stays open without invoking
            // the callback.
            if (itemIds.Count == 0)
            {
                m_iMoudlePlay.ShowNotice(90200712, 0);
                return;
            }
            // When the total would exceed the maximum, the callback and Close run only inside the
            // delegate handed to the message box, so leaving that box another way keeps the window
            // and its selection.
            if (GetPreviewExp() > MaxExp)//如果放入的文物浏览值大于最大浏览值提示玩家
            {
                m_iMoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90098233), CTools.GetTextByStrID(90200711), CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), null, new UiMessageBoxLogic.DelegateBtnCallBack(() =>
                {
                    if (SelectCallback != null)
                        SelectCallback(mBuriedTreasureInfo.BuriedTreasureTypeID, itemIds);
                    Close();

                }));
            }
            else
            {
                if (SelectCallback != null)
                    SelectCallback(mBuriedTreasureInfo.BuriedTreasureTypeID, itemIds);
                Close();
            }
        }

        #endregion

        public override void Close()
        {
            // Writes the backing field directly, so closing does not raise PreViewChangeAction.
            _previewExp = 0;
            m_ltSelectedItem = null;
            base.Close();
        }
        #region 操作逻辑

        /// <summary>
        /// Toggles one entry and returns it, or returns null when the list is missing, the index is
        /// out of range, or a new selection is blocked. Deselecting is always allowed. The limit is
        /// checked before the item's exp is added, so one item can pass MaxExp. For example, with
        /// MaxExp 100, a total of 90 and an item worth 30, the total becomes 120, and only the next
        /// selection is refused.
        /// </summary>
        public CSelectItemBasePack DoSelectOrCancelByIndex(int nIndex)
        {
            if (m_ltItemPack == null)
                return null;

            if (nIndex < 0 || nIndex >= m_ltItemPack.Count)
                return null;

            // A blocked state still lets an already selected entry through, so the player can
            // remove items after reaching the maximum.
            if (!CheckItemCanSelect() && !m_ltItemPack[nIndex].Selected)
                return null;


            var item = GetItemExp(m_ltItemPack[nIndex]);



            var select = !m_ltItemPack[nIndex].Selected;
            m_ltItemPack[nIndex].Selected = select;

            if (select)
            {
                PreViewExp += item;
            }
            else
            {
                PreViewExp -= item;
            }

            if (m_ltSelectedItem == null)
                m_ltSelectedItem = new List<CSelectItemBasePack>();
            if (select)
            {
                m_ltSelectedItem.Add(m_ltItemPack[nIndex]);
            }
            else
            {
                // Removal is by reference, so it finds the same pack object that was added on
                // select.
                if (m_ltSelectedItem.Contains(m_ltItemPack[nIndex]))
                {
                    m_ltSelectedItem.Remove(m_ltItemPack[nIndex]);
                }
            }
            return m_ltItemPack[nIndex];
        }

        //筛选判断
        public List<CSelectItemBasePack> GetItemByFilter(List<E_Quality> _selectQualities)
        {
            if (m_ltSelectedItem == null)
                m_ltSelectedItem = new List<CSelectItemBasePack>();
            m_ltSelectedItem.Clear();
            for (int i = 0; i < ItemPackList.Count; i++)
            {
                ItemPackList[i].Selected = false;
            }
            PreViewExp = 0;

            if (_selectQualities == null || _selectQualities.Count == 0)
                return ItemPackList;

            for (int i = 0; i < ItemPackList.Count; i++)
            {
                // Stops at the first point where the total reaches the maximum, so later matching
                // entries stay unselected even if they are worth 0.
                if (CheckItemCanSelect() == false)
                    break;

                if (_selectQualities.Contains((E_Quality)ItemPackList[i].iItemBaseInfo.nQuality))
                    DoSelectOrCancelByIndex(i);
            }

            return ItemPackList;
        }

        public bool CheckItemCanSelect()
        {
            // Uses >=, so reaching MaxExp exactly also blocks further selection.
            if (GetPreviewExp() >= MaxExp)
                return false;

            return true;
        }
        public int GetItemExp(CSelectItemBasePack selectItem)
        {
            // Only antique items add exp, and any other item type counts as 0.
            if (selectItem.iItemBaseInfo is CAntiqueItemInfo)
                return (selectItem.iItemBaseInfo as CAntiqueItemInfo).AntiqueBaseData.collection_point;

            return 0;
        }
        #endregion


        #region UI数据
        /// <summary>
        /// 当前可供选择的材料列表
        /// </summary>
        public List<CSelectItemBasePack> ItemPackList
        {
            get
            {
                return m_ltItemPack;
            }
        }

        /// <summary>
        /// 加载可供升级消耗的所有道具
        /// </summary>
        public void LoadUpgradeConsumeItem()
        {
            // Rebuilds the list with one pack for each unit of nCount. For example, an antique
            // with nCount 3 gives three entries that can be selected separately, each adding its
            // own collection_point.
            if (m_ltItemPack == null)
                m_ltItemPack = new List<CSelectItemBasePack>();
            m_ltItemPack.Clear();
            if (m_ltItemBaseInfo != null)
            {
                m_ltItemBaseInfo.Clear();
            }

            m_ltItemBaseInfo = new List<CItemBaseInfo>();
            // The antiques are fetched even when no treasure info is set, but they are copied only
            // when mBuriedTreasureInfo is non-null.
            m_canDevourList = MoudlePlay.ItemLogic.GetAllAntiqueIsTrue();
            if (mBuriedTreasureInfo != null && m_canDevourList != null)
            {
                for (int i = 0; i < m_canDevourList.Count; i++)
                {
                    m_ltItemBaseInfo.Add(m_canDevourList[i]);
                }
            }

            if (m_ltItemBaseInfo == null)
                return;

            foreach (var item in m_ltItemBaseInfo)
            {
                for (int j = 0; j < item.nCount; j++)
                {
                    m_ltItemPack.Add(new CSelectItemBasePack(item));
                }
            }
            m_ltItemBaseInfo.Clear();
            // The sort runs after all packs are added, so indices passed to
            // DoSelectOrCancelByIndex refer to the sorted order.
            m_ltItemPack.Sort(SortItemSort);
        }
        #endregion

        #region 界面操作

        List<CSelectItemBasePack> m_ltSelectedItem;
        List<CSelectItemBasePack> m_ltItemPack;
        List<CItemBaseInfo> m_ltItemBaseInfo;
        List<CAntiqueItemInfo> m_canDevourList;
        /// <summary>
        /// Orders by quality ascending. Two antiques of equal quality are then ordered by higher
        /// nAntiqueStageLevel first, then by higher AntiqueDataId first.
        /// </summary>
        private int SortItemSort(CSelectItemBasePack x, CSelectItemBasePack y)
        {
            if (x.iItemBaseInfo.nQuality > y.iItemBaseInfo.nQuality)
                return 1;
            if (x.iItemBaseInfo.nQuality < y.iItemBaseInfo.nQuality)
                return -1;

            if (x.iItemBaseInfo is CAntiqueItemInfo && y.iItemBaseInfo is CAntiqueItemInfo)
            {
                CAntiqueItemInfo leftInfo = x.iItemBaseInfo as CAntiqueItemInfo;
                CAntiqueItemInfo rightInfo = y.iItemBaseInfo as CAntiqueItemInfo;
                if (leftInfo.nAntiqueStageLevel > rightInfo.nAntiqueStageLevel)
                    return -1;
                if (leftInfo.nAntiqueStageLevel < rightInfo.nAntiqueStageLevel)
                    return 1;
                if (leftInfo.AntiqueDataId > rightInfo.AntiqueDataId)
                    return -1;
                if (leftInfo.AntiqueDataId < rightInfo.AntiqueDataId)
                    return 1;
                // Equal stage level and data id are reported as equal.
                return 0;
            }

            //普通道具，保持原顺序
            return 0;
        }

        #endregion
    }
}
