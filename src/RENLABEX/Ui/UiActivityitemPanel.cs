/*
 * Shows one activity entry in the activity list from a CActivityInfo and routes its two clicks.
 * Init hooks the collider to OpenActiveDetail, which raises EventOnOpenDetail with this panel, and
 * hooks the button to OnClickGo, which either starts a linked task or raises EventOnClickGo.
 * InitLogic must hand over the UiActivityLogic before Setup, because Setup reads it for the count,
 * vitality and expiry checks. Setup first hides the state widgets through ReSetState, then fills
 * reward tags, stars, the result tag and texts, and finally walks the open, expired and condition
 * checks to switch on the widgets that apply.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 活动按钮
    /// </summary>
    public class UiActivityitemPanel : NGUIPanelBase
    {
        public delegate void DelegateOnOpenDetail(UiActivityitemPanel panel);
        /// <summary>
        /// Raised from OpenActiveDetail with this panel when the collider is clicked; Release
        /// clears it.
        /// </summary>
        public DelegateOnOpenDetail EventOnOpenDetail;

        public delegate void DelegateOnClickGo(RENLABEX.Game.CActivityInfo aActivity);
        /// <summary>
        /// Raised from OnClickGo with the stored activity, but only when the click is neither
        /// ignored for an ended activity nor diverted to a linked task.
        /// </summary>
        public DelegateOnClickGo EventOnClickGo;

        #region Components
        /// <summary>
        /// 活动奖励icon
        /// </summary>
        [SerializeField(), Tooltip("活动奖励icon")]
        private RenlabexUISprite m_uiSpriteRewardIcon;
        /// <summary>
        /// 活动名称
        /// </summary>
        [SerializeField(), Tooltip("活动名称")]
        private UILabel m_uiLabelActivityName;
        /// <summary>
        /// 活动活动次数
        /// </summary>
        [SerializeField(), Tooltip("活动参与次数")]
        private UILabel m_uiLabelActivityEnterCount;
        /// <summary>
        /// 活动阅历值
        /// </summary>
        [SerializeField(), Tooltip("活动阅历值")]
        private UILabel m_uiLabelActivityReward;

        [SerializeField, Header("按钮状态相关"), Tooltip("活动按钮")]
        private UIButton m_uiButtonActivity;
        [SerializeField, Tooltip("活动boxCollider")]
        private Transform m_traActivityCollider;

        [SerializeField, Tooltip("显示时间root")]
        private Transform m_traShowTimeRoot;
        [SerializeField, Tooltip("时间label")]
        private UILabel m_uiLabelShowTime;

        [SerializeField, Tooltip("过期root")]
        private Transform m_traOverTimeRoot;
        [SerializeField, Tooltip("已完成root")]
        private Transform m_traFinishRoot;
        [SerializeField, Tooltip("不满足参加条件root")]
        private Transform m_traNoTermRoot;
        [SerializeField, Tooltip("不满足参加条件label")]
        private UILabel m_uiLabelNoTerm;

        [SerializeField, Tooltip("已结束")]
        private Transform m_traIsOver;

        [SerializeField, Header("活动标签"), Tooltip("标签父节点")]
        private Transform m_traActivityRoot;
        [SerializeField, Tooltip("标签底图")]
        private UISprite tips_bg;
        [SerializeField, Tooltip("标签文字")]
        private UILabel tips_des;
        [SerializeField, Tooltip("完成图")]
        private GameObject theHaveFinish_Obj;
        [SerializeField, Tooltip("经验一条龙")]
        private GameObject Expdragon;
        [SerializeField, Tooltip("文字 ！一条龙")]
        private GameObject Expdragon_txt;
        [SerializeField, Tooltip("寻龙秘穴标签父节点")]
        private Transform m_personalDungeonTipsRoot;
        [SerializeField, Tooltip("寻龙秘穴标签底图")]
        private UISprite personalDungeonTips_bg;
        [SerializeField, Tooltip("寻龙秘穴标签文字")]
        private UILabel personalDungeonTips_des;

        [SerializeField, Tooltip("奖励标签1")]
        private RenlabexUISprite m_uiSpriteRewardsTag1;
        [SerializeField, Tooltip("奖励标签2")]
        private RenlabexUISprite m_uiSpriteRewardsTag2;

        [SerializeField, Tooltip("星级table")]
        private UITable m_uiStarTable;
        [SerializeField, Tooltip("星级列表")]
        private List<GameObject> m_uiStars;
        #endregion

        private RENLABEX.Game.CActivityInfo m_aActivity;

        /// <summary>
        /// The value is -1 before any Setup and after Release; Setup overwrites it with its nIndex
        /// argument, which is -2 when the caller omits it.
        /// </summary>
        private int m_nCurIndex = -1;

        public RENLABEX.Game.CActivityInfo aActivityInfo
        {
            get { return m_aActivity; }
        }

        public int nCurIndex
        {
            get { return m_nCurIndex; }
        }

        /// <summary>
        /// Set only in Setup's open, non-expired branch from VerifyActive; every other branch keeps
        /// the value from an earlier Setup.
        /// </summary>
        private bool m_bIsCanClick;
        /// <summary>
        /// 是否可点击
        /// </summary>
        public bool IsCanClick
        {
            get { return m_bIsCanClick; }
        }

        /// <summary>
        /// Both click handlers are attached here, and the tag root starts hidden until
        /// SetActivityResultState shows it.
        /// </summary>
        public override void Init()
        {
            if (m_traActivityCollider != null)
            {
                m_traActivityCollider.gameObject.AddClickEvent(OpenActiveDetail);
            }

            if (m_uiButtonActivity != null)
            {
                m_uiButtonActivity.gameObject.AddClickEvent(OnClickGo);
            }
            SetActibityDefaultState();
            base.Init();
        }

        private UiActivityLogic m_iUilogic;
        /// <summary>
        /// Stores the logic object that Setup and OnClickGo dereference without a null check, so
        /// this must run before either of them.
        /// </summary>
        public void InitLogic(UiActivityLogic iUiLogic)
        {
            m_iUilogic = iUiLogic;
            base.Init();
        }

        /// <summary>
        /// Hides the button, every state root and both reward tags, so each Setup starts from a
        /// blank state instead of keeping widgets that a previous activity switched on.
        /// </summary>
        private void ReSetState()
        {
            if (m_uiButtonActivity != null)
                m_uiButtonActivity.gameObject.SetActive(false);

            if (m_traShowTimeRoot != null)
                m_traShowTimeRoot.gameObject.SetActive(false);

            if (m_traOverTimeRoot != null)
                m_traOverTimeRoot.gameObject.SetActive(false);

            if (m_traFinishRoot != null)
                m_traFinishRoot.gameObject.SetActive(false);

            if (m_traNoTermRoot != null)
                m_traNoTermRoot.gameObject.SetActive(false);

            if (m_traIsOver != null)
                m_traIsOver.gameObject.SetActive(false);

            if (m_uiSpriteRewardsTag1 != null)
                m_uiSpriteRewardsTag1.gameObject.SetActive(false);

            if (m_uiSpriteRewardsTag2 != null)
                m_uiSpriteRewardsTag2.gameObject.SetActive(false);
        }

        public void Setup(RENLABEX.Game.CActivityInfo aActivityInfo, RENLABEX.Game.E_ActivityType eActiveType, int nIndex = -2)
        {
            // A null activity changes nothing, and the previous activity's display stays in place.
            if (aActivityInfo != null)
            {
                // The dragon and dungeon markers are hidden up front; SetActivityResultState
                // switches one back on only for its own result type.
                CommonDesigner.SetObjectVisable(Expdragon, false);
                CommonDesigner.SetObjectVisable(m_personalDungeonTipsRoot, false);

                m_nCurIndex = nIndex;
                ReSetState();
                // Stored before SetActivityRewardsTag runs, because that method reads the activity
                // from this field rather than from the parameter.
                m_aActivity = aActivityInfo;

                // This runs after ReSetState, so tag sprites that the new activity doesn't use
                // stay hidden.
                SetActivityRewardsTag();

                // Without aActiveData nothing more is filled in: the icon and labels keep their
                // previous values, and the state widgets stay hidden from ReSetState.
                if (aActivityInfo.aActiveData != null)
                {

                    SetStarShow(aActivityInfo.aActiveData);
                    // A type 2 activity with ActCanEnter set is shown as Complete. Complete has no
                    // case in SetActivityResultState, so it falls to the default and hides the tag
                    // root. Every other activity uses its configured activity_result cast to the
                    // enum.
                    if (aActivityInfo.aActiveData.activity_type == 2 && aActivityInfo.ActCanEnter)
                    {
                        SetActivityResultState(RENLABEX.Game.E_ActivityResultType.Complete);
                    }
                    else
                    {
                        SetActivityResultState((RENLABEX.Game.E_ActivityResultType)(aActivityInfo.aActiveData.activity_result));
                    }



                    if (m_uiSpriteRewardIcon != null)
                    {
                        SetIcon(m_uiSpriteRewardIcon, aActivityInfo.aActiveData.activity_icon, null);
                    }

                    if (m_uiLabelActivityName != null)
                        m_uiLabelActivityName.text = aActivityInfo.aActiveData.activityName;

                    if (m_uiLabelActivityEnterCount != null)
                    {
                        // An activity_time of -1 means no limit, and the label gets a fixed text
                        // instead of a count.
                        if (aActivityInfo.aActiveData.activity_time == -1)
                            m_uiLabelActivityEnterCount.text = CTools.GetTextByStrID(90100134);// "参与次数不限";
                        else
                        {
                            // When aSysActivityInfo is null, the label keeps its previous text.
                            if (m_iUilogic.MoudlePlay.LogicActivity.aSysActivityInfo != null)
                            {
                                // The shown count is capped at the limit: 2 entries of 3 reads
                                // 2/3, while 5 entries of 3 reads 3/3.
                                if (aActivityInfo.nEnterCount <= aActivityInfo.aActiveData.activity_time)
                                    m_uiLabelActivityEnterCount.text = CTools.GetTextByStrID(90100136)/*参与次数：*/ + aActivityInfo.nEnterCount + "/" + aActivityInfo.aActiveData.activity_time;
                                else
                                    m_uiLabelActivityEnterCount.text = CTools.GetTextByStrID(90100136)/*参与次数：*/ + aActivityInfo.aActiveData.activity_time + "/" + aActivityInfo.aActiveData.activity_time;
                            }
                        }
                    }

                    if (m_uiLabelActivityReward != null)
                    {
                        if (m_iUilogic.MoudlePlay.LogicActivity.aSysActivityInfo != null)
                        {
                            // Zero total vitality clears the label. Otherwise the earned amount is
                            // entries times every_vitality, capped at all_vitality: 3 entries at
                            // 10 with a total of 50 reads 30/50, and 6 entries read 50/50.
                            if (aActivityInfo.aActiveData.all_vitality == 0)
                                m_uiLabelActivityReward.text = string.Empty;
                            else if (aActivityInfo.nEnterCount * aActivityInfo.aActiveData.every_vitality >= aActivityInfo.aActiveData.all_vitality)
                                m_uiLabelActivityReward.text = CTools.GetTextByStrID(90100135)/*阅历值：*/ + aActivityInfo.aActiveData.all_vitality + "/" + aActivityInfo.aActiveData.all_vitality;
                            else
                                m_uiLabelActivityReward.text = CTools.GetTextByStrID(90100135)/*阅历值：*/ + aActivityInfo.nEnterCount * aActivityInfo.aActiveData.every_vitality + "/" + aActivityInfo.aActiveData.all_vitality;
                        }
                    }


                    // A closed activity never shows the button. Type 3 shows its time range from
                    // the jump data, and any other type shows the condition text built by
                    // SetActivityText.
                    if (!aActivityInfo.IsOpen)
                    {
                        
                        if (m_uiButtonActivity != null)
                            m_uiButtonActivity.gameObject.SetActive(false);
                        if (aActivityInfo.aActiveData.activity_type == 3)
                        {
                            if (m_traShowTimeRoot != null)
                                m_traShowTimeRoot.gameObject.SetActive(true);

                            if (m_uiLabelShowTime != null)
                                m_uiLabelShowTime.text = aActivityInfo.ButtonJumpType.TimeRangeStrText;
                        }
                        else
                        {
                            if (m_traNoTermRoot != null)
                                m_traNoTermRoot.gameObject.SetActive(true);

                            if (m_uiLabelNoTerm != null)
                                m_uiLabelNoTerm.text = m_iUilogic.MoudlePlay.LogicActivity.SetActivityText(aActivityInfo.aActiveData);
                        }

                    }
                    else
                    {
                        // For an open activity the button starts hidden, and only the branches
                        // below that allow it turn it back on.
                        if (m_traNoTermRoot != null)
                            m_traNoTermRoot.gameObject.SetActive(false);

                        if (m_uiButtonActivity != null)
                            m_uiButtonActivity.gameObject.SetActive(false);


                        // An expired activity shows only the overtime root; the click flag and the
                        // condition checks are skipped.
                        if (m_iUilogic.GetIsExpired(aActivityInfo.aActiveData))
                        {
                            if (m_traOverTimeRoot != null)
                                m_traOverTimeRoot.gameObject.SetActive(true);
                        }
                        else
                        {
                            // This result is both stored for IsCanClick and used below to choose
                            // between the time range and the button.
                            bool bCanClick = aActivityInfo.VerifyActive();
                            m_bIsCanClick = bCanClick;

                            // World team play entries always show the not-eligible root and never
                            // reach the condition checks.
                            if (eActiveType == RENLABEX.Game.E_ActivityType.E_At_World_Teamplay)
                            {
                                if (m_traNoTermRoot != null)
                                    m_traNoTermRoot.gameObject.SetActive(true);

                                if (m_uiLabelNoTerm != null)
                                {
                                    // A null strOpenValue leaves the label with its earlier text.
                                    if (aActivityInfo.strOpenValue != null)
                                    {
                                        m_uiLabelNoTerm.text = aActivityInfo.strOpenValue;
                                    }
                                }
                            }
                            else if (aActivityInfo.CuttentActivityCondition != null)
                            {

                                // A condition other than None decides between finish, over, time
                                // window and button when jump data exists; without jump data it
                                // shows the condition text instead.
                                if (aActivityInfo.CuttentActivityCondition.nType != RENLABEX.Game.E_Activity_Condition.None)
                                {
                                    if (aActivityInfo.ButtonJumpType != null)
                                    {
                                        if (aActivityInfo.ButtonJumpType.ActivityBtnEvent == RENLABEX.Game.E_ActivityBtnType.NoButton)
                                        {
                                            if (m_uiButtonActivity != null)
                                                m_uiButtonActivity.gameObject.SetActive(false);
                                        }
                                        else
                                        {
                                            // End shows the finish root and returns, which also
                                            // skips the type 2 block below.
                                            if (aActivityInfo.ButtonJumpType.ActivityState == RENLABEX.Game.E_ActivityState.End)
                                            {
                                                if (m_traFinishRoot != null)
                                                    m_traFinishRoot.gameObject.SetActive(true);

                                                return;
                                            }
                                            else if (aActivityInfo.ButtonJumpType.ActivityState == RENLABEX.Game.E_ActivityState.E_Over)
                                            {
                                                // E_Over returns only when the over root exists;
                                                // without it, execution falls through to the type 2
                                                // block.
                                                if (m_traIsOver != null)
                                                {
                                                    m_traIsOver.gameObject.SetActive(true);
                                                    return;
                                                }
                                            }
                                            else if ((aActivityInfo.CuttentActivityCondition.nType == RENLABEX.Game.E_Activity_Condition.CanJoin ||
                                                aActivityInfo.CuttentActivityCondition.nType == RENLABEX.Game.E_Activity_Condition.NeedTask) &&
                                                !bCanClick)
                                            {

                                                // Reached for a CanJoin or NeedTask condition when
                                                // VerifyActive returned false; the time range is
                                                // shown instead of the button.
                                                if (m_traShowTimeRoot != null)
                                                    m_traShowTimeRoot.gameObject.SetActive(true);

                                                if (m_uiLabelShowTime != null)
                                                    m_uiLabelShowTime.text = aActivityInfo.ButtonJumpType.TimeRangeStrText;
                                            }
                                            else
                                            {
                                                // Any other state that has a button shows it.
                                                if (m_uiButtonActivity != null)
                                                    m_uiButtonActivity.gameObject.SetActive(true);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without jump data, the condition's text id is shown. For
                                        // a NeedTask TaskCondition with task data, the {task_name}
                                        // placeholder is replaced by the task's description text.
                                        string strMsg = CTools.GetTextByStrID(aActivityInfo.CuttentActivityCondition.ConditionTextId);
                                        if (aActivityInfo.CuttentActivityCondition.nType == RENLABEX.Game.E_Activity_Condition.NeedTask)
                                        {
                                            RENLABEX.Game.TaskCondition aCondition = aActivityInfo.CuttentActivityCondition as RENLABEX.Game.TaskCondition;
                                            if (aCondition != null && aCondition.TaskData != null)
                                            {

                                                strMsg = strMsg.Replace("{task_name}", aCondition.TaskData.propData.desci18nTxt);
                                            }
                                        }
                                        if (m_traNoTermRoot != null)
                                            m_traNoTermRoot.gameObject.SetActive(true);

                                        if (m_uiLabelNoTerm != null)
                                            m_uiLabelNoTerm.text = strMsg;

                                        if (m_uiButtonActivity != null)
                                            m_uiButtonActivity.gameObject.SetActive(false);
                                    }
                                }
                                else
                                {
                                    // With no condition to meet, the button shows unless the jump
                                    // data asks for no button; with no jump data it stays hidden.
                                    if (m_uiButtonActivity != null && aActivityInfo.ButtonJumpType != null)
                                    {
                                        if (aActivityInfo.ButtonJumpType.ActivityBtnEvent == RENLABEX.Game.E_ActivityBtnType.NoButton)
                                        {
                                            m_uiButtonActivity.gameObject.SetActive(false);
                                        }
                                        else
                                        {
                                            m_uiButtonActivity.gameObject.SetActive(true);
                                        }
                                    }
                                }

                                // Runs after the condition checks and overrides their button
                                // choice for type 2. If the activity can't be entered, the time
                                // range shows and the button hides; if it can be entered, the
                                // button shows and the time range hides.
                                if (aActivityInfo.aActiveData.activity_type == 2)
                                {
                                    if (!aActivityInfo.ActCanEnter)
                                    {
                                        if (m_traShowTimeRoot != null)
                                            m_traShowTimeRoot.gameObject.SetActive(true);

                                        if (m_uiLabelShowTime != null && aActivityInfo.ButtonJumpType != null)
                                            m_uiLabelShowTime.text = aActivityInfo.ButtonJumpType.TimeRangeStrText;
                                        if (m_uiButtonActivity != null)
                                            m_uiButtonActivity.gameObject.SetActive(false);
                                    }
                                    else
                                    {
                                        if (m_traShowTimeRoot != null)
                                            m_traShowTimeRoot.gameObject.SetActive(false);
                                        if (m_uiButtonActivity != null)
                                            m_uiButtonActivity.gameObject.SetActive(true);
                                    }
                                }
                            }
                            else if (aActivityInfo.ButtonJumpType.ActivityState == RENLABEX.Game.E_ActivityState.End)
                            {
                                // Reached when the activity has no condition object; only an ended
                                // state changes the display, by showing the finish root.
                                if (m_traFinishRoot != null)
                                    m_traFinishRoot.gameObject.SetActive(true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 活动标签
        /// </summary>
        private void SetActivityRewardsTag()
        {
            // Reads the activity stored by Setup. Only the first two entries of arrActivityItemTag
            // are shown, and any further ones are ignored.
            if (m_aActivity != null && m_aActivity.aActiveData != null)
            {
                var aArrActivityItemTag = m_aActivity.aActiveData.arrActivityItemTag;

                if (aArrActivityItemTag != null)
                {
                    // Each tag sprite is switched on only when its slot exists in the array, so
                    // with a single tag the second sprite stays hidden from ReSetState.
                    if (aArrActivityItemTag.Length > 0 && m_uiSpriteRewardsTag1 != null)
                    {
                        m_uiSpriteRewardsTag1.gameObject.SetActive(true);
                        SetIcon(m_uiSpriteRewardsTag1, GetRewardsSource(aArrActivityItemTag[0]), null);
                        // The TodayFreeIt picture gets a wider sprite, 92 instead of 54; only the
                        // first tag slot has its width changed.
                        if (aArrActivityItemTag[0] == RENLABEX.Data.ActivityItemTag.TodayFreeIt)
                        {
                            m_uiSpriteRewardsTag1.width = 92;
                        }
                        else
                        {
                            m_uiSpriteRewardsTag1.width = 54;
                        }
                    }

                    if (aArrActivityItemTag.Length > 1 && m_uiSpriteRewardsTag2 != null)
                    {
                        m_uiSpriteRewardsTag2.gameObject.SetActive(true);
                        SetIcon(m_uiSpriteRewardsTag2, GetRewardsSource(aArrActivityItemTag[1]), null);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a tag to the string id of its picture; New and any tag not listed return 0.
        /// </summary>
        private int GetRewardsSource(RENLABEX.Data.ActivityItemTag eActivityTag)
        {
            int nPicStrId = 0;
            switch (eActivityTag)
            {
                case RENLABEX.Data.ActivityItemTag.MannaLv87:
                    nPicStrId = 91203183;
                    break;
                case RENLABEX.Data.ActivityItemTag.MannaLv86:
                    nPicStrId = 91203186;
                    break;
                case RENLABEX.Data.ActivityItemTag.MannaLv84:
                    nPicStrId = 91203190;
                    break;
                case RENLABEX.Data.ActivityItemTag.MannaLv83:
                    nPicStrId = 91203191;
                    break;
                case RENLABEX.Data.ActivityItemTag.MannaLv88:
                    nPicStrId = 91203184;
                    break;
                case RENLABEX.Data.ActivityItemTag.MannaLv85:
                    nPicStrId = 91203185;
                    break;
                case RENLABEX.Data.ActivityItemTag.ProsperityLv88:
                    nPicStrId = 91203182;
                    break;
                case RENLABEX.Data.ActivityItemTag.New:
                    break;
                case RENLABEX.Data.ActivityItemTag.ProsperityLv87:
                    nPicStrId = 91203181;
                    break;
                case RENLABEX.Data.ActivityItemTag.DoubleProFuRong:
                    nPicStrId = 91203396;
                    break;
                case RENLABEX.Data.ActivityItemTag.DoubleProFuHun:
                    nPicStrId = 91203394;
                    break;
                case RENLABEX.Data.ActivityItemTag.DoubleProFuWei:
                    nPicStrId = 91203395;
                    break;
                case RENLABEX.Data.ActivityItemTag.TodayFreeIt:
                    nPicStrId = 91203768;
                    break;
            }

            return nPicStrId;
        }

        /// <summary>
        /// The click is ignored for an ended activity. Otherwise, when a linked task can be
        /// started, that task runs and the activity UI closes without raising EventOnClickGo; in
        /// all other cases EventOnClickGo is raised.
        /// </summary>
        private void OnClickGo(GameObject go)
        {
            if (m_aActivity.ButtonJumpType != null)
            {
                if (m_aActivity.ButtonJumpType.ActivityState == RENLABEX.Game.E_ActivityState.End)
                {
                    return;
                }
            }

            // A value of -1 means no linked task.
            if (m_aActivity.aActiveData.join_close_jump != -1)
            {
                var aTaskInfo = m_iUilogic.MoudlePlay.LogicTask.GetTaskInfoById(m_aActivity.aActiveData.join_close_jump);
                if (aTaskInfo != null)
                {
                    // Only Enable or Incomplete tasks divert the click; a task in any other
                    // status, or a missing one, falls through to EventOnClickGo.
                    if (aTaskInfo.eStatus == RENLABEX.Game.E_TaskStatus.Enable || aTaskInfo.eStatus == RENLABEX.Game.E_TaskStatus.Incomplete)
                    {
                        m_iUilogic.MoudlePlay.LogicTask.DoTask(aTaskInfo);
                        // The activity UI closes after the task starts, and the return keeps
                        // EventOnClickGo from also firing.
                        m_iUilogic.Close();
                        return;
                    }
                }
            }
            if (EventOnClickGo != null)
            {
                EventOnClickGo(m_aActivity);
            }
        }
        /// <summary>
        /// 设置活动结果状态
        /// </summary>
        /// <param name="type"></param>
        private void SetActivityResultState(RENLABEX.Game.E_ActivityResultType type)
        {
            // The root is hidden and then shown again, so after this call it stays visible only
            // for the four result types that fill tips_bg and tips_des.
            SetActibityDefaultState();

            if (m_traActivityRoot != null)
                m_traActivityRoot.gameObject.SetActive(true);

            // Both special markers are hidden first, so only the one matching the current type can
            // end up visible.
            CommonDesigner.SetObjectVisable(Expdragon, false);
            CommonDesigner.SetObjectVisable(m_personalDungeonTipsRoot, false);

            switch (type)
            {
                //未通关        
                case RENLABEX.Game.E_ActivityResultType.UnPass:
                    // Each of the four star result types pairs a background picture id with a text
                    // id for tips_des.
                    SetIcon(tips_bg, 91203754);
                    if (tips_des != null)
                        tips_des.text = CTools.GetTextByStrID(90099258);//"未通关"
                    break;

                //通关小于三星
                case RENLABEX.Game.E_ActivityResultType.Lessthreestars:
                    SetIcon(tips_bg, 91203755);
                    if (tips_des != null)
                        tips_des.text = CTools.GetTextByStrID(90099255);//"可提升";
                    break;

                //通关三星
                case RENLABEX.Game.E_ActivityResultType.ThreeStars:
                    SetIcon(tips_bg, 91203752);
                    if (tips_des != null)
                        tips_des.text = CTools.GetTextByStrID(90099256);//"已三星";
                    break;

                //通关没有三星
                case RENLABEX.Game.E_ActivityResultType.NoThreeStars:
                    SetIcon(tips_bg, 91203753);
                    if (tips_des != null)
                        tips_des.text = CTools.GetTextByStrID(90099257);// "可通关";
                    break;

                //完成一条龙
                case RENLABEX.Game.E_ActivityResultType.CompleteDragon:
                    // The dragon and dungeon types replace the normal tag with their own widget by
                    // hiding the tag root.
                    if (m_traActivityRoot != null)
                        m_traActivityRoot.gameObject.SetActive(false);
                    CommonDesigner.SetObjectVisable(Expdragon, true);
                    break;

                //寻龙秘穴
                case RENLABEX.Game.E_ActivityResultType.PersonalDungeon:
                    if (m_traActivityRoot != null)
                        m_traActivityRoot.gameObject.SetActive(false);
                    CommonDesigner.SetObjectVisable(m_personalDungeonTipsRoot, true);
                    break;

                // Any other value, including Complete, shows no tag.
                default:
                    if (m_traActivityRoot != null)
                        m_traActivityRoot.gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// 设置活动标签默认状态
        /// </summary>
        private void SetActibityDefaultState()
        {
            // Called from Init and at the start of every SetActivityResultState.
            if (m_traActivityRoot != null)
                m_traActivityRoot.gameObject.SetActive(false);
        }

        /// <summary>
        /// 打开活动详细
        /// </summary>
        /// <param name="go"></param>
        private void OpenActiveDetail(GameObject go)
        {
            // Does nothing when no listener is assigned.
            if (EventOnOpenDetail != null)
                EventOnOpenDetail(this);
        }

        public override void Release()
        {
            if (m_traActivityCollider != null)
            {
                // Only the collider's click handler and EventOnOpenDetail are cleared here; the
                // stored activity and EventOnClickGo stay assigned.
                UIEventListener.Get(m_traActivityCollider.gameObject).onClick = null;
            }
            m_nCurIndex = -1;
            EventOnOpenDetail = null;
            base.Release();
        }
        /// <summary>
        /// 设置星级显示
        /// </summary>
        /// <param name="aActiveData"></param>
        private void SetStarShow(RENLABEX.Data.ActiveBaseData aActiveData)
        {
            if (m_uiStarTable != null && m_uiStars != null)
            {
                // Shows the first star entries and hides the rest: with star 2 and three objects,
                // two are shown; zero or less hides all, and a value above the list size shows
                // all.
                var nCount = aActiveData.star;
                for (int i = 0; i < m_uiStars.Count; i++)
                {
                    CommonDesigner.SetObjectVisable(m_uiStars[i], i < nCount);
                }

                // Lays out the table again so the visible stars close up after their visibility
                // changes.
                m_uiStarTable.Reposition();
            }
        }

    }
}
