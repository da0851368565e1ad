/*
 * Drives the union technology study window by tracking the selected technology type tab and the
 * selected technology, and by handing per-type lists to the view. Open subscribes to the study
 * module's events, clears the red point and selects the first technology of the current type.
 * Close unsubscribes, drops the per-type cache and resets the type to 1. Module events and user
 * clicks reach the view only through the three Action callbacks, which the view must assign. An
 * upgrade is checked locally against owned items before the request goes to the study module.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{    
    /// <summary>
    /// 科技学习窗口UiLogic
    /// </summary>
    public class UiUnionTechStudyLogic : UiFrameViewLogic
    {
        private const string strDesigeerPath = ConstPathCommon.const_UI_Path_PreFabs + "/package_ui_UnionWindow/ui_Union_ExplainWindow.prefab";
        public const string strItemPath = ConstPathCommon.const_UI_Path_PreFabs + "/package_ui_UnionWindow/UnionExplain_LeftModel.prefab";
        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        /// <summary>
        /// Starts at 1 and returns to 1 on Close. GetTechnologyInfos treats 0 as a request for the
        /// whole unfiltered list.
        /// </summary>
        private int m_nCurrentSkillType = 1;
        private SingleTechnologyInfo m_aCurSelectedInfo;
        /// <summary>
        /// Holds filtered lists keyed by technology type. They are built lazily by
        /// GetTechnologyInfos and discarded on Close.
        /// </summary>
        private Dictionary<int, List<SingleTechnologyInfo>> dicTechItems;

        public Action RefreshTheDesigner;
        public Action<SingleTechnologyInfo> RefreshSingleSkillClick;
        public Action<SingleTechnologyInfo> RefreshSingleSkillUpgrade;

        public UiUnionTechStudyLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public int CurrentSkillType
        {
            get { return m_nCurrentSkillType; }
        }

        public SingleTechnologyInfo CurSelectedInfo
        {
            get { return m_aCurSelectedInfo; }
        }

        public override void Open()
        {
            // Returning early while showing keeps the handlers from being added a second time.
            if (IsShowing)
            {
                return;
            }
            SetEvents(true);
            //红点操作
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionTechStudy, false, false);
            // The selection is left unchanged when the current type has no entries.
            if (GetTechnologyInfos() != null && GetTechnologyInfos().Count > 0)
            {
                m_aCurSelectedInfo = GetTechnologyInfos()[0];
            }

            AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            AddNeedResources(strItemPath, TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            SetEvents(false);
            dicTechItems = null;
            m_nCurrentSkillType = 1;
            base.Close();
        }

        /// <summary>
        /// Adding and removing must stay paired through Open and Close. A missing removal would
        /// leave this window's handlers on the shared study module after it closes.
        /// </summary>
        private void SetEvents(bool IsListen)
        {
            if (IsListen)
            {
                MoudlePlay.LogicUnion.UnionTechStudy.TechnologyUpSuccess += HandleTechnologyUpSuccess;
                MoudlePlay.LogicUnion.UnionTechStudy.UnionTechnologyInfoRefresh += HandleUnionTechnologyInfoRefresh;
            }
            else
            {
                MoudlePlay.LogicUnion.UnionTechStudy.TechnologyUpSuccess -= HandleTechnologyUpSuccess;
                MoudlePlay.LogicUnion.UnionTechStudy.UnionTechnologyInfoRefresh -= HandleUnionTechnologyInfoRefresh;           
            }
        }

        /// <summary>
        /// 全部设计图信息更新
        /// </summary>
        private void HandleUnionTechnologyInfoRefresh()
        {
            if (RefreshTheDesigner!=null)
            {
                RefreshTheDesigner();
            }
        }

        /// <summary>
        /// 科技升级
        /// </summary>
        /// <param name="successInfo"></param>
        private void HandleTechnologyUpSuccess(SingleTechnologyInfo successInfo)
        {
            if (RefreshSingleSkillUpgrade!=null)
            {
                RefreshSingleSkillUpgrade(successInfo);
            }
        }
        /// <summary>
        /// 点击技能类型
        /// </summary>
        /// <param name="type"></param>
        public void OnClickSkillType(int type)
        {
            // Reselecting the current tab does nothing, so the chosen technology stays selected.
            if (m_nCurrentSkillType == type)
            {
                return;
            }
            m_nCurrentSkillType = type;
            // Switching to a type with no entries keeps the previous selection, which then belongs
            // to a different type.
            if (GetTechnologyInfos().Count > 0)
            {
                m_aCurSelectedInfo = GetTechnologyInfos()[0];
            }
            //刷新科技设计图界面
            if (RefreshTheDesigner != null)
            {
                RefreshTheDesigner();
            }
        }
        /// <summary>
        /// 点击某一科技
        /// </summary>
        /// <param name="selectedInfo"></param>
        public void OnClickTheOneTec(SingleTechnologyInfo selectedInfo)
        {
            m_aCurSelectedInfo = selectedInfo;
            if (RefreshSingleSkillClick!=null)
            {
                RefreshSingleSkillClick(m_aCurSelectedInfo);
            }
        }

        /// <summary>
        /// Sends the upgrade request only when a technology is selected, it is marked studyable and
        /// every next-level need is covered by the owned count ignoring binding. On the first
        /// shortfall the method stops, and it shows a notice only for two specific item ids. For
        /// example, a need of 5 with 3 owned stops the upgrade, while a need of 5 with 5 owned
        /// passes.
        /// </summary>
        public void OnClickUpGrade()
        {
            //用于判断是否能升级
            if (m_aCurSelectedInfo != null)
            {
                if (!m_aCurSelectedInfo.isCanStudy)
                {
                    return;
                }

                //客户端根据升级所需道具进行判断，不足则飘出不足提示log，通知玩家。
                if (m_aCurSelectedInfo.arrNextLvItemNeeds != null)
                {
                    for (int i = 0, len = m_aCurSelectedInfo.arrNextLvItemNeeds.Length; i < len; i++)
                    {
                        ItemNeed need = m_aCurSelectedInfo.arrNextLvItemNeeds[i];
                        // The comparison is strictly greater, so owning exactly the required
                        // number is enough.
                        if (need.nNumber > MoudlePlay.ItemLogic.GetItemCountIgnoreBind(need.nItemDataID))
                        {
                            if (need.nItemDataID == 50000008)
                            {
                                //说明道具不足
                                MoudlePlay.ShowNotice(90161084);
                                return;
                            }
                            if (need.nItemDataID == 50000080)
                            {
                                //说明领主勋章不足
                                MoudlePlay.ShowNotice(90161272);
                            }
                            // A shortfall in any other item stops the upgrade without a notice.
                            return;
                        }
                    }
                }
                MoudlePlay.LogicUnion.UnionTechStudy.OnClickUpGrade(m_aCurSelectedInfo.m_ID);
            }

        }

        /// <summary>
        /// 每次切换页签刷新科技list
        /// </summary>
        public List<SingleTechnologyInfo> GetTechnologyInfos()
        {
            // For a nonzero type, null entries are skipped and the matches are cached under that
            // type. Example: with entries of types 1, 2, 1 and current type 1, the first and third
            // entries are cached under key 1. Later calls for type 1 return that cached list, so
            // changes to the full list's membership show up only after Close clears the cache.
            if (m_nCurrentSkillType != 0)
            {
                if (dicTechItems==null)
                {
                    dicTechItems=new Dictionary<int, List<SingleTechnologyInfo>>();
                }
                if (dicTechItems.ContainsKey(m_nCurrentSkillType))
                {
                    return dicTechItems[m_nCurrentSkillType];
                }
                // When the full list is null, the method falls through and returns null for a
                // nonzero type too, without caching anything.
                if (MoudlePlay.LogicUnion.UnionTechStudy.allTheTechnologyInfo!=null)
                {
                    List<SingleTechnologyInfo> theTypeInfoResult = new List<SingleTechnologyInfo>();
                    for (int i = 0, j = MoudlePlay.LogicUnion.UnionTechStudy.allTheTechnologyInfo.Count; i < j; i++)
                    {
                        if ((MoudlePlay.LogicUnion.UnionTechStudy.allTheTechnologyInfo[i] != null) && (MoudlePlay.LogicUnion.UnionTechStudy.allTheTechnologyInfo[i].m_Type == m_nCurrentSkillType))
                        {
                            theTypeInfoResult.Add(MoudlePlay.LogicUnion.UnionTechStudy.allTheTechnologyInfo[i]);
                        }
                    }
                    dicTechItems.Add(m_nCurrentSkillType, theTypeInfoResult);
                    return theTypeInfoResult;
                }
            }
            //如果id为0，则返回总清单
            return MoudlePlay.LogicUnion.UnionTechStudy.allTheTechnologyInfo;
        }
    }
}
