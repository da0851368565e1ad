/*
 * Gathers several play-module services: recharge requests and the platform SDK calls that follow
 * them, screen capture for sharing, choosing between a currency exchange and a recharge prompt,
 * auto-fight and auto-instance toggles, role init data, the update-app guide, and a path-keyed
 * asset cache. Server messages arrive through the Handle methods, which read RoleInfo and config
 * tables and pass results on to AndroidFunctionLinker or UI logic. The cache keeps loaded objects
 * in m_dictAssets and pending callbacks in m_dictAssetLoadTask, so several requests for one path
 * share a single load.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Engine;
using static RENLABEX.Engine.ResourceManager;
using static LiteCommon.BLog;
using LiteCommon;
using LiteCommon.Coroutine;
using RENLABEX.Net;
using RENLABEX.SDK;
using LiteExtra;

namespace RENLABEX.Game
{
    public partial class CMoudlePlay : IMoudle
    {
        /// <summary>
        /// Pairs a touch id, which starts at -1, with a screen position.
        /// </summary>
        private class CTouchHelper
        {
            public int m_nTouchId = -1;
            public Vector2 m_v2Pos = Vector2.zero;
        }

        /// <summary>
        /// Always sends recharge request 1075 first. The SDK role-info upload after it runs only
        /// outside the editor, only when the bale type is not Debug and only when
        /// AndroidFunctionLinker exists. The optional arguments default to a single recharge with
        /// no growth card, one-key buy or extension.
        /// </summary>
        public void ChargePay(int _id, int _growthcardID = 0, E_RechargeType _type = E_RechargeType.RechargeOne, int _DayOneKeyBuy = 0, int _rechargeExt = 0)
        {
            message.CRoleRechargeMsg1075 msg = new message.CRoleRechargeMsg1075();
            msg.rechargeId = _id;
            msg.growthCard = _growthcardID;
            msg.type = (int)_type;
            msg.oneKeyBuy = _DayOneKeyBuy;
            msg.rechargeExte = _rechargeExt;
            ATPackage.Instance.SendToServer(msg, Master.NetGame, null);

            if (!Application.isEditor && (Main.Instance.ESelectBaleType != E_SelectBaleType.Debug))
            {
                if (AndroidFunctionLinker.Instance != null)
                {
                    CSDKRoleInfo info = new CSDKRoleInfo();
                    info.sid = RoleInfo.RoleId.ToString();
                    info.sname = RoleInfo.RoleName;
                    info.slevel = RoleInfo.RoleLevel.ToString();
                    // A peak level of 0 or below is sent as the text -1; a positive peak level is
                    // sent as its number.
                    info.speaklevel = RoleInfo.RolePeakLevel > 0 ? RoleInfo.RolePeakLevel.ToString() : "-1";
                    info.smoney = RoleInfo.Jade.ToString();
                    // sunion is left unset when the player has no union info.
                    if (LogicUnion != null && LogicUnion.playerUnionInfo != null)
                    {
                        info.sunion = LogicUnion.playerUnionInfo.UnionName;
                    }
                    info.sviplevel = RoleInfo.VipLevel.ToString();
                    info.sctime = RoleInfo.CreateRoleTime.ToString();
                    info.uploadtype = 4;
                    AndroidFunctionLinker.Instance.SetRoleInfo(info);
                }
            }
        }

        //获取充值信息
        void HandleReqChargeInfo(message.SRoleRechargeResultMsg1076 _msg)
        {
            // Returns before any SDK call in the editor or in a Debug bale type; here the bale
            // type is read from CGameMaster.Instance.SelectBaleType.
            if ((CGameMaster.Instance.SelectBaleType == E_SelectBaleType.Debug) || Application.isEditor)
            {
                return;
            }
            ThePayData _PayData;
            // The server result is matched to the pay config by rechargeId; an id missing from
            // ThePayData only logs an error, and no payment starts.
            if (AData<ThePayData>.Dict.TryGetValue(_msg.rechargeId, out _PayData))
            {
                CSDKPayInfo info = new CSDKPayInfo();
                info.spayid = _msg.orderId;
                info.sexterncontent = "";
                info.sroleid = RoleInfo.RoleId.ToString();
                info.srolename = RoleInfo.RoleName;


                //对角色等级进行判断
                if (RoleInfo.RoleLevel > 60)
                {
                    LiteCommon.BLog.E(this, "当时定好是60级为满级的，怎么会超出来了！！！");
                }

                // A negative peak level sends RoleLevel alone, otherwise the sum. For example,
                // level 60 with peak 5 sends 65, and level 60 with peak 0 sends 60.
                info.irolelevel = RoleInfo.RolePeakLevel < 0 ? RoleInfo.RoleLevel : RoleInfo.RoleLevel + RoleInfo.RolePeakLevel;
                TxtData TextInfo;
                // recharge_name is used as a key into the text table; when the key is absent, a
                // fixed fallback text is used.
                if (AData<TxtData>.Dict.TryGetValue(_PayData.recharge_name, out TextInfo))
                {
                    info.sitemname = TextInfo.Txt;
                }
                else
                {
                    info.sitemname = CTools.GetTextByStrID(90190214);
                }

                // The amount and product id come from the pay config, while the order id and ratio
                // come from the server message.
                info.imoneynum = _PayData.rmb_counts;
                info.smoneyname = CTools.GetTextByStrID(90022344);
                info.iradio = _msg.rechargeRatio;
                info.sproductid = _PayData.strProductID;

                AndroidFunctionLinker.Instance.Pay(info);
            }
            else
            {
                LiteCommon.BLog.E(this, "KLP:不在配置里");
            }
        }

        public void ScreenCapture(E_ShareChannel type)
        {
            // The capture itself happens at the end of the current frame, not during this call.
            CoroutineManager.Instance.StartCoroutineSingle(SavePicture(type), null);
        }

        IEnumerator SavePicture(E_ShareChannel type)
        {
            // ReadPixels reads the frame buffer, so waiting until the end of the frame captures
            // the fully rendered screen.
            yield return new WaitForEndOfFrame();
            // The previous capture is destroyed before it is replaced, so picture keeps only one
            // screenshot texture alive.
            if (picture != null)
            {
                UnityEngine.Object.Destroy(picture);
            }
            picture = new Texture2D(Screen.width, Screen.height);
            // Copies the whole screen into the texture; Apply then uploads it before JPG encoding.
            picture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            picture.Apply();
            byte[] bytes = picture.EncodeToJPG();

            // The callback fires after encoding and before saving or sharing, and it fires even
            // when AndroidFunctionLinker is absent.
            if(EventScreenCaptureCallBack != null)
            {
                EventScreenCaptureCallBack.Invoke();
            }

            if (AndroidFunctionLinker.Instance != null)
            {
                BLog.E(this, "ScreenCapture");
                // The image is saved under a fixed file name, and the returned path is what
                // SharedUiImage receives.
                string path = DownLoadThePic.Instance.SaveTheSharePic("SharedInvitePic.jpg", bytes);
                AndroidFunctionLinker.Instance.SharedUiImage(path);
            }

        }

        public enum E_ShareChannel
        {
            FB = 0,
            Line = 2,
        };

        /// <summary>
        /// 根据充值方式、条件，打开兑换或者充值
        /// </summary>
        /// <param name="_Type"></param>
        /// <param name="bOpenAakBox"></param>
        public void OpenExchangeOrRecharge(E_CoinType _Type, int _neednum, bool bOpenAakBox = false)
        {
            if (bOpenAakBox == false)
            {
                if (RoleInfo.GetCurrencyNum(_Type) >= _neednum)
                {
                    return;
                }
                int nSilver = RoleInfo.GetCurrencyNum(E_CoinType.Silver);
                int nGold = RoleInfo.GetCurrencyNum(E_CoinType.Gold, false);
                int nNobindGold = RoleInfo.GetCurrencyNum(E_CoinType.NoBindGold);
                int nJade = RoleInfo.GetCurrencyNum(E_CoinType.Jade);
                if (_Type == E_CoinType.Silver)
                {
                    int rangeG = (nNobindGold + nGold) * GameConfigData.Get().goldtosilver_ratio;//绑金、金币换成的银币数
                    // Example: need 1000, silver 200, and 3 gold in total at ratio 100 gives 500,
                    // so jade is counted next. 10 jade at ratio 100 brings the total to 1500,
                    // which is enough, so a notice is shown and the exchange opens for 800.
                    if (rangeG + nSilver < _neednum)
                    {
                        int rangeJ = nJade * GameConfigData.Get().guyutosilver_ratio;
                        if (rangeG + rangeJ + nSilver < _neednum)
                        {
                            bOpenAakBox = true;
                        }
                        else
                        {
                            ShowNotice(90160412);
                            OpenExchangeByType(_Type, _neednum - nSilver);
                        }
                    }
                    else
                    {
                        // Gold conversion alone covers the gap, so the exchange opens for the
                        // shortfall without a notice.
                        OpenExchangeByType(_Type, _neednum - nSilver);
                    }
                }
                else if (_Type == E_CoinType.Gold)
                {
                    // Converted jade plus both gold kinds must reach the need, and the exchange
                    // amount subtracts only the gold already held. Example: need 50, gold 10,
                    // unbound gold 5 and 4 jade at ratio 10 gives 55, so the exchange opens for
                    // 35.
                    if ((nJade * GameConfigData.Get().guyutogold_ratio + nGold + nNobindGold) < _neednum)
                    {
                        bOpenAakBox = true;
                    }
                    else
                    {
                        int needNum = _neednum - (nGold + nNobindGold);
                        OpenExchangeByType(_Type, needNum);
                    }
                }
                else if (_Type == E_CoinType.NoBindGold)
                {
                    // Bound gold does not count here, only unbound gold and converted jade; the
                    // exchange for the gap is opened with the Gold type.
                    if ((nJade * GameConfigData.Get().guyutogold_ratio + nNobindGold) < _neednum)
                    {
                        bOpenAakBox = true;
                    }
                    else
                    {
                        int needNum = _neednum - nNobindGold;
                        OpenExchangeByType(E_CoinType.Gold, needNum);
                    }
                }
                else if (_Type == E_CoinType.Jade)
                {
                    // Jade has no conversion source, so any shortfall goes straight to the
                    // recharge prompt.
                    bOpenAakBox = true;
                }
            }
            //弹框提示跳转到充值。
            if (bOpenAakBox)
            {
                // The pay UI opens from the ask box's button callback, not right away.
                UiMessageBoxLogic.DelegateBtnCallBack back = delegate () {
                    OpenUiForType(E_UIForType.UI_Pay);
                };
                UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90160409), back);
            }
        }

        #region 自动Auto战斗
        public RENLABEX.Ui.AutoStateModel AutoState
        {
            get
            {
                return _autoStateModel;
            }
        }

        public void ChangeAutoType(RENLABEX.Ui.AutoStateModel.AutoStateType type)
        {
            _autoStateModel.ChangeType(type);
        }

        public void ChangeAutoState(RENLABEX.Ui.AutoStateModel.AutoStateType check, bool state)
        {
            // Ignored unless check equals the model's current type.
            if (check == _autoStateModel.CurType)
            {
                _autoStateModel.ChangeState(state);
            }
        }

        public void SwapAutoStatu()
        {
            // Toggles whichever mode is current. Auto fight flips FightAutoing, and auto instance
            // asks the world's CopyWorldRule to swap. Any other type, or a world whose rule is not
            // a CopyWorldRule, changes nothing.
            switch (_autoStateModel.CurType)
            {
                case RENLABEX.Ui.AutoStateModel.AutoStateType.AutoFight:
                    {
                        if (LogicAutoFight != null)
                        {
                            LogicAutoFight.FightAutoing = !LogicAutoFight.FightAutoing;
                        }
                    }
                    break;
                case RENLABEX.Ui.AutoStateModel.AutoStateType.AutoInstance:
                    {
                        if (World != null)
                        {
                            CopyWorldRule rule = World.WorldRule as CopyWorldRule;
                            if (rule != null)
                            {
                                rule.SwapAutoStatus();
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Sends message 633 with the current FightAutoing value. It is skipped silently when the
        /// auto-fight logic or the game connection is missing.
        /// </summary>
        public void SyncAutoFightState()
        {
            if (LogicAutoFight != null)
            {
                if (Master.NetGame != null)
                {
                    message.CSyncOnHookStateMsg633 msg = new message.CSyncOnHookStateMsg633();
                    msg.onHookState = LogicAutoFight.FightAutoing;
                    ATPackage.Instance.SendToServer(msg, Master.NetGame, null);
                }
            }
        }
        #endregion

        public void AddRoleInfo(message.SRoleInitInfoMsg1533 _info)
        {
            // Copies the experience, title, head frame, chat bubble and VIP fields from init
            // message 1533, then raises the VIP refresh event. With no RoleInfo, nothing is copied
            // and the event does not fire.
            if (RoleInfo != null)
            {
                RoleInfo.m_ExpType = _info.expState;
                RoleInfo.m_WeekLastDoubleExp = _info.currDoubleExpLimit;
                RoleInfo.m_nTitleId = _info.titleId;
                RoleInfo.nHeadFrameId = _info.headFrameId;
                RoleInfo.nChatPopId = _info.chatPopId;
                RoleInfo.m_strTitleName = _info.titleName;
                RoleInfo.VipLevel = _info.vipLevel;
                RoleInfo.CurVIPExp = _info.vipExp;
                if(theVIPMsgRefresh != null)
                {
                    theVIPMsgRefresh();
                }
            }
        }
        /// <summary>
        /// 检查这个界面是否是需要跨服界面
        /// </summary>
        /// <param name="eUiType"></param>
        /// <returns></returns>
        private bool CheckIfBlockInBattleServer(E_UIForType eUiType)
        {
            // Returns true for every UI type listed below and false for any other, so a new UI is
            // covered only once its case label is added here.
            switch (eUiType)
            {
                case E_UIForType.UI_Strengthen:
                case E_UIForType.UI_Refining:
                case E_UIForType.UI_BlackShop:
                case E_UIForType.UI_Mall:
                case E_UIForType.UI_Shop:
                case E_UIForType.UI_InterestList:
                case E_UIForType.UI_InterestCombine:
                case E_UIForType.UI_InterestForging:
                case E_UIForType.UI_Mail:
                case E_UIForType.UI_Friends:
                case E_UIForType.UI_Union:
                case E_UIForType.UI_UnionMember:
                case E_UIForType.UI_UnionTerritory:
                case E_UIForType.UI_Task:
                case E_UIForType.UI_BusinessCard:
                case E_UIForType.UI_Image:
                case E_UIForType.UI_Equip:
                case E_UIForType.UI_Attribute:
                case E_UIForType.UI_IllustratedHandbook:
                case E_UIForType.UI_Skill:
                case E_UIForType.UI_Hexagrams:
                case E_UIForType.UI_Talent:
                case E_UIForType.UI_FindAcupoint:
                case E_UIForType.UI_Authenticate:
                case E_UIForType.Ui_Appraisal:
                case E_UIForType.Ui_MainAchievement:
                case E_UIForType.Ui_AchievementParam:
                case E_UIForType.Ui_Mount:
                case E_UIForType.Ui_MountStrength:
                case E_UIForType.Ui_MountRefit:
                case E_UIForType.Ui_MountCombine:
                case E_UIForType.Ui_SellAntique:
                case E_UIForType.Ui_UnionShop:
                case E_UIForType.Ui_StampCollecting:
                case E_UIForType.Ui_Review:
                case E_UIForType.Ui_DealAntique:
                case E_UIForType.Ui_LadderTeam3v3:
                case E_UIForType.Ui_LadderTeam5v5:
                case E_UIForType.Ui_LaddervCamp:
                case E_UIForType.Ui_Sports:
                case E_UIForType.Ui_Welfare:
                case E_UIForType.Ui_Activity:
                case E_UIForType.Ui_Rank:
                case E_UIForType.Ui_BackWing:
                case E_UIForType.UI_QuestionsAndAnswers:
                case E_UIForType.UI_Jewel:
                case E_UIForType.UI_Camp:
                case E_UIForType.UI_DragonTeam:
                case E_UIForType.UI_UnionBuild:
                case E_UIForType.UI_UnionActive:
                case E_UIForType.UI_UnionTask:
                case E_UIForType.UI_UnionTecnolgy:
                case E_UIForType.UI_UnionSalary:
                case E_UIForType.UI_UnionAuction:
                case E_UIForType.UI_UnionParty:
                case E_UIForType.UI_UnionBoss:
                case E_UIForType.UI_UnionTechStudy:
                case E_UIForType.UI_ChapterProgress:
                case E_UIForType.UI_ChapterProgressMain:
                case E_UIForType.UI_EquipDecompose:
                case E_UIForType.UI_JewelCombine:
                case E_UIForType.UI_DoubleExp:
                case E_UIForType.UI_MountsRefitComponent:
                case E_UIForType.UI_AllAppraisa:
                case E_UIForType.UI_Samsara:
                case E_UIForType.UI_Honor:
                case E_UIForType.UI_UnionOrder:
                case E_UIForType.UI_HonorChearticle:
                case E_UIForType.UI_BecomeStrong:
                case E_UIForType.UI_DemonTower:
                case E_UIForType.UI_PetMain:
                case E_UIForType.UI_PetBattle:
                case E_UIForType.UI_PetResolve:
                case E_UIForType.UI_PetExtract:
                case E_UIForType.UI_PetSoul:
                case E_UIForType.UI_Questionnaire:
                case E_UIForType.UI_PetDispatch:
                case E_UIForType.UI_Fashion:
                case E_UIForType.UI_TrialInstance:
                case E_UIForType.UI_FriendDelegate:
                case E_UIForType.UI_FeiendEnemy:
                case E_UIForType.UI_FieldBoss:
                case E_UIForType.UI_FirstRecharge:
                case E_UIForType.UI_RoleMedal:
                case E_UIForType.UI_UnionDungeon:
                case E_UIForType.UI_UnionMedal:
                case E_UIForType.UI_ProfessionList:
                case E_UIForType.UI_ProfessionDetail:
                case E_UIForType.UI_DailyGift:
                case E_UIForType.UI_MonthCard:
                case E_UIForType.UI_GrowFund:
                case E_UIForType.UI_Wing:
                case E_UIForType.UI_LuckWheel:
                case E_UIForType.UI_QVIP:
                case E_UIForType.UI_VPlus:
                case E_UIForType.UI_BBS:
                case E_UIForType.UI_PeakNewFunc:
                case E_UIForType.UI_UnionWareHouse:
                case E_UIForType.Ui_AmuletMainWnd:
                case E_UIForType.UI_UnionInstance:
                case E_UIForType.Ui_OffLineGameMainWnd:
                case E_UIForType.Ui_OffLineRewardWnd:
                case E_UIForType.Ui_ChangeCareer:
                case E_UIForType.UI_EquipBreakThrough:
                case E_UIForType.Ui_GiftWnd:
                case E_UIForType.UI_HideTreasure:
                case E_UIForType.UI_Transmigration:
                case E_UIForType.Ui_SelectBox:
                case E_UIForType.Ui_LuckCat:
                case E_UIForType.Ui_FashionBuy:
                case E_UIForType.Ui_16Word:
                    {
                        return true;
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// The default constructor means no phone sell is present; the message constructor marks
        /// one as present and first opened.
        /// </summary>
        public class CPhoneSellInfo
        {
            public RENLABEX.Ui.SellType sellType;
            public bool bHavePhoneSell = false;
            public bool bFirstOpen = false;
            public int nPhoneSellGiftBoxId = 0;
            public int nRechargeId = 0;
            public long nCountDownMS = 0;  //倒计时秒数 
            public bool bPushShow = false;
            public bool bOpenedPhone = false;
            public CNewPhoneSellGiftData PhoneSellStaticData = null;
            public long SelfRemainTime;

            public CPhoneSellInfo()
            {
            }

            public CPhoneSellInfo(message.SSendPhoneSellGiftMsg1522 msg)
            {
                bHavePhoneSell = true;
                bFirstOpen = true;
                nPhoneSellGiftBoxId = msg.gift;
                bOpenedPhone = msg.answerFlag;
                SelfRemainTime = msg.remainTime;
                // The countdown takes remainTime when answerFlag is set and remainLifeCycle
                // otherwise, while SelfRemainTime always keeps remainTime.
                if (msg.answerFlag)
                {
                    nCountDownMS = msg.remainTime;
                }
                else
                {
                    nCountDownMS = msg.remainLifeCycle;
                }
            }


        }

        /// <summary>
        /// Both fields default to 1.
        /// </summary>
        public class COpenPayVIP
        {
            public int opentype = 1;
            public int dirviplevel = 1;
        }

        public void SendGetLebianAwareMsg()
        {
            // Sends an empty request 1553 on the game connection with no reply callback passed.
            message.CGetRoleUpdateGameSourceGiftMsg1553 msg = new message.CGetRoleUpdateGameSourceGiftMsg1553();
            ATPackage.Instance.SendToServer(msg, Master.NetGame, null);
        }

        void HandleUpdateAppInfo(message.SRspUpdateGuideInfo1778 _msg)
        {
            // A zero rst goes straight to the PeakNewFunc UI. A nonzero rst opens the update-app
            // guide when info is present and falls back to PeakNewFunc otherwise. In every case
            // the red-point flag becomes rst != 0 and listeners are notified.
            if (_msg.rst == 0)
            {
                OpenUiForType(E_UIForType.UI_PeakNewFunc);
            }
            else
            {
                if (_msg.info != null) //开启应用宝引导
                {
                    // Any guide already shown is closed and dropped first, so only one
                    // UiUpdateToNewAppLogic is kept here.
                    if (UiUpdateAppLogic != null)
                    {
                        UiUpdateAppLogic.Close();
                        UiUpdateAppLogic = null;
                    }
                    // All fields are filled from info before Open is called.
                    UiUpdateAppLogic = new UiUpdateToNewAppLogic();
                    UiUpdateAppLogic.mUpdateInfo = new UiUpdateToNewAppLogic.CUpdateAppInfo();
                    UiUpdateAppLogic.mUpdateInfo.Pic1 = _msg.info.pic1;
                    UiUpdateAppLogic.mUpdateInfo.Pic2 = _msg.info.pic2;
                    UiUpdateAppLogic.mUpdateInfo.Pic3 = _msg.info.pic3;
                    UiUpdateAppLogic.mUpdateInfo.UpdateAppUrl = _msg.info.link;
                    UiUpdateAppLogic.Open();
                }
                else //不开启应用宝引导
                {
                    OpenUiForType(E_UIForType.UI_PeakNewFunc);
                }
            }
            bShowUpdateAppEffect = _msg.rst != 0;
            if (EventShowUpdateAppStateNotify != null) //更新红点提示
            {
                EventShowUpdateAppStateNotify();
            }
        }

        public bool bShowUpdateAppEffect { get; private set; }

        /// <summary>
        /// 有福利领取提示
        /// </summary>
        /// <param name="_msg"></param>
        void HandleUpdateAppState(message.SMakePeakLight1779 _msg)
        {
            // Sets the flag whatever the message holds; HandleUpdateAppInfo clears it again when
            // rst is 0.
            bShowUpdateAppEffect = true;
            if (EventShowUpdateAppStateNotify != null) //更新红点提示
            {
                EventShowUpdateAppStateNotify();
            }
        }
        #region 异步加载资源
        public delegate void DelegateAssetLoaded(string strPath, UnityEngine.Object obj);

        /// <summary>
        /// For a cached path, dl is called at once, synchronously. For a path already loading, dl
        /// is added to the pending multicast delegate. Otherwise dl becomes the first pending
        /// callback and a single load starts. A path cached with a null object neither calls dl nor
        /// reloads.
        /// </summary>
        public void GetAsset(string strPath, DelegateAssetLoaded dl)
        {
            if (m_dictAssets.ContainsKey(strPath))
            {
                UnityEngine.Object obj = m_dictAssets[strPath];
                if (obj != null)
                {
                    if (dl != null)
                    {
                        dl(strPath, obj);
                    }
                }
            }
            else
            {
                if (m_dictAssetLoadTask.ContainsKey(strPath))
                {
                    // Adding to a stored null delegate still works and yields a delegate holding
                    // just dl.
                    m_dictAssetLoadTask[strPath] += dl;
                }
                else
                {
                    m_dictAssetLoadTask[strPath] = dl;
                    ResourceManager.Instance.LoadResource(strPath, ResourceManager.E_ResourcePersistType.PersistOverSceneAutoRelease, OnAssetLoaded);
                }
            }
        }
        /// <summary>
        /// 清除一个单一的资源（会引起Unload）
        /// </summary>
        /// <param name="strPath"></param>
        public void ClearSingleAsset(string strPath)
        {
            // Only cached paths are released; a path that is still loading is not cancelled, and
            // its callbacks still run when the load completes.
            if (m_dictAssets.ContainsKey(strPath))
            {
                ResourceManager.Instance.ReleaseResource(strPath);
                m_dictAssets.Remove(strPath);
            }
        }
        void OnAssetLoaded(string strPath, UnityEngine.Object obj)
        {
            // The object is cached before the callbacks run, so a callback that calls GetAsset for
            // the same path is served from the cache instead of starting another load.
            m_dictAssets[strPath] = obj;
            if (m_dictAssetLoadTask.ContainsKey(strPath))
            {
                if (m_dictAssetLoadTask[strPath] != null)
                {
                    m_dictAssetLoadTask[strPath](strPath, obj);
                }
                // Removing the entry after invoking it means each pending callback runs once for
                // this load.
                m_dictAssetLoadTask.Remove(strPath);
            }
        }

        void ClearAsset()
        {
            // Releases every cached path through ResourceManager, then empties both maps, which
            // drops any callbacks still waiting on a load.
            Dictionary<string, UnityEngine.Object>.Enumerator it = m_dictAssets.GetEnumerator();
            while (it.MoveNext())
            {
                ResourceManager.Instance.ReleaseResource(it.Current.Key);
            }
            m_dictAssets.Clear();
            m_dictAssetLoadTask.Clear();
        }

        #endregion

        /// <summary>
        /// These callback signatures are nested in the class, so outside code refers to them
        /// through CMoudlePlay.
        /// </summary>
        public delegate void AddNewSecondJobHanle(int nSecondJobId);
        public delegate void DelegateAkeyUpgradeSkill();
        public delegate void DelegateArmBagInfoUpdate(List<CArmItemInfo> ltArmInfo);
        public delegate void DelegateArmChangeOrInlayUpdate(int positionId);
        public delegate void DelegateArmDespose();
        public delegate void DelegateArmFuseSuccess();
        public delegate void DelegateArmInfoUpdate();
        public delegate void DelegateArmLevelUpUpdate(int positonId);
        public delegate void DelegateArmRedPointUpdate();
        public delegate void DelegateBattleServer(bool IsEnter);
        public delegate void DelegateChangeMapFinish();
        public delegate void DelegateChangeMapSuccess();
        public delegate void DelegateClickBlank();
        public delegate void DelegateCoinNumChangedInNewUnionWar(E_CoinType type, int num);
        public delegate void DelegateExchangeCurrTurnJobGradeTittleHandle(int roleId, int turnJobTittleId);
        public delegate void DelegateExchangeCurrTurnJobInfoHandle();
        public delegate void DelegateLessSkillCD(int[] SkillID, int[] Time);
        public delegate void DelegateLightStarTrayUpdate(int type, List<int> starsId);
        public delegate void DelegatePickUpItem(CItemBaseInfo aItem);
        public delegate void DelegateRefreshMyDragonGroupMajorInfo();
        public delegate void DelegateRefreshPeakLevelAddProperty();
        public delegate void DelegateRefreshRoleTurnJobGradeHandle(bool isTurnJobFinish);
        public delegate void DelegateSkillHxagramsActive(int nSkillId, int nHxagramId);
        public delegate void DelegateSkillHxagramsOpen(int nSkillId, int nHxagramId);
        public delegate void DelegateStarTrayInfoUpdate(List<CStarTrayInfo> ltInfo);
        public delegate void DelegateTapPlayer(CSprite aSprite);
        public delegate void RefreshUseResultHanlde(int nLimitValue);
        public delegate void delegateBlackBG(bool key);
    }
}
