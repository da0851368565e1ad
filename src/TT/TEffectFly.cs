/*
 * Moves an effect from a source point to a target, either along a straight path with constant
 * acceleration or by steering toward a moving target at constant speed. Writing 1 to mState starts
 * a flight: it saves the source's local pose, loops child effects, fixes the start and end points,
 * computes the flight time and starts tagBomb. Update advances the flight. On arrival or loss of
 * the target it writes 0, which restores the source's pose and snaps the effect back to it, then
 * deactivates the object.
 */
using System;
using UnityEngine;
using PRIDALIN;

namespace TT {
    public class TEffectFly : TEffectBase {
        public enum FLYMODE {
            ENUM_FLYMODE_ADDSPEED,  // 匀加速飞行
            ENUM_FLYMODE_FOLLOW,    // 匀速追踪
        }

        public Vector3 oldpos;
        public Vector3 dir;

        Quaternion toldrot = new Quaternion();
        Vector3 toldpos = new Vector3();
        #region mstate
        public int _mState;
        public int mState {
            get {
                return _mState;
            }
            set {

                // Only the change from 0 to 1 saves the source's pose. A repeated Play during a
                // flight therefore keeps the originally saved pose while recomputing the path from
                // the source's current position.
                if (_mState == 0 && value == 1)
                {
                    // 开启飞行， 更新飞行状态和时间
                    SaveOldPos();
                }

                _mState = value;

                if (_mState == 0)
                {
                    // 我停了
                    // 如果是源点 绑定的 我改变位置了，要复原回来
                    if (srctrans != null)
                    {

                        // Restores the pose saved at launch, then places the effect back on the
                        // source.
                        srctrans.localPosition = toldpos;
                        srctrans.localRotation = toldrot;
                        this.transform.position = srctrans.position;
                    }
                    return;
                }

                // Only children are visited, so components on the root itself keep their settings.
                foreach (Transform t in transform)
                {

                    LoopEffect(t);
                }

                if (tagtrans == null)
                {
                    Debug.LogError("未设置目标点");
                    newpos = transform.position;
                }
                else
                {
                    newpos = tagtrans.position;
                }
                if (srctrans == null)
                {
                    Debug.LogError("未设置源目标");
                    oldpos = transform.position;
                }
                else
                {
                    oldpos = srctrans.position;
                }

                dir = newpos - oldpos;
                float distan = Vector3.Distance(newpos, oldpos);

               

                dir.Normalize();
                // Solves distan = chusudu·t + ½·addspeed·t² for t. Example: chusudu 1, addspeed 2
                // and distance 6 give √25 − 1 = 4, so fFlyTime is 2 s. With addspeed 0, the branch
                // below divides distance by speed, e.g. 6 / 2 = 3 s.
                float t2 = Mathf.Sqrt(2 * addspeed * distan + chusudu * chusudu) - chusudu;
                if (addspeed != 0)
                {
                    fFlyTime = t2 / addspeed;
                }
                else
                {
                    fFlyTime = distan / chusudu; 
                }
                timer.SetTime(fFlyTime);
                timer.Reset();

                // tagBomb is handed the computed flight time as its fDelayTime before Begin is
                // called.
                if (tagBomb)
                {
                    tagBomb.fDelayTime = fFlyTime;
                    tagBomb.Begin();
                }

            }
        }
        #endregion mstate


        public TTimer timer = new TTimer();

        public int chusudu =2;
        public float fFlyTime =2;


        public Transform tagtrans;
        public Transform srctrans;


        public Delay tagBomb;

        public FLYMODE mFlyType = FLYMODE.ENUM_FLYMODE_ADDSPEED;
        public float addspeed;
        public Vector3 curpos;
        public Vector3 newpos;

        /// <summary>
        /// Sets looping on particle systems, audio sources and legacy animations through the whole
        /// subtree, so they keep running for the flight.
        /// </summary>
        void LoopEffect(Transform tc)
        {
            if (tc.GetComponent<ParticleSystem>())
            {
                tc.GetComponent<ParticleSystem>().loop = true;
            }
            if (tc.GetComponent<AudioSource>())
            {
                tc.GetComponent<AudioSource>().loop = true;
            }
            if (tc.GetComponent<Animation>())
            {
                tc.GetComponent<Animation>().wrapMode = WrapMode.Loop;
            }

            foreach (Transform t in tc)
            {
                LoopEffect(t);
            }
        }
        public override void Play()
        {
            this.mState = 1;

            base.Play();
        }

        void SaveOldPos()
        {

            if (srctrans != null)
            {
                toldpos = srctrans.localPosition;
                toldrot = srctrans.localRotation;
            }
        }

        // Use this for initialization
        void Start() {
        }

        // Update is called once per frame
        void Update() {
            if (mState == 1) {
                switch (mFlyType) {
                    case FLYMODE.ENUM_FLYMODE_ADDSPEED:
                        timer.Update(Time.deltaTime);
                        // Uses the same motion equation that was solved for fFlyTime, with
                        // timer.curtime as t along the direction fixed at launch.
                        transform.position = oldpos + dir * chusudu * timer.curtime +
                                                    0.5f * dir * addspeed * timer.curtime * timer.curtime;

                        if (timer.isReady()) {
                            // Writing 0 runs the setter's restore before the object is
                            // deactivated.
                            mState = 0;
                            this.gameObject.SetActive(false);
                        }
                        break;
                    case FLYMODE.ENUM_FLYMODE_FOLLOW:
                        if (tagtrans != null) {
                            // Capping deltaTime at about a third of a second keeps the arrival
                            // radius from growing on long frames. Example: chusudu 10 at 0.02 s
                            // per frame gives 0.2, so arrival is declared within 0.4.
                            float iSpeed = chusudu * Mathf.Min(Time.deltaTime, 0.3333f);
                            float d = Vector3.Distance(transform.position,
                                                       tagtrans.position);
                            if (d <= 2 * iSpeed) {
                                mState = 0;
                                gameObject.SetActive(false);

                            } else {
                                Vector3 v3 = tagtrans.position - transform.position;

                                v3.Normalize();



                                // Faces the direction of travel before stepping toward the target.
                                transform.rotation = Quaternion.LookRotation(v3);

                                transform.position = transform.position + v3 * Time.deltaTime * chusudu;
                            }



                        } else {
                            Debug.LogError("目标丢失，出现错误");
                            mState = 0;
                            this.gameObject.SetActive(false);
                        }
                        break;
                }

            }
        }
    }
}
