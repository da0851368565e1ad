/*
 * Fills a task-detail window from the task info held by its logic object. It sets the name, target
 * and description labels, then picks the action button text and which of the sure and carry-out
 * buttons is visible from the task status. It also builds one small item panel per reward for the
 * player's career. Init must run after UiLogic is set, because it casts UiLogic to
 * UiTaskDetialLogic and reads its task. If the task info or its data is missing, Init returns
 * after binding the click handlers and before filling anything. Sure and carry-out clicks call
 * Sure on the logic, cancel and back call Cancel, and Release removes the reward panels.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiTaskDetialDesigner : NGUIDesignerBase
    {
        public UILabel m_uiLabelName;
        public UISprite m_uiLabelNameBG;
        public UILabel m_uiLabelAim;
        public UILabel m_uiLabelDesc;
  
        public UITable m_uiTbaleReward;

        public GameObject m_objCancel;

        public GameObject m_objSure;

        [Tooltip("按钮label")]
        public UILabel m_uiLabelButton;

        [Tooltip("按钮label")]
        public UITable m_uiTableZong;

        [SerializeField]
        [Tooltip("完成挂点按钮")]
        public GameObject m_uiCarryOutButton;

        /// <summary>
        /// Set in Init and cleared in Release; every click handler checks it for null, so a click
        /// after Release does nothing.
        /// </summary>
        UiTaskDetialLogic m_iLogic = null;
        List<UiCommonSmallItemPanel> m_ltRewards;
        TaskTemplate m_aTaskData = null;

        public UiTaskDetialDesigner()
        {
        }

        public override void Init()
        {
            base.Init();
            // Both the sure button and the optional carry-out button are bound to OnClickSure, so
            // either one ends in the logic's Sure.
            ToolsForUI.AddClickEvent(m_objCancel, OnClickCancel);	
            ToolsForUI.AddClickEvent(m_objSure, OnClickSure);
            if (m_uiCarryOutButton != null)
            {
                ToolsForUI.AddClickEvent(m_uiCarryOutButton, OnClickSure);
            }

            // Requires UiLogic to be a UiTaskDetialLogic, since the next line reads TaskInfo from
            // the cast result without a null check.
            m_iLogic = UiLogic as UiTaskDetialLogic;
            CTaskInfo aTaskInfo = m_iLogic.TaskInfo;
            if (aTaskInfo == null || aTaskInfo.aTaskData == null)
            {
                return;
            }

            m_aTaskData = aTaskInfo.aTaskData;

            // Without propData the three text labels keep whatever text the prefab had, but the
            // buttons and rewards are still set up.
            if (aTaskInfo.aTaskData.propData != null)
            {
                if(m_uiLabelName != null)
                {
                    m_uiLabelName.text = UiTaskTools.GetName(aTaskInfo.aTaskData, false);
                }
                if(m_uiLabelAim != null)
                {
                    m_uiLabelAim.text = aTaskInfo.GetTarget();
                }
                if (m_uiLabelDesc != null)
                {
                    m_uiLabelDesc.text = aTaskInfo.aTaskData.propData.desci18nTxt;
                }
            }

            // Lays out the text section after the labels change; it runs again at the end, once
            // the reward table has its final size.
            if (m_uiTableZong != null)	
            {	
                m_uiTableZong.Reposition();	
            }	

            //设置按钮上的文字
            if (m_uiLabelButton != null)
            {
                // Canget and any status not listed show the sure button and hide carry-out;
                // Complete and Submited hide sure, show carry-out and share one text. All of this
                // runs only when m_uiLabelButton exists, so without it the prefab's default button
                // visibility stays.
                if (aTaskInfo.eStatus == E_TaskStatus.E_TaskStatus_Canget)
                {
                    m_uiLabelButton.text = CTools.GetTextByStrID(90090520);

                    if(m_objSure != null)
                    {
                        m_objSure.gameObject.SetActive(true);
                    }

                    if (m_uiCarryOutButton != null)
                    {
                        m_uiCarryOutButton.SetActive(false);
                    }

                }
                else if (aTaskInfo.eStatus == E_TaskStatus.E_TaskStatus_Complete)
                {
                    m_uiLabelButton.text = CTools.GetTextByStrID(90096452);

                    if (m_objSure != null)
                    {
                        m_objSure.gameObject.SetActive(false);
                    }

                    if (m_uiCarryOutButton != null)
                    {
                        m_uiCarryOutButton.SetActive(true);
                    }
                }
                else if (aTaskInfo.eStatus == E_TaskStatus.Submited)
                {
                    m_uiLabelButton.text = CTools.GetTextByStrID(90096452);

                    if (m_objSure != null)
                    {
                        m_objSure.gameObject.SetActive(false);
                    }

                    if (m_uiCarryOutButton != null)
                    {
                        m_uiCarryOutButton.SetActive(true);
                    }
                }
                else
                {
                    m_uiLabelButton.text = CTools.GetTextByStrID(90091365);

                    if (m_objSure != null)
                    {
                        m_objSure.gameObject.SetActive(true);
                    }

                    if (m_uiCarryOutButton != null)
                    {
                        m_uiCarryOutButton.SetActive(false);
                    }
                }
            }

            // Clears panels from any earlier Init so repeated calls don't stack rewards;
            // OnReleaseOne releases each panel as it goes.
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltRewards, UiLogic, OnReleaseOne);

            if (m_uiTbaleReward != null)
            {
                // The own role's career selects which reward set the task data returns.
                E_Carrer eCareer = (E_Carrer)(m_iLogic.MoudlePlay.World.Self.DataRoleBase.career);

                TaskReward[] arrRewards = aTaskInfo.aTaskData.GetRewardsByCarrer(eCareer);
                if (arrRewards != null)
                {
                    // Called once per created panel with its index into arrRewards, because
                    // AddPanelList below creates exactly arrRewards.Length panels.
                    DelegateNGUIDesignerUpdatePanel<UiCommonSmallItemPanel> DelegateUpdate = delegate(UiCommonSmallItemPanel aPanel, int nIndex)
                    {
                        if (aPanel == null)
                        {
                            return;
                        }
                       
                        aPanel.UiLogic = UiLogic; //这个必须有，不然里面的调用都得不到响应的逻辑类

                        aPanel.Init();
                        UiItemConfig aItem = new UiItemConfig();
                        AData<ItemBaseData>.Dict.TryGetValue(arrRewards[nIndex].itemId, out aItem.aItemData);
                        aItem.eShowType = EItemShowType.E_ShowType_OnlyUseNum;
                        //因为如果是循环任务的话，取任务完成进展个数也不对 因为已经置为0了
                        int nCount = m_iLogic.MoudlePlay.LogicTask.GetTaskTrackCount(aTaskInfo.nTaskId);
                        // The track count picks the column of numArray, so the shown amount
                        // depends on how many times the task has been finished.
                        aItem.nUseNum = arrRewards[nIndex].numArray[aTaskInfo.aTaskData.GetItemIndexByFinishCount(nCount)];
  
                        int nLevel = 0;
                        // Level rule: a nonzero nLevel on the task wins. Otherwise a person-level
                        // task uses propData.taskLevel, and a weight-level task uses the standard
                        // level for the player's current weight. Any other type stays 0, and so
                        // does a weight lookup that returns null.
                        if (aTaskInfo.nLevel == 0)
                        {
                            if (aTaskInfo.aTaskData.propData.TaskLevelType == LevelType.E_Person_Level)
                            {
                                nLevel = aTaskInfo.aTaskData.propData.taskLevel;
                            }
                            else if (aTaskInfo.aTaskData.propData.TaskLevelType == LevelType.WeightLevel)
                            {
                                //这是奖励的话  肯定是生成之后的奖励  所以会是邮寄中的物品会带一个重量的星星 现在的重量等级
                                WeightToLevelData weightToLevelData = m_iLogic.MoudlePlay.GetWeightToLevelData(E_WeightOrLevel.Weight, m_iLogic.MoudlePlay.RoleInfo.nWeight);
                                if (weightToLevelData != null)
                                {
                                    nLevel = weightToLevelData.GetStandardLevel;
                                }
                            }
                        }
                        else
                        {
                            nLevel = aTaskInfo.nLevel;
                        }
                      
                        aItem.bCanSelect = false;
                        aPanel.SetData(aItem, m_iLogic.MoudlePlay, nLevel, E_WeightOrLevel.E_WeightOrLevel_CertainLevel, true);
                        // Zeroed so the reward table's Reposition alone decides where each panel
                        // sits.
                        aPanel.transform.localPosition = Vector3.zero;
                    };

                    ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_ltRewards, UiLogic, arrRewards.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiTbaleReward.transform, DelegateUpdate);
                }

                // Runs even when there are no rewards, so a table cleared above collapses to its
                // empty layout.
                m_uiTbaleReward.Reposition();
            }

            //上面更改了大小 需要重新放置 不然字会盖在细节的上面
            if (m_uiTableZong != null)
            {
                m_uiTableZong.Reposition();
            }
        }


        /// <summary>
        /// Per-panel release callback handed to ClearPanelList in Init and Release.
        /// </summary>
        void OnReleaseOne(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (aPanel == null)
            {
                return;
            }

            aPanel.Release();
        }

        /// <summary>
        /// Removes the reward panels before dropping the logic reference and before the base class
        /// releases.
        /// </summary>
        public override void Release()
        {
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltRewards, UiLogic, OnReleaseOne);

            m_iLogic = null;
         
            m_aTaskData = null;

            base.Release();
        }

        void OnClickSure(GameObject go)
        {
            SetClickState();
        }
        void OnClickCancel(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.Cancel();
            }
        }

        protected override void ClickMyBack(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.Cancel();
            }
        }


        /// <summary>
        /// Forwards to the logic's Sure when a logic object is present.
        /// </summary>
        void SetClickState()
        {
            if (m_iLogic == null)
            {
                return;
            }
            if (m_iLogic != null)
            {
                m_iLogic.Sure();
            }
        }

    }

}
