/*
 * Gates and opens game features, and moves the client between the game server and the battle
 * server. The open checks read the same LogicUi.MainFunctionIdList: CheckUiOpenState and
 * IsOpenFunction only answer whether a feature is open, while OpenFunction also opens its UI or
 * shows a notice saying why it is locked. Several helpers build a key from a role's weight or
 * level and look it up in the WeightToLevelData table. The battle-server handlers form one chain:
 * connect and log in to the battle server, flag the module as in battle, then on leaving log back
 * in to the game server and ask to re-enter the scene. Other handlers turn server messages into
 * red-point, notice, setting and double-experience updates.
 */
using System.Collections.Generic;
using LiteCommon;
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.SDK;
using RENLABEX.Engine;
using RENLABEX.Data;
using RENLABEX.Net;
using LiteExtra;

namespace RENLABEX.Game
{
    public partial class CMoudlePlay : IMoudle
    {
        /// <summary>
        /// Maps a UI type to an analytics event name, key and optional value, then sends it through
        /// AndroidFunctionLinker. For example, UI_Shop gives "custom_active" / "check_store" / "2",
        /// so shop, black shop and union auction share one key and differ only by value (2, 1, 3).
        /// </summary>
        private void AppsFlyerOpenUi(E_UIForType eUiType)
        {
            CSDKAppsFlyerInfo aInfo = new CSDKAppsFlyerInfo();

            switch (eUiType)
            {
                case E_UIForType.UI_FirstRecharge:
                    {
                        aInfo.strEventName = "custom_recharge_check";
                        aInfo.strEventValuesKey = "check_first_recharge";
                        break;
                    }
                case E_UIForType.Ui_Activity:
                case E_UIForType.UI_OperateActivity:
                    {
                        aInfo.strEventName = "custom_recharge_check";
                        aInfo.strEventValuesKey = "check_activity";
                        break;
                    }
                case E_UIForType.UI_Pay:
                    {
                        aInfo.strEventName = "custom_recharge_check";
                        aInfo.strEventValuesKey = "check_recharge";
                        break;
                    }
                case E_UIForType.Ui_Welfare:
                    {
                        aInfo.strEventName = "custom_recharge_check";
                        aInfo.strEventValuesKey = "check_benefit";
                        break;
                    }
                case E_UIForType.UI_Chat:
                    {
                        aInfo.strEventName = "custom_social";
                        aInfo.strEventValuesKey = "open_chat";
                        break;
                    }
                case E_UIForType.Ui_Rank:
                    {
                        aInfo.strEventName = "custom_active";
                        aInfo.strEventValuesKey = "check_rank";
                        break;
                    }
                case E_UIForType.UI_Shop:
                    {
                        aInfo.strEventName = "custom_active";
                        aInfo.strEventValuesKey = "check_store";
                        aInfo.strEventValuesValue = "2";
                        break;
                    }
                case E_UIForType.UI_BlackShop:
                    {
                        aInfo.strEventName = "custom_active";
                        aInfo.strEventValuesKey = "check_store";
                        aInfo.strEventValuesValue = "1";
                        break;
                    }
                case E_UIForType.UI_UnionAuction:
                    {
                        aInfo.strEventName = "custom_active";
                        aInfo.strEventValuesKey = "check_store";
                        aInfo.strEventValuesValue = "3";
                        break;
                    }
                case E_UIForType.UI_DragonVein:
                    {
                        aInfo.strEventName = "custom_active";
                        aInfo.strEventValuesKey = "check_dragon_vein";
                        break;
                    }
                // The arena entries share "check_arena" and differ by value: 5v5 ladder is 1, camp
                // ladder 2, expedition 3 and union war 4.
                case E_UIForType.Ui_LadderTeam5v5:
                    {
                        aInfo.strEventName = "custom_active";
                        aInfo.strEventValuesKey = "check_arena";
                        aInfo.strEventValuesValue = "1";
                        break;
                    }
                case E_UIForType.Ui_LaddervCamp:
                    {
                        aInfo.strEventName = "custom_active";
                        aInfo.strEventValuesKey = "check_arena";
                        aInfo.strEventValuesValue = "2";
                        break;
                    }
                case E_UIForType.UI_UnionWar:
                    {
                        aInfo.strEventName = "custom_active";
                        aInfo.strEventValuesKey = "check_arena";
                        aInfo.strEventValuesValue = "4";
                        break;
                    }
                case E_UIForType.UI_SuperVIP:
                    {
                        aInfo.strEventName = "custom_recharge_check";
                        aInfo.strEventValuesKey = "check_vip";
                        break;
                    }
                case E_UIForType.UI_MonthCard:
                    {
                        aInfo.strEventName = "custom_recharge_check";
                        aInfo.strEventValuesKey = "check_super_pack";
                        break;
                    }
                case E_UIForType.UI_DailyCharge:
                    {
                        aInfo.strEventName = "custom_recharge_check";
                        aInfo.strEventValuesKey = "check_all_recharge";
                        break;
                    }
                case E_UIForType.UI_LuckWheel:
                    {
                        aInfo.strEventName = "custom_recharge_check";
                        aInfo.strEventValuesKey = "check_wheel";
                        break;
                    }
                case E_UIForType.UI_UnionOperationActivity:
                    {
                        aInfo.strEventName = "custom_active";
                        aInfo.strEventValuesKey = "check_clan_mission";
                        break;
                    }
                case E_UIForType.UI_NationalTreasure:
                    {
                        aInfo.strEventName = "custom_active";
                        aInfo.strEventValuesKey = "check_treasure";
                        break;
                    }
                case E_UIForType.UI_Expedition:
                    {
                        aInfo.strEventName = "custom_active";
                        aInfo.strEventValuesKey = "check_arena";
                        aInfo.strEventValuesValue = "3";
                        break;
                    }
            }
            // Events are sent only on a device build; in the Unity editor the info is built but
            // dropped.
            if (!Application.isEditor)
            {
                AndroidFunctionLinker.Instance.AppsFlyerEvent(aInfo);
            }
        }

        /// <summary>
        /// Opens the pet UI only after the server answers the pet parameter request. The callback
        /// is stored before the request goes out so that the reply cannot arrive first and be
        /// missed.
        /// </summary>
        private void OpenPetUiLogic(UiMainFrameLogic aUiMainframe)
        {
            CLogicPet.DelegateComparePetListParam pParam = () =>
            {
                // Clears the callback before opening, so a later pet parameter reply does not open
                // the UI again; plain assignment also replaces any earlier callback.
                PetLogic.EventComparePetListParam = null;
                aUiMainframe.OpenPet();
            };
            PetLogic.EventComparePetListParam = pParam;
            PetLogic.SendPetParam();
        }

        /// <summary>
        /// Returns the unlocked state of the first entry whose UI type and parameters match, where
        /// -1 means "any value". For example, CheckUiOpenState(UI_Shop, 2) skips shop entries whose
        /// go_serial.nPara1 is not 2. A missing list, no match, or a matching entry that is still
        /// locked all give false.
        /// </summary>
        public bool CheckUiOpenState(E_UIForType _uitype, int para1 = -1, int para2 = -1)
        {
            if (LogicUi == null || LogicUi.MainFunctionIdList == null)
            {
                return false;
            }
            for (int i = 0; i < LogicUi.MainFunctionIdList.Count; i++)
            {
                bool uitype = LogicUi.MainFunctionIdList[i].EMainFuncUiType == _uitype;
                bool para1Equal = true;
                bool para2Equal = true;
                // Entries with no MainFuncData or go_serial cannot be compared on parameters, so
                // they match on UI type alone.
                if (LogicUi.MainFunctionIdList[i].MainFuncData != null && LogicUi.MainFunctionIdList[i].MainFuncData.go_serial != null)
                {
                    para1Equal = para1 == -1 || (para1 == LogicUi.MainFunctionIdList[i].MainFuncData.go_serial.nPara1);
                    para2Equal = para2 == -1 || (para2 == LogicUi.MainFunctionIdList[i].MainFuncData.go_serial.nPara2);
                }
                if (uitype && para1Equal && para2Equal)
                {
                    // The first match decides the answer: a locked match ends the search, even if
                    // a later entry with the same type is unlocked.
                    if (!LogicUi.MainFunctionIdList[i].MainFuncState)
                    {
                        break;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same first-match rule as the overload above, but keyed by function id; a missing list or
        /// an unknown id gives false.
        /// </summary>
        public bool CheckUiOpenState(int functionId)
        {
            if (LogicUi == null || LogicUi.MainFunctionIdList == null)
            {
                return false;
            }
            for (int i = 0; i < LogicUi.MainFunctionIdList.Count; i++)
            {
                if (LogicUi.MainFunctionIdList[i].MainFuncId == functionId)
                {
                    if (!LogicUi.MainFunctionIdList[i].MainFuncState)
                    {
                        break;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Chains two requests: the starters list reply triggers OpenAchievement, which requests
        /// achievement info before the UI opens. The handler clears the whole event in one step, so
        /// any other subscribers are removed as well.
        /// </summary>
        public void OpenAchievementForFirstMenu(UiMainFrameLogic aUIMainFrame)
        {
            CLogicAchievement.DelegateFirstMenuAchiievmentList pStar = () =>
            {
                LogicAchievement.EventFirstAchiievmentList = null;
                OpenAchievement(aUIMainFrame);
            };
            LogicAchievement.EventFirstAchiievmentList += pStar;
            LogicAchievement.SendCStartersListMsg();
        }

        /// <summary>
        /// Opens the achievement UI once the achievement info reply arrives. If
        /// HasAchievementRedPoint reports an achievement with a red point, the frame then switches
        /// to the Ui_AchievementParam child page for that id and state.
        /// </summary>
        public void OpenAchievement(UiMainFrameLogic aUIMainFrame)
        {
            CLogicAchievement.DelegateUpdateAchievmentParam pUpdate = () =>
            {
                // Setting the event to null makes this a one-shot handler and also drops any other
                // handler added with +=.
                LogicAchievement.EventUpdateAchievmentParam = null;
                aUIMainFrame.OpenAchievement();
                int aachievementId = 0;
                int achievementState = 0;
                if (LogicAchievement.HasAchievementRedPoint(ref aachievementId, ref achievementState))
                {
                    aUIMainFrame.SetupChildPara(aachievementId, achievementState);
                    aUIMainFrame.ChangeFrame(E_UIForType.Ui_AchievementParam);
                }
            };
            LogicAchievement.EventUpdateAchievmentParam += pUpdate;
            LogicAchievement.SendFetchAchievementInfo();
        }
        /// <summary>
        /// Opens a feature by UI type. Types found in the function list go through the id overload
        /// with its lock checks. Unlisted types with a value above 1000 open directly, using up to
        /// two extra parameters (0 when not given), and succeed when OpenUiForType returns a
        /// non-null result. Any other unlisted type is logged and returns false.
        /// </summary>
        public bool OpenFunction(E_UIForType eUiType, params int[] Paras)
        {
            CMainFuncinfo aMainFuncInfo = LogicUi.GetMainFuncinfo(eUiType);
            if(aMainFuncInfo == null)
            {
                if ((int)eUiType > 1000)
                {
                    int para1 = 0;
                    int para2 = 0;
                    if (Paras.Length >= 1)
                    {
                        para1 = Paras[0];
                    }
                    if(Paras.Length >= 2)
                    {
                        para2 = Paras[1];
                    }
                    return OpenUiForType(eUiType, para1, para2) != null;
                }
                else
                {
                    BLog.E("未找到功能按钮" + eUiType);
                    return false;
                }
            }
            return OpenFunction(aMainFuncInfo.MainFuncId, Paras);
        }

        /// <summary>
        /// Returns whether a feature counts as open, optionally showing the reason as a notice. UI
        /// types numbered 1000 or more and types missing from the function list count as open. For
        /// a locked entry, a level requirement is checked when no peak level is set and a peak
        /// level requirement when no level is set; a configured open task then blocks it as well.
        /// </summary>
        public bool IsOpenFunction(E_UIForType eUiType, bool IsShowTips = false, int tempFuncId = 0)
        {
            if ((int)eUiType >= 1000)
            {
                return true;
            }
            CMainFuncinfo aMainFuncInfo = null;
            // The template system UI type can stand for several functions, so a non-zero
            // tempFuncId selects the entry by id instead of by type.
            if(eUiType == E_UIForType.UI_TEMPLATE_SYSTEM && tempFuncId != 0)
            {
                aMainFuncInfo = LogicUi.GetMainFuncinfo(tempFuncId);
            }
            else
            {
                aMainFuncInfo = LogicUi.GetMainFuncinfo(eUiType);
            }
            if (aMainFuncInfo == null)
            {
                return true;
            }
            if (aMainFuncInfo.MainFuncState)
            {
                return true;
            }
            else
            {
                if (aMainFuncInfo.MainFuncData.open_peaklevel == 0 && !RoleInfo.ComparisonLevel(aMainFuncInfo.MainFuncData.open_level))
                {
                    if(IsShowTips)
                    {
                        ShowNotice(CTools.GetTextByStrID(90091044, CTools.GetTextByStrID(90094664, aMainFuncInfo.MainFuncData.open_level)));
                    }
                    return false;
                }
                // Peak levels are passed to ComparisonLevel offset by 1000000, so a peak level of
                // 3 is checked as 1000003. When both open_level and open_peaklevel are non-zero,
                // neither level check runs here.
                if (aMainFuncInfo.MainFuncData.open_level == 0 && !RoleInfo.ComparisonLevel(aMainFuncInfo.MainFuncData.open_peaklevel + 1000000))
                {
                    if (IsShowTips)
                    {
                        ShowNotice(CTools.GetTextByStrID(90091044, CTools.GetTextByStrID(90094665, aMainFuncInfo.MainFuncData.open_peaklevel)));
                    }
                    return false;
                }
                TaskTemplate va = null;
                // Reaching this point means the entry is locked but its level test passed; an
                // open_taskid present in the task table is then taken as the reason, and the
                // result is false whether or not a tip is shown.
                AData<TaskTemplate>.Dict.TryGetValue(aMainFuncInfo.MainFuncData.open_taskid, out va);
                if (null != va)
                {
                    if (IsShowTips)
                    {
                        ShowNotice(CTools.GetTextByStrID(90091046, va.propData.namei18nTxt));
                    }                
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Opens a feature by function id, or explains why it is locked. An unknown id or an entry
        /// without MainFuncData returns false. An unlocked entry opens its go_serial target and
        /// returns true. A locked entry shows one notice and always returns false.
        /// </summary>
        public bool OpenFunction(int nId, params int[] Paras)
        {
            CMainFuncinfo aMainFuncInfo = null;
            if (LogicUi != null && LogicUi.MainFunctionIdList != null)
            {
                for (int i = 0; i < LogicUi.MainFunctionIdList.Count; i++)
                {
                    if (LogicUi.MainFunctionIdList[i] != null && LogicUi.MainFunctionIdList[i].MainFuncId == nId)
                    {
                        aMainFuncInfo = LogicUi.MainFunctionIdList[i];
                        break;
                    }
                }
            }
            if (null == aMainFuncInfo || aMainFuncInfo.MainFuncData == null)
            {
                return false;              
            }
            if (aMainFuncInfo.MainFuncState)
            {
                // An unlocked entry with no go_serial has nothing to open, so it returns false.
                if (null == aMainFuncInfo.MainFuncData.go_serial)
                {
                    return false;
                }
                int para1 = aMainFuncInfo.MainFuncData.go_serial.nPara1;
                int para2 = aMainFuncInfo.MainFuncData.go_serial.nPara2;
                // Caller parameters override the configured go_serial ones by position: one value
                // replaces only nPara1, two values replace both.
                if (Paras != null)
                {
                    if (Paras.Length >= 1)
                    {
                        para1 = Paras[0];
                    }
                    if (Paras.Length >= 2)
                    {
                        para2 = Paras[1];
                    }
                }

                E_UIForType uiType = aMainFuncInfo.MainFuncData.go_serial.eToUiType;
                // Union sub-features need membership. When the player is not in a union, para1
                // goes to the int overload of ShowNotice and nothing opens. The check is skipped
                // when no union logic is present.
                if((uiType == E_UIForType.UI_UnionOrder || uiType == E_UIForType.UI_UnionBoss || uiType == E_UIForType.UI_UnionParty ||
                    uiType == E_UIForType.UI_UnionTecnolgy || uiType == E_UIForType.UI_UnionInstance) && m_iLogicUnion != null)
                {
                    if (!m_iLogicUnion.InUnion())
                    {
                        ShowNotice(para1);
                        return false;
                    }
                }
                // The result of OpenUiForType is not checked, so this path returns true once the
                // UI has been requested.
                OpenUiForType(uiType, para1, para2);
                return true;
            }

            // The lock reason is chosen in a fixed order: level state first, then interest state,
            // then task state, and only the first failing one produces a notice.
            if(!aMainFuncInfo.MainFuncLvlState)
            {       
                string note = "";
                // Function 79000153 always shows its own fixed text instead of a level or task
                // message.
                if (aMainFuncInfo.MainFuncId == 79000153)
                {
                    note = CTools.GetTextByStrID(90095337);
                }
                else
                {
                    // When both a level and a task are required, the text is formatted with the
                    // level and the task name; if either the task or the text entry is missing,
                    // the note stays empty and an empty notice is shown.
                    if(aMainFuncInfo.MainFuncData.open_level > 0 && aMainFuncInfo.MainFuncData.open_taskid != 0)
                    {
                        TxtData data;
                        if (AData<TaskTemplate>.Dict.ContainsKey(aMainFuncInfo.MainFuncData.open_taskid) &&
                            AData<TxtData>.Dict.TryGetValue(90098139, out data))
                        {
                            note = string.Format(data.Txt, aMainFuncInfo.MainFuncData.open_level, AData<TaskTemplate>.Dict[aMainFuncInfo.MainFuncData.open_taskid].propData.namei18nTxt);
                        }
                    }
                    else if (aMainFuncInfo.MainFuncData.open_level > 0)
                    {
                        note = CTools.GetTextByStrID(90091044, CTools.GetTextByStrID(90094664, aMainFuncInfo.MainFuncData.open_level));
                    }
                    else if (aMainFuncInfo.MainFuncData.open_peaklevel > 0)
                    {
                        note = CTools.GetTextByStrID(90091044, CTools.GetTextByStrID(90094665, aMainFuncInfo.MainFuncData.open_peaklevel));
                    }
                    else
                    {
                        TxtData data;
                        if (AData<TaskTemplate>.Dict.ContainsKey(aMainFuncInfo.MainFuncData.open_taskid) &&
                            AData<TxtData>.Dict.TryGetValue(90098138, out data))
                        {
                            note = string.Format(data.Txt, AData<TaskTemplate>.Dict[aMainFuncInfo.MainFuncData.open_taskid].triggerCondData.levelCheckData.levelMin);
                        }
                    }
                }
                ShowNotice(note);
            }
            else if (!aMainFuncInfo.MainFuncInterestState)
            {
                // The interest entry is read with the indexer rather than TryGetValue, so an id
                // missing from the table is not caught by the null check below.
                InterestData pData = AData<InterestData>.Dict[aMainFuncInfo.MainFuncData.open_interest_level.interest_id];
                if (pData == null)
                {
                    return false;
                }
                if (AData<TxtData>.Dict.ContainsKey(90091045))
                {
                    ShowNotice(string.Format(AData<TxtData>.Dict[90091045].Txt, pData.name, aMainFuncInfo.MainFuncData.open_interest_level.open_level));
                }
            }
            else if (!aMainFuncInfo.MainFuncTaskState)
            {
                TaskTemplate pData = null;
                AData<TaskTemplate>.Dict.TryGetValue(aMainFuncInfo.MainFuncData.open_taskid, out pData);
                if (null != pData)
                {
                    if (AData<TxtData>.Dict.ContainsKey(90091046))
                    {
                        ShowNotice(string.Format(AData<TxtData>.Dict[90091046].Txt, pData.propData.namei18nTxt));
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Gold and silver open their exchange UIs with the requested amount; jade opens the pay UI
        /// and ignores the amount; other coin types do nothing.
        /// </summary>
        private void OpenExchangeByType(E_CoinType eType, int _GoldNum = 0)
        {
            switch (eType)
            {
                case E_CoinType.Gold:
                    OpenUiForType(E_UIForType.UI_GoldExchange, _GoldNum);
                    break;
                case E_CoinType.Silver:
                    OpenUiForType(E_UIForType.UI_SilverExchange, _GoldNum);
                    break;
                case E_CoinType.Jade:
                    OpenUiForType(E_UIForType.UI_Pay);
                    break;
            }
        }

        /// <summary>
        /// Finds the row whose weight band contains nWeight, treating the table's key order as
        /// ascending weight. A weight below the first row gives the first row's iId, one at or
        /// above the last row's weight gives the last row's iId, and an empty table gives 0.
        /// </summary>
        public int GetWeightToLevelId(int nWeight)
        {
            System.Collections.Generic.List<int> aIdList = new System.Collections.Generic.List<int>(AData<WeightToLevelData>.Dict.Keys);
            WeightToLevelData pData = new WeightToLevelData();
            if(aIdList != null && aIdList.Count > 0)
            {
                if(nWeight < AData<WeightToLevelData>.Dict[aIdList[0]].weight)
                {
                    return AData<WeightToLevelData>.Dict[aIdList[0]].iId;
                }
                else if (nWeight >= AData<WeightToLevelData>.Dict[aIdList[aIdList.Count - 1]].weight)
                {
                    return AData<WeightToLevelData>.Dict[aIdList[aIdList.Count - 1]].iId;
                }
                else
                {
                    // Each band is half-open: with rows at weights 100 and 200, a weight of 150 or
                    // 100 returns the first row, and 200 belongs to the next band.
                    for(int i = 0; i < aIdList.Count - 1; i++)
                    {
                        if(nWeight >= AData<WeightToLevelData>.Dict[aIdList[i]].weight && nWeight < AData<WeightToLevelData>.Dict[aIdList[i+1]].weight)
                        {
                            return AData<WeightToLevelData>.Dict[aIdList[i]].iId;
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Turns an item count into a standard value. Type 100 items are multiplied by the
        /// WeightToLevelData row for the role's current weight or level. Any other known item, or a
        /// type 100 item without a matching row, returns nNum unchanged; an unknown item id returns
        /// 0.
        /// </summary>
        public int GetItemStandardValue(E_WeightOrLevel eWeightToLevel, int nItemId, int nNum)
        {
            ItemBaseData pItemBase = null;

            if (AData<ItemBaseData>.Dict.TryGetValue(nItemId, out pItemBase))
            {
                if (null != pItemBase)
                {
                    if (pItemBase.type == 100)
                    {
                        int nItemStandardValue = 30000000;
                        int nType = 0;
                        int nLevelOrWeight = 0;
                        switch (eWeightToLevel)
                        {
                            case E_WeightOrLevel.Weight:
                                nLevelOrWeight = RoleInfo.nWeight;
                                int standardWeight = 250;
                                // Below weight 250 the offset is 1; from 250 it is (weight - 250)
                                // / 25 with integer division, so a weight of 300 gives 2 and key
                                // 30000002. By level, the level is the offset, so level 45 gives
                                // key 30000045.
                                if (nLevelOrWeight < standardWeight)
                                {
                                    nType = 1;
                                }
                                else
                                {
                                    nType = (nLevelOrWeight - standardWeight) / 25;
                                }
                                break;
                            case E_WeightOrLevel.Level:
                                nLevelOrWeight = RoleInfo.RoleLevel;
                                nType = nLevelOrWeight;
                                break;
                        }
                        nItemStandardValue += nType;

                        int nStandardType = 0;
                        WeightToLevelData pData = null;
                        if (AData<WeightToLevelData>.Dict.TryGetValue(nItemStandardValue, out pData))
                        {
                            if (null != pData)
                            {
                                // para2 of the item names the standard type; text that does not
                                // parse leaves it at 0, and that value is used.
                                int.TryParse(pItemBase.para2, out nStandardType);
                                return pData.GetWeightToLevelInfo((E_StandardType)nStandardType) * nNum;
                            }
                        }
                    }
                    return nNum;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same key rule as GetItemStandardValue, but for a weight or level given by the caller
        /// instead of the role's. Returns the row's value for one standard type, or 0 when no row
        /// has that key.
        /// </summary>
        public int GetStandardTypeInfo(E_WeightOrLevel eWeightToLevel, int LevelOrWeight, E_StandardType nType)
        {
            int nItemStandardValue = 30000000;
            int nLevelOrWeight = 0;
            switch (eWeightToLevel)
            {
                case E_WeightOrLevel.Weight:
                    int standardWeight = 250;
                    if (LevelOrWeight < standardWeight)
                    {
                        nLevelOrWeight = 1;
                    }
                    else
                    {
                        nLevelOrWeight = (LevelOrWeight - standardWeight) / 25;
                    }
                    break;
                case E_WeightOrLevel.Level:
                    nLevelOrWeight = LevelOrWeight;
                    break;
            }
            nItemStandardValue += nLevelOrWeight;

            WeightToLevelData pData = null;
            AData<WeightToLevelData>.Dict.TryGetValue(nItemStandardValue, out pData);
            if(null != pData)
            {                
                return pData.GetWeightToLevelInfo(nType);
            }
            return 0;
        }

        /// <summary>
        /// Looks up privilege data for the logged-in account's pid and gid, with the privilege type
        /// passed as its int value.
        /// </summary>
        public ChannelPrivilegesData GetChannelPrivilegesData(ChannelPrivilegesType type)
        {
            return ChannelPrivilegesData.GetPrivilegeData(Master.Account.aLoginInfo.pid, Master.Account.aLoginInfo.gid, (int)type);
        }

        /// <summary>
        /// Returns the whole WeightToLevelData row for a caller-given weight or level using the
        /// same key rule, for example weight 240 gives key 30000001; null when no row has that key.
        /// </summary>
        public WeightToLevelData GetWeightToLevelData(E_WeightOrLevel eWeightToLevel, int LevelOrWeight)
        {
            int nItemStandardValue = 30000000;
            int nLevelOrWeight = 0;
            switch (eWeightToLevel)
            {
                case E_WeightOrLevel.Weight:
                    int standardWeight = 250;
                    if (LevelOrWeight < standardWeight)
                    {
                        nLevelOrWeight = 1;
                    }
                    else
                    {
                        nLevelOrWeight = (LevelOrWeight - standardWeight) / 25;
                    }
                    break;
                case E_WeightOrLevel.Level:
                    nLevelOrWeight = LevelOrWeight;
                    break;
            }
            nItemStandardValue += nLevelOrWeight;

            WeightToLevelData pData = null;
            AData<WeightToLevelData>.Dict.TryGetValue(nItemStandardValue, out pData);

            return pData;
        }

        /// <summary>
        /// Starts the battle-server connection with a retry counter of 0 and a limit of 5.
        /// </summary>
        public void ConnetToBattleServer(message.SSwitchToBattleServerMsg616 msg)
        {
            ConnectToBattleServer(msg,0,5);
        }

        /// <summary>
        /// Each attempt creates a new Client. A failure retries with nCount + 1, and a failure when
        /// nCount has reached nMaxCount logs the player out of the game. With 0 and 5 that allows
        /// up to six attempts.
        /// </summary>
        private void ConnectToBattleServer(message.SSwitchToBattleServerMsg616 msg, int nCount, int nMaxCount)
        {
            Client aBattleClient = new Client();
            aBattleClient.ToConnect(msg.serverIp, msg.serverPort, (bResult) =>
                {
                    if(!bResult)
                    {
                        if(nCount >= nMaxCount)
                        {
                            m_aGameMaster.LoginOutInGame();
                        }
                        else
                        {
                            BLog.E("连接战场服务器失败!");
                            ConnectToBattleServer(msg, nCount + 1, nMaxCount);
                        }            
                    }
                    else
                    {
                        // On connection, the battle-server login carries the role id and the token
                        // from the switch message; the connection is handed to the game master
                        // right after the send, before any login result arrives.
                        var sMsg = new message.CBattleServerLogin502();
                        sMsg.roleId = RoleInfo.RoleId;
                        sMsg.strparams = msg.token;
                        ATPackage.Instance.SendToServer(sMsg, aBattleClient);

                        m_aGameMaster.EnterBattleServer(aBattleClient);
                    }

                });
        }

        /// <summary>
        /// Handles the battle-server login reply. Failure closes every UI logic and returns to the
        /// login module. Success stores the new loginKey, marks the module as in battle, resets
        /// mount state, notifies EventBattleServer listeners, drops battle-related notices, stops
        /// following a captain and clears team info, releases resources and finally reports the
        /// client mode change.
        /// </summary>
        private void HandleBattleServerLoginResult(message.SBattleServerLogin503 msg)
        {
            if(!msg.succ)
            {
                UILogicManager.Instance.CloseAllLogic();
                m_aGameMaster.GoToLoginMoudle();
            }
            else
            {
                Master.loginKey = msg.loginKey;
                _bInBattleServer = true;
                if (LogicMount != null)
                {
                    LogicMount.ToGameServerReSet();
                }
                if (EventBattleServer != null)
                {
                    EventBattleServer(_bInBattleServer);
                }
                UiMainNoticeLogic.RemoveNoticeByBattleServer();
                if (TeamLogic != null)
                {
                    TeamLogic.CancelFollowCaptain(false);
                    TeamLogic.ClearMyTeamInfo();
                }
                ResourceManager.Instance.DepthRelease();
                // 切换模式
                Master.LogicSetting.SendClientModeChange();
            }
        }

        /// <summary>
        /// Starts leaving the battle server: leaves the ladder, clears the team, cancels matching
        /// and closes the relive panel if it is showing. ExitBattleServer receives
        /// OnConnectedToGameServer as its callback, and OnEventBattleServer(false) runs right away,
        /// before that callback.
        /// </summary>
        private void HandleLeaveBattleServer(message.SBattleServerLeaveMsg504 msg)
        {
            LogicLadder.QuitLadder();
            m_iLogicTeam.ClearMyTeamInfo();
            m_iLogicInstance.HandleBCancelMatch();
            if (null != FightLogic && null != FightLogic.ReliveLogic && FightLogic.ReliveLogic.IsShowing)
            {
                FightLogic.ReliveLogic.Close();
            }
            m_aGameMaster.ExitBattleServer(OnConnectedToGameServer);
            OnEventBattleServer(false);
        }

        /// <summary>
        /// Runs once the game-server connection is back: clears the battle flag, notifies listeners
        /// and resets mount state. It then asks to log in again with the stored user name and
        /// password. The request is sent only when a user name is stored and RoleInfo exists. UI
        /// preloading is skipped when memory is low.
        /// </summary>
        private void OnConnectedToGameServer()
        {
            _bInBattleServer = false;
            if (EventBattleServer != null)
            {
                EventBattleServer(_bInBattleServer);
            }
            if (LogicMount != null)
            {
                LogicMount.ToGameServerReSet();
            }
            UiMainNoticeLogic.RemoveNoticeByBattleServer();
            message.CLoginAfterLeaveBattleMsg507 msg = new message.CLoginAfterLeaveBattleMsg507();
            string userName = Master.DataCommon.Get("userName") as string;
            string password = Master.DataCommon.Get("passWord") as string;
            if (!string.IsNullOrEmpty(userName) && RoleInfo != null)
            {
                msg.usr = userName;
                msg.pwd = password;
                msg.roleId = RoleInfo.RoleId;
                ATPackage.Instance.SendToServer(msg, m_aGameMaster.NetGame);
            }
            if (!RENLABEX.Engine.ResourceManager.Instance.IsLowMemory)
            {
                AheadLoadManager.GetInstance().PreloadUiSource(120000, E_PreloadLevel.PreLoadAndReload);
            }
        }

        /// <summary>
        /// A successful re-login requests scene entry with isBattleLeave set, stores the new
        /// loginKey and reports the client mode; a failed one closes all UI logic and returns to
        /// the login module.
        /// </summary>
        private void HandleLoginGameServerResult(message.SLoginAfterLeaveBattleResult508 msg)
        {
            if (msg.succ)
            {
                var rMsg = new message.CRequestEnterSceneMsg14();
                rMsg.roleId = m_iRoleInfo.RoleId;
                rMsg.isBattleLeave = true;
                ATPackage.Instance.SendToServer(rMsg, m_aGameMaster.NetGame);

                Master.loginKey = msg.loginKey;

                m_aGameMaster.LogicSetting.SendClientModeChange();
            }
            else
            {
                UILogicManager.Instance.CloseAllLogic();
                m_aGameMaster.GoToLoginMoudle();
            }
        }

        /// <summary>
        /// IsFirstEnterScene is set before ChangeMap so the map change sees it; a failed
        /// scene-entry reply changes nothing.
        /// </summary>
        private void HandleMsgEnterSceneReturn(message.SResponseRoleEnterSceneMsg15 msg)
        {
            if (msg.success)
            {
                IsFirstEnterScene = true;
                ChangeMap(msg.mapId, msg.position, msg.loadingId, msg.txt);
            }
        }

        /// <summary>
        /// The server's switch message is the entry point of the battle-server chain and goes
        /// straight to the connect-and-retry path.
        /// </summary>
        private void HandleSwitchToBattleServer(message.SSwitchToBattleServerMsg616 msg)
        {
            ConnetToBattleServer(msg);
        }


        /// <summary>
        /// Forwards the accumulated property values for one system type to RoleInfo, and ignores
        /// the message when role info is missing.
        /// </summary>
        private void HandleRolePropAccumulate(message.SUpdateRolePropByTypeMsg540 msg)
        {
            if (m_iRoleInfo != null)
            {
                m_iRoleInfo.UpdatePropAccumulate(msg.sysType, msg.props);
            }
        }

        /// <summary>
        /// Requests one rank list; Key is sent as isRankData, and camp defaults to 1.
        /// </summary>
        public void SendToRequestRankListMsg(E_Rank rank, bool Key = true, int camp = 1)
        {
            var sMsg = new message.CRequestRankListMsg647();
            sMsg.typdId = (int)rank;
            sMsg.isRankData = Key;
            sMsg.camp = camp;
            ATPackage.Instance.SendToServer(sMsg, m_aGameMaster.NetGame);
        }

        /// <summary>
        /// Settings from the server are applied only when the master and its setting logic exist.
        /// </summary>
        private void HandleGameSettingState(message.SSendGameAutoStateMsg637 msg)
        {
            if (Master != null && Master.LogicSetting != null)
            {
                Master.LogicSetting.SyncSettingBySever(msg);
            }
        }

        /// <summary>
        /// Each bit from 1 to 7 of redPoint turns one red point on; bits that are clear never turn
        /// one off. For example, 0x12 (binary 10010) sets bits 1 and 4, lighting WelfarePage and
        /// Mail. Bit 3 runs IsOpenFunction on UI_Authenticate without tips instead of setting a red
        /// point.
        /// </summary>
        private void HandleInitRedPoint(message.SRedPointMsg665 msg)
        {
            if (msg.redPoint != 0)
            {
                if ((msg.redPoint >> 1 & 0x01) == 1)
                {
                    LogicRedPoint.ChangeRedPointState(RedPointFunctionType.WelfarePage, true);
                }
                if ((msg.redPoint >> 2 & 0x01) == 1)
                {
                    LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SkillTalent, true);
                }
                if ((msg.redPoint >> 3 & 0x01) == 1)
                {
                    IsOpenFunction(E_UIForType.UI_Authenticate, false);
                }
                if ((msg.redPoint >> 4 & 0x01) == 1)
                {
                    LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mail, true);
                }
                if ((msg.redPoint >> 5 & 0x01) == 1)
                {
                    LogicRedPoint.ChangeRedPointState(RedPointFunctionType.VIPAndPay, true);
                }
                if ((msg.redPoint >> 6 & 0x01) == 1)
                {
                    LogicRedPoint.ChangeRedPointState(RedPointFunctionType.OperateActivity, true);
                }
                if ((msg.redPoint >> 7 & 0x01) == 1)
                {
                    LogicRedPoint.ChangeRedPointState(RedPointFunctionType.LuckWheelIcon, true);
                }
            }
            // sendState asks for every local red point to be recomputed. Each feature's check runs
            // only when CheckUiOpenState says that feature is unlocked, while the skill and item
            // checks and the welfare state request run whenever the logic is present.
            if (msg.sendState)
            {
                RoleInfo.RefreshSkillRedPoint();
                if (CheckUiOpenState(E_UIForType.Ui_Mount))
                {
                    LogicMount.CheckMountPartItem();
                    LogicMount.CheckMountSpiritStonePartItem();
                    LogicMount.SetMountUpgrateRedPointState();
                    LogicMount.ChangeNewMountsRedPointState();
                    LogicMount.SetSpiritMountUpgrateRedPointState();
                    LogicMount.SetMountCombineRedPointState();
                }
                if (CheckUiOpenState(E_UIForType.Ui_BackWing))
                {
                    LogicBackWing.CheckBackWingRedPoint();
                }
                if (CheckUiOpenState(E_UIForType.UI_Fashion))
                {
                    LogicBackWing.CheckBackWingRedPoint();       
                }
                ItemLogic.SetRedPointState();
                if(CheckUiOpenState(E_UIForType.UI_Union))
                {
                    LogicRedPoint.ChangeApplyMemberRedPoint();
                    LogicRedPoint.CheckUnionSmallActivityRedPoint();
                    LogicRedPoint.CheckUnionInviteRedPoint();
                }
                if (LogicWelfare != null)
                {
                     LogicWelfare.SendGetWelfareStateMsg();
                }
                if (CheckUiOpenState(E_UIForType.Ui_ChangeCareer))
                {
                    LogicRoleChangeCareer.CheckChangeCareerRedPoint();
                    LogicRedPoint.ChangeRedPointState(RedPointFunctionType.ChangeCareer, LogicRoleChangeCareer.CheckChangeCareerRedPoint());
                }
                // Template function entries are the ones with c_type 6; each passes its own
                // temp_redPoint setting to the red-point check.
                if (CheckUiOpenState(E_UIForType.UI_TEMPLATE_FUNC_ENTER))
                {
                    for (int i = 0; i < LogicUi.MainFunctionIdList.Count; i++)
                    {
                        MeunButtonData funcData = LogicUi.MainFunctionIdList[i].MainFuncData;
                        if (funcData != null && funcData.c_type == 6)
                        { 
                            LogicRedPoint.CheckTempFuncRedPoint(funcData.temp_redPoint);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After a reconnect this resyncs the time, lets the world and main notices handle the
        /// reconnect, rechecks the luck wheel time, closes the appearance model panel if it is
        /// showing, and finally lets every CLogicBase react.
        /// </summary>
        public void ReconnectSuccess()
        {
            Master.SyncTime();

            World.ReconnectSuccess();

            m_uiMainNoticeLogic.RemoveNoticeSuccess();

            LogicOperateActivity.CheckLuckWheelTime();

            if(null != ModelAppraceLogic && ModelAppraceLogic.IsShowing)
            {
                ModelAppraceLogic.Close();
            }

            CLogicBase.ReconnectSuccessAll();

        }

        /// <summary>
        /// Creates the login notice UI logic the first time it is needed and reuses it afterwards.
        /// Null entries in the message are skipped, and the notice UI opens even when the list ends
        /// up empty.
        /// </summary>
        private void HandleLoginNotice(message.SSendLoginNoticeMsg678 obj)
        {
            if(m_uiLoginNotice == null)
            {
                m_uiLoginNotice = new UiLoginNoticeLogic();
            }
            List<CNoticeInfo> aNoticeInfolist = new List<CNoticeInfo>();
            if(null != obj.noticeInfo)
            {
                for (int i = 0; i < obj.noticeInfo.Count; i++)
                {
                    if (obj.noticeInfo[i] != null)
                    {
                        aNoticeInfolist.Add(new CNoticeInfo(obj.noticeInfo[i]));
                    }
                }
            }
            if (aNoticeInfolist != null)
            {
                m_uiLoginNotice.Open(aNoticeInfolist);
            }
        }

        /// <summary>
        /// The daily use count is always updated. Only a result of 0 updates the current double
        /// experience and fires RefreshUseResult with the limit and UpdateDoubleExp with (0, 0).
        /// </summary>
        void UseDoubleExpItemDownMsg(message.SUseAllDoubleExpResultMsg704 vMsg)
        {
            if(null != m_iRoleInfo)
            {
                m_iRoleInfo.DayUsedDoubleExpItem = vMsg.todayUseDoubleExpTimes;
            }
            if (vMsg.result == 0)
            {
                RoleInfo.DoubleExp = vMsg.currDoubleExp;
                if (null != RefreshUseResult)
                {
                    RefreshUseResult(vMsg.doubleExpLimit);
                }
                if(null != RoleInfo.UpdateDoubleExp)
                {
                    RoleInfo.UpdateDoubleExp(0, 0);
                }
            }
        }
    }
}
