/*
 * Shows one dispatch task row in the dispatch main list, in either a locked or an opened layout.
 * SetData stores the task and chooses the layout from isLock. For opened tasks it fills the texts,
 * calls UpdateState and UpdateStar, and adds the click listener. The row toggle is enabled only
 * for unlocked tasks. UpdateState can be called again on its own to refresh the status markers and
 * the red point, and SetSelect drives the toggle from outside. Clicks reach the owner through
 * OnItemClick.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// <see cref="UiPetDispatchMain"/> 派遣列表项。
    /// </summary>
    public class UiPetDispatchMain_ListItemPanel : NGUIPanelBase
    {
        /// <summary>
        /// Set only by SetData; UpdateState and UpdateStar return early until it has been set.
        /// </summary>
        public PetDispatchItemVO ItemVo { get; private set; }

        #region UI字段

        [SerializeField]
        [Tooltip("碰撞器")]
        private BoxCollider m_boxColider;

        [SerializeField]
        [Tooltip("Toggle")]
        private UIToggle m_boxToggle;

        [Header("未开启状态")]
        [SerializeField]
        [Tooltip("锁定状态go")]
        private GameObject m_lockStateGo;

        [SerializeField]
        [Tooltip("未解锁标签")]
        private UILabel m_unlockLabel;

        [Header("已开启状态")]
        [SerializeField]
        [Tooltip("开启状态Go")]
        public GameObject m_openedStateGo;

        [SerializeField]
        [Tooltip("名字标签")]
        private UILabel m_nameLabel;

        [SerializeField]
        [Tooltip("时间标签")]
        private UILabel m_durationLabel;

        [SerializeField]
        [Tooltip("人数标签")]
        private UILabel m_memberLabel;

        [SerializeField]
        [Tooltip("星星列表")]
        private UISprite[] m_startArr;

        [SerializeField]
        [Tooltip("选中状态总对像")]
        private GameObject m_selectStateGo;

        [SerializeField]
        [Tooltip("进行中状态展示图")]
        private UISprite m_progressStateSp;

        [SerializeField]
        [Tooltip("已完成状态展示图")]
        private UISprite m_completeStateSp;

        [SerializeField]
        [Tooltip("红点")]
        private GameObject m_uiRedPoint;

        [SerializeField]
        [Tooltip("品质背景")]
        private UITexture m_bgTexture;

        #endregion

        /// <summary>当鼠标点击条目时进行派发。</summary>
        public Action<UiPetDispatchMain_ListItemPanel> OnItemClick;

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(PetDispatchItemVO itemVo)
        {
            ItemVo = itemVo;

            // Locked rows show only the unlock-level text and hide the quality background, and
            // they get no click listener from this call.
            if (itemVo.isLock)//锁定状态
            {
                m_lockStateGo.gameObject.SetActive(true);
                m_openedStateGo.gameObject.SetActive(false);

                m_unlockLabel.text = CTools.GetPlayerLevelTextPlain(itemVo.unLockLevel);
                ToolsForUI.FastSetActive(m_bgTexture, false);
            }
            else//开启状态
            {
                m_lockStateGo.gameObject.SetActive(false);
                m_openedStateGo.gameObject.SetActive(true);

                m_nameLabel.text = itemVo.GetColoredTitleName();
                // dispatchRes.time is a count of minutes and is turned into text by GetTimeStr.
                m_durationLabel.text = GetTimeStr(itemVo.dispatchRes.time);
                m_memberLabel.text = CTools.GetTextByStrID(90171846, itemVo.dispatchRes.requireMaximum);

                UpdateState();
                UpdateStar();

                // Only opened rows register a click listener, so only they raise OnItemClick
                // through this call.
                ToolsForUI.AddClickEvent(m_boxColider, OnBoxClick);//监听点击

                ToolsForUI.FastSetActive(m_bgTexture, true);
                // The background is made visible and then given the task's mission_bg texture.
                SetTexture(m_bgTexture, itemVo.dispatchRes.mission_bg);
            }

            if (m_boxToggle == null)
            {
                // The toggle is looked up on the collider only when none was assigned in the
                // inspector.
                m_boxToggle = m_boxColider.GetComponent<UIToggle>();
            }

            if (m_boxToggle != null)
            {
                // The toggle is disabled for locked rows, so they cannot be toggled into selection
                // by a click.
                m_boxToggle.enabled = !(ItemVo.isLock);
            }
        }

        /// <summary>
        /// 通过当前分钟数返回字符串
        /// </summary>
        private string GetTimeStr(int minute)
        {
            // Splits the minutes into hours and leftover minutes: 90 gives the hour text for 1
            // plus the minute text for 30, 120 gives only the hour text for 2, and 45 gives only
            // the minute text for 45.
            int hour = minute / 60;
            int minuteNum = minute % 60;
            if (hour > 0)
            {
                if (minuteNum == 0)
                {
                    return CTools.GetTextByStrID(90171844, hour);
                }
                else
                {
                    return CTools.GetTextByStrID(90171844, hour) +
                        CTools.GetTextByStrID(90171845, minuteNum);
                }
            }
            else
            {
                return CTools.GetTextByStrID(90171845, minute);
            }
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="go"></param>
        private void OnBoxClick(GameObject go)
        {
            if (OnItemClick != null)
            {
                OnItemClick(this);
            }
        }

        /// <summary>
        /// 更新派遣状态
        /// </summary>
        public void UpdateState()
        {
            if (ItemVo == null)
            {
                return;
            }

            // 进行中 或 已完成
            ToolsForUI.FastSetActive(m_progressStateSp, false);
            // Both markers are hidden first, so statuses not listed in the switch, such as
            // DS_ACCEPT_BASE, show neither marker.
            ToolsForUI.FastSetActive(m_completeStateSp, false);
            switch (ItemVo.status)
            {
                case DispatchStatus.DS_DISPATCHING: // 进行中
                    {
                        ToolsForUI.FastSetActive(m_progressStateSp, true);
                        ToolsForUI.FastSetActive(m_completeStateSp, false);
                        SetIcon(m_progressStateSp, 91205017);
                    }
                    break;
                case DispatchStatus.DS_ACCEPT_ALL: // 可领取
                case DispatchStatus.DS_ACCEPT_HARD: // 可领取
                case DispatchStatus.DS_FAIL: // 可领取
                    {
                        SetIcon(m_completeStateSp, 91205016);
                        ToolsForUI.FastSetActive(m_progressStateSp, false);
                        ToolsForUI.FastSetActive(m_completeStateSp, true);
                        // The complete marker is grayed for DS_ACCEPT_ALL and DS_FAIL and normal
                        // only for DS_ACCEPT_HARD; the red point set after the switch follows the
                        // same rule and lights only for DS_ACCEPT_HARD.
                        ToolsForUI.SetBtnGray2(m_completeStateSp, ItemVo.status != DispatchStatus.DS_ACCEPT_HARD);
                    }
                    break;
            }

            // 红点
            ToolsForUI.FastSetActive(m_uiRedPoint, ItemVo.status == DispatchStatus.DS_ACCEPT_HARD);
        }

        /// <summary>
        /// 更新星级显示
        /// </summary>
        private void UpdateStar()
        {
            if (ItemVo == null)
            {
                return;
            }

            // Shows the first sprites up to the star count and hides the rest: star 3 with five
            // sprites shows indices 0 to 2, and a count above the array length shows all.
            int currentStar = ItemVo.dispatchRes.star;
            for (int i = 0; i < m_startArr.Length; i++)
            {
                ToolsForUI.FastSetActive(m_startArr[i], i < currentStar);
            }
        }

        /// <summary>
        /// 设置选中状态
        /// </summary>
        public void SetSelect(bool bSelect)
        {
            if (m_boxToggle != null)
            {
                // Does nothing when no toggle was assigned or found during SetData.
                m_boxToggle.Set(bSelect);
            }
        }
    }
}
