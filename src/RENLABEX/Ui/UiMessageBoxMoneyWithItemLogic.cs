/*
 * Backs a pop-up cost/combine dialog. Callers pick one of three OpenItemOpen overloads to set a
 * title id, either a detail text or an item array, a cost description and two buttons, and the
 * window then opens. InitBtn fills in default buttons, so both buttons are set after any
 * OpenItemOpen call. Open registers the dialog prefab and the small item cell panel before
 * base.Open. Close runs base.Close first, then releases and clears the stored fields so the
 * instance can be reopened with new data. The nested BtnDesc, MoneyDesc and ItemModel classes
 * carry resolved button text, a lazily looked-up cost icon and item templates for the view to
 * read.
 */
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>消耗道具合成弹窗</summary>
    public class UiMessageBoxMoneyWithItemLogic : BomberUiLogicBase
    {
        /// <summary>常量界面路径</summary>
        private const string const_StrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonConsumeWindow/ui_CommonConsumeWindow.prefab";
        public const string strCommonItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        #region //属性定义

        /// <summary> 提示标题Id </summary>
        private int m_nTitleId;

        /// <summary> 显示详情 </summary>
        private string m_nShowDetails;

        /// <summary> 消耗货币类 </summary>
        private MoneyDesc m_moneyModel;

        /// <summary> 左边按钮</summary>
        private BtnDesc m_LeftBtn;

        /// <summary> 右边按钮</summary>
        private BtnDesc m_rightBtn;

        /// <summary> 显示的物品列表</summary>
        private ItemModel[] m_itemMode;

        #endregion 属性定义

        #region //属性访问

        /// <summary>
        /// Returns the raw title id rather than resolved text, unlike ShowDetails, which already
        /// holds display text.
        /// </summary>
        public int TipsTitle
        {
            get
            {
                return m_nTitleId;
            }
        }

        public string ShowDetails
        {
            get
            {
                return m_nShowDetails;
            }
        }

        public MoneyDesc Money
        {
            get
            {
                return m_moneyModel;
            }
        }

        public BtnDesc LeftBtn
        {
            get
            {
                return m_LeftBtn;
            }
        }

        public BtnDesc RightBtn
        {
            get
            {
                return m_rightBtn;
            }
        }

        /// <summary>
        /// Only the item-array overload of OpenItemOpen sets this field; Close sets it back to
        /// null.
        /// </summary>
        public ItemModel[] ItemModelList
        {
            get
            {
                return m_itemMode;
            }
        }

        #endregion 属性访问

        #region //Ui边界处理

        public override void Open()
        {
            AddNeedResources(const_StrUiPath, TUiResourceType.EUi, false);
            // The item cell prefab is registered as a panel resource, separate from the dialog
            // prefab that is registered as the UI itself.
            AddNeedResources(strCommonItemPathUi, TUiResourceType.EPanel, false);        
            base.Open();
        }

        #endregion Ui边界处理

        /// <summary>界面打开，带参数的接口</summary>
        /// <param name="TitleId">标题对应在表格里的ID</param>
        /// <param name="ShowDetails">内容描述对应的在表格里的ID</param>
        /// <param name="money">消耗道具本身 例如银币 使用的道具名:银币【图片】【数量】</param>
        public void OpenItemOpen(int TitleId, int ShowDetails, MoneyDesc money, BtnDesc leftBtn = null, BtnDesc rigthBtn = null)
        {
            m_nTitleId = TitleId;
            // The detail id is resolved to text immediately, so ShowDetails never holds an id.
            m_nShowDetails = CTools.GetTextByStrID(ShowDetails);
            m_moneyModel = money;
            InitBtn(leftBtn, rigthBtn);
            Open();
        }

        /// <summary>界面关闭</summary>
        public override void Close()
        {
            // base.Close runs before the descriptors are released, and the title id, details and
            // items are reset afterwards so a later open starts clean.
            base.Close();
            if (m_LeftBtn != null)
            {
                m_LeftBtn.Release();
                m_LeftBtn = null;
            }
            if (m_rightBtn != null)
            {
                m_rightBtn.Release();
                m_rightBtn = null;
            }
            if (m_moneyModel != null)
            {
                m_moneyModel.Release();
                m_moneyModel = null;
            }
            m_nTitleId = 0;
            m_nShowDetails = null;
            m_itemMode = null;
        }

        /// <summary>界面打开，带参数的接口，直接传入显示内容</summary>
        public void OpenItemOpen(int TitleId, string ShowDetails, MoneyDesc money, BtnDesc leftBtn = null, BtnDesc rigthBtn = null)
        {
            m_nTitleId = TitleId;
            // The text is stored exactly as passed, with no table lookup.
            m_nShowDetails = ShowDetails;
            m_moneyModel = money;
            InitBtn(leftBtn, rigthBtn);
            Open();
        }

        /// <summary>
        /// 带物品合成的
        /// </summary>
        public void OpenItemOpen(int TitleId, ItemModel[] ltItemModel, MoneyDesc money, BtnDesc leftBtn = null, BtnDesc rigthBtn = null)
        {
            m_nTitleId = TitleId;
            // This overload leaves m_nShowDetails as it was, which is null after a Close.
            m_itemMode = ltItemModel;
            m_moneyModel = money;
            InitBtn(leftBtn, rigthBtn);
            Open();
        }

        /// <summary>
        /// Either button may be null; a null button is replaced with a default whose text comes
        /// from a fixed text id and whose callback is null, so both buttons are always non-null
        /// afterwards.
        /// </summary>
        private void InitBtn(BtnDesc leftBtn = null, BtnDesc rigthBtn = null)
        {
            m_LeftBtn = leftBtn;
            m_rightBtn = rigthBtn;
            if (m_LeftBtn == null)
            {
                m_LeftBtn = new BtnDesc(90090046, null);
            }
            if (m_rightBtn == null)
            {
                m_rightBtn = new BtnDesc(90090047, null);
            }
        }

        /// <summary>界面等级</summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>按钮</summary>
        public class BtnDesc
        {
            /// <summary>控制文本</summary>
            public string strBtnText;

            public DelegateBtnCallback EventCallback;

            /// <summary>
            /// The text id is resolved once, at construction; the string constructor below takes
            /// display text directly.
            /// </summary>
            public BtnDesc(int btnTextId, DelegateBtnCallback callback = null)
            {
                strBtnText = CTools.GetTextByStrID(btnTextId);
                EventCallback = callback;
            }

            public BtnDesc(string btnText, DelegateBtnCallback callback = null)
            {
                strBtnText = btnText;
                EventCallback = callback;
            }

            /// <summary>
            /// Called by the dialog's Close to drop the callback and text once the window is gone.
            /// </summary>
            public void Release()
            {
                EventCallback = null;
                strBtnText = null;
            }
        }

        public delegate void DelegateBtnCallback();

        /// <summary>消耗道具定义</summary>
        public class MoneyDesc
        {
            /// <summary>消耗道具对应在表的ID</summary>
            public int moneyID;

            /// <summary>该道具的数量</summary>
            public int moneyNum;

            /// <summary>该道具前面展示的文本</summary>
            public int moneyShowTextId;

            /// <summary>该钱前面展示的文本</summary>
            public int moneyTextIdBeforeIcon;

            /// <summary> 货币图片 </summary>
            private SourceData moneyIconId;

            /// <summary>
            /// Both text ids default to 0, which makes MoneyText and TextBeforeIconText return an
            /// empty string.
            /// </summary>
            public MoneyDesc(int _moneyId, int _MoneyNum, int _moneyShowTextId = 0, int _moneyTextIdBeforeIcon = 0)
            {
                moneyID = _moneyId;
                moneyNum = _MoneyNum;
                moneyShowTextId = _moneyShowTextId;
                moneyTextIdBeforeIcon = _moneyTextIdBeforeIcon;
            }

            public SourceData MoneyIconID
            {
                get
                {
                    // The icon is looked up from the ItemBaseData table on first read and cached.
                    // It stays null when moneyID is 0, and when the id is not found the lookup is
                    // retried on the next read.
                    if (moneyIconId == null && moneyID != 0)
                    {
                        ItemBaseData temp = null;
                        //道具icon
                        if (LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(moneyID, out temp))
                        {
                            moneyIconId = temp.icon;
                        }
                    }
                    return moneyIconId;
                }
            }

            public string MoneyText
            {
                get
                {
                    if (moneyShowTextId != 0)
                    {
                        // moneyNum is passed along with the text id, so the cost count goes into
                        // the resolved text, for example a count of 50 for a cost of 50.
                        return CTools.GetTextByStrID(moneyShowTextId, moneyNum);
                    }
                    else
                    {
                        return "";
                    }
                }
            }

            public string TextBeforeIconText
            {
                get
                {
                    if (moneyTextIdBeforeIcon != 0)
                    {
                        return CTools.GetTextByStrID(moneyTextIdBeforeIcon);
                    }
                    else
                    {
                        return "";
                    }
                }
            }

            /// <summary>
            /// Clears only the cached icon, so reading MoneyIconID again repeats the table lookup;
            /// the ids and count are kept.
            /// </summary>
            public void Release()
            {
                if (moneyIconId != null)
                {
                    moneyIconId = null;
                }
            }
        }

        /// <summary> 普通物品的显示 </summary>
        public class ItemModel
        {
            ///模板数据
            private ItemBaseData _data;

            /// <summary>物品数量</summary>
            private int itemNum;

            public ItemModel(int id, int num)
            {
                // The lookup result is ignored, so an unknown id raises no error here and callers
                // need to check Template before using it.
                LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(id, out _data);
                itemNum = num;
            }

            public ItemModel(ItemBaseData data, int num)
            {
                _data = data;
                itemNum = num;
            }

            public ItemBaseData Template
            {
                get
                {
                    return _data;
                }
            }

            /// <summary>物品数量</summary>
            public int ItemNum
            {
                get
                {
                    return itemNum;
                }
            }
        }
    }
}
