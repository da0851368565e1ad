/*
 * Runs the puzzle window used to unlock an organ sprite. Open keeps the organ and the result
 * callback, listens for the organ's secondary status changes and loads the riddle prefab. Success
 * and Fail report true or false to the callback and then close. Pressing back, or the organ moving
 * from Stand to ToWork while the window is open, counts as failure. The organ's puzzle_para picks
 * the difficulty values the window reads.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using RENLABEX.Net;
using UnityEngine;
using message;
using LitJson;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
namespace RENLABEX.Ui
{
    public class UiOrganUnlockCrowbarLogic : BomberUiLogicBase
    {
        private const string const_StrWndPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RiddleWindow/ui_RiddleWindow.prefab";
        private COrganSpriteBase m_aUnlockOrgan;
        private CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// Reads 0 when no organ is set, for example after Close.
        /// </summary>
        public int DecryptParam { get { return m_aUnlockOrgan != null ? m_aUnlockOrgan.DecryptParam : 0; } }

        public delegate void DelegateOrganOprateResult(bool bSuccess);
        public DelegateOrganOprateResult EventOrganUnlockSuccess;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }
        public UiOrganUnlockCrowbarLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// aUnlockOrgan must be non-null, because the status handler is added to it right away.
        /// Close removes that handler, so Open and Close should be paired.
        /// </summary>
        public void Open(COrganSpriteBase aUnlockOrgan, DelegateOrganOprateResult evtResult)
        {
            m_aUnlockOrgan = aUnlockOrgan;
            EventOrganUnlockSuccess = evtResult;
            m_aUnlockOrgan.EventSecondaryStatusChange += ChangeOrganSecondryStatus;
            AddNeedResources(const_StrWndPath, TUiResourceType.EUi);
            base.Open();
        }
        // 破解器原则不允许返回
        public override void DoBackLogic()
        {
            // Backing out is treated as a failed attempt: the callback receives false and the
            // window closes.
            Fail();
        }

        public override void Close()
        {
            // The null check lets Close run safely even when it is reached again after Success or
            // Fail has already cleared the organ.
            if (m_aUnlockOrgan != null)
            {
                m_aUnlockOrgan.EventSecondaryStatusChange -= ChangeOrganSecondryStatus;
            }
            m_aUnlockOrgan = null;
            base.Close();
        }
        

        /// <summary>
        /// Maps puzzle_para 1 to 4 onto 20, 15, 10 and 5; for example, a para of 3 gives 10. Any
        /// other value, or a missing organ or template, gives 0.
        /// </summary>
        public int GetDifficulty()
        {
            if (m_aUnlockOrgan == null || m_aUnlockOrgan.TemplateData == null) return 0;
            switch (m_aUnlockOrgan.TemplateData.puzzle_para)
            { 
                case 1:
                    return 20;
                case 2:
                    return 15;
                case 3:
                    return 10;
                case 4:
                    return 5;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Maps puzzle_para 1 to 4 onto 6, 5, 4 and 3. An unknown para gives 10, but a missing
        /// organ or template gives 0.
        /// </summary>
        public int GetDifficultyTime()
        {
            if (m_aUnlockOrgan == null || m_aUnlockOrgan.TemplateData == null) return 0;
            switch (m_aUnlockOrgan.TemplateData.puzzle_para)
            {
                case 1:
                    return 6;
                case 2:
                    return 5;
                case 3:
                    return 4;
                case 4:
                    return 3;
                default:
                    return 10;
            }
        }

        /// <summary>
        /// The callback is raised only while the organ is still set. Close clears the organ, so a
        /// later Success or Fail in the same session reports nothing and only calls Close again.
        /// </summary>
        public void Success()
        {
            if ((m_aUnlockOrgan != null) && (EventOrganUnlockSuccess != null))
            {
                EventOrganUnlockSuccess(true);
            }
            Close();
        }
        public void Fail()
        {
            if ((m_aUnlockOrgan != null) && (EventOrganUnlockSuccess != null))
            {
                EventOrganUnlockSuccess(false);
            }
            Close();
        }

        /// <summary>
        /// 改变器官工作状态
        /// </summary>
        /// <param name="leaveStatus">离开状态</param>
        /// <param name="enterStatus">进入状态</param>
        private void ChangeOrganSecondryStatus(COrganSpriteBase.E_Organ_SecondaryStatus leaveStatus, COrganSpriteBase.E_Organ_SecondaryStatus enterStatus)
        {
            // Only the exact change from Stand to ToWork ends the puzzle as a failure; every other
            // status change is ignored.
            if (leaveStatus == COrganSpriteBase.E_Organ_SecondaryStatus.Stand
                && enterStatus == COrganSpriteBase.E_Organ_SecondaryStatus.ToWork)
            {
                Fail();
            }
        }
    }
}
