/*
 * Shows one chase-dragon task row. SetData fills the title and reward text from the task
 * description, shows progress, switches between the goto button and the finished marker, and
 * parses the jump target from the hyperlinks string. ClickGoto opens the UI named by that target,
 * and Release restores the progress label's color.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// UI-追龙活动，左边物品Item
    /// </summary>
    public class UiOperateActivityChaseDragonTaskLeftItemPanel : NGUIPanelBase
    {
        /// <summary>
        /// 标题lable
        /// </summary>
        [SerializeField]
        [Header("标题lable")]
        private UILabel TitleLabel;
        /// <summary>
        /// 奖励lable
        /// </summary>
        [SerializeField]
        [Header("奖励lable")]
        private UILabel RewardLabel;
        /// <summary>
        /// 当前进度lable
        /// </summary>
        [SerializeField]
        [Header("当前进度lable")]
        private UILabel ProgressLabel;
        /// <summary>
        /// 前往按钮
        /// </summary>
        [SerializeField]
        [Header("前往按钮")]
        private GameObject GotoBtn;
        /// <summary>
        /// 已完成状态
        /// </summary>
        [SerializeField]
        [Header("已完成状态")]
        private GameObject FinishedObj;

        /// <summary>
        /// Jump target parsed in SetData; 0 means no target, which also hides the goto button.
        /// </summary>
        private int uitype;
        private int nparam;
        /// <summary>
        /// Label color captured before it is tinted green, then restored in Release so the label
        /// gets its color back.
        /// </summary>
        private Color orgioncolor = Color.white;

        public override void Release()
        {
            if (ProgressLabel != null)
            {
                ProgressLabel.color = orgioncolor;
            }
            base.Release();
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="_task"></param>
        public void SetData(CLogicOperateActivity.CChaseDragonTask _task)
        {
            if (_task != null && _task.taskdata != null)
            {
                string title = string.Empty;
                string reward = string.Empty;
                if (!string.IsNullOrEmpty(_task.taskdata.described))
                {
                    string txt = _task.taskdata.described;
                    int txtid = 0;
                    // described is either a text id or literal text. It is formatted with
                    // once_point only when it is numeric and present in the text table; otherwise
                    // the raw string is used, so an unknown number shows as is.
                    if (int.TryParse(_task.taskdata.described, out txtid))
                    {
                        if (AData<TxtData>.Dict.ContainsKey(txtid))
                        {
                            txt = CTools.GetTextByStrID(txtid, _task.taskdata.once_point);
                        }
                    }
                    // The text splits at '|': "A|B" gives title A and reward B, and without a '|'
                    // the reward is empty.
                    string[] AStr = txt.Split("|".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    title = AStr[0];
                    if (AStr.Length > 1)
                    {
                        reward = AStr[1];
                    }
                }
              
                if (TitleLabel != null)
                {
                    TitleLabel.text = title;
                }
                if (RewardLabel != null)
                {
                    RewardLabel.text = reward;
                }
                if (ProgressLabel != null)
                {
                    orgioncolor = ProgressLabel.color;
                    // Shown as current over maximum, for example "3/10", and tinted green once the
                    // task is finished.
                    ProgressLabel.text = _task.curTaskPoint + "/" + _task.taskdata.max_point;
                    if (_task.IsFinished())
                    {
                        ProgressLabel.color = Color.green;
                    }
                }

                // Button and finished marker are opposite states of IsFinished.
                ToolsForUI.FastSetActive(GotoBtn,!_task.IsFinished());
                ToolsForUI.FastSetActive(FinishedObj,_task.IsFinished());
                uitype = 0;
                nparam = 0;
                if (!string.IsNullOrEmpty(_task.taskdata.hyperlinks))
                {
                    // Only the first comma entry is used: "5:2,7:1" gives uitype 5 and nparam 2.
                    string[] TWei = _task.taskdata.hyperlinks.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                    string[] AStr = TWei[0].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    uitype = int.Parse(AStr[0]);
                    nparam = 0;
                    if (AStr.Length > 1)
                    {
                        nparam = int.Parse(AStr[1]);
                    }

                    ToolsForUI.AddClickEvent(GotoBtn, ClickGoto);
                }
                // uitype stays 0 when hyperlinks is empty, so the goto button is hidden.
                if (uitype == 0)
                {
                    ToolsForUI.FastSetActive(GotoBtn, false);
                }
            }
        }

        private void ClickGoto(GameObject go)
        {
            // Zero means no target, so clicking does nothing.
            if (uitype > 0)
            {
                CGameMaster.Instance.MoudlePlay.OpenUiForType((E_UIForType)uitype, nparam);
            }
        }
    }
}
