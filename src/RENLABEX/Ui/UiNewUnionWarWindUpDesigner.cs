/*
 * Builds the end-of-battle result window. Init reads the end-battle info from the logic, sizes the
 * rank list to the longer of the two rank lists, finds the local player's row and starts a
 * countdown that ticks once per second. ShowFinished then assigns the cell callback, fills the
 * header and shows the jump-to-self button. Each list row pairs the owner and enemy entries at the
 * same index. The two position buttons hide each other, and closing, by button or when the
 * countdown runs out, closes the window and then sends the quit-instance message.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarWindUpDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("己方是蓝色方时显示")]
        GameObject m_objBlue;
        [SerializeField]
        [Tooltip("己方是红色方时显示")]
        GameObject m_objRed;
        [SerializeField]
        [Header("关闭按钮")]
        public GameObject uiCloseBtn;
        [SerializeField]
        [Header("离开按钮文字")]
        public UILabel uiLeaveLable;
        [SerializeField]
        [Header("左方公会名称")]
        public UILabel uiLeftUnionName;
        [SerializeField]
        [Header("左方公会战绩")]
        public UILabel uiLeftUnionPoint;
        [SerializeField]
        [Header("战绩图，胜利Or失败")]
        public UISprite uiResultSprite;
        [SerializeField]
        [Header("右方公会名称")]
        public UILabel uiRightUnionName;
        [SerializeField]
        [Header("右方公会战绩")]
        public UILabel uiRightUnionPoint;
        [SerializeField]
        [Header("游戏时间")]
        public UILabel uiTimeLable;
        [SerializeField]
        [Header("跳到自己排名按钮")]
        public GameObject uiFindSelfPositionBtn;
        [SerializeField]
        [Header("回到顶端排名按钮")]
        public GameObject uiBackTopPositionBtn;
        [SerializeField]
        [Header("ListControl")]
        public RENLABEXListControl uiListControl;

        
        /// <summary>
        /// Set in Init by casting UiLogic, and read by every later method without a null check, so
        /// UiLogic must be a UiNewUnionWarWindUpLogic.
        /// </summary>
        private UiNewUnionWarWindUpLogic m_uiLogic;

        
        /// <summary>
        /// The list's row count: the larger of the two rank list counts. For example, 5 owner and 7
        /// enemy entries give 7 rows, and rows 5 and 6 get null on the owner side.
        /// </summary>
        private int totalCount;
        /// <summary>
        /// Index of the local role in OwnerRankList, or -1 when the role is not listed.
        /// </summary>
        private int selfIndex=-1;
        /// <summary>
        /// Seconds before the window closes by itself; RefreshLeftTime shows it and then lowers it
        /// by one.
        /// </summary>
        private int leftTime;
        public override void Init()
        {
            m_uiLogic = UiLogic as UiNewUnionWarWindUpLogic;
            totalCount = (m_uiLogic.NewUnionWarEndBattleInfo.EnemyRankList.Count >= m_uiLogic.NewUnionWarEndBattleInfo.OwnerRankList.Count ? m_uiLogic.NewUnionWarEndBattleInfo.EnemyRankList.Count : m_uiLogic.NewUnionWarEndBattleInfo.OwnerRankList.Count);
            leftTime=Data.NewUnionWarConfigData.GetData().leave_countdown;
            InitEvent();
            FindSelfPositionIndex();
            // Called once directly so the label is filled before the first tick. With
            // leave_countdown 3, the label shows 3 now, then 2 and 1 on the next two ticks, and
            // the tick that shows 1 closes the window. A value of 1 or less closes the window
            // already here, before the repeating timer starts.
            RefreshLeftTime(null);
            // Keyed on this designer, so StopAllSelf(this) in RefreshLeftTime and Release stops
            // it.
            TimeCallBack.BeginForNormalCallBack(this, 1.0f,RefreshLeftTime , TimeCallBack.E_Style.E_Style_Repeat);
            base.Init();
        }

        public override void ShowFinished()
        {
            if (uiListControl != null)
            {
                // The setup callback is assigned before the count is refreshed, so that cells for
                // the new count come from OnSetupCell.
                uiListControl.EventSetupObj = OnSetupCell;
                uiListControl.RefreshCellCount(totalCount, true, true);
            }

            SetTopInfo();
            // The list starts at the top, so only the jump-to-self button shows.
            SetButtonState(true);
            base.ShowFinished();
        }

        private void InitEvent()
        {
            ToolsForUI.AddClickEvent(uiFindSelfPositionBtn, MoveToSelfPosition);
            ToolsForUI.AddClickEvent(uiBackTopPositionBtn, BackTopPosition);
            ToolsForUI.AddClickEvent(uiCloseBtn,CloseThisWindow);
        }
        private void SetTopInfo()
        {
            // Without battle info, none of the header is filled: not the names, scores, result
            // sprite or time.
            if(m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo==null)
            {
                return;
            }
            // One camp object is shown for blue and the other for red; any other camp value hides
            // both.
            CommonDesigner.SetObjectVisable(m_objBlue, m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == Game.E_Camp_Type.CAMP_BLUE);
            CommonDesigner.SetObjectVisable(m_objRed, m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == Game.E_Camp_Type.CAMP_RED);
            if (uiLeftUnionName != null)
            {
                // The left side always shows the own union. For blue it uses the first text id
                // with LeftUnionName, and for red the second id with RightUnionName; the
                // right-side name mirrors this.
                uiLeftUnionName.text=CTools.GetTextByStrID(m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == Game.E_Camp_Type.CAMP_BLUE ? 90173704 : 90173705,m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == Game.E_Camp_Type.CAMP_BLUE ? m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.LeftUnionName : m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.RightUnionName);
            }
            if (uiLeftUnionPoint != null)
            {
                // Score text is UnionTotalKill/UnionTotalHelpKill/UnionTotalMoney of the own
                // union, for example "12/30/5000", formatted with the same text id as its name.
                uiLeftUnionPoint.text=CTools.GetTextByStrID(m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == Game.E_Camp_Type.CAMP_BLUE ? 90173704 : 90173705, m_uiLogic.SelfUnionRecord.UnionTotalKill + "/" + m_uiLogic.SelfUnionRecord.UnionTotalHelpKill + "/" + m_uiLogic.SelfUnionRecord.UnionTotalMoney);
            }
            if (uiRightUnionName != null)
            {
                uiRightUnionName.text=CTools.GetTextByStrID(m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == Game.E_Camp_Type.CAMP_BLUE ? 90173705 : 90173704, m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == Game.E_Camp_Type.CAMP_BLUE ? m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.RightUnionName : m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.LeftUnionName);
            }
            if (uiRightUnionPoint != null)
            {
                uiRightUnionPoint.text=CTools.GetTextByStrID(m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == Game.E_Camp_Type.CAMP_BLUE ? 90173705 : 90173704, m_uiLogic.EnemyUnionRecord.UnionTotalKill + "/" + m_uiLogic.EnemyUnionRecord.UnionTotalHelpKill + "/" + m_uiLogic.EnemyUnionRecord.UnionTotalMoney);
            }
            Data.SourceData data = null;
            int temp = 0;
            // Chooses a SourceData id from the own union's result; any other result leaves temp at
            // its start value, and the sprite is set only when the id is in the table.
            if (m_uiLogic.SelfUnionRecord.Result == E_Result.A_WIN)
            {
                temp = 91205674;
            }
            else if (m_uiLogic.SelfUnionRecord.Result == E_Result.B_WIN)
            {
                temp = 91205675;
            }
            else if (m_uiLogic.SelfUnionRecord.Result == E_Result.DRAW)
            {
                temp = 91205619;
            }
            if(uiResultSprite!=null&& RENLABEX.Data.SourceData.Dict.TryGetValue(temp,out data))
            {
                SetIcon(uiResultSprite, data);
            }
            if (uiTimeLable != null)
            {
                uiTimeLable.text = CTools.Get00_00_00TimeFormat(m_uiLogic.NewUnionWarEndBattleInfo.UseTime);
            }
        }

        /// <summary>
        /// True shows jump-to-self and hides back-to-top, and false does the reverse, so exactly
        /// one button is visible.
        /// </summary>
        private void SetButtonState(bool isTop)
        {
            CommonDesigner.SetObjectVisable(uiFindSelfPositionBtn, isTop);
            CommonDesigner.SetObjectVisable(uiBackTopPositionBtn, !isTop);
        }

        /// <summary>
        /// Reuses a queued cell when the list control has one, and otherwise loads the rank-item
        /// prefab under the list. A cell without the combine panel component is removed and null is
        /// returned. The panel gets this designer's UiLogic, is initialised and receives the owner
        /// and enemy entries at nIndex. Either entry is null past the end of its list, and the
        /// panel also gets both union results.
        /// </summary>
        private GameObject OnSetupCell(int nIndex)
        {
            GameObject goItem = null;

            if (uiListControl != null && uiListControl.CellQueue.Count > 0)
            {
                goItem = uiListControl.CellQueue.Dequeue();
            }

            if (goItem == null)
            {
                goItem = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldClearRank_listmodel.prefab", uiListControl.transform);
            }

            if (goItem != null)
            {
                RENLABEX.Ui.UiNewUnionWarDetailRankListItemCombinePanel combinePanel = goItem.GetComponent<RENLABEX.Ui.UiNewUnionWarDetailRankListItemCombinePanel>();
                if (combinePanel == null)
                {
                    UiLogic.RemovePanel(goItem);
                    return null;
                }

                combinePanel.UiLogic = UiLogic;
                combinePanel.Init();
                combinePanel.SetUp((m_uiLogic.NewUnionWarEndBattleInfo.OwnerRankList.Count > nIndex ? m_uiLogic.NewUnionWarEndBattleInfo.OwnerRankList[nIndex] : null), (m_uiLogic.NewUnionWarEndBattleInfo.EnemyRankList.Count > nIndex ? m_uiLogic.NewUnionWarEndBattleInfo.EnemyRankList[nIndex] : null),true
                    ,m_uiLogic.SelfUnionRecord.Result, m_uiLogic.EnemyUnionRecord.Result);
            }
            return goItem;
        }

        /// <summary>
        /// Linear search by RoleId that keeps the first match; it runs once from Init and leaves
        /// selfIndex at -1 when nothing matches.
        /// </summary>
        private void FindSelfPositionIndex()
        {
            for(int i=0;i<m_uiLogic.NewUnionWarEndBattleInfo.OwnerRankList.Count;i++)
            {
                if(m_uiLogic.MoudlePlay.RoleInfo.RoleId==m_uiLogic.NewUnionWarEndBattleInfo.OwnerRankList[i].RoleId)
                {
                    selfIndex=i;
                    break;
                }
            }
        }

        public  void MoveToSelfPosition(GameObject go)
        {
            SetButtonState(false);
            if (uiListControl != null)
            {
                // A selfIndex of -1 (not found) scrolls to row 0; selfIndex 4 scrolls to the fifth
                // row.
                uiListControl.GotoIndex(selfIndex>0?selfIndex:0);
            }
        }
        public  void BackTopPosition(GameObject go)
        {
            SetButtonState(true);
            if (uiListControl != null)
            {
                // Going back to the top uses the list control's Refresh rather than GotoIndex; the
                // buttons are switched first.
                uiListControl.Refresh();
            }
        }
        public  void CloseThisWindow(GameObject go)
        {
            // Used by the close button and by the countdown; the window closes before the quit
            // message is sent.
            m_uiLogic.Close();
            m_uiLogic.MoudlePlay.InstanceLogic.SendQuitInstanceMsg();
        }
        private void RefreshLeftTime(object target)
        {
            if (uiLeaveLable != null)
            {
                uiLeaveLable.text = CTools.GetTextByStrID(90173706, leftTime);
            }
            // The decrement comes after display, so the label shows the value before the tick. At
            // zero, the repeating timer is stopped before closing so it does not fire again.
            leftTime--;
            if(leftTime<=0)
            {
                TimeCallBack.StopAllSelf(this);
                CloseThisWindow(null);
            }
        }
        public override void Release()
        {        
            // Stops the countdown and resets the counters and buttons to their state before Init,
            // so a reused designer starts fresh.
            TimeCallBack.StopAllSelf(this);
            totalCount = 0;
            selfIndex = -1;
            leftTime = 0;
            SetButtonState(true);
            base.Release();
        }

    }
}
