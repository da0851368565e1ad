/*
 * Shows one row of a boss damage ranking. SetData writes the rank, name and damage value from a
 * RankData through SetUIlabel, which skips a missing label or null text. The sprite and texture
 * helpers resolve source ids through the SourceData table before setting images.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.DataTemplate;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 这个类仅仅用于编辑器中设置按钮等其他信息。
    /// 
    /// 不能在这里写具体逻辑。
    /// </summary>
    [BomberUiPanelEditor]
    public class UiUnionHurtForBossItemPanel : NGUIPanelBase
    {

        [Header("名字")]
        [SerializeField]
        private UILabel theName;

        [Header("排名")]
        [SerializeField]
        private UILabel theRank;

        [Header("伤害")]
        [SerializeField]
        private UILabel theHurt;

        public void SetData(RankData aRankData)
        {
            // Rank and damage use plain ToString, so the numbers get no extra formatting.
            SetUIlabel(theRank, aRankData.m_rank.ToString());
            SetUIlabel(theName, aRankData.m_name);
            SetUIlabel(theHurt, aRankData.m_iAtcVal.ToString());
        }

        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }

        }

        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                if (AData<SourceData>.Dict[sourceID] != null)
                {
                    if (AData<SourceData>.Dict[sourceID].SourcePath != null)
                    {
                        SetIcon(m_sprite, AData<SourceData>.Dict[sourceID].SourcePath);
                    }
                }
            }
        }

        private void SetUISprite(UISprite m_sprite, string sourcePath)
        {
            if (m_sprite != null)
            {
                if (sourcePath != null)
                {
                    SetIcon(m_sprite, sourcePath);
                }
            }
        }

        private void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData tmpTable = null;
            // The texture is set only when the id exists in the table; otherwise it is left as it
            // was.
            if (AData<SourceData>.Dict.TryGetValue(soureID, out tmpTable))
            {
                SetTexture(m_texture, AData<SourceData>.Dict[soureID]);
            }
        }

    }
}
