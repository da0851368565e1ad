/*
 * Shows the icon for one hole in a treasure chart. The hole type selects a five-elements picture
 * from the config. The hole itself is fetched from the game's treasure logic by treasure ID and
 * hole index. An unlocked hole shows its element picture and a locked or missing hole shows a
 * fixed icon. A hole type with no configured picture clears the sprite instead.
 */
namespace RENLABEX.Ui
{
    using RENLABEX;
    using RENLABEX.Data;
    using LiteExtra;
    using LitJson;
    using message;
    using System.Net.Mail;
    using UnityEngine;
    using UnityEngine.UI;

    public class UiNationalTreasureChartStuntPreviewConditionItemPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("五行图标")]
        private UISprite m_sprIcon;

        /// <summary>
        /// The hole found by the last SetItem call, kept until the next call replaces it.
        /// </summary>
        private StarHole m_iStarHole;

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        public void SetItem(int nTreasureID, int nHoleType, int nHoleIndex)
        {
            if(NationalTreasureConfigData.Get().dicFiveElementsPictureChart != null
                && NationalTreasureConfigData.Get().dicFiveElementsPictureChart.ContainsKey(nHoleType))
            {
                int icon = NationalTreasureConfigData.Get().dicFiveElementsPictureChart[nHoleType];

                // Whether the hole is unlocked is read fresh on every SetItem call, so calling
                // SetItem again refreshes the icon after the hole's state changes.
                this.m_iStarHole = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.GetNationalTreasureHole(nTreasureID, nHoleIndex);
                if (null != this.m_iStarHole && this.m_iStarHole.unlocked)
                {
                    base.SetIcon(this.m_sprIcon, icon, null, false);
                }
                else
                {
                    // A null hole is treated the same as a locked one.
                    base.SetIcon(this.m_sprIcon, 91205228, null, false);
                }
            }
            else if(null != this.m_sprIcon)
            {
                // Clearing the sprite name leaves the slot blank when the hole type has no picture
                // entry.
                this.m_sprIcon.spriteName = null;
            }
        }
    }
}
