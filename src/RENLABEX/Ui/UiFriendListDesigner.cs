/*
 * Drives the friend window in one of two modes chosen by the logic's CurType: recommended players
 * to add, or incoming friend applications. Init subscribes InitTheDesgner to the logic's
 * RefreshTheDesigner event and sends the request for that mode's list. When the logic raises the
 * event, InitTheDesgner tears down the old rows, toggles the mode's button groups and sizes the
 * list control from the social logic's RecommendList or ApplyFriendList. The list control then
 * calls OnAddTheAddFriendItem or OnAddTheApplyForFriendItem for each index, reusing pooled cells
 * before loading the row prefab. Release unsubscribes and hands every row to
 * OnReleaseFriendItemPanel.
 */
using LiteExtra;
using UnityEngine;
using System.Collections.Generic;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor()]
    public class UiFriendListDesigner : NGUIDesignerBase
    {
        #region 成员变量

        /// <summary>
        /// List control whose EventSetupObj callback builds rows on demand and whose CellQueue
        /// holds recycled row objects.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Header("模板挂点")]
        private RENLABEXListControl m_aListControl_item;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("申请类型界面按钮们")]
        private GameObject Btns_apply;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("添加类型界面按钮们")]
        private GameObject Btns_add;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("无好友或者委托人展示")]
        private GameObject nothingShow;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("无好友展示信息")]
        private UILabel nothingShow_label;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("搜索输入框")]
        private UIInput theNameYouWant;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("标题")]
        private UILabel thetitle;


       
#endregion

        #region 变量
        UiFriendListLogic mlogic;
        /// <summary>
        /// Rows built in add-friend mode, kept so OnClickAddAll can switch each one to its applied
        /// state; cleared whenever the list is released.
        /// </summary>
        List<UiFriendListSingleItemPanel> curPeopleList = new List<UiFriendListSingleItemPanel>();
        #endregion

        #region 方法
        public override void Init()
        {
            // The cast assumes this designer is paired with a UiFriendListLogic; any other logic
            // type throws an InvalidCastException here.
            mlogic = (UiFriendListLogic)UiLogic;
            curPeopleList.Clear();
            // Removing before adding keeps exactly one subscription even if Init runs again on the
            // same instance, so one refresh never rebuilds the list twice.
            mlogic.RefreshTheDesigner -= InitTheDesgner;
            mlogic.RefreshTheDesigner += InitTheDesgner;
            // No rows are drawn here; the list is built only when the logic raises
            // RefreshTheDesigner.
            if (mlogic.CurType == theFreiendDesigner_Type.Type_AddFriend)
            {
                RENLABEX.Game.CGameMaster.Instance.MoudlePlay.SocialLogic.SendRequestRecommendListMsg();
            }
            else if (mlogic.CurType == theFreiendDesigner_Type.Type_ApplyForFriend)
            {
                RENLABEX.Game.CGameMaster.Instance.MoudlePlay.SocialLogic.SendCRequestApplyListMsg();
            }
            base.Init();
        }
        public override void ShowFinished()
        {
            base.ShowFinished();
        }
        public override void Release()
        {
            // Unsubscribing first stops a later refresh from rebuilding rows on a released panel.
            mlogic.RefreshTheDesigner -= InitTheDesgner;
            ReleaseItem();
            base.Release();
        }
        private void InitTheDesgner()
        {
            // Releasing first returns every existing row and clears EventSetupObj, so the callback
            // assigned below decides how the new cells are built.
            ReleaseItem();
            if (Btns_apply != null)
            {
                Btns_apply.SetActive(mlogic.CurType == theFreiendDesigner_Type.Type_ApplyForFriend);
            }
            if (Btns_add != null)
            {
                Btns_add.SetActive(mlogic.CurType == theFreiendDesigner_Type.Type_AddFriend);
            }
            if (mlogic.CurType == theFreiendDesigner_Type.Type_AddFriend)
            {

                if (m_aListControl_item != null)
                {
                    m_aListControl_item.EventSetupObj = OnAddTheAddFriendItem;
                }
                if (m_aListControl_item != null)
                {
                    if (nothingShow != null)
                    {
                        // An empty list shows the placeholder; Count is never negative, so the <=
                        // 0 test means exactly zero.
                        nothingShow.SetActive(RENLABEX.Game.CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList.Count <= 0);
                    }
                    // The cell count equals RecommendList.Count, so each index passed to
                    // OnAddTheAddFriendItem maps to one recommended player.
                    m_aListControl_item.RefreshCellCount(RENLABEX.Game.CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList.Count);
                    m_aListControl_item.Refresh();
                    // Placeholder and title text come from the text table; a missing key leaves
                    // the label's existing text unchanged.
                    if (RENLABEX.Data.TxtData.Dict.TryGetValue(90094598, out var dataTxt))
                    {
                        SetUIlabel(nothingShow_label, dataTxt.Txt);
                    }
                    if (RENLABEX.Data.TxtData.Dict.TryGetValue(90096493, out dataTxt))
                    {
                        SetUIlabel(thetitle, dataTxt.Txt);
                    }
                }
            }
            else if (mlogic.CurType == theFreiendDesigner_Type.Type_ApplyForFriend)
            {
                if (m_aListControl_item != null)
                {
                    m_aListControl_item.EventSetupObj = OnAddTheApplyForFriendItem;
                }
                if (m_aListControl_item != null)
                {
                    if (nothingShow != null)
                    {
                        nothingShow.SetActive(RENLABEX.Game.CGameMaster.Instance.MoudlePlay.SocialLogic.ApplyFriendList.Count <= 0);
                    }
                    // Mirrors the add-friend branch, using ApplyFriendList and its own text keys.
                    m_aListControl_item.RefreshCellCount(RENLABEX.Game.CGameMaster.Instance.MoudlePlay.SocialLogic.ApplyFriendList.Count);
                    m_aListControl_item.Refresh();
                    if (RENLABEX.Data.TxtData.Dict.TryGetValue(90094599, out var dataTxt))
                    {
                        SetUIlabel(nothingShow_label, dataTxt.Txt);
                    }
                    if (RENLABEX.Data.TxtData.Dict.TryGetValue(90096492, out dataTxt))
                    {
                        SetUIlabel(thetitle, dataTxt.Txt);
                    }
                }
            }
        }
        /// <summary>
        /// Builds the row for one index in add-friend mode. A pooled cell is taken from CellQueue
        /// if there is one; otherwise the row prefab is loaded under the list control. A cell
        /// without UiFriendListSingleItemPanel, or an index past the end of RecommendList, is
        /// removed and null is returned. For example, with 3 recommended players, index 3 fails
        /// Count - 1 &gt;= 3 (2 &gt;= 3) and yields null.
        /// </summary>
        GameObject OnAddTheAddFriendItem(int _nIndex)
        {
            GameObject packageObj = null;
            if (m_aListControl_item != null && m_aListControl_item.CellQueue.Count > 0)
            {
                packageObj = m_aListControl_item.CellQueue.Dequeue();
            }
            if (packageObj == null)
            {
                packageObj = mlogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_ApplyWindow/FriendApply_filtrateListModel.prefab", m_aListControl_item.transform);
            }

            if (packageObj != null)
            {
                UiFriendListSingleItemPanel mItemPanel = packageObj.GetComponent<UiFriendListSingleItemPanel>();
                if (mItemPanel == null)
                {
                    mlogic.RemovePanel(packageObj);
                    return null;
                }
                if (RENLABEX.Game.CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList.Count - 1 >= _nIndex)
                {
                    mItemPanel.SetData(theFreiendDesigner_Type.Type_AddFriend, RENLABEX.Game.CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList[_nIndex]);
                    // Clicking the row's add button calls the logic's OnClickAddTheFriend with the
                    // player's RoleId.
                    mItemPanel.SendTheRequest = mlogic.OnClickAddTheFriend;
                    // Tracked so OnClickAddAll can update the rows already on screen.
                    curPeopleList.Add(mItemPanel);
                }
                else
                {
                    mlogic.RemovePanel(packageObj);
                    return null;
                }
            }
            return packageObj;
        }

        /// <summary>
        /// Same build path for application mode, but it reads ApplyFriendList and wires
        /// OnClickDetilRequest through AgreeTheRequest. These rows are not added to curPeopleList.
        /// </summary>
        GameObject OnAddTheApplyForFriendItem(int _nIndex)
        {
            GameObject packageObj = null;
            if (m_aListControl_item != null && m_aListControl_item.CellQueue.Count > 0)
            {
                packageObj = m_aListControl_item.CellQueue.Dequeue();
            }
            if (packageObj == null)
            {
                packageObj = mlogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_ApplyWindow/FriendApply_filtrateListModel.prefab", m_aListControl_item.transform);
            }

            if (packageObj != null)
            {
                UiFriendListSingleItemPanel mItemPanel = packageObj.GetComponent<UiFriendListSingleItemPanel>();
                if (mItemPanel == null)
                {
                    mlogic.RemovePanel(packageObj);
                    return null;
                }
                if(RENLABEX.Game.CGameMaster.Instance.MoudlePlay.SocialLogic.ApplyFriendList.Count - 1 >= _nIndex)
                {
                    mItemPanel.SetData(theFreiendDesigner_Type.Type_ApplyForFriend, RENLABEX.Game.CGameMaster.Instance.MoudlePlay.SocialLogic.ApplyFriendList[_nIndex]);
                    mItemPanel.AgreeTheRequest = mlogic.OnClickDetilRequest;
                }
                else
                {
                    mlogic.RemovePanel(packageObj);
                    return null;
                }                
            }
            return packageObj;
        }

        /// <summary>
        /// The whole method is skipped when the list control is unassigned; in that case
        /// curPeopleList is not cleared either.
        /// </summary>
        void ReleaseItem()
        {
            if (m_aListControl_item != null)
            {
             
                // Hands each row to OnReleaseFriendItemPanel. Clearing EventSetupObj afterwards
                // leaves the control with no builder until a mode callback is set again.
                m_aListControl_item.Release(OnReleaseFriendItemPanel);
                m_aListControl_item.EventSetupObj = null;
                curPeopleList.Clear();
            }
        }
        /// <summary>
        /// Clears both callbacks so a released row holds no reference to the logic, then removes
        /// the object through the UI logic.
        /// </summary>
        void OnReleaseFriendItemPanel(GameObject aObj)
        {
            UiFriendListSingleItemPanel packagePanel = aObj.GetComponent<UiFriendListSingleItemPanel>();
            if (packagePanel != null)
            {
                packagePanel.Release();
           
                packagePanel.AgreeTheRequest = null;

                packagePanel.SendTheRequest = null;
            }
            UiLogic.RemovePanel(aObj);
        }
        /// <summary>
        /// A null label or null text leaves the display untouched rather than blanking it.
        /// </summary>
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }
        }
        /// <summary>
        /// Resolves the id to a SourcePath and passes it to SetIcon; a null entry or null path is
        /// skipped.
        /// </summary>
        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                if (RENLABEX.Data.SourceData.Dict[sourceID] != null)
                {
                    if (RENLABEX.Data.SourceData.Dict[sourceID].SourcePath != null)
                    {
                        SetIcon(m_sprite, RENLABEX.Data.SourceData.Dict[sourceID].SourcePath, null);
                    }
                }
            }


        }
        private void SetUITexture(UITexture m_texture, int soureID)
        {
            if (RENLABEX.Data.SourceData.Dict.TryGetValue(soureID, out RENLABEX.Data.SourceData dataSorce))
            {
                SetTexture(m_texture, RENLABEX.Data.SourceData.Dict[soureID]);
            }
        }

#endregion

        #region 按钮
        /// <summary>
        /// UI 标记： 点击关闭界面
        /// </summary>
        [BomberUiMethodEditor()]
        void OnClickClose()
        {
            mlogic.Close();
        }
        /// <summary>
        /// UI 标记： 点击关同意全部
        /// </summary>
        [BomberUiMethodEditor()]
        void OnClickAgreeAll()
        {
            mlogic.OnClickAgreeAll();
        }
        /// <summary>
        /// UI 标记： 点击关添加全部
        /// </summary>
        [BomberUiMethodEditor()]
        void OnClickAddAll()
        {
            // The logic sends the add-all request, and the two loops then mirror it locally, so
            // the rows already shown and any rows rebuilt later both show the applied state.
            mlogic.OnClickAllAdd();
            for(int i = 0; i < curPeopleList.Count; i++)
            {
                if (curPeopleList[i] != null)
                {
                    curPeopleList[i].RefreshTheState();
                }
            }
            // Flags every recommended player, so rows rebuilt later by SetTheCommUI also open in
            // the applied state.
            for (int i = 0; i < RENLABEX.Game.CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList.Count; i++)
            {
                RENLABEX.Game.CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList[i].bIsApplyFriend = true;
            }
        }
        /// <summary>
        /// UI 标记： 点击关刷新
        /// </summary>
        [BomberUiMethodEditor()]
        void OnClickRefresh()
        {
            mlogic.OnClickRefresh();
        }
        /// <summary>
        /// UI 标记： 点击查找
        /// </summary>
        [BomberUiMethodEditor()]
        void OnClickSearch()
        {
            // An unassigned or empty input sends nothing.
            if (theNameYouWant != null && !string.IsNullOrEmpty(theNameYouWant.value))
            {
                mlogic.SearchPerson(theNameYouWant.value);
            }
        }
        #endregion
    }
}
