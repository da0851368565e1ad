/*
 * Shows instance record notices one at a time from a queue. Open(notice) appends the notice and
 * opens the window, which displays the head of m_arrRecordNoticeClass. Each Close drops the head
 * and reopens the window while notices remain. When the queue runs out, m_BossCallBack runs once
 * and is cleared. The window reports AutoPop as true and uses the pop-up level.
 */
using System.Collections.Generic;

using UnityEngine;

using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// A new notice starts with type None and empty content.
    /// </summary>
    public class RecordNoticeClass
    {
        public RecordNotice m_RecordNotice = RecordNotice.None;
        public string m_strContent = "";
    }

    public class UiInstanceRecordNoticeLogic : BomberUiLogicBase
    {
        private const string const_StrRecordDetailPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonNoticeWindow/commonNoticeWindow_CopyInfo_Record.prefab";
        public CMoudlePlay m_aMoudlePlay;

        public List<RecordNoticeClass> m_arrRecordNoticeClass = new List<RecordNoticeClass>();

        public UiInstanceRecordNoticeLogic(CMoudlePlay MoudlePlay)
        {
            m_aMoudlePlay = MoudlePlay;
        }

        public override void Open()
        {
            // If the window is already showing, Close drops the current head and reopens the
            // window for the next notice when any remain. The early return then avoids loading it
            // twice. Example: A showing, Open(B) gives [A,B]; Close leaves [B] and reopens, then
            // this returns.
            if (IsShowing)
            {
                Close();
                if (m_arrRecordNoticeClass.Count > 0)
                    return;
            }

            AddNeedResources(const_StrRecordDetailPanel, TUiResourceType.EUi);

            base.Open();
        }

        public void Open(RecordNoticeClass aRecordNoticeClass)
        {
            m_arrRecordNoticeClass.Add(aRecordNoticeClass);
            Open();
        }

        public void Clear()
        {
            // Emptying the list first means Close removes nothing, does not reopen and goes
            // straight to the boss callback.
            m_arrRecordNoticeClass.Clear();
            Close();
        }

        public override void Close()
        {
            base.Close();

            if (m_arrRecordNoticeClass.Count > 0)
            {
                m_arrRecordNoticeClass.RemoveAt(0);
            }

            if (m_arrRecordNoticeClass.Count > 0)
            {
                // Reopening here is how the next queued notice appears without the caller doing
                // anything.
                Open();
            }
            else
            {
                // Runs only after the last notice has closed, and is cleared so it fires at most
                // once per assignment.
                if(null != m_BossCallBack)
                {
                    m_BossCallBack();
                    m_BossCallBack = null;
                }
            }
        }
        public System.Action m_BossCallBack;
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_RecordNotice;
        }

        public override bool AutoPop()
        {
            return true;
        }

        public void OpenInstanceRecordWindow()
        {
            // Inside the battle server only a notice is shown and this window stays open.
            // Otherwise the record window is requested and this notice closes, which moves the
            // queue on.
            if (m_aMoudlePlay.bInBattleServer)
            {
                m_aMoudlePlay.ShowNotice((int)E_msgbox.BOSS_CANNOT_OPEN, 0);
            }
            else
            {
                if (m_aMoudlePlay.InstanceLogic != null)
                {
                    m_aMoudlePlay.InstanceLogic.OpenInstanceRecordWindow();
                }
                Close();
            }
        }
    }
}
