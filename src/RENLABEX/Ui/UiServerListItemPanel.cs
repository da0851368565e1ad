/*
 * Shows one server row: it copies the server's id into nServerIndex and its name into the label,
 * and picks the state icon by mapping StateId through ToolsForUI. Release resets the id and the
 * label so the row can be reused.
 */
using UnityEngine;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon.Coroutine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiServerListItemPanel : NGUIPanelBase
    {
        #region 设计变量
        [BomberUiFieldEditor]
        public int nServerIndex = -1;
        
        //服务器是什么状态
        [TooltipAttribute("服务器状态")]
        public RenlabexUISprite m_uiSpriteServerState;
        [SerializeField]
		private UILabel labelServerName;
        #endregion

        #region 变量
        #endregion
        #region 方法
        public void SetInfo(CServerInfo aServerInfo)
        {
            if (aServerInfo != null)
            {
                nServerIndex = aServerInfo.ServerId;
                if (this.labelServerName != null)
                {
                    labelServerName.text = aServerInfo.strServerName;
                }

                // StateId is cast to E_LoginStateType; when no source data comes back, SetIcon is
                // not called and the icon keeps its previous sprite.
                SourceData aData = ToolsForUI.GetLoginStateType((E_LoginStateType)aServerInfo.StateId);

                if (aData != null)
                {
                    SetIcon(m_uiSpriteServerState, aData);
                }
            }
        }
        public override void Release()
        {
            nServerIndex = -1;
            if (this.labelServerName != null)
            {
                labelServerName.text = string.Empty;
            }
            base.Release();
        }
        #endregion
    }
}
