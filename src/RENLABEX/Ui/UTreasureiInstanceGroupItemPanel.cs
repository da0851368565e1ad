/*
 * Sets up one chapter cell from its data and open flag, showing its texture, lock and
 * open-condition text. Clicking an open chapter asks the logic for difficulty info by chapter ID.
 * Clicking a locked one shows a notice chosen by the same open_level rules as the label. An
 * open_level of -1 gives no label text. Values above 1000000 use another text with 1000000
 * subtracted; other values are shown as they are.
 */
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    using UnityEngine;
    /// <summary>
    /// 宝藏副本的章节：背景图、锁和开启条件；开启的章节点击请求难度信息，未开启的提示开启条件
    /// </summary>
    public class UTreasureiInstanceGroupItemPanel : NGUIPanelBase
    {
        [SerializeField,
            Tooltip("背景图片")]
        private UITexture m_aInstanceCopyTexture;
        [SerializeField,
            Tooltip("锁")]
        public GameObject m_aLockObj;
        [SerializeField,
            Tooltip("点击区域")]
        public GameObject m_aBoxObj;
        [SerializeField,
            Tooltip("开启条件")]
        public UILabel m_aOpenCondition;

        private InstanceGroupData m_aInstanceGroupData;
        private UiTreasureInstanceLogic m_iUiLogic;
        private bool m_bIsOpen;

        /// <summary>
        /// Release removes the click handler added here, so each Init should be paired with one
        /// Release.
        /// </summary>
        public void Init(UiTreasureInstanceLogic logic, InstanceGroupData aData, bool isOpen)
        {
            base.Init();
            UiLogic = logic;
            m_iUiLogic = logic;
            m_bIsOpen = isOpen;
            m_aInstanceGroupData = aData;
            // The handler is added before the null check, so a cell without data still takes
            // clicks, which the click guard ignores.
            UIEventListener.Get(m_aBoxObj).onClick += OnClickOneInstanceGroup;

            if (m_aInstanceGroupData == null)
                return;

            SetTexture(m_aInstanceCopyTexture, m_aInstanceGroupData.copy_pic1);
            // The lock is visible only while the chapter is closed.
            CommonDesigner.SetObjectVisable(m_aLockObj, !m_bIsOpen);
            if (m_aOpenCondition != null)
            {
                if (m_bIsOpen)
                {
                    m_aOpenCondition.text = CTools.GetTextByStrID(90094555);
                }
                else if (m_aInstanceGroupData.open_level == -1)
                {
                    m_aOpenCondition.text = string.Empty;
                }
                else if (m_aInstanceGroupData.open_level > 1000000)
                {
                    // For example, an open_level of 1000050 is shown as 50.
                    m_aOpenCondition.text = CTools.GetTextByStrID(90094557, m_aInstanceGroupData.open_level - 1000000);
                }
                else
                {
                    m_aOpenCondition.text = CTools.GetTextByStrID(90094556, m_aInstanceGroupData.open_level);
                }
            }
        }

        public override void Release()
        {
            // Removes the same handler that Init added.
            UIEventListener.Get(m_aBoxObj).onClick -= OnClickOneInstanceGroup;
            m_aInstanceGroupData = null;
            m_iUiLogic = null;
            base.Release();
        }

        private void OnClickOneInstanceGroup(GameObject go)
        {
            // Clicks after Release, or on a cell with no data, do nothing.
            if (m_aInstanceGroupData == null || m_iUiLogic == null)
            {
                return;
            }
            if (m_bIsOpen)
            {
                m_iUiLogic.RequestInstanceDifficultInfo(m_aInstanceGroupData.iId);
            }
            else if (m_aInstanceGroupData.open_level == -1)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094560), 0, true, false);
            }
            else if (m_aInstanceGroupData.open_level > 1000000)
            {
                // Uses the same offset as the label, so 1000050 again gives 50.
                m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094559, m_aInstanceGroupData.open_level - 1000000), 0, true, false);
            }
            else
            {
                m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094558, m_aInstanceGroupData.open_level), 0, true, false);
            }
        }
    }
}
