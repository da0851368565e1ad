/*
 * Shows one five-element gem in a combine list and reports clicks on it to whoever owns the list.
 * InitData looks up the gem's item config by item ID and fills in the icon, quality sprite,
 * selection frame, name and up to two property lines. It then merges the recipe's material
 * requirements and checks them against the player's item counts. From that it decides which of two
 * state objects to show and how many combines are possible. Init must run first to hook the click
 * button. Clicks go out through the OnClickJewlItem delegate, which the owner assigns and Release
 * clears.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureItemCombinePanel : NGUIPanelBase
    {

        [SerializeField][Header("选中Icon")]private RenlabexUISprite m_JewelSelect;
        [SerializeField][Header("宝石Icon")]private UISprite m_JewelIcon;
        [SerializeField][Header("宝石品质")]private UISprite m_JewelQuality;
        [SerializeField][Header("宝石名称")]private UILabel m_JewelName;
        [SerializeField][Header("宝石属性")]private UILabel m_JewelProperty;
        [SerializeField][Header("宝石属性二")]private UILabel m_JewelPropertyTwo;
        [SerializeField][Header("可合成")]private GameObject m_JewelCombineObj;
        [SerializeField][Header("没有足够的材料")]private GameObject m_NotEnoughMaterial;
        [SerializeField][Header("可合成数量")]private UILabel m_JewelCombineNum;
        [SerializeField][Header("宝石点击按钮")]private GameObject m_JewelBtn;

        [SerializeField][Tooltip("选择的toggle")]
        private UIToggle m_uiSelectToggle;

        //五行宝石数据
        public FiveElementsGemData JewelStructure;
		public delegate void OnClickJewlItemHandle(UiNationalTreasureItemCombinePanel vCombineItem);
		/// <summary>
		/// Called with this panel when the gem button is clicked; stays null until the owning code
		/// assigns it.
		/// </summary>
		public OnClickJewlItemHandle OnClickJewlItem;
        private UiNationalTreasureJewelCombineLogic m_Logic;
        
        //物品数据
        private RENLABEX.Data.ItemBaseData ItemStructure;
        private UiNationalTreasureJewelCombineLogic m_iLogic;

        public override void Init()
        {
            base.Init();

            if (UiLogic != null)
            {
                m_iLogic = UiLogic as UiNationalTreasureJewelCombineLogic;
            }

            // Clicks on the gem button go to OnClickJewel, which forwards them to OnClickJewlItem.
            ToolsForUI.AddClickEvent(m_JewelBtn, OnClickJewel);

            if (m_uiSelectToggle != null)
            {
                // The toggle component is switched off, so the selected look comes only from
                // SetSelect.
                m_uiSelectToggle.enabled = false;
            }
        }

        /// <summary>
        /// 界面去掉初始化需要还原内容
        /// </summary>
        public override void Release()
        {
            // Dropping the delegate stops a released panel from calling back into its former
            // owner.
            OnClickJewlItem = null;

            if (m_iLogic != null)
            {
                m_iLogic = null;
            }

            base.Release();
        }

        /// <summary>
        /// Each call redraws the whole cell from vData and leaves it unselected; nIndex is not read
        /// here.
        /// </summary>
        public void InitData(FiveElementsGemData vData, int nIndex)
        {
            if (vData == null)
            {
                // Null data returns early and leaves whatever the cell showed before.
                return;
            }

            JewelStructure = vData;

            // If the item ID has no config entry, nothing below runs and the labels and state
            // objects keep their old values.
            if (ItemBaseData.Dict.TryGetValue(JewelStructure.nItemID, out ItemStructure))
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

                // A null property list leaves both property labels untouched, and so does a
                // property ID missing from PropertyData.
                if (JewelStructure.ltProperties != null)
                {
                    if (JewelStructure.ltProperties.Count > 0)
                    {
                        IdAndIntValue One = JewelStructure.ltProperties[0];
                        PropertyData TempData = null;
                        if (PropertyData.Dict.TryGetValue(One.nID, out TempData))
                        {
                            m_JewelProperty.text = TempData.clt_show + "+" + One.nValue;
                        }
                    }
                    else
                    {
                        m_JewelProperty.text = string.Empty;
                    }
                    if (JewelStructure.ltProperties.Count > 1)
                    {
                        IdAndIntValue Two = JewelStructure.ltProperties[1];
                        PropertyData TempData = null;
                        if (PropertyData.Dict.TryGetValue(Two.nID, out TempData))
                        {
                            m_JewelPropertyTwo.text = TempData.clt_show + "+" + Two.nValue;
                        }
                    }
                    else
                    {
                        m_JewelPropertyTwo.text = string.Empty;
                    }
                }

                bool IsCanCombine = false;
                // Repeated material IDs are summed, e.g. [(A,2),(A,1),(B,4)] becomes {A:3, B:4},
                // so each material is checked once against its full need.
                Dictionary<int, int> SameIndex = new Dictionary<int, int>();
                if (JewelStructure.ltSynthesisItem != null)
                {
                    foreach (var ItemSub in JewelStructure.ltSynthesisItem)
                    {
                        if (SameIndex.ContainsKey(ItemSub.nID))
                        {
                            SameIndex[ItemSub.nID] += ItemSub.nValue;
                        }
                        else
                        { 
                            SameIndex.Add(ItemSub.nID,ItemSub.nValue);
                        }
                    }
     
                    // Starting at int.MaxValue lets the first material's quotient become the
                    // running minimum.
                    var FitNumInExpMax = int.MaxValue; 
                    foreach (var o in SameIndex)
                    {
                        var OwmerNum = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(o.Key, true);
                        // The first material the player has too few of sets the flag and stops the
                        // loop, so the count shown is the minimum over the materials checked so
                        // far.
                        if(OwmerNum < o.Value)
                        {
                            IsCanCombine = true;
                            break;
                        }
                        // Integer division gives the combines this material alone allows, e.g. 7
                        // owned of A needing 3 gives 2, and 9 of B needing 4 gives 2, so the label
                        // shows 2.
                        int nNum = OwmerNum/o.Value;
                        if (FitNumInExpMax > nNum)
                        {
                            FitNumInExpMax = nNum;
                        }
                    }
                    // The flag is true when a material is short, so a true value hides
                    // m_JewelCombineObj and shows m_NotEnoughMaterial.
                    ToolsForUI.FastSetActive(m_JewelCombineObj, !IsCanCombine);
                    ToolsForUI.FastSetActive(m_NotEnoughMaterial, IsCanCombine);
                    m_JewelCombineNum.text = FitNumInExpMax.ToString();
                }
                else
                {
                    // A gem with no material list hides both state objects and blanks the count.
                    ToolsForUI.FastSetActive(m_JewelCombineObj, false);
                    ToolsForUI.FastSetActive(m_NotEnoughMaterial, false);
                    m_JewelCombineNum.text = string.Empty;
                }

                // Every refresh clears the selection frame; the owner reselects through SetSelect.
                SetSelect(false);
            }
        }

		public void SetSelect(bool bSelect)
		{
            ToolsForUI.FastSetActive(m_JewelSelect, bSelect);
		}

        /// <summary>
        /// Quality values 2, 3, 4, 5, 7, 8 and 100 each pick their own frame sprite, and every
        /// other value uses the default sprite; a null sprite does nothing.
        /// </summary>
        private void SetQualityBackground(UISprite background, int quality)
        {
            if (background == null)
            {
                return;
            }

            switch(quality)
            {

                //滤镜选中框
                case 2:
                    SetIcon(background, 91202757);
                    break;
                case 3:
                    SetIcon(background, 91202758);
                    break;
                case 4:
                    SetIcon(background, 91202759);
                    break;
                case 5:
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
                default:
                    SetIcon(background, 91202756);
                    break;
            }
        }

        private void OnClickJewel(GameObject vObj)
        {
            if (OnClickJewlItem != null)
            {
                OnClickJewlItem(this);
            }
        }
    }
}
