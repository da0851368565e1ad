/*
 * Persistent singleton component that plays short sound clips and looping background music through
 * two child AudioSources, each created on first read of its property. Awake keeps the first
 * instance across scene loads and destroys the GameObject of any later duplicate. Most static
 * entry points go through Instance and return null or do nothing while it is unset. The object can
 * follow a Host transform: it snaps to it when assigned and tracks it every FixedUpdate.
 * AudioListenerCleaner, in the same file, removes the AudioListener from its own GameObject unless
 * a SoundManager is also there, since SoundManager requires one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace LiteExtra
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(AudioListener))]
    [UnConfuseAll]
    public class SoundManager : MonoBehaviour {
       /// <summary>
       /// Backing field for ClipSource; stays null until the property is first read.
       /// </summary>
       private AudioSource m_ClipSource;
       private AudioSource m_MusicSource;
       /// <summary>
       /// Transform this object follows; when null the object sits where it was last placed.
       /// </summary>
       private Transform m_Host;
       /// <summary>
       /// Set by the first Awake; the static methods read it instead of searching the scene.
       /// </summary>
       public static SoundManager Instance = null;

       [System.Obsolete("Use SoundManager.Instance.ClipSource instead.")]
       public static AudioSource Source
       {
           get
           {
               if (Instance == null)
               {
                   return null;
               }
               return SoundManager.Instance.ClipSource;
           }
       }

       public AudioSource ClipSource
       {
           get 
           {
               // Unity's == also reports a destroyed component as null, so a child destroyed
               // elsewhere is rebuilt here on the next read.
               if (this.m_ClipSource == null)
               {
                   GameObject tempClip = new GameObject("clip");
                   tempClip.transform.parent = this.transform;
                   tempClip.transform.localPosition = Vector3.zero;
                   tempClip.transform.localRotation = Quaternion.identity;
                   tempClip.transform.localScale = Vector3.one;
                   this.m_ClipSource = tempClip.AddComponent<AudioSource>();
                   this.m_ClipSource.playOnAwake = true;
                   // Not looping, because clips are started through PlayOneShot, which lets
                   // several sounds overlap on this one source.
                   this.m_ClipSource.loop = false;
               }
               return this.m_ClipSource;
           }
       }

       public AudioSource MusicSource
       {
           get
           {
               if (this.m_MusicSource == null)
               {
                   GameObject tempMusic = new GameObject("music");
                   tempMusic.transform.parent = this.transform;
                   tempMusic.transform.localPosition = Vector3.zero;
                   tempMusic.transform.localRotation = Quaternion.identity;
                   tempMusic.transform.localScale = Vector3.one;
                   this.m_MusicSource = tempMusic.AddComponent<AudioSource>();
                   this.m_MusicSource.playOnAwake = true;
                   this.m_MusicSource.loop = true;
               }
               return this.m_MusicSource;
           }
           // Destroys the GameObject of the current music source, then adopts the new one: it is
           // reparented under this object, its local transform reset and it is set to loop.
           // Assigning null leaves no source, so the next read of the getter builds a fresh
           // "music" child.
           set
           {
               if (this.m_MusicSource != null && this.m_MusicSource.gameObject != null)
               {
                   GameObject.Destroy(this.m_MusicSource.gameObject);
               }
               this.m_MusicSource = value;
               if (this.m_MusicSource != null && this.m_MusicSource.gameObject != null)
               {
                   GameObject tempMusic = this.m_MusicSource.gameObject;
                   tempMusic.transform.parent = this.transform;
                   tempMusic.transform.localPosition = Vector3.zero;
                   tempMusic.transform.localRotation = Quaternion.identity;
                   tempMusic.transform.localScale = Vector3.one;
                   this.m_MusicSource.playOnAwake = true;
                   this.m_MusicSource.loop = true;
               }
           }
       }

       public Transform Host 
       {
           get 
           {
               return this.m_Host;
           }
           set 
           {
               // Moves the object at once; FixedUpdate keeps it in step afterwards.
               this.m_Host = value;
               if (this.m_Host == null)
               {
                   this.transform.position = new Vector3(0, 0, 0);
               }
               else 
               {
                   this.transform.position = this.m_Host.position;
               }
           }
       }

       void Awake()
       {
           // Only the first instance survives scene changes. A duplicate destroys its whole
           // GameObject, not just this component, so anything else placed on that object goes with
           // it.
           if (Instance == null)
           {
               Instance = this;
               DontDestroyOnLoad(this.gameObject);
           }
           else
           {
               if (Instance != this)
               {
                   GameObject.Destroy(this.gameObject);
               }
           }
       }

       /// <summary>
       /// Replaces the clip assigned to the source and restarts it, so whatever that source was
       /// playing stops. Returns null when either argument is null, which callers read as "nothing
       /// played".
       /// </summary>
       private AudioSource Play(AudioClip _Clip, AudioSource _Source)
       {
           if (_Source == null || _Clip == null)
           {
               return null;
           }
           _Source.clip = _Clip;
           _Source.Play();
           return _Source;
       }

       /// <summary>
       /// Leaves the source's assigned clip untouched, so several sounds can play at once on the
       /// shared ClipSource.
       /// </summary>
       private AudioSource PlayOneShot(AudioClip _Clip, AudioSource _Source)
       {
           if (_Source == null || _Clip == null)
           {
               return null;
           }
           _Source.PlayOneShot(_Clip);
           return _Source;
       }

       private void Stop(AudioSource _Source)
       {
           if (_Source == null)
           {
               return;
           }
           _Source.Stop();
       }
       static IList<AudioSource> AudioSourceList = new List<AudioSource>();

       /// <summary>
       /// 播放AudioClip 并返回这个AudioSource
       /// </summary>
       /// <param name="_Clip">要播放的AudioClip</param>
       /// <returns>可能会返回null</returns>
       [System.Obsolete("Use SoundManager.PlayClip instead.")]
       public static AudioSource Play(AudioClip _Clip)
       {
          return PlayClip(_Clip);
       }

       /// <summary>
       /// 停止Clip
       /// </summary>
       [System.Obsolete("Use SoundManager.StopClip instead.")]
       public static void Stop()
       {
           StopClip();
       }

       /// <summary>
       /// 播放AudioClip
       /// </summary>
       /// <param name="_Clip">要播放的AudioClip</param>
       /// <param name="_Source">可以利用自己的AudioSource来播放</param>
       /// <param name="_Pitch">播放速度</param>
       /// <returns>AudioClip所在的AudioSource 如果为null则表示没有播放</returns>
       public static AudioSource PlayClip(AudioClip _Clip, AudioSource _Source = null, float _Pitch = 1f)
       {
            if (Instance == null)
            {
                return null;
            }

            // Plays on the caller's source when one is given, otherwise on the shared ClipSource,
            // which may be created here. Pitch is a property of the whole source and stays set for
            // later plays on it: PlayClip(a, null, 1.5f) followed by PlayClip(b) sets it back to
            // 1.
            AudioSource Source = Instance.PlayOneShot(_Clip, _Source == null ? Instance.ClipSource : _Source);
            if (Source != null)
            {
                Source.pitch = _Pitch;
            }

            return Source;
       }

       /// <summary>
       /// 播放AudioClip 不会停止
       /// </summary>
       /// <param name="_Source">要播放的AudioSource 可能为null</param>
       public static void Play(AudioSource _Source)
       {
           if (_Source == null)
           {
           }
       }

        /// <summary>
        /// When Host is null the position is left as it is rather than reset.
        /// </summary>
        void FixedUpdate()
        {
            if (this.m_Host != null)
            {
                this.transform.position = this.m_Host.position;
            }
        }

       public static void Release()
       {
       }

        /// <summary>
        /// 停止播放Clip
        /// </summary>
        /// <param name="_Source">要停止的AudioSource 可能为null</param>
        public static void StopClip(AudioSource _Source = null)
        {
            if (Instance == null)
            {
                return;
            }
            // Without an argument this stops the shared ClipSource; reading that property may
            // first create it.
            Instance.Stop(_Source == null ? Instance.ClipSource : _Source);
        }

        /// <summary>
       /// 播放背景音乐
       /// </summary>
       /// <param name="_Music">要播放的背景音乐 为null则停止</param>
       /// <param name="_Pitch">背景音乐的播放速率</param>
       /// <returns>AudioClip所在的AudioSource 如果为null则表示没有播放</returns>
       public static AudioSource PlayMusic(AudioClip _Music, float _Pitch = 1f)
       {
           if (Instance == null)
           {
               return null;
           }
           // With a null clip the source is stopped and cleared only if a clip is assigned. Pitch
           // is still applied and the source is still returned, so the result is non-null whenever
           // Instance exists.
           if (_Music == null)
           {
               if (Instance.MusicSource.clip != null)
               {
                   Instance.MusicSource.Stop();
                   Instance.MusicSource.clip = null;
               }
           }
           else 
           {
               // A clip equal to the assigned one is not restarted while it is still playing.
               // After StopMusic, which keeps the clip assigned, it is played again.
               if (_Music != Instance.MusicSource.clip || !Instance.MusicSource.isPlaying)
               {
                   Instance.Play(_Music, Instance.MusicSource);
               }
           }
           // Applied in every branch, including when the same clip keeps playing:
           // PlayMusic(currentClip, 0.8f) during playback only changes its speed.
           Instance.MusicSource.pitch = _Pitch;
           return Instance.MusicSource;
       }

       /// <summary>
       /// 播放背景音乐
       /// </summary>
       /// <param name="_Source">要播放的AudioSource 可能为null</param>
       public static void PlayMusic(AudioSource _Source)
       {
           if (Instance == null)
           {
               return;
           }
           // Goes through the MusicSource setter, so the previous music object is destroyed and
           // the given source becomes the looping music player; null removes it.
           Instance.MusicSource = _Source;
       }

       /// <summary>
       /// 停止播放背景音乐
       /// </summary>
       public static void StopMusic()
       {
           if (Instance == null)
           {
               return;
           }
           // Reading MusicSource creates an empty child if none exists yet, so this can create a
           // source only to stop it.
           Instance.Stop(Instance.MusicSource);
       }

       /// <summary>
       /// 将此脚本挂在什么上面
       /// </summary>
       public static void SetHost(Transform _Host) 
       {
           SoundManager host = SoundManager.Instance;
           if (host == null)
           {
               return;
           }
           // The setter moves the object to the host immediately; passing null keeps it where it
           // is.
           host.Host = _Host; 
       }

       /// <summary>
       /// An instance method, unlike the static API. Reading both properties creates any missing
       /// source, so calling it before anything has played still leaves two sources in the
       /// requested state.
       /// </summary>
       public void SetEnable(bool enable) 
       {
           this.MusicSource.enabled = enable;
           this.ClipSource.enabled = enable;
       }
    }
    //自动解决AudioListener的问题
    [DisallowMultipleComponent]
    [UnConfuseAll]
    public class AudioListenerCleaner : MonoBehaviour
    {
        /// <summary>
        /// First instance to run Awake; later ones remove themselves.
        /// </summary>
        public static AudioListenerCleaner Instance = null;

        /// <summary>
        /// A duplicate destroys only this component, unlike SoundManager, which destroys its whole
        /// GameObject.
        /// </summary>
        void Awake()
        {
            if (Instance == null)
            { //如果Instance为空 则设置此为唯一的一个实例化
                Instance = this;
            }
            else
            {//如果Instance不为空 
                if (Instance != this)
                {//判断实例化是不是本身 如果不是则销毁此组件
                    Destroy(this);
                }
            }
        }

        /// <summary>
        /// The surviving instance also strips its own listener, unless SoundManager sits on the
        /// same object and needs it.
        /// </summary>
        void Start() 
        {
            //如果有SoundManager组件那就直接不进行删除
            if (GetComponent<SoundManager>() != null)
            {
                return;
            }
            AudioListener listener = this.GetComponent<AudioListener>();
            if (listener != null)
            {
                Destroy(listener);
            }
        }
    }
}
