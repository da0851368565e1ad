/*
 * Holds inspector references for a union information view: icon sprites and labels for the union's
 * name, level, group, id, president name, active, money, GS value, charm and notice, plus the
 * apply-handle, exit and create objects with their labels, the notice-change and icon-select
 * objects, and a red point sprite. It declares no behaviour of its own.
 */
using RENLABEX;
using UnityEngine;


namespace RENLABEX.Ui
{
    public class UiunionInfoDesigner : NGUIDesignerBase
    {
        public Transform m_uiUnionInfoPanel;
        //帮派名字
        public UISprite m_uiUnionIcon;
        public UILabel m_uiUnionIconName;

        public UILabel m_uiUnionName;

        public UILabel m_uiUnionLevel;

        public UISprite m_uiUnionGroup;

        public UILabel m_uiUnionId;

        public UILabel m_uiUnionPresidentName;

        public UILabel m_uiUnionActiveNum;
        public UILabel m_uiUnionMoneyNum;

        public UILabel m_uiUnionGSValue;

        public UILabel m_uiUnionCharmNum;

        public UILabel m_uiUnionNotice;

        public GameObject m_uiUnionApplyHandle;
        public GameObject m_uiExitUnion;
        public GameObject m_uiCreateUnion;

        public UILabel m_uiUnionApplyHandleLabel;
        public UILabel m_uiUnionExitLabel;
        public UILabel m_uiUnionCreateLabel;

        public GameObject m_uiUnionChangeNotice;

        public GameObject m_uiUnionSelectIcon;

        public UISprite m_uiUnionRedPoint;
    }
}
