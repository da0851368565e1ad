/*
 * Implements a drag-and-drop jigsaw. Each FragmentItem pairs a movable fragment sprite with a gray
 * target sprite, optionally loads a halo effect onto the fragment, and records the fragment's
 * starting local position so Release can put it back. The panel holds at most one fragment at a
 * time by index. LockOne picks the first unfinished fragment whose rectangle contains the touch,
 * MoveOne drags it to the touch, and ReleaseLock completes it when its centre lands near the
 * target's centre. Completed is true once every non-null fragment is done. Init also loads an
 * optional finger hint and the correct-position effect, and Release frees both.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using System;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Ui
{
    [Serializable]
    public class UiJigsawItem : NGUIPanelBase
    {
        [Serializable]
    	public class FragmentItem
	    {
		    [SerializeField]
		    public UISprite fragment;

		    [SerializeField]
		    public UISprite gray;

		    [SerializeField]
		    public int haloEffect;
            
            /// <summary>
            /// A pooled effect placed on the target slot after a correct drop; Release returns it
            /// to the pool.
            /// </summary>
            private GameObject m_nRightPosEffect;
            
		    private bool _completed;
		    /// <summary>
		    /// Load callbacks check this flag, so a halo that finishes loading after Release is not
		    /// instantiated.
		    /// </summary>
		    private bool inited = false;

            GameObject _prefabInstance;
            GameObject _prefabHaloInstance;

            /// <summary>
            /// The fragment's local position captured in Init, restored by ResetInitPosition.
            /// </summary>
            Vector3 _initPos;

            /// <summary>
            /// Clears the completion flag and shows both sprites again. It returns false, leaving
            /// the sprites untouched, when either sprite is unassigned.
            /// </summary>
            public bool Check()
            {
                _completed = false;
                if (fragment != null && gray != null)
                {
                    fragment.gameObject.SetActive(true);
                    gray.gameObject.SetActive(true);
                    return true;
                }
                return false;
            }

            public bool Completed { get { return _completed; } }

            public void AddRightPosEffect(string strResourcePath)
            {
                // The effect is taken from the pool under the target's parent and then moved to
                // the target's local position, so it sits on the slot the fragment was dropped on.
                var tfEffect = ResourceManager.Instance.GetPooled(strResourcePath, ResourceManager.E_ResourceTag.TowerDefend, Vector3.zero, Quaternion.identity, gray.transform.parent);
                if (tfEffect != null)
                {
                    m_nRightPosEffect = tfEffect.gameObject;
                    m_nRightPosEffect.transform.parent = gray.transform.parent;
                    m_nRightPosEffect.transform.localScale = Vector3.one;
                    m_nRightPosEffect.transform.localPosition = gray.transform.localPosition;
                }
            }

            /// <summary>
            /// Hiding both sprites and setting the flag makes LockOne skip this fragment and lets
            /// Completed count it as done.
            /// </summary>
            public void Complete()
            {
                if (fragment != null && gray != null)
                {
                    fragment.gameObject.SetActive(false);
                    gray.gameObject.SetActive(false);
                }

                _completed = true;
            }

            public void Init()
            {
                inited = true;
                // The start position is captured before any drag, so Release restores the
                // undragged layout.
                CopyInitPosition();
                if (fragment!=null)
                {
                    SourceData aData = null;
                    // The halo is loaded only when haloEffect is an ID present in the SourceData
                    // table.
                    if (AData<SourceData>.Dict.TryGetValue(haloEffect, out aData))
                    {
                        ResourceManager.Instance.LoadResource(aData.SourcePath, ResourceManager.E_ResourcePersistType.FixedAndPooled, OnHaloLoaded, null, false, ResourceManager.E_LoadPRI.First);
                    }             
                }
                Check();
            }

            void OnLoaded(string strPath, UnityEngine.Object obj)
            {
                if(inited)
                {
                    _prefabInstance = Instantiate(obj) as GameObject;
                    if (_prefabInstance != null)
                    {
                        _prefabInstance.transform.parent = fragment.transform;
                        _prefabInstance.transform.localPosition = Vector3.zero;
                        _prefabInstance.transform.localScale = Vector3.one;
                    }
                }
            }

            /// <summary>
            /// The halo is parented to the fragment so it moves with the fragment while it is
            /// dragged.
            /// </summary>
            void OnHaloLoaded(string strPath, UnityEngine.Object obj)
            {
                if (inited)
                {
                    _prefabHaloInstance = Instantiate(obj) as GameObject;
                    if (_prefabHaloInstance != null)
                    {
                        _prefabHaloInstance.transform.parent = fragment.transform;
                        _prefabHaloInstance.transform.localPosition = Vector3.zero;
                        _prefabHaloInstance.transform.localScale = Vector3.one;
                    }
                }
            }

            /// <summary>
            /// Releases the resource path registered for a source ID, and does nothing when the ID
            /// is not in the table.
            /// </summary>
            void ReleaseSourceId(int souceId)
            {
                SourceData aData = null;
                if (AData<SourceData>.Dict.TryGetValue(souceId, out aData))
                {
                    ResourceManager.Instance.ReleaseResource(aData.SourcePath);
                }
            }

            public void Release()
            {
                if (_prefabInstance != null)
                {
                    Destroy(_prefabInstance);
                    _prefabInstance = null;
                }
                if(_prefabHaloInstance != null)
                {
                    Destroy(_prefabHaloInstance);
                    _prefabHaloInstance = null;
                }
                if (m_nRightPosEffect !=null)
                {
                    ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.TowerDefend, m_nRightPosEffect.transform);
                    m_nRightPosEffect = null;
                }
                // Matches the halo load in Init.
                ReleaseSourceId(haloEffect);
                // Moves the fragment back so the jigsaw starts from its original layout if it is
                // set up again.
                ResetInitPosition();
                inited = false;
            }

            private void CopyInitPosition()
            {
                if(fragment!=null)
                {
                    _initPos = fragment.transform.localPosition;
                }
            }

            private void ResetInitPosition()
            {
                if (fragment != null)
                {
                    fragment.transform.localPosition = _initPos;
                }
            }
        }
    	
    	[SerializeField]
    	[Header("所有碎片")]
    	FragmentItem[] m_aFragments;
    	
    	[SerializeField]
    	[Header("完整背景图")]
    	UITexture m_aBackground;
    	
    	[SerializeField]
    	[Header("拼图完成的时候的动画表现")]
    	UITweener[] m_tweener;

        [SerializeField]
        [Header("是否显示手指提示")]
        bool m_bIsShowFingerEffect;

        GameObject m_nFingerEffect;

        /// <summary>
        /// Source-table IDs of the finger hint and the correct-position effect. Each is used only
        /// when AData&lt;SourceData&gt;.Dict contains it.
        /// </summary>
        Int32 m_nFingerEffectId = 91100984;

        Int32 m_nRightPosEffectId = 91101060;

    	/// <summary>
    	/// The index of the held fragment in m_aFragments, or -1 when none is held; HaveLock tests
    	/// for &gt;= 0.
    	/// </summary>
    	int _lockIdx = -1;


        /// <summary>
        /// Called once every fragment is placed; it acts on each non-null tween in m_tweener.
        /// </summary>
        public void HiddenGo()
        {
			if(m_tweener!=null)
            {
				for(int i=0;i<m_tweener.Length;i++)
                {
					if(m_tweener[i]!=null)
                    {
						m_tweener[i].PlayForward();
						m_tweener[i].ResetToBeginning();
					}
                }
            }
			
        }

        public override void Init()
        {
            base.Init();
            // An empty configuration logs an error and returns after base.Init, so no fragment or
            // effect is initialised.
            if (m_aFragments == null || m_aFragments.Length == 0)
            {
                BLog.E("拼图配置存在问题哦");
                return;
            }
			// The finish tweens are rewound and disabled, so they stay at their starting state
			// until HiddenGo runs them.
			if(m_tweener!=null)
            {
				for(int i=0;i<m_tweener.Length;i++)
                {
					if(m_tweener[i]!=null)
                    {						
						m_tweener[i].PlayForward();
						m_tweener[i].ResetToBeginning();
						m_tweener[i].enabled = false;
					}
                }
            }

            for (int i = 0; i < m_aFragments.Length; i++)
            {
                if (m_aFragments[i] != null)
                {
                    m_aFragments[i].Init();
                }
            }

            if(m_bIsShowFingerEffect)
            {
                // The finger hint is loaded only once; OnLoaded instantiates it under this panel.
                if(m_nFingerEffect==null)
                {
                    if(AData<SourceData>.Dict.ContainsKey(m_nFingerEffectId))
                    {
                        ResourceManager.Instance.LoadResource(AData<SourceData>.Dict[m_nFingerEffectId].SourcePath, ResourceManager.E_ResourcePersistType.FixedAndPooled, OnLoaded, null, false, ResourceManager.E_LoadPRI.First);
                    }
                }
            }

            if (AData<SourceData>.Dict.ContainsKey(m_nRightPosEffectId))
            {
                // The correct-position effect is preloaded without a callback, and
                // AddRightPosEffect later takes instances of it from the pool on correct drops.
                ResourceManager.Instance.LoadResource(AData<SourceData>.Dict[m_nRightPosEffectId].SourcePath, ResourceManager.E_ResourcePersistType.FixedAndPooled, null, null, false, ResourceManager.E_LoadPRI.First);
            }

        }

        public override void Release()
        {
            for (int i = 0; i < m_aFragments.Length; i++)
            {
                if (m_aFragments[i] != null)
                {
                    m_aFragments[i].Release();
                }
            }

            if (m_nFingerEffect != null)
            {                
                Destroy(m_nFingerEffect);
                m_nFingerEffect = null;
            }

            // The finger hint resource is released only under the same flag that loaded it in
            // Init.
            if(m_bIsShowFingerEffect)
            {
                SourceData aData = null;
                if (AData<SourceData>.Dict.TryGetValue(m_nFingerEffectId, out aData))
                {
                    ResourceManager.Instance.ReleaseResource(aData.SourcePath);
                }
            }
            SourceData aData2 = null;
            if (AData<SourceData>.Dict.TryGetValue(m_nRightPosEffectId, out aData2))
            {
                ResourceManager.Instance.ReleaseResource(aData2.SourcePath);
            }
            base.Release();
        }

        public bool HaveLock { get { return _lockIdx >= 0; } }

        public bool Completed
        {
            get
            {
                // Null entries are skipped, so an array holding only nulls counts as complete.
                for (int i = 0; i < m_aFragments.Length; i++)
                {
                    if (m_aFragments[i] != null && !m_aFragments[i].Completed)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public bool LockOne(Vector2 v)
        {
            if (m_aFragments == null)
            {
                return false;
            }

            // The NGUI camera converts the touch from screen to world space, with z set to 0.
            var vPos = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(v.x, v.y, 0));

            for (int i = 0; i < m_aFragments.Length; i++)
            {
                if (!m_aFragments[i].Completed && m_aFragments[i].fragment != null)
                {
                    // The touch is tested in the fragment's local space against ±half its size,
                    // which treats the pivot as centred. For a 100×60 fragment, a hit needs |x| ≤
                    // 50 and |y| ≤ 30. The first hit in array order wins.
                    var v2 = m_aFragments[i].fragment.transform.worldToLocalMatrix.MultiplyPoint(vPos);
                    var fx = m_aFragments[i].fragment.width / 2;
                    var fy = m_aFragments[i].fragment.height / 2;
                    if (v2.x <= fx && v2.x >= -fx && v2.y >= -fy && v2.y <= fy)
                    {
                        _lockIdx = i;
						return true;
                    }
                }
            }

            return false;
        }

        public void ReleaseLock()
        {
            if (_lockIdx < 0 || _lockIdx >= m_aFragments.Length)
            {
                return;
            }
            var frg = m_aFragments[_lockIdx];

            if (frg != null)
            {
                // Measures the fragment's world position in the gray target's local space. The
                // tolerance is a third of the target's size in integer division and is exclusive:
                // a 100×61 target gives 33 and 20, so a drop at (30, 25) misses.
                var v = frg.gray.transform.worldToLocalMatrix.MultiplyPoint(frg.fragment.transform.position);
                var offx = frg.gray.width / 3;
                var offy = frg.gray.height / 3;

                if (v.x < offx && v.x > -offx && v.y < offy && v.y > -offy)
                {
                    if (AData<SourceData>.Dict.ContainsKey(m_nRightPosEffectId))
                    {
                        frg.AddRightPosEffect(AData<SourceData>.Dict[m_nRightPosEffectId].SourcePath);
                    }
                    frg.Complete();
                }
            }
            // The lock is cleared whether or not the drop succeeded, and a missed fragment stays
            // where it was dropped.
            _lockIdx = -1;
        }

        public void MoveOne(Vector2 v)
        {
            if (_lockIdx < 0 || _lockIdx >= m_aFragments.Length)
            {
                return;
            }
            var vPos = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(v.x, v.y, 0));
            var frg = m_aFragments[_lockIdx];

            if(frg!=null)
            {
                // The fragment's local position is set from the touch in its parent's space, so
                // its pivot jumps to the finger with no grab offset.
                var tf = frg.fragment.transform;
                var tfParent = tf.parent;
                if(tfParent!=null)
                {
                    var v2 = tfParent.worldToLocalMatrix.MultiplyPoint(vPos);
                    tf.localPosition = v2;
                }
            }
            // The first drag hides the finger hint.
            if(m_nFingerEffect!=null && m_nFingerEffect.activeSelf)
            {
                m_nFingerEffect.SetActive(false);
            }
        }

        /// <summary>
        /// Places the loaded finger hint at this panel's origin with unit scale.
        /// </summary>
        void OnLoaded(string strPath, UnityEngine.Object obj)
        {
            if(obj!=null)
            {
                m_nFingerEffect = Instantiate(obj) as GameObject;
                m_nFingerEffect.transform.parent = this.transform;
                m_nFingerEffect.transform.localScale = Vector3.one;
                m_nFingerEffect.transform.localPosition = Vector3.zero;
            }
        }
    }

}
