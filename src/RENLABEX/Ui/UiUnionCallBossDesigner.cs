/*
 * Shows the union boss summon view from UnionBossManager.theUnionBossInfo: a row of stars, the
 * boss name and a difficulty line. InitTheDesigner runs once the window finishes showing and again
 * whenever the manager raises RefreshTheCurBossInfo, and it rebuilds the stars each time. The
 * summon button is refused with a notice while the party build is open; otherwise it asks the
 * manager to summon and closes the window. Release clears the stars and unsubscribes.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor(Class = "工会Bosss召唤界面Designer", Depend = new string[] { })]
    public class UiUnionCallBossDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("星星数量")]
        UILabel theStarNum = null;

        [SerializeField]
        [Header("名字")]
        UILabel theMonsterNum = null;

        [SerializeField]
        [Header("星星挂点")]
        UITable theStar_Pos = null;


        UiUnionCallBossLogic mlogic;
        // Reference taken on each InitTheDesigner call; OnSetTheStar reads the difficulty values
        // from it.
        UnionBossManager.CUnionBossInfo curBossInfo;
        // Star items spawned through mlogic, cleared before every rebuild and on Release.
        List<UiBossStarItemPanel> alltheStars = new List<UiBossStarItemPanel>();

        public override void Init()
        {
            mlogic = (UiUnionCallBossLogic)UiLogic;

            // Because the handler is InitTheDesigner, any boss info refresh after this point
            // redraws the whole view.
            InitTheEvent(true);
            base.Init();
        }

        public override void ShowFinished()
        {
            InitTheDesigner();
            base.ShowFinished();
        }

        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref alltheStars, mlogic);
            InitTheEvent(false);
            base.Release();
        }

        void InitTheEvent(bool isListening)
        {
            if (isListening)
            {
                CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RefreshTheCurBossInfo += InitTheDesigner;
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RefreshTheCurBossInfo -= InitTheDesigner;
            }
        }

        void InitTheDesigner()
        {
            curBossInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theUnionBossInfo;

            SetTheStarItem();

            SetUIlabel(theMonsterNum, curBossInfo.CurBossInfo.name);

            // Formats the text template with the current difficulty as its only argument.
            SetUIlabel(theStarNum, string.Format(CTools.GetTextByStrID(90095734), curBossInfo.CurUnionBossData.difficult));
        }

        void SetTheStarItem()
        {
            if (theStar_Pos == null)
            {
                return;
            }

            // Clears first so that repeated refreshes do not stack extra stars.
            ToolsForUI.ClearPanelList(ref alltheStars, mlogic);
            // Spawns one star for each level up to difficult_max.
            ToolsForUI.AddPanelList(ref alltheStars, mlogic, curBossInfo.CurUnionBossData.difficult_max, "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_StarTableModel.prefab", theStar_Pos.transform, OnSetTheStar);
            theStar_Pos.Reposition();
        }

        void OnSetTheStar(UiBossStarItemPanel _item, int index)
        {
            if (_item != null)
            {
               // SetData gets true for indexes at or above the current difficulty: with difficult
               // 2 and difficult_max 5, stars 0 and 1 get false and stars 2 to 4 get true.
               _item.SetData(index>= curBossInfo.CurUnionBossData.difficult);
            }
        }

        #region UGUI赋值

        // A null label or null text leaves the label unchanged.
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }
           
        }
        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="m_sprite">目标UGUI</param>
        /// <param name="sourceID">图片ID</param>
        void SetUISprite(UISprite m_sprite, int sourceID)
        {

            if (m_sprite != null)
            {
                if (AData<SourceData>.Dict[sourceID] != null)
                {
                    if (AData<SourceData>.Dict[sourceID].SourcePath != null)
                    {
                        SetIcon(m_sprite, AData<SourceData>.Dict[sourceID].SourcePath);
                    }
                }
            }

        }
        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="m_sprite">目标UGUI</param>
        /// <param name="sourcePath">图片路径</param>
        void SetUISprite(UISprite m_sprite, string sourcePath)
        {
            if (m_sprite != null)
            {
                if (sourcePath != null)
                {
                    SetIcon(m_sprite, sourcePath);
                }
            }
        }
        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="m_texture">目标UGUI</param>
        /// <param name="soureID">图片ID</param>
        void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData data;
            if (AData<SourceData>.Dict.TryGetValue(soureID, out data))
            {
                SetTexture(m_texture, AData<SourceData>.Dict[soureID]);
            }
        }

        #endregion

        #region 按钮事件


        [BomberUiMethodEditor]
        void OnClickCheck()
        {
            CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.OpenTheBossDetileInfoWindow();
        }

        [BomberUiMethodEditor]
        void OnClickCallTheboss()
        {
            // While the party build is open, the summon is blocked and the window stays open.
            if (CGameMaster.Instance.MoudlePlay.LogicUnion.PartyBuild.PartyInfo.Open)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90098254);
                return;
            }

            // The window closes right after the request, without waiting for any result from the
            // manager.
            CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.CallTheBoss();
            mlogic.Close();
        }

        [BomberUiMethodEditor]
        void OnClickClose()
        {
            mlogic.Close();
        }
        #endregion
    }
}
