/*
 * Dialog for choosing the dragon team's icon and background. ShowFinished passes the logic's group
 * info to SetUp, which previews the current pair, sets the selection to it, and builds two option
 * grids from the config ID lists. Clicking an option updates the selection and the preview, but
 * nothing is sent until confirm hands the selected pair to the logic. Close only asks the logic to
 * close the dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiSetDragonTeamIconDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 团队图标
        /// </summary>
        [SerializeField, Tooltip("团队图标")]
        private UISprite m_uiTeamIcon;

        /// <summary>
        /// 团队背景
        /// </summary>
        [SerializeField, Tooltip("团队背景")]
        private UISprite m_uiTeamBg;

        /// <summary>
        /// 图标列表
        /// </summary>
        [SerializeField, Tooltip("团队图标列表")]
        private UITable m_uiIconList;

        /// <summary>
        /// 背景列表
        /// </summary>
        [SerializeField, Tooltip("团队背景列表")]
        private UITable m_uiBgList;

        /// <summary>
        /// 确认button
        /// </summary>
        [SerializeField, Tooltip("确认")]
        private GameObject m_uiConfirm;

        /// <summary>
        /// 取消button
        /// </summary>
        [SerializeField, Tooltip("取消")]
        private GameObject m_uiClose;


        /// <summary>
        /// 选择图标的滑动
        /// </summary>
        [SerializeField, Tooltip("团队图标ScrollView")]
        private UIScrollView m_uiTeamIconScrollView;

        /// <summary>
        /// 选择背景图标的滑动
        /// </summary>
        [SerializeField, Tooltip("团队背景ScrollView")]
        private UIScrollView m_uiTeamBgScrollView;

        /// <summary>
        /// Option rows for the two grids; ClearPanelList may set them to null, which is why the
        /// builders check again.
        /// </summary>
        private List<UiSetDragonTeamSelectIconPanel> m_ltIcon = new List<UiSetDragonTeamSelectIconPanel>();
        private List<UiSetDragonTeamSelectIconPanel> m_ltIconBg = new List<UiSetDragonTeamSelectIconPanel>();

        /// <summary>
        /// The selection starts at the group's current values, is changed by the click callbacks,
        /// and is read by confirm.
        /// </summary>
        private int m_nSelectIcon;
        private int m_nSelectBg;

        /// <summary>
        /// Group info given to SetUp; the grid builders use it to mark the current options, and a
        /// null value stops SetUp before the grids are built.
        /// </summary>
        private MyDragonGroupMajorInfo m_aDragonTeamParam;

        private UiSetDragonTeamIconLogic m_iUiLogic;

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiSetDragonTeamIconLogic;
            base.Init();
        }

        /// <summary>
        /// The dialog is filled once showing has finished rather than in Init.
        /// </summary>
        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                SetUp(m_iUiLogic.DragonGroupMajorInfo);
            }
            base.ShowFinished();
        }

        public void SetUp(MyDragonGroupMajorInfo aModel)
        {
            m_aDragonTeamParam = aModel;
            if (m_aDragonTeamParam == null)
            {
                return;
            }
            // The preview sprites show the group's current icon and background before any click.
            if (m_uiTeamIcon != null)
            {
                SetIcon(m_uiTeamIcon, m_aDragonTeamParam.iconId);
            }

            if (m_uiTeamBg != null)
            {
                SetIcon(m_uiTeamBg, m_aDragonTeamParam.iconBackGround);
            }

            // The selection is seeded so that confirming without clicking sends the unchanged
            // pair.
            m_nSelectIcon = m_aDragonTeamParam.iconId;
            m_nSelectBg = m_aDragonTeamParam.iconBackGround;

            InitIconList();
            InitBgList();
            
            if (m_uiConfirm != null)
            {
                UIEventListener.Get(m_uiConfirm).onClick = OnClickConfirm;
            }

            if (m_uiClose != null)
            {
                UIEventListener.Get(m_uiClose).onClick = OnClickClose;
            }
        }

        /// <summary>
        /// Sends the selected pair to the logic whether or not it differs from the current one.
        /// </summary>
        void OnClickConfirm(GameObject go)
        {
            if (UiLogic == null)
            {
                return;
            }

            m_iUiLogic.SetIcon(m_nSelectIcon, m_nSelectBg);
        }

        /// <summary>
        /// True when either choice differs from the group's values; for example, icon 3 changed to
        /// 5 with the same background gives true.
        /// </summary>
        bool BSendSetIcon()
        {
            
            if(m_nSelectIcon != m_aDragonTeamParam.iconId ||  m_nSelectBg != m_aDragonTeamParam.iconBackGround)
            {
                return true;
            }

            return false;
        }

        void OnClickClose(GameObject go)
        {
            if (UiLogic == null)
            {
                return;
            }
            m_iUiLogic.Close();
        }

        /// <summary>
        /// Clears both option grids through the logic that created them.
        /// </summary>
        public override void Release()
        {
            if (UiLogic != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltIcon, UiLogic);
                ToolsForUI.ClearPanelList(ref m_ltIconBg, UiLogic);
            }
        }

        /// <summary>
        /// 图标列表
        /// </summary>
        void InitIconList()
        {
            if (m_uiIconList == null || UiLogic == null)
                return;

            // The old options are cleared before the rebuild.
            ToolsForUI.ClearPanelList(ref m_ltIcon, UiLogic);

            //创建内部图标
            List<int> aItemList = GameConfigData.Get().DragonTeamSetIconList;
            if (aItemList == null)
                return;

            if (m_ltIcon == null)
            {
                m_ltIcon = new List<UiSetDragonTeamSelectIconPanel>();
            }

            GameObject aObj;
            UiSetDragonTeamSelectIconPanel aPanel;
            for (int i = 0; i < aItemList.Count; i++)
            {
                // One option per configured icon ID, in config order.
                aObj = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupSelectIcon_SignModel.prefab", m_uiIconList.transform);
                if (aObj == null)
                {
                    continue;
                }

                aPanel = aObj.GetComponent<UiSetDragonTeamSelectIconPanel>();
                if(aPanel == null)
                {
                    // An instance without the option component is removed rather than left in the
                    // grid.
                    UiLogic.RemovePanel(aObj);
                    continue;
                }
                // The true flag marks this as an icon option (the background grid passes false);
                // clicks report the ID to OnCilckIcon.
                aPanel.SetUp(aItemList[i], true, OnCilckIcon);
                // The option matching the group's current icon starts marked; if an ID appears
                // twice in config, both copies are marked.
                if (aItemList[i] == m_aDragonTeamParam.iconId)
                {
                    aPanel.Set(true);
                }
                // The transform is reset so that the table's Reposition places the option.
                aPanel.transform.localPosition = Vector3.zero;
                aPanel.transform.localScale = Vector3.one;

                m_ltIcon.Add(aPanel);
            }

            m_uiIconList.Reposition();
            if (m_uiTeamIconScrollView != null)
            {
                m_uiTeamIconScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// 点击选择图标按钮
        /// </summary>
        /// <param name="nId"></param>
        void OnCilckIcon(int nId)
        {
            // Clicking the option that is already selected does nothing; otherwise the selection
            // and the preview both change.
            if (m_nSelectIcon == nId)
            {
                return;
            }
            m_nSelectIcon = nId;

            if(m_uiTeamIcon != null)
            {
                SetIcon(m_uiTeamIcon, m_nSelectIcon);
            }
        }

        /// <summary>
        /// Builds the background grid the same way InitIconList builds the icon grid, using the
        /// background config list and prefab.
        /// </summary>
        void InitBgList()
        {
            if (m_uiBgList == null || UiLogic == null)
                return;

            ToolsForUI.ClearPanelList(ref m_ltIconBg, UiLogic);

            //创建内部背景
            List<int> aItemList = GameConfigData.Get().DragonTeamSetIconBgList;
            if (aItemList == null)
                return;

            if (m_ltIconBg == null)
            {
                m_ltIconBg = new List<UiSetDragonTeamSelectIconPanel>();
            }

            GameObject aObj;
            UiSetDragonTeamSelectIconPanel aPanel;
            for (int i = 0; i < aItemList.Count; i++)
            {
                aObj = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupSelectIcon_BGModel.prefab", m_uiBgList.transform);
                if (aObj == null)
                {
                    continue;
                }

                aPanel = aObj.GetComponent<UiSetDragonTeamSelectIconPanel>();
                if (aPanel == null)
                {
                    UiLogic.RemovePanel(aObj);
                    continue;
                }
                aPanel.SetUp(aItemList[i], false, OnCilckIconBg);
                if (aItemList[i] == m_aDragonTeamParam.iconBackGround)
                {
                    aPanel.Set(true);
                }
                aPanel.transform.localPosition = Vector3.zero;
                aPanel.transform.localScale = Vector3.one;

                m_ltIconBg.Add(aPanel);
            }

            m_uiBgList.Reposition();
            if (m_uiTeamBgScrollView != null)
            {
                m_uiTeamBgScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// 点击背景按钮
        /// </summary>
        /// <param name="nBg"></param>
        void OnCilckIconBg(int nBg)
        {
            // Repeating the current background is ignored; a new ID updates the selection and the
            // background preview.
            if (m_nSelectBg == nBg)
            {
                return;
            }

            m_nSelectBg = nBg;

            if (m_uiTeamBg != null)
            {
                SetIcon(m_uiTeamBg, m_nSelectBg);
            }
        }
    }
}
