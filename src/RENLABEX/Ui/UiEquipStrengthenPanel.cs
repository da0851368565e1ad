/*
 * Shows one property row: an icon and the value of a CEquipItemPropInfo, plus an effect object
 * that starts hidden. SetData finds the property's PropertyData by id and uses it to pick the icon
 * and to register a long-press listener on the clicker, which passes that data to the caller's
 * callback. For an unknown id the icon is not changed and no listener is registered, but the value
 * label is still set. ShowEffect shows the effect, and Release stops and clears the long press.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiEquipStrengthenPanel
        : NGUIPanelBase
    {
        public UISprite m_aIcon;
        public UILabel m_aLabel;
        public GameObject m_objClicker;
        public GameObject m_objEffect;

        public override void Init()
        {
            if (m_objEffect != null)
                m_objEffect.gameObject.SetActive(false);

            base.Init();
        }

        public void SetData(CEquipItemPropInfo aProp, Action<bool, PropertyData> longPressCallBack)
        {
            PropertyData aData = null;

            if (AData<PropertyData>.Dict.TryGetValue(aProp.nPropId, out aData))
            {
                SetIcon(m_aIcon, aData.icon_id);

                if (m_objClicker)
                {
                    ToolsForUI.AddLongPressEventListener(m_objClicker, longPressCallBack, aData);
                }
            }

            if (m_aLabel != null)
            {
                m_aLabel.text = aProp.fPropValue.ToString();
            }

            if (m_objEffect)
            {
                m_objEffect.SetActive(false);
            }
        }

        public void ShowEffect()
        {
            if (m_objEffect)
            {
                m_objEffect.SetActive(true);
            }
        }

        public override void Release()
        {
            if (m_objClicker)
            {
                ToolsForUI.StopCurrLongPressAndClear(m_objClicker);
            }

            base.Release();
        }
    }
}
