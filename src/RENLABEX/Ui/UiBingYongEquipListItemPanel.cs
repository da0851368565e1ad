/*
 * Shows one soldier equipment entry, either as a wearable list row or as the currently worn slot,
 * as chosen by SetData's bNeedShowNum flag. SetData resets the mosaic tip and red point, then
 * fills icon, quality and name from the item config. It also shows the owned count in wear mode
 * and writes up to two property lines from the entry's first two properties. The buttons send wear
 * or remove messages through the list logic resolved in Init, so Init has to run before SetData in
 * wear mode and before any click.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 兵勇装备穿戴标签 - 装备
    /// </summary>
    class UiBingYongEquipListItemPanel : NGUIPanelBase
    {
        [SerializeField, Header("装备Icon")]
        private UISprite m_sprIcon = null;

        [SerializeField, Header("装备品质")]
        private UISprite m_sprEquipQuality = null;

        [SerializeField, Header("装备数量")]
        private UILabel m_lblEquipNum = null;

        [SerializeField, Header("装备名称")]
        private UILabel m_lblEquipName = null;

        [SerializeField, Header("装备属性")]
        private UILabel m_lblEquipProperty = null;

        [SerializeField, Header("装备属性2")]
        private UILabel m_lblEquipProperty2 = null;

        [SerializeField, Header("卸下")]
        private GameObject m_btnEquipRemove = null;

        [SerializeField, Header("穿戴")]
        private GameObject m_btnEquipAdd = null;

        [SerializeField, Header("镶嵌提示")]
        private GameObject m_MosaicTips = null;

        /// <summary>
        /// Found lazily by GetCommonRedPoint on this same GameObject and kept once found; while
        /// missing it is looked up again on each access.
        /// </summary>
        private UiCommonRedPointPanel m_aCommonRedPoint;

        private UiBingYongEquipListlLogic m_logic;

        /// <summary>
        /// Entry last passed to SetData; the wear and remove handlers read its IDs at click time.
        /// </summary>
        private RENLABEX.Data.BingYongEquipData m_Equipdata;

        public UiCommonRedPointPanel GetCommonRedPoint
        {
            get
            {
                if (m_aCommonRedPoint == null)
                {
                    m_aCommonRedPoint = this.gameObject.GetComponent<UiCommonRedPointPanel>();
                }
                return m_aCommonRedPoint;
            }
        }

        public override void Release()
        {
            base.Release();
        }

        public override void Init()
        {
            // The as-cast leaves m_logic null for other logic types, and both click handlers then
            // do nothing.
            m_logic = this.UiLogic as UiBingYongEquipListlLogic;
            base.Init();
        }

        /// <summary>
        /// 设置当前装备
        /// </summary>
        /// <param name="data">下发的兵勇装备</param>
        /// <param name="bNeedShowNum">是否需要装备数量</param>
        public void SetData(RENLABEX.Data.BingYongEquipData data, bool bNeedShowNum)
        {
            // Stored before the null check, so a null entry also clears what the buttons act on.
            m_Equipdata = data;

            if (m_MosaicTips != null) 
            {
                m_MosaicTips.SetActive(false);
            }

            if (GetCommonRedPoint != null)
            {
                GetCommonRedPoint.RedPointStateChange(false);
            }

            // A null entry stops here after the tip and red point are reset, leaving labels, icon
            // and button bindings from any earlier call.
            if (data == null)
            {
                return;
            }

            m_Equipdata = data;
            if (bNeedShowNum)
            {
                // The owned count is looked up by the entry's item_id only in wear mode; the worn
                // slot hides the label instead.
                int nOwnCount = m_logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_Equipdata.item_id, true);
                m_lblEquipNum.text = nOwnCount.ToString();
                ToolsForUI.FastSetActive(m_lblEquipNum, true);
            }
            else
            {
                ToolsForUI.FastSetActive(m_lblEquipNum, false);
            }

            //显示icon
            ItemBaseData itemBaseData = null;
            // A missing config row leaves icon, quality and name as they were.
            if (ItemBaseData.Dict.TryGetValue(m_Equipdata.item_id, out itemBaseData))
            {
                SetIcon(m_sprIcon, itemBaseData.icon);
                if (m_sprEquipQuality != null)
                {
                    SetQualityIcon(m_sprEquipQuality, itemBaseData.quality);
                }
                m_lblEquipName.text = CTools.GetTextByStrID(itemBaseData.name_id);
            }

            //显示属性
            if (m_Equipdata.ltProps != null)
            {
                // Each property label is filled only if the entry has that many properties and the
                // property ID is in the config, e.g. a single property with display text X and
                // value 50 sets the first label to "X+50" and leaves the second untouched.
                if (m_Equipdata.ltProps.Count > 0 && m_lblEquipProperty != null)
                {
                    var allyProp = m_Equipdata.ltProps[0];
                    PropertyData propertyData = null;
                    if (PropertyData.Dict.TryGetValue(allyProp.nID, out propertyData))
                    {
                        m_lblEquipProperty.text = propertyData.clt_show + "+" + allyProp.nValue; //简要
                    }
                }

                if (m_Equipdata.ltProps.Count > 1 && m_lblEquipProperty2 != null)
                {
                    var allyProp2 = m_Equipdata.ltProps[1];
                    PropertyData propertyData2 = null;
                    if (PropertyData.Dict.TryGetValue(allyProp2.nID, out propertyData2))
                    {
                        m_lblEquipProperty2.text = propertyData2.clt_show + "+" + allyProp2.nValue; //简要
                    }
                }
            }


            // Wear and remove buttons are mutually exclusive: list rows show wear, the worn slot
            // shows remove.
            ToolsForUI.FastSetActive(m_btnEquipAdd, bNeedShowNum);
            ToolsForUI.FastSetActive(m_btnEquipRemove, !bNeedShowNum);
            // Both handlers are bound on every call, whichever button is visible.
            ToolsForUI.AddClickEvent(m_btnEquipAdd, DoWearEquip);
            ToolsForUI.AddClickEvent(m_btnEquipRemove, DoOffEquip);
        }

        /// <summary>
        /// 穿戴装备
        /// </summary>
        private void DoWearEquip(GameObject go)
        {
            if (m_logic != null && m_Equipdata != null)
            {                
                // Wear is sent by the entry's iId.
                m_logic.DoSendCBingYongEquipWearMsg2507(m_Equipdata.iId);
            }
        }

        /// <summary>
        /// 脱装备
        /// </summary>
        private void DoOffEquip(GameObject go)
        {
            if (m_logic != null && m_Equipdata != null)
            {
                // Removal is sent by the entry's sort and equipment_position rather than its iId.
                m_logic.DoSendCCBingYongEquipOffMsg2515(m_Equipdata.sort, m_Equipdata.equipment_position);
            }
        }
    }

}
