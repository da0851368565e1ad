/*
 * Shows one activity entry as a row. SetData takes the entry and the activity id, fills the reward
 * slots, the item name, the description built from the entry's finish string and, for purchase
 * entries, the price block, and then wires the two buttons. RefreshTheDayniInfo uses SetTheOjbShow
 * to pick which of four state widgets is visible and updates the count labels. It runs from
 * SetData and again after a successful claim reply. A claim goes through OnClickGet, an optional
 * confirmation, ClickGet, a reward request and the GetRewardNotice handler.
 * CheckFundLeadToBuyState must be called after SetData, because SetData clears the stored fund
 * entry.
 */
using UnityEngine;
using System;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{   
    [BomberUiPanelEditor]
    public class  UiOperaActivityCommonItemPanel:NGUIPanelBase
    {

        [SerializeField]
        [Header("第一排文字显示")]
        UILabel thedesLabel;

        [SerializeField]
        [Header("第二排文字显示")]
        UILabel thedesLabel_add;

        [SerializeField]
        [Header("领取按钮")]
        GameObject GetBtn;

        [SerializeField]
        [Header("前往按钮")]
        GameObject GotoBtn;
        
        [SerializeField]
        [Header("前往按钮文字")]
        UILabel GotoBtnLabel;

        [SerializeField]
        [Header("条件不足")]
        GameObject theConditionDesLabel;

        [SerializeField]
        [Header("已领取")]
        UILabel theConditionHaveGet;

        [SerializeField]
        [Header("已领取节点")]
        GameObject theConditionHaveGetObj;

        /// <summary>
        /// Five slots is only the field's default; the array serialized on the prefab replaces it.
        /// </summary>
        [SerializeField]
        [Header("奖励物品")]
        private UiCommonSmallItemPanel[] allTheRewardInfo = new UiCommonSmallItemPanel[5];

        [SerializeField]
        [Header("购买的节点")]
        GameObject BuyRoot;

        [SerializeField]
        [Header("原价节点")]
        GameObject OrgionPriceRoot;
        [SerializeField]
        [Header("原价label")]
        UILabel OrgionPriceLabel;
        [SerializeField]
        [Header("原价ICON")]
        RenlabexUISprite OrgionPriceIcon;
        [SerializeField]
        [Header("现价label")]
        UILabel CurPriceLabel;
        [SerializeField]
        [Header("现价ICON")]
        RenlabexUISprite CurPriceIcon;
        [SerializeField]
        [Header("剩余可购买次数文字(通用)")]
        UILabel LeftBuyCountLabel;

        [SerializeField]
        [Header("可购买次数文字(全服购买专用)")]
        UILabel BuyCountLabel;

        [SerializeField]
        [Header("道具名字文字(活动商店专用)")]
        UILabel ItemNameLabel;

        int theItemClickID = 0;

        /// <summary>
        /// This is the entry being shown. Every refresh and click handler reads it, so SetData has
        /// to run before any of them.
        /// </summary>
        CLogicOperateActivity.theOperationActivityLabInfo theCurInfo;
        /// <summary>
        /// The activity id sent with the reward request and compared with theBigID in the reply.
        /// </summary>
        int theOperateID;
        
        public void SetData(CLogicOperateActivity.theOperationActivityLabInfo theInfo,int TheCommonID)
        {
            //未上任何界面，防止残留记录
            m_fundLabInfo = null;

            theCurInfo = theInfo;
            theOperateID = TheCommonID;
            // Runs before the reward slots are filled; it reads only theCurInfo, so its outcome
            // does not depend on them.
            RefreshTheDayniInfo();
            if (allTheRewardInfo != null)
            {
                // Every slot is hidden first, so slots left over from an earlier entry with more
                // rewards do not stay visible.
                for (int i = 0; i < allTheRewardInfo.Length; i++)
                {
                    if (allTheRewardInfo[i] != null)
                        allTheRewardInfo[i].gameObject.SetActive(false);
                }
            }
            if (theInfo.ThesmalLibData.award != null)
                {
                    // Rewards beyond the serialized slot array are not shown; a null
                    // slot only skips that reward.
                    for (int i = 0; i < theInfo.ThesmalLibData.award.Length && i < allTheRewardInfo.Length; i++)
                    {
                        
                        if (allTheRewardInfo[i] == null) continue;
                        allTheRewardInfo[i].SetActive(true);
                        allTheRewardInfo[i].UiLogic = UiLogic;
                        allTheRewardInfo[i].Init();
                        int itemId = theInfo.ThesmalLibData.award[i].itemID;
                        int itemNum = theInfo.ThesmalLibData.award[i].nums;
                        // The indexer expects every award item id to be present in the item table.
                        ItemBaseData itemData = LiteExtra.AData<ItemBaseData>.Dict[itemId];


                        allTheRewardInfo[i].SetNomalItemNums(E_WeightOrLevel.Level, CGameMaster.Instance.MoudlePlay.RoleInfo.nWeight, itemData, itemNum);


                        allTheRewardInfo[i].AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic, null, false, BomberUiLogicBase.E_UIWindow_Level.Level_300);

                    }
                }

            if (ItemNameLabel != null)
            {
                ItemBaseData subData = null;
                if (theInfo.ThesmalLibData.award != null && theInfo.ThesmalLibData.award.Length > 0)
                {
                    // For an unknown id, TryGetValue leaves subData null, which gives an empty
                    // name.
                    AData<ItemBaseData>.Dict.TryGetValue(theInfo.ThesmalLibData.award[0].itemID, out subData);
                }
                ItemNameLabel.text = subData != null ? subData.name : string.Empty;
            }
            

            if (thedesLabel != null)
            {
                // Only the first comma-separated entry of finish is used. For example,
                // "1001:50,2002:1" gives SplitOtherd {"1001","50"}, and "30" gives {"30"}.
                string[] SplitNums = theCurInfo.ThesmalLibData.finish.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                string[] SplitOtherd = SplitNums[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // A bare number fills {0} of detail_text. If it does not parse, the label keeps
                // its earlier text.
                if(SplitOtherd.Length == 1)    
                {
                    int nums = 0;
                    if(int.TryParse(SplitOtherd[0],out nums))
                    {
                        thedesLabel.text = string.Format(theCurInfo.ThesmalLibData.detail_text, nums);
                    }
                }else if (SplitOtherd.Length == 2)
                {
                    int _itemID = 0;
                    int nums = 0;
                    int.TryParse(SplitOtherd[0], out _itemID);
                    int.TryParse(SplitOtherd[1], out nums);

                    // The itemID:count form fills {0} with the count and {1} with the item's data.
                    // An unknown item leaves the label unchanged.
                    if (AData<ItemBaseData>.Dict.ContainsKey(_itemID))
                    {
                        thedesLabel.text = string.Format(theCurInfo.ThesmalLibData.detail_text, nums, AData<ItemBaseData>.Dict[_itemID]);
                    }
                }
            }

            //购买活动
            if (theCurInfo.ThesmalLibData.activity_type == 6 && theCurInfo.ThesmalLibData.type_identifier == 1)
            {
                ToolsForUI.FastSetActive(BuyRoot, true);
                // arrBuydata is read as [0] currency item id, [1] original price and [2] current
                // price. With fewer than three values, the price block is shown but its labels are
                // left as they were.
                if (theCurInfo.ThesmalLibData.arrBuydata != null && theCurInfo.ThesmalLibData.arrBuydata.Length >= 3)
                {
                    int orgionprice = theCurInfo.ThesmalLibData.arrBuydata[1];
                    // The original-price root is shown for any nonzero value, but its label is
                    // written only when the value is positive.
                    ToolsForUI.FastSetActive(OrgionPriceRoot, orgionprice != 0);
                    if (orgionprice > 0 && OrgionPriceLabel != null)
                        OrgionPriceLabel.text = orgionprice.ToString();
                    int curprice = theCurInfo.ThesmalLibData.arrBuydata[2];
                    if (CurPriceLabel != null)
                        CurPriceLabel.text = curprice.ToString();
                    int itemid = theCurInfo.ThesmalLibData.arrBuydata[0];
                    if (AData<ItemBaseData>.Dict.ContainsKey(itemid))
                    {
                        // Both price icons use the same currency item's icon.
                        SetIcon(OrgionPriceIcon, AData<ItemBaseData>.Dict[itemid].icon);
                        SetIcon(CurPriceIcon, AData<ItemBaseData>.Dict[itemid].icon);
                    }
                }
            }
            else
            {
                ToolsForUI.FastSetActive(BuyRoot, false);
            }

            ToolsForUI.AddClickEvent(GetBtn, OnClickGet);
            ToolsForUI.AddClickEvent(GotoBtn, OnClickGoTo);
        }


        public void RefreshTheDayniInfo()
        {
            // Because && binds tighter than ||, this branch is taken for CanGet, or for CanNotGet
            // when the entry is activity_type 6 with type_identifier 1.
            if (theCurInfo.theState == TheSmallOperate_Activity_Type.CanGet
                || theCurInfo.ThesmalLibData.activity_type == 6 //购买活动
                    && theCurInfo.ThesmalLibData.type_identifier == 1
                    && theCurInfo.theState == TheSmallOperate_Activity_Type.CanNotGet)
            {
                // Type 6 entries with identifier 0 or 1 take the button text from the entry data;
                // all others use a fixed text id.
                if (theCurInfo.ThesmalLibData.activity_type == 6 && (theCurInfo.ThesmalLibData.type_identifier == 1 || theCurInfo.ThesmalLibData.type_identifier == 0))
                {
                    if (GotoBtnLabel != null)
                        GotoBtnLabel.text = theCurInfo.ThesmalLibData.button_text;
                }
                else
                {
                    if (GotoBtnLabel != null)
                        GotoBtnLabel.text = CTools.GetTextByStrID(90091364);
                }
                SetTheOjbShow(GetBtn);
                // In this state, the second line is shown only for activity_type 33.
                if(thedesLabel_add != null)
                    CommonDesigner.SetObjectVisable(thedesLabel_add, theCurInfo.ThesmalLibData.activity_type == 33);
            }
            else if (theCurInfo.theState == TheSmallOperate_Activity_Type.GetYes)
            {
                SetTheOjbShow(theConditionHaveGetObj);
                if (thedesLabel_add != null)
                    CommonDesigner.SetObjectVisable(thedesLabel_add, theCurInfo.ThesmalLibData.activity_type == 33);
            }
            else if (theCurInfo.theState == TheSmallOperate_Activity_Type.CanNotGet)
            {
                if (thedesLabel_add != null)
                {
                    int result = 0;
                    // When finish is a plain number, the supplement shows what is still needed.
                    // For example, finish "10" with theCount 3 formats supplement_text with 7.
                    if (int.TryParse(theCurInfo.ThesmalLibData.finish, out result))
                    {
                        thedesLabel_add.text = string.Format(theCurInfo.ThesmalLibData.supplement_text,
                            (result - theCurInfo.theCount));
                    }
                    else
                    {
                        thedesLabel_add.text = theCurInfo.ThesmalLibData.supplement_text;
                    }
                }
                CommonDesigner.SetObjectVisable(thedesLabel_add, true);
                // When unfinished and url_jump are both "0", OnClickGoTo would do nothing, so the
                // condition-not-met widget is shown instead of the Go button.
                if (theCurInfo.ThesmalLibData.unfinished.Equals("0") && theCurInfo.ThesmalLibData.url_jump.Equals("0"))
                {
                    SetTheOjbShow(theConditionDesLabel);
                }
                else
                {
                    SetTheOjbShow(GotoBtn);
                }
            }
            //有次数限制的全服共用的
            bool isThisEscapeGame = theCurInfo.ThesmalLibData.refresh_type >= 10000000;
            // A refresh_type of 10000000 or more shows BuyCountLabel with theCount.
            CommonDesigner.SetObjectVisable(BuyCountLabel, isThisEscapeGame);
            if (isThisEscapeGame && BuyCountLabel != null) BuyCountLabel.text = CTools.GetTextByStrID(90172894, theCurInfo.theCount);

            //有上线的个人今日剩余购买数
            bool hasType1 = theCurInfo.ThesmalLibData.refresh_type >= 100000 && theCurInfo.ThesmalLibData.refresh_type < 1000000
                            && theCurInfo.theLeftCount > 0;
            // A refresh_type from 100000 to 999999 with theLeftCount above zero shows the
            // remaining count. For example, 250000 with 2 left shows 2; 1000000 to 9999999 shows
            // neither label.
            CommonDesigner.SetObjectVisable(LeftBuyCountLabel, hasType1);
            if (hasType1 && LeftBuyCountLabel != null) LeftBuyCountLabel.text = CTools.GetTextByStrID(90172950, theCurInfo.theLeftCount);


        }



        void OnClickGet(GameObject go)
        {
            // On the fund path, the claim is made for the stored fund entry rather than the
            // displayed one.
            bool isCheckingFundLabInfo = IsFundLeadToBuy();
            CLogicOperateActivity.theOperationActivityLabInfo processInfo = isCheckingFundLabInfo ? m_fundLabInfo : theCurInfo;

            //弹复购买确认
            if (isCheckingFundLabInfo)
            {
                string[] SplitNums = processInfo.ThesmalLibData.finish.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                string[] SplitOtherd = SplitNums[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // If the fund entry's first finish part is not itemID:count, or the item is
                // unknown, the click does nothing.
                if (SplitOtherd.Length == 2)
                {
                    int _itemID = 0;
                    int nums = 0;
                    int.TryParse(SplitOtherd[0], out _itemID);
                    int.TryParse(SplitOtherd[1], out nums);
                    ItemBaseData itemInfo;
                    if (AData<ItemBaseData>.Dict.TryGetValue(_itemID, out itemInfo) && itemInfo != null)
                    {
                        UiMessageBoxLogic logic = new UiMessageBoxLogic();
                        // ClickGet runs only when the player confirms, using the fund entry
                        // captured at click time.
                        logic.OpenAskBox(CTools.GetTextByStrID(90300871, itemInfo.name, nums), () =>
                        {
                            ClickGet(processInfo);
                        }, string.Empty);
                    }
                }
            }
            else
            {
                ClickGet(processInfo);
            }
        }
        /// <summary>
        /// Checks the balance for purchase entries, then subscribes to the reply and sends the
        /// reward request.
        /// </summary>
        void ClickGet(CLogicOperateActivity.theOperationActivityLabInfo processInfo)
        {
            //活动限时购买/获取 , 钱不足跳转
            if (processInfo.ThesmalLibData.activity_type == 6 && processInfo.ThesmalLibData.type_identifier == 1)
            {
                string[] SplitNums = processInfo.ThesmalLibData.finish.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                string[] SplitOtherd = SplitNums[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (SplitOtherd.Length == 2)
                {
                    int _itemID = 0;
                    int nums = 0;
                    int.TryParse(SplitOtherd[0], out _itemID);
                    int.TryParse(SplitOtherd[1], out nums);

                    // Only currency item ids are checked. For example, finish "X:300" with 200
                    // owned opens exchange or recharge for 300 and sends no request. Non-currency
                    // ids skip the check.
                    E_CoinType type = CTools.GetCurrencyType(_itemID);
                    if (type != E_CoinType.None)
                    {
                        int ownmoney = CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(type);

                        if (ownmoney < nums)
                        {
                            CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(type, nums);
                            return;
                        }
                    }
                }
            }

            // Removing before adding keeps a single subscription across repeated clicks.
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice += OnRefreshTheItem;
            // The request always uses type 1, which is the value OnRefreshTheItem accepts back.
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.CReqOpReward(theOperateID, 1, processInfo.ThesmalLibData.iId);
        }
        void OnRefreshTheItem(bool isSuc, int theBigID, int theType,int theSmallID)
        {
            // Only a successful type-1 reply for this activity and for theCurInfo's own entry
            // refreshes the row. Other replies leave the handler subscribed until a match or
            // Release.
            if (theOperateID == theBigID && theSmallID == theCurInfo.ThesmalLibData.iId && theType == 1 && isSuc)
            {
                this.RefreshTheDayniInfo();
                CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
            }
        }
        void OnClickGoTo(GameObject go)
        {
            // unfinished holds "uiCode:arg" in its first comma-separated entry, or "0" for no
            // in-game jump.
            if (theCurInfo.ThesmalLibData.unfinished.CompareTo("0") != 0)
            {
                string[] SpilterString = theCurInfo.ThesmalLibData.unfinished.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (SpilterString.Length > 0)
                {
                    string ctn = SpilterString[0];

                    string[] splitCtn = ctn.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    // Both parts go through int.Parse, so they must be numeric. For example,
                    // "12:3" gives uiCode 12 and arg 3, and "12" gives arg 0.
                    int uiCode = int.Parse(splitCtn[0]);
                    int arg = 0;
                    if (splitCtn.Length > 1)
                    {
                        arg = int.Parse(splitCtn[1]);
                    }
                    // Codes 1 to 999 open the matching E_UIForType window, 1007 starts a charge
                    // with arg as its parameter, and any other code does nothing.
                    if (uiCode > 0 && uiCode < 1000)
                    {
                        CGameMaster.Instance.MoudlePlay.OpenUiForType((E_UIForType)uiCode, arg, 0);
                    }
                    else if (uiCode == 1007)
                    {
                        CGameMaster.Instance.MoudlePlay.ChargePay(arg);
                    }
                }
            }
            //直接跳转URL
            else if (theCurInfo.ThesmalLibData.url_jump.CompareTo("0") != 0)
            {
                // The URL is used only when unfinished is "0"; when unfinished is set, it takes
                // priority.
                Application.OpenURL(theCurInfo.ThesmalLibData.url_jump);

            }
        }

        /// <summary>
        /// Shows only the passed widget among GetBtn, GotoBtn, theConditionHaveGetObj and
        /// theConditionDesLabel. Passing any other object hides all four.
        /// </summary>
        void SetTheOjbShow(GameObject _go)
        {
            CommonDesigner.SetObjectVisable(GetBtn, _go == GetBtn);
            CommonDesigner.SetObjectVisable(GotoBtn, _go == GotoBtn);


            CommonDesigner.SetObjectVisable(theConditionHaveGetObj, _go == theConditionHaveGetObj);
            //设置已领
            if (theConditionHaveGet != null && (_go == theConditionHaveGetObj))
            {
                // Purchase entries pick one of two claimed texts depending on whether refresh_type
                // is at least 10000000; every other entry uses a single text.
                bool isThisEscapeGame = theCurInfo.ThesmalLibData.refresh_type >= 10000000;
                if (theCurInfo.ThesmalLibData.activity_type == 6 && theCurInfo.ThesmalLibData.type_identifier == 1)
                {
                    if (isThisEscapeGame)
                    {
                        theConditionHaveGet.text = CTools.GetTextByStrID(90172911);
                    }
                    else
                    {
                        theConditionHaveGet.text = CTools.GetTextByStrID(90098384);
                    }
                }
                else
                {
                    theConditionHaveGet.text = CTools.GetTextByStrID(90091365);
                }
            }
            CommonDesigner.SetObjectVisable(theConditionDesLabel, _go == theConditionDesLabel);
        }

        /// <summary>
        /// Clears the fund entry and drops any pending reply subscription before the base release.
        /// </summary>
        public override void Release()
        {
            m_fundLabInfo = null;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
            base.Release();
        }

        #region 基金
        // 直接购买会影响其他"领取"按钮状态，所以先拉起购买标准，领取后再刷新原界面当前
        public bool IsFundLeadToBuy()
        {
            // True only when a fund entry is stored, the displayed entry is a type 5 entry in
            // CanNotGet, and the fund entry is type 6.
            if (m_fundLabInfo != null && theCurInfo != null
                && theCurInfo.theState == TheSmallOperate_Activity_Type.CanNotGet
                && theCurInfo.ThesmalLibData.activity_type == 5 
                && m_fundLabInfo.ThesmalLibData.activity_type == 6)
            { 
                return true;
            }
            return false;
        }
        CLogicOperateActivity.theOperationActivityLabInfo m_fundLabInfo;
        /// <summary>
        /// Stores the fund entry, and when the lead-to-buy case applies, relabels the Go text and
        /// shows GetBtn even though the displayed entry cannot be claimed.
        /// </summary>
        public void CheckFundLeadToBuyState(CLogicOperateActivity.theOperationActivityLabInfo fundLabInfo)
        {
            // The entry is kept even when the check fails; OnClickGet evaluates IsFundLeadToBuy
            // again at click time.
            m_fundLabInfo = fundLabInfo;
            if (IsFundLeadToBuy())
            {
                if (GotoBtnLabel != null)
                    GotoBtnLabel.text = CTools.GetTextByStrID(90098404);
                SetTheOjbShow(GetBtn);
            }
        }
        #endregion
    }
}
