/*
 * Shows one dragon-team peculiarity: its name, its property tips, and the group level still needed
 * to open it. Init subscribes to the logic's EventOpenFinish, which moves this window under the
 * logic's parent transform, and Release unsubscribes. ShowFinished fills the labels from the
 * logic's Template through SetUp.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 龙团特性查看设计稿
    /// </summary>
    public class UiDragonTeamFunctionDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("当前名字")]
        UILabel m_uiFunctionName;
        [SerializeField]
        [Tooltip("当前属性")]
        UILabel m_uiNewProperty;
        [SerializeField]
        [Tooltip("当前开启说明")]
        UILabel m_uiNewOpenExplain;

        UiDragonTeamPeculiarityLogic m_iUiLogic;

        MyDragonGroupMajorInfo aDragonGroupMajorInfo;

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiDragonTeamPeculiarityLogic;
            if (null != m_iUiLogic)
            {
                // Subscribes only when UiLogic is a UiDragonTeamPeculiarityLogic; otherwise
                // OpenFinish never runs and ShowFinished skips SetUp.
                m_iUiLogic.EventOpenFinish += OpenFinish;
            }
            base.Init();
        }

        public override void Release()
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.EventOpenFinish -= OpenFinish;
            }
            base.Release();
        }

        private void OpenFinish()
        {
            if (null != m_iUiLogic && null != m_iUiLogic.m_trsParent)
            {
                // Reparents the window under the logic's target transform and zeroes its local
                // position, so it sits at that anchor's origin.
                transform.parent = m_iUiLogic.m_trsParent;
                transform.localPosition = Vector3.zero;
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            if (null != m_iUiLogic)
            {
                SetUp(m_iUiLogic.Template);
            }
        }

        /// <summary>
        /// 初始化特性Item数据
        /// </summary>
        public void SetUp(DragonTeamPeculiarityData aData)
        {
            if (null == aData)
            { return; }

            // The group info comes from the logic, not from aData, and is kept in a field.
            aDragonGroupMajorInfo = m_iUiLogic.DragonGroupMajorInfo;

            if (null != m_uiFunctionName)
            {
                m_uiFunctionName.text = CTools.GetTextByStrID(aData.nName);
            }
            if (null != m_uiNewProperty)
            {
                m_uiNewProperty.text = aData.GetPeculiarityTipsById();
            }

            if (null != m_uiNewOpenExplain)
            {
                // The explanation label is always made visible, even when its text is set to empty
                // below.
                CommonDesigner.SetObjectVisable(m_uiNewOpenExplain.gameObject, true);
                // The requirement text is shown only while the open level is above the group
                // level: open level 5 with group level 3 shows the text with 5 as its argument,
                // and 3 with 3 gives an empty string.
                m_uiNewOpenExplain.text = aData.nOpenPeculiarityLevel > aDragonGroupMajorInfo.grouplevel ? CTools.GetTextByStrID(90095625, aData.nOpenPeculiarityLevel) : string.Empty;
            }
        }
    }
}
