/*
 * Panel for one row that takes a left and a right player rank entry; Init and Release only call
 * the base class.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarWindUpItemPanel:NGUIPanelBase
    {
        public override void Init()
        {
            base.Init();
        }

        public void SetData(Game.CNewUnionWarPlayerRankInfo leftInfo,Game.CNewUnionWarPlayerRankInfo rightInfo)
        {

        }

        public override void Release()
        {
            base.Release();
        }

    }
}
