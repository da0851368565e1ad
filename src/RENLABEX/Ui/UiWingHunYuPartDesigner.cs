/*
 * Drives the soul-feather part screen. It listens to events from its UiWingHunYuPartLogic and to
 * material and coin changes, and redraws the part items, the left and right switch arrows and
 * their red points. Init must run first, because it fetches the logic object that every later call
 * reads. Release detaches each handler and clears that reference. ShowFinished and OnRefreshUi run
 * SetUp, which fills the items from the logic's current soul-feather info, then RefreshPartSelect,
 * which marks the item whose part id matches the logic's selection. Activation plays the tweens,
 * waits a fixed time, then redraws and tells the logic the animation ended.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;


namespace RENLABEX.Ui
{
    /// <summary>
    /// 魂羽铸魂界面
    /// </summary>
    public class UiWingHunYuPartDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Items are matched to ltParts by index: item i shows part i, and items beyond
        /// ltParts.Count are left as they were.
        /// </summary>
        [Header("部位列表"), SerializeField] List<UiWingHunYuPartItemPanel> m_ltPartItems = null;

        [Tooltip("左侧箭头"), SerializeField] GameObject m_btnLeft = null;

        [Tooltip("右侧箭头"), SerializeField] GameObject m_btnRight = null;

        [Tooltip("左侧红点"), SerializeField] GameObject m_objLeftRedPoint = null;

        [Tooltip("右侧红点"), SerializeField] GameObject m_objRightRedPoint = null;

        /// <summary>
        /// Rewound to the start on every SetUp and played once forward on activation.
        /// </summary>
        [Tooltip("激活动画"), SerializeField] UITweener[] m_activeTweens = null;

        /// <summary>
        /// Seconds waited after the activation tweens start before SetUp runs again and the logic
        /// is told the animation finished.
        /// </summary>
        [Tooltip("动画时间"), SerializeField] float m_tweenPlayTime = 2f;

        /// <summary>
        /// Set in Init and cleared in Release; the delayed activation callback checks it for null
        /// so it does nothing once the screen is released.
        /// </summary>
        UiWingHunYuPartLogic m_iLogic = null;

        public override void Init()
        {
            base.Init();

            // Precondition: UiLogic must be a UiWingHunYuPartLogic, since the subscriptions below
            // use the cast result directly.
            m_iLogic = UiLogic as UiWingHunYuPartLogic;

            m_iLogic.EventRefreshUi += OnRefreshUi;
            m_iLogic.EventRefreshPartSelect += OnRefreshPartSelect;
            m_iLogic.EventRefreshActive += OnRefreshActive;
            m_iLogic.EventRefreshPartLevelUp += OnRefreshLevelUp;

            // Material and coin changes only refresh red points here, through ResetRedPoints.
            CGameMaster.Instance.MoudlePlay.ItemLogic.EventUpdateMaterial += OnUpdateMaterial;
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged += OnCoinNumChanged;

            // 初始化所有item
            if (m_ltPartItems != null)
            {
                for (var i = 0; i < m_ltPartItems.Count; i++)
                {
                    if (m_ltPartItems[i] != null)
                    {
                        // Items share this screen's logic object, so their clicks go to the same
                        // UiWingHunYuPartLogic.
                        m_ltPartItems[i].UiLogic = UiLogic;
                        m_ltPartItems[i].Init();
                    }
                }
            }

            ToolsForUI.AddClickEvent(m_btnLeft, OnClickLeft);
            ToolsForUI.AddClickEvent(m_btnRight, OnClickRight);

        }

        public override void Release()
        {
            // Must mirror the subscriptions in Init, since a handler left on the global
            // CGameMaster events would keep calling into this released screen.
            m_iLogic.EventRefreshUi -= OnRefreshUi;
            m_iLogic.EventRefreshPartSelect -= OnRefreshPartSelect;
            m_iLogic.EventRefreshActive -= OnRefreshActive;
            m_iLogic.EventRefreshPartLevelUp -= OnRefreshLevelUp;

            CGameMaster.Instance.MoudlePlay.ItemLogic.EventUpdateMaterial -= OnUpdateMaterial;
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= OnCoinNumChanged;


            if (m_ltPartItems != null)
            {
                for (var i = 0; i < m_ltPartItems.Count; i++)
                {
                    if (m_ltPartItems[i] != null)
                    {
                        m_ltPartItems[i].Release();
                    }
                }
            }


            m_iLogic = null;

            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            // SetUp runs before RefreshPartSelect so items hold their part info, and hence their
            // PartId, before the selection is compared.
            SetUp();

            RefreshPartSelect();
        }

        void SetUp()
        {
            var iSoulFeather = m_iLogic.SoulFeatherInfo;
            // Without info nothing is redrawn, including arrows and red points, which keep their
            // previous state.
            if (iSoulFeather == null || iSoulFeather.ltParts == null)
                return;

            if (m_activeTweens != null)
            {
                for (var i = 0; i < m_activeTweens.Length; i++)
                {
                    if (m_activeTweens[i] != null)
                    {
                        m_activeTweens[i].ResetToBeginning();
                    }
                }
            }

            if (m_ltPartItems != null)
            {
                for (var i = 0; i < m_ltPartItems.Count; i++)
                {
                    if (m_ltPartItems[i] != null && iSoulFeather.ltParts.Count > i)
                    {
                        // While bActivateState is true each item with a matching part is hidden
                        // and not filled; otherwise it is shown and filled. Example: 4 items, 3
                        // parts and bActivateState false show and fill items 0 to 2 and leave item
                        // 3 untouched.
                        CommonDesigner.SetObjectVisable(m_ltPartItems[i], !iSoulFeather.bActivateState);
                        if (!iSoulFeather.bActivateState)
                            m_ltPartItems[i].SetUp(iSoulFeather.ltParts[i]);
                    }
                }
            }


            // A negative index means no previous (false) or next (true) entry and hides that
            // arrow; otherwise it indexes LtSoulFeatherInfos.
            var nLastIndex = m_iLogic.GetNextInfoIndex(false);
            var nNextIndex = m_iLogic.GetNextInfoIndex(true);

            CommonDesigner.SetObjectVisable(m_btnLeft, nLastIndex >= 0);
            CommonDesigner.SetObjectVisable(m_btnRight, nNextIndex >= 0);

            // Each side's red point is updated only when that neighbour exists and is inside the
            // list; otherwise its last visibility stays.
            if (nLastIndex >= 0)
            {
                var aListWing = CGameMaster.Instance.MoudlePlay.LogicWing.LtSoulFeatherInfos;
                if (aListWing != null && aListWing.Count > nLastIndex)
                {
                    var aWing = aListWing[nLastIndex];
                    CommonDesigner.SetObjectVisable(m_objLeftRedPoint, aWing.IsHaveRedPoint());
                }
            }

            if (nNextIndex >= 0)
            {
                var aListWing = CGameMaster.Instance.MoudlePlay.LogicWing.LtSoulFeatherInfos;
                if (aListWing != null && aListWing.Count > nNextIndex)
                {
                    var aWing = aListWing[nNextIndex];
                    CommonDesigner.SetObjectVisable(m_objRightRedPoint, aWing.IsHaveRedPoint());
                }
            }
        }

        /// <summary>
        /// 刷新选中状态
        /// </summary>
        void RefreshPartSelect()
        {
            if (m_ltPartItems != null)
            {
                for (var i = 0; i < m_ltPartItems.Count; i++)
                {
                    // Items beyond ltParts.Count keep their earlier selection mark.
                    if (m_ltPartItems[i] != null && m_iLogic.SoulFeatherInfo != null && m_iLogic.SoulFeatherInfo.ltParts != null && m_iLogic.SoulFeatherInfo.ltParts.Count > i )
                    {
                        // An item never set up reports PartId 0, so it is marked selected only if
                        // GetSelectPartId also returns 0.
                        m_ltPartItems[i].SetSelect(m_ltPartItems[i].PartId == m_iLogic.GetSelectPartId());
                    }
                }
            }
        }

        /// <summary>
        /// Same neighbour red-point logic as SetUp plus each item's own red point, without
        /// refilling items or arrows.
        /// </summary>
        void ResetRedPoints()
        {
            var nLastIndex = m_iLogic.GetNextInfoIndex(false);
            var nNextIndex = m_iLogic.GetNextInfoIndex(true);

            if (nLastIndex >= 0)
            {
                var aListWing = CGameMaster.Instance.MoudlePlay.LogicWing.LtSoulFeatherInfos;
                if (aListWing != null && aListWing.Count > nLastIndex)
                {
                    var aWing = aListWing[nLastIndex];
                    CommonDesigner.SetObjectVisable(m_objLeftRedPoint, aWing.IsHaveRedPoint());
                }
            }

            if (nNextIndex >= 0)
            {
                var aListWing = CGameMaster.Instance.MoudlePlay.LogicWing.LtSoulFeatherInfos;
                if (aListWing != null && aListWing.Count > nNextIndex)
                {
                    var aWing = aListWing[nNextIndex];
                    CommonDesigner.SetObjectVisable(m_objRightRedPoint, aWing.IsHaveRedPoint());
                }
            }

            if (m_ltPartItems != null)
            {
                for (var i = 0; i < m_ltPartItems.Count; i++)
                {
                    if (m_ltPartItems[i] != null )
                    {
                        m_ltPartItems[i].ResetRedPoints();
                    }
                }
            }
        }

        private void OnRefreshUi()
        {
            SetUp();
            RefreshPartSelect();
        }

        private void OnRefreshPartSelect()
        {
            RefreshPartSelect();
        }

        private void OnRefreshActive()
        {
            if (m_activeTweens != null)
            {
                for (var i = 0; i < m_activeTweens.Length; i++)
                {
                    if (m_activeTweens[i] != null)
                    {
                        // 播放一遍动画
                        m_activeTweens[i].ResetToBeginning();
                        // Rewinding first makes the animation play from its start even if it has
                        // run before.
                        m_activeTweens[i].PlayForward();
                    }
                }
            }

            if (m_ltPartItems != null)
            {
                for (var i = 0; i < m_ltPartItems.Count; i++)
                {
                    if (m_ltPartItems[i] != null)
                    {
                        // Lines are hidden for the animation; the SetUp in the timer callback
                        // later redraws the items from the logic's state.
                        m_ltPartItems[i].HideLine();
                    }
                }
            }

            // One-shot callback after m_tweenPlayTime seconds, registered with this screen as
            // owner.
            TimeCallBack.BeginForNormalCallBack(this, 
                m_tweenPlayTime, 
                p =>
                {
                    // Skips the redraw and the notification if Release ran during the wait.
                    if (m_iLogic != null)
                    {
                        SetUp();

                        // The logic is notified only after the screen has been redrawn.
                        m_iLogic.OnActiveAniPlayFinished();
                    }
                }, 
                TimeCallBack.E_Style.E_Style_Once);
        }

        private void OnRefreshLevelUp()
        {
            SetUp();
        }

        private void OnUpdateMaterial(int nItemId)
        {
            ResetRedPoints();
        }

        private void OnCoinNumChanged(E_CoinType coinType, int lastValue, int newValue)
        {
            ResetRedPoints();
        }

        private void OnClickLeft(GameObject go)
        {
            // false asks the logic for the previous soul-feather entry and true (OnClickRight) for
            // the next; the logic then raises its refresh events.
            m_iLogic.OnClickNext(false);
        }

        private void OnClickRight(GameObject go)
        {
            m_iLogic.OnClickNext(true);
        }
    }
}
