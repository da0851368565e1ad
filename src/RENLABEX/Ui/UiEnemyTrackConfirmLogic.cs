/*
 * Confirmation popup for tracking an enemy player. SetTrackData stores the chosen role.
 * CheckTrackEnemy reads the cost from the game config and checks the player's gold against it. It
 * then either sends the player to exchange or recharge, or starts tracking and closes the popup.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiEnemyTrackConfirmLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 玩家Id
        /// </summary>
        public int iSelectRoleid;

        /// <summary>
        /// 玩家名字
        /// </summary>
        public string sSelectRoleName;

        /// <summary>
        /// 改变追踪目标
        /// </summary>
        public bool bChangeTarget;

        const string strEnemyTipPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/ui_Friend_EnemyTipWindow.prefab";

        public override void Open()
        {
            AddNeedResources(strEnemyTipPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// Must be called before CheckTrackEnemy, which tracks iSelectRoleid.
        /// </summary>
        public void SetTrackData(int _roleid, string _rolename, bool _bchangetarget)
        {
            iSelectRoleid = _roleid;
            sSelectRoleName = _rolename;
            bChangeTarget = _bchangetarget;
        }

        public void CheckTrackEnemy()
        {
            string str_cost = GameConfigData.Get().track_cost;
            // track_cost is a comma-separated list of "id:amount" pairs, and only the first pair
            // is read; for example, "7:50,8:10" yields id 7 and amount 50.
            string[] str_spilt_cost = str_cost.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            string[] str_spilt_itemcost = str_spilt_cost[0].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

            // If the first entry does not split into exactly two parts on the colon, or either
            // part is not numeric, the call does nothing.
            if (str_spilt_itemcost.Length == 2)
            {
                int iitemid;
                int iitemnum;
                if (int.TryParse(str_spilt_itemcost[0], out iitemid) &&
                    int.TryParse(str_spilt_itemcost[1], out iitemnum))
                {
                    // The amount is compared with the player's gold. When it is short, the popup
                    // stays open and the exchange or recharge flow opens for that amount.
                    if (CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold, true) < iitemnum)
                    {
                        CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, iitemnum, false);
                        return;
                    }

                    CGameMaster.Instance.MoudlePlay.SocialLogic.BeginTrackEnemy(iSelectRoleid, CLogicSocial.ETRACKTYPE.TRACK);
                    Close();
                }
            }
        }
    }
}
