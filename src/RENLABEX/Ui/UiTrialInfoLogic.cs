/*
 * Logic for a trial info window that holds the TrialInfo to show, wraps team-state queries in null
 * checks and sends the enter-trial request. StartMatch runs three state guards, each of which can
 * stop with a notice, before EnterInstance sends CEnterTrialMsg1154 with the trial type.
 * ClickToTeamMatch takes the team target from the trial template and opens the team list in a mode
 * that depends on team and leader status. Open subscribes Close to the matching-OK event and Close
 * removes it, so the window shuts itself when matching succeeds.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 试炼信息界面
    /// </summary>
    public class UiTrialInfoLogic : BomberUiLogicBase
    {
        private const string constStrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BrokenArrayWindow/ui_BrokenArray_InfoWindow.prefab";

        public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";

        private CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// 试炼信息
        /// </summary>
        public TrialInfo trialInfo { get; private set; }

        /// <summary>
        /// 游戏管理
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        /// <summary>
        /// 试炼信息界面
        /// </summary>
        public UiTrialInfoLogic(CMoudlePlay iMoudlePlay)
        {
            m_aMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// 打开试炼信息
        /// </summary>
        /// <param name="trialInfo"></param>
        public void Open(TrialInfo trialInfo)
        {
            this.trialInfo = trialInfo;

            //重新打开
            if (this.IsShowing)
            {
                Close();
            }
            Open();
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            AddNeedResources(constStrUiPath, TUiResourceType.EUi);
            AddNeedResources(const_strItemPath, TUiResourceType.EPanel);
            // Close is also the handler, so the event closes the window and Close removes this
            // subscription during that same call; each Open adds one subscription and each Close
            // removes one.
            m_aMoudlePlay.InstanceLogic.EventRefreshInstanceMatchingOK += Close;
            base.Open();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            // With trialInfo cleared, ClickToTeamMatch and EnterInstance do nothing until another
            // Open(TrialInfo) supplies one.
            trialInfo = null;
            m_aMoudlePlay.InstanceLogic.EventRefreshInstanceMatchingOK -= Close;
            base.Close();
        }

        private int GetTeamCount()
        {
            // Returns 0 when the module, team logic, team info or member list is missing.
            if (m_aMoudlePlay != null && m_aMoudlePlay.TeamLogic != null && m_aMoudlePlay.TeamLogic.MyTeamInfo != null && m_aMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList != null)
            {
                return m_aMoudlePlay.TeamLogic.MyTeamInfo.ltMemberList.Count;
            }
            return 0;
        }

        /// <summary>
        /// 是否有队伍
        /// </summary>
        /// <returns></returns>
        public bool SelfInTeam()
        {
            return (m_aMoudlePlay != null && m_aMoudlePlay.TeamLogic != null && m_aMoudlePlay.TeamLogic.InTeam());
        }

        /// <summary>
        /// 队长
        /// </summary>
        /// <returns></returns>
        public bool SelfIsLeader()
        {
            return (m_aMoudlePlay != null && m_aMoudlePlay.TeamLogic != null && m_aMoudlePlay.TeamLogic.SelfIsLeader());
        }

        /// <summary>
        /// 队伍当前目标
        /// </summary>
        public E_TeamTarget TeamTarget
        {
            get
            {
                // Falls back to E_Common when there is no team info.
                if (m_aMoudlePlay != null && m_aMoudlePlay.TeamLogic != null && m_aMoudlePlay.TeamLogic.MyTeamInfo != null)
                {
                    return m_aMoudlePlay.TeamLogic.MyTeamInfo.aTeamTarget.Type;
                }
                return E_TeamTarget.E_Common;
            }
        }

        /// <summary>
        /// 单个物品点击
        /// </summary>
        /// <param name="data"></param>
        public void OnClickItem(ItemBaseData data)
        {
            m_aMoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(data, null, null, false, true, false, false);
        }

        /// <summary>
        /// 开始匹配
        /// </summary>
        public void StartMatch()
        {
            // The guard order decides which notice appears when several apply: instance state
            // first, then an active trial, then mirroring.
            if (m_aMoudlePlay.InstanceLogic.InstanceStateType != E_InstanceStateType.None)
            {
                m_aMoudlePlay.ShowNotice(90098340);
                return;
            }

            if (m_aMoudlePlay.TrialLogic.IsTrialing())
            {
                m_aMoudlePlay.ShowNotice(90100552);
                return;
            }

            if (m_aMoudlePlay.World.IsInMirroring())
            {
                m_aMoudlePlay.ShowNotice(90094669);
                return;
            }

            EnterInstance();
        }

        /// <summary>
        /// 取消匹配
        /// </summary>
        public void CancelMatch()
        {
        }

        /// <summary>
        /// 点击组队
        /// </summary>
        public void ClickToTeamMatch()
        {
            if (this.trialInfo != null)
            {
                TeamMatchingData matchData = TeamMatchingData.GetTargetByTrialData(trialInfo.TemplateData);
                // A leader saves the trial target and then opens the list in E_ChangeTarget mode,
                // and a plain member opens the same mode without saving; outside a team the target
                // is saved and the list opens in E_List mode.
                if (SelfInTeam())
                {
                    if (SelfIsLeader())
                    {
                        //队长，发送目标改变
                        m_aMoudlePlay.TeamLogic.SavaTargetData(matchData);
                    }
                    //组队界面打开
                    m_aMoudlePlay.OpenUiForType(E_UIForType.UI_TeamList, 0, (int)E_TeamTarget.E_ChangeTarget);
                }
                else
                {
                    m_aMoudlePlay.TeamLogic.SavaTargetData(matchData);
                    //界面打开，并且打开选择队伍的Panel
                    m_aMoudlePlay.OpenUiForType(E_UIForType.UI_TeamList, 0, (int)E_TeamTarget.E_List);
                }
            }
        }

        /// <summary>
        /// 点击查看记录
        /// </summary>
        public void OpenRecordWindow()
        {

        }

        /// <summary>
        /// 进入
        /// </summary>
        public void EnterInstance()
        {
            // Nothing is sent while trialInfo is null; only the trial type goes into the message,
            // and the connection comes from CGameMaster.Instance.MoudlePlay rather than from the
            // module given to the constructor.
            if (this.trialInfo != null)
            {
                CEnterTrialMsg1154 enterMsg = new CEnterTrialMsg1154();
                enterMsg.type = (int)trialInfo.type;
                //发送进入请求
                ATPackage.Instance.SendToServer(enterMsg, CGameMaster.Instance.MoudlePlay.Master.NetGame, null);
            }
        }
    }
}
