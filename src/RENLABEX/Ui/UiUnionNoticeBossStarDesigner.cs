/*
 * A union boss star notice that shows the current boss name, its current difficulty as a star
 * count, and one star item for each level up to the maximum difficulty. Init subscribes
 * InitTheDesigner to the boss manager's RefreshTheCurBossInfo event, and ShowFinished does the
 * first fill. Each fill reads theUnionBossInfo again, clears the old star items and rebuilds them.
 * Release clears the star items and then unsubscribes. The goto handler passes control to the
 * logic and then closes the panel; the close handler only closes it.
 */
using RENLABEX.Game;
using static RENLABEX.Game.UnionBossManager;
using RENLABEX.Data;
using UnityEngine;
using System.Collections.Generic;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionNoticeBossStarDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("星星数量")]
        UILabel theStarNum;
        [SerializeField]
        [Header("名字")]
        UILabel theMonsterNum;
        [SerializeField]
        [Header("星星挂点")]
        UITable theStar_Pos;
        UiUnionNoticeBossStarLogic mlogic;
        /// <summary>
        /// A copy of the manager's boss info, taken again on every InitTheDesigner call.
        /// OnSetTheStar reads it while the stars are being built.
        /// </summary>
        CUnionBossInfo curBossInfo;
        List<UiBossStarItemPanel> alltheStars = new List<UiBossStarItemPanel>();
        public override void Init()
        {
            mlogic = (UiUnionNoticeBossStarLogic)UiLogic;
            // Subscribing in Init means a refresh that arrives before ShowFinished also rebuilds
            // the stars.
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
            // The star items are released through the logic before the event subscription is
            // removed.
            ToolsForUI.ClearPanelList(ref alltheStars, mlogic);
            InitTheEvent(false);
            base.Release();
        }
        void InitTheEvent(bool isListening)
        {
            if (isListening)
                CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RefreshTheCurBossInfo += InitTheDesigner;
            else
                CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RefreshTheCurBossInfo -= InitTheDesigner;
        }
        void InitTheDesigner()
        {
            // The info is read fresh on each call, so every refresh event renders the manager's
            // latest boss.
            curBossInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theUnionBossInfo;
            SetTheStarItem();
        }
        void SetTheStarItem()
        {
            if (theStar_Pos == null)
                return;
            // Clearing first leaves only one set of stars, even when refresh events rebuild the
            // panel again and again.
            ToolsForUI.ClearPanelList(ref alltheStars, mlogic);
            // Creates difficult_max star items under the table and passes each one, with its
            // index, to OnSetTheStar.
            ToolsForUI.AddPanelList(ref alltheStars, mlogic, curBossInfo.CurUnionBossData.difficult_max, "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_StarTableModel.prefab", theStar_Pos.transform, OnSetTheStar);
            // Reposition lays out the newly added star children in the table.
            theStar_Pos.Reposition();
            SetUIlabel(theMonsterNum, curBossInfo.CurBossInfo.name);
            // The star count text is a localized format string, with the current difficulty filled
            // in as its argument.
            SetUIlabel(theStarNum,string.Format(CTools.GetTextByStrID(90095734), curBossInfo.CurUnionBossData.difficult));
        }
        void OnSetTheStar(UiBossStarItemPanel _item, int index)
        {
            if (_item != null)
                _item.SetData(index>= curBossInfo.CurUnionBossData.difficult);
        }
        void SetUIlabel(UILabel m_label, string _msg)
        {
            // A null label or a null message leaves the label unchanged.
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }
        }
        void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                // Looks up the source entry by its id and sets the icon only when the entry and
                // its path are both non-null.
                if (SourceData.Dict[sourceID] != null)
                {
                    if (SourceData.Dict[sourceID].SourcePath != null)
                    {
                        SetIcon(m_sprite, SourceData.Dict[sourceID].SourcePath);
                    }
                }
            }
        }
        void SetUISprite(UISprite m_sprite, string sourcePath)
        {
            if (m_sprite != null && sourcePath != null)
            {
                SetIcon(m_sprite, sourcePath);
            }
        }
        void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData _sourceData;
            // The texture is set only when the id exists in SourceData.Dict.
            if (SourceData.Dict.TryGetValue(soureID, out _sourceData))
            {
                SetTexture(m_texture, SourceData.Dict[soureID]);
            }
        }
        [BomberUiMethodEditor]
        void OnClickTheGoto()
        {
            mlogic.OnClickTheGoto();
            mlogic.Close();
        }
        [BomberUiMethodEditor]
        void OnClickTheClose()
        {
            mlogic.Close();
        }
    }
}
