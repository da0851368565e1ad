/*
 * Plays container animations on an Animator by name and watches for the requested state to become
 * current. ChangeAnim maps the enum to a state name, plays it and raises a flag. Update polls
 * layer 0 each frame and clears the flag once that state is current. Release clears the flag and
 * the logic reference.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    using System.Text;
    using UnityEngine;

    public class UiBingYongContainerModel : MonoBehaviour
    {

        public Animator m_aniContainer;
        /// <summary>
        /// True from ChangeAnim until Update sees the requested state active on layer 0.
        /// </summary>
        private bool m_bCheckAniPlayFinish;
        private UiBingYongDetailsLogic m_iLogic;
        /// <summary>
        /// Kept so Update compares against the same state name that was played.
        /// </summary>
        private BingYongAnimEnum curAnimEnum;

        public void Init(UiBingYongDetailsLogic iLogic)
        {
            m_bCheckAniPlayFinish = false;
            m_iLogic = iLogic;
        }

        public void ChangeAnim(BingYongAnimEnum bingYongAnimEnum)
        {
            if (null == m_aniContainer)
            {
                return;
            }

            curAnimEnum = bingYongAnimEnum;
            m_aniContainer.Play(GetContainerAniName(curAnimEnum));
            m_bCheckAniPlayFinish = true;
        }

        private void Update()
        {
            if (null == m_aniContainer)
            {
                return;
            }

            if (m_bCheckAniPlayFinish)
            {
                // The flag is cleared as soon as the state is current, not when the clip ends.
                if (m_aniContainer.GetCurrentAnimatorStateInfo(0).IsName(GetContainerAniName(curAnimEnum)))
                {
                    m_bCheckAniPlayFinish = false;
                }
            }
        }


        /// <summary>
        /// None maps to an empty string; any enum value without a branch also yields an empty
        /// string.
        /// </summary>
        private string GetContainerAniName(BingYongAnimEnum bingYongAnimEnum)
        {
            var sb = new StringBuilder();
            if (BingYongAnimEnum.None == bingYongAnimEnum)
            {
                sb.Append(string.Empty);
            }
            else if (BingYongAnimEnum.Idle == bingYongAnimEnum)
            {
                sb.Append("Idle");
            }
            else if (BingYongAnimEnum.Cool == bingYongAnimEnum)
            {
                sb.Append("Cool");
            }

            return sb.ToString();
        }

        public void Release()
        {
            m_iLogic = null;
            m_bCheckAniPlayFinish = false;
        }
    }
}
