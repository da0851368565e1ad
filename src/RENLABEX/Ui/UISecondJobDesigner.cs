/*
 * Runs a secondary-job window built on NGUI. A left-hand list holds one entry per item in the
 * logic object's InterestInfoList. A right-hand panel shows the selected job's icon, name, tier,
 * level text and experience bar, plus either level-up costs (experience books and currencies) or
 * tier-raising materials, depending on the job's state. Init caches the logic object and two
 * prompt strings, ShowFinished builds the panels and subscribes to logic and player-module events,
 * and Release clears every item list and removes those subscriptions. The event handlers reuse
 * SelectJobPanel and SelectBookPanel to refresh after a job change, book use, level-up or tier
 * result, and a one-second cooldown advanced in Update throttles book use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor()]
    public class UISecondJobDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("副职业列表挂点")]
        UITable m_JobListTable;
        [SerializeField, Header("升级方式显示文本")]
        UILabel m_JobUpTypeLabel;
        [SerializeField, Header("副职业Icon")]
        UISprite m_JobIcon;
        [SerializeField, Header("副职业名称")]
        UILabel m_JobName;
        [SerializeField, Header("副职业等级")]
        UILabel m_JobLevel;
        [SerializeField, Header("副职业阶数")]
        UILabel m_JobOrder;
        [SerializeField, Header("副职业经验进度条")]
        UIProgressBar m_JobLevelProgress;
        [SerializeField, Header("副职业等级百分比")]
        UILabel m_JobLevelPercent;
        [SerializeField, Header("当前等级的玩法挂点")]
        UITable m_CurLevelPlayingTable;
        [SerializeField, Header("副职业描述")]
        UILabel m_JobDesc;
        [SerializeField, Header("副职业rp描述")]
        UILabel m_JobRpDesc;
        [SerializeField, Header("属性列表挂点")]
        UITable m_PropertiesTable;
        [SerializeField, Header("玩法列表挂点")]
        UITable m_PlayingTable;
        [SerializeField, Header("基本信息单选按钮")]
        UIToggle m_BaseInfoToggle;
        [SerializeField, Header("升级单选按钮")]
        UIToggle m_UpToggle;
        [SerializeField, Header("基本信息Obj")]
        GameObject m_BaseInfoObj;
        [SerializeField, Header("升级信息Obj")]
        GameObject m_UpObj;
        [SerializeField, Header("升级UI变量")]
        UpGradeInfo m_UpGradeUI;
        [SerializeField, Header("升阶UI变量")]
        DegreeRaisingInfo m_DegreeRaisingUI;
        [SerializeField, Header("使用历练书的按钮图片")]
        RenlabexUISprite m_UserExpBtnSprite;
        [SerializeField, Header("秘术玩法的滚动条")]
        UIScrollView m_PlayingScroll;
        [SerializeField, Header("升级特效Obj")]
        GameObject m_LevelEffectObj;
        [SerializeField, Header("升阶特效Obj")]
        GameObject m_UpgradeEffectObj;


        /// <summary>
        /// Fixed limit used only as the second number in the "today's uses" text built by
        /// InitUpLevelPrice.
        /// </summary>
        int UseBookMaxCount = 20;
        /// <summary>
        /// Cooldown flag: OnUseExperienceBook clears it after sending a request and returns early
        /// while it is false. Update sets it back once UseExpBookCd reaches one second.
        /// </summary>
        bool BUseExpBood = true;
        /// <summary>
        /// Filled once in Init. ShowLevelInfo picks between this and StrUpgradeMsg for the up-type
        /// label.
        /// </summary>
        string StrLevelMsg = string.Empty;
        string StrUpgradeMsg = string.Empty;
        UISecondJobLogic SecondJobLogic;
        /// <summary>
        /// Spawned item panels, one list per table. Each list is filled by ToolsForUI.AddPanelList
        /// and emptied by ToolsForUI.ClearPanelList with its matching release callback.
        /// </summary>
        List<UISecondJobItemPanel> SecondJobList;
        List<UIPropertyItemPanel> PropertyList;
        List<UIExperienceBookItemPanel> BookList;
        List<UIDegreeRaisingItemPanel> DegreeRaisingList;
        List<UIPlayingMethodItemPanel> PlayingMethodList;
        List<UIPlayingMethodItemPanel> CurPlayingMethodList;
        /// <summary>
        /// Entry of the left list that is currently highlighted. It is set to the first entry when
        /// the list is built and found again by template id in ChangeSecondJob. The refresh
        /// handlers call InitData on it.
        /// </summary>
        UISecondJobItemPanel SelectJobPanel = null;
        /// <summary>
        /// Book chosen through ChangeExpBook. Null means no book is chosen, which
        /// OnUseExperienceBook reports with a notice instead of sending a request.
        /// </summary>
        UIExperienceBookItemPanel SelectBookPanel = null;
        float UseExpBookCd = 0f;

        public override void Init()
        {
            // Every later method reads SecondJobLogic without a check, so UiLogic must be a
            // UISecondJobLogic before ShowFinished runs.
            SecondJobLogic = this.UiLogic as UISecondJobLogic;
             // Prompt texts are looked up once here rather than on every refresh.
             StrLevelMsg  = CommonLogicDesigner.ShowPromptMessage(90094682);
             StrUpgradeMsg = CommonLogicDesigner.ShowPromptMessage(90094683);

            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // The panels are rebuilt each time the window finishes showing. InitUI clears any
            // panels left from a previous show first.
            InitUI();
        }

        public override void Release()
        {
            // Panels are released and the view is reset to the upgrade tab before the handlers
            // added in InitEvents are removed, so the next show starts on the upgrade tab.
            ClearPanels();
            ShowUpInfo();
            SecondJobLogic.OnChangeSecondJob -= new UISecondJobLogic.OnChangeSecondJobHandler(ChangeSecondJob);
            SecondJobLogic.OnUpGradeResult -= new UISecondJobLogic.OnUpGradeResultHandler(OnUpgradeResult);
            SecondJobLogic.OnChangeExpBook -= new UISecondJobLogic.OnChangeExpBookHandler(ChangeExpBook);
            SecondJobLogic.MoudlePlay.EventCoinNumChanged -= UpdateMoney;
            SecondJobLogic.MoudlePlay.AddNewSecondJob -= ActiveNewSecondJob;
            SelectJobPanel = null;
            SelectBookPanel = null;

            base.Release();
        }

        /// <summary>
        /// Order matters here. InitLeftSecondJobList sets CurrentShowSecondJob to the first list
        /// entry, and InitRightUpInfo then reads that job. Running the right panel first would show
        /// the previous job or nothing.
        /// </summary>
        void InitUI()
        {
            ClearPanels();
            InitEvents();
            InitLeftSecondJobList();
            InitRightUpInfo();
        }

        void InitLeftSecondJobList()
        {
            if (m_JobListTable != null && SecondJobLogic.InterestInfoList != null)
            {
                // Called by AddPanelList once per index. For index 0 it also makes that job
                // current, updates the up-type label, calls SetCurLevelJob and records the panel
                // as selected. The highlight is applied after InitData has filled the panel.
                DelegateNGUIDesignerUpdatePanel<UISecondJobItemPanel> OntherPanelInit = (UISecondJobItemPanel vPanel, int nIndex) =>
                {
                    if (vPanel != null)
                    {
                        vPanel.UiLogic = UiLogic;
                        vPanel.Init();
                        if (nIndex == 0)
                        {
                            SecondJobLogic.CurrentShowSecondJob = SecondJobLogic.InterestInfoList[nIndex];
                            ShowLevelInfo();
                            SecondJobLogic.SetCurLevelJob();
                            SelectJobPanel = vPanel;
                        }
                        vPanel.InitData(SecondJobLogic.InterestInfoList[nIndex]);

                        if (nIndex == 0)
                        {
                            vPanel.SetSelectCurrent(true);
                        }
                    }
                };
                // One panel is spawned per InterestInfoList entry. An empty list spawns none and
                // leaves CurrentShowSecondJob untouched, and InitRightUpInfo then returns early if
                // that is still null.
                ToolsForUI.AddPanelList(ref SecondJobList, this.UiLogic, SecondJobLogic.InterestInfoList.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_SecondJobMainWindow/SecondJobMainWindow_secondjoblistModel.prefab"
                    , this.m_JobListTable.transform, OntherPanelInit);
                m_JobListTable.Reposition();
                // The toggles are set so the upgrade tab appears selected, matching the visible
                // upgrade panel.
                m_BaseInfoToggle.value = false;
                m_UpToggle.value = true;

            }
        }

        /// <summary>
        /// Any up type other than eUpType_Level gets the upgrade message.
        /// </summary>
        void ShowLevelInfo()
        {
            if (SecondJobLogic.JudgeUpType() == EUpType.eUpType_Level)
            {
                m_JobUpTypeLabel.text = StrLevelMsg;
            }
            else
            {
                m_JobUpTypeLabel.text = StrUpgradeMsg;
            }
        }

        void InitRightUpInfo()
        {
            // Without a current job or its template nothing on the right side is refreshed.
            if (SecondJobLogic.CurrentShowSecondJob == null || SecondJobLogic.CurrentShowSecondJob.TemplateData == null)
            {
                return;
            }

            SetIcon(m_JobIcon, SecondJobLogic.CurrentShowSecondJob.TemplateData.icon);
            m_JobName.text = SecondJobLogic.CurrentShowSecondJob.TemplateData.name;
            // The tier label is the text MatchTxt returns for the job's current nUpgrade value.
            m_JobOrder.text = SecondJobLogic.MatchTxt(SecondJobLogic.CurrentShowSecondJob.nUpgrade).Txt;
            string StrMsg = string.Empty;
            // UpgradeState shows the tier-raising group and builds its material list, and
            // LevelUpState shows the level-up group with books and costs. NotLearned sets only a
            // prompt. Any other state leaves StrMsg empty.
            if (SecondJobLogic.CurrentShowSecondJob.nState == (int)ESecondJobState.UpgradeState)
            {
                TxtData tData = null;
                AData<TxtData>.Dict.TryGetValue(90094413, out tData);
                CommonDesigner.SetObjectVisable(m_UpGradeUI.m_UpGradeObj, true);
                CommonDesigner.SetObjectVisable(m_UpGradeUI.m_UpLevelObj, false);
                InitUpGradePrice();
                if (tData != null)
                {
                    // The looked-up text template receives the current level as its first
                    // placeholder.
                    StrMsg = string.Format(tData.Txt, SecondJobLogic.CurrentShowSecondJob.nLevel.ToString());
                }
            }
            else if (SecondJobLogic.CurrentShowSecondJob.nState == (int)ESecondJobState.LevelUpState)
            {
                TxtData tData = null;
                AData<TxtData>.Dict.TryGetValue(90094412, out tData);
                CommonDesigner.SetObjectVisable(m_UpGradeUI.m_UpGradeObj, false);
                CommonDesigner.SetObjectVisable(m_UpGradeUI.m_UpLevelObj, true);
                InitUpLevelPrice();
                StrMsg = string.Format(tData.Txt, SecondJobLogic.CurrentShowSecondJob.nLevel.ToString());
            }
            else if (SecondJobLogic.CurrentShowSecondJob.nState == (int)ESecondJobState.NotLearned)
            {
                StrMsg = CommonLogicDesigner.ShowPromptMessage(90094749);
            }
            // An empty message leaves m_JobLevel showing whatever it showed before.
            if (!string.IsNullOrEmpty(StrMsg))
            {
                m_JobLevel.text = StrMsg;
            }
            // The bar is the ratio of current to required experience. For example, nCurExp 150 of
            // exp 200 gives 0.75 and "75%". 250 of 200 gives 1.25, and the label is capped at
            // "100%". The cast truncates, so 0.999 shows "99%".
            float value = (float)SecondJobLogic.CurrentShowSecondJob.nCurExp / (float)SecondJobLogic.CurrentLevelJob.exp;
            m_JobLevelProgress.value = value;
            if (value < 1)
            {
                m_JobLevelPercent.text = ((int)(value * 100)).ToString() + "%";
            }
            else
            {
                m_JobLevelPercent.text = "100%";
            }

            // The current-level playing methods are released and rebuilt on every refresh, so
            // switching jobs does not stack old entries.
            ToolsForUI.ClearPanelList(ref CurPlayingMethodList, UiLogic, OnReleasePlayingMethod);
            InitPlayingMethodList(m_CurLevelPlayingTable, SecondJobLogic.CurLevelPlayingMethodList, ref CurPlayingMethodList);
        }

        /// <summary>
        /// Fills the base-info tab. OnClickBaseInfoToggle calls GetBaseInfo first, and this method
        /// then reads the logic object's property and playing-method lists. A null rpdes keeps the
        /// previous rp text.
        /// </summary>
        void InitBaseInfo()
        {
            m_JobDesc.text = CTools.GetTextByTxtData(SecondJobLogic.CurrentShowSecondJob.TemplateData.des);
            if (SecondJobLogic.CurrentShowSecondJob.TemplateData.rpdes != null)
            {
                m_JobRpDesc.text = CTools.GetTextByTxtData(SecondJobLogic.CurrentShowSecondJob.TemplateData.rpdes);
            }
            int count = SecondJobLogic.CurJobPropertiesCount.Length;
            // Property panels are rebuilt: one per CurJobPropertiesCount entry, each given its
            // value and its index.
            ToolsForUI.ClearPanelList(ref PropertyList, UiLogic, OnReleaseProperty);
            if (m_PropertiesTable != null && SecondJobLogic.CurJobPropertiesCount.Length > 0)
            {
                DelegateNGUIDesignerUpdatePanel<UIPropertyItemPanel> OntherPanelInit = (UIPropertyItemPanel vPanel, int nIndex) =>
                {
                    if (vPanel != null)
                    {
                        vPanel.UiLogic = UiLogic;
                        vPanel.Init();
                        vPanel.InitData(SecondJobLogic.CurJobPropertiesCount[nIndex],nIndex);
                    }
                };
                ToolsForUI.AddPanelList(ref PropertyList, UiLogic, SecondJobLogic.CurJobPropertiesCount.Length,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_SecondJobMainWindow/SecondJobMainWindow_propertyModel.prefab"
                    , this.m_PropertiesTable.transform, OntherPanelInit);
                m_PropertiesTable.Reposition();
            }
            ToolsForUI.ClearPanelList(ref PlayingMethodList, UiLogic, OnReleasePlayingMethod);
            InitPlayingMethodList(m_PlayingTable, SecondJobLogic.PlayingMethodList, ref PlayingMethodList);
            // The scroll view is reset so the rebuilt playing-method list starts at its top.
            if (m_PlayingScroll != null)
            {
                m_PlayingScroll.ResetPosition();
            }
        }

        /// <summary>
        /// Shared by the current-level table and the base-info table. vPanels is passed by ref so
        /// AddPanelList can fill the caller's list field. Nothing is spawned when the table is
        /// missing or vList is empty.
        /// </summary>
        void InitPlayingMethodList(UITable vTable, List<PlayingMethodData> vList, ref List<UIPlayingMethodItemPanel> vPanels)
        {
            if (vTable != null && vList.Count > 0)
            {
                DelegateNGUIDesignerUpdatePanel<UIPlayingMethodItemPanel> OntherPanelInit = (UIPlayingMethodItemPanel vPanel, int nIndex) =>
                {
                    if (vPanel != null)
                    {
                        vPanel.UiLogic = UiLogic;
                        vPanel.Init();
                        vPanel.InitData(vList[nIndex],nIndex);
                    }
                };
                ToolsForUI.AddPanelList(ref vPanels, UiLogic, vList.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_SecondJobMainWindow/SecondJobMainWindow_playingmathodModel.prefab"
                    , vTable.transform, OntherPanelInit);
                vTable.Reposition();
            }
        }
        /// <summary>
        /// Fills the level-up group. Remaining uses of zero or less are wrapped in the NGUI colour
        /// tag [c03617]...[-]. For example, 5 remaining reads as 5 of 20, while 0 is shown coloured
        /// and the use button sprite is greyed.
        /// </summary>
        void InitUpLevelPrice()
        {
            TxtData tData = null;
            if (AData<TxtData>.Dict.TryGetValue(90094414, out tData))
            {
                string StrTimes = SecondJobLogic.CurrentShowSecondJob.UseBookCount > 0 ? SecondJobLogic.CurrentShowSecondJob.UseBookCount.ToString() : "[c03617]" + SecondJobLogic.CurrentShowSecondJob.UseBookCount + "[-]";
                m_UpGradeUI.m_TodayTime.text = string.Format(tData.Txt, StrTimes, UseBookMaxCount.ToString());
                if (m_UserExpBtnSprite != null)
                {
                    if (SecondJobLogic.CurrentShowSecondJob.UseBookCount > 0)
                    {
                        m_UserExpBtnSprite.gray = false;
                    }
                    else
                    {
                        m_UserExpBtnSprite.gray = true;
                    }
                }
            }


            // One book panel is spawned per entry in the template's ExperienceBookIds, placed
            // under m_ExpBookTable.
            if (m_PropertiesTable != null && SecondJobLogic.CurrentShowSecondJob.TemplateData.ExperienceBookIds.Length > 0)
            {
                DelegateNGUIDesignerUpdatePanel<UIExperienceBookItemPanel> OntherPanelInit = (UIExperienceBookItemPanel vPanel, int nIndex) =>
                {
                    if (vPanel != null)
                    {
                        vPanel.UiLogic = UiLogic;
                        vPanel.Init();
                        vPanel.InitData(SecondJobLogic.CurrentShowSecondJob.TemplateData.ExperienceBookIds[nIndex]);
                    }
                };
                ToolsForUI.AddPanelList(ref BookList, this.UiLogic, SecondJobLogic.CurrentShowSecondJob.TemplateData.ExperienceBookIds.Length,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_SecondJobMainWindow/SecondJobMainWindow_bookModel.prefab"
                    , this.m_UpGradeUI.m_ExpBookTable.transform, OntherPanelInit);
                m_UpGradeUI.m_ExpBookTable.Reposition();

             

                // The text for experience gained per use is formatted with the template's
                // ExpPerTime.
                if (AData<TxtData>.Dict.TryGetValue(90094415, out tData))
                {
                    m_UpGradeUI.m_IncreasedExp.text = string.Format(tData.Txt, SecondJobLogic.CurrentShowSecondJob.TemplateData.ExpPerTime.ToString());
                }

                // Walks the cost slots that exist in the UI. A slot with no matching CostPerTime
                // entry is skipped and keeps its previous content.
                for (int i = 0; i < m_UpGradeUI.m_UpGradeMoney.Count; i++)
                {
                    if (SecondJobLogic.CurrentShowSecondJob.TemplateData.CostPerTime.Count <= i)
                    {
                        continue;
                    }

                    ItemBaseData vItemData = null;
                    if (AData<ItemBaseData>.Dict.TryGetValue(SecondJobLogic.CurrentShowSecondJob.TemplateData.CostPerTime[i].nID, out vItemData))
                    {
                        // Item ids other than the three handled below leave the shown amount at 0.
                        int nMyMoney = 0;
                        switch (vItemData.iId)
                        {
                            case 50000001: //银币
                                nMyMoney = SecondJobLogic.MoudlePlay.RoleInfo.Silver;
                                break;
                            case 50000008://贡献值
                                nMyMoney = SecondJobLogic.MoudlePlay.RoleInfo.Contribution;
                                break;
                            case 50000020://职业经验
                                nMyMoney = SecondJobLogic.MoudlePlay.RoleInfo.Experience;
                                break;
                            default:
                                break;
                        }
                        if (m_UpGradeUI.m_UpGradeMoney[i].m_MoneyIcon != null)
                        {
                            SetIcon(m_UpGradeUI.m_UpGradeMoney[i].m_MoneyIcon, vItemData.icon);
                        }
                        if (m_UpGradeUI.m_UpGradeMoney[i].m_MoneyName != null)
                        {
                            m_UpGradeUI.m_UpGradeMoney[i].m_MoneyName.text = vItemData.name;
                        }
                        if (m_UpGradeUI.m_UpGradeMoney[i].m_MoneyNum != null)
                        {
                            // Shown as owned/required, for example "1200/500" when 1200 silver is
                            // held and 500 is needed per use.
                            m_UpGradeUI.m_UpGradeMoney[i].m_MoneyNum.text = nMyMoney + "/" + SecondJobLogic.CurrentShowSecondJob.TemplateData.CostPerTime[i].nValue;
                        }
                       
                        // vItemData is declared inside the loop, so each slot's handler captures
                        // its own item. Assigning onClick replaces any handler set on an earlier
                        // refresh.
                        UIEventListener.VoidDelegate ClickMoneyHandler = delegate(GameObject obj)
                        {
                            SecondJobLogic.OpenMoneyItemTip(vItemData);
                        };
                        if (m_UpGradeUI.m_UpGradeMoney[i].m_objCollider != null)
                        {
                            UIEventListener.Get(m_UpGradeUI.m_UpGradeMoney[i].m_objCollider).onClick = ClickMoneyHandler;
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Fills the tier-raising group for the current tier. Materials, success chance and
        /// fail-back amount are read at nUpgrade - 1, the required level at nUpgrade, and the next
        /// tier's label from nUpgrade + 1. For example, nUpgrade 2 uses material row 1,
        /// upgrade_prob[1], upgrade_FailedBack[1], upgrade_level[2] and MatchTxt(3), so nUpgrade
        /// must be at least 1 here.
        /// </summary>
        void InitUpGradePrice()
        {
            if (m_DegreeRaisingUI.m_ItemTable != null && SecondJobLogic.CurrentShowSecondJob.TemplateData.ltUpgrade_materials.Count > 0)
            {
                List<IdAndIntValue> vCurDegree = SecondJobLogic.CurrentShowSecondJob.TemplateData.ltUpgrade_materials[SecondJobLogic.CurrentShowSecondJob.nUpgrade - 1];
                DelegateNGUIDesignerUpdatePanel<UIDegreeRaisingItemPanel> OntherPanelInit = (UIDegreeRaisingItemPanel vPanel, int nIndex) =>
                {
                    if (vPanel != null)
                    {
                        vPanel.UiLogic = UiLogic;
                        vPanel.Init();
                        vPanel.InitData(vCurDegree[nIndex]);
                    }
                };
                ToolsForUI.AddPanelList(ref DegreeRaisingList, this.UiLogic, vCurDegree.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_SecondJobMainWindow/SecondJobMainWindow_degreerisingitemModel.prefab"
                    , this.m_DegreeRaisingUI.m_ItemTable.transform, OntherPanelInit);
                m_DegreeRaisingUI.m_ItemTable.Reposition();

                m_DegreeRaisingUI.m_JobOrder.text = SecondJobLogic.MatchTxt(SecondJobLogic.CurrentShowSecondJob.nUpgrade+1).Txt;
                TxtData tData = null;
                if (AData<TxtData>.Dict.TryGetValue(90094413, out tData))
                {
                    m_DegreeRaisingUI.m_JobLevel.text = string.Format(tData.Txt, SecondJobLogic.CurrentShowSecondJob.TemplateData.upgrade_level[SecondJobLogic.CurrentShowSecondJob.nUpgrade].ToString());
                }
                m_DegreeRaisingUI.m_SucceedProbability.text = SecondJobLogic.CurrentShowSecondJob.TemplateData.upgrade_prob[SecondJobLogic.CurrentShowSecondJob.nUpgrade-1].ToString() + "%";
                ItemBaseData vItemData = null;
                // The fail-back row uses the icon and name of item 50000020, the id the level-up
                // cost switch treats as job experience.
                if (AData<ItemBaseData>.Dict.TryGetValue(50000020, out vItemData))
                {
                    SetIcon(m_DegreeRaisingUI.m_FailBackIcon, vItemData.icon);
                    m_DegreeRaisingUI.m_FailBackName.text = vItemData.name;
                    m_DegreeRaisingUI.m_FailBackNum.text = SecondJobLogic.CurrentShowSecondJob.TemplateData.upgrade_FailedBack[SecondJobLogic.CurrentShowSecondJob.nUpgrade - 1].ToString();
                }
            }

        }

        /// <summary>
        /// A tab click handler is attached only when both the toggle and the panel it shows exist.
        /// Each subscription below has a matching removal in Release.
        /// </summary>
        void InitEvents()
        {
            if (m_UpToggle != null && m_UpObj != null)
            {
                ToolsForUI.AddClickEvent(m_UpToggle.gameObject, OnClickUpToggle);
            }
            if (m_BaseInfoToggle != null && m_BaseInfoObj != null)
            {
                ToolsForUI.AddClickEvent(m_BaseInfoToggle.gameObject, OnClickBaseInfoToggle);
            }
            SecondJobLogic.OnChangeSecondJob += new UISecondJobLogic.OnChangeSecondJobHandler(ChangeSecondJob);
            SecondJobLogic.OnUpGradeResult += new UISecondJobLogic.OnUpGradeResultHandler(OnUpgradeResult);
            SecondJobLogic.OnChangeExpBook += new UISecondJobLogic.OnChangeExpBookHandler(ChangeExpBook);
            SecondJobLogic.MoudlePlay.EventCoinNumChanged += UpdateMoney;
            SecondJobLogic.MoudlePlay.AddNewSecondJob += ActiveNewSecondJob;
        }

        /// <summary>
        /// Runs after the logic object has changed CurrentShowSecondJob. It unhighlights the old
        /// entry, drops the book selection, finds the new entry by template iId, switches to the
        /// upgrade tab and refreshes the right side. Find returns null if no entry matches.
        /// </summary>
        void ChangeSecondJob()
        {
            if (SelectJobPanel!=null)
            {
                 SelectJobPanel.SetSelectCurrent(false);
            }
           
            SecondJobLogic.SelectExpBook = false;
            SelectJobPanel = SecondJobList.Find(P => P.InterestInfo.TemplateData.iId == SecondJobLogic.CurrentShowSecondJob.TemplateData.iId);
            SelectBookPanel = null;
            CommonDesigner.SetObjectVisable(m_UpObj, true);
            CommonDesigner.SetObjectVisable(m_BaseInfoObj, false); 
            InitRightUpInfo();
            m_BaseInfoToggle.value = false;
            m_UpToggle.value = true;
            ShowLevelInfo();
        }

        void ChangeExpBook(int nBookId)
        {
            // The previous book is unhighlighted only when a different id is chosen. Choosing the
            // same book again leaves its highlight alone.
            if (SelectBookPanel !=null && SelectBookPanel.BookId != nBookId)
            {
                SelectBookPanel.BSelectedBook(false);
            }
          
            SelectBookPanel = BookList.Find(P => { return P.BookId == nBookId; });
        }
       
        /// <summary>
        /// A failed tier attempt changes nothing here. On success the effect object is deactivated
        /// and reactivated so it is switched on again even if it was already active, and the right
        /// side, list entry, book highlight and up-type label are refreshed.
        /// </summary>
        void OnUpgradeResult(bool bSucceed)
        {
            if (bSucceed)
            {
                if (m_UpgradeEffectObj != null)
                {
                    CommonDesigner.SetObjectVisable(m_UpgradeEffectObj, false);
                    CommonDesigner.SetObjectVisable(m_UpgradeEffectObj, true);
                }
                InitRightUpInfo();
                SelectJobPanel.InitData(SecondJobLogic.CurrentShowSecondJob);
                SelectJobPanel.SetSelectCurrent(true);

                if (SelectBookPanel != null)
                {
                    SelectBookPanel.BSelectedBook(true);
                }
                ShowLevelInfo();

            }
        }
        void ClearPanels()
        {
            // Both playing-method lists use the same release callback.
            ToolsForUI.ClearPanelList(ref SecondJobList, UiLogic, OnReleaseSecondJob);
            ToolsForUI.ClearPanelList(ref PropertyList, UiLogic, OnReleaseProperty);
            ToolsForUI.ClearPanelList(ref BookList, UiLogic, OnReleaseBook);
            ToolsForUI.ClearPanelList(ref DegreeRaisingList, UiLogic, OnReleaseDegree);
            ToolsForUI.ClearPanelList(ref PlayingMethodList, UiLogic, OnReleasePlayingMethod);
            ToolsForUI.ClearPanelList(ref CurPlayingMethodList, UiLogic, OnReleasePlayingMethod);
        }

        /// <summary>
        /// Release callbacks passed to ClearPanelList. Each skips null panels before calling
        /// Release.
        /// </summary>
        void OnReleaseSecondJob(UISecondJobItemPanel vPanel, int nIndex)
        {
            if (vPanel != null)
            {
                vPanel.Release();
            }
        }
        void OnReleaseProperty(UIPropertyItemPanel vPanel, int nIndex)
        {
            if (vPanel != null)
            {
                vPanel.Release();
            }
        }
        void OnReleaseBook(UIExperienceBookItemPanel vPanel, int nIndex)
        {
            if (vPanel != null)
            {
                vPanel.Release();
            }
        }
        void OnReleaseDegree(UIDegreeRaisingItemPanel vPanel, int nIndex)
        {
            if (vPanel != null)
            {
                vPanel.Release();
            }
        }
        void OnReleasePlayingMethod(UIPlayingMethodItemPanel vPanel, int nIndex)
        {
            if (vPanel != null)
            {
                vPanel.Release();
            }
        }

        /// <summary>
        /// Shared by Release and the upgrade toggle. It shows the upgrade panel and hides the
        /// base-info panel.
        /// </summary>
        void ShowUpInfo()
        {
            CommonDesigner.SetObjectVisable(m_UpObj, true);
            CommonDesigner.SetObjectVisable(m_BaseInfoObj, false);
        }

        void UseExpBookSuccess(bool bSucceed)
        {
            // Removes itself first, so each subscription made in OnUseExperienceBook handles
            // exactly one result.
            SecondJobLogic.OnUseExperBookSuccessful -= UseExpBookSuccess;
            if (bSucceed)
            {
                InitRightUpInfo();
                // The book panel is re-initialised from its own id to show its updated count, then
                // highlighted again.
                SelectBookPanel.InitData(SelectBookPanel.BookId);
                SelectBookPanel.BSelectedBook(true);
                SelectJobPanel.InitData(SecondJobLogic.CurrentShowSecondJob);
                SelectJobPanel.SetSelectCurrent(true);
                ShowLevelInfo();
            }
        }
        void LevelUpSuccess(bool bSucceed)
        {
            // One-shot like UseExpBookSuccess: each subscription made by a level-up button handles
            // one result.
            SecondJobLogic.OnLevelUpResult -= LevelUpSuccess;
            if (bSucceed)
            {
                if (m_LevelEffectObj != null)
                {
                    CommonDesigner.SetObjectVisable(m_LevelEffectObj, false);
                    CommonDesigner.SetObjectVisable(m_LevelEffectObj, true);
                }

               
                // Clears the logic's book-selection flag but keeps SelectBookPanel.
                SecondJobLogic.SelectExpBook = false;
                InitRightUpInfo();
                SelectJobPanel.InitData(SecondJobLogic.CurrentShowSecondJob);
                SelectJobPanel.SetSelectCurrent(true);
                ShowLevelInfo(); 
            }
        }
        /// <summary>
        /// Checks every cost entry, multiplied by nMultiple, against the player's silver,
        /// contribution or experience. For example, a 500-silver cost with nMultiple 10 needs 5000
        /// silver. Entries whose item is not in ItemBaseData, or whose id is none of the three, are
        /// treated as affordable. An empty cost list returns true.
        /// </summary>
        bool BCanUpLevel(int nMultiple)
        {
            bool bFlag = true;
            for (int i = 0; i < SecondJobLogic.CurrentShowSecondJob.TemplateData.CostPerTime.Count; i++)
            {
                ItemBaseData vItemData = null;
                if (AData<ItemBaseData>.Dict.TryGetValue(SecondJobLogic.CurrentShowSecondJob.TemplateData.CostPerTime[i].nID, out vItemData))
                {
                    if (vItemData.iId == 50000001 && SecondJobLogic.MoudlePlay.RoleInfo.Silver < SecondJobLogic.CurrentShowSecondJob.TemplateData.CostPerTime[i].nValue * nMultiple)
                    {
                        bFlag = false;
                        break;
                    }//贡献值
                    if (vItemData.iId == 50000008 && SecondJobLogic.MoudlePlay.RoleInfo.Contribution < SecondJobLogic.CurrentShowSecondJob.TemplateData.CostPerTime[i].nValue * nMultiple)
                    {
                        bFlag = false;
                        break;
                    }
                    if (vItemData.iId == 50000020 && SecondJobLogic.MoudlePlay.RoleInfo.Experience < SecondJobLogic.CurrentShowSecondJob.TemplateData.CostPerTime[i].nValue * nMultiple)
                    {
                        bFlag = false;
                        break;
                    }
                }
            }
            return bFlag;
        }
        void Update()
        {
            // Frame time is added only while the cooldown is active. At 60 frames per second it
            // ends after about 60 frames, and the timer is reset to 0 for the next use.
            if (!BUseExpBood)
            {
                UseExpBookCd += Time.deltaTime;
                if (UseExpBookCd >= 1)
                {
                    BUseExpBood = true;
                    UseExpBookCd = 0;
                }
            }
        }
        /// <summary>
        /// Updates one cost slot's owned/required text when a coin amount changes. The slot index
        /// is fixed per coin type: Experience uses 0, Silver 1 and Integral 2. This needs at least
        /// three UI slots and three cost entries.
        /// </summary>
        void UpdateMoney(E_CoinType eCoinType, int nLastValue, int nCurValue)
        {
            switch (eCoinType)
            {
                case E_CoinType.Silver:
                    m_UpGradeUI.m_UpGradeMoney[1].m_MoneyNum.text = nCurValue + "/" + SecondJobLogic.CurrentShowSecondJob.TemplateData.CostPerTime[1].nValue;
                    break;
                case E_CoinType.Integral:
                    m_UpGradeUI.m_UpGradeMoney[2].m_MoneyNum.text = nCurValue + "/" + SecondJobLogic.CurrentShowSecondJob.TemplateData.CostPerTime[2].nValue;
                    break;
                case E_CoinType.Experience:
                    m_UpGradeUI.m_UpGradeMoney[0].m_MoneyNum.text = nCurValue + "/" + SecondJobLogic.CurrentShowSecondJob.TemplateData.CostPerTime[0].nValue;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Refreshes the list entry of a newly added job. The panel is matched by template iId and
        /// the info by nID, and nothing happens if either is missing.
        /// </summary>
        void ActiveNewSecondJob(int nSecondJobId)
        {
            UISecondJobItemPanel vPanel = SecondJobList.Find(P => P.InterestInfo.TemplateData.iId == nSecondJobId);
            CInterestInfo vInterestInfo = SecondJobLogic.InterestInfoList.Find(P => P.nID == nSecondJobId);
            if (vPanel != null && vInterestInfo != null)
            {
                vPanel.InitData(vInterestInfo);
            }
        }
        #region Ngui事件
        void OnClickUpToggle(GameObject go)
        {
            ShowUpInfo();
        }

        /// <summary>
        /// GetBaseInfo is called before InitBaseInfo, which reads the logic object's property and
        /// playing-method lists.
        /// </summary>
        void OnClickBaseInfoToggle(GameObject go)
        {
            CommonDesigner.SetObjectVisable(m_UpObj, false);
            CommonDesigner.SetObjectVisable(m_BaseInfoObj, true);
            SecondJobLogic.GetBaseInfo();
            InitBaseInfo();
        }
        [BomberUiMethodEditor()]
        void OnUseExperienceBook()
        {
            // Requests are ignored while the one-second cooldown from the previous use is running.
            if (!BUseExpBood)
            {
                return;
            }
            if (SelectBookPanel == null)
            {
                SecondJobLogic.MoudlePlay.ShowNotice(CommonLogicDesigner.ShowPromptMessage(90094621));
                return;
            }
            // A selected book with a count of 0 returns silently, without a notice.
            if (SelectBookPanel.BookNum == 0)
            {
                return;
            }
            if (SecondJobLogic.CurrentShowSecondJob.UseBookCount <= 0)
            {
                SecondJobLogic.MoudlePlay.ShowNotice(CommonLogicDesigner.ShowPromptMessage(90094620));
            }
            SecondJobLogic.UseExperienceBooks(SelectBookPanel.BookId);
            // The one-shot result handler is registered, then the cooldown starts.
            SecondJobLogic.OnUseExperBookSuccessful += UseExpBookSuccess;
            BUseExpBood = false;
        }
        [BomberUiMethodEditor()]
        void OnLevelUpOnTime()
        {
            // Affordability is checked for one level-up before the one-shot result handler is
            // registered and the request is sent.
            if (BCanUpLevel(1))
            {
                SecondJobLogic.OnLevelUpResult += LevelUpSuccess;
                SecondJobLogic.LevelUpMsg(1);
            }
            else
            {
                SecondJobLogic.MoudlePlay.ShowNotice(90090148);//余额不足
            }
        }
        [BomberUiMethodEditor()]
        void OnLevelUpTenTime()
        {
            // Same as OnLevelUpOnTime, but costs are checked and requested for ten level-ups at
            // once.
            if (BCanUpLevel(10))
            {
                SecondJobLogic.OnLevelUpResult += LevelUpSuccess;
                SecondJobLogic.LevelUpMsg(10);
            }
            else
            {
                SecondJobLogic.MoudlePlay.ShowNotice(90090148);//余额不足
            }
        }
        [BomberUiMethodEditor()]
        void OnIntensifyBtn()
        {
            // This and the three handlers below only forward the button press to the logic object.
            SecondJobLogic.OpenIntensify();
        }
        [BomberUiMethodEditor()]
        void OnSkillBtn()
        {
            SecondJobLogic.OpenSkill();
        }
        [BomberUiMethodEditor()]
        void OnRuneBtn()
        {
            SecondJobLogic.OpenRune();
        }
        [BomberUiMethodEditor()]
        void OnUpgradeBtn()
        {
            SecondJobLogic.OpGradeUpMsg();
        }
        #endregion
    }
}
