/*
 * Base for components that use a camera filter: Start resolves one filter from a list of names,
 * and subclasses call ToFilter to pass a material and a coordinate vector to it.
 */
using UnityEngine;

namespace LiteExtra
{
    [ExecuteInEditMode]
    [UnConfuseAll]
    public abstract class ABindCameraFilter : MonoBehaviour
    {
        public string[] CameraFilterNames;

        private ICameraFilter m_CameraFilter;

        /// <summary>
        /// Looks up each name in order and keeps the first non-null result; if no name matches, the
        /// field stays null.
        /// </summary>
        protected virtual void Start()
        {
            if (CameraFilterNames != null)
            {
                for (int i = 0; i < CameraFilterNames.Length; i++)
                {
                    m_CameraFilter = CameraFilterManager.Instance[CameraFilterNames[i]];
                    if (m_CameraFilter == null)
                    {
                        continue;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Returns false without forwarding when the material or the resolved filter is null.
        /// </summary>
        protected bool ToFilter(Material _Material, Vector4 _Coord)
        {
            if (_Material == null || m_CameraFilter == null)
            {
                return false;
            }


            m_CameraFilter.ToFilter(_Material, _Coord);

            return true;
        }
    }
}
