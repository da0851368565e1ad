/*
 * Shows a timed chat bubble. Init builds a ChatItem from a prefab under m_ContentRoot, sizes the
 * background sprite around it and starts a residence timer keyed to this panel. When that timer
 * fires, StartExecute fades the panel's alpha to zero, and the tween's finish calls OnFinished.
 * OnFinished invokes the removal callback once and releases the chat item. Calling Init again
 * restarts the bubble with new text and replaces the previous ChatItem and its timer. Release goes
 * through the same OnFinished path, so the owner is notified even if the fade never finished.
 */
using UnityEngine;
using TT.Engine;

namespace RENLABEX.Ui
{
    public class UiCommonNoticePlayerHeadDialogPanel : NGUIPanelBase
    {
        public UISprite m_sprBg;
        public UISprite m_voiceObj;
        public GameObject m_ContentRoot;

        private TweenAlpha m_tweenAlpha;

        /// <summary>
        /// Padding around the text: x and y place the content root inside the background, and width
        /// and height are added to the measured text size.
        /// </summary>
        [Header("文字背景的偏移")]
        public Rect CharBgOffset = new Rect(13, 10, 25, 25);


        public RemoveCommonNoticePlayerHeadDialogPanel OnRemoveCommonNoticePlayerHeadDialogPanel;
        private int m_SpriteID;
        public Vector3 position { get { return this.transform.position; } set { this.transform.position = value; } }
        public Vector3 localPosition { get { return this.transform.localPosition; } set { this.transform.localPosition = value; } }
        public int SpriteID { get { return m_SpriteID; } set { m_SpriteID = value; } }
        public float m_fResidenceTime = 2f;
        public float m_fOutTime = 0.5f;
        private ChatItem aChatItem;
        public void Init(string str, bool isVideo = false)
        {
            if (m_voiceObj != null)
            {
                if (isVideo)
                {
                    // The leading spaces push the text right, and the voice sprite is later placed
                    // at the left edge (x = 5).
                    str = "   " + str;
                    CommonDesigner.SetObjectVisable(m_voiceObj.gameObject, true);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_voiceObj.gameObject, false);
                }
            }

            UIWidget widget = this.gameObject.GetComponent<UIWidget>();
            if (widget == null)
            {
                // When the GameObject has no UIWidget, a 2x2 one is added so the alpha reset below
                // has a target.
                widget = this.gameObject.AddComponent<UIWidget>();
                widget.width = 2;
                widget.height = 2;
            }

            widget.alpha = 1;

            if (m_sprBg != null)
            {
                // The shared depth counter is post-incremented, so the background gets the current
                // value and the voice sprite the next one; each later dialog draws above earlier
                // ones.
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
            if (m_tweenAlpha != null)
            {
                // Rewinds a tween left over from an earlier fade and keeps it disabled, so a
                // reused panel starts at full alpha instead of continuing to fade.
                m_tweenAlpha.enabled = false;
                m_tweenAlpha.from = 1;
                m_tweenAlpha.to = 0;
                m_tweenAlpha.ResetToBeginning();
            }

            if (aChatItem != null)
            {
                // Only one ChatItem is kept under the content root; the previous one is removed
                // before a new one is loaded.
                UiLogic.RemovePanel(aChatItem.gameObject);
            }

            GameObject itemObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_PlayerDialogListModel.prefab", m_ContentRoot.transform);
            // On a failed load, or a prefab without ChatItem, Init returns before the layout and
            // the residence timer, so no fade is scheduled.
            if (itemObj == null)
            {
                return;
            }
            aChatItem = itemObj.GetComponent<ChatItem>();
            if (aChatItem == null)
            {
                UiLogic.RemovePanel(itemObj);
                return;
            }
            if (UiLogic != null)
            {
                aChatItem.IsSmallAudioIcon = true;
                string strSt = string.Empty;

                aChatItem.UiLogic = UiLogic;
                aChatItem.SetContent(UiLogic, str, strSt, E_ChannelType.World,true);
                aChatItem.SetContentDepth();
                aChatItem.EventOpenUrl += OnOpenUrl;
            }

            // Layout example: text bounds of 100x30 give a 125x55 background (unless minWidth or
            // minHeight is larger) and put the content root at (13, 45), measured down from the
            // background's top as height - 10.
            Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(m_ContentRoot.transform);
            m_sprBg.transform.localScale = Vector3.one;
            int nWight = (int)(bound.size.x + CharBgOffset.width);
            int nHeight = (int)(bound.size.y + CharBgOffset.height);
            m_sprBg.width = nWight > m_sprBg.minWidth ? nWight : m_sprBg.minWidth;
            m_sprBg.height = nHeight > m_sprBg.minHeight ? nHeight : m_sprBg.minHeight;
            m_sprBg.transform.localPosition = new Vector3(0, 0);
            m_ContentRoot.transform.localPosition = new Vector3(CharBgOffset.x,  m_sprBg.height - CharBgOffset.y);
            if (m_voiceObj != null)
            {
                m_voiceObj.transform.localPosition = new Vector3(5, m_sprBg.height - m_voiceObj.height);
            }
            // Stopping timers keyed to this panel cancels any pending fade from an earlier Init,
            // so the residence period (m_fResidenceTime, 2 seconds by default) starts again.
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.BeginForNormalCallBack(this, m_fResidenceTime, StartExecute, TimeCallBack.E_Style.E_Style_Once);
        }

        private void OnOpenUrl(string strUrl)
        {
            // Links clicked in the chat item are forwarded to the social logic's OpenUrl.
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.SocialLogic.OpenUrl(strUrl);
        }


        public void SetActive(bool active)
        {
            base.SetActive(active);
            if (m_sprBg != null)
            {
                // Also toggles the background sprite directly, alongside the base panel.
                ToolsForUI.FastSetActive(m_sprBg, active);
            }
        }


        public override void Release()
        {
            if (m_tweenAlpha != null)
            {
                m_tweenAlpha.enabled = false;
            }
            // Notifies the owner even if the fade was cut short.
            OnFinished();
            OnRemoveCommonNoticePlayerHeadDialogPanel = null;
            base.Release();
        }

        private void StartExecute(object iTarget)
        {
            // Fades from the current alpha to 0 over m_fOutTime; the finish event below ends the
            // bubble.
            m_tweenAlpha = TweenAlpha.Begin(this.gameObject, m_fOutTime, 0f);
            EventDelegate.Add(m_tweenAlpha.onFinished, OnFinished);
        }

        private void OnFinished()
        {
            TimeCallBack.StopAllSelf(this);
            if (OnRemoveCommonNoticePlayerHeadDialogPanel != null)
            {
                TTools.SafelyInvoke(OnRemoveCommonNoticePlayerHeadDialogPanel, this);
                // Nulled after invoking, so the callback runs at most once even though both the
                // tween finish and Release reach this method.
                OnRemoveCommonNoticePlayerHeadDialogPanel = null;
            }

            if (aChatItem != null)
            {
                aChatItem.Release();
            }
        }

        /// <summary>
        /// Signature of the removal callback; the panel passes itself.
        /// </summary>
        public delegate void RemoveCommonNoticePlayerHeadDialogPanel(UiCommonNoticePlayerHeadDialogPanel panel);
    }
}
