/*
 * Drives a head-top title label whose text comes from title data and whose visibility is
 * remembered in bActive. Setup hides the label, rebuilds the cached text and the outline colour,
 * and then restores the earlier visibility. SetActive rewrites the label from the cached text
 * whenever it turns the label on, so text set while hidden appears when the label is shown.
 * Release clears both the label and the cache.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    //角色头顶的(后端下发)称号称
    public class UiRoamHeadInfoRoleTitlePanel : NGUIPanelBase
    {
        #region public function 
        public float width
        {
            get
            {
                if (m_uiLabelTitleType1 != null)
                {
                    return m_uiLabelTitleType1.width;
                }
                return 0;
            }
        }

        public float height
        {
            get
            {
                if (m_uiLabelTitleType1 != null)
                {
                    return m_uiLabelTitleType1.height;
                }
                return 0;
            }
        }

        /// <summary>
        /// Turning the label on reapplies m_cacheName, so after being hidden it shows the latest
        /// Setup result.
        /// </summary>
        public void SetActive(bool _Active)
        {
            bActive = _Active;
            if (null != m_uiLabelTitleType1)
            {
                ToolsForUI.FastSetActive(m_uiLabelTitleType1, bActive);
                if (bActive)
                {
                    m_uiLabelTitleType1.text = m_cacheName;
                }
            }
        }

        public override void Init()
        {
            base.Init();
        }

        public void Setup(CSprite aTarget, TitleData aTitleData)
        {
            if (aTitleData != null)
            {
                // The earlier state is captured first because SetActive(false) below overwrites
                // bActive. If the target is not a CRoamSprite, the label stays hidden and bActive
                // stays false.
                bool lastActive = bActive;
                if (null != m_uiLabelTitleType1)
                {
                    SetActive(false);
                }
                var aRoamSprite = aTarget as CRoamSprite;
                if (aRoamSprite != null && null != m_uiLabelTitleType1)
                {
                    m_uiLabelTitleType1.effectColor = Color.white;
                    // This runs before m_cacheName is updated, so when active it briefly writes
                    // the old text, and the assignment after the branch then replaces it.
                    SetActive(lastActive);
                    // Type 3 builds the text from the role's own title name. Every other type
                    // looks up the text by string id and formats it by the title colour.
                    if (aTitleData.title_type1 == 3)
                    {
                        m_cacheName = aTitleData.GetTitleHeadName(aRoamSprite.TitleName);
                    }
                    else
                    {
                        m_cacheName = ToolsForUI.GetTitleFormatedByQuality(aTitleData.title_color, CTools.GetTextByStrID(aTitleData.TitleHeadId));
                    }
                    m_uiLabelTitleType1.text = m_cacheName;

                    // title_color is counted from 1, so colour 2 uses entry 1 and needs at least
                    // two entries. Otherwise the white set earlier stays.
                    if (m_ltOutLineColor != null && aTitleData.title_color - 1 < m_ltOutLineColor.Count)
                    {
                        m_uiLabelTitleType1.effectColor = m_ltOutLineColor[aTitleData.title_color - 1];
                    }

                }
            }
        }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Vector3 localPosition
        {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }

        public override void Release()
        {
            if (m_uiLabelTitleType1 != null)
            {
                m_uiLabelTitleType1.text = string.Empty;
            }

            m_cacheName = string.Empty;

            base.Release();
        }

        #endregion

        #region private var 
        [SerializeField]
        [Tooltip("称号type1Label")]
        private UILabel m_uiLabelTitleType1;

        private bool bActive = false;

        [SerializeField]
        [Tooltip("描边颜色数组")]
        private List<Color> m_ltOutLineColor = new List<Color>();

        private string  m_cacheName = string.Empty;
        #endregion
    }
}
