/*
 * Draws one level entry of the union instance main list and forwards its clicks to
 * UiUnionInstanceMainWndLogic. Init caches that logic and wires the entry's two click targets, so
 * Init must run before SetData, because SetData uses the logic again through SetStar to create
 * star objects. SetData derives the lock, state text, background, progress, effect and award
 * button from the level state. It also hangs the entry on an upper or lower anchor by the parity
 * of the instance id, and it leaves the star table hidden until the list's setup callback calls
 * RefreshStarPos. Release gives the star objects back to the logic.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionInstanceMainListItemPanel : NGUIPanelBase
    {
        [Header("头像")]
        public RenlabexUISprite m_uiIcon;
        [Header("锁")]
        public GameObject m_uiLock;
        [Header("关卡label")]
        public UILabel m_uiLevelLabel;
        [Header("击杀状态")]
        public UILabel m_uiState;
        [Header("进度条")]
        public UISlider m_uiProcess;
        [Header("宝箱")]
        public GameObject m_uiGetAwardBtn;
        [Header("星星挂点")]
        public UITable m_uiStarTabel;
        [Header("背景图 ")]
        public RenlabexUISprite m_uiBg;
        [Header("整体root点 用来移动")]
        public GameObject m_uiRootPoint;
        [Header("上面的点")]
        public GameObject m_uiUpPoint;
        [Header("下面的点")]
        public GameObject m_uiDownPoint;
        [Header("当前关卡特效")]
        public GameObject m_uiEffect;

        /// <summary>
        /// Set in Init and used to create and remove star objects and to handle both clicks.
        /// </summary>
        private UiUnionInstanceMainWndLogic m_uiLogic;
        /// <summary>
        /// The last info passed to SetData, read by SetStar and by both click handlers.
        /// </summary>
        private CSimpleUnionInstanceInfo       UnionCopyLevelInfo;

        /// <summary>
        /// Star objects created by SetStar, kept so that RemoveAllStar can hand each one back to
        /// the logic before the entry is reused or released.
        /// </summary>
        private List<GameObject> m_ltStarObj;

        public override void Init()
        {
            m_uiLogic = UiLogic as UiUnionInstanceMainWndLogic;
            ToolsForUI.AddClickEvent(m_uiRootPoint,OnClickOpenDetail);
            ToolsForUI.AddClickEvent(m_uiGetAwardBtn,OnClickGetAward);
            base.Init();
        }

        public override void Release()
        {
            RemoveAllStar();
            m_ltStarObj = null;
            base.Release();
        }

        public void SetData(CSimpleUnionInstanceInfo Info)
        {
            UnionCopyLevelInfo = Info;
            if (null != m_uiStarTabel)
            {
                // Hidden while the stars are rebuilt, and RefreshStarPos shows it and lays it out
                // again.
                ToolsForUI.FastSetActive(m_uiStarTabel,false);
            }
            
            SetIcon(m_uiIcon, UnionCopyLevelInfo.InstanceLevelData.CopyMasterData.icon_id);
            CommonDesigner.SetObjectVisable(m_uiLock,UnionCopyLevelInfo.LevelState == E_UnionInstanceLevelState.E_NOT_OPEN);
            if (null != m_uiLevelLabel)
            {
                m_uiLevelLabel.text = CTools.GetTextByStrID(UnionCopyLevelInfo.InstanceLevelData.m_nCopyName);
            }
            
            // The progress bar and the effect start hidden here, and the switch turns them on only
            // for the current level, so a reused entry drops them when its state changes.
            if (null != m_uiProcess)
            {
                CommonDesigner.SetObjectVisable(m_uiProcess.gameObject,false);
            }
            
            CommonDesigner.SetObjectVisable(m_uiEffect,false);
            string StateStr = string.Empty;
            switch (UnionCopyLevelInfo.LevelState)
            {
                
                case E_UnionInstanceLevelState.E_CURR_OPENED:
                    StateStr = CTools.GetTextByStrID(90171050);
                    m_uiBg.gray = false;
                    SetIcon(m_uiBg, 91204959);
                    
                    if (null != m_uiProcess)
                    {
                        CommonDesigner.SetObjectVisable(m_uiProcess.gameObject,true);
                        
                        // The value is clamped to at least 0.0001, so a progress of 0 shows as
                        // 0.0001 while 0.35 shows as 0.35.
                        m_uiProcess.value = UnionCopyLevelInfo.Progress <= 0.0001f ? 0.0001f  : UnionCopyLevelInfo.Progress;
                    }
                    
                    CommonDesigner.SetObjectVisable(m_uiEffect,true);
                    break;
                
                case E_UnionInstanceLevelState.OPENED :
                    StateStr = CTools.GetTextByStrID(90171051);
                    m_uiBg.gray = false;
                    SetIcon(m_uiBg, 91204958);
                    break;
                
                
                case E_UnionInstanceLevelState.E_NOT_OPEN:
                    StateStr = CTools.GetTextByStrID(90171052);
                    // Only the gray flag is set here, and the background sprite keeps whatever was
                    // set before.
                    m_uiBg.gray = true;
                    break;
                
                default:
                    // Any other state throws before the state text, award button, anchor and stars
                    // are updated.
                    throw new ArgumentOutOfRangeException();
            }
            
            if (null != m_uiState)
            {
                m_uiState.text = StateStr;
            }
            
            // The award box shows only for a claimable award on a level that is not the current
            // one.
            if (UnionCopyLevelInfo.AwardState ==  E_AwardState.CAN_GOT
                && UnionCopyLevelInfo.LevelState != E_UnionInstanceLevelState.E_CURR_OPENED)
            {
                CommonDesigner.SetObjectVisable(m_uiGetAwardBtn,true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_uiGetAwardBtn,false);
            }

            if (null !=    m_uiRootPoint 
                && null != m_uiUpPoint
                && null !=  m_uiDownPoint)
            {
                // Odd ids hang under the upper anchor and even ids under the lower one. For
                // example, id 3 goes up and id 4 goes down, so neighbouring entries alternate.
                if (UnionCopyLevelInfo.InstanceId % 2 == 1)
                {
                    m_uiRootPoint.transform.parent = m_uiUpPoint.transform;
                }
                else
                {
                    m_uiRootPoint.transform.parent = m_uiDownPoint.transform;
                }

                // Assigning transform.parent keeps the world position, so the local position and
                // scale are reset to make the entry sit exactly on the anchor.
                m_uiRootPoint.transform.localPosition  =  Vector3.zero;
                m_uiRootPoint.transform.localScale = Vector3.one;

            }
            SetStar();
        }

        private void SetStar()
        {
            if (null == m_uiStarTabel)
            {
                return;
            }

            if (null == UnionCopyLevelInfo)
            {
                return;
            }
            RemoveAllStar();

            if (null == m_ltStarObj)
            {
                m_ltStarObj = new List<GameObject>();
            }

            m_ltStarObj.Clear();
            // One star prefab is created per unit of m_nCopyStar, and a count of 0 or less leaves
            // the table empty.
            var nStarCount = UnionCopyLevelInfo.InstanceLevelData.m_nCopyStar;
            for (int i = 0; i < nStarCount; i++)
            {
                GameObject go =  m_uiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionCopyWindow/UnionCopyWindow_SelectList_StarModel.prefab", m_uiStarTabel.transform);
                go.transform.parent = m_uiStarTabel.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale    = Vector3.one;
                m_ltStarObj.Add(go);
            }
        }


        /// <summary>
        /// Needs m_uiLogic from Init. The list stays allocated and is only emptied.
        /// </summary>
        private void RemoveAllStar()
        {
            if (null != m_ltStarObj)
            {
                for (int i = 0; i < m_ltStarObj.Count; i++)
                {
                    m_uiLogic.RemovePanel(m_ltStarObj[i]);
                }
                
                m_ltStarObj.Clear();
                
            }
        }
        
        
        private void OnClickOpenDetail(GameObject go)
        {
            m_uiLogic.OpenUnionInsDetail(UnionCopyLevelInfo.InstanceId);
        }
        
        private void OnClickGetAward(GameObject go)
        {
            m_uiLogic.ReceiveUnionInstanceReward(UnionCopyLevelInfo.InstanceId);
        }

        /// <summary>
        /// Called from the main window's setup-finished callback once the entry is placed, so the
        /// table is repositioned after its stars exist.
        /// </summary>
        public  void RefreshStarPos()
        {
            if (null != m_uiStarTabel)
            {
                ToolsForUI.FastSetActive(m_uiStarTabel,true);
                m_uiStarTabel.Reposition();
            }
           
        }
    }
}
