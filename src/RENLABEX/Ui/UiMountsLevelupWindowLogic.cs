/*
 * Computes display values for the mount ride-license level-up window. SetData looks up the row for
 * the mount's ride level and fills the license name, the free weight taken from the refit logic's
 * MountWeightMax, the progress ratio and the bar label. It then copies the item-use info and
 * raises EventUpLevelupdata. When the row is missing, the earlier text and progress values stay in
 * place. UiMountRefitLogic.OpenMountRide calls SetData before Open.
 */
using UnityEngine;
using RENLABEX.Game;
using message;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiMountsLevelupWindowLogic : UiFrameViewLogic
    {
        const string const_strDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_LeveluWindow/ui_Mounts_LeveluWindow.prefab";
        public delegate void DelegateUpLevelupdata();
        public DelegateUpLevelupdata EventUpLevelupdata;

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public string m_sLicenseName;
        public string m_sFreeweight;
        public float m_fProgress;
        public string m_sBarLabel;
        public MountRideItemUseInfo[] m_ItemUseInfo;

        public UiMountsLevelupWindowLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override void InitLogic()
        {
            base.InitLogic();
        }

        public void SetData()
        {
            MountRidelevelData aMountMountRidelevelData = null;
            // Looks up the row keyed by the current ride level; the fields below are filled only
            // when that row exists.
            if (AData<MountRidelevelData>.Dict.ContainsKey(m_iMoudlePlay.LogicMount.aMountInfo.nRideLevel))
            {
                aMountMountRidelevelData = AData<MountRidelevelData>.Dict[m_iMoudlePlay.LogicMount.aMountInfo.nRideLevel];
            }
            if (aMountMountRidelevelData != null)
            {
                m_sLicenseName = aMountMountRidelevelData.nNameId;
                m_sFreeweight = MoudlePlay.LogicMount.MountRefefitLogic.MountWeightMax.ToString();
                // Progress is exp over needed exp as floats; for example, 30 and 120 give 0.25 and
                // the label "30/120".
                m_fProgress = (float)MoudlePlay.LogicMount.aMountInfo.nRideValue / (float)aMountMountRidelevelData.nNeedExp;
                // A row whose needed exp is 0 gets a fixed text label instead of a count ratio.
                if (aMountMountRidelevelData.nNeedExp == 0)
                {
                    m_sBarLabel = CTools.GetTextByStrID(90090325);
                }
                else
                {
                    m_sBarLabel = MoudlePlay.LogicMount.aMountInfo.nRideValue.ToString() + "/" + aMountMountRidelevelData.nNeedExp.ToString();
                }
            }
            // The item-use info is copied and the event is raised even when no level row was
            // found.
            m_ItemUseInfo = MoudlePlay.LogicMount.aMountInfo.ItemUseInfo;
            if (EventUpLevelupdata != null)
            {
                EventUpLevelupdata();
            }
        }

        public override void Open()
        {
            AddNeedResources(const_strDesigner, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
