/*
 * Detail popup for one dragon team, filled on ShowFinished from CheckLogic.DragonTeamInfo. It sets
 * the header widgets and builds one member row per groupMember entry from a prefab under the
 * member table. A groupSate of 1 is handled as preparation, which shows the state label and hides
 * the level switch and the apply button. The apply button shows only outside preparation and when
 * CheckLogic.bApply is true, and it hides itself once clicked. Member rows are cleared and each
 * released before every rebuild.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Ui;
using message;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UIDragonTeamCheckDesigner : NGUIDesignerBase 
    {
        #region 面板控件
        [SerializeField]
        [Header("关闭Btn")]
        /// <summary> 关闭Btn </summary>
        private GameObject m_CloseBtn;
        [SerializeField]
        [Header("成员列表挂点")]
        /// <summary> 成员列表Item挂点 </summary>
        private UITable m_MemberItemTable;
        [SerializeField]
        [Header("成员列表Scroll")]
        private UIScrollView m_MemberItemScroll;
        [SerializeField]
        [Header("团Icon")]
        /// <summary> 团Icon </summary>
        private UISprite m_TeamIcon;
        [SerializeField]
        [Header("寻龙团Icon背景")]
        private UISprite m_TeamBg;
        [SerializeField]
        [Header("团Name")]
        /// <summary> 团Name </summary>
        private UILabel m_TeamName;
        [SerializeField]
        [Header("团状态")]
        /// <summary> 团状态 </summary>
        private UILabel m_TeamState;
        [SerializeField]
        [Header("团人数")]
        /// <summary> 团人数 </summary>
        private UILabel m_MemberNum;
        [SerializeField]
        [Header("宣言")]
        /// <summary> 宣言 </summary>
        private UILabel m_TeamManifesto;

        [SerializeField]
        [Header("寻龙团等级")]
        private UILabel m_uiDragonTeamLevel;

        [SerializeField]
        [Header("寻龙团等级开关")]
        private GameObject m_uiDragonTeamLevelSwitch;

        [SerializeField]
        [Header("申请加入按钮")]
        private GameObject m_uiApplyBtn;
        #endregion

        #region 变量
        private UIDragonTeamCheckLogic CheckLogic;
        private List<UIDragonMemberItemPanel> MemberItemList = new List<UIDragonMemberItemPanel>();
        #endregion

        #region 初始化/释放
        public override void Init()
        {
            // InitUI reads DragonTeamInfo through this cast without a null check, so UiLogic must
            // be a UIDragonTeamCheckLogic.
            CheckLogic = UiLogic as UIDragonTeamCheckLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            InitUI();
        }

        public override void Release()
        {
            base.Release();
        }
        #endregion

        /// <summary>
        /// 初始化界面
        /// </summary>
        void InitUI()
        {
            // Events and rows are set up every time the panel finishes showing, not once in Init.
            RegisterEvents();
            DynamicLoadMemberItem();
            SetIcon(m_TeamIcon, CheckLogic.DragonTeamInfo.simpleInfo.groupIcon);
            SetIcon(m_TeamBg, CheckLogic.DragonTeamInfo.simpleInfo.iconBackGround);
            m_TeamName.text = CheckLogic.DragonTeamInfo.simpleInfo.groupName;
            // groupSate is used as spelled in the message type, and a value of 1 means
            // preparation.
            bool bPrepare = CheckLogic.DragonTeamInfo.simpleInfo.groupSate == 1;
            if (m_TeamState != null)
            {
                CommonDesigner.SetObjectVisable(m_TeamState.gameObject, bPrepare);
            }
            CommonDesigner.SetObjectVisable(m_uiDragonTeamLevelSwitch, !bPrepare);
            if (m_uiApplyBtn != null)
            {
                CommonDesigner.SetObjectVisable(m_uiApplyBtn, !bPrepare && CheckLogic.bApply);
                // Assigning onClick directly replaces any earlier delegate, so repeated InitUI
                // calls leave exactly one apply handler.
                UIEventListener.Get(m_uiApplyBtn).onClick = ApplyDragonTeam;
            }

            if (!bPrepare && m_uiDragonTeamLevel != null)
            {
                m_uiDragonTeamLevel.text = CheckLogic.DragonTeamInfo.simpleInfo.grouplevel.ToString();
            }

            // For example, a groupSize of 4 with a maximum of 10 shows "4/10".
            m_MemberNum.text = CheckLogic.DragonTeamInfo.simpleInfo.groupSize + "/" + GameConfigData.Get().DragonTeamMaxRoleNum;
            m_TeamManifesto.text = CheckLogic.DragonTeamInfo.simpleInfo.content;
        }

        void ApplyDragonTeam(GameObject go)
        {
            if (CheckLogic != null)
            {
                CheckLogic.ApplyTeam();
            }
            // The button is hidden even when CheckLogic is null and no request was sent.
            CommonDesigner.SetObjectVisable(m_uiApplyBtn,false);
        }

        #region 动态加载Item
        void DynamicLoadMemberItem()
        {
            // The old rows are cleared first so that the row count matches the current groupMember
            // list. When that list is empty, the table is left empty and not repositioned.
            ClearList();
            if(m_MemberItemTable != null && CheckLogic.DragonTeamInfo.groupMember.Count > 0)
            {
                // AddPanelList calls this for each created row with its index, and the index
                // selects the matching groupMember entry.
                DelegateNGUIDesignerUpdatePanel<UIDragonMemberItemPanel> FinishedJob = (vPanel, nIndex) =>
                {
                    if (vPanel != null)
                    {
                        vPanel.UiLogic = UiLogic;
                        vPanel.Init();
                        vPanel.InitData(CheckLogic.DragonTeamInfo.groupMember[nIndex]);
                    }
                };

                ToolsForUI.AddPanelList<UIDragonMemberItemPanel>(ref MemberItemList, UiLogic, CheckLogic.DragonTeamInfo.groupMember.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/GoldTeamDetail_ListModel.prefab", m_MemberItemTable.transform, FinishedJob);
                // The table is repositioned only after all rows exist, and then the scroll view is
                // reset to its start.
                m_MemberItemTable.Reposition();
                if (m_MemberItemScroll != null)
                {
                    m_MemberItemScroll.ResetPosition();
                }
            }
        }

        void ClearList()
        {
            ToolsForUI.ClearPanelList<UIDragonMemberItemPanel>(ref MemberItemList, UiLogic, OnReleasePlatformItem);
        }

        void OnReleasePlatformItem(UIDragonMemberItemPanel vPanel, int nIndex)
        {
            if (vPanel != null)
            {
                vPanel.Release();
            }
        }


        #endregion

        #region 点击事件
        private void RegisterEvents()
        {
            ToolsForUI.AddClickEvent(m_CloseBtn,OnClickClose);
        }

        private void CancleEvents()
        {
        }

        /// <summary>
        /// 关闭按钮事件
        /// </summary>
        /// <param name="vObj"></param>
        private void OnClickClose(GameObject vObj)
        {
            CheckLogic.Close();
        }
        #endregion
    }
}
