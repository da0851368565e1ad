/*
 * Runs the cross-battle HUD. Init casts the logic and subscribes to the battle events, and
 * ShowFinished then builds the whole view through InitTheDesigner. After that, each event redraws
 * only its own part: the boss rows and pinned top entry, the portal countdown, the first-hit
 * health bar, or the upper-right block. Every view reads the boss list live through LtBossList, so
 * all parts share one source. Timers started here belong to this designer and are stopped
 * together. Release undoes Init in reverse: it stops timers, clears rows, resets flags,
 * unsubscribes and releases the pinned panel.
 */
namespace RENLABEX.Ui
{
    using RENLABEX;
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteExtra;
    using System;
    using System.Runtime.CompilerServices;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Battle HUD. It holds the boss list (the last entry pinned on top), the next-layer portal
    /// countdown, and the first-hit boss health bar.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiCrossBattleFightDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("右上方root")]
        private GameObject m_objUpRight;
        [SerializeField, Header("列表显示/隐藏动画")]
        private TweenPosition m_TweenPlay;
        [SerializeField, Header("Boss列表Table")]
        private UITable m_uiTable;
        [SerializeField, Header("Boss列表ScrollView")]
        private UIScrollView m_uiScrollView;
        [SerializeField, Header("首领列表Label")]
        private UILabel m_LabelBossList;
        [SerializeField, Header("首领列表按键")]
        private GameObject m_objBossList;
        [SerializeField, Header("展开/收起按键")]
        private GameObject m_objSwitch;
        [SerializeField, Header("展开/收起按键图片")]
        private UISprite m_SpriteSwitch;
        /// <summary>
        /// Shows the last entry of LtBossList. It is set up and released with the designer, not
        /// through the row list.
        /// </summary>
        [SerializeField, Header("置顶显示的boss")]
        private UiCrossBattleBossPathItemPanel m_TopBoss;
        [SerializeField, Header("下一层倒计时动画")]
        private TweenPosition m_TweenCountDown;
        [SerializeField, Header("下一层倒计时Label")]
        private UILabel m_LabelCountDown;
        [SerializeField, Header("下一层倒计时点击")]
        private GameObject m_objCountDownClick;
        [SerializeField, Header("Boss血条root")]
        private GameObject m_objBossBlood;
        /// <summary>
        /// Its fillAmount takes the health ratio from RefreshBossBloodShow, from 0 to 1.
        /// </summary>
        [SerializeField, Header("Boss血条sprite")]
        private UISprite m_spriteBossBlood;
        [SerializeField, Header("Boss名字")]
        private UILabel m_labelBoss;
        [SerializeField, Header("Boss归属名字")]
        private UILabel m_labelFKnife;
        [SerializeField, Header("Boss血条点击collider")]
        private GameObject m_objBossClick;
        [SerializeField, Header("Boss头像")]
        private RenlabexUISprite m_SpriteBossIcon;
        /// <summary>
        /// Every handler goes through this reference, so it must be set in Init before any event or
        /// ShowFinished arrives.
        /// </summary>
        private UiCrossBattleFightLogic m_iUiLogic;
        /// <summary>
        /// Holds one row for each boss except the last one. It is rebuilt when the row count
        /// changes and cleared on Release.
        /// </summary>
        private List<UiCrossBattleBossPathItemPanel> m_ltPanels;
        /// <summary>
        /// The icon id last loaded into the health bar, so the same icon is not loaded again. It is
        /// 0 after Release.
        /// </summary>
        private int m_nCurBossIconId;
        /// <summary>
        /// Whether the list is expanded. It starts false, and only SetBossListShowState changes it.
        /// </summary>
        private bool m_bIsShow;

        /// <summary>
        /// true subscribes, false unsubscribes. Click handlers are only added, because their
        /// targets belong to this designer.
        /// </summary>
        private void InitTheEvent(bool isListening)
        {
            if (isListening)
            {
                // Each += here is matched by a -= in the false branch, which Release calls. Init
                // and Release must therefore pair one to one to keep a single subscription.
                this.m_iUiLogic.MoudlePlay.LogicCrossBattle.EventBossListRefresh += new Action<int>(this.RefreshBossList);
                this.m_iUiLogic.MoudlePlay.LogicCrossBattle.EventPortalRefresh += new Action(this.RefreshPortalLabel);
                UiMainWndLogic uIMainWnd = this.m_iUiLogic.MoudlePlay.UIMainWnd;
                // This is a plain delegate field, not an event, so it is combined by hand.
                // RefreshHideUpRight gets its bool.
                uIMainWnd.EventLittleMapTypeChange = (UiMainWndLogic.DelegateLitteMapTypeChange) Delegate.Combine(uIMainWnd.EventLittleMapTypeChange, new UiMainWndLogic.DelegateLitteMapTypeChange(this.RefreshHideUpRight));
                this.m_iUiLogic.MoudlePlay.LogicCrossBattle.EventFirstKnifeRefresh += new Action(this.OnFirstKnifeRefresh);
                ToolsForUI.AddClickEvent(this.m_objBossClick, new UIEventListener.VoidDelegate(this.OnClickBossBlood));
                ToolsForUI.AddClickEvent(this.m_objBossList, new UIEventListener.VoidDelegate(this.OnClickBossList));
                ToolsForUI.AddClickEvent(this.m_objSwitch, new UIEventListener.VoidDelegate(this.OnClickSwitch));
                ToolsForUI.AddClickEvent(this.m_objCountDownClick, new UIEventListener.VoidDelegate(this.OnClickCountDown));
            }
            else
            {
                this.m_iUiLogic.MoudlePlay.LogicCrossBattle.EventBossListRefresh -= new Action<int>(this.RefreshBossList);
                this.m_iUiLogic.MoudlePlay.LogicCrossBattle.EventPortalRefresh -= new Action(this.RefreshPortalLabel);
                UiMainWndLogic logic = this.m_iUiLogic.MoudlePlay.UIMainWnd;
                logic.EventLittleMapTypeChange = (UiMainWndLogic.DelegateLitteMapTypeChange) Delegate.Remove(logic.EventLittleMapTypeChange, new UiMainWndLogic.DelegateLitteMapTypeChange(this.RefreshHideUpRight));
                this.m_iUiLogic.MoudlePlay.LogicCrossBattle.EventFirstKnifeRefresh -= new Action(this.OnFirstKnifeRefresh);
            }
        }

        /// <summary>
        /// Called from ShowFinished. RefreshBossList already refreshes the health bar when a table
        /// exists, and the last call covers the case where m_uiTable is null.
        /// </summary>
        private void InitTheDesigner()
        {
            // The upper-right block hides while the detail map is open.
            this.RefreshHideUpRight(this.m_iUiLogic.MoudlePlay.UIDetialMap.IsShowing);
            // Sets the list to shown. This plays the tween only if the state changed since the
            // last Release reset it to false.
            this.SetBossListShowState(true);
            this.RefreshBossList(0);
            this.RefreshPortalLabel();
            this.RefreshBossBloodShow();
        }

        public override void Init()
        {
            base.Init();
            // A hard cast, so Init throws if the logic is another type.
            this.m_iUiLogic = (UiCrossBattleFightLogic) this.UiLogic;
            this.InitTheEvent(true);
            if (this.m_TopBoss != null)
            {
                // The pinned panel shares this designer's logic object, and it is assigned before
                // the panel's own Init runs.
                this.m_TopBoss.UiLogic = base.UiLogic;
                this.m_TopBoss.Init();
            }
        }

        private void OnClickBossBlood(GameObject go)
        {
            // With no world there are no monsters to look up, so the click is silently ignored.
            if (this.m_iUiLogic.MoudlePlay.World != null)
            {
                CCrossBattleFirstKnife firstKnife = this.m_iUiLogic.MoudlePlay.LogicCrossBattle.CrossBattleInfo.FirstKnife;
                // A null FirstKnife means no boss has been hit first yet, so nothing happens.
                if (firstKnife != null)
                {
                    CrossBattleBossData data2;
                    // Looks up the config row by the first-hit boss id. Its boss_id is the monster
                    // model id used to find the live sprite.
                    if (AData<CrossBattleBossData>.Dict.TryGetValue(firstKnife.BossId, out data2))
                    {
                        int boss_id = data2.boss_id;
                        CMonsterSprite monsterMirror = this.m_iUiLogic.MoudlePlay.World.GetMonsterSpriteByModelId(boss_id);
                        bool isValid = false;
                        // If the sprite is not found or there is no player, isValid stays false
                        // and the out-of-range notice is shown. For example, with select_distance
                        // 10 and a distance of 12, the notice appears.
                        if ((monsterMirror != null) && (this.m_iUiLogic.MoudlePlay.World.Self != null))
                        {
                            // Targeting is allowed only within select_distance of the player.
                            // Otherwise a notice is shown.
                            float num3 = Vector3.Distance(monsterMirror.Position, this.m_iUiLogic.MoudlePlay.World.Self.Position);
                            if (num3 <= GameConfigData.Get().select_distance)
                            {
                                isValid = true;
                            }
                        }
                        if (isValid)
                        {
                            // In range but dead: nothing happens, and no notice is shown.
                            if (monsterMirror.MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Dead)
                            {
                                // Locks the aim so automatic targeting does not replace the chosen
                                // boss.
                                this.m_iUiLogic.MoudlePlay.InteractionAimLogic.AimBlock = true;
                                // Set after AimBlock, so the chosen target is in place once the
                                // block is on.
                                this.m_iUiLogic.MoudlePlay.InteractionAimLogic.Aim = monsterMirror;
                            }
                        }
                        else
                        {
                            this.m_iUiLogic.MoudlePlay.ShowNotice(90173251, 0);
                        }
                    }
                }
            }
        }

        private void OnClickBossList(GameObject go)
        {
            // Opens the boss list window for the current cross map id.
            this.m_iUiLogic.MoudlePlay.OpenUiForType(E_UIForType.E_Cross_Battle_BossList, this.m_iUiLogic.MoudlePlay.LogicCrossBattle.CrossBattleInfo.CrossMapId, 0, string.Empty, new object[0]);
        }

        private void OnClickCountDown(GameObject go)
        {
            // With an empty or null list there is no portal boss to walk to, so the click does
            // nothing.
            if ((this.LtBossList != null) && (this.LtBossList.Count > 0))
            {
                // The last boss in the list is the one tied to the portal and the pinned entry.
                this.m_iUiLogic.FindPath(this.LtBossList[this.LtBossList.Count - 1]);
            }
        }

        private void OnClickSwitch(GameObject go)
        {
            // Flips the saved state. Because m_bIsShow changes only when a tween exists, without
            // one every click asks for the expanded state again.
            this.SetBossListShowState(!this.m_bIsShow);
        }

        private void OnFirstKnifeRefresh()
        {
            this.RefreshBossBloodShow();
        }

        /// <summary>
        /// Passed to AddPanelList as the per-row setup callback. Each new row is bound to the logic
        /// and initialized before it gets its boss.
        /// </summary>
        private void OnSetUpItem(UiCrossBattleBossPathItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.UiLogic = base.UiLogic;
                aPanel.Init();
                // nIndex maps one to one onto LtBossList. Rows cover every entry except the last.
                aPanel.SetData(this.LtBossList[nIndex]);
            }
        }

        private void RefreshBossBloodShow()
        {
            CHieronBossInfo info = null;
            CCrossBattleFirstKnife firstKnife = this.m_iUiLogic.MoudlePlay.LogicCrossBattle.CrossBattleInfo.FirstKnife;
            if ((firstKnife != null) && (this.LtBossList != null))
            {
                // Matches the first-hit boss by id. With no match, the bar is hidden.
                info = this.LtBossList.Find(p => p.BossInfoId == firstKnife.BossId);
            }
            // The whole bar shows only when the first-hit boss is found in the current list.
            CTools.SetActive(this.m_objBossBlood, info != null);
            if (info != null)
            {
                if (info.CurCrossBattleBossData != null)
                {
                    int boss_icon = info.CurCrossBattleBossData.boss_icon;
                    // If boss_icon is 0 on the first show after Release, no icon is loaded,
                    // because it equals the reset value.
                    if (this.m_nCurBossIconId != boss_icon)
                    {
                        base.SetIcon(this.m_SpriteBossIcon, boss_icon, null, false);
                        this.m_nCurBossIconId = boss_icon;
                    }
                }
                if (info.CurBossData != null)
                {
                    base.SetLabelText(this.m_labelBoss, info.CurBossData.name);
                }
                // RoleId 0 means no owner. The owner label is then hidden and its text is left as
                // it was.
                CommonDesigner.SetObjectVisable(this.m_labelFKnife, firstKnife.RoleId != 0L);
                if (firstKnife.RoleId != 0L)
                {
                    base.SetLabelText(this.m_labelFKnife, CTools.GetTextByStrID(90173143, new object[] { firstKnife.RoleName }));
                }
                float num = 0f;
                // Without a positive max health, the bar shows empty (0) and never divides by
                // zero.
                if ((info.MaxBlood > 0L) && (info.BloodVolume >= 0L))
                {
                    // For example, 250 of 1000 health fills the bar to 0.25.
                    num = ((float) info.BloodVolume) / ((float) info.MaxBlood);
                }
                if (this.m_spriteBossBlood != null)
                {
                    this.m_spriteBossBlood.fillAmount = num;
                }
            }
        }

        /// <summary>
        /// When key is true the upper-right block is hidden. When it shows again, the NGUI table is
        /// repositioned so its rows are laid out.
        /// </summary>
        private void RefreshHideUpRight(bool key)
        {
            CommonDesigner.SetObjectVisable(this.m_objUpRight, !key);
            if ((this.m_uiTable != null) && !key)
            {
                this.m_uiTable.Reposition();
            }
        }

        private void RefreshPortalLabel()
        {
            // Stops every timer owned by this designer, then shows the current value right away.
            TimeCallBack.StopAllSelf(this);
            this.RefreshTime(null);
            // Read after the immediate refresh, only to decide whether a repeating timer is
            // needed.
            long portalCloseTime = this.m_iUiLogic.MoudlePlay.LogicCrossBattle.CrossBattleInfo.PortalCloseTime;
            // Milliseconds cast to int; a close time of 0 or less means no portal. Example: close
            // 65000 ms after now shows 01:05 if the format takes milliseconds.
            int timest = (portalCloseTime > 0L) ? ((int) (portalCloseTime - CGameMaster.Instance.CurServerTimeMS)) : 0;
            // If the portal has already closed or none exists, no timer starts. The immediate
            // RefreshTime call has already written the closed text.
            if (timest > 0)
            {
                // Ticks every 0.2 s so the seconds change on time. RefreshTime stops the timer
                // once it expires.
                TimeCallBack.BeginForNormalCallBack(this, 0.2f, new TimeCallBack.DelegateNormalCallBack(this.RefreshTime), TimeCallBack.E_Style.E_Style_Repeat);
            }
        }

        private void RefreshTime(object iTarget)
        {
            // Both values are read again on every tick, so server changes to the layer or the
            // close time appear without restarting the timer.
            bool isTopLayer = this.m_iUiLogic.MoudlePlay.LogicCrossBattle.CrossBattleInfo.IsTopLayer;
            long portalCloseTime = this.m_iUiLogic.MoudlePlay.LogicCrossBattle.CrossBattleInfo.PortalCloseTime;
            int timest = (portalCloseTime > 0L) ? ((int) (portalCloseTime - CGameMaster.Instance.CurServerTimeMS)) : 0;
            if (timest > 0)
            {
                // On the top layer a fixed text replaces the countdown.
                if (isTopLayer)
                {
                    // On the top layer the text stays fixed, but the timer keeps ticking until the
                    // close time passes.
                    base.SetLabelText(this.m_LabelCountDown, CTools.GetTextByStrID(90173499));
                }
                else
                {
                    base.SetLabelText(this.m_LabelCountDown, CTools.GetTextByStrID(90173424, new object[] { CTools.Get00_00TimeFormat(timest) }));
                }
            }
            else
            {
                // Stops every timer this designer owns, which is only the portal timer here.
                TimeCallBack.StopAllSelf(this);
                string str = string.Empty;
                if ((this.LtBossList != null) && (this.LtBossList.Count > 0))
                {
                    // After closing, the text names the last boss in the list.
                    str = this.LtBossList[this.LtBossList.Count - 1].CurBossData.name;
                }
                // Chooses the closed-portal text by layer, and both texts take the boss name. With
                // no bosses the name is empty.
                base.SetLabelText(this.m_LabelCountDown, CTools.GetTextByStrID(isTopLayer ? 90173502 : 90173423, new object[] { str }));
            }
        }

        /// <summary>
        /// Called by the boss-list event and by InitTheDesigner. The id argument is not read. When
        /// m_uiTable is null, the whole method is skipped, including the health bar refresh.
        /// </summary>
        private void RefreshBossList(int nBossInfoId)
        {
            if (this.m_uiTable != null)
            {
                if ((this.m_TopBoss != null) && ((this.LtBossList != null) && (this.LtBossList.Count > 0)))
                {
                    // The pinned entry gets the last boss on every refresh, even when the row
                    // count has not changed.
                    this.m_TopBoss.SetData(this.LtBossList[this.LtBossList.Count - 1]);
                }
                if (this.LtBossList == null)
                {
                    // A null list clears all rows, but the pinned entry keeps its earlier data.
                    ToolsForUI.ClearPanelList<UiCrossBattleBossPathItemPanel>(ref this.m_ltPanels, base.UiLogic);
                }
                else
                {
                    // The last boss is shown by m_TopBoss, so the list gets Count - 1 rows.
                    int count = this.LtBossList.Count - 1;
                    // Rows are rebuilt only when the count changes. Otherwise existing rows are
                    // updated in place.
                    if ((this.m_ltPanels == null) || (this.m_ltPanels.Count != count))
                    {
                        ToolsForUI.ClearPanelList<UiCrossBattleBossPathItemPanel>(ref this.m_ltPanels, base.UiLogic);
                        if (count > 0)
                        {
                            // Creates count rows from this prefab under the table, calling
                            // OnSetUpItem with each row's index.
                            ToolsForUI.AddPanelList<UiCrossBattleBossPathItemPanel>(ref this.m_ltPanels, base.UiLogic, count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_ServiceBattleWindow/ServiceBattleBossListWindow_Model.prefab", this.m_uiTable.transform, new NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiCrossBattleBossPathItemPanel>(this.OnSetUpItem));
                            // New rows are laid out, then the scroll view returns to its start.
                            this.m_uiTable.Reposition();
                            if (this.m_uiScrollView != null)
                            {
                                this.m_uiScrollView.ResetPosition();
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < count; i++)
                        {
                            // Row i keeps showing LtBossList[i], so indexes stay aligned with the
                            // list.
                            this.m_ltPanels[i].SetData(this.LtBossList[i]);
                        }
                    }
                }
                // The health bar looks up its boss in LtBossList, so it is refreshed after the
                // list changes.
                this.RefreshBossBloodShow();
            }
        }

        public override void Release()
        {
            // Reset so that after reopening, the icon is loaded again.
            this.m_nCurBossIconId = 0;
            // Timers and rows are cleared while m_iUiLogic is still set, and InitTheEvent(false)
            // below needs it too.
            TimeCallBack.StopAllSelf(this);
            ToolsForUI.ClearPanelList<UiCrossBattleBossPathItemPanel>(ref this.m_ltPanels, base.UiLogic);
            // Cleared so the next open's SetBossListShowState(true) counts as a change and plays
            // the tween.
            this.m_bIsShow = false;
            this.InitTheEvent(false);
            if (this.m_TopBoss != null)
            {
                // The pinned panel was initialized by this designer in Init, so it is released
                // here as well.
                this.m_TopBoss.Release();
            }
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // The view is built only after the show finishes, not in Init.
            this.InitTheDesigner();
        }

        private void SetBossListShowState(bool state)
        {
            // Repeated calls with the same state do nothing, not even the scroll reset.
            if (this.m_bIsShow != state)
            {
                if (this.m_SpriteSwitch != null)
                {
                    // The arrow turns 180 degrees when the list is expanded.
                    Vector3 vector = state ? new Vector3(0f, 0f, 180f) : Vector3.zero;
                    this.m_SpriteSwitch.transform.localEulerAngles = vector;
                }
                if (this.m_TweenPlay != null)
                {
                    if (state)
                    {
                        this.m_TweenPlay.PlayForward();
                        if (this.m_TweenCountDown != null)
                        {
                            // The countdown block moves with the list, so the two tweens always
                            // play in the same direction.
                            this.m_TweenCountDown.PlayForward();
                        }
                    }
                    else
                    {
                        this.m_TweenPlay.PlayReverse();
                        if (this.m_TweenCountDown != null)
                        {
                            this.m_TweenCountDown.PlayReverse();
                        }
                    }
                    // The state is saved only when a tween exists, so without m_TweenPlay every
                    // click sets the arrow again.
                    this.m_bIsShow = state;
                }
                // Expanding returns the scroll view to its start, and collapsing leaves it where
                // it is.
                if (state && (this.m_uiScrollView != null))
                {
                    this.m_uiScrollView.ResetPosition();
                }
            }
        }

        public List<CHieronBossInfo> LtBossList
        {
            get
            {
                // Not cached. Each access follows the logic chain, so callers see the current
                // list, which may be null.
                return this.m_iUiLogic.MoudlePlay.LogicCrossBattle.CrossBattleInfo.LtMapBoss;
            }
        }
    }
}
