using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    ///     公会报名界面
    ///     0 报名中 (状态1)".id": 90019150 
    ///     0 报名截止 (状态2)".id": 90019151 
    ///     报名期间关闭界面 Title  => UiString.instance.GetString (90019158 ) 家族报名
    /// "id": 90019159, "text": "战斗信息"
    /// "id": 90019129, "text": "战斗信息 帮助"
    /// "id": 90100004, "text": "VS"
    /// "id": 90019157, "text": "跨服战场"
    /// "id": 90150632, "text": "开战时间:"
    /// "id": 90017765, "text": "前往报名"
    /// </summary>
    public class UiUnionDragonVeinMainSignPanel : UiDragonVeinModuleBase
    {
        /// <summary>
        /// Sign-up phase panel; the fields are bound in the editor and are not filled yet.
        /// </summary>
        [Header("战场名字")]
        public UILabel m_uiBattleName;

        [Header("自己的公会名")]
        public UILabel m_uiSelfUnionName;

        [Header("敌人的公会名")]
        public UILabel m_uiEnemyUnionName;

        [Header("查看战场玩法")]
        public GameObject m_uiBattleHelp;

        [Header("开战时间")]
        public UILabel m_uiBattleTime;


        [Header("报名按钮")]
        public GameObject m_uiSignBtn;

        /// <summary>
        /// No timers or events are registered, so Release only calls the base.
        /// </summary>
        public override void Init(UiUnionDragonVeinMainWndLogic logic, E_DragonVeinStateEnum type)
        {
            base.Init(logic, type);
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
