/*
 * A clickable function button. Init wires the button's click to OnBtnClick, and Setup stores the
 * play module, UI type and two integer parameters that the click later forwards. On click, while
 * the play module reports being in a battle server, only the MyRoomUiThree type goes through; any
 * other type shows a notice and stops there. Otherwise the click calls EventOpenFunction if a
 * handler is assigned, or falls back to the module stored by Setup. Release drops the handler.
 */
using UnityEngine;
using UnityEngine.UI;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiFuncBtnPanel : NGUIPanelBase
    {
        public UIButton m_uiButtonFunc;
        public UISprite m_uiSpriteIcon;
        public UILabel m_uiLabelFunc;

        [Tooltip("推荐相关的开关")]
        [SerializeField]
        public GameObject m_uiRecommendIcon;

        public delegate void DelegateOpenFunction(E_UIForType eType, int nPar1, int nPar2);

        /// <summary>
        /// When set, this handler replaces the default routing to m_aMoudlePlay.OpenFunction.
        /// Release clears it, so a released panel keeps no caller's handler.
        /// </summary>
        public DelegateOpenFunction EventOpenFunction = null;

        CMoudlePlay m_aMoudlePlay = null;

        E_UIForType m_eUiType;
        int m_nPar1 = 0;
        int m_nPar2 = 0;

        public override void Init()
        {
            base.Init();
            if (m_uiButtonFunc != null)
            {
                ToolsForUI.AddClickEvent(m_uiButtonFunc.gameObject, OnBtnClick);
            }
        }

        void OnBtnClick(GameObject go)
        {
            // The battle-server check reads the global CGameMaster instance, not the module passed
            // to Setup, so it applies even before Setup has run.
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer && m_eUiType != E_UIForType.MyRoomUiThree)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269, 0);
                return;
            }
            if (EventOpenFunction == null)
            {
                // Without a handler and before a successful Setup, the click does nothing.
                if (m_aMoudlePlay != null)
                {
                    m_aMoudlePlay.OpenFunction(m_eUiType, m_nPar1, m_nPar2);
                }
            }
            else
            {
                EventOpenFunction(m_eUiType, m_nPar1, m_nPar2);
            }
        }

        public override void Release()
        {
            EventOpenFunction = null;
            base.Release();
        }

        /// <summary>
        /// 设置按钮对向
        /// </summary>
        public void Setup(CMoudlePlay aMoudlePlay,E_UIForType eUiType,int nPar1,int nPar2,string strFuncName = "",string strFuncIcon = "")
        {
            // A null module returns at once, leaving the stored type, parameters, label and icon
            // from any earlier Setup unchanged.
            if (aMoudlePlay == null)
            {
                return;
            }
            m_aMoudlePlay = aMoudlePlay;
            m_eUiType = eUiType;
            m_nPar1 = nPar1;
            m_nPar2 = nPar2;
            if (m_uiLabelFunc != null)
            {
                m_uiLabelFunc.text = strFuncName;
            }
            if (m_uiSpriteIcon != null)
            {
                SetIcon(m_uiSpriteIcon, strFuncIcon);
            }
            if (m_uiRecommendIcon != null)
            {
                // Every Setup hides the recommend marker, so ShowRecommendIcon has to be called
                // after Setup for the marker to stay visible.
                m_uiRecommendIcon.SetActive(false);
            }
        }

        /// <summary>
        /// 设置推荐相关的首次进入提示
        /// </summary>
        public void ShowRecommendIcon()
        {
            if (m_uiRecommendIcon != null)
            {
                m_uiRecommendIcon.SetActive(true);
            }
        }
    }
}
