/*
 * Turns server rank-list responses into cached display rows and decides how to ask the server for
 * more. Open registers HandleSResponseRankListMsg for the 648 response and queues the window
 * prefabs. Each response passes through SetData, which stores the player's own rank fields, the
 * current rank type and a refresh deadline, and then through AddRankData. AddRankData maps union,
 * role or dragon-team records into CommonRankListData rows, keyed by type id in
 * m_arrSouthRankData, and raises EventSetData. SendToRequestRankList reads the same cache and
 * deadline dictionaries to pick the flag it passes to SendToRequestRankListMsg. Close removes the
 * callback but leaves both dictionaries as they are.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteNet;
using message;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace RENLABEX.Ui
{
    /// <summary>
    /// Frame id and mark name drawn on a rank entry. They stay 0 and empty when the server sends no
    /// head info.
    /// </summary>
    public class RankHeadInfo 
    {
        public int floorId;
        public string markName = "";
    }

    /// <summary>
    /// One display row shared by player, guild and team rankings. Guild and team rows have
    /// m_nRoleId 0 and put the group name in m_sUnion. Guild rows store the leader name in m_sName.
    /// </summary>
    public class CommonRankListData
    {
        public int m_nRoleId;
        public string m_sRank = "";
        public string m_sName = "";
        /// <summary>
        /// Set for union and role rows only; dragon-team rows leave it at 0.
        /// </summary>
        public int m_nCamp;
        public int m_nLevel;
        /// <summary>
        /// Filled only for role rows; group rows keep 0.
        /// </summary>
        public int m_npeakLevel;
        public string m_sUnion = "";
        /// <summary>
        /// Holds the record's rankPara converted to text, for every row kind.
        /// </summary>
        public string m_sRankNember = "";
        public int    m_Carrer;
        public int m_Sex;
        /// <summary>
        /// Only role rows copy a power value, so group rows read 0 here.
        /// </summary>
        public int m_nPower;
        public int m_nSamsaraRank;
        public RankHeadInfo m_aRankHeadInfo = new RankHeadInfo();
        public int m_nHonorLevel; //贡献等级
        /// <summary>
        /// Only role rows create an avatar; union and dragon-team rows leave this null, so code
        /// reading it must handle null.
        /// </summary>
        public CAvatar aAvatar;
        /// <summary>
        /// Glamour and VIP level come only from role records and stay 0 for group rows.
        /// </summary>
        public int m_nGlamour;
        public int m_nVipLv;
    }

    /// <summary>
    /// Keeps rank state for the window on the object itself. Closing does not clear the cache or
    /// timer dictionaries; they are emptied only when a refresh deadline passes in
    /// SendToRequestRankList.
    /// </summary>
    public class UiCommonRankListLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Called with no arguments after a handled response, so listeners read the fields and
        /// GetRankListDataByCamp themselves to get the new rows.
        /// </summary>
        public delegate void DelegateSetData();

        //-----------Define--------------
        /// <summary>
        /// UI预设
        /// </summary>
        private const string strMenuPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/ui_CommonRankListWindow.prefab";
        public const string strClassifyList1 = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/CommonRankList_ClassifyList1.prefab";
        public const string strClassifyList2 = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/CommonRankList_ClassifyList2.prefab";
        public const string strPlayerModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/CommonRankList_PlayerModel.prefab";
        //player top3 预设    
        public const string strPlayertop3 = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/CommonRankList_top3_player.prefab";
        //union 的top3
        public const string strUnionTop3 = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/CommonRankList_top3_union.prefab";
        /// <summary>
        /// 设置数据更新
        /// </summary>
        public DelegateSetData EventSetData;
        /// <summary>
        /// Set once by the constructor; requests, server time and the gift window all go through
        /// it.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        //南天国存放数据
        public Dictionary<int, List<CommonRankListData>> m_arrSouthRankData = new Dictionary<int, List<CommonRankListData>>();
        /// <summary>
        /// Copied from the response's roleRankPara on every SetData.
        /// </summary>
        public int m_nSelfRankNember;
        /// <summary>
        /// Copied from the response's roleRank on every SetData.
        /// </summary>
        public int m_nSelfRank;
        /// <summary>
        /// Copied from roleRankPara2; unlike the two fields above it has an explicit start value of
        /// 0.
        /// </summary>
        public int m_nRankPara2 = 0;
        /// <summary>
        /// 当前是有点数据，没得到点数据
        /// </summary>
        public bool m_nIsInRank = true;
        /// <summary>
        /// Starts as RANK_201_ALL_POWER until Open(int) or a response changes it. Every cache,
        /// timer and reward lookup is keyed by (int)rank.
        /// </summary>
        public E_Rank rank = E_Rank.RANK_201_ALL_POWER;
        /// <summary>
        /// Copied from the response's unionNmae field on every SetData.
        /// </summary>
        public string m_nUnionName = "";
        //下一次拉取排行榜数据的时间
        public Dictionary<int, long> m_nNextRefTime = new Dictionary<int, long>();

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// Null until rankRewardData is first read; it then holds the data for the last rank type
        /// that was looked up.
        /// </summary>
        private RankRewardData _rankRewardData = null;
        /// <summary>
        /// Reloads the reward data only when the current rank type differs from the cached one, so
        /// switching tabs triggers one lookup per switch.
        /// </summary>
        public RankRewardData rankRewardData
        {
            get
            {
                var rankType = (int)rank;
                if (_rankRewardData == null || _rankRewardData.nRanktypeId != rankType)
                {
                    _rankRewardData = RankRewardData.GetRewardData(rankType);
                }
                return _rankRewardData;
            }
        }

        /// <summary>
        /// The module passed in here is used for sending requests, reading server time and opening
        /// the gift window.
        /// </summary>
        public UiCommonRankListLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }
        //设置数据并重新刷新显示 
        public void SetData(SResponseRankListMsg648 obj)
        {
            // The self-rank fields are overwritten by every response, including one whose type has
            // no case in AddRankData.
            m_nIsInRank = obj.isInRank;
            m_nSelfRankNember = obj.roleRankPara;
            m_nSelfRank = obj.roleRank;
            m_nUnionName = obj.unionNmae;
            m_nRankPara2 = obj.roleRankPara2;
            // The current rank follows the response's type id, so a reply for another type
            // switches what GetRankListDataByCamp and rankRewardData return.
            rank = (E_Rank)obj.typdId;
            //拉取数据后的下一次拉取时间
            if (m_nNextRefTime.ContainsKey(obj.typdId) == false)
            {
                // The deadline is stored only while the key is absent, so later replies for the
                // same type keep the first deadline until SendToRequestRankList clears the
                // dictionary. Example: nextRefTime 3600 becomes 3600000, the unit compared with
                // CurServerTimeMS.
                m_nNextRefTime.Add(obj.typdId, obj.nextRefTime * 1000L);
            }
            // AddRankData switches on the rank just set from obj.typdId, and it stores rows under
            // that same id.
            AddRankData(m_arrSouthRankData, obj);
        }
        /// <summary>
        /// Builds rows for the current rank type. Rank types not listed in any case are ignored,
        /// and no event is raised for them.
        /// </summary>
        private void AddRankData(Dictionary<int, List<CommonRankListData>> m_arrRankData, SResponseRankListMsg648 obj)
        {
            // Union, role and dragon-team types read different lists from the message; each case
            // fills only the row fields its record provides.
            switch (rank)
            {
                case E_Rank.RANK_301_UNION_LEVEL:
                case E_Rank.RANK_302_UNION_MONEY:
                case E_Rank.RANK_303_UNION_PROSPERITY:
                case E_Rank.RANK_304_UNION_ACTIVITY:
                case E_Rank.RANK_305_UNION_POWER:
                case E_Rank.RANK_306_UNION_WEEK_ACTIVITY:
                case E_Rank.RANK_307_UNION_Dungeon:
                case E_Rank.Rank_309_UNION_Instance:
                    {
                        // A non-empty response replaces the cached list. An empty one adds an
                        // empty list only if none exists, so earlier rows are kept.
                        if (obj.unionRankData != null && obj.unionRankData.Count > 0)
                        {
                            // A new list is built for each response, so rows kept by a listener
                            // from an earlier reply are not changed.
                            List<CommonRankListData> m_List = new List<CommonRankListData>();

                            for (int i = 0; i < obj.unionRankData.Count; i++)
                            {
                                CommonRankListData m_commonRankListData = new CommonRankListData();
                                m_commonRankListData.m_nRoleId = 0;
                                m_commonRankListData.m_sRank = obj.unionRankData[i].rank.ToString();
                                m_commonRankListData.m_sName = obj.unionRankData[i].leaderName.ToString();
                                m_commonRankListData.m_nCamp = obj.unionRankData[i].unionCamp;
                                m_commonRankListData.m_nLevel = obj.unionRankData[i].level;
                                m_commonRankListData.m_sUnion = obj.unionRankData[i].unionName.ToString();
                                m_commonRankListData.m_sRankNember = obj.unionRankData[i].rankPara.ToString();
                                // Without head info the row keeps the default RankHeadInfo created
                                // with it.
                                if (obj.unionRankData[i].headInfo != null)
                                {
                                    m_commonRankListData.m_aRankHeadInfo.floorId = obj.unionRankData[i].headInfo.floorId;
                                    m_commonRankListData.m_aRankHeadInfo.markName = obj.unionRankData[i].headInfo.markName;
                                }
                                m_List.Add(m_commonRankListData);
                            }

                            // Both branches end with the type id mapped to the new list, replacing
                            // any earlier rows.
                            if (m_arrRankData.ContainsKey(obj.typdId))
                            {
                                m_arrRankData[obj.typdId] = m_List; 
                            }
                            else
                            {
                                m_arrRankData.Add(obj.typdId, m_List);
                            }
                        }
                        else
                        {
                            // If a list is already cached for this type, an empty reply keeps it.
                            // If none is cached, an empty list is stored, so GetRankListDataByCamp
                            // can find the key.
                            if (m_arrRankData.ContainsKey(obj.typdId) == false)
                            {
                                List<CommonRankListData> m_List = new List<CommonRankListData>();
                                m_arrRankData.Add(obj.typdId, m_List);
                            }
                        }

                        // Listeners are notified even when the response had no rows, so the view
                        // can show an empty state.
                        if (EventSetData != null)
                        {
                            EventSetData();
                        }
                    }
                    break;
                case E_Rank.RANK_101_LEVEL:
                case E_Rank.RANK_102_ACHIVEMENT:
                case E_Rank.RANK_103_ANTIQUE:
                case E_Rank.RANK_104_INTEREST_LEVEL:
                case E_Rank.RANK_GLAMOUR:
                case E_Rank.RANK_201_ALL_POWER:
                case E_Rank.RANK_202_EQUIP_POWER:
                case E_Rank.RANK_203_INTEREST_POWER:
                case E_Rank.RANK_204_MOUNT_POWER:
                case E_Rank.RANK_205_SKILL_POWER:
                case E_Rank.RANK_502_Samsara:
                case E_Rank.RANK_207_PET_POWER:
                case E_Rank.RANK_212_Transmigration:
                case E_Rank.RANK_401_WIN_MVP:
                case E_Rank.RANK_402_FAIL_MVP:
                case E_Rank.RANK_403_COMMEND_1:
                case E_Rank.RANK_404_COMMEND_2:
                case E_Rank.RANK_405_COMMEND_3:
                case E_Rank.RANK_406_COMMEND_4:
                case E_Rank.RANK_407_COMMEND_5:
                case E_Rank.RANK_408_COMMEND_6:
                case E_Rank.RANK_409_COMMEND_7:
                case E_Rank.RANK_410_COMMEND_8:
                case E_Rank.RANK_411_COMMEND_9:
                case E_Rank.RANK_412_COMMEND_10:
                case E_Rank.RANK_413_COMMEND_11:
                case E_Rank.RANK_414_COMMEND_12:
                case E_Rank.RANK_415_CAMP_POINT:
                case E_Rank.RANK_416_CAMP_WEEK_POINT:
                case E_Rank.RANK_501_KILL_VALUE:
                case E_Rank.RANK_503_EXPEDITION_POINT:
                case E_Rank.RANK_701_PERSONALDUNGEON:
                    {
                        // Role types follow the same rule as union types: a non-empty reply
                        // replaces the cached list, an empty one keeps it.
                        if (obj.roleRankData != null && obj.roleRankData.Count > 0)
                        {
                            List<CommonRankListData> m_List = new List<CommonRankListData>();

                            for (int i = 0; i < obj.roleRankData.Count; i++)
                            {
                                CommonRankListData m_commonRankListData = new CommonRankListData();
                                m_commonRankListData.m_nRoleId = obj.roleRankData[i].roleId;
                                m_commonRankListData.m_sRank = obj.roleRankData[i].rank.ToString();
                                m_commonRankListData.m_sName = obj.roleRankData[i].name.ToString();
                                m_commonRankListData.m_nCamp = obj.roleRankData[i].camp;
                                m_commonRankListData.m_nLevel = obj.roleRankData[i].level;
                                m_commonRankListData.m_npeakLevel = obj.roleRankData[i].peakLevel;
                                m_commonRankListData.m_sUnion = obj.roleRankData[i].unionName.ToString();
                                m_commonRankListData.m_sRankNember = obj.roleRankData[i].rankPara.ToString();
                                m_commonRankListData.m_Carrer = obj.roleRankData[i].carrer;
                                m_commonRankListData.m_Sex = obj.roleRankData[i].sex;
                                // The record's powerRankLevel is stored as the row's honor level.
                                m_commonRankListData.m_nHonorLevel = obj.roleRankData[i].powerRankLevel;
                                if (obj.roleRankData[i].headInfo != null)
                                {
                                    m_commonRankListData.m_aRankHeadInfo.floorId = obj.roleRankData[i].headInfo.floorId;
                                    m_commonRankListData.m_aRankHeadInfo.markName = obj.roleRankData[i].headInfo.markName;
                                }
                                m_commonRankListData.m_nPower = obj.roleRankData[i].power;
                                // Each row gets its own avatar built from the message, so rows do
                                // not share avatar state.
                                m_commonRankListData.aAvatar = new CAvatar();
                                m_commonRankListData.aAvatar.GetAvatarListByMessage(obj.roleRankData[i].avatar);
                                m_commonRankListData.m_nGlamour = obj.roleRankData[i].glamour;
                                m_commonRankListData.m_nVipLv = obj.roleRankData[i].vipLevel;
                                m_List.Add(m_commonRankListData);
                            }

                            if (m_arrRankData.ContainsKey(obj.typdId))
                            {
                                m_arrRankData[obj.typdId] = m_List; 
                            }
                            else
                            {
                                m_arrRankData.Add(obj.typdId, m_List);
                            }
                        }
                        else
                        {
                            if (m_arrRankData.ContainsKey(obj.typdId) == false)
                            {
                                List<CommonRankListData> m_List = new List<CommonRankListData>();
                                m_arrRankData.Add(obj.typdId, m_List);
                            }
                        }

                        if (EventSetData != null)
                        {
                            EventSetData();
                        }
                    }
                    break;
                // Dragon-team rows set no camp, head info or avatar, so those fields keep their
                // defaults.
                case E_Rank.RANK_601_DRAGON_TEAM:
                    {
                        if (obj.dragonGroupRankData != null && obj.dragonGroupRankData.Count > 0)
                        {
                            List<CommonRankListData> m_List = new List<CommonRankListData>();

                            for (int i = 0; i < obj.dragonGroupRankData.Count; i++)
                            {
                                CommonRankListData m_commonRankListData = new CommonRankListData();
                                m_commonRankListData.m_nRoleId = 0;
								m_commonRankListData.m_sRank = obj.dragonGroupRankData[i].rank.ToString();
								m_commonRankListData.m_sName = obj.dragonGroupRankData[i].leaderName.ToString();
                                m_commonRankListData.m_nLevel = obj.dragonGroupRankData[i].level;
								m_commonRankListData.m_sUnion = obj.dragonGroupRankData[i].dragonGroupName.ToString();
								m_commonRankListData.m_sRankNember = obj.dragonGroupRankData[i].rankPara.ToString();
                                m_List.Add(m_commonRankListData);
                            }

                            if (m_arrRankData.ContainsKey(obj.typdId))
                            {
                                m_arrRankData[obj.typdId] = m_List; 
                            }
                            else
                            {
                                m_arrRankData.Add(obj.typdId, m_List);
                            }
                        }
                        else
                        {
                            if (m_arrRankData.ContainsKey(obj.typdId) == false)
                            {
                                List<CommonRankListData> m_List = new List<CommonRankListData>();
                                m_arrRankData.Add(obj.typdId, m_List);
                            }
                        }

                        if (EventSetData != null)
                        {
                            EventSetData();
                        }
                    }
                    break;
            }

        }

        //获得某阵营的数据
        public List<CommonRankListData> GetRankListDataByCamp()
        {
            // The Dictionary indexer throws KeyNotFoundException when nothing is stored for the
            // current rank. It returns the cached list itself, so a caller that changes the list
            // changes the cache.
            return m_arrSouthRankData[(int)rank];
        }

        /// <summary>
        /// 设置排行啊当前的数据
        /// </summary>
        public void SendToRequestRankList()
        {
            // These two rank types ignore the refresh timer and the cache, and are always
            // requested with the flag set to true.
            if (rank == E_Rank.RANK_101_LEVEL || rank == E_Rank.RANK_201_ALL_POWER)
            {
                // SetData still records deadlines for these two types, but this branch never
                // compares them with server time.
                MoudlePlay.SendToRequestRankListMsg(rank, true);
            }
            else
            {
                // Once the refresh time passes, the timers and cached lists for every rank type
                // are dropped, not just the current one.
                if (m_nNextRefTime.ContainsKey((int)rank) && 
                    MoudlePlay.Master.CurServerTimeMS >= (long)m_nNextRefTime[(int)rank])
                {
                    //超过拉取时间  清空内存数据 同时重新拉取数据
                    m_nNextRefTime.Clear();
                     // Both dictionaries are cleared before the request, so the reply finds no
                     // deadline and SetData stores a fresh one.
                     m_arrSouthRankData.Clear();
                    // After the clear no list is cached, so the request is sent with true, the
                    // same flag as a first request.
                    MoudlePlay.SendToRequestRankListMsg(rank, true);
                }
                else
                {
                    // IsRankDataContainsKey returns true when the current rank has no cached list.
                    // In that case the request is sent with true, otherwise with false.
                    if (IsRankDataContainsKey())
                    {
                        MoudlePlay.SendToRequestRankListMsg(rank, true);
                    }
                    else
                    {
                        // Reached when a list is cached and the deadline has not passed or was
                        // never recorded.
                        MoudlePlay.SendToRequestRankListMsg(rank, false);
                    }
                }
            }
        }
        /// <summary>
        /// 查看玩家详情
        /// </summary>
        /// <param name="data"></param>
        public void CheckPlayerDetail(CommonRankListData data)
        {
            // For union and dragon-team rows this passes role id 0, and m_sName holds the leader
            // name, not a player's name.
            MoudlePlay.GiftLogic.OpenGiftSendItemsLogic(data.m_nRoleId, data.m_sName);
        }

       

        private bool IsRankDataContainsKey()
        {
            return !m_arrSouthRankData.ContainsKey((int)rank);
        }

        /// <summary>
        /// The rank type is set before Open so the first request and the reward lookup use it.
        /// </summary>
        public void Open(int _rankType)
        {
            // The int is cast without a check, so a value outside E_Rank is stored as it is and
            // used as the cache key.
            rank = (E_Rank)_rankType; 
            Open();
        }

        /// <summary>
        /// Opening without an argument keeps the rank from the last Open(int) or the last response.
        /// </summary>
        public override void Open()
        {
            // The guard keeps a second open from registering the response callback twice.
            if (IsShowing == false)
            {
                // The main window is queued as the UI resource and the five list and top-three
                // prefabs as panels, all before base.Open runs.
                AddNeedResources(strMenuPath, TUiResourceType.EUi);
                AddNeedResources(strClassifyList1, TUiResourceType.EPanel);
                AddNeedResources(strClassifyList2, TUiResourceType.EPanel);
                AddNeedResources(strPlayerModel, TUiResourceType.EPanel);
                AddNeedResources(strPlayertop3, TUiResourceType.EPanel);
                AddNeedResources(strUnionTop3, TUiResourceType.EPanel);
                //添加需要的资源
                ATPackage.Instance.RegistResponseCallback<SResponseRankListMsg648>((int)ProtocolId.Server.SResponseRankListMsg648, HandleSResponseRankListMsg);
                // The callback is registered before base.Open, so it is in place as soon as the
                // window opens.
                base.Open();
            }
        }

        public override void Close()
        {
            // Unregisters the callback so responses that arrive while the window is closed are not
            // handled.
            ATPackage.Instance.UnregistResponseCallBack<SResponseRankListMsg648>((int)ProtocolId.Server.SResponseRankListMsg648, HandleSResponseRankListMsg);
            // The callback is removed before base.Close; cached rows and deadlines stay for the
            // next open.
            base.Close();
        }

        /// <summary>
        /// Reports the window as the rank UI type.
        /// </summary>
        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_Rank;
        }

        /// <summary>
        /// Any exception is caught and only its stack trace is logged. A faulty message therefore
        /// leaves the earlier data in place.
        /// </summary>
        private void HandleSResponseRankListMsg(SResponseRankListMsg648 obj)
        {
            // The try also covers EventSetData listeners, so an exception they throw ends here as
            // well. Fields that SetData has already assigned, such as rank or a new deadline, stay
            // changed when a later step throws.
            try
            {   
                 //召集公告也要推送上来 
                 if (obj.typdId == (int)E_Rank.RANK_208_InviteInfo)
                 {
                     // Invite-info replies come through the same response id. They return before
                     // SetData, so rank, self fields and the cache are left as they were.
                     return;
                 }
                SetData(obj);
            }
            catch (Exception e)
            {
                // Only the stack trace is logged, not the exception message or type.
                Debug.Log(e.StackTrace);
            }
        }
    }
}
