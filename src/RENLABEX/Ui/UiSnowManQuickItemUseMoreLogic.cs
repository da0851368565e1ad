/*
 * Drives the snowman quick submit window for one snow type. Open(type) stores the type, and
 * MaxCount reports how many of the item that type needs the player holds. ReqSumbitSnow sends a
 * submit request for a count, and Close resets the type to None.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiSnowManQuickItemUseMoreLogic : BomberUiLogicBase
    {
        const string const_strMainDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SnowManWindow/ui_SnowManGetWindow.prefab";
        CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        private ESnowType curSnowType;

        public UiSnowManQuickItemUseMoreLogic(CMoudlePlay aMoudlePlay)
            : base()
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 初始数量
        /// </summary>
        public int MaxCount
        {
            get
            {
                // An item id of 0 or less falls back to 1. Otherwise the owned count, ignoring
                // bind state, is returned, and that can be 0.
                int itemID = m_iMoudlePlay.LogicSnowMan.NeedItemIDByESnowType(curSnowType);
                if(itemID > 0)
                {
                    return MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemID);
                }
                return 1;
            }
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strMainDesigner, TUiResourceType.EUi);
            base.Open();
        }

        public void Open(ESnowType eSnowType)
        {
            if (IsShowing)
            {
                Close();
            }
            // The type is set after Close, because Close resets it to None.
            curSnowType = eSnowType;
            Open();
        }

        public override void Close()
        {
            curSnowType = ESnowType.None;
            base.Close();
        }

        public void ReqSumbitSnow(int cnt)
        {
            // Nothing is sent when no type is stored or the count is 0 or less.
            if (curSnowType != ESnowType.None && cnt > 0)
            {
                m_iMoudlePlay.LogicSnowMan.ReqSumbitSnowMsg2706(curSnowType, cnt);
            }
            
        }
	}
}
