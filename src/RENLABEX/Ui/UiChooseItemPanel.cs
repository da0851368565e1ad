/*
 * Holds inspector references for a selectable item cell: level label and its container, icon,
 * count, name, quality sprite, click target and a second name label, with no behaviour beyond
 * NGUIPanelBase.
 */
using UnityEngine;


namespace RENLABEX.Ui
{
    public class UiChooseItemPanel : NGUIPanelBase
    {
        public UILabel m_aLevel;
        public GameObject m_aLevelObject;
        public UISprite m_aIcon;                                      //选中项的Icon
        public UILabel m_aNum;                                      //选中项的数量
        public UILabel m_aName;                                    //选中项的名字
        public UISprite m_aQuality;                                      //选中项的品质
        public GameObject m_objClick;
        public UILabel m_aSecondname;
    }
}
