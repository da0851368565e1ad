/*
 * Times effect playback on a TransformHost. Begin restarts two timers: after fDelayTime,
 * PlayOnTimeOver calls Play on transformOpt, and after fDestroyTime the object is hidden; a
 * negative value skips either. The Transform overload of Play starts particle, animation, animator
 * and audio components on a transform. With befchild, it also starts nested Delays through Begin
 * and recurses into other children. Model animation mode cycles clips on Invoke timers, and
 * OnEnable and OnDisable tie the schedule to activation.
 */
using UnityEngine;
using TT;
using System.Collections;
using System.Collections.Generic;

using SystemObject=System.Object;
namespace PRIDALIN{
    public class Delay : TransformHost
    {
     public float fDelayTime = 4.0f;
		private Animation aModelAnim;
		public float fDestroyTime = -1;
        public string AnimatorTrigger = "BindBody";
     public bool bPlayModelAnim;
     // 控制模型动作播放
     int iIndex = 0;
     int maxLength;
     /// <summary>
     /// Per-clip start delays in seconds, matched to clips by index.
     /// </summary>
     public float[] fAnimDelayTime;
     IList<string> clipName = new List<string>();
     // 是否在启用时播放
     public bool bPlayOnStart = false;
     public bool bEffectChild = false;
     public UnityEngine.GameObject[] arrDelayShow;
		public void Begin()
		{
			// Stop cancels pending timers, so a repeated Begin restarts the countdown rather than
			// adding one; model animation timers are not cancelled.
			Stop();
			this.gameObject.SetActive(true);
				
			if(fDelayTime >= 0) Invoke("PlayOnTimeOver", fDelayTime);
			if(fDestroyTime >= 0) Invoke("DestroyTimeOver", fDestroyTime);
		}

        /// <summary>
        /// Hiding an active object runs OnDisable, which hides arrDelayShow and cancels the timers.
        /// iIndex resets so the next clip cycle starts at the first clip.
        /// </summary>
        void DestroyTimeOver()
        {
            if (bPlayModelAnim)
            {
                iIndex = 0;
            }
            this.gameObject.SetActive(false);
        }

        public virtual void Play(Transform ts,bool befchild)
        {
            // A transform carrying a TransformHost is played through the TransformOpt overload
            // instead, and none of its components or children are started here.
            TransformHost trbase =ts.GetComponent<TransformHost>();

            if (trbase != null)
            {
                Play(trbase.transformOpt,befchild);
                return ;

            }
            if (ts.GetComponent<ParticleEmitter>())
            {
                ts.GetComponent<ParticleEmitter>().emit = true;
            }
            if (ts.GetComponent<Animation>())
            {
                if (bPlayModelAnim)
                {
                    PlayModelAnim(ts);
                }
                else
                {
                    ts.GetComponent<Animation>().Play();
                }
            }

            Animator anim = ts.GetComponent<Animator>();
            
            if (anim)
            {
                anim.SetTrigger(AnimatorTrigger);
            }
            if (ts.GetComponent<ParticleSystem>())
            {
               ts.GetComponent<ParticleSystem>().Play(true);
            }
            if (ts.GetComponent<Animator>())
            {
                ts.GetComponent<Animator>().Play(0);
            }

            if (ts.GetComponent<AudioSource>())
            {
                ts.GetComponent<AudioSource>().Play();
            }
            if(befchild)
            {
                if(ts.GetComponent<TEffectBase>()!=null)
                {
                    ts.GetComponent<TEffectBase>().Play();
                }
                // A child with its own Delay keeps its own timing through Begin; other children
                // recurse with the same flag.
                foreach (Transform tss in ts)
				{
					if (tss.GetComponent<Delay>())
					{
						tss.GetComponent<Delay>().Begin();
					}
					else Play(tss, befchild);
				}
            }
        }
        /// <summary>
        /// This overload reads neither argument: it only activates this object and shows each
        /// non-null arrDelayShow entry.
        /// </summary>
        public virtual void Play(TransformOpt ts, bool befchild)
		{
            this.gameObject.SetActive(true);
            if (arrDelayShow != null)
            {
                for (int i = 0; i < arrDelayShow.Length; i++)
                {
                    if (arrDelayShow[i] != null)
                        arrDelayShow[i].SetActive(true);
                }
            }
		}

     void PlayModelAnim(Transform ts)
     {
      //Play深复制动画
         TransformHost trbase = ts.GetComponent<TransformHost>();

         if (trbase != null)
         {
             PlayModelAnim(trbase.transformOpt);
             return;

         }
      // maxLength is the last index valid in both clipName and fAnimDelayTime, and one timer is
      // scheduled per pair. Three clips with delays {0, 2} give maxLength 1; starting from iIndex
      // 0, they cross-fade to clip 0 at 0 s and clip 1 at 2 s.
      aModelAnim = ts.gameObject.GetComponent<Animation>();
      clipName.Clear();
      foreach(AnimationState aniState in aModelAnim)
      {
       clipName.Add(aniState.name);
      }
      maxLength = Mathf.Min(clipName.Count -1,fAnimDelayTime.Length - 1);
      for(int i = 0;i< clipName.Count && i < fAnimDelayTime.Length;++i)
      {
       Invoke("PlayModelAnimOnTimeOver", fAnimDelayTime[i]);
      }
     }

        void PlayModelAnim(TransformOpt ts)
        {
            // Play深复制动画
            aModelAnim = ts.animation;
            foreach (AnimationState aniState in aModelAnim)
            {
                clipName.Add(aniState.name);
            }
            maxLength = Mathf.Min(clipName.Count - 1, fAnimDelayTime.Length - 1);
            for (int i = 0; i < clipName.Count && i < fAnimDelayTime.Length; ++i)
            {
                Invoke("PlayModelAnimOnTimeOver", fAnimDelayTime[i]);
            }
        }
     /// <summary>
     /// Each call cross-fades to the current clip in loop mode and advances iIndex, wrapping to 0
     /// after maxLength.
     /// </summary>
     void PlayModelAnimOnTimeOver()
     {
      aModelAnim.wrapMode = WrapMode.Loop;
      aModelAnim.CrossFade(clipName[iIndex]);
      if(iIndex < maxLength)
      {
       ++iIndex;
      }
      else
      {
       iIndex = 0;
      }
     }

     void PlayOnTimeOver()
		{
			Play(transformOpt, bEffectChild);
            
		}
     protected virtual void Start()
     {
      
     }
     /// <summary>
     /// Enabling hides arrDelayShow when bEffectChild is set and, with bPlayOnStart, restarts the
     /// schedule through Begin, so every reactivation replays.
     /// </summary>
     void OnEnable()
     {
       if (bEffectChild == true)
        {
            Stop(transformOpt, bEffectChild);
        }
      if(bPlayOnStart==true)
      {
       Begin();
      }
     }
     void OnDisable()
     {
         if (arrDelayShow != null)
         {
             for (int i = 0; i < arrDelayShow.Length; i++)
             {
                 if (arrDelayShow[i] != null)
                     arrDelayShow[i].SetActive(false);
             }
         }
         Stop();
        
     }
        ////停止子自身
        void Stop(Transform ts,bool befchild)
        {
            if (arrDelayShow != null)
            {
                for (int i = 0; i < arrDelayShow.Length; i++)
                {
                    if (arrDelayShow[i] != null)
                        arrDelayShow[i].SetActive(false);
                }
            }
        }
        void Stop(TransformOpt ts, bool befchild)
        {
            if (arrDelayShow != null)
            {
                for (int i = 0; i < arrDelayShow.Length; i++)
                {
                    if (arrDelayShow[i] != null)
                        arrDelayShow[i].SetActive(false);
                }
            }
        }
       public void Stop()
        {
            CancelInvoke("PlayOnTimeOver");
            CancelInvoke("DestroyTimeOver");
     }
   }
}
