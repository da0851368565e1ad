/*
 * Logic for the NPC archive window, opened with a ShowNPCParam that it keeps for the view to read
 * through ShowNpcParam. Open(param) stores the parameter before opening, and Close runs the
 * optional aAction callback after the base close. The parameter is not cleared on Close, so a
 * plain Open shows the last one given.
 */
using System;
using UnityEngine;
using LiteExtra;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class UiNpcArchiveLogic:BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NPC_newNPCWindow/ui_NPC_newNPCWindow.prefab";

        private CMoudlePlay m_aMoudlePlay;

        private ShowNPCParam m_aShowNpcParam;

        private System.Action m_aAction;

        public System.Action aAction
        {
            get { return m_aAction; }
            set { m_aAction = value; }
        }


        public ShowNPCParam ShowNpcParam
        {
            get { return m_aShowNpcParam; }
        }


        public UiNpcArchiveLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            base.Open();
        }

        public void Open(ShowNPCParam aShowNpcParam)
        {
            m_aShowNpcParam = aShowNpcParam;
            Open();
        }

        public override void Close()
        {
            base.Close();

            // The callback stays set after it runs, so it fires again on every later Close until
            // it is replaced.
            if (m_aAction != null)
            {
                m_aAction();
            }
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
    }
}
