/*
 * Shows a small tip window with a text, a show type, an optional anchor transform and a show time.
 * Each ShowMiniWindow overload sets these values and then opens the window; the id overload takes
 * the text from the item's description. Open returns early while the window is showing, so a call
 * made while the tip is visible only updates the stored values.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiCurrencyTipLogic : BomberUiLogicBase
    {

        private const string const_strCurrencyTipPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleInfoWindow_RoleCurrency_StaminaTips.prefab";

        private string m_strValue;
        public Transform traPoint { get; private set; }
        public string strValue { get { return m_strValue; } }
        public int nShowTime { get; private set; }
        public E_CurrencyTipShowType CurrencyTipShowType { get { return eCurrencyTipShowType; } }

        public override void Open()
        {
            if (IsShowing)
            {
                return;
            }

            AddNeedResources(const_strCurrencyTipPath, TUiResourceType.EUi, false);
            base.Open();
        }

        /// <summary>
        /// Stays DefaultPressShow until an overload sets another type.
        /// </summary>
        E_CurrencyTipShowType eCurrencyTipShowType = E_CurrencyTipShowType.DefaultPressShow;

        public override void Close()
        {
            // The anchor is dropped on close, so the next tip has no anchor unless one is passed.
            traPoint = null;
            base.Close();
        }

        /// <summary>
        /// Only the text and show type are set here; nShowTime and traPoint keep their earlier
        /// values.
        /// </summary>
        public void ShowMiniWindow(string strTxt)
        {
            m_strValue = strTxt;
            eCurrencyTipShowType = E_CurrencyTipShowType.DefaultPressShow;
            Open();
        }
        public void ShowMiniWindow(string strTxt, E_CurrencyTipShowType eType, Transform _traPoint = null, int _nShowTime = 3)
        {
            m_strValue = strTxt;
            eCurrencyTipShowType = eType;
            nShowTime = _nShowTime;
            traPoint = _traPoint;
            Open();
        }

        public void ShowMiniWindow(int nItemID, E_CurrencyTipShowType eType,Transform _traPoint = null,int _nShowTime = 3)
        {
            Data.ItemBaseData item = null;
            // An unknown id or a null row leaves the previous text in place.
            if (Data.ItemBaseData.Dict.TryGetValue(nItemID, out item))
            {
                if (item != null)
                {
                    m_strValue = item.desc;
                }
            }

            traPoint = _traPoint;
            eCurrencyTipShowType = eType;
            nShowTime = _nShowTime;
            Open();
        }
    }
}
