/*
 * Shows the wing combat power figure by writing Model.GS into the label on first model setup and
 * again on every update; nothing is drawn if the label is unassigned.
 */
using RENLABEX;
using RENLABEX.Game;

using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 主界面 翅膀 战力
    /// </summary>
    public class UiWingGsPanel : UiDataModelBasePanel<UiWingLogic.WingGSModel>
    {
        #region 输入控件
        [SerializeField, Header("战力")]
        private UILabel m_labelGs;
        #endregion

        #region 覆盖方法
        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();
            SetupGs();
        }
        protected override void OnUpdate(params object[] pars)
        {
            base.OnUpdate(pars);
            SetupGs();
        }
        #endregion
        #region 私有方法
        private void SetupGs()
        {
            if (m_labelGs)
            {
                m_labelGs.text = Model.GS.ToString();
            }
        }
        #endregion
    }
}
