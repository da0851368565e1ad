/*
 * Runs the union relocation window: it lists the union's candidate positions, asks the player to
 * confirm a move, sends the request, and closes once the move succeeds. Open subscribes
 * ChangeAddressSuccess to LogicUnion.EventRefreshUnionPositionMsg. Close unsubscribes it and drops
 * this class's own listeners, so the success callback only reaches the window while it is open. On
 * success, the position id is turned into UnionPositionData and forwarded to
 * EventRefreshUnionPositionMsg before the window closes.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Data;
using System.Xml.Serialization;
using RENLABEX;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 迁徙界面
    /// </summary>
    public class UiUnionChangeAddressLogic : BomberUiLogicBase
    {
        public delegate void DelegateRefreshUnionPositionMsg(UnionPositionData _positionData);
        private CMoudlePlay m_iMoudlePlay;

        //PATH
        public const string const_strUnionChangeAddressPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Union_EscortWindow/UI_Union_EscortWindow.prefab";
        public const string const_strUnionSiteSelectItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionSiteSelectionWindow/UnionSiteSelection_addmodel.prefab";
        public const string const_strUnionSiteBuildingItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionSiteSelectionWindow/UnionSiteSelection_CityPlaceModel.prefab";
        public const string const_strCommonItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab"; //资源图片

        //事件
        public DelegateRefreshUnionPositionMsg EventRefreshUnionPositionMsg;



        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiUnionChangeAddressLogic(CMoudlePlay iMoudlePlay)
        {
            this.m_iMoudlePlay = iMoudlePlay;
        }

        public override void Open()
        {
            // Returns early when already showing, so the subscription below is added only once per
            // opening.
            if (this.IsShowing == true)
            {
                return;
            }

            AddNeedResources(const_strUnionChangeAddressPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strUnionSiteSelectItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strUnionSiteBuildingItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strCommonItemPathUi, TUiResourceType.EPanel, false);
            this.m_iMoudlePlay.LogicUnion.EventRefreshUnionPositionMsg += ChangeAddressSuccess;
            base.Open();
        }

        public override void Close()
        {
            // The unsubscribe pairs with the += in Open. Clearing EventRefreshUnionPositionMsg
            // drops the view's listeners, so the next opening starts with none.
            this.m_iMoudlePlay.LogicUnion.EventRefreshUnionPositionMsg -= ChangeAddressSuccess;
            EventRefreshUnionPositionMsg = null;
            base.Close();
        }

        /// <summary>
        /// 更改主城
        /// </summary>
        /// <param name="position"></param>
        public void EnterChangeAddress(int position)
        {
            UnionLevelData aUnionLevelData;
            // Needs the level row for the union's current UnionLvl to read relocate_cost. Without
            // that row, or without position data for the chosen id, nothing is shown or sent.
            if (!AData<UnionLevelData>.Dict.TryGetValue(this.m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionLvl, out aUnionLevelData))
            {
                return;
            }
            UnionPositionData mUnionHomeLandData = MoudlePlay.LogicUnion.GetUnionPositionDataById(position);
            if (mUnionHomeLandData == null)
            {
                return;
            }
            // The prompt formats a text table entry with the relocation cost and the target
            // world's name. SendChangeUnionPositionMsg runs only from the confirm callback.
            this.m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(string.Format(AData<TxtData>.Dict[90091224].Txt, aUnionLevelData.relocate_cost,mUnionHomeLandData.GetWorldData().name),delegate ()
            {
              this.m_iMoudlePlay.LogicUnion.SendChangeUnionPositionMsg(position);
            }, "");
        }

        /// <summary>
        /// Called by LogicUnion with the new position id. The forwarded data can be null when the
        /// lookup finds no position for that id, as the check in EnterChangeAddress allows.
        /// </summary>
        public void ChangeAddressSuccess(int position)
        {
            var positionData = MoudlePlay.LogicUnion.GetUnionPositionDataById(position);
            if (this.EventRefreshUnionPositionMsg != null)
            {
                EventRefreshUnionPositionMsg(positionData);
            }

            this.Close();
        }

        #region 获取
        /// <summary>
        /// 获取 列表数据
        /// </summary>
        /// <returns></returns>
        public List<UnionPositionData> GetUnionAllUnionPositionDatas()
        {
            return this.m_iMoudlePlay.LogicUnion.playerUnionInfo.GetUnionAllPositionDatas();
        }
        /// <summary>
        /// 获取 当前工会位置
        /// </summary>
        /// <returns></returns>
        public UnionPositionData GetCurrentUnionPosition()
        {
            // Looks up the data for the position id stored in UnionHomeLandInfo.UnionPosition.
            return MoudlePlay.LogicUnion.GetUnionPositionDataById(MoudlePlay.LogicUnion.UnionHomeLandInfo.UnionPosition); 
        }
        #endregion
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
