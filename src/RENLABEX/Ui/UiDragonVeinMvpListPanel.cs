/*
 * Fills the MVP list screen from UiDragonVeinMvpLogic.DragonVeinMvpInfo: both union names, one
 * overall MVP slot, and slot lists for our union and the enemy union. Init registers the continue
 * button and calls SetUi once, so the data is read only at initialisation. SetPanelItemList pairs
 * slots with role infos by index and hides slots that have no data. SetPanelItem initialises each
 * filled slot, sets its role and loads its model. A continue click calls the delegate set by the
 * owner, and Release releases every slot.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.DataTemplate;
using LiteExtra;
using RENLABEX.Data;
using System.Collections.Generic;
using System;

namespace RENLABEX.Ui
{
    public class UiDragonVeinMvpListPanel : NGUIPanelBase
    {
        #region View

        [SerializeField, Tooltip("全场MVP")]
        private UiDragonVeinMvpPanel m_aDragonVeinMvpPanel;

        /// <summary>
        /// The slot count is fixed in the inspector, so role infos beyond it are not shown.
        /// </summary>
        [SerializeField, Tooltip("我方公会MVP列表")]
        private List<UiDragonVeinMvpPanel> m_ltDragonVeinOurMvpPanelList;

        [SerializeField, Tooltip("敌方公会MVP列表")]
        private List<UiDragonVeinMvpPanel> m_ltDragonVeinEnemyMvpPanelList;

        [SerializeField]
        private TweenPosition m_uiTweenPosition;

        [SerializeField]
        private UIButton m_uiButtonContinue;

        [SerializeField, Tooltip("我方公会名称")]
        private UILabel m_uiOwnerUnionName;

        [SerializeField, Tooltip("敌方公会名称")]
        private UILabel m_uiEnemyUnionName;

        #endregion

        #region Data

        private UiDragonVeinMvpLogic m_aUiLogic;
        private Action m_aButtonClickDelegate;

        /// <summary>
        /// Write-only; the owner sets it to react to the continue button.
        /// </summary>
        public Action ButtonClickDelegate
        {
            set
            {
                m_aButtonClickDelegate = value;
            }
        }
        #endregion

        #region Method
        public void Init(UiDragonVeinMvpLogic logic)
        {
            // The UI logic comes from UiLogic, not from the logic argument, so the owner must
            // assign UiLogic before calling Init.
            m_aUiLogic = UiLogic as UiDragonVeinMvpLogic;
            base.Init();
            if (null != m_uiButtonContinue)
            {
                ToolsForUI.AddClickEvent(m_uiButtonContinue.gameObject, OnClickContinue);
            }
            SetUi();
        }

        public override void Release()
        {
            if (null != m_aDragonVeinMvpPanel)
            {
                m_aDragonVeinMvpPanel.Release();
            }
            if (m_ltDragonVeinOurMvpPanelList != null)
            {
                for (int i = 0; i < m_ltDragonVeinOurMvpPanelList.Count; i++)
                {
                    if (null != m_ltDragonVeinOurMvpPanelList[i])
                    {
                        m_ltDragonVeinOurMvpPanelList[i].Release();
                    }
                }
            }
            if (m_ltDragonVeinEnemyMvpPanelList != null)
            {
                for (int i = 0; i < m_ltDragonVeinEnemyMvpPanelList.Count; i++)
                {
                    if (null != m_ltDragonVeinEnemyMvpPanelList[i])
                    {
                        m_ltDragonVeinEnemyMvpPanelList[i].Release();
                    }
                }
            }
            base.Release();
        }

        private void SetUi()
        {
            // With no MVP info, the names and slots keep whatever state the prefab has.
            if (m_aUiLogic.DragonVeinMvpInfo == null)
            {
                return;
            }
            if (m_uiOwnerUnionName)
            {
                m_uiOwnerUnionName.text = m_aUiLogic.DragonVeinMvpInfo.m_strOwnerMvpUnionName;
            }
            if (m_uiEnemyUnionName)
            {
                m_uiEnemyUnionName.text = m_aUiLogic.DragonVeinMvpInfo.m_strEnemyMvpUnionName;
            }
            // The overall slot is hidden when there is no MVP, and SetPanelItem then returns early
            // on the null info.
            CommonDesigner.SetObjectVisable(m_aDragonVeinMvpPanel, m_aUiLogic.DragonVeinMvpInfo.m_MvpInfo != null);
            SetPanelItem(m_aDragonVeinMvpPanel, m_aUiLogic.DragonVeinMvpInfo.m_MvpInfo);
            SetPanelItemList(m_ltDragonVeinOurMvpPanelList, m_aUiLogic.DragonVeinMvpInfo.m_ltOwnerMvpRoleInfos);
            SetPanelItemList(m_ltDragonVeinEnemyMvpPanelList, m_aUiLogic.DragonVeinMvpInfo.m_ltEnemyMvpInfos);
        }


        /// <summary>
        /// Pairs slot i with role info i. For example, 5 slots and 3 infos show and fill slots 0 to
        /// 2 and hide slots 3 and 4. A null info list hides every slot, and null slots are skipped.
        /// </summary>
        private void SetPanelItemList(List<UiDragonVeinMvpPanel> ltPanels, List<CDragonRoleInfo> ltRoleInfos)
        {
            if (ltPanels == null)
            {
                return;
            }
            for (int i = 0; i < ltPanels.Count; i++)
            {
                if (null != ltPanels[i])
                {
                    CDragonRoleInfo aRoleInfo = null;
                    if (ltRoleInfos != null && i < ltRoleInfos.Count)
                    {
                        aRoleInfo = ltRoleInfos[i];
                    }
                    CommonDesigner.SetObjectVisable(ltPanels[i], aRoleInfo != null);
                    SetPanelItem(ltPanels[i], aRoleInfo);
                }
            }
        }

        /// <summary>
        /// The order is logic, Init, Setup with the role, then model load. A null panel or role
        /// returns early and leaves the slot as it is, while the caller has already set its
        /// visibility.
        /// </summary>
        private void SetPanelItem(UiDragonVeinMvpPanel iPanel, CDragonRoleInfo roleInfo)
        {
            if (iPanel == null || roleInfo == null)
            {
                return;
            }
            iPanel.UiLogic = m_aUiLogic;
            iPanel.Init();
            iPanel.Setup(roleInfo);
            iPanel.SetLoadModel();
        }

        /// <summary>
        /// Restarts the position tween from its start on every call.
        /// </summary>
        public void TweenHide()
        {
            if (null != m_uiTweenPosition)
            {
                m_uiTweenPosition.ResetToBeginning();
                m_uiTweenPosition.PlayForward();
            }
        }

        #endregion

        #region Event

        private void OnClickContinue(GameObject go)
        {
            // Does nothing if the owner never assigned the delegate.
            if (m_aButtonClickDelegate != null)
            {
                m_aButtonClickDelegate.Invoke();
            }
        }

        #endregion
    }
}
