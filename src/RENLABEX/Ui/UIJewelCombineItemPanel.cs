/*
 * Draws one cell of the combine list for a single JewelData: InitData fills the icon, quality
 * frame, name, first property and the combine count from the first cost material. A click on the
 * cell passes the panel itself through OnClickJewlItem, and the window then reads JewelStructure
 * from it. SetSelect drives the selection toggle, and Release drops the click handler so a pooled
 * cell stops calling its old window.
 */
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UIJewelCombineItemPanel : NGUIPanelBase 
    {
        [ SerializeField, Header("选中Icon") ]
        private RenlabexUISprite m_JewelSelect;

        [ SerializeField, Header("宝石Icon") ]
        private UISprite m_JewelIcon;

        [ SerializeField, Header("宝石品质") ]
        private UISprite m_JewelQuality;

        [ SerializeField, Header("宝石名称") ]
        private UILabel m_JewelName;

        [ SerializeField, Header("宝石属性") ]
        private UILabel m_JewelProperty;

        [ SerializeField, Header("可合成") ]
        private GameObject m_JewelCombineObj;

        [ SerializeField, Header("没有足够的材料") ]
        private GameObject m_NotEnoughMaterial;

        [ SerializeField, Header("可合成数量") ]
        private UILabel m_JewelCombineNum;

		[ SerializeField, Header("宝石点击按钮") ]
		private GameObject m_JewelBtn;

		[ SerializeField, Tooltip("选择的toggle") ]
		private UIToggle m_uiSelectToggle;
	

        public delegate void OnClickJewlItemHandle(UIJewelCombineItemPanel vCombineItem);
        /// <summary>
        /// Holds the data from the last successful InitData call; the window reads it when this
        /// cell is clicked.
        /// </summary>
        public JewelData JewelStructure;
        public OnClickJewlItemHandle OnClickJewlItem = null;
        UIJewelCombineLogic CombineLogic;
        ItemBaseData ItemStructure;
        public override void Init()
        {
            CombineLogic = base.UiLogic as UIJewelCombineLogic;

			if (m_uiSelectToggle!=null) {
				// Set before base.Init so the toggle does not start switched on; the window turns
				// it on later through SetSelect.
				m_uiSelectToggle.startsActive = false;
			}

            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        public override void Release()
        {
            // Clearing the handler makes OnClickJewel do nothing while the cell sits in the pool.
            OnClickJewlItem = null;
            base.Release();
        }


        public void SetSelect(float ap)
        {
			if (m_uiSelectToggle != null) {
				// Only a value of exactly 1 switches the toggle on; 0 and any other value switch
				// it off.
				m_uiSelectToggle.Set(ap==1f);
			}
        }

        /// <summary>
        /// 初始化宝石数据
        /// </summary>
        /// <param name="vData">宝石数据</param>
        public void InitData(JewelData vData)
        {
            if (vData == null)
            {
                // A null argument leaves the earlier jewel's content in place.
                return;
            }
            JewelStructure = vData;
            // If the item id has no entry, none of the widgets are filled and the click is not
            // hooked up.
            if (ItemBaseData.Dict.TryGetValue(JewelStructure.JewelItemID, out ItemStructure))
            {
                SetIcon(m_JewelIcon, ItemStructure.icon);
                if (m_JewelQuality != null)
                {
                    SetQualityIcon(m_JewelQuality, ItemStructure.quality);
                }
                if (m_JewelSelect != null)
                {
                    SetQualityBackground(m_JewelSelect, ItemStructure.quality);
                }
                m_JewelName.text = TxtData.GetItemNameFormatedByQuality(ItemStructure.quality, ItemStructure.name);

                // Only the first property is shown, as its name text plus "+" and the value, e.g.
                // a value of 50 shows "…+50".
                IdAndIntValue _Property = JewelStructure.JewelProperties[0];
                PropertyData _PropertyData = null;
                if (PropertyData.Dict.TryGetValue(_Property.nID,out _PropertyData))
                {
                    m_JewelProperty.text = _PropertyData.clt_show +"+" + _Property.nValue;
                }
                IdAndIntValue _Material = JewelStructure.CostMaterials[0];
                int _MeNumber = CombineLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(_Material.nID);
                // The same rule as the window's right side: 7 owned at 3 each shows the combinable
                // marker with 2, while fewer than 3 shows the not-enough marker.
                if (_MeNumber >= _Material.nValue)
                {
                    CommonDesigner.SetObjectVisable(m_JewelCombineObj, true);
                    CommonDesigner.SetObjectVisable(m_NotEnoughMaterial, false);
                    int _CombineNumber = _MeNumber / _Material.nValue;
                    m_JewelCombineNum.text = _CombineNumber.ToString();
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_JewelCombineObj, false);
                    CommonDesigner.SetObjectVisable(m_NotEnoughMaterial, true);
                }

				ToolsForUI.AddClickEvent (m_JewelBtn, OnClickJewel);
            }
        }


        void SetQualityBackground(UISprite background, int quality)
        {
            if (background == null)
            {
                return;
            }
            // Qualities 2 to 5, 7, 8 and 100 each get their own sprite; any other value, including
            // 1 and 6, falls through to the default.
            switch (quality)
            {
                case 2://绿色
                    SetIcon(background, 91202757);
                  break;
                case 3://蓝色
                    SetIcon(background, 91202758);
                  break;
                case 4://紫色
                    SetIcon(background, 91202759);
                  break;
                case 5://橙色
                    SetIcon(background, 91202760);
                  break;
              case 100:
                    SetIcon(background, 91202761);
                  break;
                case 7:
                    SetIcon(background, 91204320);
                    break;
                case 8:
                    SetIcon(background, 91204321);
                    break;
                default://白色
                    SetIcon(background, 91202756);
                    break;
            }
        }

        void OnClickJewel(GameObject vObj)
        {
            // Does nothing when no handler is attached, as after Release.
            if (OnClickJewlItem != null)
            {
                OnClickJewlItem(this);
            }
        }
    }
}
