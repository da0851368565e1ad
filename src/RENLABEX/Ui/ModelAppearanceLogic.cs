/*
 * Drives the appearance window for fashions, weapon skins, back equipment and a separate wing
 * category. It tracks which item of each category the player is trying on and which color scheme
 * is selected, and turns the player's choices into requests on the module's back-wing and wing
 * logic. Open registers for the add, refresh and delete appearance events, queues the window
 * prefabs and picks the initial selection, either from the item id passed to AnalyseParas or from
 * what is currently equipped. Close unregisters and clears the tried ids and colors. Most methods
 * read CurSelectedType to pick which tried id they work on, so it must be set before calling them.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Game;
using UnityEngine;
using UnityEngine.Events;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Window logic for the appearance screen. It holds one list per category, each entry pairing a
    /// table row with the player's owned-appearance record, or null when the player doesn't own
    /// that appearance.
    /// </summary>
    public class ModelAppearanceLogic : UiFrameViewLogic
    {
        [LOCALUISOURCE("banniujinmian")]
        private const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/ui_Surface_MainWindow2_New.prefab";

        [LOCALUISOURCE("banniujinmian2")]
        public const string strItemModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/SurfaceMainWindow2_listModel_New.prefab";

        [LOCALUISOURCE("banniujinmian3")]
        public const string StrFashionRaiseItemPanel =
            @"Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/SurfaceMainWindow2_colorpalette_model.prefab";

        [LOCALUISOURCE("banniujinmian4")]
        public const string StrFashionRaiseInfoPanel =
            @"Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/SurfaceMainWindow2_ranseModel.prefab";

        [LOCALUISOURCE("banniujinmian5")]
        public const string StrPropInfoPanel =
            @"Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/SurfaceMainWindow2_shuxingModel_New.prefab";

        [LOCALUISOURCE("banniujinmian6")]
        public const string StrBasePropPanel =
            @"Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/SurfaceMainWindow2_initialModel.prefab";

        [LOCALUISOURCE("banniujinmian7")]
        public const string StrStarPropPanel =
            @"Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/ShuxingModel_PropertyStarModel_New.prefab";

        [LOCALUISOURCE("banniujinmian8")]
        public const string strItemModelPreview = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/Surface_MainWindow2Model_New.prefab";

        /// <summary>
        /// Category the window is showing. GetSelectItemId, SetTryItemId, SetCurEquipedId,
        /// RevertFashion, SaveFashion and the color methods all branch on it. Close doesn't reset
        /// it, so the last category carries over unless SetDefaultSelected or TryParseManualyItemId
        /// sets it again.
        /// </summary>
        public eModelAppearanceType CurSelectedType;
        /// <summary>
        /// Bonus that SetupData adds to an item's weight when the player has an appearance record
        /// for it. For example, sort 25 with a record gives weight 10025, and without one it stays
        /// 25.
        /// </summary>
        private const int WEIGHT_ADDITION = 10000;

        /// <summary>
        /// Raised after this window has written an added, refreshed or deleted appearance into its
        /// lists, so views redraw from updated data.
        /// </summary>
        public UnityAction<CLogicBackWing.ModelAppearanceInfo> EvtRefreshAppearance;

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// Back-equipment entries; SetupData doesn't rebuild this list, so it is filled outside
        /// this class.
        /// </summary>
        public List<BackEquipListItem> BackEquipList = new List<BackEquipListItem>();
        public List<FashionListItem> FashionList = new List<FashionListItem>();
        public List<WeaponListItem> WeaponList = new List<WeaponListItem>(); 

        /// <summary>
        /// Item id passed in as the first parameter of AnalyseParas. Zero means no item was given,
        /// and the window then falls back to the equipped items in SetDefaultSelected.
        /// </summary>
        private int manualyItemId = 0;

        public ModelAppearanceLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_Fashion;
        }

        /// <summary>
        /// Palette color ids picked for the upper and lower part of the tried fashion. They are
        /// compared against saved schemes and become the payload when a new scheme is created.
        /// Close and RevertFashion reset them to 0.
        /// </summary>
        private int m_curUpColorId;
        private int m_curDownColorId;

        public int m_nCurUpColorId
        {
            get
            {
                return m_curUpColorId;
            }
            set
            {
                m_curUpColorId = value;
            }
        }
       
        public int m_nCurDowmColorId
        {
            get
            {
                return m_curDownColorId;
            }
            set
            {
                m_curDownColorId = value;
            }
        }

        /// <summary>
        /// Item the player is trying on in the fashion category. Each category keeps its own tried
        /// id, so switching category keeps the other categories' choices.
        /// </summary>
        private int m_ntryFashionItemId;
        public int nTryFashionItemId
        {
            get
            {
                return m_ntryFashionItemId;
            }
            set
            {
                m_ntryFashionItemId = value;
            }
        }

        private int m_ntryWeaponItemId;
        public int nTryWeaponItemId
        {
            get
            {
                return m_ntryWeaponItemId;
            }
            set
            {
                m_ntryWeaponItemId = value;
            }
        }

        /// <summary>
        /// Tried id for the back-equipment category (WingData ids), kept behind a private property
        /// unlike the fashion and weapon ids.
        /// </summary>
        private int m_ntryWingItemId;
        private int m_nTryWingItemId
        {
            get
            {
                return m_ntryWingItemId;
            }
            set
            {
                m_ntryWingItemId = value;
            }
        }

        /// <summary>
        /// Tried id for the wing category handled by LogicWing (WingsData ids), read and written
        /// only through the CurSelectedType switches.
        /// </summary>
        private int m_nTryRealWingItemId;

        #region 子窗口打开关闭方法
        /// <summary>
        /// Keeps the first parameter as the requested item id; TryParseManualyItemId reads it
        /// during Open.
        /// </summary>
        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
            manualyItemId = nPara1;
        }
        public override void Open()
        {
            // Registered here and removed in Close; keeping the two paired stops a second Open
            // from attaching the handlers twice, which would run each handler twice per event.
            RegisterEvent();

            AddNeedResources(strPath, TUiResourceType.EUi, false);
            AddNeedResources(strItemModel, TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/BackpackWindow_itemModel.prefab", TUiResourceType.EPanel, false);
            AddNeedResources(StrFashionRaiseItemPanel, TUiResourceType.EPanel, false);
            AddNeedResources(StrFashionRaiseInfoPanel, TUiResourceType.EPanel, false);
            AddNeedResources(StrPropInfoPanel, TUiResourceType.EPanel, false);
            AddNeedResources(StrBasePropPanel, TUiResourceType.EPanel, false);
            AddNeedResources(StrStarPropPanel, TUiResourceType.EPanel, false);
            AddNeedResources(strItemModelPreview, TUiResourceType.EPanel, false);

            // Selection is decided before base.Open, so the tried ids and CurSelectedType are
            // already set when the base class goes on with opening.
            SetDefaultSelected();
            base.Open();
        }

        public override void Close()
        {
            UnregisterEvent();

            // Clears every tried id and both colors so the next Open starts from
            // SetDefaultSelected rather than from the last session's choices.
            nTryFashionItemId = 0;
            nTryWeaponItemId = 0;
            m_nTryWingItemId = 0;
            m_nTryRealWingItemId = 0;
            m_nCurUpColorId = 0;
            m_nCurDowmColorId = 0;

            base.Close();
        }
        #endregion

        #region 事件
        private void RegisterEvent()
        {
            // Without the module or its back-wing logic nothing is subscribed; UnregisterEvent
            // uses the same check so both sides stay matched.
            if (null != m_iMoudlePlay && null != m_iMoudlePlay.LogicBackWing)
            {
                m_iMoudlePlay.LogicBackWing.EventRefreshAppearance += OnEvtRefreshAppearance;
                m_iMoudlePlay.LogicBackWing.EventAddNewAppearance += OnEventAddNewAppearance;
                m_iMoudlePlay.LogicBackWing.EventDeleteAppearance += OnEventDeleteAppearance;
            }
        }

        private void UnregisterEvent()
        {
            if (null != m_iMoudlePlay && null != m_iMoudlePlay.LogicBackWing)
            {
                m_iMoudlePlay.LogicBackWing.EventRefreshAppearance -= OnEvtRefreshAppearance;
                m_iMoudlePlay.LogicBackWing.EventAddNewAppearance -= OnEventAddNewAppearance;
                m_iMoudlePlay.LogicBackWing.EventDeleteAppearance -= OnEventDeleteAppearance;
            }
        }

        /// <summary>
        /// Writes the new record into the matching list entry, then forwards the event. The add
        /// handler below does the same, so a newly granted appearance becomes usable in the list at
        /// once.
        /// </summary>
        private void OnEvtRefreshAppearance(CLogicBackWing.ModelAppearanceInfo _info)
        {
            SetAppearanceInfo(_info);
            if (EvtRefreshAppearance != null)
            {
                EvtRefreshAppearance(_info);
            }
        }

        private void OnEventAddNewAppearance(CLogicBackWing.ModelAppearanceInfo _info)
        {
            SetAppearanceInfo(_info);
            if (EvtRefreshAppearance != null)
            {
                EvtRefreshAppearance(_info);
            }
        }

        /// <summary>
        /// On deletion the entry stays in its list but its info is set to null, which makes
        /// IsCanUse return false for it. The item's name is read before clearing so the notice can
        /// include it. The forward event fires even when _info is null.
        /// </summary>
        private void OnEventDeleteAppearance(CLogicBackWing.ModelAppearanceInfo _info)
        {
            if (_info != null)
            {
                string name = null;
                // Only the three list-backed categories are handled; any other type leaves every
                // list unchanged and name stays null.
                switch (_info.type)
                {
                    case eModelAppearanceType.E_FASHION:
                        int fashionIndex = FashionList.FindIndex(i => i.fashion.iId == _info.id);
                        if (fashionIndex != -1)
                        {
                            name = FashionList[fashionIndex].fashion.wing_name;
                            FashionList[fashionIndex].info = null;
                        }
                        break;
                    case eModelAppearanceType.E_WEAPON:
                        int weaponIndex = WeaponList.FindIndex(i => i.weapon.iId == _info.id);
                        if(weaponIndex != -1){
                            name = WeaponList[weaponIndex].weapon.wing_name;
                            WeaponList[weaponIndex].info = null;
                        }
                        break;
                    case eModelAppearanceType.E_BACKEQUIP:
                        int wingIndex = BackEquipList.FindIndex(i => i.wing.iId == _info.id);
                        if (wingIndex != -1)
                        {
                             name = BackEquipList[wingIndex].wing.wing_name;
                             BackEquipList[wingIndex].info = null;
                        }
                        break;
                    default:
                        break;
                }

                // Shows the deletion notice with the removed item's name passed into the text
                // lookup.
                m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90098217,name),0,true,false);
            }
            if (EvtRefreshAppearance != null)
            {
                EvtRefreshAppearance(_info);
            }
        }

        /// <summary>
        /// Finds the list entry whose table id equals the record id and replaces its info. Records
        /// for ids not present in the list, or of any other type, are ignored.
        /// </summary>
        private void SetAppearanceInfo(CLogicBackWing.ModelAppearanceInfo _info)
        {
            if (_info.type == eModelAppearanceType.E_BACKEQUIP )
            {
                int curBackEquipIndex = BackEquipList.FindIndex(i => i.wing.iId == _info.id);
                if (curBackEquipIndex != -1)
                {
                    BackEquipList[curBackEquipIndex].info = _info;
                }
            }
            else if (_info.type == eModelAppearanceType.E_FASHION)
            {
                int fashionIndex = FashionList.FindIndex(i => i.fashion.iId == _info.id);
                if (fashionIndex != -1)
                {
                    FashionList[fashionIndex].info = _info;
                }
            }
            else if (_info.type == eModelAppearanceType.E_WEAPON)
            {
                int weaponIndex = WeaponList.FindIndex(i => i.weapon.iId == _info.id);
                if (weaponIndex != -1)
                {
                    WeaponList[weaponIndex].info = _info;
                }
            }
        }
        #endregion

        #region 网络发送
        /// 替换外观
        public void SendRelaceAppearance(eModelAppearanceType eType)
        {
            // The wing category goes through LogicWing.UseWing; every other category is sent
            // through the back-wing logic together with its type. Both use the tried id of the
            // current CurSelectedType, not of eType.
            if(eType == eModelAppearanceType.E_REALBACKWING){
                m_iMoudlePlay.LogicWing.UseWing(GetSelectItemId());
            }else{
                if (null != m_iMoudlePlay)
                {
                    m_iMoudlePlay.LogicBackWing.SendRelaceBackWingMsg(GetSelectItemId(), eType);
                }  
            }
            
        }
        /// 激活或升级外观
        public void SendActiveAppearance(int nType, bool bIsWingUpgrade = false)
        {
            // Only the wing category tells activation from upgrade by bIsWingUpgrade. For the
            // other types the flag is ignored and the back-wing logic gets the type as an int.
            if (nType == (int)eModelAppearanceType.E_REALBACKWING)
            {
                if (bIsWingUpgrade)
                {
                    m_iMoudlePlay.LogicWing.Qianghua(GetSelectItemId());
                }
                else
                {
                    m_iMoudlePlay.LogicWing.ActiveWingRequest(GetSelectItemId());
                }
            }
            else
            {
                if (null != m_iMoudlePlay)
                {
                    m_iMoudlePlay.LogicBackWing.SendActiveAppearance(GetSelectItemId(), nType);
                } 
            }
            
        }
        #endregion

        #region 子窗口数据操作公共方法
        /// <summary>
        /// Turns the requested id into a selection. If the id is a bag item of one of the
        /// appearance item types, para4 of that item row replaces it. The result is then looked up
        /// in the fashion, back-equipment, weapon and wing tables in that order, and the first
        /// table that holds it sets CurSelectedType and that category's tried id. If no table holds
        /// it, nothing is selected, yet manualyItemId stays nonzero.
        /// </summary>
        private void TryParseManualyItemId()
        {
            if (manualyItemId == 0)
            {
                //为0则默认初始化的时候不做选中处理
                return;
            }
            ItemBaseData itemData = null;
            //直接点进某个件，而不是点进外观列表尝试初始化的情况

            if (AData<ItemBaseData>.Dict.TryGetValue(manualyItemId, out itemData))
            {
                // Example: a bag item whose type is E_BackWing and whose para4 is 500 is treated
                // as appearance id 500 from here on.
                if (itemData.type == (int)EItemType.E_ModelAppearance || itemData.type == (int)EItemType.E_BackWing || itemData.type == (int)EItemType.E_WeapFashtion)
                {
                    manualyItemId = itemData.para4;
                }
            }

            if (AData<FashionData>.Dict.ContainsKey(manualyItemId))
            {
                CurSelectedType = eModelAppearanceType.E_FASHION;
                nTryFashionItemId = manualyItemId;
            }
            else if (AData<WingData>.Dict.ContainsKey(manualyItemId))
            {
                CurSelectedType = eModelAppearanceType.E_BACKEQUIP;
                m_nTryWingItemId = manualyItemId;
            }
            else if (AData<WeaponData>.Dict.ContainsKey(manualyItemId))
            {
                CurSelectedType = eModelAppearanceType.E_WEAPON;
                nTryWeaponItemId = manualyItemId;
            }
            else if (AData<WingsData>.Dict.ContainsKey(manualyItemId))
            {
                CurSelectedType = eModelAppearanceType.E_REALBACKWING;
                m_nTryRealWingItemId = manualyItemId;
            }
        }

        /// <summary>
        /// Runs during Open. When an item id was requested, its selection wins and the
        /// equipped-item defaults below are skipped.
        /// </summary>
        private void SetDefaultSelected()
        {
            TryParseManualyItemId();
            if (manualyItemId != 0)
            {
                return;
            }

            // Without a requested item the window opens on fashions. Each category's tried id
            // prefers the equipped id when the table holds it, else the first list entry, and else
            // keeps its value.
            CurSelectedType = eModelAppearanceType.E_FASHION;
            if (AData<FashionData>.Dict.ContainsKey(m_iMoudlePlay.LogicBackWing.CurFashionId))
            {
                nTryFashionItemId = m_iMoudlePlay.LogicBackWing.CurFashionId;
            }
            else if (null != FashionList && FashionList.Count > 0)
            {
                nTryFashionItemId = FashionList[0].fashion.iId;
            }

            if (AData<WeaponData>.Dict.ContainsKey(m_iMoudlePlay.LogicBackWing.CurWeaponId))
            {
                nTryWeaponItemId = m_iMoudlePlay.LogicBackWing.CurWeaponId;
            }
            else if (null != WeaponList && WeaponList.Count > 0)
            {
                nTryWeaponItemId = WeaponList[0].weapon.iId;
            }

            if (AData<WingsData>.Dict.ContainsKey(m_iMoudlePlay.LogicWing.UseWingId))     //进行setdefault时数据源还没刷新，需要自己拿玩家当前翅膀外观搜索
            {
                m_nTryRealWingItemId = m_iMoudlePlay.LogicWing.UseWingId;
            }
            else if (null != m_iMoudlePlay.LogicWing.LtAppearanceWings && m_iMoudlePlay.LogicWing.LtAppearanceWings.Count > 0)
            {
                m_nTryRealWingItemId = m_iMoudlePlay.LogicWing.LtAppearanceWings[0].Id;
            }

            if (AData<WingData>.Dict.ContainsKey(m_iMoudlePlay.LogicBackWing.CurBackEquipId))
            {
                m_nTryWingItemId = m_iMoudlePlay.LogicBackWing.CurBackEquipId;
            }
            else if (null != BackEquipList && BackEquipList.Count > 0)
            {
                m_nTryWingItemId = BackEquipList[0].wing.iId;
            }
        }

        /// <summary>
        /// Re-aligns the tried id of the current category only with what is equipped. If the
        /// equipped id is missing from the table, the tried id is left unchanged.
        /// </summary>
        public void SetCurEquipedId()
        {
            if (CurSelectedType == eModelAppearanceType.E_BACKEQUIP)
            {
                if (AData<WingData>.Dict.ContainsKey(m_iMoudlePlay.LogicBackWing.CurBackEquipId))
                {
                    m_nTryWingItemId = m_iMoudlePlay.LogicBackWing.CurBackEquipId;
                }
            }
            else if (CurSelectedType == eModelAppearanceType.E_FASHION)
            {
                if (AData<FashionData>.Dict.ContainsKey(m_iMoudlePlay.LogicBackWing.CurFashionId))
                {
                    nTryFashionItemId = m_iMoudlePlay.LogicBackWing.CurFashionId;
                }
            }
            else if (CurSelectedType == eModelAppearanceType.E_WEAPON)
            {
                if (AData<WeaponData>.Dict.ContainsKey(m_iMoudlePlay.LogicBackWing.CurWeaponId))
                {
                    nTryWeaponItemId = m_iMoudlePlay.LogicBackWing.CurWeaponId;
                }
            }else if (CurSelectedType == eModelAppearanceType.E_REALBACKWING) {
                if (AData<WingsData>.Dict.ContainsKey(m_iMoudlePlay.LogicWing.UseWingId))
                {
                    m_nTryRealWingItemId = m_iMoudlePlay.LogicWing.UseWingId;
                }
            }
        }
        /// 获取用染色方案
        public List<CLogicBackWing.ModelAppranceColorInfo> GetColorListByType(int nItemId)
        {
            // The color schemes come from the back-wing logic, keyed by the current category and
            // the given item id.
            return m_iMoudlePlay.LogicBackWing.GetColorListByType(CurSelectedType, nItemId);
        }
        /// 添加染色方案
        public void SendCreateColor(int nFashionId, int nIndexId)
        {
            //外观是否在限时有效期内

            FashionListItem info = GetCurFashionListItem();
            if (null != info && null != info.info && (info.info.limitTime >= CGameMaster.Instance.CurServerTimeMS || info.info.limitTime == -1))
            {
                //判断孔方案是否有改变
                bool isUpSame = IsPartSame(nFashionId, nIndexId, m_nCurUpColorId, E_FashionRaisePart.Up);
                bool isDownSame = IsPartSame(nFashionId, nIndexId, m_nCurDowmColorId, E_FashionRaisePart.Down);

                if (!isUpSame || !isDownSame)
                {
                    CLogicBackWing.ModelAppranceColorInfo curRaiseInfo = GetCurModelAppranceInfo(nIndexId);
                    // The condition reads as (scheme exists and its up or down id differs from the
                    // selection) or (no scheme exists at that index).
                    if (null != curRaiseInfo && (curRaiseInfo.nUpColorId != m_nCurUpColorId || curRaiseInfo.nDownColorId != m_nCurDowmColorId) || null == curRaiseInfo)
                    {
                        if (null != m_iMoudlePlay)
                        {
                            // The delegate reads m_nCurUpColorId and m_nCurDowmColorId when the
                            // player confirms, not when the box opens, so it sends the colors
                            // selected at confirm time.
                            UiMessageBoxLogic.DelegateBtnCallBack delegateFunc = delegate()
                                {
                                    CLogicBackWing.ModelAppranceColorInfo _info = new CLogicBackWing.ModelAppranceColorInfo();
                                    _info.nIndexId = nIndexId;
                                    _info.nUpColorId = m_nCurUpColorId;
                                    _info.nDownColorId = m_nCurDowmColorId;
                                    m_iMoudlePlay.LogicBackWing.SendCreateFashionColor(nFashionId, CurSelectedType, _info);
                                };
                            // Nothing is sent until the player confirms in the ask box; declining
                            // drops the request.
                            m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90097210), delegateFunc, CTools.GetTextByStrID(90097209));
                        }
                    }
                }
                else
                {
                    //已经是该套方案
                    GetCurModelAppranceInfo(nIndexId);
                    SendUpdateColorInfo(nFashionId, nIndexId);
                }
            }
            else
            {
                // Fashions use the item's own name in the notice and return. Weapons and back
                // equipment use fixed texts, and the wing category shows no notice.
                string name = (null != info && null != info.fashion) ? info.fashion.wing_name : "";
                switch (CurSelectedType)
                {
                    case eModelAppearanceType.E_FASHION:
                        m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90094149, name), 
                            0,
                            true,
                            false);
                           return;
                    case eModelAppearanceType.E_WEAPON:
                        name = CTools.GetTextByStrID(90098235);
                        m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90094149, name), 0, true, false);
                        break;
                    case eModelAppearanceType.E_BACKEQUIP:
                        name = CTools.GetTextByStrID(90098237);
                        m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90094149, name), 0, true, false);
                        break;
        
                }
            }  
        }

        /// <summary>
        /// Compares the selection against saved schemes and equipped ids; every path ends in Close.
        /// </summary>
        public void SureReturn(int m_nIndex)
        {
            if (!IsSame(nTryFashionItemId,m_nIndex))
            {
                Close();
                return;
            }
            if ((nTryFashionItemId != 0 && nTryFashionItemId != m_iMoudlePlay.LogicBackWing.CurFashionId) ||
                (nTryWeaponItemId != 0 && nTryWeaponItemId != m_iMoudlePlay.LogicBackWing.CurWeaponId) ||
                (m_nTryWingItemId != 0 && m_nTryWingItemId != m_iMoudlePlay.LogicBackWing.CurBackEquipId))
            {
                Close();
                return;
            }
            Close();
        }

        //恢复外观状态
        public bool RevertFashion(int nIndex)
        {
            bool isRevert = false;
            switch (CurSelectedType)
            {
                case eModelAppearanceType.E_FASHION:
                    if (nTryFashionItemId != m_iMoudlePlay.LogicBackWing.CurFashionId)
                    {
                        nTryFashionItemId = m_iMoudlePlay.LogicBackWing.CurFashionId;
                        isRevert = true;
                    }
                    // The colors are checked only when the fashion id was already equipped.
                    // Example: the tried fashion is equipped, the saved up color is 4 and the
                    // selected up is 6, so the colors reset to 0 and the method returns true.
                    if (!isRevert)
                    {
                        int nItemId = GetSelectItemId();
                        bool isUpSame = IsPartSame(nItemId, nIndex, m_nCurUpColorId, E_FashionRaisePart.Up);
                        bool isDownSame = IsPartSame(nItemId, nIndex, m_nCurDowmColorId, E_FashionRaisePart.Down);
                        isRevert = (!isUpSame || !isDownSame);

                        if (isRevert)
                        {
                            m_nCurUpColorId = 0;
                            m_nCurDowmColorId = 0;
                        }
                    }

                    break;
                case eModelAppearanceType.E_WEAPON:
                    if (nTryWeaponItemId != m_iMoudlePlay.LogicBackWing.CurWeaponId)
                    {
                        nTryWeaponItemId = m_iMoudlePlay.LogicBackWing.CurWeaponId;
                        isRevert = true;
                    }
                    break;
                case eModelAppearanceType.E_REALBACKWING:
                    if (m_nTryRealWingItemId != m_iMoudlePlay.LogicWing.UseWingId)
                    {
                        m_nTryRealWingItemId = m_iMoudlePlay.LogicWing.UseWingId;
                        isRevert = true;
                    }
                    break;
                case eModelAppearanceType.E_BACKEQUIP:
                    if (m_nTryWingItemId != m_iMoudlePlay.LogicBackWing.CurBackEquipId)
                    {
                        m_nTryWingItemId = m_iMoudlePlay.LogicBackWing.CurBackEquipId;
                        isRevert = true;
                    }
                    break;
            }
            return isRevert;
        }

        /// <summary>
        /// The condition amounts to nIndex == 0 or Enough. A replace request is sent only when the
        /// tried id differs from the equipped id of the current category, so saving an already
        /// equipped item sends nothing.
        /// </summary>
        public void SaveFashion(int nIndex, bool Enough)
        {
            if ( nIndex == 0 ||(nIndex != 0 && Enough))
            {
                int curItemId = 0;
                int nItemId = GetSelectItemId();
                switch (CurSelectedType)
                {
                    case eModelAppearanceType.E_FASHION:
                        curItemId = m_iMoudlePlay.LogicBackWing.CurFashionId;
                        break;
                    case eModelAppearanceType.E_WEAPON:
                        curItemId = m_iMoudlePlay.LogicBackWing.CurWeaponId;
                        break;
                    case eModelAppearanceType.E_BACKEQUIP:
                        curItemId = m_iMoudlePlay.LogicBackWing.CurBackEquipId;
                        break;
                    case eModelAppearanceType.E_REALBACKWING:
                        curItemId = m_iMoudlePlay.LogicWing.UseWingId;
                        break;
                }
                if (curItemId != nItemId)
                {
                    SendRelaceAppearance(CurSelectedType);
                }
            }
        }
        /// 获取孔方案索引
        public int GetCurIndex()
        {
            int nUpId = m_nCurUpColorId;
            int nDownId = m_nCurDowmColorId;
            int nItemId = GetSelectItemId();
            List<CLogicBackWing.ModelAppranceColorInfo> colorlist = GetColorListByType(nItemId);
            if (null != colorlist)
            {
                for (int i = 0; i < colorlist.Count; i++)
                {
                    if (colorlist[i].nUpColorId == nUpId && colorlist[i].nDownColorId == nDownId)
                    {
                        return colorlist[i].nIndexId;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Index 0 always counts as unchanged. For any other index the tried fashion needs an owned
        /// record and a saved scheme at that index, and then both parts must match; otherwise it
        /// returns false.
        /// </summary>
        public bool IsSame(int nFashionId, int nIndexId)
        {
            if(nIndexId == 0){
                return true;
            }
            //方案未改变情况，基于PartIsSame
            FashionListItem curItem = GetCurFashionListItem();
            if (null != curItem && null != curItem.info && null != GetCurModelAppranceInfo(nIndexId) )
            {
                bool isUpSame = IsPartSame(nFashionId, nIndexId, m_nCurUpColorId, E_FashionRaisePart.Up);
                bool isDownSame = IsPartSame(nFashionId, nIndexId, m_nCurDowmColorId, E_FashionRaisePart.Down);
                if (isUpSame && isDownSame)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        //当前是否和已保存的一个孔部位相同 nFashionId：时装Id nUpId：将要保存的部位颜色Id part：要保存的部位（上/下）
        public bool IsPartSame(int nFashionId, int nIndexId, int nUpId, E_FashionRaisePart part)
        {
            if(nIndexId == 0){
                return true;
            }
            //判断当前已保存的部位颜色是否和已选择的的颜色相等
            CLogicBackWing.ModelAppranceColorInfo curRaiseInfo = GetCurModelAppranceInfo(nIndexId);
            FashionListItem fashionitem = GetCurFashionListItem();
            int[] intColors = null;
            if (null != fashionitem && null != fashionitem.fashion)
            {
                intColors = new int[2];
                intColors = fashionitem.fashion.tone_initial;
            }
            if (null != curRaiseInfo)
            {
                    switch (part)
                    {
                        case E_FashionRaisePart.Up:
                            int upId = curRaiseInfo.nUpColorId;
                            if (upId == -1 && null != intColors && intColors.Length >= 2)
                            {
                                upId = intColors[0];
                            }
                            if (upId == nUpId)
                            {
                                return true;
                            }
                            break;
                        case E_FashionRaisePart.Down:
                            int downId = curRaiseInfo.nDownColorId;
                            if (downId == -1 && null != intColors && intColors.Length >= 2)
                            {
                                downId = intColors[1];
                            }
                            if (downId == nUpId)
                            {
                                return true;
                            }
                            break;
                    }
            }
            return false;
        }
        //发送要保存的新的颜色
        public void SendUpdateColorInfo(int nFashionId, int nIndexId)
        {
            // Sends the fashion id, the current category and the scheme index; the colors
            // themselves aren't part of this request.
            m_iMoudlePlay.LogicBackWing.SendUpdateFashionColor(nFashionId, CurSelectedType, nIndexId);
        }
        //从数据结构里获取要设定的颜色
        public CLogicBackWing.ModelAppranceColorInfo GetCurModelAppranceInfo(int nIndexId)
        {
            // Looks up the saved scheme at nIndexId for the current category and tried item, so
            // both must be set first.
            return m_iMoudlePlay.LogicBackWing.GetCurModelAppranceColorInfo(CurSelectedType, nIndexId, GetSelectItemId());
        }
        //获取数据ID
        public int GetSelectItemId()
        {
            int nItemId = 0;
            switch (CurSelectedType)
            {
                case eModelAppearanceType.E_FASHION:
                    nItemId = nTryFashionItemId;
                    break;
                case eModelAppearanceType.E_WEAPON:
                    nItemId = nTryWeaponItemId;
                    break;
                case eModelAppearanceType.E_BACKEQUIP:
                    nItemId = m_nTryWingItemId;
                    break;
                case eModelAppearanceType.E_REALBACKWING:
                    nItemId = m_nTryRealWingItemId;
                    break;
            }
            return nItemId;
        }

        /// <summary>
        /// Writes nId into the tried id of the current category only; any other category value
        /// leaves every tried id unchanged.
        /// </summary>
        public void SetTryItemId(int nId)
        {
            switch (CurSelectedType)
            {
                case eModelAppearanceType.E_FASHION:
                    nTryFashionItemId = nId;
                    break;
                case eModelAppearanceType.E_WEAPON:
                    nTryWeaponItemId = nId;
                    break;
                case eModelAppearanceType.E_BACKEQUIP:
                    m_nTryWingItemId = nId;
                    break;
                case eModelAppearanceType.E_REALBACKWING:
                    m_nTryRealWingItemId = nId;
                    break;
            }
        }
        //获取 旗装Item 染色方案上下半身Id 行数
        public int GetUpColorIndex(FashionListItem aFashionData, int nColorId)
        {
            if (aFashionData != null && aFashionData.fashion != null && aFashionData.fashion.pallette1_ID_n != null)
            {
                for (int i = 0; i < aFashionData.fashion.pallette1_ID_n.Length; i++)
                {
                    if (aFashionData.fashion.pallette1_ID_n[i] == nColorId)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Same search as GetUpColorIndex over the second palette, for the lower part.
        /// </summary>
        public int GetDownColorIndex(FashionListItem aFashionData, int nColorId)
        {
            if (aFashionData != null && aFashionData.fashion != null && aFashionData.fashion.pallette2_ID_n != null)
            {
                for (int i = 0; i < aFashionData.fashion.pallette2_ID_n.Length; i++)
                {
                    if (aFashionData.fashion.pallette2_ID_n[i] == nColorId)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        //获取当前翅膀外观
        public BackEquipListItem GetCurWingListItem()
        {
            if (null != BackEquipList)
            {
                int index = BackEquipList.FindIndex(i => i.wing.iId == m_nTryWingItemId);
                if (index != -1)
                {
                    return BackEquipList[index];
                }
            }
            return null;
        }
        //获取当前时装外观
        public FashionListItem GetCurFashionListItem()
        {
            if (null != FashionList)
            {
                int index = FashionList.FindIndex(i => i.fashion.iId == nTryFashionItemId);
                if (index != -1)
                {
                    return FashionList[index];
                }
            }
            return null;
        }
        //获取当前武器外观
        public WeaponListItem GetCurWeaponListItem()
        {
            if (null != WeaponList)
            {
                int index = WeaponList.FindIndex(i => i.weapon.iId == nTryWeaponItemId);
                if (index != -1)
                {
                    return WeaponList[index];
                }
            }
            return null;
        }
        #endregion
        /// <summary>
        /// Rebuilds the fashion and weapon lists from the given ids. Ids missing from their table,
        /// or mapped to a null row, are skipped. Each kept entry gets the player's record with the
        /// same id, or null if there is none or the record list is null. Both lists are sorted when
        /// done. BackEquipList isn't touched here.
        /// </summary>
        public void SetupData(List<int> fashionIds, List<int> weaponIds)
        {
            FashionList.Clear();
            FashionData fashionData;
            for (int i = 0; i < fashionIds.Count; ++i)
            {
                int itemID = fashionIds[i];
                if (!AData<FashionData>.Dict.ContainsKey(itemID))
                    continue;
                fashionData = AData<FashionData>.Dict[itemID];
                if (fashionData == null)
                    continue;
                FashionListItem info = new FashionListItem();
                info.fashion = fashionData;

                int modelIndex = -1;
                if(null != m_iMoudlePlay.LogicBackWing.LtModelFashionAppearancesData){
                    modelIndex = m_iMoudlePlay.LogicBackWing.LtModelFashionAppearancesData.FindIndex(p => p.id == fashionData.iId);
                }
                if (modelIndex < 0)
                {
                    info.info = null;
                }
                else
                {
                    info.info = m_iMoudlePlay.LogicBackWing.LtModelFashionAppearancesData[modelIndex];
                }
                info.weight = fashionData.sort;
                if (info.info != null)
                {
                    info.weight += WEIGHT_ADDITION;
                }
                FashionList.Add(info);
            }
            FashionList.Sort(SortFashion);

            WeaponList.Clear();
            WeaponData weaponData;
            for (int i = 0; i < weaponIds.Count; ++i) 
            {
                int itemID = weaponIds[i];
                if (!AData<WeaponData>.Dict.ContainsKey(itemID))
                    continue;
                weaponData = AData<WeaponData>.Dict[itemID];
                if (weaponData == null)
                    continue;
                WeaponListItem info = new WeaponListItem();
                info.weapon = weaponData;

                int modelIndex = -1;
                if (null != m_iMoudlePlay.LogicBackWing.LtModelWeaponAppearancesData){
                    modelIndex = m_iMoudlePlay.LogicBackWing.LtModelWeaponAppearancesData.FindIndex(p => p.id == weaponData.iId);
                }
                if (modelIndex < 0)
                {
                    info.info = null;
                }
                else
                {
                    info.info = m_iMoudlePlay.LogicBackWing.LtModelWeaponAppearancesData[modelIndex];
                }
                info.weight = weaponData.sort;
                if (info.info != null)
                {
                    info.weight += WEIGHT_ADDITION;
                }
                WeaponList.Add(info);
            }
            WeaponList.Sort(SortWeapon);
        }

        /// <summary>
        /// Comparator for List.Sort. Usable items come before unusable ones, and within each group
        /// a higher sort value comes first, then a lower id. Example: usable items with sort 5 and
        /// 3 order as 5, 3; equal sorts with ids 20 and 12 order as 12, 20. Pairs with a null entry
        /// or row compare as equal.
        /// </summary>
        private int SortFashion(FashionListItem x, FashionListItem y)
        {
            int t = -1;
            int usingId = m_iMoudlePlay.LogicBackWing.CurFashionId;
            if (x != null && y != null && x.fashion != null && y.fashion != null)
            {
                    if (x.IsCanUse() && y.IsCanUse())
                    {
                        if (x.fashion.sort > y.fashion.sort) return t;
                        if (x.fashion.sort < y.fashion.sort) return -t;
                        // Subtracting ids gives ascending id order; this assumes table ids are
                        // small enough that the difference fits in an int.
                        return x.fashion.iId - y.fashion.iId;
                    }
                    else if (x.IsCanUse() && !y.IsCanUse())
                    {
                        return t;
                    }
                    else if (!x.IsCanUse() && y.IsCanUse())
                    {
                        return -t;
                    }
                    else if (!x.IsCanUse() && !y.IsCanUse())
                    {
                        if (x.fashion.sort > y.fashion.sort) return t;
                        if (x.fashion.sort < y.fashion.sort) return -t;
                        return x.fashion.iId - y.fashion.iId;
                    }
            }
            return 0;
        }

        /// <summary>
        /// Same ordering as SortFashion, applied to weapon entries.
        /// </summary>
        private int SortWeapon(WeaponListItem x, WeaponListItem y)
        {
            int t = -1;
            int usingId = m_iMoudlePlay.LogicBackWing.CurWeaponId;
            if (x != null && y != null && x.weapon != null && y.weapon != null)
            {
                if (x.IsCanUse() && y.IsCanUse())
                {
                    if (x.weapon.sort > y.weapon.sort) return t;
                    if (x.weapon.sort < y.weapon.sort) return -t;
                    return x.weapon.iId - y.weapon.iId;
                }
                else if (x.IsCanUse() && !y.IsCanUse())
                {
                    return t;
                }
                else if (!x.IsCanUse() && y.IsCanUse())
                {
                    return -t;
                }
                else if (!x.IsCanUse() && !y.IsCanUse())
                {
                    if (x.weapon.sort > y.weapon.sort) return t;
                    if (x.weapon.sort < y.weapon.sort) return -t;
                    return x.weapon.iId - y.weapon.iId;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same ordering as SortFashion, applied to back-equipment entries; only SetListSortByType
        /// uses it.
        /// </summary>
        private int SortWing(BackEquipListItem x, BackEquipListItem y)
        {
            int t = -1;
            int usingId = m_iMoudlePlay.LogicBackWing.CurBackEquipId;
            if (x != null && y != null && x.wing != null && y.wing != null)
            {
                if (x.IsCanUse() && y.IsCanUse())
                {
                    if (x.wing.sort > y.wing.sort) return t;
                    if (x.wing.sort < y.wing.sort) return -t;
                    return x.wing.iId - y.wing.iId;
                }
                else if (x.IsCanUse() && !y.IsCanUse())
                {
                    return t;
                }
                else if (!x.IsCanUse() && y.IsCanUse())
                {
                    return -t;
                }
                else if (!x.IsCanUse() && !y.IsCanUse())
                {
                    if (x.wing.sort > y.wing.sort) return t;
                    if (x.wing.sort < y.wing.sort) return -t;
                    return x.wing.iId - y.wing.iId;
                }
            }
            return 0;
        }
        
        /// <summary>
        /// Collects the model paths used to preview an appearance id. The id's category is found by
        /// checking the fashion, back-equipment, weapon and wing tables in that order, and the
        /// first match is used. The stage comes from the record's activeLayer, or 0 when the player
        /// has none. The out path is set only for fashions and stays null otherwise. An id found in
        /// no table gives an empty list.
        /// </summary>
        public List<string> GetOutlookPath(int _id, out string _theBodyEffertPath,
            E_AvatarChangeType _avatarChangeType = E_AvatarChangeType.Currrent)
        {
            int stage = 0;
            CLogicBackWing.ModelAppearanceInfo info = m_iMoudlePlay.LogicBackWing.GetCurModelAppranceInfo(_id);
            if (null != info)
            {
                stage = info.activeLayer;
            }
            _theBodyEffertPath = null;
            List<string> paths = new List<string>();
            if (AData<FashionData>.Dict.ContainsKey(_id))
            {
                FashionData fashionData = AData<FashionData>.Dict[_id];
                int outlookId = fashionData.GetAvatarId(m_iMoudlePlay.RoleInfo.Sex, stage, _avatarChangeType);
                if (null != fashionData.EffectID)
                {
                    for (int i = 0; i < fashionData.EffectID.Length; i++)
                    {
                        // Only the first effect entry of type 1 is considered. If its source id
                        // isn't in the source table, the loop stops and no body effect path is
                        // set.
                        if (null != fashionData.EffectID[i] && 1 == fashionData.EffectID[i].type)
                        {
                            if (!AData<SourceData>.Dict.ContainsKey(fashionData.EffectID[i].theEffertID))
                                break;
                            _theBodyEffertPath =
                                AData<SourceData>.Dict[fashionData.EffectID[i].theEffertID].SourcePath;
                            break;
                        }
                    }
                }
                AvatarData data;
                if (AData<AvatarData>.Dict.TryGetValue(outlookId, out data))
                {
                    if (null != data.ltGameMenuHigh && data.ltGameMenuHigh.Count > 0)
                    {
                        for (int i = 0; i < data.ltGameMenuHigh.Count; ++i)
                        {
                            string path = data.ltGameMenuHigh[i].SourcePath;
                            paths.Add(path);
                        }
                    }
                }
            }
            else if (AData<WingData>.Dict.ContainsKey(_id))
            {
                if (AData<WingData>.Dict.ContainsKey(_id))
                {
                    // Back equipment gives one path chosen by the role's sex; any value other than
                    // E_Sex_Boy uses the girl path.
                    if (m_iMoudlePlay.RoleInfo.Sex == E_Sex.E_Sex_Boy)
                    {
                        paths.Add(AData<WingData>.Dict[_id].outlook_param.boyPath);
                    }
                    else
                    {
                        paths.Add(AData<WingData>.Dict[_id].outlook_param.girlPath);
                    }
                }
            }
            else if (AData<WeaponData>.Dict.ContainsKey(_id))
            {
                // Weapons need a non-empty outlook_param before their avatar id, from sex, stage
                // and change type, is resolved into paths.
                if (null != AData<WeaponData>.Dict[_id].outlook_param
                    && 0 != AData<WeaponData>.Dict[_id].outlook_param.Length)
                {
                    string path = null;
                    int avatarId = AData<WeaponData>.Dict[_id].GetAvatarId(m_iMoudlePlay.RoleInfo.Sex, stage,
                        _avatarChangeType);
                    AvatarData data;
                    if (AData<AvatarData>.Dict.TryGetValue(avatarId, out data))
                    {
                        if (null != data.ltGameMenuHigh)
                        {
                            for (int j = 0; j < data.ltGameMenuHigh.Count; ++j)
                            {
                                path = data.ltGameMenuHigh[j].SourcePath;
                                paths.Add(path);
                            }
                        }
                    }
                }
            }
            else if(AData<WingsData>.Dict.ContainsKey(_id))
            {
                // The wing category uses nFullLevelSourceIntermId as the avatar id and skips rows
                // where it is 0 or below, ignoring stage and change type.
                if (AData<WingsData>.Dict.ContainsKey(_id)
                &&null!= AData<WingsData>.Dict[_id]
                && AData<WingsData>.Dict[_id].nFullLevelSourceIntermId > 0)
                {
                    string path = null;
                    int avatarId = AData<WingsData>.Dict[_id].nFullLevelSourceIntermId;
                    AvatarData data;
                    if (AData<AvatarData>.Dict.TryGetValue(avatarId, out data))
                    {
                        if (null != data.ltGameMenuHigh)
                        {
                            for (int i = 0; i < data.ltGameMenuHigh.Count; ++i)
                            {
                                path = data.ltGameMenuHigh[i].SourcePath;
                                paths.Add(path);
                            }
                        }
                    }
                }
            }
            return paths;
        }
        /// <summary>
        /// Re-sorts only the list of the current category. Wing ordering lives in LogicWing, so
        /// that case asks it to sort its own list.
        /// </summary>
        public void SetListSortByType(){
            switch(CurSelectedType){
                case eModelAppearanceType.E_FASHION:
                    if(null != FashionList){
                        FashionList.Sort(SortFashion);
                    }
                    break;
                case eModelAppearanceType.E_WEAPON:
                    if(null != WeaponList){
                        WeaponList.Sort(SortWeapon);
                    }
                    break;
                case eModelAppearanceType.E_BACKEQUIP:
                    if(null != BackEquipList){
                        BackEquipList.Sort(SortWing);
                    }
                    break;
                case eModelAppearanceType.E_REALBACKWING:
                    MoudlePlay.LogicWing.SortAppearanceWings();
                    break;
            }    
          
        }
        /// <summary>
        /// One back-equipment row plus the player's record for it; info is null when the player
        /// doesn't own it or the record was deleted.
        /// </summary>
        public class BackEquipListItem
        {
            public WingData wing;
            public CLogicBackWing.ModelAppearanceInfo info;
            public int weight;

            /// <summary>
            /// Usable when a record exists and is either permanent (-1) or not yet past the server
            /// time in milliseconds. Example: limitTime 5000 with server time 4000 is usable, and
            /// with 6000 it is not.
            /// </summary>
            public bool IsCanUse()
            {
                return (info != null && (info.limitTime == -1 || info.limitTime >= CGameMaster.Instance.CurServerTimeMS));
            }
            /// <summary>
            /// True only for a record whose limit is at or after the current server time; a record
            /// with limitTime -1 gives false here.
            /// </summary>
            public bool IsLimitTimeUse()
            {
                return (info != null && info.limitTime >= CGameMaster.Instance.CurServerTimeMS);
            }
        }

        /// <summary>
        /// One fashion row plus the player's record; IsCanUse and IsLimitTimeUse follow the same
        /// rules as for back equipment.
        /// </summary>
        public class FashionListItem
        {
            public FashionData fashion;
            public CLogicBackWing.ModelAppearanceInfo info;
            public int weight;
            public bool IsCanUse()
            {
                return (info != null && (info.limitTime == -1 || info.limitTime >= CGameMaster.Instance.CurServerTimeMS));
            }
            public bool IsLimitTimeUse()
            {
                return (info != null && info.limitTime >= CGameMaster.Instance.CurServerTimeMS);
            }
        }

        /// <summary>
        /// One weapon row plus the player's record; IsCanUse and IsLimitTimeUse follow the same
        /// rules as for back equipment.
        /// </summary>
        public class WeaponListItem
        {
            public WeaponData weapon;
            public CLogicBackWing.ModelAppearanceInfo info;
            public int weight;

            public bool IsCanUse()
            {
                return (info != null && (info.limitTime == -1 || info.limitTime >= CGameMaster.Instance.CurServerTimeMS));
            }
            public bool IsLimitTimeUse()
            {
                return (info != null && info.limitTime >= CGameMaster.Instance.CurServerTimeMS);
            }
        }
    }
}
