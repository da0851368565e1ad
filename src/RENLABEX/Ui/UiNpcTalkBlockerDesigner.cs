/*
 * Holds a blocker object assigned in the inspector and takes its logic as UiNpcTalkBlockerLogic at
 * Init, before the base Init runs; ShowFinished and Release only hand off to the base class.
 */
using RENLABEX.Game;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 美术UI模型
    /// NPC随机对话遮挡层
    /// </summary>
    public class UiNpcTalkBlockerDesigner : NGUIDesignerBase
    {
        [Header("遮挡Obj")]
        public GameObject m_objBlocker = null;

        private UiNpcTalkBlockerLogic m_uiLogic = null;

        public override void Init()
        {
            m_uiLogic = UiLogic as UiNpcTalkBlockerLogic;
            base.Init();
        }
        
        public override void ShowFinished( )
        {
            base.ShowFinished();
        }


        public override void Release()
        {
            base.Release();
        }
    }
}
