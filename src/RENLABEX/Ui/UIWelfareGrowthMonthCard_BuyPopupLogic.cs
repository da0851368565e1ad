/*
 * Opens a pop-up window for a single growth month card. Open accepts the card only when Paras
 * holds exactly one element and that element is a GrowthMonthCardVO; it stores the card in
 * CurrentCardVO, registers the window and item prefabs, then calls base.Open. The welfare logic
 * passed to the constructor supplies the module reference exposed by MoudlePlay.
 */
using UnityEngine;
using message;
using LitJson;
using RENLABEX.Game;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
    public class UIWelfareGrowthMonthCard_BuyPopupLogic : BomberUiLogicBase
    {
        public const string strMainPanel = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_RebateCard.prefab";
        public const string strMainPanel_Item = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareMainWindow_RebateCardModel.prefab";
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        private UiWelfareLogic m_welfareLogic;
        public UiWelfareLogic WelfareLogic
        {
            get { return m_welfareLogic; }
        }
        public UIWelfareGrowthMonthCard_BuyPopupLogic(UiWelfareLogic _iMoudle)
        {
            m_welfareLogic = _iMoudle;
            m_iMoudlePlay = _iMoudle.MoudlePlay;
        }

        public GrowthMonthCardVO CurrentCardVO { get; private set; }

        public override void Open()
        {
            // A null Paras or one of the wrong length, such as two elements, makes Open return
            // before any resource is registered or base.Open is called, so the window does not
            // open.
            if (null == Paras || Paras.Length != 1)
            {
                return;
            }

            CurrentCardVO = Paras[0] as GrowthMonthCardVO;
            // The as cast yields null when the element is not a card, so CurrentCardVO is
            // overwritten with null and the window does not open.
            if (null == CurrentCardVO)
            {
                return;
            }

            AddNeedResources(strMainPanel, TUiResourceType.EUi, false);
            AddNeedResources(strMainPanel_Item, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
