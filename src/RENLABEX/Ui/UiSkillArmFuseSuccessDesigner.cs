/*
 * Fills the arm fuse success window from the logic object's CArmItemInfo and closes it through the
 * confirm button. Init casts UiLogic to the success logic, wires the button to CloseWindow, runs
 * Setup with the logic's item and then calls base.Init. Setup writes the icon, quality frame, tag,
 * level, description and name into whichever widgets are assigned.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiSkillArmFuseSuccessDesigner : NGUIDesignerBase
    {
        #region Unity属性
        //--------标题--------
        [Header("标题")]
        public UILabel m_uiTitleLable = null;

        //--------纹章Icon--------
        [Header("纹章Icon")]
        public UISprite m_uiArmIcon = null;

        [TooltipAttribute("物品品质框")]
        public UISprite itemQuality = null;

        //--------纹章TagName--------
        [Header("纹章tag")]
        public UILabel m_uiArmTag = null;

        //--------纹章等级--------
        [Header("纹章等级")]
        public UILabel m_uiArmLevel = null;

        //--------纹章类型--------
        [Header("纹章类型")]
        public UILabel m_uiArmType = null;

        //--------纹章加成属性--------
        [Header("纹章加成属性")]
        public UILabel m_uiArmProperty = null;

        //--------确定按钮--------
        [Header("确定按钮")]
        public GameObject m_uiMakeSureBtn = null;

        //--------普通纹章特效挂点--------
        [SerializeField]
        [TooltipAttribute("普通纹章特效")]
        Transform m_traEffectRoot;

        //--------高级纹章特效挂点--------
        [SerializeField]
        [TooltipAttribute("高级纹章特效")]
        Transform m_traHighEffect;
        #endregion

        UiSkillArmFuseSuccessLogic m_iUiLogic = null;

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiSkillArmFuseSuccessLogic;

            ToolsForUI.AddClickEvent(m_uiMakeSureBtn, CloseWindow);

            // This line dereferences m_iUiLogic, so UiLogic must be a UiSkillArmFuseSuccessLogic
            // by the time Init runs.
            Setup(m_iUiLogic.ArmItemInfo);

            base.Init();
        }

        public void Setup(CArmItemInfo info)
        {
            if (info == null)
            {
                return;
            }

            // A null AModelData leaves every widget with its previous content, and each unassigned
            // widget is skipped. The tag comes from ArmGadData rather than AModelData.
            if (info != null && info.AModelData != null)
            {
                if (m_uiArmIcon != null)
                {
                    SetIcon(m_uiArmIcon, info.AModelData.icon);
                }

                if (itemQuality != null)
                {
                    SetQualityIcon(itemQuality, info.nQuality);
                }

                if (m_uiArmTag != null)
                {
                    m_uiArmTag.text = info.ArmGadData.TagName;
                }

                if (m_uiArmLevel != null)
                {
                    // The level gets a Lv. prefix, so an nLevel of 5 shows as Lv.5.
                    m_uiArmLevel.text = "Lv." + info.nLevel.ToString();
                }

                if (m_uiArmProperty != null)
                {
                    m_uiArmProperty.text = info.AModelData.desc;
                }

                if (m_uiArmType != null)
                {
                    m_uiArmType.text = info.AModelData.name;
                }

            }
        }

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// The clicked GameObject is ignored; closing is left to the logic object.
        /// </summary>
        public void CloseWindow(GameObject go)
        {
            m_iUiLogic.Close();
        }
    }
}
