/*
 * Shows one chart stunt: its name, with activation state, its description and one child panel per
 * activation condition. Init takes the details logic from UiLogic, and that logic is then passed
 * to the ToolsForUI helpers that create and clear the child panels. SetItem rebuilds the child
 * panels on every call, and Release clears them before the logic reference is dropped.
 */
namespace RENLABEX.Ui
{
    using RENLABEX;
    using RENLABEX.Data;
    using LiteExtra;
    using LitJson;
    using message;
    using System.Collections.Generic;
    using System.Net.Mail;
    using UnityEngine;
    using UnityEngine.UI;

    public class UiNationalTreasureChartStuntItemPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("特技名称（包括是否激活）")]
        private UILabel m_lblStuntNameAndStatus;
        [SerializeField, Tooltip("特技描述")]
        private UILabel m_lblStuntDesc;
        [SerializeField, Tooltip("特技激活条件Tabel")]
        private UITable m_iTabelStuntCondition;

        /// <summary>
        /// Child condition panels currently under the table, owned by this panel and rebuilt by
        /// SetItem.
        /// </summary>
        private List<UiNationalTreasureChartStuntConditionItemPanel> m_ltStuntConditionItemPanel;

        private UiNationalTreasureDetailsLogic m_iLogic;

        public override void Init()
        {
            base.Init();

            if(null != base.UiLogic)
            {
                this.m_iLogic = base.UiLogic as UiNationalTreasureDetailsLogic;
            }
        }

        public override void Release()
        {
            if(null != this.m_iLogic)
            {
                // Child panels are cleared while m_iLogic is still set, because the clear helper
                // needs it; if Init found no logic, no clearing happens here.
                ToolsForUI.ClearPanelList<UiNationalTreasureChartStuntConditionItemPanel>(ref this.m_ltStuntConditionItemPanel, this.m_iLogic);

                this.m_iLogic = null;
            }

            base.Release();
        }

        public void SetItem(int nStuntID, int nActivate)
        {
            NationalTreasureChartStuntData iStuntData = null;
            // If the stunt ID is unknown, the method returns without touching the labels or the
            // table, so the previous stunt's contents stay visible.
            if(!NationalTreasureChartStuntData.Dict.TryGetValue(nStuntID, out iStuntData))
            {
                return;
            }

            if(null != this.m_lblStuntNameAndStatus)
            {
                // Only the value 1 counts as active; an active stunt's name is wrapped in a
                // localized formatted text, and any other value shows the bare name.
                if(nActivate == 1)
                {
                    this.m_lblStuntNameAndStatus.text = CTools.GetTextByStrID(90162132, new object[] { iStuntData.strActivationEffectName });
                }
                else
                {
                    this.m_lblStuntNameAndStatus.text = iStuntData.strActivationEffectName;
                }

            }

            if(null != this.m_lblStuntDesc)
            {
                this.m_lblStuntDesc.text = iStuntData.strActivationEffectText;
            }

            if(null != this.m_iTabelStuntCondition)
            {
                // Old condition panels are removed first so repeated SetItem calls do not stack
                // conditions from earlier stunts.
                ToolsForUI.ClearPanelList<UiNationalTreasureChartStuntConditionItemPanel>(ref this.m_ltStuntConditionItemPanel, this.m_iLogic);
                // A null condition list is treated as zero conditions, which leaves the table
                // empty.
                int nCondition = null != iStuntData.ltActivationCondition ? iStuntData.ltActivationCondition.Count : 0;
                if(null != iStuntData.ltActivationCondition && nCondition > 0)
                {
                    ToolsForUI.AddPanelList<UiNationalTreasureChartStuntConditionItemPanel>(
                        ref this.m_ltStuntConditionItemPanel,
                        this.m_iLogic,
                        nCondition,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailWindow_ChartSkillModel_icon.prefab",
                        this.m_iTabelStuntCondition.transform,
                        (item, idx) =>
                        {
                            // Each child gets the shared logic before Init, then is filled from
                            // the condition at the same index as its position.
                            item.UiLogic = this.m_iLogic;
                            item.Init();
                            item.SetItem(iStuntData.ltActivationCondition[idx]);
                        }
                        );
                }

                // Repositioning also runs when no conditions were added, so the table lays out
                // again after the old children are cleared.
                this.m_iTabelStuntCondition.Reposition();
            }
        }
    }
}
