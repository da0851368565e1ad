/*
 * Lets the player change the medal in one selected slot: the upper detail shows the medal now in
 * the slot, a scrollable list offers candidate medals, and the lower detail shows the selected
 * candidate. Init takes the slot's medal from either the personal or the union medal logic, chosen
 * by the bag type, subscribes SetUI to that logic's refresh event and draws everything. Clicking a
 * list cell updates the lower detail. The put-on and take-off buttons send a request through the
 * UI logic with the slot index, the new id and the old id. Release must run with the same bag type
 * as Init so that the matching events are unsubscribed.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Game;
using System.Collections.Generic;
using LiteCommon;
using RENLABEX.Data;
using LiteExtra;

/// <summary>
/// Ui medal change designer.
/// </summary>
public class UiMedalChangeDesigner : NGUIDesignerBase
{
    [SerializeField, Header("关闭按钮")]
    GameObject mCloseBtn;

    [SerializeField, Header("tween组件")]
    TweenPosition mPosTweener;

    [SerializeField, Header("镶嵌按钮")]
    GameObject mPutonBtn;

    [SerializeField, Header("卸下按钮")]
    GameObject mPutOffBtn;

    [SerializeField, Header("滚动条")]
    UIScrollView mScrollView;

    [SerializeField, Header("格子无限列表")]
    RENLABEXListControl mListControl;

    [SerializeField, Header("上方详细")]
    CMedalDetailUI Up;

    [SerializeField, Header("下方详细")]
    CMedalDetailUI Down;

    [SerializeField, Header("没有勋章的提示")]
    GameObject NoHaveTip;

    /// <summary>
    /// Cast of the base UI logic made in Init. Every accessor and handler below depends on it, so
    /// none of them may run before Init.
    /// </summary>
    RENLABEX.Ui.UiMedalChangeLogic m_iUiLogic;
    
    /// <summary>
    /// Property rows shown in the upper and lower details. Each list is emptied and its rows
    /// removed before that detail is redrawn.
    /// </summary>
    List<UiMedalPropertyItemPanel> ltUpPropertyPanel;
    List<UiMedalPropertyItemPanel> ltDownPropertyPanel;
    EventDelegate m_aEventDel;


    /// <summary>
    /// Medal now in the selected slot, or null when the slot is empty or after a successful
    /// take-off.
    /// </summary>
    CMedalInfo mHoleMedal;
    /// <summary>
    /// Candidate shown in the lower detail. SetUI resets it to null, so the first cell of a rebuilt
    /// list gets selected again.
    /// </summary>
    CMedalInfo mSelectMedal;

    /// <summary>
    /// Candidates for the slot, filled by SetLeftUI from the active medal logic and read by index
    /// in the list callbacks.
    /// </summary>
    List<CMedalInfo> lt_Medal;

    CLogicMedal LogicMedal
    {
        get { return m_iUiLogic.mPlayMoudle.LogicMedal; }
    }
    ClogicUnionMedal LogicUnionMedal
    {
        get { return m_iUiLogic.mPlayMoudle.LogicUnionMedal; }
    }

    public override void Release()
    {
        // Unsubscribes from the same logic that Init subscribed to. OnPutOffSuc is removed as
        // well, because ClickPutOff may have added it.
        switch (m_iUiLogic.CurrentMedalBagType)
        {
            case MedalType.Medal:
                LogicMedal.OnChangeSucNotity -= OnPutOffSuc;
                LogicMedal.OnRefreshUI -= SetUI;
                break;
            case MedalType.UnionMedal:
                LogicUnionMedal.OnChangeSucNotity -= OnPutOffSuc;
                LogicUnionMedal.OnRefreshUI -= SetUI;
                break;
            default:
                break;
        }

        ReleasePanelList(ltUpPropertyPanel);
        ReleasePanelList(ltDownPropertyPanel);

        if(mPosTweener != null)
        {
            // Detaches the finish callback and rewinds the tween, so the slide-in plays from its
            // start the next time Init calls PlayForward.
            mPosTweener.RemoveOnFinished(m_aEventDel);
            mPosTweener.ResetToBeginning();
        }
        
        if (m_aEventDel != null)
        {
            m_aEventDel.Clear();
            m_aEventDel = null;
        }
        mSelectMedal = null;

        if (mListControl != null)
        {
            // Returns every list cell through OnReleaseItemPanel before the base release.
            mListControl.Release(OnReleaseItemPanel);
        }
        base.Release();
    }

    /// <summary>
    /// Releases each row, removes its GameObject through the UI logic and clears the list so it can
    /// be refilled. A null list is skipped.
    /// </summary>
    void ReleasePanelList(List<UiMedalPropertyItemPanel> _list)
    {
        if(_list != null)
        {
            for (int i = 0; i < _list.Count; i++)
            {
                _list[i].Release();
                base.UiLogic.RemovePanel(_list[i].gameObject);
            }
            _list.Clear();
        }
    }

    public override void Init()
    {
        base.Init();

        m_iUiLogic = (RENLABEX.Ui.UiMedalChangeLogic)base.UiLogic;

        switch (m_iUiLogic.CurrentMedalBagType)
        {
            case MedalType.Medal:
                // The slot index is used directly, so nSelectIndex must be within ltShowMedals.
                // When the list is null, mHoleMedal keeps its previous value.
                if (LogicMedal.ltShowMedals != null)
                {
                    CMedalHoleInfo _holeInfo = LogicMedal.ltShowMedals[m_iUiLogic.nSelectIndex];
                    mHoleMedal = _holeInfo.mMedal;
                }
                LogicMedal.OnRefreshUI += SetUI;
                break;
            case MedalType.UnionMedal:
                if (LogicUnionMedal.ltShowMedals != null)
                {
                    CMedalHoleInfo _holeInfo = LogicUnionMedal.ltShowMedals[m_iUiLogic.nSelectIndex];
                    mHoleMedal = _holeInfo.mMedal;
                }
                LogicUnionMedal.OnRefreshUI += SetUI;
                break;
            default:
                break;
        }

        if(mPosTweener != null)
        {
            mPosTweener.PlayForward();
        }
        // Draws once here. Later redraws come from the logic's refresh event.
        SetUI();
    }

    /// <summary>
    /// Runs after a successful take-off. The slot is treated as empty, so the list is rebuilt with
    /// type 0 and the upper detail shows its empty tip, while the lower detail keeps its current
    /// candidate.
    /// </summary>
    void OnPutOffSuc(int _index,int _newid)
    {
        mHoleMedal = null;
        SetLeftUI();
        SetUpUI();
    }

    void SetUI()
    {
        mSelectMedal = null;

        // Click handlers are set on every redraw, since SetUI also runs from the refresh event.
        ToolsForUI.AddClickEvent(mCloseBtn, ClickClose);
        ToolsForUI.AddClickEvent(mPutonBtn, ClickPutOn);
        ToolsForUI.AddClickEvent(mPutOffBtn, ClickPutOff);

        SetUpUI();
        SetDownUI(null);
        SetLeftUI();
    }

    void SetUpUI()
    {
        // Only one of the empty tip and the filled root is visible at a time.
        ToolsForUI.FastSetActive(Up.mNoHaveTip, mHoleMedal == null);
        ToolsForUI.FastSetActive(Up.mHaveRoot,mHoleMedal != null);
        ReleasePanelList(ltUpPropertyPanel);

        if (mHoleMedal != null)
        {
            ItemBaseData data;
            // If the item table has no entry for the id, the name label keeps its previous text.
            if (AData<ItemBaseData>.Dict.TryGetValue(mHoleMedal.nId, out data))
            {
                SetLabelText(Up.mMedalName, data.name);
            }

            if (Up.mPropertyTable != null && mHoleMedal.lt_Props != null)
            {
                // Builds one row per property, in list order. For example, a medal with three
                // properties gets three rows under the table, and Reposition then lays them out.
                for (int i = 0; i < mHoleMedal.lt_Props.Count; i++)
                {
                    UiMedalPropertyItemPanel panel = LoadPropertyItem(Up.mPropertyTable.transform);
                    if (panel != null)
                    {
                        if (ltUpPropertyPanel == null)
                            ltUpPropertyPanel = new List<UiMedalPropertyItemPanel>();

                        ltUpPropertyPanel.Add(panel);
                        panel.SetData(mHoleMedal.lt_Props[i].nID, mHoleMedal.lt_Props[i].nValue);
                    }
                }
                Up.mPropertyTable.Reposition();
            }

            if (Up.mScrollView != null)
            {
                Up.mScrollView.ResetPosition();
            }
        }
    }

    /// <summary>
    /// Draws the given candidate the same way SetUpUI draws the slot medal. Null shows the empty
    /// tip and leaves no rows.
    /// </summary>
    void SetDownUI(CMedalInfo _info)
    {
        ToolsForUI.FastSetActive(Down.mNoHaveTip, _info == null);
        ToolsForUI.FastSetActive(Down.mHaveRoot, _info != null);
        ReleasePanelList(ltDownPropertyPanel);

        if (_info != null)
        {
            ItemBaseData data;
            if (AData<ItemBaseData>.Dict.TryGetValue(_info.nId, out data))
            {
                SetLabelText(Down.mMedalName, data.name);
            }

            if (Down.mPropertyTable != null && _info.lt_Props != null)
            {
                for (int i = 0; i < _info.lt_Props.Count; i++)
                {
                    UiMedalPropertyItemPanel panel = LoadPropertyItem(Down.mPropertyTable.transform);
                    if (panel != null)
                    {
                        if (ltDownPropertyPanel == null)
                            ltDownPropertyPanel = new List<UiMedalPropertyItemPanel>();

                        ltDownPropertyPanel.Add(panel);
                        panel.SetData(_info.lt_Props[i].nID, _info.lt_Props[i].nValue);
                    }
                }
                Down.mPropertyTable.Reposition();
            }

            if (Down.mScrollView != null)
            {
                Down.mScrollView.ResetPosition();
            }
        }
    }

    void SetLeftUI()
    {
        // With an empty slot, the type passed to GetCanPutOnList is 0; otherwise it is the slot
        // medal's type.
        int _type = 0;
        if (mHoleMedal != null)
        {
            _type = mHoleMedal.nType;
        }
        switch (m_iUiLogic.CurrentMedalBagType)
        {
            case MedalType.Medal:
                lt_Medal = LogicMedal.GetCanPutOnList(_type);
                break;
            case MedalType.UnionMedal:
                lt_Medal = LogicUnionMedal.GetCanPutOnList(_type);
                break;
            default:
                break;
        }
        
        UpdateList();
    }

    void UpdateList()
    {
        if (mListControl == null)
        {
            return;
        }

        // Old cells go back through OnReleaseItemPanel before the setup callback is set and the
        // count is refreshed.
        mListControl.Release(OnReleaseItemPanel);

        mListControl.EventSetupObj = OnAddItem;

        // With no candidates the count is not refreshed, so the list stays empty after the release
        // above.
        if (lt_Medal.Count > 0)
        {
            mListControl.RefreshCellCount(lt_Medal.Count, true, true);
        }
        
    }

    /// <summary>
    /// Setup callback for list cell _nIndex. It reuses a queued cell when one exists and otherwise
    /// loads the item prefab under the list. A cell without UiMedalBagItemPanel, or an index past
    /// the end of lt_Medal, is removed and null is returned.
    /// </summary>
    GameObject OnAddItem(int _nIndex)
    {
        GameObject _obj = null;

        if (mListControl.CellQueue.Count > 0)
        {
            _obj = mListControl.CellQueue.Dequeue();
        }

        if (_obj == null)
        {
            _obj = base.UiLogic.AddPanelWithPath(
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_ItemModel.prefab", 
                mListControl.transform
                );
        }

        if (_obj != null)
        {
            UiMedalBagItemPanel _panel = _obj.GetComponent<UiMedalBagItemPanel>();
            if (_panel == null)
            {
                base.UiLogic.RemovePanel(_obj);
                return null;
            }

            if (lt_Medal.Count > _nIndex)
            {
                _panel.SetData(lt_Medal[_nIndex], OnSelectItem, _nIndex == 0);

                if(mHoleMedal != null)
                {
                    // The red point marks a candidate whose GS value is higher than the slot
                    // medal's. With a slot value of 120, a candidate at 150 shows it and one at
                    // 120 does not. An empty slot shows no red points.
                    if (lt_Medal[_nIndex].nGSValue > mHoleMedal.nGSValue)
                    {
                        _panel.SetRedPoint();
                    }
                }
                // Setting up cell 0 also selects it, so the lower detail shows the first candidate
                // after each rebuild.
                if(_nIndex == 0)
                {
                    OnSelectItem(lt_Medal[0]);
                }
            }
            else
            {
                base.UiLogic.RemovePanel(_obj);
                return null;
            }
        }

        return _obj;
    }

    void OnReleaseItemPanel(GameObject aObj)
    {
        UiMedalBagItemPanel _panel = aObj.GetComponent<UiMedalBagItemPanel>();
        if (_panel != null)
        {
            _panel.Release();
        }
        base.UiLogic.RemovePanel(aObj);
    }

    /// <summary>
    /// A repeat click on a medal with the same id as the current selection is ignored. Any other
    /// medal replaces the selection and redraws the lower detail.
    /// </summary>
    void OnSelectItem(CMedalInfo _medalinfo)
    {
        if (mSelectMedal != null)
        {
            if (mSelectMedal.nId == _medalinfo.nId)
            {
                return;
            }
        }
        mSelectMedal = _medalinfo;

        SetDownUI(_medalinfo);
    }

    /// <summary>
    /// Loads one property row prefab under ts, with zero local position and unit scale. Returns
    /// null if the load fails or the prefab has no UiMedalPropertyItemPanel.
    /// </summary>
    UiMedalPropertyItemPanel LoadPropertyItem(Transform ts)
    {
        UiMedalPropertyItemPanel mPanel = null;

        GameObject obj = base.UiLogic.AddPanelWithPath(
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_PropertyModel.prefab",
                ts
                );

        if (obj != null)
        {
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            mPanel = obj.GetComponent<UiMedalPropertyItemPanel>();
        }
        return mPanel;
    }

    void ClickClose(GameObject go)
    {
        UiLogic.Close();
    }

    /// <summary>
    /// 镶嵌勋章.
    /// </summary>
    void ClickPutOn(GameObject go)
    {
        // Both buttons are blocked while the player is in a battle server.
        if (m_iUiLogic.mPlayMoudle.bInBattleServer)
        {
            //"局已开始，无法操作！"
            m_iUiLogic.mPlayMoudle.ShowNotice(90099269, 0);
            return;
        }

        if (mSelectMedal != null)
        {
            // Put-on is allowed when the slot is empty or the types match; otherwise the active
            // logic's CheckCanPutOn decides. For example, a slot of type 2 and a selection of type
            // 3 fall through to CheckCanPutOn.
            bool bCan = mHoleMedal == null || mSelectMedal.nType == mHoleMedal.nType;

            switch (m_iUiLogic.CurrentMedalBagType)
            {
                case MedalType.Medal:
                    bCan = bCan || LogicMedal.CheckCanPutOn(mSelectMedal);
                    break;
                case MedalType.UnionMedal:
                    bCan = bCan || LogicUnionMedal.CheckCanPutOn(mSelectMedal);
                    break;
                default:
                    break;
            }

            if(bCan)
            {
                // The window closes right after sending, without waiting for a reply.
                SendToServer(0, mSelectMedal.nId);

                ClickClose(null);
            }
            else
            {
                //镶嵌失败！类型不匹配或品阶不够高！
                m_iUiLogic.mPlayMoudle.ShowNotice(90098995, 0);
            }
        }
        else
        {
            BLog.E(this, "DEV:没有选中的");
        }
    }

    /// <summary>
    /// 卸载勋章.
    /// </summary>
    void ClickPutOff(GameObject go)
    {
        if (m_iUiLogic.mPlayMoudle.bInBattleServer)
        {
            //"局已开始，无法操作！"
            m_iUiLogic.mPlayMoudle.ShowNotice(90099269, 0);
            return;
        }

        if (mHoleMedal != null)
        {
            // Removing before adding keeps a single OnPutOffSuc subscription however many times
            // the button is pressed.
            switch (m_iUiLogic.CurrentMedalBagType)
            {
                case MedalType.Medal:
                    LogicMedal.OnChangeSucNotity -= OnPutOffSuc;
                    LogicMedal.OnChangeSucNotity += OnPutOffSuc;
                    break;
                case MedalType.UnionMedal:
                    LogicUnionMedal.OnChangeSucNotity -= OnPutOffSuc;
                    LogicUnionMedal.OnChangeSucNotity += OnPutOffSuc;
                    break;
                default:
                    break;
            }
            // Take-off sends type 1, with the slot medal's id as both the new id and the old id.
            SendToServer(1, mHoleMedal.nId);
        }
        else
        {
            //该位置没有镶嵌勋章,无法卸载！
            m_iUiLogic.mPlayMoudle.ShowNotice(90099274, 0);
        }
    }

    /// <summary>
    /// The old id is 0 for an empty slot. For example, a slot holding 5001 and putting on 5002
    /// sends type 0, the slot index, 5002 and 5001.
    /// </summary>
    void SendToServer(int _type,int _newId)
    {
        int _oldId = 0;
        if (mHoleMedal != null)
        {
            _oldId = mHoleMedal.nId;
        }
        m_iUiLogic.SendSuitMedalMsg(_type,m_iUiLogic.nSelectIndex, _newId, _oldId);
    }

    /// <summary>
    /// Serializable so the inspector can fill the upper and lower detail fields with the same set
    /// of widgets.
    /// </summary>
    [System.Serializable]
    class CMedalDetailUI
    {
        [SerializeField, Header("名字")]
        public UILabel mMedalName;

        [SerializeField, Header("属性table")]
        public UITable mPropertyTable;

        [SerializeField, Header("滚动条")]
        public UIScrollView mScrollView;

        [SerializeField, Header("没有镶嵌的提示")]
        public GameObject mNoHaveTip;

        [SerializeField, Header("有镶嵌内容的根节点")]
        public GameObject mHaveRoot;
    }
}
