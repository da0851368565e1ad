/*
 * Drives one main-window function button: it decides visibility from CMainFuncinfo, binds a
 * red-point indicator, wires the click, and routes the click to whichever owner logic was
 * supplied. The SetData overloads chain together. The main-window path goes from UiMainWndLogic to
 * CMoudlePlay, then to the info looked up by m_nID. The function-table path stores the module and
 * passes the info in directly. Every path ends in SetData(CMainFuncinfo), which hides the button
 * or configures it and then calls the SetDataAfter hook that subclasses override.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMainWndFuncButtonPanle : NGUIPanelBase
    {
        [Tooltip("按钮")]
        [SerializeField]
        public UIButton m_uiBoxButton;

        [SerializeField]
        [Tooltip("按钮背景")]
        public UISprite m_uiBackPackBG;

        [SerializeField]
        [Tooltip("按钮图标")]
        public UISprite m_uiBackPackIcon;

        [SerializeField]
        [Tooltip("按钮名字")]
        public UILabel m_uiName;
        
        /// <summary>
        /// Id used to look up CMainFuncinfo and MeunButtonData, and to pick the red-point type for
        /// UI types that several buttons share.
        /// </summary>
        public int m_nID = 0;
        
        private UiCommonRedPointPanel m_aRedPointPanel;
        private UiMainWndLogic m_iUiLogic = null;
        private UiFunctiontableWindowLogic m_iUiFunctionLogic = null;
        /// <summary>
        /// Resolved from MeunButtonData on the first click and cached; it stays null until then.
        /// </summary>
        private RENLABEX.Data.MeunButtonData m_Data = null;
        private CMoudlePlay m_iMoudlePlay = null;
        /// <summary>
        /// The icon sprite name captured the first time the icon swap runs, so that the original
        /// can be restored later.
        /// </summary>
        private string OldSpriteName = null;

        /// <summary>
        /// Main-window path; nothing happens when Logic is null.
        /// </summary>
        public void SetData(UiMainWndLogic Logic)
        {
            m_iUiLogic = Logic;
            if (m_iUiLogic != null)
            {
                SetData(m_iUiLogic.MoudlePlay);
            }
        }

        /// <summary>
        /// Function-table path; the info comes from the caller and is not looked up by m_nID.
        /// </summary>
        public void SetData(UiFunctiontableWindowLogic Logic, CMainFuncinfo aMainFuncInfo)
        {
            m_iUiFunctionLogic = Logic;
            if (m_iUiFunctionLogic != null)
            {
                this.m_iMoudlePlay = m_iUiFunctionLogic.MoudlePlay;
                SetData(aMainFuncInfo);
            }
        }

        public void SetData(CMoudlePlay m_iMoudlePlay)
        {
            this.m_iMoudlePlay = m_iMoudlePlay;
            // Looks up this button's info by m_nID through the module's LogicUi.
            SetData(m_iMoudlePlay.LogicUi.GetMainFuncinfo(m_nID));
        }

        public void SetData(CMainFuncinfo aMainFuncInfo)
        {
            // A null info or a false EntryVisible hides the button and returns early, so no red
            // point, click handler or SetDataAfter is applied.
            bool bActiveSelf = aMainFuncInfo != null && aMainFuncInfo.EntryVisible();
            this.gameObject.SetActive(bActiveSelf);
            if (!bActiveSelf) return;

            SetRedPoint(aMainFuncInfo.EMainFuncUiType);
            if (this.m_uiBoxButton != null)
            {
                // Assigning onClick replaces any earlier handler, so repeated SetData calls do not
                // stack clicks.
                UIEventListener.Get(this.m_uiBoxButton.gameObject).onClick = ButtonDown;
            }

            // For function 79000119 the icon is swapped by recharge state.
            if (aMainFuncInfo.MainFuncId == 79000119 && m_iMoudlePlay.RoleInfo.mRechargeInfo != null)
            {
                if (m_uiBackPackIcon != null)
                {
                    // Captured only once, before the first swap, so later calls restore the
                    // original name and not the swapped one.
                    if (string.IsNullOrEmpty(OldSpriteName)) OldSpriteName = m_uiBackPackIcon.spriteName;
                    // When the current show id matches, the configured icon is set; otherwise the
                    // captured sprite name is put back if it differs.
                    if (m_iMoudlePlay.RoleInfo.mRechargeInfo.mCurShowInfo.nId == 88000281)
                        SetIcon(m_uiBackPackIcon, 91204032, null, false);//超级大会员
                    else if (OldSpriteName.CompareTo(m_uiBackPackIcon.spriteName) != 0)
                        m_uiBackPackIcon.spriteName = OldSpriteName;
                }
            }

            SetDataAfter();
        }

        /// <summary>
        /// Maps the UI type to a red-point type. DailyVip and NewServerRank are shared by several
        /// buttons, so m_nID decides between them; any type not listed gets No.
        /// </summary>
        private void SetRedPoint(E_UIForType eType)
        {
            switch (eType)
            {
                case E_UIForType.BtnRebateGift: SetCommonRedPointType(RedPointFunctionType.Rebate_Gift); break;
                case E_UIForType.DailyVip:
                    if (m_nID == 79000119)
                        SetCommonRedPointType(RedPointFunctionType.MainFunc);
                    else
                        SetCommonRedPointType(RedPointFunctionType.Menu_Zhou_Ka);
                    break;//客户端专用,周卡
                case E_UIForType.LabaLucky: SetCommonRedPointType(RedPointFunctionType.LabaLucky); break;
                case E_UIForType.UI_Mail: SetCommonRedPointType(RedPointFunctionType.Menu_Mail); break;
                case E_UIForType.ShangHaiBossWindow: SetCommonRedPointType(RedPointFunctionType.NewUnionBoss); break;
                case E_UIForType.OpenServerLadderSyntheticMain: SetCommonRedPointType(RedPointFunctionType.LadderSynthetic); break;
                case E_UIForType.Fighting: SetCommonRedPointType(RedPointFunctionType.Menu_Zhan_Dou); break;
                case E_UIForType.FriendShow: SetCommonRedPointType(RedPointFunctionType.Friend_ToZan); break;
                case E_UIForType.DragonBallWindow: SetCommonRedPointType(RedPointFunctionType.DragonBall); break;
                case E_UIForType.GuildExtremityWar: SetCommonRedPointType(RedPointFunctionType.GuildExtremityWar); break;
                case E_UIForType.TopGrade: SetCommonRedPointType(RedPointFunctionType.TopGrade); break;
                case E_UIForType.OpenServerLadder: SetCommonRedPointType(RedPointFunctionType.OpenServerLadder); break;
                case E_UIForType.Forge: SetCommonRedPointType(RedPointFunctionType.Forge); break;
                case E_UIForType.ShenQi: SetCommonRedPointType(RedPointFunctionType.ShenQi); break;
                case E_UIForType.lLoginReward: SetCommonRedPointType(RedPointFunctionType.MonthCard); break;
                case E_UIForType.Life: SetCommonRedPointType(RedPointFunctionType.Life); break;
                case E_UIForType.Memorabilia: SetCommonRedPointType(RedPointFunctionType.Memorabilia); break;
                case E_UIForType.BeastSystem: SetCommonRedPointType(RedPointFunctionType.BeastSystem); break;
                case E_UIForType.EnterpriseQuest: SetCommonRedPointType(RedPointFunctionType.EnterpriseQuest); break;
                case E_UIForType.NewServerRank:
                    // For example, m_nID 79000186 selects New_Server_Rank, the same type
                    // UiNewServerRankButtonPanel listens for.
                    if (m_nID == 79000135)
                        SetCommonRedPointType(RedPointFunctionType.RankActivity);
                    else if (m_nID == 79000186)
                        SetCommonRedPointType(RedPointFunctionType.New_Server_Rank);
                    else if (m_nID == 79000212)
                        SetCommonRedPointType(RedPointFunctionType.LimitActivity);
                    else
                        SetCommonRedPointType(RedPointFunctionType.OperateActivity);
                    break;
                case E_UIForType.ZhizunjijinWindow: SetCommonRedPointType(RedPointFunctionType.MainFunc); break;
                case E_UIForType.MainViewLeftDown: SetCommonRedPointType(RedPointFunctionType.MainViewLeftDown); break;
                case E_UIForType.KingTower: SetCommonRedPointType(RedPointFunctionType.KingTower); break;
                case E_UIForType.GuildPray: SetCommonRedPointType(RedPointFunctionType.No); break;
                case E_UIForType.UnionCollect: SetCommonRedPointType(RedPointFunctionType.UnionCollect); break;
                case E_UIForType.WeekSignWelfare: SetCommonRedPointType(RedPointFunctionType.WeekSignWelfare); break;
                case E_UIForType.LimitTimeTarget: SetCommonRedPointType(RedPointFunctionType.LimitTimeTarget); break;
                default:
                    SetCommonRedPointType(RedPointFunctionType.No); break;
            }
        }
        
        /// <summary>
        /// Fetches the red-point component from the button on every call. If both the requested
        /// type and the component's current type are No, it only hides the dot. Otherwise it
        /// initialises the component with the module from whichever logic is set; the
        /// function-table logic wins when both are set, because it is assigned last.
        /// </summary>
        private void SetCommonRedPointType(RedPointFunctionType aType)
        {
            if (m_uiBoxButton != null)
            {
                m_aRedPointPanel = m_uiBoxButton.GetComponent<UiCommonRedPointPanel>();
                if (m_aRedPointPanel != null)
                {
                    if (aType == RedPointFunctionType.No && m_aRedPointPanel.m_aRedPointFunctionType == RedPointFunctionType.No)
                    {
                        m_aRedPointPanel.RedPointStateChange(false);
                        return;
                    }

                    if (m_iUiLogic != null)
                    {
                        m_iMoudlePlay = m_iUiLogic.MoudlePlay;
                    }

                    if (m_iUiFunctionLogic != null)
                    {
                        m_iMoudlePlay = m_iUiFunctionLogic.MoudlePlay;
                    }

                    m_aRedPointPanel.Init(m_iMoudlePlay, aType);
                }
            }
        }

        public override void Init()
        {
            base.Init();
        }

        public TweenPosition GetTweenPosition()
        {
            // Returns the button's TweenPosition, or null when the button has none.
            TweenPosition aTweenPosition = m_uiBoxButton.GetComponent<TweenPosition>();
            return aTweenPosition;
        }

        /// <summary>
        /// Click handler: resolves m_Data by m_nID on first use, then dispatches to the main-window
        /// logic first, the function-table logic next, and the module's OpenFunction last. Only one
        /// of them runs.
        /// </summary>
        private void ButtonDown(GameObject o)
        {
            if (m_Data == null)
            {
                MeunButtonData.Dict.TryGetValue(m_nID, out m_Data);
            }

            if (m_iUiLogic != null)
            {
                m_iUiLogic.OnClickGoWindow(m_Data);
                return;
            }

            if (m_iUiFunctionLogic != null)
            {
                m_iUiFunctionLogic.OpenFunction(m_Data);
                return;
            }
            
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.OpenFunction(m_Data.iId);
                return;
            }
        }

        public override void Release()
        {
            // Releases the red-point component found by the last SetCommonRedPointType call, if
            // there was one.
            if (m_aRedPointPanel != null)
            {
                m_aRedPointPanel.Release(true);
            }
            base.Release();
        }

        /// <summary>
        /// Hook run at the end of SetData(CMainFuncinfo), only when the button is visible; the
        /// countdown buttons use it to refresh their labels.
        /// </summary>
        public virtual void SetDataAfter() { }
    }
}
