/*
 * Shows the union boss damage ranking as a list with one row per ranked entry, plus labels for the
 * ranking time, boss name and difficulty. Init takes the logic object. ShowFinished fills the
 * labels and gives the list control OnAddTheItem as its cell builder. Release hands
 * OnReleaseItemPanel to the list control's Release and drops the builder. Ranking data is read
 * from the union boss manager's current hurt rank info each time it is needed. Row objects are
 * created and removed through the logic's panel methods.
 */
using UnityEngine;
using RENLABEX.Game;
using System;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.DataTemplate;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionHurtListRankDesigner : NGUIDesignerBase
    {
        [Header("模板挂点")]
        [SerializeField]
        RENLABEXListControl m_aListControl;

        [Header("时间")]
        [SerializeField]
        private UILabel theTime;

        [Header("等级")]
        [SerializeField]
        private UILabel thelevel;

        [Header("名字")]
        [SerializeField]
        private UILabel theName;

        private UiUnionHurtListRankLogic mlogic;
        private List<UiUnionBossHurtRankItemPanel> allItemPanel = new List<UiUnionBossHurtRankItemPanel>();

        public override void Init()
        {
            // A direct cast, so a UiLogic of another type throws here; later methods use mlogic
            // without null checks.
            this.mlogic = (UiUnionHurtListRankLogic)this.UiLogic;
            InitTheEvent(true);
            base.Init();
        }

        public override void ShowFinished()
        {
            // Runs on every show, so the list and labels reflect the ranking at that moment.
            InitTheDesigner();
            base.ShowFinished();
        }

        public override void Release()
        {
            if (this.m_aListControl != null)
            {
                // Each cell is passed to OnReleaseItemPanel, and then the builder is cleared so
                // the list control no longer holds a delegate back to this designer.
                this.m_aListControl.Release(OnReleaseItemPanel);
                this.m_aListControl.EventSetupObj = null;
            }

            InitTheEvent(false);

            base.Release();
        }

        /// <summary>
        /// Called with true in Init and false in Release, and has no body, so nothing is
        /// subscribed.
        /// </summary>
        private void InitTheEvent(bool isListening)
        {
        }

        private void InitTheDesigner()
        {
            if (this.m_aListControl != null)
            {
                // The panel list is cleared before the list refreshes, because OnAddTheItem adds
                // to it again for every cell it builds.
                this.allItemPanel.Clear();
                this.m_aListControl.EventSetupObj = OnAddTheItem;
                // With an empty ranking the list is not refreshed and earlier cells may stay.
                if (CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.curHurtRankInfo.curAllHurtRankInfo.Count > 0)
                {
                    // The cell count equals the ranking length, so OnAddTheItem has a ranking
                    // entry for every index below Count.
                    this.m_aListControl.RefreshCellCount(CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.curHurtRankInfo.curAllHurtRankInfo.Count, true);
                    this.m_aListControl.Refresh(true);
                }
            }
            // theTime is in seconds since 1970; it is scaled to milliseconds and shown as local
            // time, e.g. 60 gives one minute past the epoch.
            DateTime dt1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            DateTime _theTime = dt1970.AddMilliseconds(CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.curHurtRankInfo.theTime * 1000d).ToLocalTime();
            string localtime = _theTime.ToString("yyyy/MM/dd HH:mm");
            SetUIlabel(theTime, localtime);
            SetUIlabel(theName, CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.curHurtRankInfo.CurBossInfo.name);
            // Format string 90095734 receives the difficulty as {0}.
            SetUIlabel(thelevel, string.Format(CTools.GetTextByStrID(90095734), CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.curHurtRankInfo.CurUnionBossData.difficult));
        }

        private GameObject OnAddTheItem(int _nIndex)
        {
            GameObject p_returnObj = null;
            // Always true here, so a new prefab instance is made for every cell.
            if (p_returnObj == null)
            {
                // The row prefab is loaded under the list control's transform through the logic,
                // which also removes it in the failure paths below and in OnReleaseItemPanel.
                p_returnObj = this.mlogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildBOSSWindow/GuildBossDamageRank_DamageRankListmodel.prefab", this.m_aListControl.transform);
            }
            if (p_returnObj != null)
            {
                UiUnionBossHurtRankItemPanel p_aItemPanel = p_returnObj.GetComponent<UiUnionBossHurtRankItemPanel>();
                // An instance without the row component is removed at once and yields no cell.
                if (p_aItemPanel == null)
                {
                    this.mlogic.RemovePanel(p_returnObj);
                    return null;
                }
                List<UnionBossManager.TheHurtValueInfo> p_curAllHurtRankInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.curHurtRankInfo.curAllHurtRankInfo;
                // If the ranking list is null, the object is still returned, with no data set and
                // nothing added to allItemPanel.
                if (p_curAllHurtRankInfo != null)
                {
                    // Indices past the ranking have their object removed and return null, so the
                    // list gets no cell for them.
                    if (p_curAllHurtRankInfo.Count - 1 >= _nIndex)
                    {
                        if (_nIndex < p_curAllHurtRankInfo.Count)
                        {
                            // For example, with 3 entries, index 2 passes and fills the row with
                            // the third entry, while index 3 goes to the else branch.
                            p_aItemPanel.SetData(p_curAllHurtRankInfo[_nIndex]);
                            allItemPanel.Add(p_aItemPanel);
                        }
                    }
                    else
                    {
                        this.mlogic.RemovePanel(p_returnObj);
                        return null;
                    }
                }
            }
            return p_returnObj;
        }

        private void OnReleaseItemPanel(GameObject aObj)
        {
            // Releases the item panel before the list logic removes the object.
            UiUnionBossHurtRankItemPanel p_aItemPanel = aObj.GetComponent<UiUnionBossHurtRankItemPanel>();
            if (p_aItemPanel != null)
            {
                p_aItemPanel.Release();
            }
            this.mlogic.RemovePanel(aObj);
        }


        /// <summary>
        /// A null label or null text leaves the label as it was rather than clearing it.
        /// </summary>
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
        /// Reads the dictionary by index up to three times, so a missing id throws
        /// KeyNotFoundException before SetIcon is reached.
        /// </summary>
        private void SetUISprite(UISprite m_sprite, int sourceID)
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

        private void SetUISprite(UISprite m_sprite, string sourcePath)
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
        /// The entry found by TryGetValue is looked up again by index; a missing id does nothing.
        /// </summary>
        private void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData tmpTable = null;
            if (AData<SourceData>.Dict.TryGetValue(soureID, out tmpTable))
            {
                SetTexture(m_texture, AData<SourceData>.Dict[soureID]);
            }
        }


        [BomberUiMethodEditor]
        private void OnClickClose()
        {
            // Closing is delegated to the logic object taken in Init.
            this.mlogic.Close();
        }
    }
}
