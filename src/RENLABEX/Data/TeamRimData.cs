/*
 * Defines table rows for team avatar frames, team backgrounds and team matching targets, each read
 * from a CSV table through AData. TeamMatchingData and TeamTargetData both load the teamtarget
 * table and read different columns of it. TeamMatchingData resolves text ids through CTools,
 * builds instance lists from InstanceGroupData and InstanceData, and finds rows by target id,
 * instance group, activity or trial data. Most of these finders scan every row of Dict and return
 * the first match. TeamTargetData parses its child-name text into a ChildNames object once and
 * caches it.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    #region TableDefine
    //队伍头像框
    [CSVData("teamrimbase", true)]
    public class TeamRimData : LiteExtra.AData<TeamRimData>
    {
        [ParamProperty("team_rim")]
        public int team_rim;                //状态图ID
        [ParamProperty("team_rim_effect")]
        public int team_rim_effect;         //动画特效编号
        
    }
    //队伍背景
    [CSVData("teambgbase", true)]
    public class TeamBgData : LiteExtra.AData<TeamBgData>
    {
        [ParamProperty("team_bg")]
        public int team_bg;                 //状态图ID
        [ParamProperty("team_bg_effect")]
        public int team_bg_effect;          //动画特效编号 
    }

    //队伍匹配目标
    [CSVData("teamtarget", true)]
    public class TeamMatchingData : LiteExtra.AData<TeamMatchingData>
    {
        [ParamProperty("start_id")]
        public int StartId;                                     //起始关卡 -- 本地用
        [ParamProperty("end_id")]
        public int EndId;                                       //结束关卡 -- 本地用

        [ParamProperty("function_id")]
        public int ActivityId;                                  //活动id

        [ParamProperty("limit_level")]
        public int limit_level;                                 //需要等级
        /// <summary>
        /// Resolved on every read from the target_name text id declared further down.
        /// </summary>
        public string TargetName { get { return CTools.GetTextByStrID(target_name); } }               //目标名字
        [ParamProperty("go_serial")]
        [ConverGoParaButton]
        public GoParaButtonInfo[] TargetBtn;                    //目标按钮
        [ParamProperty("matching_ornot")]
        public int MatchingLicense;                             //匹配许可

        [ParamProperty("group_id")]
        public int GroupId;                                     //分组ID
        [ParamProperty("group_name")]
        public string GroupName;                                //分组名字
        [ParamProperty("target_name")]
        public int target_name;                                 //目标名字
        [ParamProperty("target_icon")]
        public int TargetIcon;                                  //目标Icon
        /// <summary>
        /// Filled by ConverGoNpc: Key is the NPC id, Value is the scene id, and (0,0) means the
        /// cell had no usable entry.
        /// </summary>
        [ParamProperty("go_npc")]
        [ConverGoNpc]
        public KeyValuePair<int, int> pair_kv;                  //前往Npc
        [ParamProperty("group_sort")]
        public int nSortIndex;                                  //目标排序编号
        [ParamProperty("go_txt")]
        public int go_txt;                                      //前往文本
        [ParamProperty("match_txt")]
        public int match_txt;                                   //匹配文本
        [ParamProperty("matching_para")]
        public int iInstanceGroupId;                  //副本ID 

        public string oGoText { get { return CTools.GetTextByStrID(go_txt); } }
        public string oMatchText { get { return CTools.GetTextByStrID(match_txt); } }

        /// <summary>
        /// Matching can start when a go button list exists, or when both the NPC id and the scene
        /// id are nonzero.
        /// </summary>
        public bool CanGoMatch()
        {
            return TargetBtn != null || (pair_kv.Key != 0 && pair_kv.Value != 0);
        }

        /// <summary>
        /// 获取该组内的所有的InstanceData
        /// </summary>
        /// <returns></returns>
        public InstanceData[] GetInstancesOrderByDiffcult()
        {
            //以难度排序，低的在前
            List<InstanceData> mInstances = new List<InstanceData>();
            InstanceGroupData mGroupData;
            // An unknown group id, or a group with no instance id array, gives an empty array;
            // instance ids missing from InstanceData.Dict are skipped.
            if (InstanceGroupData.Dict.TryGetValue(iInstanceGroupId, out mGroupData))
            {
                if (mGroupData.arrInstanceID != null)
                {
                    for (int i = 0; i < mGroupData.arrInstanceID.Length; i++)
                    {
                        InstanceData mInstance;
                        if (InstanceData.Dict.TryGetValue(mGroupData.arrInstanceID[i], out mInstance))
                        {
                            mInstances.Add(mInstance);
                        }
                    }
                }
            }
            // Ascending by difficulty_level, so the easiest instance comes first. List.Sort is not
            // stable, so instances with equal difficulty can come back in any order.
            mInstances.Sort(delegate(InstanceData x, InstanceData y)
            {
                return x.difficulty_level - y.difficulty_level;
            });
            return mInstances.ToArray();
        }
        public string GetTargetName(int _InstanceId)
        {
            // For this one activity id the difficulty suffix is dropped by looking up instance 0
            // instead of the id passed in.
            if (94000018 == this.ActivityId)
            {
                //打击乐没有难度之分，所以忽略难度，显示它本来的
                _InstanceId = 0;
            }

            InstanceData mInstance;
            if (InstanceData.Dict.TryGetValue(_InstanceId, out mInstance))
            {
                // When the instance is found, the name goes into the 90094204 format text together
                // with the instance's localized difficulty name; otherwise the plain target name
                // is returned.
                return CTools.GetTextByStrID(90094204, TargetName, CTools.GetTextByStrID(mInstance.difficulty_name));
            }
            return TargetName;
        }

        public static TeamMatchingData GetTargetById(int _TargetId)
        {
            // Linear scan over every row, matching on iId rather than using a dictionary key
            // lookup; an error is logged only when no row matches.
            IEnumerator<TeamMatchingData> TargetEnumerator = TeamMatchingData.Dict.Values.GetEnumerator();
            if (null != TargetEnumerator)
            {
                while (TargetEnumerator.MoveNext())
                {
                    if (null != TargetEnumerator.Current)
                    {
                        if (_TargetId == TargetEnumerator.Current.iId)
                            return TargetEnumerator.Current;
                    }
                }
                LiteCommon.BLog.E("QRS:没有找到队伍目标，目标id是：" + _TargetId);
            }
            return null;
        }
        /// <summary>
        /// 根据副本组的ID，找到该Instance所属的目标
        /// </summary>
        /// <param name="_InstanceGroupId"></param>
        /// <returns></returns>
        public static TeamMatchingData GetTargetByInstanceGroupId(int _InstanceGroupId)
        {
            // Returns the first row in dictionary enumeration order whose instance group matches.
            // When several rows share a group, which one comes back depends on that order.
            IEnumerator<TeamMatchingData> TargetEnumerator = TeamMatchingData.Dict.Values.GetEnumerator();
            if (null != TargetEnumerator)
            {
                while(TargetEnumerator.MoveNext())
                {
                    if (null != TargetEnumerator.Current)
                    {
                        if(_InstanceGroupId == TargetEnumerator.Current.iInstanceGroupId)
                            return TargetEnumerator.Current;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 根据activity Id找到TeamMatchingData
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        public static TeamMatchingData GetTargetByActivityId(int _Id)
        {
            // Matches on the function_id column stored in ActivityId; returns null when nothing
            // matches.
            IEnumerator<TeamMatchingData> TargetEnumerator = TeamMatchingData.Dict.Values.GetEnumerator();
            if (null != TargetEnumerator)
            {
                while (TargetEnumerator.MoveNext())
                {
                    if (null != TargetEnumerator.Current)
                    {
                        if (_Id == TargetEnumerator.Current.ActivityId)
                            return TargetEnumerator.Current;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 根据TrialData，找到TeamMatchingData
        /// </summary>
        /// <param name="trialData"></param>
        /// <returns></returns>
        public static TeamMatchingData GetTargetByTrialData(TrialData trialData)
        {
            TeamMatchingData mTarget;
            // Unlike the scans above, this uses trialData.teamdata directly as a Dict key; a null
            // trialData or a missing key gives null.
            if (null != trialData && TeamMatchingData.Dict.TryGetValue(trialData.teamdata, out mTarget))
            {
                return mTarget;
            }
            return null;
        }

        /// <summary>
        /// Parses a go_npc cell of the form "npcId:sceneId". Example: "1001:20" gives (1001,20). A
        /// value that is not a string, more than one comma-separated entry, or a part count other
        /// than two all leave (0,0). Non-numeric parts parse to 0.
        /// </summary>
        public class ConverGoNpc : LiteExtra.ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                KeyValuePair<int, int> mRet = new KeyValuePair<int, int>(0, 0);
                _Obj = mRet;
                if (_Val.GetType() != typeof(string))
                    return;
                string[] mSepLevel = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (null == mSepLevel || mSepLevel.Length != 1)
                    return;
                mSepLevel = mSepLevel[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (mSepLevel.Length != 2)
                    return;
                int NpcId = 0, SceneId = 0;
                int.TryParse(mSepLevel[0], out NpcId);
                int.TryParse(mSepLevel[1], out SceneId);
                _Obj = new KeyValuePair<int, int>(NpcId, SceneId);
            }
        }
    }


    /// <summary>
    /// Text rows resolved from a comma-separated list of numeric text ids.
    /// </summary>
    public class ChildNames
    {
        public TxtData[] m_Names;

        public void SetNames(string Names)
        {
            // Each entry goes through int.Parse, so a non-numeric entry throws. An id not found in
            // TxtData.Dict leaves a null slot at that position.
            string[] mNames = Names.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            m_Names = new TxtData[mNames.Length];
            for (int i = 0; i < m_Names.Length; i++)
            {
                TxtData mData = null;
                TxtData.Dict.TryGetValue(int.Parse(mNames[i]), out mData);
                m_Names[i] = mData;
            }
        }
    }
    [CSVData("teamtarget", true)]
    public class TeamTargetData : LiteExtra.AData<TeamTargetData>
    {
        [ParamProperty("id")]
        public int nid;
        [ParamProperty("name_id")]
        public int name_id;
        public string c_name { get { return CTools.GetTextByStrID(name_id); } }
        [ParamProperty("icon_id")]
        public int icon_id;
        public string c_icon { get { return SourceData.GetSourcePath(icon_id); } }
        [ParamProperty("next_num")]
        public int nNextNum;
        [ParamProperty("next_name")]
        public int next_name;
        /// <summary>
        /// 包含的子目标名称
        /// </summary>
        public string sNextName { get { return CTools.GetTextByStrID(next_name); } }
        /// <summary>
        /// Built on first request and reused afterwards, so a later change to next_name does not
        /// rebuild it.
        /// </summary>
        ChildNames m_ChildNames;
        public ChildNames GetChildNames()
        {
            if (null == m_ChildNames)
            {
                m_ChildNames = new ChildNames();
                // The localized text of next_name is itself parsed as a comma-separated list of
                // text ids.
                m_ChildNames.SetNames(sNextName);
            }
            return m_ChildNames;
        }
        /// <summary>
        /// 返回所有数据
        /// </summary>
        /// <returns></returns>
        public static TeamTargetData[] GetNames()
        {
            // Copies every row in dictionary enumeration order; an empty table gives an empty
            // array.
            Dictionary<int, TeamTargetData>.Enumerator en = TeamTargetData.Dict.GetEnumerator();
            List<TeamTargetData> ltResult = new List<TeamTargetData>();
            while (en.MoveNext())
            {
                ltResult.Add(en.Current.Value);
            }
            return ltResult.ToArray();
        }
    }
    #endregion
}
