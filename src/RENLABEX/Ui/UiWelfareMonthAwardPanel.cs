/*
 * Shows one reward slot of the monthly cumulative sign-in: its quality frame, icon, amount,
 * required day count, and which of its state objects are visible. Init wires the click collider
 * and subscribes to the welfare logic's month-award success event, and Release undoes both and
 * removes the claimable effect. Clicking claims the reward while its state is COMPLETE and
 * otherwise opens the item details. SetupData stores the info and is run again after any
 * successful claim so the slot redraws.
 */
using UnityEngine;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    // 每月累签
    public class UiWelfareMonthAwardPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Tooltip("BoxCollider")]
        private GameObject m_aItemBoxCollider;
        [SerializeField]
        [Tooltip("品质框")]
        private RenlabexUISprite m_aQualBg;

        [SerializeField]
        [Tooltip("图标")]
        private RenlabexUISprite m_aItemIcon;
        [SerializeField]
        [Tooltip("数量")]
        private UILabel m_aItemLabel;
        [SerializeField]
        [Tooltip("几天")]
        private UILabel m_aDayLabel;
        [SerializeField]
        [Tooltip("可领取特效")]
        private GameObject m_aCanReceiveObg;
        [SerializeField]
        [Tooltip("领取完状态")]
        private GameObject m_aReceiveFinish;
        [SerializeField]
        [Tooltip("点-背景")]
        public GameObject m_aPointBg;
        [SerializeField]
        [Tooltip("点-亮了")]
        public GameObject m_aPointLightBg;

        public UiWelfareLogic m_iLogic;
        private MonthCumulativeSignInfo _cumulativeSign;

        /// <summary>
        /// Passed by reference to both LoadUiEffect and RemoveUiEffect, so they share this slot's
        /// effect state.
        /// </summary>
        private bool CanReceiveObgKey;

        public UiWelfareMonthAwardPanel()
            : base()
        {
        }

        public override void Init()
        {
            base.Init();
            // A direct cast, so a UiLogic of any other type throws InvalidCastException here.
            m_iLogic = (UiWelfareLogic)UiLogic;
            ToolsForUI.AddClickEvent(m_aItemBoxCollider, OnClickItem);


            var OnceLogic = m_iLogic.MoudlePlay.LogicWelfare;
            // Every slot subscribes, so a success for any reward id reaches every slot on the
            // page.
            OnceLogic.EventGetMonthAwardSuccess += OnGetMonthAwardSuccess;
        }

        private void OnClickItem(GameObject go)
        {
            // COMPLETE is the state that shows the claimable effect, so a click in it sends the
            // claim request; SetupData must have run first, because _cumulativeSign is read here.
            if (_cumulativeSign.ReceiveState == E_ReceiveState.COMPLETE)
            {
                m_iLogic.MoudlePlay.LogicWelfare.SendReceiveWelfareAward(_cumulativeSign.SignType, _cumulativeSign.id);
            }
            else
            {
                m_iLogic.MoudlePlay.LogicWelfare.OpenItemDetailsByData(m_iLogic, _cumulativeSign.AwardBaseData);
            }
        }

        public void SetupData(MonthCumulativeSignInfo info)
        {
            _cumulativeSign = info;


            if (info.AwardBaseData != null)
            {
                SetQualityIcon(m_aQualBg, info.AwardBaseData.quality);
            }

            if (info.AwardBaseData != null)
            {
                SetIcon(m_aItemIcon, info.AwardBaseData.icon);

            }

            if (m_aItemLabel != null)
            {
                m_aItemLabel.text = ToolsForUI.GetOverCount(info.Award.AwardNum);
            }

            if (m_aDayLabel != null)
            {
                m_aDayLabel.text = CTools.GetTextByStrID(90100050, info.Award.SignDays.ToString());
            }

            // All four state objects are hidden first, so a redraw after a state change leaves
            // none from the earlier state showing.
            CommonDesigner.SetObjectVisable(m_aCanReceiveObg, false);
            CommonDesigner.SetObjectVisable(m_aReceiveFinish, false);
            CommonDesigner.SetObjectVisable(m_aPointBg, false);
            CommonDesigner.SetObjectVisable(m_aPointLightBg, false);

            // COMPLETE shows the claimable effect and the lit dot, Finish shows the claimed mark
            // and the lit dot, and any other state shows only the unlit dot.
            if (info.ReceiveState == E_ReceiveState.COMPLETE)
            {
                if (m_aCanReceiveObg != null)
                {
                    LoadUiEffect(91101177, m_aCanReceiveObg.transform, ref CanReceiveObgKey);

                }
                CommonDesigner.SetObjectVisable(m_aCanReceiveObg, true);
                CommonDesigner.SetObjectVisable(m_aPointLightBg, true);
            }
            else if (info.ReceiveState == E_ReceiveState.Finish)
            {
                CommonDesigner.SetObjectVisable(m_aReceiveFinish, true);
                CommonDesigner.SetObjectVisable(m_aPointLightBg, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_aPointBg, true);


            }

        }

        private void OnGetMonthAwardSuccess(int id)
        {
            // Only the slot whose id matches switches itself to Finish; the others redraw with
            // unchanged data, so the claimed look appears without waiting for fresh data.
            if (_cumulativeSign.id == id)
            {
                _cumulativeSign.ReceiveState = E_ReceiveState.Finish;
            }
            SetupData(_cumulativeSign);
        }

        public override void Release()
        {
            // Uses m_iLogic, so Init must have run on this slot before Release.
            m_iLogic.MoudlePlay.LogicWelfare.EventGetMonthAwardSuccess -= OnGetMonthAwardSuccess;
            if (m_aCanReceiveObg != null)
            {
                RemoveUiEffect(91101177, m_aCanReceiveObg.transform, ref CanReceiveObgKey);
            }
            base.Release();
        }
    }
}
