/*
 * Drives the pet picker for a dispatch task. The list control calls SetUpObj for each visible
 * index to fill rows from m_UILogic.allPets, reusing cells from its queue when it can. Clicking a
 * row checks whether the pet is already dispatched, then its hard conditions, then the task's
 * maximum. It then adds the pet to or removes it from MainLogic.CurrentChoosedPetArr and redraws
 * the right side. Init wires the list callback and the buttons, and ShowFinished sizes the list
 * and draws the right side for the first time; selections are stored on MainLogic as each click
 * happens.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;
using message;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UIPetDispatchChooseDesigner : NGUIDesignerBase
    {
        /*<!-- 显示类对象定义区 -->*/
        #region 以下定义我自己想要的变量
        //在Unity编辑器中的可见，但禁止在程序中更改。有且只有更改Prefab的地方才需要修改这些配置。
#pragma warning disable 0649
        [UnityEngine.SerializeField, Tooltip("关闭按钮")]
        GameObject m_closeBtn;                  //关闭按钮

        [UnityEngine.Header("左侧列表"), SerializeField, Tooltip("左侧宠物列表")]
        RENLABEXListControl m_uiPetList;             //左侧宠物列表

        [UnityEngine.Header("右侧区"), SerializeField, Tooltip("名字标签")]
        UILabel m_nameLabel;                    //名字标签
        [SerializeField, Tooltip("成功率值标签")]
        UILabel m_successRateLabel;             //成功率值标签
        [SerializeField, Tooltip("参战条件")]
        UILabel m_conditionLabel;               //参战条件
        [SerializeField, Tooltip("额外条件容器")]
        UILabel m_extraConditionLabel;          //额外条件容器
        [SerializeField, Tooltip("确认按钮")]
        UIButton m_confirmBtn;                  //确认按钮

        [UnityEngine.Header("底部区"), SerializeField, Tooltip("状态标签")]
        UILabel m_statusLabel;                  //状态标签
#pragma warning restore 0649
        [SerializeField, Tooltip("右侧滑动区")]
        UIScrollView m_infoScrollView;          //右侧滑动区
        [SerializeField, Tooltip("右侧滑动容器")]
        UITable m_infoTable;                    //右侧滑动容器

        #endregion

        //在代码中中定义的变量
        UiPetDispatchChooseLogic m_UILogic;
        List<UiPetDispatchChoose_ListItemPanel> m_choosePanelArr = new List<UiPetDispatchChoose_ListItemPanel>();
        /*<!-- 显示事件绑定区域 -->*/

        public UIPetDispatchChooseDesigner()
        {
        }
        //-------------------------------------初始化-释放-显示等等-----------------------------------
        public override void Init()
        {
            // The window must be opened with a UiPetDispatchChooseLogic: the as-cast gives null
            // otherwise, and every handler below dereferences m_UILogic.
            m_UILogic = (this.UiLogic as UiPetDispatchChooseLogic);

            base.Init();
            if (m_uiPetList != null)
            {
                // The list control calls SetUpObj once for each cell index it needs, so the row
                // contents come only from that method.
                m_uiPetList.EventSetupObj = SetUpObj;
            }

            ToolsForUI.AddClickEvent(m_closeBtn, OnCloseClick);
            ToolsForUI.AddClickEvent(m_confirmBtn, OnBtnClick);
        }
        #region 按钮事件
        private void OnCloseClick(GameObject go)
        {
            m_UILogic.Close();
        }

        private void OnBtnClick(GameObject go)
        {
            // Confirm only closes the window, because OnItemClick has already written each choice
            // into CurrentChoosedPetArr.
            m_UILogic.Close();
        }

        #endregion

        #region 左侧列表
        //初始化GridList
        GameObject SetUpObj(int nIndex)
        {
            // An index past the pet count gives no cell; for example, with 5 pets, index 5 returns
            // null.
            if(m_UILogic.allPets == null || m_UILogic.allPets.Count <= nIndex)
            {
                return null;
            }

            CPetModel petModel = m_UILogic.allPets[nIndex];

            GameObject obj = null;
            // A recycled cell from CellQueue is used first, and a new one is built from
            // strMain_listModel only when the queue is empty.
            if (m_uiPetList != null && (m_uiPetList.CellQueue.Count > 0))
            {
                obj = m_uiPetList.CellQueue.Dequeue();
            }
            if (obj == null)
            {
                obj = this.UiLogic.AddPanelWithPathAndLoacalData(UiPetDispatchChooseLogic.strMain_listModel, m_uiPetList.transform);
            }
            if (obj == null)
            {
                return null;
            }

            UiPetDispatchChoose_ListItemPanel panel = obj.GetComponent<UiPetDispatchChoose_ListItemPanel>();
            // A built object with no item panel is destroyed so it is not left under the list.
            if (panel == null)
            {
                GameObject.Destroy(obj);
                return null;
            }
            // The panel is given its logic, initialised and wired before SetUp, so a recycled cell
            // is fully reset before it shows its new pet.
            panel.UiLogic = this.UiLogic;
            panel.Init();
            panel.OnItemClick = OnItemClick;

            // All four flags are worked out fresh on every setup, so a reused cell never keeps the
            // previous pet's state.
            bool isRecommendPet = m_UILogic.MoudlePlay.PetLogic.UIPetDispatchMainLogic.IsRecommendPet(m_UILogic.CurrentDispatchVO, petModel);
            bool isSelected = m_UILogic.MainLogic.IsPetSelected(petModel);
            bool isForbid = !m_UILogic.MainLogic.IsPetCanDispatch(petModel);
            bool isDispatching = m_UILogic.MainLogic.DataLogic.IsPetDispatching(petModel);

            panel.SetUp(petModel, isSelected, isForbid, isRecommendPet, isDispatching);
            
            return obj;
        }

        void OnItemClick(UiPetDispatchChoose_ListItemPanel item)
        {
            // Checks run in a fixed order: a dispatched pet gets notice 90171852 even if its hard
            // conditions also fail, and only then does a failed hard condition give 90171851.
            if (m_UILogic.MainLogic.DataLogic.IsPetDispatching(item.ItemVO))
            {
                m_UILogic.MoudlePlay.ShowNotice(90171852);
                return;
            }

            //硬性条件失败直接提示
            if(!m_UILogic.MainLogic.IsPetHardConditionOK(item.ItemVO))
            {
                m_UILogic.MoudlePlay.ShowNotice(90171851);
                return;
            }

            bool isSelected = IsPetSelected(item);
            if (isSelected)
            {
                // Deselecting skips the maximum check, so a full selection can always be reduced.
                item.SetSelectState(false);
                m_UILogic.MainLogic.CurrentChoosedPetArr.Remove(item.ItemVO);
            }
            else
            {
                //已经选择最大值
                if (m_UILogic.MainLogic.CurrentChoosedPetArr.Count >= m_UILogic.CurrentDispatchVO.dispatchRes.requireMaximum)
                {
                    m_UILogic.MoudlePlay.ShowNotice(90171853);
                    return;
                }

                item.SetSelectState(true);
                m_UILogic.MainLogic.CurrentChoosedPetArr.Add(item.ItemVO);
            }

            // The right side is redrawn after every toggle so the success rate and extra
            // conditions match the new selection.
            UpdateRightInfo();
        }

        bool IsPetSelected(UiPetDispatchChoose_ListItemPanel item)
        {
            if (item == null)
            {
                return false;
            }
            return m_UILogic.MainLogic.IsPetSelected(item.ItemVO);
        }
        #endregion

        #region 右侧宠物信息
        public override void ShowFinished()
        {
            base.ShowFinished();
            List<CPetModel> petArr = m_UILogic.allPets;
            if (m_uiPetList != null)
            {
                // The pet count decides which indices SetUpObj will be asked for.
                this.m_uiPetList.RefreshCellCount(petArr.Count, true, true);
            }
            UpdateRightInfo();
        }
        //右侧成功率信息
        void UpdateProbability()
        {
            int probability = UIPetDispatchUtils.GetProbability(m_UILogic.CurrentDispatchVO, m_UILogic.MainLogic.CurrentChoosedPetArr);
            // A rate of 100 or more is coloured green and anything lower orange; for example, 100
            // is green and 99 is orange.
            E_Quality quality = (probability >= 100) ? E_Quality.E_Quality_Green : E_Quality.E_Quality_Orange;
            this.m_successRateLabel.text = TxtData.GetItemNameFormatedByQuality((int)quality, CTools.GetTextByStrID(90171472, probability));
        }

        //右侧信息刷新
        void UpdateRightInfo()
        {
            // With no current task, the labels keep their previous text.
            if (m_UILogic.CurrentDispatchVO == null)
            {
                return;
            }
            m_nameLabel.text = m_UILogic.CurrentDispatchVO.GetColoredTitleName();
            // Hard conditions are built without a pet list, while extra conditions get the current
            // choices.
            m_conditionLabel.text = UIPetDispatchUtils.GetConditionStr(m_UILogic.CurrentDispatchVO, true, null);
            m_extraConditionLabel.text = UIPetDispatchUtils.GetConditionStr(m_UILogic.CurrentDispatchVO, false, m_UILogic.MainLogic.CurrentChoosedPetArr);

            UpdateProbability();

            m_statusLabel.text = CTools.GetTextByStrID(90171856, m_UILogic.MainLogic.GetCanUseCount());

            // The table is laid out again before the scroll view is reset, so the scroll area
            // measures the new label sizes from the top.
            if (m_infoTable != null && m_infoScrollView != null)
            {
                m_infoTable.Reposition();
                m_infoScrollView.ResetPosition();
            }
        }
        #endregion

        public override void Release()
        {
            base.Release();
        }
    }
}
