/*
 * Fills one row of a ranking list from a CallScrollModelInfo. Ranks above 3 show as a number
 * label, while ranks 3 and below show an icon sprite instead. It then sets the name, the
 * m_killCount text formatted by CTools.ShowWPipecesOver, and a marker that is visible when isValid
 * is 0. SetData does nothing when the info or the world's Self is null.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiMainWndLeftCallScrollListModelPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("前三排名")]
        RenlabexUISprite m_uiTheFirstThreeRank;
        [SerializeField]
        [Header("排名")]
        UILabel m_uiRank;
        [SerializeField]
        [Header("名字")]
        UILabel m_uiName;
        [SerializeField]
        [Header("伤害")]
        UILabel m_uiHatredValue;
        [SerializeField]
        [Header("已离开")]
        GameObject m_objLeft;

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }
		
        public void SetData(CLogicFieldBoss.CallScrollModelInfo aWorldBossUnionInfo)
        {

            // Returning early touches no widget, so a row that was filled before keeps its old
            // text and icon.
            if (aWorldBossUnionInfo == null || CGameMaster.Instance.MoudlePlay.World.Self == null)
                return;

            int nRank = aWorldBossUnionInfo.m_nRank;
            // The number label and the icon sprite are toggled as a pair so only one of them
            // shows; for example, rank 4 shows the label with "4" and rank 2 shows the icon.
            ToolsForUI.FastSetActive(m_uiRank, (nRank > 3));
            ToolsForUI.FastSetActive(m_uiTheFirstThreeRank, (nRank <= 3));
            if (nRank > 3)
            {
                if (null != m_uiRank)
                {
                    m_uiRank.text = nRank.ToString();
                }
            }
            else
            {
                // Ranks 1 and 2 get their own icon, and every other rank reaching this branch gets
                // the third icon, including 0 or negative values.
                int iconID = 0;
                if (nRank == 1)
                {
                    iconID = 91202309;
                }
                else if (nRank == 2)
                {
                    iconID = 91202310;
                }
                else
                {
                    iconID = 91202311;
                }
                base.SetIcon(m_uiTheFirstThreeRank, iconID);
            }
            if (m_uiName != null)
            {
                m_uiName.text = aWorldBossUnionInfo.m_name;
            }
            if (m_uiHatredValue != null)
            {
                m_uiHatredValue.text = CTools.ShowWPipecesOver(aWorldBossUnionInfo.m_killCount);
            }
            // The marker under the "已离开" header is shown only when isValid is 0 and hidden for any
            // other value.
            CommonDesigner.SetObjectVisable(m_objLeft, aWorldBossUnionInfo.isValid == 0);
        }
    }
}
