/*
 * Shows or hides one red dot GameObject for one red point type. The type is stored as the
 * serialized int m_nRedPointId and exposed as the RedPointFunctionType enum. Init registers
 * RedPointStateChange(bool) with LogicRedPoint and applies the current state straight away.
 * OnEnable does the same once per enable when a non-zero type is set. Release unregisters the
 * handler, and OnDestroy releases while keeping the stored type.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiCommonRedPointPanel : MonoBehaviour {
        [SerializeField, Tooltip("红点")]
        public GameObject m_uiRedPoint;
        [SerializeField, Tooltip("红点类型")]
        public int m_nRedPointId;

        /// <summary>
        /// Reads and writes the serialized int, so a type set in the inspector and one set in code
        /// share the same storage.
        /// </summary>
        public RedPointFunctionType m_aRedPointFunctionType { get { return (RedPointFunctionType)m_nRedPointId; } set { m_nRedPointId = (int)value; } }

        CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Reset in OnDisable, so each new enable initialises again.
        /// </summary>
        bool inited = false;
    
        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        void OnEnable()
        {

            m_iMoudlePlay = RENLABEX.Game.CGameMaster.Instance.MoudlePlay;
            // inited becomes true even when the type is zero, so no further attempt is made until
            // the object is disabled.
            if(!inited && m_iMoudlePlay != null && MoudlePlay.LogicRedPoint != null)
            {
                if(m_aRedPointFunctionType != 0)
                {
                    Init(RENLABEX.Game.CGameMaster.Instance.MoudlePlay, 0);
                }
                inited = true;
            }
        }

        void OnDisable()
        {
            inited = false;
        }

        public void Init(RENLABEX.Game.CMoudlePlay moudlePlay, RedPointFunctionType aType = 0)
        {
            m_iMoudlePlay = moudlePlay;
            if(m_iMoudlePlay == null || MoudlePlay.LogicRedPoint == null)return;
            // Passing None keeps the current type. Callers can therefore set m_nRedPointId first
            // and then pass only the module.
            if (aType != RedPointFunctionType.None)
            {
                m_aRedPointFunctionType = aType;
            }
            MoudlePlay.LogicRedPoint.RegistRedPointEvt((int)m_aRedPointFunctionType, RedPointStateChange);
            bool iBool = m_iMoudlePlay.LogicRedPoint.CheckRedPointState(m_aRedPointFunctionType);
            // Applies the current state now instead of waiting for the next event.
            RedPointStateChange(iBool);
        }

        /// <summary>
        /// 释放
        /// </summary>
        /// <param name="clearType">是否清除 m_nRedPointId 值</param>
        public void Release(bool clearType = true)
        {
            if(m_iMoudlePlay != null && MoudlePlay.LogicRedPoint != null)
            {
                // Unregisters with the current type, so this has to happen before the type is
                // cleared below.
                MoudlePlay.LogicRedPoint.UnRegistRedPointEvt((int)m_aRedPointFunctionType, RedPointStateChange);
            }
            if (clearType)
            {
                m_aRedPointFunctionType = RedPointFunctionType.None;
            }
        }

        void OnDestroy()
        {
            // Passing false keeps m_nRedPointId, so the type survives destruction.
            Release(false);
        }

        public void RedPointStateChange(RedPointFunctionType aType, bool bState)
        {
            // Events for other red point types are ignored.
            if (aType == m_aRedPointFunctionType)
            {
                if (m_uiRedPoint != null)
                {
                    m_uiRedPoint.SetActive(bState);
                }
            }
        }
        public void RedPointStateChange(bool bState)
        {
            if (m_uiRedPoint != null)
            {
                m_uiRedPoint.SetActive(bState);
            }
        }

    }
}
