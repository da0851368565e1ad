/*
 * Fills one row of a union invade ranking with the rank, player name, union name and a value,
 * shown either as a formatted number or as a percentage. Ranks 1 to 3 swap the rank number for an
 * icon looked up in SourceData. SetSelfWithNoData and SetAllHashTags fill the row with
 * placeholders, the first for the local player. SetColorRed tints the name red for enemies and
 * caches the last choice, and Release blanks the texts and restores the tint so the row can be
 * filled again.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionInvadeRankListItem : NGUIPanelBase
    {
        [SerializeField]
        [Header("前三排名icon")]
        public UISprite myTopTreeRankIcon;

        [SerializeField]
        [Header("排行")]
        public UILabel myRank;

        [SerializeField]
        [Header("姓名")]
        public UILabel myName;

        [SerializeField]
        [Header("公会名")]
        public UILabel unionName;

        [SerializeField]
        [Header("伤害值")]
        public UILabel mykNumber;

        [SerializeField]
        [Tooltip("需要变化的Bg背景")]
        private UISprite m_uiBg;

        #region strhashtag

        /// <summary>
        /// Last tint applied by SetColorRed. It starts false, so a first SetColorRed(false) leaves
        /// the name colour untouched.
        /// </summary>
        private bool m_bIsEnemy = false;

        /// <summary>
        /// Placeholder shown for missing names, union names, ranks and values.
        /// </summary>
        const string strNone = "-";
        #endregion

        public void SetData(CUnionInvadeRankInfo info, bool isValuePercent = false)
        {
            if(info == null)
            {
                // A null info leaves the row showing whatever it held before.
                return;
            }
            
            SetData(info.RoleName, info.UnionName, info.Index, info.Value, isValuePercent);
        }

        public void SetBgIcon(int iconId)
        {
            SetIcon(m_uiBg, iconId);
        }

        public void SetData(string _Name, string _unionName, int _Rank, int _Value, bool isValuePercent = false)
        {
            if (myName != null)
                myName.text = _Name;

            if (unionName != null)
                unionName.text = _unionName;

            if (myRank != null)
                myRank.text = _Rank.ToString();

            if (null != mykNumber)
            {
                // Percent mode appends the sign to the raw integer, so 45 becomes "45%"; otherwise
                // CTools.ShowWPipecesOver formats the value.
                if (isValuePercent == false)
                    mykNumber.text = CTools.ShowWPipecesOver(_Value);
                else
                    mykNumber.text = _Value + "%";
            }

            // This runs after the rank text is written, so for ranks 1 to 3 that text is set but
            // then hidden in favour of the icon.
            ShowTopThreeSprite(_Rank);
        }

        public void SetSelfWithNoData()
        {
            // Row for the local player when they have no entry: the rank icon is hidden and the
            // rank label is shown holding a dash.
            if(myTopTreeRankIcon != null)
                CTools.SetActive(myTopTreeRankIcon.gameObject, false);

            if(myRank != null)
                CTools.SetActive(myRank.gameObject, true);

            if (myName != null)
            {
                // Reads the role and union straight from CGameMaster.Instance, falling back to the
                // dash when either info object is null.
                if((CGameMaster.Instance.MoudlePlay.RoleInfo != null))
                {
                    myName.text = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleName;
                }
                else
                {
                    myName.text = strNone;
                }
            }

            if (unionName != null)
            {
                if (CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo != null)
                {
                    unionName.text = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionName;
                }
                else
                {
                    unionName.text = strNone;
                }
            }

            if(myRank != null)
                myRank.text = strNone;
            if(mykNumber != null)
                mykNumber.text = "0";
        }

        public void SetAllHashTags()
        {
            if (myTopTreeRankIcon != null)
                CTools.SetActive(myTopTreeRankIcon.gameObject, false);

            if (myRank != null)
                CTools.SetActive(myRank.gameObject, true);

            if (myName != null)
            {
                myName.text = strNone;
            }

            if (unionName != null)
            {
                unionName.text = strNone;
            }

            if (myRank != null)
                myRank.text = strNone;
            if (mykNumber != null)
                mykNumber.text = strNone;
        }

        public override void Release()
        {
            if(myName != null){ myName.text = string.Empty; }
            if(unionName != null){ unionName.text = string.Empty; }
            if(myRank != null){ myRank.text = string.Empty; }
            if(mykNumber != null){ mykNumber.text = string.Empty;}
           
            // The colour only changes if the row was last tinted red, since SetColorRed returns
            // early when the state already matches.
            SetColorRed(false);

            base.Release();
        }

        public void SetColorRed(bool bIsEnemy)
        {
            // Skips the label write when the requested tint equals the cached state.
            if (m_bIsEnemy == bIsEnemy) return;

            m_bIsEnemy = bIsEnemy;

            Color colorEnemy = Color.white;
            if (bIsEnemy)
            {
                colorEnemy = Color.red;
            }

            if (myName != null)
            {
                myName.color = colorEnemy;
            }
        }

        private void ShowTopThreeSprite(int nRank)
        {
            if(this.myTopTreeRankIcon == null)
            {
                return;
            }

            // Any rank of 3 or less, including 0 or negative values, shows the icon and hides the
            // number. Only ranks 1, 2 and 3 assign a sprite below, so other values keep the icon's
            // previous sprite.
            if(nRank > 3)
            {
                CTools.SetActive(myTopTreeRankIcon.gameObject, false);
                if(this.myRank != null)
                {
                    CTools.SetActive(myRank.gameObject, true);
                }
            }
            else
            {
                CTools.SetActive(myTopTreeRankIcon.gameObject, true);
                if (this.myRank != null)
                {
                    CTools.SetActive(myRank.gameObject, false);
                }
            }

            // Each of the three ranks maps to its own SourceData entry, whose SourcePath is handed
            // to SetIcon.
            if (nRank == 1)
            {
                SetIcon(myTopTreeRankIcon, SourceData.Dict[91202309].SourcePath);
            }
            else if (nRank == 2)
            {
                SetIcon(myTopTreeRankIcon, SourceData.Dict[91202310].SourcePath);
            }
            else if (nRank == 3)
            {
                SetIcon(myTopTreeRankIcon, SourceData.Dict[91202311].SourcePath);
            }
        }
    }
}
