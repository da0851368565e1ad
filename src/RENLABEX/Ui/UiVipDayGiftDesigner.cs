/*
 * Shows the VIP daily reward popup. On ShowFinished it fills one of two tables with an item panel
 * for each entry of m_VipData.lt_dailyrewards and greys the claim button unless the reward is
 * claimable. Data, the claim request and closing all go through UiVipDayGiftLogic. Init subscribes
 * SetBtnState to EventRefreshBuyState, and Release clears the panels and unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiVipDayGiftDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("领取按钮")]
        GameObject m_objGetBtn;

        [SerializeField]
        [Header("按钮sprite")]
        RenlabexUISprite m_sprIcon;

        [SerializeField]
        [Tooltip("4个道具table")]
        UITable m_tableLess;

        [SerializeField]
        [Tooltip("8个道具table")]
        UITable m_tableMore;

        [SerializeField]
        [Header("关闭按钮")]
        GameObject m_objClose;

        /// <summary>
        /// Panels built by SetTabData; they are cleared before each rebuild and in Release.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_ltCommonSmallItemPanel;

        private UiVipDayGiftLogic m_logic;

        /// <summary>
        /// Daily reward entries taken from m_VipData by SetData.
        /// </summary>
        List<Data.IdAndIntValue> lt_list;

        public override void Init()
        {
            m_logic = base.UiLogic as UiVipDayGiftLogic;

            m_logic.EventRefreshBuyState += SetBtnState;

            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_objGetBtn, OnClickGetBtn);
            base.Init();
        }


        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref m_ltCommonSmallItemPanel, m_logic);
            m_ltCommonSmallItemPanel = null;

            lt_list = null;

            m_logic.EventRefreshBuyState -= SetBtnState;
            base.Release();
        }


        public override void ShowFinished()
        {
            SetData();
            SetBtnState();
            base.ShowFinished();
        }


        /// <summary>
        /// Hides both tables and then shows only one. More than four entries use m_tableMore and up
        /// to four use m_tableLess, so 4 entries pick the smaller table and 5 pick the larger. If
        /// m_VipData or its list is null, nothing changes.
        /// </summary>
        public void SetData()
        {
            if (m_logic.m_VipData != null)
            {
                lt_list = m_logic.m_VipData.lt_dailyrewards;

                if (lt_list != null)
                {
                    CommonDesigner.SetObjectVisable(m_tableLess, false);
                    CommonDesigner.SetObjectVisable(m_tableMore, false);

                    if (lt_list.Count > 4)
                    {
                        SetTabData(m_tableMore);
                    }
                    else
                    {
                        SetTabData(m_tableLess);
                    }
                }
            }
        }

        private void SetTabData(UITable table)
        {
            CommonDesigner.SetObjectVisable(table, true);
            // Earlier panels are cleared so calling ShowFinished again does not stack items.
            ToolsForUI.ClearPanelList(ref m_ltCommonSmallItemPanel, m_logic);

            if (lt_list != null)
            {
                if (m_ltCommonSmallItemPanel == null)
                {
                    m_ltCommonSmallItemPanel = new List<UiCommonSmallItemPanel>();
                }
                else
                {
                    m_ltCommonSmallItemPanel.Clear();
                }

                for (int i = 0; i < lt_list.Count; i++)
                {
                    GameObject gameObject = base.UiLogic.AddPanelWithPathAndLoacalData(
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", table.transform);

                    if (gameObject != null)
                    {
                        UiCommonSmallItemPanel ipanel = gameObject.GetComponent<UiCommonSmallItemPanel>();

                        if (ipanel != null)
                        {
                            m_ltCommonSmallItemPanel.Add(ipanel);
                            ipanel.UiLogic = base.UiLogic;
                            ipanel.Init();

                            // Every reward ID must exist in the ItemBaseData dictionary, since the
                            // indexer is used here rather than TryGetValue.
                            ipanel.SetData(LiteExtra.AData<Data.ItemBaseData>.Dict[lt_list[i].nID], lt_list[i].nValue, false, false);
                        }
                    }
                }

                if (table != null)
                {
                    table.Reposition();
                }
            }
        }

        /// <summary>
        /// The sprite is coloured only when the daily gift flag is set and its level equals this
        /// popup's viplevel; otherwise it is greyed.
        /// </summary>
        void SetBtnState()
        {
            //按钮case根据领取情况发生变化
            if (m_sprIcon != null)
            {
                bool bGet = m_logic.MoudlePlay.VipDayGiftState && m_logic.MoudlePlay.VipDayGiftViplevel == m_logic.m_VipData.viplevel;
                m_sprIcon.gray = !bGet;
            }
        }

        private void OnClickGetBtn(GameObject go)
        {
            // The button state changes only when EventRefreshBuyState or ShowFinished next runs
            // SetBtnState.
            m_logic.SendMsg();
        }

        private void OnClickClose(GameObject go)
        {
            m_logic.Close();
        }
    }
}  
