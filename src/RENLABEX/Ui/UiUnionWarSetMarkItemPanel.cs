/*
 * Fills one member row of the mark-setting list with number, name, career, battle power and
 * current mark icon, and reports clicks to the owning window. The window calls Init first, which
 * caches the logic and wires the click collider, and then SetUp. SetUp looks the member up in the
 * map mark info and records its mark index. A click passes the role id and that mark index to the
 * window's callback.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 排行榜成员信息
    /// </summary>
    [BomberUiPanelEditor]
    public class UiUnionWarSetMarkItemPanel : NGUIPanelBase
    {
        [SerializeField,
        Tooltip("编号"),]
        private UILabel uiNum;

        [SerializeField,
        Tooltip("名字")]
        private UILabel uiName;

        [SerializeField,
        Tooltip("职业")]
        private UILabel uiJob;

        [SerializeField,
        Tooltip("战力")]
        private UILabel uiCsNum;

        [SerializeField,
        Tooltip("标记")]
        private UISprite uiMarkIcon;

        [SerializeField,
        Tooltip("点击collider")]
        private GameObject aObjClick;

        /// <summary>
        /// Both values are sent back through the click callback, so they must describe the member
        /// currently shown.
        /// </summary>
        public int nRoleId = 0;
        public int markIndex = 0;

        private Action<int,int> m_callback = null;
        private UiUnionWarSetMarkLogic m_uiLogic = null;

        public void SetUp(CUnionWarPlayerRankInfo _info, System.Action<int,int> _callback, int _index)
        {
            nRoleId = _info.RoleId;
            m_callback = _callback;

            //编号
            if (uiNum != null)
            {
                uiNum.text = _index.ToString();
            }

            //名字
            if (uiName != null)
            {
                uiName.text = _info.Name;
            }

            //职业
            if (uiJob != null && AData<RoleBase>.Dict.ContainsKey(_info.Career))
            {
                uiJob.text = AData<RoleBase>.Dict[_info.Career].oName;
            }

            //战力
            if (uiCsNum != null)
            {
                uiCsNum.text = _info.NBattlePower.ToString();
            }

            if (uiMarkIcon != null)
            {
                // The icon is hidden first, so a member with no valid mark never shows a stale
                // icon.
                CTools.SetActive(uiMarkIcon.gameObject, false);
                // m_uiLogic is assigned in Init, so SetUp requires Init to have run on this panel.
                var info = m_uiLogic.m_iMoudlePlay.LogicUnionWar.UnionWarMapMarkInfo;
                if (info != null)
                {
                    bool f = false;
                    for (int i = 0, count = info.Count; i < count; i++)
                    {
                        if (info[i].RoleId == _info.RoleId)
                        {
                            f = true;
                            // The found MarkIndex is stored even when the icon stays hidden, so
                            // clicks still report it.
                            markIndex = info[i].MarkIndex;
                            // Mark indices are 1-based against the config list. With 5 configs,
                            // MarkIndex 3 uses config entry 2, while 0 or 6 leaves the icon
                            // hidden.
                            if (info[i].MarkIndex > 0 && m_uiLogic.UnionWarMarkConfigInfos.Count >= info[i].MarkIndex)
                            {
                                CTools.SetActive(uiMarkIcon.gameObject, true);
                                SetIcon(uiMarkIcon, m_uiLogic.UnionWarMarkConfigInfos[info[i].MarkIndex - 1].aMarkImg);
                            }
                            break;
                        }
                    }
                    // No matching entry resets markIndex to 0. If the mark info is null, markIndex
                    // is left as it was.
                    if (!f)
                    {
                        markIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            m_uiLogic = UiLogic as UiUnionWarSetMarkLogic;
            ToolsForUI.AddClickEvent(aObjClick, OnClickObj);
            base.Init();
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            nRoleId = 0;
            markIndex = 0;
            m_callback = null;
            if (uiNum != null)
            {
                uiNum.text = string.Empty;
            }
            if (uiNum != null)
            {
                uiNum.text = string.Empty;
            }
            if (uiName != null)
            {
                uiName.text = string.Empty;
            }
            if (uiJob != null)
            {
                uiJob.text = string.Empty;
            }
            if (uiCsNum != null)
            {
                uiCsNum.text = string.Empty;
            }
            base.Release();
        }

        private void OnClickObj(GameObject go)
        {
            if (m_callback != null)
            {
                m_callback(nRoleId, markIndex);
            }
        }
    }
}
