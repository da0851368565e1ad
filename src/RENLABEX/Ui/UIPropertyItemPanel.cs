/*
 * Shows one property row: an icon and display name looked up from the property table by id, the
 * integer value from the pair, and a background that alternates in pairs of rows.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 异能属性界面属性Item
    /// </summary>
    public class UIPropertyItemPanel : NGUIPanelBase
    {
        //--属性Icon
        [SerializeField]
        [Header("属性Icon")]
        UISprite m_PropertyIcon;
        //--属性名称
        [SerializeField]
        [Header("属性名称")]
        UILabel m_PropertyName;
        //--属性值
        [SerializeField]
        [Header("属性值")]
        UILabel m_PropertyValue;
        //--背景Obj
        [SerializeField]
        [Header("背景Obj")]
        GameObject m_BgObj;

        IdAndIntValue KeyValueItem;
        UISecondJobLogic SecondeLogic;
        PropertyData PropertyStateData;

        public override void Init()
        {
            SecondeLogic = this.UiLogic as UISecondJobLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        public override void Release()
        {
            base.Release();
        }
        /// <summary>
        /// A null pair, or an id missing from the PropertyData table, leaves the icon, labels and
        /// background as they were.
        /// </summary>
        public  void InitData(IdAndIntValue vKeyValueItem, int nIndex)
        {
            if (vKeyValueItem == null)
            {
                return;
            }
            KeyValueItem = vKeyValueItem;
            if (LiteExtra.AData<PropertyData>.Dict.TryGetValue(KeyValueItem.nID, out PropertyStateData))
            {
                this.SetIcon(m_PropertyIcon, PropertyStateData.icon_id);
                m_PropertyName.text = PropertyStateData.clt_show;
                // The raw nValue is printed as is, so a value of 120 shows "120".
                m_PropertyValue.text = KeyValueItem.nValue.ToString();
                if (m_BgObj == null)
                {
                    return;
                }
                //--奇数行设置背景
                if (nIndex / 2 % 2 == 0)
                {
                    CommonDesigner.SetObjectVisable(m_BgObj, true);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_BgObj, false);
                }
            }
        }
    } 
}
