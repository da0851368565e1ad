/*
 * Provides the shop's second-level category entries and helpers that build and tear them down.
 * Each UiShopSubTypePanel is a UiMultiListItem that stores a type and subtype and fills its two
 * name labels. When selected it reports either its whole subtype data or the type/subtype pair
 * through one of two events. UiShopTypeListHelper creates panels from a prefab under a given root,
 * initialises and wires them, and adds them to a list the caller owns. Its release methods undo
 * this, and its SetupTypeList methods fill a popup list with one entry per top-level type.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using System.Collections.Generic;
    using RENLABEX.Data;
    using LiteExtra;

    [BomberUiPanelEditor]
    public class UiShopSubTypePanel : UiMultiListItem
    {
        #region 委托定义
        /// <summary>
        /// Receives the data stored by Setup(CShopItemBySubType); panels set up from type numbers
        /// pass null.
        /// </summary>
        public delegate void DelegateSubTypeSelect(CShopItemBySubType aShopItemsBySuyType);
        /// <summary>
        /// Receives m_SortType and m_SubType as set by either numeric Setup overload.
        /// </summary>
        public delegate void DelegateSubTypeSelectWithType(int _nType, int _nSubType);
        #endregion

        /// <summary>
        /// 子类型选择事件
        /// </summary>
        public DelegateSubTypeSelectWithType            EventSubTypeSelectWithType;
        public DelegateSubTypeSelect                    EventSubTypeSelect;

        private CShopItemBySubType                      m_aShopItemsBySuyType;

        public int                                      m_SubType;
        public int                                      m_SortType;

        public UILabel                                  m_uiLabelName;
        public UILabel                                  m_uiLabelNameSeleced;

        /// <summary>
        /// Filled by the paid Setup overload from the ShopTypeData table; a failed TryGetValue
        /// lookup leaves it null.
        /// </summary>
        [BomberUiMethodEditor]
        public ShopTypeData                             TempLate;

        [SerializeField,Tooltip("左侧带边角的背景开关")]
        private GameObject                              m_uiLeftCornerSwitch;
        [SerializeField,Tooltip("右侧带边角的背景开关")]
        private GameObject                              m_uiRightCornerSwitch;
        [SerializeField,Tooltip("不带边角的背景开关")]
        private GameObject                              m_uiUnCornerSwitch;
        [SerializeField,Tooltip("推荐的开关")]
        private GameObject                              m_uiRecommendSwitch;

        /// <summary>
        /// Adds nothing to the base behaviour; ClickToggle below runs the same base method.
        /// </summary>
        public override void OnClickToggle()
        {
            base.OnClickToggle();
        }

        public void ClickToggle()
        {
            base.OnClickToggle ();
        }

        public void Setup(int _nType,int _nSubType)
        {
            m_SortType = _nType;
            m_SubType = _nSubType;
            // Both labels get the same name, so the text matches whether or not the selected look
            // is showing. Nothing is written unless both labels exist.
            if (m_uiLabelName != null && m_uiLabelNameSeleced != null) 
            {
                string _str = ItemSortData.GetSubTypeName(_nType, _nSubType);

                m_uiLabelName.text = _str;

                m_uiLabelNameSeleced.text = _str;
            }
        }

        public enum EPosType
        {
            Age = 0,//左
            Middle,//中
            Behind,//右
        }

        public void Setup(int _nType,int _nSubType,bool bPay,EPosType eType = EPosType.Middle)
        {
            m_SortType = _nType;
            m_SubType = _nSubType;
            if (m_uiLabelName != null && m_uiLabelNameSeleced != null) 
            {
                string _str = null;
                if (bPay)
                {
                    // Paid subtypes are looked up by subtype number in the ShopTypeData table. If
                    // no entry is found, _str stays null and both labels are written with null.
                    if (LiteExtra.AData<ShopTypeData>.Dict.TryGetValue(_nSubType, out TempLate))
                    {
                        if(TempLate != null)
                        {
                            _str = CTools.GetTextByStrID(TempLate.nTypeName);
                            // The recommend marker follows the template's BRecommend flag. In the
                            // non-paid branch it is always hidden.
                            CommonDesigner.SetObjectVisable(m_uiRecommendSwitch, TempLate.BRecommend);
                        }
                    }
                }
                else
                {
                    _str = ItemSortData.GetSubTypeName(_nType, _nSubType);
                    CommonDesigner.SetObjectVisable(m_uiRecommendSwitch, false);
                }

                m_uiLabelName.text = _str;

                m_uiLabelNameSeleced.text = _str;
            }

            if (m_uiToggle != null) 
            {
                // Assigning onClick replaces any earlier listener. OnClickMe calls OnSelected
                // directly, so this click raises the selection events without going through Select
                // and without changing expansion.
                UIEventListener.Get(m_uiToggle.gameObject).onClick = OnClickMe;
            }

            // Exactly one of the three backgrounds is shown: Age uses the left-corner one, Behind
            // the right-corner one and Middle the plain one.
            CommonDesigner.SetObjectVisable(m_uiLeftCornerSwitch , (eType == EPosType.Age ));
            CommonDesigner.SetObjectVisable(m_uiRightCornerSwitch , (eType == EPosType.Behind ));
            CommonDesigner.SetObjectVisable(m_uiUnCornerSwitch , (eType == EPosType.Middle ));
        }

        private void OnClickMe(GameObject go)
        {
            OnSelected();
        }

        public void Setup(CShopItemBySubType aShopItemsBySuyType)
        {
            m_aShopItemsBySuyType = aShopItemsBySuyType;
            if (m_uiLabelName != null && m_uiLabelNameSeleced != null) 
            {
                string _str = ItemSortData.GetSubTypeName(aShopItemsBySuyType.nType, aShopItemsBySuyType.nSubType);

                m_uiLabelName.text = _str;

                m_uiLabelNameSeleced.text = _str;
            }
        }

        /// <summary>
        /// Each event is raised only when set. A panel built by a numeric Setup overload passes
        /// null subtype data to EventSubTypeSelect.
        /// </summary>
        protected override void OnSelected()
        {
			if(EventSubTypeSelect != null)
			{
                EventSubTypeSelect(m_aShopItemsBySuyType);
			}

            if(EventSubTypeSelectWithType !=null)
            {
                EventSubTypeSelectWithType(m_SortType,m_SubType);
            }
        }

        public override void Release()
        {
            TempLate = null;
            m_SubType = 0;
            m_SortType = 0;
            EventSubTypeSelect = null;
            m_aShopItemsBySuyType = null;
            base.Release();
        }
    }

    /// <summary>
    /// 商城列表工具
    /// </summary>
    public class UiShopTypeListHelper 
    {
        /// <summary>
        /// 释放子类目列表
        /// </summary>
        /// <param name="ltMultiLists">Lt multi lists.</param>
        /// <param name="aUiLogic">A user interface logic.</param>
        public static void ReleaseSubTypeList(List<UiShopSubTypePanel> ltMultiLists, BomberUiLogicBase aUiLogic)
        {
            if (ltMultiLists == null)
            {
                return;
            }

            // Each panel is released before its game object is handed to RemovePanel, then the
            // list is emptied. Null entries are skipped but still removed by Clear.
            UiMultiListItem aChildPanel = null;
            for (int i = 0; i < ltMultiLists.Count; i++)
            {
                aChildPanel = ltMultiLists[i];
                if (aChildPanel != null)
                {
                    aChildPanel.Release();
                    aUiLogic.RemovePanel(aChildPanel.gameObject);
                }
            }
            ltMultiLists.Clear();
        }
        /// <summary>
        /// 释放子类目列表
        /// </summary>
        /// <param name="ltMultiLists">Lt multi lists.</param>
        /// <param name="aUiLogic">A user interface logic.</param>
        public static void ReleaseSubTypeList(List<UiMultiListItem> ltMultiLists, BomberUiLogicBase aUiLogic)
        {
            if (ltMultiLists == null)
            {
                return;
            }

            UiMultiListItem aChildPanel = null;
            for (int i = 0; i < ltMultiLists.Count; i++)
            {
                aChildPanel = ltMultiLists[i];
                if (aChildPanel != null)
                {
                    aChildPanel.Release();
                    aUiLogic.RemovePanel(aChildPanel.gameObject);
                }
            }
            ltMultiLists.Clear();
        }

        /// <summary>
        /// 设置子类目列表
        /// </summary>
        /// <param name="ltMultiLists">Lt multi lists.</param>
        /// <param name="aShopItemsByType">A shop items by type.</param>
        /// <param name="aUiLogic">菜单界面</param>
        /// <param name="trsListRoot">列表容器</param>
		public static void SetSubTypeList(List<UiShopSubTypePanel> ltMultiLists, CShopItemByType aShopItemsByType, BomberUiLogicBase aUiLogic, Transform trsListRoot, UiShopSubTypePanel.DelegateSubTypeSelect onSubTypeSelected)
        {
			// 先直接使用预设关联到主菜单面板中
			if (aShopItemsByType != null)
			{
				// A null type or a null subtype list adds nothing; null subtype entries are
				// skipped without creating a panel.
				List<CShopItemBySubType> ltSubTypes = aShopItemsByType.ShopItemsBySubType;

				if (ltSubTypes != null)
				{
					CShopItemBySubType aShopItemsBySubType = null;

					for (int i = 0; i < ltSubTypes.Count; i++)
					{
						aShopItemsBySubType = ltSubTypes[i];

						if (aShopItemsBySubType != null)
						{
                            // Panels are appended, so entries already in ltMultiLists stay.
                            GameObject aGameObj = aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_ShopWindow/ShopWindow_typesL1_Model.prefab",
								trsListRoot);
							// A failed load stops the whole loop; panels created earlier remain in
							// the list.
							if (aGameObj == null)
							{
								return;
							}

							UiShopSubTypePanel aChildPanel = aGameObj.GetComponent<UiShopSubTypePanel>();
							if (aChildPanel == null)
							{
								// An object without the panel component is destroyed before
								// returning, so it does not stay under the root.
								GameObject.Destroy(aGameObj);
								return;
							}

							// Init runs before Setup and before the event is wired.
							aChildPanel.Init();
							aChildPanel.Setup(aShopItemsBySubType);
							aChildPanel.EventSubTypeSelect = onSubTypeSelected;
							ltMultiLists.Add(aChildPanel);
						}
					}
				}
			}
        }

        /// <summary>
        /// 设置子类目列表
        /// </summary>
        /// <param name="_KeyValueMenu">_KeyValue menu.</param>
        /// <param name="aUiLogic">A user interface logic.</param>
        /// <param name="trsListRoot">Trs list root.</param>
        /// <param name="onSubTypeSelected">On sub type selected.</param>
        public static void SetSubTypeList(List<UiShopSubTypePanel> ltMultiLists, KeyValuePair<int,List<int>> _KeyValueMenu, BomberUiLogicBase aUiLogic, Transform trsListRoot, UiShopSubTypePanel.DelegateSubTypeSelectWithType onSubTypeSelected)
        {
            // Creates one panel per subtype number in the pair's value list, all sharing the key
            // as type. The two-number Setup is used, so names come from ItemSortData and the
            // corner and recommend switches are not touched.
            for(int i = 0; i < _KeyValueMenu.Value.Count; i++)
            {
                GameObject aGameObj = aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_ShopWindow/ShopWindow_typesL1_Model.prefab",trsListRoot);
                if(aGameObj == null)
                {
                    return;
                }
                UiShopSubTypePanel aChildPanel = aGameObj.GetComponent<UiShopSubTypePanel>();
                if(aChildPanel == null)
                {
                    GameObject.Destroy(aGameObj);
                    return;
                }
                aChildPanel.Init();
                aChildPanel.Setup(_KeyValueMenu.Key, _KeyValueMenu.Value[i]);
                aChildPanel.EventSubTypeSelectWithType = onSubTypeSelected;
                ltMultiLists.Add(aChildPanel);
            }
        }

        /// <summary>
        /// 设置选项列表
        /// </summary>
        /// <param name="aShopItems">A shop items.</param>
        public static void SetupTypeList(CShopItems aShopItems, RENLABEXPopupList aPopupList, RENLABEXPopupList.DelegatePopupListCallBack eventCallBack)
        {
            if(aShopItems == null)
            {
                return;
            }
            List<CShopItemByType> ltItems = aShopItems.ShopItemsByType;

            if (ltItems != null)
            {
                CShopItemByType item = null;
                // The popup is cleared only when the type list exists, and null entries are
                // skipped. The callback is assigned inside the loop, so it is set only when at
                // least one entry is added.
                aPopupList.Clear();
                for (int i = 0; i < ltItems.Count; i++)
                {
                    item = ltItems[i];

                    if (item != null)
                    {
                        aPopupList.AddItem(ItemSortData.GetSortName(item.nType), item);
                        aPopupList.EventCallBack = eventCallBack;
                    }
                }
            }
        }

        /// <summary>
        /// 配置类型 KeyValue的列表
        /// </summary>
        /// <param name="_dicMenuList">Dic menu list.</param>
        /// <param name="aPopupList">A popup list.</param>
        /// <param name="eventCallBack">Event call back.</param>
        public static void SetupTypeList(Dictionary<int,List<int>> _dicMenuList, RENLABEXPopupList aPopupList, RENLABEXPopupList.DelegatePopupListCallBack eventCallBack)
        {
            if(_dicMenuList != null)
            {
                aPopupList.Clear();
                foreach(var item in _dicMenuList)
                {
                    // Each entry carries the whole key/value pair as its data, the same shape that
                    // the second SetSubTypeList overload takes.
                    aPopupList.AddItem(ItemSortData.GetSortName(item.Key), item);
                    aPopupList.EventCallBack = eventCallBack;
                }
            }
        }
    }
}
