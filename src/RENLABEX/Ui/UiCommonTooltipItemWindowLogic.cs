/*
 * Holds the texts, item list and button callbacks for a pop-up item tooltip with two buttons.
 * SetData only stores the titles, button labels and items for the view to read; it neither opens
 * the window nor raises anything. Close does not clear these values, so they persist until SetData
 * runs again.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using RENLABEX;

namespace RENLABEX.Ui
{
    public class UiCommonTooltipItemWindowLogic : BomberUiLogicBase
    {
        public delegate void DelegateButtonDown();

        private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonTooltipItemWindow/ui_commonTooltipItemWindow.prefab";
        /// <summary>
        /// Item cell prefab exposed for callers; Open here queues only the window prefab.
        /// </summary>
        public const string strSmallItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab"; //列表Item

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public string m_sTitle = "";
        public string m_sTitleNotice = "";
        public string m_sExpendTitle = "";
        public string m_sLeftButtonlabel = "";
        public string m_sRightButtonlabel = "";

        /// <summary>
        /// Stored as the caller's array reference, not a copy.
        /// </summary>
        public ItemBaseData[] m_ItemBases;

        /// <summary>
        /// Left and right button callbacks. Nothing in this class raises them, and Close leaves
        /// them assigned.
        /// </summary>
        public DelegateButtonDown m_EventLeftButton;
        public DelegateButtonDown m_EventRightButton;

        public UiCommonTooltipItemWindowLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public void SetData(string Title, string TitleNotice, string ExpendTitle, string LeftButtonlabel, string RightButtonlabel, ItemBaseData[] ItemBases)
        {
            m_sTitle = Title;
            m_sTitleNotice = TitleNotice;
            m_sExpendTitle = ExpendTitle;
            m_sLeftButtonlabel = LeftButtonlabel;
            m_sRightButtonlabel = RightButtonlabel;
            m_ItemBases  = ItemBases;
        }

        public override void InitLogic()
        {
            base.InitLogic();
        }
       
        public override void Open()
        {
            AddNeedResources(strPathUi, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
