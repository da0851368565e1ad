/*
 * Drives a prop reward wheel: SetUi lays the configured rewards around the dial, a click asks the
 * logic object to roll, and StartRoll then animates the pointer. Update eases the pointer over two
 * seconds from its current angle to a target three full turns plus the chosen slot away,
 * restarting a tick sound after each quarter slot it passes. It then snaps to the target, shows
 * the burst effect and raises EventRollFinish. Every frame the awards also receive the current
 * pointer angle.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPropWheelRollPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("转盘奖励按顺时针顺序")]
        private UiPropWheelRollItemPanel[] awards;

        [SerializeField]
        [Header("旋转指针")]
        private GameObject rotateObj;

        [SerializeField]
        [Header("抽奖按钮")]
        private GameObject LuckClickBtn;

        [SerializeField]
        [Header("剩余次数")]
        private UILabel leftTimes;
        
        [SerializeField]
        [Header("出现展示动画")]
        private UITweener[] refreshTweens;

        [SerializeField]
        [Header("旋转音效")]
        private GameObject rotateSound;

        [SerializeField]
        [Header("Boom特效")]
        private UiEffectLoadPanel rotateEffect;

        private UiPropWheelLogic m_logic;
        public System.Action EventRollFinish;   //抽奖结束事件回调
        /// <summary>
        /// Angle between neighbouring awards: 360 divided by the award count, so 45 for eight
        /// awards. It stays 0 when there are no awards.
        /// </summary>
        private float m_fAnglePerItem;

        /// <summary>
        /// 当前旋转的角度
        /// </summary>
        public float CurRotateZ
        {
            get
            {
                if (rotateObj != null)
                {
                    // Negates the local z angle and wraps it into [0, 360), so a local z of 90
                    // reads as 270 and a local z of 0 reads as 0.
                    float fNumber = -rotateObj.transform.localEulerAngles.z;
                    if (fNumber < 0)
                        fNumber += 360;
                    return fNumber;
                }
                return 0;
            }
        }

        public override void Init()
        {
            base.Init();
            this.m_logic = this.UiLogic as UiPropWheelLogic;

            if (awards != null)
            {
                for (int i = 0; i < awards.Length; i++)
                {
                    if (awards[i] != null)
                    {
                        awards[i].UiLogic = this.UiLogic;
                        awards[i].Init();
                    }
                }
                // Guarded so that an empty array leaves the angle at 0 instead of 360 divided by
                // zero.
                if (awards.Length > 0)
                    m_fAnglePerItem = 360.0f / awards.Length;
            }
            ToolsForUI.AddClickEvent(LuckClickBtn, OnClickRoll);
            if (rotateObj != null)
                rotateObj.transform.localRotation = Quaternion.identity;
        }

        public override void Release()
        {
            m_fAnglePerItem = 0;
            if (rotateEffect != null)
                rotateEffect.Release();
            EventRollFinish = null;
            // Clears the roll state, so Update stops advancing any spin that is in progress.
            ClearRollTempData();
            if (awards != null)
            {
                for (int i = 0; i < awards.Length; i++)
                {
                    if (awards[i] != null)
                    {
                        awards[i].Release();
                    }
                }
            }
            base.Release();
        }

        /// <summary>
        /// 界面赋值
        /// </summary>
        public void SetUi()
        {
            // Returns before touching any widget when the wheel info or its data is missing.
            if (m_logic.PropWheelInfo == null || m_logic.PropWheelInfo.PropWheelData == null)
            {
                return;
            }
            if (leftTimes != null)
                leftTimes.text = CTools.GetTextByStrID(90176222,m_logic.PropWheelInfo.nRollNum);
            System.Collections.Generic.List<RENLABEX.Data.IdAndFloatValue> wheelPropList = m_logic.PropWheelInfo.ltWheelProps;
            if (awards != null)
            {
                for (int i = 0; i < awards.Length; i++)
                {
                    if (awards[i] != null)
                    {
                        // Award i shows the i-th prop entry at angle i times the slot angle.
                        // Awards past the end of the list are hidden, and all awards are hidden
                        // when the list is null.
                        if (wheelPropList != null && wheelPropList.Count > i)
                        {
                            CommonDesigner.SetObjectVisable(awards[i], true);
                            awards[i].SetData(wheelPropList[i], i * m_fAnglePerItem);
                        }
                        else
                        {
                            CommonDesigner.SetObjectVisable(awards[i], false);
                        }
                    }
                }            
            }
            if (rotateEffect != null)
                rotateEffect.SetActive(false);

            // Grays the roll button while a spin is running.
            ToolsForUI.SetBtnGray2(LuckClickBtn, this.isShowRotate);
        }

        public void RefreshUi()
        {
            SetUi();
            PlayEnterTween();
        }

        /// <summary>
        /// 刷新界面时播放动画
        /// </summary>
        public void PlayEnterTween()
        {
            if (refreshTweens != null)
            {
                for (int i = 0; i < refreshTweens.Length; i++)
                {
                    if (refreshTweens[i] != null)
                    {
                        refreshTweens[i].ResetToBeginning();
                        refreshTweens[i].PlayForward();
                    }
                }
            }
        }

        public void HideEffect()
        {
            CTools.SetActive(rotateSound, false);
        }

        private int getIndex = -1;
        public void StartRoll(int index)
        {
            if (leftTimes != null)
                leftTimes.text = CTools.GetTextByStrID(90176222, m_logic.PropWheelInfo.nRollNum);
            // The target is three full turns (-1080) plus the slot offset in the negative
            // direction, using a fixed 45 degrees per slot. For index 2 this is -1080 - 90 =
            // -1170, which wraps to a local z of 270. CurRotateZ then ends at 90, the angle SetUi
            // gives award 2 when there are eight awards.
            targetAngle = -1080 + percentDegree * index * -1;
            // Subtracting 360 keeps the start above every target. A pointer at local z 0 starts at
            // -360, so the lerp to -1170 covers 810 degrees.
            startAngle = this.rotateObj.transform.localEulerAngles.z - 360;
            getIndex = index;
            // Sound ticks are measured from the start angle.
            tmpDetla = startAngle;
            isShowRotate = true;
            ToolsForUI.SetBtnGray2(LuckClickBtn, isShowRotate);
            ToolsForUI.FastSetActive(rotateSound,true);
        }

        private void ShowBoomEffect()
        {
            if (rotateEffect != null)
                rotateEffect.SetActive(true);
        }

        /// <summary>
        /// A click during a spin only shows a notice; otherwise the roll request goes to the logic
        /// object.
        /// </summary>
        private void OnClickRoll(GameObject go)
        {
            if (!this.isShowRotate)
                this.m_logic.OnClickRoll();
            else
                this.m_logic.MoudlePlay.ShowNotice(90176221, (int)UiMainNoticeLogic.ENoticeType.Normal);
        }

        public bool IsShowRotate { get { return this.isShowRotate; } }  //是否正在旋转中
        private bool isShowRotate;
        private float tmpDetla;
        /// <summary>
        /// Fixed slot angle used by StartRoll and the sound ticks, independent of the award count.
        /// </summary>
        float percentDegree = 360f / 8;
        private void Update()
        {
            if (rotateObj == null)
                return;
            // Runs every frame, even while idle, so the awards always get the current pointer
            // angle.
            SetRollItemRotateEffect();
            if (!isShowRotate)
                return;
            deltaTime += Time.deltaTime;
            // Linear in elapsed time: after one of the two seconds, the pointer is halfway from
            // start to target.
            if (deltaTime < rotateTime)
            {
                var curDegree = Mathf.Lerp(startAngle, targetAngle, deltaTime / rotateTime);
                rotateObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, curDegree));
                // The angle only decreases during a spin, so the tick sound restarts each time the
                // pointer has moved another 11.25 degrees, a quarter of a slot.
                if (tmpDetla - curDegree >= percentDegree/4)
                {
                    tmpDetla = curDegree;
                    ToolsForUI.FastSetActive(rotateSound, false);
                    ToolsForUI.FastSetActive(rotateSound, true);
                }
            }
            else
            {
                OnRotateFinished();
            }
        }
       
        private void OnRotateFinished()
        {
            ToolsForUI.FastSetActive(rotateSound, false);
            // Snaps to the exact target, because the last frame's lerp stops short of it.
            rotateObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, targetAngle));
            ShowBoomEffect();
            // Cleared before the callback, so a handler that starts a new roll finds the panel
            // idle and its fresh state is not wiped afterwards.
            ClearRollTempData();
            if (EventRollFinish != null)
                EventRollFinish();
        }

        /// <summary>
        /// 清除转盘数据
        /// </summary>
        private void ClearRollTempData()
        {
            getIndex = -1;
            tmpDetla = 0f;
            deltaTime = 0;
            isShowRotate = false;
        }

        /// <summary>
        /// 设置转盘闪电隐藏显示
        /// </summary>
        private void SetRollItemRotateEffect()
        {
            if (awards != null)
            {
                for (int i = 0; i < awards.Length; i++)
                {
                    if (awards[i] != null)
                    {
                        // Passes the current pointer angle and half the slot angle, which is 22.5
                        // for eight awards.
                        awards[i].SetRotateEffect(this.CurRotateZ, m_fAnglePerItem / 2f);
                    }
                }
            }
        }

        float targetAngle, startAngle; 
        float deltaTime; //旋转共用时间
        const float rotateTime = 2f;
    }
}
