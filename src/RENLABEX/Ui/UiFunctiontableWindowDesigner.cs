/*
 * Lays out the main-city function buttons in a grid of visible entries. Init caches the window
 * logic and subscribes UpdateUiByMainFunc to the main-function update event. ShowFinished lays the
 * buttons out with a slide-in animation, and later updates lay them out without it.
 * InitUiByMainFunc walks the serialized buttons in order, looks up each one's function info by
 * m_nID, places visible ones in columns of six and gives hidden ones null info. Release
 * unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using LiteCommon.Package;
using RENLABEX.Engine;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
    public class UiFunctiontableWindowDesigner : NGUIDesignerBase
    {
        #region 成员变量

        #region 私有变量
        private UiFunctiontableWindowLogic m_iUiLogic = null;
        int atlesIndex = 0;
        #endregion
        #region 主城功能挂点
        /// <summary>
        /// 功能按钮
        /// </summary>
        [SerializeField]
        [Tooltip("右侧功能按钮的挂点")]
        List<UiMainWndFuncButtonPanle> m_MainWndFuncButton = new List<UiMainWndFuncButtonPanle>();
        //审核服相关
        List<UISprite> m_ReviewSvrMainWndFuncButton = new List<UISprite>(); 
        #endregion
        #endregion

        #region 方法
        public override void Init()
        {
            m_iUiLogic = (UiFunctiontableWindowLogic)base.UiLogic;
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.LogicUi.EventUpdateMainFunction += UpdateUiByMainFunc;
            }
            base.Init();
        }

        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                // Passing true plays the staggered slide-in on the first showing only.
                InitUiByMainFunc(true);
            }
            base.ShowFinished();
        }

        private void UpdateUiByMainFunc()
        {
            InitUiByMainFunc();
        }

        private void InitUiByMainFunc(bool bPlayAnimator = false)
        {
            int nCount = 0;
            const int nCountOneRow = 6;

            CMainFuncinfo iFunInfo = null;

            #region (审核服相关)
            UIAtlas MyAltas = null;
            // Returns null when the asset is absent, and the atlas swap below is then skipped.
            MyAltas = Resources.Load("ReviewSvrAltas/ReviewRvrAtlas", typeof(UIAtlas)) as UIAtlas;
            #endregion
           
            for (int i = 0; i < m_MainWndFuncButton.Count; i++)
            {
                if (m_MainWndFuncButton[i] != null)
                {
                    iFunInfo = m_iUiLogic.MoudlePlay.LogicUi.GetMainFuncinfo(m_MainWndFuncButton[i].m_nID);
                    if (iFunInfo != null && iFunInfo.EntryVisible())
                    {
                        // Only visible buttons advance nCount, so hidden ones leave no gaps.
                        // Columns hold six buttons top to bottom, and each new column sits to the
                        // left. For example, nCount 7 gives x = -(7/6)*80 = -80 and y = -(7%6)*75
                        // - 40 = -115.
                        int nX = -(nCount / nCountOneRow) * 80;
                        int nY = -(nCount % nCountOneRow) * 75;
                        m_MainWndFuncButton[i].transform.localPosition = new Vector3(nX, nY - 40, 0);

                        #region (审核服)
                        if (CGameMaster.Instance.BeIosReviewSvr && MyAltas != null)
                        {
                            // On the iOS review server, the icon atlas is replaced when that atlas
                            // has loaded.
                            m_MainWndFuncButton[i].m_uiBackPackIcon.atlas = MyAltas;
                            for (int j = 0; j < m_ReviewSvrMainWndFuncButton.Count; j++)
                            {
                                if (m_MainWndFuncButton[i].m_uiBackPackIcon.spriteName == m_ReviewSvrMainWndFuncButton[i].spriteName)
                                {
                                    m_MainWndFuncButton[i].m_uiBackPackIcon.spriteName = m_ReviewSvrMainWndFuncButton[i].spriteName;
                                    break;
                                }
                            }
                        }
                        #endregion
                        // Scale is reset to one before SetData, so every visible button starts at
                        // unit scale.
                        m_MainWndFuncButton[i].transform.localScale = Vector3.one;
                        m_MainWndFuncButton[i].SetData(m_iUiLogic, iFunInfo);

                        if (bPlayAnimator)
                        {
                            TweenPosition iTweenPosition = m_MainWndFuncButton[i].GetTweenPosition();
                            if (iTweenPosition != null)
                            {
                                iTweenPosition.ResetToBeginning();
                                // The delay grows with position. For example, the fourth visible
                                // button (nCount 3) starts 0.15 seconds after the first.
                                iTweenPosition.delay = 0.05f * nCount;
                                iTweenPosition.PlayForward();
                            }
                        }
                        nCount++;
                    }
                    else
                    {
                        // Buttons whose entry is missing or not visible are given null function
                        // info.
                        m_MainWndFuncButton[i].SetData(m_iUiLogic, null);
                    }
                }
            }
        }

        /// <summary>
        /// Orders by MainFuncData.iId ascending, and treats a pair as equal when either side lacks
        /// data.
        /// </summary>
        private int MainFuncinfoSort(CMainFuncinfo x, CMainFuncinfo y)
        {
            if (x.MainFuncData == null || y.MainFuncData == null)
            {
                return 0;
            }
            if (x.MainFuncData.iId > y.MainFuncData.iId)
            {
                return 1;
            }
            else if (x.MainFuncData.iId < y.MainFuncData.iId)
            {
                return -1;
            }
            return 0;
        }
        
        public override void OnSelfEnterScene()
        {

        }

        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.LogicUi.EventUpdateMainFunction -= UpdateUiByMainFunc;
            }
            base.Release();
        }

        /// <summary>
        /// A linear search that returns the first non-null entry whose MainFuncId matches. It
        /// returns null for a null or empty list, or when nothing matches.
        /// </summary>
        private CMainFuncinfo GetMainFuncinfo(int menuBtnId)
        {
            if(m_iUiLogic.MoudlePlay.LogicUi.MainFunctionIdList == null 
                || m_iUiLogic.MoudlePlay.LogicUi.MainFunctionIdList.Count == 0)
            {
                return null;
            }
            for(int i = 0; i < m_iUiLogic.MoudlePlay.LogicUi.MainFunctionIdList.Count; i++)
            {
                CMainFuncinfo iInfo = m_iUiLogic.MoudlePlay.LogicUi.MainFunctionIdList[i];
                if(iInfo == null)
                {
                    continue;
                }
                if(iInfo.MainFuncId == menuBtnId)
                {
                    return iInfo;
                }
            }
            return null;
        }
        
        #endregion
    }
}
