/*
 * Drives one quick-use item slot: the item's icon, count and quality frame, a greyed default icon
 * when the slot is empty, and a radial cooldown overlay with a seconds countdown. Two Setup
 * overloads fill the slot, one from an item table id and bag count, the other from an item cell
 * that also wires the quick-use button and picks up a running cooldown from the attached logic.
 * SetupCDTime starts a per-frame timer that drains the overlay; ResetCD stops it and hides the
 * overlay, and Setup, SetItemNull and Release all pass through it. UseItem checks a stamina rule
 * for one fixed id, the union teaching state, an empty slot and the cooldown before calling the
 * click delegate.
 */
using UnityEngine;
using System;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiSpecialItemPanel : NGUIPanelBase
    {
        public UISprite uiSpriteIcon;
        public UISprite uiSpriteIconCD;
        public UILabel uiLabelCount;
        public UISprite uiSpriteIconBg;
        /// <summary>
        /// This is the countdown label; m_cdTime below holds the cooldown data itself.
        /// </summary>
        public UILabel m_CDTime;

        [Header("新功能 没物品的按钮")]
        [SerializeField]
        [Tooltip("快捷使用")]
        public GameObject m_objQuickUseCollider;
        [SerializeField]
        [Tooltip("+")]
        public UISprite m_uiQuickUseSprite;
        [SerializeField]
        [Tooltip("洛阳铲特效")]
        public Transform m_traShovelEffect;

        /// <summary>
        /// Non-null only while a cooldown is running; UseItem ignores clicks while it is set.
        /// </summary>
        private CNormalItemCDTime m_cdTime = null;
        /// <summary>
        /// Setup only overwrites this with non-default types, so a non-Normal_Use value persists
        /// through later Setups that pass the default.
        /// </summary>
        private COrganSpriteBase.E_SpecialItemUseType m_eSpecialItemUseType =
            COrganSpriteBase.E_SpecialItemUseType.Normal_Use;
        private Data.ItemBaseData m_ItemBaseData = null;
        public UiSpecialItemLogic m_uiLogic;

        public Data.ItemBaseData ItemData
        {
            get
            {
                return m_ItemBaseData;
            }
        }

        /// <summary>
        /// Receives the item id and use type; kept from the last Setup that found an item.
        /// </summary>
        private Action<int, COrganSpriteBase.E_SpecialItemUseType> m_dOnClickDelegate = null;

        /// <summary>
        /// Set only by the item-cell Setup; used to open the quick-use window and to recognise the
        /// special slot in ShowSelectEffect and UseItem.
        /// </summary>
        private int m_nDefaultIconId = 0;

        /// <summary>
        /// Icon colour saved before greying, restored when an item with a count is shown.
        /// </summary>
        private Color m_MainTint;

        /// <summary>
        /// True while the icon carries the grey tint; it guards m_MainTint so greying twice does
        /// not save grey as the original colour.
        /// </summary>
        private bool bgrey = false;

        public override void Init()
        {
            // The effect starts hidden; ShowSelectEffect is what turns it on.
            if (m_traShovelEffect != null)
            {
                CommonDesigner.SetObjectVisable(m_traShovelEffect.gameObject, false);
            }
            base.Init();
        }

        public override void Release()
        {
            if (m_traShovelEffect != null)
            {
                CommonDesigner.SetObjectVisable(m_traShovelEffect.gameObject, false);
            }
            // Stops the per-frame cooldown timer so it does not keep ticking after release.
            ResetCD();
            base.Release();
        }

        /// <summary>
        /// 设置道具
        /// </summary>
        /// <param name="moudlePlay"></param>
        /// <param name="nitemId"></param>
        /// <param name="nDefaultIconId"></param>
        /// <param name="onClick"></param>
        /// <param name="eType"></param>
        public void Setup(
            CMoudlePlay moudlePlay, 
            int nitemId, 
            int nDefaultIconId, 
            Action<int, COrganSpriteBase.E_SpecialItemUseType> onClick, 
            COrganSpriteBase.E_SpecialItemUseType eType = 
            COrganSpriteBase.E_SpecialItemUseType.Normal_Use)
        {
            // An id missing from the item table leaves the slot empty with the default icon; the
            // earlier item is cleared, while the delegate and use type stay as they were.
            m_ItemBaseData = null;
            if (false == LiteExtra.AData<Data.ItemBaseData>.Dict.ContainsKey(nitemId))
            {
                SetItemNull(nDefaultIconId);
                return;
            }

            var aItemData = LiteExtra.AData<Data.ItemBaseData>.Dict[nitemId];

            // A key present with a null entry is treated the same as a missing id.
            if (aItemData == null)
            {
                SetItemNull(nDefaultIconId);
                return;
            }

            // Any previous cooldown is cleared; unlike the item-cell overload, this one never
            // starts a new cooldown.
            ResetCD();
            m_ItemBaseData = aItemData;
            m_dOnClickDelegate = onClick;
            if (eType != COrganSpriteBase.E_SpecialItemUseType.Normal_Use)
            {
                m_eSpecialItemUseType = eType;
            }

            int nCount = moudlePlay.ItemLogic.GetItemCountIgnoreBind(nitemId, true);
            if (nCount > 0)
            {
                if (null != uiSpriteIcon)
                {
                    // Restores the colour saved by SetItemNull before showing a held item.
                    if (bgrey)
                    {
                        uiSpriteIcon.color = m_MainTint;
                        bgrey = false;
                    }
                    SetIcon(uiSpriteIcon, m_ItemBaseData.icon);
                }
                if (null != uiSpriteIconCD)
                {
                    SetIcon(uiSpriteIconCD, m_ItemBaseData.icon);
                }
                if (null != uiLabelCount)
                {
                    uiLabelCount.text = nCount.ToString();
                }
            }
            else
            {
                // m_ItemBaseData is already set here, so a zero count shows the item's own icon
                // greyed, and UseItem will still call the delegate. If the item has no icon, the
                // previous icon and count stay as they were.
                if (null == m_ItemBaseData)
                {
                    SetItemNull(nDefaultIconId);
                }
                else if (m_ItemBaseData.icon != null)
                {
                    SetItemNull(m_ItemBaseData.icon.iId);
                }
            }
        }

        /// <summary>
        /// 设置道具
        /// </summary>
        /// <param name="moudlePlay"></param>
        /// <param name="aItemModel"></param>
        /// <param name="nDefaultIconId"></param>
        /// <param name="onClick"></param>
        /// <param name="eType"></param>
        public void Setup(
            CMoudlePlay moudlePlay,
            CItemBaseCell aItemModel,
            int nDefaultIconId, Action<int, COrganSpriteBase.E_SpecialItemUseType> 
            onClick, 
            COrganSpriteBase.E_SpecialItemUseType eType = 
            COrganSpriteBase.E_SpecialItemUseType.Normal_Use)
        {
            if (m_traShovelEffect != null)
            {
                CommonDesigner.SetObjectVisable(m_traShovelEffect.gameObject, false);
            }

            m_ItemBaseData = null;

            if (m_objQuickUseCollider != null)
            {
                // The quick-use button is active only for an empty slot, so a tap there opens the
                // picker instead of using an item.
                m_objQuickUseCollider.SetActive(aItemModel == null);
            }

            m_nDefaultIconId = nDefaultIconId;

            // A null cell, meta or model data all count as an empty slot.
            if (aItemModel == null || aItemModel.Meta == null || aItemModel.Meta.aModelData == null)
            {
                SetItemNull(nDefaultIconId);
                return;
            }

            ResetCD();
            m_ItemBaseData = aItemModel.Meta.aModelData;
            m_dOnClickDelegate = onClick;
            if (eType != COrganSpriteBase.E_SpecialItemUseType.Normal_Use)
            {
                m_eSpecialItemUseType = eType;
            }

            // The count comes from the cell itself, not from a bag lookup as in the id overload.
            int nCount = aItemModel.Count;
            if (nCount > 0)
            {
                if (null != uiSpriteIcon)
                {
                    if (bgrey)
                    {
                        uiSpriteIcon.color = m_MainTint;
                        bgrey = false;
                    }
                    SetIcon(uiSpriteIcon, m_ItemBaseData.icon);
                }
                if (null != uiSpriteIconCD)
                {
                    SetIcon(uiSpriteIconCD, m_ItemBaseData.icon);
                }
                if (null != uiLabelCount)
                {
                    uiLabelCount.text = nCount.ToString();
                }
                if(null != uiSpriteIconBg)
                {
                    SetQuickItemQuality(uiSpriteIconBg, m_ItemBaseData.quality);
                }
                if (m_uiLogic != null)
                {
                    // Looks up any cooldown the logic holds for this item by type or id;
                    // SetupCDTime drops it if it has already finished.
                    SetupCDTime(m_uiLogic.GetItemCDTimeByTypeOrId(ItemData.type, ItemData.alone_cd == 1, ItemData.iId, ItemData.Type_CD_S));
                }
            }
            else
            {
                if (null == m_ItemBaseData)
                {
                    SetItemNull(nDefaultIconId);
                }
                else if (m_ItemBaseData.icon != null)
                {
                    SetItemNull(m_ItemBaseData.icon.iId);
                }
            }

            
            if (m_objQuickUseCollider != null)
            {
                // The handler is assigned, not added, so repeated Setups replace it instead of
                // stacking.
                UIEventListener.Get(m_objQuickUseCollider).onClick = OpenQuickUseWindou;
            }
            
        }

        void OpenQuickUseWindou(GameObject go)
        {
            // Without a logic nothing happens; otherwise the effect is hidden before the window
            // opens for the default id.
            if (m_uiLogic != null)
            {
                ShowSelectEffect(false);
                m_uiLogic.OpenQuickUseWindou(m_nDefaultIconId);
            }
        }

        public void ShowSelectEffect(bool IsShow = false)
        {
            // A held item shows the effect only for type 17; an empty slot shows it only for the
            // same fixed default id that UseItem checks for stamina.
            if (m_ItemBaseData != null)
            {
                if (m_ItemBaseData.type == 17 && m_traShovelEffect != null)
                {
                    CommonDesigner.SetObjectVisable(m_traShovelEffect.gameObject, IsShow);
                }
            }
            else
            {
                if (m_traShovelEffect != null && m_nDefaultIconId == 91201979)
                {
                    CommonDesigner.SetObjectVisable(m_traShovelEffect.gameObject, IsShow);
                }
            }
        }

        void SetItemNull(int nDefaultIconId)
        {
            // Unlike Setup, this leaves m_ItemBaseData untouched, so callers decide whether the
            // slot counts as empty for UseItem.
            if (null != uiSpriteIcon)
            {
                SetIcon(uiSpriteIcon, nDefaultIconId);
                if (!bgrey)
                {
                    m_MainTint = uiSpriteIcon.color;
                    bgrey = true;
                }
                // Grey at 40% brightness with full alpha marks the slot as empty or out of stock.
                uiSpriteIcon.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            if (null != uiSpriteIconBg)
            {
                SetQuickItemQuality(uiSpriteIconBg, 0);
            }
            if (null != uiLabelCount)
            {
                uiLabelCount.text = string.Empty;
            }

            ResetCD();
        }

        public void SetupCDTime(CNormalItemCDTime cdTime)
        {
            // Cooldowns are only shown for a slot that holds an item.
            if (m_ItemBaseData == null)
            {
                return;
            }

            // An expired cooldown is ignored: a finish time of 5000 against a TickCount of 6000
            // leaves the slot without an overlay.
            if (cdTime == null || cdTime.nFinishTime < CTools.TickCount())
            {
                return;
            }
            // Storing it makes UseItem ignore clicks until ResetCD clears it.
            m_cdTime = cdTime;
            if (uiSpriteIconCD != null)
            {
                uiSpriteIconCD.gameObject.SetActive(true);
                if (m_CDTime != null)
                {
                    m_CDTime.gameObject.SetActive(true);
                    // The label gets a fixed depth of 100 whatever SetDepth assigned.
                    m_CDTime.depth = 100;
                }
            }
            // RefreshCD then runs every frame until ResetCD calls StopAllSelf.
            TimeCallBack.BeginForTotalConsumeTimeCallBack(this, RefreshCD, TimeCallBack.E_Style.E_Style_EveryFrame);
        }

        //购买体力
        void EnSureToBuyTili()
        {
            // Opens whichever UI the game config names for buying stamina, with its two
            // parameters, and is skipped when the config has no entry.
            Data.GotoUI config = Data.GameConfigData.Get().aUiGoToTili;
            if (config != null)
            {
                CGameMaster.Instance.MoudlePlay.OpenUiForType(config.eType, config.nPara1, config.nPara2);
            }
        }

        //显示出售体力物品
        void EnShowUseBagItemTili(int itemid)
        {
            UiItemCompareDiffBackgroundLogic forec = CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic;
            CNormalItemInfo normalItem = CGameMaster.Instance.MoudlePlay.ItemLogic.GetNormalItemByModelId(itemid);
            // Opens the item compare window for the bag item with this model id, passing the
            // item's own sell permission along with fixed flags.
            forec.OpenWithItemInfo(normalItem, true, false, false, normalItem.aModelData.CanSell, true, true, false);
        }

        [BomberUiMethodEditor]
        public void UseItem()
        {
            //寻宝扣除体力逻辑
            if (m_nDefaultIconId == 91201979)
            {
                // For the fixed special slot, stamina below the configured cost abandons the use:
                // the player is offered a stamina item from the bag if one is found, otherwise an
                // offer to buy stamina.
                if (CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Physical, true) < RENLABEX.Data.GameConfigData.Get().wabao_tili)
                {
                    int m_nItemid = 0;
                    // Searches the configured fast-use stamina items and returns one through
                    // m_nItemid; 0 counts as none found.
                    bool isHas = CTools.GetHasFastUseItem(RENLABEX.Data.GameConfigData.Get().arrFastUseItemPhysicalStrength, out m_nItemid);
                    if (isHas && m_nItemid != 0)
                    {
                        CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90200024, () =>
                        {
                            EnShowUseBagItemTili(m_nItemid);
                        });
                    }
                    else
                    {
                        CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90161216, EnSureToBuyTili);
                    }
                    return;
                }
            }

            // While the player is in the union teaching state, use is blocked with a notice.
            if (CGameMaster.Instance.MoudlePlay.World.Self.isInUnionTeachingState)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90095315,0);
                return;
            }


            // An empty slot opens the quick-use window instead of using anything.
            if (m_ItemBaseData == null)
            {
                OpenQuickUseWindou(null);
                return;
            }
            // Clicks during a running cooldown are dropped silently.
            if (m_cdTime != null)
            {
                return;
            }

            // With an item and a delegate, the delegate gets the item id and stored use type; with
            // no delegate, a notice goes through the logic if there is one.
            if (m_dOnClickDelegate != null && m_ItemBaseData != null)
            {
                m_dOnClickDelegate(m_ItemBaseData.iId, m_eSpecialItemUseType);
            }
            else if (m_uiLogic != null)
            {
                m_uiLogic.MoudlePlay.ShowNotice(90091175);
            }
        }

        void RefreshCD(TimeCallBack.CCallBackInfo aTime, object iTarget, float fTotalConsumeTime)
        {
            if (uiSpriteIconCD != null && m_cdTime != null)
            {
                // Fill is the remaining fraction of the cooldown: start 1000, finish 6000 and now
                // 3500 give 2500 / 5000 = 0.5.
                uiSpriteIconCD.fillAmount = (1.0f * (m_cdTime.nFinishTime - CTools.TickCount())) / (m_cdTime.nFinishTime - m_cdTime.nStartTime);                
                double t = uiSpriteIconCD.fillAmount;
                if(m_CDTime != null)
                {
                    // Remaining ticks over 1000, rounded down, plus one: 2500 left shows 3, and
                    // 999 left shows 1.
                    m_CDTime.text = (((m_cdTime.nFinishTime - CTools.TickCount()) / 1000) + 1).ToString();
                }

                // Rounding the fill to two decimals ends the cooldown once it drops below about
                // 0.005; for example, 0.004 formats as 0.00 and triggers ResetCD.
                float result = float.Parse(t.ToString("F2"));
                if (result <= 0)
                {
                    ResetCD();
                }
            }
        }

        void ResetCD()
        {
            m_cdTime = null;
            if (m_CDTime != null)
            {
                m_CDTime.gameObject.SetActive(false);
            }
            if (uiSpriteIconCD != null)
            {
                // The fill goes back to full before hiding, so the next cooldown starts from a
                // full overlay.
                uiSpriteIconCD.fillAmount = 1;
                uiSpriteIconCD.gameObject.SetActive(false);
            }
            // Stops every timer this panel registered, including RefreshCD.
            TimeCallBack.StopAllSelf(this);
        }

        public void SetDepth(int nDepth)
        {
            // Layers are stacked from nDepth: frame at -1, icon at 0, cooldown at +1, count at +2,
            // quick-use sprite at +3, so 10 gives 9, 10, 11, 12 and 13.
            if (null != uiSpriteIcon)
            {
                uiSpriteIcon.depth = nDepth;
            }

            if (null != uiSpriteIconCD)
            {
                uiSpriteIconCD.depth = nDepth + 1;
            }

            if (null != uiLabelCount)
            {
                uiLabelCount.depth = nDepth + 2;
            }

            if (null != uiSpriteIconBg)
            {
                uiSpriteIconBg.depth = nDepth - 1;
            }
            // Without an assigned sprite, the UISprite on the collider object is used and cached
            // for later calls.
            if (null == m_uiQuickUseSprite && m_objQuickUseCollider != null)
            {
                m_uiQuickUseSprite = m_objQuickUseCollider.GetComponent<UISprite>();
            }
            if (null != m_uiQuickUseSprite)
            {
                m_uiQuickUseSprite.depth = nDepth + 3;
            }
            
        }

    }
}
