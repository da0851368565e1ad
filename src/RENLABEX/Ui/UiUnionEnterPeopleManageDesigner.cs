/*
 * Drives the settled-members window for the current dragon vein capture, showing one pooled row
 * per entrant plus an entrant-count label and an empty notice. Init binds the list control to the
 * scroll view and subscribes RefreshListInfo to the logic layer's refresh event; Release removes
 * that handler and releases the list control. ShowFinished and each event refresh both go through
 * RefreshListInfo, which resizes the list, toggles the empty notice and rewrites the count. The
 * list control calls SetupObjs for each index it needs, which takes a queued cell or loads the row
 * prefab and fills it from the entrant list.
 */
using System;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Designer for the settled-members window. It lists entrants of the current capture and the
    /// count against the places available.
    /// </summary>
    public class UiUnionEnterPeopleManageDesigner :NGUIDesignerBase
    {
        #region OUT EXPORT VAR
        [SerializeField] [Tooltip("关闭按钮")] public GameObject m_uiCloseBtn;
        [SerializeField] [Tooltip("滑动的ScrollView")] public UIScrollView m_uiTerritoryEventView;
        [SerializeField] [Tooltip("listControl")] public RENLABEXListControl m_aListControl;
        [SerializeField] [Tooltip("入驻人数")] public UILabel m_uiEnterPeople;
        [SerializeField] [Tooltip("空列表说明")] public GameObject m_uiEmptyListDisplay;
        [SerializeField] [Tooltip("空列表文字说明")] public UILabel m_uiEmptyListCharacter;
        #endregion
        private UiUnionDragonVeinEnterPeopleLogic m_iUiLogic;
        public override void Init()
        {
            // A logic of another type gives null here, and ShowFinished and Release then skip
            // their work.
            m_iUiLogic = UiLogic as UiUnionDragonVeinEnterPeopleLogic;
            if (m_aListControl != null)
            {
                if (!m_aListControl.enabled)
                {
                    m_aListControl.enabled = true;
                }
                m_aListControl.m_uiScrollView = m_uiTerritoryEventView;
            }
            // Hidden first so a reused window does not keep showing the empty notice from an
            // earlier open.
            m_uiEmptyListDisplay.FastSetActive(false);
            // A refresh from the logic layer redraws the rows, the empty notice and the count label.
            m_iUiLogic.MoudlePlay.LogicUnionDragonVein.EventDelegateRefreshEnterPeopleWnd += RefreshListInfo;
            m_uiCloseBtn.AddClickEvent(OnClickClose);
            base.Init();
        }

        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                // Removing the handler stops a released window from redrawing on later refresh
                // events.
                m_iUiLogic.MoudlePlay.LogicUnionDragonVein.EventDelegateRefreshEnterPeopleWnd -= RefreshListInfo;

                if (m_aListControl != null)
                {
                    m_aListControl.Release(UiLogic);
                }
            }
            base.Release();
        }
        
      
        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                RefreshListInfo();
            }
            base.ShowFinished();
        }
        public void OnClickClose(GameObject go)
        {
            m_iUiLogic.Close();
        }
        
        public void RefreshEnterPeopleNum()
        {
            // The text with id 90162351 receives the current entrant count and the territory's
            // settled_places as its arguments, for example 3 and 5.
            m_uiEnterPeople.text =
                CTools.GetTextByStrID(90162351,m_iUiLogic.MoudlePlay.LogicUnionDragonVein.UnionDragonVeinCurrentEnterInfo.m_unionDragonVeinPlayerInfoList.Count,
                    m_iUiLogic.MoudlePlay.LogicUnionDragonVein.UnionTerritoyInfo.TerritoryData.settled_places);
        }
        public void RefreshListInfo()
        {
            if (m_aListControl != null)
            {
                m_aListControl.EventSetupObj = SetupObjs;
                // Only the setup callback is assigned, with no post-placement callback; passing
                // true rebuilds existing cells so reused rows show the current entrants.
                m_aListControl.RefreshCellCount(m_iUiLogic.MoudlePlay.LogicUnionDragonVein.UnionDragonVeinCurrentEnterInfo.m_unionDragonVeinPlayerInfoList.Count,true);
            }
            if (m_uiEmptyListDisplay != null && m_uiEmptyListCharacter != null)
            {
                // The empty notice is recomputed on every refresh, so it hides again once an
                // entrant arrives and shows again when the list drops to zero.
                bool bEmpty = m_iUiLogic.MoudlePlay.LogicUnionDragonVein.UnionDragonVeinCurrentEnterInfo.m_unionDragonVeinPlayerInfoList.Count == 0;
                m_uiEmptyListDisplay.FastSetActive(bEmpty);
                if (bEmpty)
                {
                    m_uiEmptyListCharacter.text = CTools.GetTextByStrID(90162677);
                }
            }
            RefreshEnterPeopleNum();
        }
        
        /// <summary>
        /// Same pooling as the other list: reuse a queued cell first, otherwise load the prefab
        /// under the list control.
        /// </summary>
        private GameObject SetupObjs(int nIndex)
        {
            GameObject aObj = null;
            if (m_aListControl.CellQueue.Count>0)
            {
                aObj = m_aListControl.CellQueue.Dequeue();
            }
            else
            {
                aObj =m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/SettledMemberWindow_InfoModel.prefab", m_aListControl.transform);
            }
            if (aObj != null)
            {
                var aiPanel= aObj.GetComponent<UiUnionEnterPeopleItemPanel>();
                if (aiPanel != null)
                {
                    // nIndex comes from the list control and must be below the entrant count last
                    // given to RefreshCellCount, or the indexer throws.
                    aiPanel.SetData(m_iUiLogic.MoudlePlay.LogicUnionDragonVein
                        .UnionDragonVeinCurrentEnterInfo.m_unionDragonVeinPlayerInfoList[nIndex]);
                }
                
                return (aObj);
            }
            // Reached only when the prefab load returned null, so the list control never receives
            // a null cell.
            throw new Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/SettledMemberWindow_InfoModel.prefabnot found!!!");
        }
    }
}
