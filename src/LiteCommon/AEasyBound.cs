/*
 * Base for self-typed zone components. Awake makes the required Collider a trigger, turns off
 * gravity on the required Rigidbody, and registers the object with the Manager specific to TSelf;
 * OnDestroy unregisters it. Subclasses that override either method must call the base to keep
 * registration paired.
 */
using UnityEngine;

namespace LiteCommon
{
    /// <summary>
    /// 便捷的区域
    /// </summary>
    [RequireComponent(typeof(Collider))]
    [RequireComponent(typeof(Rigidbody))]
    [DisallowMultipleComponent]
    [UnConfuseAll]
    public abstract class AEasyBound<TSelf> : MonoBehaviour where TSelf : AEasyBound<TSelf>
    {
        /// <summary>
        /// 管理器
        /// </summary>
        public class Manager : AManager<Manager, TSelf> { }

        protected virtual void Awake()
        {
            if (null != GetComponent<Collider>()) {
                GetComponent<Collider>().isTrigger = true;
            }

            if (null != GetComponent<Rigidbody>()) {
                GetComponent<Rigidbody>().useGravity = false;
            }

            Manager.Instance.Register(this as TSelf);
        }

        protected virtual void OnDestroy()
        {
            Manager.Instance.Unregister(this as TSelf);
        }
    }
}
