/*
 * One result row. SetUp writes a tier text from info.Index and the reward amount. It lists the
 * winners one per line, each as server name and role name separated by three spaces, or shows a
 * fixed text when there are none. Finally, it sizes the background widget to the winners label
 * plus 60.
 */
using UnityEngine;
using UnityEngine.UI;

using RENLABEX.Game;
#region Error
//tolua.tolua_export
//tolua.tolua_end
#endregion

namespace RENLABEX.Ui
{
    public class UiYlylcdResultItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("获奖档位(一等奖/二等奖)")]
        UILabel m_uiRewardTapL = null;
        [SerializeField]
        [Header("获得钻石数")]
        UILabel m_uiRewareDiamondL = null;
        /// <summary>
        /// item背景
        /// </summary>
        [SerializeField]
        [Header("item背景")]
        UIWidget m_uiBgWidget = null;
        [SerializeField]
        [Header("显示获奖人员")]
        UILabel m_uiRewardListL = null;

        CLogicOperateActivity.CYlylcdRewardInfo rewardInfo;

        public void SetUp(CLogicOperateActivity.CYlylcdRewardInfo info)
        {
            rewardInfo = info;
            if (m_uiRewardTapL != null)
            {
                m_uiRewardTapL.text = CTools.GetTextByStrID(90174182, info.Index);
            }
            if (m_uiRewareDiamondL != null)
            {
                // Reward is shown as its plain number, without a text template.
                m_uiRewareDiamondL.text = info.Reward.ToString();
            }

            if (m_uiRewardListL != null)
            {
                if (info.LtRewardRoleInfo != null)
                {
                    // The first winner replaces any earlier text and later winners append on new
                    // lines, so a reused row drops old names. For example, two winners give "S1
                    // A\nS2   B".
                    for (int i = 0; i < info.LtRewardRoleInfo.Count; i++)
                    {
                        if (i == 0)
                        {
                            m_uiRewardListL.text = info.LtRewardRoleInfo[i].ServerName + "   " + info.LtRewardRoleInfo[i].RoleName;
                        }
                        else
                        {
                            m_uiRewardListL.text += "\n" + info.LtRewardRoleInfo[i].ServerName + "   " + info.LtRewardRoleInfo[i].RoleName;
                        }
                    }
                }
                // Null and empty winner lists both fall back to the same fixed text.
                if (info.LtRewardRoleInfo == null || info.LtRewardRoleInfo.Count <= 0)
                {
                    m_uiRewardListL.text = CTools.GetTextByStrID(90174161);
                }
            }

            //根据字数改变背景的高度
            m_uiBgWidget.height = 60 + m_uiRewardListL.height;
        }
    }
}
