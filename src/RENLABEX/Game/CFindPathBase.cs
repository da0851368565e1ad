/*
 * Pathfinding request parameters: the base class holds the target kind, priority level,
 * destination world id and aim distance, and each subclass fixes the kind through its base
 * constructor, so Type has no setter. The subclasses add the target data: a server position, a
 * client (Unity) position, an NPC, an organ or a union. Server positions are stored as given and
 * converted to client coordinates through MapConfig.Instance.ToClient each time they are read.
 */
using UnityEngine;

using RENLABEX.UI;
using RENLABEX.Map;


namespace RENLABEX.Game
{
    public class CFindPathParaBase
    {
        /// <summary>
        /// Untyped extra payload carried with the request; nothing in these classes reads or writes
        /// it.
        /// </summary>
        public object UD_PARA;

        E_FindPathType m_eType;
        /// <summary>
        /// Stays User unless the three-argument constructor or the Level setter supplies another
        /// level.
        /// </summary>
        E_FindPathLevel m_eLevel = E_FindPathLevel.User;
		int m_nDstWorldId;
		float m_fAimDistance;

		public int DstWorldId
		{
			get {
				return m_nDstWorldId;
			}
			set {
				m_nDstWorldId = value;
			}
		}
        public  E_FindPathLevel Level
        {
            get
            {
                return m_eLevel;
            }
            set
            {
                m_eLevel = value;
            }
        }
        public E_FindPathType Type
        {
            get {
                return m_eType;
            }
        }
		
		public float AimDistance
		{
			get {
				return m_fAimDistance;
			}
			set {
				m_fAimDistance = value;
			}
		}
		
        /// <summary>
        /// Leaves DstWorldId and AimDistance at 0 and Level at User; callers set them through the
        /// properties afterwards.
        /// </summary>
        public CFindPathParaBase(E_FindPathType eType)
        {
            m_eType = eType;
        }

        public CFindPathParaBase(E_FindPathType eType, int nDstWorldId, E_FindPathLevel eLevel)
        {
            m_eType = eType;
            m_nDstWorldId = nDstWorldId;
            m_eLevel = eLevel;
        }
    }

    //后端坐标点
    public class CSPFindPath: CFindPathParaBase
    {
        Vector3 m_v3SP;
        public Vector3 V3SP
        {
            get {
                return m_v3SP; 
            }
            set { 
                m_v3SP = value; 
            }
        }

        public CSPFindPath() : base(E_FindPathType.ServerPosition) { }
        public CSPFindPath(int nDstWorldId, E_FindPathLevel eLevel, Vector3 v3SP) : base(E_FindPathType.ServerPosition, nDstWorldId, eLevel) {
            m_v3SP = v3SP;
        }

        /// <summary>
        /// Converts on every call instead of caching, so a later change to V3SP is reflected; v3
        /// starts at zero and ToClient fills it by ref.
        /// </summary>
        public Vector3 GetClientPosition()
        {
            Vector3 v3 = Vector3.zero;
            MapConfig.Instance.ToClient(m_v3SP, ref v3);
            return v3;
        }

    }

    //客户端坐标点
    public class CCPFindPath : CFindPathParaBase
    {
        Vector3 m_v3CP;
        public Vector3 V3CP
        {
            get {
                return m_v3CP;
            }
            set {
                m_v3CP = value; 
            }
        }

        /// <summary>
        /// Leaves V3CP at Vector3.zero until it is assigned.
        /// </summary>
        public CCPFindPath() : base(E_FindPathType.UnityPosition) { }
        public CCPFindPath(int nDstWorldId, E_FindPathLevel eLevel, Vector3 v3CP) : base(E_FindPathType.UnityPosition, nDstWorldId, eLevel) {
            m_v3CP = v3CP;
        }
    }

    //Npc
    public class CNpcFindPath : CFindPathParaBase
    {
        int m_nNpcTPId;
        int m_nUnionId;
        public int NpcGroup { get; set; }

        public int NpcTPID
        {
            get {
                return m_nNpcTPId;
            }
            set {
                m_nNpcTPId = value; 
            }
        }

        public int UnionId
        {
            get {
                return m_nUnionId;
            }
        }

		// 根据群组Id自动寻路
		public CNpcFindPath(int nGroup = 0) : base(E_FindPathType.Npc) { NpcGroup = nGroup; }	
		
        /// <summary>
        /// NpcGroup stays 0 here, and UnionId can only be set through this constructor (default 0).
        /// </summary>
        public CNpcFindPath(int nDstWorldId, E_FindPathLevel eLevel, int nNpcTPId, int nUnionId = 0) : base(E_FindPathType.Npc, nDstWorldId, eLevel) {
            m_nNpcTPId = nNpcTPId;
            m_nUnionId = nUnionId;
        }

    }

    //Organ
    public class COrganFindPath : CFindPathParaBase
    {
        int m_nOrganTPId;
        public int OrganTPID
        {
            get {
                return m_nOrganTPId;
            }
        }

        /// <summary>
        /// OrganTPID is read-only, so the organ target is fixed when the request is built.
        /// </summary>
        public COrganFindPath(int nDstWorldId, E_FindPathLevel eLevel, int nOrganTPId) : base(E_FindPathType.Organ, nDstWorldId, eLevel) {
            m_nOrganTPId = nOrganTPId;
        }

    }

    //Union
    public class CUnionFindPath : CFindPathParaBase
    {
        int m_nUnionId;
        public int UnionId
        {
            get
            {
                return m_nUnionId;
            }
        }

        /// <summary>
        /// Chooses whether V3Set holds server coordinates (true) or client coordinates (false).
        /// </summary>
        public bool BSvPos;
        /// <summary>
        /// The destination world id is always the fixed constant 32000011, so callers cannot choose
        /// it.
        /// </summary>
        public CUnionFindPath(E_FindPathLevel eLevel, int nUnionId = 0) : base(E_FindPathType.Union, 32000011, eLevel) {
            m_nUnionId = nUnionId;
        }

        public Vector3 V3Set { get; set; }
        /// <summary>
        /// With BSvPos true, V3Set is converted to client space on each read; otherwise it is
        /// returned unchanged.
        /// </summary>
        public Vector3 V3Real
        {
            get
            {
                if (BSvPos)
                {
                    Vector3 v3 = Vector3.zero;
                    MapConfig.Instance.ToClient(V3Set, ref v3);
                    return v3;
                }
                else
                    return V3Set;
            }
        }
    }
}
