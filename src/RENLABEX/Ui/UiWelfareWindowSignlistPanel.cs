/*
 * Displays one day of the daily sign-in calendar. It raises the day's root by an offset picked
 * cyclically from a position list, stretches the backgrounds to match, labels the day, and chooses
 * one of four looks from SignState: signed, signable now, retroactive or locked. It also fills in
 * the reward's icon, quality, count and VIP tag. A click on the claim button hands the day data to
 * EventOnItemClick, and a click on the reward opens its details by item id. Init subscribes to the
 * welfare logic's sign-in effect event and Release removes both effects and unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;
namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    // 单个签到数据显示
    public class UiWelfareWindowSignlistPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Header("整体移动节点")]
        GameObject m_aRoot;

        /// <summary>
        /// Fetched or added in Awake; its alpha dims or restores the whole day at once.
        /// </summary>
        UIWidget m_aRootUIWidget;

        [SerializeField]
        [Header("不可领取")]
        [Tooltip("不能领取Obj父节点")]
        private GameObject m_aCanNotReceiveObj;
        [SerializeField]
        [Tooltip("不能领取背景图")]
        private UISprite m_aNormalGrayBg;
        [SerializeField]
        [Tooltip("不能领取天数")]
        private UILabel m_aNormalDayGrayLabel;
        [SerializeField]
        [Tooltip("未签到")]
        private GameObject m_aCannotReceiveLabel;
        [SerializeField]
        [Tooltip("已签标签")]
        private GameObject m_aSignFinish;


        [SerializeField]
        [Header("可以领取")]
        [Tooltip("可以领取Obj父节点")]
        private GameObject m_aCanReceiveObj;
        [SerializeField]
        [Tooltip("可以领取高亮背景图")]
        private UISprite m_aHighLightBg;
        [SerializeField]
        [Tooltip("高亮天数")]
        private UILabel m_aHighLightDayLabel;
        [SerializeField]
        [Tooltip("可领取 --可点击")]
        private GameObject m_aObjCanReceive;
        [SerializeField]
        [Tooltip("可以签到的特效")]
        private GameObject m_aSignEffect;
        [SerializeField]
        [Tooltip("点击签到特效")]
        private GameObject m_aClickSignEffect;

        [SerializeField]
        [Header("补签")]
        [Tooltip("补签父节点")]
        private GameObject m_aRetoractiveObj;

        [SerializeField]
        [Header("奖励")]
        [Tooltip("奖励BoxCollider")]
        private GameObject m_aItemBoxCollider;
        [SerializeField]
        [Tooltip("奖励品质背景图")]
        private RenlabexUISprite m_aQualityFrame;
        [SerializeField]
        [Tooltip("奖励图")]
        private RenlabexUISprite m_aIcon;
        [SerializeField]
        [Tooltip("奖励数量")]
        private UILabel m_aAwardNum;
        [SerializeField]
        [Tooltip("vip多倍标签显隐")]
        private GameObject m_aVipRoot;
        [SerializeField]
        [Tooltip("Vip显示特权")]
        private UILabel m_aVipMultiple;
        public UiWelfareLogic m_iLogic;

        private SignDayInfo m_iSignDayInfo;
        public delegate void DelegateOnItemClick(SignDayInfo id);
        /// <summary>
        /// Set by the owning window; while it is null, a click on the claim button does nothing.
        /// </summary>
        public DelegateOnItemClick EventOnItemClick = null;


        /// <summary>
        /// Captured in Awake, so each SetupItemInfo adds the offset to the original height instead
        /// of to the previous result.
        /// </summary>
        private Vector2 m_aDefaultGrayBgSize = Vector2.zero;
        private Vector2 m_aDefaultHighLightBgSize = Vector2.zero;

        /// <summary>
        /// Passed by reference to LoadUiEffect and RemoveUiEffect for the click effect, as the next
        /// flag is for the signable effect.
        /// </summary>
        bool m_bSignReplenishmentEffect = false;
        bool m_bIsSignEffect1 = false;

        public UiWelfareWindowSignlistPanel()
            : base()
        {
        }
        public SignDayInfo SignDayInfoItem
        {
            get
            {
                return m_iSignDayInfo;
            }
        }
        public void Awake()
        {
            if (m_aNormalGrayBg != null)
            {
                m_aDefaultGrayBgSize = new Vector2(m_aNormalGrayBg.width, m_aNormalGrayBg.height);
            }
            if (m_aHighLightBg != null)
            {
                m_aDefaultHighLightBgSize = new Vector2(m_aHighLightBg.width, m_aHighLightBg.height);
            }
            if (m_aRoot != null)
            {
                m_aRootUIWidget = ToolsForUI.GetComponentOrAdd<UIWidget>(m_aRoot);
            }
        }
        public override void Init()
        {
            base.Init();
            m_iLogic = UiLogic as UiWelfareLogic;
            ToolsForUI.AddClickEvent(m_aItemBoxCollider, OnClickItem);
            ToolsForUI.AddClickEvent(m_aObjCanReceive, OnClickReceive);



            CLogicWelfare SignLogic = m_iLogic.MoudlePlay.LogicWelfare;
            SignLogic.EventSignInPlayEffect += PlaySignInEffect;

            CommonDesigner.SetObjectVisable(m_aClickSignEffect, false);

        }
        void PlaySignInEffect(int id)
        {
            // The event's id is compared with DayOfMonth, so only the day with that number plays
            // the click effect.
            if (m_iSignDayInfo != null && m_iSignDayInfo.DayOfMonth == id)
            {
                CommonDesigner.SetObjectVisable(m_aClickSignEffect, true);
                LoadUiEffect(91101117, m_aClickSignEffect.transform, ref m_bSignReplenishmentEffect);
            }
        }

        private void OnClickReceive(GameObject go)
        {
            if (EventOnItemClick != null)
            {
                EventOnItemClick(m_iSignDayInfo);
            }
        }

        private void OnClickItem(GameObject go)
        {
            // Days without award details have no item id to open, so the click is ignored.
            if (m_iSignDayInfo == null || m_iSignDayInfo.AwardDetails == null)
            {
                return;
            }

            m_iLogic.MoudlePlay.LogicWelfare.OpenItemDetailsById(m_iLogic, m_iSignDayInfo.AwardDetails.AwardItemId);

        }

        /// <summary>
        /// The click effect is not reset here; it is hidden once in Init and shown only by
        /// PlaySignInEffect.
        /// </summary>
        void ResetGameObject()
        {
            CommonDesigner.SetObjectVisable(m_aCanNotReceiveObj, false);
            CommonDesigner.SetObjectVisable(m_aCanReceiveObj, false);
            CommonDesigner.SetObjectVisable(m_aCannotReceiveLabel, false);

            CommonDesigner.SetObjectVisable(m_aSignFinish, false);
            CommonDesigner.SetObjectVisable(m_aSignEffect, false);
            CommonDesigner.SetObjectVisable(m_aRetoractiveObj, false);

        }
        public void SetupItemInfo(SignDayInfo info, List<int> Pos)
        {
            // Runs even for null info, so such a call leaves every state container hidden and
            // keeps the previous day data.
            ResetGameObject();
            if (info != null && info.AwardBaseData != null)
            {
                m_iSignDayInfo = info;

                if (m_aRoot != null && m_aRootUIWidget != null && Pos != null)
                {
                    // Picks a 1-based slot that cycles with the day: with 7 positions, day 9 gives
                    // 2 and uses Pos[1], and day 14 gives 0, which becomes 7 and uses Pos[6]. An
                    // empty list throws DivideByZeroException at the modulo.
                    int nPosIndex = info.DayOfMonth % (Pos.Count);
                    if (nPosIndex == 0)
                        nPosIndex = Pos.Count;

                    m_aRoot.transform.localPosition = new Vector3(0, Pos[nPosIndex - 1], 0);
                    // The alpha is reset to full here because a reused item may still be dimmed
                    // from an earlier IsReceive state.
                    m_aRootUIWidget.alpha = 1;
                    if (m_aNormalGrayBg != null)
                    {
                        // The background grows by the same offset as the root: a default height of
                        // 120 with an offset of 20 becomes 140, and a negative offset shrinks it.
                        m_aNormalGrayBg.height = (int)(m_aDefaultGrayBgSize.y) + Pos[nPosIndex - 1];
                    }
                    if (m_aHighLightBg != null)
                    {
                        m_aHighLightBg.height = (int)(m_aDefaultHighLightBgSize.y) + Pos[nPosIndex - 1];
                    }
                }

                if (m_aNormalDayGrayLabel != null)
                {
                    m_aNormalDayGrayLabel.text = CTools.GetTextByStrID(90100189, info.DayOfMonth);
                }
                if (m_aHighLightDayLabel != null)
                {
                    m_aHighLightDayLabel.text = CTools.GetTextByStrID(90100189, info.DayOfMonth);
                }
                if (info.SignState == E_SignState.IsReceive)
                {
                    CommonDesigner.SetObjectVisable(m_aCanNotReceiveObj, true);
                    // Signed days are shown at half opacity, which the reset to full alpha above
                    // undoes on the next setup.
                    m_aRootUIWidget.alpha = 0.5f;
                    CommonDesigner.SetObjectVisable(m_aSignFinish, true);
                }
                else if (info.SignState == E_SignState.NormalSign)
                {
                    CommonDesigner.SetObjectVisable(m_aCanReceiveObj, true);
                    CommonDesigner.SetObjectVisable(m_aSignEffect, true);
                    if (m_aSignEffect != null)
                    {
                        // The signable effect is loaded only for the day that can be signed
                        // normally; ResetGameObject hides its object on every setup.
                        LoadUiEffect(91101116, m_aSignEffect.transform, ref m_bIsSignEffect1);
                    }
                }
                else if (info.SignState == E_SignState.Retroactive)
                {
                    CommonDesigner.SetObjectVisable(m_aCanNotReceiveObj, true);
                    CommonDesigner.SetObjectVisable(m_aRetoractiveObj, true);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_aCanNotReceiveObj, true);
                    CommonDesigner.SetObjectVisable(m_aCannotReceiveLabel, true);
                }




                SetupAward(info);
            }
        }
        private void SetupAward(SignDayInfo info)
        {
            if (info == null || info.AwardBaseData == null)
            {
                return;
            }
            if (m_aIcon != null)
            {
                SetIcon(m_aIcon, info.AwardBaseData.icon);
            }

            if (m_aQualityFrame != null)
            {
                SetQualityIcon(m_aQualityFrame, info.AwardBaseData.quality);
            }

            if (info.AwardDetails != null)
            {
                if (m_aAwardNum != null)
                {
                    m_aAwardNum.text = ToolsForUI.GetOverCount(info.AwardDetails.AwardItemNum);
                }

                // The VIP tag is hidden for a day with VIP level 0 and shown otherwise, so a reused
                // item always matches the current day.
                if (m_aVipRoot != null)
                {
                    m_aVipRoot.SetActive(info.AwardDetails.VipLevel != 0);
                }
                if (m_aVipMultiple != null)
                {
                    // Combines the VIP level with the multiplier wording from GetVipMultipleText,
                    // which is empty for a multiplier of 0.
                    m_aVipMultiple.text = CTools.GetTextByStrID(90100049, info.AwardDetails.VipLevel.ToString(), GetVipMultipleText(info.AwardDetails.VipMultiple));
                }
            }

        }
        /// <summary>
        /// A multiplier of 0 gives an empty string and 1 to 4 each have their own text; 5 and any
        /// other value, including negatives, share the last text.
        /// </summary>
        private string GetVipMultipleText(int vipMultiple)
        {
            if (vipMultiple == 0)
            {
                return string.Empty;
            }
            switch (vipMultiple)
            {
                case 1:
                    return CTools.GetTextByStrID(90100031);

                case 2:
                    return CTools.GetTextByStrID(90100032);

                case 3:
                    return CTools.GetTextByStrID(90100033);

                case 4:
                    return CTools.GetTextByStrID(90100034);

                case 5:
                default:
                    return CTools.GetTextByStrID(90100035);


            }
        }

        public override void Release()
        {

            if (m_aSignEffect != null)
            {
                RemoveUiEffect(91101116, m_aSignEffect.transform, ref m_bIsSignEffect1);
            }
            if (m_aClickSignEffect != null)
            {
                RemoveUiEffect(91101117, m_aClickSignEffect.transform, ref m_bSignReplenishmentEffect);
            }
            // Checked because Init may never have run, and in that case there is no subscription
            // to remove.
            if (m_iLogic != null)
            {
                CLogicWelfare SignLogic = m_iLogic.MoudlePlay.LogicWelfare;
                SignLogic.EventSignInPlayEffect -= PlaySignInEffect;
            }
            base.Release();
        }
    }
}
