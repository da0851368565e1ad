/*
 * Backs the cumulative sign-in pop-up. Open registers the window, entry and common small-item
 * prefabs, then calls base.Open. GetAccumulativeSignList returns a list rebuilt from
 * _isReceiveAwardlist on each call, and Close drops both lists so that the next call starts from
 * freshly created lists.
 */
using RENLABEX;
using RENLABEX.Ui;
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;
using message;

namespace RENLABEX.Ui
{
    public class UiWelfareAccumulativeSignInLogic : BomberUiLogicBase
    {
        public const string strUiCumulativeSignWindow = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_CumulativeSignWindow/ui_Welfare_CumulativeSignWindow.prefab";
        public const string strUiCumulativeSignItem = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_CumulativeSignWindow/CumulativeSign_model.prefab";
        public const string const_strCommonItemPathUi = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Reused as the return value of GetAccumulativeSignList, so callers get the same list
        /// object until Close sets it to null; a later call clears and refills the list an earlier
        /// caller still holds.
        /// </summary>
        private List<GiftBagInfo> _accumulativeSignList = null;
        private List<GiftBagInfo> _isReceiveAwardlist = null;
        
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiWelfareAccumulativeSignInLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            AddNeedResources(strUiCumulativeSignWindow, TUiResourceType.EUi, false);
            AddNeedResources(strUiCumulativeSignItem, TUiResourceType.EPanel, false);
            AddNeedResources(const_strCommonItemPathUi, TUiResourceType.EPanel, false);
            base.Open();
        }


        public List<GiftBagInfo> GetAccumulativeSignList()
        {
            if (null == _accumulativeSignList)
                _accumulativeSignList = new List<GiftBagInfo>();
            if (null == _isReceiveAwardlist)
                _isReceiveAwardlist = new List<GiftBagInfo>();

            // Clearing before copying keeps the result equal to the current _isReceiveAwardlist
            // instead of accumulating across calls. For example, two calls with three source
            // entries each return three items, not six.
            _accumulativeSignList.Clear();

            for(int i=0, cnt = _isReceiveAwardlist.Count; i<cnt; i++)
            {
                _accumulativeSignList.Add(_isReceiveAwardlist[i]);
            }
            return _accumulativeSignList;
        }



        public override void Close()
        {
            _accumulativeSignList = null;
            _isReceiveAwardlist = null;
            base.Close();
        }



        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
