/*
 * Runs the main dispatch window: a task list on the left and the selected task's detail on the
 * right. The detail covers title, conditions, success rate, rewards, chosen-pet slots and a bottom
 * control panel, and a result effect plays for a fixed time. The logic pushes changes through
 * three delegates, set in RegisterEvent from ShowFinished and cleared in Release. Those delegates
 * carry a full list rebuild, a change to one task, and a change to the chosen pets. The current
 * task is stored on the logic through SetCurrentDispatchVO and read back by every refresh. Child
 * panels are cleared and created again on each refresh, and clicking a pet slot opens the choose
 * window.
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
    public class UIPetDispatchMainDesigner : NGUIDesignerBase
    {
        /*<!-- 显示类对象定义区 -->*/
        #region 以下定义我自己想要的变量
        //在Unity编辑器中的可见，但禁止在程序中更改。有且只有更改Prefab的地方才需要修改这些配置。
#pragma warning disable 0649
        [UnityEngine.Header("左侧列表"), SerializeField, Tooltip("滚动块UIScrollView")]
        UIScrollView m_scrollView;            //滚动块UIScrollView
        [SerializeField, Tooltip("列表容器")]
        UITable m_scrollTable;                  //列表容器

        [UnityEngine.Header("右侧区-上"), SerializeField, Tooltip("名字标签")]
        UILabel m_nameLabel;                    //名字标签
        [SerializeField, Tooltip("参战条件")]
        UILabel m_conditionLabel;               //参战条件
        [SerializeField, Tooltip("额外条件容器")]
        UILabel m_extraConditionLabel;          //额外条件容器

        [UnityEngine.Header("右侧区-中"), SerializeField, Tooltip("成功率值标签")]
        UILabel m_successRateLabel;             //成功率值标签
        [SerializeField, Tooltip("槽位列表")]
        UITable m_petTable;                     //槽位列表
        [SerializeField, Tooltip("一键添加按钮")]
        UIButton m_autoAddBtn;                  //一键添加按钮
        [SerializeField, Tooltip("奖励列表容器")]
        UITable m_rewardsTable;                 //奖励列表容器
        [SerializeField, Tooltip("额外奖励列表容器")]
        UITable m_extraRewardTable;             //额外奖励列表容器
        [SerializeField, Tooltip("无额外奖励标签，默认隐藏")]
        UILabel m_extraRewards_NothingLabel;    //无额外奖励标签，默认隐藏
        [SerializeField, Tooltip("帮助说明按钮")]
        GameObject m_HelpBtn;    //帮助说明按钮
        [SerializeField, Tooltip("文字背景条")]
        UISprite m_SpriteLabelBg;    //文字背景条

        [UnityEngine.Header("右侧区-下"), SerializeField, Tooltip("控制栏")]
        UiPetDispatchMain_BottomPanel m_bottomPanel;        //控制栏
        [SerializeField, Tooltip("任务结果提示图")]
        UiEffectLoadPanel m_resultEffect;            //任务结果提示图
#pragma warning restore 0649
        [SerializeField, Tooltip("右侧滑动区")]
        UIScrollView m_infoScrollView;          //滑动区
        [SerializeField, Tooltip("右侧滑动容器")]
        UITable m_infoTable;                    //滑动容器

        #endregion

        //在代码中中定义的变量
        UiPetDispatchMainLogic m_UILogic;
        /// <summary>
        /// Each of these panel lists starts null, is cleared and rebuilt on every refresh of its
        /// section, and is cleared again in Release.
        /// </summary>
        List<UiCommonSmallItemPanel> m_rewardsArr;
        List<UiCommonSmallItemPanel> m_extraRewardsArr;
        List<UiPetDispatchMain_ListItemPanel> m_missionArr;
        List<UiPetDispatch_ChoosedPetItemPanel> m_chooseArr;

        public UIPetDispatchMainDesigner()
        {
        }
        //-------------------------------------初始化-释放-显示等等-----------------------------------
        public override void Init()
        {
            // The window must be opened with a UiPetDispatchMainLogic, because the as-cast gives
            // null otherwise and every handler dereferences m_UILogic.
            m_UILogic = (this.UiLogic as UiPetDispatchMainLogic);

            base.Init();
            // The right side starts blank until the logic delivers the task list through
            // OnPetListUpdate.
            ShowDefaultNothing();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            m_bottomPanel.Init(m_UILogic);
            //关闭特效
            if(m_resultEffect != null)
            {
                // The result effect is hidden on show so it does not appear before any task
                // finishes.
                m_resultEffect.SetActive(false);
            }
            // The delegates are assigned here and set back to null by RemoveEvent in Release, so
            // the logic stops calling into this designer once it is released.
            RegisterEvent();
        }

        void RegisterEvent()
        {
            ToolsForUI.AddClickEvent(m_autoAddBtn, OnAutoClick);
            ToolsForUI.AddClickEvent(m_HelpBtn, OnHelpClick);

            //更新选择的宠物
            m_UILogic.OnChoosePetChanged = OnChoosePetChanged;
            //更新对应的item
            m_UILogic.OnPetItemUpdate = OnPetItemUpdate;
            //宠物派遣列表整体变更
            m_UILogic.OnPetListUpdate = OnPetListUpdate;
        }

        void OnHelpClick(GameObject go)
        {
            // Help opens the shared explanation window with the Dispatch entry.
            m_UILogic.MoudlePlay.UICommonExplainLogic.Open((int)E_CommonExplain.Dispatch);
        }

        /// <summary>
        /// 从服务器接收任务数据后，重置列表
        /// </summary>
        void OnPetListUpdate()
        {
            UpdateMissionList();
            //默认选择第一个
            if (m_missionArr != null && m_missionArr.Count > 0)
            {
                // The current task is cleared first because OnItemClick returns early when the
                // clicked task is already current; without this, the restored task's detail would
                // not be redrawn.
                m_UILogic.SetCurrentDispatchVO(null);
                // TempSelectIndex brings back the earlier position, and any index outside the
                // list, including -1, falls back to 0; for example, with 5 tasks, index 7 selects
                // task 0.
                int currentIndex = m_UILogic.TempSelectIndex;
                if (currentIndex >= 0 && currentIndex < m_missionArr.Count)
                {
                    OnItemClick(m_missionArr[currentIndex]);
                }
                else
                {
                    OnItemClick(m_missionArr[0]);
                    currentIndex = 0;
                }

                // If the chosen task is locked, OnItemClick left CurrentDispatchVO null, so the
                // row is not highlighted and the right side is blanked.
                if(m_UILogic.CurrentDispatchVO != null && !m_UILogic.CurrentDispatchVO.isLock)
                {
                    m_missionArr[currentIndex].SetSelect(true);
                }
                else
                {
                    ShowDefaultNothing();
                }
            }
            // The index is reset after every rebuild, even an empty one, so an old index is never
            // reused.
            m_UILogic.TempSelectIndex = -1;
        }

        void ShowDefaultNothing()
        {
            // The labels are emptied, the auto-add button is hidden, and the bottom panel gets
            // null.
            m_nameLabel.text = null;            //名字标签
            m_conditionLabel.text = null;       //参战条件
            m_extraConditionLabel.text = null;  //额外条件容器
            m_successRateLabel.text = null;     //成功率值标签
            ToolsForUI.FastSetActive(m_autoAddBtn, false);           //一键添加按钮
            m_bottomPanel.UpdateData(null);     //控制栏
            if(m_extraRewards_NothingLabel != null)
            {
                m_extraRewards_NothingLabel.gameObject.SetActive(false);
            }
            // The anchors of the help button and text background are updated after the label texts
            // change.
            if(m_HelpBtn != null && m_HelpBtn.GetComponent<UIWidget>() != null)
            {
                m_HelpBtn.GetComponent<UIWidget>().UpdateAnchors();
            }
            if(m_SpriteLabelBg != null)
            {
                m_SpriteLabelBg.UpdateAnchors();
            }
        }

        /// <summary>
        /// 只刷新对应的item
        /// 开始派遣（0）
        /// 派遣成功（1）
        /// 派遣失败（2）
        /// 结束派遣（3）
        /// </summary>
        void OnPetItemUpdate(int taskID, int result)
        {
            if (m_missionArr != null)
            {
                // An update for a task that is not in the list is ignored.
                UiPetDispatchMain_ListItemPanel item = m_missionArr.Find(p => p.ItemVo.id == taskID);
                if (item != null)
                {
                    item.UpdateState();
                    //如果是当前选择的任务
                    if (m_UILogic.CurrentDispatchVO == item.ItemVo)
                    {
                        UpdateDetailInfo();
                        if (result == 1 || result == 2)
                        {
                            ShowResult(result == 1);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 更新任务对应的已选择宠物
        /// </summary>
        void OnChoosePetChanged(PetDispatchItemVO itemVo, List<PetDispatchChooseVO> arr)
        {
            // Changes for a task that is not shown are ignored.
            if (itemVo != m_UILogic.CurrentDispatchVO)
            {
                return;
            }
            //刷新右侧图片控件
            UpdateChoosePetList(arr);
            UpdateProbability();
            if (m_extraConditionLabel != null)
            {
                m_extraConditionLabel.text = UIPetDispatchUtils.GetConditionStr(m_UILogic.CurrentDispatchVO, false, m_UILogic.CurrentChoosedPetArr);
            }
            m_bottomPanel.UpdateData(m_UILogic.CurrentDispatchVO);
        }
        void OnAutoClick(GameObject go)
        {
            m_UILogic.SetAutoDispatchList();
        }
        void RemoveEvent()
        {
            // Clearing the delegates keeps the logic from calling into this designer after
            // release.
            m_UILogic.OnChoosePetChanged = null;
            m_UILogic.OnPetItemUpdate = null;
            m_UILogic.OnPetListUpdate = null;
        }

        #region 右侧额外信息
        void UpdateProbability()
        {
            int probability = UIPetDispatchUtils.GetProbability(m_UILogic.CurrentDispatchVO, m_UILogic.CurrentChoosedPetArr);
            E_Quality quality = (probability >= 100) ? E_Quality.E_Quality_Green : E_Quality.E_Quality_Orange;
            // Above 100 a different text is used that also gets the excess; for example, 130
            // passes 130 and 30, while exactly 100 uses the plain text and is coloured green.
            string strProbability = probability > 100 ? CTools.GetTextByStrID(90172883,
                probability, probability - 100) : CTools.GetTextByStrID(90171472, probability);
            this.m_successRateLabel.text = TxtData.GetItemNameFormatedByQuality((int)quality, strProbability);
            // The anchors are updated after the rate text changes, as in ShowDefaultNothing.
            if (m_HelpBtn != null && m_HelpBtn.GetComponent<UIWidget>() != null)
            {
                m_HelpBtn.GetComponent<UIWidget>().UpdateAnchors();
            }
            if (m_SpriteLabelBg != null)
            {
                m_SpriteLabelBg.UpdateAnchors();
            }
        }

        void UpdateDetailInfo()
        {
            PetDispatchItemVO taskVo = m_UILogic.CurrentDispatchVO;
            // A null or locked task changes nothing, so whatever was shown before stays on screen.
            if(taskVo == null || taskVo.isLock)
            {
                return;
            }

            // The button is shown here but set again further down, so its final visibility is
            // status == StatusCanDispatch.
            ToolsForUI.FastSetActive(m_autoAddBtn, true);
            m_nameLabel.text = m_UILogic.CurrentDispatchVO.GetColoredTitleName();
            // Unlike the choose window, the hard-condition text here is also given the chosen
            // pets.
            m_conditionLabel.text = UIPetDispatchUtils.GetConditionStr(m_UILogic.CurrentDispatchVO, true, m_UILogic.CurrentChoosedPetArr);
            m_extraConditionLabel.text = UIPetDispatchUtils.GetConditionStr(m_UILogic.CurrentDispatchVO, false, m_UILogic.CurrentChoosedPetArr);

            UpdateProbability();
            // The lists are passed by ref because the helper clears them and puts a new list in
            // the field.
            UpdateRewards(m_rewardsTable, ref m_rewardsArr, taskVo.dispatchRes.arrRewards);
            UpdateRewards(m_extraRewardTable, ref m_extraRewardsArr, taskVo.dispatchRes.arrExtraRewards);
            if (m_extraRewards_NothingLabel != null)
            {
                // The empty label is shown whenever no extra reward panel was built, including
                // when the reward array is null.
                m_extraRewards_NothingLabel.gameObject.SetActive(m_extraRewardsArr == null || m_extraRewardsArr.Count == 0);
            }

            // GetFilledPetChooseList supplies the slot data from the logic.
            List<PetDispatchChooseVO> chooseArr = m_UILogic.GetFilledPetChooseList();
            UpdateChoosePetList(chooseArr);
            ToolsForUI.FastSetActive(m_autoAddBtn, taskVo.status == DispatchStatus.StatusCanDispatch);
            m_bottomPanel.UpdateData(taskVo);

            // The layout is redone before the scroll is reset, so the scroll view measures the new
            // content from the top.
            if (m_infoTable != null && m_infoScrollView != null)
            {
                m_infoTable.Reposition();
                m_infoScrollView.ResetPosition();
            }
        }
        void UpdateChoosePetList(List<PetDispatchChooseVO> dataArr)
        {
            UITable table = m_petTable;
            // Old slot panels are released before new ones are built. If a build fails, the loop
            // stops and keeps the panels already made, and an object with no panel component is
            // removed through RemovePanel.
            ToolsForUI.ClearPanelList<UiPetDispatch_ChoosedPetItemPanel>(ref m_chooseArr, this.UiLogic);
            m_chooseArr = new List<UiPetDispatch_ChoosedPetItemPanel>();
            GameObject obj = null;
            UiPetDispatch_ChoosedPetItemPanel panel = null;
            for (int i = 0; i < dataArr.Count; i++)
            {
                obj = this.UiLogic.AddPanelWithPathAndLoacalData(UiPetDispatchMainLogic.strMain_choosePetModel, m_petTable.transform);
                if (obj == null)
                {
                    return;
                }
                panel = obj.GetComponent<UiPetDispatch_ChoosedPetItemPanel>();
                if (panel == null)
                {
                    this.UiLogic.RemovePanel(obj);
                    return;
                }
                panel.UiLogic = this.UiLogic;
                panel.Init();
                panel.OnItemClick = OnChoosePetItemClick;
                panel.SetData(dataArr[i]);
                // Each panel is placed at zero, and the table's Reposition then lays them out.
                panel.transform.localPosition = Vector3.zero;
                m_chooseArr.Add(panel);
            }
            m_petTable.Reposition();
        }
        //点击选择宠物
        void OnChoosePetItemClick(UiPetDispatch_ChoosedPetItemPanel item)
        {
            // Clicking any slot opens the same choose window, whichever slot was clicked.
            m_UILogic.MoudlePlay.PetLogic.UIPetDispatchChooesLogic.Open();
        }
        void UpdateRewards(UITable table,ref List<UiCommonSmallItemPanel> rewardsArr,ItemIDNumVO[] dataArr)
        {
            ToolsForUI.ClearPanelList(ref rewardsArr, this.UiLogic);
            // A new empty list is made even when dataArr is null, so old reward panels never stay
            // on screen.
            rewardsArr = new List<UiCommonSmallItemPanel>();
            if(dataArr == null)
            {
                return;
            }
            GameObject obj = null;
            UiCommonSmallItemPanel panel = null;
            for (int i = 0; i < dataArr.Length; i++)
            {
                obj = this.UiLogic.AddPanelWithPathAndLoacalData(UiPetDispatchMainLogic.strMain_rewardsModel, table.transform);
                if (obj == null)
                {
                    return;
                }
                panel = obj.GetComponent<UiCommonSmallItemPanel>();
                if (panel == null)
                {
                    this.UiLogic.RemovePanel(obj);
                    return;
                }
                var item = dataArr[i];
                panel.UiLogic = this.UiLogic;
                panel.Init();
                // Each reward's item data is looked up by id in AData<ItemBaseData>.Dict and shown
                // with its count.
                panel.SetData(AData<ItemBaseData>.Dict[item.id],item.count,false);
                panel.transform.localPosition = Vector3.zero;
                rewardsArr.Add(panel);
            }
            table.Reposition();
        }
        #endregion

        #region 左侧任务列表
        void UpdateMissionList()
        {
            List<PetDispatchItemVO> dataArr = m_UILogic.dispatchArr;
            // Old task rows are released, and one row is built for each entry in dispatchArr;
            // building stops at the first failure.
            ToolsForUI.ClearPanelList(ref m_missionArr, this.UiLogic);
            m_missionArr = new List<UiPetDispatchMain_ListItemPanel>();
            GameObject obj = null;
            UiPetDispatchMain_ListItemPanel panel = null;
            for (int i = 0; i < dataArr.Count; i++)
            {
                obj = this.UiLogic.AddPanelWithPathAndLoacalData(UiPetDispatchMainLogic.strMain_listModel, m_scrollTable.transform);
                if (obj == null)
                {
                    return;
                }
                panel = obj.GetComponent<UiPetDispatchMain_ListItemPanel>();
                if (panel == null)
                {
                    this.UiLogic.RemovePanel(obj);
                    return;
                }
                panel.UiLogic = this.UiLogic;
                panel.Init();
                panel.OnItemClick = OnItemClick;
                panel.SetData(dataArr[i]);
                panel.transform.localPosition = Vector3.zero;
                m_missionArr.Add(panel);
            }
            m_scrollTable.Reposition();
            // The scroll view goes back to the top after the table is laid out again.
            m_scrollView.ResetPosition();
        }
        /// <summary>
        /// 点击派遣任务
        /// </summary>
        void OnItemClick(UiPetDispatchMain_ListItemPanel item)
        {
            // Locked tasks and clicks on the task already shown are ignored, so a repeated click
            // does not rebuild the detail panels.
            if(item.ItemVo.isLock)
            {
                return;
            }
            if (m_UILogic.CurrentDispatchVO == item.ItemVo)
            {
                return;
            }

            // The current task is set on the logic before UpdateDetailInfo runs, because that
            // method reads it back from there.
            m_UILogic.SetCurrentDispatchVO(item.ItemVo);
            UpdateDetailInfo();
        }
        #endregion
        public override void Release()
        {
            // The delegates are removed first, then the child panels are cleared. The timers owned
            // by this designer are stopped so OnShowResultComplete cannot run after release.
            RemoveEvent();
            ToolsForUI.ClearPanelList<UiPetDispatchMain_ListItemPanel>(ref m_missionArr, this.UiLogic);
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_extraRewardsArr, this.UiLogic);
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_rewardsArr, this.UiLogic);
            ToolsForUI.ClearPanelList<UiPetDispatch_ChoosedPetItemPanel>(ref m_chooseArr, this.UiLogic);
            TimeCallBack.StopAllSelf(this);
            m_bottomPanel.Release();
            if (m_resultEffect != null)
            {
                m_resultEffect.Release();
            }
            base.Release();
        }
        #region 显示任务结果特效
        void ShowResult(bool isSuccess)
        {
            if(m_resultEffect != null)
            {
                // Success and failure each load their own effect into the same holder.
                if (isSuccess)
                {
                    m_resultEffect.SetEffectIdAndParent(UiEffect.UiEffect_91100947);
                }
                else
                {
                    m_resultEffect.SetEffectIdAndParent(UiEffect.UiEffect_91101169);
                }
                m_resultEffect.SetActive(true);
                // A one-shot timer of 2 seconds hides the effect through OnShowResultComplete.
                TimeCallBack.BeginForNormalCallBack(this, 2.0f, OnShowResultComplete, TimeCallBack.E_Style.E_Style_Once);
            }
        }

        void OnShowResultComplete(object iTarget)
        {
            // The same null check as in ShowResult applies when hiding the effect.
            if(m_resultEffect != null)
            {
                m_resultEffect.SetActive(false);
            }
        }
        #endregion
    }
}
