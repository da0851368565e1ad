/*
 * Displays one row of the union war ranking: name, rank, kill count and points. The top three
 * ranks swap the rank number for a medal icon, and SetColorRed tints the name red for enemies. The
 * UnionWarRankInfo overload of SetData forwards that object's fields to the field-by-field
 * overload. Release blanks the labels and resets the name color.
 */
using UnityEngine;
using LiteNet;
using ProtoBuf;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;

using RENLABEX.Data;


namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionWarRankListItem : NGUIPanelBase {

        public UISprite myTopTreeRankIcon;

        public UILabel myName;
        public UILabel myRank;
        public UILabel mykNumber;
        public UILabel myPoints;

        /// <summary>
        /// Holds the first SetData argument, which the UnionWarRankInfo overload fills with RoleId.
        /// </summary>
        private int m_nSpriteId;
        /// <summary>
        /// Because SetColorRed(false) on a fresh row returns early, the name keeps its prefab color
        /// until the first call with true.
        /// </summary>
        private bool m_bIsEnemy = false;

        public void SetData(UiUnionWarRankListPanel.UnionWarRankInfo _data) {
            // Num1 is passed as the kill count and Points1 as the points.
            SetData(_data.RoleId, _data.RoleName, _data.Rank, _data.Num1, _data.Points1);
        }

        public void SetData(int _SpriteId,string _Name,int _Rank,int _KillNum,int _Points) {
            m_nSpriteId = _SpriteId;
            if(myName != null) {
                this.myName.text = _Name;
            }
            if(myRank != null) {
                this.myRank.text = _Rank.ToString();
            }
            if(mykNumber != null) {
                this.mykNumber.text = _KillNum.ToString();
            }
            if(myPoints != null) {
                this.myPoints.text = _Points.ToString();
            }
            ShowTopThreeSprite(_Rank);
        }

        public void Show() {
            gameObject.SetActive(true);
        }

        public void Hide() {
            gameObject.SetActive(false);
        }

        public override void Release() {
            if(myName != null) {
                this.myName.text = string.Empty;
            }
            if(myRank != null) {
                this.myRank.text = string.Empty;
            }
            if(mykNumber != null) {
                this.mykNumber.text = string.Empty;
            }
            if(myPoints != null) {
                this.myPoints.text = string.Empty;
            }
            // Resets the enemy state; the name is rewritten to white only if it was red.
            SetColorRed(false);
            base.Release();
        }

        public void SetColorRed(bool bIsEnemy) {
            // Color is written only when the state changes.
            if(this.m_bIsEnemy == bIsEnemy)
                return;

            this.m_bIsEnemy = bIsEnemy;
            Color tempColor = Color.white;

            if(bIsEnemy) {
                tempColor = Color.red;
            }

            if(this.myName != null) {
                this.myName.color = tempColor;
            }
        }

        private void ShowTopThreeSprite(int nRank) {
            if(this.myTopTreeRankIcon == null) {
                return;
            }
            // Ranks 1 to 3 show a medal and hide the number; larger ranks do the reverse. Zero or
            // negative ranks show the number and hide the medal.
            if(nRank > 3 || nRank < 1) {
                CTools.SetActive(this.myTopTreeRankIcon.gameObject,false);

                if(this.myRank != null) {
                    CTools.SetActive(this.myRank.gameObject,true);
                }
            } else {
                CTools.SetActive(this.myTopTreeRankIcon.gameObject,true);

                if(this.myRank != null) {
                    CTools.SetActive(this.myRank.gameObject,false);
                }
                if(nRank == 1) { //金牌
                    // Each medal's sprite path comes from a fixed SourceData entry; the dictionary
                    // indexer throws if that entry is absent.
                    SetIcon(this.myTopTreeRankIcon,AData<SourceData>.Dict[91202309].SourcePath);
                } else if(nRank == 2) {
                    SetIcon(this.myTopTreeRankIcon,AData<SourceData>.Dict[91202310].SourcePath);
                } else if(nRank == 3) {
                    SetIcon(this.myTopTreeRankIcon,AData<SourceData>.Dict[91202311].SourcePath);
                }
            }
        }
    }
}
