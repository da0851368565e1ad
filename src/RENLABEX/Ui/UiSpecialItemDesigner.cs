/*
 * Drives an NGUI bar of special items in which one fixed panel is always shown and extra panels,
 * made from a prefab, slide out to its left when the bar expands and slide back when it collapses.
 * Init subscribes to UiSpecialItemLogic events and to the item logic's boss-call event, builds the
 * extra panels and binds them through SetupUi; Release removes the same subscriptions. Each expand
 * or collapse flips m_bIsExpand and runs AniUpdate on a looping TimeCallBack for m_fAniTime
 * seconds, then fires EventOnItemBarAniFinish. Getting on or off a vehicle swaps the normal item
 * tween for the car tween, and a pending get-on waits for the bar to collapse first.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public partial class UiSpecialItemDesigner : NGUIDesignerBase
    {
        #region 定义

        /// <summary>
        /// Signature for the callbacks that AniUpdate runs when an expand or collapse animation
        /// reaches its end.
        /// </summary>
        private delegate void DelegateOnItemBarAniFinish();
        /// <summary>
        /// 展开收回物品栏动画结束后回调
        /// </summary>
        private DelegateOnItemBarAniFinish EventOnItemBarAniFinish;

        #endregion

        #region 字段

        /// <summary>
        /// Cast from the base UiLogic in Init and set to null in Release; most handlers use it
        /// without a null check, so they are meant to run only between those two calls.
        /// </summary>
        private UiSpecialItemLogic m_uiLogic;
        /// <summary>
        /// 操作面板集合
        /// </summary>
        private List<UiSpecialItemPanel> m_ltSpecialItemPanelList = new List<UiSpecialItemPanel>();
        /// <summary>
        /// 记录处于展开还是折叠状态
        /// </summary>
        private bool m_bIsExpand = false;
        /// <summary>
        /// Length in seconds of the expand and collapse animation; AniUpdate divides the elapsed
        /// time by it, so it must stay above zero.
        /// </summary>
        private float m_fAniTime = 0.2f;
        /// <summary>
        /// Always-visible panel bound to SpecialItems[0] and InitialIcons[0]; AniUpdate places the
        /// extra panels relative to its local position on every tick.
        /// </summary>
        public UiSpecialItemPanel m_uiFixtureSpecialItemPanel;

        /// <summary>
        /// Parent transform under which InitSpecialItemPanelList creates the extra panels.
        /// </summary>
        public Transform trsListParent;
        /// <summary>
        /// Its width runs from 0 when collapsed to 310 when fully expanded.
        /// </summary>
        public UISprite uiSpriteItemsBackground;

        #region 挖宝栏
        /// <summary>
        /// Toggle button for the bar; m_aOpenSpite is shown while collapsed and m_aCloseSpite while
        /// expanded.
        /// </summary>
        public GameObject m_aButton;
        public UISprite m_aOpenSpite;
        public UISprite m_aCloseSpite;

        public UIButton m_uiGetOutBtn;
        /// <summary>
        /// Car-mode tween: PlayForward brings it in and PlayReverse takes it out, each followed by
        /// a 0.5 s timer that switches to the other tween.
        /// </summary>
        public TweenPosition m_objGetOnTweenPos;

        public TweenPosition m_objNormalItemTweenPos;

        /// <summary>
        /// On each AniUpdate tick its x is set to 310 times the animation proportion, and then the
        /// tween is played in reverse.
        /// </summary>
        [Tooltip("bgTweenPosition")]
        public TweenPosition m_uiBgTweenPos;
        /// <summary>
        /// On each AniUpdate tick its x is set to -220 times the animation proportion.
        /// </summary>
        [Tooltip("按钮TweenPosition")]
        public TweenPosition m_uiButtonTweenPos;
        /// <summary>
        /// Shown only while the bar is expanded and the role passes the level check against
        /// nSweepExploreLevelOpen.
        /// </summary>
        [SerializeField]
        [Tooltip("一键挖宝按钮")]
        public GameObject m_objAutoTreasure;
        /// <summary>
        /// Shown by OnShowShovelEffect above that level, and hidden by BeginAnimation and by a
        /// click on the auto button.
        /// </summary>
        [SerializeField]
        [Tooltip("一键挖宝特效")]
        public GameObject m_objAutoTreasureEffect;

        #endregion

        #endregion

        #region 构造函数

        public UiSpecialItemDesigner()
            : base()
        {
        }

        #endregion

        #region 函数

        #region 重写的或者抽象函数

        /// <summary>
        /// Does nothing, base.Init included, when UiLogic is null, so the designer then stays
        /// unbound.
        /// </summary>
        public override void Init()
        {
            if (UiLogic != null)
            {
                m_uiLogic = (UiSpecialItemLogic)UiLogic;
                m_uiLogic.EventUpdate += UpdateUi;
                m_uiLogic.EventNormalItemUseCDTimeUpdate += OnNormalItemUseCDTimeUpdate;
                m_uiLogic.EventUseItem += OnUseItem;
                m_uiLogic.EventCarInfoChange += OnCarPassengerChange;
                m_uiLogic.EventHide += SetHideScene;
                m_uiLogic.EventSelectShovelItem += OnShowShovelEffect;
                // This handler goes onto a global singleton, so Release has to remove it or the
                // handler stays attached after the panel is gone.
                CGameMaster.Instance.MoudlePlay.ItemLogic.EventCallBossEffect += StartCallBossEffct;

                ToolsForUI.AddClickEvent(m_objAutoTreasure, OnClickAutoBtn);
                // Picks the starting vehicle layout from the sprite type: COrganCar takes the
                // get-on path and any other sprite the get-off path; with no sprite, neither runs.
                if (m_uiLogic.m_aSptite != null)
                {
                    if (m_uiLogic.m_aSptite.SpriteType == CSprite.ESpriteType.COrganCar)
                    {
                        // m_bIsExpand is still false here, so OnGetOnResult goes straight to
                        // ShowGetOnResult without waiting for a collapse.
                        OnGetOnResult();
                    }
                    else
                    {
                        OnGetOutResult();
                    }
                }
                
                if (null != m_aButton)
                {
                    UIEventListener.Get(m_aButton).onClick += OnClickExpand;
                }
                if (null != m_uiGetOutBtn)
                {
                    UIEventListener.Get(m_uiGetOutBtn.gameObject).onClick += OnClickGetOut;
                }
                // Runs after the vehicle branch above, so the car tween object ends up hidden here
                // even if OnGetOutResult has just activated it; any timer that branch started
                // still fires.
                if(m_objGetOnTweenPos != null)
                    m_objGetOnTweenPos.gameObject.SetActive(false);
                // The extra panels must exist before SetupUi, which binds and hides them while the
                // bar is collapsed.
                InitSpecialItemPanelList();
                //默认为折叠状态
                SetupUi();
                // Base initialisation runs last, after every event binding and the first layout.
                base.Init();
            }
        }

        /// <summary>
        /// Collapses an expanded bar before passing key on unchanged to SetHideSceneTween.
        /// </summary>
        private void SetHideScene(bool key)
        {
            if (m_bIsExpand)
            {
                // 如果是展开状态，则让它折叠掉，让出屏幕的空间
                OnClickExpand(null);
            }

            SetHideSceneTween(key);

        }

        /// <summary>
        /// 已经下车了
        /// </summary>
        private void OnGetOutResult()
        {
            // Drops a ShowGetOnResult that OnGetOnResult may have queued, so a collapse that is
            // still running cannot bring the car UI back after getting off.
            EventOnItemBarAniFinish -= ShowGetOnResult;
            if (m_objGetOnTweenPos != null)
            {
                m_objGetOnTweenPos.gameObject.SetActive(true);
                // Plays the car tween out; 0.5 s later OnShowNormalUi hides it and plays the
                // normal item tween in.
                m_objGetOnTweenPos.PlayReverse();
                TimeCallBack.BeginForNormalCallBack(new TimeCallBack.Timer(), 0.5f, OnShowNormalUi);
            }
        }

        /// <summary>
        /// Timer callback that ends the car-to-normal switch; iTarget is unused.
        /// </summary>
        private void OnShowNormalUi(object iTarget)
        {
            if (m_objGetOnTweenPos != null)
            {
                m_objGetOnTweenPos.gameObject.SetActive(false);
            }
            if (m_objNormalItemTweenPos != null)
            {
                m_objNormalItemTweenPos.gameObject.SetActive(true);
                m_objNormalItemTweenPos.PlayForward();
                TimeCallBack.StopAllSelf(new TimeCallBack.Timer());
            }
        }

        /// <summary>
        /// Timer callback that ends the normal-to-car switch; it mirrors OnShowNormalUi with the
        /// two tweens swapped.
        /// </summary>
        private void OnShowCarUi(object iTarget)
        {
            if (m_objNormalItemTweenPos != null)
            {
                m_objNormalItemTweenPos.gameObject.SetActive(false);
            }
            if (m_objGetOnTweenPos != null)
            {
                if (m_objGetOnTweenPos != null)
                {
                    m_objGetOnTweenPos.gameObject.SetActive(true);
                }
                m_objGetOnTweenPos.PlayForward();
                TimeCallBack.StopAllSelf(new TimeCallBack.Timer());
            }
        }

        /// <summary>
        /// 已经上车了
        /// </summary>
        private void OnGetOnResult()
        {
            if (m_objGetOnTweenPos != null)
            {
                // An open bar is collapsed first, and ShowGetOnResult then runs from
                // EventOnItemBarAniFinish once AniUpdate finishes the collapse.
                if (m_bIsExpand == true)
                {
                    //退出展开状态
                    EventOnItemBarAniFinish += ShowGetOnResult;
                    // m_bIsExpand is true here, so this call collapses the bar and starts the
                    // animation.
                    OnClickExpand(null);
                }
                else
                {
                    ShowGetOnResult();
                }
            }
        }

        private void ShowGetOnResult()
        {
            // Unsubscribes itself before anything else, so one get-on shows the car UI only once
            // however many animations finish later.
            EventOnItemBarAniFinish -= ShowGetOnResult;

            if (m_objGetOnTweenPos != null)
            {
                m_objGetOnTweenPos.gameObject.SetActive(true);
                // Plays the normal item tween out; 0.5 s later OnShowCarUi hides it and plays the
                // car tween in.
                m_objNormalItemTweenPos.PlayReverse();
                TimeCallBack.BeginForNormalCallBack(new TimeCallBack.Timer(), 0.5f, OnShowCarUi);
            }
        }

        /// <summary>
        /// Stops the AniUpdate loop and any other timers owned by this object before the panels are
        /// cleared, so no tick touches a panel that has been removed.
        /// </summary>
        public override void Release()
        {
            EventOnItemBarAniFinish -= ShowGetOnResult;
            TimeCallBack.StopAllSelf(this);
            ToolsForUI.ClearPanelList<UiSpecialItemPanel>(ref m_ltSpecialItemPanelList, m_uiLogic);
            if (m_uiLogic != null)
            {
                m_uiLogic.EventUpdate -= UpdateUi;
                m_uiLogic.EventNormalItemUseCDTimeUpdate -= OnNormalItemUseCDTimeUpdate;
                m_uiLogic.EventUseItem -= OnUseItem;
                m_uiLogic.EventCarInfoChange -= OnCarPassengerChange;
                m_uiLogic.EventHide -= SetHideScene;
                m_uiLogic.EventSelectShovelItem -= OnShowShovelEffect;
                m_uiLogic = null;
                CGameMaster.Instance.MoudlePlay.ItemLogic.EventCallBossEffect -= StartCallBossEffct;

                // Clears the flag so a later Init starts from the collapsed layout.
                m_bIsExpand = false;
            }
            if (null != m_aButton)
            {
                UIEventListener.Get(m_aButton).onClick -= OnClickExpand;
            }
            if (null != m_uiGetOutBtn)
            {
                UIEventListener.Get(m_uiGetOutBtn.gameObject).onClick -= OnClickGetOut;
            }
            base.Release();
        }
        #endregion

        #region 测试

        /// <summary>
        /// 显示铲子特效
        /// </summary>
        private void OnShowShovelEffect()
        {
            //如果原先不是展开状态，则强制变为展开状态
            if (!m_bIsExpand)
            {
                // The expand runs BeginAnimation, which clears the highlights and the treasure
                // effect, so the code below sets them afterwards.
                OnClickExpand(null);
            }
            // Above the sweep level the auto-treasure effect is shown; below it, each extra panel
            // gets its select highlight instead.
            if (m_uiLogic.MoudlePlay.RoleInfo.ComparisonLevel(GameConfigData.Get().nSweepExploreLevelOpen))
            {
                if (m_objAutoTreasure != null)
                {
                    CommonDesigner.SetObjectVisable(m_objAutoTreasureEffect, true);
                }
            }
            else if(m_ltSpecialItemPanelList != null)
            {
                //设置一个高亮
                for (int i = 0; i < m_ltSpecialItemPanelList.Count; ++i)
                {
                    m_ltSpecialItemPanelList[i].ShowSelectEffect(true);
                }
            }
        }
        #endregion
        /// <summary>
        /// 坐车成功
        /// </summary>
        private void OnCarPassengerChange(bool bHost)
        {
            // bHost true takes the get-on path and false the get-off path.
            if (bHost)
            {
                OnGetOnResult();
            }
            else
            {
                OnGetOutResult();
            }
        }

        /// <summary>
        /// Using any item collapses an open bar.
        /// </summary>
        private void OnUseItem()
        {
            if (m_bIsExpand)
            {
                // 如果是展开状态，则让它折叠掉，让出屏幕的空间
                OnClickExpand(null);
            }
        }

        #region 初始化

        /// <summary>
        /// Creates InitialIcons.Length - 1 panels because index 0 belongs to the fixture panel; for
        /// example 4 icons give 3 panels bound to indices 1 to 3. It stops at the first prefab that
        /// fails to load or has no UiSpecialItemPanel, and the list keeps only the panels made
        /// before that.
        /// </summary>
        private void InitSpecialItemPanelList()
        {
            // Replaces the list rather than adding to it, so calling this again does not keep the
            // old entries in the list.
            m_ltSpecialItemPanelList = new List<UiSpecialItemPanel>();
            //特殊道具区域
            for (int i = 0; i < m_uiLogic.InitialIcons.Length - 1; i++)
            {
                GameObject aGrid = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UseSpecialItemWindow/UseSpecialItemWindow_toolModel.prefab", trsListParent);
                if (aGrid == null)
                {
                    return;
                }
                UiSpecialItemPanel aListItemLogic = aGrid.GetComponent<UiSpecialItemPanel>();
                if (aListItemLogic == null)
                {
                    BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_UseSpecialItemWindow/UseSpecialItemWindow_toolModel.prefabCan't Find <UiSpecialItemPanel> Script");
                    // The broken instance is removed so no panel without a script is left under
                    // trsListParent.
                    UiLogic.RemovePanel(aGrid);
                    return;
                }
                aListItemLogic.m_uiLogic = m_uiLogic;
                m_ltSpecialItemPanelList.Add(aListItemLogic);
            }
        }

        #endregion

        #region 更新

        /// <summary>
        /// 绑定控件
        /// </summary>
        private void SetupOne(UiSpecialItemPanel panel, CItemBaseCell info, int nSimpleIconId)
        {
            // Init runs before Setup; each panel reports clicks to OnClickItemDelegate with the
            // Immediately use type.
            panel.Init();
            panel.UiLogic = m_uiLogic;
            panel.Setup(m_uiLogic.MoudlePlay, info, nSimpleIconId, OnClickItemDelegate, COrganSpriteBase.E_SpecialItemUseType.Immediately);
        }

        /// <summary>
        /// 绑定控件
        /// </summary>
        private void SetupUi()
        {
            if (m_uiLogic == null)
            {
                return;
            }

            // Binding happens only when SpecialItems is not null; index i + 1 below needs
            // SpecialItems and InitialIcons to hold one more entry than the panel list.
            CItemBaseCell[] listSpecialItems = m_uiLogic.SpecialItems;
            if (listSpecialItems != null)
            {
                if (null != m_uiFixtureSpecialItemPanel)
                {
                    m_uiFixtureSpecialItemPanel.gameObject.SetActive(true);

                    SetupOne(m_uiFixtureSpecialItemPanel, listSpecialItems[0], m_uiLogic.InitialIcons[0]);
                    // The fixture panel gets depth 50 and the extra panels 40, 30, 20 and so on,
                    // so the fixture draws above them and each panel draws above the one to its
                    // left.
                    m_uiFixtureSpecialItemPanel.SetDepth(50);
                    m_uiFixtureSpecialItemPanel.m_uiLogic = m_uiLogic;
                }

                //限制物品
                if (m_bIsExpand)
                {
                    for (int i = 0; i < m_ltSpecialItemPanelList.Count; i++)
                    {
                        UiSpecialItemPanel aItem = m_ltSpecialItemPanelList[i];
                        if (null != aItem)
                        {
                            aItem.gameObject.SetActive(true);

                            SetupOne(aItem, listSpecialItems[i + 1], m_uiLogic.InitialIcons[i + 1]);
                            aItem.SetDepth(40 - i * 10);
                        }
                    }

                    //背景框稍微宽点
                    if (null != uiSpriteItemsBackground)
                    {
                        // Static expanded layout; when reached from OnClickExpand it lasts only
                        // until the first AniUpdate tick, which starts the width and button
                        // position again from proportion 0.
                        uiSpriteItemsBackground.width = 310;
                    }
                    //按钮往左偏
                    if (null != m_aButton)
                    {
                        m_aButton.transform.localPosition = new Vector3(-272, 0, 0);
                    }
                    if (null != m_aOpenSpite)
                    {
                        m_aOpenSpite.gameObject.SetActive(false);
                    }
                    if (null != m_aCloseSpite)
                    {
                        m_aCloseSpite.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // When collapsed the panels are hidden at once, with no unbinding.
                    for (int i = 0; i < m_ltSpecialItemPanelList.Count; i++)
                    {
                        UiSpecialItemPanel aItem = m_ltSpecialItemPanelList[i];
                        if (null != aItem)
                        {
                            aItem.gameObject.SetActive(false);
                        }
                    }
                    //背景框稍微窄点
                    if (null != uiSpriteItemsBackground)
                    {
                        uiSpriteItemsBackground.width = 0;
                    }
                    if (null != m_aButton)
                    {
                        m_aButton.transform.localPosition = new Vector3(0, 0, 0);
                    }
                    if (null != m_aOpenSpite)
                    {
                        m_aOpenSpite.gameObject.SetActive(true);
                    }
                    if (null != m_aCloseSpite)
                    {
                        m_aCloseSpite.gameObject.SetActive(false);
                    }
                }
            }
            if (m_objAutoTreasure != null)
            {
                // Visible only when expanded and the role passes the sweep level check.
                bool aIsTreasureIsOpen = m_bIsExpand && m_uiLogic.MoudlePlay.RoleInfo.ComparisonLevel(GameConfigData.Get().nSweepExploreLevelOpen);
                CommonDesigner.SetObjectVisable(m_objAutoTreasure, aIsTreasureIsOpen);
            }

            // Runs last because UpdateCD reads the ItemData that Setup has just bound.
            UpdateCD();
        }

        //更新绑定数据控件
        private void UpdateUi()
        {
            // Rebinds data only; visibility, depth and position stay as SetupUi or AniUpdate left
            // them.
            if (null != m_uiFixtureSpecialItemPanel)
            {
                m_uiFixtureSpecialItemPanel.Setup(m_uiLogic.MoudlePlay, m_uiLogic.SpecialItems[0], m_uiLogic.InitialIcons[0], OnClickItemDelegate, COrganSpriteBase.E_SpecialItemUseType.Immediately);
            }

            //限制物品
            for (int i = 0; i < m_ltSpecialItemPanelList.Count; i++)
            {
                UiSpecialItemPanel aItem = m_ltSpecialItemPanelList[i];
                if (aItem != null)
                {
                    aItem.Setup(m_uiLogic.MoudlePlay, m_uiLogic.SpecialItems[i + 1], m_uiLogic.InitialIcons[i + 1], OnClickItemDelegate, COrganSpriteBase.E_SpecialItemUseType.Immediately);
                }
            }
        }

        /// <summary>
        /// 道具点击响应函数
        /// </summary>
        /// <param name="itemId"></param>
        private void OnClickItemDelegate(int itemId, COrganSpriteBase.E_SpecialItemUseType type)
        {
            // Any use type other than Immediately is ignored.
            if (type == COrganSpriteBase.E_SpecialItemUseType.Immediately)
            {
                //使用道具
                m_uiLogic.UseItem(itemId);
            }
        }

        /// <summary>
        /// 更新物品CD
        /// </summary>
        private void UpdateCD()
        {
            //限制物品
            if (null != m_uiFixtureSpecialItemPanel && null != m_uiFixtureSpecialItemPanel.ItemData)
            {
                // alone_cd == 1 becomes the bool flag; the fixture passes its own Type_CD_S as the
                // last argument, while the extra panels below pass 0.
                m_uiFixtureSpecialItemPanel.SetupCDTime(m_uiLogic.GetItemCDTimeByTypeOrId(
                m_uiFixtureSpecialItemPanel.ItemData.type,
                m_uiFixtureSpecialItemPanel.ItemData.alone_cd == 1,
                m_uiFixtureSpecialItemPanel.ItemData.iId,
                m_uiFixtureSpecialItemPanel.ItemData.Type_CD_S));
            }
            //限制物品
            if (m_ltSpecialItemPanelList != null && m_uiLogic != null)
            {
                for (int i = 0; i < m_ltSpecialItemPanelList.Count; ++i)
                {
                    UiSpecialItemPanel aItem = m_ltSpecialItemPanelList[i];
                    // A panel without ItemData, meaning one not yet bound, is skipped.
                    if (aItem != null && null != aItem.ItemData)
                    {
                        aItem.SetupCDTime(m_uiLogic.GetItemCDTimeByTypeOrId(
                        aItem.ItemData.type,
                        aItem.ItemData.alone_cd == 1,
                        aItem.ItemData.iId,
                        0));
                    }
                }
            }
        }

        /// <summary>
        /// 道具使用后，如果具有时间cd，则刷新
        /// </summary>
        private void OnNormalItemUseCDTimeUpdate()
        {
            // Rebinds before refreshing the CD, because UpdateCD reads each panel's ItemData.
            UpdateUi();
            UpdateCD();
        }


        /// <summary>
        /// Clears every highlight and the treasure effect, then starts a looping callback that
        /// passes the total elapsed time to AniUpdate until StopAllSelf(this) ends it.
        /// </summary>
        private void BeginAnimation()
        {
            if (m_ltSpecialItemPanelList != null)
            {
                for (int i = 0; i < m_ltSpecialItemPanelList.Count; i++)
                {
                    m_ltSpecialItemPanelList[i].ShowSelectEffect(false);
                }
            }
            if(m_objAutoTreasureEffect != null)
            {
                CommonDesigner.SetObjectVisable(m_objAutoTreasureEffect, false);
            }

            //动画
            TimeCallBack.BeginForTotalConsumeTimeCallBack(this, AniUpdate, TimeCallBack.E_Style.Loop);
        }

        #endregion

        #region 事件响应

        /// <summary>
        /// 展开物品栏
        /// </summary>
        /// <param name="go"></param>
        private void OnClickExpand(GameObject go)
        {
            //先清空动画
            TimeCallBack.StopAllSelf(this);

            if (m_bIsExpand)
            {
                m_bIsExpand = false;
            }
            else
            {
                m_bIsExpand = true;
                // Binding and showing happen only on expand, before the panels slide out; on
                // collapse they stay active until AniUpdate hides them at the end.
                SetupUi();
            }
            if (null != m_aOpenSpite)
            {
                m_aOpenSpite.gameObject.SetActive(!m_bIsExpand);
            }
            if (null != m_aCloseSpite)
            {
                m_aCloseSpite.gameObject.SetActive(m_bIsExpand);
            }

            BeginAnimation();
            if (m_objAutoTreasure != null)
            {
                bool aIsTreasureIsOpen = m_bIsExpand && m_uiLogic.MoudlePlay.RoleInfo.ComparisonLevel(GameConfigData.Get().nSweepExploreLevelOpen);
                CommonDesigner.SetObjectVisable(m_objAutoTreasure, aIsTreasureIsOpen);
            }
        }

        private void OnClickAutoBtn(GameObject go)
        {
            if(m_objAutoTreasureEffect != null)
            {
                CommonDesigner.SetObjectVisable(m_objAutoTreasureEffect, false);
            }
            // The effect is hidden before OnClickAutoTreasure is called on the logic.
            m_uiLogic.OnClickAutoTreasure();
        }

        /// <summary>
        /// 关闭界面并且下车
        /// </summary>
        /// <param name="go"></param>
        private void OnClickGetOut(GameObject go)
        {
            if (m_uiLogic != null)
            {
                // Only sends the message; the car and normal layouts switch later through
                // OnCarPassengerChange.
                m_uiLogic.SendGetOutMsg();
            }
        }

        private void AniUpdate(TimeCallBack.CCallBackInfo aTime, object iTarget, float fTotalConsumeTime)
        {
            // Example with m_fAniTime 0.2: at 0.05 s the proportion is 0.25 and a collapse turns
            // it into 0.75; the clamp lands late ticks exactly on the end values.
            float fCurProportion = fTotalConsumeTime / m_fAniTime;
            fCurProportion = fCurProportion > 1 ? 1 : fCurProportion;

            if (!m_bIsExpand)
            {
                fCurProportion = 1 - fCurProportion;
            }

            // Rounds the proportion to two decimals through a formatted string, which float.Parse
            // reads back below.
            string strs = System.Convert.ToDecimal(fCurProportion).ToString("f2");
            //背景框
            if (null != uiSpriteItemsBackground)
            {
                // At proportion 0.75: width is (int)(310 * 0.75) = 232, and the button x below is
                // -165.
                uiSpriteItemsBackground.width = (int)(310 * float.Parse(strs));
            }
            if(m_uiBgTweenPos != null)
            {
                m_uiBgTweenPos.transform.localPosition = new Vector3(310 * float.Parse(strs), 0, 0);
                m_uiBgTweenPos.PlayReverse();
            }
            if(m_uiButtonTweenPos != null)
            {
                m_uiButtonTweenPos.transform.localPosition = new Vector3(-220 * float.Parse(strs), 0, 0);
            }
            //按钮往左边偏
            if (null != m_aButton)
            {
                m_aButton.transform.localPosition = new Vector3(-220 * float.Parse(strs), 0, 0);
            }
            //限制物品
            for (int i = 0; i < m_ltSpecialItemPanelList.Count; i++)
            {
                UiSpecialItemPanel aItem = m_ltSpecialItemPanelList[i];
                if (null != aItem)
                {
                    // Each panel is lerped from the fixture's current position to (i + 1) * 70
                    // units left of it, with y and z set to 0; at 0.75 the first panel sits 52.5
                    // left of the fixture.
                    aItem.gameObject.transform.localPosition = Vector3.Lerp(m_uiFixtureSpecialItemPanel.transform.localPosition, new Vector3(m_uiFixtureSpecialItemPanel.transform.localPosition.x - ((i + 1) * 70), 0, 0), fCurProportion);
                }
            }
            //动画时间结束
            if (fTotalConsumeTime >= m_fAniTime)
            {
                if (!m_bIsExpand)
                {
                    for (int i = 0; i < m_ltSpecialItemPanelList.Count; i++)
                    {
                        UiSpecialItemPanel aItem = m_ltSpecialItemPanelList[i];
                        if (null != aItem)
                        {
                            aItem.gameObject.SetActive(false);
                        }
                    }
                    //按钮往左偏
                    if (null != m_aButton)
                    {
                        m_aButton.transform.localPosition = new Vector3(0, 0, 0);
                    }
                }

                // The loop stops before the event fires, so a handler that starts a new animation
                // is not cancelled by this stop.
                TimeCallBack.StopAllSelf(this);
                if (EventOnItemBarAniFinish != null)
                {
                    EventOnItemBarAniFinish();
                }
            }
        }

        /// <summary>
        /// 开始召唤boss动效
        /// </summary>
        private void StartCallBossEffct()
        {
            // Stops the player's own sprite, puts it into the Loudspeaker secondary state and
            // plays the effect at zero offset; StopEffect undoes both 4 s later.
            m_uiLogic.MoudlePlay.World.Self.Stop();
            m_uiLogic.MoudlePlay.World.Self.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.Loudspeaker);
            m_uiLogic.MoudlePlay.World.Self.PlayEffect(91102099, Vector3.zero);
            StartCoroutine(StopEffect());
        }

        /// <summary>
        /// Waits 4 s in scaled time, then removes the same effect id and leaves the Loudspeaker
        /// state that StartCallBossEffct entered.
        /// </summary>
        IEnumerator StopEffect()
        {

            Debug.Log("开始等待：" + Time.time);
            yield return new WaitForSeconds(4f);
            Debug.Log("结束等待：" + Time.time);
            m_uiLogic.MoudlePlay.World.Self.DelArtEffect(91102099);
            m_uiLogic.MoudlePlay.World.Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.Loudspeaker);
        }

        #endregion

        #endregion
    }
}
