/*
 * Main marriage skill window. It holds a table of engraving-position panels built from
 * SkillPositionInfos and a virtual list of skill rows that RENLABEXListControl asks OnSetUpObj to
 * create or reuse. Init subscribes seven logic events, and Release removes the same seven.
 * ShowFinished draws the positions and the list the first time. Later events update a single
 * position with an unlock or use effect, re-run every position's check highlight, redraw or resize
 * the list, or scroll it. A row's engrave button sends the current position's Skillid together
 * with the chosen skill ID.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiMarriageSkillMainDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("孔位的Table")]
        public UITable m_TabSkillPosition;
        [SerializeField]
        [Tooltip("RENLABEXListControl")]
        public RENLABEXListControl m_renlabexListControl;
        [SerializeField]
        [Tooltip("UIScrollView")]
        public UIScrollView m_ScrollView;
        [SerializeField]
        [Tooltip("关闭按钮")]
        public GameObject m_objClose;

        /// <summary>
        /// Set in Init. Every event handler and the list callback read data through it.
        /// </summary>
        UiMarriageSkillMainLogic m_uiLogic;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            m_uiLogic = UiLogic as UiMarriageSkillMainLogic;
            m_uiLogic.EventRefreshPositionSkillUnLock += this.SkillUnLock;
            m_uiLogic.EventRefreshPositionSkillUse += this.SkillUse;
            m_uiLogic.EventRefreshSkill += this.SetSkillListData;
            m_uiLogic.EventRefreshSkillState += this.RefreshList;
            m_uiLogic.EventRefreshPositionSkill += this.SetSkillPositionData;
            m_uiLogic.EventRefreshChcekPosition += this.SkillCheck;
            m_uiLogic.EventRefreshUseSkillPosition += this.SetCheckSkillListEffect;
            if (m_renlabexListControl != null)
            {
                // The list control calls this back whenever it needs a cell for an index.
                m_renlabexListControl.EventSetupObj = this.OnSetUpObj;
            }
            base.Init();

        }
        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            m_uiLogic.EventRefreshPositionSkillUnLock -= this.SkillUnLock;
            m_uiLogic.EventRefreshPositionSkillUse -= this.SkillUse;
            m_uiLogic.EventRefreshSkill -= this.SetSkillListData;
            m_uiLogic.EventRefreshSkillState -= this.RefreshList;
            m_uiLogic.EventRefreshPositionSkill -= this.SetSkillPositionData;
            m_uiLogic.EventRefreshChcekPosition -= SkillCheck;
            m_uiLogic.EventRefreshUseSkillPosition -= this.SetCheckSkillListEffect;
            if (m_renlabexListControl != null)
            {
                m_renlabexListControl.EventSetupObj = null;
                // Returns the list's cells through UiLogic.
                m_renlabexListControl.Release(base.UiLogic);
            }
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Passes false so the first build shows no locked-position notice. Each slot keeps
            // this value as its ShowTip.
            SetSkillPositionData(false);
            SetSkillListData();
        }


        /// <summary>
        /// 点击关闭
        /// </summary>
        /// <param name="go"></param>
        void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }

        /// <summary>
        /// 镌刻技能孔位数据
        /// </summary>
        List<UiMarriageSkillPositionItemPanel> positionPanels;
        void SetSkillPositionData(bool isShowTip)
        {
            // Rebuilds from scratch. Old panels are cleared before the data is read, so an empty
            // SkillPositionInfos leaves the table empty.
            ToolsForUI.ClearPanelList(ref positionPanels, m_uiLogic);
            // ToArray gives the callback a fixed array to index, one element per panel.
            var lt_SkillInfo = m_uiLogic.SkillPositionInfos.ToArray<MarriageSkillPositionInfo>();
            if (lt_SkillInfo == null || lt_SkillInfo.Length <= 0) return;

            ToolsForUI.AddPanelList(ref positionPanels, m_uiLogic, lt_SkillInfo.Length,
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/MarrySkillWindow_Model.prefab",
                m_TabSkillPosition.transform,
                delegate(UiMarriageSkillPositionItemPanel item, int idx)
                {
                    // UiLogic must be set before Init, because the slot's Init caches it as the
                    // skill logic that SetData later reads.
                    item.UiLogic = m_uiLogic;
                    item.Init();
                    item.SetData(lt_SkillInfo[idx], isShowTip);
                });

            if (m_TabSkillPosition != null)
            {
                m_TabSkillPosition.Reposition();
            }
        }

        /// <summary>
        /// 设置镌刻技能列表数据
        /// </summary>
        void SetSkillListData()
        {
            // A null SkillStateInfo counts as zero rows.
            var count = m_uiLogic.SkillStateInfo != null ? m_uiLogic.SkillStateInfo.Count : 0;
            if (m_renlabexListControl != null)
            {
                // Resizes the virtual list to one cell per skill state.
                m_renlabexListControl.RefreshCellCount(count, true, true);
            }
        }

        void SetCheckSkillListEffect()
        {
            // Rounds the selected index down to an even number and clamps it at zero before
            // scrolling. For example, 5 becomes 4 and 4 stays 4. For -1, C#'s remainder is -1
            // rather than 1, so the value stays -1 and the clamp makes it 0.
            int IntevalCount = m_uiLogic.SelectTranIndex();
            if(IntevalCount%2==1)
            {
                IntevalCount--;
            }

            if(IntevalCount<0)
            {
                IntevalCount =0;
            }
            if (m_renlabexListControl != null)
            {
                m_renlabexListControl.GotoIndex(IntevalCount);
            }
        }

        void RefreshList()
        {
            if (m_renlabexListControl != null)
            {
                // Redraws the existing cells without changing their count.
                m_renlabexListControl.Refresh(false);
            }
        }
        /// <summary>
        /// RENLABEXListControl回调
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        GameObject OnSetUpObj(int nIndex)
        {
            GameObject obj = null;
            // Reuses a queued cell first, and only loads a new one from the prefab when the queue
            // is empty.
            if (m_renlabexListControl.CellQueue.Count > 0)
            {
                obj = m_renlabexListControl.CellQueue.Dequeue();
            }
            else
            {
                obj = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/MarrySkillWindow_ListModel.prefab", m_renlabexListControl.transform);
            }
            if (obj == null) return null;
            UiMarriageSkillListItemPanel itemPanel = obj.GetComponent<UiMarriageSkillListItemPanel>();
            // A loaded object without the row component is removed again, and no cell is returned.
            if (itemPanel == null) { base.UiLogic.RemovePanel(obj); return null; }
            itemPanel.UiLogic = UiLogic;
            itemPanel.Init();
            // nIndex indexes SkillStateInfo directly, matching the count given to
            // RefreshCellCount.
            itemPanel.SetData(m_uiLogic.SkillStateInfo[nIndex], this.SendUseSkillMsg);
            return obj;
        }

        /// <summary>
        /// 发送镌刻技能
        /// </summary>
        /// <param name="Skill"></param>
        void SendUseSkillMsg(int Skill)
        {
            // Engraves the chosen skill into the currently selected position.
            m_uiLogic.SendUseSkillMsg(m_uiLogic.CurSkillInfo.Skillid, Skill);
        }

        void SkillUnLock(MarriageSkillPositionInfo _info)
        {
            // Updates only the first slot whose skillPositionId matches and plays its unlock
            // effect. An unknown ID changes nothing.
            if (positionPanels == null) return;
            for (int i = 0; i < positionPanels.Count; i++)
            {
                if (positionPanels[i].skillPositionId == _info.Skillid)
                {
                    positionPanels[i].SetData(_info);
                    positionPanels[i].ShowUnLockEffect();
                    return;
                }
            }
        }

        void SkillCheck()
        {
            // Re-runs the check highlight on every slot after the current position changes.
            for (int i = 0; i < positionPanels.Count; i++)
            {
                positionPanels[i].SetCheck();
            }
        }

        void SkillUse(MarriageSkillPositionInfo _info)
        {
            // Same lookup as SkillUnLock, but it plays the engrave effect.
            if (positionPanels == null) return;
            for (int i = 0; i < positionPanels.Count; i++)
            {
                if (positionPanels[i].skillPositionId == _info.Skillid)
                {
                    positionPanels[i].SetData(_info);
                    positionPanels[i].ShowUseEffect();
                    return;
                }
            }
        }
    }
}
