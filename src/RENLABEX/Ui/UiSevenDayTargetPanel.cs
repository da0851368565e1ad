/*
 * Shows a scrolling list with one UiSevenDayTargetItemPanel row per target info. SetData clears
 * the old rows and asks for one new row per entry from the target row prefab under ItemTable. Each
 * new row is filled through a callback that receives the entry's index. It then lays out the table
 * and places the scroll panel one depth above the window. The refresh methods reuse the existing
 * rows and match them to data by target id, and Release clears the rows before the base cleanup.
 */
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;
using System;

namespace RENLABEX.Ui
{
    public class UiSevenDayTargetPanel : NGUIPanelBase
    {
        [SerializeField, Header("内容table")]
        UITable ItemTable;
        [SerializeField, Header("滚动")]
        UIScrollView ItemScrollView;
        List<UiSevenDayTargetItemPanel> lt_Item;
        public override void Release()
        {
            // Rows are cleared first so they are released while UiLogic is still available to the
            // base release.
            ToolsForUI.ClearPanelList<UiSevenDayTargetItemPanel>(ref lt_Item, UiLogic);
            base.Release();
        }
        //m_type :目标库类型（ 0每日目标；1周期目标）
        public void SetData(int _day, List<CLogicOperateActivity.CSingleTargerInfo> _ltdata,int m_type=0)
        {
            if (_ltdata == null)
            {
                return;
            }
            // Clears the previous rows so repeated calls replace the list instead of appending to
            // it.
            ToolsForUI.ClearPanelList<UiSevenDayTargetItemPanel>(ref lt_Item, UiLogic);
            // Captures _day, _ltdata and m_type, so every row is filled from the same call's data
            // using the index it is given.
            NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiSevenDayTargetItemPanel> updatePnanel = (UiSevenDayTargetItemPanel _panel, int _index) =>
            {
                if (_panel != null)
                {
                    _panel.SetData(_day,_ltdata[_index], m_type);
                }
            };

            ToolsForUI.AddPanelList<UiSevenDayTargetItemPanel>(ref lt_Item, UiLogic,
                _ltdata.Count,
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_SevenDayWindow_TargetModel.prefab",
                ItemTable.transform,
                updatePnanel);

            // Laying out the table and resetting the scroll position must follow row creation so
            // the new rows are positioned and the list starts at the top.
            if (ItemTable != null)
            {
                ItemTable.Reposition();
            }
            if (ItemScrollView != null)
            {
                // One above the window depth so the scrolling content is drawn above the window it
                // sits in.
                ItemScrollView.panel.depth = UiLogic.WindowDepth + 1;
                ItemScrollView.ResetPosition();
            }            
        }

        public void RefreshSingleState(int _state, int _id)
        {
            if (lt_Item != null)
            {
                for (int i = 0; i < lt_Item.Count; i++)
                {
                    // Stops at the first row with a matching id, so only one row is updated even
                    // if ids repeat.
                    if (lt_Item[i].nId == _id)
                    {
                        lt_Item[i].SetBtnState(_state);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Only updates rows that already exist, so entries added to _ltdata since SetData get no
        /// row.
        /// </summary>
        public void RefreshAllState(int _day, List<CLogicOperateActivity.CSingleTargerInfo> _ltdata, int m_type=0)
        {
            if (lt_Item != null)
            {
                for (int i = 0; i < lt_Item.Count; i++)
                {
                    // When no entry matches, Find returns null and that row's SetData leaves it
                    // unchanged.
                    CLogicOperateActivity.CSingleTargerInfo data = _ltdata.Find((p) =>
                    {
                        return p.nID == lt_Item[i].nId;
                    });
                    lt_Item[i].SetData(_day,data, m_type); 
                }
            }
        }

        /// <summary>
        /// Reapplies the window depth plus one, for use when the window depth changes after the
        /// list was built.
        /// </summary>
        public void RefreshDepth()
        {
            if (ItemScrollView != null)
            {
                ItemScrollView.panel.depth = UiLogic.WindowDepth + 1;
            }
        }
    }

}
