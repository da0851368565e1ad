/*
 * Fills one row of a help list from a CAdventureHelpListInfo. The row shows the role's head icon,
 * name and sex icon, the order name formatted by quality, a set of reward slots and one slot for
 * the cargo the order needs. Init must run before SetupHelpItem, because SetupHelpItem does
 * nothing until Init has stored the window logic in m_iUiLogic. The row's role id is compared with
 * the local player's. That choice decides which reward array is shown and whether the help button
 * appears. The needed-cargo slot compares the player's held count with the needed count, colours
 * the number and greys or enables the help button, and SetNeedHelpItemInfo can be called again
 * alone to redo that check.
 */
using Assets;
using RENLABEX.Data;
using RENLABEX.Game;

using LiteCommon;
using LiteExtra;

using System;
using System.Collections.Generic;
using UnityEngine;


namespace RENLABEX.Ui
{
    public class UiUnionOrderHelpItemPanel : UiItemCommonPanelBase
    {
        /// <summary>
        /// Holds the three widgets of one cargo slot. It is serializable so the inspector can
        /// assign it both as a single field and as list entries.
        /// </summary>
        [Serializable]
        public class UiUnionHelpListItemPanel
        {
            [SerializeField]
            [TooltipAttribute("物资icon ")]
            public RenlabexUISprite m_uiSpriteCargoIcon = null;
            [SerializeField]
            [TooltipAttribute("物资数量")]
            public UILabel m_uiLabelCargoNum = null;
            [SerializeField]
            [TooltipAttribute("物资品质")]
            public RenlabexUISprite m_uiSpriteCargoQualityBg = null;


        }

        [SerializeField]
        [TooltipAttribute("角色头像")]
        private RenlabexUISprite m_uiSpriteRoleHeadIcon = null;
        [SerializeField]
        [TooltipAttribute("角色名字")]
        private UILabel m_uiLabelRoleName = null;
        [SerializeField]
        [TooltipAttribute("角色性别图标")]
        private RenlabexUISprite m_uiSpriteRoleSex = null;
        [SerializeField]
        [TooltipAttribute("订单name")]
        private UILabel m_uiLabelOrderName = null;
        [SerializeField]
        [TooltipAttribute("求助物品信息bg")]
        private RenlabexUISprite m_uiSpriteOrderHelpItem = null;
        [SerializeField]
        [TooltipAttribute("求助物品信息")]
        private UiUnionHelpListItemPanel m_uiUnionHelpListItemPanel = null;
        [SerializeField]
        [TooltipAttribute("帮助按钮")]
        private UIButton m_uiBtnHelp = null;
        [SerializeField]
        [TooltipAttribute("帮助按钮底图")]
        private RenlabexUISprite m_uiSpriteHelpBtnBg = null;
        [SerializeField]
        [TooltipAttribute("求助物品collider")]
        private Transform m_traHelpItemCollider = null;

        [SerializeField]
        [TooltipAttribute("奖励信息")]
        private List<UiUnionHelpListItemPanel> m_ltUnionHelpListItemPanel = new List<UiUnionHelpListItemPanel>();


        /// <summary>
        /// Set only when UiLogic is a UiUnionOrderHelpListLogic, because the as cast yields null
        /// for any other type; while null, SetupHelpItem, SetNeedHelpItemInfo and OnClickHelp do
        /// nothing.
        /// </summary>
        private UiUnionOrderHelpListLogic m_iUiLogic = null;

        /// <summary>
        /// Last info passed to SetupHelpItem; read by both click handlers and by
        /// SetNeedHelpItemInfo.
        /// </summary>
        private CAdventureHelpListInfo m_aUnionOrderHelpListInfo = null;
        public CAdventureHelpListInfo aUnionOrderHelpListInfo
        {
            get { return m_aUnionOrderHelpListInfo; }
        }

        public override void Init()
        {
            if (this.UiLogic != null)
            {
                m_iUiLogic = this.UiLogic as UiUnionOrderHelpListLogic;
            }

            if (m_uiBtnHelp != null)
            {
                ToolsForUI.AddClickEvent(m_uiBtnHelp.gameObject, OnClickHelp);
            }
            
            if (m_traHelpItemCollider != null)
            {
                ToolsForUI.AddClickEvent(m_traHelpItemCollider.gameObject, OnClickHelpItem);
            }


            base.Init();
        }

        public void SetupHelpItem(CAdventureHelpListInfo aUnionOrderHelpListInfo)
        {
            // A null info or missing logic leaves the row showing whatever it was last set up
            // with.
            if (m_iUiLogic != null && aUnionOrderHelpListInfo != null)
            {
                m_aUnionOrderHelpListInfo = aUnionOrderHelpListInfo;

                if (m_uiSpriteRoleHeadIcon != null)
                {
                    RoleBase aRoleBaseData = null;
                    // TryGetValue leaves aRoleBaseData null for an unknown career, so the head
                    // icon keeps its previous sprite.
                    AData<RoleBase>.Dict.TryGetValue(aUnionOrderHelpListInfo.nRoleCareer,out aRoleBaseData);
                    if (aRoleBaseData != null)
                    {
                        SetIcon(m_uiSpriteRoleHeadIcon, aRoleBaseData.GetHeadIconBySex((E_Sex)aUnionOrderHelpListInfo.nRoleSex));
                    }


                }

                if (m_uiLabelRoleName != null)
                {
                    m_uiLabelRoleName.text = aUnionOrderHelpListInfo.strRoleName;
                }

                if (m_uiSpriteRoleSex != null)
                {
                    // Stays 0 for any sex value other than 0 or 1, and SetIcon is then given 0.
                    int nResId = 0;
                    if (aUnionOrderHelpListInfo.nRoleSex == 0)
                    {
                        nResId = 91202386;
                        
                    }
                    else if (aUnionOrderHelpListInfo.nRoleSex == 1)
                    {
                        nResId = 91202387;
                    }


                    SetIcon(m_uiSpriteRoleSex, nResId);
					// Recalculates the sprite's NGUI anchors after its sprite has been swapped.
					m_uiSpriteRoleSex.UpdateAnchors();
				}


                // Stays null when the local role info is missing, and then the reward slots are
                // skipped.
                OrderCargoCosts[] arrCargoRewards = null;
                if  (m_uiLabelOrderName != null && aUnionOrderHelpListInfo.aUnionOrderTempData != null)
                {
                    int nQuality = aUnionOrderHelpListInfo.aUnionOrderTempData.order_quality;
                    // The GetUnionOrderQualityTxt result is null for qualities outside its four
                    // cases.
                    m_uiLabelOrderName.text = TxtData.GetItemNameFormatedByQuality(aUnionOrderHelpListInfo.aUnionOrderTempData.order_quality, GetUnionOrderQualityTxt((E_Quality)nQuality));
                }



                if (m_iUiLogic.MoudlePlay.RoleInfo != null && m_aUnionOrderHelpListInfo !=null)
                {
                    int nLocalRoleId = m_iUiLogic.MoudlePlay.RoleInfo.RoleId;
                    // On the player's own order the help button is hidden and arrCargoRewards is
                    // shown; on another player's order the button is shown and arrHelpOtherRewards
                    // is shown instead.
                    if (nLocalRoleId == m_aUnionOrderHelpListInfo.nRoleId)
                    {
                        if (m_uiBtnHelp != null)
                        {
                            m_uiBtnHelp.gameObject.SetActive(false);
                        }

                        arrCargoRewards = aUnionOrderHelpListInfo.aUnionOrderCargoData.arrCargoRewards;
                    }
                    else
                    {
                        if (m_uiBtnHelp != null)
                        {
                            m_uiBtnHelp.gameObject.SetActive(true);
                        }

                        arrCargoRewards = aUnionOrderHelpListInfo.aUnionOrderCargoData.arrHelpOtherRewards;

                    }
                }



                if (m_ltUnionHelpListItemPanel != null && arrCargoRewards != null)
                {
                    // Example: 3 slots and 3 rewards fill slot i from reward i; 3 slots and 2
                    // rewards log an error and fill none.
                    if (m_ltUnionHelpListItemPanel.Count == arrCargoRewards.Length)
                    {

                        for (int i = 0; i < m_ltUnionHelpListItemPanel.Count; i++)
                        {
                            int nItemId = arrCargoRewards[i].nItemd;
                            int nItemNum = arrCargoRewards[i].nItemNum;

                            ItemBaseData aItemData = AData<ItemBaseData>.Dict[nItemId];
                            if (aItemData != null)
                            {
                                SetHelpItemInfo(m_ltUnionHelpListItemPanel[i], aItemData, nItemNum);
                            }
                        }

                    }
                    else
                    {
                        BLog.E("订单帮助奖励长度不一致");
                    }
                }
                
                // Runs even when the reward slots were skipped, so the needed-cargo slot and
                // button state are always refreshed.
                SetNeedHelpItemInfo();
            }
        }

        /// <summary>
        /// Reads the single cost entry in arrCargoCosts and draws it with IsCompare set, which also
        /// sets the help button's enabled state. The designer calls this again on every material
        /// update, so it relies on m_aUnionOrderHelpListInfo having been stored by SetupHelpItem.
        /// </summary>
        public void SetNeedHelpItemInfo()
        {
            if (m_iUiLogic == null)
            {
                return;
            }


            CUnionOrderInfo aUnionOrderInfo = m_iUiLogic.aUnionOrderInfo;
            if (aUnionOrderInfo != null && aUnionOrderHelpListInfo.aUnionOrderCargoData != null)
            {
                if (m_uiUnionHelpListItemPanel != null && aUnionOrderHelpListInfo.aUnionOrderCargoData.arrCargoCosts != null)
                {
                    int nItemId = aUnionOrderHelpListInfo.aUnionOrderCargoData.arrCargoCosts.nItemd;
                    int nItemNum = aUnionOrderHelpListInfo.aUnionOrderCargoData.arrCargoCosts.nItemNum;

                    ItemBaseData aItemData = AData<ItemBaseData>.Dict[nItemId];
                    if (aItemData != null)
                    {
                        SetHelpItemInfo(m_uiUnionHelpListItemPanel, aItemData, nItemNum, true);

                        if (m_uiSpriteOrderHelpItem != null)
                        {
                            // This background takes its quality from the item as listed, not from
                            // the item it may resolve to inside SetHelpItemInfo.
                            SetQualityIcon(m_uiSpriteOrderHelpItem,aItemData.quality);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// An item of type Quality is first swapped for the item whose id is in para1, and that
        /// item supplies the icon, the quality background and the held count. The non-compare count
        /// still formats from the item as passed in.
        /// </summary>
        private void SetHelpItemInfo(UiUnionHelpListItemPanel uiUnionHelpListItemPanel, ItemBaseData aItemData, int nNum,bool IsCompare = false)
        {

            if (uiUnionHelpListItemPanel != null && aItemData != null)
            {



                ItemBaseData aItemBaseData = aItemData;
                if (aItemData.type == (int)EItemType.Quality)
                {
                    // para1 must hold an integer id, because int.Parse throws on any other text.
                    int temp = int.Parse(aItemData.para1);
                    aItemBaseData = AData<ItemBaseData>.Dict[temp];
                }


                if (uiUnionHelpListItemPanel.m_uiSpriteCargoIcon != null)
                {
                    SetIcon(uiUnionHelpListItemPanel.m_uiSpriteCargoIcon, aItemBaseData.icon.SourcePath);
                }


                if (uiUnionHelpListItemPanel.m_uiLabelCargoNum != null)
                {
                    string strNum = nNum.ToString();


                    // The compare path wraps the needed number in NGUI colour tags [rrggbb]…[-].
                    // Example: needing 5 while holding 7 gives "[42fd7a]5[-]" and enables the
                    // button; holding 3 gives "[fe4366]5[-]" and disables it.
                    if (IsCompare)
                    {
                        bool IsEnough = false;
                        int nGetItemNum = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aItemBaseData.iId,true);
                        if (nGetItemNum >= nNum)
                        {
                            strNum = "[42fd7a]" + nNum + "[-]";
                            IsEnough = true;
                        }
                        else
                        {
                            strNum = "[fe4366]" + nNum + "[-]";
                            IsEnough = false;
                        }


                        SetBtnGray(IsEnough);
                    }
                    else
                    {
                        // Outside comparison, the text comes from SetNomalItemNum using the
                        // weight-limit mode and the local role's nWeight.
                        strNum = ToolsForUI.SetNomalItemNum(E_WeightOrLevel.WeightLimit, aItemData, nNum, m_iUiLogic.MoudlePlay.RoleInfo.nWeight).ToString();

                    }

                    uiUnionHelpListItemPanel.m_uiLabelCargoNum.text = strNum;
                }
                
                if (uiUnionHelpListItemPanel.m_uiSpriteCargoQualityBg != null)
                {
                    SetQualityIcon(uiUnionHelpListItemPanel.m_uiSpriteCargoQualityBg, aItemBaseData.quality);
                }

            }

        }

        /// <summary>
        /// true makes the button usable, false greys its background and disables its collider,
        /// since NGUI delivers clicks through the collider.
        /// </summary>
        private void SetBtnGray(bool IsTrue)
        {
            if (m_uiSpriteHelpBtnBg != null)
            {
                m_uiSpriteHelpBtnBg.gray = !IsTrue;
            }
            if (m_uiBtnHelp != null)
            {
                Collider collider = m_uiBtnHelp.GetComponent<Collider>();
                collider.enabled = IsTrue;
            }
        }
        
        /// <summary>
        /// Sends the stored info to the logic; before the first successful SetupHelpItem this is a
        /// no-op.
        /// </summary>
        private void OnClickHelp(GameObject go)
        {
            if (m_iUiLogic != null && m_aUnionOrderHelpListInfo != null)
            {
                m_iUiLogic.SendHelpOtherOrderMsg(m_aUnionOrderHelpListInfo);
            }
        }

        /// <summary>
        /// Looks up the cargo data again by nOrderCargoId and opens the tip for the cost item as
        /// listed, without the Quality-type resolution used for display.
        /// </summary>
        private void OnClickHelpItem(GameObject go)
        {
            if (m_aUnionOrderHelpListInfo != null)
            {
                UnionOrderCargoData aUnionOrderCargoData = AData<UnionOrderCargoData>.Dict[m_aUnionOrderHelpListInfo.nOrderCargoId];
                if (aUnionOrderCargoData != null)
                {
                    if (aUnionOrderCargoData.arrCargoCosts != null)
                    {
                        int nItemId = aUnionOrderCargoData.arrCargoCosts.nItemd;
                        ItemBaseData aItemData = AData<ItemBaseData>.Dict[nItemId];
                        if (aItemData != null)
                        {
                            m_iUiLogic.MoudlePlay.ItemLogic.ItemCommonTipsLogic.OpenWithItemData(aItemData, m_iUiLogic);

                        }
                    }
                }
            }
        }


        /// <summary>
        /// Maps four qualities to their text ids; every other quality returns null.
        /// </summary>
        public string GetUnionOrderQualityTxt(E_Quality eQuality)
        {
            string strTxt = null;

            switch (eQuality)
            {
                case E_Quality.E_Quality_Orange:
                    strTxt = CTools.GetTextByStrID(90097412);
                    break;
                case E_Quality.E_Quality_Purple:
                    strTxt = CTools.GetTextByStrID(90097411);
                    break;
                case E_Quality.E_Quality_Red:
                    strTxt = CTools.GetTextByStrID(90097414);
                    break;
                case E_Quality.E_Quality_White:
                    strTxt = CTools.GetTextByStrID(90097413);
                    break;
                default:
                    break;
            }


            return strTxt;
        }


    }
}
