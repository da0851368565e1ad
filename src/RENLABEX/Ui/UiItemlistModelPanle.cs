/*
 * One cell of the item list. SetData fills the name, power, icon, quality frame and count from a
 * CItemBaseInfo, and sets a red point from a quality comparison. Clicking the box selects the
 * cell's model data on the shared logic. A long press of 0.5f opens a tips window for the item,
 * with the count read from the item logic. SetTogger switches the box's UIToggle, which the list
 * window uses to mark the first cell. UiLogic must be assigned before Init, which casts it.
 */
using RENLABEX.Ui;
using UnityEngine;
using RENLABEX.Data;
using LiteCommon;
using RENLABEX.Game;

//此界面是技能纹章背景
namespace RENLABEX.Ui
{
    public class UiItemlistModelPanle : UiItemCommonPanelBase
    {
        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("名字")]
        public UILabel m_uiTipsName;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("战斗力")]
        public UILabel m_uiTipsGS;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("物品数量")]
        public UILabel m_uiTipsNember;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("物品图标")]
        public RenlabexUISprite m_uiIcon;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("物品品质")]
        public RenlabexUISprite m_uiBG;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("上箭头")]
        public GameObject m_uiUp;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("下箭头")]
        public GameObject m_uiDown;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("按钮")]
        public GameObject m_uiBotton;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("box")]
        public GameObject m_uiBoxBotton;

        private UiCommonListWindowLogic m_Logic;

        /// <summary>
        /// Null until SetData runs. The click and long-press handlers do nothing while it is null.
        /// </summary>
        private CItemBaseInfo m_aItemBaseInfo;

        /// <summary>
        /// The ID passed to SetData. It is looked up in ItemBaseData to decide the red point.
        /// </summary>
        private int m_nItemId;


        private UiCommonRedPointPanel m_uiRedPointPanel;


        //! 界面实例化的时候会执行这个方法
        //! Method Description: Init Ui
        public override void Init()
        {
            m_Logic = (UiCommonListWindowLogic)this.UiLogic;
            base.Init();
            if(m_uiBoxBotton != null)
            {
                UIEventListener.Get(m_uiBoxBotton).onClick = BottonDown;

                // The same box receives both the click handler and a long-press listener with a
                // 0.5f threshold.
                ToolsForUI.AddLongPressEventListener(this.m_uiBoxBotton.gameObject, OnPressSlot, 0.5f);
            }

            if (m_uiBotton != null)
            {
                // The extra button starts hidden.
                m_uiBotton.gameObject.SetActive(false); 
            }
        }

        /// <summary>
        /// Looked up lazily and cached once found. If the component is absent, each access repeats
        /// GetComponent and returns null, so callers check for null.
        /// </summary>
        public UiCommonRedPointPanel RedPointPanel
        {
            get
            {
                if (m_uiRedPointPanel == null)
                {
                    m_uiRedPointPanel = this.gameObject.GetComponent<UiCommonRedPointPanel>();
                }

                return m_uiRedPointPanel;
            }
        }

        /// <summary>
        /// Acts only when the argument is true and the cell's model data has a positive iId. It
        /// builds a fresh CNormalItemInfo for that id, with nCount taken from
        /// GetItemCountIgnoreBind, and opens it in a new tips logic each time.
        /// </summary>
        void OnPressSlot(bool aArmSlotInfo)
        {
            if (aArmSlotInfo)
            {
                if (m_aItemBaseInfo == null)
                {
                    return;
                }
                if (m_aItemBaseInfo.aModelData.iId > 0)
                {

                    int itemnumber = m_Logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_aItemBaseInfo.aModelData.iId);
                    CItemBaseInfo itemInfo = new CNormalItemInfo(m_aItemBaseInfo.aModelData.iId);
                    itemInfo.nCount = itemnumber;
                    UiItemCompareDiffBackgroundLogic uiTipsLogic = new UiItemCompareDiffBackgroundLogic(m_Logic.MoudlePlay);
                    uiTipsLogic.OpenWithItemInfo(itemInfo,
                             false, true, false, false, true, true);
                }
            }
        }

        /// <summary>
        /// Selecting through the logic triggers the logic's selection callback, which the detail
        /// panel registers.
        /// </summary>
        private void BottonDown(GameObject go)
        {
            if(m_aItemBaseInfo != null)
            {
                m_Logic.SetSelected(m_aItemBaseInfo.aModelData);
            }
        }

        //! 界面删除的时候会调用这个方法
        //! Method Description: Release Ui
        public override void Release()
        {
            base.Release();
        }

        public void SetTogger(bool key)
        {
            if(m_uiBoxBotton != null)
            {
                // Nothing happens if the box has no UIToggle.
                UIToggle aToggle = m_uiBoxBotton.GetComponent<UIToggle>();
                if(aToggle != null)
                {
                    aToggle.Set(key);
                }
            }
        }

        /// <summary>
        /// Maps a quality value to a background sprite id. Qualities 2 to 5, 7, 8 and 100 each have
        /// their own case, and any other value, such as 0, 1 or 6, uses the default. For example,
        /// quality 4 takes case 4 and quality 6 falls to the default.
        /// </summary>
        private void SetQualityBackground(UISprite background, int quality)
        {
            if (!background)
            {
                return;
            }

            switch (quality)
            {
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
        /// <summary>
        /// ItemBase is dereferenced without a check and must not be null. Both arrows are hidden on
        /// every call.
        /// </summary>
        public void SetData(int ID,CItemBaseInfo ItemBase)
        {
            m_nItemId = ID;
            m_aItemBaseInfo = ItemBase;
            if (m_uiDown != null)
            {
                m_uiDown.gameObject.SetActive(false);
            }
            
            if(m_uiUp != null)
            {
                m_uiUp.gameObject.SetActive(false);
            }
            if (m_uiTipsGS != null)
            {
                // The power label shows the model data's para4 value.
                m_uiTipsGS.text = m_aItemBaseInfo.aModelData.para4.ToString();
            }
            
            // Red point rule: it is turned off only when ID is positive, exists in
            // ItemBaseData.Dict, and its quality is at least the item's nQuality. For example, a
            // stored quality of 3 against nQuality 5 turns it on, while 5 against 5 turns it off.
            // An ID of zero or below, or an unknown ID, turns it on.
            if(m_nItemId > 0)
            {
                ItemBaseData aItemBaseData = null;
                ItemBaseData.Dict.TryGetValue(m_nItemId,out aItemBaseData);
                if(aItemBaseData != null)
                {
                    if (aItemBaseData.quality < m_aItemBaseInfo.nQuality)
                    {
                        if (RedPointPanel != null)
                        {
                            RedPointPanel.RedPointStateChange(true);
                        }
                    }
                    else
                    {
                        if (RedPointPanel != null)
                        {
                            RedPointPanel.RedPointStateChange(false);
                        }
                    }
                }
                else
                {
                    if (RedPointPanel != null)
                    {
                        RedPointPanel.RedPointStateChange(true);
                    }
                }
            }
            else
            {
                if (RedPointPanel != null)
                {
                    RedPointPanel.RedPointStateChange(true);
                }
            }

            if (m_uiTipsName != null)
            {
                // The name is formatted according to the item's nQuality.
                m_uiTipsName.text = TxtData.GetItemNameFormatedByQuality(ItemBase.nQuality, ItemBase.GetName());
            }

            if (m_uiIcon != null)
            {
                // Uses the first icon entry, so _icon must have at least one element.
                SetIcon(m_uiIcon, ItemBase.aModelData._icon[0]);
            }


            if (m_uiBG != null)
            {
                SetQualityIcon(m_uiBG, ItemBase.aModelData.quality);
            }

            // Every cell starts unchecked. The list window turns cell 0 on after the refresh.
            SetTogger(false);
            if (m_Logic != null)
            {
                if (m_uiTipsNember != null)
                {
                    // The count is shown as "X" plus nCount, for example "X12". This label is set
                    // only when the logic was assigned in Init.
                    m_uiTipsNember.text = "X" + ItemBase.nCount;
                }

            }
        }
    }
}
