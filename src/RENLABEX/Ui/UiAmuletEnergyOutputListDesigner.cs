/*
 * Builds a scrollable list of energy sources for an amulet: one item panel per CEnergyBill taken
 * from the equip info of UiAmuletEnergyOutputListLogic. ShowFinished rebuilds the list through
 * ToolsForUI, and each item shows its current and ceiling values and, until they are equal, a go
 * button. Pressing go hands the bill back to the designer, which opens the UI named by the bill's
 * access data and closes this window along with the amulet equip and main windows if they are
 * showing.
 */
#pragma warning disable
using RENLABEX.Data;
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiAmuletEnergyOutputListDesigner : NGUIDesignerBase
    {
        [SerializeField, HeaderAttribute("标题")]
        private UILabel m_labelTitle;

        [SerializeField, HeaderAttribute("Scrollview")]
        private UIScrollView m_uiScrollview;

        [SerializeField, HeaderAttribute("列表Table")]
        private UITable m_uiTable;

        private UiAmuletEnergyOutputListLogic m_iLogic;

        private List<UiAmuletEnertyOutputItemPanel> m_ltEnergyOutputItem;

        public override void Init()
        {
            // The typed logic is cached before base.Init; InitTheDesigner and the item callbacks
            // rely on it.
            m_iLogic = UiLogic as UiAmuletEnergyOutputListLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            InitTheDesigner();
            base.ShowFinished();
        }

        public void InitTheDesigner()
        {
            if (m_labelTitle != null)
            {
                m_labelTitle.text = CTools.GetTextByStrID(0);
            }

            if (m_uiTable != null)
            {
                // Earlier item panels are cleared before a new list is made, so repeated shows
                // rebuild the list instead of appending to it.
                ToolsForUI.ClearPanelList(ref m_ltEnergyOutputItem, m_iLogic);
                m_ltEnergyOutputItem = new List<UiAmuletEnertyOutputItemPanel>();

                List<CAmuletEquipInfo.CEnergyBill> ltBill = m_iLogic.GetAumletEuqipInfo().m_ltCEnergyBill;
                if (ltBill != null)
                {
                    // The callback runs once per created panel with its index, so item idx is
                    // bound to ltBill[idx] and shares this window's logic.
                    ToolsForUI.AddPanelList(ref m_ltEnergyOutputItem, m_iLogic, ltBill.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/GodWeapon_AttributeTips_AttributeModel.prefab",
                       m_uiTable.transform, (item,idx) =>
                       {
                           item.UiLogic = m_iLogic;
                           item.Init();
                           item.SetData(ltBill[idx]);
                           item.OnClickGoBtn = TurnToGetAmuletEnergyUI;
                       });

                }

                // Repositions even when there are no bills, which lays out an empty table.
                m_uiTable.Reposition();
            }
        }

        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref m_ltEnergyOutputItem, m_iLogic);
            base.Release();
        }

        public void TurnToGetAmuletEnergyUI(CAmuletEquipInfo.CEnergyBill billData)
        {
            CEnergyAccess accessData = billData.EnergyAccessData;

            // The target UI is opened before any window closes; the amulet equip and main windows
            // are closed only if currently showing.
            m_iLogic.MoudlePlay.OpenUiForType(accessData.GotoUi.eType, accessData.GotoUi.nPara1, accessData.GotoUi.nPara2);

            m_iLogic.Close();
            if (m_iLogic.MoudlePlay.NationalTreasureLogic.AmuletEquipLogic.IsShowing)
            {
                m_iLogic.MoudlePlay.NationalTreasureLogic.AmuletEquipLogic.Close();
            }

            if (m_iLogic.MoudlePlay.NationalTreasureLogic.AmuletMainLogic.IsShowing)
            {
                m_iLogic.MoudlePlay.NationalTreasureLogic.AmuletMainLogic.Close();
            }
        }
    }

    public class UiAmuletEnertyOutputItemPanel : NGUIPanelBase
    {
        [SerializeField, HeaderAttribute("获取途径Label")]
        private UILabel m_labelContent;

        [SerializeField, HeaderAttribute("前往按钮")]
        private GameObject m_buttonGO;

        [SerializeField, HeaderAttribute("已达成的标记")]
        private GameObject m_successObj;

        public Action<CAmuletEquipInfo.CEnergyBill> OnClickGoBtn;

        /// <summary>
        /// Bill shown by this item and passed to OnClickGoBtn; null before SetData receives data
        /// and after Release.
        /// </summary>
        public CAmuletEquipInfo.CEnergyBill m_billData;

        public override void Init()
        {
            ToolsForUI.AddClickEvent(m_buttonGO, ClickGoBtn);
            base.Init();
        }

        public void SetData(CAmuletEquipInfo.CEnergyBill data)
        {
            if (null == data)
            {
                // A null bill leaves the previous label, buttons and m_billData untouched.
                return;
            }
            m_billData = data;

            if (m_labelContent != null)
            {
                m_labelContent.text = CTools.GetTextByStrID(data.EnergyAccessData.TxtId, data.CurrentValue,data.CeilingValue);
            }

            // Exactly one of the go button and success mark is visible: current 3 of ceiling 5
            // shows the button, 5 of 5 shows the mark.
            CommonDesigner.SetObjectVisable(m_buttonGO,data.CurrentValue != data.CeilingValue);
            CommonDesigner.SetObjectVisable(m_successObj,data.CurrentValue == data.CeilingValue);
        }

        public override void Release()
        {
            m_billData = null;
            
            base.Release();
        }

        public void ClickGoBtn(GameObject go)
        {
            if (null != OnClickGoBtn)
            {
                // Passes the stored bill, which may be null if SetData never received data.
                OnClickGoBtn(m_billData);
            }
        }
    }
}
