/*
 * Fills one player row of the dragon-team creation result: the career is looked up in the RoleBase
 * table to add its icon effect prefab and set the career name, and the player name is always set.
 * If the career is not in the table, the icon and career name are left unchanged.
 */
using RENLABEX.Data;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 龙团创建完成界面的玩家信息条目
    /// </summary>
    public class UiDragonTeamCreateFinshPlayerPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("职业图标特效挂点")]
        private Transform m_uiJobTra;
        [SerializeField]
        [Tooltip("玩家名字")]
        private UILabel m_uiPlayerName;
        [SerializeField]
        [Tooltip("玩家职业名字")]
        private UILabel m_uiPlayerJobName;


        public void SetUp(RoleSimpleInfo roleSimpleInfo)
        {
            RoleBase roleBase = null;
            if (AData<RoleBase>.Dict.TryGetValue(roleSimpleInfo.roleCarrer, out roleBase))
            {
                if (null != m_uiJobTra)
                {
                    // The career icon is an effect prefab loaded under the job anchor, not a
                    // sprite.
                    UiLogic.AddPanelWithPathAndLoacalData(roleBase.strEffectCareerIcon, m_uiJobTra);
                }

                if (null != m_uiPlayerJobName)
                {
                    m_uiPlayerJobName.text = CTools.GetTextByStrID(roleBase.name_id);
                }
            }

            if (null != m_uiPlayerName)
            {
                // The name is set even when the career lookup fails.
                m_uiPlayerName.text = roleSimpleInfo.roleNmae;
            }
        }
    }
}
