/*
 * Draws one meridian: its acupoint items, the lines between them, and two chest sprites. Init
 * hands the shared UiLogic to every child and registers the chest clicks. SetUp needs exactly as
 * many acupoint items as data points and passes true only for points 2 and 5. Line i lights up
 * when point i + 1 shows its effect or its box effect. With at least seven points, the chests show
 * icons based on whether points 2 and 5 have lit up. Clicking a chest opens the reward preview
 * with that state and chest number 1 or 2.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiRoleMeridiansItemPanel : NGUIPanelBase
    {
        [Header("宝箱1图片")]
        public UISprite m_boxOneSprite = null;

        [Header("宝箱2图片")]
        public UISprite m_boxTwoSprite = null;

        /// <summary>
        /// Set from outside; until it is set, chest clicks do nothing.
        /// </summary>
        public UiChangeCareerMainLogic m_iLogic;
        /// <summary>
        /// The data from the last accepted SetUp; the chest clicks read points 2 and 5 from it.
        /// </summary>
        private CRoleMeridians m_roleMeridiansInfo;

        public CRoleMeridians RoleMeridiansInfo
        {
            get { return m_roleMeridiansInfo; }
        }

        [Header("穴位点")]
        public List<UiAcupointItemPanel> m_ltAcupointInfos = new List<UiAcupointItemPanel>();

        [Header("经脉线")]
        public List<UiAcupointLineItemPanel> m_ltAcupointLines = new List<UiAcupointLineItemPanel>();

        public override void Init()
        {
            for (int i = 0; i < m_ltAcupointInfos.Count; i++)
            {
                m_ltAcupointInfos[i].UiLogic = base.UiLogic;
                m_ltAcupointInfos[i].Init();
            }

            for (int i = 0; i < m_ltAcupointLines.Count; i++)
            {
                m_ltAcupointLines[i].UiLogic = base.UiLogic;
                m_ltAcupointLines[i].Init();
            }

            ToolsForUI.AddClickEvent(m_boxOneSprite, OnClickBoxOne);
            ToolsForUI.AddClickEvent(m_boxTwoSprite, OnClickBoxTwo);
            base.Init();
        }

        public override void Release()
        {
            for (int i = 0; i < m_ltAcupointInfos.Count; i++)
            {
                m_ltAcupointInfos[i].Release();
            }
            for (int i = 0; i < m_ltAcupointLines.Count; i++)
            {
                m_ltAcupointLines[i].Release();
            }
            m_roleMeridiansInfo = null;
            m_iLogic = null;
            base.Release();
        }

        public void SetUp(CRoleMeridians info)
        {
            if (info == null) { return; }
            // On a count mismatch nothing is updated and the previous data and visuals remain.
            if (m_ltAcupointInfos.Count != info.LtRoleAcupoints.Count) { return; }
            m_roleMeridiansInfo = info;
            for (int i = 0; i < info.LtRoleAcupoints.Count; i++)
            {
                m_ltAcupointInfos[i].UiLogic = base.UiLogic;
                // Points 2 and 5 are the ones the two chest sprites and clicks read.
                if (i == 2 || i == 5)
                {
                    m_ltAcupointInfos[i].SetUp(info.LtRoleAcupoints[i],true);
                }
                else
                {
                    m_ltAcupointInfos[i].SetUp(info.LtRoleAcupoints[i],false);
                }
            }

            for (int i = 0; i < m_ltAcupointLines.Count; i++)
            {
                // Line i follows point i + 1, so there must be fewer lines than acupoint items; a
                // point missing either effect keeps its line off.
                if (m_ltAcupointInfos[i + 1].effect != null && m_ltAcupointInfos[i + 1].effectBox!=null)
                {
                    // The line lights when either effect object is active itself, as set by the
                    // acupoint's own SetUp just above.
                    CommonDesigner.SetObjectVisable(m_ltAcupointLines[i].m_lightUpObj, m_ltAcupointInfos[i + 1].effect.gameObject.activeSelf || m_ltAcupointInfos[i + 1].effectBox.gameObject.activeSelf);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_ltAcupointLines[i].m_lightUpObj, false);
                }
            }

            // With fewer than seven points the chest sprites are not updated, because points 2 and
            // 5 must exist.
            if (info.LtRoleAcupoints.Count < 7) { return; }

            if (m_boxOneSprite != null)
            {
                CommonDesigner.SetObjectVisable(m_boxOneSprite, true);
                // The icon switches to 91205161 once point 2 has a LightUpNum above 0, and is
                // 91205160 otherwise.
                SetIcon(m_boxOneSprite, info.LtRoleAcupoints[2].LightUpNum > 0 ? 91205161 : 91205160);
            }
            if (m_boxTwoSprite != null)
            {
                CommonDesigner.SetObjectVisable(m_boxTwoSprite, true);
                SetIcon(m_boxTwoSprite, info.LtRoleAcupoints[5].LightUpNum > 0 ? 91205161 : 91205160);
            }
        }

        private void OnClickBoxOne(GameObject go)
        {
            if (m_iLogic != null && m_roleMeridiansInfo != null)
            {
                // Passes the meridian, whether point 2 has lit up, and 1 as the chest number; the
                // second chest passes point 5 and 2.
                m_iLogic.MoudlePlay.LogicRoleChangeCareer.UiChangeCareerRewardShowLogic.Open(m_roleMeridiansInfo, m_roleMeridiansInfo.LtRoleAcupoints[2].LightUpNum>0,1);
            }
        }
        private void OnClickBoxTwo(GameObject go)
        {
            if (m_iLogic!=null && m_roleMeridiansInfo!=null)
            {
                m_iLogic.MoudlePlay.LogicRoleChangeCareer.UiChangeCareerRewardShowLogic.Open(m_roleMeridiansInfo, m_roleMeridiansInfo.LtRoleAcupoints[5].LightUpNum > 0,2);
            }
        }
    }
}
