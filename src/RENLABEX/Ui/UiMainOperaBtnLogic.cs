/*
 * Keeps the list of context action buttons shown on the main HUD and mirrors every change to the
 * view through the add, remove and remove-all events. Open subscribes to static collision events
 * of organ, car, mount, dungeon gate and instance gate sprites and to NPC, acupoint path,
 * map-change and resurgence events of the play module; Close unsubscribes the same handlers and
 * empties the list. Enter handlers build a CMainOperaBtnInfo whose parasArr holds an image value
 * in slot 0 and usually the sprite in slot 1, check duplicates with IsCanAddOperaBtn, append it
 * and raise EventAddMainOpera, while leave handlers call RemoveMainOperaBtnInfoInList.
 * OperaMainBtn carries out the action of a pressed button, and DesignerLoadFinish replays the
 * whole list into a newly loaded view.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMainOperaBtnLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Window prefab, registered in Open as the EUi resource.
        /// </summary>
        public const string const_strWnd = "Assets/Source_UI/UISource/Source_Prefab/package_ui_InteractionButtonWindow/ui_InteractionButtonWindow.prefab";
        /// <summary>
        /// Button template prefab, registered in Open as an EPanel resource next to the window.
        /// </summary>
        public const string const_strWndPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_InteractionButtonWindow/InteractionButtonWindow_ButtonModel.prefab";

        CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay => m_aMoudlePlay;
        /// <summary>
        /// SpriteId of the organ whose trigger last succeeded in OperaMainBtn, reset to 0 when any
        /// organ collision ends; AutoPick starts its timer only when a newly entered organ has this
        /// same id.
        /// </summary>
        private int SprideID;
        /// <summary>
        /// Set when an organ trigger succeeds and cleared on leaving an organ; the timer callback
        /// checks it again when it fires, so leaving in the meantime cancels the auto-pick event.
        /// </summary>
        public bool isAutoPick { get; private set; }
        /// <summary>
        /// Raised half a second after the player re-enters the organ that was just triggered, as
        /// long as isAutoPick is still true at that moment.
        /// </summary>
        public System.Action EventAutoPick;
        /// <summary>
        /// Owner key for TimeCallBack, so StopAllSelf in AutoPick cancels only the timers this
        /// instance started.
        /// </summary>
        object TimeCallbackAutoPack = new object();

        public delegate void DelegateAddMainOpera(CMainOperaBtnInfo info);
        /// <summary>
        /// Raised once for each entry added to the list, and again for every entry when
        /// DesignerLoadFinish rebuilds the view.
        /// </summary>
        public DelegateAddMainOpera EventAddMainOpera;

        public delegate void DelegateRemoveMainOpera(E_MainOperaBtnType type);
        /// <summary>
        /// Carries only the button type, not the sprite key of the entry that was removed.
        /// </summary>
        public DelegateRemoveMainOpera EventRemoveMainOpera;

        public delegate void DelegateRemoveAllMainOpera();
        /// <summary>
        /// Raised when the map changes, when boarding a car or mount clears everything, when a
        /// removal empties the list, and before DesignerLoadFinish replays the list.
        /// </summary>
        public DelegateRemoveAllMainOpera EventRemoveAllMainOpera;

        /// <summary>
        /// Entries in insertion order; Organ_Normal, Car, Digong and AcuPoint_Explore entries may
        /// repeat for different sprites, while Npc, Mount and ResurgenceItem are held to one entry
        /// each by IsCanAddOperaBtn.
        /// </summary>
        List<CMainOperaBtnInfo> m_lMainOperaBtnInfoList;
        public List<CMainOperaBtnInfo> MainOperaBtnInfoList => m_lMainOperaBtnInfoList;

        /// <summary>
        /// Gate from the most recent instance gate enter event; the Instance_Enter branch of
        /// OperaMainBtn reads it, and the popup callbacks read the field again when they are
        /// clicked.
        /// </summary>
        COrganSpriteInstanceGate m_aCollisionOrganInstanceGateSprite;

        CMainOperaBtnInfo m_aMainOperaInfo;
        /// <summary>
        /// True once a dungeon gate button has been added and false after leaving a gate;
        /// OnDungeonGateStatusChange swaps Enter for Open only while it is true.
        /// </summary>
        bool m_bIsInDigongCollision = false;
        /// <summary>
        /// Cached Recover button; reusing the same instance lets the IndexOf check in
        /// OnFindAcupointFindPathStateChanged stop it from being added twice, since
        /// IsCanAddOperaBtn does not look at the Recover type.
        /// </summary>
        CMainOperaBtnInfo aFindAcupoint;

        /// <summary>
        /// Holds the play module; subscriptions do not happen here but in Open.
        /// </summary>
        public UiMainOperaBtnLogic(CMoudlePlay moudle)
        {
            m_aMoudlePlay = moudle;
            m_lMainOperaBtnInfoList = new List<CMainOperaBtnInfo>();
        }

        public override void Open()
        {
            // Closing first unsubscribes every handler, so reopening a visible window does not
            // subscribe each handler a second time and add duplicate buttons.
            if (IsShowing)
            {
                Close();
            }
            // Both prefabs are registered before base.Open, which comes last.
            AddNeedResources(const_strWnd, TUiResourceType.EUi, false);
            AddNeedResources(const_strWndPanel, TUiResourceType.EPanel, false);
            COrganSpriteBase.EventEnterOperateCollison += OnEnterOrganCollision;
            COrganSpriteBase.EventLeaveCollison += OnLeaveOrganCollision;
            CCarSprite.EventEnterCollison += OnEnterCarCollision;
            CCarSprite.EventLeaveCollison += OnLeaveCarCollision;

            CMountSprite.EventEnterCollison += OnEnterMountCollision;
            CMountSprite.EventLeaveCollison += OnLeaveMountCollision;

            // The NPC count events feed OnShowNpcTalkBtn and RemoveNpcTalkBtn, which add the
            // single Npc button or remove it.
            if (m_aMoudlePlay != null && m_aMoudlePlay.LogicNpc != null)
            {
                m_aMoudlePlay.LogicNpc.EventServiceRangeNpcCountChange += OnShowNpcTalkBtn;
                m_aMoudlePlay.LogicNpc.EventRemoveNpcCountChange += RemoveNpcTalkBtn;
            }

            COrganSpriteDungeonGate.EventEnterDungeonGate += OnEnterDungeonGateCollision;
            COrganSpriteDungeonGate.EventLeaveDungeonGate += OnLeaveDungeonGateCollision;
            COrganSpriteDungeonGate.EventDungeonGateStatusChange += OnDungeonGateStatusChange;

            m_aMoudlePlay.FindAcupointLogic.EventFindPathStateChanged += OnFindAcupointFindPathStateChanged;

            COrganSpriteInstanceGate.EventOrganInstanceGateCollisonEnter += OnEnterOrganInstanceGateCollison;
            COrganSpriteInstanceGate.EventOrganInstanceGateCollisonLeave += OnLeaveOrganInstanceGateCollison;

            // On a map change every button is dropped at once through RemoveAllOfOperaBtn.
            if (m_aMoudlePlay != null)
            {
                m_aMoudlePlay.EventChangingMap += RemoveAllOfOperaBtn;
            }

            // This event belongs to the self sprite present at open time; Close detaches it from
            // whatever World.Self is at close time.
            if (m_aMoudlePlay != null && m_aMoudlePlay.World != null && m_aMoudlePlay.World.Self != null)
            {
                m_aMoudlePlay.World.Self.EvtResetResurgenceItemBtn += OnResetResurgenceItemBtn;
            }
            base.Open();
        }

        /// <summary>
        /// Detaches the handlers attached in Open.
        /// </summary>
        public override void Close()
        {
            COrganSpriteBase.EventEnterOperateCollison -= OnEnterOrganCollision;
            COrganSpriteBase.EventLeaveCollison -= OnLeaveOrganCollision;
            CCarSprite.EventEnterCollison -= OnEnterCarCollision;
            CCarSprite.EventLeaveCollison -= OnLeaveCarCollision;

            CMountSprite.EventEnterCollison -= OnEnterMountCollision;
            CMountSprite.EventLeaveCollison -= OnLeaveMountCollision;


            // The list is emptied without raising EventRemoveMainOpera or EventRemoveAllMainOpera
            // before base.Close runs.
            if (m_lMainOperaBtnInfoList != null)
            {
                m_lMainOperaBtnInfoList.Clear();
            }

            if (m_aMoudlePlay != null && m_aMoudlePlay.LogicNpc != null)
            {
                m_aMoudlePlay.LogicNpc.EventServiceRangeNpcCountChange -= OnShowNpcTalkBtn;
                m_aMoudlePlay.LogicNpc.EventRemoveNpcCountChange -= RemoveNpcTalkBtn;
            }

            COrganSpriteDungeonGate.EventEnterDungeonGate -= OnEnterDungeonGateCollision;
            COrganSpriteDungeonGate.EventLeaveDungeonGate -= OnLeaveDungeonGateCollision;
            COrganSpriteDungeonGate.EventDungeonGateStatusChange -= OnDungeonGateStatusChange;

            m_aMoudlePlay.FindAcupointLogic.EventFindPathStateChanged -= OnFindAcupointFindPathStateChanged;

            COrganSpriteInstanceGate.EventOrganInstanceGateCollisonEnter -= OnEnterOrganInstanceGateCollison;
            COrganSpriteInstanceGate.EventOrganInstanceGateCollisonLeave -= OnLeaveOrganInstanceGateCollison;

            if (m_aMoudlePlay != null)
            {
                m_aMoudlePlay.EventChangingMap -= RemoveAllOfOperaBtn;
            }

            if (m_aMoudlePlay != null && m_aMoudlePlay.World != null && m_aMoudlePlay.World.Self != null)
            {
                m_aMoudlePlay.World.Self.EvtResetResurgenceItemBtn -= OnResetResurgenceItemBtn;
            }
            base.Close();
        }

        /// <summary>
        /// When a user-level NPC path ends with arrival, looks up the NPC sprite by the path's
        /// NpcTPID and starts its task through LogicNpc; a path that did not arrive, another level
        /// or type, a parameter that is not a CNpcFindPath, or a missing sprite all do nothing.
        /// </summary>
        void OnFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            if (bArrive && aFindPathPara.Level == E_FindPathLevel.User && aFindPathPara.Type == E_FindPathType.Npc)
            {
                CNpcFindPath aD = aFindPathPara as CNpcFindPath; ;
                if (aD != null)
                {
                    CNpcSprite aNpc = m_aMoudlePlay.World.GetNpcSprite(aD.NpcTPID);
                    if (aNpc != null)
                    {
                        m_aMoudlePlay.LogicNpc.NpcTask(aNpc);
                    }
                }
            }
        }

        /// <summary>
        /// Places this window on the main UI level.
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        /// <summary>
        /// Runs once the view has loaded: the view is cleared first, then each non-null entry is
        /// re-added in list order, so buttons collected before the view was ready appear.
        /// </summary>
        public override void DesignerLoadFinish()
        {
            if (EventRemoveAllMainOpera != null)
            {
                EventRemoveAllMainOpera();
            }
            if (m_lMainOperaBtnInfoList != null)
            {
                for (int i = 0; i < m_lMainOperaBtnInfoList.Count; ++i)
                {
                    CMainOperaBtnInfo aInfo = m_lMainOperaBtnInfoList[i];
                    if (aInfo != null && EventAddMainOpera != null)
                    {
                        EventAddMainOpera(aInfo);
                    }
                }
            }
        }
        /// <summary>
        /// Empties the list and then clears the view in one call; used on map change and after
        /// boarding a car or mount.
        /// </summary>
        void RemoveAllOfOperaBtn()
        {
            if (m_lMainOperaBtnInfoList == null)
            {
                return;
            }
            m_lMainOperaBtnInfoList.Clear();
            if (EventRemoveAllMainOpera != null)
            {
                EventRemoveAllMainOpera();
            }
        }

        /// <summary>
        /// Removes entries of the given type whose key matches and raises EventRemoveMainOpera for
        /// each removal. Organ_Normal, Car, Digong_Open, Digong_Enter and AcuPoint_Explore compare
        /// the SpriteId of the sprite in parasArr[1]; Mount compares DirverId; Npc,
        /// AcuPoint_Recover, Instance_Enter and ResurgenceItem ignore the key. For example, with
        /// [Car 5, Organ 7], a call with Organ_Normal and 7 skips Car 5 by type and removes Organ
        /// 7, leaving one entry so no remove-all is raised.
        /// </summary>
        public void RemoveMainOperaBtnInfoInList(E_MainOperaBtnType type, int key)
        {
            // Returning on an empty list means the remove-all check at the end runs only when the
            // list held entries beforehand.
            if (m_lMainOperaBtnInfoList == null || m_lMainOperaBtnInfoList.Count == 0)
            {
                return;
            }
            for (int i = 0; i < m_lMainOperaBtnInfoList.Count; ++i)
            {
                CMainOperaBtnInfo aInfo = m_lMainOperaBtnInfoList[i];
                if (aInfo == null || aInfo.OperaBtnType != type)
                {
                    continue;
                }

                // The cast expects slot 1 to hold the organ, which OnEnterOrganCollision always
                // stores there.
                if (E_MainOperaBtnType.Organ_Normal == type)
                {
                    if (((COrganSpriteBase)aInfo.parasArr[1]).SpriteId == key)
                    {
                        m_lMainOperaBtnInfoList.RemoveAt(i);
                        if (EventRemoveMainOpera != null)
                        {
                            EventRemoveMainOpera(type);
                        }
                    }
                }
                else if (E_MainOperaBtnType.Car == type)
                {
                    if (((CCarSprite)aInfo.parasArr[1]).SpriteId == key)
                    {
                        m_lMainOperaBtnInfoList.RemoveAt(i);
                        if (EventRemoveMainOpera != null)
                        {
                            EventRemoveMainOpera(type);
                        }
                    }
                }
                else if (E_MainOperaBtnType.Mount == type)
                {
                    // Mount entries are keyed by the driver id, matching the key used in
                    // OnEnterMountCollision and OnLeaveMountCollision.
                    if (((CMountSprite)aInfo.parasArr[1]).DirverId == key)
                    {
                        m_lMainOperaBtnInfoList.RemoveAt(i);
                        if (EventRemoveMainOpera != null)
                        {
                            EventRemoveMainOpera(type);
                        }
                    }
                }
                else if (E_MainOperaBtnType.Npc == type)
                {
                    m_lMainOperaBtnInfoList.RemoveAt(i);
                    if (EventRemoveMainOpera != null)
                    {
                        EventRemoveMainOpera(type);
                    }
                }
                else if (E_MainOperaBtnType.Digong_Open == type || E_MainOperaBtnType.Digong_Enter == type)
                {
                    if (((COrganSpriteDungeonGate)aInfo.parasArr[1]).SpriteId == key)
                    {
                        m_lMainOperaBtnInfoList.RemoveAt(i);
                        if (EventRemoveMainOpera != null)
                        {
                            EventRemoveMainOpera(type);
                        }
                    }
                }
                else if (E_MainOperaBtnType.AcuPoint_Explore == type)
                {
                    if (((COrganSpriteFindAcupointArea)aInfo.parasArr[1]).SpriteId == key)
                    {
                        m_lMainOperaBtnInfoList.RemoveAt(i);
                        if (EventRemoveMainOpera != null)
                        {
                            EventRemoveMainOpera(type);
                        }
                    }
                }
                else if (E_MainOperaBtnType.AcuPoint_Recover == type)
                {
                    m_lMainOperaBtnInfoList.RemoveAt(i);
                    if (EventRemoveMainOpera != null)
                    {
                        EventRemoveMainOpera(type);
                    }
                }
                else if (E_MainOperaBtnType.Instance_Enter == type)
                {
                    m_lMainOperaBtnInfoList.RemoveAt(i);
                    if (EventRemoveMainOpera != null)
                    {
                        EventRemoveMainOpera(type);
                    }
                }
                else if (E_MainOperaBtnType.ResurgenceItem == type)
                {
                    m_lMainOperaBtnInfoList.RemoveAt(i);
                    if (EventRemoveMainOpera != null)
                    {
                        EventRemoveMainOpera(type);
                    }
                }
            }

            // The list can only be empty here after a removal, because an empty list returned
            // early, so the view gets a remove-all only when the last button has just gone.
            if (m_lMainOperaBtnInfoList.Count == 0 && EventRemoveAllMainOpera != null)
                EventRemoveAllMainOpera();
        }

        /// <summary>
        /// Runs the action of a pressed button; a null info is ignored.
        /// </summary>
        public void OperaMainBtn(CMainOperaBtnInfo operaInfo)
        {
            if (operaInfo == null)
            {
                return;
            }

            // Movement is stopped for every pressed button, including branches that return early
            // afterwards.
            MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.Stop);

            // Only a successful TriggerOrgan removes the button and arms auto-pick by storing the
            // organ's id; on failure the button stays.
            if (E_MainOperaBtnType.Organ_Normal == operaInfo.OperaBtnType)
            {
                if (operaInfo.parasArr != null && operaInfo.parasArr.Length > 1)
                {
                    COrganSpriteBase organSprite = (COrganSpriteBase)operaInfo.parasArr[1];
                    if (organSprite.TriggerOrgan())
                    {
                        isAutoPick = true;
                        SprideID = organSprite.SpriteId;
                        RemoveMainOperaBtnInfoInList(E_MainOperaBtnType.Organ_Normal, organSprite.SpriteId);
                    }
                }
            }
            else if (E_MainOperaBtnType.Car == operaInfo.OperaBtnType)
            {
                // Boarding sends the get-on message and clears every button, not only the car
                // entry.
                if (operaInfo.parasArr != null && operaInfo.parasArr.Length > 1)
                {
                    CCarSprite carSprite = (CCarSprite)operaInfo.parasArr[1];
                    if (carSprite == null)
                    {
                        return;
                    }
                    carSprite.SendCGetOnCarSpriteMsg();
                    RemoveAllOfOperaBtn();
                }
            }
            else if (E_MainOperaBtnType.Mount == operaInfo.OperaBtnType)
            {
                if (operaInfo.parasArr != null && operaInfo.parasArr.Length > 1)
                {
                    CMountSprite mountSprite = (CMountSprite)operaInfo.parasArr[1];
                    if (mountSprite == null)
                    {
                        return;
                    }
                    mountSprite.SendCGetOnMountSpriteMsg();
                    RemoveAllOfOperaBtn();
                }
            }
            else if (E_MainOperaBtnType.Npc == operaInfo.OperaBtnType)
            {
                // The Npc entry carries no sprite, so the service request passes null for both and
                // true as the last argument.
                m_aMoudlePlay.LogicNpc.GetNpcService(null, null, true);
            }
            else if (E_MainOperaBtnType.Digong_Open == operaInfo.OperaBtnType || E_MainOperaBtnType.Digong_Enter == operaInfo.OperaBtnType)
            {
                // Triggers the gate and removes only the entry of the pressed type; the other gate
                // type stays until the player leaves.
                if (operaInfo.parasArr != null && operaInfo.parasArr.Length > 1)
                {
                    COrganSpriteDungeonGate dungeonGateOrganSprite = (COrganSpriteDungeonGate)operaInfo.parasArr[1];
                    if (dungeonGateOrganSprite == null)
                    {
                        return;
                    }
                    dungeonGateOrganSprite.TriggerOrgan();
                    RemoveMainOperaBtnInfoInList(operaInfo.OperaBtnType, dungeonGateOrganSprite.SpriteId);
                }
            }
            else if (E_MainOperaBtnType.AcuPoint_Recover == operaInfo.OperaBtnType)
            {
                // Recovery goes through FindAcupointLogic without any list change; the button is
                // removed when the path state event reports that the conditions no longer hold.
                m_aMoudlePlay.FindAcupointLogic.FindRoalPath();
            }
            else if (E_MainOperaBtnType.AcuPoint_Explore == operaInfo.OperaBtnType)
            {
                // The organ comes from FindAcupointLogic rather than from the button's parasArr; a
                // null organ ends the call with the button still shown.
                COrganSpriteBase organSprite = m_aMoudlePlay.FindAcupointLogic.GetFindAcupointCurrOrganSprite();
                if (organSprite == null)
                {
                    return;
                }
                // A running path search is stopped before the organ is triggered.
                if (m_aMoudlePlay.World.Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath))
                {
                    m_aMoudlePlay.World.Self.Stop();
                }
                organSprite.TriggerOrgan();
                RemoveMainOperaBtnInfoInList(E_MainOperaBtnType.AcuPoint_Explore, organSprite.SpriteId);
            }
            else if (E_MainOperaBtnType.Instance_Enter == operaInfo.OperaBtnType)
            {
                // Three cases open a confirmation popup: the gate belongs to a team and the player
                // leads a team; the gate's team belong and use values are both 0; or both equal
                // the player's own team id. Any other gate leaves the press without effect.
                if (m_aCollisionOrganInstanceGateSprite != null)
                {
                    if (m_aMoudlePlay == null || m_aMoudlePlay.World == null || m_aMoudlePlay.World.MyLogicCamera == null)
                    {
                        return;
                    }

                    //进入副本
                    if (m_aCollisionOrganInstanceGateSprite.belong_type == E_Sprite_BelongOrUseType.Team && m_aMoudlePlay.TeamLogic.SelfIsLeader())
                    {
                        UiFindingAcupointNoticLogic findingAcupointNoticLogic = new UiFindingAcupointNoticLogic(m_aMoudlePlay);

                        UiFindingAcupointNoticLogic.BtnDesc btnDescSkip = new UiFindingAcupointNoticLogic.BtnDesc();
                        btnDescSkip.strBtnText = CTools.GetTextByStrID(90090079);
                        // The skip button only closes the popup.
                        btnDescSkip.EventCallback = delegate
                        {
                            findingAcupointNoticLogic.Close();
                        };
                        UiFindingAcupointNoticLogic.BtnDesc btnDescEnter = new UiFindingAcupointNoticLogic.BtnDesc();
                        btnDescEnter.strBtnText = CTools.GetTextByStrID(90090140);
                        // The field is read when the button is clicked, so the gate stored at that
                        // moment is the one triggered.
                        btnDescEnter.EventCallback = delegate
                        {
                            m_aCollisionOrganInstanceGateSprite.TriggerOrgan();
                            findingAcupointNoticLogic.Close();
                        };
                        findingAcupointNoticLogic.OpenWithContentAndBtnNoCostIcon(90090065, 90090135, m_aCollisionOrganInstanceGateSprite.InstanceId,
                            true, btnDescSkip, btnDescEnter, E_UIWindow_Level.E_UIWindow_Level_PopUI);
                    }

                    else if (m_aCollisionOrganInstanceGateSprite != null)
                    {
                        // Here the leader check happens at click time: a leader triggers the gate,
                        // anyone else gets the notice 90090855 and the popup stays open.
                        if (m_aCollisionOrganInstanceGateSprite.belong_type == E_Sprite_BelongOrUseType.Team &&
                            m_aCollisionOrganInstanceGateSprite.BelongValue == 0 &&
                            m_aCollisionOrganInstanceGateSprite.use_type == E_Sprite_BelongOrUseType.Team &&
                            m_aCollisionOrganInstanceGateSprite.UseValue == 0)//无队伍
                        {
                            UiFindingAcupointNoticLogic findingAcupointNoticLogic = new UiFindingAcupointNoticLogic(MoudlePlay);

                            UiFindingAcupointNoticLogic.BtnDesc btnDescSkip = new UiFindingAcupointNoticLogic.BtnDesc();
                            btnDescSkip.strBtnText = CTools.GetTextByStrID(90090079);
                            btnDescSkip.EventCallback = delegate
                            {
                                findingAcupointNoticLogic.Close();
                            };
                            UiFindingAcupointNoticLogic.BtnDesc btnDescEnter = new UiFindingAcupointNoticLogic.BtnDesc();
                            btnDescEnter.strBtnText = CTools.GetTextByStrID(90090140);
                            btnDescEnter.EventCallback = delegate
                            {
                                if (MoudlePlay.TeamLogic.SelfIsLeader())
                                {
                                    m_aCollisionOrganInstanceGateSprite.TriggerOrgan();
                                    findingAcupointNoticLogic.Close();
                                }
                                else
                                {
                                    MoudlePlay.ShowNotice(90090855, 0);
                                }
                            };
                            // This popup passes false where the other two popups pass true.
                            findingAcupointNoticLogic.OpenWithContentAndBtnNoCostIcon(90090065, 90090135, m_aCollisionOrganInstanceGateSprite.InstanceId,
                                false, btnDescSkip, btnDescEnter, E_UIWindow_Level.E_UIWindow_Level_PopUI);
                        }
                        else if (MoudlePlay.TeamLogic.MyTeamInfo != null &&
                            m_aCollisionOrganInstanceGateSprite.belong_type == E_Sprite_BelongOrUseType.Team &&
                            m_aCollisionOrganInstanceGateSprite.BelongValue == MoudlePlay.TeamLogic.MyTeamInfo.nTeamID &&
                            m_aCollisionOrganInstanceGateSprite.use_type == E_Sprite_BelongOrUseType.Team &&
                            m_aCollisionOrganInstanceGateSprite.UseValue == MoudlePlay.TeamLogic.MyTeamInfo.nTeamID)
                        {
                            UiFindingAcupointNoticLogic findingAcupointNoticLogic = new UiFindingAcupointNoticLogic(MoudlePlay);

                            UiFindingAcupointNoticLogic.BtnDesc btnDescSkip = new UiFindingAcupointNoticLogic.BtnDesc();
                            btnDescSkip.strBtnText = CTools.GetTextByStrID(90090079);
                            btnDescSkip.EventCallback = delegate
                            {
                                findingAcupointNoticLogic.Close();
                            };
                            UiFindingAcupointNoticLogic.BtnDesc btnDescEnter = new UiFindingAcupointNoticLogic.BtnDesc();
                            btnDescEnter.strBtnText = CTools.GetTextByStrID(90090140);
                            btnDescEnter.EventCallback = delegate
                            {
                                m_aCollisionOrganInstanceGateSprite.TriggerOrgan();
                                findingAcupointNoticLogic.Close();
                            };
                            findingAcupointNoticLogic.OpenWithContentAndBtnNoCostIcon(90090065, 90090135, m_aCollisionOrganInstanceGateSprite.InstanceId,
                                true, btnDescSkip, btnDescEnter, E_UIWindow_Level.E_UIWindow_Level_PopUI);
                        }
                    }
                }
            }
            else if (E_MainOperaBtnType.ResurgenceItem == operaInfo.OperaBtnType)
            {
                // The resurgence entry hands the press to the self sprite.
                MoudlePlay.World.Self.RespondResurgencePlayer();
            }
        }

        /// <summary>
        /// Decides whether an entry of a type and key may be added. Any existing Npc,
        /// ResurgenceItem or Mount entry blocks its type whatever the key. For other types an entry
        /// blocks only if slot 1 is a CSprite with the same SpriteId. Example: with Car 5 listed,
        /// Car with key 5 returns false and Car with key 6 returns true. An entry with a single
        /// parameter, or whose slot 1 is not a CSprite, never blocks.
        /// </summary>
        private bool IsCanAddOperaBtn(E_MainOperaBtnType type, int keyId)
        {
            for (int i = 0; i < m_lMainOperaBtnInfoList.Count; ++i)
            {
                CMainOperaBtnInfo aInfo = m_lMainOperaBtnInfoList[i];
                if (aInfo != null && aInfo.OperaBtnType == type)
                {
                    if (E_MainOperaBtnType.Npc == aInfo.OperaBtnType)
                    {
                        return false;
                    }
                    if (E_MainOperaBtnType.ResurgenceItem == aInfo.OperaBtnType)
                    {
                        return false;
                    }
                    if (E_MainOperaBtnType.Mount == aInfo.OperaBtnType)
                    {
                        return false;
                    }

                    if (aInfo.parasArr.Length > 1)
                    {
                        CSprite sprite = aInfo.parasArr[1] as CSprite;
                        if (sprite != null && aInfo.parasArr.Length > 1 && keyId == sprite.SpriteId)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Handles organ collision; op false adds nothing. Slot 0 gets the template's operate_icon,
        /// or the fixed value 91201760 when that is null.
        /// </summary>
        void OnEnterOrganCollision(COrganSpriteBase organSprite, bool op)
        {
            if (!op)
            {
                return;
            }

            if (IsCanAddOperaBtn(E_MainOperaBtnType.Organ_Normal, organSprite.SpriteId))
            {
                CMainOperaBtnInfo aInfo = new CMainOperaBtnInfo();
                aInfo.OperaBtnType = E_MainOperaBtnType.Organ_Normal;
                if (organSprite.TemplateData.operate_icon == null)
                {
                    aInfo.SetupParas(new object[] { 91201760, organSprite });
                }
                else
                {
                    aInfo.SetupParas(new object[] { organSprite.TemplateData.operate_icon, organSprite});
                }
                m_lMainOperaBtnInfoList.Add(aInfo);
                if (EventAddMainOpera != null)
                {
                    EventAddMainOpera(aInfo);
                }
                // Called after the button is added, so re-entering the organ just triggered shows
                // the button and also restarts the auto-pick timer.
                AutoPick(organSprite.SpriteId);
            }
        }

        /// <summary>
        /// Leaving any organ drops the auto-pick state, so a pending timer finds isAutoPick false
        /// and raises nothing.
        /// </summary>
        void OnLeaveOrganCollision(COrganSpriteBase organSprite)
        {
            if (organSprite == null)
            {
                return;
            }
            isAutoPick = false;
            SprideID = 0;
            RemoveMainOperaBtnInfoInList(E_MainOperaBtnType.Organ_Normal, organSprite.SpriteId);
        }
        /// <summary>
        /// The timer target argument is not used; the state is checked again when the timer fires.
        /// </summary>
        void AutoPcickTimeCallBack(object iTarget)
        {
            if (isAutoPick)
            {
                if (EventAutoPick != null)
                {
                    EventAutoPick();
                }
            }

        }
        /// <summary>
        /// Example: after organ 42 is triggered, SprideID is 42; entering 42 again restarts a
        /// single 0.5 second timer, while entering organ 17 starts none. StopAllSelf first keeps
        /// repeated entries from stacking callbacks.
        /// </summary>
        void AutoPick(int curID)
        {
            if (curID == SprideID)
            {
                TimeCallBack.StopAllSelf(TimeCallbackAutoPack);
                TimeCallBack.BeginForNormalCallBack(TimeCallbackAutoPack, 0.5f, AutoPcickTimeCallBack, TimeCallBack.E_Style.E_Style_Once);
            }
        }

        /// <summary>
        /// Car buttons are keyed by SpriteId, so several cars in range each get their own entry.
        /// </summary>
        void OnEnterCarCollision(CCarSprite carSprite)
        {
            if (IsCanAddOperaBtn(E_MainOperaBtnType.Car, carSprite.SpriteId))
            {
                CMainOperaBtnInfo aInfo = new CMainOperaBtnInfo();
                aInfo.OperaBtnType = E_MainOperaBtnType.Car;
                aInfo.SetupParas(new object[] { 91201760, carSprite });
                m_lMainOperaBtnInfoList.Add(aInfo);
                if (EventAddMainOpera != null)
                {
                    EventAddMainOpera(aInfo);
                }
            }
        }

        void OnLeaveCarCollision(CCarSprite carSprite)
        {
            RemoveMainOperaBtnInfoInList(E_MainOperaBtnType.Car, carSprite.SpriteId);
        }

        /// <summary>
        /// A positive count adds the single Npc button once; a count of zero or less does nothing
        /// here, since removal comes through RemoveNpcTalkBtn.
        /// </summary>
        private void OnShowNpcTalkBtn(int count)
        {
            if (count > 0)
            {
                if (IsCanAddOperaBtn(E_MainOperaBtnType.Npc, 0))
                {
                    CMainOperaBtnInfo aInfo = new CMainOperaBtnInfo();
                    aInfo.OperaBtnType = E_MainOperaBtnType.Npc;
                    aInfo.SetupParas(new object[] { 91201761 });

                    m_lMainOperaBtnInfoList.Add(aInfo);
                    if (EventAddMainOpera != null)
                    {
                        EventAddMainOpera(aInfo);
                    }
                }
            }
        }

        /// <summary>
        /// The count is ignored and the Npc entry is removed whenever this event fires.
        /// </summary>
        void RemoveNpcTalkBtn(int count)
        {
            RemoveMainOperaBtnInfoInList(E_MainOperaBtnType.Npc, 0);
        }

        /// <summary>
        /// A Work gate gets an Open button and a Stand gate an Enter button, both keyed by the
        /// gate's SpriteId.
        /// </summary>
        private void OnEnterDungeonGateCollision(COrganSpriteDungeonGate aDungeonGateOrganSprite)
        {
            if (aDungeonGateOrganSprite != null)
            {
                CMainOperaBtnInfo aInfo = new CMainOperaBtnInfo();

                if (aDungeonGateOrganSprite.ESecondaryStatus == COrganSpriteDungeonGate.E_Organ_SecondaryStatus.Work)
                {
                    aInfo.OperaBtnType = E_MainOperaBtnType.Digong_Open;
                    aInfo.SetupParas(new object[] { 91201760, aDungeonGateOrganSprite });
                }
                else if (aDungeonGateOrganSprite.ESecondaryStatus == COrganSpriteDungeonGate.E_Organ_SecondaryStatus.Stand)
                {
                    aInfo.OperaBtnType = E_MainOperaBtnType.Digong_Enter;
                    aInfo.SetupParas(new object[] { 91201758, aDungeonGateOrganSprite });
                }


                if (IsCanAddOperaBtn(aInfo.OperaBtnType, aDungeonGateOrganSprite.SpriteId))
                {
                    // The flag is set only when an entry is actually added.
                    m_bIsInDigongCollision = true;
                    m_lMainOperaBtnInfoList.Add(aInfo);
                    if (EventAddMainOpera != null)
                    {
                        EventAddMainOpera(aInfo);
                    }
                }
            }
        }

        private void OnLeaveDungeonGateCollision(COrganSpriteDungeonGate aDungeonGateOrganSprite)
        {
            if (aDungeonGateOrganSprite == null)
            {
                return;
            }
            // Both gate types are removed because the gate's status may have changed while the
            // player stood inside.
            m_bIsInDigongCollision = false;
            RemoveMainOperaBtnInfoInList(E_MainOperaBtnType.Digong_Open, aDungeonGateOrganSprite.SpriteId);
            RemoveMainOperaBtnInfoInList(E_MainOperaBtnType.Digong_Enter, aDungeonGateOrganSprite.SpriteId);
        }

        /// <summary>
        /// The button is swapped to Open only while the player stands inside a gate and has an
        /// Enter button for this sprite. If no Enter button exists, nothing changes, so the
        /// RemoveMainOperaBtnInfoInList call below only runs when there is an Enter entry to remove.
        /// </summary>
        private void OnDungeonGateStatusChange(COrganSpriteDungeonGate aDungeonGateOrganSprite)
        {
            if (aDungeonGateOrganSprite.ESecondaryStatus == COrganSpriteDungeonGate.E_Organ_SecondaryStatus.Work && m_bIsInDigongCollision && !IsCanAddOperaBtn(E_MainOperaBtnType.Digong_Enter, aDungeonGateOrganSprite.SpriteId))
            {
                // Removing first and then appending puts the Open entry at the end of the list,
                // and the view gets a remove event followed by an add event.
                RemoveMainOperaBtnInfoInList(E_MainOperaBtnType.Digong_Enter, aDungeonGateOrganSprite.SpriteId);

                CMainOperaBtnInfo aInfo = new CMainOperaBtnInfo();
                aInfo.OperaBtnType = E_MainOperaBtnType.Digong_Open;
                aInfo.SetupParas(new object[] { 1, aDungeonGateOrganSprite });
                m_lMainOperaBtnInfoList.Add(aInfo);
                if (EventAddMainOpera != null)
                {
                    EventAddMainOpera(aInfo);
                }
            }
        }
        /// <summary>
        /// Shows the Recover button only outside mirroring, while FindAcupointLogic offers resuming
        /// and the target is not being collided with; otherwise the entry is removed and the cache
        /// is dropped, so the next show builds a new instance.
        /// </summary>
        private void OnFindAcupointFindPathStateChanged()
        {
            if (!m_aMoudlePlay.World.IsInMirroring()
                && m_aMoudlePlay.FindAcupointLogic.IsShowResumeFindAcupoint()
                && !m_aMoudlePlay.FindAcupointLogic.IsCollisionTarget())
            {
                // The check uses the Explore type with key 0, so the Recover button is added only
                // when no Explore entry for key 0 exists.
                if (IsCanAddOperaBtn(E_MainOperaBtnType.AcuPoint_Explore, 0))
                {
                    if (aFindAcupoint == null)
                    {
                        aFindAcupoint = new CMainOperaBtnInfo();
                        aFindAcupoint.OperaBtnType = E_MainOperaBtnType.AcuPoint_Recover;
                        aFindAcupoint.SetupParas(new object[] { 91201047 });
                    }
                    // Reference lookup on the cached instance keeps repeated state events from
                    // adding it twice.
                    if (m_lMainOperaBtnInfoList.IndexOf(aFindAcupoint) == -1)
                    {
                        m_lMainOperaBtnInfoList.Add(aFindAcupoint);
                        if (EventAddMainOpera != null)
                        {
                            EventAddMainOpera(aFindAcupoint);
                        }
                    }
                }
            }
            else
            {
                RemoveMainOperaBtnInfoInList(E_MainOperaBtnType.AcuPoint_Recover, 0);
                aFindAcupoint = null;
            }
        }
        /// <summary>
        /// Adds an Explore button for the area sprite only while the find state is
        /// E_FindingAcupoint, and removes it in any other state or when isShow is false; with no
        /// find info nothing changes.
        /// </summary>
        private void ShowExploreFindAcupointBtn(COrganSpriteFindAcupointArea sprite, bool isShow)
        {
            if (isShow)
            {
                CTeamTargetFindAcupoint aFindAcupointInfo = MoudlePlay.FindAcupointLogic.FindAcupointInfo;
                if (aFindAcupointInfo == null)
                {
                    return;
                }
                if ((E_FindAcupointState.E_FindingAcupoint) == aFindAcupointInfo.State)
                {
                    if (IsCanAddOperaBtn(E_MainOperaBtnType.AcuPoint_Explore, sprite.SpriteId))
                    {
                        CMainOperaBtnInfo operaBtnInfo = new CMainOperaBtnInfo();
                        operaBtnInfo.OperaBtnType = E_MainOperaBtnType.AcuPoint_Explore;
                        operaBtnInfo.SetupParas(new object[] { 91201759, sprite });
                        m_lMainOperaBtnInfoList.Add(operaBtnInfo);
                        if (EventAddMainOpera != null)
                        {
                            EventAddMainOpera(operaBtnInfo);
                        }
                    }
                }
                else
                {
                    RemoveMainOperaBtnInfoInList(E_MainOperaBtnType.AcuPoint_Explore, sprite.SpriteId);
                }
            }
            else
            {
                RemoveMainOperaBtnInfoInList(E_MainOperaBtnType.AcuPoint_Explore, sprite.SpriteId);
            }
        }

        private void OnEnterOrganInstanceGateCollison(COrganSpriteInstanceGate aOrganInstanceGate)
        {
            // The gate is stored before the check, so OperaMainBtn uses the latest gate even when
            // no new button is added.
            m_aCollisionOrganInstanceGateSprite = aOrganInstanceGate;
            // Instance_Enter entries hold one parameter, with no sprite in slot 1.
            if (IsCanAddOperaBtn(E_MainOperaBtnType.Instance_Enter, 0))
            {
                CMainOperaBtnInfo aInfo = new CMainOperaBtnInfo();
                aInfo.OperaBtnType = E_MainOperaBtnType.Instance_Enter;
                aInfo.SetupParas(new object[] { 91201758 });
                m_lMainOperaBtnInfoList.Add(aInfo);
                if (EventAddMainOpera != null)
                {
                    EventAddMainOpera(aInfo);
                }
            }
            else
            {
                RemoveMainOperaBtnInfoInList(E_MainOperaBtnType.Instance_Enter, 0);
            }
        }
        /// <summary>
        /// Removes the single Instance_Enter entry; the key is ignored for this type.
        /// </summary>
        private void OnLeaveOrganInstanceGateCollison()
        {
            RemoveMainOperaBtnInfoInList(E_MainOperaBtnType.Instance_Enter, 0);
        }

        /// <summary>
        /// A positive count adds the single resurgence button with its image value taken from
        /// GameConfigData; zero or less removes it.
        /// </summary>
        private void OnResetResurgenceItemBtn(int count)
        {
            if (count > 0)
            {
                if (IsCanAddOperaBtn(E_MainOperaBtnType.ResurgenceItem, 0))
                {
                    CMainOperaBtnInfo operaBtnInfo = new CMainOperaBtnInfo();
                    operaBtnInfo.OperaBtnType = E_MainOperaBtnType.ResurgenceItem;
                    operaBtnInfo.SetupParas(new object[] { GameConfigData.Get().reborn_pic_SourId });
                    m_lMainOperaBtnInfoList.Add(operaBtnInfo);
                    if (EventAddMainOpera != null)
                    {
                        EventAddMainOpera(operaBtnInfo);
                    }
                }
            }
            else
            {
                RemoveMainOperaBtnInfoInList(E_MainOperaBtnType.ResurgenceItem, 0);
            }
        }

        /// <summary>
        /// Keyed by DirverId, though IsCanAddOperaBtn blocks a second Mount entry whatever the key.
        /// </summary>
        void OnEnterMountCollision(CMountSprite mountSprite)
        {
            if (IsCanAddOperaBtn(E_MainOperaBtnType.Mount, mountSprite.DirverId))
            {
                CMainOperaBtnInfo operaInfo = new CMainOperaBtnInfo();
                operaInfo.OperaBtnType = E_MainOperaBtnType.Mount;
                operaInfo.SetupParas(new object[] { 91201760, mountSprite });
                m_lMainOperaBtnInfoList.Add(operaInfo);
                if (EventAddMainOpera != null)
                {
                    EventAddMainOpera(operaInfo);
                }
            }
        }

        /// <summary>
        /// Uses the same DirverId key as the enter handler, so the matching entry is found.
        /// </summary>
        void OnLeaveMountCollision(CMountSprite mountSprite)
        {
            RemoveMainOperaBtnInfoInList(E_MainOperaBtnType.Mount, mountSprite.DirverId);
        }

        /// <summary>
        /// Adds the bit value 4 to whatever groups the base class reports.
        /// </summary>
        public override int GetUIGroup()
        {
            return 4 | base.GetUIGroup();
        }
    }
}
