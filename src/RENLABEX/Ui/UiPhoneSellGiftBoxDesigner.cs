/*
 * Drives the phone sale window. When shown, it binds the close button, starts a clock label that
 * refreshes every minute, and starts a call timer that counts seconds while showing the NPC's
 * name. On the first open of a sale it plays the NPC talk panel and subscribes to that panel's
 * event, so the end of the talk swaps to the buy panel. On later opens it goes straight to the buy
 * panel, and both sub-panels get the same UiLogic and the sale's static data. Release undoes the
 * subscriptions, releases both panels and stops both timers.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;
using System;

namespace RENLABEX.Ui
{
	public class UiPhoneSellGiftBoxDesigner : NGUIDesignerBase
	{
		[SerializeField]private UILabel m_uiLabelCallintWithNpc;
		[SerializeField]private UILabel m_uiLabelCallling;
        UiPhoneSellGiftBoxLogic m_PhoneSellLogic;

        //时间
        TimeCallBack.Timer m_uiCurTimer = new TimeCallBack.Timer();
        [SerializeField]
        UILabel m_uiLabelCurTime;

        //按键
        [SerializeField]
        UIButton m_uiCloseBtn;

        //时间计时
        TimeCallBack.Timer m_uiCallTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Seconds shown on the call timer; set to 0 each time the calling view starts and again on
        /// Release.
        /// </summary>
        int nCount = 0;
        [SerializeField]
        [Tooltip("通话时间")]
        UILabel m_uiLabelCallingTime;
        [SerializeField]
        [Tooltip("npc名称")]
        UILabel m_uiLabelNpcName;

        //聊天界面
        [SerializeField]
        [Tooltip("对话界面")]
        public UiPhoneSellTalkPanel m_uiTalkWithNpcPanel;
        [SerializeField]
        [Tooltip("快递界面")]
        public UiPhoneSellBuyPanel BuyPanel;

        public override void ShowFinished()
        {
            base.ShowFinished();
            //对话
            if (null != UiLogic)
            {
                // The steps below read SellInfo through this field without a check, so UiLogic has
                // to be set and be a UiPhoneSellGiftBoxLogic before ShowFinished runs.
                m_PhoneSellLogic = (UiPhoneSellGiftBoxLogic)UiLogic;
            }
            //按键
            if (m_uiCloseBtn != null)
            {
                UIEventListener.Get(m_uiCloseBtn.gameObject).onClick = OnClickCloseBtn;
            }
            //时间
            if (null != m_uiLabelCurTime)
            {
                m_uiLabelCurTime.text = DateTime.Now.ToString("HH:mm");
                // Stopping first means a second show does not stack another repeating 60-second
                // callback on the same timer.
                TimeCallBack.StopAllSelf(m_uiCurTimer);
                TimeCallBack.BeginForNormalCallBack(m_uiCurTimer, 60f, UpdateTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
            //显示与NPC聊天的界面
            if (m_uiTalkWithNpcPanel != null && BuyPanel != null)
            {
                // bFirstOpen lives on the shared SellInfo. Clearing it here makes every later show
                // of this sale skip the talk and open the buy panel directly.
                if (null != m_PhoneSellLogic.SellInfo && m_PhoneSellLogic.SellInfo.bFirstOpen)
                {
                    m_PhoneSellLogic.SellInfo.bFirstOpen = false;
                    StartTalkWithNpc();
                }
                else
                {
                    //展示快递界面
                    OnShwoBuyPanel();
                }
            }
            //展示通话中的界面
            ShowCallingWithNpc();
        }

        /// <summary>
        /// Swaps the visible panel to the buy panel. It is also the handler the talk panel raises
        /// when its dialogue ends.
        /// </summary>
        void OnShwoBuyPanel()
        {
            if (null != m_uiTalkWithNpcPanel)
            {
                ToolsForUI.FastSetActive(m_uiTalkWithNpcPanel.gameObject, false);
            }
            if (null != BuyPanel)
            {
                ToolsForUI.FastSetActive(BuyPanel.gameObject, true);
                BuyPanel.UiLogic = UiLogic;
                BuyPanel.Setup(m_PhoneSellLogic.SellInfo.PhoneSellStaticData);
            }
        }
        void StartTalkWithNpc()
        {
            if (BuyPanel != null)
            {
                ToolsForUI.FastSetActive(BuyPanel.gameObject, false);
            }
            if (null != m_uiTalkWithNpcPanel)
            {
                ToolsForUI.FastSetActive(m_uiTalkWithNpcPanel.gameObject, true);
                m_uiTalkWithNpcPanel.UiLogic = UiLogic;
                //订阅通知展示购买界面
                m_uiTalkWithNpcPanel.InitLogic(m_PhoneSellLogic);
                // This subscription has to come before Setup, because Setup raises
                // EventShowBuyPanel at once when the sale has no talk lines.
                m_uiTalkWithNpcPanel.EventShowBuyPanel += OnShwoBuyPanel;
                if (null != m_uiTalkWithNpcPanel)
                {
                    m_uiTalkWithNpcPanel.Setup(m_PhoneSellLogic.SellInfo.PhoneSellStaticData);
                }
              
            }
        }


        void ShowCallingWithNpc()
        {
            if (null != m_uiLabelCallling)
            {
                m_uiLabelCallling.text = CTools.GetTextByStrID(90091209);
            }
            nCount = 0;
            if (m_uiLabelCallingTime != null)
            {
                // The direct call first sets nCount to 1, so the label shows one second at once.
                // Each 1-second repeat then adds one: after three ticks nCount is 4 and 4000 ms is
                // formatted.
                ShowPhoneCallTime(null);
                TimeCallBack.BeginForNormalCallBack(m_uiCallTimer, 1f, ShowPhoneCallTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
            if (null != m_uiLabelNpcName)
            {
                NpcData itemTemplateData;
                // If the NPC id has no entry, the name label keeps whatever text it had before.
                if (AData<NpcData>.Dict.TryGetValue(m_PhoneSellLogic.SellInfo.PhoneSellStaticData.nNpcId, out itemTemplateData))
                {
                    m_uiLabelNpcName.text = itemTemplateData.name;
                }
            }
        }
        void ShowPhoneCallTime(object iTarget)
        {
            nCount++;
            if (null != m_uiLabelCallingTime)
            {
                m_uiLabelCallingTime.text = CTools.Get00_00TimeFormat(nCount * 1000);
            }
        }


        void OnClickCloseBtn(GameObject go)
        {
            if (null != m_PhoneSellLogic)
            {
                m_PhoneSellLogic.Close();
            }
        }
        void UpdateTime(object iTarget)
        {
            if (null != m_uiLabelCurTime)
            {
                m_uiLabelCurTime.text = DateTime.Now.ToString("HH:mm");
            }
        }
        /// <summary>
        /// Unsubscribes before releasing the panels, then stops both repeating timers so their
        /// callbacks no longer write to the labels.
        /// </summary>
        public override void Release()
        {
            if (null != m_uiTalkWithNpcPanel)
            {
                m_uiTalkWithNpcPanel.EventShowBuyPanel -= OnShwoBuyPanel;
            }
            if (m_uiCloseBtn != null)
            {
                 UIEventListener.Get(m_uiCloseBtn.gameObject).onClick = null;
            }
            if (null != m_uiTalkWithNpcPanel)
            {
                m_uiTalkWithNpcPanel.Release();
                
            }
            if (BuyPanel != null)
            {
                BuyPanel.Release();
            }
            TimeCallBack.StopAllSelf(m_uiCallTimer);
            TimeCallBack.StopAllSelf(m_uiCurTimer);
            nCount = 0;
            base.Release();
        }
		
	}
}
