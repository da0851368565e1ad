/*
 * Plays one movie at a time for the game. Play records the path and play type and loads the
 * resource asynchronously; when loading finishes, OnMoiveLoadFinish takes a pooled instance, finds
 * its AMoviePlayer, subscribes to its start and end events and starts it. Those events come back
 * through CallEvtOnStart and CallEvtOnEnd, which switch the world camera and movie UI group and
 * then raise this manager's own events. DoStop is the shared teardown: it releases the resource
 * and clears the path and player that Play checks, so a new movie is accepted only after it runs.
 */
using System;
using System.Diagnostics;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteCommon.Package;
using UnityEngine;

namespace RENLABEX.Engine.Movie
{
    public class MoviePlayerManager
    {
        public delegate void OnStart();
        public event OnStart EvtOnStart;
        public delegate void OnStop();
        public event OnStop EvtOnEnd;
        /// <summary>
        /// Runs last in CallEvtOnEnd, after EvtOnEnd. Nothing here clears it, so once set it runs
        /// at the end of every later movie until the caller replaces it.
        /// </summary>
        public System.Action m_BackAction;

        /// <summary>
        /// Set true as soon as Play accepts a path, before the player exists, whereas IsPlaying
        /// turns true only once a loaded player is current.
        /// </summary>
        private bool m_IsPlayMovie = false;
        public bool IsPlayMovie { get { return m_IsPlayMovie; } }
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        private UiMaskingWndLogic m_iUiMaskingWndLogic;
        private int m_iLayerMovie;

        protected MoviePlayerManager()
        {
            m_iLayerMovie = LayerMask.NameToLayer("Layer_Movie");
        }

        public int LayerMovie
        {
            get { return m_iLayerMovie; }

        }

        public static MoviePlayerManager Instance = new MoviePlayerManager();
	
        private AMoviePlayer m_CurrentPlayer = null;
        public IMoviePlayer CurrentPlayer
        {
            get
            {
                return m_CurrentPlayer;
            }
        }

        public bool IsPlaying
        {
            get
            {
                if ( m_CurrentPlayer != null )
                    return true;
                return false;
            }
        }

        //-----------------------------------------------------------------------------------
        public void SetMoudlePlay(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        private E_PlayType m_ePlayType = E_PlayType.Overlay;
        private RenderTexture m_aTargetTexture = null;
        private string m_strMoviePath;

        public bool Play( string _iSourceDataPath , E_PlayType eType = E_PlayType.Overlay , RenderTexture aRenderTexture = null )
        {
            // A current player or a remembered path means a movie is loading or playing, so the
            // call is refused with false.
            if ( m_CurrentPlayer != null || !string.IsNullOrEmpty(m_strMoviePath) )
            {
                return false;
            }

            testWatch.Reset();
            testWatch.Start();

			// The fields are stored before the empty-path test, so an empty path leaves
			// m_strMoviePath empty and does not block a later Play.
			m_strMoviePath = _iSourceDataPath;
			m_ePlayType = eType;
            m_aTargetTexture = aRenderTexture;
        
			if ( string.IsNullOrEmpty(_iSourceDataPath))
            {
                return false;
            }

            m_IsPlayMovie = true;
            Action<UnityEngine.Object> _OnLoaded = OnMoiveLoadFinish;
            // After OnMoiveLoadFinish runs, progress is reset to 0 of 0 to mark that no load is
            // pending.
            ResourceManager.DelegateResourceLoaded _delLoaded = delegate( string strResourcePath , UnityEngine.Object objResource )
            {
                if ( _OnLoaded != null )
                    _OnLoaded(objResource);
	            nCur = 0;
	            nTotal = 0;
            };
            // Set to 1 before loading so a progress reader sees 0 of 1 until OnMovieLoadProgress
            // reports real counts.
            nTotal = 1;
            ResourceManager.Instance.LoadResource(_iSourceDataPath , ResourceManager.E_ResourcePersistType.PersistSceneAutoRelease ,
			_delLoaded ,  OnMovieLoadProgress );
            return true;
		}

	    private System.Diagnostics.Stopwatch testWatch = new System.Diagnostics.Stopwatch();

        //预加载过场
        private System.Collections.Generic.Dictionary<string, int> preloadedMovieObj = new System.Collections.Generic.Dictionary<string, int>();  
	    /// <summary>
	    /// The dictionary turns repeat calls for a path into no-ops, and the resource is loaded
	    /// with PersistOverSceneAutoRelease. When a movie at that path stops, DoStop issues one
	    /// extra release and forgets the entry, so the path can be preloaded again.
	    /// </summary>
	    public void Preload(string path)
	    {
	        if (!preloadedMovieObj.ContainsKey(path))
	        {
	            preloadedMovieObj.Add(path,1);
	            ResourceManager.Instance.LoadResource(path, ResourceManager.E_ResourcePersistType.PersistOverSceneAutoRelease);
	        }
        }

		public int nCur { get; private set; }
		public int nTotal { get; private set; }
		private void OnMovieLoadProgress( int nCur , int nTotal)
		{
			this.nCur = nCur;
			this.nTotal = nTotal;
		}

        public float CurMovieTime
        {
            get
            {
                if ( m_CurrentPlayer != null )
                {
                    return m_CurrentPlayer.Time();
                }
                return 0.0f;
            }
        }

		public float CurMoviePassTime
		{
			get
			{
				if ( m_CurrentPlayer != null )
				{
					return m_CurrentPlayer.PassTime();
				}
				return 0.0f;
			}
		}


		private void OnMoiveLoadFinish(UnityEngine.Object _Obj_)
        {
            // Each failure path calls CallEvtOnEnd, so listeners and m_BackAction still run and
            // DoStop clears the path, letting the next Play through.
            if (_Obj_ == null)
            {
                CallEvtOnEnd();
                return;
            }

            GameObject avatar = null;
			Transform aTransform = ResourceManager.Instance.GetPooled(m_strMoviePath, ResourceManager.E_ResourceTag.Effect);
			if ( aTransform == null )
			{
				CallEvtOnEnd();
				return;
			}
            avatar = aTransform.gameObject;
            // A loaded object without an AMoviePlayer component is destroyed, and its resource is
            // released before the end event.
            AMoviePlayer _MoviePlayer = avatar.GetComponent(typeof(AMoviePlayer)) as AMoviePlayer;
            if (_MoviePlayer == null)
            {
                UnityEngine.GameObject.Destroy(avatar);
                ResourceManager.Instance.ReleaseResource(m_strMoviePath);
                CallEvtOnEnd();
                return;
            }
            m_CurrentPlayer = _MoviePlayer;
            CEngineTools.ChangeLayer(m_CurrentPlayer.MyTranform, Instance.LayerMovie);
            // Both handlers are attached before Play, so a start or end raised inside Play itself
            // still reaches this manager.
            m_CurrentPlayer.EvtOnStart += CallEvtOnStart;
            m_CurrentPlayer.EvtOnEnd += CallEvtOnEnd;
            m_CurrentPlayer.Play( m_ePlayType , m_aTargetTexture );
		    UILogicManager.Instance.SetRpgAniStatus(true); // 打开动画的时候关闭按钮
        }

        //-----------------------------------------------------------------------------------
        public float Pause()
        {
            if ( m_CurrentPlayer != null )
            {
               return m_CurrentPlayer.Pause();
            }
			return 0.0f;
        }
        public void Resume()
        {
            if ( m_CurrentPlayer != null )
            {
                m_CurrentPlayer.Resume();
            }
        }

        public CSpriteModel GetPlayerSelfObjCopy()
        {
            // Each link from the play module to the self player is checked, so any missing one
            // yields null rather than an exception.
            if (m_iMoudlePlay == null || m_iMoudlePlay.World == null || m_iMoudlePlay.World.Self == null)
            {
                return null;
            }

            return m_iMoudlePlay.World.Self.GetPlayerSelfCopy();
        }

        public CSpriteModel GetPlayerWeddingMainObjCopy()
        {
            if (m_iMoudlePlay == null || m_iMoudlePlay.SocialLogic == null)
            {
                return null;
            }
            return m_iMoudlePlay.SocialLogic.GetWeddingMainSpriteCopy();
        }

        public CSpriteModel GetPlayerWeddingViceObjCopy()
        {
            if (m_iMoudlePlay == null || m_iMoudlePlay.SocialLogic == null)
            {
                return null;
            }
            return m_iMoudlePlay.SocialLogic.GetWeddingViceSpriteCopy();
        }

        public void ShowUiInfo(string strParam)
        {
			if ( m_iUiMaskingWndLogic == null )
                    return;

			// Expects at least three comma-separated integers: action time, wait time and black
			// background type. Empty entries are dropped and unparsable ones become 0; for example
			// "500,,1000,2" gives 500, 1000 and type 2.
			string[] aParam = strParam.Split( ",".ToCharArray() , StringSplitOptions.RemoveEmptyEntries );
			if ( aParam == null || aParam.Length < 3 )
                return;

			int nActionTime = 0;
			int.TryParse( aParam[ 0 ] , out nActionTime );
			int nWaitTime = 0;
			int.TryParse( aParam[ 1 ] , out nWaitTime );
			int nBlackBackgroundType = 0;
			int.TryParse( aParam[ 2 ] , out nBlackBackgroundType );
			m_iUiMaskingWndLogic.ShowInfo( nActionTime , nWaitTime, (E_SceneBlack)nBlackBackgroundType );
        }

        //-----------------------------------------------------------------------------------
        public void Stop()
        {
            // The player's own Stop runs first, then DoStop clears the manager's state even when
            // no player is current.
            if ( m_CurrentPlayer != null )
            {
                m_CurrentPlayer.Stop();
            }

            DoStop();
        }

		//-----------------------------------------------------------------------------------
		protected void CallEvtOnStart()
		{
            // Only the overlay play types take over the screen, pushing the movie UI group and
            // hiding the world camera; other types leave both as they are.
            if ((m_ePlayType == E_PlayType.Overlay) || (m_ePlayType == E_PlayType.OverlayUnUi) ||
                (m_ePlayType == E_PlayType.OverlayUnUiBtn))
            {
                UILogicManager.Instance.AddUiGroup(RENLABEX.Ui.BomberUiLogicBase.E_UIGroup.Movie, this);
                RENLABEX.Game.CGameMaster.Instance.MoudlePlay.World.SetCameraVisible(false);
            }

            m_IsPlayMovie = true;
            if (EvtOnStart != null)
                EvtOnStart();
        }

        protected void CallEvtOnEnd()
		{
            // Unlike start, the camera and UI group are restored whatever the play type. DoStop
            // runs before EvtOnEnd, so a handler may call Play again and be accepted.
            m_IsPlayMovie = false;
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.World.SetCameraVisible(true);
            UILogicManager.Instance.ReturnAgoUiGroup(RENLABEX.Ui.BomberUiLogicBase.E_UIGroup.Movie, this);
		    UILogicManager.Instance.SetRpgAniStatus(false);
            DoStop();
            if (EvtOnEnd != null)
                EvtOnEnd();
            if (m_BackAction != null)
            {
                m_BackAction();
            }
		}

	    private void DoStop()
	    {
		    // Releases the movie, a second time if it was preloaded, then unloads it and requests
		    // a forced collection. m_CurrentPlayer and the texture are cleared even when no path
		    // was set.
		    if ( !string.IsNullOrEmpty(m_strMoviePath))
		    {
			    ResourceManager.Instance.ReleaseResource(m_strMoviePath);
			    
			    //释放预加载的过场
			    if (preloadedMovieObj.ContainsKey(m_strMoviePath))
			    {
				    ResourceManager.Instance.ReleaseResource(m_strMoviePath);
				    preloadedMovieObj.Remove(m_strMoviePath);
			    }

			    ResourceManager.Instance.UnLoadResource(m_strMoviePath);
			    ResourceManager.Instance.BeForceGC = true;
			    m_strMoviePath = null;
		    }
		    m_CurrentPlayer = null;
		    m_aTargetTexture = null;
	    }
	}
}
