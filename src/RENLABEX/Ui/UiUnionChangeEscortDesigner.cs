/*
 * Drives the window where the player picks and refreshes a dart car before escorting. Init casts
 * the generic UiLogic to UiUnionStartEscortLogic, subscribes to two of its events and hands that
 * logic to every assigned car slot panel. ShowFinished and the car-change event both redraw
 * through two methods: SetupPage fills labels and toggles button groups from UnionEscort state,
 * and SetupDartCarList matches car data to slots by position. The button handlers check escort
 * counts and refresh costs before asking the logic to act, and Release removes the subscriptions
 * made in Init, so Init must run before any other member.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionChangeEscortDesigner : NGUIDesignerBase
    {
        [Tooltip("Table")] public UITable m_uiTable;
        [Tooltip("帮助按钮")] public GameObject m_uiHelpBtn;
        [Tooltip("刷新次数")] public UILabel m_uiRandomTimesLabel;

        [Tooltip("刷新花费钱的图标")] public UISprite m_uiMoneyIcon;
        [Tooltip("刷新花费钱的数量")] public UILabel m_uiMoneyRefreshLabel;

        [Tooltip("刷新镖车按钮")] public GameObject m_uiRandomCarObj;

        [Tooltip("消耗道具label")] public UILabel m_uiConsumeItemLabel;
        [Tooltip("消耗道具指定镖车按钮")] public GameObject m_uiConsumeObj;
        [Tooltip("消耗道具按钮上的文字")] public UILabel m_uiConsumeBtnLabel;

        [Tooltip("今日运镖次数")] public UILabel m_uiTodayEscortTimes;
        [Tooltip("开始运镖按钮")] public GameObject m_uiStartEscortBtn;
        [Tooltip("开始运镖按钮文字")] public UILabel m_uiStartEscortLabel;
        [Tooltip("关闭按钮")] public GameObject m_uiCloseBtn;


        [Tooltip("下排按钮总节点， 用于隐藏所有按钮相关")] public GameObject m_uiBtnRootObj;

        [Tooltip("正在运镖中显示的东西")] public GameObject m_uiEscorting;

        [Tooltip("队长操作面板")] public GameObject m_uiLeaderPart;
        [Tooltip("成员操作面板")] public GameObject m_uiMemberPart;

        /// <summary>
        /// Slots are filled by matching each slot's m_aDartCarQuality against the cars'
        /// escort_icon_position, so array order only matters for the trailing placeholder slots in
        /// SetupDartCarList.
        /// </summary>
        [Tooltip("镖车列表")] public UiUnionDartCarItemPanel[] DartCarItemPanels;


        /// <summary>
        /// Null when the attached UiLogic is not a UiUnionStartEscortLogic; Init then skips
        /// subscribing, though ShowFinished and most click handlers still use it directly.
        /// </summary>
        private UiUnionStartEscortLogic m_iUiLogic;
        /// <summary>
        /// Created on demand for the FAKESET confirmation and set back to null by
        /// OnCloseMessageBox, so a later click builds a fresh box.
        /// </summary>
        private UiMessageBoxLogic m_aMessage;

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiUnionStartEscortLogic;
            if (m_iUiLogic != null)
            {
                // Both handlers are removed in Release with the same pair; any subscription added
                // here needs a matching removal there, or the logic keeps calling a released
                // window.
                m_iUiLogic.RefreshChangeDartCarPage += OnRefreshChangeDartCar;
                m_iUiLogic.RefreshStartEscortPageState += OnStartEscorting;
            }

            ToolsForUI.AddClickEvent(m_uiHelpBtn, OnClickHelp);
            ToolsForUI.AddClickEvent(m_uiRandomCarObj, OnClickRandomCar);
            ToolsForUI.AddClickEvent(m_uiConsumeObj, OnClickComsumeItem);
            ToolsForUI.AddClickEvent(m_uiStartEscortBtn, OnClickStartEscort);
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);
            if (DartCarItemPanels != null)
            {
                for (int i = 0; i < DartCarItemPanels.Length; i++)
                {
                    if (DartCarItemPanels[i] != null)
                    {
                        // Each slot gets the logic twice: as the base UiLogic, used for creating
                        // and removing its child icon panels, and through Init, where it is kept
                        // for reward labels and item values.
                        DartCarItemPanels[i].UiLogic = m_iUiLogic;
                        DartCarItemPanels[i].Init(m_iUiLogic);
                    }
                }
            }

            base.Init();
        }

        public override void ShowFinished()
        {
            SetupPage();
            // Slots are drawn from the car currently stored on UnionEscort, and no selection
            // effect is requested because nothing has been refreshed yet.
            SetupDartCarList(m_iUiLogic.UnionEscort.CurDartCarServiceInfo, false);
            base.ShowFinished();
        }

        public void SetupPage()
        {
            if (m_iUiLogic == null)
            {
                return;
            }

            if (m_uiStartEscortLabel != null)
            {
                m_uiStartEscortLabel.text = CTools.GetTextByStrID(90098602);
            }

            if (m_uiConsumeBtnLabel != null)
            {
                m_uiConsumeBtnLabel.text = CTools.GetTextByStrID(90098601);
            }

            // All three cost widgets start hidden and each branch below turns only its own widgets
            // back on; this reset is skipped entirely unless all three are assigned.
            if (m_uiMoneyIcon != null && m_uiMoneyRefreshLabel != null && m_uiRandomTimesLabel != null)
            {
                CommonDesigner.SetObjectVisable(m_uiMoneyIcon.gameObject, false);
                CommonDesigner.SetObjectVisable(m_uiMoneyRefreshLabel.gameObject, false);
                CommonDesigner.SetObjectVisable(m_uiRandomTimesLabel.gameObject, false);
            }


            if (m_uiRandomTimesLabel != null)
            {
                // A nonzero free refresh count shows that count and keeps the price hidden; a
                // count of zero switches to showing the paid price instead.
                if (m_iUiLogic.UnionEscort.CurDartCarServiceInfo.FreeRefreshTime != 0)
                {
                    CommonDesigner.SetObjectVisable(m_uiRandomTimesLabel.gameObject, true);
                    m_uiRandomTimesLabel.text =
                        CTools.GetTextByStrID(90097239, m_iUiLogic.UnionEscort.CurDartCarServiceInfo.FreeRefreshTime);
                }
                else
                {
                    if (m_uiMoneyIcon != null && m_uiMoneyRefreshLabel != null)
                    {
                        CommonDesigner.SetObjectVisable(m_uiMoneyIcon.gameObject, true);
                        CommonDesigner.SetObjectVisable(m_uiMoneyRefreshLabel.gameObject, true);
                        // The price entry is chosen by MoneyRefreshTime. For example, if the entry
                        // asks for 50 of an item and the player holds 30, the amount is wrapped in
                        // NGUI colour markup and shows as a red 50, while holding 50 or more shows
                        // it plainly.
                        var item =
                            UnionConfigData.GetData()
                                .GetRefreshConsumeByTimes(m_iUiLogic.UnionEscort.CurDartCarServiceInfo.MoneyRefreshTime);
                        SetIcon(m_uiMoneyIcon, item.aItemData.icon, null, false);
                        int haveCount =
                            m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(item.nItemDataID, true);
                        if (haveCount >= item.nNumber)
                        {
                            m_uiMoneyRefreshLabel.text = item.nNumber.ToString();
                        }
                        else
                        {
                            m_uiMoneyRefreshLabel.text = string.Format("[ff0000]{0}[-]", item.nNumber);
                        }
                    }
                }
            }

            if (m_uiConsumeItemLabel != null)
            {
                m_uiConsumeItemLabel.text = CTools.GetTextByStrID(90097240);
            }

            if (m_uiTodayEscortTimes != null)
            {
                m_uiTodayEscortTimes.text = CTools.GetTextByStrID(90097241, m_iUiLogic.UnionEscort.LastEscortTimes(false));
            }

            // While an escort is PROCESSING every control is hidden behind the escorting view.
            // Otherwise the buttons return, and the leader or member panel appears only for an
            // escort team, so a player outside such a team sees neither.
            if (m_iUiLogic.UnionEscort.CurrentEscortState == EscortState.PROCESSING)
            {
                CommonDesigner.SetObjectVisable(m_uiBtnRootObj, false);
                CommonDesigner.SetObjectVisable(m_uiEscorting, true);
                CommonDesigner.SetObjectVisable(m_uiLeaderPart, false);
                CommonDesigner.SetObjectVisable(m_uiMemberPart, false);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_uiBtnRootObj, true);
                CommonDesigner.SetObjectVisable(m_uiEscorting, false);

                bool inTeam = m_iUiLogic.MoudlePlay.TeamLogic.InTeam();
                bool isEscortTeam = inTeam && m_iUiLogic.MoudlePlay.TeamLogic.MyTeamInfo.IsEscortTeam;
                bool isLeader = m_iUiLogic.MoudlePlay.TeamLogic.SelfIsLeader();

                CommonDesigner.SetObjectVisable(m_uiLeaderPart, isEscortTeam && isLeader);
                CommonDesigner.SetObjectVisable(m_uiMemberPart, isEscortTeam && !isLeader);
            }
        }


        public void SetupDartCarList(DartCarServiceInfo info, bool playEffect = false)
        {
            // The outer loop walks the slots and the inner loop takes the first car whose position
            // equals the slot's quality value; a slot with no matching car keeps whatever it
            // showed before.
            List<DartCarData> dartCarDatas = m_iUiLogic.GetDartCarList();

            for (int i = 0; i < DartCarItemPanels.Length; i++)
            {
                for (int j = 0; j < dartCarDatas.Count; j++)
                {
                    if (dartCarDatas[j].escort_icon_position == (int) DartCarItemPanels[i].m_aDartCarQuality)
                    {
                        DartCarItemPanels[i].Setup(dartCarDatas[j], info.DartCarId);
                        // Only the slot holding the car id from info has its selection effect
                        // loaded; Setup has just hidden the effect on every filled slot.
                        if (dartCarDatas[j].iId == info.DartCarId)
                        {
                            DartCarItemPanels[i].RefreshEffect();
                        }

                        break;
                    }
                }
            }

            // With fewer cars than slots, slots from index Count onward become placeholders. With
            // 3 cars and 5 slots, slots 3 and 4 call SetupAmazingCar, and since this runs after
            // the matching pass it replaces whatever those slots got there.
            if (dartCarDatas.Count < DartCarItemPanels.Length)
            {
                for (int i = dartCarDatas.Count; i < DartCarItemPanels.Length; i++)
                {
                    DartCarItemPanels[i].SetupAmazingCar();
                }
            }
        }

        private void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        private void OnClickStartEscort(GameObject go)
        {
            m_iUiLogic.StartEscort();
        }

        private void OnClickComsumeItem(GameObject go)
        {
            // With no escorts left today, this pick is refused with a notice before the logic is
            // asked.
            if (m_iUiLogic.UnionEscort.LastEscortTimes(false) == 0)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90097394);
                return;
            }
            m_iUiLogic.RandomDartCar(true);
        }

        private void OnClickRandomCar(GameObject go)
        {
            // Paid refreshes are checked up front against the same cost entry that SetupPage
            // displays; a shortfall shows a notice and opens the Jade exchange or recharge window
            // for the required amount instead of refreshing.
            if (m_iUiLogic.UnionEscort.CurDartCarServiceInfo.FreeRefreshTime == 0)
            {
                var item =
                    UnionConfigData.GetData()
                        .GetRefreshConsumeByTimes(m_iUiLogic.UnionEscort.CurDartCarServiceInfo.MoneyRefreshTime);
                int haveCount = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(item.nItemDataID, true);
                if (haveCount < item.nNumber)
                {
                    m_iUiLogic.MoudlePlay.ShowNotice(90090214);
                    m_iUiLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Jade, item.nNumber);
                    return;
                }
            }

            // When the current car's quality is FAKESET, the refresh waits for confirmation: the
            // right button refreshes and closes the box, while the left button only closes it.
            if (m_iUiLogic.UnionEscort.CurDartCarServiceInfo.GetDartCarData().DartCarQuality == E_Quality.FAKESET)
            {
                UiMessageBoxLogic.DelegateBtnCallBack rightCallBack = () =>
                {
                    if (m_iUiLogic != null)
                    {
                        m_iUiLogic.RandomDartCar();
                        OnCloseMessageBox();
                    }
                };

                if (m_aMessage == null)
                {
                    m_aMessage = new UiMessageBoxLogic();
                }

                m_aMessage.OpenForLeftAndRightBtn(90098218, 90098219, 90090047, 90098221, OnCloseMessageBox, rightCallBack);
            }
            else
            {
                m_iUiLogic.RandomDartCar();
            }
        }

        private void OnCloseMessageBox()
        {
            if (m_aMessage != null)
            {
                m_aMessage.Close();
                m_aMessage = null;
            }
        }

        private void OnClickHelp(GameObject go)
        {
            m_iUiLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.UNION_TRANSPORT);
        }

        /// <summary>
        /// The start-escort state event closes this window; the DartCar argument is not read.
        /// </summary>
        private void OnStartEscorting(DartCar info)
        {
            m_iUiLogic.Close();
        }

        private void OnRefreshChangeDartCar(DartCarServiceInfo info)
        {
            // Car slots are redrawn from the new info first, then the page labels and costs are
            // refreshed against the updated UnionEscort state.
            SetupDartCarList(info, true);
            SetupPage();
        }


        public override void Release()
        {
            // Unsubscribes under the same condition as Init, so a failed cast leaves nothing to
            // remove.
            if (m_iUiLogic != null)
            {
                m_iUiLogic.RefreshChangeDartCarPage -= OnRefreshChangeDartCar;
                m_iUiLogic.RefreshStartEscortPageState -= OnStartEscorting;
            }

            if (DartCarItemPanels != null)
            {
                for (int i = 0; i < DartCarItemPanels.Length; i++)
                {
                    DartCarItemPanels[i].Release();
                }
            }

            base.Release();
        }
    }
}
