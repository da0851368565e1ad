/*
 * Shows or hides one level entry and, when shown, sets its quality sprite from the level model's
 * template icon.
 */
using UnityEngine;

using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [System.Serializable]
    public class SelectSamsaraLevelModel
    {
        [SerializeField]
        [Tooltip("关卡的开关")]
        public GameObject uiShowSwitch;

        [SerializeField]
        [Tooltip("关卡的品质图片")]
        public UISprite uiSamsaraQuality;

       //------------------------------------------------------------
        public SelectSamsaraLevelModel()
        {

        }
        //------------------------------------------------------------
        public void SetUp(bool bActive ,NGUIPanelBase panel , SamsaraLevelModel aModel)
        {
            CommonDesigner.SetObjectVisable(uiShowSwitch,bActive);
            // When bActive is true and the sprite is set, panel and aModel are dereferenced, so
            // both must be non-null in that case.
            if(bActive == true && uiSamsaraQuality != null)
            {
                panel.SetIcon(uiSamsaraQuality, aModel.Template.nIcon);
            }
        }
    }
}
