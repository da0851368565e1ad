/*
 * Drives the guild boss fight overlay: boss name, HP bar, countdown, encouragement bonuses and
 * their cost, and a left area that switches between a damage list and team info. Each refresh
 * reads its values straight from the union boss manager reached through CGameMaster rather than
 * keeping copies. Init stores the logic, rewinds the slide tweens to the shown state and
 * subscribes to the manager's boss-info and encourage events. The first full fill waits for
 * ShowFinished. Release removes the same two handlers, releases the team panel and rewinds the
 * tweens again.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiunionbossFightDesigner : NGUIDesignerBase
    {
        #region 属性
        [SerializeField]
        [Header("全员加成值")]
        UILabel theAlladdValue;
        [SerializeField]
        [Header("个人加成值")]
        UILabel thePersonAddValue;
        [SerializeField]
        [Header("鼓舞消耗货币值")]
        UILabel theCostValue;
        [SerializeField]
        [Header("消耗货币图片")]
        UISprite theCostMoneyIcon;
        [SerializeField]
        [Header("挑战倒计时")]
        UILabel theleftTime;
        [SerializeField]
        [Header("boss名字")]
        UILabel theMonsterName;
        [SerializeField]
        [Header("boss当期血量百分比")]
        UILabel theMonsterBloodNum;
        [SerializeField]
        [Header("boss血量进度条")]
        UISprite theMonsterBlood;
        [SerializeField]
        [Header("组队相关父节点")]
        GameObject theTeam_Obj;
        [SerializeField]
        [Header("人物输出伤害列表")]
        GameObject theHurtList_Obj;
        [SerializeField]
        [Header("模板挂点")]
        RENLABEXListControl m_aListControl;
        [SerializeField]
        [Header("组队模板")]
        UiTeamQuickInfoPanel theTeamInfo_panel;
        [SerializeField]
        [Header("鼓舞可以Obj")]
        GameObject have_Encourage;
        [SerializeField]
        [Header("不可鼓舞")]
        GameObject cannot_Encourage;
        [SerializeField]
        [Header("我的输出")]
        UiUnionHurtForBossItemPanel My_hurtPanel;
        [SerializeField]
        [Header("隐藏显示按钮")]
        UITweener theButton;
        [SerializeField]
        [Header("整个模板")]
        UITweener thePanel;
        #endregion

        UiunionbossFightLogic mlogic;
        /// <summary>
        /// Set on the first team click while the player is in a team, so that later clicks open the
        /// team list instead of only switching tabs.
        /// </summary>
        private bool BSecondClickTeam = false;
        /// <summary>
        /// Tracks which direction the slide tweens last played; the show/hide button reads it to
        /// choose the opposite direction.
        /// </summary>
        bool isShow = true;

        List<UiUnionHurtForBossItemPanel> allTheHurtItemPanel = new List<UiUnionHurtForBossItemPanel>();

        public override void Init()
        {
            mlogic = (UiunionbossFightLogic)UiLogic;
            // Starts each opening in the shown state, even if the panel was slid away the last
            // time it was open.
            ShowThePanel();
            InitTheEvent(true);
            base.Init();
        }
        public override void ShowFinished()
        {
            // Runs here rather than in Init, so the boss and battle data are read once the window
            // has finished showing.
            InitTheDesigner();
            base.ShowFinished();
        }
        public override void Release()
        {
            InitTheEvent(false);
            if (theTeamInfo_panel != null)
            {
                theTeamInfo_panel.Release();
            }
            // Rewinds the tweens to shown, so the next opening does not start hidden.
            ShowThePanel();
            base.Release();
        }
        /// <summary>
        /// 加载时监听事件
        /// </summary>
        /// <param name="isListening"></param>
        void InitTheEvent(bool isListening)
        {
            if (isListening)
            {
                // Release must remove these exact handlers, or the manager would keep calling into
                // a released panel.
                CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RefreshTheBossInfo += SetTheBossHp;
                CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RefreshTheEncourageData += SetTheAddValue;
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RefreshTheBossInfo -= SetTheBossHp;
                CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RefreshTheEncourageData -= SetTheAddValue;
            }
        }
        void InitTheDesigner()
        {
            // The boss name is set once per showing, and neither event handler updates it.
            SetUIlabel(theMonsterName, CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theUnionBossInfo.CurBossInfo.name);

            InitTheLeftPanel();


            SetTheAddValue();
            SetTheBossHp();
            SetTheTime();
            SetTheAllHurtList();
        }
        /// <summary>
        /// 刷新加成界面
        /// </summary>
        void SetTheAddValue()
        {
            if (have_Encourage != null)
            {
                // When both objects are assigned, exactly one of them is active. A cost above zero
                // shows have_Encourage, and a cost of zero or below shows cannot_Encourage.
                have_Encourage.SetActive(CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurBattleInfo.CurCostMoney > 0);
            }

            if (cannot_Encourage != null)
            {
                cannot_Encourage.SetActive(CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurBattleInfo.CurCostMoney <= 0);
            }
            // Each bonus is shown as its value followed by a percent sign, for example 15 becomes
            // "15%".
            SetUIlabel(theAlladdValue, CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurBattleInfo.AllAddValue.ToString() + "%");
            SetUIlabel(thePersonAddValue, CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurBattleInfo.PersonalAddValue.ToString() + "%");
            SetUIlabel(theCostValue, CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurBattleInfo.CurCostMoney.ToString());

            ItemBaseData cost;
            // The cost icon is looked up by the battle's CostItemId; if the id is absent, the
            // sprite keeps whatever it showed before.
            if (AData<ItemBaseData>.Dict.TryGetValue(CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurBattleInfo.CostItemId, out cost))
            {
                SetUISprite(theCostMoneyIcon, cost.icon.SourcePath);

            }
        }
        /// <summary>
        /// 刷新公会boss血量
        /// </summary>
        void SetTheBossHp()
        {
            if (theMonsterBlood != null)
            {
                // The cast applies before the division, so the fill is fractional: a CurHpPercent
                // of 45 gives 0.45.
                theMonsterBlood.fillAmount = (float)CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theUnionBossInfo.CurHpPercent / 100;
            }

            SetUIlabel(theMonsterBloodNum, CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theUnionBossInfo.CurHpPercent.ToString() + "%");
            // Chaining the countdown here means every boss-info event also refreshes the remaining
            // time.
            SetTheTime();
        }
        /// <summary>
        /// 更新剩余时间
        /// </summary>
        void SetTheTime()
        {
            // LeftTime is multiplied by 1000 before formatting, for example 90 is passed as 90000.
            SetUIlabel(theleftTime, CTools.Get00_00TimeFormat(CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurBattleInfo.LeftTime*1000));
        }
        /// <summary>
        /// 刷新输出伤害列表
        /// </summary>
        void SetTheAllHurtList()
        {
            // The damage list is not filled here; the main window's left page is switched to
            // UnionAllHurt and supplies the content.
            CGameMaster.Instance.MoudlePlay.UIMainWnd.LeftLogic.SetPage(MainWndLeftPageType.UnionAllHurt);
        }
        #region 初始化左边组队和伤害模式
        /// <summary>
        /// 组队或者 伤害排行列表初始化
        /// </summary>
        void InitTheLeftPanel()
        {
            // The left area opens in damage-list mode with the team area hidden, matching
            // OnClickTheHurtList.
            if (theHurtList_Obj != null)
            {
                theHurtList_Obj.SetActive(true);
            }
            if (theTeam_Obj != null)
            {
                theTeam_Obj.SetActive(false);
            }

            if (theTeamInfo_panel != null)
            {
                theTeamInfo_panel.UiLogic = CGameMaster.Instance.MoudlePlay.UIMainWnd;
                // The team panel takes this window's depth, falling back to 0 when no logic is
                // set.
                int nDepth = 0;
                if (mlogic != null)
                {
                    nDepth = mlogic.WindowDepth;
                }
                theTeamInfo_panel.InitLogic(CGameMaster.Instance.MoudlePlay.UIMainWnd, nDepth);

            }
        }
        #endregion

        /// <summary>
        /// 设置label公共接口
        /// </summary>
        /// <param name="m_label"></param>
        /// <param name="_msg"></param>
        void SetUIlabel(UILabel m_label, string _msg)
        {
            // Null labels or null text are skipped, so unassigned inspector references leave the
            // panel working.
            if (m_label != null && _msg != null)
            {
                m_label.text = _msg;
            }
        }
        /// <summary>
        /// 设置Sprite的图片公共接口
        /// </summary>
        /// <param name="m_sprite"></param>
        /// <param name="sourceID"></param>
        void SetUISprite(UISprite m_sprite, int sourceID)
        {
            // The source entry and its path must both be non-null before the icon is set.
            if (m_sprite != null && AData<SourceData>.Dict[sourceID] != null && AData<SourceData>.Dict[sourceID].SourcePath != null)
            {
                base.SetIcon(m_sprite, AData<SourceData>.Dict[sourceID].SourcePath);
            }
        }
        /// <summary>
        /// 源路径图片设置
        /// </summary>
        /// <param name="m_sprite"></param>
        /// <param name="sourcePath"></param>
        void SetUISprite(UISprite m_sprite, string sourcePath)
        {
            if (m_sprite != null && sourcePath != null)
            {
                base.SetIcon(m_sprite, sourcePath);
            }
        }
        /// <summary>
        /// 设置Texture的图片公共接口
        /// </summary>
        /// <param name="m_texture"></param>
        /// <param name="soureID"></param>
        void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData m_sourceData;

            // The texture is set only when the id exists in the source table; otherwise the
            // texture is left unchanged.
            if (AData<SourceData>.Dict.TryGetValue(soureID, out m_sourceData))
            {
                base.SetTexture(m_texture, AData<SourceData>.Dict[soureID]);
            }
        }
        /// <summary>
        /// 鼓舞一次全体成员
        /// </summary>
        [BomberUiMethodEditor]
        void OnClickTheAllInspire()
        {
            // Only the request is sent here; the updated bonus and cost values return through
            // RefreshTheEncourageData into SetTheAddValue.
            CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.EncouragementTheTeam();
        }
        /// <summary>
        /// 组队点击事件 ListcontrolPanel排行列表点击组队事件面板显示
        /// </summary>
        [BomberUiMethodEditor]
        void OnClickTheTeam()
        {
            if (theHurtList_Obj != null)
            {
                theHurtList_Obj.SetActive(false);
            }
            if (theTeam_Obj != null)
            {
                theTeam_Obj.SetActive(true);
            }
            if (theTeam_Obj != null)
            {
                // In a team, the first click only switches tabs and refreshes the team panel,
                // while later clicks open the ThreeState list and return before that refresh.
                // Outside a team, every click opens the NormalState list and then refreshes.
                if (CGameMaster.Instance.MoudlePlay.UIMainWnd.IsHaveTeam() == true) //隐藏一键加入
                {
                    theTeam_Obj.SetActive(true);
                    if (BSecondClickTeam)
                    {
                        CGameMaster.Instance.MoudlePlay.UIMainWnd.OpenTeamList(ETeamListType.ThreeState);
                        return;
                    }
                    else
                    {
                        BSecondClickTeam = true;
                    }
                }
                else //显示一键加入
                {
                    theTeam_Obj.SetActive(true);
                    CGameMaster.Instance.MoudlePlay.UIMainWnd.OpenTeamList(ETeamListType.NormalState);
                }
            }

            // Skipped on the early return above, so the team table refreshes on the first click in
            // a team and on every click outside one.
            if (theTeamInfo_panel != null)
            {
                theTeamInfo_panel.RefreshTable();
            }

        }
        /// <summary>
        /// 刷新成员伤害列表 ,关闭组队列表
        /// </summary>
        [BomberUiMethodEditor]
        void OnClickTheHurtList()
        {
            if (theHurtList_Obj != null)
            {
                theHurtList_Obj.SetActive(true);
            }
            if (theTeam_Obj != null)
            {
                theTeam_Obj.SetActive(false);
            }
        }
        /// <summary>
        /// 控制界面的隐藏与显示
        /// </summary>
        [BomberUiMethodEditor]
        void OnClickTheShowOrHideButton()
        {
            // Repeated clicks alternate between hiding and showing, because each branch flips
            // isShow.
            if (isShow == true)
            {
                HideThePanel();
            }
            else
            {
                ShowThePanel();
            }
        }
        /// <summary>
        /// 显示界面
        /// </summary>
        void ShowThePanel()
        {
            isShow = true;
            if (theButton != null)
            {
                // Forcing the factor to 0 before PlayForward restarts the slide from its
                // beginning, even if a reverse play was still running.
                theButton.tweenFactor = 0f;
                theButton.PlayForward();
            }
            if (thePanel != null)
            {
                thePanel.tweenFactor = 0f;
                thePanel.PlayForward();
            }
        }
        /// <summary>
        /// 隐藏界面
        /// </summary>
        void HideThePanel()
        {
            isShow = false;
            if (theButton != null)
            {
                theButton.tweenFactor = 1f;
                // Set to its end and then played in reverse to slide the panel and button away.
                theButton.PlayReverse();
            }
            if (thePanel != null)
            {
                // The panel reverses together with the button, so both leave at the same time.
                thePanel.tweenFactor = 1f;
                thePanel.PlayReverse();
            }
        }
    }
}
