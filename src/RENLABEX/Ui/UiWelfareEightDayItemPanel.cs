/*
 * Drives one day cell of the eight-day sign-in board, switching between claimed, claimable,
 * tomorrow and locked looks. SetupObj resets every state object, stores the day's and the previous
 * day's info, and enables the objects for one state, scaling the claimable and tomorrow cells up.
 * The claim button sends a request only for a CanReceive day whose previous day is already Finish,
 * and the reward icon opens the reward's detail view. Init must run first to set m_iLogic and the
 * click handlers; Release removes the claimable effect that SetupObj loaded.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiWelfareEightDayItemPanel : NGUIPanelBase
    {
        /// <summary>
        /// Scaled to 1.1 to enlarge the claimable and tomorrow cells, and back to 1 otherwise.
        /// </summary>
        [SerializeField, Header("Root"), Tooltip("调整大小用 Root")]
        GameObject m_aRootObj;

        [SerializeField, Tooltip("亮着的天数")] GameObject m_alightDays;
        [SerializeField, Tooltip("暗的天数")] GameObject m_aGrayDays;

        [SerializeField, Tooltip("描述")] RenlabexUISprite m_aDescSprite;

        [SerializeField, Tooltip("不能领取Obj父节点"), Header("不可领取")] GameObject m_aCanNotReceiveObj;
        [SerializeField, Tooltip("不能领取背景")] GameObject m_aCannotReceiveBG;
        [SerializeField, Tooltip("已领取")] GameObject m_aObjReceiveFinish;
        [SerializeField, Tooltip("明日领取")] GameObject m_aObjTomorrowReceive;

        [SerializeField, Tooltip("可以领取Obj父节点"), Header("可以领取")] GameObject m_aCanReceiveObj;
        [SerializeField, Tooltip("可领取 --可点击")] GameObject m_aObjCanReceive;
        [SerializeField, Tooltip("点击签到特效")] GameObject m_aClickSignEffect;

        [SerializeField, Tooltip("奖励品质背景图"), Header("奖励")] RenlabexUISprite m_AwardQualityBg;
        [SerializeField, Tooltip("奖励图--可点击")] RenlabexUISprite m_aItemIcon;
        [SerializeField, Tooltip("奖励数量")] UILabel m_aAwardNum;

        [SerializeField, Tooltip("可以领取特效1")] GameObject m_objCanReceiveEffect1;
        /// <summary>
        /// 签到奖励
        /// </summary>
        public EightDayWelfInfo m_aEightDayWelfInfo;
        /// <summary>
        /// 前一天的实例
        /// </summary>
        public EightDayWelfInfo m_aEightDayWelfInfoQian;

        UiWelfareLogic m_iLogic;


        /// <summary>
        /// Passed by ref to LoadUiEffect and RemoveUiEffect to keep track of whether the effect is
        /// loaded.
        /// </summary>
        bool m_bIsCanreceiveEffectKey1;

        public override void Init()
        {
            base.Init();

            m_iLogic = UiLogic as UiWelfareLogic;
            // If UiLogic is not a UiWelfareLogic, no click handlers are added and the click effect
            // is not hidden.
            if (m_iLogic == null)
            {
                return;
            }

            if (m_aObjCanReceive != null)
            {
                ToolsForUI.AddClickEvent(m_aObjCanReceive, OnClickReceiveBtn);
            }

            if (m_aItemIcon != null)
            {
                ToolsForUI.AddClickEvent(m_aItemIcon.gameObject, OnClickSeeAwardDetail);
            }

            CommonDesigner.SetObjectVisable(m_aClickSignEffect, false);//点击的效果默认未点击状态
        }

        /// <summary>
        /// 重置 状态
        /// </summary>
        void ResetState()
        {
            // m_aCannotReceiveBG is not reset here; each branch of SetupObj sets it or leaves it
            // as the earlier call left it.
            CommonDesigner.SetObjectVisable(m_aCanNotReceiveObj, false);
            CommonDesigner.SetObjectVisable(m_aObjReceiveFinish, false);
            CommonDesigner.SetObjectVisable(m_aCanReceiveObj, false);
            CommonDesigner.SetObjectVisable(m_aObjTomorrowReceive, false);
            CommonDesigner.SetObjectVisable(m_alightDays, false);
            CommonDesigner.SetObjectVisable(m_aGrayDays, false);
            MakeItemLarger(false);
        }

        void OnClickReceiveBtn(GameObject go)
        {
            // Claims must go in order: a day can be claimed only after the previous day is Finish,
            // and day 0, with no previous info, is not blocked.
            if (m_aEightDayWelfInfoQian != null && m_aEightDayWelfInfoQian.m_EReceiveState != E_ReceiveState.Finish)
            {
                return;
            }

            if (m_aEightDayWelfInfo.m_EReceiveState == E_ReceiveState.CanReceive)
            {
                m_iLogic.MoudlePlay.LogicWelfare.SendReceiveWelfareAward(E_SignEnum.eight, m_aEightDayWelfInfo.m_nId);
            }
        }

        /// <summary>
        ///  设置 obj信息
        /// </summary>
        /// <param name="infos"></param>
        /// <param name="canReceiveId">可以领取的id </param>
        public void SetupObj(EightDayWelfInfo infosQian, EightDayWelfInfo infos, int canReceiveId = -1, int showTomorrowStateId = -1)
        {
            ResetState();

            m_aEightDayWelfInfo = infos;
            m_aEightDayWelfInfoQian = infosQian;

            // infos must be non-null, since its state and award data are read without a check.
            if (infos.m_EReceiveState == E_ReceiveState.Finish)
            {
                CommonDesigner.SetObjectVisable(m_aCanNotReceiveObj, true);
                CommonDesigner.SetObjectVisable(m_aCannotReceiveBG, true);
                CommonDesigner.SetObjectVisable(m_aObjReceiveFinish, true);
                CommonDesigner.SetObjectVisable(m_aGrayDays, true);
                if (m_aDescSprite != null)
                {
                    m_aDescSprite.gray = true;
                }
            }
            else if (infos.m_EReceiveState == E_ReceiveState.CanReceive && infos.m_nId == canReceiveId)
            {
                CommonDesigner.SetObjectVisable(m_aCanReceiveObj, true);//可以领取
                
                if (m_objCanReceiveEffect1 != null)
                {
                    // Loads the looping effect; Release removes it with the same effect ID and
                    // key.
                    LoadUiEffect(91101115, m_objCanReceiveEffect1.transform, ref m_bIsCanreceiveEffectKey1);
                }

                CommonDesigner.SetObjectVisable(m_alightDays, true); //亮天数图显示
                MakeItemLarger(true);
                if (m_aDescSprite != null)
                {
                    m_aDescSprite.gray = false;
                }
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_aCanNotReceiveObj, true);//不能领取
                CommonDesigner.SetObjectVisable(m_aCannotReceiveBG, false);

                // Only the board's chosen tomorrow day is highlighted; other locked days show the
                // gray day art.
                if (showTomorrowStateId == infos.m_nId)
                {
                    CommonDesigner.SetObjectVisable(m_aObjTomorrowReceive, true);
                    MakeItemLarger(true);
                    CommonDesigner.SetObjectVisable(m_alightDays, true); //亮天数图显示
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_aGrayDays, true);
                }

                if (m_aDescSprite != null)
                {
                    m_aDescSprite.gray = false;
                }
            }

            // 设置 icon
            SetIcon(m_aItemIcon, infos.AwardBaseData.icon);
            SetQualityIcon(m_AwardQualityBg, infos.AwardBaseData.quality);
            if (m_aAwardNum != null)
            {
                m_aAwardNum.text = infos.EightDayData.Num.ToString();
            }
        }

        void MakeItemLarger(bool isBig = false)
        {
            if (m_aRootObj == null)
            {
                return;
            }
            if (isBig == false)
            {
                m_aRootObj.transform.localScale = Vector3.one;
            }
            else
            {
                m_aRootObj.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            }
        }

        void OnClickSeeAwardDetail(GameObject go)
        {
            // Checks every link of the chain, since the icon can be clicked before Init has set
            // m_iLogic.
            if (m_aEightDayWelfInfo == null || m_iLogic == null
                || m_iLogic.MoudlePlay == null || m_iLogic.MoudlePlay.LogicWelfare == null)
            {
                return;
            }

            m_iLogic.MoudlePlay.LogicWelfare.OpenItemDetailsByData(m_iLogic, m_aEightDayWelfInfo.AwardBaseData);
        }

        /// <summary>
        /// 显示点击签到特效
        /// </summary>
        public void RefreshObjInfo()
        {
            // Only turned on here; it stays visible until Init hides it again.
            CommonDesigner.SetObjectVisable(m_aClickSignEffect, true);
        }


        public override void Release()
        {
            if (m_objCanReceiveEffect1 != null)
            {
                RemoveUiEffect(91101115, m_objCanReceiveEffect1.transform, ref m_bIsCanreceiveEffectKey1);
            }
            base.Release();

            m_aEightDayWelfInfo = null;
        }
    }
}
