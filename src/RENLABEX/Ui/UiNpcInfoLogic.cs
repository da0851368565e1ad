/*
 * Logic for the NPC info window. Open(nNpcId) looks the NPC up in the NpcData table and opens only
 * when the row is non-null, and the data stays readable through aNpcData. On Close, after the base
 * close, it starts the new delegate-task notice animation on the mini chat, asks the UI logic to
 * pop the next new-feature notice and then runs the optional aAction callback.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using message;
using UnityEngine;



namespace RENLABEX.Ui
{
    /// <summary>
    /// NPC信息
    /// </summary>
    public class UiNpcInfoLogic:BomberUiLogicBase
    {
        /// <summary>
        /// 资源包路径
        /// </summary>
        private const string const_StrNpcInfoPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NPC_NewContactWindow/ui_NPC_NewContactWindow.prefab";


        private System.Action m_aAction;

        public System.Action aAction
        {
            get { return m_aAction; }
            set { m_aAction = value; }
        }
        

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiNpcInfoLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// NPC数据
        /// </summary>
        private NpcData m_aNpcData;


        public NpcData aNpcData
        {
            get { return m_aNpcData; }
        }
        

        public override void Open()
        {
            AddNeedResources(const_StrNpcInfoPath, TUiResourceType.EUi);

            base.Open();

            
        }

        public void Open(int nNpcId)
        {
            // The indexer is used, not TryGetValue, so the id must exist in the table; the null
            // check only covers a row stored as null.
            m_aNpcData = AData<NpcData>.Dict[nNpcId];

            if (m_aNpcData != null)
            {
                Open();
            }
        }

        public override void Close()
        {
            
            base.Close();


            //当玩家屏幕上无可进行的活动时，任务（G按钮）处显示新标签，告知玩家有新的内容可体验（触发条件：NPC脚本中存在有任务模块时，且当前可受任务内容判定通过。只要显示过就不会再显示）
            m_iMoudlePlay.UIMiniChat.StartNewFunctionAnimator(E_NewNoticeType.New_DelegateTask);
            //显示新系统功能开启界面
            m_iMoudlePlay.LogicUi.PopNewMainNotice();

            // The callback runs last and stays set, so it fires on each later Close too.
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
