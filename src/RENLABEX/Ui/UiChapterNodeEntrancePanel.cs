/*
 * Shows one chapter entrance node in one of three states, filled from the ChapterData entry for
 * templateId. SetData stores the state and shows only the matching group of child objects. It also
 * plays the matching animator clip and hooks both buttons to OnClickBtn. SetOpen drives the change
 * from Opening to Opened through a timer keyed on openAnimTimeObj. A click on a closed node shows
 * the data's notice text; in any other state it raises OnClickEvt with templateId. Release undoes
 * the timer, the click handlers and the red point.
 */
using UnityEngine;
using UnityEngine.UI;
using LiteExtra;
using RENLABEX.Data;
using UnityEngine.Events;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiChapterNodeEntrancePanel : NGUIPanelBase
    {
        [Header("模板数据id")]
        public int templateId;

        public UILabel nameTxt;
        public UISprite markIcon;

        public UISprite nameIconOpened;
        public UISprite nameIconUnopened;

        public UILabel openCondition;

        public GameObject[] openNode;
        public GameObject[] unopenNode;
        public GameObject[] openingNode;

        public GameObject buttonGO;
        public GameObject buttonUnopen;

        public Animator stateAnimator;

        [HideInInspector]
        public State state;

        [Header("开启动画播放时间")]
        public float openAnimTime = 1.5f;
        /// <summary>
        /// Private key object for TimeCallBack, so StopAllSelf cancels only this panel's open timer
        /// and no other callbacks.
        /// </summary>
        private object openAnimTimeObj = new object();

        public UnityAction<int> OnClickEvt;

        private ChapterData chapterData;

        private UiCommonRedPointPanel redPoint;

        /// <summary>
        /// state is stored before the lookup, so when templateId has no ChapterData entry the new
        /// state still governs clicks, but nodes, texts, animation and handlers stay as they were.
        /// </summary>
        public void SetData(State state)
        {
            this.state = state;

            if(!ChapterData.Dict.TryGetValue(templateId, out this.chapterData))
            {
                return;
            }

            // Each group is active only for its own state, so with all three groups assigned,
            // exactly one of them is visible after the call.
            for (int i = 0; i < openNode.Length; ++i)
            {
                if(openNode[i] != null)
                {
                    openNode[i].SetActive(state == State.Opened);
                }
            }
            for (int i = 0; i < unopenNode.Length; ++i)
            {
                if (unopenNode[i] != null)
                {
                    unopenNode[i].SetActive(state == State.Closed);
                }
            }

            for (int i = 0; i < openingNode.Length; ++i)
            {
                if (openingNode[i] != null)
                {
                    openingNode[i].SetActive(state == State.Opening);
                }
            }

            // Name and mark are written only in Opened; in Closed or Opening they keep whatever an
            // earlier call left there.
            if (state == State.Opened)
            {
                if(nameTxt != null)
                {
                    nameTxt.text = chapterData.chapter_name_txt;
                }                

                SetIcon(markIcon, chapterData.chapter_mark_path);

            }


            if (openCondition != null)
            {
                openCondition.text = chapterData.unopen_txt;
            }

            // Clip per state: Opened plays "end", Closed "stand", Opening "work"; SetOpen with
            // animation plays "work" and then "end" once the timer fires.
            if (state == State.Opened)
            {
                if (stateAnimator)
                {
                    stateAnimator.Play("end");
                }
            }
            else if (state == State.Closed)
            {
                if (stateAnimator)
                {
                    stateAnimator.Play("stand");
                }
            }
            else if (state == State.Opening)
            {
                if (stateAnimator)
                {
                    stateAnimator.Play("work");
                }
            }

            // Both name icons get the same path; which one is seen depends on which state group
            // each sprite sits in.
            SetIcon(nameIconOpened, chapterData.chapter_name_map_path);
            SetIcon(nameIconUnopened, chapterData.chapter_name_map_path);

            if (buttonGO != null)
            {
                // Removing before adding keeps exactly one subscription even though SetData runs
                // repeatedly, for example twice per animated SetOpen.
                UIEventListener.Get(buttonGO).onClick -= OnClickBtn;
                UIEventListener.Get(buttonGO).onClick += OnClickBtn;

                this.redPoint = buttonGO.GetComponent<UiCommonRedPointPanel>();
                if(this.redPoint != null)
                {
                    // The cast assumes this panel's UiLogic is a UiChapterProgressMainLogic; any
                    // other logic type throws InvalidCastException here.
                    this.redPoint.Init(((UiChapterProgressMainLogic)UiLogic).MoudlePlay, (RedPointFunctionType)this.redPoint.m_nRedPointId);
                }
                
            }

            if (buttonUnopen != null)
            {
                UIEventListener.Get(buttonUnopen).onClick -= OnClickBtn;
                UIEventListener.Get(buttonUnopen).onClick += OnClickBtn;
            }
        }

        /// <summary>
        /// With bPlayAnim the node shows Opening now and Opened after openAnimTime seconds (1.5 by
        /// default). Stopping first means a second call restarts the wait instead of queuing a
        /// second callback. Without animation, any pending timer is cancelled before switching
        /// straight to Opened.
        /// </summary>
        public void SetOpen(bool bPlayAnim)
        {
            if (bPlayAnim)
            {
                this.SetData(State.Opening);
                TimeCallBack.StopAllSelf(openAnimTimeObj);
                TimeCallBack.BeginForNormalCallBack(openAnimTimeObj, openAnimTime, (obj) => 
                {                    
                    SetData(State.Opened);
                });
            }
            else
            {
                TimeCallBack.StopAllSelf(openAnimTimeObj);
                SetData(State.Opened);
            }
        }

        public enum State
        {
            Closed,
            Opening,
            Opened,
            /// <summary>
            /// Open is an alias with the same value as Opened, so both compare equal in every state
            /// check.
            /// </summary>
            Open = Opened,
        }

        /// <summary>
        /// Only Closed is blocked; clicks in Opening as well as Opened reach OnClickEvt.
        /// </summary>
        private void OnClickBtn(GameObject go)
        {
            if (state == State.Closed)
            {
                if(this.chapterData != null)
                {
                    CGameMaster.Instance.UICommonNotice.ShowNotice(this.chapterData.unopen_show_txt);
                }
                
                return;
            }

            if (OnClickEvt != null)
            {
                OnClickEvt.Invoke(templateId);
            }
        }

        /// <summary>
        /// The timer is stopped first so a pending open callback cannot call SetData on a released
        /// panel.
        /// </summary>
        public override void Release()
        {
            TimeCallBack.StopAllSelf(openAnimTimeObj);
            if (openCondition != null)
            {
                openCondition.text = string.Empty;
            }
            if (buttonGO != null)
            {
                UIEventListener.Get(buttonGO).onClick -= OnClickBtn;
            }
            if (buttonUnopen != null)
            {
                UIEventListener.Get(buttonUnopen).onClick -= OnClickBtn;
            }

            if(this.redPoint != null)
            {
                this.redPoint.Release();
            }

            base.Release();
        }
    }
}
