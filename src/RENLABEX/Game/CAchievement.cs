/*
 * Achievement subclasses for several game areas, each overriding AnalysisFinishCondition to turn
 * its configured condition into a current progress and a target. Once past any null guard, each
 * override takes m_eAchievementType from m_aData.condition while it is still None, seeds
 * m_nAnalysisSingle with a default target, then switches on the type. Branches that end in
 * UpdateProgress return early and skip the shared tail. Branches that break fall through, copying
 * the local progress and m_nAnalysisSingle into nProgress and nMaxProgress before calling the base
 * implementation. Some classes also override GetItemShowText to map an id to a display name from a
 * data table.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;  //for AData

namespace RENLABEX.Game
{
    // 封神榜A
    public class CAchievementDragonVein : CAchievementBase
    {
        public CAchievementDragonVein(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic)
        {
        }

        /// <summary>
        /// GoToDragonVein takes its target from parameter position 1, while the raw type values 46
        /// to 51 take it from SplitSingleInt. Both paths mark the analysis as Num and return after
        /// UpdateProgress. Only types with no case reach the tail, where they publish progress 0
        /// and the 10000000 default as the target.
        /// </summary>
        public override void AnalysisFinishCondition()
        {
            // The type is read from table data only while still None, so a type that is already
            // set is kept across repeated calls.
            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }

            int _nProgress = 0;
            // Default target. It is what nMaxProgress receives when no case overwrites
            // m_nAnalysisSingle.
            m_nAnalysisSingle = 10000000;
            switch (m_eAchievementType)
            {
                case AchievementTypeEnum.GoToDragonVein:
                    {
                        TypeAnalysis = AchievementAnalysisType.Num;
                        // The target comes back through the ref argument, with 1 as the position
                        // argument given to the base parser.
                        AnalysisServerParam(1, ref m_nAnalysisSingle);
                        UpdateProgress();
                        return;
                    }
                // These cases are matched by raw cast value and share one path that reads a
                // single-integer target.
                case (AchievementTypeEnum)46:
                case (AchievementTypeEnum)47:
                case (AchievementTypeEnum)48:
                case (AchievementTypeEnum)49:
                case (AchievementTypeEnum)50:
                case (AchievementTypeEnum)51:
                    {
                        TypeAnalysis = AchievementAnalysisType.Num;
                        m_nAnalysisSingle = SplitSingleInt();
                        UpdateProgress();
                        return;
                    }
            }
            // Shared tail, reached only by types with no early-returning case.
            nProgress = _nProgress;
            nMaxProgress = m_nAnalysisSingle;
            base.AnalysisFinishCondition();
        }
    }

    //圣贤传
    public class CAchievementSkill : CAchievementBase
    {
        public CAchievementSkill(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic)
        {
        }

        /// <summary>
        /// HeraldryInset and DowerResetCount read a single-integer target and return early. SkillLv
        /// and DowerLv pass positions 0 and 1 to the overload that takes two refs, so progress and
        /// target come back together. They then break, so the tail publishes both and calls the
        /// base.
        /// </summary>
        public override void AnalysisFinishCondition()
        {
            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }

            int _nProgress = 0;
            m_nAnalysisSingle = 10000000;
            switch (m_eAchievementType)
            {
                case AchievementTypeEnum.HeraldryInset:  //纹章镶嵌颗数
                case AchievementTypeEnum.DowerResetCount://洗点次数
                    {
                        TypeAnalysis = AchievementAnalysisType.Num;
                        m_nAnalysisSingle = SplitSingleInt();
                        UpdateProgress();
                        return;
                    }
                case AchievementTypeEnum.SkillLv:      //技能等级
                case AchievementTypeEnum.DowerLv:      //天赋等级
                    {
                        // TypeAnalysis is not set on this path, so it keeps whatever value it
                        // already had.
                        AnalysisServerParam(0, 1, ref _nProgress, ref m_nAnalysisSingle);
                        break;
                    }


            }
            nProgress = _nProgress;
            nMaxProgress = m_nAnalysisSingle;
            base.AnalysisFinishCondition();
        }
    }

    /// <summary>
    /// 武林宝鉴
    /// </summary>
    public class CAchievementWorld : CAchievementBase
    {
        public CAchievementWorld(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic)
        {
        }

        /// <summary>
        /// FirstInWorld uses the overload with no position, which hands back progress and target,
        /// and then falls through to the tail. OpenTrigramsNum reads a single-integer target and
        /// returns after UpdateProgress.
        /// </summary>
        public override void AnalysisFinishCondition()
        {
            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }

            int _nProgress = 0;
            m_nAnalysisSingle = 10000000;
            switch (m_eAchievementType)
            {
                case AchievementTypeEnum.FirstInWorld:  //现世排行
                    {
                        AnalysisServerParam(ref _nProgress, ref m_nAnalysisSingle);
                        break;
                    }
                case AchievementTypeEnum.OpenTrigramsNum:
                    {
                        m_nAnalysisSingle = SplitSingleInt();
                        UpdateProgress();
                        return;
                    }
            }
            nProgress = _nProgress;
            nMaxProgress = m_nAnalysisSingle;
            base.AnalysisFinishCondition();
        }
    }

    /// <summary>
    /// 古董
    /// </summary>
    public class CAchievementAntique : CAchievementBase
    {
        public CAchievementAntique(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic)
        {
        }

        /// <summary>
        /// Returns before touching any state when the logic or its RoleInfo is missing, so earlier
        /// progress values stay as they were. Otherwise every antique type is analysed as Num. The
        /// authenticate and acquire types read a single integer. The sell and true-or-false types
        /// read position 1. CollectAntique fills both progress and target and uses the shared tail.
        /// </summary>
        public override void AnalysisFinishCondition()
        {
            if (m_cLogic == null || m_cLogic.m_iMoudlePlay.RoleInfo == null)
            {
                return;
            }

            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }
            TypeAnalysis = AchievementAnalysisType.Num;

            int _nProgress = 0;
            m_nAnalysisSingle = 10000000;
            switch (m_eAchievementType)
            {
                case AchievementTypeEnum.AuthenticateAntique:           //鉴定古董
                case AchievementTypeEnum.AuthenticateContinuousAntique: //连续鉴定古董
                case AchievementTypeEnum.AcquireAntique: //得到某个古董
                    {
                        m_nAnalysisSingle = SplitSingleInt();
                        UpdateProgress();
                        return;
                    }
                // The handling is identical to the next case group: position 1 gives the target,
                // then UpdateProgress and return.
                case AchievementTypeEnum.SellAntiqueValue://单次出售金额
                    {
                        AnalysisServerParam(1, ref  this.m_nAnalysisSingle);

                        UpdateProgress();
                        return;
                    }
                case AchievementTypeEnum.SellAntique:        //卖出某个古董
                case AchievementTypeEnum.AuthenticateAntiqueByTrueOrFalse:  //鉴定出某个古董
                    {
                        AnalysisServerParam(1, ref  this.m_nAnalysisSingle);

                        UpdateProgress();
                        return;
                    }
                case AchievementTypeEnum.CollectAntique:                      //持有古董数量
                    // This is the only antique case that breaks, so nProgress gets the parsed
                    // progress instead of staying at 0.
                    AnalysisServerParam(ref _nProgress, ref m_nAnalysisSingle);
                    break;
            }

            nProgress = _nProgress;
            nMaxProgress = m_nAnalysisSingle;
            base.AnalysisFinishCondition();
        }

        /// <summary>
        /// Maps the id to a name through the OrganData table. TryGetValue does a single lookup, and
        /// an id that is not found returns null.
        /// </summary>
        public override string GetItemShowText(int id)
        {
            OrganData aData = null;
            if (AData<OrganData>.Dict.TryGetValue(id, out aData))
            {
                return aData.name;
            }
            return null;
        }
    }

    /// <summary>
    /// 玩家成就 -- 专精
    /// </summary>
    public class CAchievementExpertJob : CAchievementBase
    {
        public CAchievementExpertJob(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic)
        {
        }

        /// <summary>
        /// Uses 100000 as the default target. ExpertJobLv sets m_bUpdateAnalysis and refreshes
        /// ltProgressParam with live profession levels through the private UpdateParam. It then
        /// reads the target from position 1, runs UpdateProgress and sets
        /// BUpdateAchievementProgress before returning. Any other type reaches the tail with
        /// progress 0.
        /// </summary>
        public override void AnalysisFinishCondition()
        {
            if (m_cLogic == null || m_cLogic.m_iMoudlePlay.RoleInfo == null)
            {
                return;
            }

            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }
            TypeAnalysis = AchievementAnalysisType.Num;

            int _nProgress = 0;
            m_nAnalysisSingle = 100000;
            switch (m_eAchievementType)
            {
                case AchievementTypeEnum.ExpertJobLv:  //专精等级
                    {
                        m_bUpdateAnalysis = true;
                        // The level array is refreshed here, ahead of the UpdateProgress call
                        // below.
                        UpdateParam();
                        AnalysisServerParam(1, ref m_nAnalysisSingle);
                        UpdateProgress();
                        BUpdateAchievementProgress = true;
                        return;
                    }
            }
            nProgress = _nProgress;
            nMaxProgress = m_nAnalysisSingle;
            base.AnalysisFinishCondition();
        }

        /// <summary>
        /// After the base applies the model, the whole condition is analysed again, so profession
        /// levels and progress are recomputed on each call of this overload.
        /// </summary>
        public override void UpdateParam(AchievementModel model)
        {
            base.UpdateParam(model);
            AnalysisFinishCondition();
        }

        public override string GetItemShowText(int id)
        {
            // ContainsKey followed by the indexer means two dictionary lookups. A missing id
            // returns null.
            if (AData<AchievementData>.Dict.ContainsKey(id))
            {
                return AData<AchievementData>.Dict[id].name;
            }
            return null;
        }


        /// <summary>
        /// 更新事件参数
        /// </summary>
        /// <param name="nIndex"></param>
        private void UpdateParam(int nIndex = 0)
        {
            // Fills ltProgressParam with one profession level per job id. If m_ltAnalysis is null,
            // the ids come from SplitString(',') and a new array is allocated on each call.
            // Otherwise the ids come from each entry's nID, and the array is reused when its
            // length already matches. A profession that GetProfession does not return records
            // level 0. Example: ids 3 and 5, where only profession 3 exists at level 4, give [4,
            // 0].
            ProfessionInfo tmpProfession = null;
            if (m_ltAnalysis == null)
            {
                List<int> ltJobID = SplitString(',');
                ltProgressParam = new int[ltJobID.Count];
                for (int i = 0; i < ltJobID.Count; i++)
                {
                    tmpProfession = m_cLogic.m_iMoudlePlay.ProfessionLogic.GetProfession(ltJobID[i]);
                    if (tmpProfession != null)
                        ltProgressParam[i] = tmpProfession.level;
                    else
                        ltProgressParam[i] = 0;
                }
            }
            else
            {
                // The array is reallocated only when it is missing or sized for a different
                // analysis list, so repeated refreshes avoid allocation.
                if (ltProgressParam == null || ltProgressParam.Length != m_ltAnalysis.Count)
                    ltProgressParam = new int[m_ltAnalysis.Count];

                for (int i = 0; i < m_ltAnalysis.Count; i++)
                {
                    tmpProfession = m_cLogic.m_iMoudlePlay.ProfessionLogic.GetProfession(m_ltAnalysis[i].nID);

                    if (tmpProfession != null)
                        ltProgressParam[i] = tmpProfession.level;
                    else
                        ltProgressParam[i] = 0;
                }
            }

        }
    }

    public class CAchievementDG : CAchievementBase
    {
        public CAchievementDG(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic)
        {
        }

        /// <summary>
        /// GoToDG reads its target from SplitSingleInt. DungeonGetIntoByType uses a fixed target of
        /// 1, so a single occurrence completes it. Both mark the analysis as Num and return after
        /// UpdateProgress.
        /// </summary>
        public override void AnalysisFinishCondition()
        {
            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }

            int _nProgress = 0;
            m_nAnalysisSingle = 10000000;
            switch (m_eAchievementType)
            {
                // 破天一线过章X次 [类型0]
                case AchievementTypeEnum.GoToDG:
                    {
                        TypeAnalysis = AchievementAnalysisType.Num;
                        m_nAnalysisSingle = SplitSingleInt();
                        UpdateProgress();
                        return;
                    }
                // 破天一线进入特定的结界
                case AchievementTypeEnum.DungeonGetIntoByType:
                    {
                        TypeAnalysis = AchievementAnalysisType.Num;
                        m_nAnalysisSingle = 1;
                        UpdateProgress();
                        return;
                    }
            }
            nProgress = _nProgress;
            nMaxProgress = m_nAnalysisSingle;
            base.AnalysisFinishCondition();
        }
    }

    public class CAchievementFriend : CAchievementBase
    {
        public CAchievementFriend(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic)
        {
        }

        /// <summary>
        /// FriendPlayerNum and FriendNpcforSingle read only a target from position 0 and return
        /// early. FriendNpcNum reads progress from position 0 and target from position 1, then
        /// falls through to the tail.
        /// </summary>
        public override void AnalysisFinishCondition()
        {
            // 如果没有指定条件，读取Excel设置
            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }

            int _nProgress = 0;
            m_nAnalysisSingle = 10000000;
            switch (m_eAchievementType)
            {
                // 共计找X个玩家好友 [类型0]
                case AchievementTypeEnum.FriendPlayerNum:
                    {
                        AnalysisServerParam(0, ref m_nAnalysisSingle);
                        UpdateProgress();
                        return;
                    }
                // 与x个非临时NPC关系好友 [类型进度1]
                case AchievementTypeEnum.FriendNpcNum:
                    {
                        AnalysisServerParam(0, 1, ref _nProgress, ref m_nAnalysisSingle);
                        // A target of -1 is replaced with 1, so nMaxProgress becomes a one-step
                        // goal rather than a negative value.
                        if(m_nAnalysisSingle == -1)
                            m_nAnalysisSingle = 1;
                        break;
                    }
                // 与x个非临时NPC关系好友 [类型跟进度都是一个int]
                case AchievementTypeEnum.FriendNpcforSingle:
                    {
                        AnalysisServerParam(0, ref m_nAnalysisSingle);
                        UpdateProgress();
                        return;
                    }
            }
            nProgress = _nProgress;
            nMaxProgress = m_nAnalysisSingle;
            base.AnalysisFinishCondition();
        }
    }

    //秘境神域
    public class CAchievementSecretArea : CAchievementBase
    {
        public CAchievementSecretArea(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic)
        {
        }

        /// <summary>
        /// SecretAreaInvade and SecrectAreaFinsh pass position -1 to the target overload, and
        /// GoToSecretArea passes 1. All three return after UpdateProgress, so only types with no
        /// case reach the tail.
        /// </summary>
        public override void AnalysisFinishCondition()
        {
            // 如果没有指定条件，读取Excel设置
            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }

            int _nProgress = 0;
            m_nAnalysisSingle = 10000000;
            switch (m_eAchievementType)
            {
                // 攻入挑战模式第X层，不得重复 [类型0]
                case AchievementTypeEnum.SecretAreaInvade:
                    {
                        AnalysisServerParam(-1, ref m_nAnalysisSingle);
                        UpdateProgress();
                        return;
                    }
                // 神域天驿活动达到X层 [类型0]
                case AchievementTypeEnum.SecrectAreaFinsh:
                    {
                        AnalysisServerParam(-1, ref m_nAnalysisSingle);
                        UpdateProgress();
                        return;
                    }
                // 进入神域天驿X次 [类型0]
                case AchievementTypeEnum.GoToSecretArea:
                    {
                        AnalysisServerParam(1, ref m_nAnalysisSingle);
                        UpdateProgress();
                        return;
                    }
            }
            nProgress = _nProgress;
            nMaxProgress = m_nAnalysisSingle;
            base.AnalysisFinishCondition();
        }
    }

    public class CAchievementStorehouse : CAchievementBase
    {
        public CAchievementStorehouse(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic)
        {
        }

        /// <summary>
        /// Both storehouse types read their target from position 1 and return after UpdateProgress.
        /// Any other type publishes progress 0 and the default target.
        /// </summary>
        public override void AnalysisFinishCondition()
        {
            // 如果没有指定条件，读取Excel设置
            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }

            int _nProgress = 0;
            m_nAnalysisSingle = 10000000;
            switch (m_eAchievementType)
            {
                // 武林密所连续正确X次 [类型0]
                case AchievementTypeEnum.StorehouseContinuousCount:
                    {
                        // 类型从第1位开始
                        AnalysisServerParam(1, ref m_nAnalysisSingle);
                        UpdateProgress();
                        return;
                    }
                // 武林密所总计正确X次 [类型0]
                case AchievementTypeEnum.StorehouseCount:
                    {
                        AnalysisServerParam(1, ref this.m_nAnalysisSingle);
                        UpdateProgress();
                        return;
                    }
            }
            nProgress = _nProgress;
            nMaxProgress = m_nAnalysisSingle;
            base.AnalysisFinishCondition();
        }
    }

    public class CAchievementOrgan : CAchievementBase
    {
        public CAchievementOrgan(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic)
        {
        }

        /// <summary>
        /// Requires the logic and its RoleInfo. OrganUse passes position 3 to the overload that
        /// takes two refs and then uses the shared tail, so progress and target are published
        /// together.
        /// </summary>
        public override void AnalysisFinishCondition()
        {
            if (m_cLogic == null || m_cLogic.m_iMoudlePlay.RoleInfo == null)
            {
                return;
            }

            // 如果没有指定条件，读取Excel设置
            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }

            int _nProgress = 0;
            m_nAnalysisSingle = 10000000;
            switch (m_eAchievementType)
            {
                // 机关术详情 [类型跟进度都是一个int]
                case AchievementTypeEnum.OrganUse:
                    {
                        AnalysisServerParam(3, ref _nProgress, ref m_nAnalysisSingle);
                        break;
                    }
            }
            nProgress = _nProgress;
            nMaxProgress = m_nAnalysisSingle;
            base.AnalysisFinishCondition();
        }

        /// <summary>
        /// The name comes from the OrganData table, and an id that is not found returns null.
        /// </summary>
        public override string GetItemShowText(int id)
        {
            OrganData aData = null;
            if (AData<OrganData>.Dict.TryGetValue(id, out aData))
            {
                return aData.name;
            }
            return null;
        }
    }

    public class CAchievementKill : CAchievementBase
    {
        public CAchievementKill(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic)
        {
        }

        /// <summary>
        /// Requires the logic and its RoleInfo. MonsterKill reads progress and target using
        /// position 3 and falls through to the tail. GamePlayKill reads only a target from position
        /// 3 and returns after UpdateProgress.
        /// </summary>
        public override void AnalysisFinishCondition()
        {
            if (m_cLogic == null || m_cLogic.m_iMoudlePlay.RoleInfo == null)
            {
                return;
            }

            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }

            int _nProgress = 0;
            m_nAnalysisSingle = 10000000;
            switch (m_eAchievementType)
            {
                // 击杀怪物 [类型进度0，进度1]
                case AchievementTypeEnum.MonsterKill:
                    {
                        AnalysisServerParam(3, ref _nProgress, ref m_nAnalysisSingle);
                        break;
                    }
                case AchievementTypeEnum.GamePlayKill:
                    {
                        AnalysisServerParam(3, ref m_nAnalysisSingle);
                        UpdateProgress();
                        return;
                    }
            }
            nProgress = _nProgress;
            nMaxProgress = m_nAnalysisSingle;
            base.AnalysisFinishCondition();
        }
    }

    public class CAchievementTask : CAchievementBase
    {
        public CAchievementTask(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic)
        {
        }

        /// <summary>
        /// Requires the logic and its RoleInfo. TaskFinish passes position 3 to the overload with
        /// two refs and uses the tail. TaskOverlapFinish reads only a target from position 5 and
        /// returns after UpdateProgress.
        /// </summary>
        public override void AnalysisFinishCondition()
        {
            if (m_cLogic == null || m_cLogic.m_iMoudlePlay.RoleInfo == null)
            {
                return;
            }

            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }

            int _nProgress = 0;
            m_nAnalysisSingle = 10000000;
            switch (m_eAchievementType)
            {
                // 完成指定任务
                case AchievementTypeEnum.TaskFinish:
                    {
                        AnalysisServerParam(3, ref _nProgress, ref m_nAnalysisSingle);
                        break;
                    }
                case AchievementTypeEnum.TaskOverlapFinish:
                    {
                        AnalysisServerParam(5, ref m_nAnalysisSingle);
                        UpdateProgress();
                        return;
                    }
            }
            nProgress = _nProgress;
            nMaxProgress = m_nAnalysisSingle;
            base.AnalysisFinishCondition();
        }

        /// <summary>
        /// Returns null for every id, so no task id gets a display name from this class.
        /// </summary>
        public override string GetItemShowText(int id)
        {
            return null;
        }
    }

}
