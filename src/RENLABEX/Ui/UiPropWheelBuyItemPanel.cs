/*
 * Shows one purchase entry, with an icon set from the entry's id and a description looked up from
 * its value.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Engine;
using message;

namespace RENLABEX.Ui
{
    public class UiPropWheelBuyItemPanel : NGUIPanelBase
    {
        [SerializeField, Header("充值图")]
        UISprite m_uiBGSprite;

        [SerializeField, Header("充值描述")]
        UILabel m_uiDes;

        public override void Init()
        {
            base.Init();
        }
        public override void Release()
        {
            base.Release();
        }
        /// <summary>
        /// m_uiDes is optional, but the icon is set whether or not it is present.
        /// </summary>
        public void SetData(IdAndIntValue info)
        {
            SetIcon(m_uiBGSprite, info.nID);
            if (m_uiDes != null)
            {
                m_uiDes.text = CTools.GetTextByStrID(info.nValue);
            }
        }
    }
}
