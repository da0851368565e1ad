/*
 * Builds the trial list shown in the window and passes the window's clicks on to the trial, team,
 * item and instance logic. GetNewPetTrialData reads the pet, mount and BingYong trial tables and
 * marks each row as passed, current or not passed, going by the player's progress for that trial
 * type. openType records how the window was opened: Open takes it from the first opening
 * parameter, and Close sets it back to 0. The click handlers only check state and forward
 * requests; the results come back through the logic objects they call.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System.Collections.Generic;
using UnityEngine;
namespace RENLABEX.Ui
{
    //新试炼
    public class UiNewTrialLogic : UiFrameViewLogic
    {
        const string constStrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BrokenArrayWindow/ui_BrokenArrayWindowNew.prefab";

        public const string constStrItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BrokenArrayWindow/BrokenArrayWindow_OtherModel.prefab";
        public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";

        /// <summary>
        /// Set only by the constructor. Most members reach the game logic through it, but the
        /// notices in OnClickTrial and the network used in EnterInstance come from
        /// CGameMaster.Instance.MoudlePlay instead.
        /// </summary>
        CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiNewTrialLogic(CMoudlePlay iMoudlePlay)
        {
            this.m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// The setter ignores 0, so only Close can reset the type to 0.
        /// </summary>
        int openType;
        public int OpenType
        {
            get { return openType; }
            set
            {
                if (value != 0)
                {
                    openType = value;
                }
            }
        }
        public override void Open()
        {
            // Reopening an open window first closes it, which also resets openType.
            if (IsShowing)
            {
                Close();
            }
            // All three resources are registered again on every Open, after any earlier instance
            // has been closed and before base.Open runs.
            AddNeedResources(constStrUiPath, TUiResourceType.EUi, false);
            AddNeedResources(constStrItemPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strItemPath, TUiResourceType.EPanel, false);

            base.Open();

            // The first opening parameter, when it is an int, sets openType directly and skips the
            // setter, so 0 is taken here too.
            if (Paras != null && Paras.Length >= 1 && Paras[0] is int)
            {
                openType = (int)Paras[0];

            }
        }

        /// <summary>
        /// 获取所有的信息
        /// </summary>
        /// <returns></returns>
        public List<NewPetOrMountsTrialInfos> GetNewPetTrialData()
        {
            // Both return paths hand back this same list, so with all three tables empty the
            // caller gets an empty list, never null. Entries come in blocks: all pet rows, then
            // mount rows, then BingYong rows, each block in the order its dictionary enumerates.
            List<NewPetOrMountsTrialInfos> TrialDatas = new List<NewPetOrMountsTrialInfos>();
            if (AData<NewPetTrialData>.Dict.Count > 0 || AData<NewMountsTrialData>.Dict.Count > 0 || AData<NewBingYongTrialData>.Dict.Count > 0)
            {
                if (AData<NewPetTrialData>.Dict.Count > 0)
                {
                    var enumerator = AData<NewPetTrialData>.Dict.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        // Null table entries are skipped and add nothing to the list.
                        if (enumerator.Current.Value != null)
                        {
                            // Looked up again for each entry; if no progress info exists for the
                            // type, this throws on the comparison below.
                            NewTrialInfo trialInfo = MoudlePlay.NewTrialLogic.GetCurrTrialTypeInfo(E_NewTrialType.PetTrial);
                            NewPetOrMountsTrialInfos infos = new NewPetOrMountsTrialInfos();
                            infos.e_newTrialType = E_NewTrialType.PetTrial;
                            infos.nTrialID = enumerator.Current.Value.iId;
                            // The row id is compared numerically with the current trial id, so
                            // exactly one branch runs. With nCurrTrialID 5, ids 1 to 4 are Pass
                            // with 3 stars, id 5 is Current with nCurrentStars, and ids 6 and
                            // above are NotPass with 0 stars.
                            if (enumerator.Current.Value.iId < trialInfo.nCurrTrialID)
                            {
                                infos.e_CurTrialState = E_CurTrialState.Pass;
                                infos.nStartCount = 3;
                                // Each block sets only the data field for its own type; the other
                                // two data fields are not assigned here.
                                infos.NewPetTrialDatas = enumerator.Current.Value;

                            }
                            else if (enumerator.Current.Value.iId == trialInfo.nCurrTrialID)
                            {
                                infos.e_CurTrialState = E_CurTrialState.Current;
                                infos.nStartCount = trialInfo.nCurrentStars;
                                infos.NewPetTrialDatas = enumerator.Current.Value;

                            }
                            else if (enumerator.Current.Value.iId > trialInfo.nCurrTrialID)
                            {
                                infos.e_CurTrialState = E_CurTrialState.NotPass;
                                infos.nStartCount = 0;
                                infos.NewPetTrialDatas = enumerator.Current.Value;

                            }
                            TrialDatas.Add(infos);

                        }
                    }

                }
                if (AData<NewMountsTrialData>.Dict.Count > 0)
                {
                    var enumerator = AData<NewMountsTrialData>.Dict.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        if (enumerator.Current.Value != null)
                        {
                            // Same rules as the pet block, using mount progress and writing
                            // NewMountsTrialDatas.
                            NewTrialInfo trialInfo = MoudlePlay.NewTrialLogic.GetCurrTrialTypeInfo(E_NewTrialType.MountsTrial);
                            NewPetOrMountsTrialInfos infos = new NewPetOrMountsTrialInfos();
                            infos.e_newTrialType = E_NewTrialType.MountsTrial;
                            infos.nTrialID = enumerator.Current.Value.iId;
                            if (enumerator.Current.Value.iId < trialInfo.nCurrTrialID)
                            {
                                infos.e_CurTrialState = E_CurTrialState.Pass;
                                infos.nStartCount = 3;
                                infos.NewMountsTrialDatas = enumerator.Current.Value;

                            }
                            else if (enumerator.Current.Value.iId == trialInfo.nCurrTrialID)
                            {
                                infos.e_CurTrialState = E_CurTrialState.Current;
                                infos.nStartCount = trialInfo.nCurrentStars;
                                infos.NewMountsTrialDatas = enumerator.Current.Value;

                            }
                            else if (enumerator.Current.Value.iId > trialInfo.nCurrTrialID)
                            {
                                infos.e_CurTrialState = E_CurTrialState.NotPass;
                                infos.nStartCount = 0;
                                infos.NewMountsTrialDatas = enumerator.Current.Value;

                            }
                            TrialDatas.Add(infos);
                        }
                    }
                }

                if (AData<NewBingYongTrialData>.Dict.Count > 0)
                {
                    var enumerator = AData<NewBingYongTrialData>.Dict.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        if (enumerator.Current.Value != null)
                        {
                            // Same rules again, using BingYong progress and writing
                            // NewBingYongTrialDatas.
                            NewTrialInfo trialInfo = MoudlePlay.NewTrialLogic.GetCurrTrialTypeInfo(E_NewTrialType.BingYongTrial);
                            NewPetOrMountsTrialInfos infos = new NewPetOrMountsTrialInfos();
                            infos.e_newTrialType = E_NewTrialType.BingYongTrial;
                            infos.nTrialID = enumerator.Current.Value.iId;
                            if (enumerator.Current.Value.iId < trialInfo.nCurrTrialID)
                            {
                                infos.e_CurTrialState = E_CurTrialState.Pass;
                                infos.nStartCount = 3;
                                infos.NewBingYongTrialDatas = enumerator.Current.Value;

                            }
                            else if (enumerator.Current.Value.iId == trialInfo.nCurrTrialID)
                            {
                                infos.e_CurTrialState = E_CurTrialState.Current;
                                infos.nStartCount = trialInfo.nCurrentStars;
                                infos.NewBingYongTrialDatas = enumerator.Current.Value;

                            }
                            else if (enumerator.Current.Value.iId > trialInfo.nCurrTrialID)
                            {
                                infos.e_CurTrialState = E_CurTrialState.NotPass;
                                infos.nStartCount = 0;
                                infos.NewBingYongTrialDatas = enumerator.Current.Value;
                            }
                            TrialDatas.Add(infos);
                        }
                    }
                }
                return TrialDatas;
            }
            return TrialDatas;
        }
        /// <summary>
        /// 增加挑战次数
        /// </summary>
        public void OnClickBuyTrialCount(int type, int num, int itemID)
        {
            // The arguments are forwarded unchanged; nothing here checks the cost or the remaining
            // count.
            MoudlePlay.NewTrialLogic.ReqBuyNormalTrialCount(type, num, itemID);
        }

        /// <summary>
        /// 开始挑战试炼
        /// </summary>
        public void OnClickStartFight(int type, int trialID, int startType = 0)
        {
            // In a team, the start request is wrapped in a callback and passed to EnterSingleCopy
            // with text id 90175730, so the request is sent only if and when that callback is
            // invoked. Outside a team it is sent at once.
            if (MoudlePlay.TeamLogic.HaveTeam)
            {
                System.Action enter = () =>
                {
                    // The lambda captures type, trialID and startType, so the values from this
                    // click are the ones sent.
                    MoudlePlay.NewTrialLogic.ReqStartNewTrial(type, trialID, startType);
                };
                MoudlePlay.TeamLogic.EnterSingleCopy(enter, 90175730);
            }
            else
            {
                MoudlePlay.NewTrialLogic.ReqStartNewTrial(type, trialID, startType);
            }
        }


        public void OnClickItem(ItemBaseData data)
        {
            // Opens the shared item tips with the table data and null as the second argument.
            MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(data, null);
        }

        /// <summary>
        /// Claims the first-clear reward when it is ready and shows a notice when it has already
        /// been taken. When the trial is not yet cleared, it shows a notice and then a box with the
        /// reward items.
        /// </summary>
        public void OnClickTrial(E_NewTrialType trialType, int trialID)
        {
            // Only the three listed statuses do anything; any other status falls to default and
            // the click is ignored.
            E_TrialRewardStaus reslut = MoudlePlay.NewTrialLogic.GetTrialFirstPassRewardStaus(trialType, trialID);
            switch (reslut)
            {
                case E_TrialRewardStaus.CanGet:
                    MoudlePlay.NewTrialLogic.ReqFirstPassReward2465(trialType, trialID);
                    break;
                case E_TrialRewardStaus.Got:
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90175455);
                    break;
                case E_TrialRewardStaus.NotOpen:
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90175454);
                    // The close button is built before it is known whether the reward box will
                    // open.
                    UiMessageBoxWithItemLogic.BtnDesc closeBtn = new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90100343));
                    ItemNeed[] items = null;
                    // Each trial type uses its own text id and formats the trial's name into it.
                    // If the lookup fails, tips stays empty and items stays null, so no box opens.
                    string tips = "";
                    #region 获取
                    if (trialType == E_NewTrialType.MountsTrial)
                    {
                        NewMountsTrialData mountsdata = null;
                        if (AData<NewMountsTrialData>.Dict.TryGetValue(trialID, out mountsdata))
                        {
                            items = mountsdata.RewardItemNeed;
                            // The name is stored as a text id, so it is turned into text first and
                            // then passed as the argument of the message text.
                            tips = CTools.GetTextByStrID(90175468, CTools.GetTextByStrID(mountsdata.name));
                        }
                    }
                    else if (trialType == E_NewTrialType.PetTrial)
                    {
                        NewPetTrialData petData = null;
                        if (AData<NewPetTrialData>.Dict.TryGetValue(trialID, out petData))
                        {
                            items = petData.RewardItemNeed;
                            tips = CTools.GetTextByStrID(90175469, CTools.GetTextByStrID(petData.name));
                        }
                    }
                    else if (trialType == E_NewTrialType.BingYongTrial)
                    {
                        NewBingYongTrialData trialData = null;
                        if (AData<NewBingYongTrialData>.Dict.TryGetValue(trialID, out trialData))
                        {
                            items = trialData.RewardItemNeed;
                            tips = CTools.GetTextByStrID(90175766, CTools.GetTextByStrID(trialData.name));
                        }
                    }
                    else
                    {
                        items = null;
                    }
                    #endregion
                    // The reward box opens only when the trial id exists in the table for its
                    // type.
                    if (items != null)
                    {
                        // The box opens at the pop-up window level with the fixed title 90200328,
                        // the type-specific tip and the reward items.
                        MoudlePlay.MessageBoxWithItemLogic.OpenWithContentAndBtn(CTools.GetTextByStrID(90200328), "", tips, items, closeBtn, null, BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI, -1f, true);
                    }
                    break;
                default:
                    break;
            }
        }

        #region 快捷组队
        /// <summary>
        /// In a team, only the leader saves the match target, and the team list opens in mode 3.
        /// Without a team, the target is always saved and the list opens in mode 1.
        /// </summary>
        public void ClickToTeamMatch(TrialData TemplateData)
        {
            if (TemplateData != null)
            {
                // The match target is taken from the trial template before the team checks, so
                // both branches use the same target.
                TeamMatchingData matchingData = TeamMatchingData.GetTargetByTrialData(TemplateData);

                if (SelfInTeam())
                {
                    if (SelfIsLeader())
                        m_iMoudlePlay.TeamLogic.SavaTargetData(matchingData);

                    // A member who is not the leader opens the team list without saving anything.
                    m_iMoudlePlay.OpenUiForType(E_UIForType.UI_TeamList, 0, 3, "");

                }

                else
                {
                    m_iMoudlePlay.TeamLogic.SavaTargetData(matchingData);
                    m_iMoudlePlay.OpenUiForType(E_UIForType.UI_TeamList, 0, 1, "");
                }
            }
        }

        public bool SelfInTeam()
        {

            // A missing play module or team logic gives false instead of throwing, and the same
            // holds for SelfIsLeader.
            return m_iMoudlePlay != null && m_iMoudlePlay.TeamLogic != null && m_iMoudlePlay.TeamLogic.InTeam();
        }
        public bool SelfIsLeader()
        {
            return m_iMoudlePlay != null && m_iMoudlePlay.TeamLogic != null && m_iMoudlePlay.TeamLogic.SelfIsLeader();
        }


        /// <summary>
        /// Checked in order: already in an instance, already in a trial, then mirroring. The first
        /// match shows its notice and nothing is sent.
        /// </summary>
        public void StartMatch(TrialData data)
        {

            // Each check returns early after its notice, so only the first failing condition is
            // reported.
            if (m_iMoudlePlay.InstanceLogic.InstanceStateType != E_InstanceStateType.None)
            {
                m_iMoudlePlay.ShowNotice(90098340);
                return;
            }
            if (m_iMoudlePlay.TrialLogic.IsTrialing())
            {
                m_iMoudlePlay.ShowNotice(90100552);
                return;
            }

            if (m_iMoudlePlay.World.IsInMirroring())
            {
                m_iMoudlePlay.ShowNotice(90094669);
                return;
            }
            else
            {
                // Only when all three checks pass is the enter request sent.
                EnterInstance(data);
                return;
            }
        }
        /// <summary>
        /// Only the trial type is sent; a null data sends nothing.
        /// </summary>
        public void EnterInstance(TrialData data)
        {
            if (data != null)
            {
                // A new message is built on each call; the connection is taken from
                // CGameMaster.Instance.MoudlePlay, not from m_iMoudlePlay.
                message.CEnterTrialMsg1154 msg = new message.CEnterTrialMsg1154();
                msg.type = data.type;
                RENLABEX.Net.ATPackage.Instance.SendToServer(msg, RENLABEX.Game.CGameMaster.Instance.MoudlePlay.Master.NetGame, null);
            }
        }
        #endregion

        public override void Close()
        {
            // Written straight to the field because the OpenType setter ignores 0, and reset
            // before base.Close runs.
            openType = 0;
            base.Close();
        }
    }
}
