/*
 * Base component for effects. It holds the bound body and the effect type, and declares empty
 * virtual hooks for XML load and save, reinitialising and playing. Subclasses override these hooks
 * and usually chain to them. Trans caches the transform on first access.
 */
using System.Xml;
using UnityEngine;

namespace TT {
    [UnConfuseAll]
    public class TEffectBase : MonoBehaviour {
        public BindBody body;
        public TEffectScriptType mEffectType;
        public virtual void SaveValue(XmlElement ele) {
            
        }
        public virtual void GetValue(XmlElement ele) {
            
        }
        public virtual void ReInit() {

        }
        public virtual void Play() {


        }
        Transform  _trans;
        public Transform Trans {
            get {
                if (_trans == null) {
                    _trans = transform;
                }
                return _trans;
            }
        }
    }
}
