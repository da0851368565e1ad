/*
 * Fills one row of the boss damage ranking: rank, player name and damage value as label text, plus
 * a medal sprite for the top three ranks. SetData sets the medal first and then the three labels,
 * each label being skipped when its reference is unassigned. The sprite and texture helpers below
 * resolve source ids or paths before handing them to the base class setters.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using static RENLABEX.Game.UnionBossManager;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionBossHurtRankItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("名次")]
        private UILabel theCounts;
        [SerializeField]
        [Header("名字")]
        private UILabel theName;
        [SerializeField]
        [Header("伤害值")]
        private UILabel theHurt;

        [SerializeField]
        [Header("名次图片")]
        private UISprite theCounts_sprite;
        #region old API

        public void SetData(TheHurtValueInfo _theInfo)
        {
            // The rank is read without a null check, so the caller must pass a non-null entry.
            SetTheIconShow(_theInfo.theRank);
            // Rank and damage are shown with ToString, so rank 4 with damage 12000 shows "4" and
            // "12000" and gets no medal.
            SetUIlabel(theCounts, _theInfo.theRank.ToString());
            SetUIlabel(theHurt, _theInfo.TheHurt.ToString());
            SetUIlabel(theName, _theInfo.theName);
        }

        private void SetTheIconShow(int _theID)
        {
            if (theCounts_sprite == null) { return; }
            // The medal is hidden first, so a reused row for rank 4 or lower does not keep an
            // earlier medal.
            CTools.SetActive(theCounts_sprite.gameObject, false);
            // Rank 0 or a negative rank also passes this check and shows the sprite without a new
            // icon set, keeping whatever icon it had before.
            if (_theID <= 3)
            {
                // Ranks 1, 2 and 3 take icon ids 91202922, 91202923 and 91202924 in that order.
                switch (_theID)
                {
                    case 1:
                        SetIcon(theCounts_sprite, 91202922);
                        break;
                    case 2:
                        SetIcon(theCounts_sprite, 91202923);
                        break;
                    case 3:
                        SetIcon(theCounts_sprite, 91202924);
                        break;
                }
                CTools.SetActive(theCounts_sprite.gameObject, true);
            }

        }

        /// <summary>
        /// A null message keeps the label's current text.
        /// </summary>
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label == null)
            {
                return;
            }

            if (_msg != null)
            {
                m_label.text = _msg;
            }
        }
        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite == null)
            {
                return;
            }
            // Indexing with an id that is not in the table throws before these null checks run.
            if (SourceData.Dict[sourceID] != null)
            {
                if (SourceData.Dict[sourceID].SourcePath != null)
                {
                    SetIcon(m_sprite, SourceData.Dict[sourceID].SourcePath);
                }
            }
        }

        private void SetUISprite(UISprite m_sprite, string sourcePath)
        {
            if (m_sprite == null)
            {
                return;
            }
            if (sourcePath != null)
            {
                SetIcon(m_sprite, sourcePath);
            }
        }

        private void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData data;
            // Only an id found in SourceData reaches SetTexture; an unknown id changes nothing.
            if (SourceData.Dict.TryGetValue(soureID, out data))
            {
                SetTexture(m_texture, SourceData.Dict[soureID]);
            }
        }
        #endregion
    }
}
