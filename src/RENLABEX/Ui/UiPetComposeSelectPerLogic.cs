/*
 * Lists the player's pet card debris items that can be chosen for composing and tracks how many
 * are selected against a required count. Open(count) stores the required count, and Open queues
 * the prefabs and rebuilds the list from the item logic. MaxCount is the number still allowed, and
 * RefreshCanPutCount pushes it to ReSetMaxCount. OnClickConfirm hands the list to the pet resolve
 * logic, and Close clears the count and the list.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using RENLABEX.Data;
using Game = RENLABEX.Game;
using RENLABEX.Net;
using message;

namespace RENLABEX.Ui
{
    public class UiPetComposeSelectPerLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_CompoundPerWindow.prefab";
        public const string const_strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/CompoundPerWindow_FetterListModel.prefab";

        Game.CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// Required selection count; Close resets it to 0.
        /// </summary>
        int NeedCount = 0;
        List<CPetComposePerItemInfo> m_ltPerItems;

        public Game.CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        /// <summary>
        /// Receives MaxCount from RefreshCanPutCount; Close does not clear it.
        /// </summary>
        public Action<int> ReSetMaxCount;
        public int MaxCount
        {
            get
            {
                // For example, NeedCount 5 with 3 selected gives 2, while 7 selected would give -2
                // and is clamped to 0.
                int count = NeedCount - GetCurSelectNum();
                if (count < 0)
                    count = 0;
                return count;
            }
        }

        public UiPetComposeSelectPerLogic(Game.CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public List<CPetComposePerItemInfo> LtPerItems
        {
            get { return m_ltPerItems; }
        }

        public override void Close()
        {
            NeedCount = 0;
            m_ltPerItems = null;
            base.Close();
        }

        public void Open(int count)
        {
            // Set before Open because SetAllRedPer keeps it across its own Close.
            NeedCount = count;
            Open();
        }
        /// <summary>
        /// 打开界面并初始化列表数据
        /// </summary>
        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strPanelPath, TUiResourceType.EPanel, false);
            // The list is built before base.Open, so it is already filled when the window opens.
            SetAllRedPer();
            base.Open();
        }
        /// <summary>
        /// 初始化列表数据
        /// </summary>
        void SetAllRedPer()
        {
            if (IsShowing)
            {
                // Close would reset NeedCount to 0 and null the list, so the count is saved and
                // restored around it.
                int needCount = NeedCount;
                Close();
                NeedCount = needCount;
            }
            // The existing list is emptied and reused when present.
            if (m_ltPerItems != null)
                m_ltPerItems.Clear();
            else
                m_ltPerItems = new List<CPetComposePerItemInfo>();

            Game.CNormalItemInfo[] itemInfos = MoudlePlay.ItemLogic.GetNormalItemsByType(EItemType.E_PetCardDebris);
            if (itemInfos != null && itemInfos.Length != 0)
            {
                for (int i = 0; i < itemInfos.Length; i++)
                {
                    // Only quality 6 items are kept, and the two listed model ids are excluded.
                    if (itemInfos[i].nQuality == 6 &&
                        itemInfos[i].nModelId != 50840084 &&
                        itemInfos[i].nModelId != 50840010)
                    {
                        // Each entry starts with nSelectNum 0 from SetNormalData.
                        CPetComposePerItemInfo info = new CPetComposePerItemInfo();
                        info.SetNormalData(itemInfos[i]);
                        m_ltPerItems.Add(info);
                    }
                }
            }
        }
        /// <summary>
        /// 刷新界面并处理当前可以放置碎片的数量
        /// </summary>
        public void RefreshCanPutCount()
        {
            if (ReSetMaxCount != null)
                ReSetMaxCount(MaxCount);
        }
        /// <summary>
        /// 从表里移除当前数据
        /// </summary>
        /// <param name="itemId"></param>
        public void RemoveItemFromList(int itemId)
        {
            if (m_ltPerItems != null && m_ltPerItems.Count > 0)
            {
                for (int i = 0; i < m_ltPerItems.Count; i++)
                {
                    // Only the first entry with a matching id is removed.
                    if (m_ltPerItems[i].nItemId == itemId)
                    {
                        m_ltPerItems.RemoveAt(i);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 当前已选择的碎片数量
        /// </summary>
        /// <returns></returns>
        public int GetCurSelectNum()
        {
            // Sums nSelectNum over all entries; gives 0 when the list is null or empty.
            int num = 0;
            if (m_ltPerItems != null && m_ltPerItems.Count > 0) {
                for (int i = 0; i < m_ltPerItems.Count; i++)
                    num += m_ltPerItems[i].nSelectNum;
            }
            return num;
        }

        /// <summary>
        /// 回传当前选择的碎片表
        /// </summary>
        public void OnClickConfirm()
        {
            // Checks only that entries exist, not that any is selected; an empty list shows a
            // notice and passes nothing on.
            if (m_ltPerItems == null || m_ltPerItems.Count == 0)
            {
                RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ShowNotice(90177006, 0);
                return;
            }
            // Passes the list object held here; Close later only drops this field's reference.
            MoudlePlay.PetLogic.UIPetResolveLogic.SetChoicePers(m_ltPerItems);
        }
    }

    /// <summary>
    /// One selectable debris entry: model id, owned count, selected count; SetNormalData does not
    /// set nResolveNum.
    /// </summary>
    public class CPetComposePerItemInfo
    {
        public int nItemId;
        public int nItemNumber;

        public int nResolveNum;
        public int nSelectNum;

        public void SetNormalData(Game.CNormalItemInfo info)
        {
            // nItemId takes the model id, which RemoveItemFromList matches against.
            this.nItemId = info.nModelId;
            this.nItemNumber = info.nCount;
            this.nSelectNum = 0;
        }
    }
}
