/*
 * Shows one welfare gift bag row: its title, a state-dependent set of buttons and labels, and its
 * reward slots. Init runs once to wire click handlers and the reward slots. SetupItemInfo then
 * runs for each bag: it sets the title from the bag's SignType, calls ChooseBtnState, then
 * SetupAwardItems. For an OnlineTime bag that cannot be claimed yet, a repeating one-second
 * callback keeps the countdown current and switches the bag to CanReceive once enough online time
 * has passed. Release clears the cached bag data, releases the reward slots and stops the
 * callbacks.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;
using System.Linq;

namespace RENLABEX.Ui
{
    /// <summary>
    /// A row can be reused for a different bag by calling SetupItemInfo again, so every visible
    /// element is reset on each setup.
    /// </summary>
    public class UiWelfareGiftbagListPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Tooltip("title Label")]
        UILabel m_uiTitleLabel;
        [SerializeField]
        [Tooltip("领取完状态")]
        GameObject m_uiHaveReceiveObj;
        [SerializeField]
        [Tooltip("未达成")]
        GameObject m_aCannotReceiveLabel;
        [SerializeField]
        [Tooltip("未达成条件")]
        UILabel m_uiCondition;
        [SerializeField]
        [Tooltip("领取按钮")]
        GameObject m_uiReceiveBtn;
        [SerializeField]
        [Tooltip("未解锁按钮")]
        GameObject m_uiUnLockObj;
        [SerializeField]
        [Tooltip("前往按钮")]
        GameObject m_uiGotoInstance;
        [SerializeField]
        [Tooltip("奖励")]
        UiCommonSmallItemPanel[] m_uiAwardItem;

        /// <summary>
        /// The bag currently shown. It is set by SetupItemInfo and read by the click handlers and
        /// the timer callbacks. Its ReceiveState is changed in place when a countdown completes.
        /// </summary>
        GiftBagInfo _giftBagInfo;
        UiWelfareLogic m_iLogic;
        /// <summary>
        /// Filled only when an Instance bag in the CannotReceive state finds its config entry. It
        /// supplies the group id that the go-to button sends.
        /// </summary>
        RENLABEX.Data.WelfareInstanceGiftBagData _instanceGiftBagData;

        public override void Init()
        {
            base.Init();
            // Cast to the welfare logic so the handlers can reach the play module. Init must run
            // before any other method.
            m_iLogic = (UiWelfareLogic)UiLogic;
            ToolsForUI.AddClickEvent(m_uiReceiveBtn, OnClickReceiveBtn);
            ToolsForUI.AddClickEvent(m_uiGotoInstance,OnClickGotoInstanceBtn);

            // Each reward slot shares this panel's logic and is initialised once here.
            // SetupAwardItems only fills and toggles them later.
            for (int i = 0; i < m_uiAwardItem.Length; i++)
            {
                m_uiAwardItem[i].UiLogic = m_iLogic;
                m_uiAwardItem[i].Init();
            }
        }
        
        void OnClickGotoInstanceBtn(GameObject go)
        {
            // Stays null when the bag is not an Instance bag or its config entry was not found, so
            // the click then does nothing.
            if (_instanceGiftBagData != null)
            {
                m_iLogic.RequestInstanceDifficultInfo(_instanceGiftBagData.nInstanceGroupId);
            }
        }

        void OnClickReceiveBtn(GameObject go)
        {
            if (_giftBagInfo != null)
            {
                // Only a claimable bag sends a request. Any other state only shows a notice
                // explaining the unmet condition.
                if (_giftBagInfo.ReceiveState == E_ReceiveState.CanReceive)
                {
                    m_iLogic.MoudlePlay.LogicWelfare.SendReceiveWelfareAward(_giftBagInfo.SignType, _giftBagInfo.Id);

                }
                else
                {
                    // attacknum
                    if (_giftBagInfo.SignType == E_SignEnum.AttackTime) 
                    {
                        // Ids below 1000000 and ids of 1000000 or more use different texts, and
                        // the larger ones are shown with 1000000 subtracted. For example, id
                        // 1000005 shows 5 with text 90100061.
                        if (_giftBagInfo.Id < 1000000) {
                            m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90100060, _giftBagInfo.Id));
                        }
                        else {
                            m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90100061, _giftBagInfo.Id - 1000000));
                        }
                    }
                    // online
                    else if (_giftBagInfo.SignType == E_SignEnum.OnlineTime) 
                    {
                        m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90100062));
                    }

                }
            }

        }

        public void SetupItemInfo(GiftBagInfo giftBagInfo)
        {
            _giftBagInfo = giftBagInfo;
            // Stops any countdown left over from a bag this row showed earlier, so an old callback
            // cannot overwrite the new bag's labels.
            TimeCallBack.StopAllSelf(this);

            if (giftBagInfo.SignType == E_SignEnum.OnlineTime)
            {
                if (m_uiTitleLabel != null)
                {
                    // The id is divided by 60 before formatting, so an id of 1800 passes 30.0 to
                    // the title text.
                    m_uiTitleLabel.text = CTools.GetTextByStrID(90100040, _giftBagInfo.Id / 60.0f);
                }
            }
            else if (giftBagInfo.SignType == E_SignEnum.AttackTime)
            {
                if (m_uiTitleLabel != null)
                {
                    // Uses the same 1000000 split as the click notice. Id 250 shows 250 with text
                    // 90100046.
                    if (_giftBagInfo.Id < 1000000) {
                        m_uiTitleLabel.text = CTools.GetTextByStrID(90100046, _giftBagInfo.Id);
                    }
                    else {
                        m_uiTitleLabel.text = CTools.GetTextByStrID(90100047, _giftBagInfo.Id - 1000000);
                    }
                }
            }
            else if (giftBagInfo.SignType == E_SignEnum.Instance)
            {
                if (m_uiTitleLabel != null)
                {
                    m_uiTitleLabel.text = CTools.GetTextByStrID(_giftBagInfo.AwardDescId);
                }
            }
            // Buttons are chosen before the rewards are filled. For OnlineTime bags this step may
            // start the repeating countdown.
            ChooseBtnState(giftBagInfo);
            SetupAwardItems(giftBagInfo);
        }

        /// <summary>
        /// Starts by hiding every state element and clearing the condition text. It then shows only
        /// what the bag's ReceiveState and SignType call for, so calling it again, including from
        /// itself, always leaves exactly one consistent state.
        /// </summary>
        public void ChooseBtnState(GiftBagInfo giftBagInfo)
        {
            CommonDesigner.SetObjectVisable(m_uiReceiveBtn, false);
            CommonDesigner.SetObjectVisable(m_uiHaveReceiveObj, false);
            CommonDesigner.SetObjectVisable(m_aCannotReceiveLabel, false);
            CommonDesigner.SetObjectVisable(m_uiGotoInstance, false);
            CommonDesigner.SetObjectVisable(m_uiUnLockObj, false);
            if(m_uiCondition != null)
                m_uiCondition.text = string.Empty;

            switch (giftBagInfo.ReceiveState)
            {
                case E_ReceiveState.Received:
                {
                    CommonDesigner.SetObjectVisable(m_uiHaveReceiveObj, true);
                    
                    break;
                }

                case E_ReceiveState.CanReceive:
                {
                    CommonDesigner.SetObjectVisable(m_uiReceiveBtn, true);
                    break;
                }

                case E_ReceiveState.CannotReceive:
                {
                    // attack num
                    if (giftBagInfo.SignType == E_SignEnum.AttackTime)
                    {
                        CommonDesigner.SetObjectVisable(m_aCannotReceiveLabel, true);
                        
                        // Reads _giftBagInfo rather than the parameter. The two are the same
                        // object when this is reached through SetupItemInfo or the timer
                        // callbacks.
                        if (_giftBagInfo.Id < 1000000)
                        {
                            m_uiCondition.text = CTools.GetTextByStrID(90100038, _giftBagInfo.Id);
                        }
                        else {
                            m_uiCondition.text = CTools.GetTextByStrID(90100039, _giftBagInfo.Id - 1000000);
                        }

                    }

                    // online time
                    if (giftBagInfo.SignType == E_SignEnum.OnlineTime)
                    {
                        CommonDesigner.SetObjectVisable(m_aCannotReceiveLabel, true);

                        // The bag id is scaled by 1000 before it is compared with the tracked
                        // online time. With id 300 the threshold is 300000.
                        if (m_iLogic.MoudlePlay.LogicWelfare.WelfareState.OnlineTime() > _giftBagInfo.Id * 1000)
                        {
                            // If the required time has already passed but the state is still
                            // CannotReceive, the state is set to CanReceive, the buttons are
                            // rebuilt, and the condition text is cleared instead of showing a countdown.
                            giftBagInfo.ReceiveState = E_ReceiveState.CanReceive;
                            ChooseBtnState(giftBagInfo);
                            if(m_uiCondition != null)
                                m_uiCondition.text = string.Empty;

                        }
                        else
                        {
                            if (m_uiCondition != null)
                                m_uiCondition.text = CTools.Get00_00_00TimeFormat(_giftBagInfo.Id * 1000 - m_iLogic.MoudlePlay.LogicWelfare.WelfareState.OnlineTime());

                            // Stops before starting so that repeated setups never stack several
                            // one-second callbacks on this panel.
                            TimeCallBack.StopAllSelf(this);
                            TimeCallBack.BeginForNormalCallBack(this, 1.0f, UpdateButtonText, TimeCallBack.E_Style.E_Style_Repeat);
                        }
                    }
                    else if (giftBagInfo.SignType == E_SignEnum.Instance)
                    {
                        // Looks up the bag's instance config by its id. If the lookup fails,
                        // nothing beyond the reset state is shown.
                        if (AData<WelfareInstanceGiftBagData>.Dict.TryGetValue(giftBagInfo.Id, out _instanceGiftBagData))
                        {
                            // The group is present in the player's instance list. Its specific
                            // instance then decides between the go-to button and the locked
                            // marker.
                            if (m_iLogic.MoudlePlay.InstanceLogic.dic_AllInstances.ContainsKey(_instanceGiftBagData.nInstanceGroupId))
                            {
                                //如果含有这个副本
                                if (m_iLogic.MoudlePlay.InstanceLogic.dic_AllInstances[_instanceGiftBagData.nInstanceGroupId].Contains(_instanceGiftBagData.nInstanceId))
                                {
                                    CommonDesigner.SetObjectVisable(m_uiGotoInstance, true);
                                }
                                else
                                {
                                    CommonDesigner.SetObjectVisable(m_uiUnLockObj, true);
                                }
                            }
                            else
                            {
                                // The group is not available yet, so the text shows the group's
                                // open level, using the same 1000000 split. For example,
                                // open_level 1000020 shows 20 with text 90100190.
                                CommonDesigner.SetObjectVisable(m_aCannotReceiveLabel, true);
                                if (m_uiCondition != null)
                                {
                                    InstanceGroupData instanceGroupData = null;

                                    if (AData<InstanceGroupData>.Dict.TryGetValue(_instanceGiftBagData.nInstanceGroupId, out instanceGroupData))
                                    {
                                        if (instanceGroupData.open_level < 1000000)
                                        {
                                            m_uiCondition.text = CTools.GetTextByStrID(90100181, instanceGroupData.open_level);
                                        }
                                        else
                                        {
                                            m_uiCondition.text = CTools.GetTextByStrID(90100190, instanceGroupData.open_level - 1000000);
                                        }
                                    }
                                    else
                                    {
                                        // Fallback text used when the group has no config entry.
                                        m_uiCondition.text = CTools.GetTextByStrID(90190196);
                                    }
                                }
                            }
                        }
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// Runs once a second while an OnlineTime countdown is active. When the threshold is
        /// passed, it marks the bag claimable, rebuilds the buttons and stops itself. Otherwise it
        /// refreshes the remaining-time text.
        /// </summary>
        void UpdateButtonText(object iTarget)
        {
            // The comparison is strictly greater, so the bag unlocks only after the online time
            // exceeds Id * 1000.
            if ((m_iLogic.MoudlePlay.LogicWelfare.WelfareState.OnlineTime()) > (_giftBagInfo.Id * 1000))
            {
                _giftBagInfo.ReceiveState = E_ReceiveState.CanReceive;
                ChooseBtnState(_giftBagInfo);
                TimeCallBack.StopAllSelf(this);
            }
            else
            {
                if (m_uiCondition != null)
                {
                    m_uiCondition.text = CTools.Get00_00_00TimeFormat(_giftBagInfo.Id * 1000 - m_iLogic.MoudlePlay.LogicWelfare.WelfareState.OnlineTime());
                }
            }
        }
        /// <summary>
        /// A title-based version of the countdown. It writes the remaining time, formatted without
        /// hours, into the title. When the threshold passes it switches the title to text 90100051
        /// after rebuilding the buttons.
        /// </summary>
        void UpdateTitle(object iTarget)
        {
            if ((m_iLogic.MoudlePlay.LogicWelfare.WelfareState.OnlineTime()) > (_giftBagInfo.Id * 1000))
            {
                _giftBagInfo.ReceiveState = E_ReceiveState.CanReceive;
                ChooseBtnState(_giftBagInfo);
                if (m_uiTitleLabel != null)
                {
                    m_uiTitleLabel.text = CTools.GetTextByStrID(90100051);
                }
                TimeCallBack.StopAllSelf(this);
            }
            else
            {
                if (m_uiTitleLabel != null)
                {
                    m_uiTitleLabel.text = CTools.GetTextByStrID(90100040, CTools.Get00_00TimeFormat(_giftBagInfo.Id * 1000 - m_iLogic.MoudlePlay.LogicWelfare.WelfareState.OnlineTime()));
                }
            }
        }

        /// <summary>
        /// Fills one slot for each award, in order, and hides any leftover slots. Awards beyond the
        /// number of slots are not shown. Three awards on five slots show slots 0 to 2 and hide
        /// slots 3 and 4.
        /// </summary>
        private void SetupAwardItems(GiftBagInfo giftBagInfo)
        {
            if (m_uiAwardItem == null)
                return;

            int rewardCount = giftBagInfo.GiftBagAwardData.Count;

            for (int i = 0; i < m_uiAwardItem.Length; ++i)
            {
                if (i < rewardCount)
                {
                    UiMessageBoxWithItemLogic.ItemDisplayInfo displayInfo = new UiMessageBoxWithItemLogic.ItemDisplayInfo();
                    // Each slot shows the item with its award count as nNeed, in the Desc display
                    // style, and has click handling added for item details.
                    displayInfo.aItem = giftBagInfo.GiftBagAwardData[i].ItemData;
                    displayInfo.eShowType = UiMessageBoxWithItemLogic.EItemShowType.Desc;
                    displayInfo.nNeed = giftBagInfo.GiftBagAwardData[i].Num;
                    m_uiAwardItem[i].SetData(displayInfo, m_iLogic.MoudlePlay);
                    m_uiAwardItem[i].AddClickEvent(m_iLogic.MoudlePlay, m_iLogic);
                    m_uiAwardItem[i].gameObject.SetActive(true);
                }
                else
                {
                    // Hiding unused slots keeps awards from a previously shown bag from staying
                    // visible.
                    m_uiAwardItem[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Releases every reward slot regardless of whether it is active.
        /// </summary>
        private void ReleaseGiftbagItemsList()
        {
            if (m_uiAwardItem == null)
                return;

            for (int i=0;i<m_uiAwardItem.Length;++i)
            {
                m_uiAwardItem[i].Release();
            }
        }

        /// <summary>
        /// Clears both cached data references so the handlers do nothing after release. It then
        /// releases the slots and stops any running countdown so no callback touches this panel
        /// afterwards.
        /// </summary>
        public override void Release()
        {
            base.Release();
            _giftBagInfo = null;
            _instanceGiftBagData = null;
            ReleaseGiftbagItemsList();
            TimeCallBack.StopAllSelf(this);
        }
    }
}
