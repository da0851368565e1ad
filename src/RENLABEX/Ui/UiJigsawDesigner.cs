/*
 * Hosts a drag-and-drop jigsaw window. Init loads the jigsaw prefab named in the logic's data
 * under m_trsJigsawRoot, shows the hint text and wires press and drag events on a collider node to
 * that jigsaw. Pressing locks the fragment under the touch, dragging moves it, and lifting the
 * finger tries to drop it. When a drop completes the puzzle, a coroutine hides the hint, runs the
 * jigsaw's finish tweens, spawns the configured effect, waits effect_time milliseconds and closes
 * the window. Release destroys the effect, unloads it and releases and removes the jigsaw panel.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using System.Collections;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiJigsawDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("拼图prefab根节点")]
        private Transform m_trsJigsawRoot;

        [SerializeField]
        [Header("用于拖拽的碰撞节点")]
        private Transform m_trsColliderRoot;

        [SerializeField]
        [Header("提示文字")]
        private UILabel m_uiLabelHint;

        private UiJigsawLogic _logic;
        UiJigsawItem _jigsaw;
        GameObject _effect;
        string _strEffect;

        public override void Init()
        {
            base.Init();
            _logic = UiLogic as UiJigsawLogic;
            if (m_trsColliderRoot != null)
            {
                // UIEventListener.Get attaches a listener to the node when it has none.
                var listener = UIEventListener.Get(m_trsColliderRoot.gameObject);
                if (listener != null)
                {
                    // onPress fires with true on touch down and false on touch up, so both locking
                    // and dropping are handled in OnDragStart, and onDragEnd has nothing to do.
                    listener.onPress = OnDragStart;
                    listener.onDrag = OnDraging;
                    listener.onDragEnd = OnDragEnd;
                }
            }
            if(_logic!=null)
            {
                GameObject goJigsawParent = _logic.AddPanelWithPath(_logic.Data.PrefabPath, m_trsJigsawRoot);
                // Unity's implicit bool check is false for a null or destroyed object.
                if(goJigsawParent)
                {
                    _jigsaw = goJigsawParent.GetComponent<UiJigsawItem>();

                    if (_jigsaw!=null)
                    {
                        // The jigsaw is centred and unscaled under the root only when the
                        // UiJigsawItem component is found.
                        goJigsawParent.transform.localPosition = Vector3.zero;
                        goJigsawParent.transform.localScale = Vector3.one;
                    }
                }
                if(m_uiLabelHint!=null)
                {
                    m_uiLabelHint.gameObject.SetActive(true);
                    if(_logic.Data!=null)
                    {
                        m_uiLabelHint.text = _logic.Data.HintText;
                    }
                }
            }
            
        }
    
        void OnDragStart(GameObject go, bool state)
        {
            // Touch up: a drop is attempted only while a fragment is held.
            if (!state)
            {
                if (_jigsaw != null && _jigsaw.HaveLock)
                {
                    _jigsaw.ReleaseLock();
                    if (_jigsaw.Completed)
                    {
                        // Completion is checked after every drop, so the finish sequence starts on
                        // the drop that places the last fragment.
                        StartCoroutine(FinishAnimation());
                    }
                }
            }
            else if (_jigsaw != null && _jigsaw.LockOne(UICamera.currentTouch.pos))
            {
            }
        }

        void OnDraging(GameObject go, Vector2 delta)
        {
            if (_jigsaw != null && _jigsaw.HaveLock)
            {
                // The fragment follows the absolute touch position, and the drag delta is ignored.
                _jigsaw.MoveOne(UICamera.currentTouch.pos);
            }
        }

        void OnDragEnd(GameObject go)
        {
        }

        IEnumerator FinishAnimation()
        {
            if (m_uiLabelHint!=null)
            {
                m_uiLabelHint.gameObject.SetActive(false);
            }
            if (_jigsaw != null)
            {
                _jigsaw.HiddenGo();
            }
            if (_logic != null&&!string.IsNullOrEmpty(_logic.Data.EffectId))
            {
                // The path is kept so Release can unload the effect even if the window closes
                // before the load callback runs.
                _strEffect = _logic.Data.EffectId;
                ResourceManager.Instance.LoadResource(_logic.Data.EffectId, ResourceManager.E_ResourcePersistType.Pooled, delegate (string str, Object obj)
                {
                    if (obj != null)
                    {
                        _effect = Instantiate(obj) as GameObject;
                        var tf = _effect.transform;
                        tf.parent = m_trsJigsawRoot;
                        tf.localPosition = Vector3.zero;
                        tf.localScale = Vector3.one;
                    }
                }, null, false, ResourceManager.E_LoadPRI.First);
            }
            // effect_time is in milliseconds: 1500 gives a 1.5 second wait. The wait also happens
            // when no effect is configured.
            yield return new WaitForSeconds(_logic.Data.effect_time/1000.0f);
            UiLogic.Close();
        }

        public override void Release()
        {
            if (_effect != null)
            {
                Destroy(_effect);
            }
            // Unloads the effect resource that FinishAnimation requested, and clears the path so
            // it is unloaded only once.
            if(!string.IsNullOrEmpty(_strEffect))
            {
                ResourceManager.Instance.UnLoadResource(_strEffect);
                _strEffect = null;
            }
            if(_jigsaw!=null)
            {
                _jigsaw.Release();
                _jigsaw.UiLogic = null;
                // The jigsaw is released and detached from the logic before its GameObject is
                // removed through the logic.
                UiLogic.RemovePanel(_jigsaw.gameObject);
                _jigsaw = null;
            }
            base.Release();
        }
    }
}
