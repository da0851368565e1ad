/*
 * Drives the curved bottom list of wing entries from a WingsListModel, subscribing to its list,
 * selection and red-point events after setup and removing them before unsetup. A list update
 * rebuilds the list with a count taken from arrPolyspirits for CYSY or from Wings otherwise, and
 * hides it for Polyspirit. The curve panel calls back for each item so it can be set up from the
 * matching array entry or released. Selection highlights the item at Model.Select and centres the
 * list on it; red-point resets are passed to every item.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiWingListPanel : UiDataModelBasePanel<UiWingLogic.WingsListModel>
    {
        [SerializeField, Header("背饰列表")]
        private UiWingListCurvePanel m_curveListPanel;

        // 最后被选中的背饰界面
        private UiWingPanel _lastSelect;

        public UiWingListPanel()
        {
        }

        public override void Init()
        {
            base.Init();
            if (m_curveListPanel != null)
            {
                // The curve panel gets this panel's logic before its own Init runs.
                m_curveListPanel.UiLogic = UiLogic;
                m_curveListPanel.Init();
                m_curveListPanel.RegisterEvent(
                    OnSetupWingPanel, OnUnsetupWingPanel, null);
            }
        }

        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();
            Model.EventListUpdate += OnListUpdate;
            Model.EventSelectChange += OnSelectChange;
            Model.EventResetRedPoint += OnResetRedPoint;
            // Selection is applied one frame later rather than here; OnSelectChange returns early
            // while Panels is null or shorter than Select.
            OnListUpdate();
            TimeCallBack.BeginForHowManyFramesAfterCallBack(this, 1, _OnCallbackInitSelect);
        }

        private void _OnCallbackInitSelect(object iTarget)
        {
            OnSelectChange();
        }

        protected override void BeforeModeUnsetup()
        {
            base.BeforeModeUnsetup();
            // Cancels a still-pending deferred selection so it cannot run after the model events
            // are removed.
            TimeCallBack.StopAllSelf(this);
            if (_lastSelect != null)
            {
                _lastSelect.SetSelectState(false);
                _lastSelect = null;
            }
            if (m_curveListPanel != null)
                m_curveListPanel.Release();
            Model.EventListUpdate -= OnListUpdate;
            Model.EventSelectChange -= OnSelectChange;
            Model.EventResetRedPoint -= OnResetRedPoint;
        }

        // The model's own update (the worn wing changed) sets the items up again.
        protected override void OnUpdate(params object[] pars)
        {
            base.OnUpdate(pars);
            OnListUpdate();
        }

        private void OnListUpdate()
        {
            // For Polyspirit the list is hidden and not set up again, so its existing items stay
            // as they were.
            CommonDesigner.SetObjectVisable(m_curveListPanel, Model.CurListType != WingsData.E_WingType.Polyspirit);

            if (Model.CurListType == WingsData.E_WingType.Polyspirit)
                return;

            if (m_curveListPanel != null)
            {
                // The count must come from the same array OnSetupWingPanel indexes, e.g. CYSY with
                // 5 polyspirits creates 5 items that read arrPolyspirits[0..4].
                int nCnt = Model.CurListType == WingsData.E_WingType.CYSY ?
                    Model.arrPolyspirits.Length : Model.Wings.Length;

                m_curveListPanel.Setup(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_BottomListModel.prefab",
                    nCnt);
            }
        }

        private void OnSelectChange()
        {
            if (m_curveListPanel == null || m_curveListPanel.Panels == null)
                return;
            List<UiWingPanel> lstPanels = m_curveListPanel.Panels;
            // Skips a selection index beyond the created items, leaving the previous highlight in
            // place.
            if (Model.Select >= lstPanels.Count)
                return;
            
            if (_lastSelect != null)
                _lastSelect.SetSelectState(false);
            _lastSelect = lstPanels[Model.Select];
            _lastSelect.SetSelectState(true);

            if (m_curveListPanel)
                m_curveListPanel.CenterOn(_lastSelect.transform);
        }

        private void OnResetRedPoint()
        {
            if (m_curveListPanel != null && m_curveListPanel.Panels != null)
            {
                for (int i = 0; i < m_curveListPanel.Panels.Count; i++)
                {
                    m_curveListPanel.Panels[i].ResetRedPoint();
                }
            }
        }

        // 设置节点界面
        private void OnSetupWingPanel(UiWingPanel aPanel, int nIndex)
        {
            // Uses the same type test as the count in OnListUpdate, so nIndex stays inside the
            // chosen array.
            if (Model.CurListType == WingsData.E_WingType.CYSY)
            {
                aPanel.Setup(Model.arrPolyspirits[nIndex], nIndex);
            }
            else
            {
                aPanel.Setup(Model.Wings[nIndex], nIndex);
            }
        }

        // 反设置节点界面
        private void OnUnsetupWingPanel(UiWingPanel aPanel, int nIndex)
        {
            aPanel.Release();
        }

    }
}
