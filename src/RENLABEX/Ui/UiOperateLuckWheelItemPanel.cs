/*
 * Draws one cell of the luck wheel. SetItemData makes sure a run effect exists and hides it. It
 * then picks the item to show: a special-show entry for this cell index takes precedence and picks
 * the item from the player's sex and job; otherwise the grid's own item id is used. It fills the
 * item slot with that item, the grid's count and the item name, then sets the corner mark. The
 * wheel logic can call ShowPlayEffect to replay the run effect on this cell.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;
namespace RENLABEX.Ui
{
    public class UiOperateLuckWheelItemPanel : NGUIPanelBase
    {
        [SerializeField,Header("物品格子")]
        UiCommonSmallItemPanel Itembase;
        [SerializeField, Header("角标节点")]
        GameObject ConnerRoot;
        [SerializeField, Header("角标图片")]
        RenlabexUISprite ConnerMark;
        [SerializeField, Header("角标上的文字")]
        UILabel ConnerText;

        [Header("特效节点")]
        public Transform EffectHook;

        [SerializeField, Header("抽奖的跑马灯特效")]
        UiEffectLoadPanel PlayEffectObj;

        ItemBaseData item;
        UiOperateLuckWheelLogic LuckWheelLogic;

        public void SetItemData(UiOperateLuckWheelLogic _logic, CNewLuckWheelData.CGridShowInfo _item, int _index)
        {
            if (PlayEffectObj == null)
            {
                // Made only once. After this the field is no longer null, so later calls reuse the
                // same component with effect 91101514 under EffectHook.
                PlayEffectObj = EffectHook.gameObject.AddComponent<UiEffectLoadPanel>();
                PlayEffectObj.SetEffectIdAndParent(91101514, EffectHook.gameObject, true);
            }
            if (PlayEffectObj != null)
            {
                PlayEffectObj.SetActive(false);
            }

            UiLogic = _logic;
            LuckWheelLogic = _logic;
          
            CNewLuckWheelData.CSpecialShowInfo special = null;
            if (LuckWheelLogic.WheelData.ltSpecialShow != null)
            {
                // Find returns the first special entry whose nIndex matches this cell, or null
                // when none matches.
                special = LuckWheelLogic.WheelData.ltSpecialShow.Find(p => p.nIndex == _index);
            }

            // Even when the special entry picks the item, the count still comes from
            // _item.nItemNum.
            if (special != null)
            {
                var _sex = LuckWheelLogic.LogicOperate.moudlePlay.RoleInfo.Sex;
                var _zhiye = LuckWheelLogic.LogicOperate.moudlePlay.RoleInfo.JobID;
                var _item_id = special.GetShowItem(_sex, _zhiye);
                if (AData<ItemBaseData>.Dict.ContainsKey(_item_id))
                {
                    item = AData<ItemBaseData>.Dict[_item_id];
                }
            }
            else if (AData<ItemBaseData>.Dict.ContainsKey(_item.nItemId))
            {
                item = AData<ItemBaseData>.Dict[_item.nItemId];
            }


            // The slot and corner mark change only when an item was resolved and the slot is
            // assigned.
            if (item != null && Itembase != null)
            {
                Itembase.UiLogic = UiLogic;
                Itembase.SetData(item, _item.nItemNum);

                if (Itembase.m_LabelName != null)
                {
                    Itembase.m_LabelName.text = item.name;
                }

                SetConnerMark(_item);
            }          
        }

        public void SetConnerMark(CNewLuckWheelData.CGridShowInfo _info)
        {
            // Null info hides the corner. A mark id missing from SourceData also hides it.
            // Otherwise the corner is shown with that icon, and the text is set only when
            // nMarkTextId exists in TxtData.
            if (_info == null)
            {
                ToolsForUI.FastSetActive(ConnerRoot, false);
            }
            else
            {
                if (!AData<SourceData>.Dict.ContainsKey(_info.nMarkSourceId))
                {
                    ToolsForUI.FastSetActive(ConnerRoot, false);
                }
                else
                {
                    ToolsForUI.FastSetActive(ConnerRoot, true);
                    SetIcon(ConnerMark, _info.nMarkSourceId);
                    if (ConnerText != null && AData<TxtData>.Dict.ContainsKey(_info.nMarkTextId))
                    {
                        ConnerText.text = AData<TxtData>.Dict[_info.nMarkTextId].Txt;
                    }
                }
            }
        }

        public void ShowPlayEffect()
        {
            if (PlayEffectObj != null)
            {
                // Switched off before on, so a call while the effect is already showing still
                // passes through an inactive state.
                PlayEffectObj.SetActive(false);
                PlayEffectObj.SetActive(true);
            }
        }
    }
}
