/*
 * Fills one simple rank row. SetData writes the name, rank and points labels, then switches
 * between a top-three icon and the rank number. SetColorRed tints the name red or white, and
 * Release clears the labels and restores white so that a reused row starts blank.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiSimpleRankListItemInfoPanel: NGUIPanelBase
    {
        public UISprite myTopTreeRankIcon;
        public UILabel myName;
        public UILabel myRank;
        public UILabel myPoints;
        private int m_nSpriteId;
        //红色为敌人
        private bool m_bIsEnemy = false;

        public void SetData(Game.CNewUnionWarSimpleRankInfo _data)
        {
            // The entry's RoleId is passed as the first argument, which SetData stores in
            // m_nSpriteId.
            SetData(_data.RoleId, _data.RoleName, _data.Rank, _data.Points);
        }

      
        public void SetData(int _SpriteId, string _Name, int _Rank, float _Points)
        {
            m_nSpriteId = _SpriteId;
            if (myName != null)
            {
                myName.text = _Name;
            }
            if (myRank != null)
            {
                myRank.text = _Rank.ToString();
            }
            if (myPoints != null)
            {
                myPoints.text = _Points.ToString();
            }

            ShowTopThreeSprite(_Rank);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }
        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public override void Release()
        {
            if (myName != null)
            {
                myName.text = string.Empty;
            }
            if (myRank != null)
            {
                myRank.text = string.Empty;
            }
            if (myPoints != null)
            {
                myPoints.text = string.Empty;
            }
            SetColorRed(false);
            base.Release();
        }

        public  void SetColorRed(bool bIsEnemy)
        {
            // Does nothing when the state is unchanged. Because the field starts false, the name
            // colour is first touched by a call with true, and Release only resets rows that were
            // made red.
            if (m_bIsEnemy == bIsEnemy)
            {
                return;
            }
            m_bIsEnemy = bIsEnemy;
            Color defaultColor = Color.white;
            if (bIsEnemy)
            {
                defaultColor = Color.red;
            }


            if (myName != null)
            {
                myName.color = defaultColor;
            }
        }

        
        /// <summary>
        /// Ranks above 3 hide the icon and show the rank label, and any other rank does the
        /// reverse. Ranks 1, 2 and 3 then set the icon from their own SourceData entry; for
        /// example, rank 2 hides the number and shows the second icon.
        /// </summary>
        private void ShowTopThreeSprite(int nRank)
        {
            // Without an icon, the rank label's visibility is left unchanged as well.
            if (myTopTreeRankIcon == null)
            {
                return;
            }

            if (nRank > 3)
            {
                CTools.SetActive(myTopTreeRankIcon.gameObject, false);
                if (myRank != null)
                {
                    CTools.SetActive(myRank.gameObject, true);
                }

                return;
            }
            else
            {

                CTools.SetActive(myTopTreeRankIcon.gameObject, true);
                if (myRank != null)
                {
                    CTools.SetActive(myRank.gameObject, false);
                }
            }


            if (nRank == 1)
            {
                SetIcon(myTopTreeRankIcon, RENLABEX.Data.SourceData.Dict[91202309].SourcePath);
            }
            else if (nRank == 2)
            {
                SetIcon(myTopTreeRankIcon, RENLABEX.Data.SourceData.Dict[91202310].SourcePath);
            }
            else if (nRank == 3)
            {
                SetIcon(myTopTreeRankIcon, RENLABEX.Data.SourceData.Dict[91202311].SourcePath);
            }
        }
    }
}
