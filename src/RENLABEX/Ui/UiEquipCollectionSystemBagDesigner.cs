/*
 * Runs the bag screen where the player picks items to consume for experience, and fills an item
 * list that only builds the cells it shows. Init binds to the screen's logic object, hooks the
 * close and devour buttons and the quality toggles, and clears the toggles. ShowFinished loads the
 * list filtered by the checked qualities, then draws the preview bar, its label and the
 * current-progress slider. The list control calls SetUpObj for each cell index it shows. Cell
 * clicks come back to OnClickConsumeItem, which toggles selection in the logic and copies the
 * result onto the cell.
 */
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiEquipCollectionSystemBagDesigner : NGUIDesignerBase
    {
        [Header("关闭按钮")]
        [SerializeField]
        GameObject m_objClose;

        [Tooltip("列表Scroll")]
        [SerializeField]
        public UIScrollView m_uiScrollJewel;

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
        QualityCheckBox[] qualityFilterToggles;

        [Tooltip("没有材料时的提示")]
        [SerializeField]
        GameObject m_noneRoot;

        public UiEquipCollectionSystemBagLogic m_uiLogic;
        //筛选品质
        List<E_Quality> m_ltSelectQuality;

        public override void Init()
        {
            base.Init();
            // If UiLogic is not this logic type, Init logs and returns at once, so no button,
            // toggle or preview callback is bound.
            m_uiLogic = UiLogic as UiEquipCollectionSystemBagLogic;
            if (m_uiLogic == null)
            {
                LiteCommon.BLog.E("UiLogic is Null");
                return;
            }
            // Each time the logic raises this action, ExpChangeCallback redraws the preview bar
            // and label.
            m_uiLogic.PreViewChangeAction += ExpChangeCallback;

            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_objDevourBtn, OnClickDevour);

            if (qualityFilterToggles != null)
            {
                for (int i = 0; i < qualityFilterToggles.Length; i++)
                {
                    if (qualityFilterToggles[i] != null && qualityFilterToggles[i].m_uiToggleCheck != null)
                    {
                        // Every toggle starts unchecked, so the first load in ShowFinished passes
                        // an empty quality list to the filter.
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
                // Multiplying by 1f forces float division; for example, a preview of 30 with a
                // maximum of 120 fills the sprite to 0.25.
                m_PreviewSprite.fillAmount = m_uiLogic.GetPreviewExp() * 1f / m_uiLogic.MaxExp;
            }
            if (m_DevourProgressLabel != null)
            {
                m_DevourProgressLabel.text = string.Format("{0}/{1}", m_uiLogic.GetPreviewExp(), m_uiLogic.MaxExp);
            }
        }

        void OnChangeQuality(GameObject go)
        {
            // The filtered list returned here is ignored; Refresh(false) then redraws the cells
            // through SetUpObj, which reads m_uiLogic.ItemPackList.
            m_uiLogic.GetItemByFilter(GetSelectQuality());
            if (m_iRENLABEXListControl != null)
            {
                m_iRENLABEXListControl.Refresh(false);          
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // The list is loaded before the bars are drawn, so it already matches the current
            // toggle state.
            LoadConsumeItemList();

            ExpChangeCallback();
            if (m_DevourSlider != null)
            {
                // The slider shows the committed experience, while the preview sprite shows
                // experience that includes the current picks; for example, 40 of 100 sets 0.4.
                m_DevourSlider.value = m_uiLogic.CurrentExp * 1f / m_uiLogic.MaxExp;
            }
        }

        /// <summary>
        /// One list is reused and cleared on each call, so a returned reference is overwritten by
        /// the next call and must not be kept. Qualities are added in toggle-array order.
        /// </summary>
        List<E_Quality> GetSelectQuality()
        {
            if (m_ltSelectQuality == null)
            {
                m_ltSelectQuality = new List<E_Quality>();
            }
            m_ltSelectQuality.Clear();

            if (qualityFilterToggles == null)
            {
                return m_ltSelectQuality;
            }
            for (int i = 0; i < qualityFilterToggles.Length; i++)
            {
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
                // The setup callback is assigned before RefreshCellCount so the control can build
                // cells through SetUpObj.
                m_iRENLABEXListControl.EventSetupObj = SetUpObj;
                List<CSelectItemBasePack> ltEquips = m_uiLogic.GetItemByFilter(GetSelectQuality());
                m_iRENLABEXListControl.RefreshCellCount(ltEquips.Count, true, true);
                //没有物品时，显示背景
                CommonDesigner.SetObjectVisable(m_noneRoot, ltEquips.Count == 0);
            }
        }

        /// <summary>
        /// The list control calls this for one cell index. It returns null when there is no logic
        /// or the index is past ItemPackList, and it takes a recycled cell from CellQueue before
        /// loading a new panel.
        /// </summary>
        GameObject SetUpObj(int nIndex)
        {			
            if (m_uiLogic == null)
            {
                return null;
            }
            if (nIndex >= m_uiLogic.ItemPackList.Count)
            {   
                return null;
            }

            GameObject oPanel = null;
            if (m_iRENLABEXListControl.CellQueue.Count > 0)
            {
                oPanel = m_iRENLABEXListControl.CellQueue.Dequeue();    
            }
            else
            {
                oPanel = m_uiLogic.AddPanelWithPathAndLoacalData(m_uiLogic.strItemPanelPath, m_iRENLABEXListControl.transform);
            }

            if (oPanel != null)
            {
                UiEquipCollectionSystemBagSelectItemPanel pSelectItemPanel = oPanel.GetComponent<UiEquipCollectionSystemBagSelectItemPanel>();
                if (pSelectItemPanel != null)
                {
                    pSelectItemPanel.UiLogic = m_uiLogic;
                    // Passing false hides the stack count. The selection flag is stored on the
                    // logic's pack and copied here, so a recycled cell shows the state of its new
                    // index.
                    pSelectItemPanel.SetItem(m_uiLogic.ItemPackList[nIndex].iItemBaseInfo, nIndex, false);
                    pSelectItemPanel.Selected = m_uiLogic.ItemPackList[nIndex].Selected;
                    // Assigning the handler again replaces any handler left on a recycled cell.
                    pSelectItemPanel.OnClickEvt = OnClickConsumeItem;
                }
                return oPanel;
            }
            return oPanel;
        }

        void OnClickConsumeItem(UiEquipCollectionSystemBagSelectItemPanel iItemPanel)
        {
            if (iItemPanel == null)
            {
                return;
            }
           

            // When the logic allows no more picks, clicking an unselected item shows a notice and
            // stops. Items that are already selected still pass, so they can be deselected.
            if(!m_uiLogic.CheckItemCanSelect()&&!iItemPanel.Selected)   
            {
                m_uiLogic.m_iMoudlePlay.ShowNotice(90172257, 0);
                return;
            }  

            if(m_uiLogic != null)
            {
                // The cell copies the selection state of the returned pack; when the pack is null,
                // the cell stays as it was.
                CSelectItemBasePack cSelectItemBasePack = m_uiLogic.DoSelectOrCancelByIndex(iItemPanel.Index);
                if(cSelectItemBasePack != null)
                {
                   iItemPanel.Selected =  cSelectItemBasePack.Selected;
                }
            }
        }

        //界面移除
        public override void Release()
        {
            base.Release();
            // The hint is hidden on release, so the next show starts hidden until
            // LoadConsumeItemList decides.
            CommonDesigner.SetObjectVisable(m_noneRoot, false);
        }

        //关闭界面
        void OnClickClose(GameObject go)
        {
            if (m_uiLogic != null)
            {             
                m_uiLogic.Close();
            }
        }

        //确定提炼
        void OnClickDevour(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.OnClickCommit();
            }
            else
            {
                LiteCommon.BLog.E("m_uiLogic is Null ？？？");
            }
        }
    }
}
