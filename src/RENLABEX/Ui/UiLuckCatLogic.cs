/*
 * Controls the lucky cat window and its secondary recharge window. AskOpen registers OpenWindow on
 * the lucky cat logic and sends a CRequestPlutusCatMsg2431 to the server; the window's prefabs are
 * loaded when that callback calls Open. AskLuckCall checks each cost item in the lucky cat data
 * against what the role owns before it sends the draw message CClickDoPlutusCatMsg2433. On a
 * shortfall it redirects to the pay UI or to the recharge window instead. The recharge logic is
 * created lazily and is closed and dropped together with this window.
 */
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class UiLuckCatLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FourtuneCatWindow/ui_FourtuneCatWindow.prefab";
        public const string const_strRecordItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FourtuneCatWindow/FourtuneCatWindow_ItemListModel.prefab";

        public CMoudlePlay m_iMoudlePlay { get; private set; }
        public UiLuckCatLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public void AskOpen()
        {
            // Set before sending so the reply can open the window; Close clears it.
            m_iMoudlePlay.LogicLuckCat.OnOpenWindowNotify = OpenWindow;
            CRequestPlutusCatMsg2431 luckmsg = new CRequestPlutusCatMsg2431();
            RENLABEX.Net.ATPackage.Instance.SendToServer(luckmsg, m_iMoudlePlay.Master.NetGame, null);
        }

        private void OpenWindow()
        {
            Open();
        }
        private UiLuckCatRechargeLogic rechargeLogic;

        public UiLuckCatRechargeLogic RechargeLogic
        {
            get
            {
                // Created on first access and reused, so every open of the recharge window goes
                // through the same instance until Close discards it.
                if (rechargeLogic==null)
                {
                    rechargeLogic = new UiLuckCatRechargeLogic(m_iMoudlePlay);
                }
                return rechargeLogic;
            }
        }
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            // 资源
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strRecordItemPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            m_iMoudlePlay.LogicLuckCat.OnOpenWindowNotify = null;
            // The child is closed and dropped, so the next read of RechargeLogic builds a fresh
            // instance.
            if (rechargeLogic!=null)
            {
                rechargeLogic.Close();
                rechargeLogic = null;
            }
            base.Close();
        }
        public void AskLuckCall()
        {
            //普通的财神和高级财神判断元宝数
            for (int i = 0; i < m_iMoudlePlay.LogicLuckCat.LuckCatData.costItem.Count; i++)
            {
                ItemInfo curItemInfo = m_iMoudlePlay.LogicLuckCat.LuckCatData.costItem[i];
                int nItemId = curItemInfo.itemModelId;
                int nNeedNum = curItemInfo.itemNum;
                int nCurNum = 0;
                // Currency ids are checked against the role's currency balance and any other id is
                // counted as an inventory item. A currency shortfall opens the pay UI and an item
                // shortfall opens the recharge window. Either way the first missing cost ends the
                // method and no draw message is sent.
                E_CoinType e_CoinType = CTools.GetCurrencyType(nItemId);
                if (e_CoinType != E_CoinType.None)
                {
                    nCurNum = m_iMoudlePlay.RoleInfo.GetCurrencyNum(e_CoinType,true);
                    if (nNeedNum > nCurNum)
                    {
                        m_iMoudlePlay.ShowNotice(90175333, 0);
                        m_iMoudlePlay.OpenUiForType(E_UIForType.UI_Pay, 0);
                        return;
                    }
                }
                else
                {
                    nCurNum = m_iMoudlePlay.ItemLogic.GetItemCount(nItemId, false);
                    if (nNeedNum > nCurNum)
                    {
                        m_iMoudlePlay.ShowNotice(90175334, 0);
                        OpenRechargeWindow();
                        return;
                    }
                }

            }

            // Reached only when every cost is covered, and also when the cost list is empty.
            CClickDoPlutusCatMsg2433 curMsg = new CClickDoPlutusCatMsg2433();
            RENLABEX.Net.ATPackage.Instance.SendToServer(curMsg, m_iMoudlePlay.Master.NetGame, null);
        }
        public void OpenRechargeWindow()
        {
            RechargeLogic.Open();
        }
    }
}
