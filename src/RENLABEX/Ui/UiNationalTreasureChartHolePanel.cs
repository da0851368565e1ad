/*
 * Shows one hole on a treasure star chart: its icon, lock overlay, level label, treasure
 * background and red point. SetItem stores the treasure id and hole index, fetches the hole's
 * StarHole data and draws every part. The OnChanged and OnHole methods are called when something
 * changes; each fetches the StarHole data again and redraws only the parts that change.
 * ReSetRedPoint can also be called on its own. Clicking the hole opens the hole info view for the
 * same treasure id and index.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using message;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 北斗七星界面孔位界面
    /// </summary>
    public class UiNationalTreasureChartHolePanel : NGUIPanelBase
    {
        /// <summary>
        /// 孔位根节点
        /// </summary>
        [SerializeField, Tooltip("孔位点击框")]
        private GameObject m_objHoleBox;

        /// <summary>
        /// 孔位ICON
        /// </summary>
        [SerializeField, Tooltip("孔位ICON")]
        private UISprite m_sprHoleIcon;

        /// <summary>
        /// 孔位锁
        /// </summary>
        [SerializeField, Tooltip("孔位锁")]
        private GameObject m_objHoleLock;

        /// <summary>
        ///  宝藏背景
        /// </summary>
        [SerializeField, Tooltip("宝藏背景")]
        private GameObject m_objHoleTreasureBg;

        /// <summary>
        /// 孔位等级
        /// </summary>
        [SerializeField, Tooltip("孔位等级")]
        private UILabel m_lblHoleLevel;

        /// <summary>
        /// 孔位等级背景
        /// </summary>
        [SerializeField, Tooltip("孔位等级背景")]
        private GameObject m_spHoleLevelBg;

        /// <summary>
        /// 红点
        /// </summary>
        [SerializeField, Tooltip("红点")]
        private UiCommonRedPointPanel m_iRedPointPanel;
        /// <summary>
        /// Current data for this hole, fetched from the treasure logic again by each refresh method
        /// rather than kept up to date.
        /// </summary>
        private StarHole m_iStarHole;

        private int m_nTreasureID;
        /// <summary>
        /// Starts at -1 until SetItem assigns an index.
        /// </summary>
        private int m_nHoleIndex = -1;

        /// <summary>
        /// 该孔位索引
        /// </summary>
        public int HoleIndex { get { return m_nHoleIndex; } }
        /// <summary>
        /// HoleIndex and TreasureID return the values given to SetItem, while GetHoleIndex reads
        /// the index from the fetched StarHole data.
        /// </summary>
        public int TreasureID { get { return m_nTreasureID; } }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();

            ToolsForUI.AddClickEvent(m_objHoleBox, OnClickHole);
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            base.Release();

            // Called after base release with a null handler, the counterpart of the click
            // registration in Init.
            ToolsForUI.AddClickEvent(m_objHoleBox, null);
        }

        /// <summary>
        /// 星盘孔位索引
        /// </summary>
        /// <returns></returns>
        public int GetHoleIndex()
        {
            if (m_iStarHole != null)
            {
                return m_iStarHole.index;
            }

            // -1 means no StarHole data has been fetched for this panel.
            return -1;
        }

        public void OnChangedHoleType()
        {
            // Only the icon and treasure background are redrawn, because the lock and level do not
            // change with the hole type.
            LoadStarHole();
            LoadHoleIcon();
        }

        public void OnChangeLockStatus()
        {
            LoadStarHole();
            // Unlocking also changes the level label, which shows a level only for unlocked holes.
            LoadLockStatus();
            SetHoleLevel();
        }

        public void OnHoleUpgrade()
        {
            LoadStarHole();
            SetHoleLevel();
        }

        public void SetItem(int nTreasureID, int nHoleIndex)
        {
            m_nTreasureID = nTreasureID;
            m_nHoleIndex = nHoleIndex;

            m_iStarHole =
                CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.GetNationalTreasureHole(nTreasureID, nHoleIndex);

            // If no data is found, the ids are still stored but the visuals and red point are left
            // as they were.
            if (m_iStarHole == null)
            {
                return;
            }

            LoadHoleIcon();
            LoadLockStatus();
            SetHoleLevel();
            
            // 设置红点
            ReSetRedPoint();
        }

        /// <summary>
        /// 重置孔位红点
        /// </summary>
        public void ReSetRedPoint()
        {
            if (m_iRedPointPanel == null)
            {
                return;
            }
            
            var redPointData = CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.GetRedPointByID(m_nTreasureID);
            if (redPointData != null)
            {
                // The red point data is kept per treasure and is asked about this hole's index;
                // with no data for the treasure, the red point is hidden.
                m_iRedPointPanel.RedPointStateChange(redPointData.CheckHoleUnlockStatus(m_nHoleIndex));
            }
            else
            {
                m_iRedPointPanel.RedPointStateChange(false);
            }
        }

        private void LoadStarHole()
        {
            m_iStarHole =
                CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.GetNationalTreasureHole(m_nTreasureID,
                    m_nHoleIndex);
        }

        private void LoadHoleIcon()
        {
            if (m_iStarHole == null)
            {
                return;
            }

            if (m_sprHoleIcon != null)
            {
                // A hole holding a treasure takes its icon from that treasure's data, looked up by
                // currType; any other hole maps currType to a five-element icon id through the
                // config dictionary.
                if (m_iStarHole.treasure)
                {
                    // 宝藏计算宝藏类型ICON

                    NationalTreasureData _data =
                        CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByID(
                            m_iStarHole.currType);
                    if (_data != null)
                    {
                        SetIcon(m_sprHoleIcon, _data.nIconMin);
                    }
                }
                else
                {
                    // 五行显示五行ICON
                    Dictionary<int, int> dic = NationalTreasureConfigData.Get().dicFiveElementsPictureChart;
                    // If currType is not in the dictionary, the icon keeps whatever it showed
                    // before.
                    if (dic != null && dic.ContainsKey(m_iStarHole.currType))
                    {
                        int nIconID = dic[m_iStarHole.currType];
                        SetIcon(m_sprHoleIcon, nIconID);
                    }
                }
            }

            // 孔位是否宝藏孔位
            NationalTreasureChartHoleData _holeData;
            if (!CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartHoleData(out _holeData,
                m_nTreasureID, m_nHoleIndex))
            {
                ToolsForUI.FastSetActive(m_objHoleTreasureBg, false);
            }
            else
            {
                // The background comes from the chart's hole config (nPlaceTreasure == 1), not
                // from what the hole holds now, and it is hidden when no config is found.
                ToolsForUI.FastSetActive(m_objHoleTreasureBg, _holeData.nPlaceTreasure == 1);
            }
        }

        private void SetHoleLevel()
        {
            if (m_lblHoleLevel != null)
            {
                if (m_iStarHole.unlocked)
                {
                    // Built as "Lv." plus the level, for example level 5 shows "Lv.5", and the
                    // label background is shown with it.
                    m_lblHoleLevel.text = StringBuilderEx.Instance.Append("Lv.").Append(m_iStarHole.level.ToString())
                        .Get();
                    ToolsForUI.FastSetActive(m_spHoleLevelBg, true);
                }
                else
                {
                    // A locked hole shows no level text or label background.
                    m_lblHoleLevel.text = string.Empty;
                    ToolsForUI.FastSetActive(m_spHoleLevelBg, false);
                }
            }
        }

        private void LoadLockStatus()
        {
            // The lock overlay is shown exactly when the hole is not unlocked.
            ToolsForUI.FastSetActive(m_objHoleLock, !m_iStarHole.unlocked);
        }

        /// <summary>
        /// 点击孔位
        /// </summary>
        /// <param name="go"></param>
        private void OnClickHole(GameObject go)
        {
            // The stored ids are passed on, so the info view opens for the hole given to SetItem.
            CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.UINationalTreasureHoleInfoLogic.Open(m_nTreasureID,
                m_nHoleIndex);
        }
    }
}
