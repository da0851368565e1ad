/*
 * Drives a selection window in which the player picks material items to consume for experience.
 * Init gets a UiFuncDevourSelectWndLogic and wires the close, confirm and quality-filter toggles
 * to it. ShowFinished fills a recycling list with the items that logic returns for the ticked
 * qualities. SetUpObj builds each cell from the logic's ItemPackList, and a click on a cell
 * toggles its selection through the logic, which raises PreViewChangeAction so the preview bar and
 * its "preview/max" label are redrawn. Init must run before ShowFinished, because every later
 * handler reads m_uiLogic.
 */
using RENLABEX.Game;
using LiteCommon;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

namespace RENLABEX.Ui
{
    public class UiDevourSelectWndDesigner :  NGUIDesignerBase
    {
        /// <summary>
        /// 关闭按钮
        /// </summary>
        [HeaderAttribute("关闭按钮")]
        [SerializeField]
        private GameObject m_objClose;
        [TooltipAttribute("列表Scroll")]
        [SerializeField]
        public UIScrollView m_uiScrollJewel;
        /// <summary>
        /// 无限列表
        /// </summary>
        [TooltipAttribute("无限列表")]
        [SerializeField]
        public RENLABEXListControl m_iRENLABEXListControl;
        /// <summary>
        /// 确定按钮
        /// </summary>
        [TooltipAttribute("确定按钮")]
        [SerializeField]
        private GameObject m_objDevourBtn;
        [HeaderAttribute("进度条")]
        [SerializeField]
        private UISlider m_DevourSlider;
        [HeaderAttribute("吞噬进度数值")]
        [SerializeField]
        private UILabel m_DevourProgressLabel;

        [HeaderAttribute("预览条")]
        [SerializeField]
        private UISprite m_PreviewSprite;
        
        [TooltipAttribute("品质选择Toggle")]
        [SerializeField]
        private QualityCheckBoxItem[] qualityFilterToggles;

        [TooltipAttribute("没有材料时的提示")]
        [SerializeField]
        private GameObject m_noneRoot;
        
        [HeaderAttribute("材料用途Label")]
        [SerializeField]
        private UILabel m_materialUsageLabel;

        public UiFuncDevourSelectWndLogic m_uiLogic = null;

        /// <summary>
        /// Reused buffer for the ticked qualities; GetSelectQuality clears and refills this same
        /// instance on every call, so a caller's earlier result changes on the next call.
        /// </summary>
        List<E_Quality> m_ltSelectQuality;
        public override void Init()
        {
            base.Init();
            // If the window's logic is of another type the cast yields null, and the early return
            // leaves no click handler or preview listener wired.
            m_uiLogic = UiLogic as UiFuncDevourSelectWndLogic;
            if (m_uiLogic == null)
            {
                BLog.E("UiLogic is Null");
                return;
            }
            // Every selection change made in the logic fires this, so the preview fill and label
            // always follow the current selection.
            m_uiLogic.PreViewChangeAction += ExpChangeCallback;
            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_objDevourBtn, this.OnClickInlayClose);
            if (qualityFilterToggles != null)
            {
                for (int i = 0; i < qualityFilterToggles.Length; i++)
                {
                    if (qualityFilterToggles[i] != null && qualityFilterToggles[i].m_uiToggleCheck != null)
                    {
                        // All toggles start unticked on each Init, so the first filter pass sees
                        // an empty quality list.
                        qualityFilterToggles[i].m_uiToggleCheck.Set(false);
                        ToolsForUI.AddClickEvent(qualityFilterToggles[i].m_uiToggleCheck.gameObject, OnChangeQuality);
                    }
                }
            }
            // The empty-list hint stays hidden until LoadConsumeItemList knows the item count.
            CommonDesigner.SetObjectVisable(m_noneRoot,false);
        }

        //经验条变化监听
        void ExpChangeCallback()
        {
            if (m_PreviewSprite != null)
            {
                // Fill is preview over max; the 1.0f factor makes the division floating-point, so
                // a preview of 30 with a max of 120 gives 0.25 rather than integer 0.
                m_PreviewSprite.fillAmount = this.m_uiLogic.GetPreviewExp()*1.0f / m_uiLogic.MaxExp;
            }
            if (m_DevourProgressLabel != null)
            {
                m_DevourProgressLabel.text = string.Format("{0}/{1}",m_uiLogic.GetPreviewExp(), m_uiLogic.MaxExp);
            }
        }

        void OnChangeQuality(GameObject go)
        {
            //重新过滤数据
            this.m_uiLogic.GetItemByFilter(GetSelectQuality());
            if (m_iRENLABEXListControl != null)
            {
                m_iRENLABEXListControl.Refresh(false);
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // The list loads first, then the preview is drawn; the slider shows CurrentExp, not
            // the preview, so the preview sprite marks the gain beyond it.
            LoadConsumeItemList();
            ExpChangeCallback();
            if (m_DevourSlider != null)
            {
                m_DevourSlider.value = m_uiLogic.CurrentExp*1.0f / m_uiLogic.MaxExp;
            }
            if (m_materialUsageLabel != null)
            {
                // The usage text is looked up by the string id held in the current devour
                // component's data.
                m_materialUsageLabel.text = CTools.GetTextByStrID(m_uiLogic.CurDevourComp.DevourData.devourText);
            }
        }


        List<E_Quality> GetSelectQuality()
        {
            if (this.m_ltSelectQuality == null)
            {
                this.m_ltSelectQuality = new List<E_Quality>();
            }
            this.m_ltSelectQuality.Clear();
            if (this.qualityFilterToggles == null)
            {
                return m_ltSelectQuality;
            }
            // Adds the quality of each ticked toggle in array order; with nothing ticked the list
            // is returned empty.
            for (int i = 0; i < qualityFilterToggles.Length; i++)
            {
                if (qualityFilterToggles[i].m_uiToggleCheck.value)
                {
                    this.m_ltSelectQuality.Add(qualityFilterToggles[i].m_eQualityType);
                }
            }
            return m_ltSelectQuality;
        }

        void LoadConsumeItemList()
        {
            if (m_iRENLABEXListControl != null)
            {
                // The setup callback is assigned before RefreshCellCount so the control can build
                // its cells through SetUpObj.
                m_iRENLABEXListControl.EventSetupObj = SetUpObj;
                List<CSelectItemBasePack> ltItemPanels = this.m_uiLogic.GetItemByFilter(GetSelectQuality());            
                m_iRENLABEXListControl.RefreshCellCount(ltItemPanels.Count,true, true);     
                // The "no materials" hint shows only when the filter returns zero items.
                CommonDesigner.SetObjectVisable(m_noneRoot, ltItemPanels.Count == 0);
            }
        }

        UnityEngine.GameObject SetUpObj(int nIndex)
        {
            if (m_uiLogic == null)
                return null;
            // An index past the end of the logic's item list yields no cell.
            if (nIndex >= m_uiLogic.ItemPackList.Count)
                return null;
            GameObject objRetNode = null;
            // Pooled cells from CellQueue are reused before a new panel is instantiated from
            // strItemPanelPath under the list's transform.
            if (m_iRENLABEXListControl.CellQueue.Count > 0)
            {
                objRetNode = m_iRENLABEXListControl.CellQueue.Dequeue();
            }
            else
            {
                objRetNode = m_uiLogic.AddPanelWithPathAndLoacalData(m_uiLogic.strItemPanelPath, m_iRENLABEXListControl.transform);
            }
            if (objRetNode != null)
            {
                UiTempSelectItemPanel iItemPanel = objRetNode.GetComponent<UiTempSelectItemPanel>();
                if (iItemPanel != null)
                {
                    iItemPanel.UiLogic = m_uiLogic;
                    // Item data, index, selection and click handler are re-bound on every reuse,
                    // so a recycled cell carries nothing from its previous item.
                    iItemPanel.SetItem(m_uiLogic.ItemPackList[nIndex].iItemBaseInfo, nIndex, false);
                    iItemPanel.Selected = m_uiLogic.ItemPackList[nIndex].Selected;
                    iItemPanel.OnClickEvt = OnClickConsumeItem;
                }
                return objRetNode;
            }
            return objRetNode;
        }


        void OnClickConsumeItem(UiTempSelectItemPanel iItemPanel)
        {
            if (iItemPanel == null)
                return;
            //判断可选数量是否足够
            if (!m_uiLogic.CheckItemCanSelect() && !iItemPanel.Selected)
            {
                m_uiLogic.m_iMoudlePlay.ShowNotice(90172257, 0);
                return;
            }
            if(m_uiLogic!=null)
            {
                // The pack's Selected state after the toggle is mirrored back to the panel; a null
                // result leaves the panel as it was.
                RENLABEX.Ui.CSelectItemBasePack dd=  m_uiLogic.DoSelectOrCancelByIndex(iItemPanel.Index);
                if (dd != null)
                {
                    iItemPanel.Selected = dd.Selected;
                }
            }
          
        }

        public override void Release()
        {
            base.Release();
            // The hint is hidden on release so it cannot flash on the next open before the list
            // reloads.
            CommonDesigner.SetObjectVisable(m_noneRoot,false);
        }

        void OnClickClose(GameObject go)
        {
            if(m_uiLogic != null)
            m_uiLogic.Close();

        }

        void OnClickInlayClose(GameObject go)
        {
            // The confirm button hands off to the logic's commit rather than closing the window
            // here.
            if (m_uiLogic != null)
                m_uiLogic.OnClickCommit();
            else
            {
                LiteCommon.BLog.E("m_uiLogic is Null ？？？");
            }
        }
    }
}
