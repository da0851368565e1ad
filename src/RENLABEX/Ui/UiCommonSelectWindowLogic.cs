/*
 * Drives a full-scene adventure selection window. OpenCommonSelectWindow records the selection
 * type and click callback, loads the instance group row when the type is match difficulty, and
 * then opens the window. Item clicks come back through OnSelectTeamTarget to the stored callback.
 * While open, the window closes itself when instance matching reports success. OpenOwnSelf opens
 * the chosen adventure screen and closes this one only if that screen opened.
 */
using UnityEngine;
using LiteExtra;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;


namespace RENLABEX.Ui
{
    public class UiCommonSelectWindowLogic : BomberUiLogicBase
    {
        public delegate void DelegateOnClick(int id);
        private Data.InstanceGroupData m_aInstanceGroupData = null;
        /// <summary>
        /// Filled only for SelectMatchDifficulty; other types and Close leave the row from an
        /// earlier call in place.
        /// </summary>
        public Data.InstanceGroupData aInStanceGroupData { get { return m_aInstanceGroupData; } }

        private Game.CMoudlePlay m_iMoudlePlay;
        public Game.CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        public UiCommonSelectWindowLogic(Game.CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        private const string const_strCommonSelectWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_AdventureSelectWindow/ui_AdventureSelectWindow.prefab";
        public const string const_strPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_AdventureSelectWindow/AdventureSelectWindow_Model.prefab";


        public E_SelectType SelectType = E_SelectType.None;
        public DelegateOnClick EventOnClickItem;
        public delegate void DelegateQuickMatchDifficulty();
        public DelegateQuickMatchDifficulty EventQuickMatchDifficulty;

        public override void Open()
        {
            // A second Open while showing returns early, which also keeps the matching handler
            // from being attached twice.
            if (IsShowing)
            {
                return;
            }

            AddNeedResources(const_strCommonSelectWindowPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strPanel, TUiResourceType.EPanel, false);

            // Attached here and removed in Close, so at most one handler is attached for each open
            // window.
            this.m_iMoudlePlay.InstanceLogic.EventRefreshInstanceMatchingOK += Close;

            base.Open();
        }
        public override void Close()
        {
            this.m_iMoudlePlay.InstanceLogic.EventRefreshInstanceMatchingOK -= Close;
            base.Close();
        }

        public void OpenCommonSelectWindow(int nId, E_SelectType eSelectType, DelegateOnClick click = null)
        {
            // The callback is replaced on every call, so passing none clears any earlier one.
            EventOnClickItem = click;
            SelectType = eSelectType;

            switch (eSelectType)
            {
                case E_SelectType.SelectMatchDifficulty:
                    {
                        // Dictionary indexer: an id missing from InstanceGroupData.Dict throws
                        // KeyNotFoundException before the window opens.
                        m_aInstanceGroupData = InstanceGroupData.Dict[nId];
                    }
                    break;
                default:
                    {
                    }
                    break;
            }

            Open();
        }

        /// <summary>
        /// The id is passed on unchanged; with no callback the click is ignored.
        /// </summary>
        public void OnSelectTeamTarget(int nSelectTypeId)
        {
            if (EventOnClickItem != null)
            {
                EventOnClickItem.Invoke(nSelectTypeId);
            }
        }

        /// <summary>
        /// bResult becomes true only when OpenUiForType returns a window; an unlisted type leaves
        /// it false, and this window stays open.
        /// </summary>
        public void OpenOwnSelf(E_AdvantureType eAdvantureType)
        {
            bool bResult = false;
            switch (eAdvantureType)
            {
                case E_AdvantureType.FindAcupoint:
                    {
                        bResult = m_iMoudlePlay.OpenUiForType(E_UIForType.UI_FindAcupoint) != null;
                        break;
                    }
                case E_AdvantureType.Instance:
                    {
                        bResult = m_iMoudlePlay.OpenUiForType(E_UIForType.UI_InstanceList) != null;
                        break;
                    }
                case E_AdvantureType.DragonVein:
                    {
                        bResult = m_iMoudlePlay.OpenUiForType(E_UIForType.UI_DragonVeinTreasury) != null;
                        break;
                    }
                case E_AdvantureType.Plunder:
                    {
                        bResult = m_iMoudlePlay.OpenUiForType(E_UIForType.UI_Samsara) != null;
                        break;
                    }
                case E_AdvantureType.Dungeon:
                    {
                        bResult = m_iMoudlePlay.OpenUiForType(E_UIForType.UI_DungeonList) != null;
                        break;
                    }
            }
            if (bResult)
            {
                Close();
            }
        }

        public override bool FullScene()
        {
            return true;
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_Adventure;
        }
    }
}
