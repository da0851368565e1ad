/*
 * Holds the data for the escort settlement pop-up. The caller stores the result, car id and
 * remaining count with SetParam, opens the window, and the view reads the reward list from
 * GetAward, which looks the car up in the DartCarData table.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;
using message;
using LiteExtra;

namespace RENLABEX.Ui
{
    // 护送结算
    public class UiUnionFinishEscortLogic : BomberUiLogicBase
    {
        public const String const_strDesignerPanel = "";
        public const String const_strCommonItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        private CMoudlePlay m_iMoudlePlay = null;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public Boolean EscortResult; // 护送结果 成功/失败
        public Int32 DartCarId; // 运镖车id
        public Int32 ResidueTimes; // 剩余次数

        /// <summary>
        /// Row found by the last GetAward lookup.
        /// </summary>
        DartCarData _data;

        public UiUnionFinishEscortLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(const_strDesignerPanel, TUiResourceType.EUi);

            base.Open();
        }

        // 根据结算需要传入结果，运镖车id 剩余次数
        public void SetParam(Boolean result, Int32 carId, Int32 residueTimes)
        {
            EscortResult = result;
            DartCarId = carId;
            ResidueTimes = residueTimes;
        }

        /// <summary>
        /// Returns null when DartCarId is not in the table; otherwise it returns a new list holding
        /// either the success or the fail rewards, so changing that list leaves the table's lists
        /// as they are.
        /// </summary>
        public List<ItemNeed> GetAward()
        {
            if (!AData<DartCarData>.Dict.TryGetValue(DartCarId, out _data)) return null;

            List<ItemNeed> rewardList = new List<ItemNeed>();

            if (EscortResult)
                rewardList.AddRange(_data.escort_success_reward);
            else
                rewardList.AddRange(_data.escort_fail_reward);

            return rewardList;
        }

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Shown at pop-up level.
        /// </summary>
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
