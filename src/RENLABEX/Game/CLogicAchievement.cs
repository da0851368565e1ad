/*
 * Keeps the client's achievement state in step with the server, and Create and Release must be
 * paired because they register and remove six message handlers. Push messages merge update infos
 * into a pending list of models, one per id. UpdateAchievement turns that list into cached
 * CAchievementBase entries, passes it to the main achievement tree, then empties it. Finished but
 * unclaimed models are grouped by template secondType into red-point buckets that drive the global
 * red point and the per-menu queries. A menu-contents reply is matched to the menu IDs saved by
 * the last request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using RENLABEX.Net;
using LiteCommon;
using message;
using RENLABEX.Ui;
using LiteExtra;

namespace RENLABEX.Game
{
    /// <summary>
    /// m_ltAchivement holds only models not yet flushed by UpdateAchievement, and
    /// m_dirAchievementRedPoint maps a template secondType to the finished, unclaimed models in it,
    /// with at most one entry per achievement id in each list.
    /// </summary>
    public class CLogicAchievement : CLogicBase
    {
        // 成就数据
        List<AchievementModel> m_ltAchivement;
        //成就参数
        Dictionary<int, CAchievementBase> m_dirAchievementParam;
        //成就红点 - 领取奖励 - 二级目录ID - 成就数据
        Dictionary<int, List<AchievementModel>> m_dirAchievementRedPoint;


        /// <summary>
        /// 成就参数 - 每个成就ID对应的成就数据
        /// </summary>
        public Dictionary<int, CAchievementBase> AchievementParam
        {
            get
            {
                return m_dirAchievementParam;
            }
        }

        // 主板相关
        public CMoudlePlay m_iMoudlePlay;




        // 全局
        CAchievementInfo.CMainAchievement m_iMainAchievement;
        public CAchievementInfo.CMainAchievement MainAchievement
        {
            get
            {
                return m_iMainAchievement;
            }
        }
        /// <summary>
        /// Raised after a full info push has been merged and flushed.
        /// </summary>
        public DelegateUpdateAchievmentParam EventUpdateAchievmentParam;
        public DelegateSecondMenuAchiievmentList EventSecondMenuAchiievmentList;
        public DelegateFirstMenuAchiievmentList EventFirstAchiievmentList;
        /// <summary>
        /// Receives the ids finished in one accomplish push, but only when the achievement UI is
        /// not showing.
        /// </summary>
        public DelegateUpdateFinshAchievement EventUpdateFinshAchievement;
        /// <summary>
        /// Receives the claimed achievement id, or -1 after an accomplish push that was flushed
        /// while the achievement UI was showing.
        /// </summary>
        public DelegateUpdateAchievementGetAward EventUpdateAchievementGetAward;
        /// <summary>
        /// Raised only when a secondType bucket becomes empty, with that bucket's first and second
        /// type.
        /// </summary>
        public DelegateRefreshAchievementRedPoint EventRemoveAchievementRedPoint;

        /// <summary>
        /// Tick of the last success notice for a share; 0 lets the first share show its notice.
        /// </summary>
        int m_nShareIntervalTime = 0;                   //分享冷却时间
        UiAchievementPopDetailsLogic m_aAchiEvementDetails;
        /// <summary>
        /// firstID and menuID are set by SendCRequestAchievementMsg and read back when the reply
        /// arrives, so overlapping requests all resolve against the last pair sent.
        /// </summary>
        int firstID;                                     //成就界面一级菜单ID
        int menuID;                                      //成就界面二级菜单ID

        public CLogicAchievement(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public override void Create()
        {
            m_ltAchivement = new List<AchievementModel>();
            m_iMainAchievement = new CAchievementInfo.CMainAchievement(this);
            //监听
            ATPackage.Instance.RegistResponseCallback<SPushAchievementInfoMsg518>((int)ProtocolId.Server.SPushAchievementInfoMsg518, HandelSPushAchievementInfo);
            ATPackage.Instance.RegistResponseCallback<SPushAchievementAccomplishMsg519>((int)ProtocolId.Server.SPushAchievementAccomplishMsg519, HandelSPushAchievementAccomplish);
            ATPackage.Instance.RegistResponseCallback<SStartersResultMsg545>((int)ProtocolId.Server.SStartersResultMsg545, HandSStartersResultMsg);
            ATPackage.Instance.RegistResponseCallback<SAchievementIdListResultMsg553>((int)ProtocolId.Server.SAchievementIdListResultMsg553, HandSAchievementIdListResultMsg);
            ATPackage.Instance.RegistResponseCallback<SGetAchievementAwardResult1194>((int)ProtocolId.Server.SGetAchievementAwardResult1194, HandSGetAchievementAwardResult);
            ATPackage.Instance.RegistResponseCallback<SUpdateAchievementRedPointMsg1208>((int)ProtocolId.Server.SUpdateAchievementRedPointMsg1208, HandUpdateAchievementRedPoint);
            base.Create();
        }

        public override void Release()
        {
            // Release uses m_ltAchivement without a null check, so Create must have run first.
            m_ltAchivement.Clear();
            ATPackage.Instance.UnregistResponseCallBack<SPushAchievementInfoMsg518>((int)ProtocolId.Server.SPushAchievementInfoMsg518, HandelSPushAchievementInfo);
            ATPackage.Instance.UnregistResponseCallBack<SPushAchievementAccomplishMsg519>((int)ProtocolId.Server.SPushAchievementAccomplishMsg519, HandelSPushAchievementAccomplish);
            ATPackage.Instance.UnregistResponseCallBack<SStartersResultMsg545>((int)ProtocolId.Server.SStartersResultMsg545, HandSStartersResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SAchievementIdListResultMsg553>((int)ProtocolId.Server.SAchievementIdListResultMsg553, HandSAchievementIdListResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SGetAchievementAwardResult1194>((int)ProtocolId.Server.SGetAchievementAwardResult1194, HandSGetAchievementAwardResult);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateAchievementRedPointMsg1208>((int)ProtocolId.Server.SUpdateAchievementRedPointMsg1208, HandUpdateAchievementRedPoint);

            if (m_dirAchievementParam != null)
                m_dirAchievementParam.Clear();
            ClearAchievementRedPoint();
            base.Release();
        }

        /// <summary>
        /// 清空成就红点
        /// </summary>
        public void ClearAchievementRedPoint()
        {
            // Each bucket list is cleared before the dictionary itself, so a list still held
            // elsewhere ends up empty as well.
            if (m_dirAchievementRedPoint != null)
            {
                foreach (var item in m_dirAchievementRedPoint)
                {
                    item.Value.Clear();
                }
                m_dirAchievementRedPoint.Clear();
            }
        }

        /// <summary>
        /// 成就分享
        /// </summary>
        /// <param name="model"></param>
        public void ShareAchievement(CAchievementBase model)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.SocialLogic != null)
            {
                // With an int first, Concat yields "1", a fixed marker, then id, name and finish
                // time joined by commas; id 305, name X and time 0 end in "305,X,0".
                string strAshe = string.Concat(1, "$Aw%3bO$", model.TemplateDate.iId, ",", model.TemplateDate.ach_name, ",", model.nFinishTime);
                string strResult = m_iMoudlePlay.SocialLogic.SendMessage(E_ChannelType.World, strAshe);
                // An empty result from SendMessage means the message was sent.
                if (string.IsNullOrEmpty(strResult))
                {
                    // The cooldown only gates the success notice and its timestamp, since the
                    // message has already gone out. With speech_cooltime 5 and the last notice at
                    // tick 100, a success at tick 103 shows nothing, and one at 106 shows the
                    // notice and stores 106.
                    if (m_nShareIntervalTime + GameConfigData.Get().speech_cooltime < CTools.TickCount())//分享发言验证，做CD限制
                    {
                        m_nShareIntervalTime = CTools.TickCount();
                        m_iMoudlePlay.ShowNotice(90092135, 0);//成功分享本条成就！
                    }
                }
            }
        }

        /// <summary>
        /// 是否开启成就
        /// </summary>
        /// <returns></returns>
        public bool IsOpenAchievement()
        {
            return m_iMainAchievement.HasAchievementParam();
        }

        /// <summary>
        /// 根据成就ID获取成就参数
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public CAchievementBase GetAchievementParam(AchievementModel model)
        {
            // Expects m_dirAchievementParam to exist already, and UpdateAchievement is what
            // creates it.
            if (!m_dirAchievementParam.ContainsKey(model.nId))
            {
                var temp = AchievementPlant.CreateAchievement(model.nId, this, false);
                // When the factory returns null, a second object built with the model's finish
                // state and time is returned without caching, so every such call builds a new one.
                if (temp == null) return AchievementPlant.CreateAchievement(model.nId, m_iMoudlePlay.LogicAchievement, model.bFinish, model.strFinishTime);
                m_dirAchievementParam.Add(model.nId, temp);
            }
            return m_dirAchievementParam[model.nId];
        }
        /// <summary>
        /// Returns the cached entry or creates and caches it, and gives null when the factory
        /// returns null.
        /// </summary>
        public CAchievementBase GetAchievementParam(int id)
        {
            if (!m_dirAchievementParam.ContainsKey(id))
            {
                var temp = AchievementPlant.CreateAchievement(id, this, false);
                if (temp == null) return null;
                m_dirAchievementParam.Add(id, temp);
            }
            return m_dirAchievementParam[id];
        }

        /// <summary>
        /// 有无二级标签
        /// </summary>
        public bool HierarchyHasChild(int firstMenu, int secondMenu)
        {
            return m_iMainAchievement[firstMenu][secondMenu].AchievementChildrenIsUnNull();
        }

        /// <summary>
        ///  一级菜单二级菜单与成就列表
        /// </summary>
        public void SendCStartersListMsg()
        {
            CStartersListMsg544 msg = new CStartersListMsg544();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// 一级菜单二级菜单与成就列表回包
        /// </summary>
        /// <param name="_GameData"></param>
        void HandSStartersResultMsg(SStartersResultMsg545 _GameData)
        {
            // The tree is filled from the reply before the first-menu listeners run, so they read
            // the new data.
            m_iMainAchievement.AddAchievementParam(_GameData);

            if (EventFirstAchiievmentList != null)
                EventFirstAchiievmentList.Invoke();
        }

        /// <summary>
        /// 请求二级菜单成就ID
        /// </summary>
        /// <param name="_firstID"></param>
        /// <param name="_menuID"></param>
        public void SendCRequestAchievementMsg(int _firstID, int _menuID)
        {
            firstID = _firstID;                   //一级菜单ID
            menuID = _menuID;                     //二级菜单ID
            CRequestAchievementMsg548 msg = new CRequestAchievementMsg548();
            msg.moversId = menuID;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame, null);
        }

        //返回二级菜单成就ID
        void HandSAchievementIdListResultMsg(SAchievementIdListResultMsg553 _GameData)
        {
            // A null id list raises no event. An empty list still raises the second-menu event but
            // sets no children.
            if (_GameData.achievementId != null)
            {
                if (_GameData.achievementId.Count > 0)
                {
                    // All listed ids are added as shown achievements, even if the menu lookup
                    // below finds nothing.
                    m_iMainAchievement.AddShowAchievement(_GameData.achievementId.ToArray());         //添加开启显示的成就
                    // The saved menu pair may not exist in the tree, so the children are set only
                    // when both levels are found.
                    if (m_iMainAchievement[firstID] != null && m_iMainAchievement[firstID][menuID] != null)
                        m_iMainAchievement[firstID][menuID].SetAchievementChildren(_GameData.achievementId.ToArray());//_Menu子标签成就ID
                }
                if (EventSecondMenuAchiievmentList != null)
                    EventSecondMenuAchiievmentList.Invoke();
            }
        }

        /// <summary>
        ///  浮窗获取成就信息
        /// </summary>
        public void SendFetchAchievementInfo()
        {
            CFetchAchievementInfoMsg517 msg = new CFetchAchievementInfoMsg517();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// 请求领取成就奖励
        /// </summary>
        /// <param name="aModel"></param>
        public void SendGetAchievementAward(CAchievementBase aModel)
        {
            if (aModel == null) return;
            CGetAchievementAwardMsg1193 msg = new CGetAchievementAwardMsg1193();
            // Only the id is sent, and the reply is handled by HandSGetAchievementAwardResult.
            msg.achievementId = aModel.m_nAchievementId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame, null);
        }

        void HandUpdateAchievementRedPoint(SUpdateAchievementRedPointMsg1208 msg)
        {
            // Takes the server flag as it stands, without consulting the local red-point buckets.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Ui_AchievementParam, msg.isHave, false);
        }

        /// <summary>
        /// 领取奖励回馈
        /// </summary>
        /// <param name="msg"></param>
        void HandSGetAchievementAwardResult(SGetAchievementAwardResult1194 msg)
        {
            // A failed claim is ignored, with no state change and no event.
            if (msg.result)
            {
                // May create and cache the entry if the id has not been flushed yet.
                CAchievementBase iAchievement = GetAchievementParam(msg.achievementId);
                if (iAchievement == null)
                {
                    BLog.E("没有找到相关成就");
                    return;
                }
                iAchievement.bRewardState = true;
                AchievementModel iModel = null;
                // IsAddAchivement returns false only when the id is still in the pending list. The
                // pending model is then marked as claimed, so a later red-point pass over that
                // list skips it.
                if (!IsAddAchivement(msg.achievementId, out iModel))
                {
                    iModel.bRewardState = true;
                }

                // Drops the id from its bucket, and the global red point and removal event change
                // only if that empties the bucket.
                RemoveRedPointAchievement(iAchievement);

                if (this.EventUpdateAchievementGetAward != null)
                {
                    this.EventUpdateAchievementGetAward(msg.achievementId);
                }
            }
        }

        /// <summary>
        /// 成就完成通知
        /// </summary>
        /// <param name="_GameData"></param>
        void HandelSPushAchievementAccomplish(SPushAchievementAccomplishMsg519 _GameData)
        {
            if (_GameData.achievementUpdateInfo == null)
                return;

            List<int> lstUpdate = new List<int>();
            AchievementModel model = null;
            for (int i = 0; i < _GameData.achievementUpdateInfo.Count; i++)
            {
                // The pending list is checked by id: a new id gets a fresh model, and an id
                // already pending is updated in place.
                if (IsAddAchivement(_GameData.achievementUpdateInfo[i].id, out model))
                {
                    model = new AchievementModel(_GameData.achievementUpdateInfo[i]);
                    m_ltAchivement.Add(model);
                }
                else
                {
                    model.SetUp(_GameData.achievementUpdateInfo[i]);
                }

                // Achievements already flushed get their cached entry updated straight away, so
                // the UI sees progress before the next flush.
                if (m_dirAchievementParam != null && m_dirAchievementParam.ContainsKey(model.nId))
                {
                    m_dirAchievementParam[model.nId].UpdateParam(model);
                }

                //未领取的成就 显示成就红点
                if (model.bFinish)
                {
                    //完成特效
                    if (model.Template != null && model.Template.bShowFinsh)
                    {
                        m_iMoudlePlay.UICommonNotice.ShowAchievementFinshing(model.nId);
                    }
                    lstUpdate.Add(model.nId);
                }
                // AddRedPointAchievement filters on its own and only adds finished, unclaimed
                // models, so every model can be passed here.
                AddRedPointAchievement(model);
            }

            // The global red point is on when any secondType bucket remains.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Ui_AchievementParam, m_dirAchievementRedPoint != null && m_dirAchievementRedPoint.Count > 0, true);


            //当前处于成就界面
            if (m_iMoudlePlay.GetUiMainFrameLogic(E_UIForType.Ui_MainAchievement).IsShowing)
            {
                // Flushing only while the achievement UI is showing means that otherwise these
                // models wait in the pending list until the next info push or flush.
                UpdateAchievement();

                if (this.EventUpdateAchievementGetAward != null)
                {
                    this.EventUpdateAchievementGetAward(-1);
                }
            }
            else if (this.EventUpdateFinshAchievement != null)
            {
                this.EventUpdateFinshAchievement(lstUpdate.ToArray());
            }
        }

        //是否为新成就
        bool IsAddAchivement(int nID, out AchievementModel aModel)
        {
            // Returns true, meaning new, with a null model when the id is absent from the pending
            // list, and false with the existing model when present. Because UpdateAchievement
            // empties the list, an id that was flushed earlier counts as new again.
            for (int i = 0; i < m_ltAchivement.Count; i++)
            {
                if (m_ltAchivement[i].nId == nID)
                {
                    aModel = m_ltAchivement[i];
                    return false;
                }
            }
            aModel = null;
            return true;
        }


        /// <summary>
        /// 成就刷新
        /// </summary>
        /// <param name="_GameData"></param>
        public void HandelSPushAchievementInfo(SPushAchievementInfoMsg518 _GameData)
        {
            if (_GameData.achievementUpdateInfo != null)
            {

                AchievementModel model = null;
                for (int i = 0; i < _GameData.achievementUpdateInfo.Count; i++)
                {
                    // Merges each update by id into the pending list, so two infos with the same
                    // id in one message leave one model holding the later values.
                    if (IsAddAchivement(_GameData.achievementUpdateInfo[i].id, out model))
                    {
                        model = new AchievementModel(_GameData.achievementUpdateInfo[i]);
                        m_ltAchivement.Add(model);
                    }
                    else
                    {
                        model.SetUp(_GameData.achievementUpdateInfo[i]);
                    }
                }

                //刷新红点
                for (int i = 0; i < m_ltAchivement.Count; i++)
                {
                    AddRedPointAchievement(m_ltAchivement[i]);
                }

                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Ui_AchievementParam, m_dirAchievementRedPoint != null && m_dirAchievementRedPoint.Count > 0, true);
            }

            // Runs even when the message has no update infos, so any pending models from earlier
            // accomplish pushes are flushed here.
            UpdateAchievement();
            if (EventUpdateAchievmentParam != null)
                EventUpdateAchievmentParam.Invoke();
        }

        /// <summary>
        /// 添加到成就红点
        /// </summary>
        /// <param name="model"></param>
        void AddRedPointAchievement(AchievementModel model)
        {
            // The dictionary is created on the first call even if the model is then skipped, so
            // later checks see an empty dictionary instead of null.
            if (m_dirAchievementRedPoint == null)
            {
                m_dirAchievementRedPoint = new Dictionary<int, List<AchievementModel>>();
            }

            // Unfinished models and claimed ones (including rewardless ones, through bRewardState)
            // are skipped. Those that remain need a resolved Template for their secondType.
            if (model.bFinish == false || model.bRewardState == true) return;
            if (!m_dirAchievementRedPoint.ContainsKey(model.Template.secondType))
            {
                m_dirAchievementRedPoint.Add(model.Template.secondType, new List<AchievementModel>());
            }

            if (IsAddAchivementRedPoint(m_dirAchievementRedPoint[model.Template.secondType], model.nId))
                m_dirAchievementRedPoint[model.Template.secondType].Add(model);
        }

        //此条成就是否已经添加
        bool IsAddAchivementRedPoint(List<AchievementModel> arrAchievement, int nID)
        {
            for (int i = 0; i < arrAchievement.Count; i++)
            {
                if (arrAchievement[i].nId == nID)
                {
                    return false;
                }
            }
            return true;
        }

        //移除红点
        void RemoveRedPointAchievement(CAchievementBase aModel)
        {
            // Does nothing unless the achievement's template bucket exists, so ids never added to
            // a bucket fall through quietly.
            if (m_dirAchievementRedPoint != null && aModel != null
                && aModel.TemplateDate != null

                && m_dirAchievementRedPoint.ContainsKey(aModel.TemplateDate.secondType))
            {
                bool bRe = false;
                var arrModel = m_dirAchievementRedPoint[aModel.TemplateDate.secondType];

                // Iterating backwards lets RemoveAt run without skipping the element after a
                // removed one, and every entry with the matching id is removed.
                for (int i = arrModel.Count - 1; i >= 0; i--)
                {
                    if (arrModel[i].nId == aModel.m_nAchievementId)
                    {
                        arrModel.RemoveAt(i);
                    }
                }

                if (m_dirAchievementRedPoint[aModel.TemplateDate.secondType].Count <= 0)
                {
                    bRe = true;
                    m_dirAchievementRedPoint.Remove(aModel.TemplateDate.secondType);

                }

                // The global red point and the removal event are touched only when the bucket
                // empties; removing one of several entries changes neither.
                if (bRe)
                {
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Ui_AchievementParam, m_dirAchievementRedPoint.Count > 0, true);

                    if (EventRemoveAchievementRedPoint != null)
                    {
                        EventRemoveAchievementRedPoint(aModel.TemplateDate.firstType, aModel.TemplateDate.secondType);

                    }
                }
            }
        }

        public bool GetRedPointAchievement(int nFirstTypeId, int nSecondType)
        {
            // With no buckets the answer is false whatever IDs are passed.
            if (m_dirAchievementRedPoint == null || m_dirAchievementRedPoint.Count == 0)
                return false;

            AchievementModel iModel = null;

            //查找一级菜单成就红点
            if (nFirstTypeId > 0)
            {

                // A first-level ID above 0 checks each second catalog listed for it and returns
                // true at the first bucket model whose id has a reward.
                AchievementFirstCatalogData iTemp;

                if (AData<AchievementFirstCatalogData>.Dict.TryGetValue(nFirstTypeId, out iTemp) && iTemp != null)
                {
                    for (int i = 0; i < iTemp.ltSecondCatalog.Length; i++)
                    {
                        //判断此二级目录是否有红点，才去取对应的第一个成就信息,找到就会返回
                        if (m_dirAchievementRedPoint.ContainsKey(iTemp.ltSecondCatalog[i]) && m_dirAchievementRedPoint[iTemp.ltSecondCatalog[i]].Count > 0)
                        {
                            for (int j = 0; j < m_dirAchievementRedPoint[iTemp.ltSecondCatalog[i]].Count; j++)
                            {
                                iModel = m_dirAchievementRedPoint[iTemp.ltSecondCatalog[i]][j];
                                if (iModel != null && AchievementData.GetAchievementHasReward(iModel.nId))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            //查找二级菜单红点
            if (nSecondType > 0 && m_dirAchievementRedPoint.ContainsKey(nSecondType) && m_dirAchievementRedPoint[nSecondType].Count > 0)
            {
                for (int j = 0; j < m_dirAchievementRedPoint[nSecondType].Count; j++)
                {
                    iModel = m_dirAchievementRedPoint[nSecondType][j];
                    if (iModel != null && AchievementData.GetAchievementHasReward(iModel.nId))
                    {
                        return true;
                    }
                }
            }

            return false;

        }

        public bool HasAchievementRedPoint(ref int nFirstMenuID, ref int nSecondMenuIndex)
        {
            if (m_dirAchievementRedPoint != null && m_dirAchievementRedPoint.Count > 0)
            {
                // Picks the smallest secondType key present; with keys 12 and 7 it uses bucket 7.
                int nKey = int.MaxValue;
                int[] keys = m_dirAchievementRedPoint.Keys.ToArray();
                for (int i = 0; i < keys.Length; i++)
                {
                    if (keys[i] < nKey)
                    {
                        nKey = keys[i];
                    }
                }

                if (nKey != int.MaxValue && m_dirAchievementRedPoint[nKey].Count > 0)
                {
                    // The first menu comes from the first model in that bucket, and the
                    // second-menu output is the key's position in that first catalog's list, the
                    // last match if it appears twice.
                    nFirstMenuID = m_dirAchievementRedPoint[nKey][0].Template.firstType;
                    AchievementFirstCatalogData iTemp;
                    if (AData<AchievementFirstCatalogData>.Dict.TryGetValue(nFirstMenuID, out iTemp) && iTemp != null)
                    {
                        for (int i = 0; i < iTemp.ltSecondCatalog.Length; i++)
                        {
                            if (iTemp.ltSecondCatalog[i] == nKey)
                            {
                                nSecondMenuIndex = i;
                            }
                        }
                    }
                }
                // Returns true whenever any bucket exists, even if the outputs were left unchanged
                // because a lookup failed.
                return true;
            }


            return false;
        }

        void UpdateAchievement()
        {
            if (m_dirAchievementParam == null)
                m_dirAchievementParam = new Dictionary<int, CAchievementBase>();
            CAchievementBase aAcheivement = null;
            for (int i = 0; i < m_ltAchivement.Count; i++)
            {
                // Unflushed ids get a new entry from the factory, built unfinished, then updated
                // from the model. Ids already cached are just updated.
                if (!m_dirAchievementParam.ContainsKey(m_ltAchivement[i].nId))
                {
                    aAcheivement = AchievementPlant.CreateAchievement(m_ltAchivement[i].nId, this, false);
                    //静态成就坏掉
                    if (aAcheivement != null)
                    {
                        // Keyed by the created entry's own id, which later lookups by model nId
                        // assume to be the same.
                        m_dirAchievementParam.Add(aAcheivement.m_nAchievementId, aAcheivement);
                        aAcheivement.UpdateParam(m_ltAchivement[i]);
                    }
                }
                else
                {
                    m_dirAchievementParam[m_ltAchivement[i].nId].UpdateParam(m_ltAchivement[i]);
                }
            }

            // The tree receives the list before it is emptied, so it must read what it needs
            // during this call.
            m_iMainAchievement.UpdateAchievement(m_ltAchivement);
            m_ltAchivement.Clear();
        }

        /// <summary>
        /// 打开详细界面
        /// </summary>
        /// <param name="_model">选中的成就</param>
        /// <param name="_bShowAchiTypeSwitch">是否显示成就切换</param>
        /// <param name="_showShare">是否显示分享</param>
        public void OpenAchievementDetails(CAchievementBase _model, bool _bShowAchiTypeSwitch = false, bool _showShare = false)
        {
            // One details popup object is created on first use and reused for every later call.
            if (m_aAchiEvementDetails == null)
            {
                m_aAchiEvementDetails = new UiAchievementPopDetailsLogic(m_iMoudlePlay);
            }

            m_aAchiEvementDetails.ShowPopDetail(_model, _bShowAchiTypeSwitch, _showShare);
        }
        public override void ReconnectSuccess()
        {
            base.ReconnectSuccess();
            // Guarded because this can run when Create has not set m_iMainAchievement.
            if (m_iMainAchievement != null)
                m_iMainAchievement.m_bFirstInit = false;
        }

        public delegate void DelegateUpdateAchievmentParam();

        public delegate void DelegateSecondMenuAchiievmentList();

        public delegate void DelegateFirstMenuAchiievmentList();

        /// <summary>
        /// params lets listeners be called with any number of finished ids, including none.
        /// </summary>
        public delegate void DelegateUpdateFinshAchievement(params int[] arrAchievementIds);

        public delegate void DelegateUpdateAchievementGetAward(int nAchievementId);

        public delegate void DelegateRefreshAchievementRedPoint(int nFirstTypeId, int nSecondType);
    }
}
