/*
 * Window for the day-based reward list. ShowFinished starts a one-second repeating countdown to
 * RegressEndTime, then loads RegressionInfos into a recycling list control scrolled to the current
 * day. The list control calls OnSetUpObj for each index it needs. That method reuses a queued cell
 * or instantiates the cell prefab, then initializes it as a UIRegressionItemPanel with a 1-based
 * order. Release detaches the list callback, releases the list and stops the timers registered
 * under the private go key.
 */
using System.Collections.Generic;


using UnityEngine;
//tolua.tolua_export
#region Error
using UnityEngine.UI;
using RENLABEX.Data;
using RENLABEX.Game;
#endregion
//tolua.tolua_end

namespace RENLABEX.Ui
{
    public class UIRegressionMainDesigner : NGUIDesignerBase
    {
        // Declare Begin 声明UI

        // Declare End
        [SerializeField]
        [Header("关闭按钮")]
        GameObject m_objClose;

        //活动时间
        [SerializeField]
        [Header("活动时间")]
        UILabel m_labTime;

        [SerializeField]
        [Header("天数ListControl")]
        RENLABEXListControl m_ListControl = null;

        UiRegressionMainLogic m_Logic;
        /// <summary>
        /// A private key object for TimeCallBack; StopAllSelf(go) in Release stops the repeating
        /// countdown registered under it.
        /// </summary>
        object go = new object();
        /// <summary>
        /// The list that OnSetUpObj indexes. SetData assigns it before RefreshCellCount, so cells
        /// are only requested once it is set.
        /// </summary>
        List<RegressionItemInfo> lt_Infos;
        public override void Init()
        {
            // Init Begin
            m_Logic = UiLogic as UiRegressionMainLogic;

            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            if (m_ListControl != null)
            {
                // Assigned with =, so a repeated Init replaces the callback instead of stacking a
                // second one.
                m_ListControl.EventSetupObj = OnSetUpObj;
            }
            // Init End

            base.Init();
        }
        public override void Release()
        {
            if (m_ListControl != null)
            {
                m_ListControl.EventSetupObj = null;
                m_ListControl.Release(UiLogic);
            }
            lt_Infos = null;
            TimeCallBack.StopAllSelf(go);
            base.Release();
        }


        public override void ShowFinished()
        {
            SetTime();
            SetData();
            base.ShowFinished();
        }

        private void SetData()
        {
            lt_Infos = m_Logic.MoudlePlay.LogicPopularize.RegressionInfos;
            if (m_ListControl != null && lt_Infos != null)
            {
                m_ListControl.RefreshCellCount(lt_Infos.Count, true, true);
                // CurDay is 1-based and list indexes are 0-based. For example, CurDay 3 scrolls to
                // index 2, which is the cell created with order 3.
                m_ListControl.GotoIndex(m_Logic.MoudlePlay.LogicPopularize.CurDay - 1);
            }
        }

        private GameObject OnSetUpObj(int nIndex)
        {
            GameObject obj = null;
            // Cells already returned to the control's CellQueue are reused before a new prefab
            // instance is created.
            if (m_ListControl.CellQueue.Count > 0)
            {
                obj = m_ListControl.CellQueue.Dequeue();
            }
            else
            {
                obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Promote/BackWindow_RewardModel.prefab", m_ListControl.transform);
            }

            if (obj == null)
            {
                return null;
            }
            UIRegressionItemPanel back = obj.GetComponent<UIRegressionItemPanel>();
            if (back == null)
            {
                // An instance without the panel component is removed, and that index gets no cell.
                UiLogic.RemovePanel(obj);
                return null;
            }
            back.UiLogic = UiLogic;
            back.Init();
            // The panel receives nIndex + 1 as its order and compares it with CurDay + 1 when
            // choosing the next-day marker.
            back.SetData(nIndex + 1, lt_Infos[nIndex]);
            return obj;
        }

        private void OnClickClose(GameObject go)
        {
            m_Logic.Close();
        }

        private void SetTime()
        {
            // A zero end time skips both the label and the timer, so the label keeps its authored
            // text.
            if (m_Logic.MoudlePlay.LogicPopularize.RegressEndTime != 0)
            {
                // Called once directly so the label is filled immediately rather than after the
                // first one-second tick.
                SetTimeCallBack(go);
                TimeCallBack.BeginForNormalCallBack(go, 1, SetTimeCallBack, TimeCallBack.E_Style.E_Style_Repeat);
            }
        }

        private void SetTimeCallBack(object target)
        {
            string nowTime = CTools.GetAllNowRealTime(m_Logic.MoudlePlay.LogicPopularize.RegressEndTime);
            if (m_labTime != null)
            {
                m_labTime.text = CTools.GetTextByStrID(90201198, nowTime);
            }
        }
    }
}
