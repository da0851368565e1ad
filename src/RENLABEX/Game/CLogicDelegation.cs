/*
 * Keeps the client's list of consigner NPCs in sync with the server and answers queries about
 * contacts, favor and name search. Create registers handlers for messages 456, 458 and 459, and
 * Release removes the same handlers, so Create must run before any messages arrive. Message 456
 * replaces the whole list, 458 marks an NPC as a contact or appends it, and 459 updates one NPC's
 * favor. Each of the three handlers raises EventUpdateConsingerList, except for a failed 458.
 * AddNPCToContacts only sends request 457; the list changes when the 458 reply arrives.
 */
using LiteExtra;
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Game.Manager;

namespace RENLABEX.Game
{
    //-----------------------------------------------------------------------------------------
    //--NPC托付逻辑-----------------------------------------------------------
    //-----------------------------------------------------------------------------------------
    public class CLogicDelegation : CLogicBase
    {
        /// <summary>
        /// Raised after the list changes through any of the three server handlers; the handlers
        /// skip it when nothing is subscribed.
        /// </summary>
        public delegate void DelegateUpdateConsingerList();
        public DelegateUpdateConsingerList EventUpdateConsingerList;

        /// <summary>
        /// Raised with the NPC id after a successful add to contacts, before
        /// EventUpdateConsingerList is raised.
        /// </summary>
        public delegate void DelegateAddNpcToContacts(int nNpcId);
        public DelegateAddNpcToContacts EventAddNpcToContacts;

        CMoudlePlay m_aMoudlePlay;                    // 玩法
        /// <summary>
        /// AllConsigners hands out this same instance, so callers holding it see it cleared and
        /// refilled when message 456 arrives.
        /// </summary>
        List<CConsignerInfo> m_ltAllConsigners = new List<CConsignerInfo>();    // 所有的委托人列表

        public List<CConsignerInfo> AllConsigners
        {
            get { return m_ltAllConsigners; }
        }

        /// <summary>
        /// 已经添加到通讯录的NPC
        /// </summary>
        public List<CConsignerInfo> AddressBookConsigners
        {
            get
            {
                // A new list is built on each get, keeping the original order. It is empty when no
                // entry has bIsInContacts set.
                List<CConsignerInfo> ltInfo = new List<CConsignerInfo>();
                for (int i = 0; i < m_ltAllConsigners.Count; i++)
                {
                    if (m_ltAllConsigners[i].bIsInContacts)
                    {
                        ltInfo.Add(m_ltAllConsigners[i]);
                    }
                }
                return ltInfo;
            }
        }

        public CLogicDelegation(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Create()
        {
            // These handlers are method references that must match the ones passed to the
            // unregister calls in Release, or they stay registered.
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SConsignerListMsg456>(456, ReceiveConsignerLisgMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SAddNPCToContactsResultMsg458>(458, ReceiveAddNpcToContactsMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SUpdateNPCFavorInfo459>(459, RecevieUpdateNpcFavorInfo);
            base.Create();
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
        }

        public override void Release()
        {
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SConsignerListMsg456>(456, ReceiveConsignerLisgMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SAddNPCToContactsResultMsg458>(458, ReceiveAddNpcToContactsMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SUpdateNPCFavorInfo459>(459, RecevieUpdateNpcFavorInfo);
            base.Release();
        }

        /// <summary>
        /// 是否在通讯录里面
        /// </summary>
        public bool IsInContacts(int nNpcId)
        {
            // Linear search where the first entry with the id decides; an id not in the list gives
            // false.
            for (int i = 0; i < m_ltAllConsigners.Count; i++)
            {
                if (m_ltAllConsigners[i].nNpcId == nNpcId)
                {
                    return m_ltAllConsigners[i].bIsInContacts;
                }
            }

            return false;
        }

        /// <summary>
        /// 获取友好度
        /// </summary>
        public int GetNpcFavor(int nNpcId)
        {
            // An unknown id returns 0, which cannot be told apart from an NPC whose favor is 0.
            for (int i = 0; i < m_ltAllConsigners.Count; i++)
            {
                if (m_ltAllConsigners[i].nNpcId == nNpcId)
                {
                    return m_ltAllConsigners[i].nFriendPoint;
                }
            }
            return 0;
        }


        /// <summary>
        /// 根据名字获取NPC，在通讯录里面找
        /// </summary>
        /// <param name="strNpcName"></param>
        /// <returns></returns>
        public List<CConsignerInfo> GetNpcByName(string strNpcName)
        {
            // Only contact entries are searched, and an entry whose id has no NpcData row is
            // skipped. string.Contains is a case-sensitive substring test, so an empty name
            // matches every contact that has a row, and a null name throws ArgumentNullException.
            List<CConsignerInfo> ltInfo = new List<CConsignerInfo>();
            for (int i = 0; i < m_ltAllConsigners.Count; i++)
            {                
                if (m_ltAllConsigners[i].bIsInContacts)
                {
                    NpcData aNpcData = null;
                    if (AData<NpcData>.Dict.TryGetValue(m_ltAllConsigners[i].nNpcId, out aNpcData))
                    {
                        if (aNpcData.name.Contains(strNpcName))
                        {
                            ltInfo.Add(m_ltAllConsigners[i]);
                        }
                    }
                }
            }

            return ltInfo;
        }

        public void AddNPCToContacts(int nNpcId)
        {
            message.CAddNPCToContactsMsg457 msg = new message.CAddNPCToContactsMsg457();
            msg.npcId = nNpcId;
            // The local list is not touched here; ReceiveAddNpcToContactsMsg applies the result.
            ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);
        }

        private void ReceiveConsignerLisgMsg(message.SConsignerListMsg456 msg)
        {
            // Full replacement: any contact flags set locally are lost unless the server's list
            // carries them.
            m_ltAllConsigners.Clear();
            for (int i = 0; i < msg.consigners.Count; i++)
            {
                CConsignerInfo info = new CConsignerInfo(msg.consigners[i]);
                m_ltAllConsigners.Add(info);
            }

            if (EventUpdateConsingerList != null)
                EventUpdateConsingerList();            
        }

        private void ReceiveAddNpcToContactsMsg(message.SAddNPCToContactsResultMsg458 msg)
        {
            // A failed result is ignored entirely: no notice, popup or event.
            if (msg.success)
            {
                // isNew stays true only when no entry with this id was found,
                // and then a new entry is appended.
                bool isNew = true;
                for (int i = 0; i < m_ltAllConsigners.Count; i++)
                {
                    if (m_ltAllConsigners[i].nNpcId == msg.npcId)
                    {
                        m_ltAllConsigners[i].bIsInContacts = true;
                        isNew = false;
                        break;
                    }
                }
                if (isNew)
                {
                    // The appended entry gets only the id and the contact flag; its other fields
                    // keep whatever the parameterless constructor gives.
                    CConsignerInfo info = new CConsignerInfo();
                    info.nNpcId = msg.npcId;
                    info.bIsInContacts = true;
                    m_ltAllConsigners.Add(info);
                }
                
                // Both lookups use the dictionary indexer, so text entry 90091190 and an NpcData
                // row for msg.npcId must exist, or KeyNotFoundException is thrown before the
                // events below are raised.
                m_aMoudlePlay.ShowNotice(string.Format(AData<TxtData>.Dict[90091190].Txt, AData<NpcData>.Dict[msg.npcId].name));

                if (msg.needAlert)
                {
                    // When the server asks for an alert, a dialogue popup for this NPC is queued
                    // with PopupManager rather than shown at once.
                    var info = new PopupNpcInfo();
                    info.NpcId = msg.npcId;
                    info.m_ePopupType = E_Popup.Dialogue;
                    PopupManager.aPopupManager.AddTask(info);
                }

                if (EventAddNpcToContacts != null)
                    EventAddNpcToContacts(msg.npcId);

                if (EventUpdateConsingerList != null)
                    EventUpdateConsingerList();
            }
        }

        private void RecevieUpdateNpcFavorInfo(message.SUpdateNPCFavorInfo459 msg)
        {
            // Only the first matching entry is updated. An unknown NPC id adds no entry, but the
            // list event is still raised.
            for (int i = 0; i < m_ltAllConsigners.Count; i++)
            {
                if (m_ltAllConsigners[i].nNpcId == msg.npcId)
                {
                    m_ltAllConsigners[i].nFriendPoint = msg.favor;
                    break;
                }
            }

            if (EventUpdateConsingerList != null)
                EventUpdateConsingerList();
        }
    }
}
