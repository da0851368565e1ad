/*
 * Tracks the player's stamps and stamp sets against the server. Stamp objects are built lazily
 * from the StampData table and cached by id, stamp sets are created from the 563 reply, and the
 * 565 and 566 messages mark stamps as owned. HasStampParam sends the requests and counts the
 * replies still expected in m_nSendIndex. The 563 and 565 handlers count down through UpdateHandel
 * and fire the gathered callbacks when the count reaches zero. Create registers the three handlers
 * and Release removes the same three.
 */
using message;
using RENLABEX.Net;
using UnityEngine;
using System.Collections.Generic;
using System;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    public class CLogicStamp : CLogicBase
    {
        /// <summary>
        /// Cache of stamps by id, created on first use by the indexer or by a handler.
        /// </summary>
        private Dictionary<int, Stamp> m_dicStamp;
        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Stamp sets by id; stays null until the first 563 reply, and HasStampParam checks that
        /// null to decide whether to request the sets.
        /// </summary>
        private Dictionary<int, StampCover> m_dirStampCover;

        private List<StampCover> m_ltStampCover; 
        /// <summary>
        /// 印章
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Stamp this[int id]
        {
            get {

                // Builds and caches the stamp on first access. An id with no StampData returns
                // null and is not cached, so it is looked up again next time.
                if (m_dicStamp == null)
                {
                    m_dicStamp = new Dictionary<int, Stamp>();
                }
                if (!m_dicStamp.ContainsKey(id))
                {
                    Stamp stamp = CreateStamp(id);
                    if (stamp == null) return null;
                    m_dicStamp.Add(id, stamp);
                }

                return m_dicStamp[id];
            }

        }
        /// <summary>
        /// 印章组 list
        /// </summary>
        public List<StampCover> StampCoverList
        {
            get
            {
                if (m_ltStampCover == null)
                {
                    // Built once from the set dictionary, so sets added by later 563 replies are
                    // not in it. Reading it before any 563 reply passes null to the List
                    // constructor, which throws.
                    m_ltStampCover = new List<StampCover>(m_dirStampCover.Values);
                }
                return m_ltStampCover;
            }
        }

     

    

        /// <summary>
        /// 获得印章组
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public StampCover GetStampCover(int Id)
        {
            if (m_dirStampCover != null && m_dirStampCover.ContainsKey(Id))
            {
                return m_dirStampCover[Id];
            }

            return null;
        }

        private UiStampLogic m_aUiStampLogic;

        /// <summary>
        /// ui的印章逻辑
        /// </summary>
        public UiStampLogic UIStampLogic
        {
            get
            {
                if (m_aUiStampLogic == null)
                {
                    m_aUiStampLogic = new UiStampLogic(m_iMoudlePlay);
                }
                return m_aUiStampLogic;

            }
        }


        public CLogicStamp(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public void Create()
        {
           
            ATPackage.Instance.RegistResponseCallback<SPackageResultMsg563>(563, HandleSPackageResultMsg);
            ATPackage.Instance.RegistResponseCallback<SStampsProgressMsg565>(565, HandleSStampsProgressMsg);
            ATPackage.Instance.RegistResponseCallback<SupdateStampsMsg566>(566, HandleSupdateStampsMsg);
        }
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SPackageResultMsg563>(563, HandleSPackageResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SStampsProgressMsg565>(565, HandleSStampsProgressMsg);
            ATPackage.Instance.UnregistResponseCallBack<SupdateStampsMsg566>(566, HandleSupdateStampsMsg);
        }


        /// <summary>
        /// Callbacks waiting for all outstanding replies; cleared after they fire.
        /// </summary>
        private Action HandelStampParam;
        /// <summary>
        /// Number of replies still expected.
        /// </summary>
        private int m_nSendIndex;
        /// <summary>
        /// 获取 印章通讯数据
        /// </summary>
        /// <returns></returns>
        public bool HasStampParam( Action EventStamp)
        {
            // Example: the first call with no sets sends both requests, and the count goes from 0
            // to 2. The 563 reply takes it to 1 and the 565 reply to 0, which fires the callback.
            // A later call sends only the progress request, so one reply is enough.
            if (m_nSendIndex < 0) m_nSendIndex = 0;
            if (m_dirStampCover == null)
            {
                SendCRequestPackageMsg();
                m_nSendIndex++;
            }
            SendSStampsProgressMsg();
            m_nSendIndex++;
            HandelStampParam += EventStamp;
            return m_nSendIndex == 0;
        }

        void UpdateHandel()
        {
            // Called once per 563 or 565 reply. At zero or below it fires and clears the callbacks
            // and pins the count at 0, so extra replies never drive it negative.
            m_nSendIndex--;
            if (m_nSendIndex <= 0)
            {
                if (HandelStampParam != null)
                {
                    HandelStampParam();
                }
                HandelStampParam = null;
                m_nSendIndex = 0;
            }
        }

        public void SendCRequestPackageMsg()
        {
            CRequestPackageMsg578 sendData = new CRequestPackageMsg578();
            ATPackage.Instance.SendToServer(sendData, m_iMoudlePlay.Master.NetGame);
        }

        public void SendSStampsProgressMsg()
        {
            CRequestStampsProgressMsg564 sendData = new CRequestStampsProgressMsg564();
            ATPackage.Instance.SendToServer(sendData, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// A stamp not seen before is created; the reported stamp is marked owned and shown.
        /// </summary>
        void HandleSupdateStampsMsg(SupdateStampsMsg566 _GameData)
        {
            if (m_dicStamp == null)
            {
                m_dicStamp = new Dictionary<int, Stamp>();
            }

            Stamp stamp = null;
            if (!m_dicStamp.ContainsKey(_GameData.stampsId))
            {
                stamp = CreateStamp(_GameData.stampsId);
                if (stamp != null)
                {
                    m_dicStamp.Add(_GameData.stampsId, stamp);
                }
            }
            else
            {
                stamp = m_dicStamp[_GameData.stampsId];
            }
            if (stamp != null)
            {
                // Unlike the progress reply, this does not touch the reply count, so it never
                // fires waiting callbacks.
                stamp.UpdateParam(true);
                m_iMoudlePlay.UICommonNotice.PlayStampFinsh(stamp);
            }
        }

        void HandleSStampsProgressMsg(SStampsProgressMsg565 _GameData)
        {
            //返回已完成的印章列表
            if (m_dicStamp == null)
            {
                m_dicStamp = new Dictionary<int, Stamp>();
            }

            Stamp stamp = null;
            // Each listed id is marked owned: cached ids are reused and ids with no template are
            // skipped. Stamps missing from the list are left as they were.
            for (int i = 0; i < _GameData.stampsId.Count; i++)
            {
                if (!m_dicStamp.ContainsKey(_GameData.stampsId[i]))
                {
                    stamp = CreateStamp(_GameData.stampsId[i]);
                    if (stamp != null)
                    {
                        m_dicStamp.Add(_GameData.stampsId[i], stamp);
                    }
                }
                else
                {
                    stamp = m_dicStamp[_GameData.stampsId[i]];
                }
                
                if (stamp != null)
                {
                    stamp.UpdateParam(true);
                }
            }
            UpdateHandel();
        }

        void HandleSPackageResultMsg(SPackageResultMsg563 _GameData)
        {
            //返回已完成的印章套装列表
            if (m_dirStampCover == null)
            {
                m_dirStampCover = new Dictionary<int, StampCover>();
            }

            for (int i = 0; i < _GameData.packagegId.Count; i++)
            {
                // Sets already known are kept, so repeated replies add only new ids.
                if (!m_dirStampCover.ContainsKey(_GameData.packagegId[i]))
                {
                    m_dirStampCover.Add(_GameData.packagegId[i], new StampCover(_GameData.packagegId[i], this));
                }
            }
            UpdateHandel();
        }


        /// <summary>
        /// 创建印章
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private Stamp CreateStamp(int id)
        {
            Data.StampData stampData = null;
            // When the id is not in the table, stampData stays null and the method returns null.
            AData<RENLABEX.Data.StampData>.Dict.TryGetValue(id, out stampData);

            if (stampData != null)
            {
                return new Stamp(stampData);
            }
            return null;
        }
    }
}
