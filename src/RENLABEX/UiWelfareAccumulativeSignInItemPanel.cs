/*
 * Draws one accumulative sign-in row: a claim button whose look follows the gift bag's
 * ReceiveState, a received marker, and award slots up to the length of m_uiAwardItem.
 * SetupItemInfo must come after Init, which caches the logic, wires the button and subscribes to
 * LogicWelfare's total-sign award success event. A click on a claimable row sends the claim
 * request, and the success event then marks the matching bag as received and redraws the button.
 * Release drops the subscription and releases each award slot.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX
{
    namespace Ui
    {
        public class UiWelfareAccumulativeSignInItemPanel : NGUIPanelBase
        {
            [SerializeField][Tooltip("累计签到天数")]
            private UILabel m_uiTitleLabel;

            [SerializeField][Tooltip("奖励tabel挂点")]
            private UITable m_uiAwardItemTabel;

            [SerializeField][Tooltip("领取按钮")]
            private GameObject m_uiReceiveBtn;

            [SerializeField][Tooltip("领取按钮背景图")]
            private RenlabexUISprite m_uiReceiveSprite;

            [SerializeField][Tooltip("领取按钮文字")]
            private UILabel m_uiReceiveLabel;

            [SerializeField][Tooltip("领取完状态")]
            private GameObject m_uiHaveReceiveObj;

            [SerializeField][Tooltip("奖励")]
            private UiCommonSmallItemPanel[] m_uiAwardItem;

            private GiftBagInfo _giftBagInfo;
            private UiWelfareAccumulativeSignInLogic m_iLogic;

            public override void Init()
            {
                // Direct cast; UiLogic must already hold the sign-in logic, as the designer sets
                // it just before calling Init.
                m_iLogic = (UiWelfareAccumulativeSignInLogic)UiLogic;
                ToolsForUI.AddClickEvent(m_uiReceiveBtn, OnClickReceiveBtn);
                m_iLogic.MoudlePlay.LogicWelfare.EventGetTotalSignAwardSuccess -= ReceiveWelfSuccess;
                m_iLogic.MoudlePlay.LogicWelfare.EventGetTotalSignAwardSuccess += ReceiveWelfSuccess;

                //初始化奖励框
                for (int i = 0; i < m_uiAwardItem.Length; i++)
                {
                    // Each award slot gets the same logic and is initialised here; later
                    // SetupAwardItem calls only change slot data and visibility.
                    m_uiAwardItem[i].UiLogic = m_iLogic;
                    m_uiAwardItem[i].Init();
                }

                base.Init();
            }


            private void OnClickReceiveBtn(GameObject go)
            {
                // Nothing happens before SetupItemInfo has supplied a gift bag. Only the Receive
                // state sends a claim with the bag's SignType and Id; any other state shows a
                // notice formatted with the bag's Id.
                if (_giftBagInfo != null)
                {
                    if (_giftBagInfo.ReceiveState == E_ReceiveState.Receive)
                    {
                        //领取积累签到礼包   
                        m_iLogic.MoudlePlay.LogicWelfare.SendReceiveWelfareAward(_giftBagInfo.SignType, _giftBagInfo.Id);
                    }
                    else
                    {
                        m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90100059, _giftBagInfo.Id), 0, true, false);
                    }
                }
            }

            private void ReceiveWelfSuccess(int id)
            {
                // Every row subscribes, so each row sees every success; only the row whose bag Id
                // matches switches to Received, but all rows redraw their button from their own
                // state.
                if (_giftBagInfo.Id == id)
                {
                    // GiftBagInfo is a reference type, since it is checked against null, so this
                    // change lands on the same object the designer's list holds.
                    _giftBagInfo.ReceiveState = E_ReceiveState.Received;
                }

                ChooseBtnState(_giftBagInfo.ReceiveState);
            }


            public void SetupItemInfo(GiftBagInfo giftBagInfo)
            {
                // The bag is kept for the click and success handlers; it must be non-null because
                // its state is read at once.
                _giftBagInfo = giftBagInfo;
                ChooseBtnState(giftBagInfo.ReceiveState);
                SetupAwardItem(giftBagInfo);
            }

            /// <summary>
            ///  更改按钮状态 
            /// </summary>
            public void ChooseBtnState(E_ReceiveState state)
            {
                // Both controls are hidden first so each state shows only its own control; a state
                // not listed below leaves both hidden.
                SetObjectActive(m_uiReceiveBtn, false);
                SetObjectActive(m_uiHaveReceiveObj, false);

                switch (state)
                {
                    case E_ReceiveState.Received:
                        SetObjectActive(m_uiHaveReceiveObj, true);
                        break;
                    case E_ReceiveState.Receive:
                        //可领取
                        SetObjectActive(m_uiReceiveBtn, true);
                        if (m_uiReceiveSprite != null)
                        {
                            // One button object serves both the claimable and the
                            // not-yet-claimable states; only the grey flag and the label text tell
                            // them apart, and a click on the grey one reaches the notice branch in
                            // OnClickReceiveBtn.
                            m_uiReceiveSprite.gray = false;
                        }

                        if (m_uiReceiveLabel != null)
                        {
                            m_uiReceiveLabel.text = CTools.GetTextByStrID(90100041);
                        }
                        break;
                    case E_ReceiveState.NotReceive:
                        //不可以领取
                        SetObjectActive(m_uiReceiveBtn, true);
                        if (m_uiReceiveSprite != null)
                        {
                            m_uiReceiveSprite.gray = true;
                        }
                        if (m_uiReceiveLabel != null)
                        {
                            m_uiReceiveLabel.text = CTools.GetTextByStrID(90100058, _giftBagInfo.Id.ToString());
                        }
                        break;
                    default:

                        break;
                }
            }

            //设置奖励
            private void SetupAwardItem(GiftBagInfo giftBagInfo)
            {
                if (m_uiAwardItem == null)
                {
                    return;
                }
                // Slots fill in order: with 3 slots and 2 awards, slots 0 and 1 get data and a
                // click handler and are shown, and slot 2 is hidden. Awards beyond the slot count
                // are not shown.
                int allCount = giftBagInfo.GiftBagAwardData.Count;

                for (int i = 0; i < m_uiAwardItem.Length; i++)
                {
                    if (i < allCount)
                    {
                        m_uiAwardItem[i].SetData(giftBagInfo.GiftBagAwardData[i].ItemData, giftBagInfo.GiftBagAwardData[i].Num, false, false);
                        m_uiAwardItem[i].AddClickEvent(m_iLogic.MoudlePlay, m_iLogic, null, false, (BomberUiLogicBase.E_UIWindow_Level)300);
                        m_uiAwardItem[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        m_uiAwardItem[i].gameObject.SetActive(false);
                    }
                }
            }

            private void SetObjectActive(GameObject go, bool active)
            {
                if (go != null)
                {
                    go.SetActive(active);
                }
            }

            private void ReleaseGiftbagItemsList()
            {
                if (m_uiAwardItem==null)
                {
                    return;
                }

                for (int i = 0; i < m_uiAwardItem.Length; i++)
                {
                    // Each award slot is released; Release unsubscribes from the claim success
                    // event added in Init.
                    m_uiAwardItem[i].Release();
                }

            }

            public override void Release()
            {
                // m_iLogic is assigned at the start of Init, so null here means no subscription
                // was made.
                if (m_iLogic != null)
                {
                    m_iLogic.MoudlePlay.LogicWelfare.EventGetTotalSignAwardSuccess -= ReceiveWelfSuccess;
                }
                ReleaseGiftbagItemsList();
                base.Release();
            }

        }
    }
}
