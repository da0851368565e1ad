/*
 * Shows a main-screen tip for an equipment collection item taken from the collection logic's
 * queue. ShowQuickTips and OpenNextEquipCollection take the first item in the queue.
 * OpenEquipQuickCollection stores that item and opens the window unless the player is on a battle
 * server, and the view reads the matching suit through GetCurSuitInfo. RemoveCollectionItemInfo
 * takes an item off the queue, so pairing it with OpenNextEquipCollection walks the queue from
 * front to back.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using LiteCommon;

namespace RENLABEX.Ui
{
    public class UiEquipQuickCollectMainScreenLogic : BomberUiLogicBase
    {
        public UiEquipQuickCollectMainScreenLogic(CMoudlePlay iMoudle)
        {
            m_iMoudlePlay = iMoudle;
        }
        public const string const_strQuickCollectPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_CollectWindow/ui_Collect_MainShowWindow.prefab";
        public const string const_strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CollectWindow/Collect_MainShow_ItemModle.prefab";
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// The item currently shown; it is set before the window opens and cleared on Close.
        /// </summary>
        public CCollectionItem aCollectionItem;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
        public void ShowQuickTips()
        {
            // Does nothing while a tip is showing or the queue is empty, so calling it again never
            // replaces the tip on screen.
            if (this.IsShowing)
            {
                return;
            }
            if (this.MoudlePlay.LogicCollectionSystem.LtCollectionItems == null || this.MoudlePlay.LogicCollectionSystem.LtCollectionItems.Count < 1)
            {
                return;
            }
            OpenEquipQuickCollection(this.MoudlePlay.LogicCollectionSystem.LtCollectionItems[0]);
        }

        public void OpenEquipQuickCollection(CCollectionItem cCollectionItem)
        {
            // On a battle server no tip is shown and the item is not stored.
            if (MoudlePlay.bInBattleServer) return;
            this.aCollectionItem = cCollectionItem;
            this.Open();
        }
        public override void Close()
        {
            if (aCollectionItem != null)
            {
                aCollectionItem = null;
            }
            base.Close();
        }
        public override void Open()
        {
            // A window that is already showing is closed first and then opened again with its
            // resources added anew.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strQuickCollectPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strItemPanelPath, TUiResourceType.EPanel, false);
            base.Open();
        }
        public override E_UIWindow_Level UIWindowLevel()
        {
            // Places the tip at the main UI window level.
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
        /// <summary>
        /// 打开装备收集界面并定位到套装
        /// </summary>
        /// <param name="suitId"></param>
        public void OnClickToOpenCollectScreen(int suitId)
        {
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.LogicCollectionSystem.OpenCollection(E_UIForType.Ui_EquipCollectionWnd, suitId);
            }
        }
        /// <summary>
        /// 获取套装数据
        /// </summary>
        /// <returns></returns>
        public CCollectionSystemSuitItem GetCurSuitInfo()
        {
            // Returns null when the equip system, its suit list or the current item is missing, or
            // when no suit has the item's SuitID.
            if (MoudlePlay.LogicCollectionSystem.EquipSystemInfo != null
                && MoudlePlay.LogicCollectionSystem.EquipSystemInfo.CollectionSystemSuitList != null && aCollectionItem != null)
            {
                return MoudlePlay.LogicCollectionSystem.EquipSystemInfo.CollectionSystemSuitList.Find(item =>
                {
                    return item.SuitId == this.aCollectionItem.SuitID;
                }
                );
            }
            return null;
        }
        /// <summary>
        /// 移除一个装备套装信息
        /// </summary>
        public void RemoveCollectionItemInfo(CCollectionItem cCollectionItem)
        {
            // Does nothing when the queue is missing or empty, or when it holds no item with the
            // same ItemId.
            if (this.MoudlePlay.LogicCollectionSystem.LtCollectionItems == null || this.MoudlePlay.LogicCollectionSystem.LtCollectionItems.Count < 1)
            {
                return;
            }
            CCollectionItem item = this.MoudlePlay.LogicCollectionSystem.LtCollectionItems.Find((CCollectionItem w) => { return w.ItemId == cCollectionItem.ItemId; });
            if (item != null)
            {
                this.MoudlePlay.LogicCollectionSystem.LtCollectionItems.Remove(cCollectionItem);
            }
        }
        /// <summary>
        /// 打开下一个装备套装
        /// </summary>
        public void OpenNextEquipCollection()
        {
            if (this.IsShowing)
            {
                // Closing before the next item is stored matters, because Close clears
                // aCollectionItem; OpenEquipQuickCollection sets the new item only afterwards.
                this.Close();
            }
            int nNextIdx = this.MoudlePlay.LogicCollectionSystem.LtCollectionItems.Count;
            if (nNextIdx > 0)
            {
                // Always takes index 0, so the item just shown must already be removed from the
                // queue or it is shown again; an empty queue leaves the window closed.
                CCollectionItem data = this.MoudlePlay.LogicCollectionSystem.LtCollectionItems[0];
                if (data != null)
                {
                    this.OpenEquipQuickCollection(data);
                }
            }
        }
    }
}
