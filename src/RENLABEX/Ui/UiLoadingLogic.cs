// ********************************************************************
//  作用:  Loading界面
// ********************************************************************
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Drives the loading screen. Open(int, ...) chooses a background and tip text, loads the
    /// background asynchronously when there is a path, and then calls the parameterless Open. That
    /// Open picks the window prefab, subscribes to progress sources and marks the loading status,
    /// and Close undoes those steps. Progress from package loading and ahead-preload is merged into
    /// fNowPercent and pushed out through EventValueChange.
    /// </summary>
    public class UiLoadingLogic : BomberUiLogicBase
    {
        public delegate void DelegateValueChange(float value);

        /// <summary>
        /// Owner used to open and close the quick-loading overlay and to reach the play module's
        /// dialogue windows.
        /// </summary>
        private CGameMaster m_aMaster = null;

        /// <summary>
        /// Filled by Open(int, ...) and released and reset to empty by Close, so the path is only
        /// meaningful between an Open and the next Close.
        /// </summary>
        private string m_strBgLoadingPath = "";    // 播放的背景图路径

        /// <summary>
        /// Set by OnLoaded from the loaded object and cleared by Close; it is null when the loaded
        /// asset is not a Texture.
        /// </summary>
        private Texture m_texture;
        /// <summary>
        /// Only changes when Open(int, ...) receives an id found in SourceData; Close leaves it as
        /// it is.
        /// </summary>
        private int _loadingid = 0;
        public Action EventLoadTexture;

        /// <summary>
        /// 背景texture的路径，记录显示过后界面资源有变化重新Load使用
        /// </summary>
        public string BgLoadingPath
        {
            get { return m_strBgLoadingPath; }
        }

        public Texture BGTexture
        {
            get { return m_texture; }
        }

        public int LoadingID 
        {
            get { return _loadingid; }
            set { _loadingid=value; }
        }

        public string LdTips
        {
            get { return m_loadingTips; }
        }

        public bool BShowQuality
        {
            get { return m_bShowQuatily; }
            set { m_bShowQuatily = value; }
        }


        private string m_loadingTips = "";

        private bool m_bListenAheadPreLoad; // 监听预加载进度
        private bool m_bListenResourceLoad; // 监听资源加载进度
        private bool m_bShowQuatily = false; // 是否显示画质设定

        public DelegateValueChange EventValueChange;
        public Action<bool> EventLoadingRealClose;
        /// <summary>
        /// When true, DesignerLoadFinish loads the "Empty" scene after the window is ready;
        /// reassigned on every Open(int, ...) call.
        /// </summary>
        private bool mbLoadEmpty = true;

        /// <summary>
        /// 切换场景！！！！ 重要的事情先加括号 ^-^
        /// </summary>
        private bool m_bLoadScene = false;

        private float[] m_arrStages = new float[2] { 0.5f, 0.8f }; //进度值

        /// <summary>
        /// Combined progress; RefreshNowPercent never lowers it, and only Close resets it to zero.
        /// </summary>
        public float fNowPercent = 0f;

        /// <summary>
        /// Resource progress from SetPercent, scaled so that a finished load gives 0.98.
        /// </summary>
        private float fResourceLoad = 0f; // 资源加载进度
        private float fAheadPreLoadPercent = 0f; // 预加载进度

        /// <summary>
        /// Candidate backgrounds for the weighted draw. Open clears the list before adding the
        /// map's own picture, and GetTheCurLoadPic then appends the level-based entries.
        /// </summary>
        private List<thePicAndWeight> allthePic = new List<thePicAndWeight>();//所有可能随机到的图片

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="aMaster"></param>
        public UiLoadingLogic(CGameMaster aMaster)
        {
            m_aMaster = aMaster;
        }

        /// <summary>
        /// 常规界面打开方式，根据关卡ID来加载图片
        /// </summary>
        /// <param name="loadingid"> 关卡ID </param>
        /// <param name="tipTe"> 界面显示文字 </param>
        /// <param name="bLoadScene"> 是否加载场景 </param>
        /// <param name="bListenResourceLoad"> 是否监听资源加载进度 </param>
        /// <param name="bListernAheadPreLoad"> 是否监听预加载进度 </param>
        /// <param name="bShowQuatily"> 是否显示画质选择（启动游戏时选择） </param>
        public void Open(int loadingid, string tipTe, bool bLoadScene, bool _bLoadEmpty, bool bListenResourceLoad = true, bool bListernAheadPreLoad = true, bool bShowQuatily = false)
        {
            // Closing first also clears the previous background, texture and listen flags, which
            // is why the new values are stored only after this call.
            if (IsShowing)
            {
                Close();
            }
            mbLoadEmpty = _bLoadEmpty;
            m_bLoadScene = bLoadScene;
            m_bListenResourceLoad = bListenResourceLoad;
            m_bListenAheadPreLoad = bListernAheadPreLoad;
            m_bShowQuatily = bShowQuatily;

            bool bNeedLoadTextureLocal = false;

            // When iOS texture info is present and the game type is not the excluded one, the
            // background comes straight from its loading background id. In that case the map and
            // level tables are not consulted and the tip text is left unchanged.
            if (Main.Instance.curIOSTextureInfo != null&&Main.Instance.GameNameType != E_GameNameType.IOSTalvaVel)
            {
            m_aMaster.OpenQuickLoading(false);

            if (AData<SourceData>.Dict.ContainsKey(Main.Instance.curIOSTextureInfo.nLoadingBgId))
            {
                m_strBgLoadingPath = AData<SourceData>.Dict[Main.Instance.curIOSTextureInfo.nLoadingBgId].SourcePath;
            }
            }
            else
            {
            int mapId = 0;
            WorldData worldData = null;
            // Paras[0] is taken as a map id. A non-zero id found in WorldData seeds the draw with
            // the map's own background at the configured map weight, and GetTheCurLoadPic then
            // adds the level-based entries.
            if (Paras != null && Paras.Length > 0)
            {
                allthePic.Clear();
                mapId = (int)Paras[0];
                if (mapId != 0)
                {
                    if (AData<WorldData>.Dict.TryGetValue(mapId, out worldData))
                    {
                        //地图专属图片
                        thePicAndWeight tempData = new thePicAndWeight();
                        tempData.thePicID = worldData.n_background_loading;
                        tempData.theWeight = GameConfigData.Get().loading_map;
                        allthePic.Add(tempData);

                        m_loadingTips = GetLoadingTips();
                        m_strBgLoadingPath = GetTheCurLoadPic();
                    }
                }
                else
                {
                    // A zero map id and an empty Paras both fall back to the same fixed text
                    // entry.
                    m_loadingTips = CTools.GetTextByStrID(90191614);
                }
            }
            else
            {
                m_loadingTips = CTools.GetTextByStrID(90191614);
            }
            }

            SourceData _sourceData;

            //如果没有找到表格，则用之前初始化过的背景图loadingBG
            _sourceData = null;
            // An explicit loadingid found in SourceData overrides whatever background the branches
            // above chose, and the caller's tip text replaces the generated one. An id of 0 or one
            // not in the table keeps the earlier choice.
            if (loadingid != 0 && AData<SourceData>.Dict.TryGetValue(loadingid, out _sourceData))
            {
                m_strBgLoadingPath = _sourceData.SourcePath;
                _loadingid = loadingid;
                m_loadingTips = tipTe;
            }

            //开始预加载资源
            if (!string.IsNullOrEmpty(m_strBgLoadingPath))
            {
                bNeedLoadTextureLocal = true;
                // The window itself is opened from OnLoaded once the background has loaded, so the
                // texture is set before the UI shows.
                ResourceManager.Instance.LoadResource(m_strBgLoadingPath,
                                                      ResourceManager.E_ResourcePersistType.PersistOverSceneAutoRelease,
                                                      OnLoaded);
            }
            //Load不到资源
            if (!bNeedLoadTextureLocal)
            {
                m_aMaster.OpenQuickLoading(false);
                Open();
            }
        }

        /// <summary>
        /// Also reached from OnLoaded. If the window is already showing, Close runs first and
        /// clears the listen flags, background path and texture, so calling this directly on an
        /// open window drops them.
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            IsUseAutoScreenComponent = false;

            // The Resources copy of the prefab is used only when asset-bundle loading is off and
            // the prefab actually exists under Resources; otherwise the bundle path is requested.
            if (!GameConfigData.Get().IsUseAbLoading && Resources.Load("UI/UiLoading/ui_loadingwindow") != null)
            {
                AddNeedResources("UI/UiLoading/ui_loadingwindow", TUiResourceType.EUi, true);
            }
            else
            {
                AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_loadingwindow/ui_loadingwindow.prefab", TUiResourceType.EUi, false);
            }

            // 切换场景的时候监听资源加载进度
            if (m_bListenResourceLoad)
            {
                // Each subscription here is matched by an unsubscribe in Close, which runs before
                // re-opening a showing window.
                LiteCommon.Package.PackageLoader.EventLoadProgress += SetPercent;
            }

            if (m_bListenAheadPreLoad)
            {
                AheadLoadManager.GetInstance().OnProcessDelegate += OnPreLoadProcess;
            }

            base.Open();

            UILogicManager.Instance.SetLoadingStatus(true);
            // Set to zero while loading; Close restores it from the device's per-frame task
            // budget.
            ResourceManager.Instance.ResourceTaskMax = 0;

            if (m_aMaster.MoudlePlay.NpcTalkBigTwoUi.IsShowing)
            {
                m_aMaster.MoudlePlay.NpcTalkBigTwoUi.Close();
            }

            if (m_aMaster.MoudlePlay.NpcTalkBigUi.IsShowing)
            {
                m_aMaster.MoudlePlay.NpcTalkBigUi.Close();
            }
        }


        /// <summary>
        /// 本地加载Loading界面的背景图、信息文本
        /// </summary>
        /// <param name="p_strPath"></param>
        /// <param name="obj"></param>
        private void OnLoaded(string p_strPath, UnityEngine.Object obj)
        {
            m_texture = obj as Texture;
            Open();
        }

        public void CloseQuickLoading()
        {
            m_aMaster.CloseQuickLoading(true);
        }

        /// <summary>
        /// 带文字提示的界面关闭请使用ExitLoading
        /// </summary>
        public override void Close()
        {
            // Restores the resource task budget that Open set to zero.
            ResourceManager.Instance.ResourceTaskMax = PerformanceDeviceManager.GetInstance().GetTotalFrameCountResourceTask();
            m_bLoadScene = false;
            fNowPercent = 0;
            fResourceLoad = 0;
            fAheadPreLoadPercent = 0;

            m_bListenAheadPreLoad = false;
            m_bListenResourceLoad = false;
            m_bShowQuatily = false;

            AheadLoadManager.GetInstance().OnProcessDelegate -= OnPreLoadProcess;

            LiteCommon.Package.PackageLoader.EventLoadProgress -= SetPercent;

            UILogicManager.Instance.SetLoadingStatus(false);

            m_aMaster.CloseQuickLoading(false);

            m_texture = null;
            // The path is the release key, so the background is released before the path is
            // cleared.
            ResourceManager.Instance.ReleaseResource(m_strBgLoadingPath);
            m_strBgLoadingPath = "";

            base.Close();
        }

        /// <summary>
        /// 获取界面层级,m_UiLogic.UIWindowLevel();
        /// </summary>
        /// <returns></returns>
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_Loading;
        }

        /// <summary>
        /// Rebuilds fNowPercent from whichever sources are being listened to. With one source its
        /// value is used directly, and with none the sum is 0.
        /// </summary>
        private void RefreshNowPercent()
        {
            float _lastPercent = fNowPercent;
            fNowPercent = 0;
            if (m_bListenAheadPreLoad)
            {
                fNowPercent += fAheadPreLoadPercent;
            }

            if (m_bListenResourceLoad)
            {
                fNowPercent += fResourceLoad;
            }

            // With both sources, preload counts 10% and resources 90%: preload 1.0 and resources
            // 0.5 give 0.1 + 0.45 = 0.55.
            if (m_bListenResourceLoad && m_bListenAheadPreLoad)
            {
                fNowPercent = fAheadPreLoadPercent * 0.1f + fResourceLoad * 0.9f;
            }

            // Clamped to the previous value so the bar never moves backwards while open.
            if (fNowPercent < _lastPercent)
            {
                fNowPercent = _lastPercent;
            }
        }

        /// <summary>
        /// Loading界面延迟关闭之后执行的函数
        /// </summary>
        public void LoadingFinish()
        {
            m_aMaster.CloseMainSceneLoading(false);
        }

        /// <summary>
        /// 监听预加载进度
        /// </summary>
        /// <param name="_Process"></param>
        private void OnPreLoadProcess(float _Process)
        {
            // Each preload update recomputes the combined value, and listeners receive fNowPercent
            // rather than the raw preload value.
            fAheadPreLoadPercent = _Process;
            RefreshNowPercent();

            if (EventValueChange != null)
            {
                EventValueChange(fNowPercent);
            }
        }

        /// <summary>
        /// 监听资源加载进度
        /// </summary>
        /// <param name="nCur"></param>
        /// <param name="nTotal"></param>
        private void SetPercent(int nCur, int nTotal, int nLoadType)
        {
            // The fraction is scaled by 0.98: 49 of 100 gives 0.4802, and 100 of 100 gives 0.98.
            // nLoadType is not used.
            fResourceLoad = nCur * 0.98f / nTotal;
            RefreshNowPercent();

            if (EventValueChange != null)
            {
                EventValueChange(fNowPercent);
            }
        }

        /// <summary>
        /// 设计师界面加载成功或者失败后执行的逻辑
        /// </summary>
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();

            // Runs once, 0.1 seconds after the designer window finishes loading. It tells the game
            // master the loading UI is ready and, when mbLoadEmpty is set, switches to the Empty
            // scene.
            TimeCallBack.DelegateNormalCallBack _delegate = delegate(object iTarget)
            {
                m_aMaster.OpenLoadingUIFinish();

                if (mbLoadEmpty)
                {
                    Application.LoadLevel("Empty");
                }
            };
            TimeCallBack.BeginForNormalCallBack(this, 0.1f, _delegate, TimeCallBack.E_Style.E_Style_Once);
        }

        /// <summary>
        /// 根据玩家等级获取Loading提示文字
        /// </summary>
        private string GetLoadingTips()
        {
            // Returns an empty string when the play module or its role info is missing.
            if (CGameMaster.Instance.MoudlePlay == null || CGameMaster.Instance.MoudlePlay.RoleInfo == null)
            {
                return "";
            }
            // Below the max level the key is a base plus the role level, so level 12 gives
            // 26000012. At or above the max level, the peak level is added to the other base
            // instead.
            if (CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level)
            {
                int levelKey = 26000000;
                levelKey += CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel;
                PlayerLevelData levelData = new PlayerLevelData();
                if (levelData.GetTipsId(levelKey) != -1)
                {
                    return CTools.GetTextByStrID(levelData.GetTipsId(levelKey));
                }
            }
            else
            {
                int levelKey = 28000000;
                levelKey += CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel;
                PlayerPeakLevelData levelData;
                if (AData<PlayerPeakLevelData>.Dict.TryGetValue(levelKey, out levelData))
                {
                    return CTools.GetTextByStrID(levelData.GetTipsId(levelKey));
                }
            }
            return "";
        }

        private string GetTheCurLoadPic()
        {
            // The level-based entries are appended after the map's entry placed by Open. They are
            // added only from a row that is found and has a non-null weight list.
            if (CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level)
            {
                int levelKey = 26000000;
                levelKey += CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel;
                PlayerLevelData levelData;
                if (AData<PlayerLevelData>.Dict.TryGetValue(levelKey, out levelData) && levelData.loading_weight != null)
                {
                    allthePic.AddRange(levelData.loading_weight);
                }
            }
            else
            {
                int levelKey = 28000000;
                levelKey += CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel;
                PlayerPeakLevelData levelData;
                if (AData<PlayerPeakLevelData>.Dict.TryGetValue(levelKey, out levelData) && levelData.loading_weight != null)
                {
                    allthePic.AddRange(levelData.loading_weight);
                }
            }
            return RandomThePicPath(allthePic);
        }
        //根据权重随机出图片
        private string RandomThePicPath(List<thePicAndWeight> thePic)
        {
            string thePicPath = null;

            int weightTotal = 0;
            for (int i = 0; i < thePic.Count; i++)
            {
                weightTotal += thePic[i].theWeight;
            }
            // Weights 3 and 5 give a total of 8 and a roll from 1 to 8 inclusive. A roll of 4
            // passes the first cumulative value 3 and stops at the second (8). With a total of 0
            // or 1 the roll stays 1, so an empty or all-zero list yields null.
            System.Random rd = new System.Random();
            int randomInt = 1;
            if (weightTotal > randomInt)
            {
                randomInt = rd.Next(randomInt, weightTotal + 1);
            }
            int countWeight = 0;
            for (int i = 0; i < thePic.Count; i++)
            {
                countWeight += thePic[i].theWeight;
                if (randomInt <= countWeight)
                {
                    // When the chosen id has no SourceData row the loop still stops, so null is
                    // returned rather than another entry being tried.
                    if (AData<SourceData>.Dict.ContainsKey(thePic[i].thePicID))
                    {
                        thePicPath = AData<SourceData>.Dict[thePic[i].thePicID].SourcePath;
                    }
                    break;
                }
            }
            return thePicPath;
        }

        public override int GetUIGroup()
        {
            return -1;//-1表示不参与优先级
        }

        public void TriggerLoadingRealClose(bool bIsRealClose)
        {
            // Raised with the caller's flag; nothing happens when no listener is attached.
            if (EventLoadingRealClose != null)
                EventLoadingRealClose(bIsRealClose);
        }

        /// <summary>
        /// 获取当前画质
        /// </summary>
        /// <returns></returns>
        public E_GraphicsType GetCurrentGraphicsType()
        {
            return PerformanceDeviceManager.GetInstance().GetGraphicType();
        }
    }
}
