/*
 * Drives a two-panel zero-cost purchase activity window: when the window finishes showing, each
 * entry in the activity's zero-buy data array is bound to one of two serialized panels, which
 * fills in name, combat value, refund amount, buy or bought state, a daily item-claim state and
 * either a 3D model or a downloaded texture. Buy clicks open a confirm box whose callback checks
 * currency before sending the purchase request, and claim clicks send a claim request. Server
 * updates arrive through a delegate on the activity logic that re-renders only the matching panel.
 * A repeating invoke refreshes the activity countdown, and Release undoes the subscription, timer,
 * models and confirm box.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Engine;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Ui
{
    public class UiOperateZeroBuyDesigner : NGUIDesignerBase
    {
        [Header("活动倒计时")]
        public UILabel Label_TimeCounting;

        [SerializeField]
        CUI_ShowInfo LeftUI;//0

        [SerializeField]
        CUI_ShowInfo RightUI;//1

        [SerializeField]
        GameObject CloseBtn;

        /// <summary>
        /// Groups the widgets of one panel; the serialized fields come from the inspector, while
        /// DataId and ModelSprite are runtime state filled by SetUI and cleared by Release.
        /// </summary>
        [Serializable]
        public class CUI_ShowInfo
        {
            [Header("名字")]
            public UILabel Label_Name;

            [Header("返回的货币数量")]
            public UILabel Label_TakeBack;

            [Header("模型挂点-武器")]
            public Transform Ts_ModelWeapon;

            [Header("模型挂点-坐骑")]
            public Transform Ts_ModelHourse;

            [Header("模型挂点-鬼宠")]
            public Transform Ts_ModelPet;

            [Header("模型挂点-背饰")]
            public Transform Ts_ModelBackAcc;

            [Header("图片texture")]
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

            [Header("已购买-购买状态根节点")]
            public GameObject obj_DoneRoot;

            [Header("已购买-可领取倒计时")]
            public UILabel Label_TimeCounting;

            [Header("已购买-货币图标")]
            public UISprite Sprite_DoneCostIcon;

            [Header("旋转控件")]
            public UITouchSpinNew m_uiTouchSpinNew;
 
		    [Header("赠送物品root")]
		    public GameObject Obj_ReceiveItemRoot;

		    [Header("领取的物品")]
		    public UiCommonSmallItemPanel m_uiCommonItemPanel;

		    [Header("物品领取状态")]
		    public UILabel m_uiLabelItemReceiveState;

		    [Header("物品领取按钮")]
		    public GameObject m_ObjItemReceiveBtn;


            /// <summary>
            /// Id of the data entry this panel currently shows; ClickBuy, OnClickReceive and
            /// EventRefreshBuyState find a panel by comparing against it.
            /// </summary>
            [NonSerialized, HideInInspector]
            public int DataId;

            /// <summary>
            /// The 3D model currently attached to one of this panel's hooks, kept so it can be
            /// destroyed before a new one is loaded or when the window is released.
            /// </summary>
            [NonSerialized, HideInInspector]
            public CSpriteModel ModelSprite;
        }

        UiOperateZeroBuyLogic mLogic;

        UiMessageBoxLogic _confirmlogic;

        /// <summary>
        /// Panel per data entry, indexed the same as mZeroBuyInfo.arrData so entry i is rendered
        /// into arrUI[i].
        /// </summary>
        private CUI_ShowInfo[] arrUI;

        /// <summary>
        /// Tear-down runs in reverse of ShowFinished: the notify delegate is cleared first so a
        /// late server update cannot re-render panels whose models are being destroyed.
        /// </summary>
        public override void Release()
        {
            mLogic.LogicOperateActivity.EventRefreshZeroBuyStateNotify = null;
            // Stops the 30-second countdown refresh started in ShowFinished.
            CancelInvoke("SetCountingDownTime");
            if (arrUI != null)
            {
                for (int i = 0; i < arrUI.Length;i++ )
                {
                    if (arrUI[i] == null)
                    {
                        continue;
                    }
                    arrUI[i].DataId = 0;
                    if (arrUI[i].ModelSprite != null)
                    {
                        arrUI[i].ModelSprite.Destroy();
                        arrUI[i].ModelSprite = null;
                    }
                }
            }

            // The confirm box is owned by this window, so it is closed here rather than left open
            // after the window goes away.
            if(_confirmlogic != null)
            {
                _confirmlogic.Close();
                _confirmlogic = null;
            }
            base.Release();
        }

        /// <summary>
        /// mLogic must be set before ShowFinished or any click handler runs, since they all reach
        /// the activity data through it.
        /// </summary>
        public override void Init()
        {
            mLogic = UiLogic as UiOperateZeroBuyLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Subscribes by assignment, replacing any previous handler on the activity logic, so
            // only this window receives zero-buy state updates.
            mLogic.LogicOperateActivity.EventRefreshZeroBuyStateNotify = EventRefreshBuyState;
            ToolsForUI.AddClickEvent(CloseBtn, ClickClose);
            // A zero delay fills the countdown label at once, then every 30 seconds; the text only
            // shows days, hours and minutes, so this rate is enough.
            InvokeRepeating("SetCountingDownTime", 0, 30);
            if (mLogic.LogicOperateActivity.mZeroBuyInfo != null && mLogic.LogicOperateActivity.mZeroBuyInfo.arrData != null)
            {
                arrUI = new CUI_ShowInfo[mLogic.LogicOperateActivity.mZeroBuyInfo.arrData.Length];
                // arrUI is sized from the data but only slots 0 and 1 are filled, so more than two
                // entries leaves null slots that SetUI skips, and fewer than two leaves the
                // unused panel unfilled.
                if (arrUI.Length > 0) arrUI[0] = LeftUI;
                if (arrUI.Length > 1) arrUI[1] = RightUI;
                for (int i = 0; i < mLogic.LogicOperateActivity.mZeroBuyInfo.arrData.Length; i++)
                {
                    SetUI(arrUI[i], mLogic.LogicOperateActivity.mZeroBuyInfo.arrData[i]);
                }
            }
        }

        void ClickClose(GameObject go)
        {
            mLogic.Close();
        }

        /// <summary>
        /// Renders one panel from one data entry; nothing happens if either is null, which is how
        /// the unfilled arrUI slots are skipped. Name and model both depend on the player's job and
        /// sex.
        /// </summary>
        void SetUI(CUI_ShowInfo _UI, CLogicOperateActivity.CZeroBuyData _data)
        {
            if (_UI != null && _data != null)
            {
                int _careerid = mLogic.LogicOperateActivity.moudlePlay.RoleInfo.JobID;
                E_Sex _sex = mLogic.LogicOperateActivity.moudlePlay.RoleInfo.Sex;
                _UI.DataId = _data.nId;
                // Registers the buy click on every call; ClickBuy later tells panels apart by
                // comparing the clicked object with each panel's obj_BuyBtn.
                ToolsForUI.AddClickEvent(_UI.obj_BuyBtn, ClickBuy);
                SetLabelText(_UI.Label_Name, CTools.GetTextByStrID(_data.GetShowNameIDByCareerSex(_careerid,_sex)));
                SetLabelText(_UI.Label_GS,_data.nGSShow.ToString());
                SetLabelText(_UI.Label_TakeBack, CTools.GetTextByStrID(90171445, _data.nBackMoneyNum));
                ShowBuyState(_UI, _data);

                ShowReceiveItemState(_UI, _data);

                //显示物品或模型
                if(_UI.ModelSprite != null)
                {
                    _UI.ModelSprite.Destroy();
                    _UI.ModelSprite = null;
                }
                int showtype = 0;
                int albumtype = 0;
                // Returns the resource id and fills albumtype and showtype through the refs; these
                // two numbers choose below between a model on a hook and a texture.
                int showresourceid = _data.GetShowResourceIDByCareerSex(_careerid,_sex,ref albumtype, ref showtype);
                // For albumtype 6 a model goes on the hook matching showtype (2 weapon, 3 mount, 4
                // back piece) and the spin control is pointed at that hook; any other showtype
                // loads nothing but still hides the texture.
                if (albumtype == 6)
                {
                    if (_UI.m_uiTouchSpinNew != null)
                    {
                        // Resets the spin rotation so a new model does not start at the angle the
                        // player left the old one.
                        _UI.m_uiTouchSpinNew.ResetQuaternion();
                    }
                    if (showtype == 2)
                    {
                        //武器
                        if (_UI.m_uiTouchSpinNew != null)
                        {
                            _UI.m_uiTouchSpinNew.target = _UI.Ts_ModelWeapon;
                        }
                        LoadModel(showresourceid, _UI.Ts_ModelWeapon, ref _UI.ModelSprite);
                    }
                    else if (showtype == 3)
                    {
                        //坐骑
                        if (_UI.m_uiTouchSpinNew != null)
                        {
                            _UI.m_uiTouchSpinNew.target = _UI.Ts_ModelHourse;
                        }
                        LoadModel(showresourceid, _UI.Ts_ModelHourse, ref _UI.ModelSprite);
                    }
                    else if (showtype == 4)
                    {
                        //背饰
                        if (_UI.m_uiTouchSpinNew != null)
                        {
                            _UI.m_uiTouchSpinNew.target = _UI.Ts_ModelBackAcc;
                        }
                        LoadModel(showresourceid, _UI.Ts_ModelBackAcc, ref _UI.ModelSprite);
                    }
                    ToolsForUI.FastSetActive(_UI.texture_show, false);
                }
                else if (albumtype == 5)
                {
                    if (_UI.m_uiTouchSpinNew != null)
                    {
                        _UI.m_uiTouchSpinNew.target = null;
                    }
                    ToolsForUI.FastSetActive(_UI.texture_show, true);
                    DownLoadTheTexture(_UI.texture_show, showresourceid.ToString(),false);
                }
            }
        }

        /// <summary>
        /// Builds a model only when the id exists in SourceData; otherwise it logs and leaves
        /// _aModel untouched, which after SetUI's cleanup means null.
        /// </summary>
        void LoadModel(int _id,Transform _Hook, ref CSpriteModel _aModel)
        {
            SourceData _source;
            if (AData<SourceData>.Dict.TryGetValue(_id, out _source))
            {
                _aModel = new CSpriteModel(null);
                // NotRetain is passed so the model's resources are not kept once the model is
                // destroyed in SetUI or Release.
                _aModel.ResourcePersistType = RENLABEX.Engine.ResourceManager.E_ResourcePersistType.NotRetain;
                _aModel.Create("zerobuy", _source.SourcePath, true);
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic,_aModel, _Hook, true);
            }
            else
            {
                BLog.E(this, "KTP:模型id = "+_id + "不存在");
            }
        }

        //刷新购买按钮上的文本或已购买主题的文本
        void ShowBuyState(CUI_ShowInfo _UI, CLogicOperateActivity.CZeroBuyData _data)
        {
            KeyValuePair<int, int> _price = _data.GetShowPrice();
            if (_data.IsHaveBought)
            {
                ToolsForUI.FastSetActive(_UI.obj_DoneRoot, true);
                ToolsForUI.FastSetActive(_UI.obj_BuyRoot, false);
                // The bought state shows days left until the refund can be taken, along with the
                // refund amount, instead of the price.
                SetLabelText(_UI.Label_TimeCounting, CTools.GetTextByStrID(90171450, _data.LeftDayToGet, _data.nBackMoneyNum));
                // The icon is set only if the price item exists; otherwise the sprite keeps
                // whatever it showed before.
                if (AData<ItemBaseData>.Dict.ContainsKey(_price.Key))
                {
                    SetIcon(_UI.Sprite_DoneCostIcon,
                        AData<ItemBaseData>.Dict[_price.Key].icon);
                }
            }
            else
            {
                ToolsForUI.FastSetActive(_UI.obj_DoneRoot, false);
                ToolsForUI.FastSetActive(_UI.obj_BuyRoot, true);
                SetLabelText(_UI.Label_BuyCostNum, _price.Value.ToString());
                if (AData<ItemBaseData>.Dict.ContainsKey(_price.Key))
                {
                    SetIcon(_UI.Sprite_BuyCostIcon,
                        AData<ItemBaseData>.Dict[_price.Key].icon);
                }
            }
            
        }

		/// <summary>
		/// Sets the claim label and enables the claim button's collider only when a claim is
		/// possible, then shows the gift item if there is one.
		/// </summary>
		void ShowReceiveItemState(CUI_ShowInfo _UI, CLogicOperateActivity.CZeroBuyData _data)
		{
			if (_UI == null)
			{
				return;
			}

			ToolsForUI.AddClickEvent(_UI.m_ObjItemReceiveBtn, OnClickReceive);

			// _canGet starts false and is set only inside the label branch, so a panel with no
			// claim label always gets a disabled claim button.
			bool _canGet = false;
			if (_UI.m_uiLabelItemReceiveState != null)
			{
				if (_data.IsHaveBought)
				{
					if (_data.ltReceiveList != null)
					{
						// Claimed days are stored as server-open day numbers, so the current day
						// being in the list means today's claim is done.
						if (_data.ltReceiveList.Contains(_data.nOpenServerDay))
						{
							_UI.m_uiLabelItemReceiveState.text = CTools.GetTextByStrID(90172811);
						}
						else
						{
							_canGet = true;
							// Example: nOpenServerDay 5 and claimed days {1, 2} gives 5 - 2 = 3
							// unclaimed days, shown with text 90172812; a result of 1 or less uses
							// the text without a count.
							int _leftDay = _data.nOpenServerDay - _data.ltReceiveList.Count;
							if (_leftDay > 1)
							{
								_UI.m_uiLabelItemReceiveState.text = CTools.GetTextByStrID(90172812, _leftDay);
							}
							else
							{
								_UI.m_uiLabelItemReceiveState.text = CTools.GetTextByStrID(90172813);
							}
						}
					}
					else
					{
						// With no claim list yet, every open day counts as unclaimed, so the day
						// number itself is the count.
						_canGet = true;
						if (_data.nOpenServerDay > 1)
						{
							_UI.m_uiLabelItemReceiveState.text = CTools.GetTextByStrID(90172812, _data.nOpenServerDay);
						}
						else
						{
							_UI.m_uiLabelItemReceiveState.text = CTools.GetTextByStrID(90172813);
						}
					}
				}
				else
				{
					_UI.m_uiLabelItemReceiveState.text = CTools.GetTextByStrID(90172815);
				}
			}

			if (_UI.m_ObjItemReceiveBtn != null)
			{
				// Disabling the collider, rather than hiding the button, keeps it visible but
				// stops clicks from reaching OnClickReceive.
				BoxCollider box = _UI.m_ObjItemReceiveBtn.GetComponent<BoxCollider>();
				if (box != null)
				{
					box.enabled = _canGet;
				}
			}

			// The gift root is hidden when there is no ShowIteminfo; when the item id is missing
			// from ItemBaseData, the root is still shown but its item panel is not filled.
			if (_data.ShowIteminfo != null)
			{
				CTools.SetActive(_UI.Obj_ReceiveItemRoot, true);
				ItemBaseData itembase;
				if ((_UI.m_uiCommonItemPanel != null) && AData<ItemBaseData>.Dict.TryGetValue(_data.ShowIteminfo.nID, out itembase))
				{
					_UI.m_uiCommonItemPanel.UiLogic = UiLogic;
					_UI.m_uiCommonItemPanel.Init();
					_UI.m_uiCommonItemPanel.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic);
					_UI.m_uiCommonItemPanel.SetItemData(itembase, _data.ShowIteminfo.nValue);
				}
			}
			else
			{
				CTools.SetActive(_UI.Obj_ReceiveItemRoot, false);
			}
		}

		/// <summary>
		/// Finds the panel whose claim button was clicked and requests the claim for that panel's
		/// data id; the first match wins.
		/// </summary>
		void OnClickReceive(GameObject go)
		{
			for (int i = 0; i < arrUI.Length; i++)
			{
				if (arrUI[i].m_ObjItemReceiveBtn == go)
				{
					mLogic.LogicOperateActivity.RequestGetMaterialReturned(arrUI[i].DataId);
					break;
				}
			}
		}

        /// <summary>
        /// Called through EventRefreshZeroBuyStateNotify after a buy or claim; it updates only the
        /// first panel with the same id and leaves name, model and texture as they are.
        /// </summary>
        void EventRefreshBuyState(CLogicOperateActivity.CZeroBuyData _data)
        {
            if (arrUI != null && _data != null)
            {
                for (int i = 0; i < arrUI.Length;i++ )
                {
                    if (arrUI[i] != null && arrUI[i].DataId == _data.nId)
                    {
                        ShowBuyState(arrUI[i],_data);
						ShowReceiveItemState(arrUI[i],_data);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the clicked buy button back to its panel's data id and opens the confirm box for
        /// it.
        /// </summary>
        void ClickBuy(GameObject go)
        {
            for (int i = 0; i < arrUI.Length; i++)
            {
                if (arrUI[i].obj_BuyBtn == go)
                {
                    OpenConfirmWindow(arrUI[i].DataId);
                    break;
                }
            }
        }

        /// <summary>
        /// Looks the entry up again by id in the live data array, so the price and name shown
        /// reflect the data at click time, not when the panel was drawn.
        /// </summary>
        void OpenConfirmWindow(int _dataid)
        {
            if (mLogic.LogicOperateActivity.mZeroBuyInfo != null && mLogic.LogicOperateActivity.mZeroBuyInfo.arrData != null)
            {
                for (int i = 0; i < mLogic.LogicOperateActivity.mZeroBuyInfo.arrData.Length; i++)
                {
                    if (mLogic.LogicOperateActivity.mZeroBuyInfo.arrData[i].nId == _dataid)
                    {
                        CLogicOperateActivity.CZeroBuyData _data = mLogic.LogicOperateActivity.mZeroBuyInfo.arrData[i];
                        // One box is reused: an open box is closed before it is shown again, so
                        // two confirm prompts never stack.
                        if (_confirmlogic != null)
                        {
                            _confirmlogic.Close();
                        }
                        else
                        {
                            _confirmlogic = new UiMessageBoxLogic();
                        }
                        KeyValuePair<int, int> _price = _data.GetShowPrice();
                        int careerid = mLogic.LogicOperateActivity.moudlePlay.RoleInfo.JobID;
                        E_Sex _sex = mLogic.LogicOperateActivity.moudlePlay.RoleInfo.Sex;
                        int _nameid = _data.GetShowNameIDByCareerSex(careerid,_sex);
                        // The currency check runs when the player confirms, not when the box
                        // opens, so a balance change in between is taken into account.
                        UiMessageBoxLogic.DelegateBtnCallBack _cb =
                            delegate
                            {
                                int _currency = mLogic.LogicOperateActivity.moudlePlay.RoleInfo.GetCurrencyNum(CTools.GetCurrencyType(_price.Key));
                                // Example: price value 100 with 80 held opens the UIRightup window
                                // and sends no request; with 100 or more the purchase request is
                                // sent.
                                if (_currency < _price.Value)
                                {
                                    mLogic.LogicOperateActivity.moudlePlay.OpenUiForType(E_UIForType.UIRightup, 0, 0,string.Empty);//余额不足弹出余额不足的提示框
                                    return;
                                }
                                mLogic.LogicOperateActivity.RequestBuyZeroItem(_dataid);
                            };
                        // The box opens only when the name text exists; otherwise the click just
                        // logs an error and no prompt appears.
                        if (AData<TxtData>.Dict.ContainsKey(_nameid))
                        {
                            _confirmlogic.OpenAskBox(CTools.GetTextByStrID(90171444, _price.Value, AData<TxtData>.Dict[_nameid].Txt, _data.nBackMoneyNum), _cb);
                        }
                        else
                        {
                            BLog.E(this, "KTP:名字id"+_nameid + "不存在");
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The end time is now plus the remaining milliseconds, so the span shown is LeftMSTime
        /// itself; it moves only when LeftMSTime is updated.
        /// </summary>
        private void SetCountingDownTime()
        {
            if (mLogic.LogicOperateActivity.mZeroBuyInfo != null)
            {
                DateTime _curDateTime = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
                DateTime _endDateTime = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS +
                    mLogic.LogicOperateActivity.mZeroBuyInfo.LeftMSTime);
                SetLabelText(Label_TimeCounting, CTools.GetTextByStrID(90098563, GetTime(_endDateTime - _curDateTime)));
            }
        }

        /// <summary>
        /// Builds days, hours and minutes into the shared StringBuilderEx; seconds are dropped.
        /// Example: 90,000,000 ms is 25 hours, giving Days 1, Hours 1, Minutes 0.
        /// </summary>
        private string GetTime(TimeSpan _span)
        {
            // The builder is a shared instance, so it is cleaned first to drop text left by any
            // earlier user.
            StringBuilderEx.Instance.Clean();
            StringBuilderEx.Instance.Append(CTools.GetTextByStrID(90090409, _span.Days));
            StringBuilderEx.Instance.Append(CTools.GetTextByStrID(90090410, _span.Hours));
            StringBuilderEx.Instance.Append(CTools.GetTextByStrID(90090411, _span.Minutes));
            return StringBuilderEx.Instance.Get();
        }
    }
}
