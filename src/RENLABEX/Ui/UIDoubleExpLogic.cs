/*
 * Backs the double-experience popup. On init it reads the role's current double-exp value, its
 * limit and how many of the double-exp item the bag holds. It keeps the value and the count
 * current by listening to the play module's use-result event and the item logic's material-update
 * event. UseDoubleExpItemUpMsg sends the use request to the server, and the reply comes back
 * through the use-result handler, which re-reads the values and raises this class's own
 * RefreshUseResult for the view. Both handlers are attached in InitLogic and detached in Close, so
 * each init must be paired with a close.
 */
using UnityEngine;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class UIDoubleExpLogic : BomberUiLogicBase
    {

        #region 成员变量

        private const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_DoubleEXPWindow.prefab";
		/// <summary>
		/// Item template id used both to count the item in the bag and in every use request, so
		/// changing it changes both.
		/// </summary>
		public int DoubleExpItemId = 50000036;
        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Set only at init from RoleInfo; neither refresh handler updates it.
        /// </summary>
        private int m_DoubleExpLimit;
        private int m_CurDoubleExp;
        private int m_DoubleExpItemNum;

        public CMoudlePlay MoudlePlay
        {

            get { return m_aMoudlePlay; }
        }

        #endregion

        #region 成员构造函数

        public UIDoubleExpLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        #endregion

        #region 接口方法成员

        public int DoubleExpLimit
        {
            get { return m_DoubleExpLimit; }
            set { m_DoubleExpLimit = value; }
        }

        public int CurDoubleExp
        {
            get { return m_CurDoubleExp; }
            set { m_CurDoubleExp = value; }
        }

        public int DoubleExpItemNum
        {
            get { return m_DoubleExpItemNum; }
            set { m_DoubleExpItemNum = value; }
        }

        #endregion

        #region 事件

        public delegate void RefreshUseResultHanlde();
        /// <summary>
        /// Raised after the value or item count is re-read; it is null when no view listens, so
        /// each call site checks it first.
        /// </summary>
        public RefreshUseResultHanlde RefreshUseResult;


        #endregion

        #region 成员函数

        public override void Open()
        {
            AddNeedResources(strDesignerPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void InitLogic()
        {
            MoudlePlay.RefreshUseResult += UseDoubleExpItemResult;
            MoudlePlay.ItemLogic.EventUpdateMaterial += RefreshItemNum;
            // Values are loaded before base.InitLogic, so they are ready when base initialisation
            // runs.
            InitExpValue();
            base.InitLogic();
        }

        public override void Close()
        {
            base.Close();
            MoudlePlay.RefreshUseResult -= UseDoubleExpItemResult;
            MoudlePlay.ItemLogic.EventUpdateMaterial -= RefreshItemNum;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_DoubleExp;
        }

        /// <summary>
        /// Does nothing when the bag holds zero items. EOne asks for one item and EAll for the
        /// whole count held; for example, 7 held gives itemNum 7. No local count changes here; the
        /// new numbers arrive later through UseDoubleExpItemResult.
        /// </summary>
        public void UseDoubleExpItemUpMsg(EnumUseType eUseType)
        {
            if (m_DoubleExpItemNum == 0)
                return;
            CRoleUseItem142 useItem = new CRoleUseItem142();
            useItem.itemId = DoubleExpItemId;
            useItem.isBind = -1;
            if (eUseType == EnumUseType.EOne)
            {
                useItem.itemNum = 1;
            }
            else if (eUseType == EnumUseType.EAll)
            {
                useItem.itemNum = m_DoubleExpItemNum;
            }
            useItem.bagType = Data.ItemBaseData.GetBagType(DoubleExpItemId);
            global::RENLABEX.Net.ATPackage.Instance.SendToServer(useItem, this.m_aMoudlePlay.Master.NetGame);
            return;
        }

        /// <summary>
        /// Reply path for a use request: it re-reads the role's double-exp value and the item count
        /// ignoring binding, then notifies the view.
        /// </summary>
        private void UseDoubleExpItemResult(int nLimietValue)
        {
            m_CurDoubleExp = MoudlePlay.RoleInfo.DoubleExp;
            m_DoubleExpItemNum = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(DoubleExpItemId, true);
            if (RefreshUseResult != null)
            {
                RefreshUseResult();
            }
            return;
        }

        private void InitExpValue()
        {
            m_CurDoubleExp = MoudlePlay.RoleInfo.DoubleExp;
            m_DoubleExpItemNum = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(DoubleExpItemId, true);
            m_DoubleExpLimit = MoudlePlay.RoleInfo.GetDoubleExpLimit();
        }

        /// <summary>
        /// Any material update refreshes the count, whatever item id it carries, and then notifies
        /// the view; the double-exp value is left as it was.
        /// </summary>
        private void RefreshItemNum(int nItemId)
        {

            m_DoubleExpItemNum = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(DoubleExpItemId, true);
            if (RefreshUseResult != null)
            {
                RefreshUseResult();
            }
        }
        #endregion
    }
}
