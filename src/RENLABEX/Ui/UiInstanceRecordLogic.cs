/*
 * Runs the dungeon record window: a list of instance groups from the local InstanceGroupData table
 * and, for each group, the records the server sends. Open loads three prefabs, registers handlers
 * for messages 942 and 944, and rebuilds the group keys. DesignerLoadFinish then requests the list
 * with 941. HandleRecordListMsg fills dic_RecordData, sorts each group, flags its newest record
 * and raises OnRefreshListNofity. A 943 request returns a 944 reply, which becomes a
 * CSingleDetailData shown in a UiInstanceRecordDetailLogic that this class owns and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LiteExtra;
using RENLABEX.Game;
using LiteCommon;
using RENLABEX.Net;
using message;
using LiteNet;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 副本战绩
    /// </summary>
    public class UiInstanceRecordLogic : BomberUiLogicBase
    {
        #region static

        /// <summary>
        /// Kind of a dungeon run record (BInstanceRefRecordMsg945.recordType): died, passed, passed with a reference time.
        /// </summary>
        public enum VictoryType
        {
            Dead = 0,
            Win_Pass = 1,
            Win_Ref = 2,
        }

        private const string const_StrRecordPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CopyInfowindow/ui_copyInfo_RecordWindow.prefab";

        /// <summary>
        /// 单个战绩item的路径
        /// </summary>
        public const string const_StrSingleRecordItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CopyInfowindow/copyInfoRecord_RightModel.prefab";

        /// <summary>
        /// 副本分类的名字
        /// </summary>
        public const string const_StrGroupNameItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CopyInfowindow/copyInfoRecord_LeftModel.prefab";

        #endregion

        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Raised at the end of every handled 942 list, after sorting and the new-record flags are
        /// done.
        /// </summary>
        public DelegateRefreshNotify OnRefreshListNofity;

        /// <summary>
        /// key_副本组id 
        /// value_这个副本组的战绩信息列表
        /// </summary>
        public MELRATRADictionary<int, List<CSingleRecordData>> dic_RecordData = new MELRATRADictionary<int, List<CSingleRecordData>>(null);

        /// <summary>
        /// Record to focus once the list arrives; HandleRecordListMsg turns its group into
        /// CurSelectGroupId. Empty means none, and Close resets it to empty.
        /// </summary>
        private string strRecordId = "";

        /// <summary>
        /// The one detail pop-up this window holds; it is replaced on each 944 reply and closed
        /// together with this window.
        /// </summary>
        private UiInstanceRecordDetailLogic mDetailLogic;

        public UiInstanceRecordLogic(CMoudlePlay _PlayModle)
        {
            m_iMoudlePlay = _PlayModle;
        }

        public void Open(string _RecordId)
        {
            // Close runs before the id is stored because Close resets strRecordId to empty.
            if (IsShowing)
            {
                Close();
            }

            strRecordId = _RecordId;
            Open();
        }

        public void Open(int _GroupId)
        {
            // Set before Open so that PraseLocalCSV keeps this group instead of picking the first
            // one.
            CurSelectGroupId = _GroupId;
            Open();
        }

        public override void Open()
        {
            // Closing first unregisters the handlers, so a repeated Open does not register them
            // twice.
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(const_StrRecordPath, TUiResourceType.EUi);
            AddNeedResources(const_StrGroupNameItem, TUiResourceType.EPanel);
            AddNeedResources(const_StrSingleRecordItem, TUiResourceType.EPanel);

            base.Open();

            // Replies are handled only between Open and Close; requests sent outside that span get
            // no handling here.
            ATPackage.Instance.RegistResponseCallback<SResponseInstanceRecordMsg942>(942, HandleRecordListMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseRecordDetailMsg944>(944, HandleRecordDetailMsg);

            // Rebuilds the group keys with empty values, which discards records from any earlier
            // opening.
            PraseLocalCSV();
        }

        public override void Close()
        {
            ATPackage.Instance.UnregistResponseCallBack<SResponseInstanceRecordMsg942>(942, HandleRecordListMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseRecordDetailMsg944>(944, HandleRecordDetailMsg);

            // Drops both the group keys and the records; the next Open rebuilds the keys from the
            // table.
            dic_RecordData.Clear();

            if (mDetailLogic != null)
            {
                mDetailLogic.Close();
                mDetailLogic = null;
            }

            strRecordId = "";
            base.Close();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();

            // The record list is requested here, once the window's prefab has loaded, rather than
            // in Open.
            RequestRecordList();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }


        #region data

        /// <summary>
        /// Group currently selected, where 0 means none. Close does not reset it, so a selection
        /// carries into the next opening.
        /// </summary>
        public int CurSelectGroupId
        {
            get;
            set;
        }

        /// <summary>
        /// 解析本地表格副本组数据
        /// </summary>
        private void PraseLocalCSV()
        {
            // Also clears the records, because the keys and the record lists live in the same
            // dictionary.
            dic_RecordData.Clear();

            IEnumerator<InstanceGroupData> tor = AData<InstanceGroupData>.Dict.Values.GetEnumerator();
            if (tor == null)
            {
                return;
            }

            Dictionary<int, int> sea = new Dictionary<int, int>();//key:副本组id value:副本组开启等级

            while (tor.MoveNext())
            {
                // Only groups with group_type 0 and an open_level of 0 or more are listed. A
                // repeated iId is logged, and its first entry is kept.
                if (tor.Current == null)
                {
                    continue;
                }

                //副本类型
                if (tor.Current.group_type != 0 || tor.Current.open_level <= -1)
                {
                    continue;
                }

                if (!sea.ContainsKey(tor.Current.iId))
                {
                    sea.Add(tor.Current.iId, tor.Current.open_level);
                }
                else
                {
                    BLog.E(this, "KLV:instancegroupdata id repeated!!!!!!!");
                }
            }

            // LINQ OrderBy is stable, so groups with equal open levels keep their enumeration
            // order; levels 30, 10, 30 give the 10 group first, then the two 30 groups in their
            // original order.
            sea = sea.OrderBy(o => o.Value).ToDictionary(p => p.Key, o => o.Value);

            Dictionary<int, int>.Enumerator mTor = sea.GetEnumerator();
            while (mTor.MoveNext())
            {
                dic_RecordData.Add(mTor.Current.Key, null);
            }

            sea.Clear(); sea = null;

            // With no record to focus and no group chosen, the group at AllElement[0] becomes the
            // selection. Nothing is selected when the table yields no groups.
            if (string.IsNullOrEmpty(strRecordId) && CurSelectGroupId == 0 && dic_RecordData.AllElement.Count > 0)
            {
                CurSelectGroupId = dic_RecordData.AllElement[0].key;
            }
        }

        /// <summary>
        /// 请求战绩列表
        /// </summary>
        public void RequestRecordList()
        {
            // The reply arrives as message 942 in HandleRecordListMsg.
            ATPackage.Instance.SendToServer(new CRequestInstanceRecordMsg941(), m_iMoudlePlay.Master.NetGame);
        }

        private void HandleRecordListMsg(SResponseInstanceRecordMsg942 _msg)
        {
            // Records are appended to the existing lists; only PraseLocalCSV and Close empty them.
            for (int i = 0; i < _msg.recordInfo.Count; ++i)
            {
                InstanceRecordInfo recInfo = _msg.recordInfo[i];
                // Records for groups absent from the local table are logged and dropped.
                if (dic_RecordData.ContainsKey(recInfo.instanceGroupId))
                {
                    if (dic_RecordData[recInfo.instanceGroupId] == null)
                    {
                        dic_RecordData[recInfo.instanceGroupId] = new List<CSingleRecordData>();
                    }

                    CSingleRecordData single = new CSingleRecordData();
                    // Added before its fields are set; the list holds the same object, so the
                    // assignments below still show in it.
                    dic_RecordData[recInfo.instanceGroupId].Add(single);

                    single.strRecordId = recInfo.recordId;
                    single.iInstanceId = recInfo.instanceId;
                    single.iInstanceGroupId = recInfo.instanceGroupId;
                    single.eRecordType = (ERecordType)recInfo.recordType;
                    // The list message carries only the leader's name, union and sex, plus the
                    // leader flag; the other player fields come with the detail reply.
                    single.cTeamLeaderInfo = new CSinglePlayerInfo();
                    single.cTeamLeaderInfo.bLeader = true;
                    single.cTeamLeaderInfo.strName = recInfo.leaderName;
                    single.cTeamLeaderInfo.strUnionName = recInfo.leaderUnionName;
                    single.cTeamLeaderInfo.iSex = recInfo.leaderSex;
                    single.strRecordDate = recInfo.recordTime;

                    // First-boss records keep the boss name and get use time 0, so they tie on
                    // time within their type. All other records keep useTime and an empty boss
                    // name.
                    if (recInfo.recordType == (int)ERecordType.FirstBoss)
                    {
                        single.iUseTime = 0;
                        single.strBossName = recInfo.bossName;
                    }
                    else
                    {
                        single.iUseTime = recInfo.useTime;
                        single.strBossName = "";
                    }

                    // With no member names, arrStrMemName stays null rather than becoming an empty
                    // array.
                    if (recInfo.memberName.Count > 0)
                    {
                        single.arrStrMemName = new string[recInfo.memberName.Count];
                        for (int k = 0; k < recInfo.memberName.Count; ++k)
                        {
                            single.arrStrMemName[k] = recInfo.memberName[k];
                        }
                    }

                    // Moves the selection to the group that holds the record id passed to
                    // Open(string).
                    if (recInfo.recordId == strRecordId)
                    {
                        CurSelectGroupId = recInfo.instanceGroupId;
                    }
                }
                else
                {
                    BLog.E(this, "KLV:服务器下发的副本组id" + recInfo.instanceGroupId + " 不在副本组id里");
                }
            }

            for (int i = 0; i < dic_RecordData.AllElement.Count; ++i)
            {
                if (dic_RecordData.AllElement[i].value == null)
                {
                    continue;
                }
                // After sorting, the first NewRecord in each group gets bNewRecord; with NewRecord
                // times 900, 1000 and 200, the 200 one is flagged.
                dic_RecordData.AllElement[i].value.Sort(SelfCompare);

                //第一条新纪录标记为最新战绩
                for (int j = 0; j < dic_RecordData.AllElement[i].value.Count; ++j)
                {
                    if (dic_RecordData.AllElement[i].value[j].eRecordType == ERecordType.NewRecord)
                    {
                        dic_RecordData.AllElement[i].value[j].bNewRecord = true;
                        break;
                    }
                }
            }

            if (OnRefreshListNofity != null)
            {
                OnRefreshListNofity();
            }
        }

        /// <summary>
        /// 排序
        /// </summary>
        private int SelfCompare(CSingleRecordData a, CSingleRecordData b)
        {
            // Sorts ascending by record type value, then by use time; two records of the same type
            // with times 900 and 200 order as 200, 900.
            if (a.eRecordType == b.eRecordType)
            {
                return a.iUseTime - b.iUseTime;
            }
            else
            {
                return (int)a.eRecordType - (int)b.eRecordType;
            }
        }

        public void RequestRecordDetail(string _strRecordId)
        {
            // The reply arrives as message 944 in HandleRecordDetailMsg, which opens the detail
            // pop-up.
            CRequestRecordDetailMsg943 requestRecord = new CRequestRecordDetailMsg943();


            requestRecord.recordId = _strRecordId;

            ATPackage.Instance.SendToServer(requestRecord, m_iMoudlePlay.Master.NetGame);
        }

        private void HandleRecordDetailMsg(SResponseRecordDetailMsg944 _msg)
        {
            CSingleDetailData cDetailData = new CSingleDetailData();
            cDetailData.strRecordId = _msg.recordId;

            for (int i = 0; i < _msg.memberInfo.Count; ++i)
            {
                // Allocated at the first member, so a reply with no members leaves arr_MemInfo
                // null.
                if (cDetailData.arr_MemInfo == null)
                {
                    cDetailData.arr_MemInfo = new CSinglePlayerInfo[_msg.memberInfo.Count];
                }

                RecordMemberDetInfo memDetail = _msg.memberInfo[i];
                CSinglePlayerInfo sPlayerInfo = new CSinglePlayerInfo();
                sPlayerInfo.bLeader = memDetail.isLeader;
                sPlayerInfo.strName = memDetail.name;
                sPlayerInfo.strUnionName = memDetail.unionName;
                sPlayerInfo.iCareerId = memDetail.careerId;
                sPlayerInfo.iLevel = memDetail.level;
                sPlayerInfo.iPeakLevel = memDetail.peakLevel;
                sPlayerInfo.iSex = memDetail.sex;
                sPlayerInfo.iGSValue = memDetail.gsValue;
                sPlayerInfo.iRoleId = memDetail.roleId;
                sPlayerInfo.bOnLine = memDetail.isOnline;

                sPlayerInfo.nHonorLevel = memDetail.powerRankLevel;

                cDetailData.arr_MemInfo[i] = sPlayerInfo;
            }

            // The date, title and content come from the summary already held in dic_RecordData; if
            // the id is not found there, they stay null.
            CSingleRecordData cRecord = GetSingleRecordDataByRecordId(_msg.recordId);
            if (cRecord != null)
            {
                cDetailData.strDate = cRecord.strRecordDate;

                string strTeamName = "";
                string strDifficultName = "";

                InstanceGroupData insGroup;
                // A missing table row leaves the group or difficulty part of the title empty.
                if (AData<InstanceGroupData>.Dict.TryGetValue(cRecord.iInstanceGroupId, out insGroup))
                {
                    strTeamName = CTools.GetTextByStrID(insGroup.instance_group_name);
                }
                InstanceData ins;
                if (AData<InstanceData>.Dict.TryGetValue(cRecord.iInstanceId, out ins))
                {
                    strDifficultName = CTools.GetTextByStrID(ins.difficulty_name);
                }

                // The title is the localized template text filled with the group name and the
                // difficulty name.
                cDetailData.strCopyName = string.Format(CTools.GetTextByStrID(90094780), strTeamName, strDifficultName);
                // First-boss records show the boss name; all others show the use time formatted by
                // Get00_00TimeFormatBySeconds.
                if (cRecord.eRecordType == ERecordType.FirstBoss)
                {
                    cDetailData.strContent = cRecord.strBossName;
                }
                else
                {
                    cDetailData.strContent = CTools.Get00_00TimeFormatBySeconds(cRecord.iUseTime);
                }

                cDetailData.eRecordType = cRecord.eRecordType;
            }

            // Only one detail pop-up is kept; the previous one is closed before a new one opens.
            if (mDetailLogic != null)
            {
                mDetailLogic.Close();
                mDetailLogic = null;
            }

            mDetailLogic = new UiInstanceRecordDetailLogic(cDetailData, m_iMoudlePlay);

            mDetailLogic.Open();
        }

        /// <summary>
        /// 获得选中副本组的战绩列表
        /// </summary>
        public List<CSingleRecordData> GetCurSelectGroupRecordList(int _GroupId)
        {
            // Returns null both for unknown groups and for groups with no records yet.
            if (dic_RecordData.ContainsKey(_GroupId))
            {
                return dic_RecordData[_GroupId];
            }
            return null;
        }

        /// <summary>
        /// 根据战绩ID获得战绩信息
        /// </summary>
        private CSingleRecordData GetSingleRecordDataByRecordId(string _RecordId)
        {
            // Searches all groups in order; if record ids repeat, the first match is returned.
            for (int i = 0; i < dic_RecordData.AllElement.Count; ++i)
            {
                if (dic_RecordData.AllElement[i].value == null)
                {
                    continue;
                }

                for (int j = 0; j < dic_RecordData.AllElement[i].value.Count; ++j)
                {
                    if (dic_RecordData.AllElement[i].value[j] != null && dic_RecordData.AllElement[i].value[j].strRecordId == _RecordId)
                    {
                        return dic_RecordData.AllElement[i].value[j];
                    }
                }
            }
            return null;
        }


        #endregion

        public void OpenTip()
        {
            if (m_iMoudlePlay != null)
            {
                // Opens the shared explanation window at the InstanceRecord help entry; does
                // nothing without a player module.
                m_iMoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.InstanceRecord);
            }
        }

        #region message detail

        /// <summary>
        /// 玩家信息
        /// </summary>
        public class CSinglePlayerInfo
        {
            /// <summary>
            /// The 944 detail reply fills every field. List records set only the name, union, sex
            /// and bLeader.
            /// </summary>
            public int iLevel;
            public int iPeakLevel;
            public int iCareerId;
            public string strName;
            public int iSex;
            public string strUnionName;
            public int iGSValue;
            public int iRoleId;
            public bool bLeader;//是否队长
            public bool bOnLine;//是否在线
            public int nHonorLevel;
        }

        /// <summary>
        /// 单个战绩信息
        /// </summary>
        public class CSingleRecordData
        {
            /// <summary>
            /// One record from the 942 list. iUseTime is 0 and strBossName is set only for
            /// first-boss records; arrStrMemName is null when there are no members; bNewRecord is
            /// set only on the first NewRecord of each group after sorting.
            /// </summary>
            public string strRecordId;
            public int iInstanceId;
            public int iInstanceGroupId;
            public ERecordType eRecordType;
            public CSinglePlayerInfo cTeamLeaderInfo;
            public string strRecordDate;
            public int iUseTime;
            public string strBossName;
            public string[] arrStrMemName;
            public bool bNewRecord;//最新战绩
        }

        /// <summary>
        /// 单个战绩详细信息
        /// </summary>
        public class CSingleDetailData
        {
            /// <summary>
            /// arr_MemInfo is null when the reply had no members. strCopyName, strDate and
            /// strContent stay null when the record was not in the held list.
            /// </summary>
            public string strRecordId;
            public CSinglePlayerInfo[] arr_MemInfo;

            public string strCopyName;
            public string strDate;
            public string strContent;

            public ERecordType eRecordType;
        }

        #endregion

        #region delegate

        /// <summary>
        /// Signature of OnRefreshListNofity.
        /// </summary>
        public delegate void DelegateRefreshNotify();

        #endregion

        #region test data

        /// <summary>
        /// Builds a 942 reply with five records in one group, three of them NewRecord entries that
        /// share record id "3" with use times 900, 1000 and 200.
        /// </summary>
        private SResponseInstanceRecordMsg942 MakeData()
        {
            SResponseInstanceRecordMsg942 response = new SResponseInstanceRecordMsg942();
            InstanceRecordInfo insRecordInfo = new InstanceRecordInfo();
            insRecordInfo.recordId = "3";
            insRecordInfo.instanceGroupId = 36000005;
            insRecordInfo.instanceId = 34000118;
            insRecordInfo.recordType = (int)ERecordType.NewRecord;
            insRecordInfo.leaderName = "新纪录";
            insRecordInfo.leaderUnionName = "Union";
            insRecordInfo.recordTime = "2017年5月26日";
            insRecordInfo.memberName.Add("m1");
            insRecordInfo.memberName.Add("m2");
            insRecordInfo.leaderSex = 1;
            insRecordInfo.useTime = 900;

            response.recordInfo.Add(insRecordInfo);

            insRecordInfo = new InstanceRecordInfo();
            insRecordInfo.recordId = "1";
            insRecordInfo.instanceGroupId = 36000005;
            insRecordInfo.instanceId = 34000118;
            insRecordInfo.recordType = (int)ERecordType.FirstClearance;
            insRecordInfo.leaderName = "首通";
            insRecordInfo.leaderUnionName = "Union";
            insRecordInfo.recordTime = "2017年5月26日";
            insRecordInfo.useTime = 600;
            insRecordInfo.leaderSex = 1;

            response.recordInfo.Add(insRecordInfo);

            insRecordInfo = new InstanceRecordInfo();
            insRecordInfo.recordId = "3";
            insRecordInfo.instanceGroupId = 36000005;
            insRecordInfo.instanceId = 34000118;
            insRecordInfo.recordType = (int)ERecordType.NewRecord;
            insRecordInfo.leaderName = "新纪录1";
            insRecordInfo.leaderUnionName = "Union";
            insRecordInfo.recordTime = "2017年5月26日";
            insRecordInfo.memberName.Add("m1");
            insRecordInfo.leaderSex = 1;
            insRecordInfo.useTime = 1000;

            response.recordInfo.Add(insRecordInfo);

            insRecordInfo = new InstanceRecordInfo();
            insRecordInfo.recordId = "2";
            insRecordInfo.instanceGroupId = 36000005;
            insRecordInfo.instanceId = 34000118;
            insRecordInfo.recordType = (int)ERecordType.FirstBoss;
            insRecordInfo.leaderName = "隐藏bosss";
            insRecordInfo.leaderUnionName = "Union";
            insRecordInfo.recordTime = "2017年5月26日";
            insRecordInfo.memberName.Add("m1");
            insRecordInfo.memberName.Add("m2");
            insRecordInfo.memberName.Add("m3");
            insRecordInfo.leaderSex = 1;

            insRecordInfo.bossName = "boss名字";
            response.recordInfo.Add(insRecordInfo);

            insRecordInfo = new InstanceRecordInfo();
            insRecordInfo.recordId = "3";
            insRecordInfo.instanceGroupId = 36000005;
            insRecordInfo.instanceId = 34000118;
            insRecordInfo.recordType = (int)ERecordType.NewRecord;
            insRecordInfo.leaderName = "新纪录2";
            insRecordInfo.leaderUnionName = "Union";
            insRecordInfo.recordTime = "2017年5月26日";
            insRecordInfo.memberName.Add("m1");
            insRecordInfo.memberName.Add("m2");
            insRecordInfo.memberName.Add("m3");
            insRecordInfo.memberName.Add("m4");
            insRecordInfo.leaderSex = 1;
            insRecordInfo.useTime = 200;

            response.recordInfo.Add(insRecordInfo);

            return response;
        }

        /// <summary>
        /// Builds a 944 reply with three members. The first is the leader, levels run 59 to 61,
        /// gsValue is 0, 1000 and 2000, and sex alternates 1, 2, 1 through i % 2 + 1.
        /// </summary>
        private SResponseRecordDetailMsg944 MakeDetail(string _RecordId)
        {
            SResponseRecordDetailMsg944 response = new SResponseRecordDetailMsg944();
            response.recordId = _RecordId;
            for (int i = 0; i < 3; ++i)
            {
                RecordMemberDetInfo detailInfo = new RecordMemberDetInfo();
                detailInfo.roleId = 0;
                detailInfo.peakLevel = 0;
                detailInfo.level = 59 + i;
                if (i == 0)
                {
                    detailInfo.isLeader = true;
                }
                else
                {
                    detailInfo.isLeader = false;
                }

                detailInfo.careerId = 10000001 + i;
                detailInfo.gsValue = 1000 * i;
                detailInfo.name = "name =" + i;

                detailInfo.sex = i % 2 + 1;
                detailInfo.unionName = "Union* " + i;

                response.memberInfo.Add(detailInfo);
            }

            return response;
        }
        #endregion
    }
}
