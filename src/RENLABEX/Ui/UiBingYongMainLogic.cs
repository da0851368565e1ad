/*
 * Controls the mercenary main window and the animation of the model shown in it. OpenDetailsUI
 * opens the details window, stores the sprite model, and plays an animation chosen from the
 * selected mercenary's status. An unlock event plays the awake animation on that same stored
 * model. Close clears the model, detaches the unlock handler and closes the details window.
 */
namespace RENLABEX.Ui {
    using RENLABEX.Engine;
    using RENLABEX.Game;
    using System;

    public class UiBingYongMainLogic : BomberUiLogicBase
    {
        private const string strBingYongMainWindowBg = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/ui_BingYong_MainWindow.prefab";
        private CMoudlePlay m_iMoudlePlay;
        public CSpriteModel CurSpriteModel;

        public UiBingYongMainLogic(CMoudlePlay moudlePlay)
        {
            this.m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// None and Unawake both play unawake; with no model stored, nothing plays.
        /// </summary>
        public void ChangeBingYongAni(BingYongAniStaus aniStaus)
        {
            if (this.CurSpriteModel != null)
            {
                switch (aniStaus)
                {
                    case BingYongAniStaus.None:
                        this.CurSpriteModel.AnimatorPlay("unawake", 1f);
                        break;

                    case BingYongAniStaus.Unawake:
                        this.CurSpriteModel.AnimatorPlay("unawake", 1f);
                        break;

                    case BingYongAniStaus.Awake:
                        this.CurSpriteModel.AnimatorPlay("awake", 1f);
                        break;

                    case BingYongAniStaus.Stand:
                        this.CurSpriteModel.AnimatorPlay("stand", 1f);
                        break;
                }
            }
        }

        /// <summary>
        /// Clearing CurSpriteModel makes ChangeBingYongAni do nothing until OpenDetailsUI stores a
        /// new model.
        /// </summary>
        public override void Close()
        {
            base.Close();
            this.CurSpriteModel = null;
            this.MoudlePlay.LogicBingYong.EventUnLockBingYong -= new Action<int>(this.UnLockBingYong);
            this.MoudlePlay.LogicBingYong.UiBingYongDetailsLogic.Close();
        }

        /// <summary>
        /// The model is stored before the animation is chosen, so ChangeBingYongAni plays on the
        /// model just passed. curIdx indexes LtBingYongInfos directly. Statuses other than Unuse
        /// and Use leave the animation as it was.
        /// </summary>
        public void OpenDetailsUI(CSpriteModel _SpriteModel, int curIdx)
        {
            this.MoudlePlay.LogicBingYong.UiBingYongDetailsLogic.Open();
            this.CurSpriteModel = _SpriteModel;
            BingYongMainInfo info = this.MoudlePlay.LogicBingYong.LtBingYongInfos[curIdx];
            if (info != null)
            {
                if (info.CurBingYongStaus == BingYongStaus.Unuse)
                {
                    this.ChangeBingYongAni(BingYongAniStaus.Unawake);
                }
                else if (info.CurBingYongStaus == BingYongStaus.Use)
                {
                    this.ChangeBingYongAni(BingYongAniStaus.Stand);
                }
            }
        }

        public override void Open()
        {
            // Removes any earlier subscription before subscribing, so repeated Open calls keep the
            // handler attached only once and one Close removes it.
            this.MoudlePlay.LogicBingYong.EventUnLockBingYong -= new Action<int>(this.UnLockBingYong);
            this.MoudlePlay.LogicBingYong.EventUnLockBingYong += new Action<int>(this.UnLockBingYong);
            if (!base.IsShowing)
            {
                this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/ui_BingYong_MainWindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
                base.Open();
            }
        }

        /// <summary>
        /// Plays awake on the stored model, whatever id was unlocked.
        /// </summary>
        private void UnLockBingYong(int bingYongId)
        {
            this.MoudlePlay.LogicBingYong.GetBingYongInfoByID(bingYongId);
            this.ChangeBingYongAni(BingYongAniStaus.Awake);
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }
    }
}
