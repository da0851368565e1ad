/*
 * Drives one VIP page of the recharge window. It shows a scrolling list of VIP level tabs, the
 * selected level's privilege captions, its gift items and a buy area that changes with the gift
 * state. InitItem picks a start index, sizes the tab list and calls SetThePointShow.
 * SetThePointShow loads CurVIPInfo and fills every other widget from it. Tabs call SetThePointShow
 * again when clicked, and events from the pay logic, VIP changes and the daily gift logic re-run
 * parts of this refresh. Init must run first because it assigns m_uiLogic and the list setup
 * callbacks; RevertItem removes the event handlers.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiVIPPanelItem : NGUIDesignerBase
    {
        /// <summary>
        /// Pooled list of level tabs; Init points its EventSetupObj at VIPtitleSetupObj, which
        /// builds each cell.
        /// </summary>
        [SerializeField]
        [Header("VIP标题挂点")]
        private RENLABEXListControl theVIPtitle_pos;
        [SerializeField]
        [Header("VIP标题挂点UIScrollView")]
        private UIScrollView theVIPtitle_UIScrollView;
        /// <summary>
        /// Pooled list of privilege captions; its cells are built by VIPdesSetupObj from
        /// CurVIPInfo.
        /// </summary>
        [SerializeField]
        [Header("VIP描述挂点")]
        private RENLABEXListControl theVIPdes_pos;
        [SerializeField]
        [Header("VIP礼包物品_UIScrollView")]
        private UIScrollView theVIPGift_UIScrollView;
        [SerializeField]
        [Header("VIP礼包物品挂点")]
        private UITable theVIPGift_pos;
        [SerializeField]
        [Header("VIP特权描述标题")]
        private UILabel theVIPDes;
        [SerializeField]
        [Header("可购买时的显示")]
        private GameObject theCanGet_obj;
        [SerializeField]
        [Header("可购买时的消耗")]
        private UILabel theCanGet_CostLabel;
        [SerializeField]
        [Header("不可购买时的显示")]
        private GameObject theCanNotGet_obj;
        [SerializeField]
        [Header("不可购买时的显示文字")]
        private UILabel theCanNotGet_Label;
        [SerializeField]
        [Header("购买按钮")]
        private GameObject theBuyBtn;
        [SerializeField]
        [Header("VIP礼包标题")]
        private UILabel vipGiftLabel;
        [SerializeField]
        [Header("左侧VIP标题")]
        private UILabel vip_title_Label;
        [SerializeField]
        [Header("原价钱数")]
        private UILabel Original_Price;
        [SerializeField]
        [Header("按钮特效")]
        private UiEffectLoadPanel btnEffect;
        [SerializeField]
        [Header("领取道具按钮")]
        private GameObject theGetDailyBtn;
        [SerializeField]
        [Header("领取道具按钮红点")]
        private GameObject theGetDailyRedPoint;

        /// <summary>
        /// 当前vip信息
        /// </summary>
        private UiPayMoneyLogic.TheVipInfo CurVIPInfo;

        /// <summary>
        /// Typed copy of base.UiLogic taken in Init; InitItem and most handlers read it, so they
        /// need Init to have run.
        /// </summary>
        UiPayMoneyLogic m_uiLogic;

        /// <summary>
        /// Gift item panels for the selected level; CommonSmallItemRelease empties it before each
        /// rebuild and on Release.
        /// </summary>
        private List<UiCommonSmallItemPanel> allTheGiftItem=new List<UiCommonSmallItemPanel>();

        private int theInitLevel;

        /// <summary>
        /// Index into allTheVipInfo of the selected tab; VIPtitleSetupObj compares each cell index
        /// with it to set the cell's toggle.
        /// </summary>
        private int m_nTheIndex;

        public System.Action<int> ClickNotice;

        public override void Init()
        {
            // Cast once here so the handlers below don't repeat it; the subscriptions are skipped
            // if the logic is not a UiPayMoneyLogic.
            m_uiLogic = (UiPayMoneyLogic)base.UiLogic;
            if (theVIPtitle_pos != null)
            {
                theVIPtitle_pos.EventSetupObj = VIPtitleSetupObj;
            }
            if (theVIPdes_pos != null)
            {
                theVIPdes_pos.EventSetupObj = VIPdesSetupObj;
            }
            if (m_uiLogic != null)
            {
                // Both handlers are removed again in RevertItem.
                m_uiLogic.MoudlePlay.theVIPMsgRefresh += OnVIPChanged;
                m_uiLogic.MoudlePlay.UiVipDayGiftLogic.EventRefreshBuyState += RefershRedPoint;
            }
            ToolsForUI.AddClickEvent(theGetDailyBtn, OnClickOpenGet);
            base.Init();
        }

        /// <summary>
        /// Takes a pooled cell from CellQueue when one is waiting, otherwise creates the caption
        /// prefab under the list. It then binds the cell to caption nIndex of CurVIPInfo, so
        /// CurVIPInfo must be set before the caption list refreshes; SetThePointShow assigns it
        /// first.
        /// </summary>
        private GameObject VIPdesSetupObj(int nIndex)
        {
            GameObject panelObj = null;

            // 获取清单物体
            if ((theVIPdes_pos != null) && (theVIPdes_pos.CellQueue.Count > 0))
            {
                panelObj = theVIPdes_pos.CellQueue.Dequeue();
            }
            // 没有预制，创建一个
            if (panelObj == null)
            {
                panelObj = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/privilege_LabelModdel.prefab", theVIPdes_pos.transform);
            }

            // 给物体赋值
            if (panelObj != null)
            {
                UiVipDesItemPanel aa = panelObj.GetComponent<UiVipDesItemPanel>();
                if (aa != null)
                {
                    aa.UiLogic = base.UiLogic;
                    aa.InitItem(CurVIPInfo.theData.vip_captions[nIndex]);
                }
            }
            return panelObj;
        }

        /// <summary>
        /// Builds the tab for allTheVipInfo[nIndex], reusing a pooled cell when possible. Levels
        /// whose vip_prelevel is above the player's VIP level get no cell (null).
        /// </summary>
        private GameObject VIPtitleSetupObj(int nIndex)
        {
            var owThis = base.UiLogic as UiPayMoneyLogic;
            if (owThis == null) return null;
            var theTheVipInfo = owThis.allTheVipInfo[nIndex];

            // This matches GetShowCount, which counts only entries that pass the same test.
            if (theTheVipInfo.theData.vip_prelevel > owThis.MoudlePlay.RoleInfo.VipLevel) return null;

            GameObject panelObj = null;

            if ((theVIPtitle_pos != null) && (theVIPtitle_pos.CellQueue.Count > 0))
            {
                panelObj = theVIPtitle_pos.CellQueue.Dequeue();
            }

            if (panelObj == null)
            {
                panelObj = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/tap_VIP1.prefab", theVIPtitle_pos.transform);
            }

            if (panelObj != null)
            {
                var tmpPanel = panelObj.GetComponent<UiVipTitleItemPanel>();
                tmpPanel.UiLogic = base.UiLogic;
                // Clicking a tab selects its index through SetThePointShow.
                tmpPanel.theClickNotice = SetThePointShow;
                // The third argument marks the selected tab. The fourth passes the per-index seen
                // flag, which the tab uses to hide its gift red point and sets to true when
                // clicked.
                tmpPanel.InitItem((base.UiLogic as UiPayMoneyLogic).allTheVipInfo[nIndex], nIndex, nIndex == m_nTheIndex, CGameMaster.Instance.MoudlePlay.allTheVipLevelState[nIndex]);
            }
            return panelObj;
        }

        /// <summary>
        /// With _bDirLevel the level maps straight to index level - 1. Otherwise
        /// GetTheShowVIP_level may jump to a level with an unseen gift. The result is clamped to
        /// the list, for example direct level 0 gives -1 and becomes 0, and level 20 with 15
        /// entries becomes 14.
        /// </summary>
        public void InitItem(int _VIPLevel, UiPayMoneyLogic theLogic,bool _bDirLevel )
        {
            base.UiLogic = theLogic;
            this.theInitLevel = _VIPLevel;
            // 将玩家vip等级对应的索引位置取出来
            var theIndex = 0;
            if (!_bDirLevel)
            {
                theIndex = GetTheShowVIP_level(_VIPLevel);
            }
            else
            {
                theIndex = _VIPLevel - 1;
            }
            if (theIndex < 0)
            {
                theIndex = 0;
            }
            if (theIndex > m_uiLogic.allTheVipInfo.Count - 1)
            {
                theIndex = m_uiLogic.allTheVipInfo.Count - 1;
            }

            m_nTheIndex = theIndex;

            if(theVIPtitle_pos != null)
            {
                theVIPtitle_pos.RefreshCellCount(GetShowCount(), true, true);
            }

            // Scrolls so the selected tab sits four places below the first visible one: index 7
            // scrolls to 3, while index 3 or less scrolls to 0.
            if (theIndex - 4 > 0)
            {
                theVIPtitle_pos.GotoIndex(theIndex - 4);
            }
            else
            {
                theVIPtitle_pos.GotoIndex(0);
            }
            if (theVIPtitle_pos != null)
            {
                theVIPtitle_pos.Refresh(false);
            }
            SetThePointShow(theIndex);
            ToolsForUI.AddClickEvent(theBuyBtn, OnClcikTheItem);

            // Removing before adding keeps a single subscription when InitItem runs again, for
            // example from OnVIPChanged.
            theLogic.RefreshTheVIPinfo -= OnSBuyVIPPackageResultMsg1180;
            theLogic.RefreshTheVIPinfo += OnSBuyVIPPackageResultMsg1180;
        }

        /// <summary>
        /// Scans from the last entry down and stops at the first one whose gift is CanGet and that
        /// is not yet recorded as seen. It records that entry's level and returns viplevel - 1, so
        /// each such level is auto-selected only once per role. If no entry qualifies, _VIPLevel is
        /// returned unchanged and InitItem clamps it.
        /// </summary>
        private int GetTheShowVIP_level(int _VIPLevel)
        {
            var theIndex = _VIPLevel;
            var thelist = (base.UiLogic as UiPayMoneyLogic).allTheVipInfo;
            for (int i = thelist.Count - 1; i >= 0; i--)
            {
                if (thelist[i].isHaveGetGift == UiPayMoneyLogic.VipGiftState.CanGet && !IsKnowTheMsg(thelist[i].theData.viplevel))
                {
                    SetTheMsg(thelist[i].theData.viplevel);
                    theIndex = thelist[i].theData.viplevel - 1;
                    return theIndex;
                }
            }
            return theIndex;
        }

        /// <summary>
        /// Looks up the per-role, per-level key in local settings. It returns true only when the
        /// stored text parses to this same level; an absent or non-numeric value counts as not
        /// seen.
        /// </summary>
        bool IsKnowTheMsg(int _viplevel)
        {
            int _value = -1;
            var datastr = LocalSettingHelper.GetString("VIP_levelmsg" + CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId.ToString() + _viplevel.ToString(), string.Empty);
            if (int.TryParse(datastr, out _value))
            {
                if (_value != _viplevel) return false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the level under the key IsKnowTheMsg reads, so later checks for this role and
        /// level return true.
        /// </summary>
        void SetTheMsg(int _viplevel)
        {
            LocalSettingHelper.SetString("VIP_levelmsg" + CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId.ToString() + _viplevel.ToString(), _viplevel.ToString());
        }

        public void RevertItem()
        {
            DelegateNGUIDesignerUpdatePanel<UiVipTitleItemPanel> theDelegateNGUIDesignerUpdatePanel = (aPanel, nIndex) =>
                {
                    if (aPanel != null)
                    {
                        aPanel.Release();
                    }
                };

            // Removes the RefreshTheVIPinfo handler that InitItem added.
            if (base.UiLogic != null)
            {
                (base.UiLogic as UiPayMoneyLogic).RefreshTheVIPinfo -= OnSBuyVIPPackageResultMsg1180;
            }

            if (m_uiLogic != null)
            {
                m_uiLogic.MoudlePlay.theVIPMsgRefresh -= OnVIPChanged;
                m_uiLogic.MoudlePlay.UiVipDayGiftLogic.EventRefreshBuyState -= RefershRedPoint;
            }
        }

        /// <summary>
        /// Selects tab theIndex (-1 is taken as 0) and rebuilds all detail widgets from that entry.
        /// The RefreshTheVIPinfo call also reaches this panel's own OnSBuyVIPPackageResultMsg1180
        /// once InitItem has subscribed it.
        /// </summary>
        public void SetThePointShow(int theIndex)
        {
            if (theIndex == -1)
            {
                theIndex = 0;
            }
            m_nTheIndex = theIndex;
            CurVIPInfo = (base.UiLogic as UiPayMoneyLogic).allTheVipInfo[theIndex];
            
            // Invoking a delegate with no subscribers would throw, so it is only called when set.
            if((base.UiLogic as UiPayMoneyLogic).RefreshTheVIPinfo != null)
            {
                (base.UiLogic as UiPayMoneyLogic).RefreshTheVIPinfo();
            }
            if (theVIPdes_pos != null)
            {
                theVIPdes_pos.RefreshCellCount(CurVIPInfo.theData.vip_captions.Length, true, true);
            }

            // Old gift panels are released first so items of the previously selected level do not
            // remain in the table.
            CommonSmallItemRelease();
            if (theVIPGift_pos != null)
            {
                // Creates one small item panel per vip_gift entry; OnSetupOneItem fills each one
                // by index.
                ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref allTheGiftItem, base.UiLogic, CurVIPInfo.theData.vip_gift.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", theVIPGift_pos.transform, OnSetupOneItem);
            }
            if (theVIPGift_pos != null)
            {
                // The table is repositioned after the children are added, then the scroll view is
                // reset to its start.
                theVIPGift_pos.Reposition();
            }
            if (theVIPGift_UIScrollView != null)
            {
                theVIPGift_UIScrollView.ResetPosition();
            }
            if (vipGiftLabel != null)
            {
                vipGiftLabel.text = StringBuilderEx.Instance.Clean().Append(CTools.GetTextByStrID(90190137)).Get();
            }
            if (vip_title_Label != null)
            {
                // Text is the level number followed by a localized suffix.
                vip_title_Label.text = StringBuilderEx.Instance.Clean()
                    .Append(CurVIPInfo.theData.viplevel.ToString())
                    .Append(CTools.GetTextByStrID(90190138)).Get();
            }
            if (theCanGet_CostLabel != null)
            {
                theCanGet_CostLabel.text = CurVIPInfo.theData.vip_gift_price.ToString();
            }
            if (Original_Price != null)
            {
                Original_Price.text = CurVIPInfo.theData.vip_gift_showprice.ToString();
            }
            if (theVIPDes != null)
            {
                theVIPDes.text = CTools.GetTextByStrID(90098382, CurVIPInfo.theData.vip_gy_number);
            }

            // Only these three states change the buy area; any other value leaves both objects as
            // they were.
            if (CurVIPInfo.isHaveGetGift == UiPayMoneyLogic.VipGiftState.CanGet)
            {
                CommonDesigner.SetObjectVisable(theCanNotGet_obj, false);
                CommonDesigner.SetObjectVisable(theCanGet_obj, true);
            }
            else if (CurVIPInfo.isHaveGetGift == UiPayMoneyLogic.VipGiftState.CanNotVIPLeve)
            {
                CommonDesigner.SetObjectVisable(theCanNotGet_obj, true);
                CommonDesigner.SetObjectVisable(theCanGet_obj, false);
                if (theCanNotGet_Label != null)
                {
                    theCanNotGet_Label.text = CTools.GetTextByStrID(90098384);
                }
            }
            else if (CurVIPInfo.isHaveGetGift == UiPayMoneyLogic.VipGiftState.HaveGet)
            {
                CommonDesigner.SetObjectVisable(theCanNotGet_obj, true);
                CommonDesigner.SetObjectVisable(theCanGet_obj, false);
                if (theCanNotGet_Label != null)
                {
                    theCanNotGet_Label.text = CTools.GetTextByStrID(90098383);
                }
            }

            RefreshDayGiftRedPoint();
        }


        /// <summary>
        /// Looks up the gift's item ID in the ItemBaseData dictionary; an unknown ID leaves the
        /// panel without data.
        /// </summary>
        void OnSetupOneItem(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                int _itemID = CurVIPInfo.theData.vip_gift[nIndex].nID;
                ItemBaseData _BaseDataTemp;
                if (LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict.TryGetValue(_itemID, out _BaseDataTemp))
                {
                    aPanel.SetData(_BaseDataTemp, CurVIPInfo.theData.vip_gift[nIndex].nValue, false, false);
                }
            }
        }

        /// <summary>
        /// Re-applies the buy area for CurVIPInfo with the same branching as SetThePointShow, and
        /// also refreshes the visible tabs. It is skipped while the panel's object is inactive.
        /// </summary>
        private void OnSBuyVIPPackageResultMsg1180()
        {
            if (gameObject.activeSelf == false) return;
            if (CurVIPInfo.isHaveGetGift == UiPayMoneyLogic.VipGiftState.CanGet)
            {
                CommonDesigner.SetObjectVisable(theCanNotGet_obj, false);
                CommonDesigner.SetObjectVisable(theCanGet_obj, true);

                if (theCanGet_CostLabel != null)
                {
                    theCanGet_CostLabel.text = CurVIPInfo.theData.vip_gift_price.ToString();
                }
                if (Original_Price != null)
                {
                    Original_Price.text = CurVIPInfo.theData.vip_gift_showprice.ToString();
                }
            }
            else if (CurVIPInfo.isHaveGetGift == UiPayMoneyLogic.VipGiftState.CanNotVIPLeve)
            {
                CommonDesigner.SetObjectVisable(theCanNotGet_obj, true);
                CommonDesigner.SetObjectVisable(theCanGet_obj, false);
                if (theCanNotGet_Label != null)
                {
                    theCanNotGet_Label.text = CTools.GetTextByStrID(90098384);
                }
            }
            else if (CurVIPInfo.isHaveGetGift == UiPayMoneyLogic.VipGiftState.HaveGet)
            {
                CommonDesigner.SetObjectVisable(theCanNotGet_obj, true);
                CommonDesigner.SetObjectVisable(theCanGet_obj, false);
                if (theCanNotGet_Label != null)
                {
                    theCanNotGet_Label.text = CTools.GetTextByStrID(90098383);
                }
            }

            // Re-runs the cell setup so tab red points and toggles follow the new state.
            if (theVIPtitle_pos != null)
            {
                theVIPtitle_pos.Refresh(false);
            }
        }

        /// <summary>
        /// Releases each gift panel and returns its object to the UI logic, then empties the list
        /// for the next AddPanelList call.
        /// </summary>
        void CommonSmallItemRelease()
        {
            if (allTheGiftItem != null)
            {
                if (allTheGiftItem.Count > 0)
                {
                    for (int i = 0; i < allTheGiftItem.Count; i++)
                    {
                        allTheGiftItem[i].Release();
                        m_uiLogic.RemovePanel(allTheGiftItem[i].gameObject);
                    }
                }
            }
            allTheGiftItem.Clear();
        }

        /// <summary>
        /// Each pooled list gets a callback that releases and removes every cell it owns; the gift
        /// items are released after them.
        /// </summary>
        public override void Release()
        {
            if (theVIPtitle_pos != null)
            {
                theVIPtitle_pos.Release(VIPtitleRelease);
            }
            if (theVIPdes_pos != null)
            {
                theVIPdes_pos.Release(VIPdesRelease);
            }
            CommonSmallItemRelease();
        }

        private void VIPtitleRelease(GameObject aObj)
        {
            var aPanel = aObj.GetComponent<UiVipTitleItemPanel>();
            if (aPanel != null)
            {
                aPanel.Release();
            }
            m_uiLogic.RemovePanel(aObj);
        }
        private void VIPdesRelease(GameObject aObj)
        {
            var aPanel = aObj.GetComponent<UiVipDesItemPanel>();
            if (aPanel != null)
            {
                aPanel.Release();
            }
            m_uiLogic.RemovePanel(aObj);
        }

        /// <summary>
        /// Counts the entries whose vip_prelevel is at most the player's VIP level. For example,
        /// with prelevels 0, 1, 2, 3, 4 and VIP level 3 it returns 4, and VIPtitleSetupObj gives no
        /// cell for index 4.
        /// </summary>
        private int GetShowCount()
        {
            var tmpCount = 0;
            //得到截止到目前vip等级，有多少vip需要展示
            for (int i=0;i< m_uiLogic.allTheVipInfo.Count; i++)
            {
                if (m_uiLogic.allTheVipInfo[i].theData.vip_prelevel <= m_uiLogic.MoudlePlay.RoleInfo.VipLevel)
                {
                    tmpCount++;
                }
            }
            return tmpCount;
        }

        /// <summary>
        /// 当VIP变化时触发
        /// </summary>
        private void OnVIPChanged()
        {
            // Rebuilds the page for the new level through the GetTheShowVIP_level path; nothing
            // happens while inactive.
            if (gameObject.activeSelf == false) return;
            InitItem(m_uiLogic.MoudlePlay.RoleInfo.VipLevel, m_uiLogic,false);
        }

        /// <summary>
        /// If the player's gold is below vip_gift_price, it shows a notice, opens the exchange or
        /// recharge flow for that amount and stops. For example, price 300 and gold 250 take that
        /// path. Otherwise a confirm box opens, and the purchase of CurVIPInfo.theVIPID is sent
        /// only when it is confirmed.
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClcikTheItem(GameObject _Sender)
        {
            if (CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold, true) < CurVIPInfo.theData.vip_gift_price)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90097088, 0);
                CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, CurVIPInfo.theData.vip_gift_price, false);

                return;
            }

            UiMessageBoxLogic _UiMsgBox = new UiMessageBoxLogic();
            UiMessageBoxLogic.DelegateBtnCallBack _DelBtnCallBack = () => {
                (base.UiLogic as UiPayMoneyLogic).OnClickBuyGift(CurVIPInfo.theVIPID);
            };
            _UiMsgBox.OpenAskBox(CTools.GetTextByStrID(90098350, CurVIPInfo.theData.vip_gift_price), _DelBtnCallBack, string.Empty);
        }

        /// <summary>
        /// 打开每日领取界面
        /// </summary>
        private void OnClickOpenGet(GameObject go)
        {
            // Passes the selected level's info to the daily gift logic.
            m_uiLogic.MoudlePlay.UiVipDayGiftLogic.Open(CurVIPInfo);
        }

        /// <summary>
        /// 刷新红点
        /// </summary>
        private void RefershRedPoint()
        {
            // Runs on the daily gift logic's EventRefreshBuyState and refreshes both the tab red
            // points and the daily button's red point.
            if (theVIPtitle_pos != null)
            {
                theVIPtitle_pos.Refresh(false);
            }
            RefreshDayGiftRedPoint();
        }

        /// <summary>
        /// Shows the red point only when the daily gift flag is set and its level equals the
        /// selected level. For example, a daily gift level of 4 with level 3 selected hides it.
        /// </summary>
        private void RefreshDayGiftRedPoint()
        {
            bool result = false;

            result = m_uiLogic.MoudlePlay.VipDayGiftState && m_uiLogic.MoudlePlay.VipDayGiftViplevel == CurVIPInfo.theData.viplevel;

            CommonDesigner.SetObjectVisable(theGetDailyRedPoint, result);
        }
    }
}  
