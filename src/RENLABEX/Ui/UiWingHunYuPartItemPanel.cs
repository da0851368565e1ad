/*
 * Shows one part slot of the soul-feather screen: name, level, icon, quality frame, a selected
 * mark, a red point and either a normal or a max-level connection line. The owning designer sets
 * UiLogic and calls Init, then SetUp with a CSoulFeatherPartInfo. The stored info drives PartId,
 * ResetRedPoints and the click, which hands that info to the logic.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 魂羽铸魂界面的部位选择
    /// </summary>
    public class UiWingHunYuPartItemPanel : NGUIPanelBase
    {
        [Header("名字"), SerializeField] UILabel m_uiLabelName = null;

        [Tooltip("强化等级"), SerializeField] UILabel m_labelLevel = null;

        [Header("背饰图标"), SerializeField] UISprite m_spriteIcon = null;

        [Tooltip("背饰品质底框"), SerializeField] UISprite m_spriteBG = null;

        [Tooltip("选中状态图标"), SerializeField] GameObject m_objSelected = null;   // 选中就激活

        [Header("点击节点"), SerializeField] GameObject m_rootClick = null;

        [Tooltip("红点，默认隐藏"), SerializeField] GameObject m_objRedPoint = null;

        [Tooltip("默认连线"), SerializeField] GameObject m_objDefaultLine = null;

        [Tooltip("满级连线"), SerializeField] GameObject m_objMaxLine = null;

        UiWingHunYuPartLogic m_iLogic = null;

        CSoulFeatherPartInfo m_aPartInfo = null;

        /// <summary>
        /// Returns the slot id of the stored part info, or 0 before a successful SetUp or after
        /// Release.
        /// </summary>
        public int PartId
        {
            get
            {
                if (m_aPartInfo != null)
                {
                    return m_aPartInfo.nSoulFeatherSlotId;
                }
                return 0;
            }
        }

        public override void Init()
        {
            base.Init();

            m_iLogic = UiLogic as UiWingHunYuPartLogic;

            ToolsForUI.AddClickEvent(m_rootClick, OnClickPartItem);
        }

        public override void Release()
        {
            m_aPartInfo = null;
            m_iLogic = null;
            base.Release();
        }

        public void SetUp(CSoulFeatherPartInfo info)
        {
            // Rejected input leaves the previously stored info and display as they were.
            if (info == null || info.PartData == null)
                return;

            // Stored before the WingsData lookup, so PartId and clicks use this part even if the
            // lookup below fails and the display is not refreshed.
            m_aPartInfo = info;

            WingsData iWingData = null;
            // The part data's back_decoration_id keys the WingsData table; nothing is drawn when
            // it has no entry.
            AData<WingsData>.Dict.TryGetValue(info.PartData.back_decoration_id, out iWingData);
            if (iWingData == null)
                return;

            if (m_uiLabelName  != null)
            {
                m_uiLabelName.text = iWingData.Name;
            }

            if (m_labelLevel != null)
            {
                var level = 0;
                // Level comes from the player's wing with this WingsData id; a wing the player
                // does not have shows 0.
                var iWing = CGameMaster.Instance.MoudlePlay.LogicWing.GetWing(iWingData.iId);
                if (iWing != null)
                {
                    level = iWing.Level;
                }
                m_labelLevel.text = level.ToString();
            }

            SetIcon(m_spriteIcon, iWingData.nIconId);
            SetIcon(m_spriteBG, iWingData.Background);

            // Exactly one of the two lines is visible, chosen by IsLevelMax.
            CommonDesigner.SetObjectVisable(m_objDefaultLine, !info.IsLevelMax);
            CommonDesigner.SetObjectVisable(m_objMaxLine, info.IsLevelMax);

            CommonDesigner.SetObjectVisable(m_objRedPoint, info.IsCanUpgrade());
        }

        /// <summary>
        /// 隐藏连线
        /// </summary>
        public void HideLine()
        {
            // Both lines stay hidden until the next SetUp picks one again.
            CommonDesigner.SetObjectVisable(m_objMaxLine, false);
            CommonDesigner.SetObjectVisable(m_objDefaultLine, false);
        }

        /// <summary>
        /// 设置选中状态
        /// </summary>
        /// <param name="bIsSelect"></param>
        public void SetSelect(bool bIsSelect)
        {
            CommonDesigner.SetObjectVisable(m_objSelected, bIsSelect);
        }

        public void ResetRedPoints()
        {
            if (m_aPartInfo != null)
            {
                // Re-evaluates IsCanUpgrade on the stored info without redrawing anything else;
                // does nothing before SetUp.
                CommonDesigner.SetObjectVisable(m_objRedPoint, m_aPartInfo.IsCanUpgrade());
            }
        }

        void OnClickPartItem(GameObject go)
        {
            // Passes null when no part has been set up yet.
            m_iLogic.OnClickPartItem(m_aPartInfo);
        }
    }
}
