/*
 * Holds one achievement's client state and turns its condition_param string, plus the server's
 * progress parameters, into a progress pair that can be displayed. A subclass overrides
 * AnalysisFinishCondition, which both constructors call. The override parses condition_param with
 * the SplitString and SplitSingleInt helpers, chooses Num or List mode, and fills nProgress and
 * nMaxProgress either directly or through UpdateProgress and the AnalysisServerParam overloads.
 * UpdateParam applies a server AchievementModel and re-runs the analysis, RefreshFinsh forces the
 * finished state, and NewProgress and AchievementProgressText present the result. Child
 * achievements are collected from the template's ltChild IDs through CLogicAchievement.
 */
using RENLABEX.Data;
using System.Collections.Generic;
using System;
using UnityEngine;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Game
{
    /// <summary>
    /// 分析结果信息
    /// </summary>
    public class AchievementAnalysisInfo
    {
        /// <summary>
        /// id
        /// </summary>
        public int nID;

        /// <summary>
        /// 是否达成
        /// </summary>
        public bool bFinish;

        /// <summary>
        /// 显示的名字
        /// </summary>
        public string strName;
    }

    /// <summary>
    /// 成就
    /// </summary>
    public class CAchievementBase
    {


        #region 结果相关

        /// <summary>
        /// 静态数据表
        /// </summary>
        protected AchievementData m_aData = null;

        /// <summary>
        /// Stays None in the base class. Subclass analysis fills it from m_aData.condition the
        /// first time it runs.
        /// </summary>
        protected AchievementTypeEnum m_eAchievementType = AchievementTypeEnum.None;
        /// <summary>
        /// 成就ID(net)
        /// </summary>
        public int m_nAchievementId;

        /// <summary>
        /// 完成时间(net)
        /// </summary>
        public int nFinishTime;

        /// <summary>
        /// 当前进度参数(net)
        /// </summary>
        public int[] ltProgressParam;

        /// <summary>
        /// 是否已经完成
        /// </summary>
        public bool bFinish;

        /// <summary>
        /// 是否已经领取
        /// </summary>
        public bool bRewardState;


        /// <summary>
        /// 分析出来的单个对象需要完成的数量
        /// </summary>
        protected int m_nAnalysisSingle;

        /// <summary>
        /// 分析出来的完成要求的链表
        /// </summary>
        protected List<AchievementAnalysisInfo> m_ltAnalysis;

        /// <summary>
        /// 分析出来的每项需要完成的数量
        /// </summary>
        protected List<int> m_ltAnalysisNum;

        /// <summary>
        /// 是否需要更新分析
        /// </summary>
        protected bool m_bUpdateAnalysis;

        /// <summary>
        /// 子成就链表(这个数据一直在使用)
        /// </summary>
        public virtual List<CAchievementBase> m_ltAchievementSon { get { return m_ltInitialAchievementSon; } }

        /// <summary>
        /// 初始子成就链表
        /// </summary>
        protected List<CAchievementBase> m_ltInitialAchievementSon;

        /// <summary>
        /// 筛选子成就链表(需要完成的子成就)
        /// </summary>
        protected List<CAchievementBase> m_ltFiltrateAchievementSon;

        /// <summary>
        /// 需要根据总共需要的数量计算显示
        /// </summary>
        private float m_fNewProgress = 0f;
        /// <summary>
        /// 计算平均值
        /// </summary>
        public float NewProgress
        {
            get {
                // Clamps a tiny positive ratio up to 0.001, so a started achievement never reports
                // a value below that. For example, 1/5000 = 0.0002 is returned as 0.001, while
                // exactly 0 stays 0.
                if (fNewProgress > 0f && fNewProgress < 0.001f)
                {
                    return 0.001f;
                }
                return fNewProgress; }
        }

        public float fNewProgress
        {
            get {
                // The ratio is cached and is recomputed only while the cache holds 0, so a
                // genuinely zero ratio is recalculated on every read. OpenUpdateProgress,
                // UpdateParam and RefreshFinsh reset the cache. With nMaxProgress 0, the float
                // division gives infinity, or NaN when nProgress is also 0, instead of throwing.
                if (m_fNewProgress == 0)
                {
                    m_fNewProgress = ((float)nProgress) / ((float)nMaxProgress);
                }
                return m_fNewProgress; }
        }
        public int nProgress { get; protected set; }
        public int nMaxProgress { get; protected set; }

        /// <summary>
        /// 一级标签的类型
        /// </summary>
        public int eFirstCatalogType
        {
            get
            {
                // Returns -1 when there is no template; unlike the second-level getter below, this
                // one logs nothing.
                if (m_aData!=null)
                {
                    return m_aData.firstType;
                }
                return -1;
            }
        }

        /// <summary>
        /// 二级标签类型
        /// </summary>
        public int eSecondCatalogType
        {
            get
            {
                if (m_aData != null)
                {
                    return m_aData.secondType;
                }
                BLog.E("成就ID为" + m_nAchievementId + "Data为空");
                return -1;
            }
        }

        /// <summary>
        /// 提供外部获取分析结果的接口
        /// </summary>
        public int AnalysisSingle
        {
            get
            {
                // Re-runs the analysis first only when m_bUpdateAnalysis is set. Otherwise it
                // returns the value from the last run.
                if (m_bUpdateAnalysis)
                {
                    AnalysisFinishCondition();
                }
                return m_nAnalysisSingle;
            }
        }

        public List<AchievementAnalysisInfo> AnalysisLt
        {
            get
            {
                if (m_bUpdateAnalysis)
                {
                    AnalysisFinishCondition();
                }
                return m_ltAnalysis;
            }
        }

        public AchievementData TemplateDate
        {
            get { return m_aData; }

        }

        /// <summary>
        /// Chooses how UpdateProgress counts. Num reads one number from the first progress
        /// parameter, and List counts how many analysed goals are marked finished.
        /// </summary>
        public AchievementAnalysisType TypeAnalysis { get; protected set; }
        #endregion
        #region 客户端自己控制
        protected CLogicAchievement m_cLogic;

        public bool BShowAchievement
        {
            get
            {
                if (TemplateDate != null && TemplateDate.bShowAchievement)
                {
                    return true;
                }
                return false;
            }
        }



        /// <summary>
        /// Gate for OpenUpdateProgress. Only subclasses that set it true, such as the pet one, are
        /// re-analysed through that call.
        /// </summary>
        public bool BUpdateAchievementProgress = false;
        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        public CAchievementBase(int _nid, CLogicAchievement logic)
        {
            // Must be assigned before AnalysisFinishCondition, because overrides read m_cLogic. If
            // the ID is absent from the table, m_aData stays null, and overrides that read
            // m_aData.condition then throw.
            this.m_cLogic = logic;
            m_nAchievementId = _nid;
            AchievementData.Dict.TryGetValue(m_nAchievementId, out m_aData);
            // The virtual call runs before the derived constructor body, so overrides see derived
            // fields holding only their initializer or default values, such as timeScale 0.
            AnalysisFinishCondition();
        }

        /// <summary>
        /// 用于特殊成就的创建自动转换
        /// </summary>
        public CAchievementBase(AchievementData _aData, CLogicAchievement logic)
        {
            this.m_cLogic = logic;
            this.m_aData = _aData;
            // _aData must be non-null; the factory only passes a record it found in the table.
            this.m_nAchievementId = m_aData.iId;
            AnalysisFinishCondition();
        }

        public virtual void AnalysisFinishCondition()
        {
            // Overrides call this last, so a finished achievement always ends with progress equal
            // to whatever maximum the override set.
            if (bFinish)
            {
                nProgress = nMaxProgress;
            }
        }

        /// <summary>
        /// 获取积分
        /// </summary>
        public int GetAchievementPoint()
        {
            // Throws if the template is null.
            return TemplateDate.rewardPoint;
        }

        public void OpenUpdateProgress()
        {
            if (!BUpdateAchievementProgress)
            {
                return;
            }
            // Clears the cached ratio before re-analysing, so fNewProgress is recomputed from the
            // new numbers.
            m_fNewProgress = 0f;
            AnalysisFinishCondition();
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="model"></param>
        public virtual void UpdateParam(AchievementModel model)
        {
            nFinishTime = model.strFinishTime;
            ltProgressParam = model.ltProgressParam;
            bFinish = model.bFinish;
            // An achievement whose template has no reward counts as already claimed.
            bRewardState = model.bRewardState || (!TemplateDate.BHasReward);
            // ltProgressParam and bFinish are set before the analysis below, because the analysis
            // reads both. The cache is cleared so the ratio follows the new values.
            m_fNewProgress = 0;
            AnalysisFinishCondition();
        }

        /// <summary>
        /// 更新分析后的数据
        /// </summary>
        public void UpdateProgress()
        {
            // The defaults 0 and 1000000 remain for any TypeAnalysis other than Num or List.
            // Example in Num mode: ltProgressParam {3} and m_nAnalysisSingle 10 give 3/10.
            nProgress = 0;
            nMaxProgress = 1000000;
            switch (TypeAnalysis)
            {
                case AchievementAnalysisType.Num:
                    if(ltProgressParam!=null)
                    {
                        if (ltProgressParam.Length > 0)
                        {
                            nProgress = ltProgressParam[0];
                        }
                    }
                    nMaxProgress = m_nAnalysisSingle;
                    break;

                case AchievementAnalysisType.List:
                    // Finished goals are counted only when server parameters exist. Example: three
                    // goals with two marked finished give 2/3.
                    if (ltProgressParam != null)
                    {
                        // In list mode, progress is the number of goals the analysis marked as met.
                        if (m_ltAnalysis != null)
                        {
                            nProgress = m_ltAnalysis.FindAll(a => a != null && a.bFinish).Count;
                        }
                    }
                    if (m_ltAnalysis!=null)
                    {
                        nMaxProgress = m_ltAnalysis.Count;
                    }                  
                    break;
            }
            // Finished overrides both modes, so the text always reads max/max.
            if (bFinish)
            {
                nProgress = nMaxProgress;
            }
        }

        /// <summary>
        /// 显示的文本
        /// </summary>
        public virtual string AchievementProgressText()
        {
            // The two RGB hex colours mark unfinished and finished states. The result is wrapped
            // as [colour]value/max[-].
            string strColor = !bFinish ? "A3A6B9" : "65B2D6";
            string strValue = null;
            string strMaxValue = null;

            strValue = CTools.ShowWPipecesOver(nProgress);

            strMaxValue = CTools.ShowWPipecesOver(nMaxProgress);
            string rValue = string.Format("{0}/{1}", strValue, strMaxValue);
            return string.Format("[{0}]{1}[-]", strColor, rValue);
        }

        public int GetAchievementLevelBgId()
        {
            // An is_topic value of 1 selects the alternate background ID; every other value gets
            // the default one.
            if (m_aData.is_topic == 1)
            {
                return 91200608;
            }
            return 91200601;
        }

        /// <summary>
        /// 刷新直接完成
        /// </summary>
        public void RefreshFinsh(int finshTime = 0)
        {
            // Does not re-run the analysis, so it uses whatever nMaxProgress is currently set. The
            // reward is also marked as claimed.
            bFinish = true;
            nProgress = nMaxProgress;
            m_fNewProgress = 0f;
            nFinishTime = finshTime == 0 ? (int)CGameMaster.Instance.CurServerTime : finshTime;
            bRewardState = true;
        }

        /// <summary>
        /// 更新子成就
        /// </summary>
        public void UpdateChild()
        {
            // Finished achievements keep their current child list. Otherwise the list is cleared
            // before rebuilding so entries are not added twice.
            if (bFinish)
            {
                return;
            }
            if (m_ltInitialAchievementSon != null)
            {
                // AddltChild only appends, so skipping this clear would duplicate every child on
                // each call.
                m_ltInitialAchievementSon.Clear();
            }
            AddltChild(m_cLogic);
        }

        /// <summary>
        /// Creates the list lazily. It skips zero IDs, IDs the logic doesn't return, children with
        /// no template, and children whose template hides them. Nothing is added when the template
        /// has no ltChild.
        /// </summary>
        public void AddltChild(CLogicAchievement _logic)
        {
            if (TemplateDate.ltChild != null)
            {
                if (m_ltInitialAchievementSon == null)
                {
                    m_ltInitialAchievementSon = new List<CAchievementBase>();
                }
                CAchievementBase child = null;
                for (int i = 0; i < TemplateDate.ltChild.Length; i++)
                {
                    if (TemplateDate.ltChild[i] == 0)
                    {
                        continue;
                    }
                    child = _logic.GetAchievementParam( TemplateDate.ltChild[i]);
                    if (child != null)
                    {
                        if (child.TemplateDate != null)
                        {
                            if (child.TemplateDate.bShowAchievement)
                            {
                                m_ltInitialAchievementSon.Add(child);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 初始化分析结果信息
        /// </summary>
        /// <param name="analysis"></param>
        /// <param name="ltID"></param>
        protected void InitAnalysisInfo(ref List<AchievementAnalysisInfo> analysis, List<int> ltID)
        {
            // A null ID list is logged and leaves analysis untouched, so it can stay null. The
            // list is passed by ref so that a list created here is stored back in the caller's
            // field.
            if (ltID == null)
            {
                BLog.E("读取数据表失败" + m_nAchievementId + "   " + this);
                return;
            }
            if (analysis == null)
            {
                analysis = new List<AchievementAnalysisInfo>();
            }
            // Clearing means each call replaces the goals rather than appending to them. New
            // entries start with bFinish false.
            analysis.Clear();
            AchievementAnalysisInfo temp = null;
            for (int i = 0; i < ltID.Count; i++)
            {
                temp = new AchievementAnalysisInfo();
                temp.nID = ltID[i];
                temp.strName = GetItemShowText(ltID[i]);
                analysis.Add(temp);
            }
        }

        /// <summary>
        /// 是否需要显示子文本
        /// </summary>
        public bool IsShowText()
        {
            // Sub-lines are shown only in List mode with more than one goal.
            if (TypeAnalysis == AchievementAnalysisType.List)
            {
                if (m_ltAnalysis != null)
                {
                    if (m_ltAnalysis.Count > 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 将服务器传过来的累计进度添加到显示文本中
        /// </summary>
        /// <param name="ltid"></param>
        /// <param name="ltnum"></param>
        protected void AllAddSHowText(List<AchievementAnalysisInfo> ltid, List<int> ltnum, ref int _nProgress)
        {
            // Marks goal i finished when ltProgressParam[i] is at least the required ltnum[i], and
            // counts those goals into _nProgress. Goals with no matching number or parameter count
            // as unfinished. Example: ltnum {5,3} and params {6,2} mark the first goal only, so
            // _nProgress is 1. Null inputs leave _nProgress unchanged.
            if (ltid == null || ltnum == null)
            {
                return;
            }
            _nProgress = 0;
            for (int i = 0; i < ltid.Count; i++)
            {
                if (ltProgressParam != null)
                {
                    if (i >= ltnum.Count||i>=ltProgressParam.Length)
                    {
                        ltid[i].bFinish = false;
                    }
                    else
                    {
                        if (ltProgressParam[i] >= ltnum[i])
                        {
                            _nProgress++;
                            ltid[i].bFinish = true;
                        }
                        else
                        {
                            ltid[i].bFinish = false;
                        }
                    }
                    ltid[i].strName = GetItemShowText(ltid[i].nID);
                }
                else
                {
                    ltid[i].bFinish = false;
                    ltid[i].strName = GetItemShowText(ltid[i].nID);
                }
               
            }
        }

        /// <summary>
        ///分析服务端给予的参数
        /// </summary>
        protected void AnalysisServerParam(List<AchievementAnalysisInfo> ltid, List<int> ltNum, ref int _nProgress, ref int _nMaxProgress)
        {
            if (ltid == null)
            {
                return;
            }
       
               
            // More than one goal switches to List mode, with one step per goal. Zero goals change
            // nothing.
            if (ltid.Count > 1)//多个
            {

                TypeAnalysis = AchievementAnalysisType.List;
                AllAddSHowText(ltid, ltNum, ref _nProgress);
                _nMaxProgress = ltid.Count;
            }
            else if (ltid.Count == 1)//单个
            {
                TypeAnalysis = AchievementAnalysisType.Num;
                // With a single goal, ltNum must hold at least one entry; a null or empty list
                // throws here.
                _nMaxProgress = ltNum[0];
                _nProgress = 0;
                if (ltProgressParam != null && ltProgressParam.Length > 0)
                {
                    _nProgress = ltProgressParam[0];
                }
            }
        }

        /// <summary>
        ///分析服务端给予的参数
        /// </summary>
        protected void AnalysisServerParam(int nIDIndex, int nNumIndex, ref int _nProgress, ref int _nMaxProgress)
        {

            // Built only once, from the pair at the given positions in each group. Example:
            // "101:5,102:3" with indices 0 and 1 gives IDs {101,102} and required numbers {5,3}.
            if (m_ltAnalysis == null)
            {
                InitAnalysisInfo(ref m_ltAnalysis, SplitString(nIDIndex, ',', ':')); 
            }
            if (m_ltAnalysisNum==null)
            {
                m_ltAnalysisNum = SplitString(nNumIndex, ',', ':'); 
            }
         
            AnalysisServerParam(m_ltAnalysis, m_ltAnalysisNum,ref _nProgress,ref m_nAnalysisSingle);
        }
        protected void AnalysisServerParam(int nIDIndex, ref int _nProgress, ref int _nMaxProgress)
        {

            // count receives the last field position of the first group, so the required numbers
            // come from the last column. Example: "101:2:5,102:2:3" gives count 2 and numbers
            // {5,3}. If m_ltAnalysis already exists, count stays 0 and any numbers still to build
            // come from column 0.
            int count =0;
            if (m_ltAnalysis == null)
            {
                InitAnalysisInfo(ref m_ltAnalysis, SplitString(nIDIndex,ref count, ',', ':'));
            }
            
            if (m_ltAnalysisNum == null)
            {
                m_ltAnalysisNum = SplitString(count, ',', ':');
            }

            AnalysisServerParam(m_ltAnalysis, m_ltAnalysisNum, ref _nProgress, ref m_nAnalysisSingle);
        }
        protected void AnalysisServerParam(ref int _nProgress, ref int _nMaxProgress)
        {
            // condition_param is read as a flat comma list of IDs, and the goals are rebuilt on
            // every call. A goal is finished when its parameter is at least 1. Example: "7,8,9"
            // with params {1,0} gives 1/3; the loop stops at the third goal because it has no
            // parameter.
            TypeAnalysis = AchievementAnalysisType.List;
            InitAnalysisInfo(ref m_ltAnalysis, SplitString(','));
            int num = 0;

            if (m_ltAnalysis!=null)
            {
                for (int i = 0; i < m_ltAnalysis.Count; i++)
                {
                    m_ltAnalysis[i].strName = GetItemShowText(m_ltAnalysis[i].nID);
                    if (ltProgressParam == null)
                    {
                        m_ltAnalysis[i].bFinish = false;
                    }
                    else
                    {
                        if (i >= ltProgressParam.Length)
                        {
                            break;
                        }
                        if (ltProgressParam != null && ltProgressParam[i] >= 1)
                        {
                            m_ltAnalysis[i].bFinish = true;
                            num++;
                        }
                        else
                        {
                            m_ltAnalysis[i].bFinish = false;
                        }
                    }
                }
            }
           
            _nProgress = num;
            _nMaxProgress = m_ltAnalysis == null ? 0 : m_ltAnalysis.Count;
        }

        /// <summary>
        /// 特殊分析通过分组后的链表进行解析
        /// </summary>
        protected void AnalysisServerParam(int index, ref int _nMaxProgress)
        {

            // Uses one entry of the flat comma list as the target, with -1 meaning the last entry.
            // An out-of-range index leaves 0. Example: "3,120" with index 1 or -1 gives 120.
            TypeAnalysis = AchievementAnalysisType.Num;
            _nMaxProgress = 0;
            List<int> lt = SplitString(',');

            if (index == -1)
            {
                index = lt.Count - 1;
            }

            if (lt != null)
            {
                if (lt.Count > index)
                {
                    if (index >= 0)
                    {
                        _nMaxProgress = lt[index];
                    }
                }
            }
        }

      
        /// <summary>
        /// Returns null here; subclasses override it to name a goal ID for the sub-lines.
        /// </summary>
        public virtual string GetItemShowText(int id)
        {
            return null;
        }



        #region 辅助函数


        /// <summary>
        /// 解析一个数字
        /// </summary>
        /// <param name="str"></param>
        protected int SplitSingleInt(string str = null)
        {
            // Has the side effect of switching to Num mode. It parses only the first comma field,
            // so "5,10" gives 5 and a non-numeric field gives 0. A null condition_param throws.
            TypeAnalysis = AchievementAnalysisType.Num;
            if (str == null)
            {
                str = m_aData.condition_param;
            }
            int result = 0;
            string[] lt = str.Split(',');
            int.TryParse(lt[0], out result);
            return result;
        }

        /// <summary>
        /// 解析数据
        /// </summary>
        /// <param name="str"></param>
        /// <param name="ltCh"></param>
        protected List<List<int>> SplitString(string str = null, params char[] ltCh)
        {
            // The first separator splits groups and every separator splits fields. Non-integer
            // fields are dropped, and groups left empty are omitted, which shifts later group
            // positions. Example: "101:5,102:3" with ',' and ':' gives [[101,5],[102,3]]. With no
            // separators it returns null.
            if (ltCh.Length == 0)
            {
                return null;
            }
            if (str == null)
            {
                str = m_aData.condition_param;
            }
            List<List<int>> result = new List<List<int>>();
            string[] lt = str.Split(ltCh[0].ToString().ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string[] temp = null;
            int vaule = 0;
            List<int> temp2 = null;
            for (int i = 0; i < lt.Length; i++)
            {
                temp = lt[i].Split(ltCh, StringSplitOptions.RemoveEmptyEntries);
                temp2 = new List<int>();
                for (int j = 0; j < temp.Length; j++)
                {
                    if (temp[j] != null)
                    {
                        if (int.TryParse(temp[j], out vaule))
                        {
                            temp2.Add(vaule);
                        }
                    }
                }
                if (temp2.Count > 0)
                {
                    result.Add(temp2);
                }
            }
            return result;
        }

        /// <summary>
        /// 切割出某个位置的元素
        /// </summary>
        /// <param name="Index">返回链表跳跃的数量,注意ltCh用于分段</param>
        /// <param name="ltCh"></param>
        protected List<int> SplitString(int Index, params char[] ltCh)
        {
            List<List<int>> result = SplitString(m_aData.condition_param, ltCh);
            // Returns null when there are no groups or the first group has fewer than Index
            // fields. Any group too short for Index contributes 1000000000. Example: "101:5,102"
            // with Index 1 gives {5,1000000000}.
            if (result == null || result.Count <= 0 || result[0].Count < Index)
            {
                return null;
            }
            List<int> ltrus = new List<int>();
            for (int i = 0; i < result.Count; i++)
            {
                if (result[i] != null)
                {
                    if (result[i].Count > Index)
                    {
                        ltrus.Add(result[i][Index]);
                    }
                    else
                    {
                        ltrus.Add(1000000000);
                    }
                }
            }
            return ltrus;
        }

        /// <summary>
        /// 切割出某个位置的元素
        /// </summary>
        /// <param name="Index">返回链表跳跃的数量,注意ltCh用于分段</param>
        /// <param name="ltCh"></param>
        protected List<int> SplitString(int Index,ref int count, params char[] ltCh)
        {
            List<List<int>> result = SplitString(m_aData.condition_param, ltCh);
            if (result == null || result.Count <= 0 || result[0].Count < Index)
            {
                return null;
            }
            List<int> ltrus = new List<int>();

            // Is one less than the number of fields in the first group, that is, the position of
            // its last field.
            count = result[0].Count-1;

            for (int i = 0; i < result.Count; i++)
            {
                if (result[i] != null)
                {
                    if (result[i].Count > Index)
                    {
                        ltrus.Add(result[i][Index]);
                    }
                    else
                    {
                        ltrus.Add(1000000000);
                    }
                }
            }
            return ltrus;
        }

        /// <summary>
        /// 仅仅只解析一个链表
        /// </summary>
        /// <param name="ltCh"></param>
        protected List<int> SplitString(params char[] ltCh)
        {
            // Splits on every given separator and silently skips fields that are not integers, so
            // "3,x,7" gives {3,7}.
            string[] lt = m_aData.condition_param.Split(ltCh, StringSplitOptions.RemoveEmptyEntries);
            if (lt == null)
            {
                return null;
            }
            List<int> res = new List<int>();
            int add = 0;
            for (int i = 0; i < lt.Length; i++)
            {
                if (int.TryParse(lt[i], out add))
                {
                    res.Add(add);
                }
            }
            return res;
        }
        #endregion
    }

}
