/*
 * Runs the in-combat world boss HUD. ShowOpen records the boss, time and inspire state and
 * switches the instance main window to world boss mode before opening. While open it asks the
 * server for the combat rank list once on load and then about every second from Update. It also
 * listens for two server messages: inspire count and boss health. Each message updates a property
 * and raises the matching event for the view. Inspiring is sent only if the configured items for
 * the next inspire level are in stock.
 */
using System;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UiWorldBossUnderWayLogic : BomberUiLogicBase
    {
        #region 资源路径

        const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldBossWindow/ui_WorldBoss_MainFightWindow.prefab";

        public const string const_StrRankModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldBossWindow/MainFightWindow_RankListmodel.prefab";

        #endregion

        #region  属性.成员变量

        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        CSprite m_aBossSprite;
        public CSprite BossSprite { get { return m_aBossSprite; } }

        public string BossName
        {
            get;
            private set;
        }

        public int BossId
        {
            get;
            private set;
        }

        public int LastTime
        {
            get;
            private set;
        }

        public int nInspiresCount
        {
            get;
            private set;
        }

        public float nNowHpRatio
        {
            get;
            private set;
        }

        public Action<CSprite> EvenUpdateBossHp;

        public Action EventRefreshWorldBossInspire;

        #region UiFightInspireModel

        public WorldBossCombatInfo aWorldBossCombatInfo
        {
            get
            {
                return MoudlePlay.LogicWorldBoss.aWorldBossCombatInfo;
            }
        }

        #endregion

        /// <summary>
        /// Seconds since the last rank request; Close resets it to zero.
        /// </summary>
        float fSendRankInfoTimer;
        const float SendRankInfoNeedTime = 1.0f;

        #endregion

        #region 构造

        public UiWorldBossUnderWayLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        #endregion

        #region 逻辑操作

        /// <summary>
        /// Defaults cover a fresh fight: -1 as the remaining time, no inspires and full health as a
        /// 1.0 ratio.
        /// </summary>
        public void ShowOpen(string bossName, int bossId, int lastTime = -1, int nInspiresCount = 0, float nNowHpRatio = 1.0f)
        {
            BossId = bossId;
            BossName = bossName;
            LastTime = lastTime;
            this.nInspiresCount = nInspiresCount;
            this.nNowHpRatio = nNowHpRatio;

            // The instance main window is switched first and given the remaining time, then this
            // HUD opens.
            MoudlePlay.InstanceLogic.InstanceMainWndLogic.ShowOpen(EInstanceMainWndType.WorldBoss);
            MoudlePlay.InstanceLogic.InstanceMainWndLogic.UpdateResidueTime(lastTime);
            Open();
        }

        public override void Open()
        {
            // With no world loaded, the head-info subscription is skipped, and Close likewise
            // skips the removal.
            if (MoudlePlay.World != null)
            {
                ShowHeadInfo(MoudlePlay.World.GetSprite(BossId));
                MoudlePlay.World.EventShowHeadInfo += new CWorldPlay.DelegateShowHeadInfo(ShowHeadInfo);
            }
            // 鼓舞回调
            ATPackage.Instance.RegistResponseCallback<message.SBigBossEmboldenFightInfoMsg1569>(1569, HandleUpWorldBossInspireCountResult);
            // The handlers are registered under the message numbers 1569 and 1557. Close
            // unregisters the same pairs, so replies are handled only while the HUD is open.
            ATPackage.Instance.RegistResponseCallback<message.SBigBossHpInfoMsg1557>(1557, RefreshBossHp);
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
            AddNeedResources(const_StrRankModelPath, TUiResourceType.EPanel, false);
            base.Open();
        }


        private void ShowHeadInfo(CSprite aSprite)
        {
        }

        /// <summary>
        /// 更新头顶数值。
        /// </summary>
        private void UpdateBossParam(float fOld, float fNew)
        {
            if (EvenUpdateBossHp != null)
            {
                EvenUpdateBossHp(m_aBossSprite);
            }
        }

        /// <summary>
        /// The timer must exceed one second before a request is sent, and any excess is dropped on
        /// reset. With 0.4-second frames, the total hits 1.2 on the third frame, which sends and
        /// resets to 0.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            fSendRankInfoTimer += fDeltaTime;
            if (fSendRankInfoTimer > SendRankInfoNeedTime)
            {
                fSendRankInfoTimer = 0;
                SendCombatInfo();
            }
            base.Update(fDeltaTime);
        }

        /// <summary>
        /// Sends one request as soon as the layout has loaded, without waiting a second for the
        /// first Update tick.
        /// </summary>
        public override void DesignerLoadFinish()
        {
            SendCombatInfo();
            base.DesignerLoadFinish();
        }

        public override void Close()
        {
            if (MoudlePlay.World != null)
            {
                MoudlePlay.World.EventShowHeadInfo -= new CWorldPlay.DelegateShowHeadInfo(ShowHeadInfo);
            }
            fSendRankInfoTimer = 0;

            // 退出回调
            ATPackage.Instance.UnregistResponseCallBack<message.SBigBossEmboldenFightInfoMsg1569>(1569, HandleUpWorldBossInspireCountResult);
            ATPackage.Instance.UnregistResponseCallBack<message.SBigBossHpInfoMsg1557>(1557, RefreshBossHp);

            base.Close();
        }

        /// <summary>
        /// 介绍当前窗口优先级。
        /// </summary>
        /// <returns></returns>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        // 发送战斗数据。
        public void SendCombatInfo()
        {
            message.CBigBossRoleListMsg1560 aSend = new message.CBigBossRoleListMsg1560();
            ATPackage.Instance.SendToServer(aSend, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// The server's count replaces the local one, and listeners are then told to redraw.
        /// </summary>
        private void HandleUpWorldBossInspireCountResult(message.SBigBossEmboldenFightInfoMsg1569 msg)
        {
            nInspiresCount = msg.emboldenCount;
            if (EventRefreshWorldBossInspire != null)
            {
                EventRefreshWorldBossInspire();
            }
        }

        private void RefreshBossHp(message.SBigBossHpInfoMsg1557 msg)
        {
            // The ratio comes straight from the message. Listeners get null rather than a sprite,
            // so they should read nNowHpRatio.
            nNowHpRatio = msg.hp;
            if (EvenUpdateBossHp != null)
            {
                EvenUpdateBossHp(null);
            }
        }
        #endregion

        #region 发送后台接口逻辑

        /// <summary>
        /// With no config entry for the next inspire, or too few items, nothing is sent and the
        /// caller is not told.
        /// </summary>
        public void SendUpWorldBossInspireCount()
        {
            ItemNeed _meet = GetInspiresNeedItem();

            if (_meet == null)
            {
                return;
            }
            if (MoudlePlay.ItemLogic.IsConsumeItemEnough(_meet.nItemDataID, _meet.nNumber))
            {
                SendUpWorldBossInspireCount1();
            }
        }

        private void SendUpWorldBossInspireCount1()
        {
            message.CBigBossEmboldenFightInfoMsg1568 aSend = new message.CBigBossEmboldenFightInfoMsg1568();
            // Requests the next inspire level; a count of 2 sends 3.
            aSend.emboldenCount = nInspiresCount + 1;
            ATPackage.Instance.SendToServer(aSend, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Finds the cost entry whose id equals the next inspire level. With two inspires done it
        /// returns the item for id 3; with no match it returns null.
        /// </summary>
        public ItemNeed GetInspiresNeedItem()
        {
            ItemNeedList[] arr = WorldBossConfigData.Get().arrWorldBossInspireNeedItem;
            if (arr != null)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i] != null && arr[i].nId == nInspiresCount + 1)
                    {
                        {
                            return arr[i].aItem;
                        }
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
