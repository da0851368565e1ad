/*
 * Loads an effect prefab through ResourceManager and places it according to an EffectLoaderParam.
 * The static LoadEffect overloads build a param for a world position, a local origin or a hook
 * transform, store the extra arguments in it, create the loader and call Init. Init registers the
 * loader in the static effectList and starts Load. The load callback takes a pooled instance in
 * play mode or a plain copy otherwise, then OnModelLoaded sets parent, layer, position, rotation
 * and scale and fires onLoaded. Release marks the loader released, gives the instance back and
 * unregisters it, and a load that finishes after that is released at once.
 */
using RENLABEX;
using RENLABEX.Data;
using LiteCommon;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Engine
{
    /// <summary>
    /// 特效加载参数控制类
    /// </summary>
    public class EffectLoaderParam
    {
        /// <summary>
        /// 位置：World Position
        /// </summary>
        public Vector3 Position
        {
            get
            {
                return _position;
            }
            set
            {
                // Position and LocalPosition share _position, and the setter used decides the
                // world/local flag. Both setters switch the param into position mode and out of
                // hook mode.
                _position = value;
                isWorldPosition = true;
                isPosition = true;
                isHook = false;
            }
        }

        /// <summary>
        /// 位置：Local Position
        /// </summary>
        public Vector3 LocalPosition
        {
            get
            {
                return _position;
            }
            set
            {
                _position = value;
                isWorldPosition = false;
                isPosition = true;
                isHook = false;
            }
        }
        private Vector3 _position;
        /// <summary>
        /// 朝向：World Rotation
        /// </summary>
        public Quaternion Rotation
        {
            get
            {
                return _rotation;
            }
            set
            {
                // Rotation and LocalRotation share _rotation, and only the last setter used
                // decides whether OnModelLoaded applies it in world or local space. If neither is
                // set, the field's default value is applied as the local rotation.
                _rotation = value;
                isWorldRotation = true;
            }
        }
        /// <summary>
        /// 朝向：Local Rotation
        /// 默认朝向是unity官方Rotation
        /// </summary>
        public Quaternion LocalRotation
        {
            get
            {
                return _rotation;
            }
            set
            {
                _rotation = value;
                isWorldRotation = false;
            }
        }
        private Quaternion _rotation;

        /// <summary>
        /// Local Scale
        /// </summary>
        public Vector3 LocalScale
        {
            get
            {
                return _scale;
            }
            set
            {
                _scale = value;
            }
        }
        /// <summary>
        /// Defaults to one, so an effect given no scale keeps unit scale when OnModelLoaded applies
        /// it.
        /// </summary>
        private Vector3 _scale = Vector3.one;


        /// <summary>
        /// 是否为世界坐标
        /// </summary>
        public bool isWorldPosition = false;
        /// <summary>
        /// 是否为世界朝向
        /// </summary>
        public bool isWorldRotation = false;

        /// <summary>
        /// 挂载点，为空时，挂载到场景根节点下
        /// </summary>
        public Transform Hook
        {
            get
            {
                return hook;
            }
            set
            {
                // isWorldPosition is left alone, so after parenting, the earlier Position or
                // LocalPosition call still decides placement. Example: LocalPosition (0,1,0)
                // followed by Hook = t parents the effect to t and sets localPosition (0,1,0). A
                // null hook still sets isHook, and OnModelLoaded then skips parenting.
                hook = value;

                isPosition = false;
                isHook = true;
            }
        }
        private Transform hook = null;


        /// <summary>
        /// 当前控制类型是否为 直接指定位置
        /// </summary>
        public bool isPosition = false;
        /// <summary>
        /// 当前控制类型是否为 挂载点
        /// </summary>
        public bool isHook = false;

        /// <summary>
        /// 其他参数
        /// </summary>
        public object[] param;
    }

    /// <summary>
    /// 特效加载器
    /// </summary>
    public class EffectLoader
    {

        /// <summary>
        /// 特效加载完成回调
        /// </summary>
        public delegate void OnLoaded(Transform trs, object[] prs);

        /// <summary>
        /// 特效加载完成回调
        /// </summary>
        public OnLoaded onLoaded;

        /// <summary>
        /// 特效是否已释放
        /// </summary>
        bool released = false;

        /// <summary>
        /// 当前特效加载器管理的特效
        /// </summary>
        public Transform Model { get; private set; }

        /// <summary>
        /// 特效加载参数
        /// </summary>
        public EffectLoaderParam EffectParam { get; private set; }

        /// <summary>
        /// 加载特效
        /// </summary>
        /// <param name="sourceData"></param>
        /// <param name="onLoaded"></param>
        /// <param name="prs"></param>
        /// <returns></returns>
        public static EffectLoader LoadEffect(SourceData sourceData, OnLoaded onLoaded = null, params object[] prs)
        {
            // The generic overload with no position uses a local origin, but this one places the
            // effect at the world origin.
            return LoadEffect<EffectLoader>(sourceData, Vector3.zero, onLoaded, prs);
        }


        /// <summary>
        /// 加载特效
        /// </summary>
        /// <param name="sourceData"></param>
        /// <param name="loadPos"></param>
        /// <param name="onLoaded"></param>
        /// <param name="prs"></param>
        /// <returns></returns>
        public static EffectLoader LoadEffect(SourceData sourceData, Vector3 loadPos, OnLoaded onLoaded = null, params object[] prs)
        {
            return LoadEffect<EffectLoader>(sourceData, loadPos, onLoaded, prs);
        }

        /// <summary>
        /// 加载特效
        /// </summary>
        /// <param name="sourceData"></param>
        /// <param name="onLoaded"></param>
        /// <param name="prs"></param>
        /// <returns></returns>
        public static EffectLoader LoadEffect(SourceData sourceData, Transform hook, OnLoaded onLoaded = null, params object[] prs)
        {
            return LoadEffect<EffectLoader>(sourceData, hook, onLoaded, prs);
        }




        /// <summary>
        /// 加载特效
        /// </summary>
        /// <param name="param"></param>
        /// <param name="onLoaded"></param>
        /// <param name="prs">传给回调</param>
        /// <returns></returns>
        public static EffectLoader LoadEffect(SourceData sourceData, EffectLoaderParam param, OnLoaded onLoaded = null, params object[] prs)
        {
            return LoadEffect<EffectLoader>(sourceData, param, onLoaded, prs);
        }



        /// <summary>
        /// 加载特效
        /// </summary>
        /// <param name="sourceData"></param>
        /// <param name="onLoaded"></param>
        /// <param name="prs"></param>
        /// <returns></returns>
        public static T LoadEffect<T>(SourceData sourceData, OnLoaded onLoaded = null, params object[] prs) where T : EffectLoader, new()
        {
            // Uses position mode with LocalPosition zero, so OnModelLoaded assigns localPosition
            // rather than position.
            EffectLoaderParam loaderParam = new EffectLoaderParam();
            loaderParam.LocalPosition = Vector3.zero;

            return LoadEffect<T>(sourceData, loaderParam, onLoaded, prs);
        }


        /// <summary>
        /// 加载特效
        /// </summary>
        /// <param name="sourceData"></param>
        /// <param name="hook"></param>
        /// <param name="onLoaded"></param>
        /// <param name="prs"></param>
        /// <returns></returns>
        public static T LoadEffect<T>(SourceData sourceData, Transform hook, OnLoaded onLoaded = null, params object[] prs) where T : EffectLoader, new()
        {
            EffectLoaderParam loaderParam = new EffectLoaderParam();
            // In hook mode the param keeps its default zero local position, so the effect sits at
            // the hook's origin.
            loaderParam.Hook = hook;

            return LoadEffect<T>(sourceData, loaderParam, onLoaded, prs);
        }


        /// <summary>
        /// 加载特效
        /// </summary>
        /// <param name="sourceData"></param>
        /// <param name="loadPos"></param>
        /// <param name="onLoaded"></param>
        /// <param name="prs"></param>
        /// <returns></returns>
        public static T LoadEffect<T>(SourceData sourceData, Vector3 loadPos, OnLoaded onLoaded = null, params object[] prs) where T : EffectLoader, new()
        {
            EffectLoaderParam loaderParam = new EffectLoaderParam();
            loaderParam.Position = loadPos;

            return LoadEffect<T>(sourceData, loaderParam, onLoaded, prs);
        }

        /// <summary>
        /// 加载特效
        /// </summary>
        /// <param name="param"></param>
        /// <param name="onLoaded"></param>
        /// <param name="prs">传给回调</param>
        /// <returns></returns>
        public static T LoadEffect<T>(SourceData sourceData, EffectLoaderParam param, OnLoaded onLoaded = null, params object[] prs) where T : EffectLoader, new()
        {

            // T must have a parameterless constructor. Subclasses can change placement by
            // overriding OnModelLoaded and Unload.
            T model = new T();

            // Extra arguments overwrite param.param only when at least one is given; otherwise
            // onLoaded receives any array already in the param. A null param is passed on, and the
            // load callback then stops before creating an instance.
            if (param != null && prs != null && prs.Length > 0)
            {
                param.param = prs;
            }

            model.Init(sourceData, param, onLoaded);

            return model;
        }


        /// <summary>
        /// 还原效果
        /// </summary>
        /// <param name="loader"></param>
        public static void Restore(EffectLoader loader) {
            // A null loader is ignored. Otherwise the loader is released and will refuse further
            // loads.
            if (loader != null) {
                loader.Release();
            }
        }


        /// <summary>
        /// Holds each loader from Init until Release, keeping a reference to every live loader.
        /// </summary>
        static List<EffectLoader> effectList = new List<EffectLoader>();




        #region    Init

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sourceData"></param>
        /// <param name="param"></param>
        /// <param name="onLoaded"></param>
        void Init(SourceData sourceData, EffectLoaderParam param, OnLoaded onLoaded = null)
        {
            // These fields are set before Load because Load reads sourceData and released, and the
            // completion callback reads EffectParam and onLoaded.
            this.sourceData = sourceData;
            EffectParam = param;

            released = false;

            this.onLoaded = onLoaded;

            effectList.Add(this);

            Load();
        }



        #endregion



        #region    Load/Unload

        /// <summary>
        /// Set true only at the end of OnModelLoaded and false by Unload, so it is still false
        /// while onLoaded runs.
        /// </summary>
        public bool Loaded { get; private set; }

        /// <summary>
        /// SourceData
        /// </summary>
        public SourceData sourceData { get; private set; }

        public void Load()
        {
            if (!released)
            {
                // Calling Load again drops the current instance before requesting a new one.
                if (Model != null)
                {
                    Unload();
                }


                if (sourceData != null)
                {
                    // When the resource is ready, OnLoadEvent receives the requested path and the
                    // loaded object.
                    ResourceManager.Instance.LoadResource(sourceData.SourcePath, ResourceManager.E_ResourcePersistType.PersistOverSceneAutoRelease, OnLoadEvent);
                }
                else
                {
                    BLog.E(this, "EffectLoader.Load: SourceData is null");
                }


            }
            else
            {
                BLog.E(this, "EffectLoader cannot load if not released!!!");
            }
        }

        /// <summary>
        /// 模型加载完成事件
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="_Obj"></param>
        void OnLoadEvent(string strPath, UnityEngine.Object _Obj)
        {
            // Release can happen while a request is still in flight. In that case the reference
            // just obtained is returned and no instance is made.
            if (IsReleased())
            {
                ResourceManager.Instance.ReleaseResource(strPath);
                return;
            }

            // A missing object or param creates nothing, so Loaded stays false and onLoaded is not
            // called.
            if (_Obj == null)
            {
                return;
            }

            if (EffectParam == null)
            {
                return;
            }

            // If two requests complete, the later one replaces the earlier instance.
            if (Model != null)
            {
                Unload();
            }






            // In play mode the instance comes from the Effect pool, parented to the hook when one
            // is set, at a default position and rotation that OnModelLoaded then overwrites.
            // Outside play mode the loaded object is copied with Instantiate. Unload uses the same
            // play-mode test to return or destroy the instance.
            if (Application.isPlaying)
            {
                if (EffectParam.Hook != null)
                {
                    Model = ResourceManager.Instance.GetPooled(strPath, ResourceManager.E_ResourceTag.Effect, default(Vector3), default(Quaternion), EffectParam.Hook);
                }
                else
                {
                    Model = ResourceManager.Instance.GetPooled(strPath, ResourceManager.E_ResourceTag.Effect, default(Vector3), default(Quaternion), null);

                }
            }
            else
            {
                Model = (GameObject.Instantiate(_Obj) as GameObject).transform;
            }

            // Kept so that Unload releases the same resource path that was loaded.
            LoadedModelPath = strPath;



            if (Model != null)
            {
                OnModelLoaded(Model);
            }

        }

        /// <summary>
        /// 当前模型路径
        /// </summary>
        string LoadedModelPath;

        /// <summary>
        /// 施放特效处理
        /// </summary>
        /// <param name="loadedObj"></param>
        protected virtual void OnModelLoaded(Transform loadedObj)
        {
            // Parenting happens only in hook mode with a non-null hook, and the instance then
            // takes the hook's layer through CEngineTools.ChangeLayer.
            if (EffectParam.isHook)
            {
                if (EffectParam.Hook != null)
                {
                    Model.transform.parent = EffectParam.Hook;
                    CEngineTools.ChangeLayer(Model.transform, EffectParam.Hook.gameObject.layer);
                }
            }

            // The Position getter reads the shared field, so the local branch also applies a value
            // set through LocalPosition.
            if (EffectParam.isWorldPosition)
            {
                Model.position = EffectParam.Position;
            }
            else
            {
                Model.localPosition = EffectParam.Position;
            }

            // Scale and rotation are reset before the param values are applied; scale is set again
            // from LocalScale below.
            Model.localScale = Vector3.one;
            Model.localRotation = Quaternion.identity;

            if (EffectParam.isWorldRotation)
            {
                Model.rotation = EffectParam.Rotation;
            }
            else
            {
                Model.localRotation = EffectParam.LocalRotation;
            }
            Model.localScale = EffectParam.LocalScale;

            // onLoaded gets the instance and param.param, which can be null when no extra
            // arguments were given.
            if (onLoaded != null)
            {
                onLoaded(Model, EffectParam.param);
            }

            Loaded = true;
        }

        /// <summary>
        /// 释放特效
        /// </summary>
        public void Release()
        {
            // The flag is set first so that a load completing later releases its resource instead
            // of building an instance. Load refuses to run on a released loader, and nothing
            // resets the flag after Init.
            released = true;
            if (Model != null)
            {
                Unload();
            }

            if (effectList.Contains(this)) {
                effectList.Remove(this);
            }
        }



        /// <summary>
        /// 该场景特效是否释放
        /// </summary>
        /// <returns></returns>
        public bool IsReleased()
        {
            return released;
        }
        

        /// <summary>
        /// 撤销当前加载
        /// </summary>
        public virtual void Unload()
        {
            // Returns the instance to the pool in play mode or destroys it otherwise, then
            // releases the resource by LoadedModelPath. Loaded is cleared even when there was no
            // instance.
            if (Model != null)
            {
                if (Application.isPlaying)
                {
                    ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Effect, Model);
                }
                else
                {
                    UnityEngine.Object.DestroyImmediate(Model.gameObject);
                }


                ResourceManager.Instance.ReleaseResource(LoadedModelPath);
                Model = null;
                LoadedModelPath = null;
            }
            Loaded = false;
        }

        #endregion

    }
}
