/*
 * Controls a main-UI-level window for the dragon vein battle. It opens only for the union
 * president, once the battle stage has reached Racing_Preparing, and only in a world whose
 * template type is 4. Open checks these conditions before loading its prefabs, and
 * ReconnectRefresh and OnSelfEnterScene check them again later, closing the window when they no
 * longer hold. The view listens to the two events, which forward a destroyed target type or a
 * destroy count, and can open the rank list through OpenRank.
 */
namespace RENLABEX.Ui
{
    using System.Runtime.CompilerServices;
    using RENLABEX.Game;

    public class UiDragonVeinProgressLogic : BomberUiLogicBase
    {
        public event DelegateDragonVeinDestroyNum EventDragonVeinDestroyNum;

        public event DelegateDragonVeinDestroyPillar EventDragonVeinDestroyPillar;

        private const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_CourseWindow/ui_DragonVein_CourseWindow.prefab";

        public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_CourseWindow/DragonVeinCourseWindow_ButtonModel.prefab";
        /// <summary>
        /// Module passed in at construction; the show checks and the rank-list window are both
        /// reached through it.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        public UiDragonVeinProgressLogic(CMoudlePlay moudlyPlay)
        {
            this.m_iMoudlePlay = moudlyPlay;
        }

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Returns true only when all three conditions hold; the first one that fails closes the
        /// window and returns false. The stage test relies on enum order, so any stage declared
        /// before Racing_Preparing counts as too early.
        /// </summary>
        private bool CheckIsShow()
        {
            if (this.m_iMoudlePlay.LogicDragonVein.DragonVeinBattleInfo.Stage < E_DragonVeinBattleStage.Racing_Preparing)
            {
                this.Close();
                return false;
            }

            if (this.m_iMoudlePlay.World.DatWorldTemplate.world_type != 4)
            {
                this.Close();
                return false;
            }

            if (!this.m_iMoudlePlay.LogicDragonVein.DragonVeinBattleInfo.IsSelfPresident)
            {
                this.Close();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes the target type to view subscribers; with none attached the call does nothing.
        /// </summary>
        public void DestroyTargetType(E_DragonVeinChangeTarget destroyTargetType)
        {
            if (EventDragonVeinDestroyPillar != null)
            {
                EventDragonVeinDestroyPillar(destroyTargetType);
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// The check runs before any resource is added, so a rejected Open neither registers the
        /// prefabs nor reaches base.Open.
        /// </summary>
        public override void Open()
        {
            if (!CheckIsShow())
            {
                return;
            }

            AddNeedResources(strPath, TUiResourceType.EUi);
            AddNeedResources(const_strItemPath, TUiResourceType.EPanel);
            base.Open();
        }

        public void OpenRank()
        {
            this.m_iMoudlePlay.UIDragonVeinRankList.Open();
        }

        private void RefreshDragonVeinDestroyNum(int count)
        {
            if (EventDragonVeinDestroyNum != null)
            {
                EventDragonVeinDestroyNum(count);
            }
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        /// <summary>
        /// Only the world type is checked here; stage and president status are checked again by
        /// ReconnectRefresh.
        /// </summary>
        public override void OnSelfEnterScene()
        {
            if (this.m_iMoudlePlay.World.DatWorldTemplate.world_type != 4)
            {
                this.Close();
            }
        }

        /// <summary>
        /// The bool from CheckIsShow is ignored; the call is made because it closes the window when
        /// the state after reconnecting no longer qualifies.
        /// </summary>
        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();
            this.CheckIsShow();
        }

        public delegate void DelegateDragonVeinDestroyNum(int destroyNum);

        public delegate void DelegateDragonVeinDestroyPillar(E_DragonVeinChangeTarget destroyTargetType);

    }
}
