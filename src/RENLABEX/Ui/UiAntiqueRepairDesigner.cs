/*
 * Shows the repair dialog for one antique: how many times it has been repaired, a rounded-up
 * percentage from the logic, a fixed failure hint, and up to three material slots filled from the
 * antique's repair cost table. Setup compares each material cost with the owned count and records
 * every material that falls short. The confirm handler reads that record and refuses to send the
 * repair while it is not empty. Init casts the logic and wires both buttons, ShowFinished fills
 * the view, and Release closes the item tip window that a material click opens lazily.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiAntiqueRepairDesigner : NGUIDesignerBase
    {
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("已修复次数")]
        private UILabel m_uiLabelRepairCount = null;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("修复失败提示")]
        private UILabel m_uiLabelRepairFailTips = null;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("取消按钮")]
        private UIButton m_uiButtonCanel = null;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("确定按钮")]
        private UIButton m_uiButtonSure = null;
        /// <summary>
        /// Set from UiLogic in Init; ShowFinished, Setup and both button handlers read it.
        /// </summary>
        private UiAntiqueRepairLogic m_iUiLogic;
        /// <summary>
        /// Created on the first material click and reused for later clicks; closed in Release.
        /// </summary>
        private UiItemTipsLogic m_ItemTipsLogic;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("古董材料列表")]
        private RepairMaterial[] m_arrMaterials = new RepairMaterial[3];
        /// <summary>
        /// Item ids whose owned count is below the cost, in cost-table order; cleared and rebuilt
        /// by each Setup call and read by OnClickSureBtn.
        /// </summary>
        private List<int> m_ltFallCountId = new List<int>();

        public UiAntiqueRepairDesigner()
        {
        }

        public override void Init()
        {
            if (UiLogic != null)
            {
                m_iUiLogic = (UiAntiqueRepairLogic)UiLogic;
            }
            if (m_uiButtonSure != null)
            {
                UIEventListener.Get(m_uiButtonSure.gameObject).onClick = OnClickSureBtn;
            }

            if ( m_uiButtonCanel != null )
            {
                UIEventListener.Get(m_uiButtonCanel.gameObject).onClick = OnClickCanelBtn;
            }
            base.Init();
        }

        public override void ShowFinished()
        {
            // Fills the count labels first, then the material slots from the antique data held by
            // the logic that Init stored.
            SetupAntiqueInfo();
            Setup(m_iUiLogic.aAntqiqueItemInfos.AntiqueBaseData);
            base.ShowFinished();
        }

        public void SetupAntiqueInfo()
        {
            if (m_uiLabelRepairCount != null)
            {
                // Rounds the mission value up before it is cut to int, so 37.2 shows as 38%.
                var iRepairMission = Math.Ceiling(m_iUiLogic.floMission);

                m_uiLabelRepairCount.text = String.Format(CTools.GetTextByStrID(90094021),
                    m_iUiLogic.aAntqiqueItemInfos.VisibleInfo.m_nRepairCount,
                    (int)iRepairMission + "%"
                    );
            }

            if (m_uiLabelRepairFailTips != null)
            {
                m_uiLabelRepairFailTips.text = CTools.GetTextByStrID(90094022);
            }
        }

        private void Setup(AntiqueBaseData aAntiqueBaseData)
        {
            if ( aAntiqueBaseData != null && m_arrMaterials != null && m_arrMaterials.Length > 0 )
            {
                if (m_ltFallCountId != null)
                {
                    m_ltFallCountId.Clear();
                }
                // Shown slot count is the smaller of the cost entry count and the slot count: 2
                // entries with 3 slots gives 2, 5 entries gives 3. A null cost table leaves 0, so
                // every slot is hidden below.
                int nNeedItemCount = 0;
                if (aAntiqueBaseData.repair_cost != null)
                {
                    if (aAntiqueBaseData.repair_cost.Length < m_arrMaterials.Length)
                    {
                        nNeedItemCount = aAntiqueBaseData.repair_cost.Length;
                    }
                    else
                    {
                        nNeedItemCount = m_arrMaterials.Length;
                    }
                }

                for ( int i = 0; i < nNeedItemCount; i ++ )
                {
                    // A slot missing its icon or count label is skipped and keeps whatever it
                    // showed before.
                    if (m_arrMaterials[i] != null && m_arrMaterials[i].m_uiSpriteIcon != null && m_arrMaterials[i].m_uiLabelCount != null)
                    {
                        m_arrMaterials[i].SetDefault(true);

                        ItemBaseData data = AData<ItemBaseData>.Dict[aAntiqueBaseData.repair_cost[i].nItemID];

                        if (data != null)
                        {
                            // Hands the item data to the slot and routes its clicks to
                            // OpenItemTips.
                            m_arrMaterials[i].OnClickItem(data);
                            m_arrMaterials[i].EventOnClickItem = OpenItemTips;

                            SetIcon(m_arrMaterials[i].m_uiSpriteIcon, data.icon.SourcePath);

                            int nOwnCount = m_iUiLogic.MoudlePlay.ItemLogic.NormalItemCount(data.iId, false, 0);
                            string strMissCount = aAntiqueBaseData.repair_cost[i].nCost.ToString();
                            // Example: owning 2 against a cost of 5 marks the item as short and
                            // shows 5 inside an NGUI color tag. Owning 5 or more shows a plain 5.
                            if ( nOwnCount < aAntiqueBaseData.repair_cost[i].nCost )
                            {
                                m_ltFallCountId.Add(data.iId);

                                strMissCount = String.Format("[fe4366]{0}[-]", aAntiqueBaseData.repair_cost[i].nCost);
                            }

                            m_arrMaterials[i].m_uiLabelCount.text = strMissCount;
                        }
                    }
                }
                // Hides the trailing slots. With 3 slots and 1 cost entry the loop runs i = 3, 2
                // and hides slots 2 and 1.
                if (nNeedItemCount < m_arrMaterials.Length)
                {
                    for (int i = m_arrMaterials.Length; i > nNeedItemCount; i--)
                    {
                        if (m_arrMaterials[i - 1] != null)
                        {
                            m_arrMaterials[i-1].SetDefault(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The tip window opens with the item data held by the clicked slot.
        /// </summary>
        private void OpenItemTips(RepairMaterial panel)
        {
            if (m_ItemTipsLogic == null)
            {
                m_ItemTipsLogic = new UiItemTipsLogic(m_iUiLogic.MoudlePlay);
            }
            m_ItemTipsLogic.OpenWithItemData(panel.aItemBaseData, m_iUiLogic);
        }

        private void OnClickSureBtn(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // Only the first short item is named in the notice, and the repair request is not
                // sent.
                if (m_ltFallCountId != null && m_ltFallCountId.Count > 0)
                {
                    m_iUiLogic.MoudlePlay.ShowNotice(String.Format(CTools.GetTextByStrID(90094094), AData<ItemBaseData>.Dict[m_ltFallCountId[0]].name));
                    return;
                }

                // The request is sent before the dialog closes.
                m_iUiLogic.SendAntiqueRepairMsg();

                this.m_iUiLogic.Close();
            }
        }

        private void OnClickCanelBtn(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                this.m_iUiLogic.Close();
            }
        }

        public override void Release()
        {
            // Closes the tip window only if a material click ever created it.
            if (m_ItemTipsLogic != null)
            {
                m_ItemTipsLogic.Close();
            }
            base.Release();
        }
    }
}
