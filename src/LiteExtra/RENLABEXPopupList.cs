/*
 * A dropdown built on NGUI: this object shows the current string, and clicking it builds a list
 * root beside it once, holding a background sprite and a vertical scroll view of cells cloned from
 * a prefab. The cells, background height and scroll alpha are then animated in over
 * m_fAnimationTime through TimeCallBack. Clicking a cell selects its index through DirectSelect,
 * which updates the label, hides the list and fires both callbacks, while a press anywhere else
 * hides it. The values and datas lists hold each item's string and optional object, matched by
 * index. Every show or hide first stops this component's pending TimeCallBack callbacks so the
 * animations don't overlap.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using RENLABEX.Ui;

namespace LiteExtra
{
    public class RENLABEXPopupList : MonoBehaviour
    {
        /// <summary>
        /// Up stacks cells upward from this widget with Bottom pivots for the background and scroll
        /// content. Dowm stacks them downward with Top pivots.
        /// </summary>
        public enum RENLABEXPopupListDirection
        {
            /// <summary>
            /// 菜单向上弹出
            /// </summary>
            Up,
            /// <summary>
            /// 菜单向下弹出
            /// </summary>
            Dowm,
        }

        /// <summary>
        /// EventCallBack takes no arguments and EventCallBackIndex receives the chosen index. Both
        /// fire only from DirectSelect, so clicks and the index setter raise them, but SetSelect
        /// and InitPopupList do not.
        /// </summary>
        public delegate void DelegatePopupListCallBack();
        public DelegatePopupListCallBack EventCallBack;
        public DelegatePopupListCallBackInIndex EventCallBackIndex;
        public delegate void DelegatePopupListCallBackInIndex(int Index);

        [SerializeField]
        [Tooltip("数据列表")]
        List<string> m_arrValueList;
        /// <summary>
        /// Not serialized, and it may be shorter than the value list; the data getter returns null
        /// for indices past its end.
        /// </summary>
        List<object> m_arrDataList;
                                          
        [SerializeField]
        [Tooltip("弹出菜单的depth会比此Panel的depth高1")]
        UIPanel m_aParentPanel;
        [SerializeField]
        [Tooltip("显示选中项的内容")]
        UILabel m_aCurrValueLabel;
        /// <summary>
        /// Index of the selected item. InitPopupList resets it to 0 even when the list is empty.
        /// </summary>
        int m_nIndex = 0;

        [SerializeField]
        [Tooltip("列表项的Prefab")]
        GameObject m_objCellPrefab;
        [SerializeField]
        [Tooltip("背景Sprite，随便放哪都行")]
        UISprite m_aBackGround;
        [SerializeField]
        [Tooltip("最多显示的行数")]
        float m_fMaxLine = 5.5f;

        /// <summary>
        /// Both stay -1 until the first cell is instantiated and measured in ShowPopupList.
        /// </summary>
        float m_fCellHeight = -1;
        float m_fCellWidth = -1;
        /// <summary>
        /// Negated bounds center of the first cell. It is added to every cell position so that the
        /// cell's visual center, not its pivot, lands on the computed row point.
        /// </summary>
        Vector3 m_fCellPrivateOffset = Vector3.zero;

        [SerializeField]
        [Tooltip("弹出方向")]
        RENLABEXPopupListDirection m_eDirection = RENLABEXPopupListDirection.Dowm;

        [SerializeField]
        [Tooltip("这儿限制弹出菜单的最大的Depth")]
        int m_panelRootDepth = 0;

        /// <summary>
        /// When negative, the width becomes the measured cell width plus the sprite's minWidth.
        /// </summary>
        [SerializeField]
        [Tooltip("背景宽度，-1表示自动设置")]
        int m_nBackWidth = -1;
        [SerializeField]
        [Tooltip("背景高度重设")]
        int m_nBackHeightOffset = 0;

        [SerializeField]
        [Tooltip("播放动画的时间")]
        float m_fAnimationTime = 0.1f;
        [SerializeField]
        [Tooltip("列表项间距微调")]
        Vector3 m_v3CellOffset = Vector3.zero;
        [SerializeField]
        [Tooltip("弹出菜单位置微调")]
        Vector3 m_v3PopupOffset = Vector3.zero;

        /// <summary>
        /// Pool of created cells that is reused on every show. Cells are never destroyed; those
        /// past the current value count are only deactivated.
        /// </summary>
        List<RENLABEXPopupListContent> m_ltPopupContents;
        
        /// <summary>
        /// Created lazily as a sibling of this object, under the same parent, so its position is
        /// computed in the parent's space.
        /// </summary>
        GameObject m_objListRoot;
        UIPanel m_aListRootPanel;
        
        UIScrollView m_aScrollView;
        GameObject m_objCellList;

        /// <summary>
        /// Handed only to the NGUIPanelBase of cells instantiated after it is set; cells already in
        /// the pool keep what they had.
        /// </summary>
        BomberUiLogicBase m_uiLogic;

        #region StartAndEnd

        /// <summary>
        /// Hides the background until the first show. If values were serialized, it selects the
        /// first one so the label shows it.
        /// </summary>
        void Awake()
        {
            if (m_aBackGround)
            {
                m_aBackGround.gameObject.SetActive(false);
            }
            if (m_arrValueList != null && m_arrValueList.Count > 0)
            {
                InitPopupList(m_arrValueList);
            }
        }

        void OnEnable()
        {
            InitEventListener();
        }

        /// <summary>
        /// Stopping the callbacks also cancels any pending delayed deactivation, so the root is
        /// deactivated here directly.
        /// </summary>
        void OnDisable()
        {
            TimeCallBack.StopAllSelf(this);

            RemoveEventListener();

            if (m_objListRoot)
            {
                m_objListRoot.SetActive(false);
            }
        }

        #endregion

        #region 外部接口

        /// <summary>
        /// 填充值列表，并选中第一项
        /// </summary>
        /// <param name="arrValues"></param>
        public void InitPopupList(List<string> arrValues, List<object> arrDatas = null)
        {
            // Assigns the caller's list references, so later changes to those lists show up in the
            // dropdown. A null list is replaced by an empty one on the next values or datas
            // access.
            m_arrValueList = arrValues;
            m_arrDataList = arrDatas;
            m_nIndex = 0;
            // If the list is empty, the label keeps its old text because UpdateCurrLabel checks
            // the index against the count.
            UpdateCurrLabel();
        }
        /// <summary>
        /// 添加值
        /// </summary>
        /// <param name="strValue"></param>
        public void AddItem(string strValue, object oData = null)
        {
            // Pads datas with nulls so that each data entry stays at its value's index. Example:
            // with 3 values and 1 data entry, adding a value makes 4 values; the loop pads datas
            // to 3 and oData becomes entry 4.
            values.Add(strValue);
            while (datas.Count + 1 < values.Count)
                datas.Add(null);
            datas.Add(oData);
        }
        /// <summary>
        /// 移除值
        /// </summary>
        /// <param name="strValue"></param>
        public void RemoveItem( int nIndex )
        {
            // Each list is trimmed only if the index falls inside it. m_nIndex and the label are
            // left unchanged.
            if (nIndex < 0)
                return;
            if( values.Count > nIndex)
                values.RemoveAt(nIndex);
            if (datas.Count > nIndex)
                datas.RemoveAt(nIndex);
        }
        /// <summary>
        /// 清空
        /// </summary>
        public void Clear()
        {
            // Because the lists may be the ones passed to InitPopupList, this also empties the
            // caller's lists. The index and label text are kept.
            values.Clear();
            datas.Clear();
        }
        /// <summary>
        /// 直接选择这一项，不需要通过弹出菜单进行点击操作
        /// </summary>
        /// <param name="nIndex"></param>
        public void DirectSelect(int nIndex)
        {
            // Callbacks fire even when the same index is chosen again. An out-of-range index only
            // hides the list.
            if (nIndex >= 0 && nIndex < values.Count)
            {
                m_nIndex = nIndex;
                UpdateCurrLabel();
                // HidePopupList runs even if the list is not showing: once the root exists, it
                // replays the hide animation and deactivates the root.
                HidePopupList();

                if (EventCallBack != null)
                {
                    EventCallBack();
                }

                if (EventCallBackIndex != null)
                {
                    EventCallBackIndex(nIndex);
                }
            }
            else
            {
                HidePopupList();
            }
        }

        public void SetUiLogic(BomberUiLogicBase logicBase)
        {
            m_uiLogic = logicBase;
        }
        /// <summary>
        /// 直接选择这一项
        /// </summary>
        /// <param name="nIndex"></param>
        public void SetSelect(int nIndex)
        {
            // Same as DirectSelect but without the callbacks, for selection made from code.
            if (nIndex >= 0 && nIndex < values.Count)
            {
                m_nIndex = nIndex;
                UpdateCurrLabel();
                HidePopupList();
            }
            else
            {
                HidePopupList();
            }
        }
        /// <summary>
        /// 弹出选择列表
        /// </summary>
        public void ShowPopupList()
        {
            // Nothing is shown for an empty list or a missing cell prefab.
            if (values.Count <= 0 || !m_objCellPrefab)
                return;

            // Cancels a running hide together with its delayed deactivation, so a quick re-show is
            // not switched off afterwards.
            TimeCallBack.StopAllSelf(this);

            InitPopupList();
            m_objListRoot.SetActive(true);

            if (m_ltPopupContents == null)
                m_ltPopupContents = new List<RENLABEXPopupListContent>();

            // Walks the larger of the value count and the pool size. Indices past the values are
            // deactivated, indices past the pool are instantiated, and the rest reuse existing
            // cells.
            int nMaxCount = Math.Max(values.Count, m_ltPopupContents.Count);
            GameObject objItem = null;
            RENLABEXPopupListContent aContentScript = null;
            for (int i = 0; i < nMaxCount; i++)
            {
                if (i >= values.Count)
                {
                    m_ltPopupContents[i].gameObject.SetActive(false);
                    continue;
                }

                if (i >= m_ltPopupContents.Count)
                {
                    objItem = GameObject.Instantiate(m_objCellPrefab) as GameObject;
                    if (objItem)
                    {
						if (m_uiLogic != null)
							objItem.GetComponent<NGUIPanelBase>().UiLogic = m_uiLogic;

                        // New cells go under the cell list with unit scale and its layer, so the
                        // same UI camera renders them.
                        objItem.transform.parent = m_objCellList.transform;
                        objItem.transform.localScale = Vector3.one;
                        NGUITools.SetLayer(objItem, m_objCellList.layer);

                        aContentScript = RENLABEXPopupListContent.Get(objItem);
                        m_ltPopupContents.Add(aContentScript);

                        // UIDragScrollView lets a drag that starts on a cell scroll the view.
                        ToolsForUI.GetComponentOrAdd<UIDragScrollView>(objItem);

						#region 记录Cell大小
						// Measured once, from the first cell ever created, so every cell is laid
						// out with that size.
						if (m_fCellHeight < 0)
						{
							Bounds myBounds = NGUIMath.CalculateRelativeWidgetBounds(objItem.transform);
							m_fCellWidth = myBounds.size.x;
							m_fCellHeight = myBounds.size.y;

							m_fCellPrivateOffset = myBounds.center * -1;
						}
						#endregion

						NGUITools.MarkParentAsChanged(objItem);
                    }
                    else
                    {
                        // Returning here leaves the cells set up so far animating, with the
                        // background, root position and scroll view not updated.
                        Debug.LogError("m_objCellPrefab is not a GameObject!!!!");
                        return;
                    }
                }
                else
                {
                    aContentScript = m_ltPopupContents[i];
                    aContentScript.gameObject.SetActive(true);
                }

                aContentScript.SetLabels(values[i], m_nIndex == i);
                // Assigning onClick replaces the handler, so reshowing does not stack handlers.
                UIEventListener.Get(aContentScript.gameObject).onClick = OnClickContent;

                Vector3 v3StartPoint = GetAnimationContentStartPoint();
                Vector3 v3AimPoint = GetCellPositionByDirection(i);
                // A per-iteration copy: aContentScript is declared outside the loop, so capturing
                // it would make every animation move the last cell.
                RENLABEXPopupListContent aAnimContent = aContentScript;
                aAnimContent.transform.localPosition = v3StartPoint;
				// Each cell starts at the shared start point and slides to its row as fFactor goes
				// from 0 to 1.
				TimeCallBack.BeginForFactorCallBack(this, m_fAnimationTime, delegate(System.Object oTarget, float fFactor)
				{
					aAnimContent.transform.localPosition = Vector3.Lerp(v3StartPoint, v3AimPoint, fFactor);
				});
            }

            if (m_aBackGround)
            {
                // With Top as the pivot (Dowm), growing the height extends the background downward
                // from its top edge; Bottom does the same upward.
                m_aBackGround.pivot = GetBackgroundPivotByDirection();
                m_aBackGround.transform.localScale = Vector3.one;
                m_aBackGround.transform.localPosition = GetBackGroundPostionByDirection();
                m_aBackGround.gameObject.SetActive(true);

                if (m_nBackWidth < 0)
                {
                    m_aBackGround.width = (int)(m_fCellWidth) + m_aBackGround.minWidth;
                }
                else
                {
                    m_aBackGround.width = m_nBackWidth;
                }
                // Example: 10 values, m_fMaxLine 5.5, cells 40 high with no gap and minHeight 20
                // give 220 + 20 = 240, and GetFinalBackHeight then adds m_nBackHeightOffset.
                int nAimHeight = GetScrollViewFinalHeight() + m_aBackGround.minHeight;

                // Starts collapsed at minHeight and grows to the target while the cells slide out.
                m_aBackGround.height = m_aBackGround.minHeight;
				TimeCallBack.BeginForFactorCallBack(this, m_fAnimationTime, delegate(System.Object oTarget, float fFactor)
				{
					m_aBackGround.height = (int)Mathf.Lerp(m_aBackGround.minHeight, GetFinalBackHeight(nAimHeight), fFactor);
				});
            }

            if (m_objListRoot)
            {
                m_objListRoot.transform.localPosition = GetRootPositionByDirection();
                m_aListRootPanel = ToolsForUI.GetComponentOrAdd<UIPanel>(m_objListRoot);
                // Reads the nearest ancestor UIPanel through GetParentPanel.
                m_aListRootPanel.depth = GetParentPanel().depth + m_panelRootDepth + 1;
            }

            if (m_aScrollView)
            {
                int nCurrHeight = GetScrollViewFinalHeight() + 5;//多加5个像素防止出现双滚动条
                UIPanel  objParentPanel = GetParentPanel();
                m_aScrollView.panel.depth = objParentPanel.depth + m_panelRootDepth + 2;
                m_aScrollView.panel.clipping = UIDrawCall.Clipping.SoftClip;
				m_aScrollView.contentPivot = GetScrollPivotByDirection();
				// The clip region is as wide as a cell and centered half the list height away from
				// the root origin, so it extends outward from the root in the popup direction.
				m_aScrollView.panel.baseClipRegion = new Vector4(0, GetPanelYByDirection(), m_fCellWidth, nCurrHeight);

                // Only a list longer than the visible rows is scrolled to bring the selection into
                // view. Example with 10 values, 5.5 lines, cells 40 high, Dowm: index 8 leaves 2 <
                // 2.75 rows below, so y = 4.5 × 40 = 180 (the end); index 1 < 2.25 gives y 0;
                // index 5 gives (5 − 2.75 + 0.5) × 40 = 110.
                if (values.Count > m_fMaxLine)
                {
                    // Stops any running spring motion so it does not override the position set
                    // below.
                    m_aScrollView.DisableSpring();
                    int nIndex = m_nIndex;
                    if (values.Count - nIndex < m_fMaxLine / 2)
                    {
                        float fTempY = (values.Count - m_fMaxLine);
                        ToolsForUI.SetScrollViewPosition(m_aScrollView,
                            new Vector3(m_aScrollView.transform.localPosition.x, (fTempY * m_fCellHeight + fTempY * m_v3CellOffset.y)) + GetLocationOffsetByDirection());
                    }
                    else if (nIndex < m_fMaxLine / 2 - 0.5f)
                    {
                        ToolsForUI.SetScrollViewPosition(m_aScrollView,
                            new Vector3(m_aScrollView.transform.localPosition.x, 0) + GetLocationOffsetByDirection());
                    }
                    else
                    {
                        float fTempY = (nIndex - m_fMaxLine / 2 + 0.5f);
                        ToolsForUI.SetScrollViewPosition(m_aScrollView,
                            new Vector3(m_aScrollView.transform.localPosition.x, (fTempY * m_fCellHeight + fTempY * m_v3CellOffset.y)) + GetLocationOffsetByDirection());
                    }
                }
				else
				{
					// The whole list fits, so the view goes to its origin without the direction
					// offset.
					ToolsForUI.SetScrollViewPosition(m_aScrollView, new Vector3(m_aScrollView.transform.localPosition.x, 0));
				}

                // The scroll view fades in from fully transparent in step with the cell and
                // background animations.
                m_aScrollView.panel.alpha = 0;
				TimeCallBack.BeginForFactorCallBack(this, m_fAnimationTime, delegate(System.Object oTarget, float fFactor)
				{
					m_aScrollView.panel.alpha = fFactor;
					if (fFactor >= 1.0f)				//如果不刷新背景显示不全
						m_aScrollView.InvalidateBounds();
					
				});
            }

        }
        
        /// <summary>
        /// The background's target height plus the configured height adjustment.
        /// </summary>
        int GetFinalBackHeight(int nHeight)
        {
            return nHeight + m_nBackHeightOffset;
        }

        /// <summary>
        /// 隐藏弹出菜单
        /// </summary>
        public void HidePopupList()
        {
            // Stops any show animation first, so the hide animations start from the current
            // positions and height.
            TimeCallBack.StopAllSelf(this);

            if (!m_objListRoot)
                return;

            #region 把子物体移到初始位置
            if (m_ltPopupContents != null)
            {
                for (int i = 0; i < m_ltPopupContents.Count; i++)
                {
                    RENLABEXPopupListContent aContent = m_ltPopupContents[i];
                    if (aContent)
                    {
                        // Every pooled cell, including deactivated ones, slides from where it is
                        // back to the start point.
                        Vector3 v3StartPoint = aContent.transform.localPosition;
                        Vector3 v3AimPoint = GetAnimationContentStartPoint();
						TimeCallBack.BeginForFactorCallBack(this, m_fAnimationTime, delegate(System.Object oTarget, float fFactor)
						{
							aContent.transform.localPosition = Vector3.Lerp(v3StartPoint, v3AimPoint, fFactor);
						});
                    }
                }
            }
            #endregion
            if (m_aBackGround != null)
            {
                int nStartHeight = m_aBackGround.height;
				TimeCallBack.BeginForFactorCallBack(this, m_fAnimationTime, delegate(System.Object oTarget, float fFactor)
				{
					m_aBackGround.height = (int)Mathf.Lerp(nStartHeight, m_aBackGround.minHeight, fFactor);
				});
            }

            #region　滚动条透明度隐藏
			TimeCallBack.BeginForFactorCallBack(this, m_fAnimationTime, delegate(System.Object oTarget, float fFactor)
			{
				m_aScrollView.panel.alpha = 1 - fFactor;
			});
            #endregion

            //等动画播放完了再真正隐藏
			TimeCallBack.BeginForNormalCallBack(this, m_fAnimationTime, delegate(System.Object a)
			{
				m_objListRoot.SetActive(false);
			});

        }
        #endregion

        #region 根据弹出方向获取不同的位置
        /// <summary>
        /// 获取位置，根据方向
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        Vector3 GetCellPositionByDirection(int nIndex)
        {
            // Dowm puts row i's center at −(i × (h + gap)) − h/2; Up reverses the index so that
            // the last item sits nearest this widget. Example: h 40 and no gap gives Dowm index 2
            // at −100; Up with 3 values maps index 0 to row 2 at 100. m_fCellPrivateOffset is
            // added in both cases.
            switch (m_eDirection)
            {
                case RENLABEXPopupListDirection.Up:
                    nIndex = values.Count - nIndex - 1;
                    return new Vector3(0, nIndex * (m_fCellHeight + m_v3CellOffset.y) + m_fCellHeight / 2) + m_fCellPrivateOffset;
                case RENLABEXPopupListDirection.Dowm:
                    return new Vector3(0, -nIndex * (m_fCellHeight + m_v3CellOffset.y) - m_fCellHeight / 2) + m_fCellPrivateOffset;
            }
            return Vector3.zero;
        }
        /// <summary>
        /// 根据方向获取背景的Pivot
        /// </summary>
        /// <returns></returns>
        UIWidget.Pivot GetBackgroundPivotByDirection()
        {
            switch (m_eDirection)
            {
                case RENLABEXPopupListDirection.Up:
                    return UIWidget.Pivot.Bottom;
                case RENLABEXPopupListDirection.Dowm:
                    return UIWidget.Pivot.Top;
            }
            return UIWidget.Pivot.Top;
        }



		/// <summary>
		/// 计算弹出菜单的位置，根据方向与背景高度计算
		/// </summary>
		/// <returns></returns>
        Vector3 GetRootPositionByDirection()
        {
            // Half the background's collapsed height (minHeight plus offset) is added beyond this
            // widget's edge. Combined with GetBackGroundPostionByDirection, this makes the
            // background's edge touch this widget's top or bottom.
            float fBackGroundHeight = 0;
            if (m_aBackGround)
            {
                fBackGroundHeight = m_aBackGround.minHeight + m_nBackHeightOffset;
            }
            // Relative widget bounds are in this object's local space, so adding localPosition
            // moves the center into the parent space that the sibling root uses.
            Vector3 v3MyPos = NGUIMath.CalculateRelativeWidgetBounds(transform).center + transform.localPosition;

            switch (m_eDirection)
            {
                case RENLABEXPopupListDirection.Up:
                    return new Vector3(0, NGUIMath.CalculateRelativeWidgetBounds(transform).size.y / 2 + fBackGroundHeight / 2) + v3MyPos + m_v3PopupOffset;
                case RENLABEXPopupListDirection.Dowm:
                    return new Vector3(0, -NGUIMath.CalculateRelativeWidgetBounds(transform).size.y / 2 - fBackGroundHeight / 2) + v3MyPos + m_v3PopupOffset;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// 弹出军方的背景的位置，需要考虑到弹出菜单移动后的位置，所以需要再计算一遍
        /// </summary>
        /// <returns></returns>
        Vector3 GetBackGroundPostionByDirection()
        {
            // Offsets the background back by half its collapsed height inside the moved root, so
            // its pivot edge lines up with this widget's edge.
            Vector3 v3Pos = Vector3.zero;
            switch (m_eDirection)
            {
                case RENLABEXPopupListDirection.Up:
                    v3Pos = new Vector3(0, -(m_aBackGround.minHeight + m_nBackHeightOffset) / 2f);
                    break;
                case RENLABEXPopupListDirection.Dowm:
                    v3Pos = new Vector3(0, (m_aBackGround.minHeight + m_nBackHeightOffset) / 2f);
                    break;
            }
            return v3Pos;
        }

        /// <summary>
        /// Half the visible list height, positive for Up and negative for Dowm, used as the clip
        /// region's center.
        /// </summary>
        float GetPanelYByDirection()
        {
            int nHeight = GetScrollViewFinalHeight();

            switch (m_eDirection)
            {
                case RENLABEXPopupListDirection.Up:
                    return (nHeight) / 2f;
                case RENLABEXPopupListDirection.Dowm:
                    return -(nHeight) / 2f;
            }
            return 0;
        }

        /// <summary>
        /// For Up, shifts the scroll positions computed by the Dowm-style formulas back by the
        /// overflow length. Example: 10 values, 5.5 lines and cells 40 high give −4.5 × 40 = −180.
        /// </summary>
        Vector3 GetLocationOffsetByDirection()
        {
            switch (m_eDirection)
            {
                case RENLABEXPopupListDirection.Up:
                    float fTempY = (values.Count - m_fMaxLine);
                    return new Vector3(0, -fTempY * m_fCellHeight - fTempY * m_v3CellOffset.y);
                case RENLABEXPopupListDirection.Dowm:
                    return Vector3.zero;

            }
            return Vector3.zero;
        }

        /// <summary>
        /// 设置滚动层的锚点，根据弹出方向
        /// </summary>
        /// <returns></returns>
        UIWidget.Pivot GetScrollPivotByDirection()
        {
            switch (m_eDirection)
            {
                case RENLABEXPopupListDirection.Up:
                    return UIWidget.Pivot.Bottom;
                case RENLABEXPopupListDirection.Dowm:
                    return UIWidget.Pivot.Top;
            }
            return UIWidget.Pivot.Top;
        }
        #endregion

        #region Helper方法
        /// <summary>
        /// 获取滚动区域的高度，加偏差值
        /// </summary>
        /// <returns></returns>
        int GetScrollViewFinalHeight()
        {
            // Spacing is counted for every gap between values, even those beyond the visible rows,
            // and the result is truncated to int. Example: 3 values, height 40, gap 2 gives 3 × 40
            // + 2 × 2 = 124.
            return (int)(Math.Min(values.Count, m_fMaxLine) * m_fCellHeight + (values.Count - 1) * m_v3CellOffset.y);
        }
        /// <summary>
        /// 找到父Panel
        /// </summary>
        /// <returns></returns>
        UIPanel GetParentPanel()
        {
            // A serialized panel takes precedence. Otherwise it walks the ancestors from the
            // parent upward and caches the first UIPanel found; null if none exists.
            if (m_aParentPanel == null)
            {
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    m_aParentPanel =  t.GetComponent<UIPanel>();
                    if (m_aParentPanel)
                    {
                        break;
                    }

                }
            }
            return m_aParentPanel;
        }
        /// <summary>
        /// 子物体的初始位置，根据方向的不同而不同
        /// </summary>
        /// <returns></returns>
        Vector3 GetAnimationContentStartPoint()
        {
            // Dowm cells start on row 0. For Up, index values.Count maps to row −1, one slot past
            // the bottom row, next to this widget.
            switch (m_eDirection)
            {
                case RENLABEXPopupListDirection.Up:
                    return GetCellPositionByDirection(values.Count);
                case RENLABEXPopupListDirection.Dowm:
                    return GetCellPositionByDirection(0);
            }
            return GetCellPositionByDirection(0);
        }

        /// <summary>
        /// 列表项被点击
        /// </summary>
        /// <param name="go"></param>
        void OnClickContent(GameObject go)
        {
            // The pool position equals the value index because ShowPopupList fills cells in order,
            // so the match gives the selected index.
            if (m_ltPopupContents != null)
            {
                for (int i = 0; i < m_ltPopupContents.Count; i++)
                {
                    if (m_ltPopupContents[i] != null && m_ltPopupContents[i].gameObject == go)
                    {
                        DirectSelect(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 弹出列表项
        /// </summary>
        /// <param name="go"></param>
        void OnShowPopupList(GameObject go)
        {
            // The root stays active during the hide animation, so a click in that time starts
            // another hide rather than a show.
            if (m_objListRoot && m_objListRoot.activeSelf)
            {
                HidePopupList();
            }
            else
            {
                ShowPopupList();
            }
        }

        /// <summary>
        /// 点到其他位置时,隐藏菜单
        /// </summary>
        /// <param name="go"></param>
        /// <param name="state"></param>
        void OnPopupPress(GameObject go, bool state)
        {
            // Only press-down is handled. UICamera.onPress reports presses anywhere, so presses on
            // this widget (whose click toggles the list), on the background, or on the list's own
            // cells (whose click selects) are ignored.
            if (!go || !state || go == this.gameObject || (m_aBackGround != null && go == m_aBackGround.gameObject))
                return;

            RENLABEXPopupListContent aContent = go.GetComponent<RENLABEXPopupListContent>();
            if (aContent != null && m_ltPopupContents != null && m_ltPopupContents.Contains(aContent))
            {
                return;
            }

            HidePopupList();
        }
        #endregion

        #region Helper方法
        #region PublicMethed
        /// <summary>
        /// 添加一个设置弹出菜单深度的辅助函数
        /// 一般情况下请不要调用该方法
        /// 如需设置请联系程序
        /// </summary>
        /// <param name="depth">你想要设置的深度值</param>
        public void AddPopUpListDepth(int depth)
        {
            // Replaces rather than adds to the extra depth; it takes effect on the next show.
            m_panelRootDepth = depth;
        }
        #endregion

        #region	EventListener
        /// <summary>
        /// 添加事件监听
        /// </summary>
        void InitEventListener()
        {
            // Removing before adding keeps a repeated OnEnable from subscribing the handler twice.
            UICamera.onPress -= OnPopupPress;
            UICamera.onPress += OnPopupPress;
            UIEventListener.Get(gameObject).onClick = OnShowPopupList;
        }
        /// <summary>
        /// 移除事件监听
        /// </summary>
        void RemoveEventListener()
        {
            UICamera.onPress -= OnPopupPress;
        }
        #endregion
        /// <summary>
        /// 更新中心显示
        /// </summary>
        void UpdateCurrLabel()
        {
            if (m_aCurrValueLabel && m_nIndex >= 0 && m_nIndex < values.Count)
            {
                m_aCurrValueLabel.text = values[m_nIndex];
            }
        }
        /// <summary>
        /// 初始化弹出菜单, 如果已经存在了，就什么都不做
        /// </summary>
        void InitPopupList()
        {
            // The root, scroll view and cell list are each created only if missing.
            bool bInitListRoot = false;
            if (!m_objListRoot)
            {
                bInitListRoot = true;
                m_objListRoot = new GameObject();
                m_objListRoot.transform.parent = transform.parent;
                m_objListRoot.transform.localScale = Vector3.one;
                NGUITools.MarkParentAsChanged(m_objListRoot);

                if (m_aBackGround)
                {
                    // The background moves into the root and gets an auto-resized BoxCollider, so
                    // presses on it reach OnPopupPress as the background object and are ignored
                    // instead of hiding the list.
                    m_aBackGround.transform.parent = m_objListRoot.transform;
                    ToolsForUI.GetComponentOrAdd<BoxCollider>(m_aBackGround.gameObject);
                    m_aBackGround.autoResizeBoxCollider = true;       
                    NGUITools.MarkParentAsChanged(m_aBackGround.gameObject);
                }
            }

            if (!m_aScrollView)
            {
                GameObject objScrollView = new GameObject();
                objScrollView.transform.parent = m_objListRoot.transform;
                objScrollView.transform.localScale = Vector3.one;
                m_aScrollView = objScrollView.AddComponent<UIScrollView>();
                m_aScrollView.movement = UIScrollView.Movement.Vertical;
                m_aScrollView.disableDragIfFits = true;
                m_aScrollView.transform.localPosition = Vector3.zero;
                NGUITools.MarkParentAsChanged(objScrollView);
            }

            if (!m_objCellList)
            {
                m_objCellList = new GameObject();
                m_objCellList.transform.parent = m_aScrollView.transform;
                m_objCellList.transform.localScale = Vector3.one;
                NGUITools.MarkParentAsChanged(m_objCellList);
            }

            if (bInitListRoot)
            {
                // Runs only when the root was created in this call; the scroll view and cell list
                // under it get the same layer.
                NGUITools.SetLayer(m_objListRoot, gameObject.layer);
            }
        }
        #endregion

        #region Public方法
        /// <summary>
        /// 获取列表值
        /// </summary>
        public string value
        {
            get
            {
                // Null when the index is out of range, for example after Clear.
                if (m_nIndex >= 0 && m_nIndex < values.Count)
                {
                    return values[m_nIndex];
                }
                return null;
            }
        }
        /// <summary>
        /// 获取数据
        /// </summary>
        public object data
        {
            get
            {
                // Null when datas is shorter than the index or holds null at that index.
                if (m_nIndex >= 0 && m_nIndex < datas.Count)
                {
                    return datas[m_nIndex];
                }
                return null;
            }
        }
        /// <summary>
        /// 获取索引
        /// </summary>
        public int index
        {
            // Goes through DirectSelect, so setting it fires the callbacks and hides the list; an
            // out-of-range value only hides it.
            set
            {
                DirectSelect(value);
            }
            get
            {
                return m_nIndex;
            }
        }
        /// <summary>
        /// 获取所有值
        /// </summary>
        public List<string> values
        {
            get
            {
                // Created on demand, so this never returns null and the rest of the class can use
                // it without checks.
                if (m_arrValueList == null)
                {
                    m_arrValueList = new List<string>();
                }
                return m_arrValueList;
            }
        }

        /// <summary>
        /// 获取所有值
        /// </summary>
        public List<object> datas
        {
            get
            {
                if (m_arrDataList == null)
                {
                    m_arrDataList = new List<object>();
                }
                return m_arrDataList;
            }
        }
        #endregion
    }
}
