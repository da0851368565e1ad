/*
 * Holds the data for the popup shown after an antique is sold: the antique, the coin type and the
 * amount received. Open with these values stores them and shows the window only when the antique
 * is non-null. GetAntiquePrice asks the module's antique logic for a displayed amount for that
 * antique. Close clears the stored antique, so later price queries return 0.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiAntiqueSellSucceedLogic : BomberUiLogicBase
    {
        public const string const_AntiqqueSellWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_SellWindow/ui_Antique_AntiqueSellSucessWindow.prefab";


        private RENLABEX.Game.CAntiqueItemInfo m_aAntiqueItemInfo;

        private E_CoinType m_eSellType;

        /// <summary>
        /// 卖出钱的数量
        /// </summary>
        private int m_nSellMoney;

        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;


        public int SellMoney
        {
            get { return m_nSellMoney; }
        }

        public E_CoinType SellMoneyType
        {
            get { return m_eSellType; }
        }

        public RENLABEX.Game.CAntiqueItemInfo AntiqueSellItemInfo
        {
            get { return m_aAntiqueItemInfo; }
        }

        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        public UiAntiqueSellSucceedLogic(RENLABEX.Game.CMoudlePlay iMoudle)
        {
            m_iMoudlePlay = iMoudle;
        }

        public override void Open()
        {
            AddNeedResources(const_AntiqqueSellWindow, BomberUiLogicBase.TUiResourceType.EUi);
            base.Open();
        }

        public void Open(RENLABEX.Game.CAntiqueItemInfo aAntiqueModel, E_CoinType eSellType, int nSellMoney)
        {
            m_aAntiqueItemInfo = aAntiqueModel;
            m_eSellType = eSellType;
            m_nSellMoney = nSellMoney;
            // With a null antique, the coin type and amount are still stored, but no window opens.
            if (m_aAntiqueItemInfo != null)
            {
                Open();
            }
        }

        /// <summary>
        /// 获取当前卖出去古玩的价格
        /// </summary>
        public int GetAntiquePrice(int nMoney)
        {
            // Returns 0 when no antique is stored, which is also the case after Close.
            if (AntiqueSellItemInfo == null)
            {
                return 0;
            }

            return m_iMoudlePlay.LogicAntique.GetAntiqueMoney(nMoney, AntiqueSellItemInfo);
        }

        public override void Close()
        {
            m_aAntiqueItemInfo = null;
            base.Close();
        }
    }
}
