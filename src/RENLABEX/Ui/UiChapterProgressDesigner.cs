/*
 * Drives a two-page chapter progress book from the state held by UiChapterProgressLogic:
 * CurChapterId, the server entries in CurChpaterServInfo and CurTemplateData. The left half shows
 * titles, antique name, a completed/total count and an antique chip board loaded as a child panel.
 * The right half fills the TaskDetailPanels. Page turns move the logic to another chapter and
 * refresh the two halves half a second apart, in an order that depends on direction. A reward
 * reply for the shown chapter refreshes both halves; when its rewardState is 2 it also plays an
 * activation effect. If all entries then have state 2, a second effect loads. All timers here are
 * keyed on this, so any StopAllSelf(this) cancels page refreshes and the effect timer alike.
 */
using System;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using UnityEngine;
using UnityEngine.Events;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    class UiChapterProgressDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Forward refreshes right then left, Back left then right; None refreshes both at once.
        /// </summary>
        public enum RefreshOrder
        {
            Forward,
            Back,
            None,
        }

        [Header("页面标题")]
        public UISprite titleChapterNO;
        public UISprite titleChapterName;

        [Header("古董和特效挂点")]
        public Transform antiqueChipsRoot;
        public Transform antiqueEffectRoot;

        [Header("古董激活通用特效")]
        public GameObject chipsActiveCommonFx;

        [Header("古董名和进度")]
        public UILabel AntiqueName;
        public UILabel TaskProcess;

        [Header("章节任务详情")]
        public ChapterDiaryModelPanel[] TaskDetailPanels;

        [Header("翻页动画和按钮")]
        [Space(5f)]
        public GameObject nextPage;
        public GameObject previousPage;
        public Animator pageTurnAnim;

        [Space(5f)]
        public UIButton closeBtn;

        /// <summary>
        /// Delay in seconds between refreshing the first and second half of the book on a page
        /// turn.
        /// </summary>
        private const float REFRESH_PAGE_TIME = 0.5f;

        private UiChapterProgressLogic m_UILogic;
        private ChapterAntiqueChipsPanel antiqueChipsPanel;
        private ChapterAntiqueChipsOrder antiqueChipsOrder;
        private Transform antiqueEffect2Trans;

        /// <summary>
        /// Chip index of the activation effect, set to eventId minus 1; -1 means none.
        /// </summary>
        private int clipsCatchedIndex = -1;
        private bool ActiveCommonFxKey = false;
        /// <summary>
        /// Incremented on every activation so that only the latest effect's timer runs
        /// OnEffectFinished.
        /// </summary>
        private int activeEffectSerial = 0;
        public override void Init()
        {
            // m_UILogic is set first because RegisterEvent and SetupPageIndex below read it.
            m_UILogic = ((UiChapterProgressLogic)UiLogic);
            base.Init();

            RegisterEvent();
            SetPageFrame();
            m_UILogic.SetupPageIndex();

            if(this.chipsActiveCommonFx != null)
            {
                this.chipsActiveCommonFx.SetActive(false);
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // First full refresh once the show finishes: both halves and the arrow visibility.
            RefreshLeftContent();
            RefreshRightContent();

            RefreshPageVisible();
        }

        public override void Release()
        {
            // Pooled effects go back to the pool and the common effect is removed under the same
            // id and key that ShowCommonActiveEffect loads it with.
            ReleaseAntiqueEffect();
            if (chipsActiveCommonFx != null)
            {
                this.RemoveUiEffect(91101176, this.chipsActiveCommonFx.transform, ref this.ActiveCommonFxKey);
            }

            UnRegisterEvent();
            base.Release();
        }

        /// <summary>
        /// Called once from Init and undone in UnRegisterEvent on Release; task panel clicks go
        /// straight to the logic's SendReceiveChapterReward.
        /// </summary>
        public void RegisterEvent()
        {
            if (nextPage != null)
            {
                UIEventListener.Get(nextPage).onClick += PageDown;
            }

            if (previousPage != null)
            {
                UIEventListener.Get(previousPage).onClick += PageUp;
            }

            if (closeBtn != null)
            {
                UIEventListener.Get(closeBtn.gameObject).onClick += OnClose;
            }

            for (int i = 0; i < TaskDetailPanels.Length; ++i)
            {
                if (TaskDetailPanels[i] != null)
                {
                    TaskDetailPanels[i].OnClickEvt += m_UILogic.SendReceiveChapterReward;
                }
            }

            m_UILogic.OnChapterUpdateEvt += OnChapterUpdateCallback;
            m_UILogic.OnChapterRewardEvt += OnChapterRewardCallback;
        }

        public void UnRegisterEvent()
        {
            if (nextPage != null)
            {
                UIEventListener.Get(nextPage).onClick -= PageDown;
            }

            if (previousPage != null)
            {
                UIEventListener.Get(previousPage).onClick -= PageUp;
            }

            if (closeBtn != null)
            {
                UIEventListener.Get(closeBtn.gameObject).onClick -= OnClose;
            }

            for (int i = 0; i < TaskDetailPanels.Length; ++i)
            {
                if (TaskDetailPanels[i] != null)
                {
                    TaskDetailPanels[i].OnClickEvt -= m_UILogic.SendReceiveChapterReward;
                }
            }

            m_UILogic.OnChapterUpdateEvt -= OnChapterUpdateCallback;
            m_UILogic.OnChapterRewardEvt -= OnChapterRewardCallback;
        }

        private void OnChapterUpdateCallback()
        {
            RefreshRightContent();
        }

        /// <summary>
        /// Replies for chapters other than the shown one are ignored. Otherwise the panels, the
        /// counter and the chips refresh. A rewardState of 2 also starts the activation effect for
        /// that event, and chapter info is requested again.
        /// </summary>
        private void OnChapterRewardCallback(int nChapterId, int eventId, int rewardState)
        {
            if (nChapterId != m_UILogic.CurChapterId) 
                return;

            RefreshRightContent();
            SetPageFrame();

            ShowChips();
            if (rewardState == 2)
            {
                //显示激活动画
                ShowActiveEffect(nChapterId, eventId);
            }            

            m_UILogic.RequestChapterInfo();
        }

        private void OnClose(GameObject sender)
        {
            m_UILogic.Close();
        }

        /// <summary>
        /// SetNextPage's return value becomes the current chapter id before the refresh reads it.
        /// </summary>
        private void PageDown(GameObject sender)
        {
            if (pageTurnAnim != null)
            {
                pageTurnAnim.Play("Zhengfan", 0, 0f);                
            }
            int targetPage = m_UILogic.SetNextPage();
            m_UILogic.CurChapterId = targetPage;
            RefreshContent(RefreshOrder.Forward);
        }

        private void PageUp(GameObject sender)
        {
            if (pageTurnAnim != null)
            {
                pageTurnAnim.Play("Fan", 0, 0f);               
            }
            int targetPage = m_UILogic.SetPrevPage();
            m_UILogic.CurChapterId = targetPage;
            RefreshContent(RefreshOrder.Back);
        }

        /// <summary>
        /// Example: with maxPageCount 3, index 0 shows only the next arrow, index 1 shows both, and
        /// index 2 shows only the previous arrow.
        /// </summary>
        private void RefreshPageVisible()
        {
            m_UILogic.SetupPageIndex();
            if (nextPage != null)
            {
                var visible = m_UILogic.curPageIndex < m_UILogic.maxPageCount - 1;
                nextPage.SetActive(visible);
            }
            if (previousPage != null)
            {
                var visible = m_UILogic.curPageIndex > 0;
                previousPage.SetActive(visible);
            }
        }

        private void RefreshContent(RefreshOrder order)
        {
            // Cancels a half-refresh still pending from an earlier turn, so fast clicks do not
            // apply an old page's second half late. It also cancels the activation effect timer.
            TimeCallBack.StopAllSelf(this);
            if (order == RefreshOrder.Forward)
            {
                RefreshRightContent();
                TimeCallBack.BeginForNormalCallBack(this, REFRESH_PAGE_TIME, aObj =>
                {
                    RefreshLeftContent();
                });
            }
            else if (order == RefreshOrder.Back)
            {
                RefreshLeftContent();
                TimeCallBack.BeginForNormalCallBack(this, REFRESH_PAGE_TIME, aObj =>
                {
                    RefreshRightContent();
                });
            }
            else
            {
                RefreshLeftContent();
                RefreshRightContent();
            }

            RefreshPageVisible();
        }

        /// <summary>
        /// TryClearEffect stops every timer keyed on this and despawns both effects, so changing
        /// the left page drops any running activation.
        /// </summary>
        private void RefreshLeftContent()
        {
            SetPageFrame();
            SetAntiqueChips();
            TryClearEffect();
        }

        private void RefreshRightContent()
        {
            for (int i = 0; i < TaskDetailPanels.Length; ++i)
            {
                // Each panel gets its slot index i and reads its own task data from the logic.
                if (TaskDetailPanels != null && TaskDetailPanels[i] != null)
                {
                    TaskDetailPanels[i].SetData(m_UILogic, i);
                }             
            }
        }

        private void SetAntiqueChips()
        {
            // The board is rebuilt only when server entries and template events match in count,
            // e.g. 5 and 5; otherwise the previous board stays.
            if (m_UILogic.CurChpaterServInfo == null) return;
            if (m_UILogic.CurTemplateData == null) return;
            if (m_UILogic.CurChpaterServInfo.Count != m_UILogic.CurTemplateData.events_info.Length) return;

            ReleaseAntiqueChips();
            // The old board is removed first so only one chip board sits under antiqueChipsRoot.
            GameObject chipsBoard = m_UILogic.AddPanelWithPathAndLoacalData(m_UILogic.CurTemplateData.antique_panel_path, antiqueChipsRoot);
            
            if (chipsBoard == null)
            {
                return;
            }
            
            antiqueChipsPanel = chipsBoard.GetComponent<ChapterAntiqueChipsPanel>();
            ShowChips();
        }

        private void ShowChips()
        {
            if (m_UILogic.CurChpaterServInfo == null)
                return;

            if (antiqueChipsPanel == null)
                return;

            // Resets all chips before showing those earned. Example: eventId 3 maps to index 2,
            // shown only if Count exceeds 2 and rewardState is 2. Any other entry keeps
            // isAllComplete false, so SetFinished runs only when every entry qualified.
            antiqueChipsPanel.SetEmpty();
            bool isAllComplete = true;
            for (int i = 0; i < m_UILogic.CurChpaterServInfo.Count; ++i)
            {
                int index = m_UILogic.CurChpaterServInfo[i].eventId - 1;
                if (index < m_UILogic.CurChpaterServInfo.Count && m_UILogic.CurChpaterServInfo[i].rewardState == 2)
                {
                    //显示正常古董
                    antiqueChipsPanel.ShowChips(index);
                }
                else
                {
                    isAllComplete = false;
                }
            }

            if (isAllComplete)
            {
                //隐藏残渣                    
                antiqueChipsPanel.SetFinished();
            }
        }

        private void ReleaseAntiqueChips()
        {
            if (antiqueChipsPanel != null)
            {
                m_UILogic.RemovePanel(antiqueChipsPanel.gameObject);
                antiqueChipsPanel = null;
            }
        }

        private void ShowCommonActiveEffect()
        {
            if (this.chipsActiveCommonFx != null)
            {                                
                this.chipsActiveCommonFx.SetActive(false);
                // Hiding and re-showing the object makes its components go through OnEnable again,
                // so repeated activations start the effect over.
                this.LoadUiEffect(91101176, this.chipsActiveCommonFx.transform, ref this.ActiveCommonFxKey);
                this.chipsActiveCommonFx.SetActive(true);
            }
        }

        private void ShowActiveEffect(int nChapterId, int newEventId)
        {
            if (m_UILogic.CurTemplateData != null)
            {
                clipsCatchedIndex = newEventId - 1;
                // The serial is captured per call; if a second reward arrives, the first timer
                // sees a newer activeEffectSerial and skips OnEffectFinished.
                int effectSerial = ++activeEffectSerial;
                if (antiqueChipsOrder != null)
                {
                    // Any effect still playing from an earlier activation is returned to the pool
                    // before the new asset is requested.
                    PoolFactory.PoolEffect.Despawn(antiqueChipsOrder.transform);
                    antiqueChipsOrder = null;
                }
                m_UILogic.GetAsset(m_UILogic.CurTemplateData.antique_effect_path, (strPath, obj) =>
                {
                    GameObject newPrefab = obj as GameObject;
                    if (newPrefab == null)
                    {
                        return;
                    }

                    // The asset loads asynchronously, so the chapter is checked again; if the user
                    // turned the page meanwhile, nothing is spawned.
                    if (clipsCatchedIndex != -1 && nChapterId == m_UILogic.CurChapterId)
                    {
                        Transform effectTrans = PoolFactory.PoolEffect.Spawn(newPrefab.transform);
                        if (effectTrans != null && antiqueEffectRoot != null)
                        {
                            effectTrans.parent = antiqueEffectRoot;
                            effectTrans.localPosition = Vector3.zero;
                            effectTrans.localScale = Vector3.one;

                            antiqueChipsOrder = effectTrans.GetComponent<ChapterAntiqueChipsOrder>();
                            if (antiqueChipsOrder != null)
                            {
                                this.ShowCommonActiveEffect();
                                // The effect reports its own clip length for the chip, and that
                                // length sets when OnEffectFinished runs.
                                float clipTime = antiqueChipsOrder.ShowActiveEffectIndex(clipsCatchedIndex);
                                TimeCallBack.BeginForNormalCallBack(this, clipTime, aObj =>
                                {
                                    if (effectSerial == activeEffectSerial)
                                    {
                                        OnEffectFinished(aObj);
                                    }
                                });
                            }
                            else
                            {
                                PoolFactory.PoolEffect.Despawn(effectTrans);
                            }
                        }
                        else
                        {
                            if (effectTrans != null)
                            {
                                PoolFactory.PoolEffect.Despawn(effectTrans);
                            }
                        }
                    }
                    else
                    {
                        // Nothing was spawned, so nothing goes back to the pool.
                    }
                });
            }
        }

        private void OnEffectFinished(object iTarget)
        {
            if (antiqueChipsOrder != null)
            {
                PoolFactory.PoolEffect.Despawn(antiqueChipsOrder.transform);
                antiqueChipsOrder = null;
            }

            //判断是否需要更换新的残渣布景，判断依据某章节服务器返回奖品时有没有2
            var completeChapter = m_UILogic.CurChpaterServInfo.Find(i => i.rewardState != 2);
            if (completeChapter == null && m_UILogic.CurTemplateData != null)
            {
                m_UILogic.GetAsset(m_UILogic.CurTemplateData.antique_effect_path2, OnEffect2Loaded);
            }
        }

        private void OnEffect2Loaded(string strPath, UnityEngine.Object obj)
        {
            GameObject newPrefab = obj as GameObject;
            if (newPrefab == null)
            {
                return;
            }

            // Kept in antiqueEffect2Trans so ReleaseAntiqueEffect can return it to the pool;
            // without a mount root it is despawned at once and cleared.
            antiqueEffect2Trans = PoolFactory.PoolEffect.Spawn(newPrefab.transform);
            if (antiqueEffect2Trans != null && antiqueEffectRoot != null)
            {
                antiqueEffect2Trans.parent = antiqueEffectRoot;
                antiqueEffect2Trans.localPosition = Vector3.zero;
                antiqueEffect2Trans.localScale = Vector3.one;
            }
            else
            {
                if (antiqueEffect2Trans != null)
                {
                    PoolFactory.PoolEffect.Despawn(antiqueEffect2Trans);
                }
                antiqueEffect2Trans = null;
            }
        }

        private void ReleaseAntiqueEffect()
        {
            if (antiqueEffect2Trans != null)
            {
                PoolFactory.PoolEffect.Despawn(antiqueEffect2Trans);
                antiqueEffect2Trans = null;
            }
            if (antiqueChipsOrder != null)
            {
                PoolFactory.PoolEffect.Despawn(antiqueChipsOrder.transform);
                antiqueChipsOrder = null;
            }
        }

        private void TryClearEffect()
        {
            TimeCallBack.StopAllSelf(this);
            ReleaseAntiqueEffect();
        }

        private void SetPageFrame()
        {
            if (m_UILogic.CurChpaterServInfo == null)
            {
                return;
            }

            if (m_UILogic.CurTemplateData != null)
            {
                SetIcon(titleChapterNO, m_UILogic.CurTemplateData.chapter_name_pic_path);
                SetIcon(titleChapterName, m_UILogic.CurTemplateData.chapter_name_book_path);

                if (AntiqueName != null && m_UILogic.CurTemplateData.antique_item_obj != null)
                {
                    AntiqueName.text = m_UILogic.CurTemplateData.antique_item_obj.name;
                }

                // Example: template with 5 events and 3 server entries at state 2 shows "(3/5)".
                int n = 0;
                for (int i = 0; i < m_UILogic.CurChpaterServInfo.Count; ++i)
                {
                    if (m_UILogic.CurChpaterServInfo[i].rewardState == 2)
                    {
                        n += 1;
                    }
                }

                var chapterCount = m_UILogic.CurTemplateData.events_info.Length;
                if (TaskProcess != null)
                {
                    TaskProcess.text = string.Format("({0}/{1})", n, chapterCount);
                }
            }
        }
    }
}
