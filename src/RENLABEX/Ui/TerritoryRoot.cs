/*
 * Pairs an integer territory id with a GameObject reference, both serialized so Unity can set them
 * in the inspector.
 */
namespace RENLABEX.Ui
{
    using System;
    using RENLABEX.Game;
    using UnityEngine;

    [Serializable]
    public class TerritoryRoot
    {
        #region Unity属性

        /// <summary>
        /// Auto-property, so Unity does not serialize it; it only holds a value set at runtime.
        /// </summary>
        public bool BeDirected { get; set; }

        /// <summary>
        /// 领地ID
        /// </summary>
        [SerializeField]
        public int m_nTerritoryId;

        /// <summary>
        /// 领地挂点
        /// </summary>
        [SerializeField]
        public UnityEngine.GameObject m_ObjRoot;

        #endregion
    }
}
