/*
 * Shows one text row of ranked statistics. The row can also show a button that calls the callback
 * passed to the latest SetData.
 */
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 战绩统计子面板
    /// </summary>
    public class UiLadderDataGropPanle : NGUIPanelBase
    {
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("数据lable")]
        private UILabel m_uiData1Label;

        // 数据按钮
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("数据按钮")]
        private UIButton m_uiData1Button;

        /// <summary>
        /// Replaced on every SetData call, including with null, so a reused panel fires only the
        /// most recent callback.
        /// </summary>
        Action EventOnClick;

        public void SetData(string str, bool buttonKey = false, Action callBack = null)
        {
            m_uiData1Label.text = str;
            if(m_uiData1Button != null)
            {
                if (buttonKey)
                {
                    // The handler is removed before it is added, so repeated calls with buttonKey
                    // true on the same panel keep a single registration.
                    UIEventListener.Get(m_uiData1Button.gameObject).onClick -= Data1Button;
                    UIEventListener.Get(m_uiData1Button.gameObject).onClick += Data1Button;
                }

                // Visibility follows buttonKey. With false the button is hidden, but a handler
                // added by an earlier call stays attached.
                m_uiData1Button.gameObject.SetActive(buttonKey);
            }

            EventOnClick = callBack;
        }

        /// <summary>
        /// Does nothing when no callback was passed.
        /// </summary>
        void Data1Button(GameObject go)
        {
            if(EventOnClick != null)
            {
                EventOnClick();
            }
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
