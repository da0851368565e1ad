/*
 * Fills one row of the guild damage ranking. Ranks 1 to 3 are shown as an icon sprite and other
 * ranks as text, and each label is prefixed with a colour tag chosen by whether the row's union
 * name equals the player's own union name.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using UnityEngine;
using message;

namespace RENLABEX.Ui
{
    public class UiFieldBossLeftListModelPanel : NGUIPanelBase
    {
        [SerializeField] [Header ("前三排名")] private RenlabexUISprite m_uiTheFirstThreeRank = null;
        [SerializeField] [Header ("排名")] private UILabel m_uiRank = null;
        [SerializeField] [Header ("名字")] private UILabel m_uiName = null;
        [SerializeField] [Header ("仇恨值")] private UILabel m_uiHatredValue = null;

        public override void Init()
        {
            base.Init();
        }

        public void SetData(WorldBossUnionInfo aWorldBossUnionInfo)
        {
            if (aWorldBossUnionInfo == null)
            {
                return;
            }

            // NGUI colour tag prepended to the label text. The first value is used for the
            // player's own union and the second for any other union.
            string tempColor = "[62bbff]";
            if (aWorldBossUnionInfo.unionName ==CGameMaster.Instance.MoudlePlay.World.Self.UnionName)
            {
                tempColor = "[62bbff]";
            }
            else
            {
                tempColor = "[ff000e]";
            }

            // Both rank displays are hidden first, so a reused row that previously showed the
            // other kind of rank does not keep it visible.
            if(m_uiRank!=null)
            m_uiRank.gameObject.SetActive(false);
            
            if (m_uiTheFirstThreeRank != null)
            {
                m_uiTheFirstThreeRank.gameObject.SetActive(false);
            }

            // For example, rank 2 shows the sprite with the second icon id and leaves m_uiRank
            // hidden, while rank 7 shows the label with the colour tag followed by 7.
            if (aWorldBossUnionInfo.rank ==1)
            {
                if (m_uiTheFirstThreeRank != null)
                {
                    m_uiTheFirstThreeRank.gameObject.SetActive(true);
                }
                SetIcon(m_uiTheFirstThreeRank, 91202309);
            }
            else if (aWorldBossUnionInfo.rank == 2)
            {
                if (m_uiTheFirstThreeRank != null)
                {
                    m_uiTheFirstThreeRank.gameObject.SetActive(true);
                }
                SetIcon(m_uiTheFirstThreeRank, 91202310);
            }
            else if (aWorldBossUnionInfo.rank == 3)
            {
                if (m_uiTheFirstThreeRank != null)
                {
                    m_uiTheFirstThreeRank.gameObject.SetActive(true);
                }
                SetIcon(m_uiTheFirstThreeRank, 91202311);
            }else if (m_uiRank !=null)
            {
                if (m_uiRank != null)
                {
                    m_uiRank.gameObject.SetActive(true);
                }
                m_uiRank.text = tempColor+aWorldBossUnionInfo.rank.ToString();
            }


            if (m_uiName != null)
            {
                m_uiName.text =tempColor + aWorldBossUnionInfo.unionName;
            }

            if (m_uiHatredValue!=null)
            {
                // The hurtValue field is shown in the hatred label.
                m_uiHatredValue.text = tempColor + aWorldBossUnionInfo.hurtValue.ToString();
            }
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
