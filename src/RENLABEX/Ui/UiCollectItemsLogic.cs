/*
 * Backs the pop-up that lists items to collect: callers pass item ids or item records, the records
 * are kept in ConllectItemDataList, and then the window and its item template are registered and
 * opened. Ids are resolved through the global item table, and the window opens at pop-up level.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Ui
{
    public class UiCollectItemsLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 显示收集道具的界面
        /// </summary>
        public const string const_strCollectItemsPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_TipsWindow/ui_Achievement_TipsListWindow.prefab";
        /// <summary>
        /// 道具详情
        /// </summary>
        public const string const_strCollectItemModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_TipsWindow/TipsListWindow_ItemModel.prefab";

        private List<ItemBaseData> m_ltConllectItemData;
        /// <summary>
        /// 要收集道具的列表
        /// </summary>
        public List<ItemBaseData> ConllectItemDataList
        {
            get { return m_ltConllectItemData; }
        }

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }



        public UiCollectItemsLogic(CMoudlePlay _moudlePlay)
        {
            m_iMoudlePlay = _moudlePlay;
        }

        /// <summary>
        /// 打开显示
        /// </summary>
        public override void Open()
        {
            AddNeedResources(const_strCollectItemsPanel, TUiResourceType.EUi, false);
            AddNeedResources(const_strCollectItemModel, TUiResourceType.EPanel, false);

            base.Open();
        }


        public void Open(int[] ItemId)
        {
            ItemBaseData[] itemDatas = new ItemBaseData[ItemId.Length];
            for (int i = 0; i < itemDatas.Length; ++i)
            {
                // A missing id logs an error and leaves null at that index, since TryGetValue sets
                // the out value to default, so the list keeps one slot per id.
                if (!AData<ItemBaseData>.Dict.TryGetValue(ItemId[i], out itemDatas[i]))
                {
                    BLog.E("物品ID" + ItemId[i] + "没有找到");
                }
            }
            Open(itemDatas);
        }


        public void Open(ItemBaseData[] ltDatas)
        {
            // The list is a new copy of the array, made before Open, so later changes to the array
            // do not reach it.
            m_ltConllectItemData = new List<ItemBaseData>(ltDatas);
            Open();
        }


        public override void Close()
        {

            base.Close();
        }


        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }


}
