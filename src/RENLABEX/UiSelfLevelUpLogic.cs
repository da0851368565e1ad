/*
 * Builds the text and icon paths shown in a level-up window for one level and the level after it,
 * and runs follow-up effects when the window closes. Open(int) stores the level and then calls
 * Open, which registers the window prefab and hands off to the base class. InitLogic fills the
 * fields from the LevelupData, SourceData and TxtData tables before base.InitLogic runs, and the
 * view reads them back through read-only properties. Close starts the main window's new-function
 * animation with the stored fly position, clears the RPG animation flag that DesignerLoadFinish
 * sets, resets the new-function flag and finally runs the aAction callback.
 */
using System;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;

namespace RENLABEX
{

    public class UiSelfLevelUpLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Window prefab registered as the EUi resource in Open.
        /// </summary>
        public const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_levelUpWindow/ui_levelUpWindow.prefab";
        /// <summary>
        /// Stays -1 until Open(int) sets it; if Open() is called without it, InitTheNeedInfo
        /// matches rows with m_level -1 and 0.
        /// </summary>
        private int m_CurLevel = -1;
        /// <summary>
        /// Taken from the current-level row and passed to StartNewFunctionAnimator on Close; stays
        /// at its earlier value, or 0 on first use, when no row matches.
        /// </summary>
        private int fly_to_pos = 0;
        /// <summary>
        /// These text and path fields are not cleared on Close, so a later opening keeps the
        /// earlier values wherever its row or its table lookup is missing.
        /// </summary>
        private string m_CurLevel_txt;
        private string m_CurLevel_icon_path;
        private string m_NextLevel_txt;
        private string m_NextLevel_icon_path;
        private string m_NewFunc_icon_path;
        /// <summary>
        /// Set true only when the row's fly_to_icon id is found in SourceData; reset to false on
        /// every Close.
        /// </summary>
        private bool m_IsNewFunc = false;

        /// <summary>
        /// Run at the end of every Close; it is not cleared, so it runs again on each later Close
        /// until replaced.
        /// </summary>
        private Action m_aAction;
        /// <summary>
        /// A window that is already showing is closed first, which also starts the close animation
        /// and runs the callback before reopening.
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strPathUi, TUiResourceType.EUi, false);

            base.Open();
        }

        /// <summary>
        /// 加载完成后，决定动画的播放状态
        /// </summary>
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();

            // Paired with SetRpgAniStatus(false) in Close.
            UILogicManager.Instance.SetRpgAniStatus(true);
        }
        public override void InitLogic()
        {
            // The display fields are filled before base.InitLogic runs.
            InitTheNeedInfo();
            base.InitLogic();
        }
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_Upgrade;
        }
        public override bool FullScene()
        {
            return true;
        }

        /// <summary>
        /// Order: the animation is started and the RPG flag cleared before base.Close, the
        /// new-function flag is reset after it, and the callback runs last.
        /// </summary>
        public override void Close()
        {
            // Uses the fly position from the last InitTheNeedInfo, so a reopen from Open(int)
            // still animates with the previous level's value.
            CGameMaster.Instance.MoudlePlay.UIMainWnd.StartNewFunctionAnimator(fly_to_pos);
            UILogicManager.Instance.SetRpgAniStatus(false);
            base.Close();
            m_IsNewFunc = false;
            //关闭页面时调用
            if (m_aAction != null)
            {
                m_aAction();
            }
        }


        public int CurLevel
        {
            get
            {
                return m_CurLevel;
            }
        }
        public string CurLevel_txt
        {
            get
            {
                return m_CurLevel_txt;
            }
        }
        public string CurLevel_icon_path
        {
            get
            {
                return m_CurLevel_icon_path;
            }
        }
        public string NextLevel_txt
        {
            get
            {
                return m_NextLevel_txt;
            }
        }
        public string NextLevel_icon_path
        {
            get
            {
                return m_NextLevel_icon_path;
            }
        }
        public string NewFunc_icon_path
        {
            get
            {
                return m_NewFunc_icon_path;
            }
        }
        public bool IsNewFunc
        {
            get
            {
                return m_IsNewFunc;
            }
        }

        /// <summary>
        /// Walks every LevelupData entry once: a row whose m_level equals CurLevel fills the
        /// current-level fields, fly position and new-function icon, and a row with CurLevel + 1
        /// fills only the next-level icon and text. For example, with CurLevel 5 the level-5 row
        /// gives the current values and the level-6 row the next ones. If several rows share a
        /// level, the last one in enumeration order wins.
        /// </summary>
        private void InitTheNeedInfo()
        {
            using (Dictionary<int, LevelupData>.Enumerator enumerator = AData<LevelupData>.Dict.GetEnumerator())
            {

                while (enumerator.MoveNext())
                {
                    if (enumerator.Current.Value.m_level == CurLevel)
                    {
                        fly_to_pos = enumerator.Current.Value.m_fly_pos;
                        //判断是否有ICON资源
                        SourceData icon_data = null;
                        // The entry must both exist and be non-null before the new-function icon
                        // is taken.
                        if (AData<SourceData>.Dict.TryGetValue(enumerator.Current.Value.fly_to_icon, out icon_data))
                        {
                            if (icon_data != null)
                            {
                                m_IsNewFunc = true;
                                m_NewFunc_icon_path = icon_data.SourcePath;
                            }
                        }
                        //当前等级 ICON


                        if (enumerator.Current.Value.m_icon_path.Length == 1)
                        {
                            // With one id the icon is the same for every job.
                            SourceData _source = null;
                            if (AData<SourceData>.Dict.TryGetValue(enumerator.Current.Value.m_icon_path[0], out _source))
                            {
                                m_CurLevel_icon_path = _source.SourcePath;
                            }
                            

                         }
                        else if (enumerator.Current.Value.m_icon_path.Length >= 3)
                        {
                            // With three or more ids, indices 0, 1 and 2 map to TianMoXiXue,
                            // Assassin and SnowMask, and any extra entries are ignored; arrays of
                            // length 0 or 2 match neither branch and leave the icon unchanged.
                            int _Source_Id = 0;
                            // For NoJob or any unlisted job the id stays 0, and the icon is
                            // set only if SourceData holds key 0.
                            switch (CGameMaster.Instance.MoudlePlay.RoleInfo.JobID)
                            {
                                case (int)E_Job.TianMoXiXue:
                                    _Source_Id = enumerator.Current.Value.m_icon_path[0];
                                    break;
                                case (int)E_Job.Assassin:
                                    _Source_Id = enumerator.Current.Value.m_icon_path[1];
                                    break;
                                case (int)E_Job.SnowMask:
                                    _Source_Id = enumerator.Current.Value.m_icon_path[2];
                                    break;
                                case (int)E_Job.NoJob:
                                    break;
                            }
                            
                            SourceData _source = null;
                            if (AData<SourceData>.Dict.TryGetValue(_Source_Id, out _source))
                            {
                                m_CurLevel_icon_path = _source.SourcePath;
                            }
                           
						}

                        // Text ids follow the icon scheme: one shared id, or three or more per-job
                        // ids; lengths 0 and 2 leave the text unchanged.
                        if (enumerator.Current.Value.m_des_id.Length == 1)
                        {
                            TxtData _source = null;
                            if (AData<TxtData>.Dict.TryGetValue(enumerator.Current.Value.m_des_id[0], out _source))
                            {
                                m_CurLevel_txt = _source.Txt;
                            }
                        }
                        else if(enumerator.Current.Value.m_des_id.Length >= 3)
                        {
                            // For NoJob or an unlisted job the id stays 0, so text is set only if
                            // TxtData holds key 0.
                            int _txt_Id = 0;
                            switch (CGameMaster.Instance.MoudlePlay.RoleInfo.JobID)
                            {
                                case (int)E_Job.TianMoXiXue:
                                    _txt_Id = enumerator.Current.Value.m_des_id[0];
                                    break;
                                case (int)E_Job.Assassin:
                                    _txt_Id = enumerator.Current.Value.m_des_id[1];
                                    break;
                                case (int)E_Job.SnowMask:
                                    _txt_Id = enumerator.Current.Value.m_des_id[2];
                                    break;
                                case (int)E_Job.NoJob:
                                    break;
                            }
                            
                            TxtData _source = null;
                            if (AData<TxtData>.Dict.TryGetValue(_txt_Id, out _source))
                            {
                                m_CurLevel_txt = _source.Txt;
                            }
		                }

                        //如果是最大等级，那么就需要显示MAX
                        if (CurLevel == GameConfigData.Get().levelup_end_level)
                        {
                            // This runs when the current-level row is met, so a CurLevel + 1 row
                            // enumerated later with found text overwrites it, while one enumerated
                            // earlier is overwritten by this.
                            m_NextLevel_txt = CTools.GetTextByStrID(90096449);
                        }
                    }
                    

                    // A separate if rather than else; one row cannot match both levels, since
                    // m_level cannot equal both CurLevel and CurLevel + 1.
                    if (enumerator.Current.Value.m_level == CurLevel + 1)
                    {
                    
                        //新的ICON 资源
                        if (enumerator.Current.Value.m_icon_path.Length == 1)
                        {
                            SourceData _source = null;
                            if (AData<SourceData>.Dict.TryGetValue(enumerator.Current.Value.m_icon_path[0], out _source))
                            {
                                m_NextLevel_icon_path = _source.SourcePath;
                            }
                            

                         }
                        else if (enumerator.Current.Value.m_icon_path.Length >= 3)
                        {
                            // Same job-to-index mapping as for the current level; the id stays 0
                            // for NoJob or unlisted jobs.
                            int _Source_Id = 0;
                            switch (CGameMaster.Instance.MoudlePlay.RoleInfo.JobID)
                            {
                                case (int)E_Job.TianMoXiXue:
                                    _Source_Id = enumerator.Current.Value.m_icon_path[0];
                                    break;
                                case (int)E_Job.Assassin:
                                    _Source_Id = enumerator.Current.Value.m_icon_path[1];
                                    break;
                                case (int)E_Job.SnowMask:
                                    _Source_Id = enumerator.Current.Value.m_icon_path[2];
                                    break;
                                case (int)E_Job.NoJob:
                                    break;
                            }
                            
                            SourceData _source = null;
                            if (AData<SourceData>.Dict.TryGetValue(_Source_Id, out _source))
                            {
                                m_NextLevel_icon_path = _source.SourcePath;
                            }
                            
						}

                        if (enumerator.Current.Value.m_des_id.Length == 1)
                        {
                            TxtData _source = null;
                            if (AData<TxtData>.Dict.TryGetValue(enumerator.Current.Value.m_des_id[0], out _source))
                            {
                                m_NextLevel_txt = _source.Txt;
                            }
                        }
                        else if(enumerator.Current.Value.m_des_id.Length >= 3)
                        {
                            // Job selects index 0, 1 or 2; otherwise the id stays 0.
                            int _txt_Id = 0;
                            switch (CGameMaster.Instance.MoudlePlay.RoleInfo.JobID)
                            {
                                case (int)E_Job.TianMoXiXue:
                                    _txt_Id = enumerator.Current.Value.m_des_id[0];
                                    break;
                                case (int)E_Job.Assassin:
                                    _txt_Id = enumerator.Current.Value.m_des_id[1];
                                    break;
                                case (int)E_Job.SnowMask:
                                    _txt_Id = enumerator.Current.Value.m_des_id[2];
                                    break;
                                case (int)E_Job.NoJob:
                                    break;
                            }
                            
                            TxtData _source = null;
                            if (AData<TxtData>.Dict.TryGetValue(_txt_Id, out _source))
                            {
                                m_NextLevel_txt = _source.Txt;
                            }
		                }
                       
                    }
                }
            }
        }

        /// <summary>
        /// The level is stored before Open, so InitTheNeedInfo reads the new value; if the window
        /// is already showing, the Close inside Open runs with the old fly position.
        /// </summary>
        public void Open(int _Sleflevel)
        {
            m_CurLevel = _Sleflevel;
            Open();
        }

        /// <summary>
        /// Returns the normal rank for Normal level type and the peak rank for Peak; any other
        /// type, or no RoleInfo, gives 0.
        /// </summary>
        public int GetLevelRank()
        {
            if (CGameMaster.Instance.MoudlePlay.RoleInfo != null)
            {
                if (CGameMaster.Instance.MoudlePlay.RoleInfo.CurrentLevelType == E_LevelType.Normal)
                {
                    return CGameMaster.Instance.MoudlePlay.RoleInfo.nLevelRankNum;
                }
                else if(CGameMaster.Instance.MoudlePlay.RoleInfo.CurrentLevelType == E_LevelType.Peak)
                {
                    return CGameMaster.Instance.MoudlePlay.RoleInfo.nPeakLevelRankNum;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        public float GetCurLocationByLevel()
        {
            if(CGameMaster.Instance.MoudlePlay.RoleInfo != null)
            {
                float floCurrLocation = 0.0f;
                // Below player_max_level the normal transcend value is used, otherwise the peak
                // one; for example, with a maximum of 100, level 99 reads floLevelTranscendNum and
                // level 100 reads floPeakLevelTranscendNum.
                if (CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level)
                {
                    floCurrLocation = CGameMaster.Instance.MoudlePlay.RoleInfo.floLevelTranscendNum;
                }
                else
                {
                    floCurrLocation = CGameMaster.Instance.MoudlePlay.RoleInfo.floPeakLevelTranscendNum;
                }
                return floCurrLocation;
            }else
            {
                return 0.0f;
            }
        }
        /// <summary>
        /// Setting replaces any earlier callback; with null, Close runs nothing extra.
        /// </summary>
        public Action aAction
        {
            set
            {
                m_aAction = value;
            }
            get
            {
                return m_aAction;
            }
        }
    }
}
