/*
 * A message record that holds a number, a context id, one payload and a delay. When the record is
 * built, a positive delay becomes an absolute deadline on Unity's real-time clock.
 */
using System;
using UnityEngine;

namespace RENLABEX.Engine
{
	public class Delegram
	{
		/// <summary>
		/// A struct argument binds to this overload because ValueType is more specific than object,
		/// so structs go to ValuePara. Reference types go to the other constructor and ObjPara.
		/// </summary>
		public Delegram(int contexId, int nMsgNo, ValueType aValuePara, float fDelayTime)
        {
            _contexId = contexId;
			m_nMsgNo = nMsgNo;
			m_fDelayTime = fDelayTime;
			m_aValuePara = aValuePara;
            PerfomatTime();
		}

		public Delegram(int contexId, int nMsgNo, object aObjPara, float fDelayTime)
        {
            _contexId = contexId;
			m_nMsgNo = nMsgNo;
			m_fDelayTime = fDelayTime;
			m_aObjPara = aObjPara;
            PerfomatTime();
		}

        private void PerfomatTime()
        {
 			// Example: a delay of 2 created at real time 10.5 stores 12.5. Zero or negative delays
 			// stay unchanged.
 			if(m_fDelayTime > 0.0f)
			{
				m_fDelayTime += Time.realtimeSinceStartup;
			}
        }

        private int _contexId=0;
        public int ContexId
        {
            get
            {
                return _contexId;
            }
        }

		private int m_nMsgNo;
		public int MsgNo
		{
			get {return m_nMsgNo;}
		}

		private float m_fDelayTime;
		public float DelayTime
		{
			get {return m_fDelayTime;}
		}

		private ValueType m_aValuePara;
		public ValueType ValuePara
		{
			get {return m_aValuePara;}
		}

		private object m_aObjPara;
		public object ObjPara
		{
			get {return m_aObjPara;}
		}
	};
}
