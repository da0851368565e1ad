/*
 * A selectable row that shows one equipment property's name and value. It keeps a normal and a
 * selected copy of each label and marker and writes both with the same values. Setup must run
 * before the row is clicked, because it registers the click handler, stores the index reported to
 * EventOnClick and resets the toggle. EnableClick gates clicks. Release cancels pending timers and
 * restores the defaults so the row can be set up again.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 一个单项的精炼属性
    /// </summary>
    [BomberUiPanelEditor]
    public class UiAddPropItem : NGUIPanelBase
    {
        public delegate void DelegateEffectFinish();

        /// <summary>
        /// Receives the index stored by Setup. It is -1 if Setup has not run or Release has reset
        /// the row.
        /// </summary>
        public delegate void DelegateOnClick(int nIndex);

        /// <summary>
        /// Invoked from OnClickItem only while clicks are enabled, before the toggle is switched
        /// on.
        /// </summary>
        public DelegateOnClick EventOnClick;

        /// <summary>
        /// The first set is shown in the normal state. Setup writes each of these only when the
        /// matching field in the selected set below is also assigned, because it checks both fields
        /// of each pair together.
        /// </summary>
        public UILabel m_uiLabelName;
        public UILabel m_uiLabelValue;
        public GameObject m_objDefault;
        public GameObject m_objNew;

        public UILabel m_uiLabelNameSelect;
        public UILabel m_uiLabelValueSelect;
        public GameObject m_objDefaultSelect;
        public GameObject m_objNewSelect;

        public GameObject m_objBtn;
        public UIToggle m_uiToggle;

        /// <summary>
        /// 入场动画
        /// </summary>
        public Transform m_trsEffect;
        /// <summary>
        /// Shown when Setup gets bIsHide true and hidden otherwise.
        /// </summary>
        [SerializeField]
        [Tooltip("属性bgIcon")]
        RenlabexUISprite m_uiSpriteBgIcon;

        GameObject m_objInitEffect;
        GameObject m_objEffect;

        /// <summary>
        /// Stays -1 until Setup gives a real index, and Release sets it back to -1.
        /// </summary>
        private int m_nIndex = -1;
        /// <summary>
        /// When false, OnClickItem shows a notice instead of raising EventOnClick.
        /// </summary>
        bool m_bEnabled = true;

        CEquipItemPropInfo m_aEquipProp;

        /// <summary>
        /// Removes any effect panels, then stops every timer owned by this row so a callback from
        /// ShowInitEffect cannot fire after reuse. It then restores the field defaults and turns
        /// the toggle back on and unchecked.
        /// </summary>
        public override void Release()
        {
            if (m_objEffect != null)
            {
                UiLogic.RemovePanel(m_objEffect);
                m_objEffect = null;
            }
            if (m_objInitEffect != null)
            {
                UiLogic.RemovePanel(m_objInitEffect);
                m_objInitEffect = null;
            }
            TimeCallBack.StopAllSelf(this);
            m_aEquipProp = null;
            m_nIndex = -1;
            m_bEnabled = true;
            if (m_uiToggle != null)
            {
                m_uiToggle.enabled = true;
                m_uiToggle.Set(false);
            }
            base.Release();
        }

        /// <summary>
        /// A null property returns before anything changes, so the row keeps its previous contents.
        /// A call with data always ends with clicks re-enabled and the toggle unchecked, even if
        /// EnableClick(false) had been called before.
        /// </summary>
        public void Setup(CEquipItemPropInfo aPropertyInfo, int nIndex, bool bIsDefault, int nToggleGroup, bool bIsNew = false, bool bIsHide = false)
        {
            if (aPropertyInfo == null)
                return;

            if (m_objBtn != null)
            {
                ToolsForUI.AddClickEvent(m_objBtn, OnClickItem);
            }
           
            m_aEquipProp = aPropertyInfo;
            m_nIndex = nIndex;

            if (m_objDefault != null && m_objDefaultSelect != null)
            {
                m_objDefault.gameObject.SetActive(bIsDefault);
                m_objDefaultSelect.gameObject.SetActive(bIsDefault);
            }

            if (m_uiLabelName != null && m_uiLabelNameSelect != null)
            {
                PropertyData dataInfo = null;
                // If the property id is not in the table, both name labels keep whatever text they
                // had.
                if (AData<PropertyData>.Dict.TryGetValue(aPropertyInfo.nPropId, out dataInfo))
                {
                    if (dataInfo != null)
                    {
                        m_uiLabelName.text = ToolsForUI.GetColorByQuality(aPropertyInfo.nPropQuility, dataInfo.clt_show);
                        m_uiLabelNameSelect.text = ToolsForUI.GetColorByQuality(aPropertyInfo.nPropQuility, dataInfo.clt_show);
                    }
                }
            }
            if (m_uiLabelValue != null && m_uiLabelValueSelect != null)
            {
                m_uiLabelValue.text = aPropertyInfo.fPropValue.ToString();
                m_uiLabelValueSelect.text = aPropertyInfo.fPropValue.ToString();
            }

            if (m_objNew != null && m_objNewSelect != null)
            {
                m_objNew.gameObject.SetActive(bIsNew);
                m_objNewSelect.gameObject.SetActive(bIsNew);
            }

            if (m_uiSpriteBgIcon != null)
            {
                m_uiSpriteBgIcon.gameObject.SetActive(bIsHide);
            }

            m_bEnabled = true;
            if (m_uiToggle != null)
            {
                // In NGUI, toggles that share a nonzero group are mutually exclusive, so checking
                // this row unchecks the others in nToggleGroup.
                m_uiToggle.group = nToggleGroup;
                m_uiToggle.enabled = true;
                m_uiToggle.Set(false);
            }
        }

        /// <summary>
        /// The callback is scheduled with this row as its owner, so Release's StopAllSelf cancels
        /// it. Nothing is scheduled when m_trsEffect is unassigned.
        /// </summary>
        public void ShowInitEffect(float fDuration)
        {
            if (m_trsEffect != null)
            {
                TimeCallBack.DelegateNormalCallBack eventCallBack = delegate(System.Object iTarget)
                {
                    ShowInitEffectHandler();
                };
                TimeCallBack.BeginForNormalCallBack(this, fDuration, eventCallBack);
            }
        }

        private void ShowInitEffectHandler()
        {
        }

        public void RefingEffectLeft(DelegateEffectFinish eventEffectFinish)
        {
        }

        public void RefingEffectRight(DelegateEffectFinish eventEffectFinish)
        {
        }

        /// <summary>
        /// A disabled row shows a notice only when its logic is a UiRefiningLogic, and returns
        /// without touching the toggle. An enabled row raises the callback first and then checks
        /// the toggle, so the handler still sees the old toggle state.
        /// </summary>
        public void OnClickItem(GameObject aSender)
        {
            if (!m_bEnabled)
            {
                if (UiLogic != null && UiLogic is UiRefiningLogic)
                {
                    (UiLogic as UiRefiningLogic).MoudlePlay.ShowNotice(90094600);
                }
                return;
            }

            if (EventOnClick != null)
            {
                EventOnClick(m_nIndex);
            }
            if (m_uiToggle != null)
            {
                m_uiToggle.Set(true);
            }
        }

        /// <summary>
        /// Also enables or disables the toggle component, so a disabled row cannot be checked
        /// through NGUI's own toggle handling either.
        /// </summary>
        public void EnableClick(bool bEnable)
        {
            m_bEnabled = bEnable;
            if (m_uiToggle != null)
            {
                m_uiToggle.enabled = bEnable;
            }
        }
    }

}
