/*
 * Logic for a lucky-draw window, holding the operate-activity logic passed to its constructor.
 * Open queues the window prefab as EUi and two item prefabs as EPanel parts: a large entry model
 * and a small currency icon. All three are queued before the base open.
 */
using RENLABEX.Game;
using UnityEngine;
using UnityEngine.Assertions;
namespace RENLABEX.Ui
{
    public class UiOperateBoxChainLogic : BomberUiLogicBase
    {
        const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_LuckyDrawWindow/ui_LuckyDrawWindow.prefab";

        /// <summary>
        /// Public so that views can use the same item paths that Open registers.
        /// </summary>
        public const string strBigItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_LuckyDrawWindow/LuckyDrawWindow_BigModel.prefab";
        /// <summary>
        /// Taken from the common item package rather than the lucky-draw package.
        /// </summary>
        public const string strSmallItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";


        public CLogicOperateActivity LogicOperate { get; private set; }

        public UiOperateBoxChainLogic(CLogicOperateActivity _logicoperate)
        {
            LogicOperate = _logicoperate;
        }

        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi, false);

            AddNeedResources(strBigItem, TUiResourceType.EPanel, false);
            AddNeedResources(strSmallItem, TUiResourceType.EPanel, false);
            base.Open();


        }
    }

}
