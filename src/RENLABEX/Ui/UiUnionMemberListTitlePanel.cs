/*
 * A sortable column header in the union member list. Clicking its collider tells the shared list
 * logic to sort by this header's SortType, and the logic's SortMemberListCallback drives the
 * header's arrow. Init subscribes and applies the current sort state at once, so the arrow is
 * right before any click happens. Release unsubscribes. A header shows its arrow only while its
 * SortType is the active sort type, and rotates it 180 degrees for HighToLow.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 行会列表成员基本信息
    /// </summary>
    public class UiUnionMemberListTitlePanel : NGUIPanelBase
    {
        /// <summary>
        /// 点击区域
        /// </summary> 
        [Tooltip("点击区域")]
        public GameObject m_ObjBoxCollider;

        /// <summary>
        /// 箭头
        /// </summary>
        [Tooltip("箭头")]
        public GameObject m_ObjArrows;

        /// <summary>
        /// 排序类型
        /// </summary>
        [Tooltip("排序类型")]
        public UnionMemberSortType SortType;

        /// <summary>
        /// 行会列表Logic
        /// </summary>
        private UiUnionMemberListLogic m_uiLogic;

        #region override Method

        public override void Init()
        {
            // Precondition: UiLogic must already be a UiUnionMemberListLogic, because the
            // subscription below uses the cast result without a null check.
            m_uiLogic = UiLogic as UiUnionMemberListLogic;

            ToolsForUI.AddClickEvent(m_ObjBoxCollider, OnClickBoxCollider);

            m_uiLogic.SortMemberListCallback += SortCallback;
            // Applying the logic's current type and order right away makes the arrow match an
            // existing sort before the first callback fires.
            SortCallback(m_uiLogic.MemberSortType, m_uiLogic.MemberSortOrder);

            base.Init();
        }

        public override void Release()
        {
            // Unsubscribing stops the logic from calling into a released panel.
            m_uiLogic.SortMemberListCallback -= SortCallback;

            base.Release();
        }

        #endregion

        #region Method

        /// <summary>
        /// 改变箭头方向
        /// </summary>
        private void SortCallback(UnionMemberSortType _sortType, SortOrder _sortOrder)
        {
            // Headers without an arrow object ignore sort changes.
            if (m_ObjArrows == null)
            {
                return;
            }

            // Every subscribed header receives each callback, so a header whose SortType differs
            // hides its arrow.
            if (_sortType == SortType)
            {
                CommonDesigner.SetObjectVisable(m_ObjArrows, true);

                if (_sortOrder == SortOrder.HighToLow)
                {
                    // HighToLow turns the arrow 180 degrees about Z. Any other order resets it to
                    // 0 degrees.
                    m_ObjArrows.transform.localRotation = Quaternion.Euler(0, 0, 180);
                }
                else
                {
                    m_ObjArrows.transform.localRotation = Quaternion.Euler(0, 0, 0);
                }
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_ObjArrows, false);
            }
        }

        /// <summary>
        /// 点击区域回调
        /// </summary>
        /// <param name="go"></param>
        private void OnClickBoxCollider(GameObject go)
        {
            // Ignores clicks when UiLogic was not a UiUnionMemberListLogic.
            if (m_uiLogic == null)
            {
                return;
            }

            // Clicking the header that is already active flips the order. Clicking a different header
            // switches the sort type and always starts at HighToLow.
            if (m_uiLogic.MemberSortType == SortType)
            {
                m_uiLogic.ChangeSortOrderState();          // 正序倒序切换
            }
            else
            {
                m_uiLogic.MemberSortType = SortType;
                m_uiLogic.ChangeSortOrderState(SortOrder.HighToLow);
            }
        }

        #endregion
    }
}
