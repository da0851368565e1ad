/*
 * Drives the lucky-cat wheel panel. ShowFinished binds the buttons and the logic callbacks, then
 * fills the wheel slots, costs, remaining tries, jade balance and draw records from the shared
 * LuckCatData, and starts a once-per-second countdown. A click on the draw button asks the logic
 * for a draw. The result callback OnRefreshResult sets a target angle, and Update spins the
 * pointer toward it for two seconds; OnRotateFinished then shows a notice and the reward effects.
 * The balance and record list refresh through a delayed call timed to the spin's end, and Release
 * undoes every binding and resets the spin state so the panel can be shown again.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiLuckCatDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Widgets for one wheel slot; slot i of awards is filled from indexInfo[i] in SetAward.
        /// </summary>
        [System.Serializable]
        struct AwardUI
        {
            [Header("倍数文字")]
            public UILabel multiple;

            [Header("图标")]
            public RenlabexUISprite icon;

            [Header("大奖标志")]
            public RenlabexUISprite specailMark;
        }

        /// <summary>
        /// The clockwise order matters because the spin turns the pointer by percentDegree per
        /// index in the negative z direction, so slot index n must sit n steps clockwise from the
        /// zero rotation.
        /// </summary>
        [SerializeField, Header("转盘奖励按顺时针顺序")]
        private AwardUI[] awards = null;

        [SerializeField, Header("旋转指针")]
        private GameObject rotateObj = null;

        [SerializeField, Header("关闭按钮")]
        private GameObject closeBtn = null;

        [SerializeField, Header("tip根节点")] 
        private UILabel tipRoot = null;

        [SerializeField, Header("tip")] 
        private UILabel tip = null;

        [SerializeField, Header("活动时间-天")]
        private UILabel dayTime = null;

        [SerializeField, Header("活动时间-时分秒")]
        private UILabel hourTime = null;

        [SerializeField, Header("需求物品1节点")] 
        private GameObject costRoot1 = null;

        [SerializeField, Header("需求物品icon")]
        private UiCommonSmallItemPanel cost1 = null;

        [SerializeField, Header("需求物品数量")]
        private UILabel costNum1 = null;

        [SerializeField, Header("需求物品2节点")] 
        private GameObject costRoot2 = null;

        [SerializeField, Header("需求物品icon")]
        private UiCommonSmallItemPanel cost2 = null;

        [SerializeField, Header("需求物品数量")]
        private UILabel costNum2 = null;

        [SerializeField, Header("剩余次数")]
        private UILabel leftTimes = null;

        [SerializeField, Header("记录table")]
        private UITable recordTable = null;

        [SerializeField, Header("记录滚动条")]
        private UIScrollView recordScrollView = null;

        [SerializeField, Header("招财按钮")]
        private GameObject LuckClickBtn = null;

        [SerializeField, Header("领奖跳转按钮")]
        private GameObject jumpClickBtn = null;

        [SerializeField, Header("当前拥有的钻石数量")]
        private UILabel haveJadeNum = null;

        [SerializeField, Header("获取加号")]
        private GameObject plusBtn = null;

        [SerializeField, Header("转盘特效")]
        private UiEffectLoadPanel rotateEffect = null;

        [SerializeField, Header("大奖展示特效")]
        private UiEffectLoadPanel bigEffect = null;

        [SerializeField, Header("普通奖展示特效")]
        private UiEffectLoadPanel normalEffect = null;

        [SerializeField, Header("爆炸特效")]
        private UiEffectLoadPanel boomEffect = null;

        [SerializeField, Header("旋转音效")]
        private GameObject rotateSound = null;

        private UiLuckCatLogic mLogic = null;
        private float targetAngle = 0f;      // 目标角度
        private float startAngle = 0f;       // 开始角度
        private float deltaTime = 0f;        //已旋转时间
        private const float rotateTime = 2f; // 转动时间2s

        /// <summary>
        /// True from the moment a draw result arrives until OnRotateFinished. While it is set, new
        /// draw clicks and coin-change refreshes are ignored, and Update animates the pointer.
        /// </summary>
        private bool isShowRotate = false;

        /// <summary>
        /// Degrees per wheel slot. The target angle is index times this value, and the tick sound
        /// restarts every quarter of it (11.25 degrees).
        /// </summary>
        private float percentDegree = 45f;

        /// <summary>
        /// Slot index of the current draw result, or -1 when there is none; ShowBoomEffect reads it
        /// to choose between the big and normal effect.
        /// </summary>
        int getIndex = -1;

        /// <summary>
        /// Label colour captured in ShowFinished before SetCost can turn a cost red; SetCost and
        /// Release use it to restore the cost labels.
        /// </summary>
        private Color costColor = Color.white;

        /// <summary>
        /// Amount won by the pending draw, held until OnRotateFinished puts it in the notice.
        /// </summary>
        int getItemNum = 0;

        private const int BGMId = 91901647;

        private List<UiLuckCatRecordItem> ltRecord = null;
        /// <summary>
        /// Null until ShowFinished has cast UiLogic into mLogic; otherwise it reads the live data
        /// object from the logic module, so each access sees the latest server data.
        /// </summary>
        message.SResponsePlutusCatMsg2432 luckData
        {
            get
            {
                if (mLogic == null)
                {
                    return null;
                }

                return mLogic.m_iMoudlePlay.LogicLuckCat.LuckCatData;
            }
        }

        /// <summary>
        /// Mirrors ShowFinished: it resets every spin field, unbinds the buttons and logic events,
        /// cancels both scheduled invokes and hides all effects, so a half-finished spin cannot
        /// resume or fire DelayShow after closing.
        /// </summary>
        public override void Release()
        {
            isShowRotate = false;
            deltaTime = 0f;
            targetAngle = 0f;
            startAngle = 0f;
            getIndex = -1;
            tmpDetla = 0f;
            getItemNum = 0;

            ToolsForUI.ClearPanelList(ref ltRecord, UiLogic);
            ToolsForUI.AddClickEvent(closeBtn, null);
            ToolsForUI.AddClickEvent(LuckClickBtn, null);
            ToolsForUI.AddClickEvent(jumpClickBtn, null);
            ToolsForUI.AddClickEvent(plusBtn, null);

            mLogic.m_iMoudlePlay.LogicLuckCat.OnLuckCallResultNotify = null;
            mLogic.m_iMoudlePlay.EventCoinNumChanged -= OnCoinChanged;
            mLogic.m_iMoudlePlay.ItemLogic.EventUpdateMaterial -= OnItemUpdated;
            CancelInvoke("SetActivityTime");
            CancelInvoke("DelayShow");

            if (rotateEffect)
            {
                rotateEffect.SetActive(false);
            }
            if (bigEffect)
            {
                bigEffect.SetActive(false);
            }
            if (normalEffect)
            {
                normalEffect.SetActive(false);
            }
            if (boomEffect)
            {
                boomEffect.SetActive(false);
            }
            // Restores the world music that ShowFinished replaced with this panel's own BGM.
            mLogic.m_iMoudlePlay.World.PlayBGM();
            ToolsForUI.FastSetActive(rotateSound, false);
            // Undoes any red colour SetCost applied, so the next opening captures the original
            // colour again.
            costNum1.color = costColor;
            costNum2.color = costColor;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // The early return below leaves no handlers bound when there is no activity data.
            mLogic = UiLogic as UiLuckCatLogic;

            if (luckData == null)
            {
                return;
            }
            ToolsForUI.AddClickEvent(closeBtn, OnClickCloseBtn);
            ToolsForUI.AddClickEvent(LuckClickBtn, OnClickLuckClickBtn);
            ToolsForUI.AddClickEvent(jumpClickBtn, OnClickJumpClickBtn);
            ToolsForUI.AddClickEvent(plusBtn, OnClickPlusBtn);
            deltaTime = 0f;
            targetAngle = 0f;
            startAngle = 0f;
            getIndex = -1;
            isShowRotate = false;
            getItemNum = 0;
            mLogic.m_iMoudlePlay.LogicLuckCat.OnLuckCallResultNotify = OnRefreshResult;
            mLogic.m_iMoudlePlay.EventCoinNumChanged += OnCoinChanged;
            mLogic.m_iMoudlePlay.ItemLogic.EventUpdateMaterial += OnItemUpdated;

            // Resets the pointer, so the first spin's start angle is taken from zero rotation.
            rotateObj.transform.localRotation = Quaternion.identity;

            SetAward();
            // Must run before SetCost, which may recolour costNum1 red.
            costColor = costNum1.color;
            SetCost();
            SetLeftTime();
            SetHaveJadeNum();
            RefreshRecord();
            // Updates the countdown right away and then every second, until SetActivityTime
            // cancels itself or Release cancels it.
            InvokeRepeating("SetActivityTime", 0f, 1);

            // Replaces the background music while the panel is open; Release switches back to the
            // world BGM.
            mLogic.m_iMoudlePlay.Master.AudioPlay.Play(BGMId, CLogicAudioPlay.AudioType.BGM);
        }

        void OnClickPlusBtn(GameObject go)
        {
            mLogic.m_iMoudlePlay.OpenUiForType(E_UIForType.E_PANNEL_SHOP_NEW);
        }

        /// <summary>
        /// Also re-runs SetCost, because the first cost's red colour depends on the jade balance
        /// shown here.
        /// </summary>
        void SetHaveJadeNum()
        {
            SetLabelText(haveJadeNum, mLogic.m_iMoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade).GetOverCount());
            SetCost();
        }

        private void SetActivityTime()
        {
            // Once the end time has passed, the countdown stops and the labels keep their last
            // values.
            if (luckData.acEndTime < (int)mLogic.m_iMoudlePlay.Master.CurServerTime)
            {
                CancelInvoke("SetActivityTime");
                return;
            }
            // Seconds left, split into whole days and the remainder of the day. For 90061 seconds
            // the day label shows 1 and the remainder of 3661 seconds becomes 3661000 ms for the
            // formatter.
            int time = (int)(luckData.acEndTime - mLogic.m_iMoudlePlay.Master.CurServerTime);
            int day = time / dayTimeNum;
            SetLabelText(dayTime, day.ToString());
            int hour = time % dayTimeNum;
            SetLabelText(hourTime, CTools.Get00_00_00TimeFormat(hour * 1000));
        }

        const int dayTimeNum = 86400;

        private void SetLeftTime()
        {
            // Zero or negative tries show an empty label instead of a number.
            if (luckData.lastDoNum <= 0)
            {
                SetLabelText(leftTimes, string.Empty);
                return;
            }
            SetLabelText(leftTimes, luckData.lastDoNum.ToString());
        }

        /// <summary>
        /// Shows up to two cost entries. Each root is hidden first and shown again only when its
        /// entry exists and its item id is in the item table, so a missing entry leaves its root
        /// hidden.
        /// </summary>
        private void SetCost()
        {
            ToolsForUI.FastSetActive(costRoot1, false);
            ToolsForUI.FastSetActive(costRoot2, false);

            message.ItemInfo cost = null ;
            if (luckData.costItem.Count > 0)
            {
                cost = luckData.costItem[0];
            if (cost != null && AData<RENLABEX.Data.ItemBaseData>.Dict.ContainsKey(cost.itemModelId))
                {
                    ToolsForUI.FastSetActive(costRoot1, true);
                    RENLABEX.Data.ItemBaseData item = AData<RENLABEX.Data.ItemBaseData>.Dict[cost.itemModelId];
                    cost1.UiLogic = UiLogic;
                    cost1.AddClickEvent(mLogic.m_iMoudlePlay, UiLogic);
                    cost1.SetData(item);
                    this.SetLabelText(costNum1, cost.itemNum.GetOverCount());
                    // The first cost is checked against the jade balance, not against an item
                    // count, and turns red when the jade held is less than the amount needed.
                    costNum1.color = cost.itemNum > mLogic.m_iMoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade) ? Color.red : costColor;
                }
            }

            if (luckData.costItem.Count > 1)
            {
                cost = luckData.costItem[1];
            if (cost != null && AData<RENLABEX.Data.ItemBaseData>.Dict.ContainsKey(cost.itemModelId))
                {
                    ToolsForUI.FastSetActive(costRoot2, true);
                    RENLABEX.Data.ItemBaseData item = AData<RENLABEX.Data.ItemBaseData>.Dict[cost.itemModelId];
                    cost2.UiLogic = UiLogic;
                    cost2.AddClickEvent(mLogic.m_iMoudlePlay, UiLogic);
                    cost2.SetData(item);
                    // The second cost reads "owned/needed" from the item count. When the owned
                    // amount is short, it is wrapped in a colour tag inside a [c] block.
                    string costStr = "[c]";
                    int costCount = mLogic.m_iMoudlePlay.ItemLogic.GetItemCount(cost.itemModelId);
                    if (costCount < cost.itemNum)
                    {
                        costStr += "[f80101]" + costCount.GetOverCount() + "[-]/" + cost.itemNum.GetOverCount();
                    }
                    else
                    {
                        costStr = costCount.GetOverCount() + "/" + cost.itemNum.GetOverCount();
                        costNum2.color = costColor;
                    }
                    this.SetLabelText(costNum2, costStr);
                }
            }
        }

        /// <summary>
        /// Slots beyond the length of indexInfo keep whatever they showed before.
        /// </summary>
        private void SetAward()
        {
            if (awards != null)
            {
                for (int i = 0; i < awards.Length; i++)
                {
                    if (i < luckData.indexInfo.Count)
                    {
                        message.PlutusCatIndexInfo info = luckData.indexInfo[i];
                        // The multiplier is stored times 100, so 300 shows as "3" and 250 shows as
                        // "2.5".
                        if (info.itemNum % 100 == 0)
                        {
                            SetLabelText(awards[i].multiple, (info.itemNum / 100).ToString());
                        }
                        else
                        {
                            SetLabelText(awards[i].multiple, (info.itemNum / 100f).ToString("F1"));
                        }

                        SetIcon(awards[i].icon, info.iconId);
                        // A slot shows its special mark, using the mark's own icon, only when it
                        // has a positive bigRewardId.
                        if (info.bigRewardId > 0)
                        {
                            ToolsForUI.FastSetActive(awards[i].specailMark, true);
                            SetIcon(awards[i].specailMark, info.bigRewardId);
                        }
                        else
                        {
                            ToolsForUI.FastSetActive(awards[i].specailMark, false);
                        }
                    }
                }
            }
        }

        private void OnClickCloseBtn(GameObject go)
        {
            UiLogic.Close();
        }

        private void OnClickLuckClickBtn(GameObject go)
        {
            // The click is ignored during a spin; the server result arrives through
            // OnLuckCallResultNotify into OnRefreshResult.
            if (isShowRotate)
            {
                return;
            }
            mLogic.AskLuckCall();
        }

        private void OnClickJumpClickBtn(GameObject go)
        {
            mLogic.OpenRechargeWindow();
        }

        private void OnItemUpdated(int itemId)
        {
            if (luckData == null)
            {
                return;
            }

            // Refreshes only when the changed item is one of the draw costs.
            if(luckData.costItem.Find(p=>p.itemModelId==itemId)==null)
            {
                return;
            }

            SetCost();
        }

        private void OnCoinChanged(E_CoinType e_CoinType, int old, int now)
        {
            // The balance is not updated during a spin; DelayShow updates it when the spin ends.
            if(isShowRotate)
            {
                return;
            }
            SetHaveJadeNum();
        }

        /// <summary>
        /// Starts a spin toward the slot at index. For index 2 the target is -1080 - 90 = -1170
        /// degrees: three full clockwise turns, then two slots more.
        /// </summary>
        private void OnRefreshResult(int index,int num)
        {
            SetLeftTime();
            SetCost();
            targetAngle = -3*360 + percentDegree * index * -1;
            // localEulerAngles.z lies in [0, 360), so the start is moved into [-360, 0) and stays
            // above any target; the lerp then always turns clockwise through at least three turns.
            startAngle = rotateObj.transform.localEulerAngles.z - 360f;
            if (rotateEffect)
            {
                rotateEffect.SetActive(true);
            }
            getIndex = index;
            // Seeds the sound-tick reference with the start angle, so the first tick comes after
            // the pointer has turned a quarter slot.
            tmpDetla = this.startAngle;
            getItemNum = num;
            isShowRotate = true;
            ToolsForUI.FastSetActive(rotateSound, true);
            // The delay equals the spin time, so the jade balance and records update when the
            // pointer stops.
            this.Invoke("DelayShow", rotateTime);
        }

        void DelayShow()
        {
            SetHaveJadeNum();
            RefreshRecord();
        }

        /// <summary>
        /// Destroys and rebuilds one record item per entry in PlutusRecord, then re-lays out the
        /// table and scrolls it back to the start.
        /// </summary>
        private void RefreshRecord()
        {
            ToolsForUI.ClearPanelList(ref ltRecord, UiLogic);
            if (recordTable)
            {
                ToolsForUI.AddPanelList(ref ltRecord, UiLogic, luckData.PlutusRecord.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_FourtuneCatWindow/FourtuneCatWindow_ItemListModel.prefab"
                    , recordTable.transform, SetRecordItem);
                recordTable.Reposition();
                if (recordScrollView)
                {
                    recordScrollView.ResetPosition();
                }
            }
        }

        void SetRecordItem(UiLuckCatRecordItem panel, int index)
        {
            if (panel == null)
            {
                return;
            }
            // Reverses the order: display index 0 shows the last entry of PlutusRecord. With 5
            // records, index 0 shows entry 4.
            var data = luckData.PlutusRecord[luckData.PlutusRecord.Count - index - 1];
            panel.SetData(data);
        }

        /// <summary>
        /// Interpolates the pointer from startAngle to targetAngle linearly over rotateTime seconds
        /// while a spin is active.
        /// </summary>
        private void Update()
        {
            if (rotateObj == null)
            {
                return;
            }
            if (!isShowRotate)
            {
                return;
            }
            deltaTime += Time.deltaTime;                                                            // 记录已经旋转的时间
            if (deltaTime < rotateTime)
            {
                float angle = Mathf.Lerp(startAngle, targetAngle, deltaTime / rotateTime);    // 利用插值得到当前的角度
                rotateObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));             // 修改Dial的z轴，这样在UI里面看起来就会旋转了
                // The angle decreases during a spin, so this fires each time the pointer has
                // turned another 11.25 degrees; toggling the sound object off and on restarts the
                // tick.
                if(tmpDetla - angle >= (percentDegree/4) )
                {
                    tmpDetla = angle;
                    ToolsForUI.FastSetActive(rotateSound, false);
                    ToolsForUI.FastSetActive(rotateSound, true);
                }
            }
            else
            {
                // Runs once per spin, because OnRotateFinished clears isShowRotate.
                OnRotateFinished();
            }
        }

        /// <summary>
        /// Angle at the last sound tick during a spin.
        /// </summary>
        float tmpDetla = 0;
        /// <summary>
        /// Sets the pointer exactly to targetAngle, because the last lerp frame stops short of it.
        /// It then clears the spin state and shows the result effects.
        /// </summary>
        private void OnRotateFinished()
        {
            mLogic.m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90175350, getItemNum));
            getItemNum = 0;
            tmpDetla = 0;
            ToolsForUI.FastSetActive(rotateSound, false);
            rotateObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, targetAngle));
            deltaTime = 0f;
            isShowRotate = false;
            ShowBoomEffect();
        }

        /// <summary>
        /// Plays the burst effect, then the big-reward effect when the won slot has a positive
        /// bigRewardId, or the normal effect when that id is zero.
        /// </summary>
        private void ShowBoomEffect()
        {
            if (boomEffect)
            {
                boomEffect.SetActive(true);
            }

            if (bigEffect)
            {
                bigEffect.SetActive(luckData.indexInfo[getIndex].bigRewardId > 0);
            }
            if (normalEffect)
            {
                normalEffect.SetActive(luckData.indexInfo[getIndex].bigRewardId == 0);
            }
            getIndex = -1;
        }
    }
}
