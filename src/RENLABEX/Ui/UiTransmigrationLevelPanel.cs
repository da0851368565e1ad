/*
 * Displays one level as a list cell: its name, its position (top or bottom anchor, alternating by
 * level id), its locked or finished look, and a selection toggle. SetUp stores the list index and
 * level data, redraws the visuals and wires the click handler. A real click and SetSelectState
 * both send the stored index through OnClickEventNotify and then switch the toggle on. Release
 * clears the toggle and the callback so the cell can be set up again for another index.
 */
using RENLABEX.Game;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace RENLABEX.Ui{
    public class UiTransmigrationLevelPanel : NGUIPanelBase
    {
        [Header("点击事件")]
        [SerializeField]
        [Tooltip("关卡的点击事件")]
        private GameObject m_btnTransmigrationLevel;

        [SerializeField]
        [Tooltip("Toggle")]
        private UIToggle m_uiToggle;

        [Header("位置")]
        [SerializeField]
        [Tooltip("位置上挂点")]
        private Transform m_uiTopPosition;

        [SerializeField]
        [Tooltip("位置下挂点")]
        private Transform m_uiButtomPosition;

        [SerializeField]
        [Tooltip("当前关卡数")]
        private UILabel m_uiCurrentlevel;

        [SerializeField]
        [Tooltip("关卡锁着的情况下 需要置灰的图片")]
        private List<RenlabexUISprite> m_uiLockSetColorArrary;

        [Header("当前塔预制体")]
        [SerializeField]
        [Tooltip("主体部分挂点")]
        private GameObject m_uiCurrentTransmigration;
        #region 状态切换表现
        [Header("状态改变")]
        [SerializeField]
        [Tooltip("未激活")]
        private GameObject m_uiNonactivated;

        [SerializeField]
        [Tooltip("已通关的关卡")]
        private GameObject m_objPassLevelSwitch;
        #endregion
        /// <summary>
        /// Receives the cell's list index (not the level id); it is cleared in Release, so it must
        /// be reassigned after every reuse.
        /// </summary>
        public Action<int> OnClickEventNotify;
        private CLogicTransmigration.CTransmigrationInfo levelData;
        private int index;

        public override void Release()
        {
            if (m_uiToggle != null)
            {
                // The toggle is turned off so a recycled cell does not come back looking selected.
                m_uiToggle.value = false;
            }
            OnClickEventNotify = null;
            base.Release();
        }

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// 制作Ui界面,传入索引与关卡数据
        /// </summary>
        public void SetUp(int _index, CLogicTransmigration.CTransmigrationInfo _data)
        {
            if (m_uiToggle != null)
            {
                m_uiToggle.value = false;
                // Lets the toggle sit in the off state even when it is in a group, so a freshly
                // set-up cell can start unselected.
                m_uiToggle.optionCanBeNone = true;
            }
            levelData = _data;
            index = _index;
            InitUi();
        }
        private void InitUi()
        {
            SetUpLevelState();
            InitBtn();
        }
        private void SetUpLevelState()
        {
            if (levelData != null)
            {
                if (m_uiCurrentlevel != null)
                {
                    m_uiCurrentlevel.text = CTools.GetTextByStrID(levelData.Data.nName);
                }
                if (m_uiCurrentTransmigration != null)
                {
                    // Even ids go to the top anchor and odd ids to the bottom one. For example,
                    // ids 1004 and 1005 land top and bottom, which alternates the cells along the
                    // list. Only the local position is copied.
                    if (levelData.nId % 2 == 0)
                    {
                        if (m_uiTopPosition != null)
                        {
                            m_uiCurrentTransmigration.transform.localPosition = m_uiTopPosition.localPosition;
                        }
                    }
                    else
                    {
                        if (m_uiButtomPosition != null)
                        {
                            m_uiCurrentTransmigration.transform.localPosition = m_uiButtomPosition.localPosition;
                        }
                    }
                }
                ToolsForUI.FastSetActive(m_uiNonactivated, levelData.nState == ESamsaraLevelState.Locking);
                // The same Locking test drives both the not-activated overlay and the graying of
                // every listed sprite.
                bool temp = (levelData.nState == ESamsaraLevelState.Locking);
                for (int i = 0; i < m_uiLockSetColorArrary.Count; i++)
                {
                    if (m_uiLockSetColorArrary[i] != null)
                    {
                        m_uiLockSetColorArrary[i].gray = temp;
                    }
                }
                ToolsForUI.FastSetActive(m_objPassLevelSwitch, levelData.nState == ESamsaraLevelState.Finished);
            }
        }
        private void InitBtn()
        {
            if (m_btnTransmigrationLevel != null)
            {
                // Assigning onClick, rather than adding to it, means repeated SetUp calls replace
                // the handler instead of stacking copies.
                UIEventListener.Get(m_btnTransmigrationLevel).onClick = OnClickSamaraLevel;
            }
        }
        /// <summary>
        /// 选中某一个状态
        /// </summary>
        public void SetSelectState()
        {
            // Passing null is enough because the handler never reads its GameObject argument, so
            // this acts exactly like a user click.
            OnClickSamaraLevel(null);
        }
        private void OnClickSamaraLevel(GameObject go)
        {
            if (OnClickEventNotify != null)
            {
                // The owner is notified before the toggle turns on. The owner's handler therefore
                // runs first, before this cell shows as selected.
                OnClickEventNotify(index);
            }
            if (m_uiToggle != null)
            {
                m_uiToggle.value = true;
            }
        }
    }
}
