/*
 * Shows one strengthen component slot, with its icon from FuncTemplateStrengthenData, its level
 * and lock state from the main designer's StrengthenFunctionInfo, and a selection highlight. SetUp
 * can run repeatedly on the same slot, and it replays the upgrade effect when the level rises
 * after the first setup. Clicks are forwarded to the main designer's OnClickComp with this slot's
 * component id. Release returns the slot to its pre-setup state so it can be reused for another
 * component.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiStrengthCompPanel : NGUIDesignerBase
    {
        #region UI components
        [SerializeField] [Header("组件图标")]
        UISprite m_spCompIcon = null;

        [SerializeField] [Header("锁")]
        GameObject m_objLock = null;

        [SerializeField] [Header("点击box")]
        GameObject m_objBtn = null;

        [SerializeField] [Header("名字")]
        UILabel m_lbName = null;

        [SerializeField] [Header("等级")]
        UILabel m_lbLv = null;

        [SerializeField] [Header("选中高亮/选中特效挂点")]
        GameObject m_goSelected = null;

        [SerializeField] [Header("升级特效挂点")]
        GameObject m_goUpgradeEffectAttachment = null;
        #endregion

        /// <summary>
        /// This is the level shown last, compared on the next SetUp to decide whether the upgrade
        /// effect plays.
        /// </summary>
        int m_nLv = 0;
        int m_nCompId = 0;
        bool m_bLock = true;

        UiStrengthFuncTemplateDesigner m_iMainDesigner;

        // flag whether the component is first set up,
        bool m_bFirstSetUp = true;



        public int CompId
        {
            get { return m_nCompId; }
        }
        /// <summary>
        /// When locked, the lock object is shown and the level text turns red; when unlocked, the
        /// text turns green.
        /// </summary>
        public bool BeLock
        {
            get {return m_bLock;}
            set 
            {
                m_bLock = value;
                if (m_objLock != null)
                    m_objLock.SetActive(m_bLock);
                if (m_lbLv != null)
                {
                    if (m_bLock)
                        m_lbLv.color = Color.red;
                    else
                        m_lbLv.color = Color.green;
                }
            }
        }

        bool m_bSelected;
        public bool BeSelected
        {
            get{ return m_bSelected; }
            set
            {
                m_bSelected = value;
                if (m_goSelected != null)
                    m_goSelected.SetActive(m_bSelected);
            }
        }



        public void SetUp(UiStrengthFuncTemplateDesigner _iMainDesigner, int _nCompId, bool bSelected=false)
        {
            m_nCompId = _nCompId;
            m_iMainDesigner = _iMainDesigner;

            FuncTemplateStrengthenData data = null;
            AData<FuncTemplateStrengthenData>.Dict.TryGetValue(_nCompId, out data);
            // An unknown id logs and returns before selection, level, lock and the click handler
            // are set, so the slot keeps whatever it showed before.
            if (data == null)
            {
                LiteCommon.BLog.E("get FuncTemplateStrengthenData data fail, with id: " + _nCompId); 
                return;
            }

            BeSelected = bSelected;

            #region icon
            if (m_spCompIcon != null)
            {
                SetIcon(m_spCompIcon, data.nIcon);
            }
            #endregion

            #region name
            if (m_lbName != null)
            {
                // The name label is always cleared here rather than filled from the data.
                SetLabelText(m_lbName, string.Empty);
            }
            #endregion

            #region level
            if (m_lbLv != null)
            {
                m_lbLv.gameObject.SetActive(true);

                RENLABEX.Game.CTemplateStrengthenComponent componentInfo = null;
                // A component missing from DicComponentInfo is shown as level 0.
                if (m_iMainDesigner.StrengthenFunctionInfo.DicComponentInfo.ContainsKey(_nCompId))
                    componentInfo = m_iMainDesigner.StrengthenFunctionInfo.DicComponentInfo[_nCompId];

                int lv = componentInfo == null ? 0 : componentInfo.Level;

                // If the first SetUp shows level 3, no effect plays; a later SetUp with level 4
                // plays it, and one with level 3 again does not. Release resets m_nLv and the
                // first-setup flag, so the first SetUp after reuse never plays the effect.
                if ((lv > m_nLv) && !m_bFirstSetUp )
                {
                    //play the effect
                    if (m_goUpgradeEffectAttachment != null)
                    {
                        // Switching the effect off and then on restarts it even if it is still
                        // active from an earlier upgrade.
                        m_goUpgradeEffectAttachment.SetActive(false);
                        m_goUpgradeEffectAttachment.SetActive(true);
                    }
                }

                m_nLv = lv;
                m_lbLv .text = "Lv " + lv;
            }
            #endregion

            BeLock = m_iMainDesigner.StrengthenFunctionInfo.IsCompLock(_nCompId);

            if (m_objBtn != null)
            {
                // Assigning onClick instead of adding to it keeps repeated SetUp calls from
                // stacking handlers.
                UIEventListener.Get(m_objBtn).onClick = OnClick;
            }

            // From here on, level rises count as upgrades.
            m_bFirstSetUp = false;
        }

        public override void Release()
        {
            m_nLv = 0;
            m_nCompId = 0;
            m_bLock = true;
            m_bFirstSetUp = true;
            m_iMainDesigner = null;

            if (m_spCompIcon != null)
            {
                // Clearing the atlas and sprite name keeps the old icon from showing on a reused
                // slot.
                m_spCompIcon.atlas = null;
                m_spCompIcon.spriteName = string.Empty;
            }
            if (m_objLock != null)
            {
                m_objLock.SetActive(false);
            }
            if (m_objBtn != null)
            {
                // Removing the handler stops a released slot from forwarding clicks with a zero
                // id.
                UIEventListener.Get(m_objBtn).onClick = null;
            }
            if (m_lbName != null)
            {
                m_lbName.text = string.Empty;
            }
            if (m_lbLv != null)
            {
                m_lbLv.text = string.Empty;
            }
            BeSelected = false;

            if (m_goUpgradeEffectAttachment != null)
            {
                m_goUpgradeEffectAttachment.SetActive(false);
            }

            base.Release();
        }

        void OnClick(GameObject _obj)
        {
            if (m_iMainDesigner != null)
            {
                // Clicks before the first successful SetUp or after Release have no main designer
                // and are ignored.
                m_iMainDesigner.OnClickComp(m_nCompId);
            }
        }
    }
}
