/*
 * Popup that announces a new skill. Open with a skill and a position closes any popup that is
 * showing before it stores the new data, so the earlier popup's Close still plays the animator
 * with its own skill. Close starts the main skill bar's new-skill animation with the stored info
 * and position, then pops the next queued main notice.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using message;

namespace RENLABEX.Ui
{
    public class UiNewSkillLogic : BomberUiLogicBase
    {
        #region 成员变量

        const string              strPath         = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NewSkillWindow/ui_NewSkillWindow.prefab";
        CMoudlePlay                m_aMoudlePlay;
        SkillUpdateInfo            m_nNewSkillInfo;
        SkillPositionInfo          m_nNewSkillPositionInfo;
        #endregion

        #region 属性

        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        public SkillUpdateInfo NewSkillInfo { get { return m_nNewSkillInfo; } }
        #endregion
        #region 方法
        public UiNewSkillLogic( CMoudlePlay aMoudleplay )
        {
            m_aMoudlePlay = aMoudleplay;
        }

        public override void Open()
        {
            if ( IsShowing )
            {
                Close();
            }
            AddNeedResources( strPath, TUiResourceType.EUi, false );
            base.Open();
        }

        public override void Close()
        {
            base.Close();
            m_aMoudlePlay.UIMainSkill.StartNewSkillAnimator( m_nNewSkillInfo, m_nNewSkillPositionInfo );
            m_aMoudlePlay.LogicUi.PopNewMainNotice();
        }
        public void Open( SkillUpdateInfo newSkillInfo, SkillPositionInfo newSkillPositionInfo )
        {
            if ( IsShowing )
            {
                Close();
            }
            m_nNewSkillInfo = newSkillInfo;
            m_nNewSkillPositionInfo = newSkillPositionInfo;
            Open();
        }

        #endregion
    }
}
