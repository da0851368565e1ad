/*
 * Tracks the loading of an avatar built from up to three resource paths. SetData clears the state
 * and assigns the three paths: each non-empty path is marked unfinished, and a null or empty path
 * counts as finished at once. StartLoad runs only from the WillStart stage and requests every
 * unfinished path from ResourceManager, with OnLoadOne as the callback. Each matching callback
 * marks its path finished through Finish, moves the stage to Loaded once all three are done, and
 * passes the path and object on to the caller's delegate. Clear resets the paths, the stage and
 * the delegate so the object can be reused.
 */
using System;
using UnityEngine;

namespace RENLABEX.Engine
{
    public class CAvatarPathData
    {
        private string m_strAvatarPath;
        public string AvatarPath
        {
            get
            {
                return m_strAvatarPath;
            }
            set
            {
                // A null or empty path needs no load, so it is stored and counted as finished
                // straight away.
                if (string.IsNullOrEmpty(value))
                {
                    m_bIsFinish = true;
                    m_strAvatarPath = value;
                    return;
                }
				// Assigning the same non-empty path again keeps its finish flag, so a loaded path
				// is not requested again. A different path resets the flag to unfinished.
				if(m_strAvatarPath != value)
				{
					m_strAvatarPath = value;
					m_bIsFinish = false;
				}
            }
        }

        private bool m_bIsFinish = true;
        public bool IsFinish
        {
            get
            {
                return m_bIsFinish;
            }
            set
            {
                m_bIsFinish = value;
            }
        }

        /// <summary>
        /// Leaves the slot in the same state as an empty path: no path and finished.
        /// </summary>
        public void Clear()
        {
            m_strAvatarPath = null;
            m_bIsFinish = true;
        }
    }

    public class CAvatarData
    {
        public delegate void OnAvatarLoaded(string str, UnityEngine.Object obj, CAvatarData avatar);
        private E_LoadStage m_eStage;
        public E_LoadStage Stage
        {
            get { return m_eStage; }
        }

        private CAvatarPathData m_aAvatarPathData1 = new CAvatarPathData();
        public CAvatarPathData AvatarPathData1
        {
            get { return m_aAvatarPathData1; }
        }
        private CAvatarPathData m_aAvatarPathData2 = new CAvatarPathData();
        private CAvatarPathData m_aAvatarPathData3 = new CAvatarPathData();
        private E_AvatarType eType;
        public E_AvatarType AvatarType
        {
            get { return eType; }
        }

        public float m_fScale1;
        public float m_fScale2;
        public float m_fScale1_CurSet;
        public float m_fScale2_CurSet;
        public Vector4 m_v4ColorPart1 = new Vector4(-1, -1, -1, -1);
        public Vector4 m_v4ColorPart2 = new Vector4(-1, -1, -1, -1);
        public Vector4 m_v4ColorPart1_CurSet = new Vector4(-1, -1, -1, -1);
        public Vector4 m_v4ColorPart2_CurSet = new Vector4(-1, -1, -1, -1);

        public CAvatarData(E_AvatarType eAvatarType)
        {
            eType = eAvatarType;
        }

        /// <summary>
        /// Marks the first unfinished slot whose path equals strPath and reports whether any slot
        /// matched. If two slots hold the same path, each callback finishes only one of them. A
        /// path that is already finished returns false, which makes OnLoadOne ignore repeated
        /// callbacks.
        /// </summary>
        public bool Finish(string strPath)
        {
            if (!m_aAvatarPathData1.IsFinish && strPath == m_aAvatarPathData1.AvatarPath)
            {
                m_aAvatarPathData1.IsFinish = true;
                return true;
            }
            else if (!m_aAvatarPathData2.IsFinish && strPath == m_aAvatarPathData2.AvatarPath)
            {
                m_aAvatarPathData2.IsFinish = true;
                return true;
            }
            else if (!m_aAvatarPathData3.IsFinish && strPath == m_aAvatarPathData3.AvatarPath)
            {
                m_aAvatarPathData3.IsFinish = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// With all three paths empty, this is already true right after SetData.
        /// </summary>
        public bool IsFinish()
        {
            if (m_aAvatarPathData1.IsFinish && m_aAvatarPathData2.IsFinish && m_aAvatarPathData3.IsFinish)
                return true;
            return false;
        }

        public void Clear()
        {
            m_aAvatarPathData1.Clear();
            m_aAvatarPathData2.Clear();
            m_aAvatarPathData3.Clear();
            // The stage goes back to WillStart so that StartLoad can run again. With _load
            // dropped, callbacks that arrive before the next StartLoad invoke no delegate.
            m_eStage = E_LoadStage.WillStart;
            _load = null;
        }

        public void SetData(string path1, string path2, string path3)
        {
            // Clear runs first, so every slot starts with a null path. Any non-empty path then
            // differs from it and is marked unfinished, even if it equals the previous path.
            Clear();
            m_aAvatarPathData1.AvatarPath = path1;
            m_aAvatarPathData2.AvatarPath = path2;
            m_aAvatarPathData3.AvatarPath = path3;
        }

        private CAvatarData.OnAvatarLoaded _load;

        public void StartLoad(ResourceManager.E_ResourcePersistType persistType, CAvatarData.OnAvatarLoaded load, bool bAsync, ResourceManager.E_LoadPRI pri)
        {
            // Only one load per SetData or Clear cycle: a second call while Loading or after
            // Loaded requests nothing.
            if (m_eStage != E_LoadStage.WillStart)
            {
                return;
            }
            // The stage and the delegate are set before any request, so a callback that arrives
            // while LoadResource is still running already finds them.
            m_eStage = E_LoadStage.Loading;
            _load = load;


            if (!m_aAvatarPathData1.IsFinish)
                ResourceManager.Instance.LoadResource(m_aAvatarPathData1.AvatarPath, persistType
                    , new ResourceManager.DelegateResourceLoaded(OnLoadOne), null, bAsync, pri, false);

            if (!m_aAvatarPathData2.IsFinish)
                ResourceManager.Instance.LoadResource(m_aAvatarPathData2.AvatarPath, persistType
                    , new ResourceManager.DelegateResourceLoaded(OnLoadOne), null, bAsync, pri, false);

            if (!m_aAvatarPathData3.IsFinish)
                ResourceManager.Instance.LoadResource(m_aAvatarPathData3.AvatarPath, persistType
                    , new ResourceManager.DelegateResourceLoaded(OnLoadOne), null, bAsync, pri, false);

            // Covers the case where nothing was requested because every slot was empty or
            // finished. No callback then arrives to set Loaded, and the delegate is never invoked.
            if (IsFinish())
            {
                m_eStage = E_LoadStage.Loaded;
            }
        }

        /// <summary>
        /// Callbacks for paths that match no unfinished slot are dropped. The delegate runs once
        /// per finished slot, and on the last one Stage already reads Loaded.
        /// </summary>
        private void OnLoadOne(string strPath, UnityEngine.Object obj)
        {
            if (!Finish(strPath))
            {
                return;
            }

            if (IsFinish())
            {
                m_eStage = E_LoadStage.Loaded;
            }

            if (_load != null)
            {
                _load.Invoke(strPath, obj, this);
            }
        }
    }
}
