/*
 * Drives the snowman main window. Once shown, it fills the stage and progress labels from the
 * current snowman and gives each child panel its snow type. After that it keeps them current by
 * reacting to snowman status events and bag events. Init resolves the logic object and subscribes
 * both handlers, and Release removes the same two handlers, so the pair must stay matched. A
 * status update refreshes the labels and every panel's required item, while a bag update refreshes
 * only the required items.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 雪人制作 设置界面的Script.
    /// <para>  ==EntityPrefab的路径为：Source_Prefab/package_ui_snowman/snowman_MainUi.prefab ==</para>
    /// <para>Created by AutoMaker.exe, please don't modify it by yourself!</para>
    /// </summary>
    public class UiSnowManDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 关闭按钮.
        /// </summary>
        [Header("关闭按钮")]
        [SerializeField]
        private GameObject m_uiCloseBtn = null;

        /// <summary>
        /// Shows the current stage as current over maximum inside a localized template.
        /// </summary>
        [Header("当前阶段")]
        [SerializeField]
        private UILabel m_uiCurStageLabel = null;

        /// <summary>
        /// Shows the current snowman's progress value as a whole-number percentage.
        /// </summary>
        [Header("当前进度")]
        [SerializeField]
        private UILabel m_uiCurProgressLabel = null;

        /// <summary>
        /// The panel at index i is bound to snow type i + 1, so the order of this array in the
        /// inspector decides which panel shows which type.
        /// </summary>
        [Header("Panel列表")]
        [SerializeField]
        private UiSnowManPanel[] arrSnowManPanels = null;

        /// <summary>
        /// UiLogic的引用.
        /// </summary>
        private UiSnowManMainLogic m_iLogic;

        #region 继承类的逻辑

        /// <summary>
        /// 初始化.
        /// </summary>
        public override void Init()
        {
            // The logic reference is resolved once and kept, so a later Init reuses it instead of
            // casting UiLogic again.
            if (null == m_iLogic)
            {
                m_iLogic = UiLogic as UiSnowManMainLogic;
            }

            if (null != m_iLogic)
            {
                m_iLogic.MoudlePlay.LogicSnowMan.EventSnowStatusUpdate += UpdateSnowStatus;
                m_iLogic.MoudlePlay.ItemLogic.EventOnBagUpdate += new CLogicItem.DelegateUpdateBag(OnBagUpdate);
            }

            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);

            base.Init();
        }

        /// <summary>
        /// 完全显示后.
        /// </summary>
        public override void ShowFinished()
        {
            ShowUI();

            base.ShowFinished();
        }

        /// <summary>
        /// 释放.
        /// </summary>
        public override void Release()
        {
            if (null != m_iLogic)
            {
                m_iLogic.MoudlePlay.LogicSnowMan.EventSnowStatusUpdate -= UpdateSnowStatus;
                // Removing with a freshly built delegate still detaches the handler added in Init,
                // because delegate equality compares target and method, not the instance.
                m_iLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= new CLogicItem.DelegateUpdateBag(OnBagUpdate);
            }

            base.Release();
        }

        #endregion

        void ShowUI()
        {
            ShowCurProgress();

            ShowSnowManPanel();
        }

        void ShowCurProgress()
        {
            // When there is no current snowman, both labels keep whatever text they already had.
            if (null != m_iLogic.MoudlePlay.LogicSnowMan.CurSnowMan)
            {
                if (null != m_uiCurStageLabel)
                {
                    // The stage reads as current over maximum, for example 2/5, and is inserted
                    // into the localized text.
                    string stage = m_iLogic.MoudlePlay.LogicSnowMan.CurSnowMan.CurStage.ToString() + "/" + m_iLogic.MoudlePlay.LogicSnowMan.MaxStage.ToString();
                    m_uiCurStageLabel.text = CTools.GetTextByStrID(90178086, stage);
                }
                if (null != m_uiCurProgressLabel)
                {
                    // CurValue is truncated rather than rounded, so 37.8 shows as 37%.
                    string progress = ((int)m_iLogic.MoudlePlay.LogicSnowMan.CurSnowMan.CurValue).ToString() + "%";
                    m_uiCurProgressLabel.text = CTools.GetTextByStrID(90178087, progress);
                }
            }
        }

        void ShowSnowManPanel()
        {
            if (null != arrSnowManPanels &&
                arrSnowManPanels.Length > 0)
            {
                for (int iIndex = 0; iIndex < arrSnowManPanels.Length; iIndex++)
                {
                    // The offset of one maps index 0 to Type1, 1 to Type2 and 2 to Type3, and the
                    // panel's SetData only handles those three types.
                    arrSnowManPanels[iIndex].SetData(m_iLogic, (ESnowType)(iIndex + 1));
                }
            }
        }

        void UpdateSnowStatus()
        {
            ShowCurProgress();

            if (null != arrSnowManPanels && arrSnowManPanels.Length > 0)
            {
                for (int iIndex = 0; iIndex < arrSnowManPanels.Length; iIndex++)
                {
                    arrSnowManPanels[iIndex].ShowCurNeedItem(m_iLogic, (ESnowType)(iIndex + 1));
                }
            }
        }


        /// <summary>
        /// Both bag arguments are ignored, and any bag change just recounts the required item for
        /// each panel.
        /// </summary>
        void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            if (null != arrSnowManPanels && arrSnowManPanels.Length > 0)
            {
                for (int iIndex = 0; iIndex < arrSnowManPanels.Length; iIndex++)
                {
                    arrSnowManPanels[iIndex].ShowCurNeedItem(m_iLogic, (ESnowType)(iIndex + 1));
                }
            }
        }

        #region 点击事件

        private void OnClickClose(GameObject go)
        {
            // Closing goes through the logic object rather than hiding this view directly.
            m_iLogic.Close();
        }

        #endregion



    }


}
