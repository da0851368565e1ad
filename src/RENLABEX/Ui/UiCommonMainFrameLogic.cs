/*
 * Runs the raid window frame that hosts one of several list sub-views. Open(type, par) stores the
 * frame type and a parameter, then the parameterless Open queues the frame prefab, builds the
 * sub-view logic that matches the type and calls the base class. ShowFrame later opens that
 * sub-view, with this frame as its owner and the stored parameter as its only argument, so Open
 * must run before ShowFrame. Close shuts the sub-view first, then the child logics, then the
 * window itself.
 */
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;


namespace RENLABEX.Ui
{
    /// <summary>
    /// 副本界面父界面
    /// </summary>
    public class UiCommonMainFrameLogic : BomberUiLogicBase
    {
        #region 成员变量

        private const string const_strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRaidWindow/ui_CommonRaidWindow.prefab";
        // 功能播放
        private CMoudlePlay m_iMoudlePlay;
        // 声明当前副本界面类型
        private E_UICopyFrameType m_curCopyFrameType;
        // 当前子界面UI逻辑
        private UiFrameViewLogic m_curFrameView;
        //参数 界面是否从组队界面打开
        private int n_param;
        #endregion 成员变量

        #region 成员属性

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public E_UICopyFrameType CurInstanceFrameType
        {
            get
            {
                return m_curCopyFrameType;
            }
        }

        #endregion 成员属性

        public UiCommonMainFrameLogic(CMoudlePlay _iMoudlePlay)
        {
            m_iMoudlePlay = _iMoudlePlay;
        }
        /// <summary>
        /// 需要传参数
        /// </summary>
        /// <param name="type"></param>
        /// <param name="_par"></param>
        public void Open(E_UICopyFrameType type, int _par = 0)
        {
            // The type and parameter are stored before Open() runs because that method picks the
            // sub-view from m_curCopyFrameType and ShowFrame reads n_param later.
            m_curCopyFrameType = type;
            n_param = _par;
            Open();
        }

        public override void Open()
        {
            AddNeedResources(const_strPathUi, BomberUiLogicBase.TUiResourceType.EUi, false);

            //根据类型创建子界面逻辑
            if (E_UICopyFrameType.Instance == m_curCopyFrameType)
            {
                m_curFrameView = new UiInstanceGroupListLogic(m_iMoudlePlay);
            }
            else if (E_UICopyFrameType.Trial == m_curCopyFrameType)
            {
                m_curFrameView = new UiTrialListLogic(m_iMoudlePlay);
            }
            else if (E_UICopyFrameType.NewTrial == m_curCopyFrameType)
            {
                m_curFrameView = new UiNewTrialLogic(m_iMoudlePlay);
            }
            base.Open();
        }

        public override void Close()
        {
            // The sub-view is closed before CloseChildLogic and base.Close, so it shuts down while
            // the parent frame still exists.
            if (m_curFrameView != null)
            {
                m_curFrameView.Close();
            }
            CloseChildLogic();
            base.Close();
        }

        /// <summary>
        /// 显示主ui副本总入口界面
        /// </summary>
        public void ShowFrame()
        {
            // This needs a sub-view chosen by Open; if none was ever created, m_curFrameView is
            // null and the call throws NullReferenceException. The parameter is boxed into a
            // one-element array, for example n_param 1 gives {1}.
            m_curFrameView.Open(this, new object[]{n_param});
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_InstanceList;
        }

    }
}
