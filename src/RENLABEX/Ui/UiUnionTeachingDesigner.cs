/*
 * Progress screen for a running union teach session. Init copies m_uiLogic.SurplusTime into
 * iCurSurplusTime, which is compared against teach_length * 1000. ShowFinished plays the start
 * effects only on first open, draws the first progress value and starts two repeating timers: one
 * on m_uiTeachProgressBar takes 1000 off each tick, and one on StringLabel posts a random tip
 * bubble. Each timer is owned by its widget, so Release stops both through those same objects
 * before removing the three effects. Update stops the player's movement every frame while the
 * panel runs.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionTeachingDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 传授开始特效
        /// </summary>
        [SerializeField]
        [Header("传授开始特效")]
        private GameObject m_obj_Effert_Star = null;
        /// <summary>
        /// 传授结束特效
        /// </summary>
        [SerializeField]
        [Header("传授结束特效")]
        private GameObject m_obj_Effert_End = null;

        //传授开始文字效果
        [SerializeField]
        [Tooltip("传授开始文字效果")]
        private GameObject m_objTeachingStar = null;


        //传授进度条
        [SerializeField]
        [Tooltip("传授进度条")]
        private UIProgressBar m_uiTeachProgressBar = null;

        //温馨提示
        [SerializeField]
        [Tooltip("温馨提示")]
        private UILabel StringLabel = null;

        System.Random m_ranObj = new System.Random();

        /// <summary>
        /// Remaining time on the teach_length * 1000 scale. Release sets it to -1 so a tick that
        /// still arrives stops its timer.
        /// </summary>
        private float iCurSurplusTime = 0;

        private UiUnionTeachingLogic m_uiLogic = null;

        private bool Effert_StarKey = false;
        private bool Effert_EndKey = false;
        private bool TeachingStarKey = false;

        public override void Init()
        {
            base.Init();
            CTools.SetActive(m_obj_Effert_Star, false);
            CTools.SetActive(m_obj_Effert_End, false);
            m_uiLogic = UiLogic as UiUnionTeachingLogic;

            this.iCurSurplusTime = m_uiLogic.SurplusTime;
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            if (m_uiLogic.FirstOpen)
            {
                CTools.SetActive(m_objTeachingStar, false);
                if (null != m_objTeachingStar)
                {
                    LoadUiEffect(91101113, m_objTeachingStar.transform, ref TeachingStarKey);
                }
                CTools.SetActive(m_objTeachingStar, true);
                ShowTheStartEffect();
            }
            else
            {
                CTools.SetActive(m_objTeachingStar, false);
            }
            // 2000 is taken off once before the first draw, while each later tick takes off 1000.
            iCurSurplusTime -= 2000;
            // Progress is elapsed over total. With teach_length 60 and SurplusTime 30000, the
            // remaining time becomes 28000 and the value is (60000 - 28000) / 60000 ≈ 0.53.
            // iCurSurplusTime is a float, so the division is not integer division.
            SetProgressBar((UnionConfigData.GetData().teach_length * 1000 - iCurSurplusTime) / (UnionConfigData.GetData().teach_length * 1000));
            TimeCallBack.BeginForNormalCallBack(m_uiTeachProgressBar, 1f, UpdateProgressBar, TimeCallBack.E_Style.E_Style_Repeat);
            // A bubble is posted right away so the player need not wait for the first 13-interval
            // tick.
            this.ResetChatBubble(null);
            TimeCallBack.BeginForNormalCallBack(this.StringLabel, 13, ResetChatBubble, TimeCallBack.E_Style.E_Style_Repeat);
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(m_uiTeachProgressBar);
            TimeCallBack.StopAllSelf(this.StringLabel);

            if (null != m_obj_Effert_Star)
            {
                RemoveUiEffect(91101097, m_obj_Effert_Star.transform, ref this.Effert_StarKey);
            }
            if (null != m_obj_Effert_End)
            {
                RemoveUiEffect(91101112, m_obj_Effert_End.transform, ref Effert_EndKey);
            }

            if (null != m_objTeachingStar)
            {
                RemoveUiEffect(91101113, m_objTeachingStar.transform, ref TeachingStarKey);
            }

            this.iCurSurplusTime = -1;
            base.Release();

        }

        private void UpdateProgressBar(System.Object iTarget)
        {
            // Once the time reaches zero, the timer stops itself. For example, the tick that goes
            // from 1000 to 0 draws 1.0, and the tick after it stops.
            if (this.iCurSurplusTime <= 0)
            {
                TimeCallBack.StopAllSelf(m_uiTeachProgressBar);
                return;
            }

            iCurSurplusTime -= 1000;
            SetProgressBar((UnionConfigData.GetData().teach_length * 1000 - iCurSurplusTime) / (UnionConfigData.GetData().teach_length * 1000));
        }



        private void ResetChatBubble(System.Object iTarget)
        {
            m_uiLogic.MoudlePlay.AddChatBubble(m_uiLogic.NeedChatBubbleSpriteId, GetRandWenXinTiShiStr());
        }


        private string GetRandWenXinTiShiStr()
        {
            int[] aWords = UnionConfigData.GetData().teachingWordIds;
            // Random.Next excludes its upper bound, so index always falls inside the array. With
            // an empty teachingWordIds, Next(0, 0) returns 0 and aWords[0] throws.
            int index = m_ranObj.Next(0, aWords.Length);
            int wordId = aWords[index];
            return GetTxtStr(wordId);
        }



        private string GetTxtStr(int _txtId, params object[] param)
        {
            if (AData<TxtData>.Dict.ContainsKey(_txtId))
            {
                return string.Format(AData<TxtData>.Dict[_txtId].Txt, param);
            }
            return string.Empty;
        }



        //显示开始传授特效
        private void ShowTheStartEffect()
        {
            CTools.SetActive(m_obj_Effert_Star, false);
            if (null != m_obj_Effert_Star)
            {
                LoadUiEffect(91101097, m_obj_Effert_Star.transform, ref this.Effert_StarKey);
            }
            CTools.SetActive(m_obj_Effert_Star, true);
        }

        //显示结束传授特效
        private void ShowTheEndEffect()
        {
            CTools.SetActive(m_obj_Effert_End, false);
            if (null != m_obj_Effert_End)
            {
                LoadUiEffect(91101112, m_obj_Effert_End.transform, ref this.Effert_EndKey);
            }

            CTools.SetActive(m_obj_Effert_End, true);

        }


        //显示总进度条
        private void SetProgressBar(float _val)
        {
            // The end effect is requested on every call whose value reaches 0.99. With a total of
            // 60000, that starts at 600 remaining and repeats on each later tick.
            if (_val >= 0.99f)
            {
                //显示传授结束的界面效果
                ShowTheEndEffect();
            }
            if (null != m_uiTeachProgressBar)
            {
                m_uiTeachProgressBar.value = _val;
            }
        }

        /// <summary>
        /// 传授中停止玩家移动
        /// </summary>
        private void Update()
        {
            // The chain checks each link for null up to MoveComponent. Movement is stopped only
            // while Controller.Move is true.
            if (null != CGameMaster.Instance.MoudlePlay && null != CGameMaster.Instance.MoudlePlay.World && null != CGameMaster.Instance.MoudlePlay.World.Self && null != CGameMaster.Instance.MoudlePlay.World.Self.MoveComponent && CGameMaster.Instance.MoudlePlay.World.Self.Controller.Move)
            {
                CGameMaster.Instance.MoudlePlay.World.Self.MoveComponent.Stop();
            }
        }
    }
}
