/*
 * Shows one experience book with its owned count, the experience text parsed from its data, a
 * selection marker, and an add marker when none are owned. The panels share the selection through
 * UISecondJobLogic. SelectExpBook records that a book has been picked, and OnChangeExpBook reports
 * the chosen BookId, so the first panel initialized with a positive count selects itself. A click
 * opens tips, selects the book, or, for a selected book, opens tips and watches for one bag update
 * to refresh the count.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 异能修为界面历练书Item信息
    /// </summary>
    public class UIExperienceBookItemPanel : NGUIPanelBase
    {
        //--历练书图标
        [SerializeField]
        [Header("历练书图标")]
        UISprite m_BookIcon;
        //--历练书数量
        [SerializeField]
        [Header("历练书数量")]
        UILabel m_BookNum;
        //--历练书选中Sprite
        [SerializeField]
        [Header("历练书选中Sprite")]
        UISprite m_BookSelected;
        //--历练书升级经验
        [SerializeField]
        [Header("历练书升级经验")]
        UILabel m_BookExp;
        //--历练书增加
        [SerializeField]
        [Header("历练书增加")]
        GameObject m_BoodAdd;
        //--Tips的触发物体
        [SerializeField]
        [Header("Tips的触发物体")]
        GameObject m_TipsBtn;

        ItemBaseData ItemData;
        //--保存UI上的数据
        UISecondJobLogic SecondeLogic;
        //--当前的BookNum
        [HideInInspector]
        public int BookNum = 0;
        //--是否是自动分配选中
        private bool BSlect;
        public int BookId{ get; set; }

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
            SecondeLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= RefreshBookInfo;
            base.Release();
        }
        /// <summary>
        /// 初始化历练书数据
        /// </summary>
        /// <param name="nBookId">N book identifier.</param>
        public void InitData(int nBookId)
        {
            // Id 0 is treated as no book and leaves the panel as it was.
            if (nBookId == 0)
            {
                return;
            }
            BookId = nBookId;
            BSlect = false;
            if (LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(nBookId, out ItemData))
            {
                SetBookNum();
                this.SetIcon(m_BookIcon, ItemData.icon);
                // para1 must split on ':' into exactly two non-empty parts, and the second part,
                // with trailing commas trimmed, is the displayed experience, so "x:500," shows
                // "500". Any other shape returns before the selection and tips setup below.
                string[] param = ItemData.para1.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (param.Length != 2)
                {
                    return;
                }
                m_BookExp.text = param[1].TrimEnd(",".ToCharArray());
                //--是否要自动选中最具有性价比的书籍
                if (!SecondeLogic.SelectExpBook && BookNum > 0)
                {
                    SecondeLogic.SelectExpBook = true;
                    BSlect = true;
                    CommonDesigner.SetObjectVisable(m_BookSelected.gameObject, true);
                    if (SecondeLogic.OnChangeExpBook != null)
                    {
                        SecondeLogic.OnChangeExpBook(BookId);
                    }
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_BookSelected.gameObject, false);
                }
                if (m_TipsBtn != null)
                {
                    m_TipsBtn.AddClickEvent(OnShowTips);
                }
            }
        }
        /// <summary>
        /// 是否选中该Item
        /// </summary>
        /// <param name="bSelected">If set to <c>true</c> b selected.</param>
        public void BSelectedBook(bool bSelected)
        {
            // Keeps the marker and the BSlect flag in step, so the next click follows the new
            // state.
            CommonDesigner.SetObjectVisable(m_BookSelected.gameObject, bSelected);
            BSlect = bSelected;
        }
        /// <summary>
        /// 获取当前书籍的数量
        /// </summary>
        private void SetBookNum()
        {
            BookNum = SecondeLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(BookId);
            // Negative counts are clamped to 0, and 0 shows the add marker instead of hiding it.
            BookNum = BookNum <= 0 ? 0 : BookNum;
            if (BookNum <= 0)
            {
                CommonDesigner.SetObjectVisable(m_BoodAdd, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_BoodAdd, false);
            }
            m_BookNum.text = BookNum.ToString();
        }
        /// <summary>
        /// 当前物品数量发生变化时
        /// </summary>
        /// <param name="bagInfo">Bag info.</param>
        /// <param name="eType">E type.</param>
        void RefreshBookInfo(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            SetBookNum();
            SecondeLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= RefreshBookInfo;
        }
        /// <summary>
        /// 独立Tips
        /// </summary>
        /// <param name="pObj">P object.</param>
        void OnShowTips(GameObject pObj)
        {
            // With none owned the book can't be selected, so the click only opens tips, with an
            // extra true argument, and no bag handler is attached.
            if (BookNum == 0)
            {
                UiItemTipsLogic vLogic = new UiItemTipsLogic(SecondeLogic.MoudlePlay);
                vLogic.OpenWithItemData(ItemData, SecondeLogic, null, false, false, true);
                return;
            }
            // The first click on an owned, unselected book selects it and notifies the listener;
            // only a click on the already selected book opens tips.
            if (!BSlect)
            {
                CommonDesigner.SetObjectVisable(m_BookSelected.gameObject, true);
                if (m_BookSelected != null)
                {
                    BSlect = true;
                    if (SecondeLogic.OnChangeExpBook != null)
                    {
                        SecondeLogic.OnChangeExpBook(BookId);
                    }
                }
            }
            else
            {
                UiItemTipsLogic vLogic = new UiItemTipsLogic(SecondeLogic.MoudlePlay);
                vLogic.OpenWithItemData(ItemData, SecondeLogic, null, false, false, true);
                // Remove-then-add keeps a single subscription across repeated clicks; the handler
                // refreshes the count once and unsubscribes.
                SecondeLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= RefreshBookInfo;
                SecondeLogic.MoudlePlay.ItemLogic.EventOnBagUpdate += RefreshBookInfo;
            }
        }
    } 
}
