/*
 * Shows the boss information bar in the secret realm and keeps the boss health display up to date.
 * ShowOpen stores the boss id, name and lifetime, then calls Open. Open tries to bind the boss
 * sprite already in the world and subscribes to World.EventShowHeadInfo so a sprite that appears
 * later is also bound. Binding registers a current-health callback that raises EvenUpdateBossHp
 * with the bound sprite. Close clears the view listeners and the health callback, and unhooks the
 * world event.
 */
using RENLABEX.Game;
using LiteNet;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 秘境 Boss信息UI
    /// </summary>
    public class UiSamsaraBossLogic : BomberUiLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// 秘境 Boss信息UI
        /// </summary>
        private const string strSamsaraMainPath
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/ui_Samsara_BossWindow.prefab";

        /// <summary>
        /// Raised on every current-health change of the bound boss. It passes the sprite, so the
        /// view reads the values it needs. Close sets it to null.
        /// </summary>
        public System.Action<CSprite> EvenUpdateBossHp;

        /// <summary>
        /// Raised only through OnDeadthRefreshLab. Close does not clear it, unlike
        /// EvenUpdateBossHp.
        /// </summary>
        public System.Action EventRefershBoosHp;

        /// <summary>
        /// Boss对象
        /// </summary>
        private CSprite m_aBossSprite;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
        /// <summary>
        /// 秘境 Boss信息UI
        /// </summary>
        /// <param name="aMoudlePlay"></param>
        public UiSamsaraBossLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Boss对象
        /// </summary>
        public CSprite BossSprite
        {
            get
            {
                return m_aBossSprite;
            }

        }
        /// <summary>
        /// boss名称
        /// </summary>
        public string BossName
        {
            get;
            private set;
        }
        /// <summary>
        /// bossid
        /// </summary>
        public int BossId
        {
            get;
            private set;
        }

        /// <summary>
        /// 生命持续时间 如果=-1则不显示
        /// </summary>
        public int LastTime
        {
            get;
            private set;
        }
        /// <summary>
        /// A lastTime of -1, the default, means no lifetime is shown. The values must be set before
        /// Open, because Open uses BossId for the sprite lookup.
        /// </summary>
        public void ShowOpen(string bossName, int bossId,int lastTime = -1)
        {
            BossId = bossId;
            BossName = bossName;
            LastTime = lastTime;
            Open();
        }

        /// <summary>
        /// 打开
        /// </summary>
        public override void Open()
        {
            // The world lookup may return null if the boss is not spawned yet, and ShowHeadInfo
            // ignores null. Removing the handler before adding it again keeps a single
            // subscription when Open runs more than once.
            if (MoudlePlay.World != null)
            {
                ShowHeadInfo(MoudlePlay.World.GetSprite(BossId));
                MoudlePlay.World.EventShowHeadInfo -= ShowHeadInfo;
                MoudlePlay.World.EventShowHeadInfo += ShowHeadInfo;
            }
            // Registered after the binding attempt, so BossSprite may already be set when the view
            // is created.
            AddNeedResources(strSamsaraMainPath, TUiResourceType.EUi);
            base.Open();
        }

        private void ShowHeadInfo(CSprite aSprite)
        {
            if (aSprite == null)
            {
                return;
            }
            // Every head-info sprite is reported here, and only the one with a matching id is
            // bound.
            if (aSprite.SpriteId == BossId)
            {
                m_aBossSprite = aSprite;
                // Removing the callback before adding it stops duplicate health callbacks when the
                // same sprite is reported again.
                aSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CurrHealth, UpdateBossParam);
                aSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CurrHealth, UpdateBossParam);
                // A name passed to ShowOpen takes precedence. Only a null name falls back to the
                // sprite's own name.
                if(BossName == null)
                {
                    BossName = aSprite.Name;
                }
            }
        }

        /// <summary>
        /// Public trigger for the refresh listeners, for example when the boss dies.
        /// </summary>
        public void OnDeadthRefreshLab()
        {
            if (EventRefershBoosHp != null)
            {
                EventRefershBoosHp();
            }
        }

        /// <summary>
        /// Both health values are ignored. Listeners read the stored sprite instead.
        /// </summary>
        private void UpdateBossParam(float fOld, float fNew)
        {
            if (EvenUpdateBossHp != null)
            {
                EvenUpdateBossHp(m_aBossSprite);
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public override void Close()
        {
            // Listeners are cleared on close, so the view has to subscribe again after each Open.
            // The health callback on the boss sprite is removed here as well.
            EvenUpdateBossHp = null;
            // Removes the health callback before dropping the reference, so the sprite no longer
            // calls into this closed logic.
            if (m_aBossSprite != null)
            {
                m_aBossSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CurrHealth, UpdateBossParam);
                m_aBossSprite = null;
            }
            if (MoudlePlay.World != null)
            {
                MoudlePlay.World.EventShowHeadInfo -= ShowHeadInfo;
            }
            base.Close();

        }

        /// <summary>
        /// Main-UI level, the same as the combat progress window.
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
    }
}
