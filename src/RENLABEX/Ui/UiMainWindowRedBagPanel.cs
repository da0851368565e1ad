/*
 * Drives the red packet button on the main window. Init picks a packet key, first from
 * arrGrabRedBag and, when that has no entries, from arrGuildGrabRedBag. It then shows either the
 * packet's short name or a channel icon, restarts the tweeners and loads an effect. A click looks
 * the packet up again by that key and either opens the command dialog or grabs the packet
 * directly. Release removes the effect and clears the click handler that Init set.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using System.Linq;

namespace RENLABEX.Ui
{
    public class UiMainWindowRedBagPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("红包类型名字")]
        private UILabel m_uiRedBagTypeName;

        [SerializeField]
        [Header("红包按钮")]
        private GameObject m_uiRedBagButton;

        [SerializeField]
        [Header("红包特效")]
        private GameObject m_uiRedBagEffect;

        [SerializeField]
        [Header("渠道红包图片")]
        private UISprite m_uiChannelIcon;

        /// <summary>
        /// Passed by ref to both LoadUiEffect and RemoveUiEffect with the same effect id, so the
        /// load and the removal share this flag.
        /// </summary>
        bool RedBagEffectKey;

        //主界面Logic
        private UiMainWndLogic m_iUilogic;

        //红包Key
        private string rabRedKey = string.Empty;

        public override void Init()
        {
            base.Init();

            m_iUilogic = (UiMainWndLogic)this.UiLogic;
            if(m_uiRedBagButton != null)
            {
                UIEventListener.Get(m_uiRedBagButton).onClick = RedBagButton;
            }
           
            //特殊可抢红包
            var special = m_iUilogic.MoudlePlay.LogicRedBag.arrGrabRedBag;
            if (special.Count > 0)
            {
                // Last() from System.Linq takes the key that comes last in the collection's
                // enumeration order, so only one packet is targeted even when several are
                // available.
                rabRedKey = special.Keys.Last();
            }
            else
            {
                //工会可抢红包
                special = m_iUilogic.MoudlePlay.LogicRedBag.arrGuildGrabRedBag;
                rabRedKey = special.Keys.Last();
            }

            // A null result leaves the type name label unchanged.
            CRedBag aCRedBag = m_iUilogic.MoudlePlay.LogicRedBag.GetARedBag(rabRedKey);
            if (m_uiRedBagTypeName != null && aCRedBag != null)
            {
                m_uiRedBagTypeName.text = aCRedBag.RedBagOutInfo.RedBagNameSmall;
            }

            // When channel privilege data exists for red packets, its param1 is used as the icon
            // and the text name is hidden; otherwise the name is shown and the icon is hidden.
            var channelPermit = m_iUilogic.MoudlePlay.GetChannelPrivilegesData(ChannelPrivilegesType.RedPacket);
            if(channelPermit != null)
            {
                if (m_uiRedBagTypeName != null)
                {
                    m_uiRedBagTypeName.gameObject.SetActive(false);
                }
                if (m_uiChannelIcon != null)
                {
                    m_uiChannelIcon.gameObject.SetActive(true);
                    SetIcon(m_uiChannelIcon, channelPermit.param1);
                }
            }
            else
            {
                if (m_uiRedBagTypeName != null)
                {
                    m_uiRedBagTypeName.gameObject.SetActive(true);
                }
                if (m_uiChannelIcon != null)
                {
                    m_uiChannelIcon.gameObject.SetActive(false);
                }
            }


            // Each non-null tweener is rewound before playing, so it starts from the beginning
            // every time Init runs.
            for (int i = 0; i < m_arrTweener.Length; ++i)
            {
                if (m_arrTweener[i] != null)
                {
                    m_arrTweener[i].ResetToBeginning();
                    m_arrTweener[i].PlayForward();
                }
            }

            if (m_uiRedBagEffect != null)
            {
                LoadUiEffect(91101162, m_uiRedBagEffect.transform,ref RedBagEffectKey);
            }
        }

        void RedBagButton(GameObject go)
        {
            if (m_iUilogic != null)
            {
                CRedBag aCRedBag = m_iUilogic.MoudlePlay.LogicRedBag.GetARedBag(rabRedKey);
                if (aCRedBag != null)
                {
                    if (aCRedBag.RedBagOutInfo.IsCommandRedbag)
                    {
                        // If the command dialog is already showing, the click does nothing, so a
                        // second Open is not issued.
                        if (m_iUilogic.MoudlePlay.LogicRedBag.CommandRedbagLogic.IsShowing)
                        {

                        }
                        else
                        {
                            m_iUilogic.MoudlePlay.LogicRedBag.CommandRedbagLogic.Open(this.rabRedKey);
                        }
                    }
                    else
                    {
                        m_iUilogic.MoudlePlay.LogicRedBag.GrabRedPacket(this.rabRedKey);
                    }
                }
                else
                {
                    LiteCommon.BLog.E(this, "ERROR,获取不到红包信息!!");
                }
            }
        }
        public override void Release()
        {
            base.Release();
            if(m_uiRedBagEffect != null)
            {
                RemoveUiEffect(91101162, m_uiRedBagEffect.transform,ref RedBagEffectKey);
            }
            if(m_uiRedBagButton != null)
            {
                UIEventListener.Get(m_uiRedBagButton).onClick = null;
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }
    }
}
