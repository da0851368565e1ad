/*
 * Logic for the full-screen window shown when an instance ends. It displays an InstanceResultModel
 * that must be handed in through SetInstanceResultModel before Open. When none was set, Open
 * substitutes an empty model built from a null message and logs an error, and Close drops the
 * model, so each opening needs a new call to SetInstanceResultModel. The back action cannot close
 * this window, and the award-details button passes the model's items and a title text to the
 * multi-item window.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;
using message;



namespace RENLABEX.Ui
{
    /// <summary>
    /// 秘境结束（副本也会用到）
    /// </summary>
    public class UiInstanceResultFinishLogic : BomberUiLogicBase
    {
        public const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_InbreakOverWindow/ui_InbreakOverWindow.prefab";

        public const string strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";




        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        private InstanceResultModel m_aResultModel;

        public InstanceResultModel ResultModel
        {
            get
            {
                return m_aResultModel;
            }
        }

        public UiInstanceResultFinishLogic(CMoudlePlay iMoudlePlay)
        {
            m_aMoudlePlay = iMoudlePlay;
        }




        public override bool FullScene()
        {
            return true;
        }

        public override void Open()
        {
            if (m_aResultModel == null)
            {
                // The empty model has bWin false and a null award list, which
                // OnClickLookAwardDetails treats as nothing to show.
                m_aResultModel = new InstanceResultModel(null, 0);
                LiteCommon.BLog.E("没有获得秘境结算数据信息");
            }

            AddNeedResources(strPathUi, TUiResourceType.EUi);
            // The small item prefab is loaded as a panel resource alongside the window prefab.
            AddNeedResources(strItemPanelPath, TUiResourceType.EPanel);
            base.Open();
        }


        public void SetInstanceResultModel(InstanceResultModel aModel)
        {
            m_aResultModel = aModel;
        }

        public void OnClickUpPower(E_UIForType eType)
        {
            MoudlePlay.OpenUiForType(eType);
        }

        public void OnClickLookAwardDetails()
        {
            // Returns without opening anything when there is no model or no award item.
            if (ResultModel == null || ResultModel.ArrAwardItems == null || ResultModel.ArrAwardItems.Count == 0)
            {
                return;
            }

            List<UiGetMulit_ItemLogic.TheItemInfo> aGetItems = new List<UiGetMulit_ItemLogic.TheItemInfo>();

            for (int i = 0; i < ResultModel.ArrAwardItems.Count; ++i)
            {
                aGetItems.Add(new UiGetMulit_ItemLogic.TheItemInfo(ResultModel.ArrAwardItems[i]));
            }

            // The title text is formatted from the instance name and the difficulty, each an empty
            // string when its table row is missing.
            MoudlePlay.GetMulit_ItemLogic.Open(
                CTools.GetTextByStrID(90096438, new object[] { ResultModel.InstanceName, ResultModel.InstanceDifficulty }),
                aGetItems);
        }

        public override void Close()
        {
            m_aResultModel = null;
            base.Close();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        public override bool BackCanCloseUI()
        {
            return false;
        }
    }
}
