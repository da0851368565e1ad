/*
 * Fills one row of the vitality ranking with a role's name, score, fire count and question count,
 * and shows the rank either as text or as a sprite. The list and the self row in the vitality
 * panel both call Setup with a one-based rank.
 */
namespace RENLABEX.Ui {
    using RENLABEX.Game;
    using UnityEngine;

    public class UiVitalityInfoPanel : NGUIPanelBase
    {
        [Header("添火数量"), SerializeField]
        private UILabel m_uiLabelFire;
        [Header("姓名"), SerializeField]
        private UILabel m_uiLabelName;
        [Header("排名"), SerializeField]
        private UILabel m_uiLabelRank;
        [Header("答题数量"), SerializeField]
        private UILabel m_uiLabelQuesetion;
        [Header("积分"), SerializeField]
        private UILabel m_uiLabelnScore;
        [Header("排名图片"), SerializeField]
        private UISprite theCounts_sprite;

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// A null role leaves every widget unchanged, and each missing label is skipped on its own.
        /// </summary>
        public void Setup(CUnionPartyBuildInfo.CVitalityOneRoleInfo aVitalityInfo, int nRank = 0)
        {
            if (aVitalityInfo != null)
            {
                if (m_uiLabelRank != null)
                {
                    this.m_uiLabelRank.text = nRank.ToString();
                    // The rank number shows only above third place; ranks 1 to 3 use the sprite
                    // instead.
                    ToolsForUI.FastSetActive(this.m_uiLabelRank, (nRank > 3) ? true : false);
                }
                if (theCounts_sprite != null)
                {
                    SetTheIconShow(nRank);
                }
                if (this.m_uiLabelName != null)
                {
                    this.m_uiLabelName.text = aVitalityInfo.strName;
                }
                if (this.m_uiLabelnScore != null)
                {
                    this.m_uiLabelnScore.text = aVitalityInfo.nScore.ToString();
                }
                if (this.m_uiLabelFire != null)
                {
                    this.m_uiLabelFire.text = aVitalityInfo.nFire.ToString();
                }
                if (this.m_uiLabelQuesetion != null)
                {
                    this.m_uiLabelQuesetion.text = aVitalityInfo.nQuesetion.ToString();
                }
            }
        }

        public override void Release()
        {
            base.Release();
        }

        void SetTheIconShow(int _theID)
        {
            if (theCounts_sprite == null)
            {
                return;
            }
            // The sprite is hidden first, so ranks above 3 leave it off.
            CTools.SetActive(theCounts_sprite.gameObject, false);
            if (_theID <= 3)
            {
                // Each of the top three ranks gets its own icon by sprite id before the sprite is
                // shown.
                switch (_theID)
                {
                    case 1:
                        SetIcon(theCounts_sprite, 0x56fa56a, null, false);
                        break;
                    case 2:
                        SetIcon(theCounts_sprite, 0x56fa56b, null, false);
                        break;
                    case 3:
                        SetIcon(theCounts_sprite, 0x56fa56c, null, false);
                        break;
                }
                CTools.SetActive(theCounts_sprite.gameObject, true);
            }
        }
    }
}
