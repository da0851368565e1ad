/*
 * Shows a level-up window comparing two squad levels. SetUp stores the new and previous level
 * numbers. NewLevelData and LaterLevelData then resolve each level through
 * DragonTeamData.GetDragonTeamDataByLevel on first read and cache the result. Open registers the
 * window prefab and a panel prefab, and Close drops both cached records so the next showing looks
 * them up again.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 金龙小队升级
    /// </summary>
    public class UiDragonTeamUpgradeLogic : BomberUiLogicBase
    {
        const string strTeamUpgradeWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/ui_DragonGroup_LevelUPWindow.prefab";
        public const string strTeamUpgradePanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupLevelUPWindow_Model.prefab";

        private CMoudlePlay m_iMoudlePlay;
        //新等级
        private int m_nNewLevel;
        //之前等级
        private int m_nLaterLevel;
        //新等级数据
        private DragonTeamData m_aNewLevelData;
        //之前等级数据
        private DragonTeamData m_aLaterLevelData;

        public DragonTeamData NewLevelData
        {
            get
            {
                // SetUp must run before the first read, or the lookup uses the default level 0 and
                // caches that result.
                if (null == m_aNewLevelData)
                {
                    m_aNewLevelData = DragonTeamData.GetDragonTeamDataByLevel(m_nNewLevel);
                }
                return m_aNewLevelData;
            }
        }

        public DragonTeamData LaterLevelData
        {
            get
            {
                if (null == m_aLaterLevelData)
                {
                    m_aLaterLevelData = DragonTeamData.GetDragonTeamDataByLevel(m_nLaterLevel);
                }
                return m_aLaterLevelData;
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiDragonTeamUpgradeLogic(CMoudlePlay iMouldPlay)
        {
            m_iMoudlePlay = iMouldPlay;
        }

        public override void Open()
        {
            AddNeedResources(strTeamUpgradeWindowPath, TUiResourceType.EUi, false);
            AddNeedResources(strTeamUpgradePanelPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// Stores only the level numbers and does not reset any cached data, so calling it again
        /// before Close leaves the earlier records in place.
        /// </summary>
        public void SetUp(int nNewLevel, int nLaterLevel)
        {
            m_nNewLevel = nNewLevel;
            m_nLaterLevel = nLaterLevel;
        }

        public override void Close()
        {
            // Level numbers are left as set, but the records are looked up again on the next read.
            m_aNewLevelData = null;
            m_aLaterLevelData = null;
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_RollMsg;
        }
    }
}
