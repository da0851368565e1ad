/// <summary>
/// UiPetWarSoulListModelPanel.cs
/// 战魂宠物列表模块标签
/// </summary>

using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Pet row in the war soul list. SetUp stores the pet info and a click callback, then draws the
    /// name, the battle marker, the icons and the filled soul slots. The red point is kept in step
    /// with item changes through the item logic's EventUpdateMaterial, which Release unsubscribes
    /// from.
    /// </summary>
    public class UiPetWarSoulListModelPanel : NGUIPanelBase
    {
        #region U组件元素

        //宠物的碰撞
        [Tooltip("宠物的碰撞")]
        [SerializeField]
        private UIToggle m_uiPetColliderToggle;

        //宠物头像
        [Tooltip("宠物头像")]
        [SerializeField]
        private RenlabexUISprite m_uiPetIcon;

        //宠物品质背景
        [Tooltip("宠物品质背景")]
        [SerializeField]
        private UISprite m_uiPetQualityBg;

        //宠物名字
        [Tooltip("宠物名字")]
        [SerializeField]
        private UILabel m_uiPetName;

        //上阵图标
        [Tooltip("上阵图标")]
        [SerializeField]
        private GameObject m_uiPetBattleIcon;

        //宠物战魂Icon
        [Tooltip("宠物战魂Icon")]
        [SerializeField]
        private List<RenlabexUISprite> m_uiSoulIcon;

        //宠物红点
        [Tooltip("宠物的红点")]
        [SerializeField]
        private GameObject m_uiRedPoint;

        //宠物选中的标志
        [Tooltip("宠物选中的标志")]
        [SerializeField]
        private GameObject m_uiPetSelect;

        #endregion

        /// <summary>
        /// 回调函数
        /// </summary>
        private Action<CPetWarSoulSpriteInfo, UiPetWarSoulListModelPanel> EventCallMe;
        /// <summary>
        /// 战魂宠物数据
        /// </summary>
        private CPetWarSoulSpriteInfo m_aSoulPetModel;
        /// <summary>
        /// 是否选中
        /// </summary>
        private bool m_bSelect;
        /// <summary>
        /// 有红点没有
        /// </summary>
        private bool m_bRedPoint;

        /// <summary>
        /// Set by SetUp and used for the event subscription and the backpack list. Release also
        /// uses it, so Release expects SetUp to have run first.
        /// </summary>
        private UiPetWarSoulLogic m_UiLogic;

        public void SetUp(CPetWarSoulSpriteInfo aSoulModel, Action<CPetWarSoulSpriteInfo, UiPetWarSoulListModelPanel> callBack, bool bSelect = false, bool bRedPoint = false)
        {
            if (aSoulModel == null)
                return;
            // Removing before adding keeps exactly one subscription when a recycled row is set up
            // again.
            m_UiLogic = UiLogic as UiPetWarSoulLogic;
            m_UiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateItemMaterial;
            m_UiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial += UpdateItemMaterial;
            m_aSoulPetModel = aSoulModel;
            EventCallMe = callBack;
            m_bSelect = bSelect;
            m_bRedPoint = bRedPoint;

            if (m_uiPetColliderToggle != null)
            {
                m_uiPetColliderToggle.startsActive = false;
                m_uiPetColliderToggle.Set(false);
                // onClick is assigned, which replaces any handler from an earlier SetUp.
                UIEventListener.Get(m_uiPetColliderToggle.gameObject).onClick = OnClickMe;
            }

            UpdateParam();
            // The red point is worked out after drawing, from the current hole states and item
            // counts.
            RefreshRedPoint();
        }


        public override void Release()
        {
            // Unsubscribes first so a released row stops reacting to item changes.
            m_UiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateItemMaterial;
            EventCallMe = null;
            m_aSoulPetModel = null;
            m_bSelect = false;
            m_bRedPoint = false;
            base.Release();
        }


        /// <summary>
        /// 物品变化
        /// </summary>
        /// <param name="_itemID"></param>
        private void UpdateItemMaterial(int _itemID)
        {
            // Only items of type ePetWarSoulBag matter. For such an item, the red point is
            // refreshed once for each hole in the Open_Lock state, and not at all when no hole is
            // in that state.
            ItemBaseData data = null;
            // Item ids missing from the table are ignored.
            if (AData<ItemBaseData>.Dict.TryGetValue(_itemID, out data) && data != null)
            {
                EItemType type = (EItemType)data.type;
                if (type == EItemType.ePetWarSoulBag && m_aSoulPetModel != null)
                {
                    List<CPetWarSoulHoleInfo> aHoleList = m_aSoulPetModel.petSoulHoleInfo;
                    for (int i = 0; i < aHoleList.Count; i++)
                    {
                        E_PetSoulHoleOpenType openType = aHoleList[i].PetSoulHoleOpenType;
                        if (openType == E_PetSoulHoleOpenType.ePetSoulHoleOpenType_Open_Lock)
                        {
                            RefreshRedPoint();
                            continue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 刷新是否红点
        /// </summary>
        public void RefreshRedPoint()
        {
            if (m_aSoulPetModel != null)
            {
                // While no pet is set nothing changes, so the red point keeps its last state.
                CommonDesigner.SetObjectVisable(m_uiRedPoint, bRedPoint());
            }
        }

        /// <summary>
        /// 是否红点
        /// </summary>
        /// <returns></returns>
        private bool bRedPoint()
        {
            // Returns true at the first hole that can act. That is either an Open_Lock hole whose
            // unlock item count (bind ignored) reaches the needed value, or an Install_Wait hole
            // while the backpack holds a soul with targetPetId 0. For example, if the unlock needs
            // 3 and the player has 3, it returns true. Error and all other states never count.
            if (m_aSoulPetModel != null)
            {
                List<CPetWarSoulHoleInfo> aHoleList = m_aSoulPetModel.petSoulHoleInfo;
                CPetSoulSpriteBagInfo data;
                for (int i = 0; i < aHoleList.Count; i++)
                {
                    E_PetSoulHoleOpenType openType = aHoleList[i].PetSoulHoleOpenType;
                    switch (openType)
                    {
                        case E_PetSoulHoleOpenType.ePetSoulHoleOpenType_Open_Lock:
                            {
                                var haveCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aHoleList[i].OpenLockNeedProp.nID, true);
                                if (haveCount >= aHoleList[i].OpenLockNeedProp.nValue)
                                {
                                    return true;
                                }
                                // This break leaves only the switch; the loop goes on to the next
                                // hole.
                                break;
                            }
                        case E_PetSoulHoleOpenType.ePetSoulHoleOpenType_Install_Wait:
                            // The backpack list is the same for every Install_Wait hole, so a
                            // single soul with targetPetId 0 lights the red point on any pet that
                            // has a waiting hole.
                            List<CPetSoulSpriteBagInfo> aSortVoldStage = m_UiLogic.MoudlePlay.PetLogic.PetSoulBackPackSpriteInfoList;
                            if (aSortVoldStage != null)
                            {
                                for (int j = 0; j < aSortVoldStage.Count; j++)
                                {
                                    data = aSortVoldStage[j];
                                    if (data.targetPetId == 0)
                                    {
                                        return true;
                                    }
                                }
                            }
                            break;
                        case E_PetSoulHoleOpenType.ePetSoulHoleOpenType_Error:
                        default:
                            break;
                    }
                }
            }
            return false;
        }

        public void UpdateParam()
        {
            // Without a template nothing is drawn, so the row keeps whatever it showed before.
            if (m_aSoulPetModel == null || m_aSoulPetModel.PetTempLate == null)
                return;

            if (m_uiPetName != null)
            {
                m_uiPetName.text = TxtData.GetItemNameFormatedByQuality(m_aSoulPetModel.PetTempLate.nPetQuality, m_aSoulPetModel.PetName);
            }

            CommonDesigner.SetObjectVisable(m_uiPetBattleIcon, m_aSoulPetModel.isInBattle);
            SetIcon(m_uiPetIcon, m_aSoulPetModel.PetTempLate.nPetIcon);
            SetQualityIcon(m_uiPetQualityBg, m_aSoulPetModel.PetTempLate.nPetQuality);
            SetSoulIconGray();
        }

        /// <summary>
        /// 设置战魂icon灰图
        /// </summary>
        public void SetSoulIconGray()
        {
            // Counts the holes holding a soul (soulSpriteId above 0) and un-greys that many icons
            // from the front, greying the rest. If no hole is filled, or there are more filled
            // holes than icons, every icon is grey. For example, with 4 icons and 2 filled holes,
            // icons 0 and 1 are normal and icons 2 and 3 are grey, whichever holes are filled.
            int count = 0;
            for (int i = 0; i < m_aSoulPetModel.petSoulHoleInfo.Count; i++)
            {
                if (m_aSoulPetModel.petSoulHoleInfo[i].soulSpriteId > 0)
                {
                    count = count + 1;
                }
            }
            if (m_uiSoulIcon.Count >= count && count != 0)
            {
                for (int i = 0; i < m_uiSoulIcon.Count; i++)
                {
                    if (i < count)
                    {
                        m_uiSoulIcon[i].gray = false;
                    }
                    else
                    {
                        m_uiSoulIcon[i].gray = true;
                    }
                }
            }
            else
            {
                for (int i = 0; i < m_uiSoulIcon.Count; i++)
                {
                    m_uiSoulIcon[i].gray = true;
                }
            }
        }

        private void OnClickMe(GameObject go)
        {
            if (m_uiPetColliderToggle != null)
            {
                // Sets the toggle to m_bSelect before the callback runs, so a row set up with
                // bSelect false stays unselected when clicked.
                m_uiPetColliderToggle.Set(true && m_bSelect);
            }

            if (EventCallMe != null)
            {
                // The callback receives both the pet info and this row, so the owner can act on
                // the chosen row.
                EventCallMe(m_aSoulPetModel, this);
            }
        }

        /// <summary>
        /// 设置当前选中状态
        /// </summary>
        public void SetUpSelectToggleShow()
        {
            // Applies the m_bSelect value given to SetUp to the toggle again.
            if (m_uiPetColliderToggle != null)
            {
                m_uiPetColliderToggle.Set(true && m_bSelect);
            }
        }
    }
}
