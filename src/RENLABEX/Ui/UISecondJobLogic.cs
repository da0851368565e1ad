/*
 * Drives the second-profession window. Open asks the server for the player's profession list and
 * queues the main prefab plus five panel prefabs. InitLogic registers the level-up (661) and
 * advancement (242) reply handlers, and Close unregisters them. Assigning CurrentShowSecondJob
 * reloads the level row for that profession and rebuilds the current-level play-method list.
 * GetBaseInfo also fills the property bonuses and the full play-method list. Requests go out
 * through ATPackage, and the reply handlers refresh state from RoleInfo's profession list and
 * report success to the view through public delegates.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 二次职业
    /// </summary>
    public class UISecondJobLogic : UiFrameViewLogic
    {

        /// <summary>
        /// 二次职业界面
        /// </summary>
        private const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_SecondJobMainWindow/ui_SecondJob_SecondJobMainWindow.prefab";

        /// <summary>
        /// 职业+按钮路径
        /// </summary>
        public const string strJobItemPath =
            "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_SecondJobMainWindow/SecondJobMainWindow_secondjoblistModel.prefab";

        /// <summary>
        /// 属性面板路径
        /// </summary>
        public const string strPropertyItemPath =
            "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_SecondJobMainWindow/SecondJobMainWindow_propertyModel.prefab";

        /// <summary>
        /// 玩法面板路径
        /// </summary>
        public const string strPlayingItemPath =
            "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_SecondJobMainWindow/SecondJobMainWindow_playingmathodModel.prefab";

        /// <summary>
        /// 经验书面板路径
        /// </summary>
        public const string strExperienceBookPath =
            "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_SecondJobMainWindow/SecondJobMainWindow_bookModel.prefab";

        /// <summary>
        /// Panel prefab for the degree-rising item; Open queues it as an EPanel resource along with
        /// the other item panels.
        /// </summary>
        public const string strDegreePath =
            "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_SecondJobMainWindow/SecondJobMainWindow_degreerisingitemModel.prefab";

        //------------------------------------------------------------
        private CMoudlePlay m_aMoudlePlay = null;

        /// <summary>
        /// Backing field for CurrentShowSecondJob. The reply handlers and CalculateLevelAndExp
        /// change the level, exp and book count on this object in place, while the reply handlers
        /// replace the whole object through the property so that the setter's refresh runs.
        /// </summary>
        private CInterestInfo m_CurrentShowSecondJob;
        /// <summary>
        /// 是否选择了经验书
        /// true 选择了经验书 false 没有
        /// </summary>
        public Boolean SelectExpBook { get; set; }

        /// <summary>
        /// The module is the route to the network connection (Master.NetGame), the player's
        /// RoleInfo and other windows, so every request and jump in this class depends on it being
        /// set.
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        /// <summary>
        /// Play methods built from the level row's AllDesIds and AllBtns; only GetPlayingMethodData
        /// fills it, and GetBaseInfo is its caller here.
        /// </summary>
        public List<PlayingMethodData> PlayingMethodList = new List<PlayingMethodData>();
        /// <summary>
        /// Play methods for the current level, rebuilt by GetCurPlayingMethodData each time
        /// CurrentShowSecondJob is assigned.
        /// </summary>
        public List<PlayingMethodData> CurLevelPlayingMethodList = new List<PlayingMethodData>(); 

        public UISecondJobLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 当前显示的二次职业
        /// </summary>
        public CInterestInfo CurrentShowSecondJob
        {
            get { return m_CurrentShowSecondJob; }
            // The order matters: the level row is loaded first, because the play-method rebuild
            // inside SetCurLevelJob reads CurrentLevelJob.
            set
            {
                m_CurrentShowSecondJob = value;
                SetCurLevelJob();
            }
        }

        /// <summary>
        /// 当前显示职业的等级信息
        /// </summary>
        public InterestLevelData CurrentLevelJob { get; set; }
        /// <summary>
        /// 当前等级属性增加情况
        /// </summary>
        public IdAndIntValue[] CurJobPropertiesCount { get; set; }
        /// <summary>
        /// 玩家已拥有的二次职业列表
        /// </summary>
        public List<CInterestInfo> InterestInfoList
        {
            get
            {
                // Returns null when there is no module or no role info; otherwise it returns
                // RoleInfo.InterestInfoList, which the reply handlers search by template id.
                if (m_aMoudlePlay == null || m_aMoudlePlay.RoleInfo == null)
                {
                    return null;
                }
                return m_aMoudlePlay.RoleInfo.InterestInfoList;
            }
        }

        public override void Open()
        {
            // The list request (239) is sent before the resources are queued. The window prefab is
            // the EUi resource and the five item prefabs are EPanel, and base.Open runs last so
            // that it sees all six entries.
            ATPackage.Instance.SendToServer(new CRequestInterestListMsg239(), m_aMoudlePlay.Master.NetGame);
            AddNeedResources(strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(strJobItemPath, TUiResourceType.EPanel);
            AddNeedResources(strPropertyItemPath, TUiResourceType.EPanel);
            AddNeedResources(strPlayingItemPath, TUiResourceType.EPanel);
            AddNeedResources(strExperienceBookPath, TUiResourceType.EPanel);
            AddNeedResources(strDegreePath, TUiResourceType.EPanel);
            base.Open();
        }

        /// <summary>
        /// The two reply handlers stay registered from here until Close. The book-use reply (143)
        /// is instead registered per request in UseExperienceBooks.
        /// </summary>
        public override void InitLogic()
        {
            
            //二次职业升级响应
            ATPackage.Instance.RegistResponseCallback<SInterestLevelUpResultMsg661>(661, UseExpBookDownMsg);
            //二次职业进阶响应
            ATPackage.Instance.RegistResponseCallback<SInterestUpgradeResultMsg242>(242, UpGradeDownMsg);
            base.InitLogic();
        }

        public override void Close()
        {
            // Besides the two handlers from InitLogic, the 143 handler is also removed here. It is
            // normally removed only when its reply arrives, so a book use that is still waiting
            // when the window closes is dropped.
            base.Close();
            //二次职业升级响应
            ATPackage.Instance.UnregistResponseCallBack<SInterestLevelUpResultMsg661>(661, UseExpBookDownMsg);
            //二次职业进阶响应
            ATPackage.Instance.UnregistResponseCallBack<SInterestUpgradeResultMsg242>(242, UpGradeDownMsg);
            //经验书使用响应
            ATPackage.Instance.UnregistResponseCallBack<SRoleUseItemResult143>(143, UseExperienceBooksResult);
        }

        /// <summary>
        /// 匹配玩法里文字
        /// </summary>
        /// <param name="nOrderIndex"></param>
        public TxtData MatchTxt(int nOrderIndex)
        {
            // Maps an order index of 1 to 10 onto consecutive text ids, and any other index onto
            // the same id as index 1. For example, 3 gives 90090274, and 0 or 11 gives 90090272.
            // If the id is not in the text table, TryGetValue leaves the result null.
            int nId;
            switch (nOrderIndex)
            {

                case 1:
                    nId = 90090272;
                    break;
                case 2:
                    nId = 90090273;
                    break;
                case 3:
                    nId = 90090274;
                    break;
                case 4:
                    nId = 90090275;
                    break;
                case 5:
                    nId = 90090276;
                    break;
                case 6:
                    nId = 90090277;
                    break;
                case 7:
                    nId = 90090278;
                    break;
                case 8:
                    nId = 90090279;
                    break;
                case 9:
                    nId = 90090280;
                    break;
                case 10:
                    nId = 90090281;
                    break;
                default:
                    nId = 90090272;
                    break;
            }
            TxtData mTxtData = null;
            AData<TxtData>.Dict.TryGetValue(nId, out mTxtData);
            return mTxtData;
        }


        /// <summary>
        /// 判断点击进阶时候的类型
        /// </summary>
        /// <returns></returns>
        public EUpType JudgeUpType()
        {
            // The profession's nState is cast directly to EUpType, so the enum values have to
            // match the state numbers stored in CInterestInfo.
            return (EUpType) CurrentShowSecondJob.nState;
        }

        /// <summary>
        /// 改变二次职业
        /// </summary>
        public void SetCurLevelJob()
        {
            // The level row is keyed by the profession's nID and its current nLevel. The
            // current-level play-method list is derived from this row, so it must be loaded first.
            CurrentLevelJob = InterestLevelData.GetLevelDataByInterestIdAndLevel(CurrentShowSecondJob.nID,
                CurrentShowSecondJob.nLevel);
            GetCurPlayingMethodData();
        }
        /// <summary>
        /// 当前等级属性加成
        /// </summary>
        public void SetCurJobProperties()
        {
            // The setter of CurrentShowSecondJob does not call this, so the bonus array reflects
            // the profession and level at the time of the last call (GetBaseInfo in this class).
            CurJobPropertiesCount = InterestLevelData.GetPropAddCountByLevel(CurrentShowSecondJob.nID, CurrentShowSecondJob.nLevel);
        }

        /// <summary>
        /// 经验书物品点击
        /// </summary>
        /// <param name="nItemId"></param>
        public void UseExperienceBooks(int nItemId)
        {
            //物品数量是否大于0
            if (CurrentShowSecondJob.UseBookCount <= 0)
            {
                // With no uses left, nothing is sent and no reply handler is registered.
                return;
            }
            // The handler is registered for this single request; UseExperienceBooksResult
            // unregisters itself when the reply arrives.
            ATPackage.Instance.RegistResponseCallback<SRoleUseItemResult143>(143, UseExperienceBooksResult);
            CRoleUseItem142 vMsg = new CRoleUseItem142();
            vMsg.itemId = nItemId;
            vMsg.isBind = -1;
            // One item is used per click, and the bag type comes from the item table for that item
            // id.
            vMsg.itemNum = 1;
            vMsg.bagType = ItemBaseData.GetBagType(nItemId);
            ATPackage.Instance.SendToServer(vMsg, m_aMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 操作升级
        /// </summary>
        public void LevelUpMsg(int nItem)
        {
            // The request uses the template id (TemplateData.iId) rather than nID, and nItem is
            // sent as the number of level-ups. The reply comes back on 661 to UseExpBookDownMsg.
            CInterestLevelUpMsg660 vMsg = new CInterestLevelUpMsg660();
            vMsg.interestId = CurrentShowSecondJob.TemplateData.iId;
            vMsg.levelUpTimes =nItem;
            ATPackage.Instance.SendToServer(vMsg, m_aMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 技能域
        /// </summary>
        public void OpenSkill()
        {
            // OpenSkill, OpenIntensify and OpenRune each only ask the module to open another
            // window by its UI type.
            MoudlePlay.OpenUiForType(E_UIForType.UI_Skill);
        }
        /// <summary>
        /// 装备强化
        /// </summary>
        public void OpenIntensify()
        {
            MoudlePlay.OpenUiForType(E_UIForType.UI_Strengthen);
        }
        /// <summary>
        /// 打开龙魂域
        /// </summary>
        public void OpenRune()
        {
            MoudlePlay.OpenUiForType(E_UIForType.UI_GuiFu);
        }

        /// <summary>
        /// 发送职业升级
        /// </summary>
        public void OpGradeUpMsg()
        {
            // The request is sent only when the template id is positive. The reply comes back on
            // 242 to UpGradeDownMsg.
            if (CurrentShowSecondJob.TemplateData.iId > 0)
            {
                CInterestUpgradeMsg241 vMsg = new CInterestUpgradeMsg241();
                vMsg.interestId = CurrentShowSecondJob.TemplateData.iId;
                ATPackage.Instance.SendToServer(vMsg, m_aMoudlePlay.Master.NetGame);
            }
        }
        
        /// <summary>
        /// 进入二次职业获取必要数据
        /// </summary>
        public void GetBaseInfo()
        {
            // GetPlayingMethodData reads CurrentLevelJob, so it must run after SetCurLevelJob has
            // loaded the row for the current profession and level.
            SetCurJobProperties();
            SetCurLevelJob();
            GetPlayingMethodData();
        }
        /// <summary>
        /// 打开金钱物品提示
        /// </summary>
        /// <param name="aItemData"></param>
        public void OpenMoneyItemTip(ItemBaseData aItemData)
        {
            // A null item opens nothing; otherwise each call creates a new tips logic for that
            // item.
            if (aItemData != null)
            {
                UiItemTipsLogic vUiItemTips = new UiItemTipsLogic(m_aMoudlePlay);
                vUiItemTips.OpenWithItemData(aItemData);
            }
        }


        /// <summary>
        /// 经验书使用返回
        /// </summary>
        /// <param name="vServerMsg"></param>
        private void UseExperienceBooksResult(SRoleUseItemResult143 vServerMsg)
        {
            // Unregistering first means each registration handles exactly one reply. On success,
            // the local book count drops by one and the level row is reloaded. CurrentLevelJob is
            // assigned directly rather than through the CurrentShowSecondJob setter, so
            // CurLevelPlayingMethodList is not rebuilt. On failure nothing changes and the
            // delegate is not called, so OnUseExperBookSuccessful only ever receives true.
            ATPackage.Instance.UnregistResponseCallBack<SRoleUseItemResult143>(143, UseExperienceBooksResult);
            if (vServerMsg.result == 1)
            {
                CurrentShowSecondJob.UseBookCount--;
                CurrentLevelJob = InterestLevelData.GetLevelDataByInterestIdAndLevel(CurrentShowSecondJob.nID,
                    CurrentShowSecondJob.nLevel);
                if (OnUseExperBookSuccessful != null)
                {
                    OnUseExperBookSuccessful(vServerMsg.result == 1);
                }
            }
        }

        /// <summary>
        /// 计算等级和经验
        /// </summary>
        /// <param name="vCurExp"></param>
        private void CalculateLevelAndExp(int vCurExp)
        {
            // The argument is only compared; the subtraction works on nCurExp, so callers pass the
            // current exp. The method levels up as long as exp covers the current row's
            // requirement, and it copies the new level and exp to the matching RoleInfo entry. For
            // example, with exp 250 and a row needing 100, exp becomes 150 at level +1. If the
            // next row needs 120, the recursion leaves exp 30 at level +2.
            if (vCurExp >= CurrentLevelJob.exp)
            {
                //升级操作
                CurrentShowSecondJob.nCurExp -= CurrentLevelJob.exp;
                CurrentShowSecondJob.nLevel++;
                //更新Roleinfo中当前显示职业的等级
                //重新获取二次职业数据
                CInterestInfo mTmpInterestInfo =
                    InterestInfoList.Find(p => p.TemplateData.iId == CurrentShowSecondJob.TemplateData.iId);
                mTmpInterestInfo.nLevel = CurrentShowSecondJob.nLevel;
                mTmpInterestInfo.nCurExp = CurrentShowSecondJob.nCurExp;
                CurrentLevelJob = InterestLevelData.GetLevelDataByInterestIdAndLevel(
                    CurrentShowSecondJob.TemplateData.iId,
                    CurrentShowSecondJob.nLevel);
                if (CurrentShowSecondJob.nCurExp >= CurrentLevelJob.exp)
                {
                    CalculateLevelAndExp(CurrentShowSecondJob.nCurExp);
                }
            }
        }

        /// <summary>
        /// 升级返回
        /// </summary>
        /// <param name="vServerMsg"></param>
        private void UseExpBookDownMsg(SInterestLevelUpResultMsg661 vServerMsg)
        {
            // Takes the RoleInfo entry with the same template id and assigns it through the
            // property, whose setter reloads the level row and the current play methods. This runs
            // whether or not the level-up succeeded, and the delegate receives result == 1.
            CurrentShowSecondJob =
                InterestInfoList.Find(p => p.TemplateData.iId == CurrentShowSecondJob.TemplateData.iId);
            CurrentLevelJob = InterestLevelData.GetLevelDataByInterestIdAndLevel(CurrentShowSecondJob.nID,
                CurrentShowSecondJob.nLevel);
            if (OnLevelUpResult != null)
            {
                OnLevelUpResult(vServerMsg.result == 1);
            }
        }

        /// <summary>
        /// 进阶返回
        /// </summary>
        /// <param name="vServerMsg"></param>
        private void UpGradeDownMsg(SInterestUpgradeResultMsg242 vServerMsg)
        {
            // Unlike the level-up reply, the profession is refreshed only on success, but the
            // delegate is called in both cases with the success flag.
            if (vServerMsg.result == 1)
            {
                CurrentShowSecondJob =
                        InterestInfoList.Find(p => p.TemplateData.iId == CurrentShowSecondJob.TemplateData.iId);
                CurrentLevelJob = InterestLevelData.GetLevelDataByInterestIdAndLevel(CurrentShowSecondJob.nID,
                    CurrentShowSecondJob.nLevel);
            }
            if (OnUpGradeResult != null)
            {
                OnUpGradeResult(vServerMsg.result == 1);
            }
        }

        /// <summary>
        /// 匹配玩法描述
        /// </summary>
        private void GetPlayingMethodData()
        {
            // The list is cleared first so repeated calls don't duplicate entries. A null
            // AllDesIds leaves it empty, and each id is paired with the AllBtns entry at the same
            // index.
            PlayingMethodList.Clear();
            if (CurrentLevelJob.AllDesIds == null)
                return;
            for (int i = 0; i < CurrentLevelJob.AllDesIds.Length; i++)
            {
                MatchingPlayingMethodData(ref PlayingMethodList, CurrentLevelJob.AllDesIds, CurrentLevelJob.AllBtns, i);
            }
        }
        /// <summary>
        /// 获取当前职业的玩法
        /// </summary>
        private void GetCurPlayingMethodData()
        {
            // Uses the level's own arrDesID and arrGoParaBtn when arrDesID has entries. Otherwise
            // it falls back to the first two entries of AllDesIds and AllBtns.
            // MatchingPlayingMethodData ignores out-of-range indexes, so an AllDesIds of length 1
            // yields a single entry.
            CurLevelPlayingMethodList.Clear();
            if (CurrentLevelJob.arrDesID != null && CurrentLevelJob.arrDesID.Length > 0)
            {
                for (int i = 0; i < CurrentLevelJob.arrDesID.Length; i++)
                {
                    MatchingPlayingMethodData(ref CurLevelPlayingMethodList, CurrentLevelJob.arrDesID, CurrentLevelJob.arrGoParaBtn, i);
                }
            }else
            {
                if (CurrentLevelJob.AllDesIds == null)
                    return;
                int count = 2;
                for (int i = 0; i < count; i++)
                {
                    MatchingPlayingMethodData(ref CurLevelPlayingMethodList, CurrentLevelJob.AllDesIds, CurrentLevelJob.AllBtns, i);
                }
            }
        }

        /// <summary>
        /// 匹配玩法表的描述
        /// </summary>
        /// <param name="nIds"></param>
        /// <param name="i"></param>
        private void MatchingPlayingMethodData(ref List<PlayingMethodData> PlayingList, int[] nIds, GoParaButtonInfo[] vBtns, int i)
        {
            // Indexes past the end of the id array and ids missing from the text table are
            // skipped, so PlayIndex keeps the source position and may have gaps. The button is
            // optional. For example, ids [a, b, c] with buttons [x] give (0, a, x), (1, b, null)
            // and (2, c, null) when all three texts exist.
            TxtData aShowTxt = null;
            if (nIds.Length <= i)
                return;
            if (AData<TxtData>.Dict.TryGetValue(nIds[i], out aShowTxt))
            {
                GoParaButtonInfo aGotoBtn = null;
                if (vBtns != null && vBtns.Length > 0 && vBtns.Length > i)
                {
                    aGotoBtn = vBtns[i];
                }
                PlayingMethodData aData = new PlayingMethodData(i, aShowTxt, aGotoBtn);
                PlayingList.Add(aData);
            }
        }

        /// <summary>
        /// 界面类型
        /// </summary>
        /// <returns></returns>
        public override E_UIForType UIType()
        {
            return E_UIForType.UI_InterestList;
        }

        public delegate void OnChangeExpBookHandler(int nBookId);
        public delegate void OnChangeSecondJobHandler();
        /// <summary>
        /// OnLevelUpResult, OnUpGradeResult and OnUseExperBookSuccessful are raised from the reply
        /// handlers with result == 1, after a null check, so an unsubscribed delegate is simply
        /// skipped.
        /// </summary>
        public delegate void OnLevelUpResultHandler(Boolean bSucceed);
        public delegate void OnUpGradeResultHandler(Boolean bSucceed);
        public delegate void OnUseExperBookSuccessfulHandler(Boolean bSucceed);
        public OnChangeSecondJobHandler OnChangeSecondJob;
        public OnUseExperBookSuccessfulHandler OnUseExperBookSuccessful;
        public OnLevelUpResultHandler OnLevelUpResult;
        public OnUpGradeResultHandler OnUpGradeResult;
        public OnChangeExpBookHandler OnChangeExpBook;
    }

    /// <summary>
    /// PlayIndex is the entry's position in the source id array, not its position in the list that
    /// holds it.
    /// </summary>
    public class PlayingMethodData
    {
        public int PlayIndex { get; set; }
        public TxtData ShowLabel { get; set; }
        public GoParaButtonInfo GoToBtn { get; set; }

        public PlayingMethodData(int nIndex, TxtData vShowLabel, GoParaButtonInfo vGotoBtn)
        {
            PlayIndex = nIndex;
            ShowLabel = vShowLabel;
            GoToBtn = vGotoBtn;
        }
    }
}
