/*
 * Holds serializable groups of widget references (UpGradeInfo, MoneyInfo, DegreeRaisingInfo) and
 * the UISecondJobItemPanel list entry. The groups are plain inspector containers with no
 * behaviour. The panel's Init must run first, because it caches the UISecondJobLogic that InitData
 * and the click handler depend on. InitData stores the job info and its template, fills the icon,
 * name and order labels, picks a level text from nState, and routes clicks to OnClickJob. A click
 * on an owned entry writes the shared CurrentShowSecondJob on the logic, shows this entry's
 * selection marker and raises OnChangeSecondJob.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using System;
    /// <summary>
    /// Plain container of upgrade widgets; m_UpGradeMoney starts as an empty list rather than null.
    /// </summary>
    [System.Serializable]
    public class UpGradeInfo
    {
        [Header("今日使用次数")]
        public UILabel m_TodayTime;
        [Header("增加的经验值")]
        public UILabel m_IncreasedExp;
        [Header("历练书列表挂点")]
        public UITable m_ExpBookTable;
        [Header("升级显示的Obj")]
        public GameObject m_UpLevelObj;
        [Header("升阶显示的Obj")]
        public GameObject m_UpGradeObj;
        [Header("玩法列表挂点")]
        public UITable m_PlayingTable;
        [Header("普通升级货币数据")]
        public System.Collections.Generic.List<MoneyInfo> m_UpGradeMoney = new System.Collections.Generic.List<MoneyInfo>();
    }
    /// <summary>
    /// 描述货币信息
    /// </summary>
    [System.Serializable]
    public class MoneyInfo
    {
        [Header("货币图标")]
        public UISprite m_MoneyIcon;
        [Header("货币名称")]
        public UILabel m_MoneyName;
        [Header("货币数量")]
        public UILabel m_MoneyNum;
        [Header("货币碰撞")]
        public UnityEngine.GameObject m_objCollider;
    }
    /// <summary>
    /// 进阶修行信息
    /// </summary>
    [System.Serializable]
    public class DegreeRaisingInfo
    {
        [Header("进阶物品列表挂点")]
        public UITable m_ItemTable;
        [Header("副职业阶数")]
        public UILabel m_JobOrder;
        [Header("副职业级数")]
        public UILabel m_JobLevel;
        [Header("成功率")]
        public UILabel m_SucceedProbability;
        [Header("失败返还的货币Icon")]
        public UISprite m_FailBackIcon;
        [Header("失败返还的货币名称")]
        public UILabel m_FailBackName;
        [Header("失败返还的货币数量")]
        public UILabel m_FailBackNum;

    }
    /// <summary>
    /// One entry in the job list, driven by UISecondJobLogic; InitData must follow Init.
    /// </summary>
    public class UISecondJobItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("副职业Icon")]
        private UISprite m_JobIcon;
        [SerializeField]
        [Header("副职业名称")]
        private UILabel m_JobName;
        [SerializeField]
        [Header("副职业等级")]
        private UILabel m_JobLevel;
        [SerializeField]
        [Header("副职业阶数")]
        private UILabel m_JobOrder;
        [SerializeField]
        [Header("点击的物体")]
        private GameObject m_ClickObj;
        [SerializeField]
        [Header("选中Obj")]
        private GameObject m_SelectObj;
        /// <summary>
        /// Set by InitData and read later by SetLevelDesc and OnClickJob.
        /// </summary>
        public RENLABEX.Game.CInterestInfo InterestInfo;
        private UISecondJobLogic SecondeLogic;

        private RENLABEX.Data.InterestData templateData;
        public override void Init()
        {
            // The as-cast yields null when UiLogic is another type, and InitData and OnClickJob
            // use this reference afterwards.
            SecondeLogic = UiLogic as UISecondJobLogic;

            base.Init();
        }
        public override void ShowFinished()
        {
            base.ShowFinished();
        }
        public override void Release()
        {
            base.Release();
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="vInterest">副职业的数据</param>
        public void InitData(RENLABEX.Game.CInterestInfo vInterest)
        {
            if (vInterest == null)
            {
                // A null argument leaves the previous info, labels and click handler as they were.
                return;
            }
            InterestInfo = vInterest;
            templateData = InterestInfo.TemplateData;
            // InterestInfo is already replaced at this point, so a missing template leaves the new
            // info paired with the old labels and no click registration.
            if (templateData == null)
            {
                return;
            }
            SetIcon(m_JobIcon, templateData.icon, null);
            m_JobName.text = templateData.name;
            // Shown here first; SetLevelDesc hides it again for not-yet-owned entries, so this
            // must come before that call.
            CommonDesigner.SetObjectVisable(m_JobOrder.gameObject, true);
            m_JobOrder.text = SecondeLogic.MatchTxt(InterestInfo.nUpgrade).Txt;
            // The selection marker starts hidden; SetSelectCurrent or a click shows it.
            CommonDesigner.SetObjectVisable(m_SelectObj, false); 
            SetLevelDesc();
             
            ToolsForUI.AddClickEvent(m_ClickObj, OnClickJob);

        }
        /// <summary>
        /// 设置被选中的状态
        /// </summary>
        /// <param name="bShow"></param>
        public void SetSelectCurrent(bool bShow)
        {
            CommonDesigner.SetObjectVisable(m_SelectObj, bShow);
        }
        /// <summary>
        /// 设置等级说明
        /// </summary>
        private void SetLevelDesc()
        {
            // Stays empty when no branch yields text, and then the level label keeps its previous
            // text.
            string SetName = string.Empty;
            // Conditions are tested in order (player level, prerequisite job, task), and each one
            // that applies overwrites SetName, so the last configured one wins. For example, a
            // template with open_level_pre 30 and a task prerequisite shows only the task text.
            if (InterestInfo.nState == 0)//未拥有
            {
                CommonDesigner.SetObjectVisable(m_JobOrder.gameObject, false);
                RENLABEX.Data.TxtData txt = null;
                //玩家等级
                if (templateData.open_level_pre != 0)
                {
                    RENLABEX.Data.TxtData.Dict.TryGetValue(90090266, out txt);
                    SetName = string.Format(txt.Txt, templateData.open_level_pre);
                }
                //判断前置副职业
                if (templateData.ltOpen_interest_pre != null && templateData.ltOpen_interest_pre.Count > 0)
                {
                    RENLABEX.Data.InterestData InterestData = null;
                    // Only the first entry of the prerequisite job list is shown, together with
                    // its nValue.
                    RENLABEX.Data.InterestData.Dict.TryGetValue(templateData.ltOpen_interest_pre[0].nID, out InterestData);
                    RENLABEX.Data.TxtData.Dict.TryGetValue(90090267, out txt);
                    SetName = string.Format(txt.Txt, InterestData.name, templateData.ltOpen_interest_pre[0].nValue.ToString());
                }
                //任务
                if (templateData.ltOpen_task_pre != null && templateData.ltOpen_task_pre.Count > 0)
                {
                    RENLABEX.Data.TaskTemplate TaskData2 = null;
                    RENLABEX.Data.TaskTemplate.Dict.TryGetValue(templateData.ltOpen_task_pre[0].nID, out TaskData2);
                    // If the task template is missing, the text from an earlier condition stays.
                    if (TaskData2 != null)
                    {
                        RENLABEX.Data.TxtData.Dict.TryGetValue(90090314, out txt);
                        SetName = string.Format(txt.Txt, TaskData2.propData.namei18nTxt, templateData.ltOpen_task_pre[0].nValue.ToString());
                    }
                }
            }
            else if (InterestInfo.nState == 1)//已学习未进阶
            {
                RENLABEX.Data.TxtData tdata = null;
                RENLABEX.Data.TxtData.Dict.TryGetValue(90094412, out tdata);
                if (tdata != null)
                {
                    // The current nLevel is formatted into the learned-but-not-advanced text.
                    SetName = string.Format(tdata.Txt, InterestInfo.nLevel.ToString());
                }
            }
            else if (InterestInfo.nState == 2)//已进阶
            {
                RENLABEX.Data.TxtData tdata;
                // The TryGetValue result guards here, where the state 1 branch checks for null
                // instead; both skip formatting when the entry is absent.
                if (RENLABEX.Data.TxtData.Dict.TryGetValue(90094413, out tdata))
                {
                    SetName = string.Format(tdata.Txt, InterestInfo.nLevel.ToString());
                }
            }
            else if (InterestInfo.nState == 10)//还未开放
            {
                SetName = CommonLogicDesigner.ShowPromptMessage(90094749);
            }
            // Any state outside 0, 1, 2 and 10, for example 3, reaches this point with empty text
            // and leaves the label unchanged.
            if (!string.IsNullOrEmpty(SetName))
            {
                m_JobLevel.text = SetName;
            }

        }
        /// <summary>
        /// 点击副职业按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickJob(GameObject go)
        {
            // A not-yet-owned entry only shows a notice with its template name and leaves the
            // current selection unchanged.
            if (InterestInfo.nState == 0)
            {
                RENLABEX.Data.TxtData txt = null;
                if (RENLABEX.Data.TxtData.Dict.TryGetValue(90094423,out txt))
                {
                    SecondeLogic.MoudlePlay.ShowNotice(string.Format(txt.Txt, templateData.name), 0);
                }

                return;
            }
            // Selection is compared by template iId, so clicking the job already shown does
            // nothing. This requires CurrentShowSecondJob and its TemplateData to be set.
            if (SecondeLogic.CurrentShowSecondJob.TemplateData.iId == InterestInfo.TemplateData.iId )
            {
                return;
            }
            // The logic's current job changes before the marker check. Without m_SelectObj, the
            // selection still moves but OnChangeSecondJob is not raised.
            SecondeLogic.CurrentShowSecondJob = InterestInfo;
            if (m_SelectObj != null)
            {
                CommonDesigner.SetObjectVisable(m_SelectObj, true);
                if (SecondeLogic.OnChangeSecondJob != null)
                {
                    SecondeLogic.OnChangeSecondJob();
                }
            }
        }
    }
}
