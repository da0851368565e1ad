/*
 * Shows one amulet task row. Init formats the title from the task description and its points,
 * parses the task's go_to setting into a UI type and an optional parameter, and sets the
 * finish-state widgets. The go-to button opens that UI and then calls OnGoToClick, which the
 * owning board uses to close itself.
 */
using RENLABEX.Game;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiGodAmuletTaskItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("title Label")]
        private UILabel m_uiTitleLabel;
        [SerializeField]
        [Tooltip("前往按钮")]
        private GameObject m_uiGoToBtn;
        [SerializeField]
        [Tooltip("已完成")]
        private GameObject m_uiFinishObj;
        [SerializeField]
        [Tooltip("未完成背景")]
        private GameObject m_uiNoFinishBg;
        [SerializeField]
        [Tooltip("完成背景")]
        private GameObject m_uiFinishBg;

        UiWelfareLogic m_iLogic;
        CGodAmuletTaskInfo taskInfo;
        int uitype;
        int nparam;

        public Action OnGoToClick;

        public void Init(UiWelfareLogic _logic, CGodAmuletTaskInfo taskInfo)
        {
            m_iLogic = _logic;
            this.taskInfo = taskInfo;
            if (m_uiTitleLabel != null)
            {
                m_uiTitleLabel.text = CTools.GetTextByStrID(taskInfo.GodAmuletTaskData.desc, taskInfo.oncePoint);
            }

            if (m_uiGoToBtn != null && !String.IsNullOrEmpty(taskInfo.GodAmuletTaskData.go_to))
            {
                // Only the first comma-separated entry is used, read as "type" or "type:param".
                // For example, "12:3,7" gives uitype 12 and nparam 3, and "12" gives nparam 0.
                // int.Parse throws on non-numeric text.
                string[] last = taskInfo.GodAmuletTaskData.go_to.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                string[] strs = last[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                uitype = int.Parse(strs[0]);
                nparam = 0;
                if (strs.Length > 1)
                {
                    nparam = int.Parse(strs[1]);
                }

                // Without a go_to setting, the button gets no handler here.
                UIEventListener.Get(m_uiGoToBtn).onClick = OnGoToBtnClick;
            }
            ChangeBtnState();
            base.Init();
        }

        /// <summary>
        /// The finish mark and the go-to button are hidden first. NotFinish then shows the button
        /// with the unfinished background, and Finish shows the mark with the finished background.
        /// Any other state leaves both hidden and the backgrounds untouched.
        /// </summary>
        private void ChangeBtnState()
        {
            CommonDesigner.SetObjectVisable(m_uiFinishObj, false);
            CommonDesigner.SetObjectVisable(m_uiGoToBtn, false);

            switch (taskInfo.state)
            {
                case CGodAmuletTaskInfo.E_TaskState.NotFinish:
                    {
                        CommonDesigner.SetObjectVisable(m_uiGoToBtn, true);
                        CommonDesigner.SetObjectVisable(m_uiNoFinishBg, true);
                        CommonDesigner.SetObjectVisable(m_uiFinishBg, false);
                        break;
                    }
                case CGodAmuletTaskInfo.E_TaskState.Finish:
                    {
                        CommonDesigner.SetObjectVisable(m_uiFinishObj, true);
                        CommonDesigner.SetObjectVisable(m_uiNoFinishBg, false);
                        CommonDesigner.SetObjectVisable(m_uiFinishBg, true);
                        break;
                    }
            }
        }

        private void OnGoToBtnClick(GameObject go)
        {
            // A type of 0 or less opens nothing, but OnGoToClick still runs.
            if (uitype > 0)
            {
                CGameMaster.Instance.MoudlePlay.OpenUiForType((global::E_UIForType)uitype, nparam);
            }

            if (OnGoToClick != null)
            {
                OnGoToClick();
            }
        }
    }
}
