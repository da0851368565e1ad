/*
 * Backs the footmark attribute tips window. OpenFootMarkTips takes the property list for the
 * current footmark level and grade into DicProp, then opens the window with its two prefabs, so
 * the view reads DicProp only after it has been filled. When there is no play module, DicProp
 * keeps whatever it held before, which is null on a new instance.
 */
using RENLABEX.Game;
using System.Collections.Generic;
using BomberUiLogicBase = RENLABEX.Ui.BomberUiLogicBase;
using E_UIWindow_Level = RENLABEX.Ui.BomberUiLogicBase.E_UIWindow_Level;
using TUiResourceType = RENLABEX.Ui.BomberUiLogicBase.TUiResourceType;

namespace RENLABEX.Ui
{
    public class UiFootMarkPropTipsLogic : BomberUiLogicBase
    {
        const string const_StrMountPropPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FootWindow/ui_Foot_AttributeTipsWindow.prefab";
        public const string const_StrMountPropItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FootWindow/Foot_AttributeTips_AttributeModel.prefab";
       
        Dictionary<int, float> m_DicProp;

        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public Dictionary<int, float> DicProp
        {
            get { return m_DicProp; }
        }

        public UiFootMarkPropTipsLogic(CMoudlePlay iMoudlePlay)
        {
            this.m_iMoudlePlay = iMoudlePlay;
        }
        public override void Open()
        {
            AddNeedResources(const_StrMountPropPath, TUiResourceType.EUi, false);
            AddNeedResources(const_StrMountPropItemPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public void OpenFootMarkTips()
        {
            if (m_iMoudlePlay != null)
            {
                // Reads the system info without a null check, so the footmark logic must already
                // hold its info when this is called.
                var level = m_iMoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurLevel;
                var grade = m_iMoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurGrade;
                m_DicProp = m_iMoudlePlay.LogicFootMark.GetPropList(level, grade);
            }
            Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
