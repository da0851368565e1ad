/*
 * Drives the antique collection window. It builds a list of collection themes grouped and ordered
 * by stage from LogicAntique, loads the window's prefabs, and passes LogicAntique's collect,
 * re-release and red-point events on to its own public events for the view. A caller first sets
 * the theme through Open(int), Open(AntiqueCollectionListData) or AnalyseParas. Open then
 * subscribes to LogicAntique, and Close unsubscribes and resets the theme, the auto-collect flag
 * and the popup references. While the window is open, the view asks it about stage switching, red
 * points, progress text and the cheapest matching bag antique, and it opens the confirm, success,
 * preview and tip popups. A successful collect goes through the success popup, and
 * EventCollectAntique is raised only when that popup closes.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 古玩收藏UI逻辑类
    /// </summary>
    public class UiAntiqueCollectLogic : UiFrameViewLogic
    {
        #region 常量

        /// <summary>
        /// 古玩收藏预制路径
        /// </summary>
        private const string strAntiqueCollectWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectWindow/ui_Antique_CollectWindow.prefab";

        /// <summary>
        /// 古玩收藏右侧列表预制路径
        /// </summary>
        public const string strAntiqueCollectItemListPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectWindow/AntiqueCollect_RightModel.prefab";

        /// <summary>
        /// 古玩收藏阶段预制路径
        /// </summary>
        public const string strAntiqueCollectStagePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectWindow/AntiqueCollect_LeftModel.prefab";

        /// <summary>
        /// 古玩收藏左侧列表预制路径
        /// </summary>
        public const string strAntiqueDynastyItemListPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectWindow/AntiqueCollect_LeftModel.prefab";

        /// <summary>
        /// 古玩收藏套装预制
        /// </summary>
        public const string const_StrCollectSuitPropertyPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectWindow/AntiqueCollectDetail_Model.prefab";

        #endregion

        #region 变量
        /// <summary>
        /// Game model passed to the constructor and never reassigned. Every LogicAntique, ItemLogic
        /// and RoleInfo call below goes through it.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// 选择的收藏信息
        /// </summary>
        private AntiqueCollectionListData m_aAntiqueCollectListData = null;

        /// <summary>
        /// 当前窗口收藏的信息
        /// </summary>
        private List<AntiqueCollectionData> m_ltAntiqueCollectData;

        /// <summary>
        /// Collect id taken from the second AnalyseParas argument. Nothing else sets it, and Close
        /// leaves it unchanged.
        /// </summary>
        private int m_nCollectId;
        private int m_nCollectCount;
        /// <summary>
        /// Theme that CollectAntique sends. Open(int), Open(AntiqueCollectionListData) and
        /// AnalyseParas set it, and Close sets it back to 0.
        /// </summary>
        private int m_nThemeId;
        /// <summary>
        /// True only when AnalyseParas got a nonzero second argument. Close clears it.
        /// </summary>
        private bool bAutoCollect;

        #endregion

        #region 属性

        /// <summary>
        /// 获取当前的模型
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// 选择的收藏信息
        /// </summary>
        public AntiqueCollectionListData AntiqueCollectListData
        {
            get { return m_aAntiqueCollectListData; }
        }

        /// <summary>
        /// 当前窗口收藏的信息
        /// </summary>
        public List<AntiqueCollectionData> ltAntiqueCollectData
        {
            get { return m_ltAntiqueCollectData; }
        }

        /// <summary>
        /// 请求的收藏列表
        /// </summary>
        private List<CAntiqueCollectionStageInfo> m_ltAntiqueCollectStageList = new List<CAntiqueCollectionStageInfo>();

        #endregion

        #region 回调

        /// <summary>
        /// 收藏一件古玩信息刷新事件
        /// </summary>
        public DelegateCollectAntique EventCollectAntique;

        /// <summary>
        /// 收藏一件古玩的重新铸造事件
        /// </summary>
        public DelegateReleaseCollectAntique
            EventReleaseCollectAntique;

        /// <summary>
        /// Only stores the model. The stage list and the popups are created later by Open and the
        /// Open* methods.
        /// </summary>
        public UiAntiqueCollectLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// 古玩阶段详情信息
        /// </summary>
        private UiAntiqueInfoTipLogic m_uiAntiqueInfoTipsLogic = null;

        /// <summary>
        /// 刷新显示红点
        /// </summary>
        public DelegateRefreshShowRedPoint EventRefreshShowRedPoint;
        /// <summary>
        /// 刷新古玩收藏详情列表
        /// </summary>
        public DelegateRefreshMountInfo EventRefreshAntiqueInfo;
        /// <summary>
        /// 显示成功收藏特效
        /// </summary>
        public DelegateShowCollectEffect EventShowCollectEffect;

        #endregion
        /// <summary>
        /// 赏鉴主题阶段
        /// </summary>
        public List<UiAntiqueCollectThemeStage> m_ltAntiqueCollectThemeStage = null;
        /// <summary>
        /// 古玩收藏详情
        /// </summary>
        private UiAntiqueCollectSuccessLogic m_uiCollectSuccessLogic = null;
        /// <summary>
        /// 古玩收藏确认组件
        /// </summary>
        private UiAntiqueCollectSureLogic m_IUiAntiqueCollectSureLogic = null;



        public int nCollectId
        {
            get { return m_nCollectId; }
        }

        public int nCollectCount
        {
            get { return m_nCollectCount; }
        }

        public bool AutoCollect
        {
            get { return bAutoCollect; }
        }

        public int nThemeId
        {
            get { return m_nThemeId; }
        }

        /// <summary>
        /// Index into m_ltAntiqueCollectThemeStage of the shown stage. Only ChangeCollectStage sets
        /// it, after a range check, and Close does not reset it.
        /// </summary>
        public int nSelectAntiqueCollect
        {
            get;
            private set;
        }

        public override void Open()
        {
            // The stage list is built once and then reused. Close does not reset it, so later
            // Opens skip the rebuild.
            if (m_ltAntiqueCollectThemeStage == null)
            {
                InitAntiqueCollectThemeStage();
            }
            // The list is still null when LogicAntique had no theme list. In that case the window
            // does not open and no events are subscribed.
            if (m_ltAntiqueCollectThemeStage == null)
            {
                return;
            }

            AddNeedResources(strAntiqueCollectWindowPath,
                TUiResourceType.EUi);
            AddNeedResources(strAntiqueCollectItemListPath,
                TUiResourceType.EPanel);
            AddNeedResources(strAntiqueCollectStagePath,
                TUiResourceType.EPanel);
            AddNeedResources(strAntiqueDynastyItemListPath,
                TUiResourceType.EPanel);
            AddNeedResources(const_StrCollectSuitPropertyPath,
                TUiResourceType.EPanel);
            // These subscriptions are removed in Close, so each Open is meant to be paired with a
            // Close.
            m_iMoudlePlay.LogicAntique.EventCollectAntique +=
                OnRefreshAntiqueCollect;
            m_iMoudlePlay.LogicAntique.EventReleaseCollectAntique +=
                OnReReleaseAntiqueCollect;
            m_iMoudlePlay.LogicAntique.EventRefreshShowRedPoint +=
                OnRefreshAntiqueRedPoint;
            base.Open();
        }

        /// <summary>
        /// 根据主题ID获取古玩收藏套装索引
        /// </summary>
        /// <param name="nThemeID"></param>
        /// <returns></returns>
        public int GetAntiqueCollectThemeStageIndexByThemeId(int nThemeID)
        {
            // Scans each stage's themes in stage order and returns the index of the first stage
            // that holds the theme. It also returns 0 for a theme that is not found or when the
            // list is unbuilt, so a caller cannot tell that apart from the first stage.
            if (m_ltAntiqueCollectThemeStage != null)
            {
                List<CAntiqueCollectThemeInfo> lstInfo = null;
                for (int i = 0; i < m_ltAntiqueCollectThemeStage.Count; i++)
                {
                    if (m_ltAntiqueCollectThemeStage[i] != null)
                    {
                        lstInfo = m_ltAntiqueCollectThemeStage[i].m_ltThemeStage;
                        if (lstInfo != null)
                        {
                            for (int j = 0; j < lstInfo.Count; j++)
                            {
                                if (lstInfo[j] != null && lstInfo[j].nThemeId == nThemeID)
                                {
                                    return i;
                                }
                            }
                        }
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Same scan as the index lookup above, but it returns the matching theme entry itself, or
        /// null when no stage holds it.
        /// </summary>
        public CAntiqueCollectThemeInfo GetAntiqueCollectThemeStageInfoByThemeId(int nThemeID)
        {
            if (m_ltAntiqueCollectThemeStage != null)
            {
                List<CAntiqueCollectThemeInfo> lstInfo = null;
                for (int i = 0; i < m_ltAntiqueCollectThemeStage.Count; i++)
                {
                    if (m_ltAntiqueCollectThemeStage[i] != null)
                    {
                        lstInfo = m_ltAntiqueCollectThemeStage[i].m_ltThemeStage;
                        if (lstInfo != null)
                        {
                            for (int j = 0; j < lstInfo.Count; j++)
                            {
                                if (lstInfo[j] != null && lstInfo[j].nThemeId == nThemeID)
                                {
                                    return lstInfo[j];
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 初始化赏鉴主题阶段
        /// </summary>
        private void InitAntiqueCollectThemeStage()
        {
            // Groups themes by their template's nAntiqueStage, skipping null entries and null
            // templates. Example: themes with stages 3, 1, 3, 2 give three groups, and stage 3
            // holds its two themes in source order.
            Dictionary<int, UiAntiqueCollectThemeStage> dicAntiqueCollectThemeStage = new Dictionary<int, UiAntiqueCollectThemeStage>();
            List<CAntiqueCollectThemeInfo> lstAntiqueCollectionThemeList = MoudlePlay.LogicAntique.ltCAntiqueCollectionThemeList;
            int nStageId = 0;
            if (lstAntiqueCollectionThemeList != null)
            {
                for (int i = 0; i < lstAntiqueCollectionThemeList.Count; i++)
                {
                    if (lstAntiqueCollectionThemeList[i] != null && lstAntiqueCollectionThemeList[i].Template != null)
                    {
                        nStageId = lstAntiqueCollectionThemeList[i].Template.nAntiqueStage;
                        if (!dicAntiqueCollectThemeStage.ContainsKey(nStageId))
                        {
                            dicAntiqueCollectThemeStage.Add(nStageId, new UiAntiqueCollectThemeStage(nStageId, new CAntiqueCollectThemeInfo[] { lstAntiqueCollectionThemeList[i] }));
                        }
                        else
                        {
                            dicAntiqueCollectThemeStage[nStageId].AddCollectThemeInfo(lstAntiqueCollectionThemeList[i]);
                        }
                    }
                }

                // Dictionary key order is not defined, so the stage keys are sorted ascending.
                // With the example above, the list becomes stages 1, 2, 3.
                List<int> StageList = new List<int>(dicAntiqueCollectThemeStage.Keys);
                StageList.Sort((x, y) => { return x < y ? -1 : x > y ? 1 : 0; });

                // Assigned only inside the null check, so a null source list leaves the field null
                // and Open returns early.
                m_ltAntiqueCollectThemeStage = new List<UiAntiqueCollectThemeStage>();
                for (int i = 0; i < StageList.Count; i++)
                {
                    m_ltAntiqueCollectThemeStage.Add(dicAntiqueCollectThemeStage[StageList[i]]);
                }
            }
        }

        /// <summary>
        /// 传递主题ID打开古玩收藏界面
        /// </summary>
        /// <param name="nThemeId"></param>
        public void Open(int nThemeId)
        {
            // The theme is stored before Open so the window and CollectAntique can use it.
            m_nThemeId = nThemeId;
            Open();
        }

        /// <summary>
        /// 根据收藏ID判断是否可以显示主题
        /// </summary>
        /// <param name="nThemeId"></param>
        /// <returns></returns>
        public bool IsCanShowThemeByCollectId(int nThemeId)
        {
            AntiqueCollectionListData info = null;
            // A theme can be shown when the role passes ComparisonLevel for its own open level or,
            // failing that, for the open level of entry nThemeId - 1. Unknown ids give false.
            // Example: theme 5 is locked but theme 4 passes, so theme 5 is shown. Theme 6, with 5
            // also locked, gives false.
            if (AData<AntiqueCollectionListData>.Dict.TryGetValue(nThemeId, out info) && info != null)
            {
                if (MoudlePlay.RoleInfo.ComparisonLevel(info.nOpenLevel))
                {
                    return true;
                }
                else if (AData<AntiqueCollectionListData>.Dict.TryGetValue(nThemeId - 1, out info) && info != null)
                {
                    return MoudlePlay.RoleInfo.ComparisonLevel(info.nOpenLevel);
                }
            }
            return false;
        }
        /// <summary>
        /// 打开古玩收藏套装
        /// </summary>
        /// <param name="info"></param>
        public void OpenAntiqueCollectSuite(CAntiqueCollectThemeInfo info)
        {
            if (info != null)
            {
                // Hands off to the suite logic owned by LogicAntique. A null info opens nothing.
                MoudlePlay.LogicAntique.UIAntiqueCollectSuiteLogic.Open(info);
            }
        }
        /// <summary>
        /// 古玩收藏重制
        /// </summary>
        private void OnReReleaseAntiqueCollect(CAntiqueCollectionStageInfo info)
        {
            // Passes LogicAntique's re-release event unchanged to the view's handler, if one is
            // attached.
            if (EventReleaseCollectAntique != null)
            {
                EventReleaseCollectAntique(info);
            }
        }
        /// <summary>
        /// 刷新古玩收藏信息
        /// </summary>
        private void OnRefreshAntiqueCollect(CAntiqueCollectionStageInfo info, int nThemeId = 0)
        {
            //关闭古玩收藏确认
            if (m_IUiAntiqueCollectSureLogic != null)
            {
                // An open confirm window is closed on every collect refresh, whether or not info
                // is null.
                m_IUiAntiqueCollectSureLogic.Close();
            }


            if (info != null)
            {
                if (m_uiCollectSuccessLogic == null)
                {
                    m_uiCollectSuccessLogic = new UiAntiqueCollectSuccessLogic();
                }
                // The handler is added on every collect while the popup object is reused, after
                // Open, since Open closes a showing popup and its Close clears the event. So each
                // popup fires the effect once.
                m_uiCollectSuccessLogic.Open(info);
                m_uiCollectSuccessLogic.EventShowCollectEffect += ShowColldectSuccessEffect;
                // Assigned with =, so the popup keeps only the latest closing callback. When the
                // popup raises EventClose, it passes the captured info and theme to
                // EventCollectAntique.
                m_uiCollectSuccessLogic.EventClose = delegate
                {
                    if (EventCollectAntique != null)
                    {
                        EventCollectAntique(info, nThemeId);
                    }
                };
            }
            else
            {
                // With no stage info there is no popup to show, so the view is told at once.
                if (EventCollectAntique != null)
                {
                    EventCollectAntique(info, nThemeId);
                }
            }
        }

        /// <summary>
        /// 打开收藏界面的方法
        /// </summary>
        /// <param name="antiqueCollectionListData"></param>
        public void Open(AntiqueCollectionListData antiqueCollectionListData)
        {
            if (antiqueCollectionListData != null)
            {
                // The data, the theme id and the row list are all set before Open so they are in
                // place when the window opens.
                m_aAntiqueCollectListData = antiqueCollectionListData;
                m_nThemeId = antiqueCollectionListData.iId;
                GetAniqueThemeCollect(antiqueCollectionListData);
				Open();
            } 
        }

        /// <summary>
        /// 获取表里的收藏信息
        /// </summary>
        /// <param name="antiqueCollectionListData"></param>
        public void GetAniqueThemeCollect(AntiqueCollectionListData antiqueCollectionListData)
        {
            if (antiqueCollectionListData != null)
            {
                // The same list object is cleared and refilled, so code holding
                // ltAntiqueCollectData sees the new rows. Null input leaves the previous contents.
                if (m_ltAntiqueCollectData == null)
                {
                    m_ltAntiqueCollectData = new List<AntiqueCollectionData>();
                }
                m_ltAntiqueCollectData.Clear();
                if (antiqueCollectionListData.arrAchievementIds != null)
                {
                    // Rows keep the order of arrAchievementIds. Ids with no AntiqueCollectionData
                    // row are skipped, so the list can be shorter than the array.
                    for (int i = 0; i < antiqueCollectionListData.arrAchievementIds.Length; i++)
                    {
                        AntiqueCollectionData aData = null;
                        if (AData<AntiqueCollectionData>.Dict.TryGetValue(antiqueCollectionListData.arrAchievementIds[i], out aData) && aData != null)
                        {
                            m_ltAntiqueCollectData.Add(aData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 收藏阶段列表
        /// </summary>
        public List<CAntiqueCollectionStageInfo> ltAntiqueCollectStageList
        {
            get { return m_ltAntiqueCollectStageList; }
        }

        /// <summary>
        /// 请求该朝代所有已收藏的古玩
        /// </summary>
        /// <param name="nThemeId"></param>
        public void GetAntiqueCollectStageList(int nThemeId)
        {
            // Replaces the list reference with the one LogicAntique returns. References taken
            // earlier from ltAntiqueCollectStageList still point at the old list.
            m_ltAntiqueCollectStageList = m_iMoudlePlay.LogicAntique.GetAntiqueCAntiqueCollectionStageList(nThemeId);
        }

        public override void Close()
        {
            // Resets what belongs to one opening: the auto-collect flag, the theme id, the popup
            // references and the LogicAntique subscriptions. The stage list, the selected stage
            // index and m_nCollectId are kept.
            bAutoCollect = false;
            if (m_uiCollectSuccessLogic != null)
            {
                // The effect handler is removed before the reference is dropped, so a later Close
                // of that popup no longer reaches ShowColldectSuccessEffect.
                m_uiCollectSuccessLogic.EventShowCollectEffect -= ShowColldectSuccessEffect;
            }
            m_uiCollectSuccessLogic = null;
            m_nThemeId = 0;
            // The tip reference is dropped without closing the tip. CloseAntiqueDetail is the
            // method that closes it.
            m_uiAntiqueInfoTipsLogic = null;
            m_iMoudlePlay.LogicAntique.EventCollectAntique -=
                OnRefreshAntiqueCollect;
            m_iMoudlePlay.LogicAntique.EventReleaseCollectAntique -=
                OnReReleaseAntiqueCollect;
            m_iMoudlePlay.LogicAntique.EventRefreshShowRedPoint -=
                OnRefreshAntiqueRedPoint;
            // Only this event is cleared. The view's other handlers stay attached across Close.
            EventShowCollectEffect = null;
            base.Close();
        }

        /// <summary>
        /// Passes the success popup's effect callback, with the collected id, on to the view.
        /// </summary>
        private void ShowColldectSuccessEffect(int nCollectId)
        {
            if (EventShowCollectEffect != null)
            {
                EventShowCollectEffect(nCollectId);
            }
        }
        /// <summary>
        /// 刷新古玩收藏红点
        /// </summary>
        private void OnRefreshAntiqueRedPoint(int nThemeId, int nCollectId)
        {
            if (EventRefreshShowRedPoint != null)
            {
                EventRefreshShowRedPoint(nThemeId, nCollectId);
            }
        }

        /// <summary>
        /// 获取古玩收藏总数
        /// </summary>
        /// <param name="aData"></param>
        /// <returns></returns>
        public int GetTotalCount(AntiqueDynastyData aData)
        {
            return 0;
        }

        /// <summary>
        /// 收藏界面打开后，由UI逻辑调用，向服务器请求古玩数据
        /// </summary>
        public void GetAllAntiqueFromBag()
        {
            // Asks ItemLogic to fetch the antiques whose AntiqueList GetCollecrtAntiqueItemInfo
            // later reads.
            m_iMoudlePlay.ItemLogic.GetAllAntique();
        }

        /// <summary>
        /// 请求所有收藏的古玩-方便收藏界面UI调用
        /// </summary>
        public void GetAntiqueCollectListByDynastyId()
        {
            m_iMoudlePlay.LogicAntique.SendCAntiqueCollectionListMsg();
        }

        /// <summary>
        /// 古玩收藏阶段点击查看详情打开Tip
        /// </summary>
        /// <param name="aAntiqueInfo"></param>
        public void OpenAntiqueDetail(CAntiqueItemInfo aAntiqueInfo)
        {
            // Creates a new tip object on every call and replaces the stored one, so
            // CloseAntiqueDetail reaches only the latest tip. The tip shows the release button and
            // hides the appraisal button.
            m_uiAntiqueInfoTipsLogic = new UiAntiqueInfoTipLogic(m_iMoudlePlay);
            m_uiAntiqueInfoTipsLogic.Open(aAntiqueInfo, true, false);
        }

        /// <summary>
        /// 古玩收藏界面关闭详细信息界面的方法
        /// </summary>
        public void CloseAntiqueDetail()
        {
            if (m_uiAntiqueInfoTipsLogic != null)
            {
                m_uiAntiqueInfoTipsLogic.Close();
            }
        }

        /// <summary>
        /// 换阶段
        /// </summary>
        /// <param name="nSelectStage"></param>
        /// <returns></returns>
        public bool ChangeCollectStage(int nSelectStage)
        {
            // Rejects indices outside the stage list, and stages whose template id fails
            // IsCanShowThemeByCollectId. A stage with no template is accepted. On false the
            // current selection stays as it was.
            if (m_ltAntiqueCollectThemeStage == null || nSelectStage >= m_ltAntiqueCollectThemeStage.Count || nSelectStage < 0)
            {
                return false;
            }
            if (m_ltAntiqueCollectThemeStage[nSelectStage].Template != null && !IsCanShowThemeByCollectId(m_ltAntiqueCollectThemeStage[nSelectStage].Template.iId))
            {
                return false;
            }
            nSelectAntiqueCollect = nSelectStage;
            return true;
        }
        /// <summary>
        /// 刷新赏鉴左右切换按钮
        /// </summary>
        /// <param name="bHasLeftBtn"></param>
        /// <param name="bHasRightBtn"></param>
        public void RefreshCollectStageBtn(
            ref bool bHasLeftBtn, ref bool bHasRightBtn,
            ref bool bHasLeftRedPoint, ref bool bHasRightRedPoint)
        {
            // When the stage list is missing, the ref flags keep whatever values the caller passed
            // in.
            if (m_ltAntiqueCollectThemeStage == null)
            {
                return;
            }
            //按钮显示，带有判断收藏红点
            bHasLeftBtn = nSelectAntiqueCollect > 0;
            // The left red point means any earlier stage, not only the next one, has a red point.
            bHasLeftRedPoint = bHasLeftBtn && IsNextAntiqueRedPoint(true);

            // The right button needs a later stage to exist and the current stage to report
            // IsOpenCollect. Example: with 3 stages and index 2 selected, Count - 1 = 2 is not
            // greater than 2, so there is no right button.
            bHasRightBtn = m_ltAntiqueCollectThemeStage.Count - 1 > nSelectAntiqueCollect && m_ltAntiqueCollectThemeStage[nSelectAntiqueCollect].IsOpenCollect();
            bHasRightRedPoint = bHasRightBtn && IsNextAntiqueRedPoint(false);
        }
        /// <summary>
        /// 根据左边还是右边切换判断是否有红点
        /// </summary>
        /// <param name="bLeft"></param>
        /// <returns></returns>
        bool IsNextAntiqueRedPoint(bool bLeft)
        {
            if (m_ltAntiqueCollectThemeStage != null)
            {
                // Walks outward from the neighbouring stage in one direction and stops at the
                // first stage with a red point. Null stages are skipped. Example: with index 1 of
                // 4, going right checks stages 2 then 3, and going left checks only stage 0.
                int nOffset = bLeft ? -1 : 1;
                int nNextIndex = nSelectAntiqueCollect + nOffset;
                while (nNextIndex >= 0 && nNextIndex < m_ltAntiqueCollectThemeStage.Count)
                {
                    if (m_ltAntiqueCollectThemeStage[nNextIndex] != null && IsNextAntiqueRedPoint(m_ltAntiqueCollectThemeStage[nNextIndex].nThemeStageLevel))
                    {
                        return true;
                    }
                    nNextIndex += nOffset;
                }
            }
            return false;

        }
        /// <summary>
        /// 判断阶段是否有红点
        /// </summary>
        /// <param name="nThemeStageLevel"></param>
        /// <returns></returns>
        bool IsNextAntiqueRedPoint(int nThemeStageLevel)
        {
            List<CAntiqueRedPoint> lstRedPoint = MoudlePlay.LogicAntique.ltAntiuqueRedPoint;
            if (lstRedPoint != null)
            {
                for (int i = 0; i < lstRedPoint.Count; i++)
                {
                    // Only the first red-point entry whose theme stage matches decides the result.
                    // Its open-level check is returned, and later entries for the same stage are
                    // never examined.
                    if (lstRedPoint[i].ThemeTempLate != null &&
                        lstRedPoint[i].ThemeTempLate.nAntiqueStage == nThemeStageLevel)
                    {
                        return MoudlePlay.RoleInfo.ComparisonLevel(lstRedPoint[i].ThemeTempLate.nOpenLevel);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 判断古玩收藏阶段是否有神秘凭证
        /// </summary>
        /// <param name="_condition"></param>
        /// <returns></returns>
        public bool IsAntiqueHasCondition(AntiqueCollectionData _condition)
        {
            return m_iMoudlePlay.LogicAntique.IsAntiqueHasCondition(_condition);
        }

        /// <summary>
        /// 古董是否在收藏
        /// </summary>
        /// <param name="nThemeId"></param>
        /// <param name="nCollectId"></param>
        /// <returns></returns>
        public bool IsExist(int nThemeId, int nCollectId)
        {
            // A theme and collect pair counts as collected only when LogicAntique returns a stage
            // info with CollectionData set.
            var info = m_iMoudlePlay.LogicAntique.GetAntiqueCollectionStageInfo(nThemeId, nCollectId);
            if (info != null && info.CollectionData != null)
            {
                return true;
            }
            return false;
        }
        public override E_UIForType UIType()
        {
            return E_UIForType.UI_Authenticate;
        }

        /// <summary>
        /// 获取收藏古玩模型信息
        /// </summary>
        /// <param name="nColllectId"></param>
        /// <returns></returns>
        public CAntiqueItemInfo GetCollecrtAntiqueItemInfo(int nColllectId)
        {
            AntiqueCollectionData _condition = AData<AntiqueCollectionData>.Dict[nColllectId];
            if (_condition != null)
            {
                // Candidates are bag antiques whose model id equals the row's assigned antique,
                // with VislbleDegressInfo present, nComplateState equal to 0 and nRealOrFake equal
                // to 0.
                List<CAntiqueItemInfo> ltAntiqueItemInfo = new List<CAntiqueItemInfo>();
                List<CItemBaseInfo> ltAntiqueInfo = m_iMoudlePlay.ItemLogic.AntiqueList;
                if (ltAntiqueInfo != null)
                {
                    // When the row has no assigned antique, the candidate list stays empty and
                    // null is returned.
                    if (_condition.nAssignAntiqueData != null)
                    {
                        for (int i = 0; i < ltAntiqueInfo.Count; i++)
                        {
                            if (ltAntiqueInfo[i] != null)
                            {
                                var antiqueItem = ltAntiqueInfo[i] as CAntiqueItemInfo;
                                if (antiqueItem != null)
                                {
                                    if (antiqueItem.nModelId == _condition.nAssignAntiqueData.iId && antiqueItem.VislbleDegressInfo != null && antiqueItem.VislbleDegressInfo.nComplateState == 0 && antiqueItem.nRealOrFake == 0)
                                    {
                                        ltAntiqueItemInfo.Add(ltAntiqueInfo[i] as CAntiqueItemInfo);
                                    }
                                }

                            }
                        }
                    }
                    if (ltAntiqueItemInfo != null)
                    {
                        // Sorting by ascending price puts the cheapest candidate first, and that
                        // one is returned. The result is null when no bag antique qualifies or
                        // when AntiqueList is null.
                        ltAntiqueItemInfo.Sort(SortAntiquePrice);
                        if (ltAntiqueItemInfo.Count > 0)
                        {
                            return ltAntiqueItemInfo[0];
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Orders by VisibleInfo.nAntiquePriceValue, ascending. A null item or a missing
        /// VisibleInfo compares as equal. Example: prices 300 and 120 return 1, so 120 sorts first.
        /// </summary>
        private int SortAntiquePrice(CAntiqueItemInfo x, CAntiqueItemInfo y)
        {
            if (x != null && y != null)
            {
                int dir = 1;
                if (x.VisibleInfo != null && y.VisibleInfo != null)
                {
                    if (x.VisibleInfo.nAntiquePriceValue > y.VisibleInfo.nAntiquePriceValue)
                        return dir;
                    if (x.VisibleInfo.nAntiquePriceValue < y.VisibleInfo.nAntiquePriceValue)
                        return -dir;
                    return 0;
                }
            }
            return 0;
        }
        /// <summary>
        /// 打开古玩收藏确认界面
        /// </summary>
        /// <param name="antiqueItemInfo"></param>
        /// <param name="nCollectId"></param>
        public void OpenCollectSure(CAntiqueItemInfo antiqueItemInfo, int nCollectId, int nThemeId)
        {
            // One confirm object is kept and reused. Its Open closes a showing window before
            // storing the new item and ids, and OnRefreshAntiqueCollect closes it after a collect.
            if (m_IUiAntiqueCollectSureLogic == null)
            {
                m_IUiAntiqueCollectSureLogic = new UiAntiqueCollectSureLogic(m_iMoudlePlay);
            }
            m_IUiAntiqueCollectSureLogic.Open(antiqueItemInfo, nCollectId, nThemeId);
        }

        /// <summary>
        /// 收藏古玩
        /// </summary>
        /// <param name="antiqueItemInfo"></param>
        /// <param name="nCollectId"></param>
        public void CollectAntique(CAntiqueItemInfo antiqueItemInfo, int nCollectId)
        {
            // Sends the same message as the confirm window's Sure, but directly. The bag type
            // comes from the item's model data.
            if (MoudlePlay != null && antiqueItemInfo != null)
            {
                // Uses the theme stored by Open(int), Open(AntiqueCollectionListData) or
                // AnalyseParas, not a parameter. It sends 0 after Close.
                MoudlePlay.LogicAntique.SendCCollectAntiqueMsg(m_nThemeId, antiqueItemInfo.strUid, nCollectId, (E_BagType)antiqueItemInfo.aModelData.bag_type);
            }
        }
        /// <summary>
        /// 打开古玩收藏详情界面
        /// </summary>
        /// <param name="nCollectId"></param>
        public void OpenAntiquePreview(int nCollectId)
        {
            // Makes a new preview object on each call. An unknown collect id leaves it unopened.
            var previewLogic = new UiAntiqueCollectPreviewLogic();
            previewLogic.Open(nCollectId);
        }
        /// <summary>
        /// 获取收藏进度
        /// </summary>
        /// <param name="antiqueCollectionListData"></param>
        /// <returns></returns>
        public string GetCollectProgress(AntiqueCollectionListData antiqueCollectionListData)
        {
            // Builds "collected/total", where collected is the size of LogicAntique's stage list
            // for the theme id (0 when that list is null) and total is the number of achievement
            // ids. Example: 3 stage infos and 8 ids give "3/8". Null data or null ids give null.
            if (antiqueCollectionListData != null && antiqueCollectionListData.arrAchievementIds != null)
            {
                int nAchievementIdsCount = antiqueCollectionListData.arrAchievementIds.Length;
                int nCount = 0;
                List<CAntiqueCollectionStageInfo> lstCollectStageInfo = m_iMoudlePlay.LogicAntique.GetAntiqueCAntiqueCollectionStageList(antiqueCollectionListData.iId);
                if (lstCollectStageInfo != null)
                {
                    nCount = lstCollectStageInfo.Count;
                }
                return nCount + "/" + nAchievementIdsCount;
            }
            return null;
        }
        /// <summary>
        /// 点击打开古玩收藏一个详细的Item界面
        /// </summary>
        /// <param name="aAntiqueItemInfo"></param>
        public void OpenAntiqueTip(CAntiqueItemInfo aAntiqueItemInfo, string strCollectionName = null)
        {
            if (aAntiqueItemInfo != null)
            {
                // Makes a new tips object per click. The collection name is set on strItemName
                // after OpenWithItemInfo has run.
                UiItemTipsLogic UiItemTipslogic = new UiItemTipsLogic(m_iMoudlePlay);
                UiItemTipslogic.OpenWithItemInfo(aAntiqueItemInfo, null, null, false, true, false, false, true);
                UiItemTipslogic.strItemName = strCollectionName;
            }
        }

        /// <summary>
        /// 获取收藏的古董
        /// </summary>
        public CAntiqueItemInfo GetCollectAntique(int nThemeId, int nCollect)
        {
            if (m_iMoudlePlay != null)
            {
                return m_iMoudlePlay.LogicAntique.GetAntiqueCollectionInfo(nThemeId, nCollect);
            }
            return null;
        }
        /// <summary>
        /// 判断是否完成该主题收藏
        /// </summary>
        /// <param name="antiqueCollectionListData"></param>
        /// <returns></returns>
        public bool IsFinish(AntiqueCollectionListData antiqueCollectionListData)
        {
            if (antiqueCollectionListData != null && antiqueCollectionListData.arrAchievementIds != null)
            {
                // Uses the same counts as GetCollectProgress and reports finished when they are
                // equal, for example 8 of 8. An empty id array with no stage list gives 0 == 0, so
                // it counts as finished.
                int nAchievementIdsCount = antiqueCollectionListData.arrAchievementIds.Length;
                int nCount = 0;
                List<CAntiqueCollectionStageInfo> lstCollectStageInfo = m_iMoudlePlay.LogicAntique.GetAntiqueCAntiqueCollectionStageList(antiqueCollectionListData.iId);
                if (lstCollectStageInfo != null)
                {
                    nCount = lstCollectStageInfo.Count;
                }
                if (nCount == nAchievementIdsCount)
                {
                    return true;
                }
            }
            return false;
        }

        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();

            // On reconnect, a showing confirm window is closed and the view is asked, through
            // EventRefreshAntiqueInfo, to refresh its details.
            if (m_IUiAntiqueCollectSureLogic != null
                && m_IUiAntiqueCollectSureLogic.IsShowing)
            {
                m_IUiAntiqueCollectSureLogic.Close();
            }

            if (EventRefreshAntiqueInfo != null)
            {
                EventRefreshAntiqueInfo();
            }
        }
        //窗口二次打开重新分析参数
        public override void AnalyseParas(int nPara1, int nPara2)
        {
            // Para1 is the theme. Para2 is the collect id and also turns auto-collect on when it
            // is nonzero. Example: (12, 305) sets theme 12, collect 305 and auto-collect on. (12,
            // 0) leaves auto-collect off and the collect id at 0.
            m_nThemeId = nPara1;
            bAutoCollect = nPara2 != 0;
            m_nCollectId = nPara2;
        }
        /// <summary>
        /// No-argument signature used by EventRefreshAntiqueInfo, which is raised from
        /// ReconnectRefresh.
        /// </summary>
        public delegate void DelegateRefreshMountInfo();
        /// <summary>
        /// 刷新显示红点
        /// </summary>
        /// <param name="nThemeId"></param>
        /// <param name="nCollectId"></param>
        public delegate void DelegateRefreshShowRedPoint(int nThemeId, int nCollectId);
        /// <summary>
        /// 收藏信息刷新
        /// </summary>
        /// <param name="info"></param>
        /// <param name="nThemeId"></param>
        public delegate void DelegateCollectAntique(CAntiqueCollectionStageInfo info, int nThemeId = 0);
        /// <summary>
        /// 收藏一件古玩的重新铸造回调函数
        /// </summary>
        /// <param name="info"></param>
        public delegate void DelegateReleaseCollectAntique(CAntiqueCollectionStageInfo info);

        /// <summary>
        /// 收藏古玩成功，展示卷轴动画
        /// </summary>
        /// <param name="nCollectId"></param>
        public delegate void DelegateShowCollectEffect(int nCollectId);
    }
}
