/*
 * Fills a warehouse item detail view from an item's base data and a warehouse entry, and handles
 * its buy button. Setup stores the item data and the entry's id, then writes the icon, quality,
 * name, description, price and currency icon into whichever widgets are assigned. It then calls
 * SetupItemByData, which adds the career and level rows and chooses between a sort-based type row
 * and an equipment row. Buy reads the stored item data and id later, so Setup must run before it,
 * and Init must have run so that the logic reference and the module used for the notice are set.
 */
using System;
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiWareHouseItemDetialPanel : UiItemCommonPanelBase
    {
        [Header("物品Icon")]
        public UISprite m_uiSpriteItemIcon;

        [Header("物品品质")]
        public UISprite m_uiSpriteQuailty;

        [Header("物品品质底图")]
        public RenlabexUISprite m_uiSpriteItemQualityBg;

        [Header("物品名字")]
        public UILabel m_uiLabelName;

        [Header("职业")]
        public UILabel m_uiLabelItemCareer;

        [Header("type类型")]
        public UILabel m_uiLabelItemType;

        [Header("等级")]
        public UILabel m_uiLabelItemLevel;

        [Header("分类")]
        public UILabel m_uiLabelItemStyle;

        [Header("物品描述")]
        public UILabel m_uiLabelDesc;

        [Header("物品价格")]
        public UILabel m_uiLabelPrice;

        [Header("货币Icon")]
        public UISprite m_uiSpriteMoney;

        [Header("购买按钮")]
        public UIButton m_BtnBuy;

        /// <summary>
        /// Set in Init by casting UiLogic, so it is null when the panel's logic is any other type,
        /// and Buy then does nothing.
        /// </summary>
        UiUnionWareHouseLogic m_aUiLogic;

        /// <summary>
        /// Taken from CGameMaster in Init and used only by Buy to show the notice; Setup and the
        /// row methods use the module passed to them instead.
        /// </summary>
        private CMoudlePlay aMoudlePlay = null;
        /// <summary>
        /// Kept by Setup for Buy: the price check reads this item data and the purchase request
        /// sends m_itemId.
        /// </summary>
        private ItemBaseData m_nItemBaseData;
        private String m_itemId;

        public override void Init()
        {
            aMoudlePlay = CGameMaster.Instance.MoudlePlay;
            m_aUiLogic = UiLogic as UiUnionWareHouseLogic;
            base.Init();
        }

        //设置物品名字职业个数加载物品
        public void Setup(CMoudlePlay aMoudlePlay, ItemBaseData aItemData, CUnionHouseItemInfo aUnionItemInfo)
        {
            // Stored before the null check, so a null item also replaces the item that Buy would
            // read.
            m_nItemBaseData = aItemData;
            if (aItemData == null)
            {
                // With no item only the tag is changed; every widget keeps what it showed before.
                SetTag(null);
                return;
            }
            SetTag(aItemData);

            // aUnionItemInfo is read only for its id, which Buy later sends to the warehouse
            // logic.
            m_itemId = aUnionItemInfo.strId;

            // Each widget is optional: a slot left unassigned in the inspector is skipped rather
            // than written.
            if (null != m_uiSpriteItemIcon)
            {
                SetIcon(m_uiSpriteItemIcon, aItemData.icon);
            }

            if (null != m_uiSpriteQuailty)
            {
                SetQualityIcon(m_uiSpriteQuailty, aItemData.quality);
            }

            if (null != m_uiSpriteItemQualityBg)
            {
                SetQualityBgIcon(m_uiSpriteItemQualityBg, aItemData.quality);
            }

            // The name is formatted by quality and is skipped when it is null, leaving the old
            // name in place.
            if (null != m_uiLabelName && aItemData.name != null)
            {
                m_uiLabelName.text = TxtData.GetItemNameFormatedByQuality(aItemData.quality, aItemData.name);
            }

            // Fills the career, level and type rows using the module passed to Setup, not the
            // field set in Init.
            SetupItemByData(aMoudlePlay, aItemData);

            if (null != m_uiLabelDesc)
            {
                m_uiLabelDesc.text = aItemData.desc;
            }

            if (null != m_uiLabelPrice)
            {
                // The price shown is recovery_honor, the same number Buy compares against the
                // player's holdings.
                m_uiLabelPrice.text = aItemData.recovery_honor.ToString();
            }

            if (null != m_uiSpriteMoney)
            {
                SetIcon(m_uiSpriteMoney, SourceData.Dict[91202678].SourcePath);

            }

            if (null != m_BtnBuy)
            {
                // Assigning onClick replaces any earlier handler, so calling Setup again for
                // another item does not stack Buy handlers.
                UIEventListener.Get(m_BtnBuy.gameObject).onClick = Buy;
            }
        }


        /// <summary>
        /// Counts the player's item 50000008 with binding ignored, and if that count is below
        /// recovery_honor it shows a notice and stops; otherwise it asks the warehouse logic to buy
        /// m_itemId. For example, a price of 30 with 25 held shows the notice, while 30 held goes
        /// through because the check is strictly greater.
        /// </summary>
        public void Buy(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                int itemnum = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000008, true);

                if (m_nItemBaseData.recovery_honor > itemnum)
                {

                    aMoudlePlay.ShowNotice(CTools.GetTextByStrID(90162767));
                    return;
                }

                m_aUiLogic.BuyItem(m_itemId);
            }
        }


        /// <summary>
        /// A profession_limited of 0 is shown plainly. A nonzero limit is shown in colour fe4366
        /// when it differs from the player's career and plainly when it matches. With a nonzero
        /// limit and no World.Self, the label is left unchanged.
        /// </summary>
        public void SetItemCareer(CMoudlePlay aModulePlay, ItemBaseData aItemData)
        {
            if (m_uiLabelItemCareer != null)
            {
                string strProfession = null;
                strProfession = UiBagHelper.GetProfessionStrByLimitId(aItemData.profession_limited);
                if (aItemData.profession_limited == 0)
                {
                    m_uiLabelItemCareer.text = strProfession;
                }
                else if (aItemData.profession_limited != 0 && aModulePlay.World.Self != null)
                {
                    if (aModulePlay.World.Self.DataRoleBase.career != aItemData.profession_limited)
                    {
                        m_uiLabelItemCareer.text = "[c][fe4366]" + strProfession + "[-][/c]";
                    }
                    else
                    {
                        m_uiLabelItemCareer.text = strProfession;
                    }
                }
            }
        }
        /// <summary>
        /// Used for every sort except 99: the type label gets the sort name and the style label
        /// gets the subtype name within that sort.
        /// </summary>
        private void ShowItemTypeByNormal(CMoudlePlay aMoudlePlay, ItemBaseData aItemData)
        {
            if (m_uiLabelItemType != null)
            {
                m_uiLabelItemType.text = ItemSortData.GetSortName(aItemData.sort);
            }

            if (m_uiLabelItemStyle != null)
            {
                m_uiLabelItemStyle.text = ItemSortData.GetSubTypeName(aItemData.sort, aItemData.subtype);
            }
        }
        /// <summary>
        /// Used for sort 99, and only when aItemData.equip is set. The type label shows the subtype
        /// name found from the item type and equip type, coloured like the career row, and is
        /// written only when both labels exist.
        /// </summary>
        private void ShowItemWeightByEquip(CMoudlePlay aMoudlePlay, ItemBaseData aItemData)
        {
            EquipBaseData equip = aItemData.equip;
            string strItemType = null;
            if (equip != null)
            {
                if (m_uiLabelItemStyle != null && m_uiLabelItemType != null)
                {
                    strItemType = ItemSortData.GetSubTypeName(aItemData.type, (int)equip.type);

                    if (aItemData.profession_limited == 0)
                    {
                        m_uiLabelItemType.text = strItemType;
                    }

                    if (aItemData.profession_limited != 0 && aMoudlePlay.World.Self != null)
                    {
                        // As in SetItemCareer, the career check is skipped while World.Self is null.
                        if (aMoudlePlay.World.Self.DataRoleBase.career != aItemData.profession_limited)
                        {
                            m_uiLabelItemType.text = "[c][fe4366]" + strItemType + "[-][/c]";
                        }
                        else
                        {
                            m_uiLabelItemType.text = strItemType;
                        }
                    }
                }

                if (m_uiLabelItemStyle != null)
                {
                    // Weights of 11 and up map to consecutive text ids starting at 90012464, so
                    // weight 11 gives 90012464 and 13 gives 90012466; lower weights use one format
                    // text with the weight as its argument.
                    if (equip.weight >= 11)
                    {
                        int textID = 90012464 + equip.weight - 11;
                        m_uiLabelItemStyle.text = CTools.GetTextByStrID(textID);
                    }
                    else
                    {
                        m_uiLabelItemStyle.text = CTools.GetTextByStrID(90095959, equip.weight);
                    }
                }
            }
        }

        /// <summary>
        /// GetPlayerLevel turns level_limited into playerLevel, and its return value picks which of
        /// two texts wraps it. The result is coloured fe4366 when RoleInfo.ComparisonLevel returns
        /// false for the limit.
        /// </summary>
        private void ShowItemLevelLimit(CMoudlePlay aMoudlePlay, ItemBaseData aItemData)
        {
            if (m_uiLabelItemLevel != null)
            {
                int playerLevel = 0;
                string strLevelLimit = null;
                if (CommonLogicDesigner.GetPlayerLevel(aItemData.level_limited, ref playerLevel))
                {
                    strLevelLimit = CTools.GetTextByStrID(90161068, playerLevel.ToString());
                }
                else
                {
                    strLevelLimit = CTools.GetTextByStrID(90161069, playerLevel.ToString());
                }

                if (!aMoudlePlay.RoleInfo.ComparisonLevel(aItemData.level_limited))
                {
                    m_uiLabelItemLevel.text = "[c][fe4366]" + strLevelLimit + "[-][/c]";
                }
                else
                {
                    m_uiLabelItemLevel.text = strLevelLimit;
                }
            }
        }
        /// <summary>
        /// Career and level rows come first; then sort 99 goes to the equipment row and every other
        /// sort goes to the normal type row.
        /// </summary>
        public void SetupItemByData(CMoudlePlay aMoudlePlay, ItemBaseData aItemData)
        {
            if (aItemData != null)
            {
                SetItemCareer(aMoudlePlay, aItemData);
                ShowItemLevelLimit(aMoudlePlay, aItemData);
            }

            if (aItemData.sort != 99)
            {
                ShowItemTypeByNormal(aMoudlePlay, aItemData);
            }
            else if (aItemData.sort == 99)
            {
                ShowItemWeightByEquip(aMoudlePlay, aItemData);
            }
        }
    }
}
