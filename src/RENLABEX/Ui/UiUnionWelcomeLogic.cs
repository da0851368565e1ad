/*
 * Shows the union welcome pop-up. Opening clears the welcome red point, and closing asks the union
 * module to refresh activity effects. SendUnionPublicity posts a message to the world channel as a
 * union publicity message, or to the family channel as plain chat.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionWelcomeLogic :BomberUiLogicBase
    {
        public const string strPathUi = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_Union_WelcomeWindow.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        public UiUnionWelcomeLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override void Open()
        {
            AddNeedResources(strPathUi, TUiResourceType.EUi);
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionWelcome, false);
            base.Open();
        }

        public override void Close()
        {

            // The effect refresh runs only when the play module, its union logic and a listener
            // all exist.
            if (m_iMoudlePlay != null && m_iMoudlePlay.LogicUnion != null)
            {
                if(m_iMoudlePlay.LogicUnion.EventRefreshActivityEffectState!=null)
                    m_iMoudlePlay.LogicUnion.EventRefreshActivityEffectState(true);//刷新特效
            }
            base.Close();
        }

        public void SendUnionPublicity(E_ChannelType eType, string content)
        {
            if (eType == E_ChannelType.World)
            {
                m_iMoudlePlay.LogicUnion.SendUnionPublicityMsg(m_iMoudlePlay.SocialLogic.GetUnionPublicityInfo(content));
                return;
            }
            // Any channel other than World and Family sends nothing.
            if (eType == E_ChannelType.Family)
            {
                m_iMoudlePlay.SocialLogic.SendMessage(eType, content);
            }
        }

    }
}
