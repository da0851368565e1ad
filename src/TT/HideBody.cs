/*
 * Fades a player body through timed alpha steps after Play, then restores full opacity. timectrl,
 * alpha and bset are parallel arrays: step i sets alpha[i] once timer_ct passes timectrl[i], and
 * bset[i] records that the step has fired. Play looks up the TPlayerBase under the bound body,
 * clears the timer and flags, and starts playback. Update does nothing until both of those have
 * happened.
 */
using UnityEngine;

namespace TT {
    public class HideBody : TEffectBase {

        public float timer_ct;
        public TPlayerBase plybase;
        public bool bPlaying;

        public void Start() {

        }

        public float[] timectrl;
        public float[] alpha;
        public bool[] bset;

        public override void Play() {
            // The three arrays must have equal length, because Update indexes all of them with the
            // same i.
            if (timectrl.Length == alpha.Length && alpha.Length == bset.Length) {
                if (body != null && body.body != null ) {
                    plybase = body.body.gameObject.GetComponentInChildren<TPlayerBase>() ;
                } else {
                    Debug.LogError ("没有设置身体");
                }
                

            } else {
                Debug.LogError ("属性设置错误,属性数量不匹配.");
            }

            base.Play ();
            timer_ct = 0;
            for (int i = 0; i < timectrl.Length; i++) {
                bset [i] = false;
            }
            bPlaying=true;



            Debug.Log ("hide body play        -------------------------------");
        }


        public void Update() {
            if (this.bPlaying ==true && plybase!=null) {
                timer_ct += Time.deltaTime;

                bool endplay = false;
                // Example: timectrl {0.1, 0.5} and alpha {0.3, 0.6}. At timer_ct 0.2, alpha 0.3 is
                // applied and step 1 is still pending. Once 0.5 is passed, 0.6 is applied, and
                // with nothing left pending the same frame sets alpha back to 1 and stops. Steps
                // that fire in the same frame apply in array order, so the last one wins.
                for (int i = 0; i < timectrl.Length; i++) {
                    if (bset [i] == false) {
                        if (timer_ct > timectrl [i]) {
                            bset [i] = true;
                            plybase.SetModeAlpha (alpha [i]);
                        } else {
                            // Here endplay being true means at least one step is still waiting, so
                            // playback continues.
                            endplay = true;
                        }
                    }
                }
                if (endplay == false) {
                    plybase.SetModeAlpha (1);
                    bPlaying = false;
                    Debug.Log ("show body again    -------------------------------");
                }
            }
        }
    }
}
