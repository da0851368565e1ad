/*
 * Drives the union war's in-battle HUD. It shows a clock, each side's kills, levels, experience
 * bars and towers, and the player's own kills, assists, minions and points. It also shows a
 * combat-power label, a shop money readout for union leaders and a queue of pop-ups for newly
 * gained coins. Init binds the logic object, hooks the buttons and game events, and starts a
 * one-second clock timer. ShowFinished then fills every widget from the shared BattleInfo, and the
 * event handlers redraw parts of it later. Update runs each frame to open the start and end
 * countdowns once, toggle the development marker and feed the coin queue to ShowGetCoin.
 */
using UnityEngine;
using UnityEngine.UI;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using System.Collections.Generic;
namespace RENLABEX.Ui
{
    /// <summary>
    /// Every method below reaches the game through m_uiLogic, so nothing here may run before Init
    /// has cast UiLogic into it.
    /// </summary>
    public class UiNewUnionMainFramDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// The widget references below are assigned in the Unity inspector. Most writes to them are
        /// wrapped in null checks, so the text and sprite updates skip any widget left unassigned.
        /// </summary>
        [SerializeField]
        [Header("游戏时间")]
        public UILabel uiTimeLable;

        [SerializeField]
        [Header("左方公会等级")]
        public UILabel uiLeftUnionRank;

        [SerializeField]
        [Header("右方公会等级")]
        public UILabel uiRightUnionRank;

        [SerializeField]
        [Header("左方公会经验条")]
        public UISprite uiLeftUnionExpStrip;

        [SerializeField]
        [Header("右方公会经验条")]
        public UISprite uiRightUnionExpStrip;

        [SerializeField]
        [Header("左方公会经验条百分比")]
        public UILabel uiLeftUnionExpStripLable;

        [SerializeField]
        [Header("右方公会经验条百分比")]
        public UILabel uiRightUnionExpStripLable;

        [SerializeField]
        [Header("左方公会人头数")]
        public UILabel uiOwnerKillNumLable;

        [SerializeField]
        [Header("右方公会人头数")]
        public UILabel uiEnemyKillNumLable;

        [SerializeField]
        [Header("左方公会推塔数")]
        public UILabel uiLeftUnionTower;

        [SerializeField]
        [Header("右方公会推塔数")]
        public UILabel uiRightUnionTower;

        [SerializeField]
        [Header("自己杀人数")]
        public UILabel uiMyKillNumLable;

        [SerializeField]
        [Header("自己助攻数")]
        public UILabel uiHelpKillNumLabel;

        [SerializeField]
        [Header("自己补兵数")]
        public UILabel uikillMonsterNumLable;

        [SerializeField]
        [Header("自己当前身上的钱的Icon")]
        public UISprite uigetAllTowerPointIcon;

        [SerializeField]
        [Header("自己当前身上的钱数")]
        public UILabel uigetAllTowerPoint;

        [SerializeField]
        [Header("详情按钮")]
        public GameObject uiDetailBtn;

        [SerializeField]
        [Header("回城按钮")]
        public GameObject uiBackHomeBtn;

        [SerializeField]
        [Header("指挥商店按钮")]
        public GameObject uiShopBtn;

        [SerializeField]
        [Header("个人商店按钮")]
        public GameObject uiPersonalShopBtn;

        [SerializeField]
        [Header("隐藏根节点")]
        public GameObject uiHideRoot;

        /// <summary>
        /// RefreshHideUpRight plays this tween forward when the detail map is hidden and in reverse
        /// when it is shown.
        /// </summary>
        [SerializeField]
        [Header("隐藏动画")]
        public UITweener uiHideTween;

        [SerializeField]
        [Header("指挥按钮")]
        public GameObject uiCommondBtn;

        [SerializeField]
        [Header("战术商店按钮头顶根节点")]
        public GameObject uiPersonalShopRoot;

        [SerializeField]
        [Header("战术商店按钮头上的Icon")]
        public UISprite uiPersonShopIcon;

        [SerializeField]
        [Header("战术商店钱数")]
        public UILabel uiPersonalShopNum;

        [SerializeField]
        [Header("发育期展示")]
        public GameObject uiDevelopmentObj;

        [SerializeField]
        [Header("货币获取展示新弹窗根节点")]
        public GameObject uiCoinShowRoot;

        /// <summary>
        /// The load callback in ShowGetCoin fetches a TweenPosition and a TweenAlpha from this
        /// tween's GameObject, so both components must sit on that object.
        /// </summary>
        [SerializeField]
        [Header("新货币动画")]
        public UITweener uiGetCoinTween;

        [SerializeField]
        [Header("新获取货币的Icon")]
        public UISprite uiCoinShowIcon;

        [SerializeField]
        [Header("新货币的数量")]
        public UILabel uiCoinShowNum;

        [SerializeField]
        [Header("等级经验详细按钮")]
        public GameObject uiTeamLevelBtn;

        [SerializeField]
        [Header("战力Label")]
        public UILabel uiGsValueLabel;


        /// <summary>
        /// Set when the end-of-battle countdown has been opened, so Update opens it only once per
        /// session. Release clears it.
        /// </summary>
        private bool bEndShowing = false;

        /// <summary>
        /// Same one-shot guard for the battle-start countdown, also cleared only in Release.
        /// </summary>
        private bool bBeginShowing = false;

        private int m_nLastTick = 0;

        /// <summary>
        /// Recomputed every frame in Update from the elapsed time; nothing else reads it.
        /// </summary>
        private bool bInDevelopmentTime = false;

        /// <summary>
        /// Busy flag for the coin pop-up. It is true from the start of an icon load until
        /// RemoveACoinItemShow hides the pop-up, and Update feeds the queue only while it is false.
        /// </summary>
        private bool bShowingGetCoin = false;

        /// <summary>
        /// First-in, first-out queue of pending coin gains. OnCoinChange appends to it, the
        /// icon-load callback removes index 0, and Release empties it.
        /// </summary>
        private List<IdAndIntValue> coinShowList = new List<IdAndIntValue>();

        /// <summary>
        /// This object is passed to TimeCallBack as its own owner key. StopAllSelf can then cancel
        /// the pop-up timer without touching the clock timer owned by this, and the other way
        /// round.
        /// </summary>
        private TimeCallBack.Timer m_CoinNoticetimer = new TimeCallBack.Timer();

        private UiNewUnionWarMainFramLogic m_uiLogic;

        /// <summary>
        /// 是否有权限的判断
        /// </summary>
        private bool isHavePermission
        {
            get
            {
                // Read afresh on every access. It gates the command button, the shop root, and the
                // shop money and icon writes in both refresh paths.
                return m_uiLogic.MoudlePlay.LogicUnion.IsPresident() || m_uiLogic.MoudlePlay.LogicUnion.IsSubpresident();
            }
        }

        public override void Init()
        {
            // The cast must come first because InitEvent and SetSpecialBtnState both dereference
            // m_uiLogic.
            m_uiLogic = UiLogic as UiNewUnionWarMainFramLogic;

            InitEvent();

            SetSpecialBtnState();

            coinShowList.Clear();
            
            // Fills the clock at once, so the label is current during the first second before the
            // repeating timer fires.
            RefreshTime(null);

            CommonDesigner.SetObjectVisable(uiShopBtn, true);

            // This repeats every second under owner this, which is why EndBattleGround and Release
            // can stop it with StopAllSelf(this).
            TimeCallBack.BeginForNormalCallBack(this, 1, RefreshTime, TimeCallBack.E_Style.E_Style_Repeat);
            base.Init();
        }

        public override void ShowFinished()
        {
            // Full redraw of the team and self sections from the battle info as it stands when the
            // panel finishes showing.
            SetTheUIInfo(m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo);

            // Matches the hide tween to the detail map's current state, since
            // EventLittleMapTypeChange reports only later changes.
            RefreshHideUpRight(m_uiLogic.MoudlePlay.UIDetialMap.IsShowing);

            base.ShowFinished();
        }

        void Update()
        {
            // Remaining battle seconds: the configured length in milliseconds divided by 1000,
            // minus the elapsed ProceedTime. For example, 600000 ms with 590 s elapsed gives 10 s
            // left.
            int nowTime = NewUnionWarConfigData.GetData().unionstime / 1000 - m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ProceedTime;

            // The end countdown opens once, when remaining time falls to end_countdown or below
            // while more than one second is left. Its start value is the remaining seconds.
            if (nowTime <= NewUnionWarConfigData.GetData().end_countdown && nowTime>1 && !bEndShowing)
            {
                m_uiLogic.MoudlePlay.UICountDownLogic.Open((float)nowTime, E_CountDownType.NewUnionWarEndBattle, 100, 0.7f,false);
                bEndShowing = true;
            }
            // The start countdown opens once, as soon as LeftFightBeginTime is at or below
            // start_countdown, and starts from that value.
            if (m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.LeftFightBeginTime <= NewUnionWarConfigData.GetData().start_countdown && !bBeginShowing)
            {
                m_uiLogic.MoudlePlay.UICountDownLogic.Open((float)m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.LeftFightBeginTime, E_CountDownType.NewUnionWarBeginBattle, 100, 0.7f,false);
                bBeginShowing = true;
            }

            // The development phase lasts while elapsed seconds stay below security_time converted
            // from milliseconds. The marker is shown or hidden to match every frame.
            bInDevelopmentTime = m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ProceedTime < NewUnionWarConfigData.GetData().security_time / 1000;

            CommonDesigner.SetObjectVisable(uiDevelopmentObj, bInDevelopmentTime);

            // Only one pop-up runs at a time. The head of the queue is shown here, and the next
            // item waits until RemoveACoinItemShow clears the busy flag.
            if(!bShowingGetCoin && coinShowList.Count > 0)
            {
                ShowGetCoin(coinShowList[0].nID, coinShowList[0].nValue);
            }
        }


        /// <summary>
        ///  初始化界面控件的监听
        /// </summary>
        private void InitEvent()
        {
            ToolsForUI.AddClickEvent(uiDetailBtn, OnClickDetailBtn);

            ToolsForUI.AddClickEvent(uiBackHomeBtn, OnClickBackHomeBtn);

            ToolsForUI.AddClickEvent(uiShopBtn, OnClickShopBtn);

            ToolsForUI.AddClickEvent(uiPersonalShopBtn, OnClickPersonalShopBtn);

            ToolsForUI.AddClickEvent(uiCommondBtn, OnClickCommondBtn);

            ToolsForUI.AddClickEvent(uiTeamLevelBtn, OnClickTeamLevelBtn);

            // Six game events are subscribed here, and Release removes the same six. Any new
            // subscription needs a matching removal there, or the handler stays attached after the
            // panel is released.
            m_uiLogic.MoudlePlay.RoleInfo.EventRefreshGsValueForNewUnionWar += RefreshGsValue;


            m_uiLogic.MoudlePlay.LogicNewUnionWar.EventKillHeadNumRefresh += RefreshKillHeadNum;

            m_uiLogic.MoudlePlay.LogicNewUnionWar.EventSelfBattleInfoRefresh += RefreshSelfDetailInfo;

            m_uiLogic.MoudlePlay.LogicNewUnionWar.EventEndBattle += EndBattleGround;


            m_uiLogic.MoudlePlay.UIMainWnd.EventLittleMapTypeChange += RefreshHideUpRight;


            m_uiLogic.MoudlePlay.EventCoinNumChangedInNewUnionWar += OnCoinChange;
        }





        /// <summary>
        ///  设置UI界面信息
        /// </summary>
        /// <param name="info"></param>
        private void SetTheUIInfo(CNewUnionWarDanymicBattleInfo info)
        {
            if (uiOwnerKillNumLable != null)
            {
                // When the player's camp is Green, Owner values go to the left widgets and Enemy
                // values to the right; for any other camp they swap. Left labels format with text
                // id 90173704 and right labels with 90173705.
                uiOwnerKillNumLable.text = CTools.GetTextByStrID(90173704, m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.OwnerPoint : info.EnemyPoint);
            }

            if (uiEnemyKillNumLable != null)
            {
                uiEnemyKillNumLable.text = CTools.GetTextByStrID(90173705, m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.EnemyPoint : info.OwnerPoint);
            }

            if (uiLeftUnionRank != null)
            {
                uiLeftUnionRank.text = CTools.GetTextByStrID(90173704, m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.OwerUnionLevel : info.EnemyUnionLevel);
            }

            if (uiRightUnionRank != null)
            {
                uiRightUnionRank.text = CTools.GetTextByStrID(90173705, m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.EnemyUnionLevel : info.OwerUnionLevel);
            }

            if (uiLeftUnionExpStrip != null)
            {
                // Progress within the level: subtract the previous level's experience, cap at the
                // current level's experience, and divide by the gap between the two. For example,
                // a total of 180 with a previous level of 100 and a current level of 250 gives 80
                // / 150, about 0.53.
                int addCampExp = m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.OwnerUnionExp : info.EnemyUnionExp;
                int addCampID = m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.OwnerUnionLvlId : info.EnemyUnionLvlId;

                MobaTeamLevelData cData = null;
                MobaTeamLevelData cData2 = null;
                float nowProcess = 0f;

                if (MobaTeamLevelData.Dict.TryGetValue(addCampID, out cData))
                {
                    if (MobaTeamLevelData.Dict.TryGetValue(addCampID - 1, out cData2))
                    {
                        addCampExp -= cData2.experience;

                        addCampExp = addCampExp > cData.experience ? cData.experience : addCampExp;

                        nowProcess = (float)addCampExp / (float)(cData.experience - cData2.experience);
                    }
                    else
                    {
                        // With no previous level in MobaTeamLevelData, the raw experience is
                        // divided by the current level's experience instead.
                        addCampExp = addCampExp > cData.experience ? cData.experience : addCampExp;

                        nowProcess = (float)addCampExp / (float)cData.experience;
                    }

                    // A negative ratio is floored at 0, and a level id missing from
                    // MobaTeamLevelData also empties the bar.
                    uiLeftUnionExpStrip.fillAmount = nowProcess >= 0 ? nowProcess : 0;
                }
                else
                {
                    uiLeftUnionExpStrip.fillAmount = 0;
                }
            }

            if (uiLeftUnionExpStripLable != null && uiLeftUnionExpStrip != null)
            {
                // The percentage comes from the fill amount already set and is truncated by the
                // int cast, so 0.537 shows as 53%.
                int expNum = (int)(uiLeftUnionExpStrip.fillAmount * 100);

                uiLeftUnionExpStripLable.text = expNum.ToString() + "%";
            }

            if (uiRightUnionExpStrip != null)
            {
                // Mirror of the left bar, using the opposite side's experience and level id.
                int addCampExp = m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.EnemyUnionExp : info.OwnerUnionExp;
                int addCampID = m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.EnemyUnionLvlId : info.OwnerUnionLvlId;

                MobaTeamLevelData cData = null;
                MobaTeamLevelData cData2 = null;
                float nowProcess = 0f;

                if (MobaTeamLevelData.Dict.TryGetValue(addCampID, out cData))
                {
                    if (MobaTeamLevelData.Dict.TryGetValue(addCampID - 1, out cData2))
                    {
                        addCampExp -= cData2.experience;

                        addCampExp = addCampExp > cData.experience ? cData.experience : addCampExp;

                        nowProcess = (float)addCampExp / (float)(cData.experience - cData2.experience);
                    }
                    else
                    {
                        addCampExp = addCampExp > cData.experience ? cData.experience : addCampExp;

                        nowProcess = (float)addCampExp / (float)cData.experience;
                    }

                    uiRightUnionExpStrip.fillAmount = nowProcess >= 0 ? nowProcess : 0;
                }
                else
                {
                    uiRightUnionExpStrip.fillAmount = 0;
                }
            }


            if (uiRightUnionExpStripLable != null && uiRightUnionExpStrip != null)
            {
                int expNum = (int)(uiRightUnionExpStrip.fillAmount * 100);

                uiRightUnionExpStripLable.text = expNum.ToString() + "%";
            }


            if (uiLeftUnionTower != null)
            {
                uiLeftUnionTower.text = CTools.GetTextByStrID(90173704, m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.OwnerTowerNum : info.EnemyTowerNum );
            }

            if (uiRightUnionTower != null)
            {
                uiRightUnionTower.text = CTools.GetTextByStrID(90173705, m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.EnemyTowerNum : info.OwnerTowerNum);
            }

            if (uiMyKillNumLable != null)
            {
                // The player's own figures are shown as plain numbers with no text template.
                uiMyKillNumLable.text = info.SelfInfo.KillRoleNum.ToString();
            }

            if (uiHelpKillNumLabel != null)
            {
                uiHelpKillNumLabel.text = info.SelfInfo.HelpKillNum.ToString();
            }

            if (uikillMonsterNumLable != null)
            {
                uikillMonsterNumLable.text = info.SelfInfo.KillMonsterNum.ToString();
            }

            if (uigetAllTowerPoint != null)
            {
                uigetAllTowerPoint.text = info.SelfInfo.InsidePoint.ToString();
            }

            if (uigetAllTowerPointIcon != null)
            {
                ItemBaseData cData = null;
                // The point icon is looked up by a fixed item id. If that item is missing, the
                // sprite is left as it was.
                if (ItemBaseData.Dict.TryGetValue(50001956, out cData))
                {
                    SetIcon(uigetAllTowerPointIcon, cData.icon);
                }
            }


            // Only a president or subpresident gets the shop money and shop icon. The icon is set
            // only here, not in RefreshSelfDetailInfo.
            if (isHavePermission)
            {
                if(uiPersonalShopNum != null)
                {
                    uiPersonalShopNum.text = info.SelfInfo.OwnerUnionShopMoney.ToString();
                }

                ItemBaseData cData = null;
                if (ItemBaseData.Dict.TryGetValue(50001809, out cData))
                {
                    SetIcon(uiPersonShopIcon, cData.icon);
                }
            }

            if (uiGsValueLabel != null)
            {
                // Shown once from TemporaryGsValue. After that, RefreshGsValue writes each new
                // value pushed by the role info event.
                uiGsValueLabel.text = m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.TemporaryGsValue.ToString();
            }
        }




        public void OnCoinChange(E_CoinType type, int addNum)
        {
            // Losses and zero changes produce no pop-up.
            if(addNum <= 0)
            {
                return;
            }

            // Only these three coin types are queued, and a gain is also dropped when its currency
            // id has no ItemBaseData entry.
            if(type == E_CoinType.Type_35 || type == E_CoinType.Type_37 || type == E_CoinType.Type_38)
            {
                ItemBaseData data = null;

                int needId = CTools.GetCurrencyId(type);

                ItemBaseData.Dict.TryGetValue(needId, out data);

                if (data != null)
                {
                    IdAndIntValue coinData = new IdAndIntValue();
                    coinData.nID = needId;
                    coinData.nValue = addNum;
                    coinShowList.Add(coinData);
                }

            }
        }

        /// <summary>
        /// Shows one queued gain. The busy flag is set when the icon load starts, so Update does
        /// not call this again on later frames while a load is pending.
        /// </summary>
        private void ShowGetCoin(int coinId, int coinNum)
        {
            if(bShowingGetCoin)
            {
                return;
            }

            CommonDesigner.SetObjectVisable(uiCoinShowRoot, true);

            // Runs once the icon has loaded. It sets the amount text, restarts both tweens,
            // dequeues the shown item and schedules the hide.
            NGUIPanelBase.DelegateLoadFinish cDel = (UISprite aUISprite) =>
            {
                if(uiCoinShowNum != null)
                {
                    uiCoinShowNum.text = "+"+ coinNum.ToString();
                }

                // Resetting before playing makes each new gain restart the motion and fade from
                // the beginning, not continue from where the last one ended.
                uiGetCoinTween.GetComponent<TweenPosition>().ResetToBeginning();
                uiGetCoinTween.GetComponent<TweenAlpha>().ResetToBeginning();

                uiGetCoinTween.GetComponent<TweenPosition>().PlayForward();
                uiGetCoinTween.GetComponent<TweenAlpha>().PlayForward();

                // The count check keeps RemoveAt(0) from throwing if Release emptied the queue
                // while the icon was still loading.
                if (coinShowList.Count > 0) coinShowList.RemoveAt(0);
                bShowingGetCoin = true;

                // Half a second after the tweens start, RemoveACoinItemShow hides the pop-up.
                TimeCallBack.BeginForNormalCallBack(m_CoinNoticetimer, 0.5f, RemoveACoinItemShow);
            };

            ItemBaseData data = null;
            if(uiCoinShowIcon != null && ItemBaseData.Dict.TryGetValue(coinId, out data))
            {          
                bShowingGetCoin = true;
                SetIcon(uiCoinShowIcon, data.icon, cDel);
            }
        }

        private void RemoveACoinItemShow(object target)
        {
            // Stops the pop-up timer and hides the pop-up. Clearing the flag lets the next Update
            // show the following queued gain.
            TimeCallBack.StopAllSelf(m_CoinNoticetimer);

            CommonDesigner.SetObjectVisable(uiCoinShowRoot, false);

            bShowingGetCoin = false;
        }

        /// <summary>
        /// Only the new value is used; the old value is ignored.
        /// </summary>
        private void RefreshGsValue(int nOldValue, int nNowValue)
        {
            if (uiGsValueLabel != null)
            {
                uiGsValueLabel.text = nNowValue.ToString();
            }
        }


        private void RefreshHideUpRight(bool key)
        {
            if (uiHideTween != null)
            {
                if (key)
                {
                    // true means the detail map is showing, so the tween runs backward; false runs
                    // it forward.
                    uiHideTween.PlayReverse();
                }
                else
                {
                    uiHideTween.PlayForward();
                }
            }
        }

        /// <summary>
        ///  刷新杀人头的数量
        /// </summary>
        public void RefreshKillHeadNum()
        {
            // Repeats the team half of SetTheUIInfo, so a change to the side mapping or the
            // experience math must be made in both places.
            CNewUnionWarDanymicBattleInfo info = m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo;

            if (uiOwnerKillNumLable != null)
            {
                uiOwnerKillNumLable.text = CTools.GetTextByStrID(90173704, m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.OwnerPoint : info.EnemyPoint);
            }

            if (uiEnemyKillNumLable != null)
            {
                uiEnemyKillNumLable.text = CTools.GetTextByStrID(90173705, m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.EnemyPoint : info.OwnerPoint);
            }

            if(uiLeftUnionRank != null)
            {
                uiLeftUnionRank.text = CTools.GetTextByStrID(90173704, m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.OwerUnionLevel : info.EnemyUnionLevel);
            }

            if(uiRightUnionRank != null)
            {
                uiRightUnionRank.text = CTools.GetTextByStrID(90173705, m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.EnemyUnionLevel : info.OwerUnionLevel);
            }

            if (uiLeftUnionExpStrip != null)
            {
                // Same previous-level subtraction, cap and division as in SetTheUIInfo.
                int addCampExp = m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.OwnerUnionExp : info.EnemyUnionExp;
                int addCampID = m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.OwnerUnionLvlId : info.EnemyUnionLvlId;

                MobaTeamLevelData cData = null;
                MobaTeamLevelData cData2 = null;
                float nowProcess = 0f;

                if (MobaTeamLevelData.Dict.TryGetValue(addCampID, out cData))
                {
                    if (MobaTeamLevelData.Dict.TryGetValue(addCampID - 1, out cData2))
                    {
                        addCampExp -= cData2.experience;

                        addCampExp = addCampExp > cData.experience ? cData.experience : addCampExp;

                        nowProcess = (float)addCampExp / (float)(cData.experience - cData2.experience);
                    }
                    else
                    {
                        addCampExp = addCampExp > cData.experience ? cData.experience : addCampExp;

                        nowProcess = (float)addCampExp / (float)cData.experience;
                    }

                    uiLeftUnionExpStrip.fillAmount = nowProcess >= 0 ? nowProcess : 0;
                }
                else
                {
                    uiLeftUnionExpStrip.fillAmount = 0;
                }
            }

            if ( uiLeftUnionExpStripLable != null && uiLeftUnionExpStrip != null)
            {
                int expNum = (int)(uiLeftUnionExpStrip.fillAmount * 100);

                uiLeftUnionExpStripLable.text = expNum.ToString()+"%";
            }

            if (uiRightUnionExpStrip != null)
            {
                int addCampExp = m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.EnemyUnionExp : info.OwnerUnionExp;
                int addCampID = m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.EnemyUnionLvlId : info.OwnerUnionLvlId;

                MobaTeamLevelData cData = null;
                MobaTeamLevelData cData2 = null;
                float nowProcess = 0f;

                if (MobaTeamLevelData.Dict.TryGetValue(addCampID, out cData))
                {
                    if (MobaTeamLevelData.Dict.TryGetValue(addCampID - 1, out cData2))
                    {
                        addCampExp -= cData2.experience;

                        addCampExp = addCampExp > cData.experience ? cData.experience : addCampExp;

                        nowProcess = (float)addCampExp / (float)(cData.experience- cData2.experience);
                    }
                    else
                    {
                        addCampExp = addCampExp > cData.experience ? cData.experience : addCampExp;

                        nowProcess = (float)addCampExp / (float)cData.experience;
                    }

                    uiRightUnionExpStrip.fillAmount = nowProcess >= 0 ? nowProcess : 0;
                }
                else
                {
                    uiRightUnionExpStrip.fillAmount = 0;
                }
            }


            if (uiRightUnionExpStripLable != null && uiRightUnionExpStrip != null)
            {
                int expNum = (int)(uiRightUnionExpStrip.fillAmount * 100);

                uiRightUnionExpStripLable.text = expNum.ToString() + "%";
            }

            if (uiLeftUnionTower != null)
            {
                uiLeftUnionTower.text = CTools.GetTextByStrID(90173704, m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType  == E_Camp_Type.Green ? info.OwnerTowerNum : info.EnemyTowerNum);
            }

            if (uiRightUnionTower != null)
            {
                uiRightUnionTower.text = CTools.GetTextByStrID(90173705, m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green ? info.EnemyTowerNum : info.OwnerTowerNum);
            }
        }

        /// <summary>
        ///  刷新自己个人个人信息
        /// </summary>
        public void RefreshSelfDetailInfo()
        {
            // Repeats the self half of SetTheUIInfo without setting the icons again.
            CNewUnionWarDanymicBattleInfo info = m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo;

            if (uiMyKillNumLable != null)
            {
                uiMyKillNumLable.text = info.SelfInfo.KillRoleNum.ToString();
            }

            if(uiHelpKillNumLabel != null)
            {
                uiHelpKillNumLabel.text = info.SelfInfo.HelpKillNum.ToString();
            }

            if(uikillMonsterNumLable != null)
            {
                uikillMonsterNumLable.text = info.SelfInfo.KillMonsterNum.ToString();
            }

            if(uigetAllTowerPoint != null)
            {
                uigetAllTowerPoint.text = info.SelfInfo.InsidePoint.ToString();
            }

            if(isHavePermission)
            {
                if(uiPersonalShopNum != null)
                {
                    uiPersonalShopNum.text = info.SelfInfo.OwnerUnionShopMoney.ToString();
                }             
            }
        }

        /// <summary>
        ///  结束战场之后
        /// </summary>
        public void EndBattleGround()
        {
            // Stops only timers owned by this, meaning the clock, which then stays at its last
            // value. The coin pop-up timer has its own owner and keeps running.
            TimeCallBack.StopAllSelf(this);
        }

        /// <summary>
        ///   设置头顶个人商店的状态
        /// </summary>
        private void SetSpecialBtnState()
        {
            // Called only from Init, so the command button and shop root follow the player's role
            // at the moment the panel opens.
            CommonDesigner.SetObjectVisable(uiCommondBtn, isHavePermission);

            CommonDesigner.SetObjectVisable(uiPersonalShopRoot, isHavePermission);
        }

        /// <summary>
        ///  返回基地按钮
        /// </summary>
        /// <param name="go"></param>
        public void OnClickBackHomeBtn(GameObject go)
        {

            //在战争机器上时
            if (m_uiLogic.MoudlePlay.World.SelfController != null && m_uiLogic.MoudlePlay.World.SelfController.VehicleActor != null
                && m_uiLogic.MoudlePlay.World.SelfController.VehicleActor is CCarSprite && m_uiLogic.MoudlePlay.World.SelfController.DirverType == CPlayerController.E_DirverType.Gunner)
            {
                m_uiLogic.MoudlePlay.ShowNotice(90174607);
                return;
            }

            m_uiLogic.MoudlePlay.LogicNewUnionWar.SendBackHomeMsg();
        }

        public void OnClickDetailBtn(GameObject go)
        {
            m_uiLogic.MoudlePlay.LogicNewUnionWar.UiNewUnionWarDetailRankLogic.Open();
        }

        public void OnClickShopBtn(GameObject go)
        {
            m_uiLogic.MoudlePlay.LogicNewUnionWar.UiNewUnionWarShopLogic.OnClickOpenOrBuyItem(0);
        }

        public void OnClickPersonalShopBtn(GameObject go)
        {
            m_uiLogic.MoudlePlay.LogicNewUnionWar.UiNewUnionWarPersonalShopLogic.OnClickPersonalShopOpenOrBuyItem(1);
        }

        public void OnClickCommondBtn(GameObject go)
        {
            m_uiLogic.MoudlePlay.LogicNewUnionWar.UiNewUnionWarVoiceSignalLogic.Open();
        }

        public void OnClickTeamLevelBtn(GameObject go)
        {
            // The level is always the player's own union level.
            int nowLevel = m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.OwerUnionLevel;

            float processValue = 0f;

            // The progress is read from whichever strip shows the player's own experience: the
            // left strip for Green and the right for Enemy, because SetTheUIInfo swaps sides. Any
            // other camp passes 0.
            if (m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Green && uiLeftUnionExpStrip != null)
            {
                processValue = uiLeftUnionExpStrip.fillAmount;
            }
            else if(m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.Enemy && uiRightUnionExpStrip != null)
            {
                processValue = uiRightUnionExpStrip.fillAmount;
            }

            m_uiLogic.MoudlePlay.LogicNewUnionWar.UiNewUnionWarTeamExDisplayLogic.Open(nowLevel, processValue);
        }

        /// <summary>
        /// The target argument is unused; it is there to fit the TimeCallBack callback signature.
        /// </summary>
        public void RefreshTime(object target)
        {
            if (uiTimeLable != null)
            {
                // A negative elapsed time is shown as zero seconds, never as a negative clock.
                if (m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ProceedTime < 0)
                {
                    uiTimeLable.text = CTools.Get00_00TimeFormatBySeconds(0);
                }
                else
                {
                    uiTimeLable.text = CTools.Get00_00TimeFormatBySeconds(m_uiLogic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.BattleInfo.ProceedTime);
                }
            }
        }

        /// <summary>
        ///  Ui界面如何释放
        /// </summary>
        public override void Release()
        {

            // Both timer owners are stopped: this for the clock and m_CoinNoticetimer for the
            // pop-up.
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.StopAllSelf(m_CoinNoticetimer);

            // Resetting these flags lets the countdowns and pop-ups run again if the panel is
            // opened once more.
            bEndShowing = false;
            bBeginShowing = false;

            bInDevelopmentTime = false;

            bShowingGetCoin = false;
            coinShowList.Clear();

            // Removes the same six handlers that InitEvent attached.
            m_uiLogic.MoudlePlay.LogicNewUnionWar.EventKillHeadNumRefresh -= RefreshKillHeadNum;

            m_uiLogic.MoudlePlay.LogicNewUnionWar.EventSelfBattleInfoRefresh -= RefreshSelfDetailInfo;

            m_uiLogic.MoudlePlay.LogicNewUnionWar.EventEndBattle -= EndBattleGround;


            m_uiLogic.MoudlePlay.UIMainWnd.EventLittleMapTypeChange -= RefreshHideUpRight;

            m_uiLogic.MoudlePlay.EventCoinNumChangedInNewUnionWar -= OnCoinChange;

            m_uiLogic.MoudlePlay.RoleInfo.EventRefreshGsValueForNewUnionWar -= RefreshGsValue;

            base.Release();
        }
    }
}
