/*
 * Shows the list of amulets inside a curved list and keeps it in step with AmuletEquipListModel.
 * After the model is set it subscribes to the model's list and selection events, builds one item
 * per amulet and applies the selection one frame later. Each built item is filled from the model
 * entry at its index, and selection marks one item and centres the list on it. Unsetup stops the
 * pending callback, clears the mark, releases the list and removes both subscriptions.
 */
using RENLABEX.Data;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 神器列表
    /// </summary>
    public class UiAmuletEquipListPanel : UiDataModelBasePanel<UiAmuletEquipLogic.AmuletEquipListModel>
    {

        [SerializeField, Header("神器列表")]
        UiAmuletEquipListCurvePanel m_curveListPanel = null;

        public override void Init()
        {
            base.Init();
            if (m_curveListPanel != null)
            {
                // The curve list shares this panel's UiLogic, which reaches each item's Init, so
                // item clicks select through the same logic.
                m_curveListPanel.UiLogic = UiLogic;
                m_curveListPanel.Init();
                // The list calls these two handlers when it builds or drops an item, passing the
                // item and its index in the model list.
                m_curveListPanel.RegisterEvent(OnSetupAmuletEquipPanel, OnUnsetupAmuletEquipPanel);
            }
        }

        #region 数据调用函数

        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();
            Model.EventListUpdate += OnListUpdate;
            Model.EventSelectChange += OnSelectChange;

            // Builds the items once right away, since the list event only fires on later changes.
            OnListUpdate();
            // The selection is applied one frame after the list is built; BeforeModeUnsetup
            // cancels this call if it has not run yet.
            TimeCallBack.BeginForHowManyFramesAfterCallBack(this, 1, _OnCallbackInitSelect);
        }

        protected override void OnUpdate(params object[] pars)
        {
            // Refreshes only the red point of each built item, not its name, icon or lock state.
            List<UiAmuletEquipPanel> panels = m_curveListPanel.Panels;
            for (int i = 0; i < panels.Count; i++)
            {
                panels[i].SetRedPoint();
            }
        }

        private void _OnCallbackInitSelect(object iTarget)
        {
            OnSelectChange();
        }

        protected override void BeforeModeUnsetup()
        {
            base.BeforeModeUnsetup();
            // Stops the one-frame selection callback, so it cannot run against a released list.
            TimeCallBack.StopAllSelf(this);

            if (_lastSelect != null)
            {
                _lastSelect.SetSelectState(false);
                _lastSelect = null;
            }
            if (m_curveListPanel != null)
            {
                m_curveListPanel.Release();
            }

            Model.EventListUpdate -= OnListUpdate;
            Model.EventSelectChange -= OnSelectChange;
        }

        #endregion

        #region 数据推送更新
        /// <summary>
        /// 神器列表更新推送
        /// </summary>
        private void OnListUpdate()
        {
            if (m_curveListPanel != null)
            {
                // The item count follows LtAmuletEquipInfo; each item index matches an index in
                // that list.
                m_curveListPanel.Setup("Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/GodWeaponWindow_BottomListModel.prefab", Model.LtAmuletEquipInfo.Count);
            }
        }

        /// <summary>
        /// Item that currently shows the selected state, so the next selection can switch it off.
        /// </summary>
        private UiAmuletEquipPanel _lastSelect = null;

        /// <summary>
        /// 选中状态改变
        /// </summary>
        private void OnSelectChange()
        {
            if (m_curveListPanel == null || m_curveListPanel.Panels == null)
            {
                return;
            }
            List<UiAmuletEquipPanel> panels = m_curveListPanel.Panels;
            // A selection beyond the built items is ignored, e.g. Select 5 with 3 items leaves the
            // old mark in place.
            if (Model.Select >= panels.Count)
            {
                return;
            }
            if (_lastSelect != null)
            {
                _lastSelect.SetSelectState(false);
            }
            _lastSelect = panels[Model.Select];
            _lastSelect.SetSelectState(true);
            if (m_curveListPanel != null)
            {
                // Scrolls the curved list so the newly selected item sits in its centre.
                m_curveListPanel.CenterOn(_lastSelect.transform);
            }
        }
        #endregion

        private void OnSetupAmuletEquipPanel(UiAmuletEquipPanel aPanel, int nIndex)
        {
            aPanel.Setup(Model.LtAmuletEquipInfo[nIndex], nIndex);
        }

        private void OnUnsetupAmuletEquipPanel(UiAmuletEquipPanel aPanel, int nIndex)
        {
            aPanel.Release();
        }
    }
}
