/*
 * Holds the end-of-battle data for the union war final ranking window.
 * SetupEndUnionBattleWarResultInfo must run first: it wraps the server message and builds kill,
 * assist and tower point totals for both sides. Open refuses to show the window until that data
 * exists, and Close releases the info and drops both records. The property getters create empty
 * objects on demand, so callers such as the result logic never see null.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 军团战结束结算数据逻辑
    /// </summary>
    public class UiNewUnionWarWindUpLogic:BomberUiLogicBase
    {
        /// <summary>
        /// 主窗口路径
        /// </summary>
        private const string strMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/ui_UnionBattlefieldClearRankWindow.prefab";

        /// <summary>
        /// 申请列表Item路径
        /// </summary>
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldClearRank_listmodel.prefab";

        private CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// 本方军团总击杀数据
        /// </summary>
        private int m_nUnionTotalKill;

        /// <summary>
        /// 本方军团助攻信息
        /// </summary>
        private int m_nUnionTotalHelpKill;

        /// <summary>
        /// 本方军团总军团资金
        /// </summary>
        private int m_nUnionTotalMoney;

        /// <summary>
        /// Set only by SetupEndUnionBattleWarResultInfo; Open checks this field, not the property,
        /// to know whether results have arrived.
        /// </summary>
        private CNewUnionWarEndBattleInfo m_newUnionWarEndBattleInfo;

        private CNewUnionWarWindUpRecord m_selfUnionRecord;

        private CNewUnionWarWindUpRecord m_enemyUnionRecord;

        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        public UiNewUnionWarWindUpLogic(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }

        /// <summary>
        /// Creates an empty info object when none exists, so reading it before results arrive gives
        /// an empty info rather than null and also lets a later Open proceed.
        /// </summary>
        public CNewUnionWarEndBattleInfo NewUnionWarEndBattleInfo
        {
            get 
            {
                if (null == m_newUnionWarEndBattleInfo)
                {
                    m_newUnionWarEndBattleInfo = new CNewUnionWarEndBattleInfo();
                }

                return m_newUnionWarEndBattleInfo;
            }
        }

        public CNewUnionWarWindUpRecord SelfUnionRecord
        {
            get
            {
                if (null == m_selfUnionRecord)
                {
                    m_selfUnionRecord = new CNewUnionWarWindUpRecord();
                }
                return m_selfUnionRecord;
            }
        }

        public CNewUnionWarWindUpRecord EnemyUnionRecord
        {
            get
            {
                if (null == m_enemyUnionRecord)
                {
                    m_enemyUnionRecord = new CNewUnionWarWindUpRecord();
                }
                return m_enemyUnionRecord;
            }
        }


        /// <summary>
        /// 打开窗口 外部请勿打开
        /// </summary>
        public override void Open()
        {

            // Without end-battle data there is nothing to show, so Open does nothing until the
            // setup call has run.
            if (IsShowing||null==m_newUnionWarEndBattleInfo)
                return;

            AddNeedResources(strMainPath, BomberUiLogicBase.TUiResourceType.EUi, false);

            AddNeedResources(strItemPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.Open();
        }

        public void SetupEndUnionBattleWarResultInfo(SEndUnionBattleTowerRewardMsg2245 msg)
        {
            // A fresh info and fresh records are built on every call, so totals from an earlier
            // battle are never added to.
            m_newUnionWarEndBattleInfo = new CNewUnionWarEndBattleInfo(msg);
            m_selfUnionRecord = new CNewUnionWarWindUpRecord();
            m_selfUnionRecord.SetUp(NewUnionWarEndBattleInfo.OwnerRankList, NewUnionWarEndBattleInfo.Result);
            m_enemyUnionRecord = new CNewUnionWarWindUpRecord();
            // The enemy result is the inverse of ours; any other result, such as None, leaves the
            // enemy at None.
            E_Result enemyResult = E_Result.None;
            if (NewUnionWarEndBattleInfo.Result == E_Result.Success)
            {
                enemyResult = E_Result.Faild;
            }
            else if (NewUnionWarEndBattleInfo.Result == E_Result.Faild)
            {
                enemyResult = E_Result.Success;
            }
            m_enemyUnionRecord.SetUp(NewUnionWarEndBattleInfo.EnemyRankList, enemyResult);
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public override void Close()
        {
            // The info is released before the reference is dropped; afterwards Open stays blocked
            // until the next setup.
            if (m_newUnionWarEndBattleInfo != null)
            {
                m_newUnionWarEndBattleInfo.ReleaseInfo();
            }
            m_newUnionWarEndBattleInfo = null;
            m_selfUnionRecord = null;
            m_enemyUnionRecord = null;
            base.Close();
        }
    }


    /// <summary>
    /// Per-union totals summed from a side's player rank list, together with that side's battle
    /// result.
    /// </summary>
    public class CNewUnionWarWindUpRecord
    {
        private int m_nUnionTotalKill;
        private int m_nUnionTotalHelpKill;
        private int m_nUnionTotalMoney;
        private E_Result m_eResult;

        public int UnionTotalKill
        {
            get
            {
                return m_nUnionTotalKill;
            }
        }

        public int UnionTotalHelpKill
        {
            get
            {
                return m_nUnionTotalHelpKill;
            }
        }

        public int UnionTotalMoney
        {
            get
            {
                return m_nUnionTotalMoney;
            }
        }

        public E_Result Result
        {
            get
            {
                return m_eResult;
            }
        }

        /// <summary>
        /// Adds each player's kills, assists and tower points onto the current totals; e.g. players
        /// with 3 and 5 kills give 8. A second call on the same record accumulates further, which
        /// is why the setup creates new records.
        /// </summary>
        public void SetUp(List<CNewUnionWarPlayerRankInfo> ltRankList, E_Result result)
        {
            for (int i = 0; i < ltRankList.Count; i++)
            {
                m_nUnionTotalKill += ltRankList[i].KillRoleNum;
                m_nUnionTotalHelpKill += ltRankList[i].HelpKillNum;
                m_nUnionTotalMoney += ltRankList[i].AllTowerPoint;
            }
            m_eResult = result;
        }
    }
}
