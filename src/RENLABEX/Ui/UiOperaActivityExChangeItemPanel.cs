/*
 * Shows one sub-entry of an operation activity: its item slots, and which of the claim button,
 * goto button, claimed node or "condition not met" label is visible. SetData stores the entry and
 * activity id, refreshes the state widgets, then fills the slots with cost items parsed from the
 * entry's finish string (activity type 6 only), followed by its award list, and lays the table out
 * again. RefreshTheDayniInfo picks the visible widget through SetTheOjbShow, which shows one
 * object and hides the rest. OnClickGet either opens the exchange or recharge window when currency
 * is short, or subscribes OnRefreshTheItem to GetRewardNotice and sends the reward request. The
 * handler refreshes the state and unsubscribes once a matching success arrives, and Release also
 * unsubscribes.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// UI-兑换所给物品
    /// </summary>
    public class UiOperaActivityExChangeItemPanel : NGUIPanelBase
    {
        /// <summary>
        /// 物品table
        /// </summary>
        [SerializeField]
        [Header("物品table")]
        private UITable UiTable;

        /// <summary>
        /// 物品模板，UI上最多显示7个现在
        /// </summary>
        [SerializeField]
        [Header("物品模板，UI上最多显示7个现在")]
        private UiOperaActivityExChangeItemModelPanel[] allTheRewardInfo;


        /// <summary>
        /// 领取按钮
        /// </summary>
        [SerializeField]
        [Header("领取按钮")]
        private GameObject GetBtn;

        /// <summary>
        /// 前往按钮
        /// </summary>
        [SerializeField]
        [Header("前往按钮")]
        private GameObject GotoBtn;
        /// <summary>
        /// 前往按钮文字
        /// </summary>
        [SerializeField]
        [Header("前往按钮文字")]
        private UILabel GotoBtnLabel;

        /// <summary>
        /// 条件不足
        /// </summary>
        [SerializeField]
        [Header("条件不足")]
        private GameObject theConditionDesLabel;

        /// <summary>
        /// 已领取
        /// </summary>
        [SerializeField]
        [Header("已领取")]
        private UILabel theConditionHaveGet;

        /// <summary>
        /// 已领取节点
        /// </summary>
        [SerializeField]
        [Header("已领取节点")]
        private GameObject theConditionHaveGetObj;

        private int theItemClickID;

        /// <summary>
        /// Entry set by SetData; every state decision and click handler reads it, so SetData must
        /// run before any of them.
        /// </summary>
        private CLogicOperateActivity.theOperationActivityLabInfo theCurInfo;

        /// <summary>
        /// Activity id from SetData; it is sent with the reward request and compared with the
        /// notice's big id.
        /// </summary>
        private int theOperateID;

        public void SetData(CLogicOperateActivity.theOperationActivityLabInfo theInfo,int TheCommonID)
        {
            theCurInfo = theInfo;
            theOperateID = TheCommonID;
            // Only the state widgets are set here; this depends on theCurInfo alone, so it can run
            // before the slots are filled.
            RefreshTheDayniInfo();
            // Every slot is hidden first, so slots left over from an earlier call with more items
            // do not stay visible.
            if (allTheRewardInfo != null)
            {
                for (int m = 0; m < allTheRewardInfo.Length; m++)
                {
                    if (allTheRewardInfo[m] != null)
                    {
                        allTheRewardInfo[m].gameObject.SetActive(false);
                    }
                }
                int num = 0;
                // The finish string holds comma-separated "id:count" pairs. For example
                // "1001:5,1002:3" fills slot 0 with SetData(1001,5,1) and slot 1 with
                // SetData(1002,3,2).
                if (theInfo.ThesmalLibData.finish!=null&& theCurInfo.ThesmalLibData.activity_type == 6)
                {
                    string[] TTheCost = theCurInfo.ThesmalLibData.finish.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < TTheCost.Length; i++)
                    {
                        // A pair that does not split into exactly two parts is skipped, and its
                        // slot stays hidden; a non-numeric part parses as 0.
                        string[] AStr = TTheCost[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        if (AStr.Length == 2)
                        {
                            int id = 0;
                            int nums = 0;
                            int.TryParse(AStr[0], out id);
                            int.TryParse(AStr[1], out nums);
                            // Cost entries beyond the number of slots are not shown.
                            if (i < allTheRewardInfo.Length)
                            {
                                allTheRewardInfo[i].UiLogic = UiLogic;
                                allTheRewardInfo[i].gameObject.SetActive(true);
                                // The last cost entry is passed mode 2 and the earlier ones mode
                                // 1; awards below are passed mode 0.
                                if (i == TTheCost.Length - 1)
                                {
                                    allTheRewardInfo[i].SetData(id, nums, 2);
                                }
                                else
                                {
                                    allTheRewardInfo[i].SetData(id, nums, 1);
                                }
                            }
                        }
                    }
                    // num moves past every cost entry, including skipped and overflowing ones, so
                    // awards start after them; with three cost entries the first award lands in
                    // slot 3.
                    num += TTheCost.Length;
                }
                // Awards take the following slots in order; awards left over once num reaches the
                // slot count are not shown.
                if (theInfo.ThesmalLibData.award != null)
                {
                    for (int c = 0; c < theInfo.ThesmalLibData.award.Length; c++)
                    {
                        if (num < allTheRewardInfo.Length)
                        {
                            if (allTheRewardInfo[num] == null)
                            {
                                // A null slot is skipped and num advances, so the next award
                                // tries the following slot.
                                num++;
                                continue;
                            }
                            allTheRewardInfo[num].SetActive(true);
                            allTheRewardInfo[num].UiLogic = UiLogic;
                            int itemId = theInfo.ThesmalLibData.award[c].itemID;
                            int nums = theInfo.ThesmalLibData.award[c].nums;
                            allTheRewardInfo[num].SetData(itemId, nums,0);
                            num++;
                        }
                    }
                }
            }
            if (UiTable != null)
            {
                // The table is repositioned after the slots change visibility, so the layout
                // matches the current set of items.
                UiTable.Reposition();
            }
            ToolsForUI.AddClickEvent(GetBtn, OnClickGet);
            ToolsForUI.AddClickEvent(GotoBtn, OnClickGoTo);
        }
              
        /// <summary>
        /// 刷新当前状态
        /// </summary>
        public void RefreshTheDayniInfo()
        {
            // In the claimable state the claim button is shown. The goto label text is still set:
            // from button_text for activity type 6 when it is non-empty, otherwise from a fixed
            // text id.
            if (theCurInfo.theState == TheSmallOperate_Activity_Type.TypeCanGetTheBean)
            {
                string str = CTools.GetTextByStrID(90091364);

                if (theCurInfo.ThesmalLibData.activity_type == 6)
                {
                    if (GotoBtnLabel != null)
                    {
                        if (!string.IsNullOrEmpty(theCurInfo.ThesmalLibData.button_text))
                        {
                            GotoBtnLabel.text = theCurInfo.ThesmalLibData.button_text;
                        }
                        else
                        {
                            GotoBtnLabel.text = str;
                        }
                    }
                }
                else if (GotoBtnLabel != null)
                {
                    GotoBtnLabel.text = str;
                }

                SetTheOjbShow(GetBtn);
            }
            else if (theCurInfo.theState == TheSmallOperate_Activity_Type.TypeCmplete)
            {
                // The completed state shows only the claimed node; SetTheOjbShow also picks that
                // node's label text.
                SetTheOjbShow(theConditionHaveGetObj);
            }
            else if (theCurInfo.theState == TheSmallOperate_Activity_Type.typeInDoing)
            {
                // Type 6 with identifier 1 only updates the label text and does not call
                // SetTheOjbShow, so visibility stays as it was. States other than the three
                // handled here change nothing.
                if (theCurInfo.ThesmalLibData.activity_type == 6 && theCurInfo.ThesmalLibData.type_identifier ==1)
                {
                   if (GotoBtnLabel != null && !string.IsNullOrEmpty(theCurInfo.ThesmalLibData.button_text))
                   {
                       GotoBtnLabel.text = theCurInfo.ThesmalLibData.button_text;
                   }
                }
                else if (theCurInfo.ThesmalLibData.unfinished.Equals("0") && theCurInfo.ThesmalLibData.url_jump.Equals("0"))
                {
                    SetTheOjbShow(theConditionDesLabel);
                }
                else
                {
                    SetTheOjbShow(GotoBtn);
                }
            }
        }

        private void OnClickGet(GameObject go)
        {
            // For type 6 with identifier 1, the first finish pair is the price. If it names a
            // currency and the player holds less, the exchange or recharge window opens for the
            // full amount and no request is sent. For example, with "2:100" and 60 held, it opens
            // with 100. An id that maps to no currency falls through to the request.
            if (theCurInfo.ThesmalLibData.activity_type == 6 && theCurInfo.ThesmalLibData.type_identifier == 1)
            {
                string[] TTheCost = theCurInfo.ThesmalLibData.finish.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                string[] AStr = TTheCost[0].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (AStr.Length == 2)
                {
                    int id = 0;
                    int nums = 0;
                    int.TryParse(AStr[0], out id);
                    int.TryParse(AStr[1], out nums);
                    E_CoinType coinType = CTools.GetCurrencyType(id);
                    if (coinType != E_CoinType.None)
                    {
                        int curNum = CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(coinType, false);
                        if (curNum < nums)
                        {
                            CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(coinType, nums, false);
                            return;
                        }
                    }
                }
               
            }
            // Any earlier copy is removed before adding, so several clicks before a reply leave
            // only one handler attached.
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice += OnRefreshTheItem;
            // Reward type 1 and the entry's iId are sent; OnRefreshTheItem only accepts a notice
            // carrying those same values.
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.CReqOpReward(theOperateID, 1, theCurInfo.ThesmalLibData.iId);
        }

        private void OnRefreshTheItem(bool isSuc, int theBigID, int theType,int theSmallID)
        {
            // Notices for another activity, entry or type, or failed ones, are ignored and the
            // handler stays attached until a matching success arrives.
            if (theOperateID == theBigID && theSmallID == theCurInfo.ThesmalLibData.iId && theType
                == 1 && isSuc)
            {
                RefreshTheDayniInfo();
                CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
            }
        }

        private void OnClickGoTo(GameObject go)
        {
            // unfinished takes priority over url_jump. Its first pair is "ui:param", so "12:3"
            // calls OpenUiForType(12, 3, 0), and a missing param defaults to 0. Only when
            // unfinished is "0" is url_jump opened as a URL.
            if (theCurInfo.ThesmalLibData.unfinished.CompareTo("0") != 0)
            {
                string[] TWei = theCurInfo.ThesmalLibData.unfinished.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (TWei.Length > 0)
                {
                    string TStr = TWei[0];
                    string[] AStr = TStr.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    // int.Parse is used here, unlike the TryParse calls in SetData, so a
                    // non-numeric value throws instead of becoming 0.
                    int nUi = int.Parse(AStr[0]);
                    int nParam = 0;
                    if (AStr.Length > 1)
                    {
                        nParam = int.Parse(AStr[1]);
                    }
                    CGameMaster.Instance.MoudlePlay.OpenUiForType((E_UIForType)nUi, nParam, 0);
                }
            }
            else if (theCurInfo.ThesmalLibData.url_jump.CompareTo("0") != 0)
            {
                Application.OpenURL(theCurInfo.ThesmalLibData.url_jump);
            }
        }

        /// <summary>
        /// Each of the four state objects is visible only when it is the one passed in, so passing
        /// null hides all of them.
        /// </summary>
        private void SetTheOjbShow(GameObject _go)
        {
            CommonDesigner.SetObjectVisable(GetBtn, (GetBtn == _go));
            CommonDesigner.SetObjectVisable(GotoBtn, (GotoBtn == _go));
            CommonDesigner.SetObjectVisable(theConditionHaveGetObj, (theConditionHaveGetObj == _go));
            if (theConditionHaveGet != null && theConditionHaveGetObj == _go)
            {
                // The claimed label's text depends on the same type 6 and identifier 1 test that
                // OnClickGet uses.
                if (theCurInfo.ThesmalLibData.activity_type == 6 && theCurInfo.ThesmalLibData.type_identifier == 1)
                {
                    theConditionHaveGet.text = CTools.GetTextByStrID(90098384);
                }
                else
                {
                    theConditionHaveGet.text = CTools.GetTextByStrID(90097090);
                }
            }
            CommonDesigner.SetObjectVisable(theConditionDesLabel,(theConditionDesLabel==_go));
        }

        public override void Release()
        {
            // Unsubscribing here means a reply that arrives after release does not call into this
            // panel.
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
            base.Release();
        }
    }
}
