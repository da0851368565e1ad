/*
 * Logic for the advertisement main window, which is driven by the current function preheat info.
 * Open closes any showing instance, registers the window and item prefabs, takes the info from the
 * play module's advertisement logic and subscribes to its reward event. Close unsubscribes and
 * drops the info. When that event fires, the info is read again and this class raises its own
 * parameterless event so the view can redraw. GetShowAwardList turns the info's comma-separated
 * Item_Show field into item ids for display.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAdvertisementMainLogic : BomberUiLogicBase
    {
        private const string const_strMainDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_AdvertisementWindow/ui_Main_AdvertisementWindow.prefab";
        /// <summary>
        /// 道具
        /// </summary>
        public const string str_ItemPanleItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        private CMoudlePlay m_iMoudlePlay;
        private FuncPreheatInfo m_curFuncPreheatInfo = null;
        public DelegateUpdateCurFuncPreheatInfo EventUpdateCurFuncPreheatInfo;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiAdvertisementMainLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public FuncPreheatInfo CurFuncPreheatInfo
        {
            get
            {
                // When nothing is stored, an empty FuncPreheatInfo is created and kept until the
                // next Open or the reward event replaces it, or Close clears it.
                if (m_curFuncPreheatInfo == null)
                {
                    m_curFuncPreheatInfo = new FuncPreheatInfo();
                }
                return m_curFuncPreheatInfo;
            }
        }

        public override void Open()
        {
            // Closing first removes the previous handler, so the += below never leaves two
            // subscriptions after repeated Open calls.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strMainDesigner, TUiResourceType.EUi, false);
            AddNeedResources(str_ItemPanleItem, TUiResourceType.EPanel, false);
            m_curFuncPreheatInfo = MoudlePlay.LogicAdverisement.CurFuncPreheatInfo;
            MoudlePlay.LogicAdverisement.EventGetPreheatReward2672 += UpdateFuncPreheatInfo;
            base.Open();
        }
        public override void Close()
        {
            MoudlePlay.LogicAdverisement.EventGetPreheatReward2672 -= UpdateFuncPreheatInfo;
            m_curFuncPreheatInfo = null;
            base.Close();
        }
        public void OpenTaskUi()
        {
            m_iMoudlePlay.LogicAdverisement.CUiAdvertisementTaskLogic.Open();
        }
        /// <summary>
        /// 拿到展示奖励的数据
        /// </summary>
        /// <returns></returns>
        public List<IdAndIntValue> GetShowAwardList()
        {
            // Empty entries are dropped. For example "1001,,1002" gives {"1001","1002"}, and each
            // id gets the value 1. int.Parse throws on any entry that is not a number.
            string[] itemList = CurFuncPreheatInfo.Item_Show.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            if (itemList.Length == 0)
            {
                // Returns null, not an empty list, when the field holds no ids.
                return null;
            }
            List<IdAndIntValue> lstReward = new List<IdAndIntValue>();
            for (int i = 0; i < itemList.Length; i++)
            {
                IdAndIntValue tempReward = new IdAndIntValue()
                {
                    nID = int.Parse(itemList[i]),
                    nValue = 1,
                };
                lstReward.Add(tempReward);
            }
            return lstReward;
        }
        private void UpdateFuncPreheatInfo(int positionId)
        {
            // positionId is not used here; the whole info is taken again from the advertisement
            // logic.
            m_curFuncPreheatInfo = MoudlePlay.LogicAdverisement.CurFuncPreheatInfo;
            if (EventUpdateCurFuncPreheatInfo != null)
            {
                EventUpdateCurFuncPreheatInfo();
            }
        }
        public delegate void DelegateUpdateCurFuncPreheatInfo();
    }
}
