/*
 * One list row for a FindAcupointShareInfo. SetItem stores the info. When both the info and its
 * Template exist, it shows the row with the boss icon, quality frame and remaining count, and
 * starts a repeating one-second timer that rewrites the remaining time. Otherwise it hides the
 * row. A click raises OnClickItemEvent with the stored info, and Release drops the info, the timer
 * and the handler.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LitJson;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiFindingAcupointSharePanel : NGUIPanelBase
    {
        #region Fields

        [SerializeField]
        [Tooltip("图标")]
        private UISprite icon;

        [SerializeField]
        [Tooltip("品质")]
        private UISprite quality;

        [SerializeField]
        [Tooltip("剩余时间")]
        private UILabel lastTimeLabel;

        [SerializeField]
        [Tooltip("剩余次数")]
        private UILabel lastCountLabel;

        public Action<FindAcupointShareInfo> OnClickItemEvent;

        FindAcupointShareInfo info;

        /// <summary>
        /// A per-row timer key, so stopping one row leaves other rows' timers running.
        /// </summary>
        object refreshLastTimeObj = new object();

        #endregion Fields


        #region Properties
        public FindAcupointShareInfo Info
        {
            get { return info; }
        }

        #endregion Properties

        #region Methods
        [BomberUiMethodEditor]
        private void OnClickItem()
        {
            // Rows without info raise no click.
            if (info != null && OnClickItemEvent != null)
            {
                OnClickItemEvent(info);
            }
        }

        public void SetItem(FindAcupointShareInfo info)
        {
            this.info = info;

            // A missing Template hides the row even when info is set, because the icon and the
            // count both come from it.
            if (info != null && info.Template != null)
            {
                gameObject.SetActive(true);


                if (icon != null)
                {
                    SetIcon(icon, info.Template.boss_pic);
                }

                if (quality != null)
                {
                    SetMountHoleQualityIcon(quality, info.quality);
                }
                if (lastCountLabel != null)
                {
                    lastCountLabel.text = info.lastCount + "/" + Info.Template.share_count;
                }
                RefreshLastTime(null);
                TimeCallBack.BeginForNormalCallBack(refreshLastTimeObj, 1f, RefreshLastTime, TimeCallBack.E_Style.E_Style_Repeat); //按秒刷新
            }
            else
            {
                gameObject.SetActive(false);
            }

            base.ShowFinished();
        }

        void RefreshLastTime(object iTarget = null)
        {
            // The check on info covers the case where Release or a SetItem call with null has
            // cleared it.
            if (info != null && lastTimeLabel != null)
            {
                lastTimeLabel.text = CTools.Get00_00TimeFormat(info.lastTime);
            }
        }


        public override void Release()
        {
            info = null;
            // Stops this row's repeating time refresh.
            TimeCallBack.StopAllSelf(refreshLastTimeObj);
            OnClickItemEvent = null;

            base.Release();
        }
        #endregion Methods


    }
}
