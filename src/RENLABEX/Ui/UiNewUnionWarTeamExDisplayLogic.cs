/*
 * Window logic for the union war team experience bonus screen. Open(level, process) stores the
 * team level and progress and reads the owner union's level table ID from the battle info. It then
 * opens a single window prefab, while two item prefab paths are exposed as constants.
 * CurTeamLevelData lazily fetches the MobaTeamLevelData row for that ID and caches it until Close
 * clears the level, progress and cache.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 军团战小队经验加成信息窗口
    /// </summary>
    public class UiNewUnionWarTeamExDisplayLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 主窗口路径
        /// </summary>
        private const string strMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/ui_Unionbattlefield_TeamLevelWindow.prefab";

        /// <summary>
        /// 道具面板Item路径
        /// </summary>
        public const string strPanlePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/Unionbattlefield_TeamLevelWindow_listmodel.prefab";
        public const string strPanleItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/Unionbattlefield_TeamLevelWindow_model.prefab";

        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Key into the MobaTeamLevelData table, set from the battle info on each Open(level,
        /// process).
        /// </summary>
        private int currentLevelDataId;
        private int currentTeamLevel;
        private float currentProcess;
        private MobaTeamLevelData mTeamLevelData;

        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        public int CurTeamLevel { get { return currentTeamLevel; } }
        public float CurProcess { get { return currentProcess; } }
        /// <summary>
        /// The lookup runs only while the cache is null; an ID without a row leaves it null and is
        /// retried on the next access.
        /// </summary>
        public MobaTeamLevelData CurTeamLevelData 
        {
            get 
            {
                if (mTeamLevelData == null)
                {
                    AData<MobaTeamLevelData>.Dict.TryGetValue(currentLevelDataId,out mTeamLevelData);
                }
                return mTeamLevelData;
            }
        }

        public UiNewUnionWarTeamExDisplayLogic(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }

        /// <summary>
        /// 打开窗口
        /// </summary>
        public void Open(int level,float process)
        {
            // Values must be set before Open because the view reads them as the window opens.
            currentLevelDataId = MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.OwnerUnionLvlId;
            currentTeamLevel = level;
            currentProcess = process;
            Open();
        }

        /// <summary>
        /// 打开窗口
        /// </summary>
        public override void Open()
        {
            // Only the window prefab is registered here; the list and item prefab paths are public
            // for use elsewhere.
            AddNeedResources(strMainPath, BomberUiLogicBase.TUiResourceType.EUi, false);

            base.Open();
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public override void Close()
        {
            // The table ID is not reset here, but the next Open(level, process) overwrites it and
            // the cleared cache forces a fresh lookup.
            currentTeamLevel = 0;
            currentProcess = 0f;
            mTeamLevelData = null;
            base.Close();
        }
    }
}
