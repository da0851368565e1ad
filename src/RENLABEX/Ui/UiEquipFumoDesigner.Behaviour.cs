/*
 * Runs the equipment enchanting window: the player picks an equipment item, chooses an enchanting
 * stone for that item's part, pays a cost and compares the old and new special properties.
 * ShowFinished subscribes to coin and material events and to four server replies, keeps the
 * player's enchanting-stone items for red-point marks, and calls RestToBegin, which clears both
 * slots and asks the server whether an enchant result is still unconfirmed.
 * HandleLastFumoCmpResult loads allEquips, picks the selection, attaches the click handlers and
 * builds the list through SetUI and SetupEquipListObjs. ClickFumoBtn checks the currency and stone
 * counts before it sends the enchant request. HandleFumoResult opens the comparison, and
 * HandleConfirmFumoResult redraws the item's properties. Release undoes every subscription and
 * frees the pooled panels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LiteExtra;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public partial class UiEquipFumoDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Enchanting-stone cells from the player's bag. ShowFinished and UpdateCostItem replace
        /// this list, and it is handed to every equipment cell and to UpdateItemNotify so the cells
        /// can draw their red points.
        /// </summary>
        List<CItemBaseCell> ltFumoItem = new List<CItemBaseCell>();
        //全部的装备
        private List<CEquipItemInfo> allEquips;
        //当前选中的装备
        private CEquipItemInfo curEquip = null;
        //选择的材料
        FuMoItemData CostItem = null;
        //逻辑
        UiRoleEquipFumoLogic m_logic = null;
        /// <summary>
        /// Created on the first stone-slot click and reused afterwards; Release closes it and sets
        /// it back to null.
        /// </summary>
        UiEquipFumoSelectItemLogic SelectItemLoigc;
        /// <summary>
        /// Created by whichever reply needs it first, either an enchant result or a pending result
        /// at startup; Old and New are filled in before each Open.
        /// </summary>
        UiEquipFumoCmpPropLogic CmpPropLogic;
        /// <summary>
        /// The equipment tip window, created on the first icon click and reused on later clicks.
        /// </summary>
        UiItemTipsLogic m_aItemTipsLogic = null;

        //当前属性
        List<UiEquipFumoPropertyItemPanel> ltOwnProp = null;
        //可能属性
        List<UiEquipFumoPropertyItemPanel> ltMaybeProp = null;

        //刷新选择道具红点回调
        public Action<List<CItemBaseCell>, CEquipItemInfo> UpdateItemNotify = null;

        public override void Release()
        {
            if (ltFumoItem != null)
            {
                // Clears the list in place; the cells lose their link to it through
                // UpdateItemNotify on the next line.
                ltFumoItem.Clear();
            }
            // Setting the delegate to null drops every cell's red-point subscription at once, so a
            // released cell is never called by a later material update.
            UpdateItemNotify = null;
            // Release assumes ShowFinished has already run, since m_logic is only assigned there.
            m_logic.MoudlePlay.EventCoinNumChanged -= UpdateMoney;
            m_logic.MoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateCostItem;

            // These unregistrations must pair with the registrations in ShowFinished, or a closed
            // window would still receive enchant replies.
            ATPackage.Instance.UnregistResponseCallBack<message.SEnchantResult2045>((int)ProtocolId.Server.SEnchantResult2045, HandleFumoResult);
            ATPackage.Instance.UnregistResponseCallBack<message.SAgreeEnchant2047>((int)ProtocolId.Server.SAgreeEnchant2047, HandleConfirmFumoResult);
            ATPackage.Instance.UnregistResponseCallBack<message.SIsConfirmedEnchant2061>((int)ProtocolId.Server.SIsConfirmedEnchant2061, HandleLastFumoCmpResult);
            ATPackage.Instance.UnregistResponseCallBack<message.SAuthenticateEquipProMsg129>((int)ProtocolId.Server.SAuthenticateEquipProMsg129, HandleUpdateFumoPropResult);

            // The reply callbacks are unregistered above before allEquips is cleared here, because
            // HandleUpdateFumoPropResult calls allEquips.Find directly.
            CostItem = null;
            allEquips = null;

            if (SelectItemLoigc != null)
            {
                SelectItemLoigc.Close();
                SelectItemLoigc = null;
            }

            if (CmpPropLogic != null)
            {
                CmpPropLogic.Close();
                CmpPropLogic = null;
            }

            if (m_aItemTipsLogic != null)
            {
                m_aItemTipsLogic.Close();
                m_aItemTipsLogic = null;
            }

            // ClearPanelList takes the list by ref, so it may replace the list; the refresh
            // methods create a new list when they find null, so both cases work.
            ToolsForUI.ClearPanelList(ref ltOwnProp, UiLogic);
            ToolsForUI.ClearPanelList(ref ltMaybeProp, UiLogic);

            if (equipListControl != null)
            {
                RENLABEXListControl.DelegateReleaseOne del = (GameObject go) =>
                {
                    UiLogic.RemovePanel(go);
                };
                // Each cell GameObject goes back through UiLogic.RemovePanel, the same owner that
                // loaded it in SetupEquipListObjs.
                equipListControl.Release(del);
            }

            curEquip = null;

            if (EquipEffect != null)
            {
                EquipEffect.SetActive(false);
            }

            if (SavePropEffect != null)
            {
                SavePropEffect.SetActive(false);
            }
            // The base class is released last, after all of this window's own state is gone.
            base.Release();
        }

        public override void ShowFinished()
        {
            // Base setup runs first, so UiLogic and the bound widgets exist before they are used
            // below.
            base.ShowFinished();
            ToolsForUI.FastSetActive(MaybeRoot, true);
            // UiLogic must be a UiRoleEquipFumoLogic. Every handler in this window reaches
            // MoudlePlay, ItemLogic and RoleInfo through m_logic.
            m_logic = UiLogic as UiRoleEquipFumoLogic;
            // Paired with the removals in Release; the two handlers keep the cost and stone labels
            // current while the window is open.
            m_logic.MoudlePlay.ItemLogic.EventUpdateMaterial += UpdateCostItem;
            m_logic.MoudlePlay.EventCoinNumChanged += UpdateMoney;
            // Four replies are handled: the enchant result, the confirmation, the startup check
            // for a pending result, and equipment property updates.
            ATPackage.Instance.RegistResponseCallback<message.SEnchantResult2045>((int)ProtocolId.Server.SEnchantResult2045, HandleFumoResult);
            ATPackage.Instance.RegistResponseCallback<message.SAgreeEnchant2047>((int)ProtocolId.Server.SAgreeEnchant2047, HandleConfirmFumoResult);
            ATPackage.Instance.RegistResponseCallback<message.SIsConfirmedEnchant2061>((int)ProtocolId.Server.SIsConfirmedEnchant2061, HandleLastFumoCmpResult);
            ATPackage.Instance.RegistResponseCallback<message.SAuthenticateEquipProMsg129>((int)ProtocolId.Server.SAuthenticateEquipProMsg129, HandleUpdateFumoPropResult);

            //刷新道具红点
            List<CItemBaseCell> ltItemV2 = m_logic.MoudlePlay.ItemLogic.GetAllNormalItem();
            // Only enchanting-stone items feed the red points; the list is rebuilt here and again
            // whenever a stone count changes, so panels always see the current set.
            ltFumoItem = ltItemV2.FindAll(p =>
            {
                // Keeps only the cells whose model type is the enchanting-item type.
                return p.Meta.aModelData.type == (int)EItemType.E_EquipFumoItem;
            });

            // The server is asked whether an earlier enchant is still unconfirmed; the equipment
            // list and click handlers are set up only when that reply arrives.
            RestToBegin();
        }

        /// <summary>
        /// Used at startup and on reconnect. ResetEquipInfo sets curEquip to null, so the reply
        /// handler can choose between a pending item and the first item in the list.
        /// </summary>
        void RestToBegin()
        {
            ResetCostInfo();
            ResetEquipInfo();
            //检查是否有未确认的附魔结果
            message.CIsConfirmedEnchant2060 msg = new message.CIsConfirmedEnchant2060();
            // The reply to this request comes back as SIsConfirmedEnchant2061 and is handled by
            // HandleLastFumoCmpResult.
            ATPackage.Instance.SendToServer(msg, m_logic.MoudlePlay.Master.NetGame);
        }

        //点击附魔右侧帮助
        void ClickHelp(GameObject go)
        {
            // Opens the shared explanation window on the enchanting topic.
            m_logic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.Fumo);
        }

        //更新钱的数量
        //@param _type 货币类型
        //@param _old,数量
        //@param _new,数量
        void UpdateMoney(E_CoinType _type, int _old, int _new)
        {
            // Does nothing until a stone is chosen, and reacts only when the changed coin type is
            // the currency that stone costs.
            if (CostItem != null)
            {
                if (CostItem.Cost.Key == CTools.GetCurrencyId(_type))
                {
                    // Reads the current amount again from RoleInfo rather than using _new. For
                    // example, with a cost of 500 and 300 owned, the label turns red.
                    int num = m_logic.MoudlePlay.RoleInfo.GetCurrencyNum(_type);
                    // The cost turns red when the amount owned is below the required value, and
                    // white when it is enough.
                    moneyNum.color = (num >= CostItem.Cost.Value ? Color.white : Color.red);
                }
            }
        }

        //更新材料的数量
        //@param _itemid 材料id
        void UpdateCostItem(int _itemid)
        {
            // Two separate checks follow, one for the cost item and one for the stone itself. Both
            // run when the same id matches both.
            if (CostItem != null)
            {
                //如果附魔需要的金钱变动
                if (_itemid == CostItem.Cost.Key && moneyNum != null)
                {
                    int num = 0;
                    // GetCurrencyType returns None for ids that are not currencies. Such costs are
                    // counted from the bag instead of from RoleInfo.
                    E_CoinType item_type = CTools.GetCurrencyType(CostItem.Cost.Key);
                    if (item_type != E_CoinType.None)
                    {
                        num = m_logic.MoudlePlay.RoleInfo.GetCurrencyNum(item_type);
                    }
                    else
                    {
                        num = m_logic.MoudlePlay.ItemLogic.GetItemCount(CostItem.Cost.Key);
                    }
                    moneyNum.color = (num >= CostItem.Cost.Value ? Color.white : Color.red);
                }

                // A change in the stone's own count updates the x/y label or empties the slot,
                // then refreshes the red points.
                if (_itemid == CostItem.itemid)
                {
                    int num = m_logic.MoudlePlay.ItemLogic.GetItemCount(CostItem.itemid);
                    //没有了
                    if (num <= 0)
                    {
                        // When the last stone is used up, the slot goes back to its empty look and
                        // the player has to pick a stone again.
                        ResetCostInfo();
                        CostItem = null;
                    }
                    else
                    {
                        // The label shows the amount owned against the amount needed, for example
                        // 3/1.
                        SetLabelText(CostNum, num + "/" + CostItem.item_num);
                    }

                    //刷新道具红点
                    List<CItemBaseCell> ltItemV2 = m_logic.MoudlePlay.ItemLogic.GetAllNormalItem();
                    ltFumoItem = ltItemV2.FindAll(p =>
                    {
                        return p.Meta.aModelData.type == (int)EItemType.E_EquipFumoItem;
                    });

                    if (UpdateItemNotify != null)
                    {
                        // Sends the new stone list and the current equipment to every subscribed
                        // equipment cell.
                        UpdateItemNotify(ltFumoItem, curEquip);
                    }

                }
            }
        }

        //设置UI
        void SetUI()
        {
            // allEquips must already be loaded; SetUI is called only from HandleLastFumoCmpResult,
            // right after that assignment.
            ToolsForUI.FastSetActive(EquipEmpty, allEquips.Count <= 0);
            if (equipListControl != null)
            {
                RENLABEXListControl.DelegateReleaseOne del = (GameObject go) =>
                {
                    UiLogic.RemovePanel(go);
                };
                // Existing cells are released before the rebuild, so opening again or reconnecting
                // does not stack duplicate cells.
                equipListControl.Release(del);
                equipListControl.m_uiScrollView = equipListScroll;
                // The control calls SetupEquipListObjs for each index it needs a cell for.
                equipListControl.EventSetupObj = SetupEquipListObjs;
                equipListControl.RefreshCellCount(allEquips.Count, true, true);
                equipListControl.Refresh(true);
            }

            // If the selected item is no longer in the list, scrolling falls back to the first
            // cell.
            int index = allEquips.IndexOf(curEquip);
            index = (index == -1) ? 0 : index;
            // With a pending result, this scrolls to the item whose comparison was just reopened.
            equipListControl.GotoIndex(index);

            // Draws the left-hand icon and property panels for the selected equipment.
            RefreshEquipInfo();
        }

        //设置列表中的某个道具
        GameObject SetupEquipListObjs(int nIndex)
        {
            GameObject go = null;
            // Cells are reused from the control's queue before a new prefab is loaded.
            if (equipListControl.CellQueue.Count > 0)
            {
                go = equipListControl.CellQueue.Dequeue();
            }
            else
            {
                // Loading through UiLogic lets Release and SetUI free the cell later with
                // UiLogic.RemovePanel.
                go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/Equip_EnchantWindow_equipModel.prefab",
                        equipListControl.transform);
            }

            if (go != null)
            {
                var panel = go.GetComponent<UiEquipFumoEquipItemPanel>();
                if (panel != null && m_logic != null)
                {
                    // The cell gets this window's logic as its UiLogic before Setup runs, on
                    // reused cells as well as new ones.
                    panel.UiLogic = m_logic;
                    panel.Desitory();
                    // nIndex comes from the list control and indexes allEquips directly, so the
                    // cell count set in SetUI must match allEquips.Count.
                    panel.Setup(nIndex, allEquips[nIndex]);
                    //刷新道具红点
                    panel.UpdateItemRefreshRedPoint(ltFumoItem, curEquip);
                    // Removing before adding keeps a reused cell from being subscribed twice to
                    // the red-point notification.
                    UpdateItemNotify -= panel.UpdateItemRefreshRedPoint;
                    UpdateItemNotify += panel.UpdateItemRefreshRedPoint;

                    // The toggle is set both ways, so a reused cell does not keep the selected
                    // state of the item it showed before.
                    if (allEquips[nIndex] == curEquip)
                    {
                        panel.toggle.Set(true);
                    }
                    else
                    {
                        panel.toggle.Set(false);
                    }
                    // Each time a cell is set up, the click handler is added again without being
                    // removed first.
                    panel.OnClickItemEvt += OnClickEquip;

                }
                //将新的物体插入UITable中
                return go;
            }
            else
            {
                // If neither the queue nor the loader yields a cell, building the list stops with
                // an exception.
                throw new Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/ui_Antique_MyCollectionWindow.prefabnot found!!!");
            }
        }

        //点击某个装备
        //@param index 装备所在index
        void OnClickEquip(int index)
        {
            // Out-of-range indexes and a list that is not loaded yet are ignored.
            if (allEquips != null && index >= 0 && index < allEquips.Count)
            {
                // Clicking the item that is already selected keeps the chosen stone. A different
                // item clears the stone, because stones are chosen per equipment part.
                if (curEquip != allEquips[index])
                {
                    // The resets come before the assignment because ResetEquipInfo sets curEquip
                    // to null.
                    ResetCostInfo();
                    ResetEquipInfo();
                    curEquip = allEquips[index];
                    RefreshEquipInfo();
                }
            }
        }

        //打开选择附魔石界面
        void ClickCostWindow(GameObject go)
        {
            // Without selected equipment there is no part to filter stones by, so a notice is
            // shown and no window opens.
            if (curEquip == null)
            {
                m_logic.MoudlePlay.ShowNotice(90171888);
                return;
            }

            if (SelectItemLoigc == null)
            {
                SelectItemLoigc = new UiEquipFumoSelectItemLogic(m_logic.MoudlePlay);
            }
            // The callback is reassigned on every open, so a reused selection window reports to
            // this window.
            SelectItemLoigc.EventSelectItemNotify = OnSelectOneCost;
            // The selection window offers stones for the current equipment's part only.
            SelectItemLoigc.PartId = curEquip.EquipPart;
            SelectItemLoigc.Open();
        }

        //当附魔石设定的时候
        //@param _data 数据
        void OnSelectOneCost(FuMoItemData _data)
        {
            // A null selection leaves the stone chosen earlier in place.
            if (_data == null)
            {
                return;
            }
            CostItem = _data;
            RefreshCostInfo();
        }

        //刷新装备信息
        void RefreshEquipInfo()
        {
            // With no equipment selected, the left side keeps whatever ResetEquipInfo left there.
            if (curEquip == null)
            {
                return;
            }

            if (curEquip.aModelData != null)
            {
                //图标，品质框
                if (equipIcon != null)
                {
                    SetIcon(equipIcon, curEquip.aModelData.icon);
                }
                if (equipQuality != null)
                {
                    SetQualityIcon(equipQuality, curEquip.aModelData.quality);
                }

                //特殊属性
                ToolsForUI.ClearPanelList(ref ltOwnProp, UiLogic);
                // The empty tip shows when the special-property list is null or has no entries.
                ToolsForUI.FastSetActive(OwnEmptyPropTip, (curEquip.ltPropSpecial == null || curEquip.ltPropSpecial.Count <= 0));
                if (curEquip.ltPropSpecial != null && OwnPropertyTable != null)
                {
                    for (int i = 0; i < curEquip.ltPropSpecial.Count; ++i)
                    {
                        // One property panel is loaded under OwnPropertyTable for each special
                        // property, in list order.
                        var go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/EnchantWindow_Enchant_Left_Model.prefab", OwnPropertyTable.transform);
                        if (go != null)
                        {
                            var panel = go.GetComponent<UiEquipFumoPropertyItemPanel>();
                            if (panel != null)
                            {
                                panel.Setup(curEquip.ltPropSpecial[i], curEquip.m_strName);
                                if (ltOwnProp == null)
                                {
                                    ltOwnProp = new List<UiEquipFumoPropertyItemPanel>(curEquip.ltPropSpecial.Count);
                                }
                                ltOwnProp.Add(panel);
                            }
                        }
                    }

                    // Reposition lays out the children that were just added to the table.
                    OwnPropertyTable.Reposition();
                }
                if (OwnPropertyScrollView != null)
                {
                    OwnPropertyScrollView.ResetPosition();
                }

            }
        }

        //重置装备信息
        void ResetEquipInfo()
        {
            if (equipIcon != null)
            {
                // Clearing the sprite names leaves the icon and frame blank until an item is shown
                // again.
                equipIcon.spriteName = string.Empty;
            }
            if (equipQuality != null)
            {
                equipQuality.spriteName = string.Empty;
            }
            ToolsForUI.ClearPanelList(ref ltOwnProp, UiLogic);
            // Callers that select a new item assign curEquip after this call.
            curEquip = null;
        }

        //刷新材料信息
        void RefreshCostInfo()
        {
            //清理可能属性信息
            ToolsForUI.ClearPanelList(ref ltMaybeProp, UiLogic);
            // Possible properties are only listed when the stone carries a random property box.
            // Otherwise the slot keeps whatever state it was in before.
            if (CostItem != null && CostItem.prop_rndbox != null && CostItem.prop_rndbox.arrPropRnds != null
                && MaybePropertyTable != null)
            {
                // Switches the slot from the plus prompt to the stone's icon and frame.
                ToolsForUI.FastSetActive(CostPlusObj, false);
                ToolsForUI.FastSetActive(EmptyPropTip, false);
                ToolsForUI.FastSetActive(CostQuality, true);
                ToolsForUI.FastSetActive(CostIcon, true);

                // The icon, frame and count are drawn only when the item table has the stone's id.
                if (AData<ItemBaseData>.Dict.ContainsKey(CostItem.itemid))
                {
                    SetIcon(CostIcon, AData<ItemBaseData>.Dict[CostItem.itemid].icon);
                    SetQualityIcon(CostQuality, AData<ItemBaseData>.Dict[CostItem.itemid].quality);
                    SetLabelText(CostNum, m_logic.MoudlePlay.ItemLogic.GetItemCount(CostItem.itemid) + "/" + CostItem.item_num);
                }

                ToolsForUI.FastSetActive(MoneyRoot, true);
                // This indexes the item table directly, so the cost id must exist there.
                SetIcon(moneyIcon, AData<ItemBaseData>.Dict[CostItem.Cost.Key].icon);
                // The label shows the required amount, and its color below shows whether the
                // player has enough.
                SetLabelText(moneyNum, CostItem.Cost.Value.ToString());
                if (moneyNum != null)
                {
                    int curNum = 0;
                    // Uses the same currency-or-bag split as UpdateCostItem and ClickFumoBtn.
                    E_CoinType item_type = CTools.GetCurrencyType(CostItem.Cost.Key);
                    if (item_type != E_CoinType.None)
                    {
                        curNum = m_logic.MoudlePlay.RoleInfo.GetCurrencyNum(item_type);
                    }
                    else
                    {
                        curNum = m_logic.MoudlePlay.ItemLogic.GetItemCount(CostItem.Cost.Key);
                    }
                    moneyNum.color = (curNum >= CostItem.Cost.Value ? Color.white : Color.red);
                }

                // One panel is added for each random property entry the stone can roll.
                for (int i = 0; i < CostItem.prop_rndbox.arrPropRnds.Length; ++i)
                {
                    var go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/EnchantWindow_Enchant_Left_Model.prefab", MaybePropertyTable.transform);
                    if (go != null)
                    {
                        var panel = go.GetComponent<UiEquipFumoPropertyItemPanel>();
                        if (panel != null)
                        {
                            panel.Setup(CostItem.prop_rndbox.arrPropRnds[i]);
                            if (ltMaybeProp == null)
                            {
                                ltMaybeProp = new List<UiEquipFumoPropertyItemPanel>();
                            }
                            ltMaybeProp.Add(panel);
                        }
                    }
                }

                // The table is laid out once, after all panels are added.
                MaybePropertyTable.Reposition();

                if (MaybePropertyScrollView != null)
                {
                    MaybePropertyScrollView.ResetPosition();
                }
            }
        }

        //重置材料信息
        void ResetCostInfo()
        {
            // Clears the chosen stone; UpdateMoney and UpdateCostItem do nothing while it is null.
            CostItem = null;
            // Quality 1 is used as the frame for an empty stone slot.
            SetQualityIcon(CostQuality, 1);
            // Shows the empty slot: icon hidden, plus prompt and empty tip shown, cost row hidden.
            ToolsForUI.FastSetActive(CostIcon, false);
            ToolsForUI.FastSetActive(CostPlusObj, true);
            ToolsForUI.FastSetActive(EmptyPropTip, true);
            ToolsForUI.FastSetActive(MoneyRoot, false);

            //清理可能属性信息
            ToolsForUI.ClearPanelList(ref ltMaybeProp, UiLogic);
            // Clears the stone count, which would otherwise still show the last x/y text.
            SetLabelText(CostNum, string.Empty);
        }

        /// <summary>
        /// 刷新装备列表
        /// </summary>
        private void RefreshEquipList()
        {
            if (allEquips != null)
            {
                // Resizes and redraws the list in place; unlike SetUI, it does not release the
                // existing cells first.
                equipListControl.RefreshCellCount(allEquips.Count, true, true);
                equipListControl.Refresh(true);
            }
        }

        public override void ReconnectRefresh()
        {
            // A reconnect repeats the full startup query, so any pending result is shown again.
            RestToBegin();
            // Runs after RestToBegin has reset both slots and sent the startup query.
            base.ReconnectRefresh();
        }

        void ClickFumoBtn(GameObject go)
        {
            // The checks run in order: equipment, stone, cost, then stone count. The first one
            // that fails shows a notice and returns, so no request is sent.
            if (curEquip == null)
            {
                m_logic.MoudlePlay.ShowNotice(90171888);
                return;
            }
            if (CostItem == null)
            {
                m_logic.MoudlePlay.ShowNotice(90172059);
                return;
            }

            //检查是否够钱
            E_CoinType item_type = CTools.GetCurrencyType(CostItem.Cost.Key);
            int num = 0;
            if (item_type != E_CoinType.None)
            {
                num = m_logic.MoudlePlay.RoleInfo.GetCurrencyNum(item_type);
                // For example, if the cost is 200 of a currency and the player holds 150, the
                // currency notice is shown.
                if (num < CostItem.Cost.Value)
                {
                    m_logic.MoudlePlay.ShowNotice(90094272);
                    return;
                }
            }
            else
            {
                num = m_logic.MoudlePlay.ItemLogic.GetItemCount(CostItem.Cost.Key);
                if (num < CostItem.Cost.Value)
                {
                    m_logic.MoudlePlay.ShowNotice(90172058);
                    return;
                }
            }

            //检查是否够材料
            num = m_logic.MoudlePlay.ItemLogic.GetItemCount(CostItem.itemid);
            // For example, if the stone needs 1 and the bag holds 0, the material notice is shown.
            if (num < CostItem.item_num)
            {
                m_logic.MoudlePlay.ShowNotice(90172058);
                return;
            }

            // Enchanting binds the equipment, so unbound items ask for confirmation before the
            // request is sent.
            if (!curEquip.bIsBind)
            {
                //非绑定装备
                UiMessageBoxLogic logic = new UiMessageBoxLogic();
                // The request is sent only from the confirm callback; dismissing the box sends
                // nothing.
                logic.OpenAskBox(90172060, () =>
                {
                    message.CEnchant2044 msg = new message.CEnchant2044();
                    msg.equipId = curEquip.strUid;
                    // The request carries the chosen stone's iId, while the counts above use
                    // itemid.
                    msg.stoneId = CostItem.iId;
                    ATPackage.Instance.SendToServer(msg, m_logic.MoudlePlay.Master.NetGame);
                }, string.Empty);
            }
            else
            {
                // Bound equipment sends the same request at once, with no prompt.
                message.CEnchant2044 msg = new message.CEnchant2044();
                msg.equipId = curEquip.strUid;
                msg.stoneId = CostItem.iId;
                ATPackage.Instance.SendToServer(msg, m_logic.MoudlePlay.Master.NetGame);
            }
        }

        void HandleFumoResult(message.SEnchantResult2045 _msg)
        {
            // Failed results are ignored; the window stays as it was.
            if (!_msg.result)
            {
                return;
            }

            // Replies for any other equipment are dropped, so a result that arrives after the
            // player switched items opens no comparison.
            if (_msg.equipId != curEquip.strUid)
            {
                return;
            }

            if (CmpPropLogic == null)
            {
                // Created lazily; the same comparison window is reused for later results.
                CmpPropLogic = new UiEquipFumoCmpPropLogic(m_logic.MoudlePlay);
            }
            if (_msg.enchantResult != null)
            {
                // The first entry holds the properties before the enchant and the second, when
                // present, the new ones. The strengthening score is added to both so they compare
                // on the same basis.
                CmpPropLogic.Old = _msg.enchantResult[0];
                // The calculated copy of the equipment supplies nStrengthenGSValue. For example, a
                // battlepower of 1000 plus a strengthening score of 200 is shown as 1200.
                var caculatedEquip = m_logic.MoudlePlay.ItemLogic.GetCaculatedEquip(curEquip);
                CmpPropLogic.Old.battlepower += caculatedEquip.nStrengthenGSValue;
                if (_msg.enchantResult.Count > 1)
                {
                    CmpPropLogic.New = _msg.enchantResult[1];
                    CmpPropLogic.New.battlepower += caculatedEquip.nStrengthenGSValue;
                }
            }

            // Opens the comparison with the Old and New values set above.
            CmpPropLogic.Open();
        }

        public void HandleConfirmFumoResult(message.SAgreeEnchant2047 _msg)
        {
            // A failed confirmation changes nothing on screen.
            if (!_msg.result)
            {
                return;
            }

            // Both effects stay on until Release turns them off.
            if (EquipEffect != null)
            {
                EquipEffect.SetActive(true);
            }

            if (SavePropEffect != null)
            {
                SavePropEffect.SetActive(true);
            }

            // The current property panels are cleared before the result is checked, so a null
            // result leaves the list empty.
            ToolsForUI.ClearPanelList(ref ltOwnProp, UiLogic);
            // Own properties are redrawn from the confirmed result rather than from curEquip.
            if (_msg.enchantResult != null && OwnPropertyTable != null)
            {
                // The empty tip follows the number of confirmed properties.
                ToolsForUI.FastSetActive(OwnEmptyPropTip, _msg.enchantResult.prop.Count <= 0);
                for (int i = 0; i < _msg.enchantResult.prop.Count; ++i)
                {
                    var go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/EnchantWindow_Enchant_Left_Model.prefab", OwnPropertyTable.transform);
                    if (go != null)
                    {
                        var panel = go.GetComponent<UiEquipFumoPropertyItemPanel>();
                        if (panel != null)
                        {
                            // Each property in the message is converted into the same
                            // CEquipItemPropInfo type that RefreshEquipInfo draws.
                            CEquipItemPropInfo propInfo = new CEquipItemPropInfo();
                            propInfo.nPropId = _msg.enchantResult.prop[i].propId;
                            // Every randId in the result must exist in the property random table.
                            propInfo.randData = AData<PropertyRndData>.Dict[_msg.enchantResult.prop[i].randId];
                            propInfo.fPropValue = _msg.enchantResult.prop[i].propValue;
                            // The panels are given an empty equipment name, unlike
                            // RefreshEquipInfo, which passes m_strName.
                            panel.Setup(propInfo, string.Empty);
                            if (ltOwnProp == null)
                            {
                                ltOwnProp = new List<UiEquipFumoPropertyItemPanel>(_msg.enchantResult.prop.Count);
                            }
                            ltOwnProp.Add(panel);
                        }
                    }
                }

                OwnPropertyTable.Reposition();
            }
            if (OwnPropertyScrollView != null)
            {
                OwnPropertyScrollView.ResetPosition();
            }

            if (curEquip != null)
            {
                // After confirmation the item is bound locally, so the next enchant does not ask
                // again.
                curEquip.bIsBind = true;
            }

            if (UpdateItemNotify != null)
            {
                // Equipment cells refresh their red points with the bound state set just above.
                UpdateItemNotify(ltFumoItem, curEquip);
            }
        }

        void HandleLastFumoCmpResult(message.SIsConfirmedEnchant2061 _msg)
        {
            // This reply is the point where the equipment list is built. It runs on every open and
            // reconnect, before any other handler can use allEquips.
            allEquips = m_logic.GetAllEquip();
            if (_msg != null)
            {
                // An empty equipId means nothing is pending, and the code goes on to the default
                // selection.
                if (!string.IsNullOrEmpty(_msg.equipId))
                {
                    // An unconfirmed result selects its equipment and reopens the comparison. Old
                    // values are rebuilt from the equipment's current special properties, with the
                    // full calculated score.
                    curEquip = allEquips.Find(p =>
                    {
                        return p.strUid == _msg.equipId;
                    });

                    // If the pending item is not in the loaded list, curEquip stays null and the
                    // first item is chosen below.
                    if (curEquip != null)
                    {
                        if (CmpPropLogic == null)
                        {
                            CmpPropLogic = new UiEquipFumoCmpPropLogic(m_logic.MoudlePlay);
                        }

                        // Builds the old side in the message format, so the comparison window
                        // reads both sides the same way.
                        message.EnchantResult oldEnchantResult = new message.EnchantResult();
                        var caculatedEquip = m_logic.MoudlePlay.ItemLogic.GetCaculatedEquip(curEquip);
                        // Old takes nGSValue directly, while New below gets the strengthening
                        // score added to the value the server sent.
                        oldEnchantResult.battlepower = caculatedEquip.nGSValue;
                        if (curEquip.ltPropSpecial !=null)
                        {
                            for (int i = 0; i < curEquip.ltPropSpecial.Count; ++i)
                            {
                                message.EquipItemPropInfo info = new message.EquipItemPropInfo();
                                info.propId = curEquip.ltPropSpecial[i].nPropId;
                                info.propQuility = curEquip.ltPropSpecial[i].nPropQuility;
                                info.propType = (int)curEquip.ltPropSpecial[i].eType;
                                info.propValue = curEquip.ltPropSpecial[i].fPropValue;
                                // A property with no random data is sent with randId 0.
                                info.randId = (curEquip.ltPropSpecial[i].randData != null) ? curEquip.ltPropSpecial[i].randData.iId : 0;
                                info.refiningTimes = curEquip.ltPropSpecial[i].nPropRefining;
                                oldEnchantResult.prop.Add(info);
                            }
                        }
                        CmpPropLogic.Old = oldEnchantResult;
                        CmpPropLogic.New = _msg.enchantResult;
                        CmpPropLogic.New.battlepower += caculatedEquip.nStrengthenGSValue;

                        CmpPropLogic.Open();
                    }
                }
            }

            // Without a pending result the first item is selected. With an empty list curEquip
            // stays null and the empty tip shows.
            if (curEquip == null && allEquips.Count > 0)
            {
                // For example, with three items and nothing pending, index 0 is selected.
                curEquip = allEquips[0];
            }
            // Click events are attached here rather than in ShowFinished, so buttons only act once
            // allEquips exists.
            ToolsForUI.AddClickEvent(CostClickObj, ClickCostWindow);
            ToolsForUI.AddClickEvent(HelpBtn, ClickHelp);
            ToolsForUI.AddClickEvent(Fumobtn, ClickFumoBtn);
            ToolsForUI.AddClickEvent(equipIcon, ClickEquipShowTip);
            // Builds the list, scrolls to the selection and draws its properties.
            SetUI();
        }

        void HandleUpdateFumoPropResult(message.SAuthenticateEquipProMsg129 _msg)
        {
            //更改装备属性
            CEquipItemInfo equipInfo = allEquips.Find(p =>
            {
                return p.strUid == _msg.equipId;
            });
            // Starts as UN_CHANGE; UpdateEquipItemPropInfo writes the real change type through the
            // out parameter.
            E_EquipPropUpdateType eChanged = E_EquipPropUpdateType.UN_CHANGE;
            // Only equipment already in the loaded list is updated; other messages are ignored.
            if (_msg.propInfo != null && equipInfo != null)
            {
                // Applies the message's property data to the matching CEquipItemInfo object held
                // in allEquips.
                CBagInfo.UpdateEquipItemPropInfo(equipInfo, _msg, out eChanged);
            }
        }

        /// <summary>
        /// 点击某个装备显示该装备的tip
        /// </summary>
        /// <param name="go"></param>
        void ClickEquipShowTip(GameObject go)
        {
            // Clicking the icon with nothing selected does nothing.
            if (curEquip != null)
            {
                if (m_aItemTipsLogic == null)
                {
                    // Created with CGameMaster.Instance.MoudlePlay rather than m_logic's module.
                    m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                }
                else
                {
                    // An open tip is closed before it is reopened for the current equipment.
                    m_aItemTipsLogic.Close();
                }
                // Opens the tip for the selected equipment, owned by this window's UiLogic.
                m_aItemTipsLogic.OpenWithItemInfo(
                    curEquip, 
                    UiLogic, null, false, 
                    true, 
                    false, 
                    false,
                    //附魔模版
                    true
                    );
            }
        }
    }
}
