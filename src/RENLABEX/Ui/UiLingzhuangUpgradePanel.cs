/*
 * Renders an equipment upgrade screen from an UpgradeLingzhuangModel: icon, quality frame, tag,
 * star row, property rows, material cost, currency cost and an optional soul ("Hun") section. Init
 * wires the upgrade and icon clicks, hides both effects and starts loading an effect whose
 * instance is hidden as soon as it arrives. Setup redraws everything and runs after the model is
 * set up and again on every update. OnCustomNotify handles the model's upgrade-success, tag-effect
 * and coin-refresh messages. The upgrade click only dispatches a message to the model.
 * AfterModelUnsetup releases the pooled child panels, unloads the effect and cancels pending
 * timers.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    public class UiLingzhuangUpgradePanel : UiDataModelBasePanel<UiLingzhuangStrengthenLogic.UpgradeLingzhuangModel>
    {
        // 装备icon
        [SerializeField]
        [Header("装备icon")]
        UISprite m_spriteIcon;
        // 装备品质框
        [SerializeField]
        [Header("装备品质框")]
        private UISprite m_spriteQuality;
        // 装备灵鬼装标识
        [SerializeField]
        [Header("装备灵鬼装标识")]
        UISprite m_spriteLevelTag;
        // 装备Tag
        [SerializeField]
        [Header("装备Tag")]
        RenlabexUISprite m_sprTagIcon;
        // 装备星星
        [SerializeField]
        [Header("装备星星")]
        GameObject[] m_arrSubLevel;
        // 装备星星上的特效
        [SerializeField]
        [Header("装备星星上的特效")]
        UiEffectLoadPanel[] m_arrEffectStar;
        // 当前等级和下一级的属性
        [SerializeField]
        [Header("当前等级和下一级的属性")]
        UITable m_tableProps;
        // 升级消耗的材料
        [SerializeField]
        [Header("升级消耗的材料")]
        UITable m_tableMaterials;
        // 升级消耗的货币Icon
        [SerializeField]
        [Header("升级消耗的货币Icon")]
        UISprite m_spriteCurrency;
        // 升级消耗的货币数量
        [SerializeField]
        [Header("升级消耗的货币数量")]
        UILabel m_labelCurrency;
        // 魂属性根节点
        [SerializeField]
        [Header("魂属性根节点")]
        GameObject m_objHunRoot;
        // 魂等级
        [SerializeField]
        [Header("魂等级")]
        UILabel m_labelHunLv;
        // 魂属性
        [SerializeField]
        [Header("魂属性")]
        UILabel m_labelHunProp;
        // 升级按钮组
        [SerializeField]
        [Header("升级按钮组")]
        GameObject m_objUpRoot;
        // 满级组
        [SerializeField]
        [Header("满级组")]
        GameObject m_objFullLevelRoot;
        // 升级按钮
        [SerializeField]
        [Header("升级按钮")]
        GameObject m_objClickUpgrade;
        // 升级按钮文本
        [SerializeField]
        [Header("升级按钮文本")]
        UILabel m_labelBtn;
        // 升级上的特效
        [SerializeField]
        [Header("升级上的特效")]
        private UiEffectLoadPanel m_UpgradeEffect;
        //鬼灵特效
        [SerializeField]
        [Header("鬼灵特效")]
        private UiEffectLoadPanel m_effectGuiLing;

        /// <summary>
        /// Property rows used when Hun is not open, each showing a current and a next value; Setup
        /// clears it whenever the Hun layout is used, so only one of the two lists is filled at a
        /// time.
        /// </summary>
        List<UiLingzhuangPropPanel> _props;
        /// <summary>
        /// Property rows used when Hun is open, each showing a single value; cleared whenever the
        /// non-Hun layout is used.
        /// </summary>
        List<UiPropPanel> _propsMax;
        /// <summary>
        /// One item panel per entry of Model.Materials, reused by UpgradeSuccess to play each
        /// slot's effect.
        /// </summary>
        List<UiEffectItemPanel> _materials;

        /// <summary>
        /// Handle to the effect loaded in Init; OnLoaded hides its instance, and AfterModelUnsetup
        /// shows it again before unloading it.
        /// </summary>
        EffectLoader _loader = null;

		/// <summary>
		/// UiLogic cast to the strengthen logic; read only for EquipItemInfo when the icon is
		/// clicked.
		/// </summary>
		UiLingzhuangStrengthenLogic m_iLogic;
        /// <summary>
        /// Created on the first icon click and reused for later clicks.
        /// </summary>
        UiItemTipsLogic m_aItemTipsLogic;

        public UiLingzhuangUpgradePanel()
        {
        }

        public override void Init()
        {
            base.Init();
            // The as cast leaves the field null when UiLogic is of a different type.
            m_iLogic = UiLogic as UiLingzhuangStrengthenLogic;
            ToolsForUI.AddClickEvent(m_objClickUpgrade, OnClickUpgrade);
            ToolsForUI.AddClickEvent(m_spriteIcon, OnClickShowTips);

            #region
            // Both effects start hidden and are shown only by the UpgradeSuccess and GuiLingEffect
            // notifications.
            if (m_effectGuiLing)
            {
                m_effectGuiLing.SetActive(false);
            }
            if (m_UpgradeEffect)
            {
                m_UpgradeEffect.SetActive(false);
            }
            #endregion

            // The effect is parented under this panel's transform, and OnLoaded receives its
            // instance once loading finishes.
            _loader = EffectLoader.LoadEffect(AData<SourceData>.Dict[91101587], transform, OnLoaded);
        }

        void OnLoaded(Transform trs, object[] prs)
        {
            trs.gameObject.SetActive(false);
        }

        void OnClickUpgrade(GameObject go)
        {
            // The panel does not upgrade anything itself; the model handles the message and
            // reports back through OnCustomNotify.
            Model.Dispatch((int)UiLingzhuangStrengthenLogic.UpgradeLingzhuangModel.MSG_CODE.Upgrade);
        }

        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();
            // Called after the base setup so that Model is available to Setup.
            Setup();
        }

        protected override void AfterModelUnsetup()
        {
            // Releases the pooled child panels through UiLogic before the base unsetup runs.
            ToolsForUI.ClearPanelList(ref _props, UiLogic);
            ToolsForUI.ClearPanelList(ref _propsMax, UiLogic);
            ToolsForUI.ClearPanelList(ref _materials, UiLogic);

            if (_loader != null)
            {
                if (_loader.Model != null)
                {
                    // The loaded instance is made active again before Unload is called.
                    _loader.Model.gameObject.SetActive(true);
                }

                _loader.Unload();
            }
            // Cancels the pending 1.3 second tag re-show so it cannot fire after the model is
            // gone.
            TimeCallBack.StopAllSelf(this);

            base.AfterModelUnsetup();
        }

        protected override void OnUpdate(params object[] pars)
        {
            base.OnUpdate(pars);
            // Every model update triggers a full redraw rather than a partial refresh.
            Setup();
        }
        private void SetupCoin()
        {
            if (null != m_labelCurrency && Model.Currency != null)
            {
                int nOwn = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(Model.Currency.nItemDataID);
                // The owned count is compared with the required amount, and equality counts as
                // enough: owning 50 against a cost of 50 takes the first color markup, while
                // owning 49 takes the second.
                if (nOwn >= Model.Currency.nNumber)
                {
                    m_labelCurrency.text = string.Format("[4ace69]{0}[-]", Model.Currency.nNumber);
                }
                else
                {
                    m_labelCurrency.text = string.Format("[fe4366]{0}[-]", Model.Currency.nNumber);
                }
            }
        }

        protected override void OnCustomNotify(int notifyId, params object[] pars)
        {
            base.OnCustomNotify(notifyId, pars);
            if (notifyId == (int)UiLingzhuangStrengthenLogic.UpgradeLingzhuangModel.MSG_CODE.UpgradeSuccess)
            {
                // On a successful upgrade, the effect on each material slot is played, followed by
                // the upgrade effect.
                if (_materials != null)
                {
                    for (int i = 0; i < _materials.Count; i++)
                    {

                        if (_materials[i] != null)
                        {
                            _materials[i].SetEffectActive(true);
                        }
                    }
                }
                if (m_UpgradeEffect)
                {
                    m_UpgradeEffect.SetActive(true);
                }

                if (m_arrSubLevel != null)
                {
                    SetupCoin();
                }
            }
            else if (notifyId == (int)UiLingzhuangStrengthenLogic.UpgradeLingzhuangModel.MSG_CODE.GuiLingEffect)
            {
                // Runs only when Assert reports true for a single-element pars; the unboxing cast
                // throws InvalidCastException if that element is not a boxed int.
                if (CTools.Assert(pars != null && pars.Length == 1, "Pars error!!!"))
                {
                    int nUpSubLv = (int)pars[0];
                    // A value of 1 or 2 picks between two effect ids; any other value plays no
                    // effect but still hides the tag and schedules its return.
                    if (nUpSubLv == 1)
                    {
                        m_effectGuiLing.SetEffectIdAndParent(91101592, m_effectGuiLing.gameObject);
                        m_effectGuiLing.SetActive(true);
                    }
                    else if (nUpSubLv == 2)
                    {
                        m_effectGuiLing.SetEffectIdAndParent(91101591, m_effectGuiLing.gameObject);
                        m_effectGuiLing.SetActive(true);
                    }

                    // The tag is hidden and earlier timers are stopped, so only one re-show is
                    // pending; the tag reappears 1.3 seconds later.
                    ToolsForUI.FastSetActive(this.m_spriteLevelTag, false);
                    TimeCallBack.StopAllSelf(this);
                    TimeCallBack.BeginForNormalCallBack(this, 1.3f, delegate(object iTarget) //装备有品阶提升时
                    {
                        ToolsForUI.FastSetActive(this.m_spriteLevelTag, true);
                    }
                    );
                }
            }
            else if(notifyId == (int)UiLingzhuangStrengthenLogic.UpgradeLingzhuangModel.MSG_CODE.UpdateCoin)
            {
                SetupCoin();
            }
        }

        void Setup()
        {
            // 装备icon
            SetIcon(m_spriteIcon, Model.EquipIcon);
            // 装备Tag
            SetEquipTag(m_sprTagIcon, Model.ItemData);
            // 装备品质框
            SetQualityIcon(m_spriteQuality, Model.EquipQuality);

            // 装备灵鬼装标识
            if (m_spriteLevelTag)
            {
                // Level 0 hides the tag. Otherwise a SubLevel of 5 or more selects one sprite and
                // a lower SubLevel selects the other, so SubLevel 4 gets the second and 5 gets the
                // first.
                if (Model.Level == 0)
                {
                    ToolsForUI.FastSetActive(m_spriteLevelTag, false);
                }
                else
                {
                    if (Model.SubLevel >= 5)
                    {
                        ToolsForUI.FastSetActive(m_spriteLevelTag, true);
                        SetIcon(m_spriteLevelTag, 91204220);
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(m_spriteLevelTag, true);
                        SetIcon(m_spriteLevelTag, 91204221);
                    }
                }
            }

            // Star i is shown when i < SubLevel: with 5 stars and SubLevel 3, stars 0–2 are shown
            // and 3–4 are hidden. The effect array may be shorter than the star array, hence the
            // bounds checks.
            for (int i = 0; i < m_arrSubLevel.Length; i++)
            {
                if (i >= Model.SubLevel)
                {
                    m_arrSubLevel[i].SetActive(false);

                    if (i < m_arrEffectStar.Length)
                    {
                        if (m_arrEffectStar[i] != null)
                        {
                            m_arrEffectStar[i].SetActive(false);
                        }
                    }
                    
                }
                else
                {
                    // A star's effect is turned on only when that star goes from hidden to shown,
                    // so stars that were already visible do not replay their effect on a redraw.
                    if (!m_arrSubLevel[i].activeSelf)
                    {
                        m_arrSubLevel[i].SetActive(true);
                        if (i < m_arrEffectStar.Length)
                        {
                            if (m_arrEffectStar[i] != null)
                            {
                                m_arrEffectStar[i].SetActive(true);
                            }
                           
                        }
                    }
                }
            }

            // Builds one material panel per entry and then re-lays out the table; when the table
            // or the material array is missing, any existing panels are released instead.
            if (m_tableMaterials && (Model.Materials != null))
            {
                ToolsForUI.AddPanelList(ref _materials, UiLogic, Model.Materials.Length,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_PourSoulWindow_itemModel.prefab", 
                    m_tableMaterials.transform, OnSetupMaterial);
                m_tableMaterials.Reposition();
            }
            else
            {
                ToolsForUI.ClearPanelList(ref _materials, UiLogic);
            }

            if (m_tableProps)
            {
                // Hun open uses the single-value row prefab and OnSetupPropMax; otherwise the
                // current-versus-next prefab and OnSetupProp are used. The list of the other
                // layout is cleared first, so the table holds only one kind of row.
                if (Model.HunOpen)
                {
                    if(_props != null)
                    {
                        ToolsForUI.ClearPanelList(ref _props, UiLogic);
                    }
                    if (Model.Props != null)
                    {
                        if (Model.Props.Length > 0)
                        {
                            ToolsForUI.AddPanelList(ref _propsMax, UiLogic, Model.Props.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_PourSoul_PropertyModel1.prefab",
                                 m_tableProps.transform, OnSetupPropMax);
                        }
                    }
                }
                else
                {
                    if(_propsMax != null)
                    {
                        ToolsForUI.ClearPanelList(ref _propsMax, UiLogic);
                    }
                    if (Model.Props != null)
                    {
                        if (Model.Props.Length > 0)
                        {
                            ToolsForUI.AddPanelList(ref _props, UiLogic, Model.Props.Length,"Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_PourSoul_PropertyModel2.prefab",
                                m_tableProps.transform, OnSetupProp);
                        }
                    }
                    
                }
                // The table is re-laid out even when no property rows were added.
                m_tableProps.Reposition();
            }

            if (Model.HunOpen)
            {
                // 魂等级
                if (m_labelHunLv)
                {
                    // The Hun level is inserted as a string into localized format text.
                    m_labelHunLv.text = CTools.GetTextByStrID(90161728, Model.HunLevel.ToString());
                }
                // 魂属性
                if (m_labelHunProp && (Model.HunProp != null))
                {
                    PropertyData propata = null;
                    // If the property id is not in the table, the label keeps whatever text it had
                    // before.
                    if (AData<PropertyData>.Dict.TryGetValue(Model.HunProp.nID, out propata))
                    {
                        m_labelHunProp.text = CTools.GetTextByStrID(90161604, propata.clt_show, Model.HunProp.nValue);
                    }
                }
            }
            if (m_objHunRoot)
            {
                // The whole Hun section is hidden when Hun is not open; its labels are simply left
                // untouched in that case.
                m_objHunRoot.SetActive(Model.HunOpen);
            }

            // 升级按钮组/满级显示按钮
            if (m_objUpRoot)
            {
                // The upgrade group and the full-level group are mutually exclusive, and the
                // button caption switches between two localized texts on the same FullLevel flag.
                m_objUpRoot.SetActive(!Model.FullLevel);
            }
            if (m_objFullLevelRoot)
            {
                m_objFullLevelRoot.SetActive(Model.FullLevel);
            }
            if (m_labelBtn)
            {
                m_labelBtn.text = CTools.GetTextByStrID(Model.FullLevel ? 90161608 : 90161606);
            }

            if (Model.Currency != null)
            {
                if (Model.Currency.aItemData != null)
                {
                    // The currency icon is set only when item data is present, but the coin text
                    // is refreshed regardless.
                    SetIcon(m_spriteCurrency, Model.Currency.aItemData.icon);
                }

                SetupCoin();
            }
        }

        void OnSetupMaterial(UiEffectItemPanel aPanel, int nIndex)
        {
            // Each slot gets a click handler and, when item data exists, its item and required
            // count; the effect starts off and is switched on only by UpgradeSuccess.
            aPanel.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic);

            ItemBaseData aItemData = Model.Materials[nIndex].aItemData;
            if (aItemData != null)
            {
                aPanel.SetItemData(aItemData, Model.Materials[nIndex].nNumber);
            }

            aPanel.SetEffectActive(false);
        }

        void OnSetupPropMax(UiPropPanel aPanel, int nIndex)
        {
            // No bounds check here; this relies on AddPanelList creating exactly
            // Model.Props.Length panels.
            IdAndIntValue attr = Model.Props[nIndex];
            aPanel.Setup(attr, CGameMaster.Instance.MoudlePlay);
        }

        void OnSetupProp(UiLingzhuangPropPanel aPanel, int nIndex)
        {
            // Pairs Props[i] with PreProps[i] and passes the PreProps value as the third Setup
            // argument; a panel is left unconfigured when either array is null or too short for
            // its index.
            if (Model.Props != null)
            {
                if (Model.PreProps != null)
                {
                    if (nIndex < Model.Props.Length)
                    {
                        if (nIndex < Model.PreProps.Length)
                        {

                            IdAndIntValue attr = Model.Props[nIndex];
                            IdAndIntValue nextAttr = Model.PreProps[nIndex];

                            aPanel.Setup(attr.nID, attr.nValue, nextAttr.nValue);
                        }
                    }
                }
            }
        }

        void OnClickShowTips(GameObject go)
        {
            if (m_aItemTipsLogic == null)
            {
                m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
            }
            // Tips open only when the logic has an equipped item to show.
            if (m_iLogic.EquipItemInfo != null)
            {
                m_aItemTipsLogic.OpenWithItemInfo(m_iLogic.EquipItemInfo, UiLogic);
            }
        }
    }
}
