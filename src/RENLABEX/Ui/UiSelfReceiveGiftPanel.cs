/*
 * Shows a short notice of a gift the player received: the giver's name and sex icon, and the
 * gift's name, icon and count. SetUpData fills the view, hooks the icon and background clicks and
 * starts a timer. A click or the timer's expiry stops the timer and raises EventOnClickClose,
 * leaving the closing itself to whoever subscribes. Release stops the timer.
 */
using System;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
//-------------------------------------------------------------------------------------------
//此脚本由NguiMaker程序自动生成
//此类为空的部分逻辑控制类，请自行使用
//-------------------------------------------------------------------------------------------
namespace RENLABEX.Ui
{
public class UiSelfReceiveGiftPanel : NGUIPanelBase
{
    [SerializeField]
    [Tooltip("赠送礼物的人的名字")]
    private UILabel m_uiGivePlayerName;
    [SerializeField]
    [Tooltip("赠送礼物的人的性别")]
    private UISprite m_uiGivePlayerSex;
    [SerializeField]
    [Tooltip("赠送礼物的详情")]
    private UILabel m_uiReceiveGiftDetails;
    [SerializeField]
    [Tooltip("赠送礼物的图标")]
    private RenlabexUISprite m_uiGiftItemIcon;
    [SerializeField]
    [Tooltip("赠送礼物的数量")]
    private UILabel m_uiGiftItemNum;
    [SerializeField]
    [Header("点击")]
    [Tooltip("物品图标的点击")]
    private GameObject m_uiBtnGiftItem;
    [SerializeField]
    [Tooltip("背景板的点击")]
    private GameObject m_uiBtnBg;
    //关闭通知
    public Action EventOnClickClose;
    /// <summary>
    /// Key object for the timers this panel starts, letting it stop only its own timers.
    /// </summary>
    object objTimer = new object();
    /// <summary>
    /// 初始化函数
    /// </summary>
    public override void Init ()
    {
        base.Init();
    }

    public void SetUpData(ReceiveGiftInfo aData)
    {
        //name
        if (m_uiGivePlayerName != null)
        {
            m_uiGivePlayerName.text = aData.strPayOutGiftPlayerName;
        }
        //性别
        SetSexIcon(m_uiGivePlayerSex, aData.m_eSex);
        if (aData.aReceiveGiftItem != null)
        {
            // When no item data is present, the id is tried as a GiftData key; if found, it is
            // overwritten in place with that gift's item_id and aModelData is read again, a change
            // that stays on the passed-in info.
            ItemBaseData aData2 = aData.aReceiveGiftItem.aModelData;
            if (aData2 == null)
            {
                GiftData aGiftData;
                if (GiftData.Dict.TryGetValue(aData.aReceiveGiftItem.nModelId,out aGiftData))
                {
                    aData.aReceiveGiftItem.nModelId = aGiftData.item_id;
                    aData2 = aData.aReceiveGiftItem.aModelData;
                }
            }
            if (aData2 != null)
            {
                if (m_uiReceiveGiftDetails != null)
                {
                    m_uiReceiveGiftDetails.text = CTools.GetTextByStrID(90161509, aData2.name);
                }
                SetIcon(m_uiGiftItemIcon, aData2.icon);
            }
            // The count is written even when no item data could be found, in which case the name
            // and icon keep what they showed before.
            if (m_uiGiftItemNum != null)
            {
                m_uiGiftItemNum.text = aData.aReceiveGiftItem.nCount.ToString();
            }
        }
        if (m_uiBtnGiftItem != null)
        {
            UIEventListener.Get(m_uiBtnGiftItem).onClick = OnClickGiftItem;
        }
        if (m_uiBtnBg != null)
        {
            UIEventListener.Get(m_uiBtnBg).onClick = OnClickBg;
        }
        //定时关闭
        TimeCallBack.StopAllSelf(objTimer);
        // Timers under objTimer were stopped just above, so a second SetUpData restarts this
        // countdown rather than leaving an earlier one that would close the notice early.
        TimeCallBack.BeginForNormalCallBack(objTimer, 3, t_obj =>
            {
                OnClickClose();
            });
    }

    void OnClickBg(GameObject go)
    {
        OnClickClose();
    }
    void OnClickGiftItem(GameObject go)
    {
        OnClickClose();
    }
    // 关闭函数
    void OnClickClose()
    {
        // The timer is stopped here too, so a click followed by the timer's expiry does not raise
        // the close event twice.
        TimeCallBack.StopAllSelf(objTimer);
        if (EventOnClickClose != null)
        {
            EventOnClickClose();
        }
    }

    /// <summary>
    /// 显示Ui完成
    /// </summary>
    public override void ShowFinished ()
    {
        base.ShowFinished();
    }

    /// <summary>
    /// 释放主程序中使用的变量
    /// </summary>
    public override void Release ()
    {
        TimeCallBack.StopAllSelf(objTimer);
        base.Release ();
    }
}
}
