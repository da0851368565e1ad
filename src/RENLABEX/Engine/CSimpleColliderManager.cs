/*
 * Keeps simple colliders in linked lists grouped by a layer bit and answers ray and point queries
 * against them. Each ColliderInfo owns one LinkedListNode holding itself. Registering moves that
 * node into the shared manager's list keyed by 1 << Layer, and unregistering removes it from
 * whichever list holds it, so a collider sits in at most one list. Enable and Layer re-register
 * the node when they change. Raycast and TestIn gather the lists whose key shares a bit with the
 * mask, test each collider in them, and return the nearest hit, by ray distance or by depth along
 * the main camera's z axis.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Engine
{
    public class ColliderInfo
    {
        private ISimpleCollider m_aCollider;
        private LinkedListNode<ColliderInfo> m_aNode;

        public ColliderInfo(ISimpleCollider aCollider, int nLayer)
        {
            m_aCollider = aCollider;
            // The node is created once and reused, so registering never allocates, and its List
            // property shows where the collider is registered.
            m_aNode = new LinkedListNode<ColliderInfo>(this);
            m_nLayer = nLayer;
        }

        public ISimpleCollider Collider { get { return m_aCollider; } }
        public CActor Actor { get; set; }

        private int m_nLayer = 1;

        public int Layer 
        {
            get { return m_nLayer; }
            set
            {
                // Only a real change re-registers. A disabled collider keeps the new layer and
                // joins that layer's list when Enable becomes true.
                if (m_nLayer == value)
                {
                    return;
                }

                m_nLayer = value;

                if (m_bEnable)
                {
                    UnRegiste();
                    Registe();
                }
            }
        }

        /// <summary>
        /// Starts true, but the constructor does not register, so a new collider is in no list
        /// until Registe is called or Layer changes. Setting Enable to true first does nothing,
        /// because the value already matches.
        /// </summary>
        private bool m_bEnable = true;

        public bool Enable 
        {
            get { return m_bEnable; }
            set
            {
                if (m_bEnable == value)
                {
                    return;
                }

                m_bEnable = value;

                if (m_bEnable)
                {
                    Registe();
                }
                else
                {
                    UnRegiste();
                }
            }
        }

        public void Registe()
        {
            if (m_aNode == null)
            {
                return;
            }
            // The layer index becomes a single-bit key: layer 5 gives key 32, which the queries
            // test against their bit mask.
            CSimpleColliderManager.Instance.RegisteColliderToLayer(1 << m_nLayer, m_aNode);
        }

        public void UnRegiste()
        {
            // Removing through the node's own List takes it out of whichever layer list holds it.
            // A node that is in no list is left alone.
            if (m_aNode == null || m_aNode.List == null)
            {
                return;
            }
            m_aNode.List.Remove(m_aNode);
        }
    }

    public class CSimpleColliderManager
    {
        private static CSimpleColliderManager m_aInstance;
        public static CSimpleColliderManager Instance
        {
            get
            {
                // Created lazily on first access. The private constructor makes this the only
                // instance.
                if (m_aInstance == null)
                {
                    m_aInstance = new CSimpleColliderManager();
                }
                return m_aInstance;
            }
        }

        private CSimpleColliderManager()
        {
        }

        /// <summary>
        /// Layer masks for TestIn; sprites take taps through their Layer_Touch colliders.
        /// </summary>
        public enum EFilter
        {
            /// <summary>
            /// Built the same way as the key in Registe, so this mask matches colliders whose Layer
            /// is Layer_Touch.
            /// </summary>
            Sprite = 1 << (int)PublicConst.E_Layer.Layer_Touch,
        }

        private MELRATRADictionary<int, LinkedList<ColliderInfo>> m_dictCollidersByLayer = new MELRATRADictionary<int,LinkedList<ColliderInfo>>(null);
        
        public void RegisteColliderToLayer(int nLayer, LinkedListNode<ColliderInfo> aNode)
        {
            LinkedList<ColliderInfo> aListColider = null;
            // A missing or null list for the key is replaced by a new empty one.
            if (!m_dictCollidersByLayer.ContainsKey(nLayer) || m_dictCollidersByLayer[nLayer] == null)
            {
                aListColider = new LinkedList<ColliderInfo>();
                m_dictCollidersByLayer[nLayer] = aListColider;
            }
            else
            {
                aListColider = m_dictCollidersByLayer[nLayer];
            }

            if (aListColider != null)
            {
                // A node already in this list stays where it is. A node in another layer's list is
                // removed first, because a LinkedListNode can belong to only one list, and AddLast
                // throws otherwise.
                if (aNode.List != null)
                {
                    if (aNode.List == aListColider)
                    {
                        return;
                    }
                    else
                    {
                        aNode.List.Remove(aNode);
                    }
                }
                aListColider.AddLast(aNode);
            }
        }


        /// <summary>
        /// Scratch list shared by Raycast and TestIn. Each fills it with the matching layer lists
        /// and clears it before returning.
        /// </summary>
        private List<LinkedList<ColliderInfo>> ltTmp = new List<LinkedList<ColliderInfo>>();
        public bool Raycast(Vector3 v3Start, Vector3 v3Dir, out RaycastHitCombine aHitCombine, float fLength, int nLayerMask)
        {
            aHitCombine = new RaycastHitCombine();
            for (int i = 0; i < m_dictCollidersByLayer.AllElement.Count; i++)
            {
                // A list is included when its key shares a bit with the mask. Key 32 (layer 5)
                // passes a mask with bit 5 set and fails one without it.
                if ((m_dictCollidersByLayer.AllElement[i].key & nLayerMask) > 0)
                {
                    ltTmp.Add(m_dictCollidersByLayer.AllElement[i].value);
                }
            }

            bool bHit = false;
            float fMinDis = float.MaxValue;

            for (int i = 0; i < ltTmp.Count; i++)
            {
                foreach (var c in ltTmp[i])
                {
                    RaycastHit aHit;
                    if (c.Collider.Raycast(v3Start, v3Dir, out aHit, fLength))
                    {
                        // Only a closer hit replaces the stored one, so aHitCombine ends with the
                        // nearest hit. bHit is true if any collider was hit. With no hit,
                        // aHitCombine keeps its freshly constructed value.
                        if (aHit.distance < fMinDis)
                        {
                            fMinDis = aHit.distance;
                            aHitCombine.hit = aHit;
                            aHitCombine.info = c;
                        }
                        bHit = true;
                    }
                }
            }

            ltTmp.Clear();
            return bHit;
        }

        /// <summary>
        /// Returns null when no collider in the masked layers contains the point.
        /// </summary>
        public ColliderInfo TestIn(Vector2 v2Point, int nLayerMask)
        {
            for (int i = 0; i < m_dictCollidersByLayer.AllElement.Count; i++)
            {
                if ((m_dictCollidersByLayer.AllElement[i].key & nLayerMask) > 0)
                {
                    ltTmp.Add(m_dictCollidersByLayer.AllElement[i].value);
                }
            }

            for (int i = 0; i < ltTmp.Count; i++)
            {
                foreach (var c in ltTmp[i])
                {
                    if (c.Collider.TestIn(v2Point))
                    {
                        m_ltColliderInfoTmp.Add(c);
                    }
                }
            }
            ColliderInfo aHitInfo = null;
            Transform aCamera = UnityEngine.Camera.main.transform;
            float fHitDis = float.MaxValue;
            for (int i = 0; i < m_ltColliderInfoTmp.Count; i++)
            {
                // The parent position is moved into the main camera's local space, where z is the
                // depth along its view axis. The smallest z wins: depths 4 and 9 pick the collider
                // at 4.
                float fDis = aCamera.worldToLocalMatrix.MultiplyPoint(m_ltColliderInfoTmp[i].Collider.TransParent.position).z;
                if (fDis < fHitDis)
                {
                    aHitInfo = m_ltColliderInfoTmp[i];
                    fHitDis = fDis;
                }
            }

            // Both scratch lists are emptied so the next query starts from nothing.
            ltTmp.Clear();
            m_ltColliderInfoTmp.Clear();
            return aHitInfo;
        }


        /// <summary>
        /// Holds the colliders that contain the point, so the depth comparison runs over them
        /// afterwards.
        /// </summary>
        private List<ColliderInfo> m_ltColliderInfoTmp = new List<ColliderInfo>();

        /// <summary>
        /// Draws every registered collider in every layer list, with no mask applied.
        /// </summary>
        public void DebugDraw()
        {
            for (int i = 0; i < m_dictCollidersByLayer.AllElement.Count; i++)
            {
                foreach (var c in m_dictCollidersByLayer.AllElement[i].value)
                {
                    c.Collider.DebugDraw();
                }
            }
        }
    }
}
