/*
 * Holds client-side state for an acupoint-finding exploration. The three info classes carry
 * per-entry values, each looking up its config template by id on every read, and two of them
 * expose a countdown. CTeamTargetFindAcupoint keeps the current state, world, data id and selected
 * target, overwritten by UpdateByMsg or UpdateTargetState or partly cleared by
 * ResetFindAcuPointData, and each of these calls raises EventUpdate so listeners can refresh.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Game
{
    public class FindAcupointShareInfo
    {
        public string id;

        public int modelId;

        public int quality;

        private float _lastTimeStart;
        private float _lastTime;
        /// <summary>
        /// Setting records Time.time with the value, so reads return the remaining time in
        /// milliseconds; e.g. set 10, read 3 seconds later gives (10 - 3) * 1000 = 7000, and a set
        /// value of 0 always reads 0.
        /// </summary>
        public int lastTime
        {
            get
            {
                return _lastTime == 0 ? 0 : (int)((_lastTime - (UnityEngine.Time.time - _lastTimeStart)) * 1000);
            }
            set
            {
                _lastTimeStart = UnityEngine.Time.time;
                _lastTime = value;
            }
        }

        public int lastCount;

        public string createName;

        public int eventWorldId;

        /// <summary>
        /// Looked up on each access; returns null when modelId has no entry in the loaded data.
        /// </summary>
        public WorldExploreEventData Template
        {
            get
            {
                WorldExploreEventData temp = null;
                AData<WorldExploreEventData>.Dict.TryGetValue(modelId, out temp);
                return temp;
            }
        }

        public WorldData World
        {
            get
            {
                WorldData temp = null;
                AData<WorldData>.Dict.TryGetValue(eventWorldId, out temp);
                return temp;
            }
        }
    }

    public class FindAcupointFengshuishiInfo
    {
        public int career;

        public int level;

        public string name;

        public int sex;

        private float _lastTimeStart;
        private float _lastTime;
        /// <summary>
        /// Same countdown scheme as FindAcupointShareInfo.lastTime: seconds in, remaining
        /// milliseconds out, 0 stays 0.
        /// </summary>
        public int lastTime
        {
            get
            {
                return _lastTime == 0 ? 0 : (int)((_lastTime - (UnityEngine.Time.time - _lastTimeStart)) * 1000);
            }
            set
            {
                _lastTimeStart = UnityEngine.Time.time;
                _lastTime = value;
            }
        }
        /// <summary>
        /// Keyed by level, not by career; null when the level has no entry.
        /// </summary>
        public FengShuiLevelData Template
        {
            get
            {
                FengShuiLevelData temp = null;
                AData<FengShuiLevelData>.Dict.TryGetValue(level, out temp);
                return temp;
            }
        }
    }


    public class FindAcupointAreaInfo
    {
        public int eventId;
        /// <summary>
        /// Resolved from eventId on each read, null if absent.
        /// </summary>
        public WorldExploreEventData Template
        {
            get
            {
                WorldExploreEventData temp = null;
                AData<WorldExploreEventData>.Dict.TryGetValue(eventId, out temp);
                return temp;
            }
        }

        public int organSprId;

        public FindAcupointAreaState state;

        public Vector2 m_v2Pos;

        public string m_strName;

        public int quality;
    }

    public class CTeamTargetFindAcupoint
    {
        public delegate void DelegateUpdate(CTeamTargetFindAcupoint aDetial);
        public DelegateUpdate EventUpdate;

        private E_FindAcupointState m_eState;
        public E_FindAcupointState State
        {
            get { return m_eState; }
        }

        private int m_nFindAcupointWorldId;
        public int FindAcupointWorldId
        {
            get { return m_nFindAcupointWorldId; }
        }

        private int m_nFindAcupointDataId;
        public int FindAcupointDataId
        {
            get { return m_nFindAcupointDataId; }
        }

        private int m_nCurSelectAimSpriteId = 0;
        public int CurSelectAimSpriteId { get { return m_nCurSelectAimSpriteId; } set { m_nCurSelectAimSpriteId = value; } }

        private List<int> m_ltOpendDoor = new List<int>();
        /// <summary>
        /// ToArray hands out a new array, so callers cannot change the internal list through it.
        /// </summary>
        public int[] OpendDoor { get { return m_ltOpendDoor.ToArray(); } }

        private List<int> m_ltBaGuaTempBuff = new List<int>();
        public int[] BaGuaTempBuff { get { return m_ltBaGuaTempBuff.ToArray(); } }

        /// <summary>
        /// A null message returns at once, leaving state untouched and raising no event.
        /// </summary>
        public void UpdateByMsg(message.RoleExploreInfo msg, bool bReconnectSuccess = false)
        {
            if (msg == null)
            {
                return;
            }

            var eCurState = (E_FindAcupointState)msg.state;
            // Only after a reconnect, and only if the server state differs from the cached one, is
            // the player shown a notice box and any open guide closed; the comparison must run
            // before m_eState is overwritten.
            if (bReconnectSuccess && eCurState != m_eState)
            {
                RENLABEX.Ui.UiMessageBoxLogic tLogic = new RENLABEX.Ui.UiMessageBoxLogic();
                tLogic.OpenSingleBtnBox(CTools.GetTextByStrID(90097145), CTools.GetTextByStrID(90097144));
                if (CGameMaster.Instance.MoudlePlay.UIGuideLogic.IsShowing)
                {
                    CGameMaster.Instance.MoudlePlay.UIGuideLogic.Close();
                }
            }
            m_eState = eCurState;

            m_nFindAcupointWorldId = msg.worldId;
            m_nFindAcupointDataId = msg.exploreModelId;
            m_nCurSelectAimSpriteId = msg.currAreaOrganId;
            // Door and buff lists are emptied on every message, since nothing here refills them
            // from msg.
            m_ltOpendDoor.Clear();
            m_ltBaGuaTempBuff.Clear();

            if (EventUpdate != null)
            {
                EventUpdate.Invoke(this);
            }
        }

        /// <summary>
        /// Clears only the selected target and world id; state and data id keep their last values.
        /// </summary>
        public void ResetFindAcuPointData()
        {
            m_nCurSelectAimSpriteId = 0;
            m_nFindAcupointWorldId = 0;
            if (EventUpdate != null)
            {
                EventUpdate.Invoke(this);
            }
        }

        /// <summary>
        /// Returns the previous state so the caller can compare it with the new one.
        /// </summary>
        public int UpdateTargetState(int nState)
        {
            var eOldState = m_eState;
            m_eState = (E_FindAcupointState)nState;
            if (EventUpdate != null)
            {
                EventUpdate.Invoke(this);
            }
            return (int)eOldState;
        }

        public int GetState()
        {
            return (int)m_eState;
        }
    }
}
