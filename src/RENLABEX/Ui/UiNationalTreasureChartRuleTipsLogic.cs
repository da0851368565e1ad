/*
 * Keeps the treasure ID for the rule tips window and queues that window's one prefab before the
 * base UI logic opens it. Callers use Open(int) so the ID is stored before the window opens, and
 * the window reads it through TreasureID.
 */
using UnityEngine;
using LiteExtra;
using LiteCommon;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureChartRuleTipsLogic : BomberUiLogicBase
    {
        #region Constants
        private const string m_strRuleTipsWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/ui_NationalTreasure_RuleTipsWindow.prefab";
        #endregion

        #region Functions
        public int TreasureID
        {
            get { return m_nTreasureID; }
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        #endregion

        #region Fields
        private int m_nTreasureID;
        private CMoudlePlay m_iMoudlePlay;
        #endregion

        #region Constructor
        public UiNationalTreasureChartRuleTipsLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }
        #endregion

        #region Open Close Init
        /// <summary>
        /// Stores the ID first so TreasureID already holds the new value when the parameterless
        /// Open starts opening the window.
        /// </summary>
        public void Open(int nTreasureID)
        {
            m_nTreasureID = nTreasureID;
            Open();
        }

        /// <summary>
        /// Only the window prefab is registered. No panel prefabs are added here.
        /// </summary>
        public override void Open()
        {
            AddNeedResources(m_strRuleTipsWindow, TUiResourceType.EUi);
            base.Open();
        }
        #endregion
    }
}
