/*
 * Sets the layer of a transform and, by default, of all its descendants, except on objects whose
 * KeepLayer has the target layer in StillKeep. Awake records the object's starting layer so that
 * Reset can restore it.
 */
using UnityEngine;

namespace LiteExtra
{
    [UnConfuseAll]
    public class KeepLayer : MonoBehaviour
    {
        LayerMask m_Default;

        /// <summary>
        /// All bits start set, so by default this object refuses every layer change made through
        /// Change.
        /// </summary>
        public LayerMask StillKeep = ~0;

        void Awake()
        {
            m_Default = gameObject.layer;
        }

        public bool DoKeep(int _Layer)
        {
            return ((StillKeep.value & LayerToMask(_Layer)) != 0);
        }

        public void Reset()
        {
            gameObject.layer = m_Default;
        }

		public static void Change(Transform _Tran, int _Layer, bool _IncludeChildren = true)
        {
            if (_Tran == null) return;
			
            KeepLayer keep = _Tran.GetComponent<KeepLayer>();
            
            if (null == keep || !keep.DoKeep(_Layer))
                _Tran.gameObject.layer = _Layer;

			if (!_IncludeChildren)
				return;
			
			for (int i = 0; i < _Tran.childCount; ++i)
				Change(_Tran.GetChild(i), _Layer, _IncludeChildren);
		}

        public static int LayerToMask(int _Layer)
        {
            // Layer 5 gives mask 32.
            return (1 << _Layer);
        }
    }
}
