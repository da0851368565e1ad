/*
 * Draws a jittering line between ts_start and ts_end using a LineRenderer with size points. ReInit
 * lays the points evenly along a straight line and sets the width and the timer interval. Once
 * Play has set bPlaying, Update redraws the points each time the timer is ready: each goes at its
 * even position plus a random offset of up to radius on each axis. Both methods stop when either
 * end is unset.
 */
using System;
using UnityEngine;

namespace TT {
    [RequireComponent(typeof(LineRenderer))]
    public class ShanDian : TEffectBase {
        TTimer timer_shan = new TTimer();
        public float radius = 0.2f;
        public int size = 10;
        public float wid =1;
        public float ti =0.05f;
        public Transform ts_end;
        public Transform ts_start;
        public bool bPlaying;
        public LineRenderer lr;
        public override void Play() {
            base.Play();
            ReInit();
            bPlaying = true;
           }
        public override void ReInit() {
            if (ts_start == null || ts_end == null) {
                Debug.Log ("没有设置位置");
                return;
            }
            base.ReInit();
            timer_shan.SetTime (ti);
            lr = GetComponent<LineRenderer>();
            lr.SetVertexCount(size);
            // A float copy of size makes i / isize a fractional division. Example: size 10 gives
            // fractions 0, 0.1 … 0.9, so the last point sits one step short of ts_end.
            float isize = size;
            for (int i = 0; i < size; ++i) {
                Vector3 tp;
                tp = new Vector3();
                tp = Vector3.Lerp(ts_start.position, ts_end.position, i / isize);

                lr.SetPosition(i, tp);
                lr.SetWidth(wid,wid);

            }
        }


        // Use this for initialization
        void Start() {

        }

        // Update is called once per frame
        void Update() {
            if(bPlaying==false){return;}
            if (ts_start == null || ts_end == null)
            {
                Debug.Log("没有设置位置");
                return;
            }
            // lr is set only by ReInit, so this covers Update running before any ReInit has
            // assigned it.
            if (lr == null) { ReInit(); }
            timer_shan.Update(Time.deltaTime);
            if (timer_shan.isReady())
            {
                timer_shan.Reset();
                float isize = size;
                for (int i = 0; i < size; ++i)
                {
                    Vector3 tp;
                    tp = new Vector3();

                    tp = Vector3.Lerp(ts_start.position, ts_end.position, i / isize);

                    // Each axis gets its own offset in [-radius, radius], so points move within a
                    // cube around the straight line.
                    tp.x += UnityEngine.Random.Range(-radius, radius);
                    tp.y += UnityEngine.Random.Range(-radius, radius);
                    tp.z += UnityEngine.Random.Range(-radius, radius);
                    lr.SetPosition(i, tp);

                }
            }
        }
    }
}
