/*
 * Runs the horn (broadcast) chat pop-up on top of the general chat logic. Open loads the horn
 * window together with the attachment, face, history and item panels whose paths come from the
 * base class. SendMessage checks the role level, the horn cooldown and blank input in that order,
 * shows a notice for the first failure and returns a status string. Only when all checks pass does
 * it return the result of SocialLogic.SendHornMessage. ChooseHistory copies a history entry's text
 * into the input field through EventReplaceInput.
 */
using System;

using LiteCommon;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiHornChatLogic : UiChatMainLogic
    {
        public static string const_StrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_HornWindow/ui_HornWindow.prefab";//喇叭窗口的预设

        public delegate void DelegateSetAttachmentWindow(bool bShow);
        public DelegateSetAttachmentWindow EventSetAttachmentWindow;
        public DelegateReplaceInput EventReplaceInput;
        public delegate void DelegateReplaceInput(string strReplace);
        #region 成员变量

        /// <summary>
        /// Minimum role level for sending a horn message; it is also the number formatted into the
        /// level-limit notice.
        /// </summary>
        private const int CANSENDLEVEL = 13;
        #endregion

        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public UiHornChatLogic(CMoudlePlay iMoudlePlay)
            : base(iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override void Open()
        {
            //添加需要加载的资源
            AddNeedResources(const_StrUiPath, TUiResourceType.EUi);
            AddNeedResources(strChatAttachPath, TUiResourceType.EPanel);
            AddNeedResources(strChatFacePath, TUiResourceType.EPanel);
            AddNeedResources(strChatHistoryPath, TUiResourceType.EPanel);
            AddNeedResources(strChatItemPath, TUiResourceType.EPanel);

            base.Open();
        }

        public override void Close()
        {

            base.Close();
        }
        #region 逻辑成员函数
        #region 逻辑方法

        /// <summary>
        /// 发送信息
        /// </summary>
        public String SendMessage(String strContent)
        {
            // Returns a status string rather than throwing: "error!" without a module, "Lose
            // CANSENDLEVEL" below level 13, "CoolTime" while the cooldown runs and "NullOrEmpty
            // String" for blank text. Any other result is what SendHornMessage returns.
            if (m_iMoudlePlay != null)
            {
                if (m_iMoudlePlay.RoleInfo.RoleLevel < CANSENDLEVEL)
                {
                    // Formatting the level-limit text is wrapped so that a bad format string is
                    // logged instead of thrown; the level-limit status is still returned.
                    try
                    {
                        string strContentlevel = string.Format(CTools.GetTextByStrID((int)E_msgbox.Level_limit), CANSENDLEVEL);
                        m_iMoudlePlay.ShowNotice(strContentlevel, 0, true);
                    }
                    catch (Exception _err)
                    {
                        BLog.E(_err.Message);
                    }
                    return "Lose CANSENDLEVEL";
                }
                else if (m_iMoudlePlay.SocialLogic.HornRemainTick > 0)
                {
                    // The remaining tick is divided by 1000 before it goes into the cooldown
                    // notice.
                    m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID((int)E_msgbox.NITER_DAXUNYINXIANG), m_iMoudlePlay.SocialLogic.HornRemainTick / 1000), 0, true);
                    return "CoolTime";
                }
                else if (string.IsNullOrEmpty(strContent.Replace(" ", "")))
                {
                    m_iMoudlePlay.ShowNotice((int)E_msgbox.DONTSAYNULL, 0);
                    return "NullOrEmpty String";
                }
                return m_iMoudlePlay.SocialLogic.SendHornMessage(strContent, "");
            }
            return "error!";
        }
        /// <summary>
        /// 选择信息
        /// </summary>
        /// <param name="nIndex"></param>
        public override void ChooseHistory(int nIndex)
        {
            // Does nothing when there is no history, when nIndex is not below the count, or when
            // no listener replaces the input.
            if (HistoryList != null && nIndex < HistoryList.Count && EventReplaceInput != null)
            {
                EventReplaceInput(HistoryList[nIndex].m_strContent);
            }
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
        }

        #endregion
        #endregion
    }
}
