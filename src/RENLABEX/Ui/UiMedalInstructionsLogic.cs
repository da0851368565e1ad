/*
 * Backs the medal instructions window. Open queues the window prefab and the medal list-item
 * prefab. LtLadderMedalData supplies every loaded LadderMedalData entry, sorted by nWeight from
 * lowest to highest.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiMedalInstructionsLogic : BomberUiLogicBase
    {

        public const string const_MedalInstructionsWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_ArenaMedalIntroductionWindow/ui_Rank_ArenaMedalIntroductionWindow.prefab";
        public const string const_MedalInstructionsModelPlanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_ArenaMedalIntroductionWindow/medallist_Model.prefab";

        CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Builds and sorts a new copy of the table values on each read, so changes to the returned
        /// list do not touch the table.
        /// </summary>
        public List<LadderMedalData> LtLadderMedalData
        {
            get 
            {
                List<LadderMedalData> sort = new List<LadderMedalData>(AData<LadderMedalData>.Dict.Values);
                sort.Sort(LadderMedalDataSort);
                return sort;
            }
        }

        public CMoudlePlay MoudlePlay
        { get { return m_iMoudlePlay; } }

        public UiMedalInstructionsLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_MedalInstructionsWindow, TUiResourceType.EUi, false);
            AddNeedResources(const_MedalInstructionsModelPlanel, TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Sorts ascending by nWeight: comparing weights 3 and 1 returns 1, which puts the 1 first.
        /// Equal weights return 0, and because List.Sort is not stable, the order of such entries
        /// can vary between reads.
        /// </summary>
        private int LadderMedalDataSort(LadderMedalData x, LadderMedalData y)
        {
            if (x.nWeight > y.nWeight)
            {
                return 1;
            }
            else if (x.nWeight < y.nWeight)
            {
                return -1;
            }
            return 0;
        }
    }
}
