using System.Collections.Generic;

namespace LiteCommon
{
    public class TimeMaker<TOwner>
    {
        public class TimeNode
        {
            public float NextTime;
            public float ElapsedTime;

            /// <summary>
            /// Returns true to end the node; false keeps it repeating every NextTime.
            /// </summary>
            public CallbackTimeEnd Call;
            /// <summary>
            /// Starts false, so a node stays until its callback returns true; the same tick then
            /// removes it.
            /// </summary>
            public bool IsOver = false;
        }

        public delegate bool CallbackTimeEnd(TOwner _Owner);

        private TOwner m_Owner;
        private IList<TimeNode> m_NodeList = new List<TimeNode>();

        public TimeMaker(TOwner _Owner)
        {
            m_Owner = _Owner;
        }

        public static TimeMaker<TOwner> operator +(TimeMaker<TOwner> _Maker, TimeNode _Node)
        {
            if (_Node == null)
            {
                return _Maker;
            }

            _Maker.m_NodeList.Add(_Node);

            return _Maker;
        }

        public void Tick(float _Delta)
        {
            for (int i = 0; i < m_NodeList.Count; i++)
            {
                TimeNode _Node = m_NodeList[i];
                _Node.ElapsedTime += _Delta;

                // A large delta fires the callback several times in one tick, e.g. NextTime 1 and
                // delta 3.5 gives 3 calls. A NextTime of zero or less leaves this loop only once
                // the callback returns true.
                while (!_Node.IsOver && _Node.ElapsedTime > _Node.NextTime)
                {
                    _Node.ElapsedTime -= _Node.NextTime;
                    // Once a call returns true, no further calls run in this tick and the node is
                    // removed.
                    _Node.IsOver = _Node.Call(m_Owner);
                }
            }

            // Removal comes after all callbacks so indices stay valid during the first loop; i
            // only moves forward when nothing is removed.
            for (int i = 0; i < m_NodeList.Count; )//移除IsOver的结点
            {
                TimeNode _Node = m_NodeList[i];
                if (_Node.IsOver)
                {
                    if (m_NodeList.Remove(_Node))
                    {
                        continue;
                    }
                }
                i++;
            }
        }
    }
}
