/*
 * Holds the inspector references for the activity explanation panel: a switch object, title and
 * description labels for the points texts, and the shop and battlefield buttons. It declares no
 * methods, so all of its behaviour comes from UiMyDragonTeamActivityInfoPanel.
 */
using UnityEngine;

///<summary>
/// 活动说明panel
///</summary>
namespace RENLABEX.Ui 
{
		public class UIMyDragonTeamDetailsActivityInfoPanel : UiMyDragonTeamActivityInfoPanel
		{
            [SerializeField]
            [Tooltip("积分说明面板开关")]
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
		}
}
