/*
 * Keeps a duplicate-free list of bound components that overlap this trigger volume, and links to
 * further colliders so that queries can span a chain of volumes. On Awake it makes its collider a
 * trigger, turns off gravity, and seeds the list by testing every item in the manager's ItemList
 * for overlapping bounds. After that, trigger enter and exit events add and remove entries. Inner
 * and Visit then combine this collider's entries with those reached through NextColliders.
 */
namespace LiteCommon {
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    
    [DisallowMultipleComponent]
    [RequireComponent(typeof(Collider))]
    [RequireComponent(typeof(Rigidbody))]
    [UnConfuseAll]
    public abstract class AEasyCollider<TSelf, TBound> : MonoBehaviour where TSelf : AEasyCollider<TSelf, TBound> where TBound : AEasyBound<TBound> {
        /// <summary>
        /// Linked colliders whose contents Inner merges and Visit searches; null entries are
        /// skipped in both.
        /// </summary>
        public TSelf[] NextColliders;
        
        /// <summary>
        /// Bounds overlapping this collider, kept free of duplicates by the Contains check before
        /// every Add.
        /// </summary>
        private IList<TBound> m_Inner = new List<TBound>();
        
        protected AEasyCollider() {
        }
        
        protected virtual void Awake() {
            if ((this.GetComponent<Collider>() != null)) {
                this.GetComponent<Collider>().isTrigger = true;
            }
            if ((this.GetComponent<Rigidbody>() != null)) {
                this.GetComponent<Rigidbody>().useGravity = false;
            }
            // Refresh runs after the trigger setup, so the list already holds bounds that overlap
            // when the component wakes, without waiting for trigger events.
            this.Refresh();
        }
        
        protected virtual void OnTriggerEnter(Collider _Collider) {
            if ((_Collider == null)) {
                return;
            }
            // Colliders that carry no TBound component are ignored.
            TBound _bound = _Collider.GetComponent<TBound>();
            if ((_bound == null)) {
                return;
            }
            if (this.m_Inner.Contains(_bound)) {
                return;
            }
            this.m_Inner.Add(_bound);
        }
        
        protected virtual void OnTriggerExit(Collider _Collider) {
            if ((_Collider == null)) {
                return;
            }
            TBound _bound = _Collider.GetComponent<TBound>();
            if ((_bound == null)) {
                return;
            }
            if (!this.m_Inner.Contains(_bound)) {
                return;
            }
            this.m_Inner.Remove(_bound);
        }

        public delegate bool OnVisit(TBound _Bound);
        
        /// <summary>
        /// Builds a new list on every call, so callers can change it without touching m_Inner. This
        /// collider's entries come first, then each linked collider's own Inner result in
        /// NextColliders order. For a chain A to B to C this yields A's bounds, then B's, then C's,
        /// with duplicates dropped.
        /// </summary>
        public IList<TBound> Inner {
            get {
                IList<TBound> _result = new List<TBound>();
                foreach (TBound _element in this.m_Inner) {
                    if (_result.Contains(_element)) {
                        continue;
                    }
                    _result.Add(_element);
                }
                foreach (TSelf _collider in this.NextColliders) {
                    if ((_collider == null)) {
                        continue;
                    }
                    IList<TBound> _inner = _collider.Inner;
                    foreach (TBound _element in _inner) {
                        if ((_element == null) 
                                    || _result.Contains(_element)) {
                            continue;
                        }
                        _result.Add(_element);
                    }
                }
                return _result;
            }
        }
        
        /// <summary>
        /// Calls _Visit on each non-null own entry and ORs the results, so every entry is visited
        /// even after one returns true. Linked colliders are visited recursively only if all of
        /// them returned false. For example, own bounds X and Y returning false and true stop
        /// before NextColliders. When _List is non-null, visited entries are appended to it without
        /// duplicates.
        /// </summary>
        public void Visit(ref IList<TBound> _List, OnVisit _Visit) {
            if ((_Visit == null)) {
                return;
            }
            bool _result = false;
            foreach (TBound _element in this.m_Inner) {
                if ((_element == null)) {
                    continue;
                }
                if (((_List != null) 
                            && (!_List.Contains(_element)))) {
                    _List.Add(_element);
                }
                _result = (_result | _Visit(_element));
            }
            if (_result) {
                return;
            }
            foreach (TSelf _collider in this.NextColliders) {
                if ((_collider == null)) {
                    continue;
                }
                _collider.Visit(ref _List, _Visit);
            }
        }
        
        private void Refresh() {
            this.m_Inner.Clear();
            // Candidates come from the manager's ItemList, and only those whose bounds overlap
            // this collider's are kept.
            IList<TBound> _list = AManager<AEasyBound<TBound>.Manager, TBound>.Instance.ItemList;
            foreach (TBound _item in _list) {
                if ((this.HasIntersect(_item) == false)) {
                    continue;
                }
                if (this.m_Inner.Contains(_item)) {
                    continue;
                }
                this.m_Inner.Add(_item);
            }
        }
        
        private bool HasIntersect(TBound _Bound) {
            if (((this.GetComponent<Collider>() == null) 
                        || ((_Bound == null) 
                        || (_Bound.GetComponent<Collider>() == null)))) {
                return false;
            }
            // Compares axis-aligned world bounding boxes, which include touching faces, so shapes
            // whose boxes meet count as intersecting even if the colliders themselves do not.
            return this.GetComponent<Collider>().bounds.Intersects(_Bound.GetComponent<Collider>().bounds);
        }
    }
}
