/*
 * Shows one tomb order task row and keeps it up to date. Init stores the task and type, subscribes
 * RefreshTaskData to the refresh event for either normal or 超级 tomb orders, draws the row once and
 * wires up the go-to button. RefreshTaskData finds the entry with the same iId in the matching
 * welfare state list. It then redraws the title, experience, repeat label, button, finished marker
 * and finish-count label. Clicking the go-to button opens the UI named by the first Go_to entry
 * and then invokes OnClickGoTo.
 */
using RENLABEX.Game;
using RENLABEX.Ui;

using UnityEngine;

public class UiTombOrderTaskPanel : NGUIPanelBase
{
    [SerializeField]
    [Tooltip("title")]
    private UILabel titleLabel;

    [SerializeField]
    [Tooltip("可重复 Label")]
    private UILabel canRepeatLabel;

    [SerializeField]
    [Tooltip("经验值")]
    private UILabel countLabel;

    [SerializeField]
    [Tooltip("前往按钮")]
    private GameObject gotoBtn;

    [SerializeField]
    [Tooltip("完成次数")]
    private UILabel finishTimeLabel;

    [SerializeField]
    [Tooltip("已完成")]
    private GameObject finishObj;

    public System.Action OnClickGoTo;

    private UiWelfareLogic m_iLogic;
    private TombOrderInfo.TombOrderTask taskInfo;
    public TombOrderType type = (TombOrderType)(-1);

    /// <summary>
    /// _type defaults to TombOrder; any other value subscribes to no event, and RefreshTaskData
    /// keeps the info that was passed in.
    /// </summary>
    public void Init(TombOrderInfo.TombOrderTask info, TombOrderType _type = TombOrderType.TombOrder)
    {
        m_iLogic = UiLogic as UiWelfareLogic;
        taskInfo = info;
        type = _type;

        switch (_type)
        {
            case TombOrderType.TombOrder:
                // Remove-then-add leaves one handler when Init is called again on the same row.
                m_iLogic.MoudlePlay.LogicWelfare.EventRefreshTombOrderData -= RefreshTaskData;
                m_iLogic.MoudlePlay.LogicWelfare.EventRefreshTombOrderData += RefreshTaskData;
                break;
            case TombOrderType.超级:
                m_iLogic.MoudlePlay.LogicWelfare.EventRefreshSuperTombOrderData -= RefreshTaskData;
                m_iLogic.MoudlePlay.LogicWelfare.EventRefreshSuperTombOrderData += RefreshTaskData;
                break;
        }
       

        RefreshTaskData();

        ToolsForUI.AddClickEvent(gotoBtn, OnClickGoToBtn);

        base.Init();
    }

    private void RefreshTaskData()
    {
        // Replaces taskInfo with the state's current entry of the same iId; if none matches, the
        // previous info stays.
        if (type == TombOrderType.TombOrder)
        {
            for (int i = 0; i < m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mTombOrderInfo.taskInfos.Count; i++)
            {
                TombOrderInfo.TombOrderTask temp = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mTombOrderInfo.taskInfos[i];

                if (temp.Data.iId == taskInfo.Data.iId)
                {
                    taskInfo = temp;
                    break;
                }
            }
        }
        else if (type == TombOrderType.超级)
        {
            for (int i = 0; i < m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mSuperTombOrderInfo.taskInfos.Count; i++)
            {
                TombOrderInfo.TombOrderTask temp = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mSuperTombOrderInfo.taskInfos[i];

                if (temp.Data.iId == taskInfo.Data.iId)
                {
                    taskInfo = temp;
                    break;
                }
            }
        }

        if (titleLabel != null)
        {
            titleLabel.text = CTools.GetTextByStrID(taskInfo.Data.Des, taskInfo.Data.Para1);
        }
        if (countLabel != null)
        {
            countLabel.text = taskInfo.Data.exp.ToString();
        }

        // An Is_repeatable of 1 always shows the button with the finish count; any other value
        // hides the button and shows the finished marker once isFinish is true.
        if (taskInfo.Data.Is_repeatable == 1)
        {
            ToolsForUI.FastSetActive(gotoBtn, true);
            ToolsForUI.FastSetActive(finishObj, false);

            ToolsForUI.FastSetActive(finishTimeLabel.gameObject, true);

            if (finishTimeLabel != null)
            {
                finishTimeLabel.text = CTools.GetTextByStrID(90177999, taskInfo.finishNum);
            }
            if (canRepeatLabel != null)
            {
                canRepeatLabel.text = CTools.GetTextByStrID(90177997);
            }
            
        }
        else
        {
            ToolsForUI.FastSetActive(gotoBtn, !taskInfo.isFinish);
            ToolsForUI.FastSetActive(finishObj, taskInfo.isFinish);

            ToolsForUI.FastSetActive(finishTimeLabel.gameObject, false);

            if (canRepeatLabel != null)
            {
                canRepeatLabel.text = CTools.GetTextByStrID(90177998);
            }
        }
    }

    private void OnClickGoToBtn(GameObject go)
    {
        // Only the first comma-separated Go_to entry is used, in the form "id:tag" with an
        // optional tag; for example "12:3" gives paneId 12 and iTag 3. An empty Go_to or a
        // non-numeric part throws.
        string[] strs = taskInfo.Data.Go_to.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        string[] s = strs[0].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        int paneId = int.Parse(s[0]);

        int iTag = 0;
        if (s.Length > 1)
        {
            iTag = int.Parse(s[1]);
        }
        // An id of zero or below opens nothing, but OnClickGoTo still runs.
        if (paneId > 0)
        {
            CGameMaster.Instance.MoudlePlay.OpenUiForType((E_UIForType)paneId,  iTag);
        }
        if (OnClickGoTo != null)
        {
            OnClickGoTo();
        }
    }
}
