/*
 * Window listing the union war command voices. Each cell of the list control shows one voice data
 * id from CommondVoiceDataIdList. Clicking a cell sends a request to play that voice and closes
 * the window. The cell callback and cell count are set in ShowFinished, and Release releases the
 * list control's cells with UiLogic.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarVoiceSignalDesigner : NGUIDesignerBase
    {
        #region 显示控件
        [SerializeField]
        [Tooltip("ListControl")]
        RENLABEXListControl m_uiListControl;
        [SerializeField]
        [Tooltip("关闭按钮")]
        GameObject m_uiCloseBtn;
        #endregion

        private UiNewUnionWarVoiceSignalLogic m_iLogic;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            m_iLogic = UiLogic as UiNewUnionWarVoiceSignalLogic;
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickCloseBtn);
            base.Init();
        }

        /// <summary>
        /// 界面创建完成
        /// </summary>
        public override void ShowFinished()
        {
            if (m_uiListControl != null)
            {
                m_uiListControl.EventSetupObj = OnSetupCell;

                // The cell count is the length of CommondVoiceDataIdList, and OnSetupCell indexes
                // that same list by cell index.
                m_uiListControl.RefreshCellCount(m_iLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.CommondVoiceDataIdList.Count, true, true);
            }
            base.ShowFinished();
        }

        /// <summary>
        /// 在指定位置创建格子
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        private GameObject OnSetupCell(int nIndex)
        {
            GameObject aPanelObj = null;
            if (m_uiListControl != null)
            {
                // A queued cell from the list control is reused before a new one is loaded from
                // the prefab.
                if (m_uiListControl.CellQueue.Count > 0)
                {
                    aPanelObj = m_uiListControl.CellQueue.Dequeue();
                }
            }
            if (aPanelObj == null)
            {
                aPanelObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionGuildBattle_Dorec_ListModel.prefab", m_uiListControl.transform);
            }
            if (aPanelObj != null)
            {
                UiNewUnionWarVoiceSignalPanel voicePanel = aPanelObj.GetComponent<UiNewUnionWarVoiceSignalPanel>();
                // An object without UiNewUnionWarVoiceSignalPanel is removed and null is returned,
                // so no unusable cell stays under the list.
                if (voicePanel == null)
                {
                    UiLogic.RemovePanel(aPanelObj);
                    return null;
                }

                // 填充数据
                voicePanel.UiLogic = UiLogic;
                voicePanel.Init();
                voicePanel.SetData(m_iLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.CommondVoiceDataIdList[nIndex]);
                // The click handler is reassigned on every setup, including for reused cells.
                voicePanel.EventOnClick = OnClickVoicePanel;
            }
            return aPanelObj;
        }

        /// <summary>
        /// 点击语音事件
        /// </summary>
        /// <param name="voiceDataId"></param>
        public void OnClickVoicePanel(int voiceDataId)
        {
            // The play request carries the voice data id the clicked cell was set up with, and it
            // is sent before the window closes.
            m_iLogic.MoudlePlay.LogicNewUnionWar.SendRequestPlayUnionBattleVoiceMsg(voiceDataId);
            m_iLogic.Close();
        }

        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        /// <param name="go"></param>
        public void OnClickCloseBtn(GameObject go)
        {
            m_iLogic.Close();
        }

        /// <summary>
        /// 界面释放
        /// </summary>
        public override void Release()
        {
            //释放格子
            if (m_uiListControl != null)
            {
                m_uiListControl.Release(UiLogic);
            }
            
            base.Release();
        }
    }
}
