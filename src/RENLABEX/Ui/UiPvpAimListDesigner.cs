/*
 * Shows up to five PvP targets, taken from the logic's top values, in a fixed pool of five rows
 * and redraws them whenever the logic raises OnListUpdate. Each refresh binds or hides rows,
 * decides whether the root is visible, resizes the background and moves a selection effect onto
 * the current target's row. A row click passes that target's sprite to the logic. A separate
 * button toggles a collapsed or expanded state through a tween and two arrow objects.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor()]
    public class UiPvpAimListDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("所有显示界面的根节点")]
        private GameObject rootGo;

        [SerializeField]
        [Tooltip("挂载所有人物信息的Table")]
        private UITable itemTable;

        [SerializeField]
        [Header("每一个数量的背景高度（实际背景高度：数量 x ItemHeight + ConstHeight）")]
        private float ItemHeight = 200;

        [SerializeField]
        [Header("固定的高度")]
        private float ConstHeight = 50;

        [SerializeField]
        [Tooltip("背景图")]
        private UISprite bgSprite;

        [SerializeField]
        [Tooltip("选中特效的挂点")]
        private Transform selectedEff;

        [SerializeField]
        [Tooltip("展开动画")]
        private UITweener expandTweener;

        [SerializeField]
        [Tooltip("展开箭头")]
        private GameObject expandArrowUp;
        
        [SerializeField]
        [Tooltip("收起箭头")]
        private GameObject expandArrowDown;

        [SerializeField]
        [Tooltip("列表为空显示")]
        private GameObject emptyListObj;

        private UiPvpAimListLogic m_iUiLogic;
        private DynamicTable<UiPvpAimListPanel> aimItems;
        /// <summary>
        /// Handle for the timer that hides the root after a delay.
        /// </summary>
        private object delayCloseTimeObj = new object();
        private bool isExpanded = true; // default is expand true

        private float m_fTotalLoaded = 0;

        /// <summary>
        /// The last list returned by GetTopValues, read throughout RefreshList.
        /// </summary>
        private List<AimListItem> list;

        /// <summary>
        /// Subscribes RefreshList and builds the row pool, whose creation callback wires each row's
        /// click to OnClickItem. The pool is resized to five rows, matching the count requested
        /// from GetTopValues.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_iUiLogic = (UiPvpAimListLogic)UiLogic;
            m_iUiLogic.OnListUpdate += RefreshList;

            aimItems = new DynamicTable<UiPvpAimListPanel>(
                UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_QuickUseWindow/LockTargetWindow_TargetModel.prefab", itemTable.transform, (item) => {
                item.OnClickEvt += OnClickItem;
            }, false);
            aimItems.Resize(5, false);

            if(itemTable!=null)
                itemTable.Reposition();
        }

        public override void ShowFinished()
        {
            // The root starts hidden and the view starts expanded without animation; RefreshList
            // then decides whether the root is shown.
            CommonDesigner.SetObjectVisable(rootGo, false);
            UpdateExpand(true, false);
            RefreshList();
            base.ShowFinished();
        }

        [BomberUiMethodEditor()]
        private void OnClickExpandBtn()
        {
            // isExpanded records the state chosen through this button.
            isExpanded = !isExpanded;
            UpdateExpand(isExpanded, true);
        }

        /// <summary>
        /// Expanded matches the tween's start and collapsed matches its end. With animation the
        /// tween plays backward or forward; without it the tween is disabled and snapped to its
        /// start or, for a position tween only, to its end position. The up arrow shows when
        /// expanded and the down arrow when collapsed.
        /// </summary>
        private void UpdateExpand(bool isExpand, bool playAnim)
        {
            if(isExpand)
            {
                if(playAnim)
                {
                    if(expandTweener!=null)
                        expandTweener.PlayReverse();
                }
                else
                {          
                    if(expandTweener != null)
                    {
                        expandTweener.ResetToBeginning();                        
                        expandTweener.enabled = false;
                    }
                }
                if(expandArrowUp != null) expandArrowUp.SetActive(true);
                if(expandArrowDown != null) expandArrowDown.SetActive(false);

            }
            else
            {
                if(playAnim)
                {
                    if(expandTweener != null)
                        expandTweener.PlayForward();
                }
                else
                {
                    if(expandTweener != null)
                    {
                        expandTweener.enabled = false;
                        if(expandTweener is TweenPosition)
                        {
                            Vector3 toPos = (expandTweener as TweenPosition).to;
                            expandTweener.transform.localPosition = toPos;
                        }
                    }
                }

                if(expandArrowUp != null) expandArrowUp.SetActive(false);
                if(expandArrowDown != null) expandArrowDown.SetActive(true);
            }
        }
        /// <summary>
        /// Unsubscribes first, then moves the selection effect off the rows before the pool is
        /// cleared.
        /// </summary>
        public override void Release()
        {
            m_iUiLogic.OnListUpdate -= RefreshList;
            RefreshSelectEff(-1);
            aimItems.Clear();
            aimItems = null;
            TimeCallBack.StopAllSelf(delayCloseTimeObj);
            base.Release();
        }

        private void RefreshList()
        {
            list = m_iUiLogic.GetTopValues(5);
            // Detaches the effect before the rows are rebound; it is reattached at the end of the
            // refresh.
            RefreshSelectEff(-1);
            // Rows past the end of the returned list are given null, which hides them.
            for (int i = 0; i < aimItems.Count; i++)
            {
                if (i >= list.Count)
                    aimItems[i].SetItem(null);
                else
                {
                    aimItems[i].SetItem(list[i]);
                }
            }

            if (rootGo!=null)
            {
                CPlayerSelfSprite self = m_iUiLogic.MoudlePlay.World.Self;
                bool isSelfDeath = self != null && self.IsDeathSneakState();
                // While the player is in the death-sneak state, the root is hidden at once and the
                // rest of the refresh (empty marker, layout, background, selection) is skipped.
                if (isSelfDeath)
                {
                    DelayHideRoot(null);
                    return;
                }
                else
                {
                    if (list.Count > 0)
                    {
                        // A non-empty list cancels any pending hide and shows the root.
                        TimeCallBack.StopAllSelf(delayCloseTimeObj);
                        CommonDesigner.SetObjectVisable(rootGo, true);
                    }
                    else
                    {
                        // An empty list leaves the root as it is and hides it after
                        // pvp_list_close_time seconds, unless a non-empty refresh comes first.
                        TimeCallBack.BeginForNormalCallBack(delayCloseTimeObj, GameConfigData.Get().pvp_list_close_time, DelayHideRoot, TimeCallBack.E_Style.E_Style_Once);
                    }
                }
            }              

            if (null != emptyListObj)
            {
                emptyListObj.SetActive(list.Count == 0);
            }

            if (null != itemTable)
            {
                itemTable.Reposition();
            }

            if( null != bgSprite)
            {
                // At least one row's height is always kept. With the default values, 3 items give
                // 200 x 3 + 50 = 650 and 0 items give 200 + 50 = 250.
                int num = list.Count > 1 ? list.Count : 1;
                bgSprite.height = (int)( ItemHeight * num + ConstHeight);
            }

            // An index outside the pool, such as -1, leaves the effect hidden.
            RefreshSelectEff(m_iUiLogic.GetCurTargetIndex()); // reset select index
        }

        /// <summary>
        /// Serves both as the timer callback and as the immediate hide in the death state, and
        /// clears the timer in either case.
        /// </summary>
        private void DelayHideRoot(object timeObj)
        {
            TimeCallBack.StopAllSelf(delayCloseTimeObj);
            CommonDesigner.SetObjectVisable(rootGo, false);
        }

        /// <summary>
        /// A valid index parents the effect to that row's hook and resets its local position and
        /// scale so it sits on the hook. Any other index parks the effect under the root and hides
        /// it.
        /// </summary>
        private void RefreshSelectEff(int posIndex)
        {
            if (null != selectedEff)
            {
                if (posIndex >= 0 && posIndex < aimItems.Count)
                {
                    selectedEff.transform.parent = aimItems[posIndex].GetSelectHook();
                    selectedEff.transform.localPosition = Vector3.zero;
                    selectedEff.transform.localScale = Vector3.one;
                    selectedEff.gameObject.SetActive(true);
                }
                else
                {
                    selectedEff.transform.parent = rootGo.transform;
                    selectedEff.gameObject.SetActive(false);
                }
            }
        }

        private void OnClickItem(AimListItem item)
        {
            m_iUiLogic.SetTarget(item.sprite);
        }
    }
}
