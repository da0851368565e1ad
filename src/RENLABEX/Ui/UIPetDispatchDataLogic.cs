/*
 * Keeps the client's list of pet dispatch tasks and tells listeners when it changes. Create
 * registers handlers for the full-list message (2020) and the single-task message (2022), then
 * asks the server for the list. The full-list handler rebuilds m_dispatchArr and starts a
 * one-second repeating timer. The timer moves running tasks whose time has passed to the
 * awards-available state and updates the pet-dispatch red point. Release undoes all of this, so
 * each Create should be paired with one Release.
 */
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using UnityEngine;
using System;
using System.Collections.Generic;
namespace RENLABEX.Ui
{
    public class UIPetDispatchDataLogic
    {
        /// <summary>
        /// Raised after a 2020 message has rebuilt the whole task list.
        /// </summary>
        public Action OnDataListUpdate; // 派遣任务列表数据更新时发起的回调
        public Action<int, int> OnDataListItemUpdate; // 派遣任务列表数据，某个Item更新时发起的回调 参数{ 任务ID, 派遣成功失败标准 }
        public List<PetDispatchItemVO> GetDispatchList()
        {
            // Hands out a new list with the same item objects, so callers can reorder or trim it
            // without touching m_dispatchArr.
            return m_dispatchArr.GetRange(0, m_dispatchArr.Count);
        }

        /// <summary>
        /// Taken as-is from the last 2020 message; its unit is whatever the server sends.
        /// </summary>
        public long NextRefreshTime
        {
            get;
            private set;
        }

        private RENLABEX.Game.CLogicPet m_logicPet;

        /// <summary>
        /// 设置逻辑，并请求派遣数据
        /// </summary>
        public void Create(RENLABEX.Game.CLogicPet logic) 
        {
            m_logicPet = logic;
            // Handlers are registered before the request is sent so the reply cannot arrive
            // unhandled.
            ATPackage.Instance.RegistResponseCallback<SGhostPetDispatchUI2020>((short)ProtocolId.Server.SGhostPetDispatchUI2020, Received_SGhostPetDispatchUI2020);
            ATPackage.Instance.RegistResponseCallback<SDispatchTaskInfo2022>((short)ProtocolId.Server.SDispatchTaskInfo2022, Received_SDispatchTaskInfo2022);

            logic.UIPetDispatchMainLogic.Send_CGhostPetDispatchUI2019();
        }

        /// <summary>
        /// 派遣任务状态发生变化时，在1秒内启动。方便客户端处理红点
        /// </summary>
        private void StartCheckRedPoint()
        {
            // With no tasks there is nothing to time, so no timer is started.
            if (m_dispatchArr.Count == 0)
            {
                return;
            }

            // Stopping timers owned by m_timerObj first keeps repeated 2020 messages from stacking
            // several repeating timers.
            TimeCallBack.StopAllSelf (m_timerObj);
            TimeCallBack.BeginForNormalCallBack(m_timerObj, 1f, CheckRedPoint, TimeCallBack.E_Style.E_Style_Repeat);
            // Runs one check right away so the state is correct before the first tick.
            CheckRedPoint(m_timerObj);
        }

        private void StopCheckRedPoint()
        {
            TimeCallBack.StopAllSelf(m_timerObj);
        }

        /// <summary>
        /// Used only as the owner key for this instance's timers, so StopAllSelf stops just them.
        /// </summary>
        private object m_timerObj = new object();

        public void CheckRedPoint(object iTarget)
        {
            // Ends the repeating timer once the logic is released or the list is empty.
            if (m_logicPet == null ||  m_dispatchArr.Count == 0)
            {
                StopCheckRedPoint();
                return;
            }

            for (int i = 0; i < m_dispatchArr.Count; ++i)
            {
                PetDispatchItemVO itemVO = m_dispatchArr[i];
                // A task is due when realtimeSinceStartup reaches surplusTimeStart plus
                // surplusTime, both on the same clock; for example start 100 and duration 60
                // becomes due at 160 seconds.
                if (!itemVO.isLock && itemVO.status == DispatchStatus.RECEIVED && Time.realtimeSinceStartup >= itemVO.surplusTimeStart + itemVO.surplusTime)
                {
                    itemVO.status = DispatchStatus.AWARDS_AVAILABLE;
                    if (OnDataListItemUpdate != null)
                    {
                        // Locally detected completions report 0 as the result argument, unlike the
                        // server-driven update.
                        OnDataListItemUpdate(itemVO.id, 0);
                    }
                }
            }

            UpdateRedPoint();
        }

        private List<PetDispatchItemVO> m_dispatchArr = new List<PetDispatchItemVO>();
        private void Received_SDispatchTaskInfo2022(message.SDispatchTaskInfo2022 msg) 
        {
            // Tasks with id 0 or below never match, and a task id not in the list is ignored.
            var itemVO = m_dispatchArr.Find(p => p.id > 0 && p.id == msg.info.taskId);
            if (itemVO != null)
            {
                itemVO.UpdateMsgInfo(msg.info);

                if (OnDataListItemUpdate != null)
                {
                    // Passes the server's dispatchResult on to the UI.
                    OnDataListItemUpdate(itemVO.id, msg.info.dispatchResult);
                }
                UpdateRedPoint();
            }
        }

        private void Received_SGhostPetDispatchUI2020(message.SGhostPetDispatchUI2020 msg) 
        {
            // Each 2020 message replaces the whole list.
            m_dispatchArr.Clear();

            NextRefreshTime = msg.nextRefreshTime;

            for (int i = 0; i < msg.info.Count; ++i)
            {
                PetDispatchItemVO itemVO = new PetDispatchItemVO();
                itemVO.id = msg.info[i].taskId;
                // Entries with task id 0 are logged and dropped.
                if (itemVO.id == 0 )
                {
                    Debug.LogError("特别注意 2020消息数据有id==0的数据，已忽略");
                    continue;
                }

                // Entries whose dispatchRes is null once the id is set are logged and dropped, so
                // only usable tasks reach the list.
                if (itemVO.dispatchRes == null)
                {
                    Debug.LogError("特别注意 2020消息 前端找不到数据，请确认前端配表是否最新，已忽略 id==" + itemVO.id);
                    continue;
                }
                itemVO.UpdateMsgInfo(msg.info[i]);
                m_dispatchArr.Add(itemVO);
            }

            if (OnDataListUpdate != null)
            {
                OnDataListUpdate();
            }
            // Restarts the timer for the new list; StartCheckRedPoint leaves the old timer running
            // if the new list is empty.
            StartCheckRedPoint();
            UpdateRedPoint();
        }

        public bool IsPetDispatching(CPetModel model)
        {
            if (model == null)
            {
                return false;
            }

            // Pets are matched by SpriteID against each unlocked task's dispatchingPets; locked
            // tasks are never counted.
            string petSpriteID = model.SpriteID;
            for (int i = 0; i < m_dispatchArr.Count; ++i)
            {
                PetDispatchItemVO itemVO = m_dispatchArr[i];
                if (!itemVO.isLock)
                {
                    if (itemVO.dispatchingPets != null && itemVO.dispatchingPets.IndexOf(petSpriteID) != -1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void UpdateRedPoint()
        {
            if(m_logicPet == null || m_logicPet.MoudlePlay == null || m_logicPet.MoudlePlay.LogicRedPoint == null)
            {
                return;
            }
            // Pushes the value of GetRedPoint for the pet-dispatch function; skipped silently when
            // any part of the chain is missing.
            m_logicPet.MoudlePlay.LogicRedPoint.ChangeRedPointState(RENLABEX.Game.RedPointFunctionType.PetDispatch, GetRedPoint(),true);
        }

        public bool GetRedPoint()
        {
            // hasBubble is never changed, so the result is true exactly when at least one unlocked
            // task is awards-available.
            bool hasBubble = true; // 是否有气泡显示，气泡显示的红点不计数

            bool hasState = false;
            for (int i = 0; i < m_dispatchArr.Count; ++i)
            {
                PetDispatchItemVO itemVO = m_dispatchArr[i];
                if (!itemVO.isLock && itemVO.status == DispatchStatus.AWARDS_AVAILABLE)
                {
                    hasState |= hasBubble;
                }
            }
            return hasState;
        }

        public void Release()
        {
            // Clearing m_logicPet first also makes any timer tick still pending stop itself
            // through CheckRedPoint.
            m_logicPet = null;
            m_dispatchArr.Clear();
            StopCheckRedPoint();
            OnDataListUpdate = null;
            OnDataListItemUpdate = null;

            // Unregisters the same handlers Create registered, so no message reaches a released
            // instance.
            ATPackage.Instance.UnregistResponseCallBack<SGhostPetDispatchUI2020>((short)ProtocolId.Server.SGhostPetDispatchUI2020, Received_SGhostPetDispatchUI2020);
            ATPackage.Instance.UnregistResponseCallBack<SDispatchTaskInfo2022>((short)ProtocolId.Server.SDispatchTaskInfo2022, Received_SDispatchTaskInfo2022);
        }
    }
}
