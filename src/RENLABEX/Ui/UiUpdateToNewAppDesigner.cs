/*
 * Shows a prompt to move to a new app: ShowFinished wires the close, download and help buttons,
 * fills the world level, own level and growth speed labels from game state, then loads up to three
 * pictures. The pictures and the download link come from the update info on the logic object,
 * which is looked up once as mLogic. When that logic or its update info is missing, the pictures
 * are skipped and the download button does nothing, but the level labels and the close and help
 * buttons still work.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiUpdateToNewAppDesigner : NGUIDesignerBase
    {
        [SerializeField, HeaderAttribute("左边图")]
        private UITexture m_leftTexture = null;

        [SerializeField, HeaderAttribute("中间图")]
        private UITexture m_midTexture = null;

        [SerializeField, HeaderAttribute("右边图")]
        private UITexture m_rightTexture = null;

        [SerializeField, HeaderAttribute("关闭按钮")]
        private GameObject m_CloseBtn = null;

        [SerializeField, HeaderAttribute("App下载按钮")]
        private GameObject m_GotoApp = null;

        [SerializeField, HeaderAttribute("世界等级")]
        private UILabel todayServerLevel = null;

        [SerializeField, HeaderAttribute("我的等级")]
        private UILabel myLevelLabel=null;

        [SerializeField, HeaderAttribute("成长速度")]
        private UILabel expSpeedLabel=null;

        [SerializeField, HeaderAttribute("成长问号")]
        private GameObject helpBtn = null;

        private UiUpdateToNewAppLogic mLogic = null;

        public UiUpdateToNewAppDesigner() : base()
        {

        }

        public override void ShowFinished()
        {
            // The "as" cast yields null when UiLogic is another logic type, so every later use of
            // mLogic checks it first.
            mLogic = this.UiLogic as UiUpdateToNewAppLogic;
            ToolsForUI.AddClickEvent(m_CloseBtn, ClickClose);
            ToolsForUI.AddClickEvent(m_GotoApp, ClickGotoApp);
            ToolsForUI.AddClickEvent(helpBtn, this.OnClickHelpBtn);
            // Levels are set before the pictures, so the labels fill even when no update info has
            // arrived.
            SetLevelUI();

            if (mLogic != null)
            {
                if (mLogic.mUpdateInfo != null)
                {
                    SetPic(m_leftTexture, mLogic.mUpdateInfo.Pic1);
                    SetPic(m_midTexture, mLogic.mUpdateInfo.Pic2);
                    SetPic(m_rightTexture, mLogic.mUpdateInfo.Pic3);
                }
            }
            base.ShowFinished();
        }

        void SetLevelUI()
        {
            if (todayServerLevel!= null)
            {
                // The server level is mapped to display data; when no entry is found the label
                // keeps its previous text.
                WeightToLevelData weightdata = CGameMaster.Instance.MoudlePlay.GetWeightToLevelData(E_WeightOrLevel.Level, CGameMaster.Instance.MoudlePlay.TopGradeLogic.serverLevel);
                if (weightdata != null)
                {
                    // A DisplayPeakLevel of zero means the plain display level is shown; any other
                    // value goes through the same text id that formats the player's own peak level
                    // below.
                    if (weightdata.DisplayPeakLevel == 0)
                    {
                        todayServerLevel.text = weightdata.DisplayLevel.ToString();
                    }
                    else
                    {
                        this.todayServerLevel.text = CTools.GetTextByStrID(90098169, weightdata.DisplayPeakLevel);
                    }
                }
            }

            if (myLevelLabel!= null)
            {
                // Below the max level the normal level is shown; at or above it the peak level is
                // shown instead.
                if (CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level)
                {
                    myLevelLabel.text = "" + CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel;
                }
                else
                {
                    this.myLevelLabel.text = CTools.GetTextByStrID(90098169, CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel);
                }
            }

            if (expSpeedLabel != null)
            {
                // The growth speed is read directly from TopGradeLogic and formatted into its
                // text, with no null check on the value.
                expSpeedLabel.text = CTools.GetTextByStrID(90098148, CGameMaster.Instance.MoudlePlay.TopGradeLogic.expAddSpeed);
            }
        }

        /// <summary>
        /// 设置单张图
        /// </summary>
        private void SetPic(UITexture _texure, string _picpath)
        {
            // "-1" means no picture for this slot, so the texture is hidden; a null path would
            // throw here.
            if (_picpath.CompareTo("-1") == 0)
            {//不存在该图
                ToolsForUI.FastSetActive(_texure, false);
            }
            else
            {
                ToolsForUI.FastSetActive(_texure, true);
                // Only slots with a real path are shown and downloaded, so a slot's visibility
                // always follows its path.
                DownLoadTheTexture(_texure, _picpath, false);
            }
        }

        public override void Release()
        {
            base.Release();
        }

        void ClickClose(GameObject go)
        {
            this.UiLogic.Close();
        }

        /// <summary>
        /// Does nothing when no update info has been received.
        /// </summary>
        void ClickGotoApp(GameObject go)
        {
            if (mLogic!=null)
            {
                if (mLogic.mUpdateInfo!=null)
                {
                    // The URL comes straight from the update info and is passed to
                    // Application.OpenURL without any change.
                    Application.OpenURL(mLogic.mUpdateInfo.UpdateAppUrl);
                }
            }
        }
        private void OnClickHelpBtn(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.TopGradeExplain);
        }
    }
}
