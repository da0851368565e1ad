/*
 * Shows one organ as an icon on the map panel, with an optional name, owner name and life bar, and
 * keeps that view current. Each of the three setup entry points first calls ClearRoamSprite, which
 * drops the handlers and per-frame move callback left by a previous organ. It then fills the view
 * from a server position message, a live organ sprite or a dungeon organ record. The live-sprite
 * path follows the sprite every frame and redraws through SetupShow when its battle, ownership,
 * secondary status or death changes. The life bar is driven by the sprite's current-health
 * callback, and the label effect follows the device graphics level while the panel is active.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Engine;
using message;
using RENLABEX.Game;
using RENLABEX.Map;



namespace RENLABEX.Ui
{
    public class UiMapComponetOrganPanel : UiMapComponetPanel
    {

        //! Members
        /// <summary>
        /// 血条的对象
        /// </summary>
        public GameObject LifebarObj;
        /// <summary>
        /// 血量UISprite
        /// </summary>
        public UISprite m_LifebarSprite;

        /// <summary>
        /// 归属名UILabe
        /// </summary>
        public UILabel m_BelongName;
        /// <summary>
        /// 主动入侵据点的sprite
        /// </summary>
        private COrganSpriteBase m_aRoamSprite;

        /// <summary>
        /// Read by the position-message SetupShow: when false no name is produced, so the label is
        /// set to an empty string.
        /// </summary>
        private bool m_bIsShowName = false;
        
        /// <summary>
        /// Label effect per graphics level, indexed 0 low, 1 middle, 2 high: low and middle get
        /// Shadow, high gets Outline.
        /// </summary>
        static UILabel.Effect[] effArr = new UILabel.Effect[] { UILabel.Effect.Shadow, UILabel.Effect.Shadow, UILabel.Effect.Outline };

        public override void Init()
        {

            base.Init();
            
        }
        
        void OnQualityChanged(E_GraphicsType eType)
        {
            UpdateQuality();
        }
        
        void UpdateQuality()
        {
            if (PerformanceDeviceManager.GetInstance() != null)
            {
                E_GraphicsType type = PerformanceDeviceManager.GetInstance().GetGraphicType();
                // A graphics type not listed below keeps index 0, so it gets the low-level Shadow
                // effect.
                int nIndex = 0;
                switch (type)
                {
                    case E_GraphicsType.eGT_Low:
                        nIndex = 0;
                        break;
                    case E_GraphicsType.Middle:
                        nIndex = 1;
                        break;
                    case E_GraphicsType.eGT_High:
                        nIndex = 2;
                        break;
                }
                
                if (effArr.Length > nIndex && nIndex >= 0)
                {
                    // Each label is written only when its style differs, so a repeated level event
                    // changes nothing.
                    if (m_uiLabel != null && m_uiLabel.effectStyle != effArr[nIndex])
                    {
                        m_uiLabel.effectStyle = effArr[nIndex];
                    }
                    if (m_BelongName != null && m_BelongName.effectStyle != effArr[nIndex])
                    {
                        m_BelongName.effectStyle = effArr[nIndex];
                    }

                }
            }
        }


        public override void SetActive(bool _Active)
        {
            base.SetActive(_Active);

            if (LifebarObj != null)
            {
                ToolsForUI.FastSetActive(LifebarObj, _Active);
            }
            //归属名
            if (m_BelongName != null)
            {
                ToolsForUI.FastSetActive(m_BelongName, _Active);
            }

            if (_Active == true)
            {
                UpdateQuality();
                if (PerformanceDeviceManager.GetInstance() != null)
                {
                    // Removing before adding keeps a single subscription when the panel is
                    // activated several times; removing a handler that is not subscribed does
                    // nothing in C#.
                    RENLABEX.Engine.PerformanceDeviceManager.GetInstance().EventLevelChange -= new PerformanceDeviceManager.OnLevelChange(OnQualityChanged);
                    RENLABEX.Engine.PerformanceDeviceManager.GetInstance().EventLevelChange += new PerformanceDeviceManager.OnLevelChange(OnQualityChanged);
                }
                
            }
            else
            {
                // A deactivated panel stops reacting to graphics level changes.
                if (PerformanceDeviceManager.GetInstance() != null)
                {
                    RENLABEX.Engine.PerformanceDeviceManager.GetInstance().EventLevelChange -= new PerformanceDeviceManager.OnLevelChange(OnQualityChanged);
                }
            }
        }
        /// <summary>
        /// Builds the panel from either a server position message or a live organ sprite; any other
        /// object type only gets the config icon, position and text.
        /// </summary>
        public void Setup(MapComponetConfig aConfig, object aObj,bool isShowName)
        {
            // Drops the previous organ's handlers and per-frame callback before anything new is
            // attached.
            ClearRoamSprite();
            if (LifebarObj != null)
            {
                LifebarObj.SetActive(false);
            }

            Setup(aConfig,true);
            // Stored before SetupShow because the message path reads it to decide whether to
            // produce a name.
            m_bIsShowName = isShowName; 
            if (aObj is WorldOrganPosInfoMsg)
            {
                SetupShow(aObj as WorldOrganPosInfoMsg);
            }

            if (aObj is COrganSpriteBase)
            {
                COrganSpriteBase aOrgan = aObj as COrganSpriteBase;
                SetupShow(aOrgan);

                m_aRoamSprite = aOrgan;
                {
                    aOrgan.EventOrganJoinBattle += OnOrganJoinBattle;
                    aOrgan.EventOrganBelongChange += OnBelongChange;
                    aOrgan.EventSecondaryStatusChange += OnSecStatusChange;

                    // Delete then add keeps a single death delegate when the same sprite is set up
                    // again.
                    aOrgan.MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, SpriteSdad);
                    aOrgan.MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, SpriteSdad);
                }
                // Places the icon once now, then every frame through a callback keyed on this
                // panel, which ClearRoamSprite stops.
                OnMoveSync(this);
                TimeCallBack.BeginForNormalCallBack(this, 0, OnMoveSync, TimeCallBack.E_Style.E_Style_EveryFrame);
            }
        }
        /// <summary>
        /// Runs when the organ enters a status; on death SetupShow sees the Dead status and hides
        /// the panel.
        /// </summary>
        void SpriteSdad(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, object[] param)
        {
            if (eCurState == CSpriteStatusMechanism.T_SpriteStatus.E_Dead)
            {
                SetupShow(m_aRoamSprite);
            }
        }

        /// <summary>
        /// Builds the panel from a dungeon organ record; the icon comes from the record, and a
        /// matching live sprite can later push new records through EventUpdateMapOrganIcon.
        /// </summary>
        public void SetUp(MapComponetConfig aConfig, CDungeonOrganInfo info)
        {
            ClearRoamSprite();
            if (LifebarObj != null)
            {
                LifebarObj.SetActive(false);
            }
            Setup(aConfig, true);
            SetupShow(info);
            COrganSpriteBase aOrgan = MapPanel.MoudlePlay.World.GetSprite(info.corganId) as COrganSpriteBase;
            if (aOrgan != null)
            {
                m_aRoamSprite = aOrgan;
                aOrgan.EventUpdateMapOrganIcon += OnUpdateMapOrganIcon;
            }

            if (MapPanel != null)
            {
                // cpos is a flat map position: x stays x and y becomes z at height 0, e.g. (12,
                // 30) becomes (12, 0, 30) before conversion, and this placement replaces the one
                // made by Setup.
                Vector2 temp = info.cpos;
                Vector3 v3pos = new Vector3(temp.x, 0, temp.y);
                Vector3 temp1 = Vector3.zero;
                MapConfig.Instance.ToServer(v3pos, ref temp1);
                MapPanel.SetupComponetPos(this, temp1);
            }
        }
        /// <summary>
        /// 更新地图organ图标
        /// </summary>
        void OnUpdateMapOrganIcon(COrganSpriteBase organ, CDungeonOrganInfo organinfo)
        {
            // SetupShow ends in SetIcon, which rescales through MapPanel, so an event arriving
            // after the panel reference is cleared is ignored.
            if (MapPanel == null)
            {
                return;
            }
            SetupShow(organinfo);
        }
        /// <summary>
        /// These three handlers redraw from the stored sprite, so every state change goes through
        /// the same icon and name rules.
        /// </summary>
        void OnSecStatusChange(RENLABEX.Game.COrganSpriteBase.E_Organ_SecondaryStatus leaveStatus, RENLABEX.Game.COrganSpriteBase.E_Organ_SecondaryStatus enterStatus)
        {
            SetupShow(m_aRoamSprite);
        }

        void OnOrganJoinBattle(bool _JoinOrLeave)
        {
            SetupShow(m_aRoamSprite);
        }

        void OnBelongChange()
        {
            SetupShow(m_aRoamSprite);
        }
        /// <summary>
        /// Converts the sprite's world position with MapConfig.ToServer and lets the map panel
        /// place this component there; runs every frame while the callback is active.
        /// </summary>
        private void OnMoveSync(object iTarget)
        {
            if (MapPanel != null)
            {
                Vector3 pos = Vector3.zero;
                MapConfig.Instance.ToServer(m_aRoamSprite.Position, ref pos);

                MapPanel.SetupComponetPos(this, pos);
            }
        }

        /// <summary>
        /// Undoes what any setup path attached: the per-frame callback keyed on this, the event
        /// handlers and the health and death callbacks. Removing a handler from a C# event it was
        /// never added to is ignored, so one cleanup serves every setup path.
        /// </summary>
        private void ClearRoamSprite()
        {
            TimeCallBack.StopAllSelf(this);
            if (m_aRoamSprite != null)
            {
                {
                    m_aRoamSprite.EventOrganJoinBattle -= OnOrganJoinBattle;
                    m_aRoamSprite.EventOrganBelongChange -= OnBelongChange;
                    m_aRoamSprite.EventSecondaryStatusChange -= OnSecStatusChange;
                    m_aRoamSprite.EventUpdateMapOrganIcon -= OnUpdateMapOrganIcon;
                    m_aRoamSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.HEALTH_CURR, CurrHealthChange);

                    m_aRoamSprite.MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, SpriteSdad);
                  
                }
                m_aRoamSprite = null;
            }
        }

        /// <summary>
        /// Sets the bar to current over maximum health, e.g. 250 of 1000 gives a fill of 0.25; the
        /// first argument is not used, and SetupShow passes 0 there to seed the bar.
        /// </summary>
        void CurrHealthChange(float _Health, float _CurrHealth)
        {
            float process = _CurrHealth / m_aRoamSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.HEALTH_MAX];
            m_LifebarSprite.fillAmount =  process ;
        }
        
        public override void Release()
        {
            // Unsubscribes the quality handler in case the panel is released while still active.
            if (PerformanceDeviceManager.GetInstance() != null)
            {
                RENLABEX.Engine.PerformanceDeviceManager.GetInstance().EventLevelChange -= new PerformanceDeviceManager.OnLevelChange(OnQualityChanged);
            }
            // ClearRoamSprite removes the health callback with the sprite's other handlers.
            ClearRoamSprite();
            base.Release();
        }
        /// <summary>
        /// Shows aData on the icon widget, or hides only the widget when aData is null; if the base
        /// SetIcon reports failure the whole panel is hidden. The icon is then resized to the
        /// sprite's native pixel size and the map panel's scale reapplied.
        /// </summary>
        private void SetIcon(SourceData aData)
        {
            if (m_uiSpriteIcon == null)
            {
                return;
            }

            if (aData != null)
            {
                ToolsForUI.FastSetActive(m_uiSpriteIcon, true);
                if (!SetIcon(m_uiSpriteIcon, aData, null, true))
                {
                    SetActive(false);
                }
                if (m_uiSpriteIcon != null)
                {
                    m_uiSpriteIcon.MakePixelPerfect();
                    MapPanel.SetScale(this);
                }
            }
            else
            {
                ToolsForUI.FastSetActive(m_uiSpriteIcon, false);
            }
        }

        void SetupShow(WorldOrganPosInfoMsg aOrganInfoMsg)
        {
            SourceData aSource = null;

            // The icon id is chosen by the world from model id, state, subtype, owner and fight
            // values; if no SourceData has that id, aSource stays null and SetIcon hides the icon.
            int nMidMapId = MapPanel.MoudlePlay.World.GetCurMidMapIcon(aOrganInfoMsg.organModelId, aOrganInfoMsg.state, aOrganInfoMsg.subType, aOrganInfoMsg.belongType, aOrganInfoMsg.belongValue, aOrganInfoMsg.fight);    //获取中地图位置状态图标
            AData<SourceData>.Dict.TryGetValue(nMidMapId, out aSource);


            COrganSpriteBase aRoamSprite = MapPanel.MoudlePlay.World.GetSprite(aOrganInfoMsg.spriteId) as COrganSpriteBase;

            // When the message's sprite exists locally it becomes the stored sprite, and its
            // ownership and secondary-status changes redraw this panel.
            if (aRoamSprite != null)
            {
                m_aRoamSprite = aRoamSprite;
                aRoamSprite.EventOrganBelongChange += OnBelongChange;
                aRoamSprite.EventSecondaryStatusChange += OnSecStatusChange;
                // The life bar appears only when the sprite has a current-health property and its
                // template sets display_life_onmap to 1; the bar is then seeded with the current
                // value.
                if (aRoamSprite.MechPropertyFight.IsHaveProperty(CPropertyFightMechanism.TPropertyType.HEALTH_CURR)
                    && aRoamSprite.TemplateData.display_life_onmap == 1)
                {
                    if (LifebarObj != null)
                    {
                        LifebarObj.SetActive(true);
                    }
                    aRoamSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.HEALTH_CURR, CurrHealthChange);
                    CurrHealthChange(0, aRoamSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.HEALTH_CURR]);
                }
                else
                {
                    if (LifebarObj != null)
                    {
                        LifebarObj.SetActive(false);
                    }
                }
            }
            else
            {
                if (LifebarObj != null)
                {
                    LifebarObj.SetActive(false);
                }
            }

            string strName = string.Empty;
            OrganData aTempData = null;

            // A name is produced only when the template exists, has display_name_onmap set to 1
            // and names are enabled for this panel.
            if (AData<OrganData>.Dict.TryGetValue(aOrganInfoMsg.organModelId, out aTempData) && aTempData.display_name_onmap == 1 && m_bIsShowName)
            {
                // Explore positions take their name from the find-acupoint data, and only when the
                // player's team has a target.
                if ( aTempData.type == (int)EOrganType.COT_WORLD_EXPLORE_POSITION)
                {
                    if (MapPanel != null && MapPanel.MoudlePlay != null && MapPanel.MoudlePlay.TeamLogic != null && MapPanel.MoudlePlay.TeamLogic.MyTeamInfo != null
                        && MapPanel.MoudlePlay.TeamLogic.MyTeamInfo.aTeamTarget != null)
                    {
                        CTeamTargetFindAcupoint aFindAcupoint = MapPanel.MoudlePlay.FindAcupointLogic.FindAcupointInfo;
                        if (aFindAcupoint != null)
                        {
                            WorldExploreData worldData = null;
                            if (AData<WorldExploreData>.Dict.TryGetValue(aFindAcupoint.FindAcupointDataId, out worldData))
                            {
                                strName = CTools.GetNameByOrganPosAndWorldExploreData(new Vector2(aOrganInfoMsg.pos.x, aOrganInfoMsg.pos.y), worldData);
                            }
                        }
                    }
                }
                else if (CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.world_type == (int)E_WorldType.E_World_UnionWar)
                {
                    // In a union war world only templates listed in unionclientcheck get a label:
                    // the point value in NGUI bold markup, with the icon grayed at 0 points.
                    // Unlisted templates keep an empty name.
                    int[] ids = RENLABEX.Data.UnionWarConfigData.GetData().unionclientcheck;

                    if (ids != null)
                    {
                        for (int i = 0; i < ids.Length; i++)
                        {
                            if (ids[i] == aTempData.iId)
                            {
                                strName = string.Format("[b]{0}[/b]", aOrganInfoMsg.pointValue.ToString());
                                if (m_uiSpriteIcon != null)
                                {
                                    if (aOrganInfoMsg.pointValue == 0)
                                    {

                                        m_uiSpriteIcon.gray = true;
                                    }
                                    else
                                    {
                                        m_uiSpriteIcon.gray = false;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
                else if (aRoamSprite != null && aRoamSprite is COrganSpriteWarflag)
                {
                    // War flags use the live sprite's name; every other organ uses the template
                    // name.
                    strName = aRoamSprite.Name;
                }
                else
                {
                    strName = aTempData.name;
                }

            }

            if (m_uiLabel)
            {
                m_uiLabel.text = strName;
            }
            // The owner name is shown only for war flags, taken from the message's belongName.
            if (aRoamSprite != null && aRoamSprite is COrganSpriteWarflag)
            {
                if (m_BelongName != null)
                {
                    ToolsForUI.FastSetActive(m_BelongName, true);
                    m_BelongName.text = aOrganInfoMsg.belongName;
                }
            }
            else
            {
                if (m_BelongName != null)
                {
                    ToolsForUI.FastSetActive(m_BelongName, false);
                }
            }
            SetIcon(aSource);

        }



        /// <summary>
        /// Redraws from a live sprite. Unlike the message path, a missing SourceData leaves the
        /// current icon in place, while an icon id of 0 hides the panel.
        /// </summary>
        void SetupShow(COrganSpriteBase aOrgan)
        {
            if (aOrgan == null)
                return;
            
            //当前是临时进来的，但是早已经死亡
            if (aOrgan.MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Dead)
            {
                SetActive(false);
                return;
            }

            SourceData aSource = null;
            int               nMidMapId = MapPanel.MoudlePlay.World.GetCurMidMapIcon(aOrgan.TemplateData.iId, (int)aOrgan.MechStatus.Status, (int)aOrgan.ESecondaryStatus, (int)aOrgan.belong_type, aOrgan.BelongValue, aOrgan.Fight);    //获取中地图位置状态图标
            if (nMidMapId == 0)
            {
                SetActive(false);
                return;
            }
            AData<SourceData>.Dict.TryGetValue(nMidMapId, out aSource);


            // Owner-name visibility is set only inside this branch, so a panel without a label
            // keeps its previous owner-name state.
            if (m_uiLabel)
            {
                if (aOrgan is COrganSpriteFindAcupointArea)
                {
                    // Find-acupoint areas show their area name instead of the sprite name.
                    m_uiLabel.text = (aOrgan as COrganSpriteFindAcupointArea).GetAreaName();
                }
                else
                {
                    m_uiLabel.text = aOrgan.Name;
                }
                if (aOrgan is COrganSpriteWarflag)
                {
                    if (m_BelongName != null)
                    {
                        ToolsForUI.FastSetActive(m_BelongName, true);
                        m_BelongName.text = aOrgan.BelongName;
                    }
                }
                else
                {
                    if (m_BelongName != null)
                    {
                        ToolsForUI.FastSetActive(m_BelongName, false);
                    }
                }
            }

            if (aSource != null)
            {
                SetIcon(aSource);
            }

        }

        /// <summary>
        /// Uses the record's own icon; a null name keeps the label text set from the config, and
        /// the owner name is always hidden.
        /// </summary>
        private void SetupShow(CDungeonOrganInfo aOrgan)
        {
            SourceData aSource = aOrgan.cicon;


            if (m_uiLabel && aOrgan.name != null)
            {
                m_uiLabel.text = aOrgan.name;
            }
            if (m_BelongName != null)
            {
                ToolsForUI.FastSetActive(m_BelongName, false);
            }

            SetIcon(aSource);
        }

        public override void OnInit()
        {
            base.OnInit();
            // Runs after the base OnInit has set depth 30, so organ icons sit at 31, one above
            // default components.
            SetDepth(31);
        }

    }
    
}
