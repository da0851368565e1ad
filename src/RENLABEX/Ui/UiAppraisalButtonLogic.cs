/*
 * Manages a magnifying-glass button shown at the RollMsg window level. A click on it is forwarded
 * to whatever is subscribed to EventClickAppraisal.
 */
using System;
using UnityEngine;


namespace RENLABEX.Ui
{
    public class UiAppraisalButtonLogic : BomberUiLogicBase
    {
        //按钮的键值
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/MyCollectionWindow_fangdajing.prefab";
        //放大镜
        public Action EventClickAppraisal;

        public override void Open()
        {
            // Opening while already showing closes first, so the prefab is requested again and the
            // window is rebuilt rather than left as is.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strPath, BomberUiLogicBase.TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_RollMsg;
        }

        public void OnClickAppraisal()
        {
            if (EventClickAppraisal != null)
            {
                EventClickAppraisal();
            }
        }
    }
}
