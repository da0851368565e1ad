/*
 * A popup shows one confession: the sender's name, the names of the roles it was sent to joined by
 * commas, and the content text looked up by its ID. Closing only hides this object.
 */
using UnityEngine;
using static RENLABEX.Game.CLogicOperateActivity;

namespace RENLABEX.Ui
{
    public class UiConfessionTagDetailPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("发送玩家名字")]
        UILabel m_uiFromPlayerNameLabel;
        [SerializeField]
        [Header("@玩家名字")]
        UILabel m_uiAtPlayerNameLabel;
        [SerializeField]
        [Header("表白内容")]
        UILabel m_uiContentLabel;
        [SerializeField]
        [Header("关闭按钮")]
        GameObject m_uiCloseBtn;

        public void SetUp(CConfessionTagInfo info)
        {
            // The close click is wired here because this panel has no Init of its own.
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnCloseBtnClick);

            if (m_uiFromPlayerNameLabel != null)
            {
                m_uiFromPlayerNameLabel.text = info.FromPlayerInfo.RoleName;
            }

            if (m_uiAtPlayerNameLabel != null)
            {
                string AtStr = string.Empty;
                // Puts a comma before every name except the first. For A, B and C the label reads
                // "A,B,C"; an empty list gives an empty label.
                for (int j = 0; j < info.LtToPlayerInfo.Count; j++)
                {
                    if (j != 0)
                    {
                        AtStr += "," + info.LtToPlayerInfo[j].RoleName;
                    }
                    else
                    {
                        AtStr += info.LtToPlayerInfo[j].RoleName;
                    }
                }
                m_uiAtPlayerNameLabel.text = AtStr;
            }
            if (m_uiContentLabel != null)
            {
                m_uiContentLabel.text = CTools.GetTextByStrID(info.TxtId);
            }
        }

        void OnCloseBtnClick(GameObject go)
        {
            // Only deactivates the object, so the same panel can be shown again with a new SetUp.
            CTools.SetActive(gameObject, false);
        }
    }
}
