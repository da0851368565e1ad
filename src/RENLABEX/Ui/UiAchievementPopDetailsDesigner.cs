/*
 * Fills the achievement details popup from the AchievementDetail held by its
 * UiAchievementPopDetailsLogic, and keeps the claim button and finished mark in step with award
 * events. Init binds the logic, subscribes UpdateAchievementGetAward to the achievement module's
 * award event and wires the share and go buttons; Release unsubscribes and frees spawned objects.
 * ShowFinished calls SetupPanelInfo, which caches the detail and then runs the setup steps in turn
 * before repositioning the layout. These steps cover finish time, category badge, static fields,
 * reward icons, progress bar and requirement labels. Reward icons and requirement labels are
 * loaded from prefabs through the logic and kept in lists, so each rebuild and Release can free
 * them.
 */
using RENLABEX.Game;
using RENLABEX;
using System.Collections.Generic;
using UnityEngine;
using LiteCommon;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 成就详情界面的界面设计类
    /// </summary>
    public class UiAchievementPopDetailsDesigner : NGUIDesignerBase
    {
        [Header("完成相关")]
        [SerializeField]
        [Tooltip("成就完成进度条")]
        UIProgressBar m_uiAchCompleteProgressBar;

        [SerializeField]
        [Tooltip("完成进度条")]
        GameObject m_uiObjProgressBar;

        [SerializeField]
        [Tooltip("完成时间")]
        UILabel m_uiFinishTime;

        /// <summary>
        /// Active only while the achievement is finished, set in SetUpParam.
        /// </summary>
        [SerializeField]
        [Tooltip("成绩完成时间开关上面")]
        GameObject m_objTimeSwitech;

        [Header("右侧显示成绩信息")]
        [SerializeField]
        [Tooltip("成就类别Icon")]
        RenlabexUISprite m_uiAchTypeIcon;

        [SerializeField]
        [Tooltip("成就类别名字")]
        UILabel m_uiAchTypeName;

        [SerializeField]
        [Tooltip("成就类别详情（徽章名字下面的label）")]
        UILabel m_uiAchTypeDetails;

        /// <summary>
        /// Follows bShowAchiTypeSwitch; the same flag picks 2 or 3 columns for the requirement name
        /// table in SetupAchievementContent.
        /// </summary>
        [SerializeField]
        [Tooltip("成就类别显隐开关")]
        GameObject m_objAchTypeSwitch;

        [Header("奖励物品")]
        [SerializeField]
        [Tooltip("奖励和内容的Table")]
        UITable m_uiAchTable;

        [SerializeField]
        [Tooltip("奖励图标挂点")]
        UITable m_uiAchAwardTable;

        [Header("碰撞")]
        [SerializeField]
        [Tooltip("点击物品文字的Collider")]
        GameObject m_uiObjContent;

        [SerializeField]
        [Tooltip("成就完成需求物品名字的挂点")]
        UITable m_uiWantItemTable;

        [Header("成就信息")]
        [SerializeField]
        [Tooltip("成就Icon")]
        RenlabexUISprite m_uiAchievementIcon;

        [SerializeField]
        [Tooltip("成就Icon背景")]
        RenlabexUISprite m_uiAchievementBg;

        [SerializeField]
        [Tooltip("成就名字")]
        UILabel m_uiAchievementName;

        [SerializeField]
        [Tooltip("成就描述")]
        UILabel m_uiAchievementDesc;

        [SerializeField]
        [Tooltip("成就已完成标示")]
        GameObject m_uiAchFinished;

        [SerializeField]
        [Tooltip("前去分享")]
        GameObject m_uiBtnShare;

        [SerializeField]
        [Tooltip("条目完成所获得成就点数")]
        UILabel m_uiAchRewardPointLabel;

        [SerializeField]
        [Tooltip("完成进度条Label")]
        UILabel m_uiAchCompleteLabel;

        [SerializeField]
        [Tooltip("前去界面按钮")]
        GameObject m_uiBtnGoWindow;

        /// <summary>
        /// Gets repositionNow set on every SetUpParam so the name and progress row lays out again
        /// after its labels change.
        /// </summary>
        [SerializeField]
        [Tooltip("刷新名字和进度的开关")]
        UITable m_uiUpdateTitle;

        /// <summary>
        /// Visible only when the matching base model says the achievement is finished and its
        /// reward is not yet claimed.
        /// </summary>
        [SerializeField]
        [Tooltip("领取按钮")]
        GameObject m_uiGetAward;

        [Header("背景板需要替换的部分")]
        [SerializeField]
        [Tooltip("背景底板")]
        UISprite m_uiBg;

        [SerializeField]
        [Tooltip("背景边框")]
        UISprite m_uiBgFrame;

        [Header("内容面板的滑动条")]
        [SerializeField]
        UIScrollView m_uiContentScrollView;

        /// <summary>
        /// Reward icon panels spawned by SetupAwardIcon; freed before each rebuild and in Release
        /// so reopening does not stack icons.
        /// </summary>
        private List<UiItemCommonPanel> m_ltItemRewards;

#region logic相关
        private UiAchievementPopDetailsLogic m_aUiAchievementPopDetailsLogic = null;

        /// <summary>
        /// Cached by SetupPanelInfo; UpdateAchievementGetAward reads it, so that method must not
        /// run before SetupPanelInfo has set it.
        /// </summary>
        private AchievementDetail m_aAchievementDetail = null;

        public AchievementDetail AchievementDetailInfo { get { return m_aAchievementDetail; } }
#endregion

        /// <summary>
        /// Requirement label objects from SetupAchievementContent, cleared and recreated on each
        /// call and cleared again in Release.
        /// </summary>
        private List<GameObject> ltWantItemName;

        public override void Init()
        {
            base.Init();
            if (null != UiLogic)
            {
                // The as-cast leaves the field null when the logic is another type; then no award
                // event is subscribed and SetupPanelInfo logs and returns.
                m_aUiAchievementPopDetailsLogic = UiLogic as UiAchievementPopDetailsLogic;
            }
            if (null != m_aUiAchievementPopDetailsLogic)
            {
                CLogicAchievement aLogicAchievement = m_aUiAchievementPopDetailsLogic.MoudlePlay.LogicAchievement;
                // Paired with the removal in Release; the handler stays on the module's event
                // until Release runs.
                aLogicAchievement.EventUpdateAchievementGetAward += UpdateAchievementGetAward;
            }

            ToolsForUI.AddClickEvent(m_uiBtnShare, OnShareClick);
            ToolsForUI.AddClickEvent(m_uiBtnGoWindow, OnGoWindowClick);
        }

        /// <summary>
        /// 隐藏领取按钮 刷新成就完成状态
        /// </summary>
        void UpdateAchievementGetAward(int nAchievementId = -1)
        {
            // Default used when no base model matches: the finished mark then simply follows
            // IsFinished.
            bool bFinish = m_aAchievementDetail.IsFinished;
            if(null != m_aUiAchievementPopDetailsLogic.AchievementBaseModelParam
                && (-1 == nAchievementId || m_aUiAchievementPopDetailsLogic.AchievementBaseModelParam.m_nAchievementId == nAchievementId))
            {
                // Example: finished with bRewardState false shows the claim button and hides the
                // mark; after the claim sets bRewardState true, the button hides and the mark
                // shows.
                CommonDesigner.SetObjectVisable(m_uiGetAward, m_aAchievementDetail.IsFinished && !m_aUiAchievementPopDetailsLogic.AchievementBaseModelParam.bRewardState);
                bFinish = m_aAchievementDetail.IsFinished && m_aUiAchievementPopDetailsLogic.AchievementBaseModelParam.bRewardState;
            }
            else
            {
                // An award event for a different achievement leaves the panel as it was; with no
                // base model an award event hides the claim button, but a full refresh leaves it
                // as it was.
                if(-1 != nAchievementId)
                {
                    if(null != m_aUiAchievementPopDetailsLogic.AchievementBaseModelParam)
                    {
                        return;
                    }
                    CommonDesigner.SetObjectVisable(m_uiGetAward, false);    
                }
            }

            CommonDesigner.SetObjectVisable(m_uiAchFinished, bFinish);
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void SetupPanelInfo()
        {
            // Both guards must pass before anything is drawn, because every setup step reads
            // AchievementDetailInfo and the logic.
            if(null == m_aUiAchievementPopDetailsLogic)
            {
                BLog.E("m_aUiAchievementPopDetailsLogic is NULL");
                return;
            }

            if(null == m_aUiAchievementPopDetailsLogic.AchievementDetailInfo)
            {
                BLog.E("m_aUiAchievementPopDetailsLogic.AchienementDetailInfo  is NULL");
                return;
            }

            // Cached before the setup steps because each of them reads it through
            // AchievementDetailInfo.
            m_aAchievementDetail = m_aUiAchievementPopDetailsLogic.AchievementDetailInfo;
            SetupAchevementItemInfo();
            SetupBadge();
            SetUpParam();
            SetupAwardIcon();
            SetupSchedule();
            SetupAchievementContent();

            // Repositioned after all content steps, since they change the sizes of the children
            // this table lays out.
            if(null != m_uiAchTable)
            {
                m_uiAchTable.Reposition();
            }

            if(null != m_uiContentScrollView)
            {
                // Reset after the table is repositioned so the scroll view fits the new layout.
                m_uiContentScrollView.ResetPosition();
            }

            if (null != m_uiGetAward)
            {
                // Assigning onClick replaces the handler, so repeated SetupPanelInfo calls do not
                // stack clicks.
                UIEventListener.Get(m_uiGetAward).onClick = OnClickGetAward;
            }

            // Called with the default -1 as a full refresh of the claim button and finished mark.
            UpdateAchievementGetAward();
        }

        /// <summary>
        /// 领取按钮
        /// </summary>
        /// <param name="go"></param>
        void OnClickGetAward(GameObject go)
        {
            if (null != m_aUiAchievementPopDetailsLogic
                && null != m_aAchievementDetail)
            {
                // Only sends the request; the panel changes when the module raises its award
                // event, which reaches UpdateAchievementGetAward.
                m_aUiAchievementPopDetailsLogic.MoudlePlay.LogicAchievement.SendGetAchievementAward(m_aUiAchievementPopDetailsLogic.AchievementBaseModelParam);
                return;
            }
        }

        public override void ShowFinished()
        {
            // The panel is filled before the base ShowFinished runs.
            SetupPanelInfo();
            base.ShowFinished();
        }

        /// <summary>
        /// 完成时间
        /// </summary>
        void SetupAchevementItemInfo()
        {
            if (null != m_uiFinishTime)
            {
                if (AchievementDetailInfo.IsFinished)
                {
                    m_uiFinishTime.gameObject.SetActive(true);
                    if (null != m_uiFinishTime)
                    {
                        // FinishTime is cast to long and formatted by CTools.GetBJNowRealTime; the
                        // label is shown only for finished achievements.
                        m_uiFinishTime.text = CTools.GetBJNowRealTime((long)AchievementDetailInfo.FinishTime);
                    }
                }
                else
                {
                    m_uiFinishTime.gameObject.SetActive(false);
                }
            }
        }

        
        /// <summary>
        /// 奖励Icon
        /// </summary>
        void SetupAwardIcon()
        {
            // Frees any icons from a previous setup before spawning new ones.
            ReleaseRecentItemList();

            if (null == m_ltItemRewards)
            {
                m_ltItemRewards = new List<UiItemCommonPanel>();
            }

            if (null != m_uiAchAwardTable)
            {
                CItemBaseCell aStackCell = null;
                CNormalItemInfo aStackInfo = null;

                // With no reward array the table keeps no icons and is not repositioned.
                if (null == AchievementDetailInfo ||
                    null == AchievementDetailInfo.Data ||
                    null == AchievementDetailInfo.Data.reward)
                {
                    return;
                }

                for (int i = 0; i < AchievementDetailInfo.Data.reward.Length; i++)
                {
                    // Each reward entry becomes an item info from its ID, wrapped in a cell whose
                    // Count is the entry's num.
                    aStackInfo = new CNormalItemInfo(AchievementDetailInfo.Data.reward[i].ID, false, 0);
                    aStackCell = new CItemBaseCell(aStackInfo);
                    aStackCell.Count = AchievementDetailInfo.Data.reward[i].num;

                    GameObject aItemObj = m_aUiAchievementPopDetailsLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab", m_uiAchAwardTable.transform);
                    if (null == aItemObj)
                    {
                        // A prefab that fails to load skips only that reward.
                        continue;
                    }

                    UiItemCommonPanel aItemPanel = aItemObj.GetComponent<UiItemCommonPanel>();
                    if (null == aItemPanel)
                    {
                        BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab" + "Can't Find <UiCommonSmallItemPanel> Script");
                        m_aUiAchievementPopDetailsLogic.RemovePanel(aItemObj);
                        // Returning here ends the loop, so later rewards are not added and the
                        // table is not repositioned.
                        return;
                    }

                    aItemObj.SetActive(true);
                    // UiLogic is assigned before Init so the item panel has its logic during Init
                    // and Setup.
                    aItemPanel.UiLogic = m_aUiAchievementPopDetailsLogic;
                    aItemPanel.Init();
                    aItemPanel.Setup(aStackCell, false, true, false, false);
                    aItemPanel.EventOnSelected = OnClickSelectedItem;
                    aItemObj.SetActive(true);
                    m_ltItemRewards.Add(aItemPanel);
                }

                m_uiAchAwardTable.Reposition();
            }
        }

        void OnClickSelectedItem(UiItemCommonPanel panel)
        {
            // Clears the toggle so the icon does not stay selected, then passes the item's Meta to
            // the logic.
            if (null != panel.uiToggle)
            {
                panel.uiToggle.Set(false);
            }
            m_aUiAchievementPopDetailsLogic.OnClickItem(panel.CellData.Meta);
        }

        /// <summary>
        /// 进度条
        /// </summary>
        void SetupSchedule()
        {
            if(null != m_uiObjProgressBar)
            {
                // Finished achievements hide the bar entirely.
                if (AchievementDetailInfo.IsFinished)
                {
                    m_uiObjProgressBar.SetActive(false);
                }
                else
                {
                    m_uiObjProgressBar.SetActive(true);
                    if(null != m_uiAchCompleteProgressBar)
                    {
                        // The base model's NewProgress is preferred; otherwise progress is
                        // CurProgress over MaxProgress as floats, e.g. 3 and 10 give 0.3 where
                        // integer division would give 0.
                        m_uiAchCompleteProgressBar.value = null != m_aUiAchievementPopDetailsLogic.AchievementBaseModelParam ? 
                            m_aUiAchievementPopDetailsLogic.AchievementBaseModelParam.NewProgress :
                            ((float)AchievementDetailInfo.CurProgress / (float)AchievementDetailInfo.MaxProgress);
                    }
                }
            }
        }

        /// <summary>
        /// 成就内容
        /// </summary>
        void SetupAchievementContent()
        {
            //查找描述中的 [11111111]创建 到目前为止没有发现其他分支类型，所以这里不再进行类型判断。
            if (null != m_aUiAchievementPopDetailsLogic && null != AchievementDetailInfo.AnalysisStr && AchievementDetailInfo.AnalysisStr.Count > 1)
            {
                GameObject aContentScrollObj = null;
                UiAchievementWantItemPanel aContentLabelComponent = null;

                // Old labels are released through the logic before a new list is made.
                ToolsForUI.ClearObjList(ref ltWantItemName, m_aUiAchievementPopDetailsLogic);
                ltWantItemName = new List<GameObject>();

                for (int i=0; i < AchievementDetailInfo.AnalysisStr.Count; i++)
                {
                    aContentScrollObj = m_aUiAchievementPopDetailsLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_TipsWindow/Achievement_TipsLabel.prefab", m_uiWantItemTable.transform);
                    if (null != aContentScrollObj)
                    {
                        aContentLabelComponent = aContentScrollObj.GetComponent<UiAchievementWantItemPanel>();
                        if (null != aContentLabelComponent)
                        {
                            // An entry is drawn inside a color tag closed by [-] when it is done
                            // on its own or the whole achievement is finished.
                            if (AchievementDetailInfo.AnalysisStr[i].bFinish || AchievementDetailInfo.IsFinished)
                            {
                                // colorId 0 keeps SetUp from adding a second color tag around the
                                // already tagged text.
                                aContentLabelComponent.SetUp(string.Format("[03EB04]{0}[-]", AchievementDetailInfo.AnalysisStr[i].strName), 0);
                            }
                            else
                            {
                                aContentLabelComponent.SetUp(AchievementDetailInfo.AnalysisStr[i].strName, 0);
                            }

                            aContentLabelComponent.EventClick = OnClickLabel;
                        }
                        // The object is recorded even when it lacks the component, so later clears
                        // still release it.
                        ltWantItemName.Add(aContentScrollObj);
                    }
                }
                

                if(null != m_uiObjContent)
                {
                    m_uiObjContent.gameObject.SetActive(true);
                }
                // Two columns when the type switch is shown, three otherwise.
                m_uiWantItemTable.columns =  AchievementDetailInfo.bShowAchiTypeSwitch ? 2 : 3;
                m_uiWantItemTable.Reposition();
            }
            else if(null != m_uiObjContent)
            {
                m_uiObjContent.gameObject.SetActive(false);
            }
        }
        void OnClickLabel(GameObject go)
        {
            if(null != m_aUiAchievementPopDetailsLogic)
            {
                // Every requirement label leads to the same handler; the clicked object is not
                // passed on.
                m_aUiAchievementPopDetailsLogic.OnClickTextLabel();
            }
        }

        /// <summary>
        /// 成就类型Icon
        /// </summary>
        void SetupBadge()
        {
            AchievementFirstCatalogData aFirstCatalogData = null;
            // A firstType with no catalog entry leaves the type icon and name as they were.
            AData<AchievementFirstCatalogData>.Dict.TryGetValue(AchievementDetailInfo.Data.firstType, out aFirstCatalogData);

            if (null != aFirstCatalogData && null != m_uiAchTypeIcon)
            {
                SetIcon(m_uiAchTypeIcon, aFirstCatalogData.strIcon);
            }    

            if(null != m_uiAchTypeName && null != aFirstCatalogData)
            {
                m_uiAchTypeName.text = aFirstCatalogData.strName;
            }
            if(null != m_uiAchTypeDetails)
            {
                // Builds the details text from the secondary catalog name and the parent
                // achievement name, each followed by a newline; a type or parent of 0, a missing
                // entry or an empty name adds nothing.
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                if (0 != AchievementDetailInfo.Data.secondType)
                {
                    AchievementSecondCatalogData aSecondCatalogData = null;
                    AData<AchievementSecondCatalogData>.Dict.TryGetValue(AchievementDetailInfo.Data.secondType, out aSecondCatalogData);
                    if (null != aSecondCatalogData)
                    {
                        string strName = aSecondCatalogData.nName;
                        if (string.Empty != strName)
                        {
                            sb.Append(strName);
                            sb.Append("\n");
                        }
                    }
                }

                if (0 != AchievementDetailInfo.Data.ach_father)
                {
                    AchievementData aAchievementData = null;
                    AData<AchievementData>.Dict.TryGetValue(AchievementDetailInfo.Data.ach_father, out aAchievementData);
                    if (null != aAchievementData)
                    {
                        string strName = aAchievementData.name;
                        if (string.Empty != strName)
                        {
                            sb.Append(strName);
                            sb.Append("\n");
                        }
                    }
                }

                // Drops the trailing newline, e.g. "A\nB\n" becomes "A\nB".
                m_uiAchTypeDetails.text = CutLastString(sb);
            }
        }

        /// <summary>
        /// MONO中的方法有问题 剪枝
        /// </summary>
        /// <param name="sb"></param>
        /// <returns></returns>
        string CutLastString(System.Text.StringBuilder sb,string cutChar = "\n")
        {
            if(null == sb)
            {
                return string.Empty;
            }

            // Removes the last occurrence of cutChar wherever it is, not only at the end; the
            // builder is changed in place. Null gives an empty string and no match returns the
            // text unchanged.
            int Index = sb.ToString().LastIndexOf(cutChar);
            if (-1 != Index)
            {
                sb.Remove(Index,cutChar.Length);
            }

            return sb.ToString();
        }

        public void ReleaseRecentItemList()
        {
            // Uses the base UiLogic to release the reward icon panels.
            ToolsForUI.ClearPanelList(ref m_ltItemRewards, UiLogic);
        }

        public override void Release()
        {
            ReleaseRecentItemList();
            if (null != m_aUiAchievementPopDetailsLogic)
            {
                // Done only when the logic was found, which is also the only case in which Init
                // subscribed the handler.
                ToolsForUI.ClearObjList(ref ltWantItemName, m_aUiAchievementPopDetailsLogic);
                CLogicAchievement aLogicAchievement = m_aUiAchievementPopDetailsLogic.MoudlePlay.LogicAchievement;
                aLogicAchievement.EventUpdateAchievementGetAward -= UpdateAchievementGetAward;
            }
            // The base Release runs last, after this panel's objects are freed.
            base.Release();
        }
        /// <summary>
        /// 非联网数据的赋值
        /// </summary>
        void SetUpParam()
        {
            if(null != m_objTimeSwitech)
            {
                m_objTimeSwitech.SetActive(AchievementDetailInfo.IsFinished);
            }

            if(null != m_objAchTypeSwitch)
            {
                m_objAchTypeSwitch.SetActive(AchievementDetailInfo.bShowAchiTypeSwitch);
            }

            if(null != m_uiAchCompleteLabel && null != m_aUiAchievementPopDetailsLogic.AchievementBaseModelParam)
            {
                // The label is left as it was when AchievementBaseModelParam is null, as
                // SetupSchedule also checks it.
                m_uiAchCompleteLabel.text = m_aUiAchievementPopDetailsLogic.AchievementBaseModelParam.AchievementProgressText();
            }

            if(null != m_uiAchievementIcon)
            {
                SetIcon(m_uiAchievementIcon, AchievementDetailInfo.Data.icon);
            }

            if(null != m_uiAchievementBg)
            {
                // The icon background shows only when is_topic is 1, and its quality sprite comes
                // from star.
                CommonDesigner.SetObjectVisable(m_uiAchievementBg.gameObject, AchievementDetailInfo.Data.is_topic == 1);
                SetAchievementQualityIcon(m_uiAchievementBg, AchievementDetailInfo.Data.star);
            }

            if(null != m_uiAchievementName)
            {
                m_uiAchievementName.text = AchievementDetailInfo.Data.name;
            }

            if(null != m_uiAchievementDesc)
            {
                m_uiAchievementDesc.text = AchievementDetailInfo.Data.detailsID;
            }

            if(null != m_uiBtnShare)
            {
                if(null != AchievementDetailInfo)
                {
                    // Share shows only when the detail allows sharing and the achievement is
                    // finished.
                    m_uiBtnShare.gameObject.SetActive(AchievementDetailInfo.CanShare && AchievementDetailInfo.IsFinished);
                }
                else
                {
                    m_uiBtnShare.gameObject.SetActive(false);
                }

            }

            //如果活动结束就不在显示去完成途径的按钮
            if (m_uiBtnGoWindow != null)
            {
                // The go button shows only for an unfinished achievement whose target UI type is
                // not UI_Null.
                if (!AchievementDetailInfo.IsFinished
                    && AchievementDetailInfo != null 
                    && AchievementDetailInfo.Data != null
                    && AchievementDetailInfo.Data.achievementUIForType != null
                    && AchievementDetailInfo.Data.achievementUIForType.eToUiType != E_UIForType.UI_Null)
                {
                    m_uiBtnGoWindow.gameObject.SetActive(true);
                }
                else
                {
                    m_uiBtnGoWindow.gameObject.SetActive(false);
                }
            }
                
            
            if(null != m_uiAchRewardPointLabel)
            {
                m_uiAchRewardPointLabel.text = AchievementDetailInfo.Data.rewardPoint.ToString();
            }

            if(null != m_uiUpdateTitle)
            {
                // repositionNow makes the table lay out on its next update instead of at once.
                m_uiUpdateTitle.repositionNow = true;
            }
            //帖子板子换一个颜色 还有一个selepict换一个颜色
            int nBgId = 91202252;//帖子底框
            int nBgBoardId = 91202253;//帖子边框
            // is_topic 1 keeps the first pair of sprite IDs for background and frame; any other
            // value switches both to the second pair.
            if(1 != AchievementDetailInfo.Data.is_topic)
            {
                nBgId = 91202254;//非帖子
                nBgBoardId = 91202255;
            }
            if(null != m_uiBg)
            {
                SetIcon(m_uiBg, nBgId);
            }

            if(null != m_uiBgFrame)
            {
                SetIcon(m_uiBgFrame, nBgBoardId);
            }
        }

        #region event

        /// <summary>
        /// 点击分享
        /// </summary>
        /// <param name="go"></param>
        void OnShareClick(GameObject go)
        {
            // Uses the logic without a null check, so it relies on Init having found it.
            m_aUiAchievementPopDetailsLogic.Share();
        }

        void OnGoWindowClick(GameObject go)
        {
            m_aUiAchievementPopDetailsLogic.OnGoWindowClick();
        }
        #endregion
    }
}
