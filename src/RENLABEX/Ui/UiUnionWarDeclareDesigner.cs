/*
 * Runs the union territory panel for the dragon vein declare-war and auction stages. It shows the
 * chosen territory, the union holding it, the player union's name and battle money, a countdown to
 * the end of the stage and an editable bid. It sends a bid or a cancel to the server through
 * UiUnionWarDeclareLogic. Init sets things up in a fixed order: SetItemsState restores the
 * baseline buttons, the territory and union data are stored, InitDesigner fills the labels and
 * turns on the buttons for the current stage, and SetPermission then hides the action buttons from
 * members who are neither president nor subpresident. The territory record, its adjacency list and
 * the union info are kept in fields that the click handlers and the refresh events both read. A
 * repeating timer keeps leftTime current for the bid handlers, and Release stops it and removes
 * the two event subscriptions that InitEvent added.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using System.Text.RegularExpressions;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Serialized view references may be left unassigned on the prefab, so the display code checks
    /// most of them for null before touching them.
    /// </summary>
    public class UiUnionWarDeclareDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("面板标题")]
        public UILabel m_uilabelTitle = null;
        [SerializeField]
        [Tooltip("关闭按钮")]
        public GameObject m_uicloseBtn = null;
        [SerializeField]
        [Tooltip("领地状态")]
        public UISprite m_uiCaptureState = null;

        [SerializeField]
        [Tooltip("领地panel")]
        public UnionTerritoyInfoPanel unionTerritoyInfoPanel = null;
        [SerializeField]
        [Tooltip("占领公会")]
        public UILabel m_uilabelhadunion = null;
        [SerializeField]
        [Tooltip("占领公会图标")]
        public UiUnionIconPanel m_uiUnionIconPanel = null;
        [SerializeField]
        [Tooltip("我的公会")]
        public UILabel m_uilabelmyunion = null;
        [SerializeField]
        [Tooltip("当前拥有")]
        public UILabel m_uilabelcurrenthave = null;
        [SerializeField]
        [Tooltip("已出价")]
        public UILabel m_uilabelhadsack = null;
        [SerializeField]
        [Tooltip("出价标签")]
        public UILabel m_uilabelsack = null;
        [SerializeField]
        [Tooltip("出价")]
        public UIInput m_uilabelcansackcount = null;
        [SerializeField]
        [Tooltip("加价按钮")]
        public GameObject m_uiaddpricebtn = null;
        [SerializeField]
        [Tooltip("单次加价数值")]
        public UILabel m_uiAddPriceNum = null;
        [SerializeField]
        [Tooltip("规则说明")]
        public UILabel m_uilabelrules = null;
        [SerializeField]
        [Tooltip("无权限说明")]
        public UILabel m_uilabelnopermission = null;
        [SerializeField]
        [Tooltip("宣战倒计时")]
        public UILabel m_uilabellefttime = null;
        [SerializeField]
        [Tooltip("宣战列表")]
        public GameObject m_uideclarewarlistbtn = null;
        [SerializeField]
        [Tooltip("灵币捐助")]
        public GameObject m_uispiritmoneycontributebtn = null;
        [SerializeField]
        [Tooltip("确定宣战")]
        public GameObject m_uimakesuredeclarewarbtn = null;
        [SerializeField]
        [Tooltip("取消宣战")]
        public GameObject m_uicancelwarbtn = null;
        [SerializeField]
        [Tooltip("出价竞拍")]
        public GameObject m_uiauctionbtn = null;

        /// <summary>
        /// Time left in the current stage, formatted as seconds by _FreshTime and clamped to 0 once
        /// the stage ends. The declare and auction handlers refuse to bid at 0.
        /// </summary>
        private int leftTime = 0;
        /// <summary>
        /// Scratch value for the last parsed bid. OnClickAddPriceBtn and OnChangeValue overwrite it
        /// before they use it, so it carries nothing from one call to the next.
        /// </summary>
        private int currentPrice = 0;
        /// <summary>
        /// Stage code sent with a bid: InitDesigner sets 1 for declare war and 2 for auction, and
        /// it stays 0 in any other stage. The cancel handler sends 3 in its place.
        /// </summary>
        private int currentType = 0;
        /// <summary>
        /// Territory shown by the panel. It is replaced on every war-declare refresh and read by
        /// nearly every handler.
        /// </summary>
        private CUnionTerritoyInfo cUnionTerritoyInfo;
        /// <summary>
        /// Player union whose BattleMoney caps a bid. RefreshUnionInfo replaces it, so the click
        /// checks use the latest amount.
        /// </summary>
        private CUnionInfo m_iUnionInfo;

        private UiUnionWarDeclareLogic m_iUiLogic = null;

        private bool m_showNotice = false;

        /// <summary>
        /// Adjacent territory ids copied from TerritoryData.adjacent_manor in
        /// SetUpCUnionTerritoyInfo. The declare handler looks through them for a territory the
        /// union owns.
        /// </summary>
        private int[] nextCaptureId;
        public override void Init()
        {
            // Clears any timer left on this object before a new one starts at the end of Init, so
            // a repeated Init does not run two countdowns.
            TimeCallBack.StopAllSelf(this);

            m_iUiLogic = UiLogic as UiUnionWarDeclareLogic;

            // Without the territory panel, Init stops here. Nothing is filled in, no events are
            // subscribed and no timer starts.
            if(null == unionTerritoyInfoPanel)
            {
                return;
            }
            unionTerritoyInfoPanel.UiLogic = UiLogic;
            unionTerritoyInfoPanel.Init();
            // Resets the buttons first because the steps that follow only switch some on
            // (InitDesigner) or off (SetPermission).
            SetItemsState();
            SetUpCUnionTerritoyInfo(m_iUiLogic.CurrentTerritoryInfo);
            // Stores the player union first so that InitDesigner and SetPermission can run.
            // RefreshUnionInfo then stores it again and fills the name and money labels.
            SetUpUnionInfo(m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo);
            InitDesigner();
            SetPermission();
            RefreshUnionInfo(m_iUnionInfo);
            InitEvent();
            // Called once directly so that leftTime and the countdown label are correct before the
            // first timer tick.
            _FreshTime(null);

            base.Init();

            // Repeating callback with interval 1, which matches the per-second countdown built in
            // _FreshTime.
            TimeCallBack.BeginForNormalCallBack(this, 1, _FreshTime, TimeCallBack.E_Style.E_Style_Repeat);
        }

        public override void Release()
        {
            // Stops the countdown so that _FreshTime no longer runs against a released panel.
            TimeCallBack.StopAllSelf(this);

            CLogicUnionDragonVein logicUnionDragon = m_iUiLogic.MoudlePlay.LogicUnionDragonVein;
            // Removes the same handlers that InitEvent added. If Init returned early and never
            // subscribed them, removing a delegate that is not attached does nothing in C#.
            logicUnionDragon.EventRefreshUnionWarDeclare -= OnRefreshWarDeclareData;

            m_iUiLogic.MoudlePlay.LogicUnion.EventRefreshUnionInfoChange -= RefreshUnionInfo;

            if (null != unionTerritoyInfoPanel)
            {
                unionTerritoyInfoPanel.Release();
            }
            if(null != m_uiUnionIconPanel)
            {
                m_uiUnionIconPanel.Release();
            }

            base.Release();
        }
        public void SetPermission()
        {
            // Acts only for members who are neither president nor subpresident, and only hides or
            // greys controls. Officers keep whatever SetItemsState and InitDesigner turned on.
            if(!m_iUiLogic.MoudlePlay.LogicUnion.IsPresident() && !m_iUiLogic.MoudlePlay.LogicUnion.IsSubpresident())
            {
                if(null != m_uideclarewarlistbtn)
                {
                    CTools.SetActive(m_uideclarewarlistbtn, false);
                }
                if(null != m_uispiritmoneycontributebtn)
                {
                    CTools.SetActive(m_uispiritmoneycontributebtn, false);
                }
                if(null != m_uimakesuredeclarewarbtn)
                {
                    CTools.SetActive(m_uimakesuredeclarewarbtn, false);
                }
                if(null != m_uicancelwarbtn)
                {
                    CTools.SetActive(m_uicancelwarbtn, false);
                }
                if(null != m_uiauctionbtn)
                {
                    CTools.SetActive(m_uiauctionbtn, false);
                }
                if(null != m_uilabelnopermission)
                {
                    CTools.SetActive(m_uilabelnopermission.gameObject, true);
                }
                if(null != m_uiaddpricebtn)
                {
                    // The add-price button and the bid input are greyed rather than hidden, so the
                    // amounts stay visible to ordinary members.
                    ToolsForUI.SetBtnGray(m_uiaddpricebtn, true);
                }
                if(null != m_uilabelcansackcount)
                {
                    ToolsForUI.SetBtnGray(m_uilabelcansackcount.gameObject, true);
                }
            }
        }

        /// <summary>
        /// Baseline state: the declare-war list and contribute buttons are on. The stage-specific
        /// buttons and the no-permission note are off until InitDesigner and SetPermission decide.
        /// </summary>
        public void SetItemsState()
        {
            if (null != m_uideclarewarlistbtn)
            {
                CTools.SetActive(m_uideclarewarlistbtn, true);
            }
            if (null != m_uispiritmoneycontributebtn)
            {
                CTools.SetActive(m_uispiritmoneycontributebtn, true);
            }
            if (null != m_uimakesuredeclarewarbtn)
            {
                CTools.SetActive(m_uimakesuredeclarewarbtn, false);
            }
            if (null != m_uicancelwarbtn)
            {
                CTools.SetActive(m_uicancelwarbtn, false);
            }
            if (null != m_uiauctionbtn)
            {
                CTools.SetActive(m_uiauctionbtn, false);
            }
            if (null != m_uilabelnopermission)
            {
                CTools.SetActive(m_uilabelnopermission.gameObject, false);
            }
        }
        public void InitEvent()
        {
            CLogicUnionDragonVein logicUnionDragon = m_iUiLogic.MoudlePlay.LogicUnionDragonVein;
            // After a territory refresh the panel is rebuilt in OnRefreshWarDeclareData. A union
            // info change updates only the name and money labels.
            logicUnionDragon.EventRefreshUnionWarDeclare += OnRefreshWarDeclareData;

            m_iUiLogic.MoudlePlay.LogicUnion.EventRefreshUnionInfoChange += RefreshUnionInfo;

            ToolsForUI.AddClickEvent(m_uicloseBtn, OnClickCloseBtn);
            ToolsForUI.AddClickEvent(m_uideclarewarlistbtn, OnClickDeclareWarlistBtn);
            ToolsForUI.AddClickEvent(m_uispiritmoneycontributebtn, OnClickContributeBtn);
            ToolsForUI.AddClickEvent(m_uiaddpricebtn, OnClickAddPriceBtn);
            ToolsForUI.AddClickEvent(m_uimakesuredeclarewarbtn, OnClickMakesureBtn);
            ToolsForUI.AddClickEvent(m_uiauctionbtn, OnClickAuctionBtn);
            ToolsForUI.AddClickEvent(m_uicancelwarbtn, OnClickCancelWarBtn);
            ToolsForUI.AddClickEvent(m_uilabelhadunion, OnClickHadUnionLabel);

            if (null != m_uilabelcansackcount)
            {
                // The integer validation limits what can be typed. OnChangeValue still checks the
                // submitted text, because a lone minus sign or an empty field can get through.
                m_uilabelcansackcount.validation = UIInput.Validation.Integer;
                // Removed before it is added, so calling InitEvent again leaves only one
                // OnChangeValue attached to onSubmit.
                EventDelegate.Remove(m_uilabelcansackcount.onSubmit, OnChangeValue);
                EventDelegate.Add(m_uilabelcansackcount.onSubmit, OnChangeValue);
            }
        }
        
        public void InitDesigner()
        {
            unionTerritoyInfoPanel.SetUp(cUnionTerritoyInfo, false);
            // Only the declare-war and auction stages fill in the bid controls and set
            // currentType. In any other stage those parts keep the baseline from SetItemsState.
            if (m_iUiLogic.CurrentActivityState == E_DragonVeinActivityStage.E_DVAS_DECLARE_WAR)
            {
                currentType = 1;
                if (null != m_uiCaptureState)
                {
                    // In the declare stage the capture-state sprite shows only for a territory
                    // waiting for capture. The other three listed statuses hide it, and an
                    // unlisted status leaves it as it was.
                    switch (cUnionTerritoyInfo.state)
                    {
                        case E_DragonVeinTerritoryCaptureStatus.E_DVTCS_WAIT_CAPTURE:
                            ToolsForUI.FastSetActive(m_uiCaptureState, true);
                            SetIcon(m_uiCaptureState, 91204660);
                            break;
                        case E_DragonVeinTerritoryCaptureStatus.E_DVTCS_OWN:
                            ToolsForUI.FastSetActive(m_uiCaptureState, false);
                            break;
                        case E_DragonVeinTerritoryCaptureStatus.E_DVTCS_CURRENT_UNION:
                            ToolsForUI.FastSetActive(m_uiCaptureState, false);
                            break;
                        case E_DragonVeinTerritoryCaptureStatus.E_DVTCS_OTHER_CAPTURE:
                            ToolsForUI.FastSetActive(m_uiCaptureState, false);
                            break;
                    }
                }

                if (null != m_uilabelTitle)
                {
                    m_uilabelTitle.text = CTools.GetTextByStrID(90162236);
                }
                if (null != m_uimakesuredeclarewarbtn)
                {
                    CTools.SetActive(m_uimakesuredeclarewarbtn, true);
                }

                //设置宣战显示
                if (null != m_uicancelwarbtn)
                {
                    CTools.SetActive(m_uicancelwarbtn, true);
                }
                if (null != m_uilabelcansackcount)
                {
                    // The starting bid depends on whether anything has been bid yet. For example,
                    // with declaration_mini 500 and declaration_fare 100, a territory with no bid
                    // starts at 500 and one with a bid starts at 100.
                    if (cUnionTerritoyInfo.signAllMoney == 0)
                    {
                        m_uilabelcansackcount.value = cUnionTerritoyInfo.TerritoryData.declaration_mini.ToString();
                    }
                    else
                    {
                        m_uilabelcansackcount.value = cUnionTerritoyInfo.TerritoryData.declaration_fare.ToString();
                    }
                }

                if (null != m_uiAddPriceNum)
                {
                    m_uiAddPriceNum.text = cUnionTerritoyInfo.TerritoryData.declaration_fare.ToString();
                }
                if (null != m_uilabelrules)
                {
                    m_uilabelrules.text = CTools.GetTextByStrID(90162222);
                }
            }
            // In the auction stage the capture-state sprite is shown with one fixed icon, whatever
            // the territory status.
            if (m_iUiLogic.CurrentActivityState == E_DragonVeinActivityStage.E_DVAS_AUCTION)
            {
                currentType = 2;
                ToolsForUI.FastSetActive(m_uiCaptureState,true);
                if(null != m_uiCaptureState)
                {
                    SetIcon(m_uiCaptureState, 91204358);
                }
                if (null != m_uilabelTitle)
                {
                    m_uilabelTitle.text = CTools.GetTextByStrID(90162237);
                }
                if (null != m_uiauctionbtn)
                {
                    CTools.SetActive(m_uiauctionbtn, true);
                }
                //设置竞拍显示
                if (null != m_uilabelcansackcount)
                {
                    // Uses the same rule as the declare stage, with the auction fields:
                    // auction_min when signAllMoney is 0, otherwise auction_fare.
                    if (cUnionTerritoyInfo.signAllMoney == 0)
                    {
                        m_uilabelcansackcount.value = cUnionTerritoyInfo.TerritoryData.auction_min.ToString();
                    }
                    else
                    {
                        m_uilabelcansackcount.value = cUnionTerritoyInfo.TerritoryData.auction_fare.ToString();
                    }
                }
                if (null != m_uiAddPriceNum)
                {
                    m_uiAddPriceNum.text = cUnionTerritoyInfo.TerritoryData.auction_fare.ToString();
                }
                if (null != m_uilabelrules)
                {
                    m_uilabelrules.text = CTools.GetTextByStrID(90162223);
                }
            }
            if (null != m_uilabelhadunion)
            {
                // With no capturing union, a fixed text fills the union-name slot of the format.
                if (null == cUnionTerritoyInfo.captureUnionInfo)
                {
                    m_uilabelhadunion.text = CTools.GetTextByStrID(90162257, CTools.GetTextByStrID(90090141));
                }
                else
                {
                    m_uilabelhadunion.text = CTools.GetTextByStrID(90162257, cUnionTerritoyInfo.captureUnionInfo.unionName);
                }
            }
            if (null != m_uilabelhadsack)
            {
                // Non-officers see a placeholder in place of the amount bid. Officers see
                // signAllMoney.
                if (!m_iUiLogic.MoudlePlay.LogicUnion.IsPresident() && !m_iUiLogic.MoudlePlay.LogicUnion.IsSubpresident())
                {
                    m_uilabelhadsack.text = CTools.GetTextByStrID(90162260, "????");
                }
                else
                {
                    m_uilabelhadsack.text = CTools.GetTextByStrID(90162260, cUnionTerritoyInfo.signAllMoney);
                }
            }

            if (null != m_uiUnionIconPanel)
            {
                m_uiUnionIconPanel.UiLogic = UiLogic;
                m_uiUnionIconPanel.Init();
                // A territory with no capturing union gets the icon fields of a freshly
                // constructed CUnionDragonVeinUnionInfo, so the panel still has data to show.
                if (null != cUnionTerritoyInfo.captureUnionInfo)
                {
                    CUnionIconInfo cIcon = new CUnionIconInfo(cUnionTerritoyInfo.captureUnionInfo);
                    m_uiUnionIconPanel.SetUp(cIcon);
                }
                else
                {
                    CUnionDragonVeinUnionInfo cUnion = new CUnionDragonVeinUnionInfo();
                    CUnionIconInfo c = new CUnionIconInfo(cUnion.iconMarkName, cUnion.iconId, cUnion.colorId);
                    m_uiUnionIconPanel.SetUp(c);
                }
            }

            if (null != m_uilabelnopermission)
            {
                m_uilabelnopermission.text = CTools.GetTextByStrID(90162571);
            }

            if (null != m_uilabelsack)
            {
                // The caption changes with signAllMoney, just as the starting value and the clamp
                // limits do.
                if (cUnionTerritoyInfo.signAllMoney == 0)
                {
                    m_uilabelsack.text = CTools.GetTextByStrID(90162396);
                }
                else
                {
                    m_uilabelsack.text = CTools.GetTextByStrID(90162397);
                }
            }
        }

        private void OnClickCloseBtn(GameObject go)
        {
            m_iUiLogic.Close();
        }

        private void OnClickDeclareWarlistBtn(GameObject go)
        {
            // Sends a server request for the auction list of this territory's captureId. Nothing
            // is shown here until a response arrives.
            m_iUiLogic.MoudlePlay.LogicUnionDragonVein.SendRequestDragonWarAuctionListMsg(cUnionTerritoyInfo.captureId);
        }

        private void OnClickContributeBtn(GameObject go)
        {
            m_iUiLogic.MoudlePlay.OpenUiForType(E_UIForType.UiPackageContribute, 0);
        }

        private void OnClickMakesureBtn(GameObject go)
        {
            bool isNextCapture = false; //判断出价领地是否与手上领地相邻
            bool isnoNext  = false;
            // The checks run in order, and the first that fails shows a notice and ends the click:
            // stage time left, bid within BattleMoney, then the declare-list limit for a first
            // bid.
            if (leftTime <= 0)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162456));
                return;
            }
            // The bid is compared with the union's current BattleMoney. For example, typing 800
            // with 600 available is refused before any confirmation box opens.
            if(int.Parse(m_uilabelcansackcount.value) > m_iUnionInfo.BattleMoney)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162461));
                return;
            }
            // A first bid (signAllMoney 0) is refused once the declare-war territory list holds
            // two or more entries. Raising an existing bid skips this limit.
            if (m_iUiLogic.MoudlePlay.LogicUnionDragonVein.DragonMapInfos.m_ltDeclareWarTerritoryList != null &&
                m_iUiLogic.MoudlePlay.LogicUnionDragonVein.DragonMapInfos.m_ltDeclareWarTerritoryList.Count >= 2 && cUnionTerritoyInfo.signAllMoney == 0)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162400));
                return;
            }

            // A union that owns territories may bid only on a territory that has at least one
            // owned neighbour in nextCaptureId.
            if (m_iUiLogic.MoudlePlay.LogicUnionDragonVein.DragonMapInfos.m_nOwnTerritoryCount != 0)
            {
                for(int i = 0; i < nextCaptureId.Length; i++)
                {
                    if(m_iUiLogic.MoudlePlay.LogicUnionDragonVein.DragonMapInfos.GetTerritoyInfo(nextCaptureId[i]).IsOwnTerritory())
                    {
                        isNextCapture = true;
                        break;
                    }
                }

               // When no neighbour is owned, the handler shows a notice and isNextCapture stays
               // false, so no confirmation box opens and nothing is sent.
               if (!isNextCapture)
               {
                    m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162459));
               }
            }
            else if(cUnionTerritoyInfo.TerritoryData.airborne == 1 && cUnionTerritoyInfo.signAllMoney == 0)
            {
                m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90162364,m_uilabelcansackcount.value),
                () =>
                {
                    m_iUiLogic.SendAutionPriceMsgToServer(int.Parse(m_uilabelcansackcount.value), currentType);
                });
                
                // Setting isnoNext keeps the adjacency block at the end from opening a second
                // confirmation box.
                isNextCapture = true;
                isnoNext = true;
            }
            else if(cUnionTerritoyInfo.TerritoryData.airborne == 1)
            {
                m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90162399, m_uilabelcansackcount.value),
                () =>
                {
                    m_iUiLogic.SendAutionPriceMsgToServer(int.Parse(m_uilabelcansackcount.value), currentType);
                });
                isNextCapture = true;
                isnoNext = true;
            }
            else
            {
                // A union that owns no territories cannot bid on a territory whose airborne is not
                // 1. It gets a notice and nothing is sent.
                m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162525));
            }

            // Reached only on the adjacency path. A first bid and a raise get different
            // confirmation texts but send the same message.
            if (isNextCapture && !isnoNext)
            {
                if (cUnionTerritoyInfo.signAllMoney == 0)
                {
                    m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90162398, m_uilabelcansackcount.value),
                   () =>
                   {
                       // The input is parsed when the user confirms, not when the box opens, so
                       // the amount sent is whatever the field holds then.
                       m_iUiLogic.SendAutionPriceMsgToServer(int.Parse(m_uilabelcansackcount.value), currentType);
                   });
                }
                else
                {
                    m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90162399, m_uilabelcansackcount.value),
                    () =>
                    {
                        m_iUiLogic.SendAutionPriceMsgToServer(int.Parse(m_uilabelcansackcount.value), currentType);
                    });
                }
            }

        }

        private void OnClickAuctionBtn(GameObject go)
        {
            // Auction bids check the stage time and BattleMoney as the declare handler does, but
            // show their own notice texts.
            if(leftTime <= 0)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162464));
                return;
            }
            if (int.Parse(m_uilabelcansackcount.value) > m_iUnionInfo.BattleMoney)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162467));
                return;
            }
            // An auction bid is refused while signAllMoney is 0. No adjacency or airborne rule
            // applies here.
            if (cUnionTerritoyInfo.signAllMoney == 0)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162466));
                return;
            }
            m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90162452, m_uilabelcansackcount.value),
                () =>
                {
                  m_iUiLogic.SendAutionPriceMsgToServer(int.Parse(m_uilabelcansackcount.value), currentType);
                });
        }

        private void OnClickCancelWarBtn(GameObject go)
        {
            // Cancelling needs an existing bid. Type 3 goes to the server in place of the stage
            // type; currentType keeps the stage type for later bids.
            if(cUnionTerritoyInfo.signAllMoney == 0)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162522));
                return;
            }
            m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90162361,
                () =>
                {
                  // The current input amount goes with the cancel request, parsed at confirm time
                  // like the other bids.
                  m_iUiLogic.SendAutionPriceMsgToServer(int.Parse(m_uilabelcansackcount.value), 3);
                });
        }

        private void OnClickAddPriceBtn(GameObject go)
        {
            if (null == m_uilabelcansackcount)
            {
                return;
            }

            // Adds one step to whatever is in the field. For example, 500 with declaration_fare
            // 100 becomes 600. Outside the two stages the value is only parsed and written back
            // unchanged.
            currentPrice = int.Parse(m_uilabelcansackcount.value);
            if (m_iUiLogic.CurrentActivityState == E_DragonVeinActivityStage.E_DVAS_DECLARE_WAR)
            {
                currentPrice += cUnionTerritoyInfo.TerritoryData.declaration_fare;
            }
            if (m_iUiLogic.CurrentActivityState == E_DragonVeinActivityStage.E_DVAS_AUCTION)
            {
                currentPrice += cUnionTerritoyInfo.TerritoryData.auction_fare;
            }
            m_uilabelcansackcount.value = currentPrice.ToString();
        }

        private void OnChangeValue()
        {
            if(null != m_uilabelcansackcount)
            {
                // Accepts only digits. The pattern also matches an empty string, so the empty
                // check below is still needed.
                Regex regex = new Regex(@"^[0-9]*$");
                // Text that is not digits, or is empty, is replaced by the stage floor first: the
                // minimum before any bid, the step value after one. This makes the int.Parse below
                // see a number.
                if(!regex.IsMatch(m_uilabelcansackcount.value) || m_uilabelcansackcount.value == string.Empty)
                {
                    if (cUnionTerritoyInfo.signAllMoney == 0)
                    {
                        if (m_iUiLogic.CurrentActivityState == E_DragonVeinActivityStage.E_DVAS_DECLARE_WAR)
                        {
                            m_uilabelcansackcount.value = cUnionTerritoyInfo.TerritoryData.declaration_mini.ToString();
                        }
                        if (m_iUiLogic.CurrentActivityState == E_DragonVeinActivityStage.E_DVAS_AUCTION)
                        {
                            m_uilabelcansackcount.value = cUnionTerritoyInfo.TerritoryData.auction_min.ToString();
                        }
                    }
                    else
                    {
                        if (m_iUiLogic.CurrentActivityState == E_DragonVeinActivityStage.E_DVAS_DECLARE_WAR)
                        {
                            m_uilabelcansackcount.value = cUnionTerritoyInfo.TerritoryData.declaration_fare.ToString();
                        }
                        if (m_iUiLogic.CurrentActivityState == E_DragonVeinActivityStage.E_DVAS_AUCTION)
                        {
                            m_uilabelcansackcount.value = cUnionTerritoyInfo.TerritoryData.auction_fare.ToString();
                        }
                    }
                }
                // The parsed value is then raised to the same floor if it is below it. For
                // example, with an existing bid and auction_fare 100, typing 40 becomes 100. No
                // upper limit is set here; BattleMoney is checked on click.
                currentPrice = int.Parse(m_uilabelcansackcount.value);
                if (cUnionTerritoyInfo.signAllMoney == 0)
                {
                    if (m_iUiLogic.CurrentActivityState == E_DragonVeinActivityStage.E_DVAS_DECLARE_WAR
                        && currentPrice < cUnionTerritoyInfo.TerritoryData.declaration_mini)
                    {
                        m_uilabelcansackcount.value = cUnionTerritoyInfo.TerritoryData.declaration_mini.ToString();
                    }
                    if (m_iUiLogic.CurrentActivityState == E_DragonVeinActivityStage.E_DVAS_AUCTION && currentPrice < cUnionTerritoyInfo.TerritoryData.auction_min)
                    {
                        m_uilabelcansackcount.value = cUnionTerritoyInfo.TerritoryData.auction_min.ToString();
                    }
                }
                else
                {
                    if (m_iUiLogic.CurrentActivityState == E_DragonVeinActivityStage.E_DVAS_DECLARE_WAR
                        && currentPrice < cUnionTerritoyInfo.TerritoryData.declaration_fare)
                    {
                        m_uilabelcansackcount.value = cUnionTerritoyInfo.TerritoryData.declaration_fare.ToString();
                    }
                    if (m_iUiLogic.CurrentActivityState == E_DragonVeinActivityStage.E_DVAS_AUCTION && currentPrice < cUnionTerritoyInfo.TerritoryData.auction_fare)
                    {
                        m_uilabelcansackcount.value = cUnionTerritoyInfo.TerritoryData.auction_fare.ToString();
                    }
                }

            }

        }

        private void _FreshTime(object iTarget)
        {            
            // Stage end time minus current server time, both taken from the shared game state on
            // each tick.
            leftTime = (int)(m_iUiLogic.MoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo.nCurrentStageEndTime - 
            CGameMaster.Instance.CurServerTime);
            // When the stage ends, the handler stops its own timer and shows the notice for the
            // stage that just ended.
            if (leftTime <= 0)
            {
                TimeCallBack.StopAllSelf(this);
                if (m_iUiLogic.CurrentActivityState == E_DragonVeinActivityStage.E_DVAS_DECLARE_WAR)
                {
                    m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162240));
                }
                if(m_iUiLogic.CurrentActivityState == E_DragonVeinActivityStage.E_DVAS_AUCTION)
                {
                    m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162241));
                }

                // Negative results are clamped to 0, so the label shows a zero countdown and the
                // bid handlers see the stage as over.
                leftTime = 0;
            }
            if (null != m_uilabellefttime)
            {
                m_uilabellefttime.text = CTools.GetTextByStrID(90162217, CTools.Get00_00TimeFormatBySeconds(leftTime));
            }

        }
        private void OnRefreshWarDeclareData(CUnionTerritoyInfo info)
        {
            // In Init's order, so the refresh shows no button that the stage or the member's
            // permission hides.
            SetItemsState();
            // Replaces the territory and its adjacency list before InitDesigner reads them.
            SetUpCUnionTerritoyInfo(info);
            InitDesigner();
            SetPermission();
        }

        public void SetUpCUnionTerritoyInfo(CUnionTerritoyInfo aCUnionTerritoyInfo)
        {
            cUnionTerritoyInfo = aCUnionTerritoyInfo;
            // Kept as a separate array so that the declare handler can look through it without
            // going back through TerritoryData.
            nextCaptureId = cUnionTerritoyInfo.TerritoryData.adjacent_manor;
        }
        public void SetUpUnionInfo(CUnionInfo info)
        {
            m_iUnionInfo = info;
        }
        /// <summary>
        /// Handler for the union info change event, and also called once from Init. It refreshes
        /// the stored union and both labels.
        /// </summary>
        public void RefreshUnionInfo(CUnionInfo aUnioninfo)
        {
            SetUpUnionInfo(aUnioninfo);

            if (null != m_uilabelmyunion)
            {
                m_uilabelmyunion.text = CTools.GetTextByStrID(90162259, m_iUnionInfo.UnionName);
            }
            if (null != m_uilabelcurrenthave)
            {
                m_uilabelcurrenthave.text = CTools.GetTextByStrID(90162258, m_iUnionInfo.BattleMoney);
            }
        }

        public void OnClickHadUnionLabel(GameObject go)
        {
            // The label click does nothing when the territory has no capturing union. Otherwise it
            // opens that union's details by its id.
            if(null != cUnionTerritoyInfo.captureUnionInfo)
            {
                m_iUiLogic.MoudlePlay.UnionWarVisitOtherUnionLogic.OpenOtherUnionInfoById(cUnionTerritoyInfo.captureUnionInfo.unionId);
            }
        }
    }
}
