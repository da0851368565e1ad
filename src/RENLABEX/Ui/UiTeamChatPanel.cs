/*
 * Shows a timed speech bubble. Init builds a ChatItem from a prefab under m_ContentRoot, sizes and
 * places the background around its bounds, then schedules a fade that starts after
 * m_fResidenceTime seconds. StartExecute tweens alpha to 0 over m_fOutTime, and OnFinished runs at
 * its end, firing the removal callback once and releasing the chat item. Calling Init again
 * replaces the previous chat item and restarts the timer; Release goes through the same OnFinished
 * path.
 */
using UnityEngine;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
public class UiTeamChatPanel : BomberUiPanel
{
    public UISprite m_sprBg;
    public UISprite m_voiceObj;
    public GameObject m_ContentRoot;
    //偏移
    [Header("文字背景的偏移")]
    public Rect CharBgOffset = new Rect(13, 10, 25, 25);
    /// <summary>
    /// Seconds the bubble stays fully visible before fading; m_fOutTime is the length of the fade
    /// itself.
    /// </summary>
    public float m_fResidenceTime = 2f;
    public float m_fOutTime = 0.5f;

    private TweenAlpha m_tweenAlpha;

    /// <summary>
    /// 是否显示了
    /// </summary>
    /// <param name="panel"></param>
    public delegate void RemoveCommonNoticePlayerHeadDialogPanel(UiCommonNoticePlayerHeadDialogPanel panel);

    /// <summary>
    /// Invoked from OnFinished with this panel and then cleared, so each assignment fires at most
    /// once.
    /// </summary>
    public RemoveCommonNoticePlayerHeadDialogPanel OnRemoveCommonNoticePlayerHeadDialogPanel;
    #region 继承字段
    /// <summary>
    /// Pass-throughs to this object's transform.
    /// </summary>
    public Vector3 position
    {
        set
        {
            transform.position = value;
        }
        get { return transform.position; }
    }
    public Vector3 localPosition
    {
        set
        {
            transform.localPosition = value;
        }
        get { return transform.localPosition; }
    }
    #endregion
    private int m_SpriteID = 0;
    public int SpriteID
    {
        get { return m_SpriteID; }
        set { m_SpriteID = value; }
    }

    /// <summary>
    /// The current content item, kept so a later Init or OnFinished can remove or release it.
    /// </summary>
    private ChatItem aChatItem;

    /// <summary>
    /// 动态初始化信息
    /// </summary>
    /// <param name="str"></param>
    /// <param name="isVideo"></param>
    public void Init(string str, bool isVideo = false)
    {
        if (m_voiceObj != null)
        {
            // With isVideo the voice icon is shown and the text is indented by three spaces.
            if (isVideo)
            {
                str = "   " + str;

                CommonDesigner.SetObjectVisable(m_voiceObj.gameObject, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_voiceObj.gameObject, false);
            }
        }

        // A 2x2 widget is added if missing so the fade has a widget alpha to drive. Alpha is set
        // back to 1 in case an earlier fade left it transparent.
        UIWidget widget = this.gameObject.GetComponent<UIWidget>();
        if (widget == null)
        {
            widget = this.gameObject.AddComponent<UIWidget>();
            widget.width = 2;
            widget.height = 2;
        }

        widget.alpha = 1;

        if (m_sprBg != null)
        {
            // Depths come from a shared counter that grows with every bubble, so a newer bubble
            // draws above older ones and the voice icon above this background.
            m_sprBg.depth = UIRoamHeadInfoExDesigner.PlayerDialogDepth++;
        }

        if (m_voiceObj != null)
        {
            m_voiceObj.depth = UIRoamHeadInfoExDesigner.PlayerDialogDepth++;
        }
      
        if (m_tweenAlpha == null)
        {
            m_tweenAlpha = this.gameObject.GetComponent<TweenAlpha>();
        }

        // The tween is stopped and rewound to opaque so a bubble reused mid-fade starts visible
        // again.
        if (m_tweenAlpha != null)
        {
            m_tweenAlpha.enabled = false;

            m_tweenAlpha.from = 1;
            m_tweenAlpha.to = 0;
            m_tweenAlpha.ResetToBeginning();
        }
        if (UiLogic != null)
        {
            // Removing the old item first keeps one chat item per bubble across repeated Init
            // calls.
            if (aChatItem != null)
            {
                UiLogic.RemovePanel(aChatItem.gameObject);
            }
            var item = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_PlayerDialogListModel.prefab", m_ContentRoot.transform);
            // On failure it returns before sizing and before any fade is scheduled.
            if (item == null)
            {
                return;
            }
            aChatItem = item.GetComponent<ChatItem>();
            if (aChatItem == null)
            {
                UiLogic.RemovePanel(item);
                return;
            }
            aChatItem.IsSmallAudioIcon = true;
            string strAccountName = string.Empty;
            aChatItem.UiLogic = UiLogic;
            aChatItem.SetContent(UiLogic, str, strAccountName, E_ChannelType.None,true);
            aChatItem.SetContentDepth();
            aChatItem.EventOpenUrl += new ChatItem.DelegateOpenUrl(OnOpenUrl);
        }
        //根据ContentRoot的包围盒大小算出底的大小
        Bounds vBounds = NGUIMath.CalculateRelativeWidgetBounds(m_ContentRoot.transform);

        //把底的大小设为1,1
        m_sprBg.transform.localScale = Vector3.one;

        //取出x，y轴大小
        int width = (int)(vBounds.size.x + CharBgOffset.width);
        // CharBgOffset width and height pad the text bounds: with (13, 10, 25, 25) and 100x30 text
        // this gives 125x55, then each side is raised to the sprite's minimum if it is smaller.
        int height = (int)(vBounds.size.y + CharBgOffset.height);

        //设置背景的大小
        m_sprBg.width = width > m_sprBg.minWidth ? width : m_sprBg.minWidth;
        m_sprBg.height = height > m_sprBg.minHeight ? height : m_sprBg.minHeight;

        //设置背景的位置
        m_sprBg.transform.localPosition = new Vector3(0, 0);

        // For that example the content goes to x = 13, y = 55 - 10 = 45, measured down from the
        // background's top edge. The voice icon sits 5 in and flush with the top.
        m_ContentRoot.transform.localPosition = new Vector3(CharBgOffset.x, m_sprBg.height - CharBgOffset.y);

        if (m_voiceObj != null)
        {
            m_voiceObj.transform.localPosition = new Vector3(5, m_sprBg.height - m_voiceObj.height);
        }

        //计时器，停留倒计时后，开始淡化执行
        TimeCallBack.StopAllSelf(this);
        // Stopping first makes a repeated Init restart the wait instead of stacking timers.
        TimeCallBack.BeginForNormalCallBack(this, m_fResidenceTime, StartExecute, TimeCallBack.E_Style.Normal);
    }
    private void OnOpenUrl(string strUrl)
    {
        RENLABEX.Game.CGameMaster.Instance.MoudlePlay.SocialLogic.OpenUrl(strUrl);
    }
    /// <summary>
    /// Runs OnFinished so the removal callback still fires when the bubble is released before the
    /// fade ends.
    /// </summary>
    public override void Release()
    {
        if (m_tweenAlpha != null)
        {
            m_tweenAlpha.enabled = false;
        }
        OnFinished();
        OnRemoveCommonNoticePlayerHeadDialogPanel = null;
        base.Release();
    }
    /// <summary>
    /// 规定时间停留后，开始淡化面板
    /// </summary>
    void StartExecute(object iTarget )
    {
        // TweenAlpha.Begin returns the tween it started, which replaces the cached one that the
        // next Init rewinds.
        m_tweenAlpha = TweenAlpha.Begin(this.gameObject, m_fOutTime, 0);
        EventDelegate.Add(m_tweenAlpha.onFinished, OnFinished);
    }

    void OnFinished()
    {
        // Cancels a pending residence timer when finishing early through Release.
        TimeCallBack.StopAllSelf(this);

        if (OnRemoveCommonNoticePlayerHeadDialogPanel != null)
        {
            TT.Engine.TTools.SafelyInvoke(OnRemoveCommonNoticePlayerHeadDialogPanel, this);
            OnRemoveCommonNoticePlayerHeadDialogPanel = null;
        }
        if (aChatItem != null)
        {
            aChatItem.Release();
        }
    }
}
}
