/*
 * Shows one dungeon event as a small-task entry, with its title and a progress label, and offers
 * to travel to the event's node when clicked. SetData moves the subscription to the new event's
 * DungeonEventUpData notification, so EventUpData rewrites the progress text each time that event
 * reports a change; Release drops the subscription. The click handler searches the current
 * dungeon's node list for the event's NodeID. If it finds the node, it opens a confirmation box
 * whose confirm callback sends the go-to request; otherwise it shows a notice.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiUnionDungeonEventPanel : UiSmallTaskPanelParent
    {
        [SerializeField]
        [HeaderAttribute("事件标题")]
        private UILabel theEventTitel;


        [SerializeField]
        [HeaderAttribute("完成进度")]
        private UILabel theEventCompleteSchedule;


        [SerializeField]
        [HeaderAttribute("背景图")]
        private UIWidget m_aBGWidget;


        [SerializeField]
        [HeaderAttribute("事件点击")]
        private GameObject m_aEventButton;


        private CDungeonEvent  m_aDungeonEvent;

        private CDungeonEvent m_aCDungeonEvent;



        public void SetData( CDungeonEvent aDungeonEvent)
        {
            // Detaches from the previously shown event first, so this entry stops updating from an
            // event it no longer displays.
            if (this.m_aCDungeonEvent != null)
            {
                this.m_aCDungeonEvent.DungeonEventUpData -= this.EventUpData;
            }

            m_aCDungeonEvent = aDungeonEvent;

            if (this.theEventTitel != null)
            {
                // A null event or event data leaves the title unchanged.
                if (this.m_aCDungeonEvent != null && this.m_aCDungeonEvent.Data != null)
                {
                    this.theEventTitel.text = this.m_aCDungeonEvent.Data.name;
                }
            }

            if (this.m_aCDungeonEvent != null)
            {
                // Remove-then-add keeps a single subscription, even if the same event is passed in
                // twice.
                this.m_aCDungeonEvent.DungeonEventUpData -= this.EventUpData;
                this.m_aCDungeonEvent.DungeonEventUpData += this.EventUpData;
            }

            // Refreshes immediately so progress appears before the first change notification
            // arrives.
            this.EventUpData();
        }

        /// <summary>
        /// Does nothing when either the label or the event is missing, so it is harmless to call
        /// after the event is cleared.
        /// </summary>
        private void EventUpData()
        {
            if (this.theEventCompleteSchedule != null)
            {
                if (this.m_aCDungeonEvent != null)
                {
                    this.theEventCompleteSchedule.text = this.m_aCDungeonEvent.GetProgressDesc();
                }
            }
        }

        public override void Init()
        {
            if (m_aEventButton != null)
            {
                UIEventListener.Get(m_aEventButton).onClick = EventButton;
            }

            base.Init();
        }


        private void EventButton(GameObject go)
        {
            if (this.m_aCDungeonEvent == null)
            {
                return;
            }

            // Each link in the chain is checked, so a click does nothing until dungeon info has
            // been loaded.
            if (CGameMaster.Instance.MoudlePlay == null) { return; }
            if (CGameMaster.Instance.MoudlePlay.LogicDungeon == null) { return; }
            if (CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo == null) { return; }
            
            var nodelist = CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo.Nodes;
            
            CDungeonNodeInfo tempCDungeonNodeInfo = null;

            if (nodelist != null)
            {
                // Linear search by node Id; the break keeps the first matching node.
                for (int i = 0; i < nodelist.Count; i++)
                {
                    if (nodelist[i].Id == m_aCDungeonEvent.NodeID)
                    {
                        tempCDungeonNodeInfo = nodelist[i];
                        break;
                    }
                }
            }

            if (tempCDungeonNodeInfo != null)
            {
                // 展示提示框

                UiMessageBoxLogic messageBoxLogic = new UiMessageBoxLogic();
                // The lambda captures the found node, and the go-to request is sent only if the
                // player confirms the box.
                UiMessageBoxLogic.DelegateBtnCallBack tempCall = () =>
                {
                    CGameMaster.Instance.MoudlePlay.LogicDungeon.SendGoToDungeonWolrd(tempCDungeonNodeInfo);
                };

               
                messageBoxLogic.OpenAskBox(90099991, tempCall, CTools.GetTextByStrID(90091357));

            }
            else
            {
                // When no node matches the event's NodeID, the player gets a notice instead of the
                // confirmation box.
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099463,0);
            }

        }


        public override void Release()
        {
            // Unsubscribing and clearing the reference stops the event from calling back into a
            // released entry.
            if (this.m_aCDungeonEvent != null)
            {
                this.m_aCDungeonEvent.DungeonEventUpData -= this.EventUpData;
                this.m_aCDungeonEvent = null;
            }

            base.Release();
        }

        /// <summary>
        /// Tells the small-task parent that this entry is of the dungeon-event kind.
        /// </summary>
        public override SmallTaskType GetSmallTaskType()
        {
            return SmallTaskType.DungeonEvent;
        }
    }

}
