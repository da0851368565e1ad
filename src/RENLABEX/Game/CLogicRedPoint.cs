using LiteExtra;
using UnityEngine;
using System;
using System.Collections.Generic;
using message;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Game
{
    /// <summary>
    /// 红点逻辑,START_ID_PATTERN   94000001
    /// </summary>
    public class CLogicRedPoint : CLogicBase
    {
        
        //将所有功能红点数据放到此表中
        List<RedPoint> m_ltAllRedpoint;
        CMoudlePlay m_iMoudlePlay;

        public bool IsInitComplete = false;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
        public delegate void DelegateRedPointStateChange(RedPointFunctionType type, bool state);
        public DelegateSkillRedPoint EventSkillRedPoint;

        /// <summary>
        /// 记录界面注册显示红点回调
        /// </summary>
        Dictionary<int, RedPointEvt> m_dicRegistedRedPointEvt = new Dictionary<int, RedPointEvt>();
        class RedPointEvt
        {
            public DelegateRedPointStateChange evtRedPointStateChange = null;
        }

        public delegate void DelegateSkillRedPoint();

        public CLogicRedPoint(CMoudlePlay iMoudlePlay)
            : base()
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override void Create()
        {
            Init();
            ChangeRedPointState(RedPointFunctionType.FriendPage, false);

            base.Create();
        }

        public void Init()
        {
            if (AData<RedPointData>.Dict.Count > 0)
            {     
                if (m_ltAllRedpoint != null && m_ltAllRedpoint.Count > 0)
                {
                    m_ltAllRedpoint.Clear();
                }

                if (m_ltAllRedpoint == null)
                { 
                    m_ltAllRedpoint = new List<RedPoint>();
                }

                Dictionary<int, RedPointData>.Enumerator it = AData<RedPointData>.Dict.GetEnumerator();
                while (it.MoveNext())
                {
                    if (it.Current.Value != null)
                    {
                        if (it.Current.Value.iId != (int)RedPointFunctionType.None)
                        {
                            RedPoint redPoint = new RedPoint((RedPointFunctionType)it.Current.Value.iId);
                            m_ltAllRedpoint.Add(redPoint);
                        }
                    }
                }

                SetFunctionRelation();
                IsInitComplete = true;

                RegisterEvent();
            }
        }

        /// <summary>
        /// 构建表格中的依赖关系（父级关系）
        /// </summary>
        public void SetFunctionRelation()
        {
            if (m_ltAllRedpoint == null)
                return;

            int count = m_ltAllRedpoint.Count;
            for (int i = 0; i < count; i++)
            {
                SetParent(m_ltAllRedpoint[i]);
            }

            for (int i = 0; i < count; i++)
            {
                SetChild(m_ltAllRedpoint[i]);
            }
        }

        private void SetParent(RedPoint aRedPointFun)
        {
            List<RedPoint> parentList = new List<RedPoint>();
            int[] ids = AData<RedPointData>.Dict[(int)aRedPointFun.RedType].parent;
            if(ids != null)
            {
                for (int i = 0; i < ids.Length; i++)
                {
                    RedPoint redPoint = GetRedPointByRedType(ids[i]);
                    if (redPoint != null)
                    {
                        parentList.Add(redPoint);
                    }
                }
            }
            
            aRedPointFun.SetParentRedPoint(parentList);
        }

        /// <summary>
        /// 遍历所以红点，找到当前类型的所有子类型。
        /// </summary>
        private void SetChild(RedPoint aRedPointFun)
        {
            List<RedPoint> lt = new List<RedPoint>();
            int count = m_ltAllRedpoint.Count;
            for (int i = 0; i < count; i++)
            {
                int jCount = m_ltAllRedpoint[i].ParentRedPointList.Count;
                if (jCount == 0)
                    continue;

                for (int j = 0; j < jCount; j++)
                {
                    if (m_ltAllRedpoint[i].ParentRedPointList[j].RedType == aRedPointFun.RedType)
                    {
                        lt.Add(m_ltAllRedpoint[i]);
                    }
                }
            }

            aRedPointFun.SetChildRedPoint(lt);
        }

        private RedPoint GetRedPointByRedType(int aType)
        {
            if (m_ltAllRedpoint == null)
                return null;

            int count = m_ltAllRedpoint.Count;
            for (int i = 0; i < count; i++)
            {
                if ((int)m_ltAllRedpoint[i].RedType == aType)
                {
                    return m_ltAllRedpoint[i];
                }
            }

            return null;
        }


        /// <summary>
        /// 切换红点显示状态
        /// </summary>
        public void ChangeRedPointState(RedPointFunctionType aType, bool bstate = true, bool bCheck = false)
        {
            if (!IsInitComplete)
                return;

#if UNITY_EDITOR

            if (bstate && CGameMaster.Instance.m_bShowRedPointLog)
                LiteCommon.BLog.EI(String.Format("类型： {0}   id ：{1}", aType, (int)aType));
#endif
            RedPoint redPoint = GetRedPointByRedType((int)aType);

            if (redPoint == null)
                return;

            // 点对点强行设置时使用,请勿随意使用
            if (bCheck)
            {
                if (redPoint.State == bstate)
                    return;
            }

            redPoint.State = bstate;

            if (aType == RedPointFunctionType.VIPAndPay)
            {
                if (m_iMoudlePlay != null && m_iMoudlePlay.RoleInfo != null)
                {
                    //如果玩家没有vip信息，则vip功能不给入口。
                    if (m_iMoudlePlay.RoleInfo.VipLevel == 0)
                    {
                        redPoint.State = false;
                        bstate = false;
                    }
                }
            }

            for (int i = 0; i < redPoint.ParentRedPointList.Count; i++)
            {
                bool bshow = false;
                if (!bstate)
                {
                    int count = redPoint.ParentRedPointList[i].ChildRedPointList.Count;
                    for (int j = 0; j < count; j++)
                    {
                        if (redPoint.ParentRedPointList[i].ChildRedPointList[j].State)
                        {
                            bshow = true;
                            break;
                        }
                    }
                }

                if (!bshow)
                {
                    redPoint.ParentRedPointList[i].State = bstate;
                    //状态变化后向上递归
                    ChangeRedPointState(redPoint.ParentRedPointList[i].RedType, bstate, false);
                }
            }

            if (m_dicRegistedRedPointEvt.ContainsKey((int)aType))
            {
                if (m_dicRegistedRedPointEvt[(int)aType].evtRedPointStateChange != null)
                    m_dicRegistedRedPointEvt[(int)aType].evtRedPointStateChange(aType, bstate);
            }
        }

        /// <summary>
        /// 供外部（界面）注册显示状态变化回调
        /// </summary>
        public void RegistRedPointEvt(int nRedType, DelegateRedPointStateChange cb)
        {
            if (cb == null || nRedType <= 0)
                return;

            if(m_dicRegistedRedPointEvt.ContainsKey(nRedType))
            {
                if (m_dicRegistedRedPointEvt[nRedType].evtRedPointStateChange != null)
                    m_dicRegistedRedPointEvt[nRedType].evtRedPointStateChange -= cb;

                m_dicRegistedRedPointEvt[nRedType].evtRedPointStateChange += cb;
            }
            else
            {
                m_dicRegistedRedPointEvt.Add(nRedType, new RedPointEvt());

                m_dicRegistedRedPointEvt[nRedType].evtRedPointStateChange += cb;
            }
        }

        /// <summary>
        /// 供外部（界面）取消显示状态变化回调
        /// </summary>
        public void UnRegistRedPointEvt(int nRedType, DelegateRedPointStateChange cb)
        {
            if (cb == null || nRedType <= 0)
                return;

            if (m_dicRegistedRedPointEvt.ContainsKey(nRedType))
            {
                if (m_dicRegistedRedPointEvt[nRedType] != null)
                {
                    if(m_dicRegistedRedPointEvt[nRedType].evtRedPointStateChange != null)
                        m_dicRegistedRedPointEvt[nRedType].evtRedPointStateChange -= cb;
                }
                else
                {
                    m_dicRegistedRedPointEvt.Remove(nRedType);
                }
            }            
        }

        /// <summary>
        /// 检查当前功能红点状态
        /// </summary>
        public bool CheckRedPointState(RedPointFunctionType aType)
        {
            if (aType == RedPointFunctionType.None)
                return false;

            if (!IsInitComplete)
                return false;

            RedPoint redPoint = GetRedPointByRedType((int)aType);
            if (redPoint == null)
                return false;

            return redPoint.State;
        }

        public override void Release()
        {
            base.Release();

            this.IsInitComplete = false;
            this.EventSkillRedPoint = null;

            this.m_ltAllRedpoint = null;

            UnregisterEvent();

            Dictionary<int,RedPointEvt>.KeyCollection itKey = m_dicRegistedRedPointEvt.Keys;
            var it = itKey.GetEnumerator();
            while (it.MoveNext())
            {
                m_dicRegistedRedPointEvt[it.Current].evtRedPointStateChange = null;
            }

            m_dicRegistedRedPointEvt.Clear();
        }

		private void RegisterEvent()
        {
            EventSkillRedPoint += SkillRedPointMoudle;
            m_iMoudlePlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;
            m_iMoudlePlay.EventCoinNumChanged += CoinNumChanged;
            ATPackage.Instance.RegistResponseCallback<SChapterDataUpdatetMsg833>(833, HandleChapterRedPointMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseChapterListMsg788>(788, HandleChapterListMsg);
        }

        void CoinNumChanged(E_CoinType coinType, int lastValue, int newValue)
        {
            switch (coinType)
            {
                case E_CoinType.None:
                    break;
                case E_CoinType.Silver:
                    m_iMoudlePlay.RoleInfo.RefreshSkillRedPoint();
                    m_iMoudlePlay.ItemLogic.SetStrengThenRedPoint();
                    m_iMoudlePlay.ItemLogic.RdfiningRedPoint();
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.ChangeCareer, m_iMoudlePlay.LogicRoleChangeCareer.CheckChangeCareerRedPoint());
                    break;
                case E_CoinType.Gold:
                case E_CoinType.Jade:
                case E_CoinType.Energy:
                case E_CoinType.NoBindGold:
                case E_CoinType.SkillArmEssence:
                case E_CoinType.AcupointCurrency:
                    m_iMoudlePlay.RoleInfo.RefreshSkillRedPoint();
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.ChangeCareer, m_iMoudlePlay.LogicRoleChangeCareer.CheckChangeCareerRedPoint());
                    break;
                case E_CoinType.Talent:
                    m_iMoudlePlay.UiTalentLogic.RefreshTalentRedPoint();
                    break;
                default:
                    break;
            }
        }

        void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
        }

        private void UnregisterEvent()
        {
            EventSkillRedPoint -= SkillRedPointMoudle;
            m_iMoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
            m_iMoudlePlay.EventCoinNumChanged -= CoinNumChanged;
            ATPackage.Instance.UnregistResponseCallBack<SChapterDataUpdatetMsg833>(833, HandleChapterRedPointMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseChapterListMsg788>(788, HandleChapterListMsg);
        }

        /// <summary>
        /// 判断技能升级界面是否打开
        /// </summary>
        public bool IsOpenSkillUpgradePage { get; set; }

        #region 技能红点

        public void SkillRedPointMoudle()
        {
            if (IsOpenSkillUpgradePage)
            {
                return;
            }

            if (!CheckRedPointState(RedPointFunctionType.Skill))
            {
                m_iMoudlePlay.RoleInfo.RefreshSkillRedPoint();
            }
        }

        #endregion

        #region 章节宝箱
        class ChapterRewardInfo
        {
            public int chapterId;
            public int chapterType;
            public int rewardId;
            public int rewardState;
        }

        List<ChapterRewardInfo> chapterRewardList = new List<ChapterRewardInfo>(8);

        void HandleChapterListMsg(SResponseChapterListMsg788 msg)
        {
            chapterRewardList.Clear();
            for (int i = 0; i < msg.chapterDatas.Count; i++)
            {
                if (msg.chapterDatas[i] != null)
                {
                    for (int j = 0; j < msg.chapterDatas[i].rewardInfo.Count; j++)
                    {
                        if (msg.chapterDatas[i].rewardInfo[j] != null)
                        {
                            chapterRewardList.Add(new ChapterRewardInfo
                            {
                                chapterId = msg.chapterDatas[i].chapterId,
                                rewardId = msg.chapterDatas[i].rewardInfo[j].rewardId,
                                rewardState = msg.chapterDatas[i].rewardInfo[j].rewardState
                            });
                        }
                    }
                }
            }
            UpdateChapterRedPointState();
        }

        void HandleChapterRedPointMsg(SChapterDataUpdatetMsg833 msg)
        {
            for (int i = 0; i < msg.updateInfo.Count; i++)
            {
                if (msg.updateInfo[i] != null)
                {
                    for (int j = 0; j < msg.updateInfo[i].rewardInfo.Count; j++)
                    {
                        if (msg.updateInfo[i].rewardInfo[j] != null)
                        {
                            ChapterRewardInfo temp = chapterRewardList.Find(item => item.chapterId == msg.updateInfo[i].chapterId && item.rewardId == msg.updateInfo[i].rewardInfo[j].rewardId);
                            if (temp != null)
                            {
                                temp.rewardState = msg.updateInfo[i].rewardInfo[j].rewardState;
                            }
                            else
                            {
                                chapterRewardList.Add(new ChapterRewardInfo
                                {
                                    chapterId = msg.updateInfo[i].chapterId,
                                    rewardId = msg.updateInfo[i].rewardInfo[j].rewardId,
                                    rewardState = msg.updateInfo[i].rewardInfo[j].rewardState
                                });
                            }
                        }
                    }
                }
            }
            UpdateChapterRedPointState();
        }

        void UpdateChapterRedPointState()
        {
            var it = AData<ChapterData>.Dict.Keys.GetEnumerator();
            while (it.MoveNext())
            {
                ChapterData temp = null;
                if (AData<ChapterData>.Dict.TryGetValue(it.Current, out temp))
                {
                    ChapterRewardInfo tempRewardInfo = chapterRewardList.Find(item => item.chapterId == temp.iId && item.rewardState == (int)RewardState.UnLocked);
                    int ifield = 94000046 + temp.chapter_id;
                    ChangeRedPointState((RedPointFunctionType)ifield, tempRewardInfo != null);
                }
            }
        }

        /// <summary>
        /// 在进行界面打开后调用进行红点刷新
        /// </summary>
        public void UpdateChapterRedPointStateNew()
        {
            var it = AData<ChapterData>.Dict.Keys.GetEnumerator();
            while (it.MoveNext())
            {
                ChapterData temp = null;
                if (AData<ChapterData>.Dict.TryGetValue(it.Current, out temp))
                {
                    TreasureData treasureData;
                    int[] groupIds;
                    if (TreasureData.GetChapterDatas(temp.iId).TryGetValue(TreasureDataType.Instance, out treasureData))
                    {
                        string[] strPara1 = treasureData.para1.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        groupIds = new int[strPara1.Length];
                        for (int i = 0; i < strPara1.Length; i++)
                        {
                            int.TryParse(strPara1[i], out groupIds[i]);
                        }
                    }
                    else
                    {
                        groupIds = new int[0];
                    }
                    bool hasTreasure = false;
                    if (groupIds.Length > 0)
                    {
                        for (int i = 0; i < groupIds.Length; i++)
                        {
                            if ((MoudlePlay.InstanceLogic.ltInstanceGroupRewardRedPoint != null && MoudlePlay.InstanceLogic.ltInstanceGroupRewardRedPoint.Count > 0 && MoudlePlay.InstanceLogic.ltInstanceGroupRewardRedPoint.Contains(groupIds[i])) 
                                || MoudlePlay.InstanceLogic.IsHaveGroupFirstReward(groupIds[i]))
                            {
                                hasTreasure = true;
                                break;
                            }
                        }
                    }
                    int ifield = 94000128 + temp.chapter_id;
                    ChangeRedPointState((RedPointFunctionType)ifield, hasTreasure);
                }
            }
        }
		

        public int HasReward(int chapterid)
        {
            ChapterRewardInfo tempRewardInfo = chapterRewardList.Find(item => item.chapterId == chapterid && item.rewardState == (int)RewardState.UnLocked);
            if (tempRewardInfo != null)
            {
                return tempRewardInfo.rewardId;
            }
            return 0;
        }
        #endregion

        public void CheckUnionInviteRedPoint()
        {
            if (m_iMoudlePlay.CheckUiOpenState(E_UIForType.UI_Union))
            {
                bool isHaveInvite = m_iMoudlePlay.LogicUnion.UnionInvitationList != null && m_iMoudlePlay.LogicUnion.UnionInvitationList.Count > 0;
                if (CheckRedPointState(RedPointFunctionType.UnionInvite) != isHaveInvite)
                {
                    ChangeRedPointState(RedPointFunctionType.UnionInvite, isHaveInvite);
                }
            }
        }

        public void CheckUnionSmallActivityRedPoint()
        {
            if (!m_iMoudlePlay.CheckUiOpenState(E_UIForType.UI_Union))
            {
                if (CheckRedPointState(RedPointFunctionType.UnionSmallActivity))
                {
                    ChangeRedPointState(RedPointFunctionType.UnionSmallActivity, false);
                }

                CheckUnionBigActivityRedPoint();
                return;
            }

            bool hasRedPoint = m_iMoudlePlay.LogicUnion.InUnion() && (
                m_iMoudlePlay.LogicUnion.UnionTechStudy.CheckTechnologyRedpoint()
                || m_iMoudlePlay.LogicRedBag.WareHouseRedPoint
                || m_iMoudlePlay.DragonLogic.BDragonTeamRedPoint()
                || m_iMoudlePlay.DragonLogic.IsFirstDragonTeamOpen
                );
            if (CheckRedPointState(RedPointFunctionType.UnionSmallActivity) != hasRedPoint)
            {
                ChangeRedPointState(RedPointFunctionType.UnionSmallActivity, hasRedPoint);
            }

            CheckUnionBigActivityRedPoint();
        }

        public void CheckUnionBigActivityRedPoint()
        {
            if (!m_iMoudlePlay.CheckUiOpenState(E_UIForType.UI_Union))
            {
                if (CheckRedPointState(RedPointFunctionType.UnionBigActivity))
                {
                    ChangeRedPointState(RedPointFunctionType.UnionBigActivity, false);
                }
                return;
            }

            bool hasRedPoint = m_iMoudlePlay.LogicUnion.InUnion() && (
                m_iMoudlePlay.LogicUnion.CheckBigActivityRedpoint()
                || m_iMoudlePlay.LogicUnion.UnionOrder.CheckUnionOrderRedPoint());
            if (CheckRedPointState(RedPointFunctionType.UnionBigActivity) != hasRedPoint)
            {
                ChangeRedPointState(RedPointFunctionType.UnionBigActivity, hasRedPoint);
            }
        }

        public void ChangeApplyMemberRedPoint()
        {
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionApply, m_iMoudlePlay.LogicUnion.IsNeedAgreeUnionApplyDisplay);
        }

        public void CheckTempFuncRedPoint(int redpoint)
        {
            ChangeRedPointState((RedPointFunctionType)redpoint,true);
        }

    }
}
