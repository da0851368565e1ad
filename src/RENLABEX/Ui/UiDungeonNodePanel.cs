/*
 * Shows one dungeon node on a map and reacts to clicks on it. Setup stores the node info and
 * places the panel under the given root, at the map point converted from the node's data position.
 * It then fills the icon, tag, name, self marker and task mark from the world dungeon table and
 * the node's events. A collider click goes to OnClickMe, which opens the event view when the node
 * holds an event also listed in the current dungeon info, and the room explanation view otherwise.
 * Both views are kept in fields so Release can close them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiDungeonNodePanel : NGUIPanelBase
    {
        public UILabel m_uiLabelName = null;
        public UISprite m_uiSprite = null;
        public GameObject m_objCollider = null;
        public GameObject m_objSelfInRoot = null;
        public GameObject m_bg = null;
        public GameObject m_objMark = null;                     //地宫行迹任务标志

        public GameObject m_objSpecialEvt = null;                //地宫特殊事件，如：魔藤武魂

        [SerializeField]
        [Header("标签总挂点")]
        private GameObject m_objLabel = null;
        [SerializeField]
        [Header("标签文字")]
        private UILabel m_TxtLabel = null;
        /// <summary>
        /// Null until Setup runs, and Setup stores its argument even when that is null.
        /// </summary>
        public RENLABEX.Game.CDungeonNodeInfo aDungeonNodeInfo
        {
            get { return m_aDungeonNodeInfo; }
        }

        /// <summary>
        /// Stays the zero vector until a Setup call with non-null node info sets it to the same map
        /// position given to the transform.
        /// </summary>
        public Vector3 Self_LocalPos
        {
            get { return theSelf_LocalPos; }
        } 

        /// <summary>
        /// Stays -1 until a Setup call with non-null node info sets it to the node's id.
        /// </summary>
        public int Self_ID
        {
            get { return theSelf_ID; }
        }


        /// <summary>
        /// Set in Setup only when m_objSelfInRoot is assigned and the node's world entry is found;
        /// otherwise it keeps its previous value, which starts as false.
        /// </summary>
        public bool IsSelfInNode
        {
            get
            {
                return m_bIsSelfInNode;
            }
        }

        /// <summary>
        /// The background starts hidden; Setup turns it on again for non-thumbnail nodes once the
        /// self-in-room check has found the world entry.
        /// </summary>
        public override void Init()
        {
            base.Init();
            if (m_bg != null)
            {
                m_bg.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Ignored before Setup supplies node info. The null and count checks come first, so
        /// InHaveDungeonEvent, which reads Events directly, only runs when the node has at least
        /// one event.
        /// </summary>
        void OnClickMe(GameObject go)
        {
            if (m_aDungeonNodeInfo == null)
                return;

            if (m_aDungeonNodeInfo.Events != null && m_aDungeonNodeInfo.Events.Count > 0 && InHaveDungeonEvent())
            {
                OpenDungeonEventLogic(go);
            }
            else
            {
                OpenDungeonRoom();
            }
        }

        /// <summary>
        /// A new event logic is made on every call, and the field keeps only the latest one, which
        /// is the one Release closes.
        /// </summary>
        void OpenDungeonEventLogic(object obj)
        {
            aLogic = new UiDungeonEventLogic();
            aLogic.OpenWithEventId(m_aDungeonNodeInfo);
        }

        /// <summary>
        /// 是否有需要弹出的地宫事件
        /// </summary>
        /// <returns></returns>
        private bool InHaveDungeonEvent()
        {
            // Returns true at the first id in the current dungeon's event list that also appears
            // among this node's events, and false for an empty list. Example: dungeon ids {5, 9}
            // and node event ids {9} give no match on the first pass and true on the second.
            List<RENLABEX.Game.CDungeonEvent> m_arrCDungeonEvent = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo.m_arrDungeonEvent;
            for (int i = 0; i < m_arrCDungeonEvent.Count; i++)
            {
                if (m_aDungeonNodeInfo.Events.Find(p => p.Id == m_arrCDungeonEvent[i].Id) != null)
                    return true;

            }
            return false;
        }

        void OpenDungeonRoom()
        {
            // One room explanation logic is created on the first click and reused for every later
            // one.
            if (NodeRoomExplainLogic == null)
            {
                NodeRoomExplainLogic = new UiDungeonRoomExplainLogic();
            }

            // Skipping Open while the view is showing keeps repeated clicks from reopening it.
            if (!NodeRoomExplainLogic.IsShowing)
            {
                NodeRoomExplainLogic.Open(m_aDungeonNodeInfo);
            }
        }

        bool m_bIsSelfInNode = false;
        /// <summary>
        /// When set, the small world icon is used instead of the normal one if no event icon
        /// applies, and the background stays hidden.
        /// </summary>
        bool m_isTheThumbnail = false;

        /// <summary>
        /// size scales the node's data position into map coordinates through
        /// UiDungeonTools.ConvertToMap, and isEventIcon lets an event's icon replace the world
        /// icon.
        /// </summary>
        public void Setup(RENLABEX.Data.DungeonData aDungeonData, RENLABEX.Game.CDungeonNodeInfo aDungeonNodeInfo, Transform trsRoot, int size, bool isTheThumbnail = false,UIEventListener.VoidDelegate _isClick = null, bool isEventIcon = false)
        {
            this.m_aDungeonNodeInfo = aDungeonNodeInfo;
            m_isTheThumbnail = isTheThumbnail;
            if (m_objCollider != null)
            {
                // Assigning onClick replaces any earlier handler, so calling Setup again does not
                // stack click handlers.
                UIEventListener.Get(m_objCollider).onClick = OnClickMe;
            }

            if (m_aDungeonNodeInfo != null)
            {
                RENLABEX.Data.DungeonNode nodeData = aDungeonData.GetNodeById(m_aDungeonNodeInfo.Id);
                Vector2 node_pos = UiDungeonTools.ConvertToMap(nodeData.Pos, size);

                // Reparenting first and then resetting rotation and scale makes the node sit
                // unrotated at unit scale in the root's space, whatever its previous parent was.
                base.transform.parent = trsRoot;
                base.transform.localEulerAngles = Vector3.zero;
                base.transform.localScale = Vector3.one;
                base.transform.localPosition = node_pos;

                theSelf_LocalPos = node_pos;
                theSelf_ID = aDungeonNodeInfo.Id;

                RENLABEX.Data.WorldDungeonData arrWorldDate = null;
                // When the world id is missing from the table, arrWorldDate stays null and the
                // later blocks test for that.
                LiteExtra.AData<RENLABEX.Data.WorldDungeonData>.Dict.TryGetValue(aDungeonNodeInfo.WorldId, out arrWorldDate);
                
                if (m_uiSprite != null)
                {
                    int id = 0;
                    if(isEventIcon && m_aDungeonNodeInfo.Events != null && m_aDungeonNodeInfo.Events.Count > 0)//取出事件中 自带的图标表示
                    {
                        // An event qualifies only with a non-null icon and a priority above the
                        // best so far. The best starts at 0, so a priority of 0 or below never
                        // supplies an icon, and ties keep the earlier event. Example: priorities
                        // 2, 5, 5 give the icon_id of the first 5.
                        int nPriority = 0;
                        for (int i = 0; i < m_aDungeonNodeInfo.Events.Count; i++)
                        {
                            if (m_aDungeonNodeInfo.Events[i].Data.icon != null && m_aDungeonNodeInfo.Events[i].Data.priority > nPriority)
                            {
                                //取得优先级最高的那个
                                nPriority = m_aDungeonNodeInfo.Events[i].Data.priority;
                                if (m_isTheThumbnail)
                                    id = m_aDungeonNodeInfo.Events[i].Data.icon_id;
                                else
                                    id = m_aDungeonNodeInfo.Events[i].Data.icon_id;
                            }
                        }
                    }

                    // This return leaves Setup entirely. So when the sprite is assigned and the
                    // world entry is missing, the tag, name, self marker, task mark and special
                    // event object are not updated either.
                    if (arrWorldDate == null)
                        return ;
                    // An id of 0 means no event icon was chosen, or the chosen icon_id was 0, so
                    // the world entry's icon is used, the small one for thumbnails.
                    if (id == 0)
                    {
                        if (m_isTheThumbnail)
                            id = arrWorldDate.icon_small;
                        else
                            id = arrWorldDate.icon;
                    }
                   
                    SetIcon(m_uiSprite, id, null);
                }

                if (m_objLabel != null && arrWorldDate != null)
                {
                    // An icon_tag of 0 means no tag and hides the tag root. Any other value shows
                    // the tag root and uses the text table's text for that id when the entry
                    // exists; otherwise the label keeps its previous text.
                    if (arrWorldDate.icon_tag == 0)
                    {
                        m_objLabel.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_objLabel.gameObject.SetActive(true);
                        if (m_TxtLabel != null && LiteExtra.AData<RENLABEX.Data.TxtData>.Dict.ContainsKey(arrWorldDate.icon_tag))
                        {
                            m_TxtLabel.text = LiteExtra.AData<RENLABEX.Data.TxtData>.Dict[arrWorldDate.icon_tag].Txt;
                        }
                    }
                }

                // A null name leaves the label untouched, while an empty name is written and then
                // the label is hidden.
                if (m_uiLabelName != null && arrWorldDate != null && arrWorldDate.strName != null)
                {
                    m_uiLabelName.text = arrWorldDate.strName;

                    if (string.IsNullOrEmpty(arrWorldDate.strName))
                    {
                        m_uiLabelName.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_uiLabelName.gameObject.SetActive(true);
                    }
                }

                if (m_objSelfInRoot != null)
                {
                    RENLABEX.Data.WorldDungeonData theDungeonData = null;
                    if (LiteExtra.AData<RENLABEX.Data.WorldDungeonData>.Dict.TryGetValue(m_aDungeonNodeInfo.WorldId, out theDungeonData))
                    {
                        // True when the node's world entry names the world the player is currently
                        // in, compared with the current module's world template id.
                        m_bIsSelfInNode = theDungeonData.nWorldId == (RENLABEX.Game.CGameMaster.Instance.CurMoudle as RENLABEX.Game.CMoudlePlay).World.DatWorldTemplate.iId;
                        m_objSelfInRoot.SetActive(m_bIsSelfInNode);
                        
                        if (m_bg != null)
                        {
                            // The background is shown only for full-size nodes.
                            m_bg.SetActive(!m_isTheThumbnail);
                        }
                    }
                }

                if (m_objMark != null && m_aDungeonNodeInfo != null)
                {
                    // The mark shows only when the node has a type 100 event whose start_mission
                    // task exists and is in ETS_CanTake; the lookups are repeated for each test.
                    // Otherwise its click handler is cleared, so a hidden mark cannot raise
                    // EventOnOpenEventTask.
                    if (IsEventTask(m_aDungeonNodeInfo) != null && GetTaskInfoState(IsEventTask(m_aDungeonNodeInfo)) != null && GetTaskInfoState(IsEventTask(m_aDungeonNodeInfo)).eStatus == RENLABEX.Game.E_TaskStatus.ETS_CanTake)
                    {
                        m_objMark.gameObject.SetActive(true);
                        UIEventListener.Get(m_objMark.gameObject).onClick = OpenDungeonEvent;
                    }
                    else
                    {
                        m_objMark.gameObject.SetActive(false);
                        UIEventListener.Get(m_objMark.gameObject).onClick = null;
                    }
                }

                RefreshSpecialEvtObj();
            }
        }

        void RefreshSpecialEvtObj()
        {
            if (m_aDungeonNodeInfo != null)
            {
                //特殊地宫事件
                RENLABEX.Game.CDungeonEvent SpecialevcDataDungeonEvent = IsSpecialEventTask(m_aDungeonNodeInfo);
                if (SpecialevcDataDungeonEvent != null)
                {
                    if (m_objSpecialEvt != null)
                    {
                        m_objSpecialEvt.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (m_objSpecialEvt != null)
                    {
                        m_objSpecialEvt.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Subscribers receive the node's first type 100 event data, which is null when the node
        /// has none; nothing happens without a subscriber.
        /// </summary>
        void OpenDungeonEvent(UnityEngine.GameObject go)
        {
            if (EventOnOpenEventTask != null)
            {
                EventOnOpenEventTask.Invoke(IsEventTask(m_aDungeonNodeInfo));
            }
        }

        //主角接收的任务信息
        RENLABEX.Game.CTaskInfo GetTaskInfoState(RENLABEX.Data.DungeonEventData m_aDungeoEventData)
        {
            RENLABEX.Game.CMoudlePlay mp = RENLABEX.Game.CGameMaster.Instance.MoudlePlay;
            if (mp != null && mp.LogicTask != null && m_aDungeoEventData == null)
            {
            }
            // The task is looked up by the event's start_mission id.
            RENLABEX.Game.CTaskInfo oTask = mp.LogicTask.GetTaskInfoById(m_aDungeoEventData.start_mission);
            return oTask;
        }

        //是否有任务临.
        public RENLABEX.Data.DungeonEventData IsEventTask(RENLABEX.Game.CDungeonNodeInfo m_aDungeonNodeInfo)
        {
            // Works on the node info passed in, not on the field it shadows. Returns the Data of
            // the first event whose Data is non-null and has nEventType 100; a null, missing or
            // empty event list gives null.
            if (m_aDungeonNodeInfo != null && m_aDungeonNodeInfo.Events != null && m_aDungeonNodeInfo.Events.Count > 0)
            {
                for (int i = 0; i < m_aDungeonNodeInfo.Events.Count; i++)
                {
                    if (m_aDungeonNodeInfo.Events[i].Data != null && m_aDungeonNodeInfo.Events[i].Data.nEventType == 100)
                    {
                        return m_aDungeonNodeInfo.Events[i].Data;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Counterpart to IsEventTask that finds the first event which is not type 100 and has
        /// is_show equal to 1, and returns the event itself rather than its Data.
        /// </summary>
        public RENLABEX.Game.CDungeonEvent IsSpecialEventTask(RENLABEX.Game.CDungeonNodeInfo m_aDungeonNodeInfo)
        {
            if (m_aDungeonNodeInfo != null && m_aDungeonNodeInfo.Events != null && m_aDungeonNodeInfo.Events.Count > 0)
            {
                for (int i = 0; i < m_aDungeonNodeInfo.Events.Count; i++)
                {
                    if (m_aDungeonNodeInfo.Events[i].Data != null && m_aDungeonNodeInfo.Events[i].Data.nEventType != 100 &&
                        m_aDungeonNodeInfo.Events[i].Data.is_show == 1)
                    {
                        return m_aDungeonNodeInfo.Events[i];
                    }
                }
            }
            return null;
        }
        

        //===============================
        public delegate void DelegateOnOpenEventTask(RENLABEX.Data.DungeonEventData aDungeonEventData);
        /// <summary>
        /// Assigned by the panel's owner and raised only by a click on the task mark.
        /// </summary>
        public DelegateOnOpenEventTask EventOnOpenEventTask = null;

        RENLABEX.Game.CDungeonNodeInfo m_aDungeonNodeInfo = null;


        Vector3 theSelf_LocalPos = new Vector3();
        int theSelf_ID = -1;
        UiDungeonEventLogic aLogic = null;
        UiDungeonRoomExplainLogic NodeRoomExplainLogic = null;

        /// <summary>
        /// False before Setup supplies node info.
        /// </summary>
        public bool IsSameNode(int nNodeId)
        {
            return m_aDungeonNodeInfo != null && m_aDungeonNodeInfo.Id == nNodeId;
        }

        /// <summary>
        /// The OK button runs FindWay with the given id through a captured delegate. Each button
        /// text starts from CTools.GetTextByStrID and is replaced by the text table entry for a
        /// second id when that entry exists.
        /// </summary>
        void OpenEnterWayAskBox(int nDungeonId)
        {
            RENLABEX.Game.CMoudlePlay MoudlePlay = RENLABEX.Game.CGameMaster.Instance.MoudlePlay;
            if (MoudlePlay != null)
            {
                UiMessageBoxLogic.DelegateBtnCallBack EvtTryPilot = delegate()
                {
                    MoudlePlay.LogicDungeon.FindWay(nDungeonId);
                };
                UiMessageBoxLogic aMessageBoxLogic = new UiMessageBoxLogic();
                string strOK = CTools.GetTextByStrID(90190130);
                RENLABEX.Data.TxtData theTxtData = null;
                if (LiteExtra.AData<RENLABEX.Data.TxtData>.Dict.TryGetValue(90094751, out theTxtData)) strOK = theTxtData.Txt;
                string strNO = CTools.GetTextByStrID(90190131);
                RENLABEX.Data.TxtData theTxtDataNo = null;
                if (LiteExtra.AData<RENLABEX.Data.TxtData>.Dict.TryGetValue(90090151, out theTxtDataNo)) strNO = theTxtDataNo.Txt;
                aMessageBoxLogic.OpenAskBox(strOK, EvtTryPilot, strNO);
            }
        }

        /// <summary>
        /// Closes whichever views this panel opened before the base release runs.
        /// </summary>
        public override void Release()
        {
            if (aLogic != null)
            {
                aLogic.Close();
            }
            if (NodeRoomExplainLogic != null)
            {
                NodeRoomExplainLogic.Close();
            }
            
            base.Release();
        }
    }
}
