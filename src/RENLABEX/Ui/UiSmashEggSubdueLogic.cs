/*
 * Shows a big-prize window for one model id. The id is looked up through the smash-eggs logic's
 * GetBigRewardInfo, and the window opens only when that lookup returns info. The overload with a
 * timeout can also set a close event and start an auto-close timer, and Close stops every timer
 * registered for this object.
 */
namespace RENLABEX.Ui {
    using UnityEngine;
    using RENLABEX.Game;
    using LiteCommon;

    /// <summary>
    /// 砸金蛋展示窗口
    /// </summary>
    public class UiSmashEggSubdueLogic : BomberUiLogicBase {
        const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_LuckGoldenEggsWindow/ui_LuckGoldenEggs_BigPrizeWindow.prefab";
        CMoudlePlay m_aMoudlePlay;
        public CLogicOperateActivity.CBigRewardInfo bigRewardInfo;

        public CMoudlePlay MoudlePlay {
            get { return m_aMoudlePlay; }
        }

        public int ModelId {
            get { return m_modelId; }
        }

        /// <summary>
        /// Holds -1 until Open(int) has been called, and then holds the last id passed in, even
        /// when the lookup for it failed.
        /// </summary>
        int m_modelId = -1;
        public UiSmashEggSubdueLogic(CMoudlePlay aMoudlePlay) {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open() {
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close() {
            TimeCallBack.StopAllSelf(this);
            base.Close();
        }

        /// <summary>
        /// The window is closed first so that a new id reloads bigRewardInfo and any pending close
        /// timer from the earlier showing is stopped.
        /// </summary>
        public void Open(int modelId) {
            if (IsShowing)
                Close();
            m_modelId = modelId;
            bigRewardInfo = MoudlePlay.LogicOperateActivity.SmashEggsLogic.GetBigRewardInfo(modelId);
            // When the lookup fails, an error is logged and the window stays closed; bigRewardInfo
            // keeps the null.
            if (null == bigRewardInfo) {
                BLog.E("砸蛋大奖信息为空");
                return;
            }
            Open();
        }

        /// <summary>
        /// The default fTimeClose of -1 means no auto-close timer is started. Any other value, for
        /// example 3, starts a timer that calls Close once that delay has passed.
        /// </summary>
        public void Open(int nPetModel, float fTimeClose = -1f, DelegateClose _EventClose = null) {
            if (IsShowing)
                Close();

            // EventClose is set before Open(nPetModel) runs, so it is already in place when the
            // window opens.
            EventClose = _EventClose;
            Open(nPetModel);
            if (fTimeClose != -1f) {
                TimeCallBack.BeginForNormalCallBack(this, fTimeClose, delegate(object obj) {
                    Close();
                });
            }
        }
    }
}
