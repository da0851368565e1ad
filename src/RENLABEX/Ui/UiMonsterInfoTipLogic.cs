/*
 * Drives the monster tip window. OpenWithMonsterData stores the monster and opens the window, or
 * closes it if it is already showing, so repeated calls toggle it. Open registers the window
 * prefab and the small item prefab, whose path is exposed for the view. Close clears the stored
 * monster, and MonsterLevelString formats that monster's level for display.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiMonsterInfoTipLogic : BomberUiLogicBase
    {
        private const string strMonsterInfoPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_MonsterTipsWindow/ui_MonsterTipsWindow.prefab";
        private const string strMonsterInfoItemPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        private CMoudlePlay m_iMoudlePlay;
        private MonsterData m_aMonsterData;

        public string StrMonsterInfoItemPath
        {
            get { return strMonsterInfoItemPath; }
        }

        public MonsterData MonsterData
        {
            get { return m_aMonsterData; }
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        
        public UiMonsterInfoTipLogic(CMoudlePlay iMoudle)
        {
            m_iMoudlePlay = iMoudle;
        }

        public override void Open()
        {
            AddNeedResources(strMonsterInfoPath, TUiResourceType.EUi);
            AddNeedResources(strMonsterInfoItemPath, TUiResourceType.EPanel);

            base.Open();
        }

        public override void Close()
        {
            m_aMonsterData = null;
            base.Close();
        }

        public void OpenWithMonsterData(MonsterData aMonster)
        {
            // While the window is showing, the new monster is ignored: Close clears the current
            // one and the method returns without reopening.
            if (this.IsShowing)
            {
                Close();

                return;
            }
            // The monster is stored before Open so it is available once the window is up.
            m_aMonsterData = aMonster;

            Open();
        }

        public void OpenItemWindow(int nItemId)
        {

        }

        /// <summary>
        /// 怪物等级
        /// </summary>
        public string MonsterLevelString
        {
            get
            {
                if (m_aMonsterData == null
                    || GameConfigData.Get() == null
                    || m_iMoudlePlay == null
                    || m_iMoudlePlay.World == null
                    || m_iMoudlePlay.World.Self == null)
                {
                    // Empty whenever the monster, config, world or own sprite is missing.
                    return "";
                }

                // The level is hidden as "???" when it is above the lower of the configured max
                // level and the player's level. With a max of 100 and a player at level 40, a
                // level 45 monster shows "???" and a level 40 monster shows "40".
                if (m_aMonsterData.nLevel > System.Math.Min(GameConfigData.Get().player_max_level, m_iMoudlePlay.World.Self.Level))
                {
                    return "???";
                }
                return m_aMonsterData.nLevel.ToString();
            }
        }
    }
}
