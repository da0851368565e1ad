/*
 * Lets the player pick antiques from a quality-filtered list and previews the experience they
 * would add. Init binds the logic object, subscribes to its preview-change event and wires the
 * buttons and the quality toggles. ShowFinished then fills the list and draws the preview bar,
 * label and slider. Each cell is built on demand by SetUpObj from the logic's ItemPackList by
 * index. A cell click hands that index back to the logic to toggle the pick, while close and
 * confirm only forward to the logic.
 */
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Screen designer for choosing the genuine antiques a buried treasure devours; list cells, the
    /// quality filter and the experience preview are all driven from the bound logic object.
    /// </summary>
    public class UiBuriedTreasureChooseAntiqueDesigner : NGUIDesignerBase
    {
        [Header("关闭按钮")]
        [SerializeField]
        GameObject m_objClose;

        [Tooltip("无限列表")]
        [SerializeField]
        public RENLABEXListControl m_iRENLABEXListControl;

        [Tooltip("确定按钮")]
        [SerializeField]
        GameObject m_objDevourBtn;

        [Header("进度条")]
        [SerializeField]
        UISlider m_DevourSlider;

        [Header("吞噬进度数值")]
        [SerializeField]
        UILabel m_DevourProgressLabel;

        [Header("预览条")]
        [SerializeField]
        UISprite m_PreviewSprite;

        [Tooltip("品质选择Toggle")]
        [SerializeField]
        QualityCheckBoxItem[] qualityFilterToggles;

        [Tooltip("没有文物时的提示")]
        [SerializeField]
        GameObject m_noneRoot;

        public UiBuriedTreasureChooseAntiqueLogic m_uiLogic;
        //筛选品质
        List<E_Quality> m_ltSelectQuality;

        public override void Init()
        {
            base.Init();
            m_uiLogic = UiLogic as UiBuriedTreasureChooseAntiqueLogic;
            // When the bound logic is not of this type, Init stops here, so no event, button or
            // toggle is wired.
            if (m_uiLogic == null)
            {
                LiteCommon.BLog.E("UiLogic is Null");
                return;
            }
            // The preview bar and label are redrawn each time the logic raises this event.
            m_uiLogic.PreViewChangeAction += ExpChangeCallback;

            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_objDevourBtn, OnClickDevour);

            if (qualityFilterToggles != null)
            {
                for (int i = 0; i < qualityFilterToggles.Length; i++)
                {
                    if (qualityFilterToggles[i] != null && qualityFilterToggles[i].m_uiToggleCheck != null)
                    {
                        // Every toggle starts unchecked, so the first call to GetSelectQuality
                        // returns an empty list.
                        qualityFilterToggles[i].m_uiToggleCheck.Set(false);
                        ToolsForUI.AddClickEvent(qualityFilterToggles[i].m_uiToggleCheck.gameObject, OnChangeQuality);
                    }
                }
            }
            CommonDesigner.SetObjectVisable(m_noneRoot, false);
        }

        void ExpChangeCallback()
        {
            if (m_PreviewSprite != null)
            {
                // Multiplying by 1f forces float division; a preview of 30 with a maximum of 120
                // gives a fill of 0.25.
                m_PreviewSprite.fillAmount = m_uiLogic.GetPreviewExp() * 1f / m_uiLogic.MaxExp;
            }
            if (m_DevourProgressLabel != null)
            {
                m_DevourProgressLabel.text = string.Format("{0}/{1}", m_uiLogic.GetPreviewExp(), m_uiLogic.MaxExp);
            }
        }

        void OnChangeQuality(GameObject go)
        {
            // The returned list is not used here, and unlike LoadConsumeItemList this path does
            // not reset the cell count or the empty-list hint.
            m_uiLogic.GetItemByFilter(GetSelectQuality());
            if (m_iRENLABEXListControl != null)
            {
                m_iRENLABEXListControl.Refresh(false);
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            LoadConsumeItemList();

            ExpChangeCallback();
            if (m_DevourSlider != null)
            {
                // The slider shows experience already held, while the preview sprite shows the
                // total with the current picks.
                m_DevourSlider.value = m_uiLogic.CurrentExp * 1f / m_uiLogic.MaxExp;
            }
        }

        List<E_Quality> GetSelectQuality()
        {
            if (m_ltSelectQuality == null)
            {
                m_ltSelectQuality = new List<E_Quality>();
            }
            // The same list object is reused and cleared on each call, so a caller's earlier
            // result is overwritten by the next call.
            m_ltSelectQuality.Clear();

            if (qualityFilterToggles == null)
            {
                return m_ltSelectQuality;
            }
            for (int i = 0; i < qualityFilterToggles.Length; i++)
            {
                // The qualities are collected from the checked toggles in toggle order.
                if (qualityFilterToggles[i].m_uiToggleCheck.value)
                {
                    m_ltSelectQuality.Add(qualityFilterToggles[i].m_eQualityType);
                }
            }
            return m_ltSelectQuality;
        }

        void LoadConsumeItemList()
        {
            if (m_iRENLABEXListControl != null)
            {
                m_iRENLABEXListControl.EventSetupObj = SetUpObj;
                List<CSelectItemBasePack> ltAntiques = m_uiLogic.GetItemByFilter(GetSelectQuality());
                // The cell count comes from the filtered result, and the hint below is shown only
                // when that result is empty.
                m_iRENLABEXListControl.RefreshCellCount(ltAntiques.Count, true, true);
                //没有文物时，显示背景
                CommonDesigner.SetObjectVisable(m_noneRoot, ltAntiques.Count == 0);
            }
        }

        GameObject SetUpObj(int nIndex)
        {
            // An index past the end of ItemPackList yields no cell.
            if (m_uiLogic == null || nIndex >= m_uiLogic.ItemPackList.Count)
            {
                return null;
            }

            GameObject oPanel = null;
            // A recycled cell from the control's queue is used before a new prefab is loaded under
            // the list.
            if (m_iRENLABEXListControl.CellQueue.Count > 0)
            {
                oPanel = m_iRENLABEXListControl.CellQueue.Dequeue();
            }
            else
            {
                oPanel = m_uiLogic.AddPanelWithPathAndLoacalData(UiBuriedTreasureChooseAntiqueLogic.strItemPath, m_iRENLABEXListControl.transform);
            }

            if (oPanel != null)
            {
                UiTempSelectItemPanel pSelectItemPanel = oPanel.GetComponent<UiTempSelectItemPanel>();
                if (pSelectItemPanel != null)
                {
                    pSelectItemPanel.UiLogic = m_uiLogic;
                    // The index is stored so a click can report which pack it belongs to, and
                    // Selected is copied from the pack so a recycled cell shows its pack's state.
                    pSelectItemPanel.SetItem(m_uiLogic.ItemPackList[nIndex].iItemBaseInfo, nIndex, false);
                    pSelectItemPanel.Selected = m_uiLogic.ItemPackList[nIndex].Selected;
                    pSelectItemPanel.OnClickEvt = OnClickAntique;
                }
            }
            return oPanel;
        }

        void OnClickAntique(UiTempSelectItemPanel iItemPanel)
        {
            if (iItemPanel == null)
            {
                return;
            }
            // The logic refuses a new pick once the preview reaches the level's experience; a chosen one
            // can still be put back.
            CSelectItemBasePack cSelectItemBasePack = m_uiLogic.DoSelectOrCancelByIndex(iItemPanel.Index);
            // When the logic returns null, the panel's selection mark is left as it was.
            if (cSelectItemBasePack != null)
            {
                iItemPanel.Selected = cSelectItemBasePack.Selected;
            }
        }

        //界面移除
        public override void Release()
        {
            base.Release();
            // The hint is hidden on release, just as Init hides it, so each showing starts without
            // it.
            CommonDesigner.SetObjectVisable(m_noneRoot, false);
        }

        //关闭界面
        void OnClickClose(GameObject go)
        {
            m_uiLogic.Close();
        }

        //确定熔炼
        void OnClickDevour(GameObject go)
        {
            m_uiLogic.OnClickCommit();
        }
    }
}
