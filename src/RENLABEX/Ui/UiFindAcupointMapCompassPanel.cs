/*
 * Shows one selectable item slot in the compass picker: an icon greyed out when it cannot be used,
 * a quality frame, a toggle for the current choice, and a click that reports this panel to the
 * caller. Three SetData overloads fill it. The held-item overload shows the count and hides the
 * plus sign. The template overload blanks the count and shows the plus sign. The item-id overload
 * looks the id up in ItemBaseData.Dict and hands the result to the template overload. Each of the
 * first two stores its source in its own public field for the caller to read back.
 */
using LiteExtra;
using RENLABEX.Data;
using Debug = LiteCommon.BLog;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiFindAcupointMapCompassPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Tooltip("图标")] 
        private RenlabexUISprite m_aSprite;
        [SerializeField]
        [Tooltip("单选框")] 
        private UIToggle m_aToggle;
        [SerializeField]
        [Tooltip("点击按钮")]
        private GameObject m_objBtn;
        [SerializeField]
        [Tooltip("数量")]
        private UILabel m_aNumberLabel;
        [SerializeField]
        [Tooltip("品质框")]
        UISprite m_Quality;
        [SerializeField]
        [Tooltip("+号")]
        GameObject m_uiAdd;

        /// <summary>
        /// Set only by the held-item overload and cleared in Release; m_aInfoData is set by the
        /// template overload and is not cleared there.
        /// </summary>
        public RENLABEX.Game.CItemBaseInfo m_aInfoModel;
        public ItemBaseData m_aInfoData;

        /// <summary>
        /// Only ever checks the toggle, whereas SetData can also uncheck it.
        /// </summary>
        public void SetSelect()
        {
            if (m_aToggle != null)
            {
                m_aToggle.Set(true);
            }
        }

        public void SetData(RENLABEX.Game.CItemBaseInfo aInfo, bool bCanUse, bool bChoose, System.Action<UiFindAcupointMapCompassPanel> callBack)
        {
            m_aInfoModel = aInfo;
            if (m_aSprite)
            {
                SetIcon(m_aSprite, aInfo.aModelData.icon);
                m_aSprite.gray = !bCanUse;
            }
            CommonDesigner.SetObjectVisable(m_uiAdd, false);
            if (m_aToggle)
            {
                // Allowing none for this one call lets Set(false) uncheck the toggle even when it
                // is the only checked option in its group; switching it back to false then stops
                // the user from clicking it off.
                m_aToggle.optionCanBeNone = true;
                m_aToggle.Set(bChoose);
                m_aToggle.optionCanBeNone = false;
            }
            if (m_objBtn)
            {
                // Re-assigning onClick replaces the handler bound by any earlier SetData, so
                // reusing the slot does not stack callbacks; the closure passes this panel, not
                // the data, so the caller reads the stored field.
                UIEventListener.VoidDelegate bc = a =>
                {
                    if (callBack != null)
                    {
                        callBack(this);
                    }
                };
                UIEventListener.Get(m_objBtn).onClick = bc;
            }
            if (m_aNumberLabel)
            {
                m_aNumberLabel.text = aInfo.nCount.ToString();
            }
            if (m_Quality != null)
            {
                SetQualityIcon(m_Quality, aInfo.aModelData.quality);
            }
        }

        public void SetData(ItemBaseData aInfo, bool bCanUse, bool bChoose, System.Action<UiFindAcupointMapCompassPanel> callBack)
        {
            m_aInfoData = aInfo;
            if (m_aSprite)
            {
                SetIcon(m_aSprite, aInfo.icon);
                m_aSprite.gray = !bCanUse;
            }
            CommonDesigner.SetObjectVisable(m_uiAdd, true);
            if (m_aToggle)
            {
                m_aToggle.optionCanBeNone = true;
                m_aToggle.Set(bChoose);
                m_aToggle.optionCanBeNone = false;
            }
            if (m_objBtn)
            {
                // Same single-handler binding as the held-item overload, reporting this panel to
                // the callback.
                UIEventListener.VoidDelegate bc = a =>
                {
                    if (callBack != null)
                    {
                        callBack(this);
                    }
                };
                UIEventListener.Get(m_objBtn).onClick = bc;
            }
            if (m_aNumberLabel)
            {
                // Template data carries no count, so the label is blanked rather than left showing
                // an earlier number.
                m_aNumberLabel.text = ""; 
            }
            if (m_Quality != null)
            {
                SetQualityIcon(m_Quality, aInfo.quality);
            }
        }

        public void SetData(int aItemID, bool bCanUse, bool bChoose, System.Action<UiFindAcupointMapCompassPanel> callBack)
        {
            RENLABEX.Data.ItemBaseData aInfo;
            
            // A missing id or a null entry only logs an error, leaving the panel's earlier
            // contents and click handler as they were.
            if (RENLABEX.Data.ItemBaseData.Dict.TryGetValue(aItemID, out aInfo)
                    && aInfo != null)
            {
                SetData(aInfo, bCanUse, bChoose, callBack);
            }
            else
            {
                Debug.E("物品" + aItemID + "没有找到");
            }
        }

        public override void Release()
        {
            // Only the held-item reference is dropped here before the base release.
            m_aInfoModel = null;
            base.Release();
        }
    }
}
