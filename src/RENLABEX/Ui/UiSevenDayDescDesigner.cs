/*
 * Lists the percent milestones from ActivityConfigData.seven_big_award, each with a reached mark,
 * and provides a separate item entry panel. When shown, UiSevenDayDescDesigner builds one
 * UiSevenDayDescItemPanel per milestone and marks those at or below the current percent. It keeps
 * marking them as RefreshPercentNotify reports new percents, until Release unsubscribes.
 * UiSevenDayGiftItemPanel fills an item icon, name and description from the item and text tables.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Data;
using System.Collections.Generic;
using LiteCommon;

namespace RENLABEX.Ui
{
    public class UiSevenDayDescDesigner : NGUIDesignerBase
    {
        [SerializeField,Header("uitabel")]
        private UITable item_table;
        [SerializeField,Header("滚动条")]
        private UIScrollView item_scrollview;
        [SerializeField,Header("关闭按钮")]
        private GameObject closebtn;

        /// <summary>
        /// Progress percent read from the owning UiOperateActivitySevenDayDescLogic in ShowFinished
        /// and compared with each milestone's nID.
        /// </summary>
        private int curPercent = 0;

        private List<UiSevenDayDescItemPanel> ltitem = new List<UiSevenDayDescItemPanel>();

        public override void Release()
        {
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.RefreshPercentNotify -= RefreshPercent;
            ToolsForUI.ClearPanelList(ref ltitem, UiLogic);
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // UiLogic must be a UiOperateActivitySevenDayDescLogic here, since the as-cast result
            // is used without a null check.
            curPercent = (UiLogic as UiOperateActivitySevenDayDescLogic).CurPercent;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.RefreshPercentNotify += RefreshPercent;
            // Clearing before adding keeps repeated showings from stacking duplicate items.
            ToolsForUI.ClearPanelList(ref ltitem, UiLogic);
            if (RENLABEX.Data.ActivityConfigData.Get().seven_big_award != null)
            {
                ToolsForUI.AddPanelList<UiSevenDayDescItemPanel>(ref ltitem, UiLogic, RENLABEX.Data.ActivityConfigData.Get().seven_big_award.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Seven_Goal_model.prefab", item_table.transform, OnSetItem);
                if (item_table != null)
                {
                    item_table.Reposition();
                }
                if (item_scrollview != null)
                {
                    // One above the window depth, so the scroll view's panel draws over the
                    // window.
                    item_scrollview.panel.depth = UiLogic.WindowDepth + 1;
                    item_scrollview.ResetPosition();
                }
            }
            ToolsForUI.AddClickEvent(closebtn, ClickClose);
        }

        /// <summary>
        /// Fills items in reverse config order: with 5 entries, item 0 gets entry 4 and item 4 gets
        /// entry 0. nID acts as the percent threshold and nValue as the description text id.
        /// </summary>
        void OnSetItem(UiSevenDayDescItemPanel _panel, int _index)
        {
            int trueindex = RENLABEX.Data.ActivityConfigData.Get().seven_big_award.Count - _index - 1;
            if (trueindex >= 0)
            {
                IdAndIntValue mData = RENLABEX.Data.ActivityConfigData.Get().seven_big_award[trueindex];
                _panel.SetData(mData.nID, curPercent >= mData.nID, mData.nValue);
            }
        }
              
        /// <summary>
        /// Only sets the reached mark and never clears it, so a lower percent leaves earlier marks
        /// in place.
        /// </summary>
        void RefreshPercent(int percent)
        {
            for (int i = 0; i < ltitem.Count; ++i)
            {
                if (ltitem[i].nPercent <= percent)
                {
                    ltitem[i].RefreshState(true);
                }
            }
        }

        void ClickClose(GameObject go)
        {
            UiLogic.Close();
        }
    }

    public class UiSevenDayDescItemPanel : BomberUiPanel
    {
        [SerializeField, Header("百分比")]
        private UILabel label_percent;
        [SerializeField, Header("描述")]
        private UILabel label_desc;
        [SerializeField, Header("状态")]
        private GameObject label_state;

        /// <summary>
        /// Threshold stored by SetData for RefreshPercent comparisons.
        /// </summary>
        public int nPercent { get; private set; }

        public void SetData(int percent, bool bdone, int descid)
        {
            nPercent = percent;
            if (label_percent != null)
            {
                label_percent.text = percent + "%";
            }
            if (label_desc != null)
            {
                label_desc.text = CTools.GetTextByStrID(descid);
            }
            RefreshState(bdone);
        }

        public void RefreshState(bool _bdone)
        {
            if (label_state != null)
            {
                label_state.SetActive(_bdone);
            }
        }
    }
    
    public class UiSevenDayGiftItemPanel : NGUIPanelBase
    {
        [SerializeField, Header("名字")]
        private UILabel ItemName;
        [SerializeField, Header("描述")]
        private UILabel ItemDes;
        [SerializeField, Header("物品")]
        private UiCommonSmallItemPanel ItemPanel;


        /// <summary>
        /// An unknown itemid logs an error and changes no field. An unknown desid still fills the
        /// icon and name, but leaves the description text as it was.
        /// </summary>
        public void SetData(int itemid,int num,int desid)
        {
            if(RENLABEX.Data.ItemBaseData.Dict.ContainsKey(itemid))
            {
                RENLABEX.Data.ItemBaseData mData = RENLABEX.Data.ItemBaseData.Dict[itemid];

                if(ItemPanel != null)
                {
                    // The small item panel is given this panel's UiLogic before its SetData runs.
                    ItemPanel.UiLogic = UiLogic;
                    ItemPanel.SetData(itemid, num);
                }
                if(ItemName != null)
                {
                    ItemName.text = mData.name;
                }
                if(ItemDes != null)
                {
                    if(RENLABEX.Data.TxtData.Dict.ContainsKey(desid))
                    {
                        ItemDes.text = RENLABEX.Data.TxtData.Dict[desid].Txt;
                    }else
                    {
                        BLog.E(this,"KLT:不存在的txtid：" + desid);
                    }
                }
            }
            else
            {
                BLog.E(this,"KLT:不存在的物品：" + itemid);
            }
        }

    }
}
