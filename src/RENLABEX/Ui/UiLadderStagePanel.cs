/*
 * Renders one ladder rank: its name, background, level sprites and icon come from
 * LadderSmallLevelData and LadderBigLevelData, and its stars are drawn either as star prefabs on a
 * fixed layout of points or as a count label. The SetUp overloads take a match result, a team
 * model or a raw level id with a star count. Each one stores the UI logic and routes into the
 * shared Refresh that builds the stars. In placement (bMatch) mode only the win/loss record shows,
 * and SetLadderMode hides the rank parts. PlayRisingStar turns off the last lit stars, the
 * RisingStar coroutine relights them one by one with an effect, and Release removes that effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace  RENLABEX.Ui
{
    /// <summary>
    /// UI段位
    /// </summary>
    public class UiLadderStagePanel : NGUIPanelBase
    {
        /// <summary>
        /// 段位赛数据对齐的清单
        /// </summary>
        [System.Serializable]
        public class LadderLocation
        {
            [SerializeField]
            [Tooltip("晋级赛的开关")]
            public GameObject uiLadderLocationSwitch;
            [SerializeField]
            [Tooltip("晋级赛胜负文字")]
            public UILabel uiLadderLocationResult;

            public void SetAction(bool bAction)
            {
                if (uiLadderLocationSwitch != null)
                {
                    uiLadderLocationSwitch.SetActive(bAction);
                }
            }

            /// <summary>
            /// Both InitLocation overloads fill the same format text with the win and lose counts,
            /// then show the group only while the model is in a placement match.
            /// </summary>
            public void InitLocation(LadderTeamResultBase model)
            {
                if (uiLadderLocationResult != null)
                {
                    uiLadderLocationResult.text = string.Format(CTools.GetTextByStrID(90092218), model.nMatchWinNum,model.nMatchLoseNum);
                }

                SetAction(model.bMatch);
            }

            public void InitLocation(LadderTeamModel model)
            {
                if (uiLadderLocationResult != null)
                {
                    uiLadderLocationResult.text = string.Format(CTools.GetTextByStrID(90092218),model.MatchWinnum,model.MatchLose);
                }

                SetAction(model.BMatch);
            }
        }

        /// <summary>
        /// 星星数为3 4 5 的列表
        /// </summary>
        [System.Serializable]
        public class StarListModel
        {
            /// <summary>
            /// Each StarListModel is one fixed layout; InitStarListPoint uses its point count to
            /// decide whether it can hold a rank's maximum stars.
            /// </summary>
            [SerializeField]
            [Tooltip("星星的挂点")]
            public List<Transform> ltStarPoint;
            [SerializeField]
            [Tooltip("星星集合的开关")]
            private GameObject objStarListSwitch;
            [SerializeField]
            [Tooltip("星星Table")]
            public UITable uiStarTable;

            public void SetAction(bool bAction)
            {
                if (objStarListSwitch != null)
                {
                    objStarListSwitch.SetActive(bAction);
                }
            }
        }

        /// <summary>
        /// 星星无线数量版本
        /// </summary>
        [System.Serializable]
        public class StarNumModel
        {
            /// <summary>
            /// SetLadderMode also toggles this object's parent, so it needs a parent.
            /// </summary>
            [SerializeField]
            [Tooltip("显示的开关")]
            public GameObject objStarSwitch;
            [SerializeField]
            [Tooltip("星星的数量")]
            private UILabel uiStarNum;

            /// <summary>
            /// Setting the count also turns the label group on, undoing an earlier
            /// SetAction(false).
            /// </summary>
            public void SetStarNum(int nNum)
            {
                if (uiStarNum!=null)
                {
                    uiStarNum.text = nNum.ToString();
                }

                SetAction(true);
            }

            public void SetAction(bool bAction)
            {
                if (objStarSwitch != null)
                {
                    objStarSwitch.SetActive(bAction);
                }
            }
        }

        #region 编辑器字段
        /// <summary>
        /// 星星数为3 4 5 的列表
        /// 星星列表的集合
        /// </summary>
        [SerializeField]
        [Header("星星数为3 4 5 的列表")]
        [Header("星星列表的集合")]
        private List<StarListModel> m_LtStarListController;

        /// <summary>
        /// 星星 * 数量 的显示方式
        /// </summary>
        [SerializeField]
        [Header("星星无线数量版本")]
        [Header("星星 * 数量 的显示方式")]
        private StarNumModel m_uiStarMaxNumModel;

        /// <summary>
        /// 段位名字
        /// </summary>
        [SerializeField]
        [Header("段位的图片和名字")]
        [Header("段位名字")]
        private UISprite m_uiStageName;

        /// <summary>
        /// 段位背景
        /// </summary>
        [SerializeField]
        [Header("段位背景")]
        private UISprite m_uiStageBG;

        /// <summary>
        /// 段位等级
        /// </summary>
        [SerializeField]
        [Header("段位等级")]
        private List<UISprite> m_uiArrStageLv;

        /// <summary>
        /// 段位等级table
        /// </summary>
        [SerializeField]
        [Header("段位等级table")]
        private UITable m_uiLadderLvTable;

        /// <summary>
        /// 段位图标
        /// </summary>
        [SerializeField]
        [Header("段位图标")]
        private UITexture m_uiStageIcon;

        /// <summary>
        /// 段位赛相关
        /// </summary>
        [SerializeField]
        [Header("定级赛相关")]
        private LadderLocation m_uiLadderLocation;

        /// <summary>
        /// 段位赛的开关 需要隐藏除定级赛以外的所有东西
        /// </summary>
        [SerializeField]
        [Header("段位赛的开关 需要隐藏除定级赛以外的所有东西")]
        private GameObject m_uiLadderSwitch;

        /// <summary>
        /// 星星增加的特效
        /// </summary>
        [SerializeField]
        [Header("星星增加的特效")]
        private UiLadderPromote m_uiStarEffect;
        #endregion

        //星星特效
        private bool StarEffect; 

        /// <summary>
        /// Holds the star panels built for the current layout, in point order; PlayRisingStar walks
        /// this list. It is released through ToolsForUI and replaced on each rebuild.
        /// </summary>
        private List<UiCommonStarPanel> m_ltStar;

        /// <summary>
        /// 天梯赛
        /// </summary>
        /// <param name="model"></param>
        public void SetUp(LadderTeamResultBase model,BomberUiLogicBase _uiLogic)
        {
            if (model == null ||_uiLogic == null)
            {
                return;
            }

            // UiLogic must be set before Refresh because the star prefabs are loaded through it.
            UiLogic = _uiLogic;

            Refresh(model);
        }

        /// <summary>
        /// 天梯赛
        /// </summary>
        /// <param name="model"></param>
        public void SetUp(LadderTeamModel model, BomberUiLogicBase _uiLogic)
        {
            if (model == null || _uiLogic == null)
            {
                return;
            }

            UiLogic = _uiLogic;

            Refresh(model);
        }

        /// <summary>
        /// Shows the rank and stars from before the match, using the old level template and the old
        /// star count. SetLadderMode is not called, so the placement and rank toggles keep their
        /// previous state.
        /// </summary>
        public void SetUpOld(LadderTeamResultBase model, BomberUiLogicBase _uiLogic)
        {
            if (model == null || _uiLogic == null)
            {
                return;
            }

            UiLogic = _uiLogic;

            Refresh(model.OldSamllLevelTemplate, model.m_nOldLadderStar);
        }

        void Refresh(LadderTeamResultBase model)
        {            
            // Non-placement results show the new level and star count; placement results only fill
            // the win/loss record. SetLadderMode runs after either branch.
            if (!model.bMatch)
            {
                Refresh(model.NowSamllLevelTemplate, model.m_nNewLadderStar);
            }
            else
            {
                if (m_uiLadderLocation != null)
                {
                    m_uiLadderLocation.InitLocation(model);
                }
            }

            SetLadderMode(model.bMatch);
        }

        void Refresh(LadderTeamModel model)
        {
            // Unlike the result overload, this one sets the mode before filling the panel.
            SetLadderMode(model.BMatch);
            if (!model.BMatch)
            {
                Refresh(model.LadderSammllLevelTempLate, model.LadderStarNum);
            }
            else
            {
                if (m_uiLadderLocation != null)
                {
                    m_uiLadderLocation.InitLocation(model);
                }
            }
        }

        /// <summary>
        /// 离线详细里的面板刷新
        /// </summary>
        /// <param name="uiLogic"></param>
        public void SetUp(int nLadderId, int nStarNum, BomberUiLogicBase _uiLogic)
        {
            if (_uiLogic == null)
            {
                return;
            }

            UiLogic = _uiLogic;

            Refresh(nLadderId, nStarNum);
        }

        private void Refresh(int nLadderId, int nStarNum)
        {
            LadderSmallLevelData model = null;
            // An id missing from the LadderSmallLevelData table leaves the panel as it was, unlike
            // a null template, which rebuilds the stars with zero.
            if (AData<LadderSmallLevelData>.Dict.TryGetValue(nLadderId, out model))
            {
                Refresh(model, nStarNum);
            }
        }

        private void Refresh(LadderSmallLevelData aLadderSammllData, int nStarNum)
        {
            // With a null template the stars use a maximum of 0. Every layout fits 0, so the last
            // layout in the list stays shown, all of its points are hidden and no star is built.
            if (aLadderSammllData == null)
            {
                InitStarListPoint(0, 0);
                return;
            }

            InitStarListPoint(aLadderSammllData.nStarNum, nStarNum);
            LadderBigLevelData aLadderBigData = null;
            // The big-level record supplies the name and background sprites; if its id is missing,
            // those two keep their previous sprites.
            if (AData<LadderBigLevelData>.Dict.TryGetValue(aLadderSammllData.nLadderBigLevelId, out aLadderBigData))
            {
                if (m_uiStageName != null)
                {
                    SetIcon(m_uiStageName, aLadderBigData.nNameIcon);
                }
                if (m_uiStageBG != null)
                {
                    SetIcon(m_uiStageBG, aLadderBigData.nLvBgIcon);
                }
            }

            // Level sprites are matched by index to nNameIcon, extra sprites are hidden, and the
            // table is repositioned. Example: three sprites and two icon ids show sprites 0 and 1
            // and hide sprite 2.
            if (m_uiArrStageLv != null && aLadderSammllData.nNameIcon != null)
            {
                for (int i = 0; i < m_uiArrStageLv.Count; i++)
                {
                    if (m_uiArrStageLv[i] != null)
                    {
                        if (i < aLadderSammllData.nNameIcon.Length)
                        {
                            m_uiArrStageLv[i].gameObject.SetActive(true);
                            SetIcon(m_uiArrStageLv[i], aLadderSammllData.nNameIcon[i]);
                        }
                        else
                        {
                            m_uiArrStageLv[i].gameObject.SetActive(false);
                        }
                    }
                }

                if (m_uiLadderLvTable != null)
                {
                    m_uiLadderLvTable.Reposition();
                }
            }
            if (m_uiStageIcon != null)
            {
                SetTexture(m_uiStageIcon, aLadderSammllData.nBigIcon, false);
            }
        }

        /// <summary>
        /// nMaxStarNum picks the layout and how many of its points show; nNowStarnum sets how many
        /// of those stars are lit, counting from the first point.
        /// </summary>
        private void InitStarListPoint(int nMaxStarNum, int nNowStarnum)
        {
            StarListModel showTick = null;
            if (m_LtStarListController != null)
            {
                for (int i = 0; i < m_LtStarListController.Count; i++)
                {
                    // Only the last layout that fits is shown and used as showTick, so list order
                    // decides the layout. Example: 3 stars with layouts of 3, 4 and 5 points shows
                    // and uses only the 5-point one.
                    if (m_LtStarListController[i].ltStarPoint.Count >= nMaxStarNum)
                    {
                        if (showTick != null)
                        {
                            showTick.SetAction(false);
                        }
                        m_LtStarListController[i].SetAction(true);
                        showTick = m_LtStarListController[i];
                    }
                    else
                    {
                        m_LtStarListController[i].SetAction(false);
                    }
                }
            }

            if (m_uiStarMaxNumModel != null)
            {
                // The count label is the fallback when no layout has enough points. Example: a
                // maximum of 8 with layouts of 3, 4 and 5 points hides every layout and shows the
                // current star count as a number.
                m_uiStarMaxNumModel.SetAction(showTick == null);
            }
            if (showTick == null)
            {
                if (m_uiStarMaxNumModel != null)
                {
                    m_uiStarMaxNumModel.SetStarNum(nNowStarnum);
                }
            }
            else if (showTick.ltStarPoint != null)
            {
                // Old star panels are released before new ones are created under the chosen
                // layout's points.
                ToolsForUI.ClearPanelList<UiCommonStarPanel>(ref m_ltStar,UiLogic);
                m_ltStar = new List<UiCommonStarPanel>();

                GameObject tempStar = null;
                UiCommonStarPanel uiCommonStarPanel = null;
                for (int i = 0; i < showTick.ltStarPoint.Count; i++)
                {
                    if (showTick.ltStarPoint[i] == null)
                    {
                        return;
                    }

                    // Points at or beyond nMaxStarNum are hidden and get no star. Example: a
                    // maximum of 4 on a 5-point layout shows points 0 to 3 and hides point 4.
                    CommonDesigner.SetObjectVisable(showTick.ltStarPoint[i].gameObject, i < nMaxStarNum);
                    
                        
                    if (i >= nMaxStarNum)
                    {
                        continue;
                    }

                    tempStar = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_StarModel/Star_Model.prefab", showTick.ltStarPoint[i]);
                    if (tempStar != null)
                    {
                        uiCommonStarPanel = tempStar.GetComponent<UiCommonStarPanel>();
                        if(uiCommonStarPanel != null)
                        {
                            uiCommonStarPanel.UiLogic = UiLogic;
                            uiCommonStarPanel.Init();
                            // Example: nNowStarnum 2 on four shown points lights stars 0 and 1 and
                            // leaves stars 2 and 3 off.
                            uiCommonStarPanel.SetUp((i<nNowStarnum) ? EStarShowType.ON : EStarShowType.OFF);
                        }

                        m_ltStar.Add(uiCommonStarPanel);
                        // The position and rotation are reset so the star sits exactly on its
                        // point.
                        tempStar.transform.localPosition = Vector3.zero;
                        tempStar.transform.localEulerAngles = Vector3.zero;
                    }


                }
                if (showTick.uiStarTable != null)
                {
                    showTick.uiStarTable.Reposition();
                }
            }
        }

        /// <summary>
        /// 播放星星上升效果
        /// </summary>
        /// <param name="nNum"></param>
        public void PlayRisingStar(int nNum = 0)
        {
            //播放数量如果小于等于0。那就不需要播放了
            if (nNum <= 0)
            {
                return;
            }

            //如果没有星星而已就不播放了
            if (m_ltStar == null)
            {
                return;
            }

            // nOrigin stays -1 until the scan from the end finds the last lit star; the loop then
            // turns stars off from there back to nOrigin. Example: five stars with 0 to 3 lit and
            // nNum 2 give nOrigin 2, stars 3 and 2 go off, and the coroutine relights 2 and then
            // 3.
            int nOrigin = -1;
            for (int i = m_ltStar.Count - 1; i >= 0; i--)
            {
                if (m_ltStar[i].IsStarONState())
                {
                    //从最后一点亮的特效开始 向后退
                    if (nOrigin == -1)
                    {
                        // If nNum exceeds the lit count, nOrigin starts at 0 and nNum is reduced
                        // to the lit count.
                        nOrigin = Mathf.Max(0, i - (nNum - 1));
                        nNum = i - nOrigin + 1;
                    }

                    //种子没到就往后播 直到种子为止
                    if (i >= nOrigin)
                    {
                        m_ltStar[i].SetUp(EStarShowType.OFF);
                    }
                    else
                    {
                        break;
                    }

                }
            }


            // If no star is lit, nOrigin stays -1 and nothing was turned off, so no coroutine
            // starts.
            if (nOrigin < 0 || nNum <= 0)
            {
                return;
            }

            StartCoroutine(RisingStar(nOrigin, nNum));
        }

        private IEnumerator RisingStar(int nOrigin , int nNum)
        {

            // Relighting starts half a second after PlayRisingStar has turned the stars off.
            yield return new WaitForSeconds(0.5f);
            //开始发送星星的种子， 和要返回的数量

            int nMaxCount = nOrigin + nNum;
            // Without the effect each star lights after this default 0.5 seconds; with it, the
            // wait is the effect's nPlayTime.
            float nTime = 0.5f;
            bool bEffect = (m_uiStarEffect != null && m_uiStarEffect.uiSwitch != null);
            // m_ltStar and its count are read again on every pass, so the loop also stops if a
            // rebuild replaces the list with a shorter one during playback.
            while (m_ltStar != null && m_ltStar.Count > nOrigin && nOrigin < nMaxCount)
            {

                if (bEffect)
                {
                    // The single effect object is moved under the current star's parent point and
                    // reset there, so it plays at that star.
                    m_uiStarEffect.uiSwitch.transform.parent = m_ltStar[nOrigin].transform.parent;
                    m_uiStarEffect.uiSwitch.transform.localPosition = Vector3.zero;
                    nTime = m_uiStarEffect.nPlayTime;
                    m_uiStarEffect.uiSwitch.transform.localScale = Vector3.one;
                    if (m_uiStarEffect.uiSwitch != null)
                    {
                        // StarEffect is passed by ref here and again to RemoveUiEffect in Release,
                        // with the same effect id.
                        LoadUiEffect(91101166, m_uiStarEffect.uiSwitch.transform, ref StarEffect);
                    }
                    m_uiStarEffect.uiSwitch.SetActive(true);

                }
                yield return new WaitForSeconds(nTime);
                if (bEffect)
                {
                    m_uiStarEffect.uiSwitch.SetActive(false);
                    // nOrigin only advances after the wait, so each star lights as its effect is
                    // switched off.
                    m_ltStar[nOrigin++].SetUp(EStarShowType.ON);

                }
                else
                {
                    m_ltStar[nOrigin++].SetUp(EStarShowType.ON);
                }

                
            }
        }

        /// <summary>
        /// 释放动态资源
        /// </summary>
        public override void Release()
        {

            if (m_uiStarEffect.uiSwitch != null)
            {
                RemoveUiEffect(91101166, m_uiStarEffect.uiSwitch.transform, ref StarEffect);
            }

            base.Release();
        }

        /// <summary>
        /// 设置晋级赛还是定级赛的开关
        /// </summary>
        /// <param name="bMatch"></param>
        private void SetLadderMode(bool bMatch)
        {
            // Placement mode shows the location group and hides m_uiLadderSwitch, the count
            // label's parent and the name sprite's parent; rank mode does the reverse.
            if (m_uiLadderLocation != null)
            {
                m_uiLadderLocation.SetAction(bMatch);
            }
            if (m_uiLadderSwitch != null)
            {
                m_uiLadderSwitch.SetActive(!bMatch);
            }

            if (m_uiStarMaxNumModel != null && m_uiStarMaxNumModel.objStarSwitch != null)
            {
                m_uiStarMaxNumModel.objStarSwitch.transform.parent.gameObject.SetActive(!bMatch);
            }

            if (m_uiStageName != null)
            {
                m_uiStageName.transform.parent.gameObject.SetActive(!bMatch);
            }
        }
    }
}
