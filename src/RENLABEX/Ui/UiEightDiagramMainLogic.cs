/*
 * Drives the eight-diagram main window. Open registers the main prefab and its panel models, picks
 * the currencies to show from a menu button record, and requests fresh eight-diagram data from the
 * play module before running the base opening. The selected diagram, position and equipment are
 * kept here so the views can share them. Close resets the UI status to EightDiagram, and a
 * reconnect redoes the whole opening.
 */
using System.Collections.Generic;

using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
namespace RENLABEX.Ui
{
    public class UiEightDiagramMainLogic : UiFrameViewLogic
    {
        private const string strBGPMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaPaiWindow/ui_BaGuaPai_MainWindow.prefab";
        public const string strSuitItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaPaiWindow/BaGuaPaiCheckWindow_LeftModel.prefab";
        public const string strQhItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaPaiWindow/BaGuaPaiStrengthenWindow_LeftModel.prefab";
        public const string strCommonPropPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaPaiWindow/BaGuaPaiMainWindow_PropertyModel.prefab";
        public const string strSuitPropPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaPaiWindow/BaGuaPaiMainWindow_ConditionModel.prefab";
        public const string strLianhuaPropPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaPaiWindow/BaGuaPaiMainWindow_XiLianModel.prefab";
        public const string strCommonSmallItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencyBigModel.prefab";
        public const string strCheckLevelItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaPaiWindow/BaGuaPaiMain_LevelModel.prefab";

        private E_EightDiagramUiStatus m_CurrentUiStatus;
        public E_EightDiagramUiStatus CurrentUiStatus
        {
            get { return m_CurrentUiStatus; }
            set { m_CurrentUiStatus = value; }
        }

        private CEightDiagramInfo m_aEightDiagramInfo;
        public CEightDiagramInfo CurSelectEightDiagramInfo
        {
            get { return m_aEightDiagramInfo; }
            set { m_aEightDiagramInfo = value; }
        }

        private CEightDiagramPosInfo m_aEightDiagramPosInfo;
        public CEightDiagramPosInfo CurSelectEightDiagramPosInfo
        {
            get { return m_aEightDiagramPosInfo; }
            set { m_aEightDiagramPosInfo = value; }
        }

        /// <summary>
        /// Rebuilt on every read from the selected position, filtered by the selected diagram's
        /// BaGuaPanTempData, so both CurSelectEightDiagramPosInfo and CurSelectEightDiagramInfo
        /// must be set before this is read.
        /// </summary>
        public List<CEightDiagramEquipInfo> CurSelectLeftGoodsItemList
        {
            get { return m_aEightDiagramPosInfo.GetBagCanUseItemList(CurSelectEightDiagramInfo.BaGuaPanTempData); }
        }

        private CEightDiagramEquipInfo m_aEightDiagramEquipInfo;
        public CEightDiagramEquipInfo CurSelectEightDiagramEquipInfo
        {
            get { return m_aEightDiagramEquipInfo; }
            set { m_aEightDiagramEquipInfo = value; }
        }

        public CEightDiagramEquipInfo m_oldCurSelectEightDiagramEquipInfo;

        /// <summary>
        /// No list is stored here; each read goes to the play module's eight-diagram logic.
        /// </summary>
        public List<CEightDiagramInfo> EightDiagramInfoList
        {
            get { return MoudlePlay.LogicEightDiagram.AllEightDiagramInfoList; }
        }

        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay { get{ return m_aMoudlePlay;  } }

        private List<E_CoinType> m_ltShowCurrency;

        public UiEightDiagramMainLogic(CMoudlePlay moudlePlay)
        {
            m_aMoudlePlay = moudlePlay;
        }

        public override void Open()
	    {
            // A window that is already showing is closed first, which also resets the UI status,
            // so reopening starts from the EightDiagram state.
            if (IsShowing)
            {
                Close();
            }
            // Every prefab is added before base.Open so the whole set is registered when the base
            // opening runs; only the main window is an EUi, and the rest are EPanel models.
            AddNeedResources(strBGPMainPath, TUiResourceType.EUi, false);
            AddNeedResources(strSuitItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(strQhItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(strCommonPropPath, TUiResourceType.EPanel, false);
            AddNeedResources(strSuitPropPath, TUiResourceType.EPanel, false);
            AddNeedResources(strLianhuaPropPath, TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab", TUiResourceType.EPanel, false);
            AddNeedResources(strCommonSmallItemPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(strCheckLevelItemPanelPath, TUiResourceType.EPanel, false);
            // Fills ShowCurrency from the menu button record with this ID; if no record exists,
            // the list keeps its previous value, which is null before the first successful lookup.
            InitShowCurrencyList(79000242);
            // The data request goes out on every open, before the base opening.
            MoudlePlay.LogicEightDiagram.SendCRequestEightDiagramInfoMsg2490();
  
            base.Open();
        }

        public override void ReconnectRefresh()
        {
            // The base refresh runs first, then the window is closed if showing and opened again,
            // so resources, currencies and the data request are all redone after a reconnect.
            base.ReconnectRefresh();
            if (IsShowing)
            {
                Close();
            }
            Open();
        }
        
        public override void Close()
        {
            base.Close();
            // Reset after base.Close so the next open begins in the EightDiagram status wherever
            // the user left off.
            m_CurrentUiStatus = E_EightDiagramUiStatus.EightDiagram;
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
        }

        public List<E_CoinType> ShowCurrency { get { return m_ltShowCurrency; } }

        private List<E_CoinType> InitShowCurrencyList(int nBtnID)
        {
            MeunButtonData meunButtonData = null;
            if (AData<MeunButtonData>.Dict.TryGetValue(nBtnID, out meunButtonData))
            {
                m_ltShowCurrency = GetCurrencyType(meunButtonData.ltCurrency);
            }
           return null;
        }

        /// <summary>
        /// Maps each ID through CTools.GetCurrencyType and drops any that map to None. For example,
        /// two IDs whose second maps to None give a one-item list, and an empty input gives an
        /// empty list, never null.
        /// </summary>
        private List<E_CoinType> GetCurrencyType(params int[] currencyId)
        {
            List<E_CoinType> temp = new List<E_CoinType>();
            E_CoinType eType = E_CoinType.None;
            for (int i = 0; i < currencyId.Length; i++)
            {
                eType = CTools.GetCurrencyType(currencyId[i]);
                if (eType == E_CoinType.None)
                    continue;
                temp.Add(eType);
            }
            return temp;
        }
    }
}
