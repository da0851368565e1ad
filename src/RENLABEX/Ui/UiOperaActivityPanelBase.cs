/*
 * Base for operation-activity pages. Init stores the UI logic and activity id, shows the root, and
 * looks up the activity info whose ActivityDataID matches the id; the lookup also fills _type.
 * SetRootActive(false) clears that info and type and calls the subclass's RestThePanel before
 * hiding the root, and Release clears the same state.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;
using LiteNet;

using LiteExtra;
using RENLABEX.Net;
using ProtoBuf;
using message;


namespace RENLABEX.Ui
{
    /// <summary>
    /// 运营活动panel
    /// </summary>
    public abstract class UiOperaActivityPanelBase : NGUIPanelBase
    {
        [Header("切换时需要隐藏的位置")]
        public Transform m_trsRoot;

        private UiOperateActivityLogic m_iLogic;

        private int m_ActivityID;
        public int ActivityID
        {
            get { return m_ActivityID; }
        }
        /// <summary>
        /// Falls back to TheSmallType whenever theInfo is null, for example before Init, after
        /// SetRootActive(false), or when no entry matched.
        /// </summary>
        public E_Operate_Activity_Type Activity_Type
        {
            get { return theInfo != null ? theInfo.theType : E_Operate_Activity_Type.TheSmallType; }
        }
        protected CLogicOperateActivity.OperationActivityInfo theInfo;
        public virtual void Init(UiOperateActivityLogic iLogic, int _TheIndex)
        {
            UiLogic = iLogic;
            m_ActivityID = _TheIndex;
            SetRootActive(true);
            List<CLogicOperateActivity.OperationActivityInfo> list =CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetInfoListByDataId(m_ActivityID,out _type);
            if (list != null)
            {
                // Find returns null when no entry matches; when the list itself is null, theInfo
                // keeps its earlier value.
                theInfo = list.Find(p => p.ActivityDataID == _TheIndex);
            }
            base.Init();
        }

        protected E_OperationalType _type;
        public void SetRootActive(bool bActive)
        {
            // With no root assigned, the root becomes this panel's own transform, so hiding the
            // root hides the whole panel.
            if (m_trsRoot == null)
            {
                UiOperaActivityPanelBase panel = transform.GetComponent<UiOperaActivityPanelBase>();
                if (panel != null)
                    m_trsRoot = panel.transform;
            }

            // Info is cleared and the subclass reset runs before the root is hidden.
            if (!bActive)
            {
                theInfo = null;
                _type = E_OperationalType.eAll;
                RestThePanel();
            }

            m_trsRoot.gameObject.SetActive(bActive);
        }

        public abstract void RestThePanel();//切换页面时需要恢复用初始状态

        public override void Release()//删除的时候删
        {
            theInfo = null;
            _type = E_OperationalType.eAll;
            base.Release();
        }

        /// <summary>
        /// Left empty, so depth changes do nothing here; subclasses that need depth handling
        /// override this.
        /// </summary>
        public override void SetWindowDepth(int nDepth)//设置窗体深度
        {

        }
    }
}
