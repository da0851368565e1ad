/*
 * Shows one donation option for union technology: its type name and icon, the contribution and exp
 * gains, and the cost item's icon and amount. SetData stores the option and its type index and
 * wires the click object. A click passes the type index to OnClickItem when a listener is set. For
 * type 4 and above, the cost amount comes from the technology logic's dragon vein price instead of
 * costNum, and ShowSuccessEffect reads that price again after showing the effect.
 */
using System;
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiunionStudyTecItemPanel : NGUIPanelBase
    {
        /// <summary>
        /// 捐献类型名字
        /// </summary>
        [SerializeField]
        [Header("捐献类型名字")]
        private UILabel m_uiTypeName;
        /// <summary>
        /// 捐献类型图片
        /// </summary>
        [SerializeField]
        [Header("捐献类型图片")]
        private UISprite m_uiTypeIcon;
        /// <summary>
        /// 增加的帮贡数量
        /// </summary>
        [SerializeField]
        [Header("增加的帮贡数量")]
        private UILabel tec_add_value;
        /// <summary>
        /// 增加的占时物资
        /// </summary>
        [SerializeField]
        [Header("增加的物资")]
        private UILabel tec_add_value_exp;
        /// <summary>
        /// 消耗物品的icon
        /// </summary>
        [SerializeField]
        [Header("消耗物品图片")]
        private UISprite tec_Cost_Icon;
        /// <summary>
        /// 消耗物品的数量
        /// </summary>
        [SerializeField]
        [Header("消耗的物品数量")]
        private UILabel tec_cost_num;
        /// <summary>
        /// 点击的obj
        /// </summary>
        [SerializeField]
        [Header("点击obj")]
        private GameObject m_objClick;
        /// <summary>
        /// 捐赠成功
        /// </summary>
        [SerializeField]
        [Header("捐献成功特效")]
        private UiEffectLoadPanel m_uiEffect;
        /// <summary>
        /// 初始化信息
        /// </summary>
        public UnionConfigData.TheTecCostInfo ItemInfo;

        /// <summary>
        /// The index passed to OnClickItem, and the value compared with 4 to choose how the cost is
        /// shown.
        /// </summary>
        public int type;

        /// <summary>
        /// 需要响应点击事件就用 没有就算了
        /// </summary>
        public Action<int> OnClickItem;

        /// <summary>
        /// 设置信息
        /// </summary>
        public void SetData(UnionConfigData.TheTecCostInfo _theInfo, int _type)
        {
            // A null option returns before anything is stored, leaving the previous type and
            // ItemInfo in place.
            if (_theInfo == null)
            {
                return;
            }
            type = _type;
            ItemInfo = _theInfo;
            TxtData typeNameData;

            // The type name and icon are set only when their ids resolve in TxtData and
            // SourceData; an unknown id leaves the widget as it was.
            if (TxtData.Dict.TryGetValue(_theInfo.dexTxtId, out typeNameData))
            {
                SetUIlabel(m_uiTypeName, typeNameData.Txt);
            }
            SourceData typeIcon;
            if (SourceData.Dict.TryGetValue(_theInfo.iconId, out typeIcon))
            {
                SetIcon(m_uiTypeIcon, typeIcon);
            }
            // Gains are shown after a leading " + ", so 20 displays as " + 20".
            SetUIlabel(tec_add_value, " + " + _theInfo.contribution_addvalue.ToString());
            SetUIlabel(tec_add_value_exp, " + " + _theInfo.exp_addvalue.ToString());
            ItemBaseData costData = null;
            if (ItemBaseData.Dict.TryGetValue(_theInfo.costItemID, out costData))
            {
                SetIcon(tec_Cost_Icon, costData.icon);
            }
            if (type >= 4)
            {
                SetDragonVeinNum();
            }
            else
            {
                SetUIlabel(tec_cost_num, _theInfo.costNum.ToString());
            }
            ToolsForUI.AddClickEvent(m_objClick, OnClickContribute);
        }

        /// <summary>
        /// 这里如果是 龙脉 专门处理
        /// </summary>
        private void SetDragonVeinNum()
        {
            // Needs the panel's logic to be a UiUnionTechnologyLogic; with any other logic the
            // cost label is left unchanged.
            var uiTechnologyLogic = UiLogic as UiUnionTechnologyLogic;
            if (uiTechnologyLogic != null)
            {
                SetUIlabel(tec_cost_num, uiTechnologyLogic.GetDragonVeinClickPrice().ToString());
            }
        }

        /// <summary>
        /// Drops the option and the click listener and releases the effect before the base release,
        /// so a released item no longer forwards clicks.
        /// </summary>
        public override void Release()
        {
            ItemInfo = null;
            OnClickItem = null;
            if (m_uiEffect != null)
            {
                m_uiEffect.Release();
            }
            base.Release();
        }

        #region 私有方法
        /// <summary>
        /// 设置文字
        /// </summary>
        void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }
        }
        /// <summary>
        /// 点击贡献
        /// </summary>
        /// <param name="go"></param>
        void OnClickContribute(GameObject go)
        {

            // With no listener set, a click does nothing.
            if (OnClickItem != null)
            {
                OnClickItem(type);
            }
        }
        #endregion
        /// <summary>
        /// 显示捐赠成功特效
        /// </summary>
        public void ShowSuccessEffect()
        {
            if (m_uiEffect != null)
            {
                m_uiEffect.SetActive(true);
            }
            // Reads the dragon vein price again for type 4 and above so the cost shown after the
            // effect is current; lower types keep their configured cost.
            if (type >= 4)
            {
                SetDragonVeinNum();
            }
        }
    }
}
