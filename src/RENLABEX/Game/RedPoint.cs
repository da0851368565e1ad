using LiteExtra;
using System.Collections.Generic;

namespace RENLABEX.Game
{
    /// <summary>
    /// 功能点,START_ID_PATTERN   94000001
    /// </summary>
    public class RedPoint
    {
        /// <summary>
        /// 功能类型
        /// </summary>
        private RedPointFunctionType m_aType;
        /// <summary>
        /// 子红点数据
        /// </summary>
        List<RedPoint> m_ltChild;
        /// <summary>
        /// 父红点数据
        /// </summary>
        List<RedPoint> m_ltParent; 
        /// <summary>
        /// 状态
        /// </summary>
        bool m_bState;


        /// <summary>
        /// Starts with no parent or child lists; they stay null until the owning logic wires the
        /// tree, so reading them earlier throws.
        /// </summary>
        public RedPoint(RedPointFunctionType _type)
        {
            this.m_aType = _type;
        }

        /// <summary>
        /// 小红点类型
        /// </summary>
        public RedPointFunctionType RedType { get { return m_aType; } }

        /// <summary>
        /// 父级红点列表
        /// </summary>
        public List<RedPoint> ParentRedPointList { get { return m_ltParent; } }

        /// <summary>
        /// 子集红点列表
        /// </summary>
        public List<RedPoint> ChildRedPointList { get { return m_ltChild; } }

        /// <summary>
        /// 小红点状态
        /// </summary>
        public bool State { get { return m_bState; } set { m_bState = value; } }

        /// <summary>
        /// The list is kept as given, not copied, so later changes to it by the caller show up
        /// here.
        /// </summary>
        public void SetParentRedPoint(List<RedPoint> parent)
        {
            m_ltParent = parent;
        }

        /// <summary>
        /// Children are the points that name this one among their parents; the caller builds that
        /// list after every parent list is set.
        /// </summary>
        public void SetChildRedPoint(List<RedPoint> ltPoints)
        {
            m_ltChild = ltPoints;
        }

    }
}
