#region  注释
/********************************************************************************
 *	文件名：	MoudlePlay.cs
 *	全路径：	Asset/Scripts/Script/Game/MoudlePlay.cs
 *	文件描述：	游戏界面数据模块，
 *				职责：用来接收和更新界面数据
 *
 *
 *******************************************************************************/
#endregion
#region using

using System.Collections.Generic;
using message;
	

using RENLABEX.Data;
using RENLABEX.SDK;
using UnityEngine;
using LiteExtra;

#endregion

namespace RENLABEX.Game
{
/// <summary>
    /// 游戏界面数据模块，
    /// 职责：用来接收和更新界面数据
    /// </summary>
    public partial class CMoudlePlay : IMoudle
    {  

    #region 角色资源信息

        /// <summary>
        /// 处理角色金币信息 初始化更新
        /// </summary>
        /// <param name="msg"></param>
        private void HandleRoleCoinInfoInit(SRoleCoinInfoInitMsg151 msg)
        {
           
           // When no role info is stored yet, the message is dropped entirely, so nothing is
           // written and no change event or analytics call happens.
           if (m_iRoleInfo == null)
            {
                return;
            }
            // Every balance is copied into a local before any field is overwritten below, so each
            // change check can report the old value alongside the new one.
            int gold = m_iRoleInfo.Gold;
            int sliver = m_iRoleInfo.Silver;
            int jade = m_iRoleInfo.Jade;
            int physical = m_iRoleInfo.Physical;
            int vitality = m_iRoleInfo.Vitality;
            int honor = m_iRoleInfo.Honor;
            int prestige = m_iRoleInfo.Prestige;
            int medal = m_iRoleInfo.Medal;
            int contribution = m_iRoleInfo.Contribution;
            int experience = m_iRoleInfo.Experience;
            int talent = m_iRoleInfo.Talent;
            // The old energy is taken from the stored role info, like the other balances, so the
            // energy comparison below checks the old value against the incoming value.
            int energy = m_iRoleInfo.Energy;
            int noBindGold = m_iRoleInfo.NoBindGold;
            int luckCoin = m_iRoleInfo.LuckWheelCurrency;
            int armEssence = m_iRoleInfo.ArmEssence;
            int dkp = m_iRoleInfo.Union_DKP;
            int accupoint = m_iRoleInfo.AcupointCurrency;
            int amuletCoin = m_iRoleInfo.AmuletEquipEnergy;
            int unionEx=m_iRoleInfo.UnionExchangeCoin;
            int interCoin = m_iRoleInfo.NewUnionWarInsideCurrency;
            int exterCoin = m_iRoleInfo.NewUnionWarOutsideCurrency;
            int userCoin = m_iRoleInfo.NewUnionWarPersonalCurrency;
            int teamExp = m_iRoleInfo.NewUnionWarTeamExp;
            int selectCoin = m_iRoleInfo.SelectWheelShopCoin;
            int soulCoin = m_iRoleInfo.SoulFeatherCoin;
            int tombOrder = m_iRoleInfo.TombOrderCoin;
           

            // All stored balances are overwritten from the message unconditionally, even when
            // nobody is subscribed to the change event. A later reader of m_iRoleInfo therefore
            // always sees the server's values after this message.
            m_iRoleInfo.Gold = msg.gold;
            m_iRoleInfo.Silver = msg.silver;
            m_iRoleInfo.Jade = msg.jade;
            m_iRoleInfo.Physical = msg.physical;
            m_iRoleInfo.Vitality = msg.vitality;
            m_iRoleInfo.Prestige = msg.prestige;
            m_iRoleInfo.Honor = msg.honor;
            m_iRoleInfo.Medal = msg.decoration;
            m_iRoleInfo.Experience = msg.experience;
            m_iRoleInfo.Contribution = msg.unionDevote;
            m_iRoleInfo.Talent = msg.talent;
            m_iRoleInfo.Energy = msg.leak;
            m_iRoleInfo.NoBindGold = msg.notBindGold;
            m_iRoleInfo.LuckWheelCurrency = msg.luckDrawCoin;
            m_iRoleInfo.ArmEssence = msg.skillArmItemEssence;
            m_iRoleInfo.Union_DKP = msg.DKP;
            m_iRoleInfo.AcupointCurrency = msg.acupoints;
            m_iRoleInfo.AmuletEquipEnergy = msg.amuletEnergy;//护身符装备能量
            m_iRoleInfo.UnionExchangeCoin = msg.gubi;      //鼓币
            m_iRoleInfo.NewUnionWarInsideCurrency = msg.tower;//新帮战内部货币
            m_iRoleInfo.NewUnionWarOutsideCurrency = msg.towerPoint;//新帮战外部货币
            m_iRoleInfo.NewUnionWarPersonalCurrency = msg.towerRole;//新帮战个人货币
            m_iRoleInfo.NewUnionWarTeamExp = msg.towerUnionPoint; //新帮战团队经验
            m_iRoleInfo.SelectWheelShopCoin=msg.treasureHuntCoin;
            m_iRoleInfo.SoulFeatherCoin = msg.soulFeather;
            m_iRoleInfo.TombOrderCoin = msg.tombOrder;

            // The comparisons inside this block set each old local against the field that was just
            // assigned from the message. Only fields that actually differ raise an event. Because
            // the analytics calls for gold and jade sit inside this check as well, they are only
            // sent while something is subscribed to EventCoinNumChanged.
            if (EventCoinNumChanged != null)
            {
                if (gold != m_iRoleInfo.Gold)
                {
                    // Worked example: a stored gold of 500 and an incoming 300 raise the event
                    // with (Gold, 500, 300). The analytics key becomes gold_cost and the value
                    // becomes "200". Going from 300 to 500 gives gold_get with "200" instead.
                    EventCoinNumChanged(E_CoinType.Gold, gold, msg.gold);
                    CSDKAppsFlyerInfo appsInfo = new CSDKAppsFlyerInfo();
                    appsInfo.strEventName = "custom_money_change";
                    // An equal old and new value never reaches here because of the enclosing
                    // inequality check, so one of the two keys is always set.
                    if (gold > msg.gold)
                    {
                        appsInfo.strEventValuesKey = "gold_cost";
                    }
                    else if (gold < msg.gold)
                    {
                        appsInfo.strEventValuesKey = "gold_get";
                    }
                    // Mathf.Abs keeps the reported amount non-negative whichever direction the
                    // balance moved, since the direction is already carried by the key.
                    appsInfo.strEventValuesValue = Mathf.Abs(gold - msg.gold).ToString();
                    // The analytics event is sent through the Android linker only in a player
                    // build. Running in the Unity editor skips it, while the UI event above still
                    // fires.
                    if (!Application.isEditor)
                    {
                        AndroidFunctionLinker.Instance.AppsFlyerEvent(appsInfo);
                    }
               
                }
                if (sliver != m_iRoleInfo.Silver)
                {
                    EventCoinNumChanged(E_CoinType.Silver, sliver, msg.silver);
                }
                if (jade != m_iRoleInfo.Jade)
                {
                    // Jade follows the same pattern as gold. It raises the change event, then
                    // sends a diamond_cost or diamond_get analytics event whose value is the
                    // absolute difference, again only outside the editor.
                    EventCoinNumChanged(E_CoinType.Jade, jade, msg.jade);
                    CSDKAppsFlyerInfo appsInfo = new CSDKAppsFlyerInfo();
                    appsInfo.strEventName = "custom_money_change";
                    if (jade > msg.jade)
                    {
                        appsInfo.strEventValuesKey = "diamond_cost";
                    }
                    else if (jade < msg.jade)
                    {
                        appsInfo.strEventValuesKey = "diamond_get";
                    }
                    appsInfo.strEventValuesValue = Mathf.Abs(jade - msg.jade).ToString();
                    if (!Application.isEditor)
                    {
                        AndroidFunctionLinker.Instance.AppsFlyerEvent(appsInfo);
                    }
                }
                if (physical != m_iRoleInfo.Physical)
                {
                    EventCoinNumChanged(E_CoinType.Physical, physical, msg.physical);
                }
                if (vitality != m_iRoleInfo.Vitality)
                {
                    EventCoinNumChanged(E_CoinType.Vitality, vitality, msg.vitality);
                }
                if (prestige != m_iRoleInfo.Prestige)
                {
                    EventCoinNumChanged(E_CoinType.Prestige, prestige, msg.prestige);
                }
                if (honor != m_iRoleInfo.Honor)
                {
                    EventCoinNumChanged(E_CoinType.Honor, honor, msg.honor);
                }
                if (luckCoin != m_iRoleInfo.LuckWheelCurrency)
                {
                    EventCoinNumChanged(E_CoinType.LuckWheelCurrency, luckCoin, msg.luckDrawCoin);
                }
                if (medal != m_iRoleInfo.Medal)
                {
                    EventCoinNumChanged(E_CoinType.Medal, medal, msg.decoration);
                }
                if (talent != m_iRoleInfo.Talent)
                {
                    // From here on the new value is read back from m_iRoleInfo rather than from
                    // msg. This is equivalent, because each field was assigned from the message
                    // above.
                    EventCoinNumChanged(E_CoinType.Talent, talent, m_iRoleInfo.Talent);
                }
                if (noBindGold != m_iRoleInfo.NoBindGold)
                {
                    EventCoinNumChanged(E_CoinType.NoBindGold, noBindGold, m_iRoleInfo.NoBindGold);
                }
                // Comparing against the stored field means an energy event is raised only when the
                // incoming leak value differs from the energy held before this message.
                if (energy != m_iRoleInfo.Energy)
                {
                    EventCoinNumChanged(E_CoinType.Energy, energy, m_iRoleInfo.Energy);
                }
                if (armEssence != m_iRoleInfo.ArmEssence)
                {
                    EventCoinNumChanged(E_CoinType.SkillArmEssence, armEssence, m_iRoleInfo.ArmEssence);
                }
                if (dkp != m_iRoleInfo.Union_DKP)
                {
                    EventCoinNumChanged(E_CoinType.UNION_DKP, dkp, m_iRoleInfo.Union_DKP);
                }
                if (accupoint != m_iRoleInfo.AcupointCurrency)
                {
                    EventCoinNumChanged(E_CoinType.AcupointCurrency, accupoint, m_iRoleInfo.AcupointCurrency);
                }
                if (amuletCoin != m_iRoleInfo.AmuletEquipEnergy)
                {
                    EventCoinNumChanged(E_CoinType.AmuletEquipEnergy,amuletCoin , m_iRoleInfo.AmuletEquipEnergy); 
                }
                if (unionEx != m_iRoleInfo.UnionExchangeCoin)
                {
                    EventCoinNumChanged(E_CoinType.UnionExchange, unionEx, m_iRoleInfo.UnionExchangeCoin);
                }
                if (interCoin != m_iRoleInfo.NewUnionWarInsideCurrency)
                {
                    EventCoinNumChanged(E_CoinType.NewUnionWarInsideCurrency, interCoin, m_iRoleInfo.NewUnionWarInsideCurrency);
                }
                if (exterCoin != m_iRoleInfo.NewUnionWarOutsideCurrency)
                {
                    EventCoinNumChanged(E_CoinType.NewUnionWarOutsideCurrency, exterCoin, m_iRoleInfo.NewUnionWarOutsideCurrency);
                }
                if (userCoin != m_iRoleInfo.NewUnionWarPersonalCurrency)
                {
                    EventCoinNumChanged(E_CoinType.NewUnionWarPersonalCurrency, userCoin, m_iRoleInfo.NewUnionWarPersonalCurrency);
                }
                if (teamExp != m_iRoleInfo.NewUnionWarTeamExp)
                {
                    EventCoinNumChanged(E_CoinType.NewUnionWarTeamExp, teamExp, m_iRoleInfo.NewUnionWarTeamExp);
                 }
                if (selectCoin != m_iRoleInfo.SelectWheelShopCoin)
                {
                    EventCoinNumChanged(E_CoinType.SelectWheelCoin, selectCoin, m_iRoleInfo.SelectWheelShopCoin);
                }
                if (soulCoin != m_iRoleInfo.SoulFeatherCoin)
                {
                    EventCoinNumChanged(E_CoinType.SoulFeatherCoin, soulCoin , m_iRoleInfo.SoulFeatherCoin);
                }
                if (tombOrder != m_iRoleInfo.TombOrderCoin)
                {
                    EventCoinNumChanged(E_CoinType.TombOrder, tombOrder, m_iRoleInfo.TombOrderCoin);
                }
            }
           
        }

        //处理角色货币更新
        private void HandleRoleCoinInfoUpdate(SCoinNumUpdateMsg189 msg)
        {
            // A missing role info makes the whole update a no-op, so the switch, notices and
            // events below all assume m_iRoleInfo is set.
            if (m_iRoleInfo == null)
            {
                return;
            }
            // oldValue stays 0 for coin types the switch does not handle. In that case nothing is
            // stored, and the events further down report 0 as the previous amount.
            int oldValue=0;
            // The raw integer from the message is cast straight to E_CoinType. A value with no
            // matching case falls through to default and leaves every stored balance untouched.
            E_CoinType changeType = (E_CoinType)msg.coinType;
            switch (changeType)
            {
                case E_CoinType.Gold:
                    oldValue = m_iRoleInfo.Gold;
                    m_iRoleInfo.Gold = msg.coinNum;
                    break;
                case E_CoinType.Silver:
                    oldValue = m_iRoleInfo.Silver;
                    m_iRoleInfo.Silver = msg.coinNum;
                    break;
                case E_CoinType.Jade:
                    oldValue = m_iRoleInfo.Jade;
                    m_iRoleInfo.Jade = msg.coinNum;
                    break;
                case E_CoinType.Physical:
                    oldValue = m_iRoleInfo.Physical;
                    m_iRoleInfo.Physical = msg.coinNum;
                    break;
                case E_CoinType.Vitality:
                    oldValue = m_iRoleInfo.Vitality;
                    m_iRoleInfo.Vitality = msg.coinNum;
                    break;
                case E_CoinType.Honor:
                    oldValue = m_iRoleInfo.Honor;
                    m_iRoleInfo.Honor = msg.coinNum;
                    break;
                case E_CoinType.Prestige:
                    oldValue = m_iRoleInfo.Prestige;
                    m_iRoleInfo.Prestige = msg.coinNum;
                    break;
                case E_CoinType.Medal:
                    oldValue = m_iRoleInfo.Medal;
                    m_iRoleInfo.Medal = msg.coinNum;
                    break;
                case E_CoinType.Contribution:
                    oldValue = m_iRoleInfo.Contribution;
                    m_iRoleInfo.Contribution = msg.coinNum;
                    break;
                case E_CoinType.Experience:
                    oldValue = m_iRoleInfo.Experience;
                    m_iRoleInfo.Experience = msg.coinNum;
                    break;
                case E_CoinType.Talent:
                    oldValue = m_iRoleInfo.Talent;
                    m_iRoleInfo.Talent = msg.coinNum;
                    // The talent delta is forwarded after the new value is stored. For example,
                    // going from 3 to 5 adds 2, while a drop from 5 to 3 passes -2.
                    UiTalentLogic.AddHaveTalentPoint(msg.coinNum - oldValue);
                    break;
                case E_CoinType.UnionMoney:
                    // Union money is not kept on the role info. It is read from and written to the
                    // union logic's player union info through the game master singleton, so that
                    // object must exist when this coin type arrives.
                    oldValue = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionMoney;
                    CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionMoney = msg.coinNum;
                    break;
                case E_CoinType.Energy:
                    oldValue = m_iRoleInfo.Energy;
                    m_iRoleInfo.Energy = msg.coinNum;
                    break;
                case E_CoinType.NoBindGold:
                    oldValue = m_iRoleInfo.NoBindGold;
                    m_iRoleInfo.NoBindGold = msg.coinNum;
                    break;
                case E_CoinType.LuckWheelCurrency:
                    oldValue = m_iRoleInfo.LuckWheelCurrency;
                    m_iRoleInfo.LuckWheelCurrency = msg.coinNum;
                    break;
                case E_CoinType.SkillArmEssence:
                    oldValue = m_iRoleInfo.ArmEssence;
                    m_iRoleInfo.ArmEssence = msg.coinNum;
                    break;
                case E_CoinType.UNION_DKP:
                    oldValue = m_iRoleInfo.Union_DKP;
                    m_iRoleInfo.Union_DKP = msg.coinNum;
                    break;
                case E_CoinType.AcupointCurrency:
                    oldValue = m_iRoleInfo.AcupointCurrency;
                    m_iRoleInfo.AcupointCurrency = msg.coinNum;
                    break;
                case E_CoinType.AmuletEquipEnergy:
                    oldValue = m_iRoleInfo.AmuletEquipEnergy;
                    m_iRoleInfo.AmuletEquipEnergy = msg.coinNum;
                    break;
                case E_CoinType.UnionExchange:
                    oldValue = m_iRoleInfo.UnionExchangeCoin;
                    m_iRoleInfo.UnionExchangeCoin = msg.coinNum;
                    break;
                case E_CoinType.NewUnionWarInsideCurrency:
                    oldValue = m_iRoleInfo.NewUnionWarInsideCurrency;
                    m_iRoleInfo.NewUnionWarInsideCurrency = msg.coinNum;
                    break;
                case E_CoinType.NewUnionWarOutsideCurrency:
                    oldValue = m_iRoleInfo.NewUnionWarOutsideCurrency;
                    m_iRoleInfo.NewUnionWarOutsideCurrency = msg.coinNum;
                    break;
                case E_CoinType.NewUnionWarPersonalCurrency:
                    oldValue = m_iRoleInfo.NewUnionWarPersonalCurrency;
                    m_iRoleInfo.NewUnionWarPersonalCurrency = msg.coinNum;
                    break;
                case E_CoinType.NewUnionWarTeamExp:
                    oldValue = m_iRoleInfo.NewUnionWarTeamExp;
                    m_iRoleInfo.NewUnionWarTeamExp = msg.coinNum;
                    break;
                case E_CoinType.SelectWheelCoin:
                    oldValue = m_iRoleInfo.SelectWheelShopCoin;
                    m_iRoleInfo.SelectWheelShopCoin = msg.coinNum;
                    break;
                case E_CoinType.SoulFeatherCoin:
                    oldValue = m_iRoleInfo.SoulFeatherCoin;
                    m_iRoleInfo.SoulFeatherCoin = msg.coinNum;
                    break;
                case E_CoinType.TombOrder:
                    oldValue = m_iRoleInfo.TombOrderCoin;
                    m_iRoleInfo.TombOrderCoin = msg.coinNum;
                    break;
                case E_CoinType.Ecoin_GoldBean:
                    // The gold bean balance is updated here, but no field for it is captured or
                    // compared in HandleRoleCoinInfoInit. It only changes through this per-coin
                    // update.
                    oldValue = m_iRoleInfo.GoldBean;
                    m_iRoleInfo.GoldBean = msg.coinNum;
                    break;
                default:
                    break;
                
            }
            //经验不飘处理
            if (changeType != E_CoinType.Energy)
            {
                //通知显示飘窗tip

                if (!msg.notShowCoin && !LogicNewUnionWar.IsInNewUnionWarBattle)//不显示 不弹窗（受击中货币不弹出飘窗）
                {
                    // Everything in this block is skipped when the coin type is Energy, so energy
                    // changes never produce a notice or a union war event.
                    ItemBaseData itemData = null;
                    // The coin type is mapped to an item id so that the item table supplies the
                    // display name and quality. If the lookup fails, TryGetValue leaves itemData
                    // null and no notice is shown.
                    int currencyId = CTools.GetCurrencyId((E_CoinType)msg.coinType);
                    AData<ItemBaseData>.Dict.TryGetValue(currencyId, out itemData);
                    if (itemData != null)//获得道具
                    {
                        // A notice appears only on an increase. Spending or an unchanged amount
                        // shows nothing.
                        if (msg.coinNum > oldValue)
                        {
                            // Worked example: an old value of 100 and a new value of 150 give a
                            // change of 50. That 50 is inserted into the text for string id
                            // 90090229 together with the quality-formatted item name.
                            int d_changeNum = msg.coinNum - oldValue;
                            if (!string.IsNullOrEmpty(itemData.name))//暂时仅针对带名称的货币使用飘窗提示（如技能星魂币不会有名称就不会有飘窗）
                            {
                                // The name is coloured or formatted by item quality before
                                // display. An empty result also suppresses the notice.
                                string itemName = TxtData.GetItemNameFormatedByQuality(itemData.quality, itemData.name);
                                if (!string.IsNullOrEmpty(itemName))
                                {
                                    ShowNotice(string.Format(CTools.GetTextByStrID(90090229),
                                  itemName, d_changeNum), 0, true, false);
                                }
                            }
                        }
                    }
                }
                //战争货币弹出tip
                if (msg.coinType == 37 || msg.coinType == 35 || msg.coinType == 38)//战盟内部货币飘窗
                {
                    if (msg.coinNum > oldValue)
                    {
                        // Only the gain is passed on. For example, going from 20 to 35 reports 15,
                        // and a decrease raises nothing.
                        int d_changeNum = msg.coinNum - oldValue;
                        if (EventCoinNumChangedInNewUnionWar != null)
                        {
                            EventCoinNumChangedInNewUnionWar((E_CoinType)msg.coinType, d_changeNum);
                        }
                    }
                }
            }
             
                
            //逻辑事件接口
            if (EventCoinNumChanged != null)
            {
                // This event fires for every coin type, including unhandled ones, where oldValue
                // is still 0 and nothing was stored.
                EventCoinNumChanged((E_CoinType)msg.coinType, oldValue, msg.coinNum);
                if (changeType == E_CoinType.NoBindGold)
                {
                    // After a non-bound gold change, a Gold event is raised with the current gold
                    // as both old and new value. Gold listeners are therefore notified to refresh
                    // even though the gold balance itself did not change.
                    EventCoinNumChanged(E_CoinType.Gold, m_iRoleInfo.Gold, m_iRoleInfo.Gold);
                }
               
            }
            // For coin type code 1 the skill red point is re-evaluated, but only when the amount
            // went up. Decreases and equal values are ignored.
            if (msg.coinType == 1)//技能
            {
                //技能点增加时判断红点
                if (oldValue < msg.coinNum )
                {
                    if (LogicRedPoint.EventSkillRedPoint != null)
                    {
                        LogicRedPoint.EventSkillRedPoint();
                    }
                }
            }

        }
        //处理gs信息更新
        private void HandleGSUpdate(SSendCombatPowerInfoUpdate148 msg)
        {
            // A null list is ignored, and null entries inside it are skipped. Each remaining entry
            // is applied in message order.
            if (msg.combatPowerInfo != null)
            {
                for (int i = 0; i < msg.combatPowerInfo.Count; i++)
                {
                    CombatPowerInfo info = msg.combatPowerInfo[i];
                    if (info != null)
                    {
                        //总gs信息单独处理
                        if (info.combatPowerType == 0)
                        {
                            // Type 0 is the total combat power. Its rank and transcend numbers are
                            // stored first, then the value is refreshed with a flag saying whether
                            // the gain window may be shown. Every other type is stored per
                            // category.
                            m_iRoleInfo.SetRoleGsInfo(info.rankNum, info.transcendNum);
                            m_iRoleInfo.RefreshGsValue(info.combatPowerValue, IsShowGsWindow());
                        }
                        else
                        {
                            m_iRoleInfo.SetRoleFightByType(info);
                        }
                       
                    }
                }
            }
        }
        //处理风水气场等级经验更新
        private void HandleSUpdateFengShuiLevelExpMsg(SUpdateFengShuiLevelExpMsg1384 msg)
        {
            // The experience and level are applied together in one call, and only once role info
            // exists. Without role info the message is dropped.
            if (m_iRoleInfo != null)
            {
                m_iRoleInfo.RefreshFengShuiExpAndLevel(msg.exp,msg.level);
            }
        }
        /// <summary>
        /// The combat power window is suppressed while either the honor logic or the pet logic has
        /// its own fight-up display flagged. Otherwise the method returns true.
        /// </summary>
        private bool IsShowGsWindow()
        {
            if (HonorLogic.BShowFightUpLevel ||  PetLogic.BShowFightUpLevel)
            {
                return false;
            }

            return true;
        }
    #endregion

    #region 技能相关
        //处理更新主角技能装备的武魂
        private void HandleUseArmResult(SSkillUseArmResultMsg379 msg)
        {
        }

        /// <summary>
        /// The slot is found by scanning slot groups for the first matching skill id, then
        /// positions for the first matching slot id. Both the config id and a freshly built
        /// CArmItemInfo are replaced, and the method returns at the first hit. If no skill or slot
        /// matches, nothing changes.
        /// </summary>
        private void RefreshSingleArmInfo(int skillId,int slotPositionId, int armId)
        {
            for (int i = 0; i < m_iRoleInfo.SkillInfo.AllArmInfo.ltArmSlotInfo.Count; ++i)
            {
                if(m_iRoleInfo.SkillInfo.AllArmInfo.ltArmSlotInfo[i].skillId == skillId)
                {
                    for (int j = 0; j < m_iRoleInfo.SkillInfo.AllArmInfo.ltArmSlotInfo[i].ltSlotPositionInfo.Count; ++j)
                    {
                        if(m_iRoleInfo.SkillInfo.AllArmInfo.ltArmSlotInfo[i].ltSlotPositionInfo[j].slotPositionId == slotPositionId)
                        {
                            m_iRoleInfo.SkillInfo.AllArmInfo.ltArmSlotInfo[i].ltSlotPositionInfo[j].itemConfigId = armId;
                            m_iRoleInfo.SkillInfo.AllArmInfo.ltArmSlotInfo[i].ltSlotPositionInfo[j].armItemInfo = new CArmItemInfo(armId);
                            return;
                        }
                    }
                }
            }
        }

        private void HandleSkillBagInfoMsg(SSkillBagInfoMsg1803 msg)
        {
            // The bag update is ignored unless the skill arm function has main function info and
            // is currently open for the player.
            if (LogicUi.GetMainFuncinfo(E_UIForType.UI_SKILLARM) == null)
            {
                return;
            }
            if (!IsOpenFunction(E_UIForType.UI_SKILLARM))
            {
                return;
            }

            if (msg.armBags != null)
            {
                // The bag list from the message replaces the stored one. SetUpArmItemListInfo must
                // run next so that ltArmItemInfo reflects the new bags before listeners receive
                // it.
                m_iRoleInfo.SkillInfo.AllArmInfo.ltArmBags = msg.armBags;
                m_iRoleInfo.SkillInfo.AllArmInfo.SetUpArmItemListInfo();

                if (EventArmBagInfoUpdate != null)
                {
                    EventArmBagInfoUpdate(m_iRoleInfo.SkillInfo.AllArmInfo.ltArmItemInfo);
                }

                // Red point state is recalculated after the bag refresh, and only then is the red
                // point event raised, so listeners read the updated state.
                m_iRoleInfo.RefreshSkillRedPoint();
                if (EventArmRedPointUpdate != null)
                {
                    EventArmRedPointUpdate();
                }

            }
        }

        private void HandleSkillArmSlotInfoMsg(SSkillArmSlotInfoMsg1802 msg)
        {
            // The same function gate as the bag handler applies here. Slot info is ignored until
            // the skill arm function exists and is open.
            if (LogicUi.GetMainFuncinfo(E_UIForType.UI_SKILLARM) == null)
            {
                return;
            }
            if (!IsOpenFunction(E_UIForType.UI_SKILLARM))
            {
                return;
            }

            if (m_iRoleInfo != null && m_iRoleInfo.SkillInfo != null)
            {
                // A new CArmInfo is built from the message and replaces the previous one
                // wholesale. Its slot list is then pushed into the skill info before the red point
                // check.
                m_iRoleInfo.SkillInfo.AllArmInfo = new CArmInfo(msg);
                m_iRoleInfo.SkillInfo.SetUpAllArmInfo(m_iRoleInfo.SkillInfo.AllArmInfo.ltArmSlotInfo);
                m_iRoleInfo.CheckSkillArmRedPointState();        
            }
        }

        private void HandelAddSlotPositionItemIdResultMsg(SRequestAddSlotPositionItemIdResultMsg1791 msg)
        {
            // A failed result changes nothing and raises no events.
            if (msg.result)
            {
                // The order matters here. The bags are replaced, the single slot is patched, the
                // skill info is rebuilt from the slot list, and the item list is rebuilt from the
                // new bags. Only after all four steps are the listeners told.
                m_iRoleInfo.SkillInfo.AllArmInfo.ltArmBags = msg.armBags;
                RefreshSingleArmInfo(msg.skillId, msg.slotPositionId, msg.armId);
                m_iRoleInfo.SkillInfo.SetUpAllArmInfo(m_iRoleInfo.SkillInfo.AllArmInfo.ltArmSlotInfo);
                m_iRoleInfo.SkillInfo.AllArmInfo.SetUpArmItemListInfo();

                if (EventArmInfoUpdate != null)
                {
                    EventArmInfoUpdate();
                }
                if (EventArmChangeOrInlayUpdate != null)
                {
                    // The slot position id is passed so listeners can tell which slot was changed
                    // or inlaid.
                    EventArmChangeOrInlayUpdate(msg.slotPositionId);
                }
                if (EventArmBagInfoUpdate != null)
                {
                    EventArmBagInfoUpdate(m_iRoleInfo.SkillInfo.AllArmInfo.ltArmItemInfo);
                }

                m_iRoleInfo.CheckSkillArmRedPointState();
                if (EventArmRedPointUpdate != null)
                {
                    EventArmRedPointUpdate();
                }
            }
        }

        private void HandleUpLevelArmResultMsg(SRequestUpLevelArmResultMsg1793 msg)
        {
            if (msg.result)
            {
                // An upgrade does not touch the bags. Only the upgraded slot is patched, and then
                // the skill info and item list are rebuilt.
                RefreshSingleArmInfo(msg.skillId, msg.slotPositionId, msg.armId);
                m_iRoleInfo.SkillInfo.SetUpAllArmInfo(m_iRoleInfo.SkillInfo.AllArmInfo.ltArmSlotInfo);
                m_iRoleInfo.SkillInfo.AllArmInfo.SetUpArmItemListInfo();

                if (EventArmInfoUpdate != null)
                {
                    EventArmInfoUpdate();
                }
                if (EventArmLevelUp != null)
                {
                    // EventArmLevelUp receives the slot position whose arm was upgraded.
                    EventArmLevelUp(msg.slotPositionId);
                }

                m_iRoleInfo.CheckSkillArmRedPointState();
                if (EventArmRedPointUpdate != null)
                {
                    EventArmRedPointUpdate();
                }
            }
        }

        private void HandleFuseArmResultMsg(SRequestFuseArmResultMsg1795 msg)
        {
            // The fuse success event is raised before the new arms are added or the star trays are
            // replaced, so its listeners see the state from before the fuse.
            if (msg.result)
            {
               
                if (EventArmFuseSuccess != null)
                {
                    EventArmFuseSuccess();
                }
                
                if (msg.armIds != null)
                {
                    for (int i = 0; i < msg.armIds.Count; ++i)
                    {
                        // Each returned arm id is appended to the existing bag list rather than
                        // replacing it. lastAddArmInfo is overwritten on every pass, so it ends up
                        // describing the last id in msg.armIds.
                        m_iRoleInfo.SkillInfo.AllArmInfo.ltArmBags.Add(msg.armIds[i]);   
                        m_iRoleInfo.SkillInfo.AllArmInfo.lastAddArmInfo = new CArmItemInfo(msg.armIds[i]);
                    }
           
                    // The item list is rebuilt once after all ids have been appended, not per id.
                    m_iRoleInfo.SkillInfo.AllArmInfo.SetUpArmItemListInfo();   
                    //发布更新背包的消息
                    if (EventArmBagInfoUpdate != null)
                    {
                        EventArmBagInfoUpdate(m_iRoleInfo.SkillInfo.AllArmInfo.ltArmItemInfo);
                    }

                }

                if (msg.stars != null)
                {
                    // Every star entry in the message is wrapped in a new CStarTrayInfo, and the
                    // resulting list replaces the stored star tray list as a whole.
                    List<CStarTrayInfo> ltStarTrayInfo = new List<CStarTrayInfo>();
                    for (int i = 0; i < msg.stars.Count; ++i)
                    {      
                        CStarTrayInfo starTrayInfo = new CStarTrayInfo(msg.stars[i]);
                        ltStarTrayInfo.Add(starTrayInfo);

                    }

                    m_iRoleInfo.SkillInfo.AllArmInfo.ltStarTrayInfo = ltStarTrayInfo;
                    if (EventStarTrayInfoUpdate != null)
                    {
                        EventStarTrayInfoUpdate(m_iRoleInfo.SkillInfo.AllArmInfo.ltStarTrayInfo);
                    }

                    // Clearing the local has no effect on the stored list, which keeps the
                    // reference assigned above.
                    ltStarTrayInfo = null;     
                }
                m_iRoleInfo.CheckSkillArmRedPointState();
                if (EventArmRedPointUpdate != null)
                {
                    EventArmRedPointUpdate();
                }
           
            }
        }

        private void HandleLightUpByTypeResultMsg(SRequestLightUpByTypeResultMsg1797 msg)
        {
            if (msg.result)
            {
                // The light-up time and today's count are stored before the tray list is rebuilt
                // from msg.infos.
                m_iRoleInfo.SkillInfo.AllArmInfo.lastLightUpTime = msg.lastLightUpTime;
                m_iRoleInfo.SkillInfo.AllArmInfo.todayLightUpNum = msg.todayLightUpNum;
                List<CStarTrayInfo> ltStarTrayInfo = new List<CStarTrayInfo>();
                for (int i = 0; i < msg.infos.Count; ++i)
                {
                    CStarTrayInfo starTrayInfo = new CStarTrayInfo(msg.infos[i]);
                    ltStarTrayInfo.Add(starTrayInfo);
                }

                m_iRoleInfo.SkillInfo.AllArmInfo.ltStarTrayInfo = ltStarTrayInfo;
                if (EventLightStarTray != null)
                {
                    // Listeners get the light-up type and the essence list straight from the
                    // message. This happens before the delayed or immediate tray refresh below.
                    EventLightStarTray(msg.type, msg.essenceList);
                }
                // The tray refresh is deferred by a one-shot timer whose delay depends on the
                // type: 0.5 s for single normal or month card, 0.1 s for single free, and 0.12 s
                // for ten normal or ten month card. Any other type refreshes immediately in the
                // else branch.
                if (msg.type == (int)SkillArmLightStarType.SINGLE_NORMAL || msg.type == (int)SkillArmLightStarType.SINGLE_MONTH_CARD)
                {
                    TimeCallBack.BeginForNormalCallBack(this, 0.5f, PlayStarLightUpEffect, TimeCallBack.E_Style.E_Style_Once);
                }
                else if (msg.type == (int)SkillArmLightStarType.SINGLE_FREE)
                {
                    TimeCallBack.BeginForNormalCallBack(this, 0.1f, PlayStarLightUpEffect, TimeCallBack.E_Style.E_Style_Once);
                }
                else if (msg.type == (int)SkillArmLightStarType.TEN_NORMAL || msg.type == (int)SkillArmLightStarType.TEN_MONTH_CARD)
                {
                    TimeCallBack.BeginForNormalCallBack(this, 0.12f, PlayStarLightUpEffect, TimeCallBack.E_Style.E_Style_Once);
                }
                else
                {
                    if (EventStarTrayInfoUpdate != null)
                    {
                        EventStarTrayInfoUpdate(m_iRoleInfo.SkillInfo.AllArmInfo.ltStarTrayInfo);
                    }
                }
                ltStarTrayInfo = null;
            }

            // This check sits outside the result check, so the paid light-up UI is closed for
            // ten-times requests whether or not they succeeded.
            if (msg.type == (int)SkillArmLightStarType.TEN_NORMAL || msg.type == (int)SkillArmLightStarType.TEN_MONTH_CARD)
            {
                UiSkillArmStarPayLightUpLogic.Close();
            }
        
        }

        /// <summary>
        /// The timer callback ignores its target argument. It reads the stored tray list at the
        /// moment it fires, so it reflects any change made during the delay.
        /// </summary>
        private void PlayStarLightUpEffect(object target)
        {
            if (EventStarTrayInfoUpdate != null)
            {
                EventStarTrayInfoUpdate(m_iRoleInfo.SkillInfo.AllArmInfo.ltStarTrayInfo);
            } 
        }

        private void HandleEecomposeArmResultMsg(SRequestEecomposeArmResultMsg1801 msg)
        {
            if (msg.result)
            {
                // After a decompose, the server's bag list replaces the stored one wholesale and
                // the item list is rebuilt from it.
                m_iRoleInfo.SkillInfo.AllArmInfo.ltArmBags = msg.armBags;
                m_iRoleInfo.SkillInfo.AllArmInfo.SetUpArmItemListInfo();

                if (EventArmDespose != null)
                {
                    EventArmDespose();
                }
                if (EventArmBagInfoUpdate != null)
                {
                    EventArmBagInfoUpdate(m_iRoleInfo.SkillInfo.AllArmInfo.ltArmItemInfo);
                }
                m_iRoleInfo.CheckSkillArmRedPointState();
                if (EventArmRedPointUpdate != null)
                {
                    EventArmRedPointUpdate();
                }
            }
        }
        #endregion

        #region 转职相关
        private void HandleTurnJobInfo(STurnJobConditionInfoMsg1984 msg)
        {
            // A null message or an empty list returns before Clear, so the previously stored turn
            // job info is kept.
            if (msg == null || msg.apList.Count == 0)
            {
                return;
            }
            m_TurnJobInfo.Clear();
            for (int i = 0; i < msg.apList.Count; i++)
            {
                // If a key appears more than once, only its first value is kept, and later
                // duplicates are skipped.
                if (!m_TurnJobInfo.ContainsKey(msg.apList[i].key))
                {
                    m_TurnJobInfo.Add(msg.apList[i].key, msg.apList[i].value);
                }
            }
            // The change career red point is recomputed every time this info arrives, and the
            // ExchangeTurnJobInfo listeners are told afterwards.
            LogicRedPoint.ChangeRedPointState(RedPointFunctionType.ChangeCareer, LogicRoleChangeCareer.CheckChangeCareerRedPoint(), false);
            if (ExchangeTurnJobInfo != null)
            {
                ExchangeTurnJobInfo();
            }
          
        }

        private void HandleTurnJobResult(STurnJobResultMsg1899 msg)
        {
            if (msg.result)
            {
                // The new grade is stored and the prop award refresh flag is set before the world
                // role is updated. This happens even when the world self role is unavailable.
                RoleInfo.CurrTurnJobGrade = msg.jobLv;
                LogicRoleChangeCareer.m_bNeedRefreshPorpAward = true;
                //角色头顶转职称号
                if (CGameMaster.Instance.MoudlePlay != null && CGameMaster.Instance.MoudlePlay.World.Self != null)
                {
                    RoleBase roleData = null;//获取角色当前形象转职等级
                    RoletransferData transData = null;//获取角色当前称号
                    if (AData<RoleBase>.Dict.TryGetValue(RoleInfo.JobID, out roleData))
                    {
                        // The loop stops at the index equal to jobLv. This is the same as reading
                        // transferNodeRole[jobLv] when it is in range. For example, jobLv 2 uses
                        // the third entry. A jobLv at or beyond the array length leaves the world
                        // role untouched.
                        for (int i = 0; i < roleData.transferNodeRole.Length; i++)
                        {
                            if (msg.jobLv == i)//角色等级
                            {
                                CGameMaster.Instance.MoudlePlay.World.Self.TurnJobCount = msg.jobLv;//转职次数
                                CGameMaster.Instance.MoudlePlay.World.Self.CurTurnJobId = roleData.transferNodeRole[i];//形象id
                                // The title id is only replaced when the transfer data exists.
                                // Otherwise the role keeps its previous title while its count and
                                // look id are still updated.
                                if (AData<RoletransferData>.Dict.TryGetValue(roleData.transferNodeRole[i], out transData))
                                {
                                    CGameMaster.Instance.MoudlePlay.World.Self.TurnJobTittleId = transData.transferTittle;//称号id
                                }
                                break;
                            }
                        }
                    }
                }
                //转职成功
                if (RefreshRoleTurnJobGrade != null)
                {
                    RefreshRoleTurnJobGrade(true);
                }
                //广播
                if (ExchangeTurnJobGradeGetTittle != null)
                {
                    // The broadcast reads the title id from the world self role, so it carries
                    // whatever title was set above, or the previous one if no transfer data
                    // matched.
                    ExchangeTurnJobGradeGetTittle(m_iRoleInfo.RoleId, CGameMaster.Instance.MoudlePlay.World.Self.TurnJobTittleId);
                }
                // The success window is opened with the grade just stored on RoleInfo.
                LogicRoleChangeCareer.UiChangeCareerSuccessLogic.Open(RoleInfo.CurrTurnJobGrade);
            }
        }
        #endregion

        #region 技能相关 2协议改造 处理升级
        private void HandleSUpLvSkillHexResultMsg(SUpLvSkillHexResultMsg1903 msg)
        {
        }

        //处理技能挂件激活
        private void HandleHexaActive(SSkillHexagramsUseResultMsg387 msg)
        {
            // Failed activations return early, so neither the skill info nor any listener sees
            // them.
            if (!msg.result)
            {
                return;
            }
            if (m_iRoleInfo != null && m_iRoleInfo.SkillInfo != null)
            {
                m_iRoleInfo.SkillInfo.ActiveSkillHexa(msg);
            }
            if (EventSkillHxagramsActive != null)
            {
                // The event carries the skill id and hexagram id from the message. It is raised
                // even when role info or skill info is missing and no state was changed.
                EventSkillHxagramsActive(msg.skillId, msg.hexagramId);
            }
         
        }

        //处理技能挂件开启
        private void HandleOpenSkillHexa(SSkillHexagramOpenMsg382 msg)
        {
            // A failed open result leaves the skill info untouched and raises no event.
            if (!msg.result)
            {
                return;
            }
            if (m_iRoleInfo != null && m_iRoleInfo.SkillInfo!=null)
            {
                m_iRoleInfo.SkillInfo.OpenSkillHexa(msg);
            }
            if (EventSkillHxagramsOpen != null)
            {
                // As with activation, listeners are told after the skill info is updated, using
                // the skill and hexagram ids from the message.
                EventSkillHxagramsOpen(msg.skillId,msg.hexagramId);
            }
		}
		
		 //处理自动升级协议
        private void HandleUpdateOneSkillInfo(SSkillUpLevelResultMsg376 msg)
        {
            if (!msg.result) return;
            if (m_iRoleInfo != null && m_iRoleInfo.SkillInfo != null)
            {
                // The directly upgraded skill is applied with 0 as its last argument. This happens
                // before any auto-upgraded skills.
                if (msg.skilllevelUp != null)
                    m_iRoleInfo.SkillInfo.UpdateOneSkillInfo(msg.skilllevelUp.id, msg.skilllevelUp, null, 0);
                if (msg.skillAutoUp != null && msg.skillAutoUp.Count > 0)
                {
                    for (int i = 0; i < msg.skillAutoUp.Count; i++)
                    {
                        if (msg.skillAutoUp[i] != null)
                        {
                            // Each auto-upgraded skill passes its list index times 0.1 as the last
                            // argument. Entries 0, 1 and 2 therefore get 0, 0.1 and 0.2, and null
                            // entries are skipped without shifting the index.
                            m_iRoleInfo.SkillInfo.UpdateOneSkillInfo(msg.skillAutoUp[i].id, msg.skillAutoUp[i], null, i*0.1f);
                        }
                    }
                }
            }

            if(EventAkeyUpgradeSkill != null)
            {
                // The one-key upgrade event fires after all skill entries are applied. The
                // hexagram red point is refreshed last.
                EventAkeyUpgradeSkill();
            }

            m_iRoleInfo.UpdateHexaRedPoint();
        }
    #endregion
    }
}
