/*
 * Shows the mount level-up window: licence name, load, a progress bar with its label, and three
 * ride-book item slots with their use counts. Init takes the typed logic, subscribes to its
 * data-changed event, and refreshes right away; every later event redraws all fields from the
 * logic. Release unsubscribes the same handler.
 */
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 坐骑升级面板UI;
    /// </summary>
    public class UiMountsLevelupWindowDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("道具数组")]
        public UiMountSkillBookPanel[] m_uiSkillBooks;

        [SerializeField, Tooltip("驾驶等级")]
        public UILabel m_uilicenseName;

        [SerializeField, Tooltip("负载")]
        public UILabel m_uiFreeweight;

        [SerializeField, Tooltip("进度条")]
        public UIProgressBar m_uiProgress;

        [SerializeField, Tooltip("经验值或者提示开启")]
        public UILabel m_uiBarLabel;

        /// <summary>
        /// Set by a direct cast in Init, so UiLogic must be a UiMountsLevelupWindowLogic, and Init
        /// must run before Release uses it.
        /// </summary>
        private UiMountsLevelupWindowLogic m_LevelupWindowLogic;

        public override void Init()
        {
            base.Init();
            m_LevelupWindowLogic = (UiMountsLevelupWindowLogic)UiLogic;
            // Subscribed before the first refresh, so any later change raised by the logic redraws
            // the window; Release removes exactly this handler.
            m_LevelupWindowLogic.EventUpLevelupdata += UpDataLevelup;
            UpDataLevelup();

            if(m_uiSkillBooks[0] != null)
            m_uiSkillBooks[0].Init();

            if (m_uiSkillBooks[1] != null)
            m_uiSkillBooks[1].Init();

            if (m_uiSkillBooks[2] != null)
            m_uiSkillBooks[2].Init();
        }

        private void UpItemUseInfo()
        {
            // Works only with exactly three book slots and reads rideBooks[0..2] directly, so the
            // config must hold at least three ride books.
            if (m_LevelupWindowLogic != null && m_uiSkillBooks.Length == 3)
            {
                GameConfigData.RideBook[] rideBooks = GameConfigData.Get().arrRideBook;
                // Use counts start at 0 for every slot. For example, a use entry with itemId equal
                // to rideBooks[1].nID and currUseNum 5 sets slot 1 to 5, while slots 0 and 2 stay
                // 0; when two entries match one book, the later one wins.
                int[] itemvalue = new int[3];
                if (m_LevelupWindowLogic.m_ItemUseInfo != null)
                {
                    // Use counts are indexed by the matching book among the first three. An entry
                    // whose id matches none of them is ignored.
                    for (int j = 0; j < m_LevelupWindowLogic.m_ItemUseInfo.Length; j++)
                    {
                        for (int i = 0; i < rideBooks.Length && i < itemvalue.Length; i++)
                        {
                            if (m_LevelupWindowLogic.m_ItemUseInfo[j].itemId == rideBooks[i].nID)
                            {
                                itemvalue[i] = m_LevelupWindowLogic.m_ItemUseInfo[j].currUseNum;
                            }
                        }
                    }
                }

                if (m_uiSkillBooks[0] != null)
                {
                    // Each slot gets its book id, the current use count and that book's configured
                    // nNember, together with the logic.
                    m_uiSkillBooks[0].SetData(rideBooks[0].nID, itemvalue[0], rideBooks[0].nNember, m_LevelupWindowLogic);
                }
                if (m_uiSkillBooks[1] != null)
                {
                    m_uiSkillBooks[1].SetData(rideBooks[1].nID, itemvalue[1], rideBooks[1].nNember, m_LevelupWindowLogic);
                }
                if (m_uiSkillBooks[2] != null)
                {
                    m_uiSkillBooks[2].SetData(rideBooks[2].nID, itemvalue[2], rideBooks[2].nNember, m_LevelupWindowLogic);
                }
            }
        }

        private void UpDataLevelup()
        {
            // The book slots are refreshed before the labels and progress bar, which are copied
            // straight from the logic's fields.
            UpItemUseInfo();
            m_uilicenseName.text = m_LevelupWindowLogic.m_sLicenseName;
            m_uiFreeweight.text = m_LevelupWindowLogic.m_sFreeweight;
            m_uiProgress.value = m_LevelupWindowLogic.m_fProgress;
            m_uiBarLabel.text = m_LevelupWindowLogic.m_sBarLabel;
        }

        public override void Release()
        {
            m_LevelupWindowLogic.EventUpLevelupdata -= UpDataLevelup;
            base.Release();
        }
    }
}
