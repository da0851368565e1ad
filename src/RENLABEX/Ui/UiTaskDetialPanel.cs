/*
 * Shows one task in a detail panel. Setup writes the name and widens its background to fit the
 * label, then sets the submittable marker, target, description and a reward panel per reward
 * loaded from the given prefab path. It adds an NPC icon, relationship name and bonus percent for
 * social tasks, or a progress bar for kill-monster tasks. Setup subscribes to the task's
 * EventUpdate so progress redraws when the task changes, and Refresh reruns Setup with the stored
 * task and path. SetWorldTaskTime starts a repeating countdown to nEndTime. Init should come
 * before Setup, since it wires UiLogic into the child panels and replaces the module. Release
 * stops the timer, unsubscribes and removes the rewards.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

using RENLABEX.Game;
using RENLABEX.Data;

using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiTaskDetialPanel : NGUIPanelBase
    {
        [System.Serializable]
        public class TaskProgressScript
        {
            [SerializeField]
            public GameObject m_uiTaskProgressObj;
            [SerializeField]
            public UILabel m_uiLabelTaskProgress;
            [SerializeField]
            public RenlabexUISprite m_uiSpriteProgress;

        }

        /// <summary>
        /// Taken from the game master when the panel object is created; Init replaces it with the
        /// module it is given.
        /// </summary>
        CMoudlePlay m_iMoudlePlay = CGameMaster.Instance.MoudlePlay;
        /// <summary>
        /// One timer object reused for the countdown; StopAllSelf on it ends the repeating
        /// callback.
        /// </summary>
        TimeCallBack.Timer m_uiTimer = new TimeCallBack.Timer();

        [SerializeField]
        public UILabel m_uiLabelName;

        [SerializeField]
        public GameObject m_objTaskCanSubmit;

        [SerializeField]
        public UIScrollView m_uiScrollViewDetial;

        [SerializeField]
        public UITable m_uiTableDetial;
 
        [SerializeField]
        public UILabel m_uiLabelTarget;

        [SerializeField]
        public UISprite m_uiSpriteDescBG;

        [SerializeField]
        public UILabel m_uiLabelDesc; 

        [SerializeField]
        [Tooltip("任务奖励table")]
        UITable m_uiTableTaskReward;

        [SerializeField]
        [Tooltip("任务名称bg")]
        RenlabexUISprite m_uiSpriteTaskName;

        [SerializeField]
        public Transform[] arrRewardItems;

        [SerializeField]
        public GameObject m_uiEvaluateObj;

        [SerializeField]
        public UiCommonSpritePanel m_uiHeadIconPanel;

        [SerializeField]
        public UiTaskDetialPanel.TaskProgressScript m_uiProgressScript;

        [SerializeField]
        public UiCommonLabelPanel m_uiFriendPanel;

        [SerializeField]
        public UiCommonLabelPanel m_uiCDPanel;

        [SerializeField]
        public UiCommonLabelPanel m_uiAdditionRewardPanel;

        /// <summary>
        /// Task and prefab path are kept so Refresh can rebuild the panel and Release can
        /// unsubscribe.
        /// </summary>
        CTaskInfo m_aTaskInfo;
        List<UiCommonSmallItemPanel> m_ltRewards;
        string m_strItemPath;

        public UiTaskDetialPanel()
        {
        }

        //刷新 代表设置新的信息
        public void Setup(CTaskInfo aTaskInfo, string itemPath)
        {
            // Invalid input returns before anything changes, so the previous task, its
            // subscription and its display all stay.
            if (aTaskInfo == null || aTaskInfo.aTaskData == null || aTaskInfo.aTaskData.propData == null)
            {
                return;
            }
            if (m_aTaskInfo != null)
            {
                m_aTaskInfo.EventUpdate -= OnUpdateTaskProcess;
            }
            m_aTaskInfo = aTaskInfo;
            m_strItemPath = itemPath;

            // Subscribes on every call, including Refresh; the handler on the previous task is
            // removed first, so OnUpdateTaskProcess is attached only once.
            m_aTaskInfo.EventUpdate += OnUpdateTaskProcess;
            if(m_uiLabelName != null)
            {
                m_uiLabelName.text = aTaskInfo.aTaskData.propData.namei18nTxt;

                if (m_uiSpriteTaskName != null)
                {
                    Bounds bd = NGUIMath.CalculateRelativeWidgetBounds(m_uiLabelName.transform);
                    // Background width is the label's measured width plus 40; for a label 120 wide
                    // the sprite becomes 160.
                    m_uiSpriteTaskName.width = (int)bd.size.x + 40;
                }
            }
           

            if(m_objTaskCanSubmit != null)
            {
                // The can-submit marker shows only for Complete, not for Canget or Submited.
                m_objTaskCanSubmit.SetActive(aTaskInfo.eStatus == E_TaskStatus.E_TaskStatus_Complete);
            }
            if (m_uiLabelDesc != null)
            {
                m_uiLabelDesc.text = aTaskInfo.aTaskData.propData.desci18nTxt;
            }

            if (m_uiLabelTarget != null)
            {
                // A parent task shows its child-task target when that is non-null. If
                // GetChildTasks returns null in that case, the label keeps its earlier text; a
                // null child target falls back to the task's own target.
                if (aTaskInfo.IsParentTask)
                {
                    if (m_aTaskInfo.GetChildTaskTarget() != null)
                    {
                        List<CTaskInfo> lstCTTs = m_aTaskInfo.GetChildTasks();
                        if (lstCTTs != null)
                        {
                            m_uiLabelTarget.text = m_aTaskInfo.GetChildTaskTarget();
                        }
                    }
                    else
                    {
                        m_uiLabelTarget.text = m_aTaskInfo.GetTarget();
                    }

                }
                else
                {
                    m_uiLabelTarget.text = m_aTaskInfo.GetTarget();
                }

            }

            if (null != m_uiScrollViewDetial)
            {
                // Scrolls the detail view back to its start so new content isn't shown mid-scroll.
                m_uiScrollViewDetial.ResetPosition();
            }
            if (null != m_uiEvaluateObj)
            {
                m_uiEvaluateObj.SetActive(false);
            }

            // Rewards are rebuilt only when UiLogic, the own role data and the reward table all
            // exist; otherwise the previous reward panels remain.
            if (UiLogic != null && m_iMoudlePlay.World.Self != null && m_iMoudlePlay.World.Self.DataRoleBase != null && m_uiTableTaskReward != null)
            {
                TaskReward[] arrRewards = aTaskInfo.aTaskData.GetRewardsByCarrer((E_Carrer)m_iMoudlePlay.World.Self.DataRoleBase.career);
                // Old panels are removed and a fresh list is made before the new panels are added.
                RemoveRewardItem();
                m_ltRewards = new List<UiCommonSmallItemPanel>();
                if (arrRewards != null && arrRewards.Length > 0)
                {
                    UiCommonSmallItemPanel uiPanel = null;
                    for (int i = 0; i < arrRewards.Length; i ++)
                    {
                        // Each reward gets a panel loaded from itemPath under the table. A null
                        // object or a missing component skips that reward, so m_ltRewards can hold
                        // fewer entries than arrRewards.
                        GameObject go = UiLogic.AddPanelWithPathAndLoacalData(itemPath, m_uiTableTaskReward.transform);
                        if (go != null)
                        {
                            uiPanel = go.GetComponent<UiCommonSmallItemPanel>();
                            if (uiPanel != null)
                            {
                                uiPanel.UiLogic = UiLogic; //这个必须有，不然里面的调用都得不到响应的逻辑类
                                uiPanel.Init();
                                UiItemConfig aItem = new UiItemConfig();
                                AData<ItemBaseData>.Dict.TryGetValue(arrRewards[i].itemId, out aItem.aItemData);
                                aItem.eShowType = EItemShowType.E_ShowType_OnlyUseNum;

                                int nCount = m_iMoudlePlay.LogicTask.GetTaskTrackCount(aTaskInfo.nTaskId);
                                // Same rule as elsewhere: the finish count selects which entry of
                                // numArray gives the amount.
                                aItem.nUseNum = arrRewards[i].numArray[aTaskInfo.aTaskData.GetItemIndexByFinishCount(nCount)];

                                aItem.bCanSelect = false;
                                uiPanel.AddClickEvent(m_iMoudlePlay, UiLogic, null, false, BomberUiLogicBase.E_UIWindow_Level.UIWindow_Level_4);
                                //如果是领取任务奖励的时候
                           
                                if (m_aTaskInfo.eStatus == E_TaskStatus.E_TaskStatus_Canget)
                                {
                                    // For a reward that can be claimed now, the item is shown at
                                    // the player's current weight. Any other status uses the
                                    // task's fixed nLevel.
                                    uiPanel.SetData(aItem, m_iMoudlePlay, m_iMoudlePlay.RoleInfo.nWeight, E_WeightOrLevel.Weight, true);
                                }
                                else
                                {
                                    uiPanel.SetData(aItem, m_iMoudlePlay, m_aTaskInfo.nLevel, E_WeightOrLevel.E_WeightOrLevel_CertainLevel, true);
                                }
                                uiPanel.transform.localPosition = Vector3.zero;
                                m_ltRewards.Add(uiPanel);
                          }
                        }
                     }
                    if (m_uiTableTaskReward != null)
                    {
                        m_uiTableTaskReward.Reposition();
                    }
                }

            }
            // Every optional section is hidden first, so only the ones for this task's type are
            // shown again below.
            if (null != m_uiHeadIconPanel)
            {
                m_uiHeadIconPanel.gameObject.SetActive(false);
            }
            if (null != m_uiFriendPanel)
            {
                m_uiFriendPanel.gameObject.SetActive(false);
            }
            if (m_uiProgressScript != null && m_uiProgressScript.m_uiTaskProgressObj != null)
            {
                m_uiProgressScript.m_uiTaskProgressObj.SetActive(false);
            }
            if (null != m_uiAdditionRewardPanel)
            {
                m_uiAdditionRewardPanel.gameObject.SetActive(false);
            }
            //任务类型为社交任务
            if (m_aTaskInfo.aTaskData.propData.eType == E_TaskType.E_TaskType_Social)
            {
                // The NPC comes from the task's trigger condition; the social extras appear only
                // when that NPC id is in the NPC table.
                int nNpcId = m_aTaskInfo.aTaskData.triggerCondData.triggerTypeData.npcId;
                if (AData<NpcData>.Dict.ContainsKey(nNpcId))
                {
                    NpcData aNpc = AData<NpcData>.Dict[nNpcId];
                    if (aNpc != null)
                    {
                        if (null != m_uiHeadIconPanel && m_aTaskInfo.aTaskData.triggerCondData.triggerTypeData != null)
                        {
                            m_uiHeadIconPanel.gameObject.SetActive(true);
                            m_uiHeadIconPanel.SetSprite(aNpc.npc_icon);
                        }
                        if (aNpc.aRelationshipGroup != null)
                        {
                            // The player's favor with this NPC picks both the current relationship
                            // (its name) and its index (the bonus lookup).
                            int nFavor = m_iMoudlePlay.LogicDelegation.GetNpcFavor(nNpcId);
                            Relationship aRelationship = aNpc.aRelationshipGroup.GetCurrentRelationship(nFavor);
                            if (null != m_uiFriendPanel)
                            {
                                // The friend panel is shown even when no relationship matches; its
                                // label is then left as it was.
                                m_uiFriendPanel.gameObject.SetActive(true);
                                if (aRelationship != null)
                                {
                                    m_uiFriendPanel.SetLabel(aRelationship.strName);
                                }
                            }

                            //附加奖励
                            if (null != m_uiAdditionRewardPanel)
                            {
                                int nIndex = aNpc.aRelationshipGroup.GetCurrentRelationIndex(nFavor);
                                // The relationship index reads the relationship_add config; an
                                // index past its end leaves the bonus hidden. For example, index 2
                                // with a three-entry array reads entry 2 and shows it as "+N%".
                                if (GameConfigData.Get().relationship_add != null && nIndex < GameConfigData.Get().relationship_add.Length)
                                {
                                    int nAdditionNum = GameConfigData.Get().relationship_add[nIndex];

                                    if (AData<TxtData>.Dict.ContainsKey(1))
                                    {
                                        m_uiAdditionRewardPanel.gameObject.SetActive(true);
                                        m_uiAdditionRewardPanel.SetLabel("+" + nAdditionNum.ToString() + "%");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //任务类型为打怪任务
            else if (m_aTaskInfo.aTaskData.propData.eType == E_TaskType.E_TaskType_KillMonsterCheefux)
            {
                //显示任务进度
                OnUpdateTaskProcess();
            }
        }

        public void SetWorldTaskTime()
        {
            // The countdown shows only when the task has a positive end time. It draws once at
            // once, then the timer repeats RefreshCDTime at an interval of 1.
            if (null != m_uiCDPanel && m_aTaskInfo.nEndTime > 0)
            {
                m_uiCDPanel.gameObject.SetActive(true);
                RefreshCDTime(this);
                TimeCallBack.BeginForNormalCallBack(m_uiTimer, 1, RefreshCDTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
        }

        public void SetDefaultCDTime()
        {
            if (null != m_uiCDPanel)
            {
                m_uiCDPanel.gameObject.SetActive(false);
            }
        }

        #region 倒计时
        /// <summary>
        /// Remaining time is nEndTime minus the current tick count. For example, 1000 − 940 = 60 is
        /// formatted into the label; at zero or below the timer stops and the last text stays. A
        /// missing CD panel also stops it.
        /// </summary>
        private void RefreshCDTime(object obj)
        {
            if (null != m_uiCDPanel)
            {
                int nDeta = m_aTaskInfo.nEndTime - CTools.TickCount();
                if (nDeta > 0)
                {
                    m_uiCDPanel.SetLabel(CTools.Get00_00TimeFormat(nDeta));
                }
                else
                {
                    TimeCallBack.StopAllSelf(m_uiTimer);
                }
            }
            else
            {
                TimeCallBack.StopAllSelf(m_uiTimer);
            }
        }

        #endregion

        private string GetCurrencyRewardName(TaskReward[] arrRewards)
        {
            // Returns the name of the first reward whose item type is 0, skipping null entries and
            // id 0; returns null for no rewards or no match.
            if (arrRewards == null || arrRewards.Length == 0)
            {
                return null;
            }
            for (int i = 0; i < arrRewards.Length; ++i)
            {
                TaskReward aItem = arrRewards[i];
                if (aItem == null || aItem.itemId == 0)
                {
                    continue;
                }
                ItemBaseData aItemData = null;
                AData<ItemBaseData>.Dict.TryGetValue(aItem.itemId, out aItemData);
                if (aItemData != null && aItemData.type == 0)
                {
                    return aItemData.name;
                }
            }
            return null;
        }

        /// <summary>
        /// 显示任务完成状态
        /// </summary>
        void OnUpdateTaskProcess()
        {
            //刷新显示任务进度
            if (m_uiProgressScript != null && m_aTaskInfo != null && m_aTaskInfo.aTaskData != null && m_aTaskInfo.aTaskData.propData != null && m_aTaskInfo.aTaskData.successCondData != null && m_aTaskInfo.aTaskData.propData.eType == E_TaskType.E_TaskType_KillMonsterCheefux
                && m_aTaskInfo.aTaskData.successCondData.nCount > 0)
            {
                // Progress is drawn only for kill-monster tasks whose required count is above 0,
                // which also keeps the division below from dividing by zero. The detail table is
                // repositioned in every case.
                if (null != m_uiProgressScript.m_uiTaskProgressObj)
                {
                    m_uiProgressScript.m_uiTaskProgressObj.SetActive(true);
                }
                // Fill is steps done over steps required: 3 of 10 gives 0.3 and the label "3/10".
                float nPrecent = (float)(m_aTaskInfo.nProcessStep) / (float)(m_aTaskInfo.aTaskData.successCondData.nCount);
                if (m_uiProgressScript.m_uiLabelTaskProgress != null)
                {
                    m_uiProgressScript.m_uiLabelTaskProgress.text = m_aTaskInfo.nProcessStep + "/" + m_aTaskInfo.aTaskData.successCondData.nCount;
                }
                if (m_uiProgressScript.m_uiSpriteProgress != null)
                {
                    m_uiProgressScript.m_uiSpriteProgress.fillAmount = nPrecent;
                }
            }

            OnRepositon();
        }

        #region 任务奖励表格
        void RemoveRewardItem()
        {
            // Does nothing without UiLogic or when the list is null or empty.
            if (UiLogic != null && m_ltRewards != null && m_ltRewards.Count > 0)
            {
                ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltRewards, UiLogic);
            }
        }

        void OnReleaseOne(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.Release();
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds from the stored task and path; with no stored task Setup returns at once.
        /// Re-subscribing is safe because Setup removes the handler first.
        /// </summary>
        public void Refresh()
        {
            Setup(m_aTaskInfo, m_strItemPath);
        }

        /// <summary>
        /// Each child panel gets UiLogic before its own Init; the module is replaced before the
        /// base class initialises.
        /// </summary>
        public void Init(CMoudlePlay iMoudlePlay)
        {
            if (m_uiHeadIconPanel != null)
            {
                m_uiHeadIconPanel.UiLogic = UiLogic;
                m_uiHeadIconPanel.Init();
            }
            if (m_uiFriendPanel != null)
            {
                m_uiFriendPanel.UiLogic = UiLogic;
                m_uiFriendPanel.Init();
            }
            if (m_uiCDPanel != null)
            {
                m_uiCDPanel.UiLogic = UiLogic;
                m_uiCDPanel.Init();
            }
            if (m_uiAdditionRewardPanel != null)
            {
                m_uiAdditionRewardPanel.UiLogic = UiLogic;
                m_uiAdditionRewardPanel.Init();
            }
            m_iMoudlePlay = iMoudlePlay;
            base.Init();
        }

        public override void Release()
        {
            // Rewards are removed first while UiLogic is still set, because RemoveRewardItem needs
            // it. Unsubscribing stops later task updates from redrawing a released panel.
            RemoveRewardItem();
            if (m_aTaskInfo != null)
            {
                m_aTaskInfo.EventUpdate -= OnUpdateTaskProcess;
            }
            m_aTaskInfo = null;
            if (m_uiHeadIconPanel != null)
            {
                m_uiHeadIconPanel.Release();
            }
            if (m_uiFriendPanel != null)
            {
                m_uiFriendPanel.Release();
            }
            if (m_uiCDPanel != null)
            {
                m_uiCDPanel.Release();
            }
            if (m_uiAdditionRewardPanel != null)
            {
                m_uiAdditionRewardPanel.Release();
            }
            // Ends the countdown so RefreshCDTime no longer runs after release.
            TimeCallBack.StopAllSelf(m_uiTimer);
            base.Release();
        }

        /// <summary>
        /// Re-lays out the detail table after progress or content changes resize it.
        /// </summary>
        void OnRepositon()
        {
            if (m_uiTableDetial != null)
            {
                m_uiTableDetial.Reposition();
            }
        }
    }
}
