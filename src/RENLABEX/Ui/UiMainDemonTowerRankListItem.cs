/*
 * Fills one row of the demon tower ranking list. SetData writes the name, rank and kill count into
 * the labels that are assigned and stores the sprite id; Show and Hide toggle the row's object,
 * and Release blanks the labels before the base release.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiMainDemonTowerRankListItem : BomberUiPanel
    {
        public UILabel myName;
        public UILabel myRank;
        public UILabel mykNumber;


        /// <summary>
        /// Only stored by SetData; no sprite is changed here.
        /// </summary>
        public int m_nSpriteId = 0;

        /// <summary>
        /// Unassigned labels are skipped, so a prefab lacking one of them still works.
        /// </summary>
        public void SetData(int _SpriteId, string _Name, int _Rank, int _KillNum)
        {
            m_nSpriteId = _SpriteId;
            if (this.myName != null)
            {
                this.myName.text = _Name;
            }
            if (this.myRank != null)
            {
                this.myRank.text = _Rank.ToString();
            }
            if (this.mykNumber != null)
            {
                this.mykNumber.text = _KillNum.ToString();
            }
        }

        public void Show()
        {
            this.gameObject.SetActive(true);
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }

        public override void Release()
        {
            if (this.myName != null)
            {
                this.myName.text = string.Empty;
            }
            if (this.myRank != null)
            {
                this.myRank.text = string.Empty;
            }
            if (this.mykNumber != null)
            {
                this.mykNumber.text = string.Empty;
            }
            base.Release();
        }
    }
}
