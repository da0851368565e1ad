using UnityEngine;

namespace TT {
    /// <summary>
    /// Binds an effect to the body it plays on: the effect scripts below this object get the body,
    /// and Play starts all of them. strBindAniName names the body's clip the skill event goes on.
    /// </summary>
    [UnConfuseAll]
    public class BindBody : MonoBehaviour {
        public Transform body;
        public string strBindAniName = "attack";

        public void SetBindBody(Transform trBody) {
            body = trBody;
            TEffectBase[] arrEffect = GetComponentsInChildren<TEffectBase>(true);
            for (int i = 0; i < arrEffect.Length; i++) {
                arrEffect[i].body = this;
            }
        }

        public void Play() {
            TEffectBase[] arrEffect = GetComponentsInChildren<TEffectBase>(true);
            for (int i = 0; i < arrEffect.Length; i++) {
                arrEffect[i].body = this;
                arrEffect[i].Play();
            }
        }
    }
}
