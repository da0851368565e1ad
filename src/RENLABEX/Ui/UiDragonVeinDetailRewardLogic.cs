/*
 * Keeps the data for a reward-list popup that shows either bare item ids or item entries with
 * counts. A caller picks one of the two list overloads of Open. That overload copies the list into
 * a new private list, sets isHasCount to say which kind is held, and then calls the parameterless
 * Open. The parameterless Open closes the window if it is already showing, registers the window
 * prefab and the shared small-item prefab as needed resources, and passes control to the base
 * class. Display code should read only the list property that matches isHasCount, because the
 * other list keeps whatever an earlier call left in it.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiDragonVeinDetailRewardLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 界面路径
        /// </summary>
        private const string m_strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_DetailsWindow/ui_DragonVein_AwardWindow.prefab";
        /// <summary>
        /// 列表项路径
        /// </summary>
        public string strItemPanelPath
        {
            get { return m_strItemPanelPath; }
        }
        /// <summary>
        /// Registered as a panel resource on every Open and exposed through strItemPanelPath, so
        /// each row in the list can be built from it.
        /// </summary>
        private const string m_strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// 奖励物品是否带数量
        /// </summary>
        private bool m_bIsHasCount;

        /// <summary>
        /// True after Open(List&lt;CNormalItemInfo&gt;) and false after Open(List&lt;int&gt;); it
        /// tells which of the two list properties holds the current rewards.
        /// </summary>
        public bool isHasCount
        {
            get { return m_bIsHasCount; }
        }
        /// <summary>
        /// 没有数量的奖励物品id
        /// </summary>
        private List<int> m_lItemRewardNoCountList;

        public List<int> itemRewardNoCountList
        {
            get { return m_lItemRewardNoCountList; }
        }
        /// <summary>
        /// 有数量的奖励物品
        /// </summary>
        private List<CNormalItemInfo> m_lItemRewardHasCountList;

        public List<CNormalItemInfo> itemRewardHasCountList
        {
            get { return m_lItemRewardHasCountList; }
        }
        public UiDragonVeinDetailRewardLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }
        public override void Open()
        {
            // Closing first means a second Open with a new list goes through the whole base open
            // path again instead of being applied to a window that is already showing.
            if (IsShowing == true)
            {
                Close();
            }
            AddNeedResources(m_strPath, TUiResourceType.EUi);
            AddNeedResources(m_strItemPanelPath, TUiResourceType.EPanel);
            base.Open();
        }
        public override void Close()
        {
            base.Close();
        }
        public override void InitLogic()
        {
            base.InitLogic();
        }
        /// <summary>
        /// 打开无数量的物品奖励列表的窗口
        /// </summary>
        public void Open(List<int> itemRewardList)
        {
            // A null list returns without opening, so the flag and both lists keep their earlier
            // values. An empty list is accepted and opens an empty window.
            if(itemRewardList == null)
            {
                return;
            }
            this.m_bIsHasCount = false;
            // The list is copied into a fresh instance, so items the caller later adds to or
            // removes from its own list don't change what this window holds.
            this.m_lItemRewardNoCountList = new List<int>();
            this.m_lItemRewardNoCountList.AddRange(itemRewardList);
            Open();
        }
        /// <summary>
        /// 打开有数量的物品奖励列表的窗口
        /// </summary>
        public void Open(List<CNormalItemInfo> itemRewardList)
        {
            if (itemRewardList == null)
            {
                return;
            }
            this.m_bIsHasCount = true;
            this.m_lItemRewardHasCountList = new List<CNormalItemInfo>();
            this.m_lItemRewardHasCountList.AddRange(itemRewardList);
            Open();
        }
    }
}
