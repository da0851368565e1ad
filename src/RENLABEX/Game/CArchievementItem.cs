/*
 * More achievement subclasses: one whose children are filtered by their templates, plus item,
 * equipment, mount, ladder and role achievements. Each AnalysisFinishCondition takes its type from
 * m_aData.condition when unset, then usually either returns after UpdateProgress or fills a local
 * progress and m_nAnalysisSingle that a tail copies into nProgress and nMaxProgress before the
 * base call. Several branches read live state through m_cLogic.m_iMoudlePlay, such as equipped
 * items, jewels, mount info, role level and fight properties, and set BUpdateAchievementProgress
 * afterwards.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Game
{
    // 图谱成绩
    public class AchievementFinishChild : CAchievementBase 
    {
        /// <summary>
        /// Child achievements are returned only for a template with nShowType 2. Any other non-null
        /// template yields null, and a null template skips this check.
        /// </summary>
        public override List<CAchievementBase> m_ltAchievementSon
        {
            get {
                    // 错误ID判断
                    if (TemplateDate != null && TemplateDate.nShowType != 2)
                        return null;

                    // Filters once, on first access. Children with a non-null template that has
                    // bShowAchievement set are kept, and every other child is logged as an error.
                    // The result is cached, so later edits to m_ltInitialAchievementSon are not
                    // reflected. While the initial list is null, null is returned and the filter
                    // is tried again on the next get.
                    if (m_ltFiltrateAchievementSon == null && m_ltInitialAchievementSon != null) 
                     {
                         m_ltFiltrateAchievementSon = new List<CAchievementBase>();
                         for (int i = 0; i < m_ltInitialAchievementSon.Count; i++)
                         {
                             if (m_ltInitialAchievementSon[i].TemplateDate != null && m_ltInitialAchievementSon[i].TemplateDate.bShowAchievement)
                                 m_ltFiltrateAchievementSon.Add(m_ltInitialAchievementSon[i]);
                             else
                                 LiteCommon.BLog.E("成就数据有问题  成就" + m_nAchievementId + " 的子成就" + m_ltInitialAchievementSon[i].m_nAchievementId + "设置隐藏");
                         }
                     }

                      return m_ltFiltrateAchievementSon; 
                }
        }
        public AchievementFinishChild(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic) { }

        public override void AnalysisFinishCondition() 
        {
           if(m_cLogic==null || m_cLogic.m_iMoudlePlay.RoleInfo==null )
           {
               return;
           }
            
            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }

            int _nProgress = 0;
            // This class uses 100000 as its default target.
            m_nAnalysisSingle = 100000;                 
            switch (m_eAchievementType)
            {
                case AchievementTypeEnum.AchievementFinishChild://成就子表完成情况
                {
                    // Marks the analysis as List. The overload with no position hands back both
                    // progress and target, which the tail publishes.
                    TypeAnalysis = AchievementAnalysisType.List;
                    AnalysisServerParam(ref _nProgress, ref m_nAnalysisSingle);
                    break;
                }  
            }

            nProgress = _nProgress;
            nMaxProgress = m_nAnalysisSingle;
            base.AnalysisFinishCondition();
        }

        /// <summary>
        /// Analyses the condition again right after the base applies the model, so progress follows
        /// each update passed to this overload.
        /// </summary>
        public override void UpdateParam(AchievementModel model)
        {
            base.UpdateParam(model);
            AnalysisFinishCondition();
        }

        public override string GetItemShowText(int id)
        {
            if (AData<AchievementData>.Dict.ContainsKey(id))
            {
                return AData<AchievementData>.Dict[id].name;
            }
            return null;
        }
    }

    /// <summary>
    /// 物品类成就
    /// </summary>
    public class CAchievemenetItem : CAchievementBase
    {
        public CAchievemenetItem(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic)
        {
        }

        /// <summary>
        /// ItemUseHistory and ItemUse read progress and target using position 5. ItemCollect and
        /// ItemGet use position 7. All four fall through to the tail. An unhandled type publishes
        /// progress 0 against the 10000000 default.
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
                case AchievementTypeEnum.ItemUseHistory://服务器 物品使用历史
                case AchievementTypeEnum.ItemUse://物品使用
                    {
                        AnalysisServerParam(5, ref _nProgress, ref m_nAnalysisSingle);
                        break;
                    }
                case AchievementTypeEnum.ItemCollect://物品携带数
                case AchievementTypeEnum.ItemGet://物品数量
                    {
                        AnalysisServerParam(7, ref _nProgress, ref m_nAnalysisSingle);
                        break;
                    }
            }

            nProgress = _nProgress;
            nMaxProgress = m_nAnalysisSingle;
            base.AnalysisFinishCondition();
        }

        /// <summary>
        /// Names come from the ItemBaseData table, and an id that is not found returns null.
        /// </summary>
        public override string GetItemShowText(int id)
        {
            if (AData<ItemBaseData>.Dict.ContainsKey(id))
            {
                return AData<ItemBaseData>.Dict[id].name;
            }
            return null;
        }
    }

    public class CAchievemenetEquip : CAchievementBase
    {
        public CAchievemenetEquip(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic)
        {
        }

        /// <summary>
        /// TypeAnalysis is set to Num before the type is resolved, so it applies to every equipment
        /// type, including ones with no case.
        /// </summary>
        public override void AnalysisFinishCondition() 
        {
            // 单个数字类型
            TypeAnalysis = AchievementAnalysisType.Num;

            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }

            int _nProgress = 0;
            m_nAnalysisSingle = 10000000;
            switch (m_eAchievementType)
            {
                case AchievementTypeEnum.EquipsPullOn:// 装备穿戴1件
                    {
                        AnalysisServerParam(0, ref m_nAnalysisSingle);
                        UpdateProgress();
                        return;
                    }
                case AchievementTypeEnum.EquipPullOn:// 装备穿戴指定  ----- 服务器 装备穿戴历史------------
                    {
                        m_nAnalysisSingle = 1;
                        UpdateProgress();
                        return;
                    }
                case AchievementTypeEnum.EquipStrengthening://进度是强化等级 目标也是强化等级
                    {
                        // The condition is read as slot and strengthen level, and both target and
                        // progress are divided by 10 with integer division. Example: "2,35" gives
                        // a target of 3, and a slot-2 item at strengthenLevel 42 gives progress 4.
                        // An empty slot gives 0. With fewer than two values the target stays at
                        // 10000000 and progress at 0.
                        List<int> nTmp = SplitString(",".ToCharArray());
                        if (nTmp.Count >= 2)
                        {
                            m_nAnalysisSingle = nTmp[1] / 10;
                            CEquipItemCell tmpEquip = m_cLogic.m_iMoudlePlay.ItemLogic.GetEquipCellByPos(nTmp[0]);
                            _nProgress = tmpEquip == null ? 0 : tmpEquip.strengthenLevel / 10;
                        }
                        // Set even when parsing found fewer than two values.
                        BUpdateAchievementProgress = true;
                        break;
                    }
                case AchievementTypeEnum.EquipStrengtheningNum:// 装备强化
                case AchievementTypeEnum.EquipStrengtheningSucceedNum://强化成功几次
                case AchievementTypeEnum.EquipStrengtheningContinuousFailure://装备连续强化x次失败
                case AchievementTypeEnum.EquipRefineryNum://洗炼x次装备
                case AchievementTypeEnum.ResolveEquip://分解装备
                    {
                        // These count-style types share one path: a single-integer target, then
                        // UpdateProgress and return.
                        m_nAnalysisSingle = SplitSingleInt();
                        UpdateProgress();
                        return;
                    }
                case AchievementTypeEnum.EquipGrade://装备评分达到X分
                    {
                        m_nAnalysisSingle = SplitSingleInt();
                        // Progress is the live sum of equip weights over all equipped slots,
                        // compared with a single-integer target.
                        _nProgress = GetEquipWidth();
                        BUpdateAchievementProgress = true;
                        break;
                    }
                case AchievementTypeEnum.AuthenticateEquip://鉴定装备
                case AchievementTypeEnum.EuqipRefinery://洗炼装备
                    {
                        AnalysisServerParam(1, ref m_nAnalysisSingle);
                        UpdateProgress();
                        return;
                    }
                case AchievementTypeEnum.JewelInlay:// 镶嵌宝石
                    {
                        // The condition is read as jewel type and count. The count is the target,
                        // and progress is the number of inlaid jewels of that type. With fewer
                        // than two values the defaults remain.
                        List<int> nTmp = SplitString(",".ToCharArray());
                        if (nTmp.Count >= 2)
                        {
                            m_nAnalysisSingle = nTmp[1];
                            _nProgress = m_cLogic.m_iMoudlePlay.ItemLogic.GetInlayJewelByTypeNum(nTmp[0]);
                        }
                        BUpdateAchievementProgress = true;
                        break;
                    }
                case AchievementTypeEnum.JewelEquipLevel:// 宝石镶嵌等级总和
                    {
                        m_nAnalysisSingle = SplitSingleInt();
                        // Progress is the live total of jewel levels across equipment, compared
                        // with a single-integer target.
                        _nProgress = m_cLogic.m_iMoudlePlay.ItemLogic.GetEquipJewelSumLevel();
                        BUpdateAchievementProgress = true;
                        break;
                    }
            }
            nProgress = _nProgress;
            nMaxProgress = m_nAnalysisSingle;
  
            base.AnalysisFinishCondition();
        }
        /// <summary>
        /// 得到装备评分
        /// </summary>
        /// <returns></returns>
        private int GetEquipWidth()
        {
            // Sums equip.weight over every entry in Equipeds. Slots that are null or missing Meta,
            // aModelData or equip data add nothing, and an empty array returns 0. Example: weights
            // 10, an empty slot and 25 give 35.
            int _n = 0;
            CEquipItemCell tmpEquip = null;
            for (int i = 0; i < m_cLogic.m_iMoudlePlay.ItemLogic.Equipeds.Length;i++)
            {
                tmpEquip = m_cLogic.m_iMoudlePlay.ItemLogic.Equipeds[i];
                if (tmpEquip != null && tmpEquip.Meta != null && tmpEquip.Meta.aModelData != null && tmpEquip.Meta.aModelData.equip != null)
                {
                    _n += tmpEquip.Meta.aModelData.equip.weight;
                }
            }
            return _n;
        }
    }

    /// <summary>
    /// 坐骑成就
    /// </summary>
    public class CAchievemenetMount : CAchievementBase
    {
        public CAchievemenetMount(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic)
        {
        }

        /// <summary>
        /// TypeAnalysis is set to Num for every mount type. MountUpLevel reads a single-integer
        /// target and takes progress from the live grade level, using 0 when mount info or its
        /// grade data is missing. Both mount cases set BUpdateAchievementProgress and use the
        /// shared tail.
        /// </summary>
        public override void AnalysisFinishCondition()
        {
            // 单个数字类型
            TypeAnalysis = AchievementAnalysisType.Num;

            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }

            int _nProgress = 0;
            m_nAnalysisSingle = 10000000;
            switch (m_eAchievementType)
            {
                case AchievementTypeEnum.MountUpLevel://坐骑升级
                    {
                        m_nAnalysisSingle = SplitSingleInt();
                        if (m_cLogic.m_iMoudlePlay.LogicMount.aMountInfo != null && m_cLogic.m_iMoudlePlay.LogicMount.aMountInfo.TempMountGrateData != null)
                            _nProgress = m_cLogic.m_iMoudlePlay.LogicMount.aMountInfo.TempMountGrateData.nGradeLevel;
                        BUpdateAchievementProgress = true;
                        break;
                    }
                case AchievementTypeEnum.MountEquipInlay://坐骑装备携带
                    {
                        // Index 0 gives the target count and index 1 gives a quality value. That
                        // quality value is then replaced by the number of mount equipment pieces
                        // at that quality. Without mount info, progress is 0.
                        AnalysisServerParam(0, ref m_nAnalysisSingle);
                        AnalysisServerParam(1, ref _nProgress);
                        if (m_cLogic.m_iMoudlePlay.LogicMount.aMountInfo != null)
                            _nProgress = m_cLogic.m_iMoudlePlay.LogicMount.aMountInfo.GetMountEquipNumByQuality(_nProgress);
                        else
                            _nProgress = 0;
                        BUpdateAchievementProgress = true;
                        break;
                    }
            }


            nProgress = _nProgress;
            nMaxProgress = m_nAnalysisSingle;
  
            base.AnalysisFinishCondition();
        }
    }

    /// <summary>
    /// 历史排行榜成就
    /// </summary>
    public class CAchievemenetLadder : CAchievementBase
    {
        public CAchievemenetLadder(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic)
        {
        }

        /// <summary>
        /// The only handled type, LadderLevel, has a fixed target of 1 and returns after
        /// UpdateProgress. Other types publish progress 0 against the default target.
        /// </summary>
        public override void AnalysisFinishCondition()
        {
            // 单个数字类型
            TypeAnalysis = AchievementAnalysisType.Num;

            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }

            int _nProgress = 0;
            m_nAnalysisSingle = 10000000;
            switch (m_eAchievementType)
            {
                case AchievementTypeEnum.LadderLevel:// 勇境挑战排行
                    {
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

    public class CAchievementRole : CAchievementBase
    {
        public CAchievementRole(AchievementData _aData, CLogicAchievement logic) : base(_aData, logic)
        {
        }

        /// <summary>
        /// Requires the logic and its RoleInfo, and marks every role type as Num. Unlike the other
        /// classes, there is no default target and no tail copying into nProgress and nMaxProgress.
        /// Most cases store live values in ltProgressParam, run UpdateProgress, then break, so the
        /// base method runs afterwards as well. Resurgence returns without reaching the base, and
        /// types with no case go straight to the base.
        /// </summary>
        public override void AnalysisFinishCondition()
        {
            if (m_cLogic == null || m_cLogic.m_iMoudlePlay.RoleInfo == null)
            {
                return;
            }

            TypeAnalysis = AchievementAnalysisType.Num;

            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }

            // 初始化
            if (ltProgressParam == null || ltProgressParam.Length == 0)
            {
                if (m_eAchievementType != AchievementTypeEnum.RoleParam)
                {
                    ltProgressParam = new int[1];
                }
            }


            int _nProgress = 0;

            switch (m_eAchievementType)
            {
                case AchievementTypeEnum.RoleLV://角色等级     [int]
                    {
                        m_bUpdateAnalysis = true;
                        // Slot 0 holds the current role level. The target is a single integer from
                        // the condition.
                        ltProgressParam[0] = m_cLogic.m_iMoudlePlay.RoleInfo.RoleLevel;

                        m_nAnalysisSingle = SplitSingleInt();

                        BUpdateAchievementProgress = true;

                        UpdateProgress();
                        // Breaks rather than returning, so base.AnalysisFinishCondition still runs
                        // after UpdateProgress.
                        break;

                    }
                case AchievementTypeEnum.RolePeakLV://角色历史最高等级 [int]
                    {
                        m_bUpdateAnalysis = true;
                        // Slot 0 holds the highest level the role has reached, and is compared
                        // with a single-integer target.
                        ltProgressParam[0] = m_cLogic.m_iMoudlePlay.RoleInfo.RolePeakLevel;
                        m_nAnalysisSingle = SplitSingleInt();

                        BUpdateAchievementProgress = true;
                        UpdateProgress();
                        break;

                    }
                case AchievementTypeEnum.Rolepower://角色power      [int]
                    {
                        m_bUpdateAnalysis = true;
                        // Slot 0 holds the current GsValue, which is compared with a
                        // single-integer target.
                        ltProgressParam[0] = m_cLogic.m_iMoudlePlay.RoleInfo.GsValue;

                        m_nAnalysisSingle = SplitSingleInt();

                        BUpdateAchievementProgress = true;
                        UpdateProgress();
                        break;

                    }
                case AchievementTypeEnum.RoleParam://角色属性值    [类型、X属性值，]
                    {
                        m_bUpdateAnalysis = true;
                        // The property values are refreshed first, so ltProgressParam is sized and
                        // filled before the parser and UpdateProgress run.
                        UpdateRoleParam();

                        AnalysisServerParam(0, 1, ref _nProgress, ref m_nAnalysisSingle);

                        BUpdateAchievementProgress = true;
                        UpdateProgress();
                        break;

                    }
                case AchievementTypeEnum.DieCount://死亡计数
                    {
                        // Target from a single integer. ltProgressParam is not filled on this
                        // path.
                        m_nAnalysisSingle = SplitSingleInt();
                        UpdateProgress();
                        break;
                    }
                case AchievementTypeEnum.Resurgence://复活次数
                    {
                        // Returns early, so the base method is not called for this type.
                        AnalysisServerParam(1, ref m_nAnalysisSingle);
                        UpdateProgress();
                        return;
                    }

            }
            base.AnalysisFinishCondition();
        }


        /// <summary>
        /// 更新角色属性参数
        /// </summary>
        private void UpdateRoleParam()
        {
            // Fills ltProgressParam with the current fight-property values of World.Self, one per
            // property id. If m_ltAnalysis is null, the ids come from SplitString(0, ',', ':') and
            // a new array is built. Otherwise the ids are each entry's nID, and the array is
            // reused when its length matches. Each id is cast to TPropertyType, and each value is
            // cast to int.
            if (m_ltAnalysis == null)
            {
                List<int> nTmp = SplitString(0, ',', ':');
                ltProgressParam = new int[nTmp.Count];
                for(int i=0;i<nTmp.Count;i++)
                {
                    CPropertyFightMechanism.TPropertyType eType = (CPropertyFightMechanism.TPropertyType)nTmp[i];
                    ltProgressParam[i] = (int)m_cLogic.m_iMoudlePlay.World.Self.MechPropertyFight[eType];
                }
            }
            else
            {
                // A new array is allocated only when the existing one is missing or a different
                // length from the analysis list.
                if (ltProgressParam == null || ltProgressParam.Length != m_ltAnalysis.Count)
                {
                    ltProgressParam = new int[m_ltAnalysis.Count];
                }

                for (int i = 0; i < m_ltAnalysis.Count; i++)
                {
                    CPropertyFightMechanism.TPropertyType eType = (CPropertyFightMechanism.TPropertyType)m_ltAnalysis[i].nID;
                    ltProgressParam[i] = (int)m_cLogic.m_iMoudlePlay.World.Self.MechPropertyFight[eType];
                }
            }

        }
    }

}
