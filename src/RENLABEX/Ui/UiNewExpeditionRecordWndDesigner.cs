/*
 * Drives the expedition battle record window, following the same pattern as the ranking window but
 * without a self row. Init casts the logic, installs OnSetUpObj as the list's cell factory and
 * subscribes SetUi to EventRefreshRecord. SetUi runs when the window finishes showing and on each
 * refresh, sizing the list from LtRecordInfos and toggling the empty-state object. Release unhooks
 * the factory, releases the list and unsubscribes.
 */
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiNewExpeditionRecordWndDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("ListControl")]
        public RENLABEXListControl m_ListControl = null;
        [SerializeField, Tooltip("没有数据的时候 显示的UI")]
        public GameObject m_UnHasParam = null;
        private UiNewExpeditionRecordWndLogic m_Logic = null;
        public override void Init()
        {
            m_Logic = (UiNewExpeditionRecordWndLogic)UiLogic;//内存中记录logic，方便使用
            //////////////////////ListControl初始化----start
            if (m_ListControl!=null)
            {
                m_ListControl.EventSetupObj = OnSetUpObj;//具体的排行item使用单独的panel实现，这里传一个参数过去就好
            }
            //////////////////////ListControl初始化----end
            //初始化需要的事件，比如刷新 logic中定义成action 这边注册就好
            m_Logic.EventRefreshRecord += SetUi;
			base.Init();
        }

        public override void Release()
        {
            if (m_ListControl != null)
            {
                //注销掉ListControl的事件
                m_ListControl.EventSetupObj = null;
                m_ListControl.Release(UiLogic);
            }
            // Uses m_Logic, so this requires Init to have run.
            m_Logic.EventRefreshRecord -= SetUi;
            m_Logic = null;

            base.Release();
        }
        public override void ShowFinished()
        {
            base.ShowFinished();
            //打开页面的时候 一般刷新下当前显示的记录
            SetUi();
        }

        private void SetUi()
        {
            //设置List的数量
            int nCount = m_Logic.LtRecordInfos != null ? m_Logic.LtRecordInfos.Count : 0 ;
            if (m_ListControl != null)
            {
                m_ListControl.RefreshCellCount(nCount, true, true);
            }
            CommonDesigner.SetObjectVisable(m_UnHasParam, nCount == 0);
        }

        /// <summary>
        /// ListControl的新建方式大多数这样就好
        /// </summary>
        private GameObject OnSetUpObj(int nIndex)
        {
            GameObject obj = null;
            // Queued cells are reused before a new prefab instance is loaded.
            if (m_ListControl.CellQueue.Count > 0)
            {
                obj = m_ListControl.CellQueue.Dequeue();
            }
            else
            {
                obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/GhostHistoryWindow_Model.prefab", m_ListControl.transform);
            }
            if (obj == null)
            {
                return null;
            }
            UiNewExpeditionRecordItemPanel panel = obj.GetComponent<UiNewExpeditionRecordItemPanel>();
            if (panel == null)
            {
                // An object without the record panel is removed, and no cell is returned.
                UiLogic.RemovePanel(obj);
                return null;
            }
            panel.UiLogic = UiLogic;
            panel.Init();
            //设置数据的地方部分可用logic当中额外的东西做为参数传过去 比如nIndex  UiLogic 当前是NewExpeditionRecordInfoModel类型的数据
            panel.SetData(m_Logic.LtRecordInfos[nIndex]);//把数组当中的数据传过去 显示用
            return obj;
        }
    }
}
