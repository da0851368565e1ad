/*
 * Drives one war-soul hole in the inlay list. SetUp stores the hole info, subscribes to
 * material-update and soul-return events, shows the sub-root that matches the hole's open type,
 * and computes the red dot. The three handled types are locked (needs an unlock item), free for
 * inlay, and already holding a soul. A click either sends the open request once enough items are
 * held, or opens the soul backpack with this hole's pet, slot, soul and level. Release resets the
 * stored state and unsubscribes the handlers; it relies on m_UiLogic, which only a SetUp call with
 * non-null info assigns.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;


/// 描述说明：战魂镶嵌 孔 

namespace RENLABEX.Ui
{
    public class UiPetWarSoulXiangQianListModePanel : NGUIPanelBase
    {
        /// <summary>
        /// 需求道具
        /// </summary>
        [SerializeField]
        [Tooltip("解锁需求道具")]
        public UiCommonSmallItemPanel m_ItemPanel;

        /// <summary>
        /// 解锁条件根节点
        /// </summary>
        [SerializeField]
        [Tooltip("解锁条件根节点")]
        private GameObject m_uiTiaoJianRoot;

        /// <summary>
        /// 属性根节点
        /// </summary>
        [SerializeField]
        [Tooltip("属性根节点")]
        private GameObject m_uiShuXingRoot;

        /// <summary>
        /// 可镶嵌根节点
        /// </summary>
        [SerializeField]
        [Tooltip("可镶嵌根节点")]
        private GameObject m_uiXiangQianRoot;

        /// <summary>
        /// 战魂Icon背景 
        /// </summary>
        [SerializeField]
        [Tooltip("战魂Icon背景")]
        private UISprite m_uiSoulBg;

        /// <summary>
        /// 战魂品质
        /// </summary>
        [SerializeField]
        [Tooltip("战魂品质")]
        private UISprite m_uiSoulQuality;

        /// <summary>
        /// 战魂Icon头像
        /// </summary>
        [SerializeField]
        [Tooltip("战魂Icon头像")]
        private RenlabexUISprite m_uiSoulIcon;

        /// <summary>
        /// 战魂名字
        /// </summary>
        [SerializeField]
        [Tooltip("战魂名字")]
        private UILabel m_uiSoulName;

        /// <summary>
        /// 点击解锁 提示文字
        /// </summary>
        [SerializeField]
        [Tooltip("点击解锁提示文字")]
        private UILabel m_uiClickOpenLockTips;

        /// <summary>
        /// 战魂装配/元魂描述
        /// </summary>
        [SerializeField]
        [Tooltip("战魂装配描述")]
        private UILabel m_uiSoulDesc;

        /// <summary>
        /// 战魂开启/替换/升级 按钮
        /// </summary>
        [SerializeField]
        [Tooltip("战魂开启/替换/升级按钮")]
        private UIButton m_uiBtnSoulOpen;

        /// <summary>
        /// 解锁特效挂点
        /// </summary>
        [SerializeField]
        [Tooltip("解锁特效挂点")]
        private UiEffectLoadPanel m_uiEffectRoot;

        /// <summary>
        /// 可解锁/可镶嵌红点
        /// </summary>
        [SerializeField]
        [Tooltip("可解锁/可镶嵌红点")]
        private GameObject m_uiRedPoint;

        /// <summary>
        /// Cached in SetUp from UiLogic; the event handlers, the click handler and Release all go
        /// through it.
        /// </summary>
        UiPetWarSoulLogic m_UiLogic = null;

        //读取配置表原始数据
        public CPetWarSoulHoleInfo m_shInfo;
        /// <summary>
        /// Copy of the open type taken in SetUp. bRedPoint and OnClickSoul branch on this copy,
        /// while SetOpenStatus and UpdateItemMaterial read m_shInfo.PetSoulHoleOpenType directly.
        /// </summary>
        private E_PetSoulHoleOpenType m_soulHoleOpenType = E_PetSoulHoleOpenType.None;

        public UiPetWarSoulXiangQianListModePanel() { }
        public void SetUp(CPetWarSoulHoleInfo shInfo)
        {
            // Null info returns before anything is cached or subscribed, so the panel keeps its
            // previous state.
            if (null == shInfo)
            {
                return;
            }
            m_UiLogic = UiLogic as UiPetWarSoulLogic;
            if (null != m_uiBtnSoulOpen)
            {
                UIEventListener.Get(m_uiBtnSoulOpen.gameObject).onClick = OnClickSoul;
            }
            //解锁材料监听
            m_UiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateItemMaterial;
            // The removal just before this add keeps a single subscription when SetUp runs again
            // on the same panel, so one event triggers one refresh.
            m_UiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial += UpdateItemMaterial;
            //收回战魂监听
            m_UiLogic.MoudlePlay.PetLogic.EventDelegateWarSpriteBackResult -= WarSpriteBackResultRefreshRedPoint;
            m_UiLogic.MoudlePlay.PetLogic.EventDelegateWarSpriteBackResult += WarSpriteBackResultRefreshRedPoint;

            m_shInfo = shInfo;
            m_soulHoleOpenType = m_shInfo.PetSoulHoleOpenType;
            // Both calls read m_shInfo, so it has to be stored first. The status sets visibility,
            // and the red dot is then computed on top of it.
            SetOpenStatus();
            RefreshRedPoint();
        }

        private void UpdateItemMaterial(int nItemId)
        {
            ItemBaseData itemInfo;
            // Only items found in ItemBaseData whose type is pet material go on to the open-type
            // check; every other item id is ignored.
            if (LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(nItemId, out itemInfo) && itemInfo != null)
            {
                EItemType eItemType = (EItemType)itemInfo.type;
                if (eItemType == EItemType.EIT_pet_Material && m_shInfo != null)
                {
                    // Any type other than None returns here, so the refresh below runs only for
                    // hole info whose type is None.
                    if (E_PetSoulHoleOpenType.None != m_shInfo.PetSoulHoleOpenType)
                    {
                        return;
                    }
                    RefreshRedPoint();
                }
            }
        }

        private void WarSpriteBackResultRefreshRedPoint(int backSoulId)
        {
            // The returned soul id is not consulted; every return result recomputes this hole's
            // dot.
            RefreshRedPoint();
        }
        public void RefreshRedPoint()
        {
            if (m_shInfo != null)
            {
                // Nothing changes while no hole info is stored; otherwise the dot mirrors
                // bRedPoint.
                CommonDesigner.SetObjectVisable(m_uiRedPoint, bRedPoint());
            }
        }
        private bool bRedPoint()
        {
            switch (m_soulHoleOpenType)
            {
                //锁
                case E_PetSoulHoleOpenType.lockHole:
                    // Locked hole: the dot shows once the bag count, with bind state ignored,
                    // reaches the required amount. For example, with nValue 3, holding 3 gives
                    // true and holding 2 gives false.
                    if (m_shInfo.OpenLockNeedProp != null)
                    {
                        int itemCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_shInfo.OpenLockNeedProp.nID);
                        if (itemCount >= m_shInfo.OpenLockNeedProp.nValue)
                        {
                            return true;
                        }
                    }
                    break;
                //可镶嵌
                case E_PetSoulHoleOpenType.canInlay:
                    // Inlay-ready hole: the dot shows if any backpack soul has targetPetId 0. A
                    // null or empty list gives false.
                    List<CPetSoulSpriteBagInfo> infoList = m_UiLogic.MoudlePlay.PetLogic.PetSoulBackPackSpriteInfoList;
                    if (infoList != null)
                    {
                        for (int i = 0; i < infoList.Count; i++)
                        {
                            //targetPetId为0
                            if (infoList[i].targetPetId == 0)
                            {
                                return true;
                            }
                        }
                    }
                    break;
                //不红点
                case E_PetSoulHoleOpenType.sameCamp:
                    // A hole that already holds a soul, None, and any other value never show the
                    // dot.
                    break;
                default:
                    break;
            }
            return false;
        }

        public void OpenRedPoint(bool isActive)
        {
            // Sets the dot directly without bRedPoint; a later RefreshRedPoint call overrides it.
            CommonDesigner.SetObjectVisable(m_uiRedPoint, isActive);
        }

        /// <summary>
        /// 设置战魂槽状态
        /// </summary>
        private void SetOpenStatus()
        {
            // Each handled case shows exactly one of the condition, property and inlay roots. None
            // and any other value leave every root as it was.
            switch (m_shInfo.PetSoulHoleOpenType)
            {
                // 可开启（道具开锁）
                case E_PetSoulHoleOpenType.lockHole:
                    CommonDesigner.SetObjectVisable(m_uiTiaoJianRoot, true);
                    CommonDesigner.SetObjectVisable(m_uiShuXingRoot, false);
                    CommonDesigner.SetObjectVisable(m_uiXiangQianRoot, false);
                    CommonDesigner.SetObjectVisable(m_uiSoulBg, false);
                    CommonDesigner.SetObjectVisable(m_uiSoulIcon, false);
                    // Empty holes hide the soul background and icon and reset the quality frame to
                    // 1.
                    SetQualityIcon(m_uiSoulQuality, 1);
                    //设置道具
                    if (m_ItemPanel != null && m_shInfo.OpenLockNeedProp != null)
                    {
                        m_ItemPanel.UiLogic = UiLogic;
                        ItemBaseData itemInfo;
                        // The lookup result is not checked; a missing id leaves itemInfo null, and
                        // it is passed on as it is.
                        LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(m_shInfo.OpenLockNeedProp.nID, out itemInfo);
                        m_ItemPanel.SetItemData(itemInfo, m_shInfo.OpenLockNeedProp.nValue);
                    }
                    break;
                //可镶嵌
                case E_PetSoulHoleOpenType.canInlay:
                    CommonDesigner.SetObjectVisable(m_uiTiaoJianRoot, false);
                    CommonDesigner.SetObjectVisable(m_uiShuXingRoot, false);
                    CommonDesigner.SetObjectVisable(m_uiXiangQianRoot, true);
                    CommonDesigner.SetObjectVisable(m_uiSoulBg, false);
                    CommonDesigner.SetObjectVisable(m_uiSoulIcon, false);
                    SetQualityIcon(m_uiSoulQuality, 1);
                    break;
                // 显示当前带有的战魂属性
                case E_PetSoulHoleOpenType.sameCamp:
                    CommonDesigner.SetObjectVisable(m_uiTiaoJianRoot, false);
                    CommonDesigner.SetObjectVisable(m_uiShuXingRoot, true);
                    CommonDesigner.SetObjectVisable(m_uiXiangQianRoot, false);
                    //显示战魂
                    if (m_shInfo.soulSpriteId > 0 && m_shInfo.PetSoulTempLate != null)
                    {
                        CommonDesigner.SetObjectVisable(m_uiSoulBg, true);
                        CommonDesigner.SetObjectVisable(m_uiSoulIcon, true);
                        SetIcon(m_uiSoulBg, m_shInfo.PetSoulTempLate.nSoulIcon);
                        // A pet template, when present, supplies both the icon and the quality.
                        // Without one, the soul template's general icon and color are used.
                        SetIcon(m_uiSoulIcon, m_shInfo.PetTempLate != null ? m_shInfo.PetTempLate.nPetIcon : m_shInfo.PetSoulTempLate.nGeneralSoulIcon);
                        SetQualityIcon(m_uiSoulQuality, m_shInfo.PetTempLate != null ? m_shInfo.PetTempLate.nPetQuality : m_shInfo.PetSoulTempLate.nGeneralSoulColor);
                        if (m_uiSoulName != null)
                        {
                            m_uiSoulName.text = CTools.GetTextByStrID(m_shInfo.PetSoulTempLate.nSoulName);
                        }
                        RefreshSoulDesc();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 刷新战魂描述
        /// </summary>
        public void RefreshSoulDesc()
        {
            if (m_uiSoulDesc!=null)
            {
                // Reads m_shInfo without a check, so this needs a prior SetUp with non-null info.
                m_uiSoulDesc.text = m_shInfo.GetSoulDesc();
            }
        }


        private void OnClickSoul(GameObject go)
        {
            switch (m_soulHoleOpenType)
            {
                // 开启
                case E_PetSoulHoleOpenType.lockHole:
                    // The item count is checked again at click time. With enough items, the open
                    // request goes out with the pet id and slot; with too few, a notice is shown
                    // instead.
                    if (m_shInfo != null && m_shInfo.OpenLockNeedProp != null)
                    {
                        int bagItemCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_shInfo.OpenLockNeedProp.nID);
                        if (bagItemCount >= m_shInfo.OpenLockNeedProp.nValue)
                        {
                            m_UiLogic.SendOpenPetSoulHoleMsg2339(m_shInfo.petId, m_shInfo.soulPos);
                        }
                        else
                        {
                            m_UiLogic.MoudlePlay.ShowNotice(90174852);
                        }
                    }
                    break;
                // 可镶嵌
                case E_PetSoulHoleOpenType.canInlay:
                    // 战魂背包 
                    CPetSoulXQXXInfo backPackInfo = new CPetSoulXQXXInfo();
                    // The inlay-ready case and the filled case both build the same four-field
                    // context and open the backpack with it.
                    backPackInfo.targetPetId = m_shInfo.petId;
                    backPackInfo.soulPosIndex = m_shInfo.soulPos;
                    backPackInfo.soulSpriteId = m_shInfo.soulSpriteId;
                    backPackInfo.soulLevel = m_shInfo.soulLevel;
                    m_UiLogic.MoudlePlay.PetLogic.UiPetWarSoulBackPackLogic.OpenBackPack(backPackInfo);
                    break;
                // 已镶嵌战魂
                case E_PetSoulHoleOpenType.sameCamp:
                    CPetSoulXQXXInfo strengInfo = new CPetSoulXQXXInfo();
                    strengInfo.targetPetId = m_shInfo.petId;
                    strengInfo.soulPosIndex = m_shInfo.soulPos;
                    strengInfo.soulSpriteId = m_shInfo.soulSpriteId;
                    strengInfo.soulLevel = m_shInfo.soulLevel;
                    m_UiLogic.MoudlePlay.PetLogic.UiPetWarSoulBackPackLogic.OpenBackPack(strengInfo);
                    break;
                default:
                    break;
            }
        }

        //设置播放解锁特效
        public void SetPlayOpenLockEffect()
        {
            //特效
            if (m_uiEffectRoot != null)
            {
                // Deactivating and then activating makes the effect root go through activation
                // again even when it was already active.
                m_uiEffectRoot.SetActive(false);
                m_uiEffectRoot.SetActive(true);
            }
        }

        public override void Release()
        {
            // Clears the hole info and open type so RefreshRedPoint and the material handler stop
            // acting on this hole, then unsubscribes both handlers added in SetUp.
            base.Release();
            m_shInfo = null;
            m_soulHoleOpenType = E_PetSoulHoleOpenType.None;
            //解锁材料监听
            m_UiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateItemMaterial;
            //收回战魂监听
            m_UiLogic.MoudlePlay.PetLogic.EventDelegateWarSpriteBackResult -= WarSpriteBackResultRefreshRedPoint;

            // Releases the unlock-item panel, then releases and hides the effect root so no effect
            // stays visible on a reused panel.
            if (m_ItemPanel != null)
            {
                m_ItemPanel.Release();
            }
            if (m_uiEffectRoot != null)
            {
                m_uiEffectRoot.Release();
                m_uiEffectRoot.SetActive(false);
            }
        }
    }
}
