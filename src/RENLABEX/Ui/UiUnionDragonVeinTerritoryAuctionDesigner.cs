/*
 * Territory auction window. Init keeps the logic as UiUnionDragonVeinAuctionLogic and calls
 * InitTheEvent with true, which Release mirrors with false. ShowFinished passes the logic's
 * TerritoyDetailInfo to the embedded TerritoryInfoDetailPanel.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    ///     领地竞价Designer
    /// </summary>
    [BomberUiPanelEditor]
    public class UiUnionDragonVeinTerritoryAuctionDesigner : NGUIDesignerBase
    {
        #region Attributes

        [SerializeField, Tooltip("领地信息panel")]
        private TerritoryInfoDetailPanel m_uiInfoDetailPanel;


        [SerializeField, Tooltip("领地当前竞拍价格")]
        private UILabel m_HighPriceNum;

        [SerializeField, Tooltip("占领家族")]
        private UILabel m_OccupiedUnionName;

        [SerializeField, Tooltip("我的家族")]
        private UILabel m_MyUnionName;

        [SerializeField, Tooltip("当前拥有公会金币")]
        private UILabel m_CurrentUnionGoldNum;

        [SerializeField, Tooltip("出价设置组件")]
        private UiValueSetter m_aStartPriceSetter;

        private UiUnionDragonVeinAuctionLogic m_iUiLogic;

        #endregion

        #region Implementation of NGUIDesignerBase

        public override void Init()
        {
            // This is a direct cast, so a logic of any other type throws InvalidCastException
            // during Init.
            m_iUiLogic = (UiUnionDragonVeinAuctionLogic)UiLogic;
            InitTheEvent(true);
            base.Init();
        }

        public override void ShowFinished()
        {
            // The detail is filled on every show, so it reflects the logic's info as it stands at
            // that moment.
            InitTheDesigner();
            base.ShowFinished();
        }

        public override void Release()
        {
            InitTheEvent(false);
            base.Release();
        }

        #endregion

        
        #region Private Methods

        private void InitTheEvent(bool isListening)
        {
            if (isListening)
            {
                
            }
            else
            {
                
            }
        }

        private void InitTheDesigner()
        {
            // With no detail info the embedded panel is left as it was.
            if (m_iUiLogic.TerritoyDetailInfo == null)
            {
                return;
            }

            if (m_uiInfoDetailPanel != null)
            {
                m_uiInfoDetailPanel.SetUp(m_iUiLogic.TerritoyDetailInfo);
            }
        }

        private void OnClickTerritory(CUnionTerritoyInfo info)
        {

        }

        #endregion
    }
}
