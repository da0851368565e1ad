/*
 * Drives the daily-purchase welfare board. It reads the shared daily-buy state through the welfare
 * logic, toggles the one-key bundle widgets and the free daily reward backgrounds, and fills each
 * gift slot with its text, VIP requirement, remaining count and reward icons. Init subscribes
 * RefreshState to the welfare logic's daily-buy refresh event and Release removes it, so the two
 * calls must be paired. Buy clicks start a diamond payment and claim clicks send a take-recharge
 * message to the server. Later refresh events go to RefreshState, which only re-toggles widgets
 * and does not rebuild icons.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using LiteNet;
using message;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiDailyBuyPanel : UiWelfareBoardBase
    {
        /// <summary>
        /// Inspector-wired widgets for one gift slot. nDailyId and nVipLimit are hidden because
        /// SetUIInfo fills them at runtime from the matching state entry. The click handlers find a
        /// slot by comparing the clicked object with its BuyBtn or GetRewardBtn.
        /// </summary>
        [Serializable]
        private class CUIDailyBuyInfo
        {
            [HideInInspector]
            public int nDailyId;
            [HideInInspector]
            public int nVipLimit;
            [Header("物品")]
            public UITable itemtable;
            [Header("描述")]
            public UILabel TipLabel;
            [Header("购买")]
            public GameObject BuyBtn;
            [Header("领取")]
            public GameObject GetRewardBtn;
            [Header("已领取")]
            public GameObject HaveGot;
            [Header("VIP购买文字")]
            public UILabel VIPText;
            [Header("今日可购买次数")]
            public UILabel LabCanBuyCount;
        }

        [Tooltip("神盘按键")]
        [SerializeField]
        public GameObject PropWheelBtn;
        [Tooltip("每日领取按钮")]
        [SerializeField]
        private GameObject obj_GetBtn;
        [Tooltip("每日未领取背景")]
        [SerializeField]
        private GameObject obj_Not;
        [Tooltip("每日已领取背景")]
        [SerializeField]
        private GameObject obj_Done;
        [Tooltip("每日礼包显示文字广告")]
        [SerializeField]
        private UITexture Tex_Show;
        [Tooltip("一键购买")]
        [SerializeField]
        public GameObject GetAllRewardBtn;
        [Tooltip("已经购买")]
        [SerializeField]
        public GameObject HaveGotAll;
        [Tooltip("条件不足")]
        [SerializeField]
        public GameObject CanNotBuyAll;
        /// <summary>
        /// SetDailyBuyUIInfo pairs slots with mDailyBuy.lt_state by index, so slot i shows state
        /// entry i.
        /// </summary>
        [Header("按顺序136礼包UI")]
        [SerializeField]
        private CUIDailyBuyInfo[] UIInfo;

        private UiWelfareLogic mlogic;
        /// <summary>
        /// Holds the icon panels SetItemUI creates for all slots. They are released and removed
        /// before every rebuild and on Release, so a repeated Refresh does not stack duplicate
        /// icons in the tables.
        /// </summary>
        private List<UiCommonSmallItemPanel> lt_items = new List<UiCommonSmallItemPanel>();

        /// <summary>
        /// Reads the shared welfare state on every access instead of caching it, so it always
        /// reflects the latest data. mlogic must already be set by Init.
        /// </summary>
        private CDailyBuyInfo mDailyBuy
        {
            get { return mlogic.MoudlePlay.LogicWelfare.WelfareState.mDailyBuy; }
        }

        /// <summary>
        /// Frees the icon panels first, then detaches RefreshState so the welfare logic stops
        /// calling into this board.
        /// </summary>
        public override void Release()
        {
            for (int i = 0; i < lt_items.Count; i++)
            {
                lt_items[i].Release();
                mlogic.RemovePanel(lt_items[i].gameObject);
            }
            lt_items.Clear();
            mlogic.MoudlePlay.LogicWelfare.OnRefreshDailyBuy -= RefreshState;
            base.Release();
        }

        public override void Init(UiWelfareLogic iLogic, E_WelfareEnmu type)
        {
            base.Init(iLogic, type);
            mlogic = iLogic;
            // Each Init adds one subscription, and Release removes one.
            mlogic.MoudlePlay.LogicWelfare.OnRefreshDailyBuy += RefreshState;
            // Assigning onClick replaces any handler set earlier on this button.
            UIEventListener.Get(obj_GetBtn).onClick = ClickGetDayAward;

            if (Tex_Show != null)
            {
                DownLoadTheTexture(Tex_Show, mDailyBuy.str_Show_Url);
            }

            ToolsForUI.AddClickEvent(GetAllRewardBtn, ClickDayOneKeyAward);

            // These are the same three steps as Refresh: bundle state, free daily reward state,
            // then the per-slot rebuild.
            ChangeAll();
            ChangeDayItem();
            SetDailyBuyUIInfo();
            // The prop wheel shortcut is shown only when prop wheel info exists.
            CTools.SetActive(PropWheelBtn, mlogic.MoudlePlay.LogicOperateExtend.PropWheelInfo != null);
            ToolsForUI.AddClickEvent(PropWheelBtn, OnClickPropWheel);
        }

        /// <summary>
        /// Exactly one bundle widget is active for canBuy, Bought or CantBuy, and any other state
        /// hides all three. Nothing changes while mDailyBuy is null.
        /// </summary>
        private void ChangeAll()
        {
            if (mDailyBuy != null)
            {
                CDailyBuyInfo.E_DailyAllBuyState type = mDailyBuy.GetAllBuyState();
                CTools.SetActive(GetAllRewardBtn, type == CDailyBuyInfo.E_DailyAllBuyState.canBuy);
                CTools.SetActive(HaveGotAll, type == CDailyBuyInfo.E_DailyAllBuyState.Bought);
                CTools.SetActive(CanNotBuyAll, type == CDailyBuyInfo.E_DailyAllBuyState.CantBuy);
            }
        }

        private void ChangeDayItem()
        {
            if (mDailyBuy != null)
            {
                // bDayRewardState true shows the unclaimed background and false shows the claimed
                // one, so the two are always opposite.
                CTools.SetActive(obj_Not, mDailyBuy.bDayRewardState);
                CTools.SetActive(obj_Done, !mDailyBuy.bDayRewardState);
            }
        }

        /// <summary>
        /// Rebuilds every slot. Old icons must be released first because SetItemsInfo appends to
        /// each table. With three state entries, slots 0 to 2 are filled, and any slot beyond the
        /// state count keeps its previous content.
        /// </summary>
        private void SetDailyBuyUIInfo()
        {
            if (UIInfo != null)
            {
                for (int i = 0; i < lt_items.Count; i++)
                {
                    lt_items[i].Release();
                    mlogic.RemovePanel(lt_items[i].gameObject);
                }
                lt_items.Clear();
                for (int i = 0; i < mDailyBuy.lt_state.Count; i++)
                {
                    CSingleDailyInfo info = mDailyBuy.lt_state[i];
                    SetUIInfo(UIInfo[i], info);
                }
            }
        }

        /// <summary>
        /// Copies the id and VIP requirement into the slot before anything else, because RefreshBtn
        /// looks the slot up by nDailyId and compares against nVipLimit.
        /// </summary>
        private void SetUIInfo(CUIDailyBuyInfo _ui, CSingleDailyInfo _info)
        {
            if (_ui == null || _info == null)
                return;
            _ui.nDailyId = _info.nId;
            if (_ui.TipLabel != null)
            {
                // Only these three gift ids have a description text id. Any other id leaves textID
                // at 0, which is passed on as is.
                int textID = 0;
                switch (_info.nId)
                {
                    case 96000220:
                        textID = 90098466;
                        break;
                    case 96000221:
                        textID = 90098467;
                        break;
                    case 96000222:
                        textID = 90098468;
                        break;
                }
                _ui.TipLabel.text = CTools.GetTextByStrID(textID);
            }
            // Every slot shares these two handlers, which work out the slot from the clicked
            // GameObject.
            UIEventListener.Get(_ui.BuyBtn).onClick = ClickBuy;
            UIEventListener.Get(_ui.GetRewardBtn).onClick = ClickGetReward;
            _ui.nVipLimit = _info.nVipLevel;
            if (_ui.VIPText != null)
            {
                _ui.VIPText.text = CTools.GetTextByStrID(90098469, _info.nVipLevel);
            }
            if (_ui.LabCanBuyCount != null)
            {
                _ui.LabCanBuyCount.text = CTools.GetTextByStrID(90200771, _info.CurCount);
            }
            RefreshBtn(_ui);
            SetItemsInfo(_ui.itemtable, _info.lt_reward);
        }

        /// <summary>
        /// Adds one icon per reward entry in list order, then repositions the table so the new
        /// icons are laid out. An empty list only triggers the reposition, and a null table adds
        /// nothing.
        /// </summary>
        private void SetItemsInfo(UITable _table, List<IdAndIntValue> _list)
        {
            if (_table != null)
            {
                for (int i = 0; i < _list.Count; i++)
                {
                    SetItemUI(_table, _list[i].nID, _list[i].nValue);
                }
                _table.Reposition();
            }
        }

        /// <summary>
        /// Instantiates a small item prefab under the table and resets its local transform so the
        /// table controls placement. The panel is tracked in lt_items even when the item id is not
        /// in the item table, so it is still cleaned up later; in that case it simply gets no data.
        /// </summary>
        private void SetItemUI(UITable _table, int _itemid, int _num)
        {
            GameObject obj = mlogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", _table.transform);
            if (obj != null)
            {
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                UiCommonSmallItemPanel item = obj.GetComponent<UiCommonSmallItemPanel>();
                if (item != null)
                {
                    lt_items.Add(item);
                    ItemBaseData data;
                    if (AData<ItemBaseData>.Dict.TryGetValue(_itemid, out data))
                    {
                        item.SetData(data, _num);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the state by id rather than index, so it also works from RefreshState, where only
        /// ids are known. At or above the VIP requirement, nState picks the widget: 0 shows buy, 1
        /// shows claim, 2 shows claimed, and any other value hides all three. Below the
        /// requirement, for example player VIP 3 against requirement 5, only the VIP text shows.
        /// The remaining-count label updates in both cases.
        /// </summary>
        private void RefreshBtn(CUIDailyBuyInfo _ui)
        {
            if (_ui != null)
            {
                int playerv = mlogic.MoudlePlay.RoleInfo.VipLevel;
                CSingleDailyInfo info = mDailyBuy.lt_state.Find(p => p.nId == _ui.nDailyId);
                if (info != null)
                {
                    if (playerv >= _ui.nVipLimit)
                    {
                        if (_ui.VIPText != null)
                        {
                            CTools.SetActive(_ui.VIPText.gameObject, false);
                        }
                        CTools.SetActive(_ui.BuyBtn, info.nState == 0);
                        CTools.SetActive(_ui.GetRewardBtn, info.nState == 1);
                        CTools.SetActive(_ui.HaveGot, info.nState == 2);
                    }
                    else
                    {
                        if (_ui.VIPText != null)
                        {
                            CTools.SetActive(_ui.VIPText.gameObject, true);
                        }
                        CTools.SetActive(_ui.BuyBtn, false);
                        CTools.SetActive(_ui.GetRewardBtn, false);
                        CTools.SetActive(_ui.HaveGot, false);
                    }
                    if (_ui.LabCanBuyCount != null)
                    {
                        _ui.LabCanBuyCount.text = CTools.GetTextByStrID(90200771, info.CurCount);
                    }
                }
            }
        }

        /// <summary>
        /// Full redraw that also rebuilds all item icons.
        /// </summary>
        public override void Refresh()
        {
            ChangeAll();
            ChangeDayItem();
            SetDailyBuyUIInfo();
        }

        /// <summary>
        /// An id of -1 refreshes every slot's buttons, and 0 refreshes only the free daily reward
        /// backgrounds. Any other id refreshes the slot whose nDailyId matches; if no slot matches,
        /// only the bundle widgets change. The bundle widgets are re-evaluated after every event.
        /// </summary>
        private void RefreshState(int _id)
        {
            if (_id == -1)
            {
                if (UIInfo != null)
                {
                    for (int i = 0; i < UIInfo.Length; i++)
                    {
                        RefreshBtn(UIInfo[i]);
                    }
                }
            }
            else if (_id == 0)//每日礼包
            {
                ChangeDayItem();
            }
            else
            {
                if (UIInfo != null)
                {
                    for (int i = 0; i < UIInfo.Length; i++)
                    {
                        if (UIInfo[i].nDailyId == _id)
                        {
                            RefreshBtn(UIInfo[i]);
                            break;
                        }
                    }
                }
            }
            ChangeAll();
        }

        /// <summary>
        /// Shows a notice and stops while on the battle server. Otherwise it pays in diamonds for
        /// the fixed bundle id, passing 1 as the last argument, while per-slot purchases pass 0.
        /// </summary>
        private void ClickDayOneKeyAward(GameObject go)
        {
            if (m_iLogic.MoudlePlay.bInBattleServer)
            {
                m_iLogic.MoudlePlay.ShowNotice(90098954);
                return;
            }
            if (UIInfo == null)
                return;
            m_iLogic.MoudlePlay.ChargePay(96000204, 0, E_RechargeType.Diamond, 1);
        }

        private void ClickGetDayAward(GameObject go)
        {
            // Type 1 with no id requests the free daily reward, while per-slot claims use type 2
            // with the slot id.
            CTakeEveryDayRechargeMsg1265 msg = new CTakeEveryDayRechargeMsg1265();
            msg.type = 1;
            ATPackage.Instance.SendToServer(msg, m_iLogic.MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Pays for the slot whose BuyBtn was clicked. A click on an object that belongs to no slot
        /// does nothing.
        /// </summary>
        private void ClickBuy(GameObject go)
        {
            if (m_iLogic.MoudlePlay.bInBattleServer)
            {
                m_iLogic.MoudlePlay.ShowNotice(90098954);
                return;
            }
            if (UIInfo == null)
                return;
            for (int i = 0; i < UIInfo.Length; i++)
            {
                CUIDailyBuyInfo _ui = UIInfo[i];
                if (_ui == null)
                    continue;
                if (_ui.BuyBtn == go)
                {
                    m_iLogic.MoudlePlay.ChargePay(_ui.nDailyId, 0, E_RechargeType.Diamond, 0);
                    break;
                }
            }
        }

        /// <summary>
        /// Uses the same slot lookup as ClickBuy but sends a claim message. Unlike buying, it is
        /// not blocked on the battle server.
        /// </summary>
        private void ClickGetReward(GameObject go)
        {
            if (UIInfo == null)
                return;
            for (int i = 0; i < UIInfo.Length; i++)
            {
                CUIDailyBuyInfo _ui = UIInfo[i];
                if (_ui == null)
                    continue;
                if (_ui.GetRewardBtn == go)
                {
                    CTakeEveryDayRechargeMsg1265 msg = new CTakeEveryDayRechargeMsg1265();
                    msg.id = _ui.nDailyId;
                    msg.type = 2;
                    ATPackage.Instance.SendToServer(msg, m_iLogic.MoudlePlay.Master.NetGame, null);
                    break;
                }
            }
        }

        /// <summary>
        /// Opens the prop wheel window, and is skipped when Init has not set mlogic.
        /// </summary>
        private void OnClickPropWheel(GameObject go)
        {
            if (mlogic != null)
            {
                mlogic.MoudlePlay.OpenUiForType(E_UIForType.UI_PropWheel);
            }
        }

    }
}
