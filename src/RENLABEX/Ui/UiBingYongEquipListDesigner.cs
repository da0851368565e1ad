/*
 * Builds the soldier equipment wear screen: an upper slot for the equipment currently worn, a
 * scrolling table of owned equipment, and a combine button with a red point. Init subscribes three
 * refresh methods to events on the list logic and then calls them once through InitUI. The screen
 * is therefore filled on open and rebuilt each time the logic raises one of those events, and
 * Release unsubscribes them again. Both the worn slot and the list rows are
 * UiBingYongEquipListItemPanel instances fed from the logic's BingYongEquipAllInfo. The worn slot
 * is shown in remove mode, and the rows in wear mode with owned counts.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;
using System.Linq;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 兵勇装备列表界面
    /// </summary>
    class UiBingYongEquipListDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("装备列表Scroll")]
        private UIScrollView m_uiEquipScroll = null;
        [SerializeField, Header("装备列表挂点")]
        private UITable m_uiEquipTable = null;
        [SerializeField, Header("已经装备的挂点")]
        private UiBingYongEquipListItemPanel m_objHadEquip = null;
        [SerializeField, Header("没有装备的挂点上侧")]
        private GameObject m_objNoEquip = null;
        [SerializeField, Header("进入副本按钮")]
        private GameObject m_btnBingYongEquipGet = null;
        [SerializeField, Header("合成按钮")]
        private GameObject m_btnCombineEquip = null;
        [SerializeField, Header("返回按钮")]
        private GameObject m_btnBack = null;
        [SerializeField, Header("UITweener动画")]
        private UITweener m_uiTweener = null;
        [SerializeField, Header("没有任何装备下侧")]
        private GameObject m_objNoEquipList = null;   //没有任何装备时的界面
        [SerializeField, Header("合成红点")]
        private UiCommonRedPointPanel m_iCombinePanel = null;
        //穿戴特效
        [SerializeField, Tooltip("穿戴装备特效")]
        public UiEffectLoadPanel m_iEffectInlay = null;
        /// <summary>
        /// Set from UiLogic in Init and nulled in Release; the refresh methods and click handlers
        /// all go through it.
        /// </summary>
        private UiBingYongEquipListlLogic m_iLogic = null;
        /// <summary>
        /// Row panels created by ToolsForUI.AddPanelList and emptied by ClearPanelList before each
        /// rebuild and on Release.
        /// </summary>
        private List<UiBingYongEquipListItemPanel> m_ltItemPanel;

        public override void Init()
        {
            base.Init();
            if (this.UiLogic != null)
            {
                m_iLogic = this.UiLogic as UiBingYongEquipListlLogic;
                //接收活动数据消息
                m_iLogic.EventUpdateEquiplList += SetEquipListData;
                // Each += here has a matching -= in Release; without those the logic would keep
                // calling into this designer after it is released.
                m_iLogic.EventUpdateCurEquip += SetCurEquipData;
                m_iLogic.EventChangedCombineRedPoint += SetCombineRedPoint;

                if (m_iEffectInlay != null)
                {
                    // The effect panel is handed the same logic before its own Init and starts
                    // hidden.
                    m_iEffectInlay.UiLogic = m_iLogic;
                    m_iEffectInlay.Init();
                    m_iEffectInlay.SetActive(false);
                }
            }

            ToolsForUI.AddClickEvent(m_btnCombineEquip, OnClickCombine);
            ToolsForUI.AddClickEvent(m_btnBack, OnClickBack);
            ToolsForUI.AddClickEvent(m_btnBingYongEquipGet, OnClickToTranBattle);

            // InitUI runs after the events are subscribed, so the first fill and later
            // event-driven refreshes use the same three methods.
            InitUI();
            // Reset after the first fill so the list opens scrolled to its start.
            m_uiEquipScroll.ResetPosition();
        }

        public override void Release()
        {
            if (m_objHadEquip != null)
            {
                m_objHadEquip.Release();
            }
            if (m_iEffectInlay != null)
            {
                m_iEffectInlay.SetActive(false);
                m_iEffectInlay.Release();
            }


            ToolsForUI.AddClickEvent(m_btnCombineEquip, null);
            ToolsForUI.AddClickEvent(m_btnBack, null);
            if (UiLogic != null)
            {
                // Rows are cleared while m_iLogic is still set, since ClearPanelList is passed the
                // logic before the field is nulled below.
                ToolsForUI.ClearPanelList(ref m_ltItemPanel, m_iLogic);
                m_iLogic.EventUpdateEquiplList -= SetEquipListData;
                m_iLogic.EventUpdateCurEquip -= SetCurEquipData;
                m_iLogic.EventChangedCombineRedPoint -= SetCombineRedPoint;
                m_iLogic = null;
            }
            base.Release();
        }

        /// <summary>
        /// 跳转到战斗
        /// </summary>
        /// <param name="go"></param>
        private void OnClickToTranBattle(GameObject go)
        {
            if(m_iLogic!=null)
            {
                m_iLogic.MoudlePlay.OpenUiForType(E_UIForType.E_NationalTreasureDungeon, 5);
            }
        }

        /// <summary>
        /// 返回
        /// </summary>
        /// <param name="go"></param>
        private void OnClickBack(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.Close();
            }
        }

        /// <summary>
        /// 进入
        /// </summary>
        /// <param name="go"></param>
        private void OnClickCombine(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.OpenBingYongEquipCombine();
            }
        }

        private void InitUI()
        {
            SetEquipListData();
            SetCurEquipData();
            SetCombineRedPoint();
        }

        /// <summary>
        /// 设置合成红点
        /// </summary>
        private void SetCombineRedPoint()
        {
            if (m_iCombinePanel == null || m_iLogic == null)
            {
                return;
            }
            // Red point 10 of the national treasure logic drives the combine badge; if that entry
            // is missing the badge is switched off rather than left as it was.
            var pRedPoint = m_iLogic.MoudlePlay.NationalTreasureLogic.GetRedPointByID(10);
            if (pRedPoint != null)
            {
                m_iCombinePanel.RedPointStateChange(pRedPoint.CheckFiveJewelCombineStatus());
            }
            else
                m_iCombinePanel.RedPointStateChange(false);
        }

        private void SetCurEquipData()
        {
            // Needs both a bound slot panel and a worn item; when there is no worn item the empty
            // placeholder shows instead.
            if (m_objHadEquip != null && m_iLogic.BingYongEquipAllInfo.CurEquip != null)
            {
                ToolsForUI.FastSetActive(m_objHadEquip.gameObject, true);
                ToolsForUI.FastSetActive(m_objNoEquip, false);

                m_objHadEquip.UiLogic = m_iLogic;
                m_objHadEquip.Init();
                // false puts the slot in remove mode: the count label and wear button hide and the
                // remove button shows.
                m_objHadEquip.SetData(m_iLogic.BingYongEquipAllInfo.CurEquip, false);

            }
            else
            {
                ToolsForUI.FastSetActive(m_objHadEquip.gameObject, false);
                ToolsForUI.FastSetActive(m_objNoEquip, true);
            }
        }

        private void SetEquipListData()
        {
            if (m_uiEquipTable != null)
            {
                // Old rows are cleared first, so each event rebuilds the whole list rather than
                // patching it.
                ToolsForUI.ClearPanelList(ref m_ltItemPanel, m_iLogic);
                if (m_iLogic.BingYongEquipAllInfo.ltBingYongEquips != null
                    && m_iLogic.BingYongEquipAllInfo.ltBingYongEquips.Count > 0)
                {
                    // One row per equipment entry is created from the prefab under the table, and
                    // the callback receives each row with its index, e.g. three entries give rows
                    // 0, 1 and 2, each bound to the matching list element.
                    ToolsForUI.AddPanelList<UiBingYongEquipListItemPanel>(ref m_ltItemPanel, m_iLogic,
                        m_iLogic.BingYongEquipAllInfo.ltBingYongEquips.Count, @"Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongInlayWindow_LeftModel.prefab", m_uiEquipTable.transform,
                        (item, idx) =>
                        {
                            item.UiLogic = m_iLogic;
                            item.Init();
                            // true shows the owned count and the wear button.
                            item.SetData(m_iLogic.BingYongEquipAllInfo.ltBingYongEquips[idx], true);
                        });

                    m_uiEquipScroll.ResetPosition();
                    ToolsForUI.FastSetActive(m_objNoEquipList, false);
                }
                else
                {
                    // A null or empty list shows the empty-state view over a table the clear above
                    // has already emptied.
                    ToolsForUI.FastSetActive(m_objNoEquipList, true);
                }
                // Reposition runs in both branches so the table lays out the new rows or collapses
                // after clearing.
                m_uiEquipTable.Reposition();
            }
        }
    }
}
