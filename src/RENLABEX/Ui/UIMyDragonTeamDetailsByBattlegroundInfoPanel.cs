/*
 * Fills the battleground points-gain panel. Init casts UiLogic to the details logic. SetUp, only
 * when that cast succeeded, writes four fixed texts from string IDs into whichever labels are
 * assigned and then hooks the two buttons. The shop button opens the honour shop window with an
 * extra argument of 2, and the fight button opens the RushCave window, both through the logic's
 * MoudlePlay. SetUp must follow Init, because before Init the logic field is null and SetUp does
 * nothing.
 */
using UnityEngine;

///<summary>
/// 积分增加（鏖战）
///</summary>
namespace RENLABEX.Ui 
{
		public class UIMyDragonTeamDetailsByBattlegroundInfoPanel : UiMyDragonTeamActivityInfoPanel
		{
            [SerializeField]
            [Tooltip("积分说明面板")]
            GameObject m_objActicity;

            [SerializeField]
            [Tooltip("积分说明")]
            UILabel m_uiIntegraltitle;

            [SerializeField]
            [Tooltip("积分说明描述")]
            UILabel m_uiIntegralDepict;

            [SerializeField]
            [Tooltip("积分获得")]
            UILabel m_uiGetIntegraltitle;

            [SerializeField]
            [Tooltip("积分获得描述")]
            UILabel m_uiGetIntegralDepict;

            [SerializeField]
            [Tooltip("荣耀商场按钮")]
            UIButton m_uiGoShopBtn;

            [SerializeField]
            [Tooltip("前往战场按钮")]
            UIButton m_uiGotoFightBtn;

            /// <summary>
            /// 逻辑类对象
            /// </summary>
            UiMyDragonTeamDetailsLogic m_iUiLogic;

            public override void Init()
            {
                m_iUiLogic = UiLogic as UiMyDragonTeamDetailsLogic;
                base.Init();
            }

            public override void Release()
            {
                base.Release();
            }

            public void SetUp()
            {
                if (m_iUiLogic != null)
                {
                    // Each label is optional; a label that is not assigned is skipped and the rest
                    // are still filled.
                    if (m_uiIntegraltitle != null)
                    {
                        m_uiIntegraltitle.text = CTools.GetTextByStrID(90099313);
                    }

                    if (m_uiIntegralDepict != null)
                    {
                        m_uiIntegralDepict.text = CTools.GetTextByStrID(90099314);
                    }

                    if (m_uiGetIntegraltitle != null)
                    {
                        m_uiGetIntegraltitle.text = CTools.GetTextByStrID(90099315);
                    }

                    if (m_uiGetIntegralDepict != null)
                    {
                        m_uiGetIntegralDepict.text = CTools.GetTextByStrID(90099316);
                    }

                    InitBtn();
                }
            }

            /// <summary>
            /// Clicks are hooked only for buttons that are assigned; both handlers use m_iUiLogic,
            /// which SetUp has already checked before calling this.
            /// </summary>
            private void InitBtn()
            {
                if (m_uiGoShopBtn != null)
                {
                    ToolsForUI.AddClickEvent(m_uiGoShopBtn.gameObject, OnClickShop);
                }

                if (m_uiGotoFightBtn != null)
                {
                    ToolsForUI.AddClickEvent(m_uiGotoFightBtn.gameObject, OnClickGoFight);
                }
            }

            private void OnClickShop(GameObject aSender)
            {
                m_iUiLogic.MoudlePlay.OpenUiForType(E_UIForType.HonourShop, 2);
            }

            private void OnClickGoFight(GameObject go)
            {
                m_iUiLogic.MoudlePlay.OpenUiForType(E_UIForType.RushCave);
            }
		}
}
