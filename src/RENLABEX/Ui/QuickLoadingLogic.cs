/*
 * Shows and hides a single full-screen loading window. Open loads a prefab from Resources (the
 * transition prefab when asked, otherwise one picked by the game type reported by Main.Instance),
 * instantiates it, hands it to BomberUiManager on the normal 2D camera and sets the loading flag
 * in UILogicManager. Close destroys the instance and clears that flag unless the caller says it
 * handles it. The held instance makes any further Open return early until Close runs.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
	public class QuickLoadingLogic
	{
        private const string strWndNoTitlePath = "UI/UiStartBack/StartBackNotitle";
        private const string strWndPath = "UI/UiStartBack/StartBack";
        private const string strWndGuiYuPath = "UI/UiStartBack/StartBack1";
        private const string strWndTransitionPath = "UI/UiStartBack/Transition";
        private const string strIOS1001WndPath = "UI/UiStartBack/StartBackIOS1001";
        private const string strIOS1002WndPath = "UI/UiStartBack/StartBackIOS1002";
        private const string strIOS1003WndPath = "UI/UiStartBack/StartBackIOS1003";

        /// <summary>
        /// The one live window instance; a non-null value means a window is showing, and both Open
        /// and Close decide their early return on it.
        /// </summary>
        private GameObject m_aObjWnd = null;

        public void Open(bool bTransistion = false )
        {
            // A second Open while a window exists is ignored, so the prefab chosen by the first
            // call stays until Close.
            if(m_aObjWnd != null)
            {
                return;
            }

            Object loadObj = null;

            // The transition flag takes priority over the game type, so every game type gets the
            // same transition prefab.
            if(bTransistion)
            {
                loadObj = Resources.Load(strWndTransitionPath) as GameObject;
            }
            else
            {
                switch(Main.Instance.GameNameType)
                {
                    case E_GameNameType.GuiYu:
                        loadObj = Resources.Load(strWndGuiYuPath) as GameObject;
                        break;
                    case E_GameNameType.Youlong:
                        loadObj = Resources.Load(strWndPath) as GameObject;
                        break;
                    case E_GameNameType.IOSGuiYu:
                        loadObj = Resources.Load(strIOS1001WndPath) as GameObject;
                        break;
                    case E_GameNameType.IOSJiuCengYaoTa:
                        loadObj = Resources.Load(strIOS1002WndPath) as GameObject;
                        break;
                    case E_GameNameType.IOSTianXiaBaoZang:
                        loadObj = Resources.Load(strIOS1003WndPath) as GameObject;
                        break;
                    // Game types without a listed case fall back to the background without a
                    // title.
                    default:
                        loadObj = Resources.Load(strWndNoTitlePath) as GameObject;
                        break;
                }
            }
            
            // A missing path gives null from Resources.Load and a non-GameObject asset gives null
            // from the cast; either way nothing is shown and the loading flag is left as it was.
            if (loadObj == null)
            {
                return;
            }

            m_aObjWnd = Object.Instantiate( loadObj) as GameObject;

            BomberUiManager.Instance.Show(m_aObjWnd, 
                BomberUiLogicBase.TUiResourceType.EUi, BomberUiManager.E_AttactCamera.Normal2D);
            
            UILogicManager.Instance.SetLoadingStatus(true);
        }

        public void Close( bool bFromLoading = false)
        {
            if(m_aObjWnd == null)
            {
                return;
            }

            // With bFromLoading set, the loading flag stays true and the caller must clear it.
            if (!bFromLoading)
            {
                UILogicManager.Instance.SetLoadingStatus(false);
            }

            Object.Destroy(m_aObjWnd);

            m_aObjWnd = null;
        }
	}
}
