/*
 * Inspector references only, with no behaviour: an anchor table for the helper friends list, a
 * countdown label and a countdown bar.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiExpeditionHelpIconDesigner : NGUIDesignerBase
    {

        [Header("助战好友列表挂点")]
        [SerializeField] UITable m_Table;

        [Header("倒计时")]
        [SerializeField] UILabel m_DownTime;

        [Header("倒计时条")]
        [SerializeField] UIProgressBar m_DownTimeBar;

    }
}
