/*
 * Drives the box-chain window from the BoxChainInfo held by the operate logic. It fills in the
 * title, the top and special rewards, a 3D preview model, the reward list, the chain of boxes and
 * the open and cost controls. ShowFinished attaches item, coin, VIP and multi-item handlers and
 * installs SetUI as the logic's refresh callback, then runs SetUI once. Release detaches those
 * handlers, destroys the model and pooled panels, and resets the shared fields. SetUI, VIPState
 * and UpdateItemNum compute CostItem and CanOpenNum, and the click handlers later read them, so a
 * button acts on the figures last shown.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX;
using LiteNet;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Net;
using message;
using ProtoBuf;


namespace RENLABEX.Ui
{
    /// <summary>
    /// 宝箱链界面显示逻辑
    /// </summary>
    public class UiOperateBoxChainDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("标题")]
        UILabel Label_Title;

        [SerializeField, Header("关闭")]
        GameObject Obj_CloseBtn;


        [SerializeField, Header("最高奖励")]
        UiCommonSmallItemPanel Item_TopAward;


        [SerializeField, Header("特殊奖励节点,显隐用")]
        GameObject obj_SpecailAwardRoot;


        [SerializeField, Header("特殊奖励")]
        UiCommonSmallItemPanel Item_SpecialAward;

        [SerializeField, Header("获得率")]
        UILabel Label_GetChance;

        [SerializeField, Header("获得率增加的箭头")]
        GameObject Obj_ChanceUp;

        [SerializeField, Header("获得率增加的文字描述")]
        UILabel Label_ChanceUpText;


        [SerializeField, Header("左侧模型处的根节点,能整体隐藏的")]
        GameObject Obj_ModelRoot;


        [SerializeField, Header("模型挂点-武器")]
        Transform Ts_ModelWeapon;

        [SerializeField, Header("模型挂点-坐骑")]
        Transform Ts_ModelHourse;

        [SerializeField, Header("模型挂点-鬼宠")]
        Transform Ts_ModelPet;

        [SerializeField, Header("模型挂点-背饰")]
        Transform Ts_ModelBackAcc;

        [SerializeField, Header("模型挂点-时装")]
        Transform Ts_ModelFashion;


        [SerializeField, Header("奖励展示滚动条")]
        UIScrollView Item_ScrollView;


        [SerializeField, Header("奖励展示Table")]
        UITable Item_Table;



        [SerializeField, Header("提升VIP 的根节点")]
        GameObject obj_VIPTipRoot;

        [SerializeField, Header("vip不足的提示")]
        UILabel Label_VIPTip;

        [SerializeField, Header("提升VIP按钮")]
        GameObject obj_GoVIPBtn;


        [SerializeField, Header("开箱子操作区域的根节点")]
        GameObject obj_OpenBoxRoot;

        [SerializeField, Header("一次-按钮")]
        GameObject obj_OnceBtn;

        [SerializeField, Header("一次-按钮上的花费数量")]
        UILabel Label_OnceCostNum;
        [SerializeField, Header("一次-按钮上的货币图标")]
        UISprite Sprite_OnceCostIcon;



        [SerializeField, Header("多次-按钮")]
        GameObject obj_MoreBtn;


        [SerializeField, Header("多次-按钮上的花费数量")]
        UILabel Label_MoreCostNum;
        [SerializeField, Header("多次-按钮上的货币图标")]
        UISprite Sprite_MoreCostIcon;

        [SerializeField, Header("拥有-花费数量")]
        UILabel Label_HaveCostNum;
        [SerializeField, Header("拥有-货币图标")]
        UISprite Sprite_HaveCostIcon;

        [SerializeField, Header("拥有-加号的按钮")]
        GameObject obj_HavePlusBtn;



        [SerializeField, Header("右侧"), Header("宝箱链滚动条")]
        UIScrollView Chain_ScrollView;

        [SerializeField, Header("宝箱链Table")]
        UITable Chain_Table;

        [SerializeField, Header("获得物品播特效")]
        UiEffectLoadPanel effectLoadPanel;

        /// <summary>
        /// Set in Init from UiLogic; every other method reaches the box info and the player data
        /// through it.
        /// </summary>
        UiOperateBoxChainLogic mLogic;


        /// <summary>
        /// Batch size for the multi-open button. It is recomputed whenever the cost display
        /// refreshes and reset to 0 on Release.
        /// </summary>
        int CanOpenNum = 0;
        /// <summary>
        /// Panels for the reward list (LtShowItem). They are rebuilt on every SetUI and freed with
        /// Release plus UiLogic.RemovePanel.
        /// </summary>
        List<UiCommonSmallItemPanel> ltMiddleItem;
        /// <summary>
        /// Panels for the box chain. UpdateItemNum searches them by item id and ClickChainBoxItem
        /// searches them by toggle object.
        /// </summary>
        List<UiCommonSmallItemPanel> ltBoxChainItem;

        /// <summary>
        /// Preview model owned by this window. It is destroyed before each rebuild in SetUI and on
        /// Release.
        /// </summary>
        CSpriteModel spriteModel;

        /// <summary>
        /// The once-cost label's design colour, captured in Init, so either cost label can be
        /// turned back from red.
        /// </summary>
        Color CostNumColor;
        /// <summary>
        /// Key is the cost item id and Value is the cost per box; SetUI copies it from
        /// Info.CostItemInfo.
        /// </summary>
        KeyValuePair<int/*道具id*/, int/*花费数量*/> CostItem;

        /// <summary>
        /// Together with Info.bRefreshChainUI, decides in SetUI whether the chain list is rebuilt;
        /// ShowFinished and Release set it true.
        /// </summary>
        bool bFirstOpen = true;

        //-------------------------------------------------------
        public UiOperateBoxChainDesigner()
        {
        }

        /// <summary>
        /// Returns the window to its pre-show state before the base release runs.
        /// </summary>
        public override void Release()
        {
            bFirstOpen = true;
            // The last cost check may have left these labels red; restoring them keeps the next
            // show from starting red.
            Label_MoreCostNum.color = CostNumColor;
            Label_OnceCostNum.color = CostNumColor;

            if (spriteModel != null)
            {
                spriteModel.Destroy();
                spriteModel=null;
            }


            // ShowFinished assigns this delegate rather than adding to it, so clearing it drops
            // the refresh callback entirely.
            mLogic.LogicOperate.EventRefreshBoxChainUINotify = null;

            mLogic.LogicOperate.moudlePlay.EventGetMulityItemNotify -= GetMulityItem;

            mLogic.LogicOperate.moudlePlay.ItemLogic.EventUpdateMaterial -= UpdateItemNum;

            mLogic.LogicOperate.moudlePlay.EventCoinNumChanged -= UpdateMoney;


            mLogic.LogicOperate.moudlePlay.theVIPMsgRefresh -= UpdateVIP;

            CanOpenNum = 0;

            // Each panel is released before RemovePanel, then the list is cleared so SetUI and
            // UpdateItemNum never see stale entries.
            if (ltMiddleItem != null)
            {
                for (int Index = 0; Index < ltMiddleItem.Count; Index++)
                {
                    ltMiddleItem[Index].Release();
                    UiLogic.RemovePanel(ltMiddleItem[Index].gameObject);
                }
                ltMiddleItem.Clear();
            }

            if (ltBoxChainItem != null)
            {
                for (int Index = 0; Index < ltBoxChainItem.Count; Index++)
                {
                    ltBoxChainItem[Index].Release();
                    UiLogic.RemovePanel(ltBoxChainItem[Index].gameObject);
                }
                ltBoxChainItem.Clear();
            }

            // Hides the effect that GetMulityItem turned on, so it is not visible on the next
            // open.
            if (effectLoadPanel != null)
            {
                effectLoadPanel.SetActive(false);
            }

            base.Release();
        }

        /// <summary>
        /// Binds mLogic to the owning UiLogic. It must run before ShowFinished and Release, which
        /// both dereference it.
        /// </summary>
        public override void Init()
        {
            mLogic = UiLogic as UiOperateBoxChainLogic;

            // The once label's colour becomes the normal colour for both cost labels.
            if (Label_OnceCostNum != null)
            {
                CostNumColor = Label_OnceCostNum.color;
            }

            base.Init();
        }


        /// <summary>
        /// Hooks the events before the first SetUI so refreshes that arrive afterwards reach this
        /// window.
        /// </summary>
        public override void ShowFinished()
        {
            ToolsForUI.AddClickEvent(Obj_CloseBtn, ClickClose);
            mLogic.LogicOperate.moudlePlay.ItemLogic.EventUpdateMaterial += UpdateItemNum;


            mLogic.LogicOperate.moudlePlay.EventGetMulityItemNotify += GetMulityItem;


            mLogic.LogicOperate.moudlePlay.theVIPMsgRefresh += UpdateVIP;
            // Plain assignment replaces any previous refresh callback rather than adding another
            // one.
            mLogic.LogicOperate.EventRefreshBoxChainUINotify = SetUI;
            

            mLogic.LogicOperate.moudlePlay.EventCoinNumChanged += UpdateMoney;


            bFirstOpen = true;
            
            SetUI();

            base.ShowFinished();
        }

        /// <summary>
        /// Maps the changed coin type to its currency item id and reuses the item-count path, so
        /// coin and item changes share one cost refresh; the old and new amounts are ignored.
        /// </summary>
        void UpdateMoney(E_CoinType _type, int _old, int _new)
        {
            UpdateItemNum(CTools.GetCurrencyId(_type));
        }

        /// <summary>
        /// Re-runs VIPState for the selected box when VIP info changes, so a level rise can swap
        /// the VIP tip for the open buttons. Box ids missing from the item table are skipped.
        /// </summary>
        void UpdateVIP()
        {
            if (AData<ItemBaseData>.Dict.ContainsKey(mLogic.LogicOperate.BoxChainInfo.CurSelectBoxId))
            {
                VIPState(AData<ItemBaseData>.Dict[mLogic.LogicOperate.BoxChainInfo.CurSelectBoxId]);
            }
        }


        /// <summary>
        /// Only turns the get-item effect on; Release turns it off.
        /// </summary>
        void GetMulityItem()
        {
            if (effectLoadPanel != null)
            {
                effectLoadPanel.SetActive(true);
            }
        }

        /// <summary>
        /// Receives the id of an item whose count changed. It updates that box's count in the chain
        /// list, and if the id is the cost item it also recomputes the affordable batch and the
        /// cost colours.
        /// </summary>
        void UpdateItemNum(int nItemId)
        {
            if (ltBoxChainItem != null)
            {
                for (int Index = 0; Index < ltBoxChainItem.Count; Index++)
                {
                    // Stops at the first chain entry with that id.
                    if (ltBoxChainItem[Index].ItemData.iId == nItemId)
                    {
                        SetLabelText(ltBoxChainItem[Index].m_LabelNumber, mLogic.LogicOperate.moudlePlay.ItemLogic.GetItemCount(nItemId).ToString());
                        break;
                    }
                }
            }


            // The cost area refreshes only for the current cost item; any other id leaves it
            // untouched.
            if (CostItem.Key == nItemId)
            {
                int nowNum = 0;
                // A currency id maps to a coin type and is read from RoleInfo. E_CoinType.None
                // means an ordinary item counted in the bag.
                E_CoinType type = CTools.GetCurrencyType(nItemId);
                //货币还是 道具
                if (type == E_CoinType.None)
                {
                    //道具
                    nowNum = mLogic.LogicOperate.moudlePlay.ItemLogic.GetItemCount(CostItem.Key);
                }
                else
                {
                    //货币
                    nowNum = mLogic.LogicOperate.moudlePlay.RoleInfo.GetCurrencyNum(type);
                }


                // How many of the selected box the player holds, which is the other bound on the
                // batch size.
                int itemNum = mLogic.LogicOperate.moudlePlay.ItemLogic.GetItemCount(mLogic.LogicOperate.BoxChainInfo.CurSelectBoxId);

                //计算出可以打开的最大个数
                CanOpenNum = Mathf.Max(1,Mathf.Min(nowNum / CostItem.Value, itemNum));

                // Example: at 10 per box with 35 owned and 5 boxes held, CanOpenNum is min(3,5)=3
                // and the label shows 30. With only 4 owned, integer division gives 0, which is
                // clamped up to 1, so the label shows 10.
                SetLabelText(Label_MoreCostNum, ToolsForUI.GetOverCount(CostItem.Value * CanOpenNum));


                // The once label turns red when one box is not affordable and goes back to the
                // captured colour otherwise.
                if (nowNum < CostItem.Value)
                {
                    Label_OnceCostNum.color = Color.red;
                }
                else
                {
                    Label_OnceCostNum.color = CostNumColor;
                }


                // This goes red only when even one box is unaffordable, because otherwise
                // CanOpenNum is at most nowNum / CostItem.Value.
                if (nowNum < CostItem.Value * CanOpenNum)
                {
                    Label_MoreCostNum.color = Color.red;
                }
                else
                {
                    Label_MoreCostNum.color = CostNumColor;
                }


                SetLabelText(Label_HaveCostNum, ToolsForUI.GetOverCount(nowNum));
            }
        }

        /// <summary>
        /// Shows either the VIP tip or the open area for the given box, based on the level stored
        /// in para1. For the open area it also wires the buttons and fills in the cost icons,
        /// amounts and colours.
        /// </summary>
        void VIPState(ItemBaseData TopItem)
        {
            //是否是宝箱链
            if (TopItem.type == 57)
            {
                int VipLevel = 0;
                // para1 holds the required VIP level. If it does not parse as an int, neither root
                // is toggled and nothing else is set.
                if (int.TryParse(TopItem.para1, out VipLevel))
                {
                    //VIP等级不够
                    if (mLogic.LogicOperate.moudlePlay.RoleInfo.VipLevel < VipLevel)
                    {
                        // Below the required level, the open area is hidden and the recharge
                        // button is hooked instead.
                        ToolsForUI.FastSetActive(obj_OpenBoxRoot, false);
                        ToolsForUI.FastSetActive(obj_VIPTipRoot, true);

                        ToolsForUI.AddClickEvent(obj_GoVIPBtn, ClickGoVIP);
                        SetLabelText(Label_VIPTip, CTools.GetTextByStrID(90171485, VipLevel));
                    }
                    else
                    {


                        // At or above the required level, the open buttons are shown and hooked.
                        ToolsForUI.FastSetActive(obj_OpenBoxRoot, true);
                        ToolsForUI.FastSetActive(obj_VIPTipRoot, false);
                        //打开宝箱
                        ToolsForUI.AddClickEvent(obj_OnceBtn, ClickOnceBtn);
                        ToolsForUI.AddClickEvent(obj_MoreBtn, ClickMoreBtn);

                        // The cost display is filled only when the cost id is a known item;
                        // otherwise the icons and amounts keep their previous values.
                        if (AData<ItemBaseData>.Dict.ContainsKey(CostItem.Key))
                        {
                            int nowNum = 0;
                            E_CoinType type = CTools.GetCurrencyType(CostItem.Key);
                            //货币还是 道具
                            if (type == E_CoinType.None)
                            {
                                //道具
                                nowNum = mLogic.LogicOperate.moudlePlay.ItemLogic.GetItemCount(CostItem.Key);
                            }
                            else
                            {
                                //货币
                                nowNum = mLogic.LogicOperate.moudlePlay.RoleInfo.GetCurrencyNum(type);
                            }



                            ItemBaseData CostItemBase = AData<ItemBaseData>.Dict[CostItem.Key];

                            SetIcon(Sprite_OnceCostIcon, CostItemBase.icon);
                            SetIcon(Sprite_MoreCostIcon, CostItemBase.icon);

                            // The once button always shows the single-box cost.
                            SetLabelText(Label_OnceCostNum, CostItem.Value.ToString());
                            if (nowNum < CostItem.Value)
                            {
                                Label_OnceCostNum.color = Color.red;
                            }
                            else
                            {
                                Label_OnceCostNum.color = CostNumColor;
                            }

                            // Uses the same batch rule as UpdateItemNum, so both paths leave
                            // CanOpenNum and the labels consistent.
                            int itemNum = mLogic.LogicOperate.moudlePlay.ItemLogic.GetItemCount(mLogic.LogicOperate.BoxChainInfo.CurSelectBoxId);
                            //计算出可以打开的最大个数
                            CanOpenNum = Mathf.Max(1, Mathf.Min(nowNum / CostItem.Value, itemNum));
                            SetLabelText(Label_MoreCostNum, ToolsForUI.GetOverCount(CostItem.Value * CanOpenNum));

                            if (nowNum < CostItem.Value * CanOpenNum)
                            {
                                Label_MoreCostNum.color = Color.red;
                            }
                            else
                            {
                                Label_MoreCostNum.color = CostNumColor;
                            }


                            SetIcon(Sprite_HaveCostIcon, CostItemBase.icon);
                            SetLabelText(Label_HaveCostNum, ToolsForUI.GetOverCount(nowNum));
                            // The plus button opens a shop chosen by the cost's currency type (see
                            // ClickBuyCost).
                            ToolsForUI.AddClickEvent(obj_HavePlusBtn,ClickBuyCost);
                        }

                    }
                }
            }
            else
            {
                // An item whose type is not 57 only produces a log entry; the open area and the
                // tip keep their previous state.
                LiteCommon.BLog.E(this, "DEV:不是宝箱链物品: " + mLogic.LogicOperate.BoxChainInfo.CurSelectBoxId);
            }
        }


        /// <summary>
        /// Rebuilds the whole window from BoxChainInfo. It runs on show and whenever the logic
        /// invokes EventRefreshBoxChainUINotify, and returns early when no info is loaded.
        /// </summary>
        void SetUI()
        {
            if (mLogic.LogicOperate.BoxChainInfo == null)
            {
                return;
            }

            CLogicOperateActivity.CBoxChainInfo Info = mLogic.LogicOperate.BoxChainInfo;

            // Copied before VIPState so the cost display reads the current cost item.
            CostItem = Info.CostItemInfo;


            ItemBaseData TopItem = null;
            //宝箱链的信息
            if (AData<ItemBaseData>.Dict.ContainsKey(Info.CurSelectBoxId))
            {
                // The title and VIP state are set only when the selected box id exists in the item
                // table.
                TopItem = AData<ItemBaseData>.Dict[Info.CurSelectBoxId];


                SetLabelText(Label_Title, TopItem.name);

                VIPState(TopItem);
                
            }



            if (Item_TopAward != null)
            {
                if (AData<ItemBaseData>.Dict.ContainsKey(Info.highestAwardItemInfo.Key))
                {
                    Item_TopAward.UiLogic = UiLogic;
                    Item_TopAward.SetItemData(AData<ItemBaseData>.Dict[Info.highestAwardItemInfo.Key], Info.highestAwardItemInfo.Value);
                }
            }


            if (Item_SpecialAward != null)
            {
                KeyValuePair<int, int> Special = Info.SpecialReward;
                // A key of 0 means there is no special reward: the whole special block is hidden
                // and the chance labels are left as they were.
                if (Special.Key == 0)
                {
                    ToolsForUI.FastSetActive(obj_SpecailAwardRoot, false);
                }
                else
                {
                    ToolsForUI.FastSetActive(obj_SpecailAwardRoot, true);

                    if (AData<ItemBaseData>.Dict.ContainsKey(Special.Key))
                    {
                        Item_SpecialAward.UiLogic = UiLogic;
                        Item_SpecialAward.SetItemData(AData<ItemBaseData>.Dict[Special.Key], Special.Value);
                    }


                    //受VIP 特戒影响的物品
                    if (Info.bShowSpecailPlusChance)
                    {
                        ToolsForUI.FastSetActive(Obj_ChanceUp, true);
                        ToolsForUI.FastSetActive(Label_ChanceUpText, true);
                        // The shown chance is base plus bonus. For example, SpecailChance 5 with
                        // SpecailChancePlus 3 passes 8 to the chance text, while the bonus of 3
                        // alone goes into the up-arrow text.
                        SetLabelText(Label_ChanceUpText, CTools.GetTextByStrID(90171484, AData<ItemBaseData>.Dict[Special.Key].name, Info.SpecailChancePlus));
                        SetLabelText(Label_GetChance, CTools.GetTextByStrID(90171483, Info.SpecailChance + Info.SpecailChancePlus));
                    }
                    else
                    {
                        SetLabelText(Label_GetChance, CTools.GetTextByStrID(90171483, Info.SpecailChance));
                        ToolsForUI.FastSetActive(Obj_ChanceUp, false);
                        ToolsForUI.FastSetActive(Label_ChanceUpText, false);
                    }
                }
            }


            #region 左侧-3D模型

            // The previous model is destroyed before a new one may load, so switching boxes never
            // leaves two models.
            if(spriteModel!=null)
            {
                spriteModel.Destroy();
                spriteModel=null;
            }
            int nIDType = 0;
            // A ModelId of 0 leaves the model root hidden; otherwise nIDType picks the mount
            // point.
            int ModelId  = Info.GetModelID( ref nIDType);

            // Hidden first, then shown again only once a mount point is found.
            ToolsForUI.FastSetActive(Obj_ModelRoot, false);
            if (ModelId != 0)
            {
                Transform MountPoint = null;
                switch (nIDType)
                {
                    case 1: //时装
                        MountPoint = Ts_ModelFashion;
                        break;
                    case 2: //武器
                        MountPoint = Ts_ModelWeapon;
                        break;
                    case 3: //坐骑
                        MountPoint = Ts_ModelHourse;
                        break;
                    case 4: //背饰
                        MountPoint = Ts_ModelBackAcc;
                        break;
                    case 5: //鬼宠
                        MountPoint = Ts_ModelPet;
                        break;
                    default:
                        // An unknown type is logged and leaves MountPoint null, so no model is
                        // loaded.
                        LiteCommon.BLog.E(this, "DEV:不存在的模型类型 =" + nIDType);
                        break;
                }

                if (MountPoint != null)
                {

                    ToolsForUI.FastSetActive(Obj_ModelRoot, true);
                    // LoadModel writes the new model into spriteModel through ref, so Release and
                    // the next SetUI can destroy it.
                    LoadModel(ModelId, MountPoint, ref spriteModel);
                }

            }
            #endregion


            List<KeyValuePair<int/*道具id*/, int/*道具数量*/>>  LtShowItem = Info.LtShowItem;


            #region 宝箱的奖励物品-build UI

            // Reward panels are rebuilt on every call, unlike the chain list.
            if (ltMiddleItem != null)
            {
                for (int Index = 0; Index < ltMiddleItem.Count; Index++)
                {
                    ltMiddleItem[Index].Release();
                    UiLogic.RemovePanel(ltMiddleItem[Index].gameObject);
                }
                ltMiddleItem.Clear();
            }
            if (Item_Table != null && LtShowItem != null)
            {
                for (int Index = 0; Index < LtShowItem.Count; Index++)
                {
                    // Creates one small item panel per LtShowItem entry. An entry whose id is not
                    // in the item table still gets a panel, just without item data.
                    GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", Item_Table.transform);
                    if (obj != null)
                    {
                        UiCommonSmallItemPanel Panel = obj.GetComponent<UiCommonSmallItemPanel>();
                        if (Panel != null)
                        {
                            Panel.UiLogic = UiLogic;
                            if (AData<ItemBaseData>.Dict.ContainsKey(LtShowItem[Index].Key))
                            {
                                Panel.SetItemData(AData<ItemBaseData>.Dict[LtShowItem[Index].Key], LtShowItem[Index].Value);
                                
                            }

                            if (ltMiddleItem == null)
                            {
                                // Created lazily, sized to the entry count.
                                ltMiddleItem = new List<UiCommonSmallItemPanel>(LtShowItem.Count);
                            }
                            ltMiddleItem.Add(Panel);
                        }
                    }
                }


                // Lays out the newly parented panels; ResetPosition below then scrolls back to the
                // start.
                Item_Table.Reposition();
            }


            if (Item_ScrollView != null)
            {
                Item_ScrollView.ResetPosition();
            }
            #endregion


            // The chain list is rebuilt when bFirstOpen or Info.bRefreshChainUI is true. Otherwise
            // the existing panels are kept and only their highlight is updated below.
            if (Info.bRefreshChainUI || bFirstOpen)
            {
                List<int> BoxChainId = Info.BoxChainId;
                #region 宝箱链-build UI
                if (ltBoxChainItem != null)
                {
                    for (int Index = 0; Index < ltBoxChainItem.Count; Index++)
                    {
                        ltBoxChainItem[Index].Release();
                        UiLogic.RemovePanel(ltBoxChainItem[Index].gameObject);
                    }
                    ltBoxChainItem.Clear();
                }
                if (Chain_Table != null)
                {
                    #region 界面显示的物品界面逻辑

                    for (int Index = 0; Index < BoxChainId.Count; Index++)
                    {
                        GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_LuckyDrawWindow/LuckyDrawWindow_BigModel.prefab", Chain_Table.transform);
                        if (obj != null)
                        {
                            UiCommonSmallItemPanel Panel = obj.GetComponent<UiCommonSmallItemPanel>();
                            if (Panel != null)
                            {
                                Panel.UiLogic = UiLogic;
                                if (AData<ItemBaseData>.Dict.ContainsKey(BoxChainId[Index]))
                                {
                                    int ItemNum = mLogic.LogicOperate.moudlePlay.ItemLogic.GetItemCount(BoxChainId[Index]);
                                    // Each box shows its held count and uses ClickChainBoxItem as
                                    // its click handler. Selection starts off and is set by the
                                    // highlight pass below.
                                    Panel.SetItemData(AData<ItemBaseData>.Dict[BoxChainId[Index]], ItemNum, false, ClickChainBoxItem);
                                    Panel.m_uiToggleSelect.value = false;
                                    ToolsForUI.FastSetActive(Panel.m_uiSelectSprite, false);
                                }

                                if (ltBoxChainItem == null)
                                {
                                    ltBoxChainItem = new List<UiCommonSmallItemPanel>(BoxChainId.Count);
                                }
                                ltBoxChainItem.Add(Panel);
                            }
                        }
                    }


                    #endregion
                    
                    Chain_Table.Reposition();

                    
                }
                
                #endregion
            }

            if (Chain_ScrollView != null)
            {
                Chain_ScrollView.ResetPosition();
            }


            int nCurTargetItemIndex = 0;
            if (ltBoxChainItem != null)
            {
                // Selects the entry whose id matches CurSelectBoxId and hides the select sprite on
                // all the others.
                for (int Index = 0; Index < ltBoxChainItem.Count; Index++)
                {
                    //高亮该宝箱
                    if (ltBoxChainItem[Index].ItemData.iId == Info.CurSelectBoxId)
                    {
                        ltBoxChainItem[Index].m_uiToggleSelect.value = true;
                        ToolsForUI.FastSetActive(ltBoxChainItem[Index].m_uiSelectSprite, true);
                        nCurTargetItemIndex = Index;
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(ltBoxChainItem[Index].m_uiSelectSprite, false);
                    }
                    
                }
            }

        }



        /// <summary>
        /// Finds the clicked entry by comparing go with each panel's toggle object, highlights it
        /// and passes its id to RequestBoxChainWindow; the other entries lose their highlight.
        /// </summary>
        void ClickChainBoxItem(GameObject go)
        {
            if (ltBoxChainItem != null)
            {
                for (int Index = 0; Index < ltBoxChainItem.Count; Index++)
                {
                    //选择该宝箱
                    if (ltBoxChainItem[Index].m_uiToggleSelect.gameObject == go)
                    {
                        ToolsForUI.FastSetActive(ltBoxChainItem[Index].m_uiSelectSprite, true);
                        mLogic.LogicOperate.RequestBoxChainWindow(ltBoxChainItem[Index].ItemData.iId);

                    }
                    else
                    {
                        ToolsForUI.FastSetActive(ltBoxChainItem[Index].m_uiSelectSprite, false);
                    }

                }
            }
        }

        void ClickOnceBtn(GameObject go)
        {
            UseItem(1);
        }

        void ClickMoreBtn(GameObject go)
        {
            // Uses the CanOpenNum last computed for display, so the batch matches the cost shown
            // on the button.
            UseItem(CanOpenNum);
        }

        /// <summary>
        /// Checks the held box count and the cost for _num boxes, showing a notice if either falls
        /// short. Otherwise it sends a CRoleUseItem142 carrying the box id and the count.
        /// </summary>
        void UseItem(int _num)
        {
            // At least one of the selected box must be held.
            if (mLogic.LogicOperate.moudlePlay.ItemLogic.GetItemCount(mLogic.LogicOperate.BoxChainInfo.CurSelectBoxId) < 1)
            {
                mLogic.LogicOperate.moudlePlay.ShowNotice(CTools.GetTextByStrID(90171823, AData<ItemBaseData>.Dict[mLogic.LogicOperate.BoxChainInfo.CurSelectBoxId].name), 0);
                return;
            }

            #region 消耗的物品不够的逻辑

            // If the cost id is not a known item, nothing is sent and no notice is shown.
            if (AData<ItemBaseData>.Dict.ContainsKey(CostItem.Key))
            {
                E_CoinType type = CTools.GetCurrencyType(CostItem.Key);

                int nowNum = 0;
                //货币还是 道具
                if (type == E_CoinType.None)
                {
                    //道具
                    nowNum = mLogic.LogicOperate.moudlePlay.ItemLogic.GetItemCount(CostItem.Key);
                }
                else
                {
                    //货币
                    nowNum = mLogic.LogicOperate.moudlePlay.RoleInfo.GetCurrencyNum(type);
                }


                // The cost scales with the count; for example, opening 3 boxes at 10 each needs
                // 30.
                if (nowNum < CostItem.Value * _num)
                {
                    mLogic.LogicOperate.moudlePlay.ShowNotice(CTools.GetTextByStrID(90171486, AData<ItemBaseData>.Dict[CostItem.Key].name), 0);
                }
                else
                {
                    #region 打开箱子
                    //同ItemLogic 的UseItem();
                    CRoleUseItem142 pkg = new CRoleUseItem142();
                    pkg.itemId = mLogic.LogicOperate.BoxChainInfo.CurSelectBoxId;
                    pkg.isBind = -1;
                    pkg.itemNum = _num;
                    pkg.bagType = ItemBaseData.GetBagType(mLogic.LogicOperate.BoxChainInfo.CurSelectBoxId);
                    // Cleared so that no extra parameters go with the request.
                    pkg.mParams.Clear();
                    ATPackage.Instance.SendToServer(pkg, mLogic.LogicOperate.moudlePlay.Master.NetGame);
                    #endregion
                }
            }
            #endregion


        }

        void ClickGoVIP(GameObject go)
        {
            mLogic.LogicOperate.moudlePlay.OpenUiForType(E_UIForType.UiRecharge, 0);
        }

        /// <summary>
        /// Picks the purchase window by the cost's currency type: jade goes to recharge, gold or
        /// gift gold to the gold shop, silver to the silver shop, and any other id to the item
        /// source window for that id.
        /// </summary>
        void ClickBuyCost(GameObject go)
        {
            if (mLogic.LogicOperate.BoxChainInfo != null)
            {
                E_CoinType type = CTools.GetCurrencyType(CostItem.Key);
                if (type == E_CoinType.Jade)
                {
                    mLogic.LogicOperate.moudlePlay.OpenUiForType(E_UIForType.UiRecharge, 0);
                }
                else if (type == E_CoinType.Gold || type == E_CoinType.GiftGold)
                {
                    mLogic.LogicOperate.moudlePlay.OpenUiForType(E_UIForType.UiShopGold, 0);
                }
                else if (type == E_CoinType.Silver)
                {
                    mLogic.LogicOperate.moudlePlay.OpenUiForType(E_UIForType.UiShopSilver, 0);
                }
                else
                {
                    mLogic.LogicOperate.moudlePlay.OpenUiForType(E_UIForType.UiItemSource, CostItem.Key);
                }
            }
        }

        void ClickClose(GameObject go)
        {
            UiLogic.Close();
        }

        /// <summary>
        /// Looks up the id in SourceData, creates the model from its SourcePath with time-based
        /// persistence and attaches it to the hook under this UI. An unknown id is only logged and
        /// leaves _aModel unassigned.
        /// </summary>
        void LoadModel(int _id, Transform _Hook, ref CSpriteModel _aModel)
        {
            SourceData Info;

            if (AData<SourceData>.Dict.TryGetValue(_id, out Info))
            {
                _aModel = new RENLABEX.Engine.CSpriteModel(null);
                _aModel.ResourcePersistType = RENLABEX.Engine.ResourceManager.E_ResourcePersistType.ePersist_Time;

                _aModel.Create("boxchain", Info.SourcePath, true, 0);
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, _aModel, _Hook, true);

            }
            else
            {
                LiteCommon.BLog.E(this, "DEV:模型id = " + _id + "不存在");
            }
        }
    }
}
