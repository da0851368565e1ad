/*
 * Drives a recycled scrolling list of amulet task rows from an AmuletTaskListModel. Init hooks the
 * list control's setup and enqueue events, and RefreshList sets the cell count to the model list's
 * count. OnSetOne then reuses a queued cell or loads the row prefab, initialises it and binds
 * LtAmuletTaskModels[nIndex]. OnEnqueue releases a row's model when its cell goes back to the
 * queue. OnUpdate refreshes at once or after the logic's EffectPlayTime, in the same way as the
 * rows.
 */
using RENLABEX.Data;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAmuletTaskListPanel : UiDataModelBasePanel<UiAmuletMainLogic.AmuletTaskListModel>
    {
        #region Inspector

        [HeaderAttribute("RENLABEX LIST CONTROL")]
        [SerializeField]
        private RENLABEXListControl m_list;  

        #endregion

        #region 内部逻辑

        private UiAmuletMainLogic m_iUiLogic;

        #endregion

        #region 初始化

        public override void Init()
        {
            base.Init();

            m_iUiLogic = UiLogic as UiAmuletMainLogic;

            if (m_list != null)
            {
                // The control calls this to produce the cell for each index it shows.
                m_list.EventSetupObj = OnSetOne;
                m_list.EventEnqueue = OnEnqueue;
            }
        }

        public override void Release()
        {
            // Stops any delayed refresh and clears both handlers before the list control is
            // released with UiLogic.
            TimeCallBack.StopAllSelf(this);

            if (m_list != null)
            {
                m_list.EventSetupObj = null;
                m_list.EventEnqueue = null;

                m_list.Release(UiLogic);
            }

            base.Release();
        }

        #endregion

        #region NGUIPanelBase

        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();

            if (Model.LtAmuletTaskModels == null)
            {
                return;
            }

            RefreshList();
        }

        protected override void AfterModelUnsetup()
        {
            base.AfterModelUnsetup();
        }

        #endregion

        protected override void OnUpdate(params object[] pars)
        {
            base.OnUpdate(pars);

            bool bImmediately = false;

            if (pars != null && 0 < pars.Length)
            {
                bImmediately = (bool)pars[0];
            }

            if (bImmediately)
            {
                TimeCallBack.StopAllSelf(this);

                TimeCallBack.BeginForNormalCallBack(this, m_iUiLogic.EffectPlayTime, (object p) =>
                {
                    RefreshList();
                });
            }
            else
            {
                RefreshList();
            }
        }

        /// <summary>
        /// 刷新列表
        /// </summary>
        private void RefreshList()
        {
            if (m_list != null && Model.LtAmuletTaskModels != null)
            {
                // The cell count follows the model list, so an empty list gives zero cells.
                m_list.RefreshCellCount(Model.LtAmuletTaskModels.Count, true, true);
            }
        }

        /// <summary>
        /// 滚动列表入队事件
        /// </summary>
        /// <param name="obj"></param>
        private void OnEnqueue(GameObject obj)
        {
            var panel = obj.GetComponent<UiAmuletTaskItemPanel>();
            if (panel != null)
            {
                // Unbinding the model lets the queued cell be bound to another task later.
                panel.ReleaseModel();
            }
        }

        /// <summary>
        /// 滚动列表出队事件
        /// </summary>
        /// <param name="nIndex"></param>
        private GameObject OnSetOne(int nIndex)
        {
            GameObject tObj = null;

            if (m_list.CellQueue.Count > 0)
            {
                // A queued cell is reused first; the prefab is loaded only when the queue is empty
                // or yields null.
                tObj = m_list.CellQueue.Dequeue();
            }

            if (tObj == null)
            {
                tObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/MojinWindow_TaskList.prefab", m_list.transform);
            }


            var panel = tObj.GetComponent<UiAmuletTaskItemPanel>();
            if (panel == null)
            {
                // An object without the row component is removed, and null is returned to the
                // control.
                UiLogic.RemovePanel(tObj);
                return null;
            }

            // UiLogic must be set before Init, because Init casts it to UiAmuletMainLogic for the
            // row's click and delay handling.
            panel.UiLogic = UiLogic;
            panel.Init();
            // nIndex is expected to lie within the count that RefreshList gave the control.
            panel.Setup(Model.LtAmuletTaskModels[nIndex]);

            return tObj;
        }
    }
}
