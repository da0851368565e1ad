/*
 * Runs the union invade entry window. It loads the main window and the award icon panel, reads
 * match and activity data from the union invade logic, and turns a join click into either a timing
 * notice or a join request. When the activity is not open, the click measures how far its ladder
 * time lies from the server time: a time in the past closes the window with a notice, and a future
 * one shows the minutes left.
 */
using System;
using RENLABEX.Game;
using message;
using RENLABEX.Data;
using RENLABEX.Net;


namespace RENLABEX.Ui 
{
    public class UiUnionInvadeOpenWndLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/ui_unionIntrusion_MainWindow.prefab";
        public const string const_strAwardItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";
        

        public CMoudlePlay m_iMoudlePlay;

        public UiUnionInvadeOpenWndLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            if (this.IsShowing)
            {
                this.Close();
            }
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strAwardItem, TUiResourceType.EPanel);
            base.Open();
        }

        private bool CheckIsCanEnter()
        {
            // Always true, so the join request is sent whenever the activity check passes.
            return true;
        }
        public CUnionInvadeMatchInfo UnionInvadeMatchInfo
        {
            get { return m_iMoudlePlay.LogicUnion.UnionInvade.UnionInvadeMatchInfo; }
        }

        public CActivityInfo GetUnionInvadeActivityInfo()
        {
            return m_iMoudlePlay.LogicUnion.UnionInvade.GetUnionInvadeActivityInfo();
        }

        public bool CheckUnionInvadeOpen()
        {
            return m_iMoudlePlay.LogicUnion.UnionInvade.CheckUnionInvadeOpen();
        }

        public void OnClickJoinInvade()
        {
            //判断是否活动开启
            if (!CheckUnionInvadeOpen())
            {
                //显示提示 
                string timeAll = "";
                GetUnionInvadeActivityInfo().GetLadderTime(ref timeAll);
                DateTime matchTime = m_iMoudlePlay.LogicActivity.DateTimeParse(timeAll, false);
                DateTime nowTime = CTools.ConvertIntDateTime((int)CGameMaster.Instance.CurServerTime);
                var timeDiff = matchTime - nowTime;
                // The cast drops the fraction: 90 seconds ahead gives 1.5 minutes and a span of 1.
                int span = (int)timeDiff.TotalMinutes;
                // The test uses the unrounded value, so even half a minute in the past counts as
                // past.
                if (timeDiff.TotalMinutes < 0)
                {
                    m_iMoudlePlay.ShowNotice(90100174, (int)E_PromptType.E_PromptType_Confirm);
                    Close();
                    return;
                }
                else
                {
                    // Less than a minute ahead rounds to 0, which is shown as 1 so the notice
                    // never reads zero minutes.
                    span = span == 0 ? 1 : span;
                    m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90161565, span.ToString()), (int)E_PromptType.E_PromptType_Confirm, true, false);
                }
                // Both branches return here, so no join request is sent while the activity is
                // closed.
                return;
            }
            //判断是否可以进入战斗
            if (CheckIsCanEnter())
            {
                m_iMoudlePlay.LogicUnion.UnionInvade.SendJoinInvadeMsg();
            }
        }

        // 帮助, 显示帮助
        public void OnClickHelp()
        {
            m_iMoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.UnionInvade);
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
