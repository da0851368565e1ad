/*
 * Shows one received gift: the item, the sender and receiver names, the sender's message, an
 * effect, and an input for a thank-you reply. Init subscribes to the logic's refresh event.
 * ShowFinished fills the view from aReceiveGiftInfo and hooks the buttons. Each refresh either
 * fills the view with the info it carries or closes the window when that info is null. Thanking
 * passes the reply to the logic's SendGetReceiveGift, and Release unsubscribes.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
//-------------------------------------------------------------------------------------------
//此脚本由NguiMaker程序自动生成，请勿手动修改
//如果以下逻辑不满足需求，可以自行修改
//-------------------------------------------------------------------------------------------
namespace RENLABEX.Ui
{
public class UiReceiveGiftDetailsDesigner : NGUIDesignerBase
{
    //领取的礼物
    [SerializeField]
    [Tooltip("赠送的物品")]
    private UiCommonSmallItemPanel m_uiGiftItemPanel;
    //赠送人名字
    [SerializeField]
    [Tooltip("赠送人的名字")]
    private UILabel m_uiPayOutGiftPlayerName;
    //领取者名字
    [SerializeField]
    [Tooltip("收到礼物人的名字")]
    private UILabel m_uiReceiveGiftPlayerName;
    //赠送祝语
    [SerializeField]
    [Tooltip("赠送祝语")]
    private UILabel m_uiPayOutTalk;
    //特效挂点
    [SerializeField]
    [Tooltip("特效挂点")]
    private GameObject m_uiEffectRoot;
    //领取者祝语
    [SerializeField]
    [Tooltip("感谢祝语")]
    private UIInput m_uiThankTalk;
    //感谢按钮
    [SerializeField]
    [Tooltip("感谢按钮")]
    private GameObject m_btnThank;
    //关闭按钮
    [SerializeField]
    [Tooltip("关闭按钮")]
    private GameObject m_btnClose;

    UiReceiveGiftDetailsLogic m_aUiLogic;
	/// <summary>
    /// 初始化App程序入口
    /// </summary>
    public override void Init ()
    {
        m_aUiLogic = UiLogic as UiReceiveGiftDetailsLogic;
        if (m_aUiLogic != null)
        {
            m_aUiLogic.EventRefreshShowReceiveGift += RefreshShowReceiveGift;
        }
        base.Init();
    }

    /// <summary>
    /// 初始化显示内容
    /// </summary>
    public override void ShowFinished ()
    {
        if (m_aUiLogic != null)
        {
            //赋值内容
            InitUi(m_aUiLogic.aReceiveGiftInfo);
            //初始化按钮
            InitBtn();
        }
        base.ShowFinished();
    }

    /// <summary>
    /// 初始化按钮
    /// </summary>
    void InitBtn()
    {
        if (m_btnClose != null)
        {
            // Assigning onClick replaces any earlier handler, so hooking the buttons again on
            // every show does not stack duplicate clicks.
            UIEventListener.Get(m_btnClose).onClick = OnClickClose;
        }
        if (m_btnThank != null)
        {
            UIEventListener.Get(m_btnThank).onClick = OnClickThank;
        }
    }

    void OnClickClose(GameObject go)
    {
        UiLogic.Close();
    }
    void OnClickThank(GameObject go)
    {
        if (m_aUiLogic != null)
        {
            // When the input is empty its default text is sent, so an untyped reply still carries
            // the hint text shown to the player; only a missing input field sends an empty string.
            string strThankTalk = string.Empty;
            if (m_uiThankTalk != null)
            {
                if (!string.IsNullOrEmpty(m_uiThankTalk.value))
                {
                    strThankTalk = m_uiThankTalk.value;
                }
                else
                {
                    strThankTalk = m_uiThankTalk.defaultText;
                }
            }
            m_aUiLogic.SendGetReceiveGift(strThankTalk);
        }
    }

    void InitUi(ReceiveGiftInfo aReceiveGiftInfo)
    {
        if (aReceiveGiftInfo == null)
        {
            return;
        }
        //礼物
        if (m_uiGiftItemPanel != null)
        {
            if (aReceiveGiftInfo.aReceiveGiftItem != null)
            {
                // The item panel is serialized in place rather than spawned, so it is given this
                // window's logic and initialised here before its data is set.
                m_uiGiftItemPanel.UiLogic = UiLogic;
                m_uiGiftItemPanel.Init();
                m_uiGiftItemPanel.SetData(aReceiveGiftInfo.aReceiveGiftItem.aModelData
                    , aReceiveGiftInfo.aReceiveGiftItem.nCount
                    , false
                    , false);
            }
        }
        if (m_uiPayOutGiftPlayerName != null)
        {
            m_uiPayOutGiftPlayerName.text = aReceiveGiftInfo.strPayOutGiftPlayerName;
        }
        if (m_uiReceiveGiftPlayerName != null)
        {
            m_uiReceiveGiftPlayerName.text = aReceiveGiftInfo.strReceiveGiftPlayerName;
        }
        if (m_uiPayOutTalk != null)
        {
            m_uiPayOutTalk.text = aReceiveGiftInfo.strPayOutTalk;
        }
        if (m_uiThankTalk != null)
        {
            // The reply input is cleared and its default text reset for each gift so that a reply
            // typed for one gift does not carry over to the next.
            m_uiThankTalk.value = string.Empty;
            m_uiThankTalk.defaultText = CTools.GetTextByStrID(90161597);
        }
        if (m_uiEffectRoot != null)
        {
            // Turning the effect root off and on again fires OnDisable and OnEnable on it and its
            // children, which restarts effects that play on enable.
            m_uiEffectRoot.SetActive(false);
            m_uiEffectRoot.SetActive(true);
        }
    }

    void RefreshShowReceiveGift(ReceiveGiftInfo info)
    {
        // A null info from the logic is the signal to close the window.
        if (info == null)
        {
            UiLogic.Close();
            return;
        }
        InitUi(info);
    }

    /// <summary>
    /// 释放函数
    /// </summary>
    public override void Release()
    {
        if (m_aUiLogic != null)
        {
            m_aUiLogic.EventRefreshShowReceiveGift -= RefreshShowReceiveGift;
        }
        base.Release();
    }
}
}
