/*
 * Fills a union information panel from a CUnionInfo: name, president, id, level, member count
 * against the level's member limit, funds, activity totals, battle money and the badge textures.
 * Init wires the button handlers and subscribes to the global union-rename event, and Release
 * undoes that subscription and stops the impeachment countdown. SetBasicInfo stores the info that
 * both the icon click handler and the countdown read, so it has to run before either of them can
 * act. While an impeachment is running, a repeating TimeCallBack keyed on m_TimeDownObj rewrites
 * the countdown label, and the callback stops itself once the end time has passed.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{

    public class UiUnionBasicInformationPanel : UiItemCommonPanelBase
    {
        [SerializeField, Tooltip("徽章BG")]
        public UITexture m_UnionFloorTexture;
        [SerializeField, Tooltip("前景图")]
        public UITexture m_uiForegroundTex;
        [SerializeField, Tooltip("徽章字")]
        public UILabel m_uiLabelUnionMarkName;
        [SerializeField, Tooltip("图标可点击")]
        public GameObject m_uiObjClickIcon;
        [SerializeField, Tooltip("公会名称")]
        public UILabel m_uiLabelUnionName;
        [SerializeField, Tooltip("Id")]
        public UILabel m_uiLabelUnionId;
        [SerializeField, Tooltip("会长名字")]
        public UILabel m_uiLabelUnionPresidentName;
        [SerializeField, Tooltip("聊天")]
        public GameObject m_uiObjChatBtn;
        [SerializeField, Tooltip("等级")]
        public UILabel m_uiLabelLevel;
        [SerializeField, Tooltip("等级叹号提示按钮")]
        public GameObject m_uiObjLevelTipBtn;
        [SerializeField, Tooltip("成员00/00")]
        public UILabel m_uiLabelMember;
        [SerializeField, Tooltip("公会资金")]
        public UILabel m_uiLabelUnionMoney;
        [SerializeField, Tooltip("维护资金叹号提示按钮")]
        public GameObject m_uiObjPreserveTipBtn;
        [SerializeField, Tooltip("维护资金Table刷格式")]
        public UITable m_uiTablePreserve;
        [SerializeField, Tooltip("总活跃度")]
        public UILabel m_uiLabelTotalActivityNum;
        [SerializeField, Tooltip("周活跃度")]
        public UILabel m_uiLabelDayActivityNum;
        [SerializeField, Tooltip("信息列表Scrollview")]
        public UIScrollView m_UnionInfoListView;
        [SerializeField, Tooltip("信息列表Table")]
        public UITable m_UnionInfoTable;
        [SerializeField, Header("公会战金")]
        public UILabel m_uiUnionBattleMoney;
        [SerializeField, Header("new-公会改名按钮")]
        public GameObject m_ChangeNameBtn;
        [SerializeField, Tooltip("弹劾缓冲内容")]
        public UILabel m_uiImpeachLabel;
        /// <summary>
        /// Last info given to SetBasicInfo; OnIconClick and RefreshTimeDown read it, and Release
        /// clears it.
        /// </summary>
        private CUnionInfo m_currentUnionInfo;
        /// <summary>
        /// Set through the MoudlePlay property, or filled in lazily from CGameMaster by
        /// SetBasicInfo when still null.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        public System.Action OnClickChatAction;
        /// <summary>
        /// Holds no data; it only serves as the key for this panel's timer callbacks, so
        /// StopAllSelf stops these callbacks and no others.
        /// </summary>
        private object m_TimeDownObj = new object();


        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
            set
            {
                m_iMoudlePlay = value;
            }
        }

        public enum UnionParticulars
        {
            None = 0,
            Level = 1,
            Prosperity = 2,
            BattlePower = 3,
            Money = 4,
            Active = 5,
            Charm = 6,
            MaxPerson = 7,
            Ticket = 8,
        }

        public override void Init()
        {
            ToolsForUI.AddClickEvent(m_uiObjClickIcon, OnIconClick);
            ToolsForUI.AddClickEvent(m_uiObjPreserveTipBtn, OnClickPreserveTipBtn);
            ToolsForUI.AddClickEvent(m_uiObjLevelTipBtn, OnClickLevelTipBtn);
            ToolsForUI.AddClickEvent(m_uiObjChatBtn, OnClickChatBtn);
            ToolsForUI.AddClickEvent(m_ChangeNameBtn, OnClickChangeNameBtn);
            // Rename button visibility is decided once, here; nothing else in this panel updates
            // it afterwards.
            ToolsForUI.FastSetActive(m_ChangeNameBtn, m_iMoudlePlay.LogicUnion.CanChangeUnionName());
            // Removing the handler before adding it keeps a single subscription even if Init runs
            // more than once, so RefreshUnionName does not fire repeatedly for one rename.
            CGameMaster.Instance.MoudlePlay.LogicUnion.EventChangeUnionName -= RefreshUnionName;
            CGameMaster.Instance.MoudlePlay.LogicUnion.EventChangeUnionName += RefreshUnionName;
            base.Init();
        }

        public override void Release()
        {
            m_currentUnionInfo = null;
            // The event lives on the global CGameMaster module, which outlives this panel, so the
            // subscription made in Init must be removed here.
            CGameMaster.Instance.MoudlePlay.LogicUnion.EventChangeUnionName -= RefreshUnionName;
            //停止弹劾计时器
            TimeCallBack.StopAllSelf(m_TimeDownObj);
            base.Release();
        }

        private void OnClickLevelTipBtn(GameObject go)
        {
            if (m_iMoudlePlay == null)
            {
                return;
            }
            // Two-button message box: the left action only closes the box, and the right action
            // opens the union build window and then closes the box.
            m_iMoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(90161210, 90161211, 90161212, 90161213,
                CloseMesBox, GotoBuildPate, true);
        }

        private void GotoBuildPate()
        {
            m_iMoudlePlay.OpenFunction(E_UIForType.UiForTypeUnionBuildWindow);
            m_iMoudlePlay.UiMessageBoxLogic.Close();
        }

        private void CloseMesBox()
        {
            m_iMoudlePlay.UiMessageBoxLogic.Close();
        }

        private void OnClickPreserveTipBtn(GameObject go)
        {
            if (m_iMoudlePlay == null)
            {
                return;
            }
            m_iMoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.E_HelpExplain_UnionMainHudRentMoney);
        }

        private void OnClickChatBtn(GameObject go)
        {
            if (OnClickChatAction != null) OnClickChatAction();
        }

        /// <summary>
        /// A null argument leaves the panel untouched. Each widget field is optional, so any
        /// unassigned label is skipped and the rest are still filled.
        /// </summary>
        public void SetBasicInfo(CUnionInfo unionInfo)
        {
            if (unionInfo == null)
            {
                return;
            }

            m_currentUnionInfo = unionInfo;
            if (m_iMoudlePlay == null)
            {
                m_iMoudlePlay = CGameMaster.Instance.MoudlePlay;
            }
            //公会名称
            if (m_uiLabelUnionName != null)
            {
                m_uiLabelUnionName.text = unionInfo.UnionName;
            }
            //公会会长
            if (m_uiLabelUnionPresidentName != null)
            {
                m_uiLabelUnionPresidentName.text = unionInfo.PresidentName;
            }
            //Id
            if (m_uiLabelUnionId != null)
            {
                m_uiLabelUnionId.text = unionInfo.UnionId.ToString();
            }

            //等级
            if (m_uiLabelLevel != null)
            {
                m_uiLabelLevel.text = unionInfo.UnionLvl.ToString();
            }
            //公会人数
            if (m_uiLabelMember != null)
            {
                UnionLevelData levelData;
                // The member label only changes when the level table has a row for this level;
                // otherwise it keeps its previous text. Example: level 3 with 25 members and a
                // limit of 30 shows "25/30".
                if(AData<UnionLevelData>.Dict.TryGetValue(unionInfo.UnionLvl, out levelData) && levelData != null)
                { 
                m_uiLabelMember.text = string.Format("{0}/{1}", unionInfo.UnionMemberNum, levelData.unionmember_limit);
                }
            }
            //公会资金
            if (m_uiLabelUnionMoney != null)
            {
                // Other unions use the cap sent by the server, while the player's own union uses
                // the locally computed cap; both numbers are shortened by GetOverCount before
                // display.
                int unionMoney = unionInfo.UnionMoney;
                // 公会资金比较特殊，在当前时间本公会内，我上限增加了，但服务器公会信息表还是旧上限
                int unionMax = unionInfo.UnionId == m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionId
                    ? m_iMoudlePlay.LogicUnion.GetUnionMaxMoney()
                    : unionInfo.UnionMaxUnionMoney;

                m_uiLabelUnionMoney.text = string.Format("{0}/{1}", ToolsForUI.GetOverCount(unionMoney),
                    ToolsForUI.GetOverCount(unionMax));
            }

            //正在弹劾-其他界面暂时不隐藏
            if (m_uiImpeachLabel != null)
            {
                // A positive end time means an impeachment is in progress. The direct call fills
                // the label right away instead of leaving it blank until the first timer tick.
                if (unionInfo.ImpeachmentEndTime > 0)
                {
                    m_uiImpeachLabel.SetObjectVisable(true);
                    RefreshTimeDown(null);
                    TimeCallBack.BeginForNormalCallBack(m_TimeDownObj, 1,
                        RefreshTimeDown, TimeCallBack.E_Style.E_Style_Repeat);
                }
                else
                {
                    m_uiImpeachLabel.SetObjectVisable(false);
                }
            }
            // Re-lays out the preserve table after the labels above have changed their content.
            if (m_uiTablePreserve != null)
            {
                m_uiTablePreserve.Reposition();
            }
            //总活跃度
            if (m_uiLabelTotalActivityNum != null)
            {
                m_uiLabelTotalActivityNum.text = unionInfo.UnionActive.ToString();
            }
            //周活跃度
            if (m_uiLabelDayActivityNum != null)
            {
                m_uiLabelDayActivityNum.text = unionInfo.UnionWeekActiveNum.ToString();
            }
            //公会战金
            if (m_uiUnionBattleMoney != null)
            {
                m_uiUnionBattleMoney.text = unionInfo.BattleMoney.ToString();
            }

            // Repositions the info table and resets the scroll view so the list starts from its
            // top after the new values are filled.
            RefreshTableView();

            RefreshUnionIconInfoChange(unionInfo.UnionIconInfo);
        }

        /// <summary>
        /// Public so a badge change can be applied on its own. If the icon or color data is
        /// missing, it logs and leaves the textures as they were.
        /// </summary>
        public void RefreshUnionIconInfoChange(CUnionIconInfo unionIconInfo)
        {
            if (unionIconInfo == null || unionIconInfo.m_aIconData == null || unionIconInfo.m_aColorData == null)
            {
                BLog.EI("没有公会头像信息");
                return;
            }
            //1 徽章BG
            if (null != m_UnionFloorTexture)
            {
                SetTexture(m_UnionFloorTexture, unionIconInfo.m_aIconData.BigIconId_Background, false);
                // Only the background is tinted with the badge color; the foreground texture keeps
                // its own color.
                m_UnionFloorTexture.color = unionIconInfo.m_aColorData.color;
            }
            //2 前景图
            if (null != m_uiForegroundTex)
            {
                SetTexture(m_uiForegroundTex, unionIconInfo.m_aIconData.BigIconId_Foreground, false);
            }
            //3 徽章文字
            if (null != m_uiLabelUnionMarkName)
            {
                m_uiLabelUnionMarkName.text = unionIconInfo.m_strIconMarkName;
            }
        }



        private void OnIconClick(GameObject go)
        {
            if (m_currentUnionInfo == null)
            {
                return;
            }
            // Only the president or one of the vice presidents can open the badge picker; any
            // other role gets a notice instead.
            if (m_currentUnionInfo.PresidentId == m_iMoudlePlay.RoleInfo.RoleId
                || m_currentUnionInfo.UnionSubpresidentIdList.Contains(m_iMoudlePlay.RoleInfo.RoleId))
            {
                m_iMoudlePlay.UiUnionSelectIconLogic.Open();
            }
            else
            {
                m_iMoudlePlay.ShowNotice(90090926, 0);
            }
        }

        private void OnClickChangeNameBtn(GameObject go)
        {
            m_iMoudlePlay.OpenUiForType(E_UIForType.UI_ChangeName, 2, 0, string.Empty);
        }

        /// <summary>
        /// Reads the name from the player's own union in global state, not from m_currentUnionInfo.
        /// </summary>
        private void RefreshUnionName()
        {
            if (m_uiLabelUnionName != null)
            {
                m_uiLabelUnionName.text = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionName;
            }
        }

        private void RefreshTableView()
        {
            if (null != m_UnionInfoTable)
            {
                m_UnionInfoTable.Reposition();
            }
            if (null != m_UnionInfoListView)
            {
                m_UnionInfoListView.ResetPosition();
            }
        }

        /// <summary>
        /// NOTE: 刷新弹劾倒计时
        /// </summary>
        /// <param name="iTarget"></param>
        private void RefreshTimeDown(object iTarget)
        {
            // The end time is in milliseconds and CurServerTime is scaled by 1000 to match.
            // Example: an end time of 1,000,060,000 against a server time of 1,000,000 leaves
            // 60,000 ms, which Get00_00TimeFormat turns into the countdown text.
            var leaveTime = (int)(m_currentUnionInfo.ImpeachmentEndTime - CGameMaster.Instance.CurServerTime * 1000);
            if (leaveTime > 0)
            {
                m_uiImpeachLabel.text = CTools.GetTextByStrID(90201036, m_currentUnionInfo.ImpeachmentName, CTools.Get00_00TimeFormat(leaveTime));
            }
            else
            {
                // Once the time is up, the label is cleared and hidden, and every callback keyed
                // on m_TimeDownObj is stopped, which ends the repeating timer.
                m_uiImpeachLabel.text = string.Empty;
                m_uiImpeachLabel.SetObjectVisable(false);
                TimeCallBack.StopAllSelf(m_TimeDownObj);
            }
        }
    }
}
