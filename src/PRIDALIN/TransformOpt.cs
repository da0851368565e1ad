/*
 * Wraps a Transform and caches its components by requested type, so later GetComponent calls reuse
 * the stored result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN
{
    /// <summary>
    /// A transform with its components looked up once and kept.
    /// </summary>
    public class TransformOpt
    {
        public readonly Transform transform;
        /// <summary>
        /// Each value is whatever the lookup returned for that type, possibly null.
        /// </summary>
        Dictionary<Type, Component> m_dicComponent = new Dictionary<Type, Component>();

        public TransformOpt(Transform trs)
        {
            transform = trs;
        }

        public GameObject gameObject
        {
            get { return transform.gameObject; }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public T GetComponent<T>() where T : Component
        {
            Component aComponent;
            // A missing key or an entry that now compares equal to null, as a destroyed Unity
            // component does, triggers a fresh lookup.
            if (!m_dicComponent.TryGetValue(typeof(T), out aComponent) || aComponent == null)
            {
                aComponent = transform.GetComponent<T>();
                m_dicComponent[typeof(T)] = aComponent;
            }
            return aComponent as T;
        }
    }
}
