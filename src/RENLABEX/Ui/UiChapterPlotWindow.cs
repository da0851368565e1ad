/*
 * Plays the chapter-start window and then closes it. Init takes the chapter info from the start
 * logic, sets the label for the chapter stage, and starts StartChapter. That coroutine asks for
 * the chapter effect to load asynchronously, enables closing after 3 seconds, and closes 0.5
 * seconds later. m_CloseKey makes ClickMyBack do nothing before then. m_Closed lets a load that
 * finishes after closing release its resource instead of spawning the effect.
 */
using UnityEngine;
using System.Collections;
using System;
using static LiteCommon.Package.PackageLoader;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiChapterPlotWindow : NGUIDesignerBase
    {

        [SerializeField]
        [Tooltip(@"第几章")]
        UILabel m_eChapterLaber = null;
        
        [SerializeField]
        [Tooltip(@"特效挂点")]
        GameObject m_effectzi = null;

        CSpriteModel aSpr;

        GameObject aEffectzi;
        ChapterInfo m_TaskChapterInfo;

        UITexture m_BlackBG;

        UiChapterStartLogic m_aUiChapterStartLogic;

        /// <summary>
        /// False until 3 seconds into StartChapter; ClickMyBack does nothing while it is false.
        /// </summary>
        private bool m_CloseKey;

        /// <summary>
        /// Set when the window closes, so GetEffectzi releases a load that finishes late.
        /// </summary>
        private bool m_Closed;

        Camera m_Camera;

        CAudioHelper m_aChaperPlotHelper = null;

        TT.rot m_aRot;
        
        /// <summary>
        /// The chapter number is used directly as the index, so chapters 0 to 9 map to these ten
        /// texts in order.
        /// </summary>
        private string[] Nember = new string[]{
            CTools.GetTextByStrID(90190267),
            CTools.GetTextByStrID(90080007),
            CTools.GetTextByStrID(90080008),
            CTools.GetTextByStrID(90080009),
            CTools.GetTextByStrID(90080010),
            CTools.GetTextByStrID(90080011),
            CTools.GetTextByStrID(90080012),
            CTools.GetTextByStrID(90080013),
            CTools.GetTextByStrID(90080014),
            CTools.GetTextByStrID(90080015)
        };

        public override void Init()
        {
            base.Init();

            m_aUiChapterStartLogic = UiLogic as UiChapterStartLogic;

            if (m_aUiChapterStartLogic == null)
            {
                return;
            }

            m_TaskChapterInfo = m_aUiChapterStartLogic.TaskChapter;

       
            RENLABEX.Data.TxtData txtData = null;
            // Text 90000724 is a template whose "{0}" is replaced with the chapter text; if it is
            // missing the label is left as is.
            LiteExtra.AData<RENLABEX.Data.TxtData>.Dict.TryGetValue(90000724, out txtData);

            switch (m_TaskChapterInfo.eChapterStage)
            {
                case E_ChapterStage.CHAPTER_NAME:
                    if (m_eChapterLaber != null)
                    {
                        // The name stage places the label at (0, 220); the task-name stage places
                        // it at (-115, 0).
                        m_eChapterLaber.transform.localPosition = new Vector3(0, 220, 0);
                        if (txtData != null)
                            m_eChapterLaber.text = txtData.Txt.Replace("{0}",Nember[m_TaskChapterInfo.chapter]);
                    }
                    break;
                case E_ChapterStage.CHAPTER_DIC:
                    break;
                // Appends the chapter description after a space, following the chapter text.
                case E_ChapterStage.CHAPTER_TAST_NAME:
                    if (txtData != null)
                    {
                        m_eChapterLaber.transform.localPosition = new Vector3(-115, 0, 0);
                        m_eChapterLaber.text = txtData.Txt.Replace("{0}", Nember[m_TaskChapterInfo.chapter]) + " " + m_TaskChapterInfo.chapterDescTxt;
                    }
                    break;
                default:
                    break;
            }
            
            // Both flags are reset on each Init, so a reused window starts closed to clicks.
            m_CloseKey = false;
            m_Closed = false;
            m_Camera = BomberUiManager.Instance.Camera2DHigh;
            // Drops any audio helper left from before.
            StopVoice();

            StartCoroutine(StartChapter());
        }

        private void StopVoice()
        {
            if (m_aChaperPlotHelper != null)
            {
                m_aChaperPlotHelper.Destory();
                m_aChaperPlotHelper = null;
            }
        }

        IEnumerator StartChapter()
        {
            // The effect is requested only when its id maps to a non-empty path; otherwise the
            // window just waits and closes.
            if (m_TaskChapterInfo!=null && !string.IsNullOrEmpty(Data.SourceData.GetSourcePath(m_TaskChapterInfo.effectId)))
            {
                RENLABEX.Engine.ResourceManager.Instance.LoadResource(Data.SourceData.GetSourcePath(m_TaskChapterInfo.effectId), Engine.ResourceManager.E_ResourcePersistType.Level, GetEffectzi, null, false, Engine.ResourceManager.E_LoadPRI.Mid);
            }

            // The first 3 seconds cannot be skipped; the window closes itself 0.5 seconds after
            // closing is allowed.
            yield return new WaitForSeconds(3);
            m_CloseKey = true;
            yield return new WaitForSeconds(0.5f);
            ClickMyBack(null);
        }

        /// <summary>
        /// 获取特效预置
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="o"></param>
        void GetEffectzi(string strPath, UnityEngine.Object o)
        {
            // A load that finishes after closing or with no anchor is released at once; with no
            // object it leaves no effect.
            if (o != null && (m_Closed || m_effectzi == null))
            {
                ResourceManager.Instance.ReleaseResource(SourceData.GetSourcePath(m_TaskChapterInfo.effectId));
                return;
            }
            if (m_effectzi != null)
            {
                if (o != null)
                {
                    // The effect instance is parented under the anchor with its local position
                    // reset to zero and its scale to one.
                    aEffectzi = Instantiate(o as GameObject);
                    aEffectzi.transform.parent = m_effectzi.transform;
                    aEffectzi.transform.localPosition = Vector3.zero;
                    aEffectzi.transform.localScale = Vector3.one;
                }
            }
        }

        /// <summary>
        /// Plays the "stand" state on the first Animator found under the host model, if there is
        /// one.
        /// </summary>
        private void OnModelFinish()
        {
            if (aSpr != null && aSpr.HostModel != null)
            {
                Animator anim = aSpr.HostModel.GetComponentInChildren<Animator>();
                if (anim != null)
                {
                    anim.Play("stand");
                }
            }
        }

        void DestorySprite()
        {
            if (m_aRot != null)
            {
                Destroy(m_aRot);
            }
            if (aSpr != null)
            {
                aSpr.Destroy();
                aSpr = null;
            }
        }

        protected override void ClickMyBack(GameObject go)
        {
            // Before the 3-second mark a click is ignored entirely.
            if (m_CloseKey)
            {
                m_Closed = true;
                DestorySprite();
                if (aEffectzi != null)
                {
                    // Here the loaded resource is released when an instance was made from it; a
                    // load that makes no instance is released in GetEffectzi.
                    Destroy(aEffectzi);
                    ResourceManager.Instance.ReleaseResource(SourceData.GetSourcePath(m_TaskChapterInfo.effectId));
                }

                // The logic is closed before the audio helper is stopped.
                m_aUiChapterStartLogic.Close();
                StopVoice();

            }
        }
    }
}
