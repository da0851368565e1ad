/*
 * Fills the suit section of an equipment tooltip. A first label lists the suit's part names, each
 * marked as owned or not, and further labels list the property tiers, each styled as reached or
 * not by the owned-part count. Both public Setup overloads look up the suit and end with ReSize.
 * The item overload first picks the equipped list through GetSuitEquiped or GetOtherSuitEquiped,
 * then passes through the two _Setup overloads, GetEquipColoredStr and GetTheSuitDes. SetStrText
 * creates each label from a prefab and tracks it in m_ltLabelPanel for the next clear, and
 * OnReposition fits the background to the laid-out content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSuitPropPanel : NGUIPanelBase
    {
        public UILabel uiLabelTitle;
        public UILabel uiLabelDesc;
        public UITable uiTableDesc;
        /// <summary>
        /// Root whose widget bounds set the background height in OnReposition.
        /// </summary>
        public Transform trsDesc;
        public UISprite uiSpriteBackground;
        /// <summary>
        /// Shows owned parts over existing parts, such as 3/5; the suit-only Setup hides it.
        /// </summary>
        [Tooltip("已拥有个数")] public UILabel m_uiLabelHaveCount;

        /// <summary>
        /// Format strings using NGUI [rrggbb]...[-] color markup. Init replaces these inline
        /// defaults with text from CTools.GetTextByStrID.
        /// </summary>
        private string strTitle = "[87cd58]{0}[-]";
        private string strEquiped = "  [ffc74d]{0}[-]";
        private string strUnEquiped = "  [8F9AB6]{0}[-]";

        /// <summary>
        /// The {0} in both tier titles receives a tier's theSuitID, which is the piece count
        /// compared in GetTheSuitDes.
        /// </summary>
        private string strUnEquipAttrTitle = "[ACB7D4]({0})件：\n"; //未达到
        private string strEquipedAttrTitle = "[ffc74d]({0})件：\n"; //达到
        private string strPropDefault = "    {0}  +{1}";
        /// <summary>
        /// GetTheSuitDes also reassigns this field for every tier, so the value set by Init does
        /// not persist past the first tier build.
        /// </summary>
        private string strPropCustom = "    {0}";


        /// <summary>
        /// Reused builder for the part-name text; _Setup clears it by setting Length to 0.
        /// </summary>
        private StringBuilder m_strMaker = new StringBuilder();
        /// <summary>
        /// Label panels created by SetStrText; they are cleared on each _Setup and on Release.
        /// </summary>
        private List<UiLabelPanel> m_ltLabelPanel = new List<UiLabelPanel>();

        /// <summary>
        /// Subscribes OnReposition so the background follows the table layout. Release removes the
        /// same handler, so Init and Release must be called in pairs.
        /// </summary>
        public override void Init()
        {
            base.Init();

            if (uiTableDesc != null)
            {
                uiTableDesc.onReposition += OnReposition;
            }

            // If a lookup returns an empty string, GetEquipColoredStr returns an empty string for
            // that owned or unowned case.
            strTitle = CTools.GetTextByStrID(90090168);
            strEquiped = CTools.GetTextByStrID(90090169);
            strUnEquiped = CTools.GetTextByStrID(90090170);
            strEquipedAttrTitle = CTools.GetTextByStrID(90090171);
            strUnEquipAttrTitle = CTools.GetTextByStrID(90090172);
            strPropDefault = CTools.GetTextByStrID(90090940);
            strPropCustom = CTools.GetTextByStrID(90090941);
        }

        /// <summary>
        /// Unsubscribes before clearing the labels.
        /// </summary>
        public override void Release()
        {
            if (uiTableDesc != null)
            {
                uiTableDesc.onReposition -= OnReposition;
            }
            RemoveLabelList();
            base.Release();
        }

        /// <summary>
        /// Clearing needs UiLogic; without it the labels stay.
        /// </summary>
        private void RemoveLabelList()
        {
            if (m_ltLabelPanel != null && UiLogic != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltLabelPanel, UiLogic);
            }
        }

        /// <summary>
        /// Formats one part's name as owned or unowned and adds 1 to anHaveCount for an owned part.
        /// A part is owned when the inspected item has its id, or when an equipped item's model id
        /// equals the part id or appears in arrReservInts. For example, part 100 with reserve ids
        /// {101, 102} and equipped ids {7, 102} is owned. Nothing is owned when ltEquiped is null.
        /// </summary>
        private string GetEquipColoredStr(ref int anHaveCount, ItemBaseData itemData, List<CEquipItemInfo> ltEquiped, CEquipItemInfo aEquipItemInfo =null,int[] arrReservInts = null)
        {
            if (itemData == null)
            {
                return string.Empty;
            }
            var IsHave = false;
            if (ltEquiped != null)
            {
                // The inspected item is tested first, so its own part counts even when it is not
                // in ltEquiped.
                if (aEquipItemInfo != null && itemData.iId == aEquipItemInfo.nModelId)
                {
                    IsHave = true;
                }
                else
                {
                    int nItemId = 0;
                    for (int i = 0; i < ltEquiped.Count; i++)
                    {
                        var information = ltEquiped[i];
                        if (information != null)
                        {
                            nItemId = information.aModelData.iId;
                            if (itemData.iId == nItemId)
                            {
                                IsHave = true;
                            }
                            else if (arrReservInts != null && arrReservInts.Contains(nItemId))
                            {
                                    IsHave = true;
                            }
                        }
                        // Stops at the first match, so each part adds at most 1.
                        if (IsHave)
                        {
                            break;
                        }
                    }
                }

            }
            if (IsHave)
            {
                anHaveCount += 1;
                if (!string.IsNullOrEmpty(strEquiped))
                {
                    return string.Format(strEquiped, itemData.name);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(strUnEquiped))
                {
                    return string.Format(strUnEquiped, itemData.name);
                }
            }

            // Also reached when the chosen format string is null or empty.
            return string.Empty;
        }

        //设置全套属性
        internal void Setup(int nSuitId, ItemBaseData aItemBase)
        {
            // Suit-only view without an equipped list. Every part is shown unowned, every tier
            // uses the unreached style, and the count label is hidden.
            if (aItemBase == null)
            {
                return;
            }
            EquipSuitData aDetailInfo = null;
            if (EquipSuitData.Dict.TryGetValue(nSuitId, out aDetailInfo))
            {
                if (aDetailInfo != null)
                {
                    _Setup(nSuitId, null, null);
                    this.GetTheSuitDes(nSuitId);
                    if (m_uiLabelHaveCount != null)
                    {
                        m_uiLabelHaveCount.gameObject.SetActive(false);
                    }
                }
            }
            // Runs even when the suit id is unknown.
            ReSize();
        }

        /// <summary>
        /// Adds one label per tier from GetTheSuitPropInfo: a title with the tier's piece count,
        /// then each property's des_id on its own line. A haveEquitCount of -1 styles every tier as
        /// unreached. Otherwise a tier is reached when the count is at least its theSuitID, so 3
        /// owned with tiers 2, 4 and 6 marks only tier 2 as reached.
        /// </summary>
        private void GetTheSuitDes(int nSuitID, int haveEquitCount = -1)
        {
            StringBuilder strMarker = new StringBuilder();
            strMarker.Length = 0;
            EquipSuitData aDetailInfo = null;
            if (EquipSuitData.Dict.TryGetValue(nSuitID, out aDetailInfo))
            {
                var theSuitPropInfo = aDetailInfo.GetTheSuitPropInfo();
                for (int i = 0; i < theSuitPropInfo.Count; i++)
                {
                    strMarker.Length = 0;
                    string strEquip = null;
                    if (haveEquitCount == -1)
                    {
                        // The appended [-] closes a color, and strPropCustom is overwritten for
                        // this tier's property lines.
                        strEquip = strUnEquipAttrTitle + "[-]";
                        strPropCustom = "[8f9ab6]{0}[-]";
                    }
                    else if (haveEquitCount >= theSuitPropInfo[i].theSuitID)
                    {
                        strEquip = strEquipedAttrTitle + "[-]";
                        strPropCustom = "[ededed]{0}[-]";
                    }
                    else
                    {
                        strEquip = strUnEquipAttrTitle + "[-]";
                        strPropCustom = "[8f9ab6]{0}[-]";

                    }
                    strMarker.Append(string.Format(strEquip, theSuitPropInfo[i].theSuitID));
                    for (int j = 0; j < theSuitPropInfo[i].Prop_ID.Count; j++)
                    {
                        Equipsuit_PropData currEquipProp;
                        // Properties missing from Equipsuit_PropData.Dict add no text, but the
                        // line break after them is still added when they are not last.
                        if (Equipsuit_PropData.Dict.TryGetValue(theSuitPropInfo[i].Prop_ID[j], out currEquipProp))
                        {
                            strMarker.Append(string.Format(strPropCustom, currEquipProp.des_id));
                        }
                        // Adds a newline between properties, none after the last.
                        if (j < theSuitPropInfo[i].Prop_ID.Count - 1)
                        {
                            strMarker.Append("\n");
                        }
                    }
                    if (strMarker != null)
                    {
                        // Called inside the tier loop, so each tier becomes its own label.
                        SetStrText(strMarker.ToString());
                    }
                }
            }

        }
        /// <summary>
        /// Takes the suit id from the item's equip data and passes the item's ltPropSuit as
        /// ltProps, which allows the tier labels in the other overload.
        /// </summary>
        private void _Setup(CEquipItemInfo info, List<CEquipItemInfo> ltEquiped, bool IsCheckSelf = true)
        {
            if (info != null && info.aModelData != null && info.aModelData.equip != null)
            {
                int nSuitId = info.aModelData.equip.suits_id; //获取套装id
                _Setup(nSuitId, info.ltPropSuit, ltEquiped, info,IsCheckSelf);
            }
        }


        /// <summary>
        /// Builds the part-name label and, when an equipped list is given, the count label. Tier
        /// labels follow only when both ltProps and m_uiLabelHaveCount are set. If uiTableDesc is
        /// missing, it returns before the old labels are cleared.
        /// </summary>
        private void _Setup(int nSuitId, List<CEquipItemPropInfo> ltProps, List<CEquipItemInfo> ltEquiped, CEquipItemInfo aEquipItemInfo = null, bool IsCheckSelf = true)
        {
            if (uiTableDesc == null)
            {
                return;
            }

            //移除旧的列表
            RemoveLabelList();

            // ClearPanelList takes the list by ref, so the list is recreated if it comes back
            // null.
            if (m_ltLabelPanel == null)
            {
                m_ltLabelPanel = new List<UiLabelPanel>(); //创建新的目标
            }
            // nHaveCount counts owned parts and nIndex counts the parts that exist; the count
            // label shows them as nHaveCount/nIndex.
            m_strMaker.Length = 0;
            int nHaveCount = 0;
            int nIndex = 0;

            EquipSuitData aDetailInfo = null;
            if (EquipSuitData.Dict.TryGetValue(nSuitId, out aDetailInfo))
            {
                if (aDetailInfo != null)
                {
                    // There are eight fixed part slots, each with its own reserve id array. A slot
                    // is used only when its item and name are set.
                    if (aDetailInfo.suit_part1 != null && aDetailInfo.suit_part1.name != null)
                    {
                        m_strMaker.Append(GetEquipColoredStr(ref nHaveCount, aDetailInfo.suit_part1, ltEquiped, aEquipItemInfo, aDetailInfo.suit_Reserve_part1));
                        nIndex++;
                        // Lays out the names two per line.
                        SetSuitTrim(m_strMaker, nIndex);
                    }
                    if (aDetailInfo.suit_part2 != null && aDetailInfo.suit_part2.name != null)
                    {
                        m_strMaker.Append(GetEquipColoredStr(ref nHaveCount, aDetailInfo.suit_part2, ltEquiped, aEquipItemInfo, aDetailInfo.suit_Reserve_part2));
                        nIndex++;
                        SetSuitTrim(m_strMaker, nIndex);
                    }
                    if (aDetailInfo.suit_part3 != null && aDetailInfo.suit_part3.name != null)
                    {
                        m_strMaker.Append(GetEquipColoredStr(ref nHaveCount, aDetailInfo.suit_part3, ltEquiped, aEquipItemInfo, aDetailInfo.suit_Reserve_part3));
                        nIndex++;
                        SetSuitTrim(m_strMaker, nIndex);
                    }
                    if (aDetailInfo.suit_part4 != null && aDetailInfo.suit_part4.name != null)
                    {
                        m_strMaker.Append(GetEquipColoredStr(ref nHaveCount, aDetailInfo.suit_part4, ltEquiped, aEquipItemInfo, aDetailInfo.suit_Reserve_part4));
                        nIndex++;
                        SetSuitTrim(m_strMaker, nIndex);
                    }
                    if (aDetailInfo.suit_part5 != null && aDetailInfo.suit_part5.name != null)
                    {
                        m_strMaker.Append(GetEquipColoredStr(ref nHaveCount, aDetailInfo.suit_part5, ltEquiped, aEquipItemInfo, aDetailInfo.suit_Reserve_part5));
                        nIndex++;
                        SetSuitTrim(m_strMaker, nIndex);
                    }
                    if (aDetailInfo.suit_part6 != null && aDetailInfo.suit_part6.name != null)
                    {
                        m_strMaker.Append(GetEquipColoredStr(ref nHaveCount, aDetailInfo.suit_part6, ltEquiped, aEquipItemInfo, aDetailInfo.suit_Reserve_part6));
                        nIndex++;
                        SetSuitTrim(m_strMaker, nIndex);
                    }
                    if (aDetailInfo.suit_part7 != null && aDetailInfo.suit_part7.name != null)
                    {
                        m_strMaker.Append(GetEquipColoredStr(ref nHaveCount, aDetailInfo.suit_part7, ltEquiped, aEquipItemInfo, aDetailInfo.suit_Reserve_part7));
                        nIndex++;
                        SetSuitTrim(m_strMaker, nIndex);
                    }
                    if (aDetailInfo.suit_part8 != null && aDetailInfo.suit_part8.name != null)
                    {
                        m_strMaker.Append(GetEquipColoredStr(ref nHaveCount, aDetailInfo.suit_part8, ltEquiped, aEquipItemInfo, aDetailInfo.suit_Reserve_part8));
                        nIndex++;
                        SetSuitTrim(m_strMaker, nIndex);
                    }

                    //去掉最后换行
                    if (m_strMaker != null)
                    {
                        // Removes only the last character. That is the newline after an even
                        // count, or one of the five spaces after an odd count, so three parts A, B
                        // and C give 'A     B\nC    '.
                        m_strMaker.Remove(m_strMaker.Length - 1, 1); //去掉尾部的\n
                    }


                    //套装属性数量//装备数量
                    int nEquipedCount = 0;
                    if (ltEquiped != null)
                    {
                        nEquipedCount = ltEquiped.Count;
                    }

                    ////传送有色字符串
                    if (m_strMaker != null)
                    {
                        // First label: the part names.
                        SetStrText(m_strMaker.ToString());
                    }

                    if (m_uiLabelHaveCount != null)
                    {
                        int nHaveNum = 0;
                        if (ltEquiped != null)
                        {
                            // The count label is shown only when an equipped list exists.
                            m_uiLabelHaveCount.gameObject.SetActive(true);
                            if (IsEquiped(aEquipItemInfo, ltEquiped) == false && IsCheckSelf)
                            {
                                nHaveNum = nHaveCount;
                            }
                            else
                            {
                                nHaveNum = nHaveCount;
                            }
                            // For example, 2 owned of 5 existing parts shows 2/5.
                            m_uiLabelHaveCount.text  = nHaveNum + "/" + nIndex;
                        }
                        if (ltProps != null)
                        {
                            // Tier styling uses the owned-part count, not ltEquiped.Count.
                            this.GetTheSuitDes(nSuitId, nHaveNum);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// nSameCount is the 1-based position of the part just appended. Odd positions get five
        /// spaces and even positions get a newline.
        /// </summary>
        private void SetSuitTrim(StringBuilder m_strMaker, int nSameCount)
        {
            if (nSameCount%2 == 0)
            {
                m_strMaker.Append("\n");
            }
            else
            {
                m_strMaker.Append("     ");
            }
            
        }

        /// <summary>
        /// True when any equipped item's model id equals aEquipInfo.nModelId; a null ltEquiped
        /// gives false.
        /// </summary>
        private bool IsEquiped(CEquipItemInfo aEquipInfo, List<CEquipItemInfo> ltEquiped)
        {
            if (ltEquiped != null)
            {
                for (var i = 0; i < ltEquiped.Count; i++)
                {
                    var information = ltEquiped[i];
                    if (information != null)
                    {
                        if (aEquipInfo.nModelId == information.aModelData.iId)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private void SetStrText(string strText)
        {
            // Instantiates the label prefab under the table, which needs UiLogic and uiTableDesc
            // to be set.
            GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/item_des.prefab", uiTableDesc.transform);

            if (obj != null)
            {
                UiLabelPanel panel = obj.GetComponent<UiLabelPanel>();
                if (panel != null)
                {
                    panel.UiLogic = UiLogic; //设置逻辑单元
                    panel.Init(); //初始化
                    panel.Setup(strText); //逻辑单元修改数据
                    // Tracked so that RemoveLabelList can clear it; instances without a
                    // UiLabelPanel are not added.
                    m_ltLabelPanel.Add(panel);
                }
            }
        }


        /// <summary>
        /// Chooses the equipped list for the suit. With IsCheckSelf off, IsSelfByEquipId decides
        /// between GetSuitEquiped and GetOtherSuitEquiped. With it on, GetSuitEquiped is used.
        /// </summary>
        public void Setup(CLogicItem aLogicItem, CEquipItemInfo info, CMoudlePlay aMoudlePlay)
        {
            if (aLogicItem == null || info == null  || info.aModelData == null || info.aModelData.equip == null)
            {
                return;
            }
            
            List<CEquipItemInfo> ltEquiped =null;

            if (!aMoudlePlay.ItemCompareDiffBackgroundLogic.IsCheckSelf)
            {
                var bIsSelfEquip = aMoudlePlay.ItemLogic.IsSelfByEquipId(info);
                if (bIsSelfEquip)
                {
                    ltEquiped = aLogicItem.GetSuitEquiped(info.aModelData.equip.suits_id);//获取穿戴的装备
                }
                else
                {
                    ltEquiped = aLogicItem.GetOtherSuitEquiped(info.aModelData.equip.suits_id);//获取穿戴的装备
                }
            }
            else
            {
                ltEquiped = aLogicItem.GetSuitEquiped(info.aModelData.equip.suits_id); //获取穿戴的装备
            }

            // A null list leaves the previous labels in place, while ReSize still runs.
            if (ltEquiped != null)
            {
                var IsCheckSelf = aMoudlePlay.ItemCompareDiffBackgroundLogic.IsCheckSelf;
                _Setup(info, ltEquiped, IsCheckSelf);
            }
            ReSize();
        }

        /// <summary>
        /// Repositioning the table raises onReposition, which resizes the background when Init has
        /// subscribed OnReposition.
        /// </summary>
        public void ReSize()
        {
            if (uiTableDesc != null)
            {
                uiTableDesc.Reposition();
            }
        }

        /// <summary>
        /// Sets the background height to the content bounds height, truncated, plus a 10-pixel
        /// bottom margin; 243.7 tall content gives 253.
        /// </summary>
        private void OnReposition()
        {
            if (uiSpriteBackground != null)
            {
                Bounds b = NGUIMath.CalculateRelativeWidgetBounds(trsDesc);
                int height = (int)b.size.y;
                uiSpriteBackground.height = height + 10; //底边空一行
            }
        }

    }
}
