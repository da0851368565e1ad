/*
 * Shows the result of a union invasion match: the defending union's name and the attacking union
 * names, each formatted with the same text ID. Init registers the close button and the defender
 * tween's finish callback; the VS effect is switched on only when that tween ends. ShowFinished
 * fills the names from the logic's MatchInfo and skips everything, including the base call, when
 * there is none. Release releases the effect before the base release.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 界面名字 : UnionInvadeMatchResult
    /// 界面说明 : 公会入侵匹配结果设计器
    /// </summary>
    public class UiUnionInvadeMatchResultDesigner : NGUIDesignerBase
    {

        #region//进攻和防守方公会名

        [UnityEngine.Header("进攻方公会名table")]
        [SerializeField] UITable m_uiAttackTable = null;

        /// <summary>
        /// Fixed pool of labels: names beyond its count are not shown, and labels with no matching
        /// name are hidden.
        /// </summary>
        [UnityEngine.Header("进攻方公会名List")]
        [SerializeField] List<UILabel> m_ltUiAttackLabels = null;

        [UnityEngine.Header("防守方公会名")]
        [SerializeField] UILabel m_uiDefendLabel = null;

        #endregion


        #region//控制

        [UnityEngine.Header("关闭按钮")]
        [SerializeField] GameObject m_uiCloseBtn = null;

        [UnityEngine.Header("Vs特效挂点")]
        [SerializeField] UiEffectLoadPanel m_uiEffect = null;

        /// <summary>
        /// Its finish callback, set in Init, turns on m_uiEffect.
        /// </summary>
        [UnityEngine.Header("防守方tween动画")]
        [SerializeField] TweenPosition m_uiTweenPos = null;
        #endregion

        UiUnionInvadeMatchResultLogic m_uiLogic;


        /// <summary>
        /// 组件初始化
        /// </summary>
        public override void Init()
        {
            m_uiLogic = base.UiLogic as UiUnionInvadeMatchResultLogic;
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);
            if (m_uiTweenPos != null)
            {
                m_uiTweenPos.SetOnFinished(OnTweenFinish);
            }
            base.Init();
        }



        /// <summary>
        /// 界面已显示.
        /// </summary>
        public override void ShowFinished()
        {
            if (m_uiLogic == null || m_uiLogic.MatchInfo == null)
            {   //退出
                // Returning here also skips base.ShowFinished.
                return;
            }
            //防守方
            SetLabelText(m_uiDefendLabel, CTools.GetTextByStrID(90161794, m_uiLogic.MatchInfo.strDefendUnionName));
            //进攻方
            if (m_ltUiAttackLabels != null)
            {
                List<string> aNameList = m_uiLogic.MatchInfo.ltAttackUnionNames;
                int aMaxNum = m_ltUiAttackLabels.Count;
                // Example: with 3 labels and 2 names, labels 0 and 1 show names and label 2 is
                // hidden; a null name hides its label too.
                for (int i = 0; i < aMaxNum; i++)
                {
                    UILabel aLabel = m_ltUiAttackLabels[i];
                    if (aLabel == null)
                    {
                        // Null slots in the list are skipped and leave nothing changed.
                        continue;
                    }
                    bool isVisable = false;
                    if (aNameList != null && aNameList.Count > i && aNameList[i] != null)
                    {
                        CTools.SetActive(aLabel.gameObject, true);
                        SetLabelText(aLabel, CTools.GetTextByStrID(90161794, aNameList[i]));
                        isVisable = true;
                    }
                    if (!isVisable)
                    {
                        CTools.SetActive(aLabel.gameObject, false);
                    }
                }
                if (m_uiAttackTable != null)
                {
                    // The table is laid out again after the label visibility changes.
                    m_uiAttackTable.Reposition();
                }
            }
            base.ShowFinished();
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            if (m_uiEffect != null)
            {
                m_uiEffect.Release();
            }
            base.Release();
        }


        /// <summary>
        /// 关闭按钮点击事件
        /// </summary>
        /// <param name="go"></param>
        void OnClickClose(GameObject go)
        {
            m_uiLogic.Close(); 
        }

        /// <summary>
        /// tween 完成后显示Vs特效
        /// </summary>
        void OnTweenFinish()
        {
            // The effect is enabled only here, after the tween, and not at show time.
            if (m_uiEffect != null)
            {
                m_uiEffect.SetActive(true);
            }
        }
    }
}
