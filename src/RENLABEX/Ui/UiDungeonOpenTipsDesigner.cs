/*
 * Tip panel that offers to open the dungeon main view. GoDungeonMainLogic asks the play module to
 * open Play_DungeonMain and closes the tip only when that call returns a non-null result, so a
 * failed open leaves the tip showing; CloseBtn closes it at once.
 */
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiDungeonOpenTipsDesigner : NGUIDesignerBase
    {
        UiDungeonOpenTipsLogic m_uiLogic = null;
        public UiDungeonOpenTipsDesigner():base()
        {
        }
        public override void Init()
        {
            base.Init();
            m_uiLogic = (UiDungeonOpenTipsLogic)this.UiLogic;

        }
        public override void ShowFinished()
        {
            base.ShowFinished();
        }
        public override void Release()
        {
            base.Release();
        }

        [BomberUiMethodEditor]
        void GoDungeonMainLogic()
        {
            bool bResult=(null != m_uiLogic.m_MoudlePlay.OpenUiForType(E_UIForType.Play_DungeonMain, 0, 0, String.Empty));
            if (bResult)
            {
                m_uiLogic.Close();
            }
        }
        [BomberUiMethodEditor]
        void CloseBtn()
        {
            m_uiLogic.Close();
        }
    }
}
