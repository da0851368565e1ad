/*
 * Declares two inspector-serialized groups of widget references, one describing a territory and
 * one describing a union. A territory detail window embeds one territory group and two union
 * groups, for the attacking and the occupying side. The window follows the same lifecycle as the
 * other designers: Init calls InitTheEvent(true), ShowFinished calls InitTheDesigner and Release
 * calls InitTheEvent(false).
 */
using System;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{

    /// <summary>
    /// Serializable on a plain class lets Unity save its private SerializeField fields as a nested
    /// group inside whichever component declares a field of this type.
    /// </summary>
    [Serializable]
    public class TerritoryUnionInfoPanel
    {
        [SerializeField, Tooltip("公会名字")]
        private UILabel m_UnionName;

        [SerializeField, Tooltip("公会等级")]
        private UILabel m_UnionLevel;

        [SerializeField, Tooltip("公会战力")]
        private UILabel m_UnionTotalGS;

        [SerializeField, Tooltip("公会人数")]
        private UILabel m_UnionMemberNum;

        public void SetUp(CUnionDragonVeinUnionInfo info)
        {
            
        }

    }

    /// <summary>
    /// UiUnionDragonVeinTerritoryAuctionDesigner also embeds this group and calls SetUp with its
    /// logic's territory info on each show.
    /// </summary>
    [Serializable]
    public class TerritoryInfoDetailPanel
    {
  
        [SerializeField, Tooltip("领地名称")]
        private UILabel m_TerritoryName;

        [SerializeField, Tooltip("领地攻防状态")]
        private UILabel m_TerritoryStatus;

        [SerializeField, Tooltip("领地图标")]
        private RenlabexUISprite m_TerritoryIcon;

        [SerializeField, Tooltip("领地竞拍root")]
        private GameObject m_HighPriceRoot;

        [SerializeField, Tooltip("领地当前竞拍价格")]
        private UILabel m_HighPrice;

        [SerializeField, Tooltip("领地繁荣度")]
        private UILabel m_ProsPerity;

        [SerializeField, Tooltip("领地产量/天")]
        private UILabel m_GoldOutPutPerday;

        [SerializeField, Tooltip("领地金池")]
        private UILabel m_GoldPool;

        [SerializeField, Tooltip("可掠夺数量")]
        private UILabel m_GoldCanTake;

        [SerializeField, Tooltip("领地特产")]
        private GameObject m_SpecialtyTable;

        [SerializeField, Tooltip("领地特产Icon")]
        private UISprite m_SpecialtyIcon;

        
        /// <summary>
        /// Receives a CUnionTerritoyInfo; the auction window skips the call when that info is null.
        /// </summary>
        public void SetUp(CUnionTerritoyInfo info)
        {
            
        }

        
    }

    

    /// <summary>
    ///     领地详情Designer
    /// </summary>
    [BomberUiPanelEditor]
    public class UiUnionDragonVeinTerritoryDetailDesigner : NGUIDesignerBase
    {
        #region Attributes

        [SerializeField, Tooltip("领地信息panel")]
        private TerritoryInfoDetailPanel m_uiInfoDetailPanel;

        /// <summary>
        /// Two fields of the same group type let one layout definition serve both sides, each wired
        /// to its own labels in the inspector.
        /// </summary>
        [SerializeField, Tooltip("宣战方公会panel")]
        private TerritoryUnionInfoPanel m_uiAttackUnionPanel;

        [SerializeField, Tooltip("占领方公会panel")]
        private TerritoryUnionInfoPanel m_uiOccupiedUnionPanel;

        [SerializeField, Tooltip("底部按钮root")]
        private GameObject m_ButtonRoot;

        [SerializeField, Tooltip("底部按钮文字")]
        private UILabel m_ButtonLabel;

        [SerializeField, Tooltip("底部文本(无按钮时显示)")]
        private UILabel m_TextRoot;

        #endregion

        #region Implementation of NGUIDesignerBase

        public override void Init()
        {
            // Events are hooked before the base Init and unhooked in Release before the base
            // Release, the same order the other designers in this namespace use.
            InitTheEvent(true);
            base.Init();
        }

        public override void ShowFinished()
        {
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
            
        }

        private void OnClickButton(GameObject go)
        {
        }

        public  void OnClickSpecialtyItem(GameObject go)
        {
        }
        #endregion
    }

}
