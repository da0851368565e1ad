/*
 * Shows the battle record list with summary labels beneath it. After the window is shown, and on
 * each record refresh event from the logic, SetUi sizes the list to the logic's record list,
 * toggles the empty-state object and writes the summary texts. The list control asks OnSetUpObj
 * for each row it needs; that method reuses a queued cell or loads the row prefab, then fills it
 * from the record at that index.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    //SoloWar 战绩记录界面
    public class UiSoloWarBattleRecordDesigner:NGUIDesignerBase
    {
        [SerializeField][Tooltip("关闭按钮")]
        private GameObject m_Obj_Return;
        [SerializeField][Tooltip("战绩列表挂点")]
        private RENLABEXListControl m_ListControl;
        [SerializeField][Tooltip("没有数据的时候 显示的UI")]
        public GameObject m_obj_Empty;
        [Header("下侧四个提示")]
        [SerializeField][Tooltip("所有参战次数")]
        private UILabel m_lab_AllBattleCount;
        [SerializeField][Tooltip("所有参战积分")]
        private UILabel m_lab_AllBattleGrade;
        [SerializeField][Tooltip("当前参战积分")]
        private UILabel m_lab_CurBattleCount;
        [SerializeField][Tooltip("当前参战胜率")]
        private UILabel m_lab_CurBattleGrade;

        /// <summary>
        /// Cast in Init; Release removes the refresh handler from it before clearing it.
        /// </summary>
        private UiSoloWarBattleRecordLogic m_Logic;

        public override void Init()
        {
            m_Logic = UiLogic as UiSoloWarBattleRecordLogic;
            if (m_ListControl!=null)
            {
                m_ListControl.EventSetupObj=OnSetUpObj;
            }
            m_Logic.EventRefreshRecord += SetUi;
            base.Init();
        }

        public override void Release()
        {
            if (m_ListControl!=null)
            {
                m_ListControl.EventSetupObj = null;
                m_ListControl.Release(UiLogic);
            }
            m_Logic.EventRefreshRecord -= SetUi;
            m_Logic = null;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            SetUi();
        }

        private void SetUi()
        {
            // A null record list counts as zero, which builds no rows and shows the empty-state
            // object.
            var num = m_Logic.LtRecordInfos != null ? m_Logic.LtRecordInfos.Count : 0;
            if (m_ListControl != null)
            {
                m_ListControl.RefreshCellCount(num);
            }
            CommonDesigner.SetObjectVisable(m_obj_Empty,num==0);//没有数据 情况

            // Each label is a formatted text id filled with one value taken from the logic.
            if (m_lab_AllBattleCount != null)
            {
                m_lab_AllBattleCount.text =CTools.GetTextByStrID(90175976, m_Logic.BattleCount);
            }
            if (m_lab_AllBattleGrade != null)
            {
                m_lab_AllBattleGrade.text =CTools.GetTextByStrID(90175975, m_Logic.BattleGrade);
            }
            if (m_lab_CurBattleGrade != null)
            {
                m_lab_CurBattleGrade.text =CTools.GetTextByStrID(90175977, m_Logic.BattleWinPer);
            }
        }
        /// <summary>
        /// list replacesetup
        /// </summary>
        private GameObject OnSetUpObj(int nIndex)
        {
            GameObject go = null;
            // Queued cells are reused before a new prefab instance is loaded.
            if (m_ListControl.CellQueue.Count > 0)
            {
                go = m_ListControl.CellQueue.Dequeue();
            }
            else
            {
                go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_1v1Window/1V1HistoryWindow_Model.prefab", m_ListControl.transform);
            }
            if (go == null)
            {
                return null;
            }
            var uiItem = go.GetComponent<UiSoloWarBattleRecordItemPanel>();
            // A cell missing the row component is removed and reported to the control as null.
            if (uiItem == null)
            {
                UiLogic.RemovePanel(go);
                return null;
            }
            uiItem.UiLogic = UiLogic;
            uiItem.Init();
            // The index must be within the count last passed to RefreshCellCount, since it reads
            // the logic's list directly.
            uiItem.SetData(m_Logic.LtRecordInfos[nIndex]);
            return go;
        }
    }
}
