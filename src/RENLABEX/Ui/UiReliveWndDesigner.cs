/*
 * Builds and drives the revive panel shown after the player's character dies, offering nearby,
 * current-position, leader, back-to-city and mirror revives plus shortcut buttons that revive and
 * then open an upgrade screen. Init must run first because it caches the UiReliveLogic and wires
 * the click handlers; ShowFinished then calls SetUp, which reads the current world template and
 * the logic's counters to decide which buttons are visible, grayed or red and what costs to show.
 * Two repeating TimeCallBack timers share the panel: one keyed on the designer itself counts down
 * the nearby wait, the other keyed on DVTimer counts down the leader cooldown. Every click funnels
 * into Relive, which checks item and currency costs before asking the logic to send the revive
 * message, and Release stops both timers and unhooks the revive handlers.
 */
using System;
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteCommon;

namespace RENLABEX.Ui
{
    /// <summary>
    /// NGUI designer for the revive window; its serialized widgets may be left unassigned, so most
    /// accesses are null-guarded, but SetUp uses m_aLeaderReliveObj, m_aBackCityReliveBtn and
    /// m_labelKillerInfo directly and they must be wired in the prefab.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiReliveWndDesigner : NGUIDesignerBase
    {
        [SerializeField]
        private UILabel m_labelKillerInfo;
        [SerializeField]
        private UIButton m_aNearByReliveBtn;
        [SerializeField]
        private RenlabexUISprite m_aNearByReliveBtnSprite;
        [SerializeField]
        private UISprite m_aNearByReliveCostSprite;
        [SerializeField]
        private UILabel m_aNearByReliveCostLabel;
        [SerializeField]
        private UILabel m_aNearByReliveCDLabel;
        [SerializeField, Tooltip("复活没有倒计时文本")]
        private UILabel m_aNearByReliveTextLabel;
        [SerializeField]
        private UIButton m_aCurPosReliveBtn;
        [SerializeField]
        private RenlabexUISprite m_aCurPosReliveBtnSprite;
        [SerializeField]
        private UISprite m_aCurPosReliveCostSprite;
        [SerializeField]
        private UILabel m_aCurPosReliveCostLabel;

        [Header("原地复活新增"), SerializeField, Tooltip("自动复活的需要的钱")]
        private UILabel m_uiNeedCurPosReliveMoney;
        [SerializeField, Tooltip("自动复活的勾选")]
        private UIToggle m_uiAutoCostMoneyRelive;
        [SerializeField, Tooltip("花费钱复活的开关")]
        private GameObject m_uiAutoCostMoneyReliveSwitch;
        [SerializeField, Tooltip("钱币图标")]
        private RenlabexUISprite m_uiSpriteMoneyIcon;
        [SerializeField, Tooltip("自动复活的描述")]
        private UILabel m_uiAutoReliveDepict;

        [SerializeField]
        private GameObject m_aLeaderReliveObj;
        [SerializeField]
        private UIButton m_aLeaderReliveBtn;
        [SerializeField]
        private UISprite m_aLeaderReliveCostSprite;
        [SerializeField]
        private UILabel m_aLeaderReliveCostLabel;
        [SerializeField]
        private UIButton m_aBackCityReliveBtn;
        [SerializeField, Tooltip("跳转按钮Table")]
        private UITable m_aGoUITable;

        [SerializeField, Tooltip("等级升级")]
        private UIButton m_aUpLevelBtn;
        [SerializeField, Tooltip("技能升级")]
        private UIButton m_aUpSkillBtn;
        [SerializeField, Tooltip("强化装备")]
        private UIButton m_aStrengthenEquipmentBtn;
        [SerializeField, Tooltip("强化坐骑")]
        private UIButton m_aStrengthenHorseBtnBtn;
        [SerializeField, Tooltip("跳转底图")]
        private GameObject m_objGoUI;

        [Header("镜像中的原地复活"), SerializeField]
        private UIButton m_uiBtnMirrorCurPosRelive;

        //一些文字
        [Header("附近复活按键文字"), SerializeField]
        private UILabel m_uiNearByBtnLabel;
        [Header("剩余复活次数文字"), SerializeField]
        private UILabel m_uiLeftReliveLabel;

        /// <summary>
        /// Typed copy of the base UiLogic, cached in Init; every other method reads through it, so
        /// it must be set before ShowFinished or any click.
        /// </summary>
        private UiReliveLogic m_iUiLogic;

        /// <summary>
        /// Money amount for one current-position revive, computed in SetUp as the per-item money
        /// price times the configured item count.
        /// </summary>
        private int nCurPosReliveCostMoney;

        /// <summary>
        /// Remaining nearby wait, started as the world wait time minus how long the character has
        /// been dead, and reduced by 1000 on each one-second tick in NearByUpdate.
        /// </summary>
        private int m_nNearbyWaitLeftTime;

        /// <summary>
        /// Separate key object for the leader cooldown timer, so it can be stopped independently of
        /// the nearby countdown, which is keyed on this.
        /// </summary>
        private System.Object DVTimer = new System.Object();

        public UiReliveWndDesigner()
            : base()
        {
        }

        /// <summary>
        /// Runs once when the panel is created: after base.Init it caches the logic, adds click
        /// handlers with += (Release removes the revive ones with -=), and decides which jump
        /// buttons may appear.
        /// </summary>
        public override void Init()
        {
            base.Init();

            m_iUiLogic = (UiReliveLogic)this.UiLogic;

            if (null != m_aNearByReliveBtn)
            {
                UIEventListener.Get(m_aNearByReliveBtn.gameObject).onClick += ReliveNearBy;
            }

            if (null != m_aCurPosReliveBtn)
            {
                UIEventListener.Get(m_aCurPosReliveBtn.gameObject).onClick += ReliveCurPos;
            }

            if (null != m_aLeaderReliveBtn)
            {
                UIEventListener.Get(m_aLeaderReliveBtn.gameObject).onClick += ReliveLeader;
            }

            if (null != m_aBackCityReliveBtn)
            {
                UIEventListener.Get(m_aBackCityReliveBtn.gameObject).onClick += ReliveBackCity;
            }

            if (m_uiBtnMirrorCurPosRelive != null)
            {
                // The mirror button shares the current-position handler; Relive skips its cost
                // checks while the world is in mirroring, so in a mirror this click sends the
                // message directly.
                UIEventListener.Get(m_uiBtnMirrorCurPosRelive.gameObject).onClick += ReliveCurPos;
            }

            if (m_iUiLogic != null && m_iUiLogic.MoudlePlay != null)
            {
                if (m_aGoUITable != null)
                {
                    // The jump table shows only above role level 10 and outside union war, union
                    // instance and cross battle; for example a level 10 character never sees it.
                    bool bIsOpen = m_iUiLogic.MoudlePlay.RoleInfo.RoleLevel > 10 && !m_iUiLogic.MoudlePlay.LogicUnionWar.IsInUnionWar && !m_iUiLogic.MoudlePlay.LogicUnion.UnionInstance.IsInUnionInstance && !m_iUiLogic.MoudlePlay.LogicCrossBattle.IsInCrossBattle;
                    ToolsForUI.FastSetActive(m_aGoUITable, bIsOpen);
                    CTools.SetActive(m_objGoUI, bIsOpen);
                }

                bool bIsFuncOpen = false;
                if (null != m_aUpLevelBtn)
                {
                    // Each jump button is shown only if its target feature is open; equipment and
                    // horse buttons need both of their two features open.
                    bIsFuncOpen = m_iUiLogic.MoudlePlay.CheckUiOpenState(E_UIForType.Level, -1, -1);
                    ToolsForUI.FastSetActive(m_aUpLevelBtn, bIsFuncOpen);
                    UIEventListener.Get(m_aUpLevelBtn.gameObject).onClick += UpLevelBtn;
                }

                if (null != m_aUpSkillBtn)
                {
                    bIsFuncOpen = m_iUiLogic.MoudlePlay.CheckUiOpenState(E_UIForType.UI_Skill, -1, -1);
                    ToolsForUI.FastSetActive(m_aUpSkillBtn, bIsFuncOpen);
                    UIEventListener.Get(m_aUpSkillBtn.gameObject).onClick += UpSillBtn;
                }

                if (null != m_aStrengthenEquipmentBtn)
                {
                    bIsFuncOpen = m_iUiLogic.MoudlePlay.CheckUiOpenState(E_UIForType.PackUpTopUp, -1, -1) && m_iUiLogic.MoudlePlay.CheckUiOpenState(E_UIForType.StoneUpgrade, -1, -1);
                    ToolsForUI.FastSetActive(m_aStrengthenEquipmentBtn, bIsFuncOpen);
                    UIEventListener.Get(m_aStrengthenEquipmentBtn.gameObject).onClick += StrengthenEquipmentBtn;
                }

                if (null != m_aStrengthenHorseBtnBtn)
                {
                    bIsFuncOpen = m_iUiLogic.MoudlePlay.CheckUiOpenState(E_UIForType.HorsePromote, -1, -1) && m_iUiLogic.MoudlePlay.CheckUiOpenState(E_UIForType.HorseStrengthen, -1, -1);
                    ToolsForUI.FastSetActive(m_aStrengthenHorseBtnBtn, bIsFuncOpen);
                    UIEventListener.Get(m_aStrengthenHorseBtnBtn.gameObject).onClick += StrengthenHorseBtn;
                }
            }
        }

        /// <summary>
        /// After the show animation, SetUp fills the panel and the table is repositioned so that
        /// buttons hidden in Init or SetUp leave no gaps.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            if (m_iUiLogic != null)
            {
                this.SetUp();
            }
            if (this.m_aGoUITable != null)
            {
                this.m_aGoUITable.Reposition();
            }
        }

        /// <summary>
        /// Tick of the leader cooldown timer: once the cooldown time is at or before the server
        /// time the timer stops and the label clears, otherwise the label shows the remaining
        /// seconds, e.g. cooldown 130 with server time 100 gives a 30-second text.
        /// </summary>
        private void RefreshDragonVeinCd(System.Object iTarget)
        {
            if (this.m_iUiLogic.DragonLeaderCd <= (int)this.m_iUiLogic.MoudlePlay.Master.CurServerTime)
            {
                TimeCallBack.StopAllSelf(DVTimer);
                if (this.m_aLeaderReliveCostLabel != null)
                {
                    this.m_aLeaderReliveCostLabel.text = string.Empty;
                }
            }
            else
            {
                if (null != this.m_aLeaderReliveCostLabel)
                {
                    this.m_aLeaderReliveCostLabel.text = CTools.GetTextByStrID(90098475, CTools.Get00_00TimeFormatBySeconds(this.m_iUiLogic.DragonLeaderCd - (int)this.m_iUiLogic.MoudlePlay.Master.CurServerTime));
                }
            }
        }

        /// <summary>
        /// Configures every revive option from the current world template; it logs and returns
        /// early if the template is missing, leaving the widgets as they were.
        /// </summary>
        private void SetUp()
        {
            WorldData world = this.m_iUiLogic.MoudlePlay.World.DatWorldTemplate;
            if (world == null)
            {
                BLog.E("world template is null!!!");
                return;
            }

            if (this.m_aLeaderReliveCostLabel != null)
            {
                this.m_aLeaderReliveCostLabel.text = string.Empty;
            }

            bool isInMirroring = m_iUiLogic.MoudlePlay.World.IsInMirroring();
            // Leader revive replaces back-to-city only in world_type 4, once the dragon vein stage
            // has reached DragonStart, when the player is not the president and not in a mirror.
            if (this.m_iUiLogic.MoudlePlay.World.DatWorldTemplate.world_type == 4 && this.m_iUiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo.Stage >= E_DragonVeinBattleStage.DragonStart && !this.m_iUiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo.IsSelfPresident && !isInMirroring)
            {
                this.m_aLeaderReliveObj.SetActive(true);
                this.m_aBackCityReliveBtn.gameObject.SetActive(false);

                if (this.m_aLeaderReliveCostSprite != null)
                {
                    CommonDesigner.SetObjectVisable(this.m_aLeaderReliveCostSprite.gameObject, false);
                }

                // Any running leader timer is stopped before a new one starts, so repeated SetUp
                // calls never stack ticks; the timer starts only while the cooldown has not yet
                // passed.
                TimeCallBack.StopAllSelf(DVTimer);
                if (m_iUiLogic.DragonLeaderCd >= (int)m_iUiLogic.MoudlePlay.Master.CurServerTime)
                {
                    TimeCallBack.BeginForNormalCallBack(DVTimer, 1, RefreshDragonVeinCd, TimeCallBack.E_Style.E_Style_Repeat);
                }
            }
            else
            {
                this.m_aLeaderReliveObj.SetActive(false);
                // Back-to-city needs the world entry for the current world id with
                // nCanCityBackRelive equal to 1, and is hidden during union invade or mirroring.
                if (AData<WorldData>.Dict.ContainsKey(m_iUiLogic.MoudlePlay.CurWorldId) && AData<WorldData>.Dict[m_iUiLogic.MoudlePlay.CurWorldId].nCanCityBackRelive == 1)
                {
                    //远征中不能回城复活
                    if (m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.IsInUnionInvade)
                    {
                        if (m_aBackCityReliveBtn != null)
                        {
                            CTools.SetActive(m_aBackCityReliveBtn.gameObject, false);
                        }
                    }
                    else
                    {
                        this.m_aBackCityReliveBtn.gameObject.SetActive(!isInMirroring);
                    }
                }
                else
                {
                    this.m_aBackCityReliveBtn.gameObject.SetActive(false);
                }
            }

            if (m_uiAutoCostMoneyRelive != null)
            {
                m_uiAutoCostMoneyRelive.Set(m_iUiLogic.bAutoCostMoney);
                // Assigned with = rather than +=, so each SetUp call replaces the toggle's handler
                // instead of adding another one.
                UIEventListener.Get(m_uiAutoCostMoneyRelive.gameObject).onClick = OnClickAutoCostMoneyRelive;
            }

            // Current-position revive needs a non-empty cost list and no mirroring.
            bool bCanCurPosRelive = world.arrCurPosReliveCost != null && world.arrCurPosReliveCost.Count > 0 && !isInMirroring;
            // Picks the cost entry for the next revive: a single entry is always reused, otherwise
            // the entry at the revive count is used, or -1 once all entries are used; e.g. 3
            // entries with 1 revive done gives index 1, with 3 done gives -1.
            int nIndex = (world.arrCurPosReliveCost == null || world.arrCurPosReliveCost.Count == 1)? 0 : m_iUiLogic.CurPosRelivedCount < world.arrCurPosReliveCost.Count? m_iUiLogic.CurPosRelivedCount : -1;
            // The auto-pay switch appears only when the first cost item is a Gold currency and the
            // picked index is valid; bCanCurPosRelive is checked first, so a null cost list never
            // reaches the [0] access.
            bool bCanAutoCostMoneyRelive = bCanCurPosRelive && CTools.GetCurrencyType(world.arrCurPosReliveCost[0].itemId) == E_CoinType.Gold && world.arrCurPosReliveCost.Count > nIndex && !(nIndex < 0);
            CommonDesigner.SetObjectVisable(m_uiAutoCostMoneyReliveSwitch, bCanAutoCostMoneyRelive);
            CommonDesigner.SetObjectVisable(m_aCurPosReliveBtn, bCanCurPosRelive);
            if (bCanCurPosRelive)
            {
                ReliveItemCost model = null;
                if (nIndex >= 0 && world.arrCurPosReliveCost.Count > nIndex)
                {
                    model = world.arrCurPosReliveCost[nIndex];
                }

                if (model != null && AData<ItemBaseData>.Dict.ContainsKey(model.itemId))
                {
                    CommonDesigner.SetObjectVisable(m_aCurPosReliveCostLabel, true);
                    CommonDesigner.SetObjectVisable(m_aCurPosReliveCostSprite, true);
                    if (bCanAutoCostMoneyRelive)
                    {
                        E_CoinType _eType = E_CoinType.Gold;
                        int _iGold = 0;
                        // The logic returns a per-item price and may change _eType; the shown
                        // amount is that price times the item count, used as is for Jade and
                        // otherwise passed to GetAutoReviveNeedMoney, which sets the final amount
                        // and type.
                        this.nCurPosReliveCostMoney = m_iUiLogic.GetAutoCostMoneyNum(model.itemId, ref _eType) * model.itemCount;
                        if (_eType == E_CoinType.Jade)
                        {
                            _iGold = this.nCurPosReliveCostMoney;
                        }
                        else
                        {
                            m_iUiLogic.GetAutoReviveNeedMoney(this.nCurPosReliveCostMoney, ref _eType, ref _iGold);
                        }

                        if (m_uiNeedCurPosReliveMoney != null)
                        {
                            m_uiNeedCurPosReliveMoney.text = _iGold.ToString();
                        }

                        int currencyId = CTools.GetCurrencyId(_eType);
                        ItemBaseData _itemBaseData = null;
                        if (AData<ItemBaseData>.Dict.TryGetValue(currencyId, out _itemBaseData) && _itemBaseData != null)
                        {
                            if (this.m_uiSpriteMoneyIcon != null)
                            {
                                SetIcon(m_uiSpriteMoneyIcon, _itemBaseData.icon, null, false);
                            }
                        }

                        if (this.m_uiAutoReliveDepict != null)
                        {
                            // The description text depends on whether the resolved coin type
                            // matches the logic's preferred auto-cost coin type.
                            this.m_uiAutoReliveDepict.text = CTools.GetTextByStrID(m_iUiLogic.EAutoCostCoinType == _eType ? 90094121 : 90094122);
                        }
                    }

                    ItemBaseData dataModel = AData<ItemBaseData>.Dict[model.itemId];
                    if (dataModel != null)
                    {
                        SetIcon(m_aCurPosReliveCostSprite, dataModel.icon, null, false);
                        SetLabelText(m_aCurPosReliveCostLabel, "*" + model.itemCount);
                    }
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_aCurPosReliveCostLabel, false);
                    CommonDesigner.SetObjectVisable(m_aCurPosReliveCostSprite, false);
                }

                // Refreshes gray and color for the picked model; a null model, as when the index
                // is -1, leaves the button grayed with a red label.
                UpdateCurPosRelive(false, model);                
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_aCurPosReliveCostLabel, false);
                CommonDesigner.SetObjectVisable(m_aCurPosReliveCostSprite, false);
            }            
           
            // Manual nearby revive is offered only when the world allows it and the player is not
            // in a mirror; only the first cost entry is considered.
            if (world.nCanManualNearbyRelive == 1 && !isInMirroring)
            {
                if (null != m_aNearByReliveBtn)
                {
                    this.m_aNearByReliveBtn.gameObject.SetActive(true);
                }

                if (world.arrNearByReliveCost != null && world.arrNearByReliveCost.Count > 0) // 检查是否有消耗的道具
                {
                    if (null != this.m_aNearByReliveCostLabel)
                    {
                        this.m_aNearByReliveCostLabel.gameObject.SetActive(true);
                    }

                    if (null != this.m_aNearByReliveCostSprite)
                    {
                        this.m_aNearByReliveCostSprite.gameObject.SetActive(true);
                    }

                    ReliveItemCost model = world.arrNearByReliveCost[0];
                    if (model != null && AData<ItemBaseData>.Dict.ContainsKey(model.itemId))
                    {
                        ItemBaseData dataModel = AData<ItemBaseData>.Dict[model.itemId];
                        if (dataModel != null)
                        {
                            if (null != this.m_aNearByReliveCostSprite)
                            {
                                SetIcon(m_aNearByReliveCostSprite, dataModel.icon, null, false);
                            }

                            if (null != this.m_aNearByReliveCostLabel && AData<TxtData>.Dict.ContainsKey(90091060))
                            {
                                this.m_aNearByReliveCostLabel.text = String.Format(AData<TxtData>.Dict[90091060].Txt, model.itemCount, dataModel.name);
                            }

                            // Not holding enough of the item, bound ones included, grays the
                            // button and turns the cost text red; otherwise both are reset, since
                            // the panel can be set up again.
                            if (m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(model.itemId, true) < model.itemCount)
                            {
                                if (null != this.m_aNearByReliveBtnSprite)
                                {
                                    this.m_aNearByReliveBtnSprite.gray = true;
                                }

                                if (null != this.m_aNearByReliveCostLabel)
                                {
                                    this.m_aNearByReliveCostLabel.color = Color.red;
                                }
                            }
                            else
                            {
                                if (null != this.m_aNearByReliveBtnSprite)
                                {
                                    this.m_aNearByReliveBtnSprite.gray = false;
                                }

                                if (null != this.m_aNearByReliveCostLabel)
                                {
                                    this.m_aNearByReliveCostLabel.color = Color.white;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (null != this.m_aNearByReliveCostLabel)
                    {
                        this.m_aNearByReliveCostLabel.gameObject.SetActive(false);
                    }

                    if (null != this.m_aNearByReliveCostSprite)
                    {
                        this.m_aNearByReliveCostSprite.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                // Without manual nearby revive the button still stays visible but grayed, unless
                // in a mirror or in RaidersLostArk.
                bool bIsInRaidersLostArk = CGameMaster.Instance.MoudlePlay.LogicRaidersLostArk.IsInRaidersLostArk();

                if (null != this.m_aNearByReliveCostLabel)
                {
                    this.m_aNearByReliveCostLabel.gameObject.SetActive(false);
                }

                if (null != this.m_aNearByReliveCostSprite)
                {
                    this.m_aNearByReliveCostSprite.gameObject.SetActive(false);
                }

                if (null != this.m_aNearByReliveBtn)
                {
                    this.m_aNearByReliveBtn.gameObject.SetActive(!isInMirroring && !bIsInRaidersLostArk);
                }

                if (null != this.m_aNearByReliveBtnSprite)
                {
                    this.m_aNearByReliveBtnSprite.gray = true;
                }
            }

            if (null != this.m_aNearByReliveCDLabel)
            {
                if (this.m_aNearByReliveTextLabel != null)
                {
                    CommonDesigner.SetObjectVisable(this.m_aNearByReliveTextLabel.gameObject, false);
                }

                CommonDesigner.SetObjectVisable(this.m_aNearByReliveCDLabel.gameObject, true);

                // Wait times of 0 and -1 both mean no countdown, and the fixed text label is shown
                // instead of the CD label.
                if (world.nNearByReliveWaitTime != 0 && world.nNearByReliveWaitTime != -1)
                {
                    CommonDesigner.SetObjectVisable(this.m_aNearByReliveCDLabel.gameObject, true);
                    // If the character has already been dead longer than the wait, no timer starts
                    // and Relive is called at once with the nearby type, which still checks the
                    // item cost.
                    m_nNearbyWaitLeftTime = world.nNearByReliveWaitTime - m_iUiLogic.DieContinueTime;
                    if (m_nNearbyWaitLeftTime > 0)
                    {
                        if (null != m_aNearByReliveCDLabel)
                        {
                            CommonDesigner.SetObjectVisable(this.m_aNearByReliveCDLabel.gameObject, true);
                            int txtNum;
                            // The countdown text id depends on cross battle first, then instance;
                            // NearByUpdate repeats the same choice on each tick.
                            if(m_iUiLogic.MoudlePlay.LogicCrossBattle.IsInCrossBattle) txtNum = 90173378;
                            else if(m_iUiLogic.MoudlePlay.InstanceLogic.IsInInstance) txtNum = 90175261;
                            else txtNum = 90090013;
                            SetLabelText(this.m_aNearByReliveCDLabel, CTools.GetTextByStrID(txtNum, CTools.Get00TimeFormat(m_nNearbyWaitLeftTime)));
                            // Stopping the timers keyed on this before starting a new one keeps
                            // SetUp idempotent, with only one nearby countdown running.
                            TimeCallBack.StopAllSelf(this);
                            TimeCallBack.BeginForNormalCallBack(this, 1f, NearByUpdate, TimeCallBack.E_Style.E_Style_Repeat);
                        }
                    }
                    else
                    {
                        Relive(T_ReliveType.RELIVE_TYPE_NEARBY);
                    }
                }
                else
                {
                    CommonDesigner.SetObjectVisable(this.m_aNearByReliveCDLabel.gameObject, false);

                    if (this.m_aNearByReliveTextLabel != null)
                    {
                        CommonDesigner.SetObjectVisable(this.m_aNearByReliveTextLabel.gameObject, true);
                        this.m_aNearByReliveTextLabel.text = CTools.GetTextByStrID(90091091);
                    }
                }
            }

            SetLabelText(m_uiNearByBtnLabel, CTools.GetTextByStrID(m_iUiLogic.MoudlePlay.LogicCrossBattle.IsInCrossBattle ? 90173376 : 90173377));
            if (m_uiBtnMirrorCurPosRelive != null)
                CommonDesigner.SetObjectVisable(m_uiBtnMirrorCurPosRelive.gameObject, isInMirroring);

            // Cleared first so the label is empty if the text entry is missing, then filled with
            // the killer name through the format text.
            m_labelKillerInfo.text = string.Empty;

            TxtData txtData = null;
            AData<TxtData>.Dict.TryGetValue(90090014, out txtData);
            if (txtData != null)
            {
                m_labelKillerInfo.text = string.Format(txtData.Txt, ((UiReliveLogic)this.UiLogic).KillerName);
            }

            if (m_uiLeftReliveLabel != null)
            {
                // The remaining-revive count is shown only when the world has more than one
                // current-position cost entry.
                bool isShowLeft = world.arrCurPosReliveCost != null && world.arrCurPosReliveCost.Count > 1;
                CommonDesigner.SetObjectVisable(m_uiLeftReliveLabel, isShowLeft);
                if (isShowLeft)
                {
                    int leftTime = world.arrCurPosReliveCost.Count - m_iUiLogic.CurPosRelivedCount;
                    // Clamp with min 0 and max leftTime only lifts negatives to zero, e.g. 3
                    // entries with 5 revives done gives -2 and then 0.
                    leftTime = Mathf.Clamp(leftTime, 0, leftTime);
                    m_uiLeftReliveLabel.text = CTools.GetTextByStrID(90173142, leftTime);
                }
            }
        }

        /// <summary>
        /// 刷新原地复活按钮的状态
        /// </summary>
        /// <param name="bIsClickAuto"></param>
        /// <param name="aModel"></param>
        public void UpdateCurPosRelive(bool bIsClickAuto, ReliveItemCost aModel = null)
        {
            // Needs both the button sprite and the cost label; without either, nothing is updated.
            if (m_aCurPosReliveBtnSprite == null || m_aCurPosReliveCostLabel == null)
                return;

            ReliveItemCost model = aModel;
            // When called from the auto-pay toggle without a model, the first cost entry of the
            // world template is used.
            if (bIsClickAuto && model == null)
            {
                model = this.m_iUiLogic.MoudlePlay.World.DatWorldTemplate.arrCurPosReliveCost[0];
            }

            // Starts grayed and red; enough items clears both, while too few items with auto-pay
            // on only ungrays the button, so the cost stays red to show money will be spent.
            bool isGray = true;
            Color color = Color.red;
            if (model != null && AData<ItemBaseData>.Dict.ContainsKey(model.itemId))
            {
                if (m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(model.itemId, true) >= model.itemCount)
                {
                    isGray = false;
                    color = Color.white;
                }
                else
                {
                    if (m_iUiLogic.bAutoCostMoney)
                    {
                        isGray = false;
                    }
                }
            }
            
            if (null != m_aCurPosReliveBtnSprite)
            {
                m_aCurPosReliveBtnSprite.gray = isGray;
            }
            
            if (null != m_aCurPosReliveCostLabel)
            {
                m_aCurPosReliveCostLabel.color = color;
            }
        }

        /// <summary>
        /// Flips the auto-pay setting in the logic and then refreshes the current-position button
        /// for the new setting.
        /// </summary>
        private void OnClickAutoCostMoneyRelive(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.SetAutoCurPosReliveCostMoney(!m_iUiLogic.bAutoCostMoney);
            }

            UpdateCurPosRelive(true);
        }

        /// <summary>
        /// Each one-second tick subtracts 1000; once less than 1000 remains, it sends
        /// RELIVE_TYPE_BACKHERE straight to the logic without the checks in Relive and stops the
        /// countdown, otherwise it redraws the remaining time.
        /// </summary>
        private void NearByUpdate(object obj)
        {
            m_nNearbyWaitLeftTime -= 1000;

            if (m_nNearbyWaitLeftTime < 1000)
            {
                m_iUiLogic.SendReliveMsg(T_ReliveType.RELIVE_TYPE_BACKHERE);
                TimeCallBack.StopAllSelf(this);
            }
            else
            {
                if(m_iUiLogic.MoudlePlay.LogicCrossBattle.IsInCrossBattle) SetLabelText(this.m_aNearByReliveCDLabel, CTools.GetTextByStrID(90173378, CTools.Get00TimeFormat(m_nNearbyWaitLeftTime)));
                else if(m_iUiLogic.MoudlePlay.InstanceLogic.IsInInstance) SetLabelText(this.m_aNearByReliveCDLabel, CTools.GetTextByStrID(90175261, CTools.Get00TimeFormat(m_nNearbyWaitLeftTime)));
                else SetLabelText(this.m_aNearByReliveCDLabel, CTools.GetTextByStrID(90090013, CTools.Get00TimeFormat(m_nNearbyWaitLeftTime)));
            }
        }

        /// <summary>
        /// Stops both timers first so no tick runs on a released panel, then removes the four
        /// revive handlers added in Init before the base release.
        /// </summary>
        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.StopAllSelf(DVTimer);

            if (null != m_aNearByReliveBtn)
            {
                UIEventListener.Get(m_aNearByReliveBtn.gameObject).onClick -= ReliveNearBy;
            }

            if (null != m_aCurPosReliveBtn)
            {
                UIEventListener.Get(m_aCurPosReliveBtn.gameObject).onClick -= ReliveCurPos;
            }

            if (null != m_aLeaderReliveBtn)
            {
                UIEventListener.Get(m_aLeaderReliveBtn.gameObject).onClick -= ReliveLeader;
            }

            if (null != m_aBackCityReliveBtn)
            {
                UIEventListener.Get(m_aBackCityReliveBtn.gameObject).onClick -= ReliveBackCity;
            }

            base.Release();
        }

        /// <summary>
        /// Checks the cost for the chosen revive type and shows a notice instead of sending when it
        /// cannot be paid; leader, back-to-city and here types are sent without checks here.
        /// </summary>
        private void Relive(T_ReliveType eType)
        {
            WorldData world = this.m_iUiLogic.MoudlePlay.World.DatWorldTemplate;
            if (world == null)
            {
                BLog.E("world template is null!!!");
                return;
            }

            if (eType == T_ReliveType.RELIVE_TYPE_NEARBY)
            {
                // Nearby revive is blocked with a notice when the bag holds fewer of the first
                // cost item than required; with no cost list it is sent as is.
                if (world.arrNearByReliveCost != null && world.arrNearByReliveCost.Count > 0)//检查是否有消耗的道具
                {
                    ReliveItemCost model = world.arrNearByReliveCost[0];
                    if (m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(model.itemId, true) < model.itemCount)
                    {
                        m_iUiLogic.MoudlePlay.ShowNotice(90091063, (int)UiMainNoticeLogic.ENoticeType.Normal);
                        return;
                    }
                }
            }
            else if (eType == T_ReliveType.RELIVE_TYPE_CURPOS && world.arrCurPosReliveCost != null && world.arrCurPosReliveCost.Count > 0 && !m_iUiLogic.MoudlePlay.World.IsInMirroring()) 
            {
                // Same index rule as in SetUp, so the item checked here matches the one displayed;
                // an index of -1 leaves model null and shows the no-more-revives notice.
                int nIndex = (world.arrCurPosReliveCost.Count == 1) ? 0 : m_iUiLogic.CurPosRelivedCount < world.arrCurPosReliveCost.Count ? m_iUiLogic.CurPosRelivedCount : -1;
                ReliveItemCost model = null;
                if (nIndex >= 0 && world.arrCurPosReliveCost.Count > nIndex)
                {
                    model = world.arrCurPosReliveCost[nIndex];
                }

                if (model == null)
                {
                    m_iUiLogic.MoudlePlay.ShowNotice(90173338, (int)UiMainNoticeLogic.ENoticeType.Normal);
                    return;
                }

                if (m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(model.itemId, true) < model.itemCount)
                    {
                        // With too few items, a non-Gold first cost blocks the revive, and a Gold
                        // cost still needs auto-pay turned on; only then is the message sent to be
                        // paid with money.
                        bool bIsEnough = CTools.GetCurrencyType(world.arrCurPosReliveCost[0].itemId) != E_CoinType.Gold;
                        if (bIsEnough)
                        {
                            m_iUiLogic.MoudlePlay.ShowNotice(90173255, (int)UiMainNoticeLogic.ENoticeType.Normal);
                            return;
                        }

                        if (!m_iUiLogic.bAutoCostMoney)
                        {
                            m_iUiLogic.MoudlePlay.ShowNotice(90091063, (int)UiMainNoticeLogic.ENoticeType.Normal);
                            return;
                        }
                    }
            }

            m_iUiLogic.SendReliveMsg(eType);
        }

        /// <summary>
        /// In world 32000021 once the dragon vein stage has reached DragonStart, the nearby action
        /// sends RELIVE_TYPE_HERE instead of RELIVE_TYPE_NEARBY.
        /// </summary>
        private void ReliveNear()
        {
            if (m_iUiLogic.MoudlePlay.CurWorldId == 32000021 && this.m_iUiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo.Stage >= E_DragonVeinBattleStage.DragonStart)
            {
                Relive(T_ReliveType.RELIVE_TYPE_HERE);
            }
            else
            {
                Relive(T_ReliveType.RELIVE_TYPE_NEARBY);
            }
        }

        private void ReliveNearBy(GameObject go)
        {
            ReliveNear();
        }

        private void ReliveCurPos(GameObject go)
        {
            Relive(T_ReliveType.RELIVE_TYPE_CURPOS);
        }

        /// <summary>
        /// Blocked with a notice while the leader cooldown is at or after the server time, matching
        /// the condition that starts the cooldown timer in SetUp.
        /// </summary>
        private void ReliveLeader(GameObject go)
        {
            if (m_iUiLogic.DragonLeaderCd >= (int)m_iUiLogic.MoudlePlay.Master.CurServerTime)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098476), (int)UiMainNoticeLogic.ENoticeType.Normal, true, false);
                return;
            }

            Relive(T_ReliveType.RELIVE_TYPE_LEADER);
        }

        private void ReliveBackCity(GameObject go)
        {
            Relive(T_ReliveType.RELIVE_TYPE_BACKCITY);
        }

        /// <summary>
        /// Each jump button revives first and then opens its screen; the screen opens even if
        /// Relive returned early with a notice.
        /// </summary>
        private void UpLevelBtn(GameObject go)
        {
            //复活
            ReliveNear();
            //跳转到升级界面
            m_iUiLogic.OpenUpLevel();
        }

        /// <summary>
        /// Revives through ReliveNear and then opens the skill screen, in the same order as the
        /// other jump buttons.
        /// </summary>
        private void UpSillBtn(GameObject go)
        {
            //复活
            ReliveNear();
            //跳转到技能界面
            m_iUiLogic.OpenUpSkill();
        }

        /// <summary>
        /// Revives through ReliveNear and then opens the equipment strengthening screen.
        /// </summary>
        private void StrengthenEquipmentBtn(GameObject go)
        {
            //复活
            ReliveNear();
            //跳转到强化装备界面
            m_iUiLogic.OpenStrengthenEquipment();
        }

        /// <summary>
        /// Revives through ReliveNear and then opens the horse strengthening screen.
        /// </summary>
        private void StrengthenHorseBtn(GameObject go)
        {
            //复活
            ReliveNear();
            //跳转到坐骑强化界面
            m_iUiLogic.OpenStrengthenHorse();
        }
    }
}
