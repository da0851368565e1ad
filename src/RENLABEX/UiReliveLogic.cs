/*
 * Drives the death and revive window: it opens the window, hooks the fight logic's death and
 * revive events, and sends the chosen revive type to the server. It also works out the item price
 * of an automatic in-place revive and whether the role can pay it. A screen picked before reviving
 * is opened only once a successful revive result arrives. The auto-cost choice is loaded per role
 * on Open and saved again on Close.
 */
using LiteExtra;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Engine;

namespace RENLABEX
{
    namespace Ui
    {
        public class UiReliveLogic : BomberUiLogicBase
        {
            public string KillerName
            {
                get { return m_strKillerName; }
                set { m_strKillerName = value; } 

            }

            private string m_strKillerName = "";

            public int DragonLeaderCd
            {
                get { return m_nDragonLeaderCd; }
                set { m_nDragonLeaderCd = value; }
            }
            private int m_nDragonLeaderCd;

            /// <summary>
            /// Set only through Open(int, int).
            /// </summary>
            public int DieContinueTime
            { 
                get { return m_nDieContinueTime; } 
            }
            private int m_nDieContinueTime;

            public int CurPosRelivedCount
            {
                get { return m_nCurPosRelivedCount; }
            }
            /// <summary>
            /// Screen to open after a successful revive; UI_Null means none is pending.
            /// </summary>
            private E_UIForType m_eGotoScene;
            private int m_nCurPosRelivedCount;

            private E_CoinType m_eAutoCostCoinType = E_CoinType.Gold;

            public E_CoinType EAutoCostCoinType
            {
                get { return m_eAutoCostCoinType; }
            }
            private bool m_bAutoCostMoney = false;

            public bool bAutoCostMoney
            {
                get { return m_bAutoCostMoney; }
            }

            /// <summary>
            /// The shop_source table is checked first: if it maps the item to a MallData id, the
            /// gold price is returned and costCoinType stays None; if it maps to a ShopData id,
            /// Jade and that price are returned. Otherwise the first MallData entry whose good_id
            /// equals the item gives its gold price. If nothing matches, the result is 0.
            /// </summary>
            public int GetAutoCostMoneyNum(int nNeedItemID, ref E_CoinType costCoinType)
            {
                costCoinType = E_CoinType.None;
                int ShopMallId = 0;
                if (GameConfigData.Get().shop_source != null && GameConfigData.Get().shop_source.TryGetValue(nNeedItemID, out ShopMallId))
                {
                    if (MallData.Dict.ContainsKey(ShopMallId))
                        return MallData.Dict[ShopMallId].price_gold;
                    else if(ShopData.Dict.ContainsKey(ShopMallId))
                    {
                        costCoinType = E_CoinType.Jade;
                        return ShopData.Dict[ShopMallId].price;
                    }
                }

                MallData mall = null;
                int Id = nNeedItemID;
                foreach (int key in MallData.Dict.Keys)
                {          
                    if (MallData.Dict.TryGetValue(key, out mall)) 
                    {
                        if (mall != null)
                        {
                            if (mall.good_id == Id)
                            {
                                
                                return mall.price_gold;   
                            }
                        }
                    
                    }
                }
                return 0;
            }

            public bool IsFullHasMoney(int nMoney)
            {
                return MoudlePlay.RoleInfo.GetCurrencyNum(m_eAutoCostCoinType, true) >= nMoney;
            }
            /// <summary>
            /// If the auto-cost coin covers the amount, that coin and amount are given back as is;
            /// otherwise RoleInfo.AutoReliveChangeMoney fills in both out values.
            /// </summary>
            public void GetAutoReviveNeedMoney(int nNeedNum, ref E_CoinType eType, ref int nNum)
            {
                if (IsFullHasMoney(nNeedNum))
                {
                    eType = m_eAutoCostCoinType;
                    nNum = nNeedNum;
                }
                else
                {
                    MoudlePlay.RoleInfo.AutoReliveChangeMoney(m_eAutoCostCoinType, nNeedNum, ref eType, ref nNum);
                }
            }


            public CMoudlePlay MoudlePlay
            {
                get { return m_iMoudlePlay; }
            }

            CMoudlePlay m_iMoudlePlay = null;

            private const string m_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_resurrectionwindow/ui_resurrectionwindow.prefab";

            public UiReliveLogic(CMoudlePlay iMoudlePlay)
            {
                m_iMoudlePlay = iMoudlePlay;
            }

            public void SetAutoCurPosReliveCostMoney(bool bAutoCostMoney)
            {
                m_bAutoCostMoney = bAutoCostMoney;
            }

            public void SendReliveMsg(T_ReliveType eType)
            {
                message.CRoleReliveMsg39 msg = new message.CRoleReliveMsg39();
                msg.reliveType = (int)eType;
                // The auto-buy flag is sent only for an in-place revive.
                if (eType == T_ReliveType.RELIVE_TYPE_CURPOS)
                {
                    msg.autoBuyRelive = m_bAutoCostMoney;
                }
                
                ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame, null);
            }

            public override void Open()
            {
                // Closing first drops the event handlers and the auto-pop mark, so reopening never
                // subscribes them twice.
                if (this.IsShowing)
                {
                    this.Close();
                }

                UILogicManager.Instance.MarkAutoPopHidden();

                m_eGotoScene = E_UIForType.UI_Null;
                m_iMoudlePlay.FightLogic.EventSelfDeadOrRelive += SelfDedDelegate;
                m_iMoudlePlay.FightLogic.EventReliveResult += new RENLABEX.Game.CLogicFight.DeleagetReliveResult(SelfReliveResult);
                AddNeedResources(m_strUiPath, TUiResourceType.EUi, false);
                m_iMoudlePlay.UIGuideLogic.Close();

                // 获取原地复活是否自动消耗钻石
                int nAutoReliveType = LocalSettingHelper.GetInt(MoudlePlay.RoleInfo.RoleId + "Relive");
                // A stored 0 or 1 turns auto-cost on and anything else turns it off; Close writes
                // 1 for on and 2 for off.
                m_bAutoCostMoney = (0 == nAutoReliveType || 1 == nAutoReliveType);


                base.Open();
            }

            public override void Close()
            {
                // An early return keeps a second Close from releasing the auto-pop mark or saving
                // the setting again.
                if (!this.IsShowing)
                {
                    return;
                }

                // Clearing the count here is why Open(int, int) sets its values only after calling
                // Close.
                m_nCurPosRelivedCount = 0;

                UILogicManager.Instance.ReleaseAutoPopHidden();

                m_iMoudlePlay.FightLogic.EventSelfDeadOrRelive -= SelfDedDelegate;
                m_iMoudlePlay.FightLogic.EventReliveResult -= SelfReliveResult;

                // 保存原地复活是否自动消耗钻石
                int nAutoReliveType = m_bAutoCostMoney ? 1 : 2;
                LocalSettingHelper.SetInt(MoudlePlay.RoleInfo.RoleId + "Relive", nAutoReliveType);

                base.Close();
            }

            /// <summary>
            /// 方法覆写，表示本UI打开后全屏，隐藏之前打开的那些UI.
            /// </summary>
            public override bool FullScene()
            {
                return true;
            }

            public override E_UIWindow_Level UIWindowLevel()
            {
                return E_UIWindow_Level.E_UIWindow_Level_Death;
            }

            public override int GetUIGroup()
            {
                return -1;
            }

            /// <summary>
            /// On success the pending screen is opened once and then cleared; on failure it is
            /// dropped without opening.
            /// </summary>
            public void SelfReliveResult(bool bResult)
            {
                if (bResult)
                {
                    if (E_UIForType.UI_Null != m_eGotoScene)
                    {
                        m_iMoudlePlay.OpenUiForType(m_eGotoScene);
                        m_eGotoScene = E_UIForType.UI_Null;
                    }
                }
                else
                {
                    m_eGotoScene = E_UIForType.UI_Null;
                }
            }

            /// <summary>
            /// Only a revive closes the window; a death event leaves it open.
            /// </summary>
            private void SelfDedDelegate(bool isRelive)
            {
                if (isRelive)
                {
                    Close();
                }
            }

            public void Open(int dieContinueTime, int curPosRelivedCount = 0)
            {
                // Close runs before the new values are stored, because Close resets the in-place
                // revive count.
                Close();
                m_nDieContinueTime = dieContinueTime;
                // The count is kept one lower with a floor of zero, so 3 becomes 2 and 0 or less
                // becomes 0.
                m_nCurPosRelivedCount = curPosRelivedCount > 0 ? (curPosRelivedCount-1) : 0;
                Open();
            }

            /// <summary>
            /// This and the next three methods only record which screen to show; SelfReliveResult
            /// opens it after a successful revive.
            /// </summary>
            public void OpenUpLevel()
            {
                m_eGotoScene = E_UIForType.Ui_Activity;
            }

            public void OpenUpSkill()
            {
                m_eGotoScene = E_UIForType.UI_Skill;
            }

            public void OpenStrengthenEquipment()
            {
                m_eGotoScene = E_UIForType.UI_Strengthen;
            }

            public void OpenStrengthenHorse()
            {
                m_eGotoScene = E_UIForType.Ui_MountStrength;
            }
        }
    }
}
