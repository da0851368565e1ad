/*
 * Fills an activity tip panel from a CActivityInfo and sends its button clicks to
 * UiActivtyTipLogic. Init casts UiLogic to that logic, subscribes to its selected-activity event
 * and wires the go, left and right clicks. ShowFinished and the event callback both call Setup
 * with the logic's aActivityInfo, so the panel is redrawn whenever the selection changes. Setup
 * writes the labels, toggles the go button and the arrows, and rebuilds the reward item panels
 * through SetupReward. Release unhooks the event and the go handler, then clears the reward panels
 * while the logic reference is still set.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
public class UiActivityTipDesigner : NGUIDesignerBase
{
    #region UI

    /**
     * @brief 活动名称
     */
    [SerializeField]
    [Tooltip("活动名称")]
    private UILabel m_uiLabelActivityName = null;

    /**
     * @brief 活动Icon
     */
    [SerializeField]
    [Tooltip("活动icon")]
    RenlabexUISprite m_uiSpriteActivityIcon = null;

    /**
     * @brief 活动参加次数
     */
    [SerializeField]
    [Tooltip("活动参加次数")]
    UILabel m_uiLabelActivityEnterCount = null;

    /**
     * @brief 活动时间
     */
    [SerializeField]
    [Tooltip("活动时间")]
    UILabel m_uiLabelActivityTime = null;

    /**
     * @brief 活动形式
     */
    [SerializeField]
    [Tooltip("活动形式")]
    UILabel m_uiLabelActivityType = null;

    /**
     * @brief 活动参加条件
     */
    [SerializeField]
    [Tooltip("活动参加条件")]
    UILabel m_uiLabelActivityCondition = null;

    /**
     * @brief 活动描述
     */
    [SerializeField]
    [Tooltip("活动描述")]
    UILabel m_uiLabelActivityDes = null;

    /**
     * @brief 活动奖励阅历
     */
    [SerializeField]
    [Tooltip("阅历奖励")]
    UILabel m_uiLabelActivityReward = null;

    /// <summary>
    /// Parent of the reward item panels; SetupReward clears, builds and repositions rewards only
    /// when this is assigned.
    /// </summary>
    [SerializeField]
    [Tooltip("活动奖励table")]
    UITable m_uiTableActivityReward = null;

    /// <summary>
    /// Reset after each reward rebuild so the list scrolls back to its start.
    /// </summary>
    [SerializeField]
    [Tooltip("scrollView")]
    UIScrollView m_uiScrollViewActivityReward = null;

    /**
     * @brief 前往按钮
     */
    [SerializeField]
    [Tooltip("前往按钮")]
    UIButton m_uiButtonGo = null;

    /**
     * @brief 前往按钮Sprite
     */
    [SerializeField]
    [Tooltip("按钮Sprite")]
    RenlabexUISprite m_uiSpriteButtonGo = null;

    /**
     * @brief 按钮父节点
     */
    [SerializeField]
    [Tooltip("按钮root")]
    Transform m_traBtnRoot = null;

    /**
     * @brief 左按钮
     */
    [SerializeField]
    [Tooltip("left按钮")]
    GameObject m_objLeftCollider = null;

    /**
     * @brief 右按钮
     */
    [SerializeField]
    [Tooltip("right按钮")]
    GameObject m_objRightCollider = null;

    #endregion

    /**
     * @brief 活动逻辑
     */
    UiActivtyTipLogic m_iUiLogic = null;


    /**
     * @brief 活动信息
     */
    CActivityInfo m_aActivity = null;

    /**
     * @brief 活动面板物品面板存储
     */
    List<UiCommonSmallItemPanel> m_ltActivityReward = new List<UiCommonSmallItemPanel>();

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        // Without a logic, m_iUiLogic stays null and the click handlers do nothing, since each of
        // them checks it first.
        if (UiLogic != null)
        {
            // Explicit cast: UiLogic must be a UiActivtyTipLogic, or an InvalidCastException is
            // thrown.
            m_iUiLogic = (UiActivtyTipLogic)UiLogic;
            // Lets a selection change in the logic redraw this panel through
            // UpdateCurSelectActivityInfo.
            m_iUiLogic.EventCurSelectActivityInfo += UpdateCurSelectActivityInfo;
        }


        if (m_uiButtonGo != null)
        {
            m_uiButtonGo.isEnabled = true;
            // Assigning onClick replaces any earlier handler instead of adding one, so Release can
            // clear it by setting null.
            UIEventListener.Get(m_uiButtonGo.gameObject).onClick = OnClickGo;
        }

        if (m_traBtnRoot != null)
        {
            // The arrow root starts hidden; Setup shows it only when the logic's IsShowBtn is
            // true.
            m_traBtnRoot.gameObject.SetActive(false);
        }

        if (m_objLeftCollider != null)
        {
            // Left passes true to OpenSpecifyActivityInfo and right passes false.
            m_objLeftCollider.AddClickEvent(OnClickLeft);
        }

        if (m_objRightCollider != null)
        {
            m_objRightCollider.AddClickEvent(OnClickRightBtn);
        }
        base.Init();
    }

    /// <summary>
    /// 显示完成
    /// </summary>
    public override void ShowFinished()
    {
        // Draws the activity the logic already holds once showing ends; later changes arrive
        // through the event.
        Setup(m_iUiLogic.aActivityInfo);
        base.ShowFinished();
    }

    /// <summary>
    /// 回收，包括事件注销
    /// </summary>
    public override void Release()
    {
        if (m_uiButtonGo != null)
        {
            // Clears the handler set in Init so the button no longer calls back into this panel.
            UIEventListener.Get(m_uiButtonGo.gameObject).onClick = null;
        }

        if (m_iUiLogic != null)
        {
            m_iUiLogic.EventCurSelectActivityInfo -= UpdateCurSelectActivityInfo;
        }
        // Runs before m_iUiLogic is nulled, because RemoveReward passes the logic to
        // ToolsForUI.ClearPanelList.
        RemoveReward();
        m_iUiLogic = null;

        base.Release();
    }

    /// <summary>
    /// 更换选中的活动
    /// </summary>
    void UpdateCurSelectActivityInfo()
    {
        // Event callback: redraws with whatever activity the logic now holds in aActivityInfo.
        Setup(m_iUiLogic.aActivityInfo);
    }

    /// <summary>
    /// 前往按钮点击事件
    /// </summary>
    /// <param name="go"></param>
    void OnClickGo(GameObject go)
    {
        // Does nothing until Setup has stored an activity in m_aActivity.
        if (m_iUiLogic != null && m_aActivity != null)
        {
            // A join_close_jump of -1 skips the task branch; any other value is looked up as a
            // task id.
            if (m_aActivity.aActiveData.join_close_jump != -1)
            {
                CTaskInfo aInfo = m_iUiLogic.MoudlePlay.LogicTask.GetTaskInfoById(m_aActivity.aActiveData.join_close_jump);
                if (aInfo != null)
                {
                    // Only an Available or E_TaskStatus_Complete task is run, after which the tip
                    // and its parent close and the normal go path is skipped; an unknown id or any
                    // other status falls through to the logic's OnClickGo.
                    if (aInfo.eStatus == E_TaskStatus.Available || aInfo.eStatus == E_TaskStatus.E_TaskStatus_Complete)
                    {
                        m_iUiLogic.MoudlePlay.LogicTask.DoTask(aInfo);
                        m_iUiLogic.CloseTipAndParent();
                        m_iUiLogic.Close();
                        return;
                    }
                }
            }

            m_iUiLogic.OnClickGo(m_aActivity);

            // Only the first entry of arrCloseJumps is checked; an empty or null array means no
            // extra close.
            closeJump nData = (m_aActivity.aActiveData.arrCloseJumps != null && m_aActivity.aActiveData.arrCloseJumps.Length > 0) ? m_aActivity.aActiveData.arrCloseJumps[0] : null;
            // When the first close jump has nPara1 equal to 9999, the tip and its parent also
            // close after the normal go path, as in the task branch.
            if (nData != null && nData.nPara1 == 9999)
            {
                m_iUiLogic.CloseTipAndParent();
                m_iUiLogic.Close();
            }
        }
    }

    /// <summary>
    /// 设置
    /// </summary>
    /// <param name="aActivityInfo"></param>
    public void Setup(CActivityInfo aActivityInfo)
    {
        // A null info or null aActiveData leaves the panel and m_aActivity unchanged, so OnClickGo
        // keeps acting on the previous activity.
        if (aActivityInfo != null && aActivityInfo.aActiveData != null)
        {
            m_aActivity = aActivityInfo;
            //活动名称赋值
            if (m_uiLabelActivityName != null)
            {
                m_uiLabelActivityName.text = aActivityInfo.aActiveData.activityName;
            }

            //活动icon赋值
            if (m_uiSpriteActivityIcon != null)
            {
                SetIcon(m_uiSpriteActivityIcon, aActivityInfo.aActiveData.activity_icon);
            }

            //参加次数
            if (m_uiLabelActivityEnterCount != null)
            {
                // An activity_time of -1 shows a fixed text in place of a count.
                if (aActivityInfo.aActiveData.activity_time == -1)
                {
                    m_uiLabelActivityEnterCount.text = CTools.GetTextByStrID(90100134);
                }
                else
                {
                    int nCount = 0;
                    // The shown count is capped at the limit: nEnterCount 5 with activity_time 3
                    // shows 3/3, while 2 with 3 shows 2/3.
                    if (aActivityInfo.nEnterCount >= aActivityInfo.aActiveData.activity_time)
                    {
                        nCount = aActivityInfo.aActiveData.activity_time;
                    }
                    else
                    {
                        nCount = aActivityInfo.nEnterCount;
                    }
                    // The count/limit string is built on the shared StringBuilderEx instance,
                    // cleaned first, and passed as the only argument of the formatted text.
                    m_uiLabelActivityEnterCount.text = CTools.GetTextByStrID(90190116, new string[] { StringBuilderEx.Instance.Clean().Append(nCount.ToString()).Append("/").Append(aActivityInfo.aActiveData.activity_time.ToString()).Get() });
                }
            }

            //活动开启时间
            if (m_uiLabelActivityTime != null)
            {
                m_uiLabelActivityTime.text = m_iUiLogic.GetOpenTime(aActivityInfo);
            }

            if (m_uiLabelActivityType != null)
            {
                // activity_form is a comma-separated list of text ids; each non-empty entry is
                // parsed with int.Parse and looked up.
                string[] stActivityType = aActivityInfo.aActiveData.activity_form.Split(',');
                string str = null;
                if (stActivityType != null && stActivityType.Length > 0)
                {
                    for (int i = 0; i < stActivityType.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(stActivityType[i]))
                        {
                            // The separator text goes before every non-empty entry except the one
                            // at index 0: "a,b" gives A, separator, B, while ",b" skips the empty
                            // first entry and B still gets a leading separator.
                            if(i != 0)
                            {
                                str = str + CTools.GetTextByStrID(90175430) + CTools.GetTextByStrID(int.Parse(stActivityType[i]));
                            }
                            else
                            {
                                str = str + CTools.GetTextByStrID(int.Parse(stActivityType[i]));
                            }
                        }
                    }
                }
                // str stays null when no entry is non-empty.
                m_uiLabelActivityType.text = str;
            }

            // 活动开启条件
            if (m_uiLabelActivityCondition != null)
            {
                // A VIP-level open condition shows a fixed text; any other condition, or none, is
                // worded by LogicActivity.SetActivityText.
                if (aActivityInfo.aActiveData.FunctionCondition != null && aActivityInfo.aActiveData.FunctionCondition.nComditionType == ActivityOpenCoinsitionType.VipLevel)
                {
                    m_uiLabelActivityCondition.text = CTools.GetTextByStrID(90190142);
                }
                else
                {
                    m_uiLabelActivityCondition.text = m_iUiLogic.MoudlePlay.LogicActivity.SetActivityText(aActivityInfo.aActiveData);
                }
            }

            // 活动描述
            if (m_uiLabelActivityDes != null)
            {
                m_uiLabelActivityDes.text = CTools.GetTextByTxtData(aActivityInfo.aActiveData.activityDes);
            }

            //活动阅历奖励
            if (m_uiLabelActivityReward != null)
            {
                // Shows the experience gained over the all_vitality total, for example 40/100.
                m_uiLabelActivityReward.text = aActivityInfo.nGetExperience + "/" + aActivityInfo.aActiveData.all_vitality;
            }

            if (m_uiButtonGo != null)
            {
                // Shown again on every Setup because an earlier activity may have hidden it.
                m_uiButtonGo.gameObject.SetActive(true);
                // 跳转配置的文本ID 为 -1  那么就不显示跳转按钮
                if (aActivityInfo.aActiveData.arrCloseJumps != null            &&
                    aActivityInfo.aActiveData.arrCloseJumps.Length > 0         &&
                    aActivityInfo.aActiveData.arrCloseJumps[0].nTextId == -1)
                {
                    m_uiButtonGo.gameObject.SetActive(false);
                }
            }

            // Also runs before the arrows are set, and clears old rewards even when the new
            // activity has none.
            SetupReward(aActivityInfo.aActiveData);
            if (m_traBtnRoot != null)
            {
                m_traBtnRoot.gameObject.SetActive(m_iUiLogic.IsShowBtn);
            }

            if (m_iUiLogic.IsShowBtn)
            {
                // Left shows only past index 0; right shows only when IsExistMore returns true.
                bool bLeftActive = m_iUiLogic.nCurIndex > 0;
                bool bRightActive = m_iUiLogic.IsExistMore();
                if (m_objLeftCollider != null)
                {
                    m_objLeftCollider.gameObject.SetActive(bLeftActive);
                }
                if (m_objRightCollider != null)
                {
                    m_objRightCollider.gameObject.SetActive(bRightActive);
                }
            }


        }
    }

    /// <summary>
    /// 点击右按钮
    /// </summary>
    /// <param name="go"></param>
    void OnClickRightBtn(GameObject go)
    {
        if (m_iUiLogic != null)
        {
            m_iUiLogic.OpenSpecifyActivityInfo(false);
        }
    }

    /// <summary>
    /// 点击左按钮
    /// </summary>
    /// <param name="go"></param>
    void OnClickLeft(GameObject go)
    {
        if (m_iUiLogic != null)
        {
            m_iUiLogic.OpenSpecifyActivityInfo(true);
        }
    }

    /// <summary>
    /// 配置 活动奖励
    /// </summary>
    /// <param name="aActiveData"></param>
    void SetupReward(ActiveBaseData aActiveData)
    {
        // Without the table, old reward panels are neither cleared nor rebuilt.
        if (m_uiTableActivityReward != null)
        {
            // Old reward panels are cleared on every Setup; new ones are built only when the
            // activity has awards.
            RemoveReward();
            if (aActiveData.activity_award != null && aActiveData.activity_award.Length > 0)
            {
                // The list is passed by ref to ClearPanelList, so this recreates it if it comes
                // back null.
                if (m_ltActivityReward == null)
                {
                    m_ltActivityReward = new List<UiCommonSmallItemPanel>();
                }

                for (int i=0;i< aActiveData.activity_award.Length;i++)
                {
                    UiCommonSmallItemPanel iPanel = null;
                    ItemBaseData itemBase = null;
                    // Award ids with no ItemBaseData entry are skipped, so fewer panels than
                    // awards can appear.
                    ItemBaseData.Dict.TryGetValue(aActiveData.activity_award[i], out itemBase);
                    if(itemBase != null)
                    {
                        // Each award loads one prefab instance under the table; a null load or a
                        // missing component adds nothing to the list.
                        GameObject obj = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiTableActivityReward.transform);
                        if (obj != null)
                        {
                            iPanel = obj.GetComponent<UiCommonSmallItemPanel>();
                            if (iPanel != null)
                            {
                                // The child shares this designer's UiLogic and is initialised
                                // before SetData and the click hookup.
                                iPanel.UiLogic = UiLogic;
                                iPanel.Init();
                                iPanel.SetData(itemBase);
                                iPanel.AddClickEvent(m_iUiLogic.MoudlePlay, m_iUiLogic);
                                m_ltActivityReward.Add(iPanel);
                            }
                        }
                    }
                }
            }
            // Repositions even when no award was added, so the table is laid out again after the
            // clear.
            m_uiTableActivityReward.Reposition();
            if (m_uiScrollViewActivityReward != null)
            {
                m_uiScrollViewActivityReward.ResetPosition();
            }
        }
    }

    /// <summary>
    /// 删除奖励
    /// </summary>
    void RemoveReward()
    {
        // Clearing is skipped when the list is null or already empty.
        if(m_ltActivityReward != null && m_ltActivityReward.Count > 0)
        {
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltActivityReward, m_iUiLogic);
        }
    }
}
}
