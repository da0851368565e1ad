/*
 * Keeps the treasure ID for the chart skill window and queues that window plus two panel prefabs
 * before the base UI logic opens it. Callers use Open(int) so the ID is stored before the window
 * opens, and the window reads it through TreasureID.
 */
using UnityEngine;
using LiteExtra;
using LiteCommon;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureStuntInfoLogic : BomberUiLogicBase
    {
        #region Constants
        private const string m_strStuntInfoWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/ui_NationalTreasure_ChartSkillWindow.prefab";
        /// <summary>
        /// Public so the window can use these paths for the panels it builds.
        /// </summary>
        public const string m_strStuntInfoModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureChartSkillWindow_Model.prefab";
        public const string m_strStuntIconModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailWindow_ChartSkillModel_icon.prefab";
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
        public UiNationalTreasureStuntInfoLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }
        #endregion

        #region Open Close Init
        /// <summary>
        /// Stores the ID before opening, so the window sees the new treasure instead of the
        /// previous one.
        /// </summary>
        public void Open(int nTreasureID)
        {
            m_nTreasureID = nTreasureID;
            Open();
        }

        public override void Open()
        {
            AddNeedResources(m_strStuntInfoWindow, TUiResourceType.EUi);
            AddNeedResources(m_strStuntInfoModel, TUiResourceType.EPanel);
            AddNeedResources(m_strStuntIconModel, TUiResourceType.EPanel);
            base.Open();
        }

        /// <summary>
        /// Adds no work of its own. Closing is left to the base class, and m_nTreasureID keeps its
        /// value until the next Open(int).
        /// </summary>
        public override void Close()
        {
            base.Close();
        }
        #endregion
    }
}
