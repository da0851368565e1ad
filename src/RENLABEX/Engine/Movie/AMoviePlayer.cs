/*
 * Abstract base for Unity components that play a movie. Subclasses implement Play with a play type
 * and an optional render texture, Stop, Pause, Resume and the two time queries, and they raise
 * EvtOnStart and EvtOnEnd through CallEvtOnStart and CallEvtOnEnd. MoviePlayerManager subscribes
 * to both events. The Fire helpers pass spawn and nested-play requests to MovieEventManager, with
 * this player as the parent.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;

namespace RENLABEX.Engine.Movie
{
    [UnConfuseAll]
    public abstract class AMoviePlayer : MonoBehaviour, IMoviePlayer
    {
        public delegate void OnStart();
        public event OnStart EvtOnStart;
        public delegate void OnEnd();
        public event OnEnd EvtOnEnd;

        private Transform m_MyTranform;
        public abstract bool Play( E_PlayType eType , RenderTexture rt ) ;
        public abstract bool Stop();
        public abstract float Pause();
        public abstract void Resume();
        public abstract float Time();
        public abstract float PassTime();

        /// <summary>
        /// Fetches the component's transform on first read and caches it; the movie events parent
        /// spawned objects under it.
        /// </summary>
        public Transform MyTranform
        {
            get
            {
                if ( m_MyTranform == null )
                    m_MyTranform = transform;
                return m_MyTranform;
            }
        }

        public virtual void Awake()
        {
        }

        private void OnDestroy()
        {
        }

        /// <summary>
        /// Each Fire method dispatches to the matching event's shared instance. That instance
        /// ignores the call when the passed object is null or, for the source id, when no
        /// SourceData has that id.
        /// </summary>
        public virtual void FireEventSpawn(GameObject _GameObject)
        {
            MovieEventManager.Instance.Call<MovieEventSpawn , AMoviePlayer , GameObject>( this , _GameObject );
        }

        public virtual void FireEventSpawnBySourceDataId(int _SourceDataId)
        {
            MovieEventManager.Instance.Call<MovieEventSpawnBySourceDataId , AMoviePlayer , int>( this , _SourceDataId );
        }

        public virtual void FireEventPlayMoviePlayer(AMoviePlayer _MoviePlayer)
        {
            MovieEventManager.Instance.Call<MovieEventPlayMoviePlayer , AMoviePlayer , AMoviePlayer>( this , _MoviePlayer );
        }

        protected void CallEvtOnStart()
		{
            if ( EvtOnStart != null )
                EvtOnStart();
		}

        protected void CallEvtOnEnd()
		{
            if ( EvtOnEnd != null )
                EvtOnEnd();
		}
	}
}
