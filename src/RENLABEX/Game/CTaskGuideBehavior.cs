/*
 * Leads the player toward the next step of the current task, then hands off to a follow-up
 * behavior. On entry, DoTask reads the task status. Tasks that can be accepted or submitted send
 * the player to an NPC or open a screen. Tasks in progress may open item tips, path to a point or
 * open a guide screen. On arrival, the NPC callback opens the NPC service, and the point callback
 * picks a behavior from the success target. A path that ends without arriving is retried once the
 * player can move. While a skill runs, pathing waits for a skill break-up callback.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Game.Manager;

namespace RENLABEX.Game
{
    public class CTaskGuideBehavior : CTaskDoBehavior
    {
        public enum E_FindPathType
        {
            None,	//没有导航
            AcceptOrSubmit,	//接收或提交的导航
            ToAim,	//去目标点的导航
        }

        //因为要考虑随时打断导航跑,所以提出来成成员变量
        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// One parameter object per path kind is reused for every request. The end callbacks
        /// compare the reported parameter with it by reference to ignore paths started by anything
        /// else.
        /// </summary>
        private CNpcFindPath m_aFindNpcPara = new CNpcFindPath(0);
        private CSPFindPath m_aSPPara = new CSPFindPath();
        /// <summary>
        /// Task handed to the NPC service once the player reaches the NPC.
        /// </summary>
        private CTaskInfo m_aWillTask;
        /// <summary>
        /// Set when a path ended without arriving while the player could not move. Update then
        /// retries DoTask as soon as movement is possible.
        /// </summary>
        private bool m_bCheckResume = false;

        public CTaskGuideBehavior()
        {
            m_aMoudlePlay = CGameMaster.Instance.MoudlePlay;
        }
        /// <summary>
        /// Pending callback registered with the skill mechanism to start pathing once the running
        /// skill is broken off. Only one is kept, so Exit can cancel it.
        /// </summary>
        private CSelfSkillMechanism.DelegateSkillFinish dl;

        //前往在npc身边
        private void FindNpc(int nNpcWorldId, int nNpcId, CTaskInfo aTaskInfo)
        {
            // Pathing does not start while a skill is in use, so the request is packed into the
            // break-up callback. If MechSkill is not a CSelfSkillMechanism, nothing happens.
            if (m_aMoudlePlay.World.Self.MechSkill.BeUsingSkill())
            {
                CSelfSkillMechanism aSkillMechanism = m_aMoudlePlay.World.Self.MechSkill as CSelfSkillMechanism;
                if (aSkillMechanism != null)
                {
                    dl = () =>
                    {
                        NpcData aTemplate;
                        if (NpcData.Dict.TryGetValue(nNpcId, out aTemplate))
                        {
                            m_aWillTask = aTaskInfo;
                            m_aFindNpcPara.DstWorldId = nNpcWorldId;
                            m_aFindNpcPara.NpcTPID = nNpcId;
                            m_aFindNpcPara.Level = E_FindPathLevel.User;
                            // The stop distance is half the NPC template size; for example, size 3
                            // gives 1.5.
                            m_aFindNpcPara.AimDistance = aTemplate.size / 2f;
                            m_aFindNpcPara.NpcGroup = aTaskInfo.GetNpcGroup();
                            m_aMoudlePlay.World.SelfController.EventFindPathEnd += OnFindNpcEnd;
                            m_aMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, m_aFindNpcPara);
                        }

                        return false;
                    };
                    aSkillMechanism.BreakUpSkillAndSeries(dl);
                    return;
                }
            }
            else
            {
                NpcData aTemplate;
                // An unknown NPC id starts no path and sets no state.
                if (NpcData.Dict.TryGetValue(nNpcId, out aTemplate))
                {
                    m_aWillTask = aTaskInfo;
                    m_aFindNpcPara.DstWorldId = nNpcWorldId;
                    m_aFindNpcPara.NpcTPID = nNpcId;
                    m_aFindNpcPara.Level = E_FindPathLevel.User;
                    m_aFindNpcPara.AimDistance = aTemplate.size / 2f;
                    m_aFindNpcPara.NpcGroup = aTaskInfo.GetNpcGroup();
                    m_aMoudlePlay.World.SelfController.EventFindPathEnd += OnFindNpcEnd;
                    m_aMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, m_aFindNpcPara);
                }
            }
        }

        private void OnFindNpcEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            // The controller event is shared, so the ends of other path requests are ignored.
            if (m_aFindNpcPara != aFindPathPara)
            {
                return;
            }

            // The handler is detached only after a match, so it stays attached until its own path
            // reports.
            m_aMoudlePlay.World.SelfController.EventFindPathEnd -= OnFindNpcEnd;

            if (bArrive)
            {
                //到正确的地方向视野内的且有接取任务的npc发起交互
                CNpcSprite aNpc = m_aMoudlePlay.World.GetNpcSpriteByModelId(m_aFindNpcPara.NpcTPID);
                if (aNpc != null)
                {
                    m_aMoudlePlay.LogicNpc.StopNpcService();
                    aNpc.Update(0f, 0);
                    m_aMoudlePlay.LogicNpc.GetNpcService(aNpc, m_aWillTask, false);

                }
                // Switching to a wait behavior exits this one, which also detaches the handlers
                // and cancels pathing. This runs even when the NPC is not found.
                CTaskAutoSystem.Instance.ChangeBehavior(new CTaskDoWaitBehavior());
            }
            else
            {
                // Not arriving leads to a retry check instead of a new behavior.
                CheckCanResume();
            }
        }

        /// <summary>
        /// Movement is blocked by any fear, chaos or can't-move count above zero, or by the listed
        /// float, get-up, stiff or small-shift states. Without a self sprite, the player counts as
        /// able to move.
        /// </summary>
        private bool CanMove()
        {
            CPlayerSelfSprite self = m_aMoudlePlay.World.Self;
            if (self != null)
            {
                if (self.Fear > 0 || self.Chaos > 0 || self.CantMove > 0
                    || self.MechStatus.CheckSecondaryStateActivated(
                        CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatUp,
                        CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatDown,
                        CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_GetUp,
                        CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Stiff,
                        CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_SmallShift))
                {
                    return false;
                }
            }
            return true;
        }

        private void CheckCanResume()
        {
            if (CanMove())
            {
                // When the player could move yet the path did not arrive, no retry is scheduled;
                // the auto-task popup is removed instead.
                PopupManager.aPopupManager.RemoveAutoTask();
            }
            else
            {
                m_bCheckResume = true;
            }
        }

        //使用引导前往领送任务(因为领送内部需要点击Npc进行交互,所以需要导航到Npct头上进行交互)
        private bool AcceptOrSubmitTask(CTaskInfo aTaskInfo)
        {
            // Returns true whenever the status is an accept or submit case, whether or not a path
            // or screen was started. It returns false for any other status or a null task.
            if (aTaskInfo != null)
            {
                if (aTaskInfo.eStatus == E_TaskStatus.CanAccept)
                {
                    if (aTaskInfo.aTaskData != null &&
                        aTaskInfo.aTaskData.triggerCondData != null)
                    {
                        // Accepting at an NPC paths to that NPC. Accepting through a screen opens
                        // it only when a target screen is configured.
                        if (aTaskInfo.aTaskData.triggerCondData.triggerTypeData.eTaskTriggerType == E_TaskTriggerType.NPC_RECEIVE)
                        {
                            FindNpc(aTaskInfo.aTaskData.triggerCondData.triggerTypeData.npcMapId, aTaskInfo.aTaskData.triggerCondData.triggerTypeData.npcId, aTaskInfo);
                        }
                        else if (aTaskInfo.aTaskData.triggerCondData.triggerTypeData.eTaskTriggerType == E_TaskTriggerType.UI_RECEIVE && aTaskInfo.aTaskData.triggerCondData.triggerTypeData.aUiGoTo != null)
                        {
                            RENLABEX.Data.GotoUI aGotoUi = aTaskInfo.aTaskData.triggerCondData.triggerTypeData.aUiGoTo;
                            GotoUI(aGotoUi);
                        }
                    }
                    return true;
                }
                else if (aTaskInfo.eStatus == E_TaskStatus.CanSubmit ||
                    (aTaskInfo.eStatus == E_TaskStatus.Handing && aTaskInfo.aTaskData.successCondData.eTarget == E_TaskTarget.DirectSubmit))
                {
                    if (aTaskInfo.aTaskData != null &&
                        aTaskInfo.aTaskData.successCondData.successType.eSuccessType == E_TaskSuccessType.NPC_RECEIVE)
                    {
                        FindNpc(aTaskInfo.aTaskData.successCondData.successType.npcMapId, aTaskInfo.aTaskData.successCondData.successType.npcId, aTaskInfo);
                    }
                    else if (aTaskInfo.aTaskData != null &&
                        aTaskInfo.aTaskData.successCondData.successType.eSuccessType == E_TaskSuccessType.UI_RECEIVE)
                    {
                        RENLABEX.Data.GotoUI aGotoUi = aTaskInfo.aTaskData.successCondData.successType.aUiGoTo;
                        GotoUI(aGotoUi);
                    }
                    return true;
                }
            }
            return false;
        }

        private void GotoUI(RENLABEX.Data.GotoUI aGotoUi, string GuideUIEnum = "")
        {
            if (aGotoUi != null)
            {
                // The wait behavior is installed before the screen opens, so this guide behavior
                // has already exited by the time the screen appears.
                CTaskAutoSystem.Instance.ChangeBehavior(new CTaskDoWaitBehavior());

                // nPara1 is read as an item id. For equipment and gem items that the current world
                // does not allow, a notice naming the first allowed world is shown and no screen
                // opens.
                if (aGotoUi.nPara1 != 0)
                {
                    ItemBaseData item;
                    if (ItemBaseData.Dict.TryGetValue(aGotoUi.nPara1, out item))
                    {
                        if (item.type == (int)ItemType.ALL_SIGLE_EQUITMENT_TYPE
                            || item.type == (int)ItemType.ALL_SINGLE_GEM_TYPE)
                        {
                            if (!item.CheckWorldCanUse(m_aMoudlePlay.World.DatWorldTemplate.iId))
                            {
                                WorldData aWorldData = null;
                                if (item.world_limited != null && item.world_limited.Length != 0)
                                {
                                    WorldData.Dict.TryGetValue(item.world_limited[0], out aWorldData);
                                }
                                m_aMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90091186), aWorldData.name));//当前地图不能使用[{0}]
                                return;
                            }
                        }
                    }
                }
                // GuideUIEnum is passed on to the screen opener; it is empty unless the caller
                // supplies one.
                m_aMoudlePlay.OpenUiForType(aGotoUi.eType, aGotoUi.nPara1, aGotoUi.nPara2, GuideUIEnum);
            }
        }

        //前往寻路任务中的目标点
        private void FindTaskAim(int nWorldId, Vector3 v3Aim)
        {
            // Same deferral as FindNpc, applied to a plain destination point.
            if (m_aMoudlePlay.World.Self.MechSkill.BeUsingSkill())
            {
                CSelfSkillMechanism aSkillMechanism = m_aMoudlePlay.World.Self.MechSkill as CSelfSkillMechanism;
                if (aSkillMechanism != null)
                {
                    dl = () => {
                        m_aSPPara.DstWorldId = nWorldId;
                        m_aSPPara.V3SP = v3Aim;
                        m_aMoudlePlay.World.SelfController.EventFindPathEnd += OnFindSPEnd;
                        m_aMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, m_aSPPara);
                        return false;
                    };
                    aSkillMechanism.BreakUpSkillAndSeries(dl);
                    return;
                }
            }
            else
            {
                m_aSPPara.DstWorldId = nWorldId;
                m_aSPPara.V3SP = v3Aim;
                m_aMoudlePlay.World.SelfController.EventFindPathEnd += OnFindSPEnd;
                m_aMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, m_aSPPara);
            }
        }

        private void OnFindSPEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            // Same reference filter as in OnFindNpcEnd.
            if (m_aSPPara != aFindPathPara)
            {
                return;
            }

            m_aMoudlePlay.World.SelfController.EventFindPathEnd -= OnFindSPEnd;

            if (bArrive)
            {
                //到达坐标,判断当前任务的状态,如果是某种特殊的杀怪,则进行杀怪类的引导
                CTaskInfo curTask = CTaskAutoSystem.Instance.GetCurrentDoTask();
                CTaskDoBehavior aBehavior = null;
                if (curTask == null)
                {
                    aBehavior = new CTaskDoWaitBehavior();
                }
                else
                {
                    switch (curTask.aTaskData.successCondData.eTarget)
                    {
                        case E_TaskTarget.KillMonster:
                            {
                                int nKillMonsterId = 0;
                                if (curTask.aTaskData.successCondData.killMonsterCheckBean != null)
                                {
                                    int[] modelIdList = curTask.aTaskData.successCondData.killMonsterCheckBean.modelIdList;
                                    if (modelIdList != null)
                                    {
                                        // Only a single listed model id names a specific monster;
                                        // for example, [1001] gives 1001 and [1001, 1002] gives 0.
                                        if (modelIdList.Length == 1)
                                        {
                                            nKillMonsterId = modelIdList[0];
                                        }
                                        else
                                        {
                                            nKillMonsterId = 0;
                                        }
                                    }
                                }

                                aBehavior = new CTaskDoKillMonsterBehavior(nKillMonsterId, curTask.aTaskData.successCondData.killMonsterCheckBean.Group);
                                break;
                            }
                        case E_TaskTarget.OperateOrgan:
                            {
                                aBehavior = new CTaskDoOrganBehavior();
                                break;
                            }
                        case E_TaskTarget.UseItemRange:
                            {
                                UseItemCheckBean aData = curTask.aTaskData.successCondData.useItemCheckBean;
                                if (aData != null)
                                {
                                    // The item's 2D position maps its y value onto the world z
                                    // axis, with a height of 0.
                                    Vector3 v3Pos = new Vector3(aData.pos.x, 0f, aData.pos.y);
                                    aBehavior = new CTaskUseItemInRangeBehavior(aData.itemId, aData.num, aData.BCheckPos, v3Pos);
                                }
                                else
                                {
                                    aBehavior = new CTaskDoWaitBehavior();
                                }
                                break;
                            }
                        case E_TaskTarget.Wait:
                            {
                                aBehavior = new CTaskDoWaitTimeButFightBehavior();
                                break;
                            }
                        default:
                            {
                                aBehavior = new CTaskDoWaitBehavior();
                                break;
                            }
                    }
                }
                // Switching exits this guide behavior and enters the chosen one.
                CTaskAutoSystem.Instance.ChangeBehavior(aBehavior);
            }
            else
            {
                CheckCanResume();
            }
        }

        //获取当前这个模块获得的引导类型
        private E_TaskGuideType GetGuideType(RENLABEX.Data.TaskTemplate aTaskTmp)
        {
            //如果有UI激活参数或者第引导界面参数,则是UI类
            if (!string.IsNullOrEmpty(aTaskTmp.successCondData.uiIndexStr)
                || !string.IsNullOrEmpty(aTaskTmp.triggerEventData.guideUIEnum))
            {
                // A screen index or guide-screen name takes priority over pathing, so a task with
                // both gets GotoUI.
                return E_TaskGuideType.GotoUI;
            }
            //是否使用了寻路, 如果使用了, 就是寻路
            if (aTaskTmp.successCondData.findPathCheckBean != null && aTaskTmp.successCondData.findPathCheckBean.bFindPath)
            {
                // Pathing needs the find-path block with bFindPath set; otherwise the task has no
                // guide.
                return E_TaskGuideType.FindPath;
            }
            return E_TaskGuideType.None;
        }

        //执行任务
        private bool DoTask()
        {
            // Running a task step turns off auto fighting first.
            m_aMoudlePlay.LogicAutoFight.FightAutoing = false;

            CTaskInfo aTaskInfo = CTaskAutoSystem.Instance.GetCurrentDoTask();

            if (aTaskInfo == null)
            {
                return false;
            }

            // While loading, a half-second wait behavior is installed. When it expires, it creates
            // a fresh guide behavior, which runs DoTask again.
            if (UILogicManager.Instance.LoadingStatus)
            {
                CWaitTimeBehavior aBehavior = new CWaitTimeBehavior(0.5f);
                CTaskAutoSystem.Instance.ChangeBehavior(aBehavior);
                return true;
            }

            if (aTaskInfo.eStatus == E_TaskStatus.CanAccept || aTaskInfo.eStatus == E_TaskStatus.CanSubmit)
            {
                return AcceptOrSubmitTask(aTaskInfo);
            }
            else if (aTaskInfo.eStatus == E_TaskStatus.Handing)                 //进行中
            {
                if (aTaskInfo.aTaskData.successCondData.eTarget == E_TaskTarget.DirectSubmit)
                {
                    //直接提交类型的, 就要进行领提交类型的引导
                    return AcceptOrSubmitTask(aTaskInfo);
                }
                //如果没有引导UI, 又缺道具, 就弹出道具来
                if (string.IsNullOrEmpty(aTaskInfo.aTaskData.triggerEventData.guideUIEnum))
                {
                    // DoOpenItemTips returns true whenever the task has a check-item list. So any
                    // such task without a guide screen switches to waiting here, with tips opened
                    // for the first item that is short, if there is one.
                    if (DoOpenItemTips(aTaskInfo.aTaskData))
                    {
                        CTaskAutoSystem.Instance.ChangeBehavior(new CTaskDoWaitBehavior());
                        return true;
                    }
                }
                switch (GetGuideType(aTaskInfo.aTaskData))
                {
                    // The nested switch has already installed a wait behavior, so the false result
                    // leaves that wait behavior active.
                    case E_TaskGuideType.None:
                        CTaskAutoSystem.Instance.ChangeBehavior(new CTaskDoWaitBehavior());
                        return false;
                    case E_TaskGuideType.FindPath:
                        if (CGameMaster.Instance.MoudlePlay.TeamLogic.HaveTeam)
                        {
                            if (CGameMaster.Instance.MoudlePlay.TeamLogic.SelfIsLeader() == false)
                            {
                                // A team member who is following does not path. The false result
                                // leaves no behavior, so the auto system builds a new guide
                                // behavior on its next Update.
                                if (CGameMaster.Instance.MoudlePlay.TeamLogic.SelfIsFollow)
                                {
                                    return false;
                                }
                            }
                        }
                        FindTaskAim(aTaskInfo.aTaskData.successCondData.findPathCheckBean.mapId, new Vector3(aTaskInfo.aTaskData.successCondData.findPathCheckBean.x, aTaskInfo.aTaskData.successCondData.findPathCheckBean.y, aTaskInfo.aTaskData.successCondData.findPathCheckBean.z));
                        return true;
                    case E_TaskGuideType.GotoUI:
                        // The name of the success condition's finish type is passed as the
                        // guide-screen name.
                        GotoUI(aTaskInfo.aTaskData.successCondData.aUiGoTo, aTaskInfo.aTaskData.successCondData.finishType.ToString());
                        CTaskAutoSystem.Instance.ChangeBehavior(new CTaskDoWaitBehavior());
                        return true;
                }
            }
            // Other statuses, and a null task, give false; without a nested switch, no behavior
            // remains active.
            return false;
        }

        protected override bool Enter()
        {
            return DoTask();
        }

        protected override void Exit()
        {
            // Cancels a deferred path request so it cannot start after this behavior has gone. It
            // then detaches both end handlers and cancels any active pathing.
            if (dl != null)
            {
                CSelfSkillMechanism aSkillMechanism = m_aMoudlePlay.World.Self.MechSkill as CSelfSkillMechanism;
                if (aSkillMechanism != null)
                {
                    aSkillMechanism.CancleBreakUpSkillAndSeries(dl);
                }
                dl = null;
            }
            m_aMoudlePlay.World.SelfController.EventFindPathEnd -= OnFindNpcEnd;
            m_aMoudlePlay.World.SelfController.EventFindPathEnd -= OnFindSPEnd;
            m_aMoudlePlay.World.SelfController.CancelFindPathControl();
        }

        /// <summary>
        /// Pause drops pathing the way Exit does but keeps dl, so a pending skill break-up callback
        /// can still fire.
        /// </summary>
        protected override void Pause()
        {
            m_aMoudlePlay.World.SelfController.EventFindPathEnd -= OnFindNpcEnd;
            m_aMoudlePlay.World.SelfController.EventFindPathEnd -= OnFindSPEnd;
            m_aMoudlePlay.World.SelfController.CancelFindPathControl();
        }

        protected override void Resume()
        {
            // Resuming re-runs the whole task dispatch rather than continuing the interrupted
            // path.
            Enter();
        }

        protected override void Update()
        {
            // This polls each frame only after a failed path; DoTask then restarts the dispatch.
            if (m_bCheckResume)
            {
                if (CanMove())
                {
                    m_bCheckResume = false;
                    DoTask();
                }
            }
        }

        bool DoOpenItemTips(TaskTemplate _taskData)
        {
            if (null == _taskData
                || null == _taskData.successCondData
                || null == _taskData.successCondData.checkItemList
                )
                return false;

            // Stops at the first listed item whose count, ignoring binding, is below the required
            // number; for example, 3 needed and 2 held.
            for (int i = 0; i < _taskData.successCondData.checkItemList.Length; ++i)
            {
                TaskSubmitConfig cIC = _taskData.successCondData.checkItemList[i];

                if (cIC.num > m_aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(cIC.itemId))
                {
                    OpenItemTipsLogic(cIC.itemId, true);
                    break;
                }
            }

            // Reached for any non-null list, even when every item is in stock.
            return true;
        }

        RENLABEX.Ui.UiItemTipsLogic m_aItemTipsLogic;

        void OpenItemTipsLogic(int itemId, bool bShowObtain = false)
        {
            // The tips logic is created on first use and reused afterwards.
            if (null == this.m_aItemTipsLogic)
            {
                this.m_aItemTipsLogic = new RENLABEX.Ui.UiItemTipsLogic(m_aMoudlePlay);
            }


            ItemBaseData item;
            ItemBaseData.Dict.TryGetValue(itemId, out item);
            this.m_aItemTipsLogic.OpenWithItemData(item, null, null, false, false, bShowObtain);
        }
    }
}
