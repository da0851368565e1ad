/*
 * A single server-area entry in a server list. Setup stores a CServerViewInfo, writes its name
 * into both the normal and the selected label, and sends toggle clicks out through
 * EventOnClickServerArea. The event passes the panel itself, so a listener can read ServerAreaInfo
 * to see which area was picked. SetToggle switches this entry's toggle on from code.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{

    public class UiServerListAreaItemPanel : NGUIPanelBase
    {


        #region define

        //区服
        [SerializeField]
        [Tooltip("区服名称")]
        private UILabel m_uiLabelServerAreaName;
        //选中区服名字
        [SerializeField]
        [Tooltip("区服选中名字名称")]
        private UILabel m_uiSelectLabelServerAreaName;
        //区服toggle
        [SerializeField]
        [Tooltip("区服toggle")]
        private UIToggle m_uiToggleServerArea;


        

        #endregion

        #region event

        //点击区服大区
        public DelegateOnClickServerArea EventOnClickServerArea;

        #endregion

        //大区信息
        private CServerViewInfo m_aServerAreaInfo;
        //存储养成后的预制件列表
        private List<UiServerListItemPanel> m_ltItem = new List<UiServerListItemPanel>();


        #region property

        public CServerViewInfo ServerAreaInfo { get { return m_aServerAreaInfo; } }

        #endregion


        #region public function

        /// <summary>
        /// 设置数据,服务器大区
        /// </summary>
        /// <param name="aServerAreaInfo"></param>
        public void Setup(CServerViewInfo aServerAreaInfo)
        {
            // A null argument is ignored, so the earlier info, labels and click handler stay as
            // they were.
            if (aServerAreaInfo != null)
            {
                m_aServerAreaInfo = aServerAreaInfo;
                if (m_uiLabelServerAreaName != null)
                {
                    m_uiLabelServerAreaName.text = aServerAreaInfo.strName;
                }
                if (m_uiSelectLabelServerAreaName != null)
                {
                    m_uiSelectLabelServerAreaName.text = aServerAreaInfo.strName;
                }
                if (m_uiToggleServerArea != null)
                {

                    // Assigning onClick replaces any earlier handler, so calling Setup again does
                    // not stack click callbacks.
                    UIEventListener.Get(m_uiToggleServerArea.gameObject).onClick   = OnClickToggle;
                }
            }
        }

        /// <summary>
        /// 设置需要选中的toggle，选中后保存list的时候要重新执行
        /// </summary>
        public void SetToggle()
        {
            if (m_uiToggleServerArea != null)
            {
                m_uiToggleServerArea.Set(true);
            }
        }


        #endregion

        #region click event

        //点击区服
        private void OnClickToggle(GameObject go)
        {
            // With no subscriber, a click only changes the toggle and nothing is reported.
            if (EventOnClickServerArea != null)
            {
                EventOnClickServerArea(this);
            }
        }


        #endregion


        #region delegate

        /// <summary>
        /// Receives the clicked entry, not its data, so handlers read ServerAreaInfo from it.
        /// </summary>
        public delegate void DelegateOnClickServerArea(UiServerListAreaItemPanel panel);


        #endregion

    }
}
