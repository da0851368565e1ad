/*
 * Shows the chosen equipment's icon, tag, quality and property rows next to the refine material,
 * lock count and lock cost, and sends combine and refine requests to the model. Setup redraws the
 * whole panel when a model is attached and on every update, while custom notifies refresh only
 * parts of it: cost, result effects and one-key state. Both buttons call Model.Dispatch(0) only
 * after setting the refine-once flag, so the flag must be set before each dispatch. While a
 * one-key run is active the combine button is swapped for cancel and the property rows stop taking
 * clicks; cancel, notify 5 and Release undo that.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Right-hand combine panel: the chosen equipment, its properties, material, lock count and
    /// lock cost, and the refine controls.
    /// </summary>
    public class UiEquipCombinePanel : UiDataModelBasePanel<UiEquipCombineLogic.CombineEquipModel>
    {
        [SerializeField]
        [Header("装备TagIcon")]
        private RenlabexUISprite m_sprTagIcon;
        [SerializeField]
        [Header("装备ICON")]
        private UISprite m_spriteIcon;
        [SerializeField]
        [Header("装备品质背景")]
        private UISprite m_spriteQuality;
        [SerializeField]
        [Header("消耗材料")]
        private UiCommonSmallItemPanel m_material;
        [SerializeField]
        [Header("属性")]
        private UITable m_tableProps;
        [SerializeField]
        [Header("锁定X条属性")]
        private UILabel m_labelLockNum;
        [SerializeField]
        [Header("锁定消耗货币")]
        private UISprite m_spriteLockCost;
        [SerializeField]
        [Header("锁定消耗货币数量")]
        private UILabel m_labelLockCost;
        [SerializeField]
        [Header("合成按钮")]
        private GameObject m_objCombine;
        [SerializeField]
        [Header("取消一键洗练")]
        private GameObject m_objCancelCombine;
        [SerializeField]
        [Header("洗练一次按钮")]
        private GameObject m_objRefineBtn;
        [SerializeField]
        [Header("箭头特效")]
        private UiEffectLoadPanel m_effectArrow;
        [SerializeField]
        [Header("主装备特效")]
        private UiEffectLoadPanel m_effectMainEquip;
        [SerializeField]
        [Header("属性底板特效")]
        private UiEffectLoadPanel m_effectBg;

        /// <summary>
        /// Taken from an ancestor of the property table in Init; it may be null, so Setup checks it
        /// before resetting.
        /// </summary>
        private UIScrollView _scrollView;

        /// <summary>
        /// Pooled property rows, null until the first Setup with properties; the one-key handlers
        /// toggle their colliders.
        /// </summary>
        private List<UiEquipCombinePropPanel> _props = null;

        /// <summary>
        /// Registers the button handlers and starts with cancel and all three result effects
        /// hidden; only notify 1 shows the effects again.
        /// </summary>
        public override void Init()
        {
            base.Init();
            ToolsForUI.AddClickEvent(m_objCombine, OnClickCombine);
            ToolsForUI.AddClickEvent(m_objCancelCombine, OnClickCancelCombine);

            ToolsForUI.AddClickEvent(m_objRefineBtn, OnClickRefine);

            CTools.SetActive(m_objCancelCombine, false);

            m_effectArrow.SetActive(false);
            m_effectMainEquip.SetActive(false);
            m_effectBg.SetActive(false);

            // Looked up once here, so the table must already sit under its scroll view when Init
            // runs.
            _scrollView = m_tableProps.GetComponentInParent<UIScrollView>();

            if (m_material)
            {
                // m_LabelNumber is used without a null check, so any assigned material panel needs
                // its count label.
                m_material.m_LabelNumber.gameObject.SetActive(true);
            }
        }

        public override void Release()
        {
            // Ends any one-key run and turns the property colliders back on before the panel goes
            // away.
            OnClickCancelCombine(null);
            base.Release();
        }

        //开始单次或一键合成
        void OnClickCombine(GameObject go)
        {
            // Combine stays visible and cancel hidden until notify 4 reports that a one-key run
            // has begun.
            CTools.SetActive(m_objCombine, true);
            CTools.SetActive(m_objCancelCombine, false);
            // Dispatch 0 is shared with refine; the refine-once flag tells the model which action
            // is meant.
            Model.SetRefineOnce(false);
            Model.Dispatch(0);
        }

        /// <summary>
        /// The GameObject argument is not used, which lets Release and notify 5 call this with
        /// null.
        /// </summary>
        void OnClickCancelCombine(GameObject go)
        {
            if(_props != null && _props.Count > 0)
            {
                for (int i = 0; i < _props.Count; i++)
                {
                    _props[i].SetCollider(true);
                }
            }

            CTools.SetActive(m_objCombine, true);
            CTools.SetActive(m_objCancelCombine, false);
            // Setting this to false tells the model to stop the one-key run; the panel only
            // restores its own buttons and rows.
            Model.SetStartOneKey(false);
        }

        //洗练一次
        void OnClickRefine(GameObject go)
        {
            // Refine reuses dispatch 0 with the flag set to true, unlike combine which sets it to
            // false.
            Model.SetRefineOnce(true);
            Model.Dispatch(0);
        }

        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();
            Setup();
        }

        protected override void AfterModelUnsetup()
        {
            base.AfterModelUnsetup();
            // Property rows go back through UiLogic when the model is detached, so the next model
            // builds its rows fresh.
            ToolsForUI.ClearPanelList<UiEquipCombinePropPanel>(ref _props, UiLogic);
        }

        protected override void OnUpdate(params object[] pars)
        {
            base.OnUpdate(pars);
            // Each update redraws the whole panel, including the property rows and the scroll
            // position.
            Setup();

        }

        /// <summary>
        /// Notify codes: 1 plays the result effects, 2 refreshes material and lock cost, 3
        /// recolours the cost, 4 starts a one-key run, 5 ends it.
        /// </summary>
        protected override void OnCustomNotify(int notifyId, params object[] pars)
        {
            base.OnCustomNotify(notifyId, pars);
            // Refreshes the material, lock count and lock cost without rebuilding the property
            // rows or checking Model.Equip.
            if(notifyId == 2)
            {
                if (m_material)
                {
                    m_material.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic, null, false,
                    BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_up);
                    var itemData = Model.Material.aItemData;
                    if (itemData != null)
                    {

                        m_material.SetItemData(itemData, Model.Material.nNumber);
                    }
                }

                if (m_labelLockNum)
                {
                    // Formats a localised string by its id with the lock count as the argument.
                    m_labelLockNum.text = CTools.GetTextByStrID(90161614,Model.LockNumber);
                }

                if(Model.Currency != null && Model.Currency.aItemData != null)
                {
                    SetIcon(m_spriteLockCost, Model.Currency.aItemData.icon);
                    if (m_labelLockCost)
                    {
                        // Written uncoloured here; SetupCoin recolours it when notify 3 arrives or
                        // on the next Setup.
                        m_labelLockCost.text = Model.Currency.nNumber.ToString();
                    }
                }

                
                
            }
            else if (notifyId == 1)
            {
                if(m_effectArrow)
                {
                    m_effectArrow.SetActive(true);
                }
                if (m_effectMainEquip)
                {
                    m_effectMainEquip.SetActive(true);
                }
                if (m_effectBg)
                {
                    m_effectBg.SetActive(true);
                }
            }
            else if (notifyId == 3)
            {
                SetupCoin();
            }
            else if (notifyId == 4)
            {
                // Hiding combine and showing cancel marks a running one-key run; cancel then
                // becomes the only way to stop it from this panel.
                CTools.SetActive(m_objCombine, false);
                CTools.SetActive(m_objCancelCombine, true);

                if (_props != null && _props.Count > 0)
                {
                    for (int i = 0; i < _props.Count; i++)
                    {
                        // Turning off the row colliders keeps every property row from taking
                        // clicks until the run ends.
                        _props[i].SetCollider(false);
                    }
                }
            }
            else if (notifyId == 5)
            {
                OnClickCancelCombine(null);
            }
        }

        /// <summary>
        /// Compares the held currency, counted with bound items included, against the lock cost,
        /// e.g. holding 50 against a cost of 80 shows the cost in red.
        /// </summary>
        void SetupCoin()
        {
            if (m_labelLockCost)
            {
                // Model.Currency is dereferenced without a null check, so callers must already
                // have a currency set.
                int count = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(Model.Currency.nItemDataID, true);
                // Cost turns green when the held currency covers it, red when it does not.
                if (count >= Model.Currency.nNumber)
                {
                    m_labelLockCost.text = string.Format("[4ace69]{0}[-]", Model.Currency.nNumber);
                }
                else
                {
                    m_labelLockCost.text = string.Format("[fe4366]{0}[-]", Model.Currency.nNumber);
                }
            }
        }

        /// <summary>
        /// Redraws the whole panel from the model and falls back to placeholder values when no
        /// equipment is chosen.
        /// </summary>
        void Setup()
        {
            // With no equipment chosen the panel shows zero locks, zero cost and hides the icons.
            if (Model.Equip != null)
            {
                if (m_material && m_material.m_aSpriteIcon)
                {
                    ToolsForUI.FastSetActive(m_material.m_aSpriteIcon, true);
                    m_material.SetTag(null);
                }
                if (m_spriteIcon && m_spriteIcon)
                {
                    ToolsForUI.FastSetActive(m_spriteIcon, true);
                }

                // The icon, tag and quality background all come from the equipment's model data.
                SetIcon(m_spriteIcon, Model.Equip.aModelData.icon);
                SetEquipTag(m_sprTagIcon, Model.Equip.aModelData);
                SetQualityIcon(m_spriteQuality, Model.Equip.aModelData.quality);

                if (Model.Props != null)
                {
                    // Grows or shrinks the pooled property rows to Props.Length, then repositions
                    // the table to fit them.
                    ToolsForUI.AddPanelList<UiEquipCombinePropPanel>(ref _props, UiLogic, Model.Props.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_RefineLingWindow_propertyModel.prefab", m_tableProps.transform, OnSetupOne);
                    m_tableProps.Reposition();
                }
                else
                {
                    ToolsForUI.ClearPanelList<UiEquipCombinePropPanel>(ref _props, UiLogic);
                }

                if (m_material)
                {
                    m_material.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic, null, false,
                    BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_up);
                    var itemData = Model.Material.aItemData;
                    if (itemData != null)
                    {
                        m_material.SetItemData(itemData, Model.Material.nNumber);
                        // The material icon is set again after SetItemData, since Setup may have
                        // just made the sprite visible.
                        SetIcon(m_material.m_aSpriteIcon, itemData.icon);
                    }
                }

                if (m_labelLockNum)
                {
                    m_labelLockNum.text = CTools.GetTextByStrID(90161614, Model.LockNumber);
                }

                if (Model.Currency != null && Model.Currency.aItemData != null)
                {
                    SetIcon(m_spriteLockCost, Model.Currency.aItemData.icon);
                    // Unlike notify 2, this path writes the cost already coloured by
                    // affordability.
                    SetupCoin();
                }
            }
            else
            {
                if (m_labelLockNum)
                {
                    // The same localised string as above, formatted with 0 locks.
                    m_labelLockNum.text = CTools.GetTextByStrID(90161614, 0);
                }
                if (m_labelLockCost)
                {
                    m_labelLockCost.text = "0";
                }

                if (m_material && m_material.m_LabelNumber)
                {
                    m_material.m_LabelNumber.text = string.Empty;
                }

                if (m_material && m_material.m_aSpriteIcon)
                {
                    ToolsForUI.FastSetActive(m_material.m_aSpriteIcon, false);
                }
                if (m_spriteIcon && m_spriteIcon)
                {
                    ToolsForUI.FastSetActive(m_spriteIcon, false);
                }
            }

            if (_scrollView)
            {
                // Scroll is reset so a shorter property list is not left scrolled past its end.
                _scrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Row callback for AddPanelList; nIndex runs from 0 to Props.Length - 1, so each row shows
        /// the property at its own position.
        /// </summary>
        void OnSetupOne(UiEquipCombinePropPanel aPanel, int nIndex)
        {
            aPanel.Setup(Model.Props[nIndex]);
        }

    }
}
