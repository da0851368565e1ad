/*
 * Fills an end-of-activity result panel from the logic's data when showing finishes. It spawns one
 * rank row per rank entry and one reward cell per award under their tables, then repositions each
 * table. It also writes a count onto fixed war-flag slots and starts a countdown that closes the
 * panel. Spawned rows and cells are tracked in two lists so Release can cancel the pending close
 * and remove every panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using LiteCommon;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiDemonTowerResultDesigner : NGUIDesignerBase
    {
        public UITable rankList;
        public UITable rewardList;
        public UITable warFlagList;
        public UiDemonTowerResultWarflagItem[]  warflags;
        public UITimer countdown;

        /// <summary>
        /// Rows and cells created in ShowFinished are kept here only so Release can remove their
        /// game objects through UiLogic.
        /// </summary>
        List<UiDemonTowerResultRankItem> rankItemList = new List<UiDemonTowerResultRankItem>();
        List<UiCommonSmallItemPanel> rewardItemList = new List<UiCommonSmallItemPanel>();

        UiDemonTowerResultLogic m_Logic;
        /// <summary>
        /// Auto-close delay in seconds; 0 is replaced by 20 when the panel shows.
        /// </summary>
        public int m_nAutoCloseTime = 0;

        public UiDemonTowerResultDesigner()
            : base()
        { }

        public override void ShowFinished()
        {
            m_Logic = base.UiLogic as UiDemonTowerResultLogic;
            base.ShowFinished();

            if (0 == m_nAutoCloseTime)
            {
                m_nAutoCloseTime = 20;
            }
            // The timer gets the same span multiplied by 1000, while Invoke takes seconds: with
            // the default 20 the timer receives 20000 and Callback runs after 20 seconds.
            countdown.Begin(m_nAutoCloseTime * 1000);
            Invoke("Callback", m_nAutoCloseTime);

            if (rankList != null)
            {
                for (int n = 0; n < m_Logic.data.rankList.Count; ++n)
                {
                    GameObject panel = base.UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_DemonTower_ActivityOverWindow/ActivityOver_RankingDetails.prefab", rankList.transform);
                    if (panel != null)
                    {
                        panel.transform.localPosition = Vector3.zero;
                        panel.transform.localScale = Vector3.one;
                        UiDemonTowerResultRankItem item = panel.GetComponent<UiDemonTowerResultRankItem>();
                        if (item != null)
                        {
                            // Each row shows the entry's role name, rank and num1 value; the rank
                            // also picks the row background in SetData.
                            item.SetData(m_Logic.data.rankList[n].roleName, m_Logic.data.rankList[n].rank, m_Logic.data.rankList[n].num1);
                            rankItemList.Add(item);
                        }
                    }
                }
                rankList.Reposition();
            }
            if (rewardList != null)
            {
                for (int n = 0; n < m_Logic.data.awards.Count; ++n)
                {
                    GameObject panel = base.UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/Samsara_MainWindow_SmallItemModel.prefab", rewardList.transform);
                    if (panel != null)
                    {
                        panel.transform.localPosition = Vector3.zero;
                        panel.transform.localScale = Vector3.one;
                        UiCommonSmallItemPanel item = panel.GetComponent<UiCommonSmallItemPanel>();
                        if (item != null)
                        {
                            ItemBaseData itemData;
                            // An award id missing from the item table leaves the cell without
                            // data.
                            if (AData<ItemBaseData>.Dict.TryGetValue(m_Logic.data.awards[n].id, out itemData))
                            {
                                item.SetData(itemData, m_Logic.data.awards[n].num);
                            }
                            // The cell is tracked whether or not its item data was found, so
                            // Release still removes its panel.
                            rewardItemList.Add(item);
                        }
                    }
                }
                rewardList.Reposition();
            }
            try
            {
                // Every slot is reset to 0 first, so flags with no occupy entry show zero rather
                // than a value from earlier data.
                for (int i = 0; i < warflags.Length; i++)
                {
                    warflags[i].SetData(0);
                }
                for (int i = 0; i < m_Logic.data.occupyWarFlags.Count; ++i)
                {
                    OrganData organData;
                    if (AData<OrganData>.Dict.TryGetValue(m_Logic.data.occupyWarFlags[i].organModelId, out organData))
                    {
                        // para4 is treated as a one-based slot number, so para4 = 1 writes to
                        // warflags[0]. An index outside the array throws, which the catch below
                        // logs; that ends the remaining flag updates.
                        int index = organData.para4 - 1;
                        warflags[index].SetData(m_Logic.data.occupyWarFlags[i].num);
                    }
                }
            }
            catch (Exception e)
            {
                BLog.E(this, "ex:"+e.ToString());
            }
        }

		private void Callback()
        {
            OnClickClose();
		}

        [BomberUiMethodEditor]
        public void OnClickClose()
        {
            if (null != UiLogic)
            {
                UiLogic.Close();
            }
        }

        public override void Release()
        {
            // Cancelling first stops the scheduled Callback from closing a panel that is already
            // being released.
            CancelInvoke("Callback");

            // Panels are removed only while UiLogic exists, but both lists are cleared either way.
            for (int n = 0; n < rankItemList.Count; ++n)
            {
                if (null != UiLogic)
                {
                    UiLogic.RemovePanel(rankItemList[n].gameObject);
                }
            }
            rankItemList.Clear();
            for (int n = 0; n < rewardItemList.Count; ++n)
            {
                if (null != UiLogic)
                {
                    UiLogic.RemovePanel(rewardItemList[n].gameObject);
                }
            }
            rewardItemList.Clear();
            base.Release();
        }
    }

    /// <summary>
    /// One row of the rank table, filled by SetData with the entry's rank, name and number.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiDemonTowerResultRankItem : NGUIPanelBase
    {
        public UILabel rank;
        public UILabel name;
        public UILabel number;
        public GameObject bg1;
        public GameObject bg2;

        public void SetData(string _Name, int _Rank, int _Number)
        {
            if (rank != null)
            {
                rank.text = _Rank.ToString();
            }
            if (name != null)
            {
                name.text = _Name;
            }
            if (number != null)
            {
                number.text = _Number.ToString();
            }

            // Even ranks show bg1 and odd ranks show bg2, so ranks 1, 2, 3 alternate bg2, bg1, bg2
            // down the table.
            if (_Rank % 2 == 0)
            {
                if (bg1 != null)
                {
                    bg1.SetActive(true);
                }
                if (bg2 != null)
                {
                    bg2.SetActive(false);
                }
            }
            else
            {
                if (bg1 != null)
                {
                    bg1.SetActive(false);
                }
                if (bg2 != null)
                {
                    bg2.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// One war-flag slot; SetData writes only the count label.
    /// </summary>
    public class UiDemonTowerResultWarflagItem : NGUIPanelBase
    {
        public UILabel name;
        public UILabel number;
        public RenlabexUISprite icon;

        public void SetData(int _Number)
        {
            if (number != null)
            {
                number.text = _Number.ToString();
            }
        }
    }
}
