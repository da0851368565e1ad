/*
 * Backs the union instance main window, which reports itself as full-screen at the popup level.
 * Open loads the window prefabs, builds the currency list shown in the window from menu button
 * entry 79000184, and asks UnionInstance to refresh the copy information. The getters read
 * UnionInstanceDetailInfo, and the remaining methods pass clicks on to the union instance's
 * detail, member progress and reward logic.
 */
using RENLABEX.Game;
using LiteExtra;
using System.Collections.Generic;



namespace RENLABEX.Ui
{
    /// <summary>
    /// 工会副本界面的数据逻辑
    /// </summary>
    public class UiUnionInstanceMainWndLogic : BomberUiLogicBase
    {

        #region 成员变量
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionCopyWindow/ui_UnionCopyWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionCopyWindow/UnionCopyWindow_SelectList.prefab";
        public const string strItemStarPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionCopyWindow/UnionCopyWindow_SelectList_StarModel.prefab";

        private Game.CMoudlePlay m_iMoudlePlay = null;
        #endregion

        #region Logic 变量
        /// <summary>
        /// 模块
        /// </summary>
        public Game.CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiUnionInstanceMainWndLogic(Game.CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// 窗口打开
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
                Close();

            //ui.
            AddNeedResources(strPath, TUiResourceType.EUi, false);
            AddNeedResources(strItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(strItemStarPath, TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab", TUiResourceType.EPanel, false);

            // m_ltShowCurrency is replaced only when that menu button entry exists; otherwise the
            // list from an earlier open stays, or null on the first open.
            InitShowCurrencyList(79000184);
            m_iMoudlePlay.LogicUnion.UnionInstance.RequestUnionCopyInfo();
            
            base.Open();
        }

        public UnionInstanceDetail GetUnionCopyDetail()
        {
            return m_iMoudlePlay.LogicUnion.UnionInstance.UnionInstanceDetailInfo;
        }


        /// <summary>
        /// Returns the index of the first level whose state is InBattle. Example: with three levels
        /// and the third in battle the result is 2; with none in battle it is 0, the same as when
        /// the first level is in battle.
        /// </summary>
        public int GetCurrentLevelIndex()
        {

            List<CSimpleUnionInstanceInfo> copyLevelList = GetUnionCopyDetail().m_ltUnionCopyLevelInfoList;
            for (int i = 0; i < copyLevelList.Count; i++)
            {
                if (copyLevelList[i].LevelState == E_UnionInstanceLevelState.InBattle)
                {
                    return i;
                }
            }
            return 0;
        }

        public void OpenMemberSchedule()
        {
            m_iMoudlePlay.LogicUnion.UnionInstance.UnionInstanceMemberProcessLogic.Open();
        }

        public void OpenUnionInsDetail(int id)
        {
            m_iMoudlePlay.LogicUnion.UnionInstance.UnionInstanceDetailLogic.OpenDetail(id);
        }

        public void ReceiveUnionInstanceReward(int insId)
        {
            m_iMoudlePlay.LogicUnion.UnionInstance.ReceiveUnionInstanceReward( insId , 3, 0 );
        }

        #region 通知界面中显示的货币
        /// <summary>
        /// 通知界面中显示的货币
        /// </summary>
        public List<E_CoinType> ShowCurrency
        {
            get
            {
                return m_ltShowCurrency;
            }
        }
        private List<E_CoinType> m_ltShowCurrency;

        /// <summary>
        /// 初始化显示左上角货币
        /// </summary>
        /// <returns></returns>
        private List<E_CoinType> InitShowCurrencyList(int nBtnID)
        {
            Data.MeunButtonData iBtnData = null;
            if (AData<Data.MeunButtonData>.Dict.TryGetValue(nBtnID, out iBtnData))
            {
                m_ltShowCurrency = GetCurrencyType(iBtnData.ltCurrency);
            }
            return null;

        }
        /// <summary>
        /// 获取显示货币列表（根据条件剔除材料等问题）
        /// </summary>
        /// <returns></returns>
        private List<E_CoinType> GetCurrencyType(params int[] currencyId)
        {
            // Keeps the ids in their given order and drops every id that CTools maps to None, so
            // non-currency ids such as materials are left out. Example: three ids where one maps
            // to None give a list of two.
            List<E_CoinType> ltCurrencyType = new List<E_CoinType>();
            E_CoinType eCurrencyType = E_CoinType.None;
            for (int i = 0; i < currencyId.Length; i++)
            {
                eCurrencyType = CTools.GetCurrencyType(currencyId[i]);
                if (eCurrencyType != E_CoinType.None)
                {
                    ltCurrencyType.Add(eCurrencyType);
                }
            }
            return ltCurrencyType;
        }

        #endregion




        #region   重写函数

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public override void Close()
        {
            base.Close();

        }

        /// <summary>
        /// 结构 层级
        /// </summary>
        /// <returns></returns>
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            //300
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// 全屏
        /// </summary>
        /// <returns></returns>
        public override bool FullScene()
        {
            // Tells the base window logic to treat this window as full-screen.
            return true;
        }
        #endregion

        #endregion
    }
}
