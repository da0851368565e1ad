/*
 * Drives the expedition ranking window. Init casts the logic, installs OnSetUpObj as the list
 * control's cell factory, initialises the self row and subscribes SetUi to the logic's refresh
 * event. SetUi runs when the window finishes showing and on each refresh. It resizes the list from
 * LtRankInfos, toggles the empty-state object and fills the self row from SelfRank. Release
 * unhooks everything that Init set up.
 */
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiNewExpeditionRankWindowDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("玩家自己信息")]
        public UiNewExpeditionRankItemPanel m_aMySelf = null;
        [SerializeField, Tooltip("ListControl")]
        public RENLABEXListControl m_ListControl = null;
        [SerializeField, Tooltip("没有排行数据的时候 显示的UI")]
        public GameObject m_UnHasRankParam = null;
        private UiNewExpeditionRankWndLogic m_Logic = null;
        public override void Init()
        {
            m_Logic = (UiNewExpeditionRankWndLogic)UiLogic;//内存中记录logic，方便使用
            //////////////////////ListControl初始化----start
            if (m_ListControl!=null)
            {
                m_ListControl.EventSetupObj = OnSetUpObj;//具体的排行item使用单独的panel实现，这里传一个参数过去就好
            }
            //////////////////////ListControl初始化----end
            if(m_aMySelf!=null)
            {
                // The self row gets the logic before its Init, because that Init casts UiLogic.
                m_aMySelf.UiLogic = UiLogic;
                m_aMySelf.Init();
            }
            //初始化需要的事件，比如刷新 logic中定义成action 这边注册就好
            m_Logic.EventRefreshRank += SetUi;
            base.Init();
        }

        public override void Release()
        {
            if (m_aMySelf != null)
            {
                m_aMySelf.Release();
            }
            if (m_ListControl != null)
            {
                //注销掉ListControl的事件
                m_ListControl.EventSetupObj = null;
                m_ListControl.Release(UiLogic);
            }

            // Uses m_Logic, so Release relies on Init having run first.
            m_Logic.EventRefreshRank -= SetUi;
            m_Logic = null;
            base.Release();
        }
        public override void ShowFinished()
        {
            base.ShowFinished();
            //打开页面的时候 一般刷新下当前显示的排行
            SetUi();
        }

        private void SetUi()
        {
            //设置List的数量
            int nCount = m_Logic.LtRankInfos != null ? m_Logic.LtRankInfos.Count : 0 ;
            if (m_ListControl != null)
            {
                m_ListControl.RefreshCellCount(nCount, true, true);
            }
            CommonDesigner.SetObjectVisable(m_UnHasRankParam, nCount == 0);

            //设置自己的数据
            if (m_aMySelf!=null)
            {
                m_aMySelf.SetData(m_Logic.SelfRank);
            }
        }

        /// <summary>
        /// ListControl的新建方式大多数这样就好
        /// </summary>
        private GameObject OnSetUpObj(int nIndex)
        {
            GameObject obj = null;
            // Cells queued by the list control are reused first, and the prefab is loaded only
            // when the queue is empty.
            if (m_ListControl.CellQueue.Count > 0)
            {
                obj = m_ListControl.CellQueue.Dequeue();
            }
            else
            {
                obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/GhostRankWindow_Model.prefab", m_ListControl.transform);
            }
            if (obj == null)
            {
                return null;
            }
            UiNewExpeditionRankItemPanel panel = obj.GetComponent<UiNewExpeditionRankItemPanel>();
            if (panel == null)
            {
                // A loaded object without the row panel is removed, and null is returned instead
                // of an unusable cell.
                UiLogic.RemovePanel(obj);
                return null;
            }
            panel.UiLogic = UiLogic;
            // Init runs on every setup, for both reused and new cells.
            panel.Init();
            //设置数据的地方部分可用logic当中额外的东西做为参数传过去 比如nIndex  UiLogic 当前是NewExpeditionRankInfoModel类型的数据
            panel.SetData(m_Logic.LtRankInfos[nIndex]);//把数组当中的数据传过去 显示用
            return obj;
        }
    }
}
