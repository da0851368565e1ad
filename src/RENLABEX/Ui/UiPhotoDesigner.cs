/*
 * Runs a find-the-spot puzzle on a looping video. Init creates a render texture, plays the logic's
 * movie into it in a loop and shows it on both the photo texture and the zoom texture. A click on
 * the photo maps to one of nine grid regions and marks that region's anchor. The confirm button
 * then starts the StartZoom coroutine: it shows the magnifier, asks the logic whether the region
 * is right, shows a success or fail tip with a sound and, after a pause, reports the choice and
 * reveals the correct-region effect. m_bExploing blocks new input while the coroutine runs, and
 * Update keeps the zoom texture on the selected anchor.
 */
namespace RENLABEX.Ui
{
    using System.Collections;
    using UnityEngine;

    public class UiPhotoDesigner : NGUIDesignerBase
    {
        public GameObject m_objCollider;
        public GameObject m_objSure;
        public UITexture m_uiTexture;
        /// <summary>
        /// Index 0 holds the success tip tween and index 1 the fail tip tween; Init and StartZoom
        /// use them in that order.
        /// </summary>
        public TweenPosition[] m_TishiTweenPosition = new TweenPosition[2];
        public TweenColor[] m_TishiTweenColor = new TweenColor[2];
        public Transform m_trsSelect;
        /// <summary>
        /// Anchors for the nine grid regions in region order: region n uses index n - 1 (see
        /// GetTrsByRegion). OnLoaded also needs index 0 to exist.
        /// </summary>
        public Transform[] m_arrTrsSelectPos;
        public Transform m_fangdajing;
        public Animator m_fangdajingAMT;
        public UITexture m_ZoomTexture;
        public UILabel m_uiLabelSuccess;
        public UILabel m_uiLabelLose;
        [SerializeField, Header("照片说明")]
        private UILabel m_uiDescription;
        /// <summary>
        /// Instance of the correct-region effect. OnLoaded creates it after the asynchronous load,
        /// and Release destroys it.
        /// </summary>
        private GameObject m_trsSuccess;
        /// <summary>
        /// Region of the latest photo click, from 1 to 9 for a point inside the grid. StartZoom
        /// passes it to both Success and Select.
        /// </summary>
        private int m_nLastSelctRegion;
        /// <summary>
        /// Created once in Init and destroyed in OnDestroy.
        /// </summary>
        private RenderTexture m_aRenderTexture;
        /// <summary>
        /// Anchor of the latest selection; Update follows it while it is set.
        /// </summary>
        private Transform m_trs;
        private UiPhotoLogic m_uiPhotoLogic;
        private Game.CAudioHelper m_uiAudioPhoto;
        /// <summary>
        /// True from the confirm click until StartZoom ends its 3 second wait. While it is set,
        /// photo clicks and further confirms are ignored.
        /// </summary>
        private bool m_bExploing = false;
        /// <summary>
        /// Source data key of the correct-region effect loaded in Init.
        /// </summary>
        private int m_iRightPosEffectId = 91101059;

        public override void Init()
        {
            base.Init();
            this.m_bExploing = false;
            if (base.UiLogic != null)
            {
                this.m_uiPhotoLogic = (UiPhotoLogic)base.UiLogic;
            }
            if (this.m_objCollider != null)
            {
                this.AddClickEvent(this.m_objCollider, new UIEventListener.VoidDelegate(this.OnClickPhoto));
            }
            if (this.m_trsSelect != null)
            {
                this.m_trsSelect.gameObject.SetActive(false);
            }
            if (this.m_objSure != null)
            {
                this.AddClickEvent(this.m_objSure, new UIEventListener.VoidDelegate(this.OnClickSure));
            }
            if (null == this.m_aRenderTexture)
            {
                // The render texture takes the photo widget's width and height, with a 24-bit
                // depth buffer.
                this.m_aRenderTexture = new RenderTexture(this.m_uiTexture.width, this.m_uiTexture.height, 0x18, RenderTextureFormat.ARGB32);
            }
            // The effect is loaded only while no instance exists and only when the source table
            // has an entry for its key. OnLoaded receives the result.
            if (null == this.m_trsSuccess && LiteExtra.AData<Data.SourceData>.Dict.ContainsKey(this.m_iRightPosEffectId))
            {
                Engine.ResourceManager.Instance.LoadResource(LiteExtra.AData<Data.SourceData>.Dict[this.m_iRightPosEffectId].SourcePath, Engine.ResourceManager.E_ResourcePersistType.Scene, new Engine.ResourceManager.DelegateResourceLoaded(this.OnLoaded), null, false, Engine.ResourceManager.E_LoadPRI.PRI_13, false);
            }
            // The texture is cleared before the movie starts. The same render texture then goes to
            // both the photo widget and the zoom widget, so the looping movie appears in both.
            ToolsForUI.ClearTexture(this.m_aRenderTexture);
            this.m_uiTexture.mainTexture = this.m_aRenderTexture;
            this.m_ZoomTexture.mainTexture = this.m_aRenderTexture;
            Engine.Movie.MoviePlayerManager.Instance.Play((this.UiLogic as UiPhotoLogic).SourcePath, Engine.Movie.E_PlayType.LOOP, this.m_aRenderTexture);
            this.m_fangdajing.gameObject.SetActive(false);
            // Both tips start hidden and rewound to their from position, so a later PlayForward
            // starts at the beginning.
            if (this.m_TishiTweenPosition[0] != null)
            {
                this.m_TishiTweenPosition[0].gameObject.SetActive(false);
                this.m_TishiTweenPosition[0].transform.localPosition = this.m_TishiTweenPosition[0].from;
                this.m_TishiTweenPosition[0].ResetToBeginning();
            }
            if (null != this.m_TishiTweenPosition[1])
            {
                this.m_TishiTweenPosition[1].gameObject.SetActive(false);
                this.m_TishiTweenPosition[1].transform.localPosition = this.m_TishiTweenPosition[1].from;
                this.m_TishiTweenPosition[1].ResetToBeginning();
            }
            // When the logic has no description tip, the label keeps its authored text.
            if ((this.m_uiDescription != null) && (this.m_uiPhotoLogic.GetPhotoTips(E_TipsType.Description) != null))
            {
                this.m_uiDescription.text = this.m_uiPhotoLogic.GetPhotoTips(E_TipsType.Description);
            }
        }

        /// <summary>
        /// Releases the render texture and cancels any timed callbacks registered by this object.
        /// </summary>
        private void OnDestroy()
        {
            if (this.m_aRenderTexture != null)
            {
                Object.Destroy(this.m_aRenderTexture);
                this.m_aRenderTexture = null;
            }
            TimeCallBack.StopAllSelf(this);
        }

        /// <summary>
        /// Splits the photo widget's local space into a 3 by 3 grid and returns row * 3 + column,
        /// with columns 1 to 3 and rows 0 to 2, so points inside give regions 1 to 9. Example: a
        /// 300 by 300 widget has 100-unit cells, and the local point (150, 250) falls in column 2
        /// and row 2, giving region 2 * 3 + 2 = 8. A point on a boundary belongs to the lower cell,
        /// so x = 100 is column 1.
        /// </summary>
        private int GetRegionByPos(Vector3 v3)
        {
            float num = ((float) this.m_uiTexture.width) / 3f;
            float num2 = ((float) this.m_uiTexture.height) / 3f;
            int num3 = 0;
            if ((v3.x > 0f) && (v3.x <= num))
            {
                num3 = 1;
            }
            else if ((v3.x > num) && (v3.x <= (num * 2f)))
            {
                num3 = 2;
            }
            else if (v3.x <= this.m_uiTexture.width)
            {
                num3 = 3;
            }
            int num4 = 0;
            if ((v3.y > 0f) && (v3.y <= num2))
            {
                num4 = 0;
            }
            else if ((v3.y > num2) && (v3.y <= (num2 * 2f)))
            {
                num4 = 1;
            }
            else if (v3.y <= this.m_uiTexture.height)
            {
                num4 = 2;
            }
            return ((num4 * 3) + num3);
        }

        /// <summary>
        /// Maps a 1-based region to its anchor. It returns null when no anchor array exists or no
        /// index matches, so callers check for null.
        /// </summary>
        private Transform GetTrsByRegion(int nRegion)
        {
            if (this.m_arrTrsSelectPos == null)
            {
                return null;
            }
            nRegion -= 1;
            if ((nRegion >= 0) && (nRegion < this.m_arrTrsSelectPos.Length))
            {
                return this.m_arrTrsSelectPos[nRegion];
            }
            return null;
        }

        private void OnClickPhoto(GameObject go)
        {
            // Clicks are ignored while the zoom sequence runs or when no selection marker exists.
            if (this.m_bExploing || (this.m_trsSelect == null))
            {
                return;
            }
            // The mouse position goes from screen space to world space through the NGUI camera. It
            // then goes into the photo widget's local space, which is the space GetRegionByPos
            // measures in.
            Vector3 vector = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
            vector = this.m_uiTexture.transform.worldToLocalMatrix.MultiplyPoint(vector);
            this.m_nLastSelctRegion = this.GetRegionByPos(vector);
            this.m_trs = this.GetTrsByRegion(this.m_nLastSelctRegion);
            if (this.m_trs != null)
            {
                // Reparenting the marker under the anchor and zeroing its local position and scale
                // puts it exactly on that region.
                this.m_trsSelect.parent = this.m_trs;
                this.m_trsSelect.localPosition = Vector3.zero;
                this.m_trsSelect.localScale = Vector3.one;
                this.m_trsSelect.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Needs m_uiPhotoLogic from Init. The flag is set before the coroutine starts, so a
        /// repeated confirm cannot start a second sequence.
        /// </summary>
        private void OnClickSure(GameObject go)
        {
            if (this.m_uiPhotoLogic == null)
            {
                return;
            }
            if (!this.m_bExploing)
            {
                this.m_bExploing = true;
                base.StartCoroutine(this.StartZoom());
            }
        }

        /// <summary>
        /// Timeline: the magnifier shows at the marker for 2 seconds, a step skipped without
        /// waiting when there is no magnifier. The result tip follows, then 3 more seconds pass
        /// before Select is called and input unlocks.
        /// </summary>
        private IEnumerator StartZoom()
        {
            if (this.m_fangdajing != null)
            {
                this.m_fangdajing.gameObject.SetActive(true);
                if (this.m_trsSelect != null)
                {
                    this.m_fangdajing.position = this.m_trsSelect.position;
                }
                yield return new WaitForSeconds(2f);
                this.m_fangdajing.gameObject.SetActive(false);
            }
            UiPhotoLogic uiLogic = this.UiLogic as UiPhotoLogic;
            // Success decides the branch from the last clicked region. The success branch hides
            // the correct-region effect before its tip plays.
            if (uiLogic.Success(this.m_nLastSelctRegion))
            {
                if (this.m_uiLabelSuccess != null)
                {
                    this.m_uiLabelSuccess.text = this.m_uiPhotoLogic.GetPhotoTips(E_TipsType.SUCCESS_TIPS);
                }
                if (this.m_trsSuccess != null)
                {
                    this.m_trsSuccess.SetActive(false);
                }
                // The previous result sound is destroyed first, so success and fail sounds never
                // overlap.
                this.StopVioce();
                this.m_uiAudioPhoto = this.m_uiPhotoLogic.MoudlePlay.Master.AudioPlay.Play(91900294, Game.CLogicAudioPlay.AudioType.AUDIO_3D, null);
                if (null != this.m_TishiTweenPosition[0])
                {
                    this.m_TishiTweenPosition[0].gameObject.SetActive(true);
                    // Setting the position to the tween's from value and rewinding it before
                    // PlayForward replays the tip from its start on every attempt.
                    this.m_TishiTweenPosition[0].transform.localPosition = this.m_TishiTweenPosition[0].from;
                    this.m_TishiTweenPosition[0].ResetToBeginning();
                    this.m_TishiTweenPosition[0].PlayForward();
                }

                if (null != this.m_TishiTweenColor[0])
                {
                    this.m_TishiTweenColor[0].ResetToBeginning();
                    this.m_TishiTweenColor[0].PlayForward();
                }
            }
            else
            {
                if (this.m_uiLabelLose != null)
                {
                    this.m_uiLabelLose.text = this.m_uiPhotoLogic.GetPhotoTips(E_TipsType.Fail);
                }
                this.StopVioce();
                this.m_uiAudioPhoto = this.m_uiPhotoLogic.MoudlePlay.Master.AudioPlay.Play(91900295, Game.CLogicAudioPlay.AudioType.AUDIO_3D, null);
                if (this.m_TishiTweenPosition[1] != null)
                {
                    this.m_TishiTweenPosition[1].gameObject.SetActive(true);
                    this.m_TishiTweenPosition[1].transform.localPosition = this.m_TishiTweenPosition[1].from;
                    this.m_TishiTweenPosition[1].ResetToBeginning();
                    this.m_TishiTweenPosition[1].PlayForward();
                }
                if (this.m_TishiTweenColor[1] != null)
                {
                    this.m_TishiTweenColor[1].ResetToBeginning();
                    this.m_TishiTweenColor[1].PlayForward();
                }
            }
            yield return new WaitForSeconds(3f);
            uiLogic.Select(this.m_nLastSelctRegion);
            this.m_bExploing = false;
            // The effect is moved and shown only if it has loaded and is currently hidden;
            // Int_GetRightRegion returning -1 leaves it hidden. After a success the branch above
            // has hidden it, so this step places it on the correct region again.
            if ((this.m_trsSuccess != null) && !this.m_trsSuccess.gameObject.activeSelf)
            {
                int region = uiLogic.Int_GetRightRegion();
                if (region != -1)
                {
                    Transform trsByRegion = this.GetTrsByRegion(region);
                    if (trsByRegion != null)
                    {
                        this.m_trsSuccess.transform.parent = trsByRegion;
                        this.m_trsSuccess.transform.localPosition = Vector3.zero;
                        this.m_trsSuccess.transform.localScale = Vector3.one;
                        this.m_trsSuccess.gameObject.SetActive(true);
                    }
                }
            }
            yield return null;
        }

        /// <summary>
        /// Destroys the current result sound, if any, and clears the reference, so a second call
        /// does nothing.
        /// </summary>
        private void StopVioce()
        {
            if (null != this.m_uiAudioPhoto)
            {
                this.m_uiAudioPhoto.Destory();
                this.m_uiAudioPhoto = null;
            }
        }

        /// <summary>
        /// Stops the result sound and destroys the effect instance before the base release.
        /// </summary>
        public override void Release()
        {
            this.StopVioce();
            if (null != this.m_trsSuccess)
            {
                Object.Destroy(this.m_trsSuccess);
                this.m_trsSuccess = null;
            }
            base.Release();
        }
        /// <summary>
        /// Each frame, while a selection exists, the zoom texture moves onto the anchor's world
        /// position. It is then shifted back by 1.5 times the sum of the anchor's and its parent's
        /// local positions, minus (6, 23, 0). Example: an anchor at local (10, 0, 0) under a parent
        /// at (20, 0, 0) gives (30, 0, 0) * 1.5 - (6, 23, 0) = (39, -23, 0), which is subtracted
        /// from the local position.
        /// </summary>
        private void Update()
        {
            // Unity's bool conversion is false for an unset or destroyed transform.
            if ((bool)this.m_trs && (this.m_ZoomTexture != null))
            {
                this.m_ZoomTexture.transform.position = this.m_trs.transform.position;
                this.m_ZoomTexture.transform.localPosition -= (this.m_trs.localPosition + this.m_trs.parent.localPosition) * 1.5f - new Vector3(6f, 23f, 0f);
            }
            // Touch on the NGUI handler is re-enabled on every frame this component updates.
            Main.Instance.NGUIHandler.EnableTouch(true);
        }

        /// <summary>
        /// Instantiates the loaded effect under the first anchor, with zero local position and unit
        /// scale. It stays hidden until StartZoom shows it on the correct region.
        /// </summary>
        private void OnLoaded(string strPath, Object obj)
        {
            if (obj != null)
            {
                this.m_trsSuccess = Object.Instantiate(obj) as GameObject;
                this.m_trsSuccess.transform.parent = this.m_arrTrsSelectPos[0];
                this.m_trsSuccess.transform.localScale = Vector3.one;
                this.m_trsSuccess.transform.localPosition = Vector3.zero;
                this.m_trsSuccess.SetActive(false);
            }
            else
            {
                Debug.Log("照片正确位置特效为null");
            }
        }
    }
}
