/*
 * Logic for the main-UI instance panel, whose countdown depends on eInstanceMainWndType. For the
 * listed timed modes the deadline is a tick count set by UpdateResidueTime, and ResidueTime
 * returns what is left of it; for other types it reads InstanceLogic.InstanceLastCDTime. ShowOpen
 * sets the type before opening, and every Close resets the type to Default, so the type must be
 * set again for each opening. Close(EInstanceMainWndType) closes only when the given type is the
 * one currently set.
 */
using UnityEngine;
using LiteExtra;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 秘境主面板
    /// 
    /// 1.有一个倒计时的时间 每个副本的倒计时内容可能会不一样（EInstanceMainWndType的时间刷新在外部处理）
    /// 
    /// </summary>
    public class UiInstanceMainWndLogic : BomberUiLogicBase
    {
        private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CopyPictureInbreakWindow/ui_CopyPictureInbreakWindow.prefab";

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }
        public EInstanceMainWndType eInstanceMainWndType = EInstanceMainWndType.Default;
        public UiInstanceMainWndLogic(CMoudlePlay iMoudlePlay)
        {
            m_aMoudlePlay = iMoudlePlay;
        }

        private int nResidueTime;

        public int ResidueTime
        {
            get
            {
                if (eInstanceMainWndType == EInstanceMainWndType.ETransmigration ||
                    eInstanceMainWndType == EInstanceMainWndType.ESamsara ||
                    eInstanceMainWndType == EInstanceMainWndType.Trial ||
                    eInstanceMainWndType == EInstanceMainWndType.WorldBoss ||
                    eInstanceMainWndType == EInstanceMainWndType.UnionInstance ||
                    eInstanceMainWndType == EInstanceMainWndType.SoloBoss)
                {
                    // The remaining time is the stored deadline minus the current tick count, so
                    // it turns negative once the deadline passes.
                    return nResidueTime - CTools.TickCount();
                }
                else
                {
                    return MoudlePlay.InstanceLogic.InstanceLastCDTime;
                }
            }
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public override void Open()
        {

            if (eInstanceMainWndType == EInstanceMainWndType.Default)
            {
                //安全区以内不显示
                if (AData<InstanceData>.Dict.ContainsKey(m_aMoudlePlay.InstanceLogic.InstanceId))
                {
                    // In Default mode the panel closes instead of opening when the player's
                    // current world differs from the instance's world; if the instance id is not
                    // in the table, this check is skipped.
                    if (m_aMoudlePlay.CurWorldId != AData<InstanceData>.Dict[m_aMoudlePlay.InstanceLogic.InstanceId].world_id)
                    {
                        Close();
                        return;
                    }
                }
            }

            // A direct Open on a shown panel closes it first, which resets the type to Default
            // before the reopen. ShowOpen closes before it assigns the type, so its type survives
            // this step.
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(strPathUi, TUiResourceType.EUi);

            base.Open();
        }

        public void ShowOpen(EInstanceMainWndType eType)
        {
            if (IsShowing)
            {
                Close();
            }

            eInstanceMainWndType = eType;
            Open();
        }

        public void UpdateResidueTime(float _nResidueTime)
        {
            // Zero is ignored and keeps the previous deadline.
            if (_nResidueTime == 0)
            {
                return;
            }

            // The value is multiplied by 1000 and added to the current tick count, e.g. 2.5 sets a
            // deadline 2500 ticks ahead.
            int nTime = (int)(_nResidueTime * 1000);
            nResidueTime = CTools.TickCount() + nTime;
        }

        public override void Close()
        {
            eInstanceMainWndType = EInstanceMainWndType.Default;
            base.Close();
        }

        public void Close(EInstanceMainWndType eType)
        {
            if (eType != eInstanceMainWndType)
            {
                return;
            }

            Close();
        }
    }
}
