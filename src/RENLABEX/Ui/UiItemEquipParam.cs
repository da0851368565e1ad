/*
 * Builds the property section of an item tooltip as a stack of child panels under transPar, and
 * runs the timed reveal animation for equipment being appraised. The first SetUp overload works
 * from a server item: it picks panels by item type and identification state and records each one
 * in m_ltPanel, while SetIntervalItem keeps its separator objects in m_ltObjInterval. The second
 * SetUp overload builds the same kind of stack from static item data. PlayAppraisalAni starts a
 * chain of timer callbacks into PlayAniCount, all keyed on playAppraisalAniTimeObj. That chain,
 * SetIdentify(false) and Release all depend on the second entry of m_ltPanel being the appraisal
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiItemEquipParam : UiItemParamBase
    {
        /// <summary>
        /// Separator objects created by SetIntervalItem. They live apart from m_ltPanel, so adding
        /// a separator never shifts the panel indices that the appraisal code reads.
        /// </summary>
        private List<GameObject> m_ltObjInterval = new List<GameObject>();

        /// <summary>
        /// The equipment currently shown. Each call to the CEquipItemInfo overload of SetupPropItem
        /// overwrites it, and the appraisal animation and SetEquipOtherProp read it afterwards.
        /// </summary>
        protected RENLABEX.Game.CEquipItemInfo m_equipInfo;
        /// <summary>
        /// Last nPropNumber passed to the CEquipItemInfo overload of SetupPropItem; it is 0 unless
        /// SetUp passed a count for an unidentified item.
        /// </summary>
        protected int m_nPropNumber;

        /// <summary>
        /// Property panels in creation order. PlayAniCount, SetPropHide and SetIdentify treat index
        /// 1 as the appraisal panel, so the order in which SetUp adds panels matters.
        /// </summary>
        private List<BomberUiPanel> m_ltPanel;
        /// <summary>
        /// Count of appraisal properties revealed so far. PlayAppraisalAni resets it to 0,
        /// PlayAniCount increments it once per step, and every call to the CEquipItemInfo overload
        /// of SetupPropItem also resets it.
        /// </summary>
        private int nAddCount;
        /// <summary>
        /// Key object for TimeCallBack. Every appraisal timer is started and stopped under this
        /// key, so StopAllSelf on it cancels any pending reveal step.
        /// </summary>
        private object playAppraisalAniTimeObj = new object();
        private TimeCallBack.CNormalCallBackInfo info;
        /// <summary>
        /// Share of the progress bar for one reveal step. It is 1 divided by the step count worked
        /// out in PlayAppraisalAni.
        /// </summary>
        private float m_fPercent;
        /// <summary>
        /// Milliseconds of the reveal window still left at the latest step. PlayAniCount sets it
        /// and OnShowSpecialProp reads it.
        /// </summary>
        private float fLeftTime;
        private float fLeftPercent;
        /// <summary>
        /// Tick taken when PlayAppraisalAni starts, used to measure time spent in the reveal.
        /// </summary>
        private int nAppraisalStartTick;

        /// <summary>
        /// Raised after the extra property panels are added at the end of the reveal or on cancel,
        /// so the owner can lay the panels out again. Release clears it.
        /// </summary>
        public DelegateRefreshEquipPosition EventRefreshEquipPosition;
        public UiItemEquipParam()
        {
        }
        /// <summary>
        /// Resets the shared label, calls base.SetUp, then builds panels for one of four item
        /// types: equipment, mount part, mount spirit stone part or eight-diagram item. For every
        /// type, a panel that fails to build returns at once, so the panels after it are never
        /// created. For equipment, when IsCompleteFinish is true the special, exclusive, jewel and
        /// suit panels are deferred; the end of PlayAniCount or SetIdentify(false) adds them later.
        /// </summary>
        public override void SetUp(RENLABEX.Game.CLogicItem aLogicItem, BomberUiLogicBase _UiLogic, RENLABEX.Game.CItemBaseInfo info, Transform _transPar, System.Action<bool, RENLABEX.Game.CEquipItemPropInfo> callBack = null, UiLabelPanel label = null, bool IsCompleteFinish = false)
        {
            base.SetUp(aLogicItem, _UiLogic, info, _transPar, callBack);
            if(label != null)
            {
                label.gameObject.SetActive(false);
            }
            // These lists may be null after an earlier Release, so they are recreated here before
            // any panel is added.
            if (m_ltPanel == null)
            {
                m_ltPanel = new List<BomberUiPanel>();
            }
            if (m_ltObjInterval == null)
            {
                m_ltObjInterval = new List<GameObject>();
            }

            if (info.GetItemType() == RENLABEX.Game.ItemType.kEquipment)
            {
                m_equipInfo = (RENLABEX.Game.CEquipItemInfo)info;

                BomberUiPanel _uiPanel = null;

                // Identified equipment shows every base property. Unidentified equipment passes a
                // count taken from the model's equip data as nPropNumber.
                if (m_equipInfo.eAuthenticateType == RENLABEX.Game.AuthenticateType.identification)
                {
                    _uiPanel = this.SetupPropItem(aLogicItem, m_equipInfo, RENLABEX.Game.EEquipItemPropType.kBase);
                }
                else
                {
                    int nPropNumber = RENLABEX.Data.EquipBaseData.GetUnEquipBasePropNumber(m_equipInfo.aModelData.equip);

                    _uiPanel = this.SetupPropItem(aLogicItem, m_equipInfo, RENLABEX.Game.EEquipItemPropType.kBase, nPropNumber);
                }

                // Without the base panel nothing else is built. This also keeps index 0 of
                // m_ltPanel as the base panel.
                if (_uiPanel == null)
                {
                    return;
                }

                m_ltPanel.Add(_uiPanel);
                // For amulets, two more panels follow the base panel. Index 1 then holds the
                // kAmuletAdd panel, not the appraisal panel.
                if (m_equipInfo.IsAmuletEquip())
                {
                    _uiPanel = this.SetupPropItem(aLogicItem, m_equipInfo, RENLABEX.Game.EEquipItemPropType.kAmuletAdd);
                    if (_uiPanel != null)
                    {
                        m_ltPanel.Add(_uiPanel);
                    }
                    _uiPanel = this.SetupPropItem(aLogicItem, m_equipInfo, RENLABEX.Game.EEquipItemPropType.kAmuletBase);
                    if (_uiPanel != null)
                    {
                        m_ltPanel.Add(_uiPanel);
                    }
                }

                //鉴定信息处理 ： 鉴定过直接显示信息就可以了，未鉴定的时候添加动画
                if (m_equipInfo.eAuthenticateType == RENLABEX.Game.AuthenticateType.identification)
                {
                    // Identified equipment gets a separator and an appraisal panel only when it
                    // has added properties. When it has none, the appraisal panel is skipped
                    // entirely.
                    if (m_equipInfo.ltPropAdd != null && m_equipInfo.ltPropAdd.Count > 0)
                    {
                        this.SetIntervalItem();

                        _uiPanel = this.SetupPropItem(aLogicItem, m_equipInfo, RENLABEX.Game.EEquipItemPropType.kAppraisalPropMagic);
                        if (_uiPanel == null)
                        {
                            return;
                        }

                        m_ltPanel.Add(_uiPanel);
                    }
                }
                else if (m_equipInfo.eAuthenticateType == RENLABEX.Game.AuthenticateType.None || m_equipInfo.eAuthenticateType == RENLABEX.Game.AuthenticateType.unknown2)
                {
                    //鉴定装备基础属性
                    this.SetIntervalItem();
                    // For unidentified or unknown2 equipment, the separator is added even when
                    // aModelData is null. The appraisal panel, which the reveal animation fills
                    // later, needs model data.
                    if (m_equipInfo.aModelData != null)
                    {
                        _uiPanel = this.SetupPropItem(aLogicItem, m_equipInfo, RENLABEX.Game.EEquipItemPropType.kAppraisalPropMagic);
                        if (_uiPanel == null)
                        {
                            return;
                        }

                        m_ltPanel.Add(_uiPanel);
                    }
                }

                // When this is false, the extra property panels are added at once. When it is
                // true, they wait for the reveal to finish.
                if (IsCompleteFinish == false)
                {
                    SetEquipOtherProp();
                }

                // The cast means UiLogic must be a UiItemTipsLogic here. A different logic type
                // throws InvalidCastException. The buff panel is requested only for amulets, and
                // only when IsOther is false.
                if (m_equipInfo.IsAmuletEquip() && !((UiItemTipsLogic)_UiLogic).IsOther)
                {
                    SetAmuletEquipBuffInfo();
                }
            }

            else if (info.GetItemType() == RENLABEX.Game.ItemType.kMountPart)
            {
                // Mount parts show a base panel and an added-property panel, each only when its
                // list is non-empty. The two lists are independent, so the item may end up with
                // zero, one or two panels.
                RENLABEX.Game.CMountPartItemInfo _info = (RENLABEX.Game.CMountPartItemInfo)info;
                BomberUiPanel _uiPanel = null;
                if (_info.ltPropBase != null && _info.ltPropBase.Count > 0)
                {
                    _uiPanel = this.SetupPropItem(aLogicItem, _info, RENLABEX.Game.EEquipItemPropType.kBase);
                    if (_uiPanel == null)
                    {
                        return;
                    }

                    m_ltPanel.Add(_uiPanel);
                }

                if (_info.ltPropAdd != null && _info.ltPropAdd.Count > 0)
                {
                    _uiPanel = this.SetupPropItem(aLogicItem, _info, RENLABEX.Game.EEquipItemPropType.kAppraisalPropMagic);
                    if (_uiPanel == null)
                    {
                        return;
                    }

                    m_ltPanel.Add(_uiPanel);
                }
            }

            else if (info.GetItemType() == RENLABEX.Game.ItemType.kMountSpiritStonePart)
            {
                // Spirit stone parts have a base-property panel only.
                RENLABEX.Game.CMountSpiritStonePartItemInfo _info = (RENLABEX.Game.CMountSpiritStonePartItemInfo)info;
                BomberUiPanel _uiPanel = null;
                if (_info.ltPropBase != null && _info.ltPropBase.Count > 0)
                {
                    _uiPanel = this.SetupPropItem(aLogicItem, _info, RENLABEX.Game.EEquipItemPropType.kBase);
                    if (_uiPanel == null)
                    {
                        return;
                    }

                    m_ltPanel.Add(_uiPanel);
                }
            }

            else if (info.GetItemType() == RENLABEX.Game.ItemType.kEightDiagram)
            {
                // Same pattern as mount parts: base and added panels, each only when its list has
                // entries.
                RENLABEX.Game.CEightDiagramEquipInfo _info = (RENLABEX.Game.CEightDiagramEquipInfo)info;
                BomberUiPanel _uiPanel = null;
                if (_info.ltPropBase != null && _info.ltPropBase.Count > 0)
                {
                    _uiPanel = this.SetupPropItem(aLogicItem, _info, RENLABEX.Game.EEquipItemPropType.kBase);
                    if (_uiPanel == null)
                    {
                        return;
                    }

                    m_ltPanel.Add(_uiPanel);
                }

                if (_info.ltPropAdd != null && _info.ltPropAdd.Count > 0)
                {
                    _uiPanel = this.SetupPropItem(aLogicItem, _info, RENLABEX.Game.EEquipItemPropType.kAppraisalPropMagic);
                    if (_uiPanel == null)
                    {
                        return;
                    }

                    m_ltPanel.Add(_uiPanel);
                }
            }
        }

        /// <summary>
        /// 显示服务器没有返回，自己构造的消息
        /// </summary>
        public override void SetUp(RENLABEX.Game.CLogicItem aLogicItem, BomberUiLogicBase _UiLogic, RENLABEX.Data.ItemBaseData aModelDataa, Transform _transPar, System.Action<bool, RENLABEX.Game.CEquipItemPropInfo> callBack = null, UiLabelPanel label = null, bool IsCompleteFinish = false)
        {
            // The label is handed on to base.SetUp here, unlike the server-data overload. This
            // overload also replaces m_ltPanel with a new list instead of reusing the old one.
            base.SetUp(aLogicItem, _UiLogic, aModelDataa, _transPar, callBack, label);
            if (label != null)
            {
                label.gameObject.SetActive(false);
            }
            m_ltPanel = new List<BomberUiPanel>();
            BomberUiPanel item = null;
            item = this.SetUpPropItem(aModelDataa);
            // Panels are built in a fixed order: base, then added properties, then the amulet
            // extras. The first panel that comes back null stops the build.
            if (item == null)
            {
                return;
            }

            m_ltPanel.Add(item);

            item = this.SetUpPropAddItem(aModelDataa);
            if (item == null)
            {
                return;
            }

            m_ltPanel.Add(item);

            //宝物
            if (aModelDataa.equip.series == 3)
            {
                // Series 3 adds two amulet property panels, first with bNormalPro true and then
                // false, plus a skill panel built from the item id. SetUp adds both property
                // panels to m_ltPanel without a null check.
                item = SetUpAmuletEquipPropItem(aModelDataa, true);
                m_ltPanel.Add(item);

                item = SetUpAmuletEquipPropItem(aModelDataa, false);
                m_ltPanel.Add(item);
                SetAmuletEquipInfo(aModelDataa.iId);
            }
        }

        /// <summary>
        /// Loads a separator prefab under transPar and records it in m_ltObjInterval for Release.
        /// When UiLogic or transPar is null, it does nothing.
        /// </summary>
        private void SetIntervalItem()
        {
            if (UiLogic != null && transPar != null)
            {
                if (m_ltObjInterval == null)
                {
                    m_ltObjInterval = new List<GameObject>();
                }

                GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/xian.prefab", transPar);
                m_ltObjInterval.Add(obj);
            }
        }


        /// <summary>
        /// Unsubscribes first, so an amulet info reply that arrives after release cannot add a
        /// panel to cleared lists. Pending reveal timers are stopped before base.Release.
        /// </summary>
        public override void Release()
        {
			RENLABEX.Game.CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.EventGetAmuletEquipInfo -= GetAmuletEquipInfoCallBack;

            if (UiLogic != null && m_ltPanel != null)
            {
                // m_ltPanel is passed by ref and is not set to null here. SetUp recreates the list
                // only if the helper nulls it.
                ToolsForUI.ClearPanelList(ref m_ltPanel, UiLogic);
            }
            if (m_ltObjInterval != null && UiLogic != null)
            {
                ToolsForUI.ClearObjList(ref m_ltObjInterval, UiLogic);
                m_ltObjInterval = null;
            }

            EventRefreshEquipPosition = null;
            TimeCallBack.StopAllSelf(playAppraisalAniTimeObj);
            base.Release();
        }

        /// <summary>
        /// Creates one property panel for equipment. kJewelProp loads the suit prefab with a
        /// UiSuitPropPanel; every other type loads the basis prefab with a UiEquipmentPropPanel. As
        /// side effects it resets nAddCount and stores equipInfo and nPropNumber in the fields.
        /// When the prefab fails to load or lacks the expected component, it removes the object and
        /// returns null.
        /// </summary>
        public BomberUiPanel SetupPropItem(RENLABEX.Game.CLogicItem aLogicItem, RENLABEX.Game.CEquipItemInfo equipInfo, RENLABEX.Game.EEquipItemPropType eType,
            int nPropNumber = 0, System.Action<bool, RENLABEX.Game.CEquipItemPropInfo> callBack = null)
        {
            nAddCount = 0;
            m_equipInfo = equipInfo;
            m_nPropNumber = nPropNumber;
            UiEquipmentPropPanel _uiItem = null;
            string path = null;

            if (UiLogic == null)
            {
                return null;
            }

            if (eType == RENLABEX.Game.EEquipItemPropType.kJewelProp)
            {
                // Amulets never get the suit panel. The null return also ends SetEquipOtherProp,
                // but that call is its last step.
                if (equipInfo.IsAmuletEquip())
                {
                    return null;
                }

                path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_SuitModel.prefab";

                GameObject _uipanelSuit = UiLogic.AddPanelWithPathAndLoacalData(path, transPar);
                if (_uipanelSuit == null)
                {
                    return null;
                }

                UiSuitPropPanel _uiSuitPanel = _uipanelSuit.GetComponent<UiSuitPropPanel>();
                if (_uiSuitPanel == null)
                {
                    UiLogic.RemovePanel(_uipanelSuit);
                    return null;
                }

                _uiSuitPanel.UiLogic = this.UiLogic;
                _uiSuitPanel.Init();

                _uiSuitPanel.Setup(aLogicItem, equipInfo, aLogicItem.MoudlePlay);
                return _uiSuitPanel;
            }

            path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_BasisModel.prefab";

            GameObject _uipanel = UiLogic.AddPanelWithPathAndLoacalData(path, transPar);
            if (_uipanel == null)
            {
                return null;
            }

            _uiItem = _uipanel.GetComponent<UiEquipmentPropPanel>();
            if (_uiItem == null)
            {
                UiLogic.RemovePanel(_uipanel);
                return null;
            }

            _uiItem.UiLogic = this.UiLogic;
            _uiItem.Init();

            // The career check result goes to the panel as bCanUse, which controls how the panel
            // shows whether the item is usable.
            bool bCanUse = aLogicItem.CompareCareer(equipInfo);
            _uiItem.Setup(equipInfo, eType, nPropNumber, 0, callBack, bCanUse);

            return _uiItem;
        }

        /// <summary>
        /// Eight-diagram overload. It stores aLogicItem in m_aLogicItem and fills a basis panel
        /// from the item info and property type. It does not touch nAddCount, m_equipInfo or
        /// m_nPropNumber.
        /// </summary>
        private BomberUiPanel SetupPropItem(RENLABEX.Game.CLogicItem aLogicItem, RENLABEX.Game.CEightDiagramEquipInfo equipInfo, RENLABEX.Game.EEquipItemPropType eType)
        {
            UiEquipmentPropPanel _uiItem = null;
            m_aLogicItem = aLogicItem;
            string path = null;
            path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_BasisModel.prefab";


            if (UiLogic == null)
            {
                return null;
            }

            GameObject _uipanel = UiLogic.AddPanelWithPathAndLoacalData(path, transPar);
            if (_uipanel == null)
            {
                return null;
            }

            _uiItem = _uipanel.GetComponent<UiEquipmentPropPanel>();
            if (_uiItem == null)
            {
                UiLogic.RemovePanel(_uipanel);
                return null;
            }

            _uiItem.UiLogic = this.UiLogic;
            _uiItem.Init();
            _uiItem.Setup(equipInfo, eType);

            return _uiItem;
        }

        /// <summary>
        /// Mount part overload. It follows the same steps as the eight-diagram version, but fills
        /// the panel from CMountPartItemInfo.
        /// </summary>
        private BomberUiPanel SetupPropItem(RENLABEX.Game.CLogicItem aLogicItem, RENLABEX.Game.CMountPartItemInfo equipInfo, RENLABEX.Game.EEquipItemPropType eType)
        {
            UiEquipmentPropPanel _uiItem = null;
            m_aLogicItem = aLogicItem;
            string path = null;
            path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_BasisModel.prefab";


            if (UiLogic == null)
            {
                return null;
            }

            GameObject _uipanel = UiLogic.AddPanelWithPathAndLoacalData(path, transPar);
            if (_uipanel == null)
            {
                return null;
            }

            _uiItem = _uipanel.GetComponent<UiEquipmentPropPanel>();
            if (_uiItem == null)
            {
                UiLogic.RemovePanel(_uipanel);
                return null;
            }

            _uiItem.UiLogic = this.UiLogic;
            _uiItem.Init();
            _uiItem.Setup(equipInfo, eType);

            return _uiItem;
        }

        /// <summary>
        /// Spirit stone part overload. It follows the same steps again, but fills the panel from
        /// CMountSpiritStonePartItemInfo.
        /// </summary>
        private BomberUiPanel SetupPropItem(RENLABEX.Game.CLogicItem aLogicItem, RENLABEX.Game.CMountSpiritStonePartItemInfo equipInfo, RENLABEX.Game.EEquipItemPropType eType)
        {
            UiEquipmentPropPanel _uiItem = null;
            m_aLogicItem = aLogicItem;
            string path = null;
            path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_BasisModel.prefab";


            if (UiLogic == null)
            {
                return null;
            }

            GameObject _uipanel = UiLogic.AddPanelWithPathAndLoacalData(path, transPar);
            if (_uipanel == null)
            {
                return null;
            }

            _uiItem = _uipanel.GetComponent<UiEquipmentPropPanel>();
            if (_uiItem == null)
            {
                UiLogic.RemovePanel(_uipanel);
                return null;
            }

            _uiItem.UiLogic = this.UiLogic;
            _uiItem.Init();
            _uiItem.Setup(equipInfo, eType);

            return _uiItem;
        }

        /// <summary>
        /// Creates the inlaid-jewel panel for an equipment cell. It returns null when aLogicItem is
        /// null, when the cell has no InlayPosInfo list, or when the prefab or component is
        /// missing.
        /// </summary>
        private BomberUiPanel SetupJewelItem(RENLABEX.Game.CLogicItem aLogicItem, RENLABEX.Game.CEquipItemInfo equipInfo, RENLABEX.Game.CEquipItemCell cellInfo)
        {

            UiEquipmentPropPanel _uiItem = null;
            if (aLogicItem == null)
            {
                return null;
            }

            if (cellInfo.InlayPosInfo != null)
            {
                string path = null;
                path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_JeweModel.prefab";

                if (UiLogic == null || string.IsNullOrEmpty(path))
                {
                    return null;
                }

                GameObject _uipanel = UiLogic.AddPanelWithPathAndLoacalData(path, transPar);
                if (_uipanel == null)
                {
                    return null;
                }

                _uiItem = _uipanel.GetComponent<UiEquipmentPropPanel>();
                if (_uiItem == null)
                {
                    UiLogic.RemovePanel(_uipanel);
                    return null;
                }

                _uiItem.UiLogic = this.UiLogic;
                _uiItem.Init();

                bool visiable = true;

                // Visibility is true by default. While the comparison view is showing and the
                // equipment is not the player's own, it follows IsCheckSelf instead.
                if (aLogicItem.MoudlePlay.ItemCompareDiffBackgroundLogic.IsShowing && !aLogicItem.IsSelfByEquipId(equipInfo))
                    visiable = aLogicItem.MoudlePlay.ItemCompareDiffBackgroundLogic.IsCheckSelf;
                _uiItem.SetUp(cellInfo, visiable);
                return _uiItem;
            }
            return null;
        }

        /// <summary>
        /// 播放鉴定动画
        /// </summary>
        /// <param name="nIsPlay">描述已鉴定的鉴定前属性条数</param>
        /// <param name="uiScrollView"></param>
        /// <param name="uiScrollBar"></param>
        /// <param name="callBack"></param>
        public void PlayAppraisalAni(int nIsPlay, UIScrollView uiScrollView, UIScrollBar uiScrollBar, UiEquipmentPropListPanel.DelegateShowEffect callBack = null)
        {
            // Enables the bar and resets the scroll view, then schedules the first PlayAniCount
            // step after 0.2 s. Each later step schedules the next one.
            if (uiScrollBar != null)
            {
                uiScrollBar.enabled = true;
            }
            if (uiScrollView != null)
            {
                uiScrollView.ResetPosition();
            }
            nAddCount = 0;
            nAppraisalStartTick = CTools.TickCount();
            TimeCallBack.DelegateNormalCallBack call = (object obj) =>
            {
                PlayAniCount(nIsPlay, uiScrollBar, callBack);
            };
            // Stopping first leaves at most one pending reveal timer under the key, even when the
            // animation is restarted mid-run.
            TimeCallBack.StopAllSelf(playAppraisalAniTimeObj);
            info = TimeCallBack.BeginForNormalCallBack(playAppraisalAniTimeObj, 0.2f, call);

            // The step count is the added properties plus the special properties, plus one more
            // when any special property exists. For example, 3 added and 2 special give 3 + 2 + 1
            // = 6 steps, so m_fPercent is about 0.167. With no properties at all, nCount is 0.
            int nCount = m_equipInfo.ltPropAdd.Count + m_equipInfo.ltPropSpecial.Count;
            if (m_equipInfo.ltPropSpecial.Count > 0)
            {
                nCount++;
            }

            m_fPercent = 1.0f / (float)nCount;  //计算每次动画播放进度条的占额
        }

        /// <summary>
        /// Prepares the appraisal panel at index 1 before the reveal: it resizes the magic
        /// properties, removes the incomplete-property panel and hides the properties. It does
        /// nothing when fewer than two panels exist.
        /// </summary>
        public void SetPropHide()
        {
            if (m_ltPanel.Count < 2 || m_ltPanel[1] == null)
            {
                return;
            }

            UiEquipmentPropPanel _uiPanel = m_ltPanel[1] as UiEquipmentPropPanel;
            _uiPanel.ResizeProps(RENLABEX.Game.EEquipItemPropType.kAppraisalPropMagic,
                1, false);//阶段一条属性用低半透表示
            _uiPanel.RemoveIncompletePanel();

            _uiPanel.SetPropHide(false);
        }

        /// <summary>
        /// Only a false value acts, and only when the tips logic is UiItemTipsLogic. This is the
        /// cancel path: it clears the tips' SetIdentify, shows all properties on panel 1, stops the
        /// pending timer, adds the deferred extra panels and raises EventRefreshEquipPosition.
        /// </summary>
        public void SetIdentify(bool obj)
        {
            if (!obj && UiLogic is UiItemTipsLogic)
            {
                UiItemTipsLogic tips = (UiItemTipsLogic)UiLogic;
                tips.SetIdentify = null;
                if (m_ltPanel.Count < 2 || m_ltPanel[1] == null)
                {
                    return;
                }

                UiEquipmentPropPanel _uiPanel = m_ltPanel[1] as UiEquipmentPropPanel;

                _uiPanel.SetPropHide(true);


                TimeCallBack.StopAllSelf(playAppraisalAniTimeObj);
                SetEquipOtherProp();
                if (EventRefreshEquipPosition != null)
                {
                    EventRefreshEquipPosition();
                }
            }
        }

        /// <summary>
        /// 鉴定装备每条属性产生动画
        /// </summary>
        /// <param name="nIsPlay">已鉴定的属性条数</param>
        /// <param name="uiScrollBar"></param>
        /// <param name="callBack"></param>
        private void PlayAniCount(int nIsPlay, UIScrollBar uiScrollBar, UiEquipmentPropListPanel.DelegateShowEffect callBack)
        {
            // When the tips logic has stopped identifying, the step returns without scheduling
            // another one. That ends the timer chain.
            if (UiLogic is UiItemTipsLogic)
            {
                UiItemTipsLogic tips = (UiItemTipsLogic)UiLogic;
                if (tips.IsIdentifyIng == false)
                    return;
            }

            // Each step reveals one added property. After the last one, the else branch finishes
            // the reveal.
            if (nAddCount < m_equipInfo.ltPropAdd.Count)
            {
                // A null property entry returns without rescheduling, which stops the chain at
                // that point.
                if (m_equipInfo.ltPropAdd[nAddCount] == null)
                {
                    return;
                }

                RENLABEX.Game.EEquipItemPropType m_eType = m_equipInfo.ltPropAdd[nAddCount].eType;
                // m_ltPanel[1] is read without checking Count, so the list must already hold at
                // least two panels when the reveal runs.
                if (m_ltPanel != null && m_ltPanel[1] != null)
                {
                    UiEquipmentPropPanel _uiPanel = m_ltPanel[1] as UiEquipmentPropPanel;

                    nAddCount++;
                    // Steps up to nIsPlay get the green effect and follow each other after 0.3 s.
                    // Later steps get the white effect with a 1 s wait. With nIsPlay = 2,
                    // properties 1 and 2 are green and property 3 onward are white.
                    if (nAddCount > nIsPlay)
                    {
                        _uiPanel.SetPropShow(nAddCount, RENLABEX.Game.EEquipAppraisalEffectType.kEuqipWhite);

                        TimeCallBack.DelegateNormalCallBack call = (object obj) =>
                        {
                            PlayAniCount(nIsPlay, uiScrollBar, callBack);
                        };
                        TimeCallBack.StopAllSelf(playAppraisalAniTimeObj);
                        info = TimeCallBack.BeginForNormalCallBack(playAppraisalAniTimeObj, 1f, call);
                    }
                    else
                    {
                        _uiPanel.SetPropShow(nAddCount, RENLABEX.Game.EEquipAppraisalEffectType.kEquipGreen);
                        TimeCallBack.DelegateNormalCallBack call = (object obj) =>
                        {
                            PlayAniCount(nIsPlay, uiScrollBar, callBack);
                        };
                        TimeCallBack.StopAllSelf(playAppraisalAniTimeObj);
                        info = TimeCallBack.BeginForNormalCallBack(playAppraisalAniTimeObj, 0.3f, call);
                    }
                }
                // The remaining time is 2000 minus the ticks since the reveal started, and it is
                // passed to the bar in seconds by dividing by 1000.
                fLeftTime = 2000 - (CTools.TickCount() - nAppraisalStartTick);
                // fLeftTime is divided by roll_select_time from the game config to get the bar's
                // starting value.
                fLeftPercent = fLeftTime / RENLABEX.Data.GameConfigData.Get().roll_select_time;


                // 已有的进度条动画播放
                if (nIsPlay == 0)
                {
                    // When no properties were appraised before, the bar's end value depends on the
                    // type of the property just revealed: 0.0 for magic, 0.2 for jewel and 0.6 for
                    // exclusive. Any other type starts no bar animation for that step.
                    if (m_eType == RENLABEX.Game.EEquipItemPropType.kAppraisalPropMagic)
                    {
                        ActionProgressBarValueTo.Begin(uiScrollBar, fLeftTime / 1000.0f, fLeftPercent, 0.0f);
                    }

                    if (m_eType == RENLABEX.Game.EEquipItemPropType.kJewelProp)
                    {
                        ActionProgressBarValueTo.Begin(uiScrollBar, fLeftTime / 1000.0f, fLeftPercent, 0.2f);
                    }


                    if (m_eType == RENLABEX.Game.EEquipItemPropType.kEquipExclusive)
                    {
                        ActionProgressBarValueTo.Begin(uiScrollBar, fLeftTime / 1000.0f, fLeftPercent, 0.6f);
                    }
                }
                else
                {
                    // Otherwise the bar advances in equal shares. With m_fPercent about 0.167, the
                    // third step targets about 0.5.
                    float fValue = m_fPercent * nAddCount;
                    ActionProgressBarValueTo.Begin(uiScrollBar, fLeftTime / 1000.0f, fLeftPercent, fValue);
                }

            }
            else
            {
                // Finishing stops any timer, adds the deferred extra panels and raises the refresh
                // event. The tips' identify state is cleared only when a callBack was supplied.
                TimeCallBack.StopAllSelf(playAppraisalAniTimeObj);
                SetEquipOtherProp();
                if (EventRefreshEquipPosition != null)
                {
                    EventRefreshEquipPosition();
                }
                if (callBack != null)
                {
                    callBack();
                    if (UiLogic is UiItemTipsLogic)
                    {
                        UiItemTipsLogic tips = (UiItemTipsLogic)UiLogic;
                        tips.SetIdentify = null;
                        tips.IsIdentifyIng = false;
                    }
                }
            }
        }


        /// <summary>
        /// Subscribes before sending the request, so a reply that arrives straight away is still
        /// handled. GetAmuletEquipInfoCallBack builds the skill panel when the reply arrives.
        /// </summary>
        private void SetAmuletEquipBuffInfo() 
        {
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.EventGetAmuletEquipInfo += GetAmuletEquipInfoCallBack;
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.SendRequiestAmuletEquipInfo(m_equipInfo.nModelId);
        }

        /// <summary>
        /// Adds a skill panel filled from the server reply, then asks the tips table to refresh
        /// through its own event. Early returns leave the subscription in place until Release.
        /// </summary>
        private void GetAmuletEquipInfoCallBack(RENLABEX.Game.CAmuletEquipInfo info)
        {
            UiAmuletEquipPropPanel _uiItem = null;

            if (UiLogic == null)
            {
                return;
            }

            GameObject _uipanel = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_SkillModel.prefab", transPar);
            if (_uipanel == null)
            {
                return;
            }

            _uiItem = _uipanel.GetComponent<UiAmuletEquipPropPanel>();
            if (_uiItem == null)
            {
                UiLogic.RemovePanel(_uipanel);
                return;
            }

            _uiItem.UiLogic = this.UiLogic;
            _uiItem.Init();
	        _uiItem.SetUp( info );
	        m_ltPanel.Add(_uiItem);

	        // UiLogic must be a UiItemTipsLogic here, as in SetUp, or the cast throws.
	        if (((UiItemTipsLogic)UiLogic).EventRefreshTable != null)
	        {
		        ((UiItemTipsLogic)UiLogic).EventRefreshTable(null);
	        }

	        // Unsubscribing after success means later replies for other tooltips do not add panels
	        // to this one.
	        RENLABEX.Game.CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.EventGetAmuletEquipInfo -= GetAmuletEquipInfoCallBack;
        }

        /// <summary>
        /// Builds the skill panel from an item id with no server round trip. The second SetUp
        /// overload uses it for static data.
        /// </summary>
        private void SetAmuletEquipInfo(int amuletEquipId)
        {
            UiAmuletEquipPropPanel _uiItem = null;

            if (UiLogic == null)
            {
                return;
            }

            GameObject _uipanel = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_SkillModel.prefab", transPar);
            if (_uipanel == null)
            {
                return;
            }

            _uiItem = _uipanel.GetComponent<UiAmuletEquipPropPanel>();
            if (_uiItem == null)
            {
                UiLogic.RemovePanel(_uipanel);
                return;
            }

            _uiItem.UiLogic = this.UiLogic;
            _uiItem.Init();

            _uiItem.SetUp(amuletEquipId);
            m_ltPanel.Add(_uiItem);
        }

        /// <summary>
        /// 装备附加属性添加
        /// </summary>
        private void SetEquipOtherProp()
        {
            // Each block adds a separator and then its panel. A failed panel returns at once, so
            // the blocks after it are skipped.
            BomberUiPanel _uiPanel = null;

            if (m_equipInfo.ltPropSpecial != null && m_equipInfo.ltPropSpecial.Count > 0)
            {
                SetIntervalItem();
                _uiPanel = this.SetupPropItem(m_aLogicItem, m_equipInfo, RENLABEX.Game.EEquipItemPropType.kSpecialNormal);
                if (_uiPanel == null)
                {
                    return;
                }

                m_ltPanel.Add(_uiPanel);
            }

            if (m_equipInfo.ltPropExclusive != null && m_equipInfo.ltPropExclusive.Count > 0)
            {
                SetIntervalItem();
                _uiPanel = this.SetupPropItem(m_aLogicItem, m_equipInfo, RENLABEX.Game.EEquipItemPropType.kEquipExclusive);
                if (_uiPanel == null)
                {
                    return;
                }

                m_ltPanel.Add(_uiPanel);
            }

            if (m_equipInfo.eAuthenticateType == RENLABEX.Game.AuthenticateType.identification)
            {
                //拥有装备和已经镶嵌的宝石信息  ：
                bool bBCompareSelf = true;
                // This block runs only for identified equipment: it finds the equipment cell whose
                // inlaid jewels should be shown.
                RENLABEX.Game.CEquipItemCell select = null;
                // Inside the comparison view, items that are not the player's own follow
                // IsCheckSelf. That decides whose cell is looked up.
                bool IsShowing = m_aLogicItem.MoudlePlay.ItemCompareDiffBackgroundLogic.IsShowing;
                if (IsShowing && !m_aLogicItem.IsSelfByEquipId(m_equipInfo))
                    bBCompareSelf = m_aLogicItem.MoudlePlay.ItemCompareDiffBackgroundLogic.IsCheckSelf;


                // For the player's own cell, the lookup uses m_ItemInfo's subtype and uid. For
                // another player's cell, it uses OtherPlayerBasicInfo by uid and needs that info
                // to be loaded; otherwise select stays null.
                if (bBCompareSelf)
                    select = m_aLogicItem.GetEquipCellByType(m_ItemInfo.nSubType, m_ItemInfo.strUid);
                else if(m_aLogicItem.MoudlePlay.SocialLogic.OtherPlayerBasicInfo != null)
                    select = m_aLogicItem.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.GetCheckInfoCell(m_equipInfo.strUid);

                if (select != null)
                {
                    if (m_aLogicItem.MoudlePlay.ItemCompareDiffBackgroundLogic.HiddenAllButtonAndJewelProp == false)
                    {
                        if (!m_aLogicItem.MoudlePlay.ItemCompareDiffBackgroundLogic.IsCheckSelf || m_aLogicItem.CompareCareer(m_equipInfo))
                        {
                            // The jewel panel needs the cell's position to match the equipment
                            // part, unless the subtype is 7 or 8. It also needs a non-empty inlay
                            // list. A failed jewel panel is skipped without stopping the method.
                            if (select.position == m_equipInfo.EquipPart || m_equipInfo.nSubType == 7
                            || m_equipInfo.nSubType == 8)//首饰不用位置限制
                            {
                                if (select.InlayPosInfo != null && select.InlayPosInfo.Count > 0)
                                {
                                    SetIntervalItem();
                                    _uiPanel = this.SetupJewelItem(m_aLogicItem, m_equipInfo, select);
                                    if (_uiPanel != null)
                                        m_ltPanel.Add(_uiPanel);
                                }
                            }
                        }
                    }
                }
            }

            if (m_equipInfo.aModelData != null)
            {
                // A non-zero suits_id adds the suit panel through the kJewelProp branch of
                // SetupPropItem.
                if (m_equipInfo.aModelData != null && m_equipInfo.aModelData.equip != null &&
                    m_equipInfo.aModelData.equip.suits_id != 0)
                {
                    SetIntervalItem();
                    _uiPanel = this.SetupPropItem(m_aLogicItem, m_equipInfo, RENLABEX.Game.EEquipItemPropType.kJewelProp);
                    if (_uiPanel == null)
                    {
                        return;
                    }

                    m_ltPanel.Add(_uiPanel);
                }
            }
        }

        /// <summary>
        /// Moves the bar to full over the remaining window. It uses the fLeftTime and fLeftPercent
        /// left by the latest PlayAniCount step.
        /// </summary>
        private void OnShowSpecialProp(UIScrollBar uiScrollBar, RENLABEX.Game.EEquipItemPropType m_eType)
        {
            ActionProgressBarValueTo.Begin(uiScrollBar, fLeftTime / 1000.0f, fLeftPercent, 1.0f);
        }

        /// <summary>
        /// Base panel for static item data. It is built only when sort is 99 and transPar is set;
        /// otherwise it returns null, and the static SetUp stops there.
        /// </summary>
        private BomberUiPanel SetUpPropItem(RENLABEX.Data.ItemBaseData aItemInfo)
        {
            if (aItemInfo.sort == 99)
            {
                UiEquipmentPropPanel _uiEquipEntry = null;

                string path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_BasisModel.prefab";
                if (transPar != null)
                {
                    GameObject _uiEquipEntryObj = UiLogic.AddPanelWithPathAndLoacalData(path, transPar);
                    if (_uiEquipEntry == null && _uiEquipEntryObj != null)
                    {
                        _uiEquipEntry = _uiEquipEntryObj.GetComponent<UiEquipmentPropPanel>();
                        if (_uiEquipEntry != null)
                        {
                            _uiEquipEntry.UiLogic = this.UiLogic;
                            _uiEquipEntry.Init();
                            _uiEquipEntry.ShowDataItemList(aItemInfo);

                            return _uiEquipEntry;
                        }
                    }
                }
            }

            return null;
        }

        //宝物
        private BomberUiPanel SetUpAmuletEquipPropItem(RENLABEX.Data.ItemBaseData aItemInfo, bool bNormalPro)
        {
            // Amulet panel from static data. bNormalPro chooses which amulet property set
            // SetAmuletEquipData fills. It has the same sort and transPar conditions as
            // SetUpPropItem.
            if (aItemInfo.sort == 99)
            {
                UiEquipmentPropPanel _uiEquipEntry = null;

                if (transPar != null)
                {
                    GameObject _uiEquipEntryObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_BasisModel.prefab", transPar);
                    if (_uiEquipEntry == null && _uiEquipEntryObj != null)
                    {
                        _uiEquipEntry = _uiEquipEntryObj.GetComponent<UiEquipmentPropPanel>();
                        if (_uiEquipEntry != null)
                        {
                            _uiEquipEntry.UiLogic = this.UiLogic;
                            _uiEquipEntry.Init();
                            _uiEquipEntry.SetAmuletEquipData(aItemInfo, bNormalPro);
                            return _uiEquipEntry;
                        }
                    }
                }
            }

            return null;
        }

        //附加属性
        private BomberUiPanel SetUpPropAddItem(RENLABEX.Data.ItemBaseData aItemInfo)
        {
            // Added-property panel for static data. Unlike the other two builders, it checks type,
            // not sort, against 99.
            if (aItemInfo.type == 99)
            {
                UiEquipmentPropPanel _uiEquipEntry = null;
                if (transPar != null)
                {
				    string path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_BasisModel.prefab";
                    GameObject _uiEquipEntryObj = UiLogic.AddPanelWithPathAndLoacalData(path, transPar);
                    if (_uiEquipEntry == null && _uiEquipEntryObj != null)
                    {
                        _uiEquipEntry = _uiEquipEntryObj.GetComponent<UiEquipmentPropPanel>();

                        if (_uiEquipEntry != null)
                        {
                            _uiEquipEntry.UiLogic = this.UiLogic;
                            _uiEquipEntry.Init();
                            _uiEquipEntry.SetDataAddProp();

                            return _uiEquipEntry;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Handler type for EventRefreshEquipPosition. It takes no arguments, so receivers must
        /// read the layout state themselves.
        /// </summary>
        public delegate void DelegateRefreshEquipPosition();
    }
}
