/*
 * Drives a purchase window for the offers in mLogic.FashionBuyData. ShowFinished builds one tab
 * panel per offer and selects the first one. OnSelectTab then makes the chosen offer curData and
 * passes it to SetUI, which downloads the textures, fills the item list, shows the buy state and
 * loads either a 3D model or a picture. RefreshRedPoint recomputes the tab red points when a tab
 * is viewed, when the server pushes a state through EventRefreshBuyState, and when the Jade count
 * changes. ClickBuy sends a buy or collect request based on curData.buyState, and Release undoes
 * the subscriptions, timer and model set up by ShowFinished and SetUI.
 */
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using message;
using System.Collections.Generic;
using System;
using LiteCommon;

namespace RENLABEX.Ui
{
    public class UiFashionBuyDesigner : NGUIDesignerBase
    {
        [Header("顶上标题texture")]
        public UITexture titleTexture;
        [Header("中间slogan texture")]
        public UITexture sloganTexture;
        [Header("物品描述texture")]
        public UITexture itemDesTexture;
        [Header("左侧页签table")]
        public UITable btnTable;
        [Header("礼包领取物品table")]
        public UITable itemTaIble;
        [Header("返还的货币描述")]
        public UILabel Label_TakeBack;
        [Header("可旋转模型旋转控件")]
        public UITouchSpinNew m_uiTouchSpinNew;
        [Header("模型挂点-时装")]
        public Transform Ts_ModelRole;
        [Header("模型挂点-武器")]
        public Transform Ts_ModelWeapon;
        [Header("模型挂点-坐骑")]
        public Transform Ts_ModelHourse;
        [Header("模型挂点-鬼宠")]
        public Transform Ts_ModelPet;
        [Header("模型挂点-背饰")]
        public Transform Ts_ModelBackAcc;
        [Header("左侧图片texture")]
        public UITexture texture_show;
        [Header("战斗力加值")]
        public UILabel Label_GS;
        [Header("购买-状态根节点")]
        public GameObject obj_BuyRoot;
        [Header("购买-按钮")]
        public GameObject obj_BuyBtn;
        [Header("购买-按钮上的花费数量")]
        public UILabel Label_BuyCostNum;

        [Header("购买-按钮上的货币图标")]
        public UISprite Sprite_BuyCostIcon;
        [Header("已领取状态")]
        public GameObject obj_DoneRoot;
        [Header("购买后-按钮")]
        public GameObject m_ObjItemReceiveBtn;
        [Header("购买后-倒计时和可领取按钮上的label")]
        public UILabel Label_TimeCounting;

        [Header("领取的物品")]
        public UiCommonSmallItemPanel m_uiCommonItemPanel;

        [Header("关闭按钮")]
        public GameObject CloseBtn;

        [Header("宠物信息根节点")]
        public GameObject petInfoRoot;
        [Header("宠物技能ICON-可点击")]
        public UISprite petSkillIcon;
        [SerializeField, Tooltip("宠物的品质")]
        private UISprite m_uiPetQualityIcon;
        [SerializeField, Tooltip("宠物背景品质")]
        private UISprite m_uiPetQualityBg;

        [Header("鬼宠技能名字")]
        public UILabel petSkillName;
        [Header("活动倒计时")]
        public UILabel activityTime;

        /// <summary>
        /// The offer being shown. OnSelectTab replaces it, EventRefreshBuyState writes server
        /// updates into it, and UpdateLeftTime stops its timer when it is null.
        /// </summary>
        private FashionBuyInfo curData;

        /// <summary>
        /// Holds the single model attached to one of the hook transforms. SetUI and Release unhook
        /// OnModelFinish and destroy it before dropping it, so a new model never leaves the old one
        /// attached.
        /// </summary>
        private CSpriteModel ModelSprite;

        private UiFashionBuyLogic mLogic;

        /// <summary>
        /// Reaches the activity logic through mLogic, so it can only be used after Init has set
        /// mLogic.
        /// </summary>
        private CLogicOperateActivity operateLogic
        {
            get
            {
                return mLogic.MoudlePlay.LogicOperateActivity;
            }
        }

        /// <summary>
        /// Tab panels kept in the same order as fashionBuyList. OnSelectTab and RefreshRedPoint
        /// index both lists with the same i, so their counts must match.
        /// </summary>
        private List<UiFashionBuyTabItemPanel> tabs;

        private List<UiCommonSmallItemPanel> items;

        /// <summary>
        /// Created on the first pet skill click and closed in Release.
        /// </summary>
        private UiPetLeaderSkillDetailsLogic uiPetSkillLogic;

        /// <summary>
        /// The pet built by SetUI from the offer's skillShow. OnModelFinish reads it to add effects
        /// after the pet model has loaded.
        /// </summary>
        CPetModel aPetModel;

        public override void Release()
        {
            // Stops the one-second countdown started by SetUI before the state it reads is
            // cleared.
            CancelInvoke("UpdateLeftTime");

            if (ModelSprite != null)
            {
                ModelSprite.EventOnModelFinish -= OnModelFinish;
                ModelSprite.Destroy();
                ModelSprite = null;
            }
            curData = null;
            // Removes the callback set in ShowFinished, so server pushes after closing no longer
            // reach this window.
            operateLogic.RefreshFashionBuyStateNotify = null;

            ToolsForUI.ClearPanelList(ref items, UiLogic);
            ToolsForUI.ClearPanelList(ref tabs, UiLogic);

            if (uiPetSkillLogic != null)
            {
                uiPetSkillLogic.Close();
                uiPetSkillLogic = null;
            }

            // Pairs with the subscription made in ShowFinished.
            mLogic.MoudlePlay.EventCoinNumChanged -= OnCoinChanged;
            aPetModel = null;
            base.Release();
        }

        public override void Init()
        {
            // The "as" cast leaves mLogic null if UiLogic is not a UiFashionBuyLogic, and every
            // handler here goes through mLogic.
            mLogic = UiLogic as UiFashionBuyLogic;
            base.Init();
        }


        public override void ShowFinished()
        {
            base.ShowFinished();
            // Receives server-pushed buy state changes. EventRefreshBuyState ignores any change
            // whose id is not the id of curData.
            operateLogic.RefreshFashionBuyStateNotify = EventRefreshBuyState;
            ToolsForUI.AddClickEvent(CloseBtn, ClickClose);
            ToolsForUI.AddClickEvent(obj_BuyBtn, ClickBuy);
            ToolsForUI.AddClickEvent(m_ObjItemReceiveBtn, ClickBuy);
            ToolsForUI.AddClickEvent(petSkillIcon, ClickPetSkillIcon);

            // Drops tabs left from an earlier show before the new ones are added.
            ToolsForUI.ClearPanelList(ref tabs, UiLogic);
            mLogic.MoudlePlay.EventCoinNumChanged += OnCoinChanged;

            if (mLogic.FashionBuyData != null)
            {
                // Creates one tab per offer from the prefab. OnCreateTab fills each tab with its
                // offer's id and label.
                ToolsForUI.AddPanelList(ref tabs, UiLogic, mLogic.FashionBuyData.fashionBuyList.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_0YuanPurchaseWindow_New/Toggle_Model.prefab", btnTable.transform, OnCreateTab);

                // Must run after the tabs exist, because RefreshRedPoint indexes tabs by offer
                // position.
                RefreshRedPoint();

                btnTable.Reposition();

                // Requires fashionBuyList to have at least one entry.
                OnSelectTab(mLogic.FashionBuyData.fashionBuyList[0].fashionBuyId);
            }
        }

        private void OnCreateTab(UiFashionBuyTabItemPanel panel, int index)
        {
            panel.SetUpInfo(mLogic.FashionBuyData.fashionBuyList[index].fashionBuyId,
                mLogic.FashionBuyData.fashionBuyList[index].tabTxt, OnSelectTab);

            // Only the first tab starts selected, which matches the offer that ShowFinished
            // selects.
            panel.SetSelectState(index == 0);
        }

        private void OnSelectTab(int id)
        {
            // Reselecting the offer already shown does nothing, so the timer, model and item list
            // are not rebuilt.
            if (curData != null && curData.fashionBuyId == id)
                return;

            // Walks the offers in order and deselects each tab until it reaches the one whose id
            // matches, then selects that tab and stops. If no id matches, every tab is deselected
            // and curData stays as it was.
            for (int i = 0; i < mLogic.FashionBuyData.fashionBuyList.Count; ++i)
            {
                tabs[i].SetSelectState(false);
                if (mLogic.FashionBuyData.fashionBuyList[i].fashionBuyId == id)
                {
                    curData = mLogic.FashionBuyData.fashionBuyList[i];
                    tabs[i].SetSelectState(true);
                    // Stores a per-role viewed flag whose key is the role id, the text fashionbuy
                    // and the offer id. For example, role 1001 and offer 5 give 1001fashionbuy5.
                    // RefreshOneTabRedPoint reads the same key, so viewing an offer clears its
                    // unseen red point.
                    LocalSettingHelper.SetBool(mLogic.MoudlePlay.RoleInfo.RoleId + "fashionbuy" + curData.fashionBuyId, true);
                    RefreshRedPoint();
                    SetUI(curData);
                    break;
                }
            }
        }

        private void ClickClose(GameObject go)
        {
            mLogic.Close();
        }

        /// <summary>
        /// Sets one tab's red point and returns it. State 2 always shows it. State 0 shows it if
        /// this role has never viewed the offer, or if there is no recharge id and jade reaches
        /// costItem.itemNum; a jade count of 300 against a cost of 300 shows it, and 299 does not.
        /// Every other state hides it.
        /// </summary>
        bool RefreshOneTabRedPoint(UiFashionBuyTabItemPanel tab, FashionBuyInfo info, int jade)
        {
            if (info.buyState == 2)
            {
                tab.SetRedPoint(true);
                return true;
            }
            else if (info.buyState == 0)
            {
                if (!LocalSettingHelper.GetBool(mLogic.MoudlePlay.RoleInfo.RoleId + "fashionbuy" + info.fashionBuyId))
                {
                    tab.SetRedPoint(true);
                    return true;
                }

                if (info.rechangeInfo == null || info.rechangeInfo.rechargeId == 0)
                {
                    if (jade >= info.costItem.itemNum)
                    {
                        tab.SetRedPoint(true);
                        return true;
                    }
                }
                tab.SetRedPoint(false);
                return false;
            }
            else
            {
                tab.SetRedPoint(false);
                return false;
            }
        }

        private void RefreshRedPoint()
        {
            // Reads the Jade count once and reuses it for every tab.
            var jadenum = mLogic.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade, true);
            bool RedState = false;
            for (int i = 0; i < mLogic.FashionBuyData.fashionBuyList.Count; ++i)
            {
                // ORs the result of each tab, so the function-level red point is on if any tab has
                // one.
                RedState |= RefreshOneTabRedPoint(tabs[i], mLogic.FashionBuyData.fashionBuyList[i], jadenum);
            }
            mLogic.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.fashionBuyFunction, RedState);
        }


        private void SetUI(FashionBuyInfo _data)
        {
            if (_data != null)
            {
                // Restarts the one-second countdown for the new offer with no delay, so the label
                // updates at once.
                CancelInvoke("UpdateLeftTime");
                InvokeRepeating("UpdateLeftTime", 0, 1f);

                int _nCareer = mLogic.MoudlePlay.RoleInfo.JobID;
                var _sex = mLogic.MoudlePlay.RoleInfo.Sex;

                DownLoadTheTexture(titleTexture, _data.titleUrl);
                DownLoadTheTexture(sloganTexture, _data.messageUrl);

                // displayNameUrl may hold comma-separated URLs. When there is more than one, the
                // role's sex value, cast to int, picks the entry; "a,b" with a sex value of 1
                // picks "b".
                var strs = _data.displayNameUrl.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (strs.Length > 1)
                {
                    DownLoadTheTexture(itemDesTexture, strs[(int)_sex]);
                }
                else
                {
                    DownLoadTheTexture(itemDesTexture, _data.displayNameUrl);
                }

                // A nonzero skillShow is used as a pet id. The pet block then shows the leader
                // skill's icon and name when both table lookups succeed, and takes its quality
                // icon and background from the pet template.
                if (_data.skillShow != 0)
                {
                    ToolsForUI.FastSetActive(petInfoRoot, true);
                    if (AData<PetInfoData>.Dict.ContainsKey(_data.skillShow))
                    {
                        PetLeaderSkillData _leader;
                        AData<PetLeaderSkillData>.Dict.TryGetValue(AData<PetInfoData>.Dict[_data.skillShow].nPetLeaderSkillID, out _leader);
                        if (_leader != null)
                        {
                            SetIcon(petSkillIcon, _leader.nSkillIcon);
                            SetLabelText(petSkillName, _leader.nSkillName);
                        }
                    }
                    aPetModel = new CPetModel(curData.skillShow);

                    SetPetQuality(m_uiPetQualityIcon, (E_Quality)aPetModel.PetTempLate.nPetQuality, E_PetQualityState.QualityIcon);
                    SetPetQuality(m_uiPetQualityBg, (E_Quality)aPetModel.PetTempLate.nPetQuality, E_PetQualityState.Bg);
                }
                else
                {
                    ToolsForUI.FastSetActive(petInfoRoot, false);
                }

                SetLabelText(Label_GS, _data.powerShow.ToString());

                ShowBuyState(_data);


                // Rebuilds the reward items from sellItems. OnCreateItem reads curData, which is
                // the same object as _data here because OnSelectTab sets curData before it calls
                // SetUI.
                ToolsForUI.ClearPanelList(ref items, UiLogic);
                ToolsForUI.AddPanelList(ref items, UiLogic, _data.sellItems.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", itemTaIble.transform, OnCreateItem);

                itemTaIble.Reposition();

                // The optional single item panel shows the cost item, not a reward.
                if (m_uiCommonItemPanel != null)
                {
                    m_uiCommonItemPanel.UiLogic = UiLogic;
                    m_uiCommonItemPanel.SetData(_data.costItem.itemModelId, _data.costItem.itemNum);
                }

                // Removes the previous offer's model before a new one may be loaded.
                if (ModelSprite != null)
                {
                    ModelSprite.EventOnModelFinish -= OnModelFinish;
                    ModelSprite.Destroy();
                    ModelSprite = null;
                }

                int _modelType = 0;
                int _showType = 0;
                // Parses modelIdStr into a resource id plus a show type and a model type, using
                // the format described on GetShowResourceIDByCareerSex.
                int _showResourceID = GetShowResourceIDByCareerSex(_data.modelIdStr, _nCareer, _sex, out _showType, out _modelType);

                // Show type 6 picks a hook by model type (2 Ts_ModelWeapon, 3 Ts_ModelHourse, 4
                // Ts_ModelBackAcc, 7 Ts_ModelPet, 1 Ts_ModelRole), loads the model there, points
                // the spin control at it and hides texture_show. Show type 5 shows a downloaded
                // picture instead. Any other show type loads nothing.
                if (_showType == 6)
                {
                    if (m_uiTouchSpinNew != null)
                    {
                        // Clears any rotation the user applied to the previous model.
                        m_uiTouchSpinNew.ResetQuaternion();
                    }

                    if (_modelType == 2)
                    {
                        if (m_uiTouchSpinNew != null)
                        {
                            m_uiTouchSpinNew.target = Ts_ModelWeapon;
                        }

                        LoadModel(_showResourceID, Ts_ModelWeapon, ref ModelSprite);
                    }
                    else if (_modelType == 3)
                    {
                        if (m_uiTouchSpinNew != null)
                        {
                            m_uiTouchSpinNew.target = Ts_ModelHourse;
                        }

                        LoadModel(_showResourceID, Ts_ModelHourse, ref ModelSprite);
                    }
                    else if (_modelType == 4)
                    {
                        if (m_uiTouchSpinNew != null)
                        {
                            m_uiTouchSpinNew.target = Ts_ModelBackAcc;
                        }

                        LoadModel(_showResourceID, Ts_ModelBackAcc, ref ModelSprite);
                    }
                    else if (_modelType == 7)//守护鬼卫的时候
                    {
                        if (m_uiTouchSpinNew != null)
                        {
                            m_uiTouchSpinNew.target = Ts_ModelPet;
                        }

                        // Only this branch passes isPet, so only the pet model gets effects from
                        // OnModelFinish.
                        LoadModel(_showResourceID, Ts_ModelPet, ref ModelSprite, true);
                    }
                    else if (_modelType == 1)
                    {
                        if (m_uiTouchSpinNew != null)
                        {
                            // Uses the pet hook when no role hook is assigned. The replacement is
                            // written back to Ts_ModelRole, so it stays for later offers.
                            Ts_ModelRole = Ts_ModelRole == null ? Ts_ModelPet : Ts_ModelRole;
                            m_uiTouchSpinNew.target = Ts_ModelRole;
                        }

                        LoadModel(_showResourceID, Ts_ModelRole, ref ModelSprite);
                    }
                    ToolsForUI.FastSetActive(texture_show, false);
                }
                else if (_showType == 5)
                {
                    if (m_uiTouchSpinNew != null)
                    {
                        m_uiTouchSpinNew.target = null;
                    }

                    ToolsForUI.FastSetActive(texture_show, true);
                    // For show type 5 the parsed id itself is turned into the texture address
                    // string.
                    DownLoadTheTexture(texture_show, _showResourceID.ToString());
                }
            }
        }

        private void OnCreateItem(UiCommonSmallItemPanel panel, int index)
        {
            if (curData == null)
                return;

            // index is the position in curData.sellItems, because SetUI created sellItems.Count
            // panels.
            panel.SetData(curData.sellItems[index].itemModelId,
                curData.sellItems[index].itemNum);
        }

        private void LoadModel(int _id, Transform _Hook, ref CSpriteModel _aModel,bool isPet = false)
        {
            // Looks the id up in the SourceData table. If it is found, creates a model from
            // SourcePath, returns it through _aModel and attaches it to the hook. An unknown id
            // only logs an error and leaves _aModel unchanged, which SetUI has already set to
            // null.
            SourceData _data;
            if (AData<SourceData>.Dict.TryGetValue(_id, out _data))
            {
                _aModel = new CSpriteModel();
                if (isPet)
                {
                    _aModel.EventOnModelFinish += OnModelFinish;
                }
                _aModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.JustUseOneTimes;
                _aModel.Create("fashionbuy", _data.SourcePath, true);

                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, _aModel, _Hook);
            }
            else
            {
                BLog.E(this, "KTW:模型id = " + _id + "不存在");
            }
        }
        /// <summary>
        /// 加特效
        /// </summary>
        void OnModelFinish()
        {
            // Waits until the model has a body. The handler then unsubscribes itself, so effects
            // are added once per model.
            if (ModelSprite != null && ModelSprite.HaveBody)
            {
                ModelSprite.EventOnModelFinish -= OnModelFinish;
                PlayEffect(aPetModel);
            }
        }

        public void PlayEffect(CPetModel aPetModel)
        {
            // Adds each non-empty path in arrPetModelHightEffectPath to ModelSprite as an art
            // effect. A null pet, template or array adds nothing.
            if (aPetModel != null && aPetModel.PetTempLate != null)
            {
                var arrStringID = aPetModel.PetTempLate.arrPetModelHightEffectPath;
                if (arrStringID != null)
                {
                    for (int i = 0; i < arrStringID.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(arrStringID[i]))
                        {
                            ModelSprite.AddArtEffect(arrStringID[i]);
                        }
                    }
                }
            }
        }

        private void ShowBuyState(FashionBuyInfo _data)
        {
            // buyState 0 shows the buy root with its price. States 1 and 2 show the receive button
            // with texts. State 3 shows only the done root. For state 1, returnTxt and buttonTxt
            // are format strings that take lastDay as {0}, so "{0} days" with lastDay 4 reads "4
            // days".
            var costData = _data.costItem;
            if (_data.buyState != 0)
            {
                ToolsForUI.FastSetActive(obj_DoneRoot, _data.buyState == 3);
                ToolsForUI.FastSetActive(obj_BuyRoot, false);
                ToolsForUI.FastSetActive(m_ObjItemReceiveBtn, _data.buyState != 3);
                if (_data.buyState == 1)
                {
                    SetLabelText(Label_TakeBack, string.Format(_data.returnTxt, _data.lastDay));
                    SetLabelText(Label_TimeCounting, string.Format(_data.buttonTxt, _data.lastDay));
                }
                else if (_data.buyState == 2)
                {
                    SetLabelText(Label_TakeBack, CTools.GetTextByStrID(90175466));
                    SetLabelText(Label_TimeCounting, CTools.GetTextByStrID(90175466));
                }
                else if(_data.buyState == 3)
                {
                    SetLabelText(Label_TakeBack, CTools.GetTextByStrID(90175467));
                }
            }
            else
            {
                SetLabelText(Label_TakeBack, string.Format(_data.returnTxt, _data.lastDay));
                ToolsForUI.FastSetActive(obj_DoneRoot, false);
                ToolsForUI.FastSetActive(obj_BuyRoot, true);
                ToolsForUI.FastSetActive(m_ObjItemReceiveBtn, false);
                // A nonzero recharge id takes the price from rmb_counts in the pay table and uses
                // a fixed icon. Otherwise the count and icon of the cost item are shown.
                if (_data.rechangeInfo!=null && _data.rechangeInfo.rechargeId!= 0)
                {
                    ThePayData _paydata;
                    if (AData<ThePayData>.Dict.TryGetValue(_data.rechangeInfo.rechargeId, out _paydata))
                    {
                        SetLabelText(Label_BuyCostNum, _paydata.rmb_counts.ToString());
                        SetIcon(Sprite_BuyCostIcon, 91204005);
                    }
                }
                else
                {
                    SetLabelText(Label_BuyCostNum, costData.itemNum.ToString());
                    if (AData<ItemBaseData>.Dict.ContainsKey(costData.itemModelId))
                    {
                        SetIcon(Sprite_BuyCostIcon, AData<ItemBaseData>.Dict[costData.itemModelId].icon);
                    }
                }
            }
        }

        private void EventRefreshBuyState(int leftDay , int id , int state)
        {
            // Applies server pushes only to the offer being shown, updating its day count and
            // state in place before it redraws the buttons and red points.
            if (curData == null || curData.fashionBuyId != id)
                return;
            curData.lastDay = leftDay;
            curData.buyState = state;
            ShowBuyState(curData);
            RefreshRedPoint();
        }

        private void OnCoinChanged(E_CoinType e_CoinType, int old , int now)
        {
            // Only Jade changes matter, because the red points compare against the Jade count.
            if (e_CoinType == E_CoinType.Jade)
                RefreshRedPoint();
        }

        private void ClickBuy(GameObject go)
        {
            // The buy and receive buttons both use this handler. State 0 sends request type 1
            // after the cost check, state 2 sends type 2, and every other state does nothing.
            if (curData == null)
                return;

            if (curData.buyState!= 0 && curData.buyState != 2)
                return;

            var _type = 2;
            if (curData.buyState == 0)
            {
                // Offers with a recharge id skip the local balance check. Otherwise the cost item
                // is read as a currency when CTools maps it to one, and as an inventory count when
                // it does not. A shortfall opens the Jade purchase window and sends no request.
                if (curData.rechangeInfo == null || curData.rechangeInfo.rechargeId == 0)
                {
                    ItemInfo _TempInfo = curData.costItem;
                    int curCharge = 0;
                    var type = CTools.GetCurrencyType(_TempInfo.itemModelId);
                    if (type != E_CoinType.None)
                    {
                        curCharge = mLogic.MoudlePlay.RoleInfo.GetCurrencyNum(type, false);
                    }
                    else
                    {
                        curCharge = mLogic.MoudlePlay.ItemLogic.GetItemCount(_TempInfo.itemModelId);
                    }

                    if (curCharge < _TempInfo.itemNum)
                    {
                        mLogic.MoudlePlay.OpenUiForType(E_UIForType.E_UIForType_BuyJade);
                        return;
                    }
                }
                _type = 1;
            }

            operateLogic.RequestBuyOrGetFashionBuy(curData.fashionBuyId, _type);
        }

        /// <summary>
        /// 鬼宠技能
        /// </summary>
        private void ClickPetSkillIcon(GameObject go)
        {
            if (curData == null)
                return;

            // The skill details logic is reused between clicks, and each click opens it for a new
            // pet built from curData.skillShow.
            if (uiPetSkillLogic == null)
            {
                uiPetSkillLogic = new UiPetLeaderSkillDetailsLogic(mLogic.MoudlePlay);
            }
            uiPetSkillLogic.Open(new CPetModel(curData.skillShow));
        }

        /// <summary>
        /// Ticks every second. It keeps endTime never below zero, then shows endTime minus the
        /// current server time.
        /// </summary>
        void UpdateLeftTime()
        {
            // Stops the repeating call once no offer is shown.
            if (curData == null)
            {
                CancelInvoke("UpdateLeftTime");
                return;
            }
            if (curData.endTime < 0)
            {
                curData.endTime = 0;
            }

            var now = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
            var endTime = CTools.ConvertIntDateTime(curData.endTime);
            // The remaining time is the end time minus the current server time. After the end has
            // passed, the span is negative and its parts are formatted as negative values.
            var time = endTime - now;
            SetLabelText(activityTime, CTools.GetTextByStrID(90098563, GetTime(time)));
        }

        /// <summary>
        /// d天h小时m分
        /// </summary>
        string GetTime(TimeSpan _span)
        {
            // Passes the days, hours and minutes of the span through three text templates. A span
            // of 1 day, 2 hours and 30 minutes passes 1, 2 and 30, and the seconds are dropped.
            StringBuilderEx.Instance.Clean();
            StringBuilderEx.Instance.Append(CTools.GetTextByStrID(90090409, _span.Days));
            StringBuilderEx.Instance.Append(CTools.GetTextByStrID(90090410, _span.Hours));
            StringBuilderEx.Instance.Append(CTools.GetTextByStrID(90090411, _span.Minutes));

            return StringBuilderEx.Instance.Get();
        }

        /// <summary>
        /// 显示的ID
        /// </summary>
        /// <param name="sModel">模型字段格式：类型1：模型类型1：职业/性别1：ID,类型2：模型类型2：职业/性别2：ID；
        /// 类型：6 = 模型 5 = 图片；模型类型：1 = 按性别 2 = 按职业 其他 = 不区分</param>
        int GetShowResourceIDByCareerSex(string sModel, int _career, E_Sex _sex, out int _showType, out int _modeltype)
        {
            
            // A string that parses as a whole integer is returned as the id, with both types left
            // at 0. Otherwise each comma entry is split on colons and tried in order. Model type 1
            // matches when the third field equals the sex value, model type 2 when it equals the
            // career, and any other model type returns the third field at once. For
            // "6:1:0:100,6:1:1:200" with a sex value of 1, the first entry is skipped and 200 is
            // returned with show type 6 and model type 1.
            _modeltype = 0;
            _showType = 0;

            int nId = 0;
            if (!string.IsNullOrEmpty(sModel) && !int.TryParse(sModel, out nId))
            {
                var _varStr = sModel.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < _varStr.Length; i++)
                {
                    var varItemsStr = _varStr[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (varItemsStr.Length >= 3)
                    {
                        if (int.TryParse(varItemsStr[0], out _showType) && int.TryParse(varItemsStr[1], out _modeltype))
                        {
                            switch (_modeltype)
                            {
                                case 1:
                                    int _int = 0;
                                    if (int.TryParse(varItemsStr[2], out _int) && ((int)_sex == _int))
                                    {
                                        // A matching entry without a fourth field logs an error
                                        // and returns 0, since nId is still 0 from the failed
                                        // whole-string parse.
                                        if (varItemsStr.Length > 3)
                                        {
                                            int.TryParse(varItemsStr[3], out nId);
                                        }
                                        else
                                        {
                                            BLog.E(this, "KTW:不符合配置需求");
                                        }

                                        return nId;
                                    }
                                    break;
                                case 2:
                                    int _int2 = 0;
                                    if (int.TryParse(varItemsStr[2], out _int2) && (_career == _int2))
                                    {
                                        if (varItemsStr.Length > 3)
                                        {
                                            int.TryParse(varItemsStr[3], out nId);
                                        }
                                        else
                                        {
                                            BLog.E(this, "KTW:不符合配置需求");
                                        }

                                        return nId;
                                    }
                                    break;
                                default:
                                    int.TryParse(varItemsStr[2], out nId);
                                    return nId;
                            }
                        }
                    }
                    else
                    {
                        // Entries with fewer than three fields are logged and skipped. If no entry
                        // matches, the id is 0 and the out values keep whatever the last parsed
                        // entry set.
                        BLog.E(this, "KTW:不符合配置需求");
                    }
                }
            }

            return nId;
        }
    }
}
