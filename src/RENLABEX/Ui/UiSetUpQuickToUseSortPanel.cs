/*
 * A category tab entry in the quick-use setup list, built on a toggle with a name, an icon and a
 * quality background. Both public SetUp overloads with a type record the icon's current colour as
 * its main tint, store the type and click delegate, and set the name from a text id. They then
 * draw the icon, and bind the toggle's GameObject click to OnClickSort, which reports the stored
 * type to the delegate. The icon-id overload always darkens the icon and uses quality 0, while the
 * item overload keeps the recorded tint and uses the item's quality. Release puts the recorded
 * tint back on the icon.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 道具页签条目
    /// </summary>
    public class UiSetUpQuickToUseSortPanel :UiItemCommonPanelBase
    {
        #region 变量区
        //物品分类的Toggle
        [SerializeField, Tooltip("物品分类的Toggle")]
        private UIToggle m_uiItemToggle = null;

        //物品分类的名字
        [SerializeField, Tooltip("物品分类的名字")]
        private UILabel m_uiItemName = null;

        //物品分类的图标
        [SerializeField, Tooltip("物品分类的图标")]
        private UISprite m_uiItemIcon = null;

        //物品分类的背景
        [SerializeField, Tooltip("物品分类的背景")]
        private UISprite m_uiItemBg = null;

        /// <summary>
        /// 点击快捷条目的代理
        /// </summary>
        public DelegateOnClickSort EventOnClickSort=null;

        /// <summary>
        /// 点击快捷条目的代理的参数
        /// </summary>
        /// <param name="nType">条目的类别</param>
        public delegate void DelegateOnClickSort(int nType);

        /// <summary>
        /// Read from the icon in SetUp and put back in Release and by SetUpGrey(true).
        /// </summary>
        private Color m_MainTint;

        //设置物品的类型
        private int m_nType = -1;
        #endregion
        #region 方法区
        /// <summary>
        /// 设置物品条目
        /// </summary>
        /// <param name="nType">条目的类别</param>
        /// <param name="nIconId">图标Id</param>
        /// <param name="nName">名字Id</param>
        /// <param name="_event">点击快捷条目的代理</param>
        public void SetUp(int nType, int nIconId, int nName, DelegateOnClickSort _event)
        {
            if (m_uiItemIcon != null)
            {
                // The tint is captured before the icon is redrawn, because SetUpGrey may change
                // the colour afterwards.
                m_MainTint = m_uiItemIcon.color;
            }
            m_nType = nType;

            EventOnClickSort = _event;

            if (m_uiItemName != null)
            {
                m_uiItemName.text =CTools.GetTextByStrID(nName);
            }

            // The icon-id path passes false to SetUpGrey, which darkens the icon, and uses quality
            // 0 for the background.
            SetUp(nIconId);

            if (m_uiItemToggle != null)
            {
                // The click is bound on the toggle's GameObject, and assigning onClick replaces
                // any handler set by an earlier SetUp.
                UIEventListener.Get(m_uiItemToggle.gameObject).onClick = OnClickSort;
            }
        }
        /// <summary>
        /// 设置物品条目
        /// </summary>
        /// <param name="nType">条目的类别</param>
        /// <param name="aItemData">物品数据</param>
        /// <param name="nName">名字Id</param>
        /// <param name="_event">点击快捷条目的代理</param>
        public void SetUp(int nType,ItemBaseData aItemData, int nName,  DelegateOnClickSort _event)
        {
            if (m_uiItemIcon != null)
            {
                m_MainTint = m_uiItemIcon.color;
            }
            m_nType = nType;

            EventOnClickSort = _event;

            if (m_uiItemName != null)
            {
                m_uiItemName.text = CTools.GetTextByStrID(nName);
            }

            // Passing true keeps the icon at the captured tint and takes the background from the
            // item's quality.
            SetUp(aItemData, true);


            if (m_uiItemToggle != null)
            {
                UIEventListener.Get(m_uiItemToggle.gameObject).onClick = OnClickSort;
            }
        }
        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            if (m_uiItemIcon != null)
            {
                // The tint captured in the last SetUp goes back onto the icon.
                m_uiItemIcon.color = m_MainTint;
            }
        }

        private void OnClickSort(GameObject go)
        {
            if (EventOnClickSort != null)
            {
                // The delegate gets the type stored at SetUp, or -1 if SetUp was never called.
                EventOnClickSort(m_nType);
            }
        }

        //为了配合弹出来的默认值
        public void SetToggle ()
        {
            if (m_uiItemToggle != null)
            {
                // Selecting through the toggle does not raise the GameObject click, so OnClickSort
                // is not called here.
                m_uiItemToggle.Set(true);
            }
        }
        /// <summary>
        /// 设置物品
        /// </summary>
        /// <param name="nIconId">物品的图标Id</param>
        public void SetUp(int nIconId)
        {
            if (m_uiItemIcon != null)
            {
                SetIcon(m_uiItemIcon, nIconId);
            }
            // false darkens the icon, so an entry shown by icon id always looks dimmed.
            SetUpGrey(false );
            SetUpBg(0);
        }

        /// <summary>
        /// 设置快捷道具
        /// </summary>
        /// <param name="aItemData"></param>
        public void SetUp(ItemBaseData aItemData,bool bGrey)
        {
            // Null item data leaves the icon and background unchanged; only the tint is applied.
            if (m_uiItemIcon != null && aItemData != null)
            {
                SetIcon(m_uiItemIcon, aItemData.icon);
                SetUpBg(aItemData);
            }
            SetUpGrey(bGrey);
        }
        /// <summary>
        /// 设置Grey
        /// </summary>
        /// <param name="_bGrey"></param>
        private void SetUpGrey(bool _bGrey)
        {
            if (m_uiItemIcon != null)
            {
                // true puts the captured tint back; false sets RGB to 0.4 with full alpha, so a
                // white icon becomes dark grey.
                if (_bGrey)
                {
                    m_uiItemIcon.color = m_MainTint;
                }
                else
                {
                    m_uiItemIcon.color = new Color(0.4f, 0.4f, 0.4f, 1.0f);
                }
               
            }
        }
        /// <summary>
        /// 设置Bg
        /// </summary>
        /// <param name="_itemData"></param>
        private void SetUpBg(ItemBaseData aItemData)
        {
            if (m_uiItemBg != null)
            {
                // Reads aItemData.quality; the only caller has already checked that aItemData is
                // not null.
                SetQuickItemQuality(m_uiItemBg, aItemData.quality);
            }
        }
        /// <summary>
        /// 设置Bg
        /// </summary>
        /// <param name="nQuality"></param>
        private void SetUpBg(int nQuality)
        {
            if (m_uiItemBg != null)
            {
                // Here the quality is given directly; SetUp(int) passes 0.
                SetQuickItemQuality(m_uiItemBg, nQuality);
            }
        }
        #endregion
    }
}
