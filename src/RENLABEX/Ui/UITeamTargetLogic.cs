/*
 * Builds the data for the team-target picker. The constructor and InitLogic scan every
 * TeamMatchingData row, keep the rows the player can use now in AllTargetList, and derive the
 * ordered GroupList of tab headers. GetTargetItemByGroupId returns the targets of the group held
 * in TargetGroupId and caches them in TargetDic. A choice is staged in TempTargetTemplateData and
 * TempTargetInstance, then committed by ChangeTargetUpMsg, which writes the team's target id and,
 * depending on OpenType, either asks the server for a team or changes the player's own team
 * target. Close empties the lists and the staged choice but keeps the committed target.
 */
using System.Collections.Generic;
using System.Linq;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class TargetGroup
    {
        public int GroupId { get; set; }

        public TxtData GroupName { get; set; }

        public TargetGroup(int nGroupId, TxtData vGroupName)
        {
            GroupId = nGroupId;
            GroupName = vGroupName;
        }
    }

    //队伍目标
    public class UITeamTargetLogic : BomberUiLogicBase //不绑定
    {
        private const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/ui_TeamPlatform_SelectTargetWindow.prefab";
		public const string strGroupPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatformSelectTarget_ToggleListModel.prefab";
		public const string strTargetPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatformSelectTarget_RightModel.prefab";

        //目标
        private CLogicTeam m_aTeamLogic = null;
        private CMoudlePlay m_aMoudlePlay = null;

        //记录下来变更的id
        public int TargetInstanceId = 0;

        /// <summary>
        /// Staged instance id. ChangeTargetUpMsg moves it into TargetInstanceId and resets it to 0,
        /// and Close also resets it.
        /// </summary>
        public int TempTargetInstance = 0;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }


        public delegate void ChangeTargetGroupHanler();

        public ChangeTargetGroupHanler ChangeTargetGroup;

        public delegate void RefreshMatchText();

        public RefreshMatchText EventRefreshMatchText;

        public List<TargetGroup> GroupList = new List<TargetGroup>();

        /// <summary>
        /// Cache from group id to its target list, filled lazily by GetTargetItemByGroupId. It must
        /// be cleared whenever AllTargetList is rebuilt, as InitLogic and Close do, or it would
        /// return lists from the previous scan.
        /// </summary>
        public Dictionary<int, List<TeamMatchingData>> TargetDic = new Dictionary<int, List<TeamMatchingData>>();

        private List<TeamMatchingData> AllTargetList = new List<TeamMatchingData>();

        /// <summary>
        /// Builds the lists once up front. MatchingGroupId reads m_aTeamLogic.TeamTargetId, and
        /// rows with a nonzero ActivityId read MoudlePlay; both come from _TeamLogic.
        /// </summary>
        public UITeamTargetLogic(CLogicTeam _TeamLogic)
        {
            m_aTeamLogic = _TeamLogic;

            if (m_aTeamLogic != null)
            {
                m_aMoudlePlay = m_aTeamLogic.iMoudlePlay;
            }

            MatchingTemplateData();
            MatchingGroupId();
        }

        public int TargetGroupId { get; set; }

        public TeamMatchingData TargetTemplateData { get; set; } //目标模板数据

        public TeamMatchingData TempTargetTemplateData { get; set; } //临时目标模板数据

        public ETeamTargetOpenType OpenType { get; set; }

        public override void Open()
        {
            // The window prefab loads as the UI itself, and the group toggle and target item
            // prefabs load as panels.
            AddNeedResources(strDesignerPath, TUiResourceType.EUi);
           	AddNeedResources(strGroupPath, TUiResourceType.EPanel);
			AddNeedResources(strTargetPath, TUiResourceType.EPanel);
            base.Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
            // The lists are cleared before the rescan because MatchingTemplateData only appends,
            // so entries from the previous opening would otherwise appear twice.
            AllTargetList.Clear();
            GroupList.Clear();
            TargetDic.Clear();
            MatchingTemplateData();
            MatchingGroupId();
        }

        public override void Close()
        {
            base.Close();
            // Close drops the scanned lists and the staged choice but leaves TargetTemplateData,
            // TargetInstanceId and TargetGroupId, so the committed target survives reopening.
            AllTargetList.Clear();
            GroupList.Clear();
            TargetDic.Clear();
            TempTargetTemplateData = null;
            TempTargetInstance = 0;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// Commits the staged choice, so TempTargetTemplateData must be set before the call; it is
        /// dereferenced right after being moved. When MatchingLicense is 2, auto matching is forced
        /// off whatever _bAuto says, and EventRefreshMatchText fires. EMistchingTeam sends a
        /// team-by-target request carrying targetId and difficulty. EMyTeam passes the same values
        /// to TeamLogic.ChangeTeamTarget. Any other OpenType updates local state only.
        /// </summary>
        public void ChangeTargetUpMsg(bool _bAuto)
        {
            TargetInstanceId = TempTargetInstance;
            TempTargetInstance = 0;

            TargetTemplateData = TempTargetTemplateData;
            TempTargetTemplateData = null;

            // The team logic's target id is written before either branch runs, so a later
            // InitLogic lets MatchingGroupId find this target.
            m_aTeamLogic.TeamTargetId = TargetTemplateData.iId;
            if (TargetTemplateData.MatchingLicense == 2 && EventRefreshMatchText != null)
            {
                EventRefreshMatchText();
            }
            if (OpenType == ETeamTargetOpenType.EMistchingTeam)
            {
                var msg = new message.CRequestTeamByTargetMsg673();
                msg.targetId = TargetTemplateData.iId;
                msg.difficulty = TargetInstanceId;
                if (TargetTemplateData.MatchingLicense == 2)
                {
                    msg.autoMatch = false;
                }
                else
                {
                    msg.autoMatch = _bAuto;
                }
                RENLABEX.Net.ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame,null);
            }
            else if (OpenType == ETeamTargetOpenType.EMyTeam)
            {
                if (TargetTemplateData.MatchingLicense == 2)
                {
                    MoudlePlay.TeamLogic.ChangeTeamTarget(TargetTemplateData.iId, TargetInstanceId, false);
                }
                else
                {
                    MoudlePlay.TeamLogic.ChangeTeamTarget(TargetTemplateData.iId, TargetInstanceId, _bAuto);
                }
            }
        }

        /// <summary>
        /// Returns the targets for TargetGroupId, building and caching the list on the first
        /// request. Group 0 means all usable targets: AllTargetList itself is cached and returned
        /// unsorted, so later changes to it show through. Other groups get filtered copies sorted
        /// by nSortIndex, then iId. A group with no usable targets yields an empty list, which is
        /// cached too.
        /// </summary>
        public List<TeamMatchingData> GetTargetItemByGroupId()
        {
            if (TargetDic.Keys.Contains(TargetGroupId))
            {
                return TargetDic[TargetGroupId];
            }
            else
            {
                if (TargetGroupId == 0)
                {
                    TargetDic.Add(0, AllTargetList);
                    return AllTargetList;
                }
                var list = AllTargetList.FindAll(P => P.GroupId == TargetGroupId);
                // Sorts by ascending nSortIndex, with ties broken by ascending iId. For example,
                // (sort 2, id 5), (sort 1, id 9) and (sort 1, id 3) become (1,3), (1,9), (2,5).
                list.Sort((x, y) => (x.nSortIndex <= y.nSortIndex ? (x.nSortIndex < y.nSortIndex ? -1 : (x.iId <= y.iId ? (x.iId < y.iId ? -1 : 0) : 1)) : 1));
                TargetDic.Add(TargetGroupId, list);
                return list;
            }
        }

        /// <summary>
        /// Selects the group of the team's current target. When TeamTargetId has no data row,
        /// TargetTemplateData and TargetGroupId keep their previous values.
        /// </summary>
        public void MatchingGroupId()
        {
            TeamMatchingData tmpTargetData = null;
            if (AData<TeamMatchingData>.Dict.TryGetValue(m_aTeamLogic.TeamTargetId, out tmpTargetData))
            {
                TargetTemplateData = tmpTargetData;
                TargetGroupId = tmpTargetData.GroupId;
            }
        }

        //检查目标是不是副本
        private bool CheckTargetIsInstance(int _activityId)
        {
            // Returns true only when the activity row exists and its function_id is 9; a missing
            // row counts as false.
            ActiveBaseData tmpActiveData;
            if (AData<ActiveBaseData>.Dict.TryGetValue(_activityId, out tmpActiveData))
            {
                if (tmpActiveData.function_id == 9)
                {
                    return true;
                }
            }
            return false;
        }

        //获取目标的副本列表
        public InstanceData[] GetArrInstance(TeamMatchingData _match)
        {
            // Uses the same function_id test as CheckTargetIsInstance. Returns the target's
            // instances ordered by difficulty, or null when the test fails.
            ActiveBaseData tmpActiveData;
            if (AData<ActiveBaseData>.Dict.TryGetValue(_match.ActivityId, out tmpActiveData))
            {
                if (tmpActiveData.function_id == 9)
                {
                  return  _match.GetInstancesOrderByDiffcult();
                }
            }
            return null;
        }

        //匹配配置表
        private void MatchingTemplateData()
        {
            IEnumerator<TeamMatchingData> tmpEnumerator = null;
            if (tmpEnumerator == null)
            {
                tmpEnumerator = AData<TeamMatchingData>.Dict.Values.GetEnumerator();
            }

            if (tmpEnumerator == null) return;

            tmpEnumerator.Reset();
            // Starting at -1 makes the first usable row open a group, unless its GroupId is itself
            // -1.
            int GroupIndex = -1;
            while (tmpEnumerator.MoveNext())
            {
                if (tmpEnumerator.Current == null) continue;
                var canUse = CheckTargetCanUse(tmpEnumerator.Current);
                if (canUse)
                {
                    AllTargetList.Add(tmpEnumerator.Current);
                }
                // A header is added each time a usable row's GroupId differs from that of the
                // previous usable row. A group therefore appears once only if its rows come
                // together in the table's enumeration order: usable rows in groups 1, 1, 2, 1 give
                // headers 1, 2, 1. Unusable rows neither add a header nor move GroupIndex.
                if (!(tmpEnumerator.Current.GroupId == GroupIndex) && canUse)
                {
                    GroupIndex = tmpEnumerator.Current.GroupId;
                    //字典存储分好类的组
                    TargetGroup tmpGroup = new TargetGroup(tmpEnumerator.Current.GroupId, AData<TxtData>.Dict[int.Parse(tmpEnumerator.Current.GroupName)]);
                    GroupList.Add(tmpGroup);
                }
            }
        }

        /// <summary>
        /// ActivityId 0 is always usable and a negative one never is. A positive ActivityId is
        /// usable only if the activity is in the player's activity list and open. For activities
        /// that pass CheckTargetIsInstance, at least one of the target's instances must also be
        /// opened within its iInstanceGroupId. Missing activity data gives false.
        /// </summary>
        private bool CheckTargetCanUse(TeamMatchingData vTargetData)
        {
            bool bCanUse = false;
            //匹配数据不为空且活动ID大于等于0
            if (vTargetData !=null &&vTargetData.ActivityId >= 0) 
            {
                if (vTargetData.ActivityId == 0)
                {
                    bCanUse = true;
                }
                else
                {
                    if (MoudlePlay.LogicActivity != null && MoudlePlay.LogicActivity.aSysActivityInfo != null && MoudlePlay.LogicActivity.aSysActivityInfo.ltActivityInfo != null)
                    {
                        CActivityInfo tmpActivityInfo =
                            MoudlePlay.LogicActivity.aSysActivityInfo.ltActivityInfo.Find(P => P.nActivityId == vTargetData.ActivityId);
                        if (tmpActivityInfo != null && tmpActivityInfo.IsOpen)
                        {
                            if (CheckTargetIsInstance(vTargetData.ActivityId))
                            {
                                InstanceData[] tmpInstanceData = GetArrInstance(vTargetData);
                                for (int i = 0; i < tmpInstanceData.Length; i++)
                                {
                                    if (MoudlePlay.InstanceLogic.CheckInstanceOpened(vTargetData.iInstanceGroupId,
                                            tmpInstanceData[i].iId))
                                    {
                                        bCanUse = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                bCanUse = true;
                            }
                        }
                    }
                }
            }
            return bCanUse;
        }

        /// <summary>
        /// Checks whether the committed choice is still valid, so TargetTemplateData must be set.
        /// With no instance picked, it reruns the full target check. With an instance picked, only
        /// that instance's opened state counts and the activity's state is not checked.
        /// </summary>
        public bool CheckCanUseTarget()
        {
            if (TargetInstanceId == 0)
            {
                return CheckTargetCanUse(TargetTemplateData);
            }
            else
            {
                return MoudlePlay.InstanceLogic.CheckInstanceOpened(TargetTemplateData.iInstanceGroupId,TargetInstanceId);
            }
        }
    }
}
