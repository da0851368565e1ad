/*
 * A single gem row: it shows a five-element gem's icon, quality frame, quality-formatted name and
 * up to two property lines. It shows either an Inlay or a Remove button, chosen by the bNeedInlay
 * flag given to InitData. InitData keeps the gem data, and OnInlayJewel later reads its item ID.
 * Button clicks do nothing until RegisterEvent supplies the two callbacks. Release clears the
 * callbacks and the data so the panel can be set up again.
 */
using UnityEngine;
using RENLABEX.Game;
using LiteCommon.Coroutine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureJewelItemPanel : NGUIPanelBase
    {
        #region UI二进制对象

        [SerializeField, Header("宝石Icon")]
        private UISprite m_sprJewelIcon;

        [SerializeField, Header("宝石品质")]
        private UISprite m_sprJewelQuality;

        [SerializeField, Header("宝石数量")]
        private UILabel m_lblJewelNum;

        [SerializeField, Header("宝石名称")]
        private UILabel m_lblJewelName;

        [SerializeField, Header("宝石属性")]
        private UILabel m_lblJewelProperty;

        [SerializeField, Header("宝石属性2")]
        private UILabel m_lblJewelProperty2;

        [SerializeField, Header("卸下")]
        private GameObject m_RemoveBtn;

        [SerializeField, Header("镶嵌")]
        private GameObject m_InlayBtn;

        [SerializeField, Header("镶嵌提示")]
        private GameObject m_MosaicTips;
        #endregion
        /// <summary>
        /// Filled lazily by GetCommonRedPoint from a component on the same GameObject; while no
        /// such component exists, each access repeats the lookup.
        /// </summary>
        private UiCommonRedPointPanel m_aCommonRedPoint;

        public UiCommonRedPointPanel GetCommonRedPoint
        {
            get
            {
                if (m_aCommonRedPoint == null)
                {
                    m_aCommonRedPoint = gameObject.GetComponent<UiCommonRedPointPanel>();
                }
                return m_aCommonRedPoint;
            }
        }
        /// <summary>
        /// Receives the item ID of the gem this row shows, taken from the stored data at click
        /// time.
        /// </summary>
        public delegate void DelegateInlay(int nItemID);

        public delegate void DelegatePutoff();

        public DelegateInlay EventInlay;

        public DelegatePutoff EventPutoff;

        private FiveElementsGemData m_iData;

        /// <summary>
        /// True marks a bag gem that can be inlaid, with its owned count and Inlay button; false
        /// marks the gem already inlaid, with only the Remove button.
        /// </summary>
        private bool m_bNeedInlay;

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// After the callbacks are cleared, any later click finds them null and does nothing.
        /// </summary>
        public override void Release()
        {
            base.Release();
            EventInlay = null;
            EventPutoff = null;
            m_bNeedInlay = false;
            m_iData = null;
        }

        public void RegisterEvent(DelegateInlay _eventInlay, DelegatePutoff _eventPutoff)
        {
            EventInlay = _eventInlay;
            EventPutoff = _eventPutoff;
        }

        /// <summary>
        /// The tips object and the red point are updated before the null check, so they apply even
        /// when iData is null. In that case the labels, buttons and stored state keep their earlier
        /// values.
        /// </summary>
        public void InitData(FiveElementsGemData iData, bool bNeedInlay,bool redKey)
        {
            if (m_MosaicTips != null)
            {
                m_MosaicTips.SetActive(redKey);
            }
            if (GetCommonRedPoint != null)
            {
                GetCommonRedPoint.RedPointStateChange(false);
            }
            if (iData == null)
            {
                return;
            }
            m_bNeedInlay = bNeedInlay;
            m_iData = iData;

            //数量
            if (m_bNeedInlay)
            {
                // The owned count is looked up from the item logic, ignoring bind state, so the
                // label shows what the bag holds right now.
                var nNum = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_iData.nItemID, true);
                m_lblJewelNum.text = nNum.ToString();
                CommonDesigner.SetObjectVisable(m_lblJewelNum.gameObject, true);
                ToolsForUI.FastSetActive((Component)m_lblJewelNum, true);
            }
            else
            {
                ToolsForUI.FastSetActive((Component)m_lblJewelNum, false);
            }
            ItemBaseData oItemData = null;
            // If the item ID is not in the item table, the icon, quality and name keep whatever
            // they showed before.
            if (AData<ItemBaseData>.Dict.TryGetValue(m_iData.nItemID, out oItemData))
            {
                SetIcon(m_sprJewelIcon, oItemData.icon, null, false);
                if (m_sprJewelQuality != null)
                {
                    SetQualityIcon(m_sprJewelQuality, oItemData.quality);
                }
                m_lblJewelName.text = TxtData.GetItemNameFormatedByQuality(oItemData.quality, oItemData.name);
            }
            // Only the first two properties are shown, each as display name + "+" + value. For
            // example, a first entry whose clt_show is "Attack" with nValue 50 gives "Attack+50".
            // A property ID missing from the property table leaves that label unchanged.
            if (m_iData.ltProperties != null)
            {
                if (m_iData.ltProperties.Count > 0 && m_lblJewelProperty != null)
                {
                    IdAndIntValue stIAI = m_iData.ltProperties[0];
                    PropertyData _propertyData = null;
                    if (AData<PropertyData>.Dict.TryGetValue(stIAI.nID, out _propertyData))
                    {
                        m_lblJewelProperty.text = _propertyData.clt_show + "+" + stIAI.nValue;
                    }
                }

                if (m_iData.ltProperties.Count > 1 && m_lblJewelProperty2 != null)
                {
                    IdAndIntValue stIAI = m_iData.ltProperties[1];
                    PropertyData _propertyData = null;
                    if (AData<PropertyData>.Dict.TryGetValue(stIAI.nID, out _propertyData))
                    {
                        m_lblJewelProperty2.text = _propertyData.clt_show + "+" + stIAI.nValue;
                    }
                }
            }

            // The two flags are opposite, so exactly one of Inlay and Remove is visible.
            ToolsForUI.FastSetActive(m_InlayBtn, m_bNeedInlay);
            ToolsForUI.FastSetActive(m_RemoveBtn, !m_bNeedInlay);

            // The click handlers are attached again on every InitData call, pointing at this
            // panel's own handlers.
            ToolsForUI.AddClickEvent(m_InlayBtn, OnInlayJewel);
            ToolsForUI.AddClickEvent(m_RemoveBtn, OnRemoveJewel);
        }

        private void OnRemoveJewel(GameObject vObj)
        {
            if (EventPutoff != null)
            {
                EventPutoff();
            }
        }

        /// <summary>
        /// Does nothing until both a callback and gem data exist, so a click before InitData or
        /// after Release is ignored.
        /// </summary>
        private void OnInlayJewel(GameObject vObj)
        {
            if (EventInlay != null)
            {
                if (m_iData != null)
                {
                    EventInlay(m_iData.nItemID);
                }
            }
        }
    }

}
