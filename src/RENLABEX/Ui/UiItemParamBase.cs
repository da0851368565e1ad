/*
 * Builds the item-tip detail UI: a description label for normal items and a row of action buttons
 * with a "more" popup for any overflow. UiItemNormalParam extends UiItemParamBase, which stores
 * the logic item, UI logic, parent transform and either runtime item info or static model data;
 * the subclass then picks a description string, shows it in a label panel and hides that panel
 * again on Release. UiItemParamBtnControl.SetUp clears the old buttons, turns each requested
 * button type into a BtnDesc with a localized caption, and then SetBtnObj decides for each one
 * whether it becomes a prefab instance under the table or an entry in the popup. Clicks on popup
 * entries come back through OnClickMoreBtn, which calls the stored BtnDesc callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;
namespace RENLABEX.Ui
{
    /// <summary>
    /// Tip parameter block for normal and limited-time normal items; its only own job is choosing
    /// the description text and showing it in an externally supplied label panel.
    /// </summary>
    public class UiItemNormalParam : UiItemParamBase
    {
        /// <summary>
        /// Assigned from the SetUp label argument rather than kept only from serialization, so
        /// Release hides whichever panel the last SetUp showed.
        /// </summary>
        [SerializeField]
        private UiLabelPanel m_aUiLabelPanelItemDesc;

        /// <summary>
        /// Works from runtime item info; the base call must run first because the description
        /// choice below reads m_ItemInfo, which base.SetUp assigns.
        /// </summary>
        public override void SetUp(RENLABEX.Game.CLogicItem aLogicItem, BomberUiLogicBase _UiLogic, CItemBaseInfo info, Transform _transPar, Action<bool, RENLABEX.Game.CEquipItemPropInfo> callBack = null, UiLabelPanel label = null, bool IsCompleteFinish = false)
        {
            // The base ignores the label and completion flag, so null and false are passed; the
            // label is stored here instead.
            base.SetUp(aLogicItem, _UiLogic, info, _transPar, callBack, null, false);
            m_aUiLabelPanelItemDesc = label;
            // Starts empty, so any item type not handled below still shows the label, just with no
            // text.
            string str = string.Empty;
            if (m_ItemInfo.GetItemType() == RENLABEX.Game.ItemType.LimitedtimeNormalItem)
            {
                // The as-cast leaves limitInfo null if the info object is not the limited-time
                // class, and then the empty description is kept.
                CLimitedTimeNoramlItemInfo limitInfo = m_ItemInfo as CLimitedTimeNoramlItemInfo;
                if(limitInfo != null && limitInfo.aModelData != null)
                    str = limitInfo.aModelData.desc;
            }
            else if (m_ItemInfo.GetItemType() == RENLABEX.Game.ItemType.Normal)
            {
                // For Normal items the model's desc is the default, and two model types replace it
                // with special text.
                RENLABEX.Game.CNormalItemInfo info1 = (RENLABEX.Game.CNormalItemInfo)m_ItemInfo;
                if (info1 != null && info1.aModelData != null)
                {
                    str = info1.aModelData.desc;
                    if (info1.aModelData.type == 38)
                    {       // 宠物技能书
                        RENLABEX.Data.PetSkillData skillData = null;
                        // para4 is used as the pet skill key; when no skill is found the model's
                        // desc stays in place.
                        if (RENLABEX.Data.PetSkillData.Dict.TryGetValue(info1.aModelData.para4, out skillData))
                        {
                            if (skillData != null)
                                str = skillData.strSkillDepict;
                        }
                    }
                    else if (info1.aModelData.type == 63 && info1.aModelData.ItemExtendData != null)
                    {
                        // Unlimited-use items get a fixed text with no arguments; otherwise the
                        // text is formatted with limit, used count and limit again, e.g. a limit
                        // of 5 with 2 used passes (5, 2, 5).
                        if (info1.aModelData.ItemExtendData.IsUnLimitUse)
                        {   // 无限制
                            str = CTools.GetTextByStrID(90176485);
                        }
                        else
                        {
                            int nUsedCountLimit = info1.aModelData.ItemExtendData.nUseLimit;
                            // The used count is looked up live from the game's item logic by model
                            // id, so the text reflects the current state each time the tip opens.
                            int nUsedCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetLuckyBagUsedCount(info1.nModelId);
                            str = CTools.GetTextByStrID(90175945,nUsedCountLimit,nUsedCount,nUsedCountLimit);
                        }
                    }
                }
            }
                // The label is shown only when a panel was passed in; a null description leaves it
                // in its current state rather than hiding it.
                if (m_aUiLabelPanelItemDesc != null && str != null)
                {
                    label.gameObject.SetActive(true);
                    label.Setup(str);
                }
        }

        /// <summary>
        /// Same description rules as the info-based overload, but driven straight from static model
        /// data, e.g. for items the player may not own.
        /// </summary>
        public override void SetUp(RENLABEX.Game.CLogicItem aLogicItem, BomberUiLogicBase _UiLogic, Data.ItemBaseData aModelDataa, Transform _transPar, Action<bool, RENLABEX.Game.CEquipItemPropInfo> callBack = null, UiLabelPanel label = null, bool IsCompleteFinish = false)
        {
            base.SetUp(aLogicItem, _UiLogic, aModelDataa, _transPar, callBack, null, false);
            m_aUiLabelPanelItemDesc = label;
            // Unlike the other overload, str comes from desc with no fallback, so a null desc
            // leaves the label untouched unless a special type overrides it.
            string str = null;
            str = aModelDataa.desc;
            if (aModelDataa.type == 38)
            {       // 宠物技能书
                RENLABEX.Data.PetSkillData skillData = null;
                if (RENLABEX.Data.PetSkillData.Dict.TryGetValue(aModelDataa.para4, out skillData))
                {
                    if (skillData != null)
                        str = skillData.strSkillDepict;
                }
            }
            else if (aModelDataa.type == 63 && aModelDataa.ItemExtendData != null)
            {
                if (aModelDataa.ItemExtendData.IsUnLimitUse)
                {   // 无限制
                    str = CTools.GetTextByStrID(90176485);
                }
                else
                {
                    int nUsedCountLimit = aModelDataa.ItemExtendData.nUseLimit;
                    // Keyed by the model's iId here, where the info-based overload uses the info's
                    // nModelId.
                    int nUsedCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetLuckyBagUsedCount(aModelDataa.iId);
                    str = CTools.GetTextByStrID(90175945, nUsedCountLimit, nUsedCount, nUsedCountLimit);
                }
            }
                if (m_aUiLabelPanelItemDesc != null && str != null)
                {
                    label.gameObject.SetActive(true);
                    label.Setup(str);
                }
        }

        /// <summary>
        /// Hides the description panel before base cleanup so a reused tip does not keep stale text
        /// visible.
        /// </summary>
        public override void Release()
        {
            if (m_aUiLabelPanelItemDesc != null)
                m_aUiLabelPanelItemDesc.gameObject.SetActive(false);
            base.Release();
        }
    }
    /// <summary>
    /// Holds the shared context for a tip parameter block; subclasses override SetUp and Release
    /// and read these protected fields.
    /// </summary>
    public class UiItemParamBase
    {

        protected RENLABEX.Game.CLogicItem m_aLogicItem; //物品逻辑
        protected BomberUiLogicBase UiLogic;
        protected Transform transPar;
        /// <summary>
        /// Set only by the info overload of SetUp; the model-data overload leaves it at its
        /// previous value.
        /// </summary>
        protected CItemBaseInfo m_ItemInfo;
        /// <summary>
        /// Set only by the model-data overload of SetUp; the info overload leaves it at its
        /// previous value.
        /// </summary>
        protected ItemBaseData m_aModelData;        // 物品ModelData数据
        public UiItemParamBase()
        {

        }
        /// <summary>
        /// Stores the context only; the callback, label and completion flag are accepted for the
        /// signature but not used in the base.
        /// </summary>
        public virtual void SetUp(RENLABEX.Game.CLogicItem aLogicItem, BomberUiLogicBase _UiLogic, CItemBaseInfo info, Transform _transPar, Action<bool, RENLABEX.Game.CEquipItemPropInfo> callBack = null, UiLabelPanel label = null, bool IsCompleteFinish = false)
        {
            m_aLogicItem = aLogicItem;
            UiLogic = _UiLogic;
            transPar = _transPar;
            m_ItemInfo = info;
        }
        public virtual void SetUp(RENLABEX.Game.CLogicItem aLogicItem, BomberUiLogicBase _UiLogic, Data.ItemBaseData aModelDataa, Transform _transPar, Action<bool, RENLABEX.Game.CEquipItemPropInfo> callBack = null, UiLabelPanel label = null, bool IsCompleteFinish = false)
        {
            m_aLogicItem = aLogicItem;
            UiLogic = _UiLogic;
            transPar = _transPar;
            m_aModelData = aModelDataa;
        }

        /// <summary>
        /// Empty in the base; subclasses override it to undo what their SetUp showed.
        /// </summary>
        public virtual void Release()
        {

        }
    }

    /// <summary>
    /// Describes one action button: caption, click callback, button type and whether a red-point
    /// marker is shown.
    /// </summary>
    public class BtnDesc
    {
        public UiCommonalityBtnPanel.DelegateOnClick EventCallback;

        public string strBtnText;
        public E_BtnType eBtntype;
        public bool m_RedPoint;
        /// <summary>
        /// Resolves the caption from a localized text id; the other constructor takes caption text
        /// directly.
        /// </summary>
        public BtnDesc(int btnTextId, UiCommonalityBtnPanel.DelegateOnClick callback = null, E_BtnType etype = E_BtnType.None, bool RedPoint = false)
        {

            strBtnText = CTools.GetTextByStrID(btnTextId);
            EventCallback = callback;
            eBtntype = etype;
            m_RedPoint = RedPoint;
        }
        public BtnDesc(string btnText, UiCommonalityBtnPanel.DelegateOnClick callback = null, E_BtnType etype = E_BtnType.None, bool RedPoint = false)
        {
            strBtnText = btnText;
            EventCallback = callback;
            eBtntype = etype;
            m_RedPoint = RedPoint;
        }
    }

    /// <summary>
    /// Lays out item action buttons: some become prefab instances under a UITable, the rest go into
    /// a popup list shown behind a "more" control.
    /// </summary>
    public class UiItemParamBtnControl
    {
        /// <summary>
        /// Button objects created under the table; SetBtnObj reads its Count to decide whether
        /// later buttons go to the popup, so it must exist before SetBtnObj runs.
        /// </summary>
        private List<GameObject> m_ltBtn;

        [SerializeField, Tooltip("按钮挂点")]
        private UITable m_table;
        [SerializeField, Tooltip("更多按钮挂点")]
        private RENLABEXPopupList m_MorePopUpList;

        private BomberUiLogicBase m_iUiLogic;
        private bool m_bIsShowBreakDown;    // 是否显示藏品分解界面

        /// <summary>
        /// Clears the popup and binds it to the UI logic up front so it starts empty and can create
        /// its own entries.
        /// </summary>
        public UiItemParamBtnControl(BomberUiLogicBase _uiLogic, UITable _table, RENLABEXPopupList _popuplist)
        {
            m_iUiLogic = _uiLogic;
            m_table = _table;
            m_MorePopUpList = _popuplist;
            if (m_MorePopUpList != null)
            {
                m_MorePopUpList.Clear();
                m_MorePopUpList.SetUiLogic(_uiLogic);
            }
        }
        /// <summary>
        /// Walks the buttons in order, routing each to the table or the popup; after each table
        /// placement the button is removed from btnList and i steps back, so btnList ends up
        /// holding only buttons not placed in the table.
        /// </summary>
        public void SetBtnObj(bool IsContainUse, List<bool> RedPoint, RENLABEX.Game.ItemType eItemType = RENLABEX.Game.ItemType.None, params BtnDesc[] ltBtn)
        {
            string path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/ItemTips_Detail_buttonModel.prefab";
            List<BtnDesc> btnList = ltBtn.ToList();
            if (btnList == null)
            { return; }
            // With breakdown shown and exactly two buttons where the second is Equip, the order is
            // swapped so the Equip button is handled first.
            if (m_bIsShowBreakDown && btnList.Count == 2 && btnList[1] != null && btnList[1].eBtntype == E_BtnType.Equip)
            {
                btnList.Reverse();
            }
            if (!string.IsNullOrEmpty(path) && m_MorePopUpList != null)
            {
                GameObject aGobj = null;
                UiCommonalityBtnPanel aBtn = null;
                for (int i = 0; i < btnList.Count; i++)
                {
                    if (btnList[i] == null)
                        continue;
                    // The routing rules below apply only when IsContainUse is true; otherwise
                    // every non-null button goes to the table.
                    if (IsContainUse)
                    {
                        if (eItemType == RENLABEX.Game.ItemType.ConstItem)
                        {
                            // For constant items, anything other than Use goes to the popup while
                            // more than two buttons remain in the shrinking list.
                            if (btnList[i].eBtntype != E_BtnType.Use &&btnList.Count>2)
                            {
                                m_MorePopUpList.AddItem(btnList[i].strBtnText, btnList[i]);
                                continue;
                            }
                        }
                        // Since && binds tighter than ||, this branch is taken for jewels with
                        // more than two buttons left, and also for any item type once a table
                        // button exists; inside it, everything but Equip (or EquipBreakDown when
                        // breakdown is shown) goes to the popup.
                        if (eItemType == RENLABEX.Game.ItemType.Jewel && btnList[i].eBtntype != E_BtnType.Appraisal
                            && btnList[i].eBtntype != E_BtnType.UnEquip && btnList.Count>2 || m_ltBtn.Count>0)//珠宝鉴定 卸下珠宝 按钮处理
                        {
                            E_BtnType eEquipBreakDownType = E_BtnType.Equip;
                            if (m_bIsShowBreakDown)
                            {
                                eEquipBreakDownType = E_BtnType.EquipBreakDown;
                            }
                            if (btnList[i].eBtntype != eEquipBreakDownType)
                            {
                                m_MorePopUpList.AddItem(btnList[i].strBtnText, btnList[i]);
                                continue;
                            }
                        }
                        // Example for an Equip item with [Equip, Sell, Use]: Equip reaches the
                        // table, the list shrinks to [Sell, Use], and both then go to the popup
                        // because a table button already exists.
                        if (eItemType == RENLABEX.Game.ItemType.Equip && btnList[i].eBtntype != E_BtnType.Equip
                            && btnList[i].eBtntype != E_BtnType.Modified && btnList[i].eBtntype != E_BtnType.UnEquip
                            && btnList.Count>2 || m_ltBtn.Count>0)
                        {
                            m_MorePopUpList.AddItem(btnList[i].strBtnText, btnList[i]);
                            continue;
                        }
                        // Collection items keep Appraisal in the table, and keep Collect and Deal
                        // there only while no table button exists yet.
                        if (eItemType == RENLABEX.Game.ItemType.CollectionItem)
                        {
                            if (btnList[i].eBtntype != E_BtnType.AntiqueAppraisal)
                            {
                                if (btnList[i].eBtntype != E_BtnType.AntiqueCollect)
                                {
                                    if (btnList[i].eBtntype != E_BtnType.AntiqueDeal && btnList.Count>2)
                                    {
                                        m_MorePopUpList.AddItem(btnList[i].strBtnText, btnList[i]);
                                        continue;
                                    }
                                    else if(m_ltBtn.Count>0)
                                    {
                                        m_MorePopUpList.AddItem(btnList[i].strBtnText, btnList[i]);
                                        continue;
                                    }
                                }
                                else if (m_ltBtn.Count > 0)
                                {
                                    m_MorePopUpList.AddItem(btnList[i].strBtnText, btnList[i]);
                                    continue;
                                }
                            }
                        }
                    }
                    // Instantiates the shared button prefab under the table; the index passed to
                    // SetUp is the position in the shrinking list, not in the original array.
                    aGobj = m_iUiLogic.AddPanelWithPathAndLoacalData(path, m_table.transform);
                    if (aGobj != null)
                    {
                        aBtn = aGobj.GetComponent<UiCommonalityBtnPanel>();
                        if (aBtn != null)
                        {
                            // The third argument flags whether the button is of the Appraisal
                            // type.
                            aBtn.SetUp(i, btnList[i].strBtnText, btnList[i].eBtntype == E_BtnType.Appraisal,btnList[i].m_RedPoint);
                            aBtn.EventOnClick = btnList[i].EventCallback;
                        }
                        if (btnList != null)
                        {
                            btnList.Remove(btnList[i]);
                            i--;
                        }
                        m_ltBtn.Add(aGobj);
                    }
                }
                // With two buttons or fewer, the popup stays hidden, so every button left in
                // btnList is also placed in the table.
                if (ltBtn.Length <= 2)
                {
                    for (int i = 0; i < btnList.Count; i++)
                    {
                        aGobj = m_iUiLogic.AddPanelWithPathAndLoacalData(path, m_table.transform);
                        if (aGobj != null)
                        {
                            aBtn = aGobj.GetComponent<UiCommonalityBtnPanel>();
                            if (aBtn != null)
                            {
                                aBtn.SetUp(i, btnList[i].strBtnText, btnList[i].eBtntype == E_BtnType.Appraisal, btnList[i].m_RedPoint);
                                aBtn.EventOnClick = btnList[i].EventCallback;
                            }
                            m_ltBtn.Add(aGobj);
                        }
                    }
                }         
            }
        }
        bool IsSellOrGet(BtnDesc btnDesc)
        {
            if(btnDesc.eBtntype!=E_BtnType.Sell||btnDesc.eBtntype!=E_BtnType.Acquire)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Popup selection handler: the chosen entry's data is the BtnDesc added with AddItem.
        /// </summary>
        void OnClickMoreBtn()
        {
            if (m_MorePopUpList != null && m_MorePopUpList.data != null)
            {
                var btnDesc = m_MorePopUpList.data as BtnDesc;
                if (btnDesc != null)
                {
                    // On a battle server only Acquire and Equip may run; anything else shows a
                    // notice and stops.
                    if(CGameMaster.Instance.MoudlePlay.bInBattleServer && btnDesc.eBtntype!=E_BtnType.Acquire && btnDesc.eBtntype!=E_BtnType.Equip)
                    {
                        CGameMaster.Instance.MoudlePlay.ShowNotice(90099269, 0);
                        return;
                    }
                    if (btnDesc.EventCallback != null)
                        btnDesc.EventCallback(btnDesc.eBtntype);
                }
            }
        }
        /// <summary>
        /// Rebuilds the whole button row; ClearBtn runs first because it resets the breakdown flag,
        /// which is then set from the argument.
        /// </summary>
        public void SetUp(List<E_BtnType> type, List<bool> RedPoint, List<UiCommonalityBtnPanel.DelegateOnClick> Event, RENLABEX.Game.ItemType eType = RENLABEX.Game.ItemType.None, bool bIsShowBreakDown = false)
        {
            ClearBtn();
            m_bIsShowBreakDown = bIsShowBreakDown;

            // Returns after clearing, so a missing table or UI logic leaves no buttons at all.
            if (m_table == null || m_iUiLogic == null)
            {
                return;
            }

            BtnDesc[] ltBtn = CreateBtnDesc(type, Event, RedPoint);
            // Created before SetBtnObj, which reads and appends to it.
            m_ltBtn = new List<GameObject>();
            if (ltBtn != null)
            {
                SetBtnObj(true, RedPoint, eType, ltBtn);
                // The popup and its callback are enabled only when the original request had more
                // than two buttons.
                if (m_MorePopUpList != null)
                {
                    // 大于2个才显示更多
                    bool isShow = ltBtn != null && ltBtn.Length > 2;
                    m_MorePopUpList.gameObject.SetActive(isShow);
                    if (isShow)
                    {
                        m_MorePopUpList.EventCallBack =new RENLABEXPopupList.DelegatePopupListCallBack (OnClickMoreBtn);
                    }
                }
                // Asks the UITable to lay out the newly added children.
                m_table.repositionNow = true;
            }
        }
        /// <summary>
        /// Resets the breakdown flag, empties the popup and destroys the table buttons through the
        /// UI logic.
        /// </summary>
        private void ClearBtn()
        {
            m_bIsShowBreakDown = false;
            if (m_MorePopUpList != null)
            {
                m_MorePopUpList.Clear();
                m_MorePopUpList.SetUiLogic(m_iUiLogic);
            }
            if (m_iUiLogic != null)
                ToolsForUI.ClearObjList(ref m_ltBtn, m_iUiLogic);
        }
        public void Release()
        {
            ClearBtn();
        }
        /// <summary>
        /// Builds one BtnDesc per requested type; Event and RedPoint are read at the same index, so
        /// each must have at least as many entries as type.
        /// </summary>
        private BtnDesc[] CreateBtnDesc(List<E_BtnType> type, List<UiCommonalityBtnPanel.DelegateOnClick> Event, List<bool> RedPoint)
        {
            if (type == null)
                return null;
            BtnDesc[] ltBtn = new BtnDesc[type.Count];
            // Holds the resolved caption text, not an id; it is reset each pass so types missing
            // from the switch get a null caption.
            string stringId = null;
            for (int i = 0; i < type.Count; i++)
            {
                stringId = null;
                switch (type[i])
                {
                    case E_BtnType.Appraisal:
                        stringId = CTools.GetTextByStrID(90094687);
                        break;
                    case E_BtnType.Acquire:
                        stringId = CTools.GetTextByStrID(90094688);
                        break;
                    case E_BtnType.Equip:
                        stringId = CTools.GetTextByStrID(90094689);
                        break;
                    case E_BtnType.UnEquip:
                        stringId = CTools.GetTextByStrID(90094690);
                        break;
                    case E_BtnType.Strengthen:
                        stringId = CTools.GetTextByStrID(90094691);
                        break;
                    case E_BtnType.Buy:
                        stringId = CTools.GetTextByStrID(90094692);
                        break;
                    case E_BtnType.Use:
                        stringId = CTools.GetTextByStrID(90094693);
                        break;
                    case E_BtnType.Sell:
                        stringId = CTools.GetTextByStrID(90190845);
                        break;
                    case E_BtnType.Modified:
                        stringId = CTools.GetTextByStrID(90096040);
                        break;
                    case E_BtnType.AntiqueAppraisal:
                        // Antique appraisal reuses the same caption text id as Appraisal.
                        stringId = CTools.GetTextByStrID(90094687);
                        break;
                    case E_BtnType.AntiqueCollect:
                        stringId = CTools.GetTextByStrID(90096041);
                        break;
                    case E_BtnType.AntiqueDeal:
                        stringId = CTools.GetTextByStrID(90096042);
                        break;
                    case E_BtnType.EquipBreakDown:  // 分解
                        stringId = CTools.GetTextByStrID(90096043);
                        break;
                    case E_BtnType.EquipRefinery:   // 炼化
                        stringId = CTools.GetTextByStrID(90096044);
                        break;
                    case E_BtnType.JewelInlay:
                        stringId = CTools.GetTextByStrID(90096045);
                        break;
                    case E_BtnType.PetDebrisCompound:
                        stringId = CTools.GetTextByStrID(90098487);
                        break;
                    case E_BtnType.GiftSend:
                        stringId = CTools.GetTextByStrID(90161589); // 赠送
                        break;
                    case E_BtnType.AmuletAwake:
                        stringId = CTools.GetTextByStrID(90172566); // 护符觉醒
                        break;
                }
                ltBtn[i] = new BtnDesc(stringId, Event[i], type[i], RedPoint[i]);
            }
            return ltBtn;
        }
    }
}
