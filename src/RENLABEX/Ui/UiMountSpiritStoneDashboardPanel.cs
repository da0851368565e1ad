/*
 * Drives the mount spirit stone dashboard: a set of hole panels, the role's combat power label and
 * two buttons. Init gives each hole the UI logic and routes hole clicks to OnClickHole, which
 * records the clicked panel and passes the hole on to EventOnClickHole. Init also subscribes to
 * the role's combat power change event, and Release removes that subscription. Init needs UiLogic
 * to be a UiMountSpiritStoneLogic, because the label text and the subscription go through that
 * logic.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteCommon;

namespace RENLABEX.Ui
{
    public class UiMountSpiritStoneDashboardPanel : NGUIPanelBase
    {
        [SerializeField][ Tooltip("坐骑部件位置列表")]
        private UiMountSpiritStoneHolePanel[] m_arrHoles;

        [SerializeField][ Tooltip("！按钮")]
        private UIButton m_uiButtonPropDetail;
        [SerializeField][ Tooltip("战力")]
        private UILabel m_uiLabelGFsValue;
        [SerializeField][Tooltip("放大镜")]
        private UIButton m_uiButtonFangDaJing;
        private UiMountSpiritStoneLogic m_iUiLogic;
		/// <summary>
		/// The hole panel last picked through OnClickHole or FindFirstHole.
		/// </summary>
		private UiMountSpiritStoneHolePanel m_aLastMountHolePanel;
		public UiMountSpiritStoneHolePanel aLastMountHolePanel
		{
			get{return m_aLastMountHolePanel;}
		}

        public delegate void DelegateOnClickHole(CMountSpiritStoneHoleInfo aHole);
        public DelegateOnClickHole EventOnClickHole;

        public override void Init()
        {
            base.Init();
            for (int i = 0; i < m_arrHoles.Length; i++)
            {
                m_arrHoles[i].UiLogic = UiLogic;
                m_arrHoles[i].Init();
                m_arrHoles[i].EventOnClick = OnClickHole;
            }
            if (this.UiLogic != null)
            {
                m_iUiLogic = (UiMountSpiritStoneLogic)this.UiLogic;
            }

            if (m_uiLabelGFsValue != null)
            {
                m_uiLabelGFsValue.text = m_iUiLogic.MoudlePlay.RoleInfo.GsValue.ToString();
            }
            if (m_uiButtonPropDetail != null)
            {
                UIEventListener.Get(m_uiButtonPropDetail.gameObject).onClick = OnClickMountPropDetail;
            }

            if (m_uiButtonFangDaJing != null)
            {
                UIEventListener.Get(m_uiButtonFangDaJing.gameObject).onClick = OnClickFangDaJing;
            }

            // Paired with the unsubscribe in Release; later changes animate the label through
            // RefreshGsValue.
            m_iUiLogic.MoudlePlay.RoleInfo.EventRefreshGsValue += NotifyRefreshMountGsValue;
        }

        public void SetMountRefitInfo()
        {
            if (m_arrHoles != null)
            {
                for (int i = 0; i < m_arrHoles.Length; i++)
                {
                    if (m_arrHoles[i] != null)
                    {
                        m_arrHoles[i].SetMountHole();
                    }
                }
            }
        }

        void OnClickMountPropDetail(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OpenPropTips();
            }
        }

        /// <summary>
        /// Opens the mount frame for the next spirit grade: when the current grade id is 3, it
        /// looks up grade 4 and passes that grade's gradeup_mountbase to the main frame. If no such
        /// grade exists, it logs an error and the frame stays. It does nothing unless the parent
        /// logic is a UiMainFrameLogic.
        /// </summary>
        void OnClickFangDaJing(GameObject go)
        {
            if ((null != m_iUiLogic) && (null != m_iUiLogic.ParentLogic) && (m_iUiLogic.ParentLogic is UiMainFrameLogic))
            {
                UiMainFrameLogic MainLogic = m_iUiLogic.ParentLogic as UiMainFrameLogic;
                MountBaseSpiritGradeData MB = null;
                MountBaseSpiritGradeData.Dict.TryGetValue(m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId + 1, out MB);
                if (null != MB)
                {
                    MainLogic.SetupParas(MB.gradeup_mountbase);
                    MainLogic.ChangeFrame(E_UIForType.ENUM_FRAME_MOUNT_SPIRIT_MOUNT);
                }
                else
                {
                    BLog.E("get MountBaseSpiritGradeData data null, with id: " + (m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId + 1));
                }
            }
        }

        /// <summary>
        /// Records the panel only when a listener is set. The panel whose HoleId matches is
        /// recorded; if several match, the last one wins, and with no match the previous record
        /// stays.
        /// </summary>
        public void OnClickHole(CMountSpiritStoneHoleInfo aHole)
        {
            if (EventOnClickHole != null)
            {
                for (int i = 0; i < m_arrHoles.Length; i++)
                {
                    if(null != aHole && null != m_arrHoles[i].Hole &&  m_arrHoles[i].Hole.HoleId == aHole.HoleId)
                    {
                        m_aLastMountHolePanel = m_arrHoles[i];
                    }
                }
                EventOnClickHole(aHole);
            }
        }

        /// <summary>
        /// Clears both button handlers, releases every hole and unsubscribes from the combat power
        /// event before the base release.
        /// </summary>
        public override void Release()
        {
            if (m_uiButtonPropDetail != null)
            {
                UIEventListener.Get(m_uiButtonPropDetail.gameObject).onClick = null;
            }
            if (m_uiButtonFangDaJing != null)
            {
                UIEventListener.Get(m_uiButtonFangDaJing.gameObject).onClick = null;
            }
            for (int i = 0; i < m_arrHoles.Length; i++)
            {
                m_arrHoles[i].Release();
            }
            m_iUiLogic.MoudlePlay.RoleInfo.EventRefreshGsValue -= NotifyRefreshMountGsValue;
            base.Release();
        }

        /// <summary>
        /// Clicks the first panel that has a hole and records it; if no panel has a hole, nothing
        /// happens.
        /// </summary>
        public void FindFirstHole()
        {
            for (int i = 0; i < m_arrHoles.Length; i++)
            {
                if (m_arrHoles[i].Hole != null)
                {
                    m_arrHoles[i].Click();
                    m_aLastMountHolePanel = m_arrHoles[i];
                    
                    return;
                }
            }
        }

        void NotifyRefreshMountGsValue(int nOld, int nNowGsValue)
        {
            RefreshGsValue(nOld, nNowGsValue);
        }

        /// <summary>
        /// Stops any earlier animation on the label, then counts from the old value to the new one
        /// over a duration of 1, cutting each step to an int. For example, from 1000 to 1200 at
        /// factor 0.5 the label shows 1100.
        /// </summary>
        public void RefreshGsValue(int nOldValue, int nNowGsValue)
        {
            TimeCallBack.StopAllSelf(m_uiLabelGFsValue);
            TimeCallBack.DelegateFactorCallBack aFactorFunc = delegate(object obj, float fFactor)
            {
                if (m_uiLabelGFsValue != null)
                {
                    m_uiLabelGFsValue.text = ((int)Mathf.Lerp(nOldValue, nNowGsValue, fFactor)).ToString();
                }
            };
            TimeCallBack.BeginForFactorCallBack(m_uiLabelGFsValue, 1f, aFactorFunc);
        }
    }
}
