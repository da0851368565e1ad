/*
 * Shows one slot of the chosen-pet strip in the dispatch main window as locked, empty and ready to
 * add, or holding a pet. SetData picks the visible marker from the slot state and sets the pet
 * icon. A click is checked against the main logic's current task before it reaches OnItemClick.
 */
using RENLABEX.Data;
using System;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// <see cref="UiPetDispatchMain"/> 已选择宠物项。
    /// </summary>
    public class UiPetDispatch_ChoosedPetItemPanel : NGUIPanelBase
    {
        public PetDispatchChooseVO ItemVO { get; private set; }

        #region UI字段

        [SerializeField]
        [Tooltip("碰撞器")]
        private BoxCollider m_boxCollider;

        [SerializeField]
        [Tooltip("图标")]
        private UISprite m_icon;

        //状态切换Go
        [SerializeField]
        [Tooltip("添加标记")]
        private UISprite m_addSp;

        [SerializeField]
        [Tooltip("锁标记")]
        private UISprite m_lockSp;

        #endregion

        /// <summary>当鼠标点击条目时进行派发。</summary>
        public Action<UiPetDispatch_ChoosedPetItemPanel> OnItemClick;

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(PetDispatchChooseVO itemVo)
        {
            ItemVO = itemVo;

            //状态显示
            m_lockSp.gameObject.SetActive(itemVo.state == PetDispatchChooseVO.State.Lock);
            // Exactly one of the three markers is active, matching the Lock, PET or ADD state.
            m_icon.gameObject.SetActive(itemVo.state == PetDispatchChooseVO.State.PET);
            m_addSp.gameObject.SetActive(itemVo.state == PetDispatchChooseVO.State.ADD);

            //图标显示
            if (itemVo.state == PetDispatchChooseVO.State.PET)
            {
                // Only PET slots read petModel and its template, so slots in other states need no
                // model.
                SetIcon(m_icon, itemVo.petModel.PetTempLate.nPetIcon);
            }

            ToolsForUI.AddClickEvent(m_boxCollider, OnBoxClick);//监听点击
        }

        /// <summary>
        /// 卸下派遣宠物
        /// </summary>
        private void OnBoxClick(GameObject go)
        {
            if (MainLogic.CurrentDispatchVO == null)
            {
                return;
            }

            // Slots react only while the current task is in DS_ACCEPT_BASE, before the dispatch
            // has been accepted.
            if (MainLogic.CurrentDispatchVO.status !=  DispatchStatus.DS_ACCEPT_BASE)
            {
                return;
            }
            // 非解锁状态
            if (ItemVO == null || ItemVO.state == PetDispatchChooseVO.State.Lock)
            {
                // Locked slots never raise OnItemClick; ADD and PET slots both pass it on.
                return;
            }

            if (OnItemClick != null)
            {
                OnItemClick(this);
            }
        }

        /// <summary>
        /// 主ui logic
        /// </summary>
        private UiPetDispatchMainLogic MainLogic
        {
            // The `as` cast yields null when the panel's logic is not a UiPetDispatchMainLogic.
            get { return UiLogic as UiPetDispatchMainLogic; }
        }
    }
}
