/*
 * Shows one team peculiarity entry from a DragonTeamPeculiarityData: icon, a name looked up from
 * its nName string ID, and its numeric level. A null data object leaves the panel as it was.
 */
using RENLABEX.Data;

namespace RENLABEX.Ui 
{
    public class UiDragonTeamUpGradePanel : NGUIPanelBase 
    {
        #region UI

        [UnityEngine.Tooltip("图标")]
        [UnityEngine.SerializeField]
        private UISprite m_uiUpgrade;
        [UnityEngine.Tooltip("名字")]
        [UnityEngine.SerializeField]
        private UILabel m_uiName;
        [UnityEngine.Tooltip("等级")]
        [UnityEngine.SerializeField]
        private UILabel m_uiLevel;
        [UnityEngine.Tooltip("名字和等级Table")]
        [UnityEngine.SerializeField]
        private UITable m_uiNameAndLevelTable;
        
        #endregion


        public void SetUp(DragonTeamPeculiarityData aData)
        {
            if (aData == null)
            {
                return;
            }
            if (m_uiUpgrade != null)
            {
                SetIcon(m_uiUpgrade, aData.nIcon, null, false);
            }
            if (m_uiName != null)
            {
                m_uiName.text = CTools.GetTextByStrID(aData.nName);
            }
            if (m_uiLevel != null)
            {
                m_uiLevel.text = aData.nLevel.ToString();
            }
            // The table is re-laid out only after both labels are filled, so its layout uses the
            // new text sizes.
            if (m_uiNameAndLevelTable != null)
            {
                m_uiNameAndLevelTable.Reposition();
            }
        }
    }
}
