/*
 * After Play, waits fDelayTime and then starts a camera shake through the CamFollow singleton. It
 * passes this effect's shake ranges and its distance from the camera's target. Nothing happens
 * when there is no CamFollow instance or it has no target.
 */
using UnityEngine;
using PRIDALIN;

namespace TT {
    public class Shake : TEffectBase {
        public float fMaxTimes = 4;
        public float fMinTimes = 2;
        public float fMaxSpeed = 20;
        public float fMinSpeed = 10;
        public float fMaxDistance = 20;
        public float fDelayTime = 2;

        public float fMaxShake =0.852f;
        public float fMinShake =0.5f;


        void TShake() {
            if (CamFollow.GetInstance () == null) {
                return;
            }
            if (CamFollow.GetInstance().taget == null) {
                return;
            }
            CamFollow.GetInstance ().SetShakeInfo (fMinShake,fMaxShake, fMinTimes, fMaxTimes, fMinSpeed, fMaxSpeed, fMaxDistance);
            // The distance measured here is handed to StartShake, together with the ranges set
            // just before.
            float f = Vector3.Distance (transform.position, CamFollow.GetInstance ().taget.position);
            Debug.Log ("dis f cam =" + f);
            CamFollow.GetInstance ().StartShake (f);
        }

        public override void Play() {
            // Invoke calls TShake by name, so renaming that method stops the delayed shake.
            Invoke("TShake", fDelayTime);
        }
        // Use this for initialization
        void Start() {
        }

        // Update is called once per frame
        void Update() {

        }
    }
}
