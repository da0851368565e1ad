/*
 * Screen for placing a five-element gem on a treasure: a scrollable list of gems in the bag, a
 * slot for the gem currently inlaid, and a red point on the combine button. Init casts UiLogic to
 * the jewel logic and subscribes to its list and inlay update events and to the treasure red point
 * event. It then builds everything through LoadUI. Inlay and Remove clicks in rows go through
 * DoInlay and DoPutoff to the logic's send methods. The screen redraws only when the logic raises
 * its update events: the list handler rebuilds the rows, and the inlay handler reloads the slot
 * and plays the inlay effect. Release undoes the subscriptions and rows, and nulls the logic
 * reference last.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureJewelListDesigner : NGUIDesignerBase
    {
        #region UI二进制对象

        [SerializeField, Header("五行石列表Scroll")]
        private UIScrollView m_uiFiveElementGemScroll;

        [SerializeField, Header("五行石列表挂点")]
        private UITable m_uiFiveElementGemTable;

        [SerializeField, Header("已经装备的宝石挂点")]
        private UiNationalTreasureJewelItemPanel m_iInlayedJewel;

        [SerializeField, Header("没有装备宝石挂点")]
        private GameObject m_objNoInlayJewel;

        [SerializeField, Header("获取按钮")]
        private GameObject m_objGetJewelBtn;

        [SerializeField, Header("合成按钮")]
        private GameObject m_objCombineBtn;

        [SerializeField, Header("返回按钮")]
        private GameObject m_objBackBtn;

        [SerializeField, Header("UITweener动画")]
        private UITweener m_uiTweener;

        [SerializeField, Header("没有任何元素")]
        private GameObject m_objNoItem;

        [SerializeField, Header("合成红点")]
        private UiCommonRedPointPanel m_iRPCombinePanel;

        /// <summary>
        /// Made visible by UpdateTreasureInlayJewel once a gem is inlaid; Init starts it hidden.
        /// </summary>
        [SerializeField, Tooltip("镶嵌宝石特效")]
        public UiEffectLoadPanel m_iEffectInlay;
        #endregion

        /// <summary>
        /// Set only when UiLogic is present. Release nulls it, which makes the button and update
        /// handlers do nothing afterwards.
        /// </summary>
        private UiNationalTreasureJewelLogic m_iLogic;
        /// <summary>
        /// Rows are built from a prefab. LoadJewelList throws them away and rebuilds them on every
        /// refresh instead of updating them in place.
        /// </summary>
        private List<UiNationalTreasureJewelItemPanel> m_ltJewelItemPanel;

        public override void Init()
        {
            base.Init();

            // Subscriptions and effect setup happen only when a logic object has been assigned
            // before Init.
            if (UiLogic != null)
            {
                m_iLogic = (UiNationalTreasureJewelLogic)UiLogic;
                m_iLogic.EventUpdateTreasureJewelList += UpdateTreasureJewelList;
                m_iLogic.EventUpdateTreasureInlayJewel += UpdateTreasureInlayJewel;

                var _logic = m_iLogic.MoudlePlay.NationalTreasureLogic;
                _logic.EventChangedTreasureRedPoint += OnChangeTreasureRedPoint;

                if (m_iEffectInlay != null)
                {
                    // The effect shares this screen's logic and stays hidden until the first
                    // successful inlay.
                    m_iEffectInlay.UiLogic = m_iLogic;
                    m_iEffectInlay.Init();
                    m_iEffectInlay.SetActive(false);
                }
            }

            ToolsForUI.AddClickEvent(m_objGetJewelBtn, OnClickGetJewel);
            ToolsForUI.AddClickEvent(m_objCombineBtn, OnClickCombine);
            ToolsForUI.AddClickEvent(m_objBackBtn, OnClickBack);

            LoadUI();

            // Runs after LoadUI so the scroll view is measured against the rows that were just
            // built.
            m_uiFiveElementGemScroll.ResetPosition(); //滑动条回到顶部
        }

        public override void Release()
        {
            if (m_iInlayedJewel != null)
            {
                m_iInlayedJewel.Release();
            }

            if (m_iEffectInlay != null)
            {
                m_iEffectInlay.SetActive(false);
                m_iEffectInlay.Release();
            }

            ToolsForUI.AddClickEvent(m_objGetJewelBtn, null);
            ToolsForUI.AddClickEvent(m_objCombineBtn, null);
            ToolsForUI.AddClickEvent(m_objBackBtn, null);

            if (UiLogic != null)
            {
                // Rows are released while m_iLogic is still set, because ClearPanelList takes it
                // as an argument. The logic reference is nulled only after unsubscribing.
                ToolsForUI.ClearPanelList(ref m_ltJewelItemPanel, m_iLogic);
                m_iLogic.EventUpdateTreasureInlayJewel -= UpdateTreasureInlayJewel;
                m_iLogic.EventUpdateTreasureJewelList -= UpdateTreasureJewelList;

                var _logic = m_iLogic.MoudlePlay.NationalTreasureLogic;
                _logic.EventChangedTreasureRedPoint -= OnChangeTreasureRedPoint;
                m_iLogic = null;
            }

            base.Release();
        }

        /// <summary>
        /// Order: the bag list, then the inlaid slot, then the combine red point.
        /// </summary>
        private void LoadUI()
        {
            LoadJewelList();
            LoadInlayedJewel();
            ReSetRedPoint();
        }

        /// <summary>
        /// 读取背包里的五行石
        /// </summary>
        private void LoadJewelList()
        {
            if (m_uiFiveElementGemTable != null)
            {
                // The old rows are cleared first so that repeated refreshes don't stack duplicate
                // rows.
                ToolsForUI.ClearPanelList(ref m_ltJewelItemPanel, m_iLogic);

                if (m_iLogic.FiveElementJwewl != null && m_iLogic.FiveElementJwewl.Count > 0)
                {
                    int nNum = m_iLogic.FiveElementJwewl.Count;
                    // One row per gem. The idx passed to the callback indexes FiveElementJwewl,
                    // and each row is created with bNeedInlay true, so it shows its count and an
                    // Inlay button. Every row reports back through the same DoInlay and DoPutoff.
                    ToolsForUI.AddPanelList(ref m_ltJewelItemPanel,
                                            m_iLogic,
                                            nNum,
                                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureInlayWindow_LeftModel.prefab",
                                            m_uiFiveElementGemTable.transform,
                                            (item, idx) =>
                                            {
                                                item.UiLogic = m_iLogic;
                                                item.Init();
                                                item.InitData(m_iLogic.FiveElementJwewl[idx], true, false);
                                                item.RegisterEvent(DoInlay, DoPutoff);
                                            }
                                            );
                    m_uiFiveElementGemScroll.ResetPosition();//滑动条回到顶部

                    // The empty hint is shown only when the gem list is null or has no entries.
                    ToolsForUI.FastSetActive(m_objNoItem, false);
                }
                else
                {
                    ToolsForUI.FastSetActive(m_objNoItem, true);
                }
                // Runs in both branches, so the table relays out after rows are added or only
                // cleared.
                m_uiFiveElementGemTable.Reposition();
            }
        }

        /// <summary>
        /// 读取当前的五行石
        /// </summary>
        private void LoadInlayedJewel()
        {
            // The slot reuses the row panel with bNeedInlay false, so it shows the Remove button
            // instead of a count and Inlay.
            if (m_iInlayedJewel != null && m_iLogic.CurrInlayJewel != null)
            {
                ToolsForUI.FastSetActive(m_iInlayedJewel.gameObject, true);
                ToolsForUI.FastSetActive(m_objNoInlayJewel, false);
                m_iInlayedJewel.UiLogic = m_iLogic;
                m_iInlayedJewel.Init();
                m_iInlayedJewel.InitData(m_iLogic.CurrInlayJewel, false, false);
                m_iInlayedJewel.RegisterEvent(DoInlay, DoPutoff);
            }
            else
            {
                ToolsForUI.FastSetActive(m_iInlayedJewel.gameObject, false);
                ToolsForUI.FastSetActive(m_objNoInlayJewel, true);
            }
        }

        private void OnClickBack(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.Close();
            }
        }

        private void OnClickGetJewel(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.OpenJewelGetWindow();
            }
        }

        private void OnClickCombine(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.OpenNationalJewelCombine();
            }
        }

        /// <summary>
        /// Nothing on screen changes here; redraws happen only in the two update handlers below.
        /// </summary>
        private void DoInlay(int nItemID)
        {
            if (m_iLogic != null)
            {
                m_iLogic.DoSendCTreasureInlayMsg1707(nItemID);
            }
        }

        private void DoPutoff()
        {
            if (m_iLogic != null)
            {
                m_iLogic.DoSendCTreasurePutoffMsg1709();
            }
        }

        /// <summary>
        /// The item ID is ignored; the whole list is rebuilt from the logic's current data.
        /// </summary>
        private void UpdateTreasureJewelList(int nItemID)
        {
            LoadJewelList();
        }

        private void UpdateTreasureInlayJewel()
        {
            if (m_iLogic == null)
            {
                return;
            }

            LoadInlayedJewel();
            // The effect plays only when a gem is inlaid after the update, not after a removal
            // leaves the slot empty.
            if (m_iLogic.CurrInlayJewel != null && m_iEffectInlay != null)
            {
                m_iEffectInlay.SetActive(true);
            }
        }

        //重设红点
        private void ReSetRedPoint()
        {
            if (m_iRPCombinePanel == null || m_iLogic == null)
            {
                return;
            }
            // Uses the treasure ID held by the logic. A treasure with no red point record turns
            // the combine red point off.
            int nTreasureDataID = m_iLogic.TreasureID;
            NationalTreasureRedPoint rp = m_iLogic.MoudlePlay.NationalTreasureLogic.GetRedPointByID(nTreasureDataID);
            if (rp != null)
            {
                m_iRPCombinePanel.RedPointStateChange(rp.CheckFiveJewelCombineStatus());
            }
            else
            {
                m_iRPCombinePanel.RedPointStateChange(false);
            }
        }

        private void OnChangeTreasureRedPoint()
        {
            ReSetRedPoint();
        }
    }
}
