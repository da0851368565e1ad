/*
 * Typed event dispatch for movie scenes: each event is a class whose single shared instance lives
 * in a static field of the generic base, closed over that class and its argument types, and does
 * its work in Call. MovieEventManager.Call finds that instance purely from type parameters, so
 * callers need no reference to it. The concrete events clone prefabs or players into the movie
 * layer under a parent player, or play animations. The source-id variants first resolve a
 * SourceData path and load it asynchronously through MovieEventManager, which records the path for
 * a later bulk ReleaseResource; they spawn in the load callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Engine.Movie
{
    /// <summary>
    /// C# gives each closed generic type its own static field, so Instance is created once per
    /// concrete event and argument list, when that type is first used. TSelf only has to implement
    /// the matching interface and have a parameterless constructor.
    /// </summary>
    public abstract class AMovieEvent<TSelf> : IMovieEvent where TSelf : IMovieEvent, new()
    {
        public static TSelf Instance = new TSelf();
        public abstract void Call();
    }

    public abstract class AMovieEvent<TSelf, TArg1> : IMovieEvent<TArg1> where TSelf : IMovieEvent<TArg1>, new()
    {
        public static TSelf Instance = new TSelf();
        public abstract void Call(TArg1 _Arg1);
    }

    public abstract class AMovieEvent<TSelf, TArg1, TArg2> : IMovieEvent<TArg1, TArg2> where TSelf : IMovieEvent<TArg1, TArg2>, new()
    {
        public static TSelf Instance = new TSelf();
        public abstract void Call(TArg1 _Arg1, TArg2 _Arg2);
    }

    public abstract class AMovieEvent<TSelf, TArg1, TArg2, TArg3> : IMovieEvent<TArg1, TArg2, TArg3> where TSelf : IMovieEvent<TArg1, TArg2, TArg3>, new()
    {
        public static TSelf Instance = new TSelf();
        public abstract void Call(TArg1 _Arg1, TArg2 _Arg2, TArg3 _Arg3);
    }

    public abstract class AMovieEvent<TSelf, TArg1, TArg2, TArg3, TArg4> : IMovieEvent<TArg1, TArg2, TArg3, TArg4> where TSelf : IMovieEvent<TArg1, TArg2, TArg3, TArg4>, new()
    {
        public static TSelf Instance = new TSelf();
        public abstract void Call(TArg1 _Arg1, TArg2 _Arg2, TArg3 _Arg3, TArg4 _Arg4);
    }

    public abstract class AMovieEvent<TSelf, TArg1, TArg2, TArg3, TArg4, TArg5> : IMovieEvent<TArg1, TArg2, TArg3, TArg4, TArg5> where TSelf : IMovieEvent<TArg1, TArg2, TArg3, TArg4, TArg5>, new()
    {
        public static TSelf Instance = new TSelf();
        public abstract void Call(TArg1 _Arg1, TArg2 _Arg2, TArg3 _Arg3, TArg4 _Arg4, TArg5 _Arg5);
    }

    public class MovieEventManager
    {
        public static MovieEventManager Instance = new MovieEventManager();

        private List<string> m_ltResource;

        /// <summary>
        /// Reading Instance creates the event on its first dispatch and later calls reuse it, so
        /// any fields on an event class are shared by every dispatch.
        /// </summary>
        public void Call<T>() where T : IMovieEvent, new()
        {
            AMovieEvent<T>.Instance.Call();
        }

        public void Call<T, TArg1>(TArg1 _Arg1) where T : IMovieEvent<TArg1>, new()
        {
            AMovieEvent<T, TArg1>.Instance.Call(_Arg1);
        }

        public void Call<T, TArg1, TArg2>(TArg1 _Arg1, TArg2 _Arg2) where T : IMovieEvent<TArg1, TArg2>, new()
        {
            AMovieEvent<T, TArg1, TArg2>.Instance.Call(_Arg1, _Arg2);
        }

        public void Call<T, TArg1, TArg2, TArg3>(TArg1 _Arg1, TArg2 _Arg2, TArg3 _Arg3) where T : IMovieEvent<TArg1, TArg2, TArg3>, new()
        {
            AMovieEvent<T, TArg1, TArg2, TArg3>.Instance.Call(_Arg1, _Arg2, _Arg3);
        }

        public void Call<T, TArg1, TArg2, TArg3, TArg4>(TArg1 _Arg1, TArg2 _Arg2, TArg3 _Arg3, TArg4 _Arg4) where T : IMovieEvent<TArg1, TArg2, TArg3, TArg4>, new()
        {
            AMovieEvent<T, TArg1, TArg2, TArg3, TArg4>.Instance.Call(_Arg1, _Arg2, _Arg3, _Arg4);
        }

        public void Call<T, TArg1, TArg2, TArg3, TArg4, TArg5>(TArg1 _Arg1, TArg2 _Arg2, TArg3 _Arg3, TArg4 _Arg4, TArg5 _Arg5) where T : IMovieEvent<TArg1, TArg2, TArg3, TArg4, TArg5>, new()
        {
            AMovieEvent<T, TArg1, TArg2, TArg3, TArg4, TArg5>.Instance.Call(_Arg1, _Arg2, _Arg3, _Arg4, _Arg5);
        }

        /// <summary>
        /// Every call is appended, duplicates included, so ReleaseResource later issues one release
        /// per load. The caller's callback is passed on with the PersistSceneAutoRelease type.
        /// </summary>
        public void LoadResource(string strPath, ResourceManager.DelegateResourceLoaded dl)
        {
            if (m_ltResource == null)
                m_ltResource = new List<string>();
            m_ltResource.Add(strPath);
            ResourceManager.Instance.LoadResource(strPath, ResourceManager.E_ResourcePersistType.PersistSceneAutoRelease, dl);
        }

        /// <summary>
        /// Releases each recorded load once. The list is emptied afterwards.
        /// </summary>
        public void ReleaseResource()
        {
            if (m_ltResource == null)
                return;
            for (int i = 0; i < m_ltResource.Count; i++)
            {
                ResourceManager.Instance.ReleaseResource(m_ltResource[i]);
            }
            m_ltResource.Clear();
        }
    }

    /// <summary>
    /// Base for events that take a parent player and a SourceData id; Call is sealed, so subclasses
    /// only decide what happens to the loaded object in OnLoad.
    /// </summary>
    public abstract class AMovieEventLoadBySourceDataId<TSelf> : AMovieEvent<TSelf, AMoviePlayer, int> where TSelf : IMovieEvent<AMoviePlayer, int>, new()
    {
        public abstract void OnLoad(GameObject _LoadObject, AMoviePlayer _Parent);

        public sealed override void Call(AMoviePlayer _Parent, int _SourceDataId)
        {
            if (_Parent == null)
                return;

            SourceData aSourceData = null;
            // A null parent, or an id missing from the SourceData table, ends the call silently
            // with nothing loaded.
            if (!AData<SourceData>.Dict.TryGetValue(_SourceDataId, out aSourceData))
                return;

            // The callback captures _Parent so OnLoad gets the requesting player, and the asset is
            // cast with as, so anything that is not a GameObject reaches OnLoad as null.
            ResourceManager.DelegateResourceLoaded _delLoaded = delegate(string strPath, UnityEngine.Object obj)
            {
                OnLoad(obj as GameObject, _Parent);
            };
            MovieEventManager.Instance.LoadResource(aSourceData.SourcePath, _delLoaded);
        }
    }

    public class MovieEventPlayAnimation : AMovieEvent<MovieEventPlayAnimation, Animation>
    {
        public override void Call(Animation _Arg1)
        {
            if (_Arg1 == null)
                return;
            _Arg1.Play();
        }
    }

    public class MovieEventPlayAnimator : AMovieEvent<MovieEventPlayAnimator, Animator, string, int>
    {
        public override void Call(Animator _Arg1, string _Arg2, int _Arg3)
        {
            if (_Arg1 == null)
                return;
            // The state name and layer index are passed straight to Animator.Play.
            _Arg1.Play(_Arg2, _Arg3);
        }
    }

    public class MovieEventPlayMoviePlayer : AMovieEvent<MovieEventPlayMoviePlayer, AMoviePlayer, AMoviePlayer>
    {
        public override void Call(AMoviePlayer _Parent, AMoviePlayer _Arg1)
        {
            if (_Parent == null || _Arg1 == null)
                return;

            // The player prefab is cloned rather than played directly, so each dispatch gets its
            // own instance. The clone is moved to the movie layer, parented under the requesting
            // player and played as an overlay with no render texture.
            AMoviePlayer _MoviePlayer = UnityEngine.Object.Instantiate<AMoviePlayer>(_Arg1);
            if (_MoviePlayer == null)
                return;

            CEngineTools.ChangeLayer(_MoviePlayer.transform, MoviePlayerManager.Instance.LayerMovie);
            if (_Parent != null)
                _MoviePlayer.MyTranform.parent = _Parent.MyTranform;
            _MoviePlayer.Play(E_PlayType.Overlay, null);
        }
    }

    public class MovieEventSpawn : AMovieEvent<MovieEventSpawn, AMoviePlayer, GameObject>
    {
        public override void Call(AMoviePlayer _Parent, GameObject _GameObject)
        {
            if (_Parent == null || _GameObject == null)
                return;

            // Same pattern as MovieEventPlayMoviePlayer but for a plain object: copy it, move it
            // to the movie layer, then parent it under the player.
            GameObject aSpawn = UnityEngine.Object.Instantiate<GameObject>(_GameObject);
            if (aSpawn == null)
                return;

            CEngineTools.ChangeLayer(aSpawn.transform, MoviePlayerManager.Instance.LayerMovie);
            aSpawn.transform.parent = _Parent.MyTranform;
        }
    }

    public abstract class AMovieEventSpawnBySourceDataId<TSelf> : AMovieEventLoadBySourceDataId<TSelf> where TSelf : IMovieEvent<AMoviePlayer, int>, new()
    {
        public abstract bool OnSpawn(GameObject _SpawnObject);

        /// <summary>
        /// Clones the loaded asset and lets OnSpawn veto it. False destroys the clone and attaches
        /// nothing; true moves it to the movie layer and parents it under _Parent.
        /// </summary>
        public sealed override void OnLoad(GameObject _LoadObject, AMoviePlayer _Parent)
        {
            if (_LoadObject == null || _Parent == null)
                return;

            GameObject aSpawn = UnityEngine.Object.Instantiate<GameObject>(_LoadObject);
            if (aSpawn == null)
                return;

            if (!OnSpawn(aSpawn))
            {
                UnityEngine.Object.Destroy(aSpawn);
                aSpawn = null;
                return;
            }

            Transform aTransform = aSpawn.transform;
            if (aTransform == null)
                return;

            CEngineTools.ChangeLayer(aTransform, MoviePlayerManager.Instance.LayerMovie);
            aTransform.parent = _Parent.MyTranform;
        }
    }

    /// <summary>
    /// Default source-id spawn that accepts every clone, giving the plain load, clone, re-layer and
    /// parent behaviour.
    /// </summary>
    public class MovieEventSpawnBySourceDataId : AMovieEventSpawnBySourceDataId<MovieEventSpawnBySourceDataId>
    {
        public override bool OnSpawn(GameObject _SpawnObject)
        {
            return true;
        }
    }
}
