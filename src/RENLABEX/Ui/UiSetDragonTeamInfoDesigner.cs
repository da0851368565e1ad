/*
 * Drives the team info panel: it takes the team record from its logic object, then fills the name
 * label, the icon and background sprites, the motto input with its remaining-character counter and
 * the show-team toggle, and wires the buttons to logic calls. Init subscribes to the logic's
 * update event. ShowFinished then runs InitUi before InitBtn, and that order leaves the motto save
 * button hidden even though filling the input reveals it. Later update events redraw single parts
 * from the record cached by InitUi. Each editing action first checks that the player is team
 * leader, and the name and icon actions open their own panels and close this one.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 设置龙曦团 
    /// </summary>
    public class UiSetDragonTeamInfoDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 团队名字
        /// </summary>
        [SerializeField]
        [Tooltip("团队名字")]
        private UILabel m_uiTeamName;

        /// <summary>
        /// 团队icon
        /// </summary>
        [SerializeField]
        [Tooltip("团队icon")]
        private UISprite m_uiTeamIcon;

        /// <summary>
        /// 团队背景
        /// </summary>
        [SerializeField]
        [Tooltip("团队背景")]
        private UISprite m_uiTeamBg;

        /// <summary>
        /// 团队宣言
        /// </summary>
        [SerializeField]
        [Tooltip("团队宣言")]
        private UILabel m_uiTeamDetails;

        /// <summary>
        /// 团队宣言
        /// </summary>
        [SerializeField]
        [Tooltip("团队宣言修改")]
        private UIInput m_uiTeamDetailsInput;

        /// <summary>
        /// 团队宣言字数
        /// </summary>
        [SerializeField]
        [Tooltip("团队宣言字数")]
        private UILabel m_uiTeamDetailsNum;

        /// <summary>
        /// 显示团队
        /// </summary>
        [SerializeField]
        [Tooltip("显示团队Tween动画")]
        private TweenPosition m_uiShowTeamTween;

        [Header("按钮")]
        [SerializeField]
        [Tooltip("修改图片的按钮")]
        private GameObject m_uiSetIcon;

        /// <summary>
        /// 修改团队的名字
        /// </summary>
        [SerializeField]
        [Tooltip("修改团队的名字的按钮")]
        private GameObject m_uiSetName;

        /// <summary>
        /// 修改团队的宣言
        /// </summary>
        [SerializeField]
        [Tooltip("修改团队的宣言的按钮")]
        private GameObject m_uiSetDetails;

        /// <summary>
        /// 修改显示团队
        /// </summary>
        [SerializeField]
        [Tooltip("修改显示团队的按钮")]
        private UIToggle m_uiSetShowTeam;

        /// <summary>
        /// 关闭按钮
        /// </summary>
        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_uiColse;

        /// <summary>
        /// 退出团队
        /// </summary>
        [SerializeField]
        [Tooltip("退出团队按钮")]
        private GameObject m_uiExitTeam;

        #region Logic获取参数

        /// <summary>              
        /// 获取Logic
        /// </summary>               
        private UiSetDragonTeamInfoLogic m_iUiLogic = null;

        /// <summary>
        /// Team record cached by InitUi. The update handler and the click handlers read its fields,
        /// so they expect ShowFinished to have stored it first.
        /// </summary>
        private MyDragonGroupMajorInfo m_aDragonTeamParam;

        #endregion
        public override void Init()
        {
            m_iUiLogic = UiLogic as UiSetDragonTeamInfoLogic;
            if (m_iUiLogic != null)
            {
                // Removing the handler before adding it keeps a single subscription even if Init
                // runs more than once on the same logic object.
                m_iUiLogic.EventUpdateDragonTeamParam -= UpdateDragonTeamParam;
                m_iUiLogic.EventUpdateDragonTeamParam += UpdateDragonTeamParam;
            }

            base.Init();
        }

        public override void ShowFinished()
        {
            // The panel is filled and wired only when Init found a logic object of the expected
            // type.
            if (m_iUiLogic != null)
            {
                InitUi();

                InitBtn();
            }
            base.ShowFinished();
        }

        /// <summary>
        /// 更新团队的数据
        /// </summary>
        private void UpdateDragonTeamParam(EUpdateDragonTeamInfoType eType)
        {
            // Each case redraws only the widgets for the changed field, reading from the cached
            // record, and unknown types are ignored.
            switch (eType)
            {
                case EUpdateDragonTeamInfoType.BShowTeam:
                    UpdateShowTeamSwitch();
                    break;
                case EUpdateDragonTeamInfoType.Icon:
                    if (m_uiTeamIcon != null)
                    {
                        SetIcon(m_uiTeamIcon, m_aDragonTeamParam.iconId);
                    }
                    if(m_uiTeamBg != null)
                    {
                        SetIcon(m_uiTeamBg, m_aDragonTeamParam.iconBackGround);
                    }
                    break;
                case EUpdateDragonTeamInfoType.Details:
                    if (m_uiTeamDetailsInput != null)
                    {
                        // The input and counter are refreshed first and the save button is hidden
                        // afterwards, because SetUpInputValue shows it on every call and the saved
                        // text has no pending change.
                        m_uiTeamDetailsInput.value = m_aDragonTeamParam.content;
                        m_uiTeamDetailsInput.defaultText = m_aDragonTeamParam.content;

                        SetUpInputValue();

                        if (m_uiSetDetails != null)
                            m_uiSetDetails.SetActive(false);
                    }
                    break;
                case EUpdateDragonTeamInfoType.Name:
                    if (m_uiTeamName != null)
                    {
                        m_uiTeamName.text = m_aDragonTeamParam.groupName;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 初始化按钮
        /// </summary>
        private void InitBtn()
        {
            // Handlers are assigned rather than added, so running InitBtn on each show replaces
            // the previous ones instead of stacking them.
            if (m_uiSetIcon != null)
            {
                UIEventListener.Get(m_uiSetIcon).onClick = OnClickSetIcon;
            }

            if (m_uiSetName != null)
            {
                UIEventListener.Get(m_uiSetName).onClick = OnClickSetName;
            }

            if (m_uiSetDetails!= null)
            {
                // The save button starts hidden and reappears only when the input's onChange
                // callback runs SetUpInputValue.
                m_uiSetDetails.SetActive(false);
                UIEventListener.Get(m_uiSetDetails).onClick = OnClickSetDetails;
            }

            if (m_uiSetShowTeam != null)
            {
                UIEventListener.Get(m_uiSetShowTeam.gameObject).onClick = OnClickSetShowTeam;
            }

            if (m_uiColse != null)
            {
                UIEventListener.Get(m_uiColse).onClick = OnClickColse;
            }

            if (m_uiExitTeam != null)
            {
                UIEventListener.Get(m_uiExitTeam).onClick = OnClickExitTeam;
            }
        }

        /// <summary>
        /// 退出团队
        /// </summary>
        private void OnClickExitTeam(GameObject go)
        {
            m_iUiLogic.ExitTeam();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        private void OnClickColse(GameObject go)
        {
            m_iUiLogic.Close();
        }

        /// <summary>
        /// 修改显示团队
        /// </summary>
        private void OnClickSetShowTeam(GameObject go)
        {
            // The toggle is reset to the stored flag first, so whatever state the click left it
            // in, it shows the saved value until the logic reports a change through the BShowTeam
            // event.
            UpdateShowTeamSwitch();
            if (!IsPermissionDenied())
                return;

            // Requests the opposite of the stored flag rather than reading the toggle, e.g. a
            // stored true sends false.
            m_iUiLogic.SetShowTeam(m_aDragonTeamParam.bShowTeam == false);
        }

        /// <summary>
        /// Returns true when the player is team leader. Otherwise it shows notice 90095289 and
        /// returns false, and every caller stops on false.
        /// </summary>
        private bool IsPermissionDenied()
        {
            if (!m_iUiLogic.BDragonTeamLeader)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90095289);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 修改团队宣言
        /// </summary>
        private void OnClickSetDetails(GameObject go)
        {
            if (!IsPermissionDenied())
            return;

            if(m_uiTeamDetailsInput == null)
            {
                BLog.E("修改宣言的Input为空");
                return;
            }

            // An unchanged motto sends no request.
            if (m_uiTeamDetailsInput.value.Equals(m_aDragonTeamParam.content))
                return;


            m_iUiLogic.SetDetails(m_uiTeamDetailsInput.value);
        }

        UiSetDragonTeamNameLogic m_aSetDragonTeamNameLogic = null;
        /// <summary>
        /// 修改团队名字
        /// </summary>
        private void OnClickSetName(GameObject go)
        {
            if (!IsPermissionDenied())
                return;

            // The name panel logic is built on the first click and reused after that, and it is
            // opened before this panel closes.
            if (m_aSetDragonTeamNameLogic == null)
            {
                m_aSetDragonTeamNameLogic = new UiSetDragonTeamNameLogic(m_iUiLogic.MoudlePlay);
            }

            m_aSetDragonTeamNameLogic.Open();
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        /// <summary>
        /// 修改团队图像
        /// </summary>
        UiSetDragonTeamIconLogic m_aSetDragonTeamIconLogic = null;
        private void OnClickSetIcon(GameObject go)
        {
            if (!IsPermissionDenied())
                return;

            // Built once and reused, like the name panel logic above.
            if (m_aSetDragonTeamIconLogic == null)
            {
                m_aSetDragonTeamIconLogic = new UiSetDragonTeamIconLogic(m_iUiLogic.MoudlePlay);
            }

            m_aSetDragonTeamIconLogic.Open();
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        /// <summary>
        /// 初始化UI
        /// </summary>
        private  void InitUi()
        {
            // With no team record the method returns early, which also skips the toggle setup, but
            // ShowFinished still runs InitBtn afterwards.
            m_aDragonTeamParam = m_iUiLogic.DragonGroupMajorInfo;
            if(m_aDragonTeamParam == null)
            {
                BLog.E("没有寻龙团数据");
                return;
            }
            if (m_uiTeamName != null)
            {
                m_uiTeamName.text = m_aDragonTeamParam.groupName;
            }

            if (m_uiTeamIcon != null)
            {
                SetIcon(m_uiTeamIcon, m_aDragonTeamParam.iconId);
            }

            if (m_uiTeamBg != null)
            {
                SetIcon(m_uiTeamBg, m_aDragonTeamParam.iconBackGround);
            }

            if (m_uiTeamDetailsInput != null)
            {
                // This 15-character cap matches the hard-coded 15 in SetUpInputValue's counter, so
                // both must change together.
                m_uiTeamDetailsInput.characterLimit = 15;
                m_uiTeamDetailsInput.value = m_aDragonTeamParam.content;
                m_uiTeamDetailsInput.defaultText = m_aDragonTeamParam.content;
                // Removing before adding keeps one onChange callback across repeated shows.
                EventDelegate.Remove(m_uiTeamDetailsInput.onChange, SetUpInputValue);
                EventDelegate.Add(m_uiTeamDetailsInput.onChange, SetUpInputValue);

                SetUpInputValue();
            }

            InitShowTeamSwitch();
        }

        #region 显示团队开关
        /// <summary>
        /// 初始化团队的开关
        /// </summary>
        private void InitShowTeamSwitch()
        {
            if(m_uiSetShowTeam != null)
            {
                // The toggle mirrors the stored flag and is not changed by reading it.
                m_uiSetShowTeam.Set(m_aDragonTeamParam.bShowTeam);
            }
        }

        /// <summary>
        /// 更新团队开关数据
        /// </summary>
        private void UpdateShowTeamSwitch()
        {
            if (m_uiSetShowTeam != null)
            {
                m_uiSetShowTeam.Set(m_aDragonTeamParam.bShowTeam);
            }
        }
        #endregion

        /// <summary>
        /// 设置显示数字
        /// </summary>
        private void SetUpInputValue()
        {
            // Every call, including each keystroke through onChange, makes the save button
            // visible, so callers that need it hidden hide it afterwards.
            if (m_uiSetDetails != null && !m_uiSetDetails.activeSelf)
                m_uiSetDetails.SetActive(true);

            if (m_uiTeamDetailsNum != null)
            {
                // Shows the characters left out of 15, e.g. a 12-character motto gives 3/15. The
                // input is read without a null check, so this relies on every caller having
                // checked it.
                m_uiTeamDetailsNum.text = (15 -m_uiTeamDetailsInput.value.Length) + "/15";
            }
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
