/*
 * Runs the invade choice window. Opening it closes any showing copy first and reloads it. One
 * choice only shows a notice and closes; the other asks the instance logic to start an invade
 * match and then closes.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiSelectModelLogic : BomberUiLogicBase
    {
        #region 属性

        //ui路径
        private const string const_StrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SelectModelWindow/ui_selectModelWindow.prefab";

        //所属策划
        private CMoudlePlay m_iMoudlePlay;
        #endregion

        #region 方法
        public UiSelectModelLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        #region 打开关闭

        public override void Open()
        {
            // Closing a showing window first makes a repeated Open register the resource again and
            // show it afresh.
            if (this.IsShowing)
            {
                Close();
            }


            AddNeedResources(const_StrUiPath,TUiResourceType.EUi,false);
            base.Open();
        }
        public override void Close()
        {
            base.Close();
        }
        #endregion

        public void ClickLurk()
        {
            m_iMoudlePlay.ShowNotice(90091141);
            Close();
        }

        public void ClickpLunder()
        {
            // The match request is sent before the window closes.
            m_iMoudlePlay.InstanceLogic.SendStartMatchInvadeMsg(E_InvadeType.Invade);
            Close();
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_Invade;
        }

        #endregion
    }
}
