/*
 * Shows a short-lived pop-up for one DragonTeamPeculiarityData under a given parent transform.
 * Open(data, parent) stores both values and calls Open. Open closes any copy already showing,
 * returns without loading when no data is set, and queues the property model prefab only when
 * IsTypeToFunction is true. When the designer finishes loading, every earlier timer of this object
 * is stopped and one timer starts that closes the window after 3 seconds. Close also stops the
 * timer, so a window closed early is not closed again later.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiDragonTeamPeculiarityLogic : BomberUiLogicBase
    {
        public const string strDragonTeamPropertyModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupMainWindow_GroupPower_ListModel.prefab";

        public DragonTeamPeculiarityData Template;

        public Transform m_trsParent;

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public MyDragonGroupMajorInfo DragonGroupMajorInfo
        {
            // Returns null when DragonLogic or its DragonTeamInfo is missing. Otherwise it returns
            // the major info held by RoleInfo, not any value from DragonLogic.
            get { return MoudlePlay.DragonLogic == null || MoudlePlay.DragonLogic.DragonTeamInfo == null ? null : MoudlePlay.RoleInfo.DragonGroupMajorInfo; }
        }

        public UiDragonTeamPeculiarityLogic(CMoudlePlay iMouldPlay)
        {
            m_iMoudlePlay = iMouldPlay;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            if (Template == null)
            {
                return;
            }
            if (Template.IsTypeToFunction())
            {
                AddNeedResources(strDragonTeamPropertyModelPath, TUiResourceType.EUi, false);
            }
            base.Open();
        }

        public override void DesignerLoadFinish()
        {
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.BeginForNormalCallBack(this, 3.0f, Colse, TimeCallBack.E_Style.E_Style_Once);
            base.DesignerLoadFinish();
        }

        private void Colse(object iTarget)
        {
            Close();
        }

        public void Open(DragonTeamPeculiarityData aData, Transform par)
        {
            Template = aData;
            m_trsParent = par;
            Open();
        }

        public override void Close()
        {
            TimeCallBack.StopAllSelf(this);
            base.Close();
        }
    }
}
