/*
 * Lays out a vertical scrolling list so that each item's x position follows a cubic Bezier curve
 * set by four control transforms. Items also fade with their distance from the centre of the
 * scroll view's clip region. Setup creates the panels under the content root through
 * ToolsForUI.AddPanelList, repositions the grid and applies the curve, and LateUpdate reapplies it
 * while the scroll view's transform reports a change. Once a drag has started, an item that
 * becomes almost fully opaque is reported through _eventMoving. In the editor, EditorInit instead
 * gathers the root's existing children so the curve can be previewed without created panels.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiListCurvePanel<T> : NGUIPanelBase where T : BomberUiPanel
    {
        [SerializeField]
        [Header("内容根节点")]
        Transform m_BezierPointParent;

        [SerializeField]
        [Header("曲线参数调整节点")]
        Transform[] BezierPoint;

        [SerializeField]
        [Header("ScrollView")]
        UIScrollView m_aScrollView;
        /// <summary>
        /// Width and height of the clip region, cached in Init and used as the divisor for both the
        /// curve parameter and the fade, so Init must run before any layout.
        /// </summary>
        Vector2 _vScrollSize;

        UIGrid m_grid;
        UICenterOnChild m_center;

        /// <summary>
        /// Index of the item last reported as centred; -1 means none yet, so index 0 can still be
        /// reported first.
        /// </summary>
        int m_index = -1;

        /// <summary>
        /// Stays false until the first drag, so the layout done by Setup never fires _eventMoving
        /// by itself.
        /// </summary>
        bool m_bNotificationMoving = false;

        public delegate void DelegateMovingSelectIndex<T1>(T1 t, int nIdx);
        public DelegateMovingSelectIndex<T> _eventMoving;


        NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<T> _eventSetup;
        NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<T> _eventUnset;

        List<T> _panels;

        List<Transform> _trss;


        public void EditorInit()
        {
            if (!Application.isEditor)
            {
                return;
            }

            // Dropping the panel list makes OnMoveing take its second branch, which bends the
            // plain child transforms collected below.
            if (_panels != null)
            {
                _panels = null;
            }

            if (m_BezierPointParent)
            {
                _trss = new List<Transform>();

                for (int i = 0; i < m_BezierPointParent.GetChildCount(); i++)
                {
                    _trss.Add(m_BezierPointParent.GetChild(i));
                }
            }

            Init();
        }

        void Awake()
        {
            if (m_BezierPointParent)
            {
                if (!m_grid)
                {
                    m_grid = m_BezierPointParent.GetComponent<UIGrid>();
                }
                if (m_grid)
                {
                    // A top pivot lays the grid's items downward from the root, which is what the
                    // clip-relative y maths in OnMoveing measures against.
                    m_grid.pivot = UIWidget.Pivot.Top;
                }
            }
        }

        public override void Init()
        {
            base.Init();
            if (m_aScrollView)
            {
                // NGUI's finalClipRegion holds the centre in x,y and the size in z,w, so this
                // keeps only the size.
                _vScrollSize = new Vector2(m_aScrollView.panel.finalClipRegion.z, m_aScrollView.panel.finalClipRegion.w);

                m_aScrollView.onDragStarted += onDragStarted;
            }

            if (!m_center)
            {
                m_center = m_BezierPointParent.GetComponent<UICenterOnChild>();
                // Snaps to the nearest child once, when the centring component is first found.
                m_center.Recenter();
            }
        }

        public override void Release()
        {
            if (m_aScrollView)
            {
                m_aScrollView.onDragStarted -= onDragStarted;
            }

            if (UiLogic != null)
            {
                // This runs before _eventUnset is cleared below, so each panel still gets its
                // unset callback while the list is emptied.
                ToolsForUI.ClearPanelList(ref _panels, UiLogic, _eventUnset);
            }

            _eventSetup = null;
            _eventUnset = null;
            _eventMoving = null;
            m_index = -1;
            m_bNotificationMoving = false;
            base.Release();
        }

        public List<T> Panels
        {
            get { return _panels; }
        }
        // 设置Item
        public void RegisterEvent(NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<T> eventSetup, NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<T> eventUnset, DelegateMovingSelectIndex<T> eventMoving = null)
        {
            _eventSetup = eventSetup;
            _eventUnset = eventUnset;
            _eventMoving = eventMoving;
        }

        public void Setup(string strPath, int nLength)
        {
            // RegisterEvent must be called first, because _eventSetup is read here and handed to
            // the panel factory.
            ToolsForUI.AddPanelList(ref _panels, UiLogic, nLength, strPath, m_BezierPointParent, _eventSetup);

            if (m_grid)
                m_grid.Reposition();

            // Bends the new items at once; without this they would keep the grid's x until the
            // scroll view first moves.
            OnMoveing();
        }
        /// <summary>
        /// 复位
        /// </summary>
        public void ResetPosition()
        {
            if (m_aScrollView != null)
                m_aScrollView.ResetPosition();
        }
        void LateUpdate()
        {
            if (m_aScrollView && m_aScrollView.transform.hasChanged)
            {
                OnMoveing();
            }
        }

        void onDragStarted()
        {
            if (!m_bNotificationMoving)
                m_bNotificationMoving = true;
        }

        void OnMoveing()
        {
            if (m_aScrollView == null) return;

            if (_panels != null)
            {
                for (int i = 0; i < _panels.Count; i++)
                {
                    if (_panels[i] == null)
                    {
                        continue;
                    }

                    // Maps the item's offset from the clip centre onto 0..1: with a clip height of
                    // 600, an item at the centre gives (0+300)/600 = 0.5, at +300 gives 1 and at
                    // -300 gives 0; the range is widened to -0.1..1.1 so items just outside the
                    // clip are still bent.
                    float t = (_panels[i].transform.localPosition.y + m_aScrollView.transform.localPosition.y + _vScrollSize.y / 2) / _vScrollSize.y;
                    if (t >= -0.1f && t <= 1.1f)
                    {
                        _panels[i].transform.localPosition = new Vector3(Bezier(t).x, _panels[i].transform.localPosition.y, _panels[i].transform.localPosition.z);
                    }

                    // Alpha is 1 - |offset| / (2 * height): with a height of 600, an offset of 150
                    // gives 0.875 and the clip edge at 300 gives 0.75; the 0.99 test below passes
                    // only within 12 units of the centre.
                    float alpha = 1 - Mathf.Abs(_panels[i].transform.localPosition.y + m_aScrollView.transform.localPosition.y) / _vScrollSize.y / 2;
                    SetAlpha(_panels[i].gameObject, alpha);


                    // Comparing against m_index reports each newly centred item once, instead of
                    // on every frame it stays in the centre.
                    if (alpha >= 0.99f && i != m_index && m_bNotificationMoving)
                    {
                        m_index = i;
                        if (_eventMoving != null)
                            _eventMoving(_panels[i], i);

                    }
                }
            }
            else if (_trss != null)
            {
                for (int i = 0; i < _trss.Count; i++)
                {
                    if (_trss[i] == null)
                    {
                        continue;
                    }

                    float t = (_trss[i].transform.localPosition.y + m_aScrollView.transform.localPosition.y + _vScrollSize.y / 2) / _vScrollSize.y;
                    // The preview branch bends only within 0..1 and never raises _eventMoving.
                    if (t >= 0 && t <= 1)
                    {
                        _trss[i].transform.localPosition = new Vector3(Bezier(t).x, _trss[i].transform.localPosition.y, _trss[i].transform.localPosition.z);
                    }
                    SetAlpha(_trss[i].gameObject, 1 - Mathf.Abs(_trss[i].transform.localPosition.y + m_aScrollView.transform.localPosition.y) / _vScrollSize.y / 2);
                }
            }
        }

        public void CenterOn(Transform trs)
        {
            if (m_center != null)
                m_center.CenterOn(trs);
        }


        /// <summary>
        /// GetComponentsInChildren is called without includeInactive, so only active widgets under
        /// the object are faded.
        /// </summary>
        void SetAlpha(GameObject obj, float alpha)
        {
            UIWidget[] widgets = obj.GetComponentsInChildren<UIWidget>();
            for (int i = 0; i < widgets.Length; i++)
            {
                widgets[i].alpha = alpha;
            }
        }

        #region 曲线
        /// <summary>
        /// Cubic Bernstein form over the four control points: t = 0 returns point 0 and t = 1
        /// returns point 3. BezierPoint needs at least four entries, and callers use only the x of
        /// the result.
        /// </summary>
        private Vector3 Bezier(float t)
        {
            return BezierPoint[0].localPosition * (1 - t) * (1 - t) * (1 - t) +
                   3 * BezierPoint[1].localPosition * t * (1 - t) * (1 - t) +
                   3 * BezierPoint[2].localPosition * t * t * (1 - t) +
                   BezierPoint[3].localPosition * t * t * t;
        }
        #endregion
    }
}
