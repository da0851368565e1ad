/*
 * Logic for a masking window that queues text, effect and black-screen display requests and hands
 * them one per Update to the EventShowMasking handler. ShowInfo only enqueues. Open loads the
 * window prefab, and Open(E_PlayType) first records which kind of playback opened it.
 */
using RENLABEX.Engine;
using RENLABEX.Engine.Movie;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class CMaskingShowInfo
    {
        public int nTxtID;
        public int nEffectID;
        public   E_SceneBlack  eType;
    }
    public class UiMaskingWndLogic : BomberUiLogicBase
    {
        #region 包含变量

        /// <summary>
        /// 打开剧场窗口的时候, 是播放剧场  or  播放开幕影片 的窗口;
        /// </summary>
        public E_PlayType PlayType { get; private set; }

        /// <summary>
        /// First in, first out, so requests are shown in the order ShowInfo received them.
        /// </summary>
        private Queue<CMaskingShowInfo> m_quShowInfo = new Queue<CMaskingShowInfo>();

        #endregion


        #region 事件定义

        public delegate void DelegateShowMasking(int nTxtID, int nEffectID, E_SceneBlack eBlackType);
        #endregion

        #region 事件

        public DelegateShowMasking EventShowMasking = null;
        #endregion

        #region 构造析构
        public UiMaskingWndLogic()
        {
        }
        #endregion

        #region 覆盖父类方法
        public override void Open()
        {
            AddNeedResources(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_MaskingWindow/ui_MaskingWindow.prefab",
                                    TUiResourceType.EUi);

            base.Open();
        }

        public void Open(E_PlayType  playType)
        {
            // PlayType is stored before Open runs, so it is already set when the window starts
            // loading.
            PlayType        =   playType;
            Open();
        }

        public void ShowInfo(int nTxtID, int nEffectID, E_SceneBlack eBlackType)
        {
            var info = new CMaskingShowInfo();
            info.nTxtID = nTxtID;
            info.nEffectID = nEffectID;
            info.eType = eBlackType;
            m_quShowInfo.Enqueue(info);

        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
            // At most one request is delivered per Update, and none while no handler is attached,
            // so requests wait in the queue until a handler is set.
            if (m_quShowInfo.Count > 0 && null != EventShowMasking)
            {
                CMaskingShowInfo info = m_quShowInfo.Dequeue();
                if (null != info)
                {
                    if (null != EventShowMasking)
                    {
                        EventShowMasking(info.nTxtID, info.nEffectID, info.eType);
                    }
                }
            }
        }

        public override void Close()
        {
            base.Close();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }
        #endregion
    }
}
