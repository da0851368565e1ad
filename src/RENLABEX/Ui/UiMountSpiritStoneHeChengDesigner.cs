/*
 * Runs the spirit stone combine window: the player chooses how many to combine, and the window
 * shows the costs and the target item. The two regular costs come from SpiritStoneCombineCost, and
 * the special cost comes from SpiritStoneCombineSCost for the id chosen in a separate picker. The
 * target item comes from SpiritStoneCombineResult for that same id. RefreshCostItem caps the count
 * at what the bag can pay for, and RefreshTargetAndSpecialItem shows the result. Both run on show,
 * on a bag change, on a count change and when the logic calls RefreshUi. The combine button sends
 * the target, count and special id only when every cost is covered.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiMountSpiritStoneHeChengDesigner : NGUIDesignerBase
    {
        #region 序列化字段
        /// <summary>
        /// 个数调整
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("个数调整")]
        private UiValueSetter m_aUiValueSetter;

        /// <summary>
        /// 目标物品
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("目标物品")]
        private UiCommonSmallItemPanel m_targetItem;

        /// <summary>
        /// 物品1
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("物品1")]
        private UIConsumeItemPanel m_item1;

        /// <summary>
        /// 物品2
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("物品2")]
        private UIConsumeItemPanel m_item2;

        /// <summary>
        /// 添加物品按钮
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("添加物品按钮")]
        private GameObject m_addBtn;

        /// <summary>
        /// 特殊物品图表
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("特殊物品图表")]
        private UIConsumeItemPanel itemIcon;

        /// <summary>
        /// 合成按钮
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("合成按钮")]
        private GameObject heChengBtn;        

        #endregion
        

        #region 成员字段
        /// <summary>
        /// 窗口逻辑
        /// </summary>
        private UiMountSpiritStoneHeChengLogic uiLogic;

        /// <summary>
        /// 当前选择值
        /// </summary>
        private int nowValue = 0;

        /// <summary>
        /// 最大值
        /// </summary>
        private int maxValue = 99;

        /// <summary>
        /// 是否足够
        /// </summary>
        private bool isEnough = true;

        /// <summary>
        /// 目标物品
        /// </summary>
        private int targetId = 0;

        /// <summary>
        /// 特殊物品
        /// </summary>
        private int specialId = 0;

        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
            uiLogic = (UiMountSpiritStoneHeChengLogic)UiLogic;

            // The logic calls RefreshUi after the special picker returns, so specialId is re-read
            // from uiLogic.SpecialId.
            uiLogic.EventRefreshUi = RefreshUi;
            #region 个数调整
            if (m_aUiValueSetter != null)
            {
                m_aUiValueSetter.EventValueChanged = ValueChange;
            }
            #endregion

            #region 物品1
            if (m_item1 != null)
            {
                m_item1.UiLogic =  uiLogic;
                m_item1.Init();
                // Both cost slots share one handler, which sends the clicked item id and required
                // count to the logic's acquire flow.
                m_item1.OnClickEvent += OnClickEquipCost;
            }
            #endregion

            #region 物品2
            if (m_item2 != null)
            {
                m_item2.UiLogic = uiLogic;
                m_item2.Init();
                m_item2.OnClickEvent += OnClickEquipCost;
            }
            #endregion

            #region 特殊物品
            if (null != itemIcon)
            {
                itemIcon.UiLogic = uiLogic;
                itemIcon.Init();
                // Clicking the special slot reopens the picker rather than showing where to get
                // the item.
                itemIcon.OnClickEvent += OnClickSpecialCost;
            }
            #endregion

            #region 目标物品
            if (m_targetItem != null)
            {
                m_targetItem.UiLogic = uiLogic;
                m_targetItem.Init();
                // The target stays hidden until RefreshTargetAndSpecialItem finds a result for the
                // chosen special id.
                CTools.SetActive(m_targetItem.gameObject, false);
            }
            #endregion

            #region 合成按钮
            if (heChengBtn != null)
            {
                UIEventListener.Get(heChengBtn).onClick = OnClickEnterBtn;
            }
            #endregion

            #region 刷新值
            if (m_aUiValueSetter != null)
            {
                // Starts the count control with maxValue's initial 99 as its upper bound;
                // RefreshCostItem lowers the bound later.
                m_aUiValueSetter.Init(1, 2, maxValue, true);
            }
            #endregion


            #region 背包物品改变
            CLogicItem iLogicItem = uiLogic.MoudlePlay.ItemLogic;

            // Matched by the -= in Release; any bag change re-runs both refreshes so the counts
            // stay current.
            iLogicItem.EventOnBagUpdate +=OnBagItemChanged;
            #endregion
        }

        public override void Release()
        {
            CLogicItem iLogicItem = uiLogic.MoudlePlay.ItemLogic;

            iLogicItem.EventOnBagUpdate -= OnBagItemChanged;

            base.Release();
        }

        /// <summary>
        /// 背包物品更改
        /// </summary>
        /// <param name="bagInfo"></param>
        /// <param name="eType"></param>
        private void OnBagItemChanged(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            RefreshCostItem();
            RefreshTargetAndSpecialItem();
        }

        /// <summary>
        /// 显示完成
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            RefreshCostItem();
            RefreshTargetAndSpecialItem();
        }

        /// <summary>
        /// 当数值改变
        /// </summary>
        /// <param name="value"></param>
        private void ValueChange(int value)
        {
            if (m_aUiValueSetter != null)
            {
                if(nowValue == value)
                {
                    // Skips the work when the control reports the value already held.
                    return;
                }

                if (value > maxValue)
                {
                    // Values above the affordable maximum are pushed back down to maxValue on the
                    // control.
                    m_aUiValueSetter.Value = maxValue;                    
                }

                // Read back from the control, so nowValue holds the value after any clamp.
                nowValue = m_aUiValueSetter.Value;
                RefreshCostItem();
                RefreshTargetAndSpecialItem();
            }
        }

        private void OnClickEnterBtn(GameObject go)
        {
            if(!isEnough)
            {
                // Blocks the request and shows a notice when any cost is short.
                uiLogic.MoudlePlay.ShowNotice(90300184);
                return;
            }

            uiLogic.OnClickHeChengBtn(targetId, nowValue, specialId);            
        }

        /// <summary>
        /// 刷新消耗物品列表
        /// </summary>
        private void RefreshCostItem()
        {           
            List<IdAndIntValue> idAndInt = GameConfigData.Get().SpiritStoneCombineCost;
            List<IdAndIntValue> sidAndInt = GameConfigData.Get().SpiritStoneCombineSCost;
            int ci1 = 0;
            int ci2 = 0;
            int ci3 = 0;

            #region 消耗物品

            // Both regular cost slots need at least two config entries; otherwise both slots are
            // cleared below.
            if (null != idAndInt && idAndInt.Count > 1)
            {
                #region 消耗物品1
                if (null != m_item1)
                {
                    //拥有的个数
                    int p1num = 0;
                    //需要的个数
                    int c1num = 0;
                    p1num = uiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(idAndInt[0].nID);

                    // Required amount is the per-combine amount times the chosen count, with 0
                    // counted as 1; for example 3 per combine at count 4 needs 12.
                    c1num = idAndInt[0].nValue * (m_aUiValueSetter.Value == 0 ? 1 : m_aUiValueSetter.Value);


                    m_item1.SetItems(idAndInt[0].nID, p1num, c1num);

                    if (p1num < c1num)
                    {
                        ci1 = 0;
                    }
                    else
                    {
                        // With enough for the current count, ci1 becomes how many combines the bag
                        // can pay for: 20 owned at 3 each gives 6. With fewer than required, such
                        // as 10 against 12, it stays 0.
                        ci1 = GetFloor(p1num, idAndInt[0].nValue);
                    }
                }
                #endregion

                #region 消耗物品2
                if (null != m_item2)
                {
                    int p2num = 0;
                    int c2num = 0;

                    p2num = uiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(idAndInt[1].nID);

                    c2num = idAndInt[1].nValue * (m_aUiValueSetter.Value == 0 ? 1 : m_aUiValueSetter.Value);

                    m_item2.SetItems(idAndInt[1].nID, p2num, c2num);

                    if (p2num < c2num)
                    {
                        ci2 = 0;
                    }
                    else
                    {
                        ci2 = GetFloor(p2num, idAndInt[1].nValue);
                    }
                }
                #endregion
            }
            else
            {
                if (null != m_item1)
                {
                    // An id of -1 with zero counts clears a slot; ci1 and ci2 then stay 0, so the
                    // combine is blocked.
                    m_item1.SetItems(-1, 0, 0);
                }

                if(null != m_item2)
                {
                    m_item2.SetItems(-1, 0, 0);
                }
            }
            #endregion

            #region 特殊物品
            if (null != sidAndInt && sidAndInt.Count > 0)
            {
                #region 
                if (specialId == 0)
                {
                    if(null != itemIcon)
                    {
                        int f3num = 0;
                        int c3num = 0;
                        
                        itemIcon.SetItems(sidAndInt[0].nID, f3num, c3num);
                        // With no special item chosen, the first entry is shown with zero counts
                        // and ci3 is set to int.MaxValue, so the special cost does not limit the
                        // maximum.
                        ci3 = int.MaxValue;
                    }
                }
                else
                {
                    IdAndIntValue curIdNumData = null;
                    // Finds the config entry for the chosen special id; if none matches, the slot
                    // is cleared.
                    foreach (var o in sidAndInt)
                    {
                        if (o.nID == specialId)
                        {
                            curIdNumData = o;
                            break;
                        }
                    }

                    if (null != itemIcon && curIdNumData != null)
                    {
                        int p3num = 0;
                        int c3num = 0;              
                        p3num = uiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(curIdNumData.nID);

                        c3num = curIdNumData.nValue * (m_aUiValueSetter.Value == 0 ? 1 : m_aUiValueSetter.Value);

                        itemIcon.SetItems(curIdNumData.nID, p3num, c3num);
                        if (p3num < c3num)
                        {
                            ci3 = 0;
                        }
                        else
                        {
                            ci3 = GetFloor(p3num, curIdNumData.nValue);
                        }
                    }
                    else
                    {
                        itemIcon.SetItems(-1, 0, 0);
                    }
                }
                #endregion
            }
            else
            {
                if(null != itemIcon)
                {
                    itemIcon.SetItems(-1, 0, 0);
                }
            }

            #endregion

            // maxValue is the smallest of the three limits, capped at 99 and never below 1; for
            // example ci1 6, ci2 10 and ci3 int.MaxValue give 6.
            maxValue = ci1 < ci2 ? ci1 < ci3 ? ci1 : ci3 : ci2 < ci3 ? ci2 : ci3;
            maxValue = maxValue > 99 ? 99 : maxValue;
            maxValue = maxValue == 0 ? 1 : maxValue;

            // Any limit of 0, including a slot that is missing and leaves its ci at 0, marks the
            // combine as unaffordable.
            isEnough = ci1 != 0 && ci2 != 0 && ci3 != 0;
            //刷新值
            if (m_aUiValueSetter != null)
            {
                m_aUiValueSetter.MaxValue = maxValue;
                m_aUiValueSetter.MinValue = 2;
                if (maxValue == 1)
                {
                    // When only one combine is possible, the control is forced to 1.
                    m_aUiValueSetter.Value = 1;
                }              
            }
        }

        /// <summary>
        /// 向下取整
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int GetFloor(float x, float y)
        {
            // Divides as floats and rounds down, so 20 and 3 give 6.
            return Mathf.FloorToInt((x / y));
        }


        /// <summary>
        /// 刷新目标和特殊物品
        /// </summary>
        private void RefreshTargetAndSpecialItem()
        {
            List<IdAndIntValue> iResult = GameConfigData.Get().SpiritStoneCombineResult;
            int curTargetId = 0;
            foreach (var o in iResult)
            {
                // The result entry is keyed by special id, and its nValue is the target item id;
                // targetId is overwritten only on a match, so it keeps its last value when no
                // entry matches.
                if (specialId == o.nID)
                {
                    curTargetId = o.nValue;
                    targetId = curTargetId;
                    break;
                }
            }

            if (curTargetId != 0)
            {
                if (null != m_targetItem)
                {
                    //显示目标物品
                    CTools.SetActive(m_targetItem.gameObject, true);
                    // The target is shown with the currently chosen count.
                    m_targetItem.SetData(curTargetId, this.m_aUiValueSetter.Value);
                }
            }
            else
            {
                CTools.SetActive(m_targetItem.gameObject, false);
            }
        }

        /// <summary>
        /// 点击消耗物品
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="_neednum"></param>
        private void OnClickEquipCost(int itemId, int _neednum)
        {
            uiLogic.ToGetCostItem(itemId, _neednum);
        }

        /// <summary>
        /// 点击消耗物品
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="_neednum"></param>
        private void OnClickSpecialCost(int itemId, int _neednum)
        {
            // Clears the choice before opening the picker; the new id arrives through RefreshUi.
            specialId = 0;
            uiLogic.OnClickSpecialBtn();
        }

        /// <summary>
        /// 刷新UI
        /// </summary>
        private void RefreshUi()
        {
            this.specialId = uiLogic.SpecialId;
            RefreshCostItem();
            RefreshTargetAndSpecialItem();
        }
    }
}
