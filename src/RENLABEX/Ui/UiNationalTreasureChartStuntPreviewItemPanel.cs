/*
 * Previews one hole group, or route, of a treasure chart. SetItem stores the treasure ID and group
 * index, then LoadHoleGroup builds one icon panel per hole in that route, colours the marker line
 * and lists the stocked stunts the route activates. A reload with bInit false that finds an active
 * stunt raises a flag, and ActivatedNow reports it once. Clicking the panel's first child invokes
 * OnClickStuntPanle with the treasure ID and group index.
 */
namespace RENLABEX.Ui
{
    using RENLABEX;
    using RENLABEX.Data;
    using LiteExtra;
    using LitJson;
    using message;
    using System;
    using System.Collections.Generic;
    using System.Net.Mail;
    using UnityEngine;
    using UnityEngine.UI;

    public class UiNationalTreasureChartStuntPreviewItemPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("特技激活条件Tabel")]
        private UITable m_iTabelStuntPreview;
        [SerializeField, Tooltip("特效状态（如果激活包括特效名称（可以是多个））")]
        private UILabel m_lblStuntStatus;
        [SerializeField, Tooltip("标记线")]
        public RenlabexUISprite m_sprLine;

        private bool m_bActivated = false;
        /// <summary>
        /// Read-once flag: the first read after an activating reload returns true and resets it, so
        /// any later read returns false until another such reload.
        /// </summary>
        public bool ActivatedNow
        {
            get
            {
                bool result = m_bActivated;
                m_bActivated = false;
                return result;
            }
        }
        /// <summary>
        /// Click callback that receives the treasure ID and the hole-group index; Release clears
        /// it.
        /// </summary>
        public Action<int, int> OnClickStuntPanle;

        private int m_nTreasureID;
        /// <summary>
        /// -1 means no group is assigned; LoadHoleGroup then clears its icons and returns.
        /// </summary>
        private int m_nHoleGroupIndex = -1;
        public int TreasureId { get { return this.m_nTreasureID; } }
        public int GroupIndex { get { return this.m_nHoleGroupIndex; } }

        private List<int> m_ltType;
        private List<int> m_ltHoleIndex;

        private List<int> m_ltActivationStuntID;

        private List<UiNationalTreasureChartStuntPreviewConditionItemPanel> m_ltPreviewItemPanel;

        private UiNationalTreasureDetailsLogic m_iLogic;

        public override void Init()
        {
            base.Init();

            if(null != base.UiLogic)
            {
                this.m_iLogic = base.UiLogic as UiNationalTreasureDetailsLogic;
            }

            // The click target is the first child transform, so the prefab must have at least one
            // child.
            ToolsForUI.AddClickEvent(base.transform.GetChild(0), new UIEventListener.VoidDelegate(this.OnClickStuntItemPanel));
        }

        public override void Release()
        {
            base.Release();

            if (null != this.m_iLogic)
            {
                this.m_iLogic = null;
            }
            this.m_nTreasureID = 0;
            this.m_nHoleGroupIndex = -1;
            this.OnClickStuntPanle = null;
            if (null != this.m_ltType)
            {
                this.m_ltType.Clear();
                this.m_ltType = null;
            }
            if (null != this.m_ltHoleIndex)
            {
                this.m_ltHoleIndex.Clear();
                this.m_ltHoleIndex = null;
            }
            if (null != this.m_ltActivationStuntID)
            {
                this.m_ltActivationStuntID.Clear();
                this.m_ltActivationStuntID = null;
            }
        }

        public void SetItem(int nTreasureID, int nHoleGroupIndex)
        {
            this.m_nTreasureID = nTreasureID;
            this.m_nHoleGroupIndex = nHoleGroupIndex;
            this.LoadHoleGroup();
        }

        public void LoadHoleGroup(bool bInit = true)
        {
            // Icons are cleared before any early return, so a failed load leaves no icons from the
            // previous group.
            ToolsForUI.ClearPanelList<UiNationalTreasureChartStuntPreviewConditionItemPanel>(ref this.m_ltPreviewItemPanel, this.m_iLogic);
            if (null == this.m_iLogic)
                return;

            NationalTreasureData iData = this.m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByID(this.m_nTreasureID);
            // The group index must be a valid index into arrChartRoute; otherwise the method stops
            // with no icons.
            if (null == iData || null == iData.arrChartRoute || this.m_nHoleGroupIndex < 0 || iData.arrChartRoute.Length <= this.m_nHoleGroupIndex) 
                return;

            // This fills m_ltType and m_ltHoleIndex for the route's holes; entries at the same
            // index describe the same hole, and both lists are read with the same idx below.
            this.m_iLogic.MoudlePlay.NationalTreasureLogic.GetFiveElemntListAndNewHoleIdxArrayByHoleIndexArray(this.m_nTreasureID, iData.arrChartRoute[this.m_nHoleGroupIndex], ref this.m_ltType, ref this.m_ltHoleIndex);
            if (null == this.m_ltType || this.m_ltType.Count == 0 || null == this.m_ltHoleIndex || this.m_ltHoleIndex.Count == 0) 
                return;

            if(null != this.m_iTabelStuntPreview)
            {
                // One icon panel is created for each entry in m_ltType, so m_ltHoleIndex must have
                // at least as many entries.
                ToolsForUI.AddPanelList<UiNationalTreasureChartStuntPreviewConditionItemPanel>(
                    ref this.m_ltPreviewItemPanel, 
                    this.m_iLogic,
                    this.m_ltType.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailWindow_ChartLeftModel_icon.prefab",
                    this.m_iTabelStuntPreview.transform, 
                    (item, idx) =>
                    {
                        item.Init();
                        item.UiLogic = this.m_iLogic;
                        item.SetItem(this.m_nTreasureID, this.m_ltType[idx], this.m_ltHoleIndex[idx]);
                    });

                this.m_iTabelStuntPreview.Reposition();
            }

            if (null != this.m_sprLine)
            {
                // ltChartLine is indexed by the same group index as arrChartRoute, so it needs an
                // entry for every route.
                this.m_sprLine.SetColor(iData.ltChartLine[this.m_nHoleGroupIndex].strColor);
            }

            bool bActivation = false;
            if (null == this.m_ltActivationStuntID)
                this.m_ltActivationStuntID = new List<int>();
            // The ID list is reused between loads and emptied here, so only stunts active for the
            // current route remain.
            this.m_ltActivationStuntID.Clear();

            Treasure iSvrData = this.m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(this.m_nTreasureID);

            if (null != iSvrData && null != iSvrData.chartInfo && null != iSvrData.chartInfo.stuntStocks)
            {
                for(int n=0;n< iSvrData.chartInfo.stuntStocks.Count; ++n)
                {
                    int nStuntID = iSvrData.chartInfo.stuntStocks[n];
                    // Each stocked stunt ID from the server data is kept only if this route's
                    // holes satisfy its activation.
                    if(this.m_iLogic.MoudlePlay.NationalTreasureLogic.CheckStuntActivateByArrHoleIndex(this.m_nTreasureID, nStuntID, iData.arrChartRoute[this.m_nHoleGroupIndex]))
                    {
                        this.m_ltActivationStuntID.Add(nStuntID);
                        bActivation = true;
                    }
                }
            }

            // The names are joined with "、"; whether a separator follows depends on the position
            // in the ID list. For example, active stunts A and B give "A、B".
            for(int i=0;i< this.m_ltActivationStuntID.Count; ++i)
            {
                NationalTreasureChartStuntData iTempData = null;
                if(this.m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartStuntData(out iTempData, this.m_ltActivationStuntID[i]))
                {
                    StringBuilderEx.Instance.Append(iTempData.strActivationEffectName);
                    if(i < this.m_ltActivationStuntID.Count -1)
                    {
                        StringBuilderEx.Instance.Append("、");
                    }
                }
            }

            if (null != this.m_lblStuntStatus)
            {
                // When a stunt is active, the joined names go into a formatted localized text;
                // otherwise a fixed localized text is shown.
                if (bActivation)
                {
                    this.m_lblStuntStatus.text = CTools.GetTextByStrID(90162134, new object[] { StringBuilderEx.Instance.Get() });
                }
                else
                {
                    this.m_lblStuntStatus.text = CTools.GetTextByStrID(90162133);
                }
            }

            // SetItem always loads with bInit true, so only a later refresh with bInit false can
            // raise ActivatedNow.
            if(!bInit && bActivation)
            {
                this.m_bActivated = true;
            }
        }

        public void OnClickStuntItemPanel(GameObject go)
        {
            if(null != OnClickStuntPanle)
            {
                OnClickStuntPanle(this.m_nTreasureID, this.m_nHoleGroupIndex);
            }
        }
    }
}
