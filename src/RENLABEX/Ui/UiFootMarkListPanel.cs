/*
 * Shows one footprint entry in the footprint list. Setup stores the footprint record and click
 * callback, then RefreshStatus sets the icon graying, the in-use label, the unlock hint and the
 * question-mark sprite from the record and from UiFootMarkMainLogic. The panel needs its UiLogic
 * set and Init called before Setup, because RefreshStatus reads both the logic and the record. A
 * click on the collider, or a call to Set, passes the record and this panel to the callback.
 * IsCanClick lets the receiver reject a locked type 2 footprint, and in that case it shows a
 * notice instead.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiFootMarkListPanel : UiItemCommonPanelBase
    {

        [SerializeField]
        [Tooltip("足迹图标")]
        private RenlabexUISprite m_aIcon;

        [SerializeField]
        [Tooltip("可解锁的提示")]
        private GameObject m_aCanUnLockHint;

        [SerializeField]
        [Tooltip("使用中的提示")]
        private GameObject m_aUseHint;

        [SerializeField]
        [Tooltip("点击碰撞")]
        private GameObject m_aCollider;

        [SerializeField]
        [Tooltip("UIToggle")]
        private UIToggle m_uiToggle;

        [SerializeField]
        [Tooltip("未解锁问号sprite")]
        private RenlabexUISprite m_uiSptiteNoLockSprite;

        [SerializeField]
        [Tooltip("足迹品质bg")]
        private RenlabexUISprite m_uiSpriteQualityBg;

        [SerializeField]
        [Tooltip("足迹阶数")]
        private UILabel m_uiFootMarkGrade;

        public delegate void DelegateClick(CFootMarkInfo aFootMark, UiFootMarkListPanel panel);

        /// <summary>
        /// Cast from UiLogic in Init. RefreshStatus and IsCanClick dereference it, so the panel
        /// needs a UiFootMarkMainLogic.
        /// </summary>
        private UiFootMarkMainLogic m_aLogic;

        /// <summary>
        /// True when the grade after this footprint's grade names this footprint as its
        /// dis_mountbase. SetNextGrateFootMark sets it and leaves it unchanged when that next grade
        /// has no record. It keeps the icon of a locked type 1 footprint visible and lets a locked
        /// type 2 footprint pass IsCanClick.
        /// </summary>
        private bool m_bIsNextGrade;

        private DelegateClick m_aEvent;

        private CFootMarkInfo m_aFootMark;

        private FootMarkGradeData m_aNextGradeData;
        
        public override void Init()
        {
            base.Init();
            m_aLogic = this.UiLogic as UiFootMarkMainLogic;
            // Init runs before any record is stored, so these calls only reset the visuals. With
            // no record, SetupUse just activates the use hint and leaves the grade label
            // untouched.
            SetupUse(false);
            SetupOpen(true);
            SetupUnLock(false);
            m_bIsNextGrade = false;
            ToolsForUI.AddClickEvent(m_aCollider, OnClick);
            SetFootMarkUnLock(false);
            SetToggleState(false);
        }

        public override void Release()
        {
            // Turns the toggle off before the base release so the panel does not keep a selected
            // look.
            SetToggleState(false);
            base.Release();
        }
        
        private void OnClick(GameObject go)
        {
            if (m_aEvent != null)
            {
                m_aEvent(m_aFootMark, this);
            }
        }

        /// <summary>
        /// Returns false only when all of these hold: the FootMarkData for FootMarkId is type 2,
        /// the footprint is not open, it is not the next grade, no unlock item is held, and its
        /// grade record exists. In that case it shows a notice built from a format text with the
        /// grade name inserted, and clears the toggle. Every other case returns true, including a
        /// locked type 1 footprint.
        /// </summary>
        public bool IsCanClick()
        {

            FootMarkData _footMarkInfo = AData<FootMarkData>.Dict[m_aFootMark.FootMarkId];
            if (_footMarkInfo != null
                && _footMarkInfo.footMarkType == 2)
            {
                if (m_aFootMark.Open == false
                    && !m_bIsNextGrade)
                {
                    if (m_aFootMark.bCanUnLock == false)
                    {
                        FootMarkGradeData _footMarkGradeData = AData<FootMarkGradeData>.Dict[m_aFootMark.CurFootMarkData.grade_id];
                        if (_footMarkGradeData != null)
                        {
                            m_aLogic.MoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90176021), CTools.GetTextByStrID(_footMarkGradeData.name_id)));
                            SetToggleState(false);
                            return false;
                        }   
                    }
                }
            }

            return true;

        }

        public void SetToggleState(bool IsTrue)
        {
            if (m_uiToggle != null)
            {
                m_uiToggle.Set(IsTrue);
            }
        }

        public CFootMarkInfo FootMark
        {
            get
            {
                return m_aFootMark;
            }
        }

        /// <summary>
        /// Sets or clears the toggle, then fires the click callback just as a real click would, so
        /// the receiver still runs its IsCanClick check.
        /// </summary>
        public void Set(bool bSet)
        {
            SetToggleState(bSet);
            OnClick(m_aCollider);
        }

        public void Setup(CFootMarkInfo footMarkInfo, DelegateClick dl)
        {
            // A null record, or one with no CurFootMarkData, is ignored and the previous record
            // and callback stay in place.
            if (footMarkInfo == null || footMarkInfo.CurFootMarkData == null)
                return;


            this.m_aFootMark = footMarkInfo;
            this.m_aEvent = dl;

            if (m_uiSpriteQualityBg != null)
            {
                ItemBaseData _iTmpItem = null;
                AData<ItemBaseData>.Dict.TryGetValue(footMarkInfo.CurFootMarkData.item_id, out _iTmpItem);
                if (_iTmpItem != null)
                {
                    // The quality background is set to quality 1 whenever the item record exists;
                    // none of the item's fields are read.
                    SetQualityIcon(m_uiSpriteQualityBg, 1);
                }
                m_uiSpriteQualityBg.gray = !footMarkInfo.Open;
            }


            RefreshStatus();
        }

        /// <summary>
        /// When in use, the grade label shows text 90095376 inside markup. Otherwise a type 1
        /// footprint (judged by CurFootMarkData) shows its grade name, and any other type hides the
        /// hint and clears the label. The hint is activated first, so it stays visible in the
        /// in-use and type 1 cases.
        /// </summary>
        private void SetupUse(bool bUse)
        {
            if (m_aUseHint != null)
            {
                m_aUseHint.SetActive(true);
                if (bUse == true)
                {
                    if (m_uiFootMarkGrade != null)
                    {
                        m_uiFootMarkGrade.text = "[1ff634]" + CTools.GetTextByStrID(90095376) + "[-]";
                    }
                }
                else
                {
                    if (m_uiFootMarkGrade != null && m_aFootMark != null)
                    {
                        if (m_aFootMark.CurFootMarkData.footMarkType == 1)
                        {
                            FootMarkGradeData _iTemFootMarkGradeData = null;
                            AData<FootMarkGradeData>.Dict.TryGetValue(m_aFootMark.CurFootMarkData.grade_id, out _iTemFootMarkGradeData);
                            if (_iTemFootMarkGradeData != null)
                            {
                                m_uiFootMarkGrade.text = CTools.GetTextByStrID(_iTemFootMarkGradeData.name_id);
                            }
                        }
                        else
                        {
                            m_aUseHint.SetActive(false);
                            m_uiFootMarkGrade.text = string.Empty;
                        }
                    }
                }
            }
        }

        private void SetupOpen(bool bOpen)
        {
            
            if (m_aIcon != null)
            {
                m_aIcon.gray = !bOpen;
            }
        }

        /// <summary>
        /// 设置可解锁
        /// </summary>
        private void SetupUnLock(bool bUnLockHint)
        {
            if (m_aCanUnLockHint != null)
            {
                m_aCanUnLockHint.SetActive(bUnLockHint);
            }
        }

        private void SetFootMarkUnLock(bool bUnLock)
        {
            if(m_uiSptiteNoLockSprite != null)
            {
                m_uiSptiteNoLockSprite.gameObject.SetActive(bUnLock);
            }
        }
        /// <summary>
        /// Looks up the grade record at nGrateId + 1; for example, grade 3 looks up grade 4, and
        /// the flag is true if grade 4's dis_mountbase equals nFootMarkId. The icon is then set by
        /// FootMarkData type: type 1 hides it only when the footprint is closed and not the next
        /// grade, and type 2 always shows it. The question-mark sprite appears only for a type 1
        /// footprint that is closed, not the next grade, and has no unlock item.
        /// </summary>
        private void SetNextGrateFootMark(int nFootMarkId, int nGrateId, bool bIsCanUnLock)
        {
            int _nNextLevelId = nGrateId + 1;
            FootMarkGradeData _iFootMarkGradeData = null;
            AData<FootMarkGradeData>.Dict.TryGetValue(_nNextLevelId, out _iFootMarkGradeData);

            if (_iFootMarkGradeData != null)
            {
                m_aNextGradeData = _iFootMarkGradeData;
                m_bIsNextGrade = nFootMarkId == _iFootMarkGradeData.dis_mountbase;
            }

            FootMarkData _iFootMarkData = AData<FootMarkData>.Dict[nFootMarkId];
            if (_iFootMarkData != null)
            {
                if (m_aIcon != null)
                {
                    if (_iFootMarkData.footMarkType == 1)
                    {
                        if (!m_bIsNextGrade && !m_aFootMark.Open)
                        {
                            m_aIcon.gameObject.SetActive(false); ;
                        }
                        else
                        {
                            m_aIcon.gameObject.SetActive(true);
                            if (m_aIcon != null)
                            {
                                SetIcon(m_aIcon, m_aFootMark.CurFootMarkData.pic_id);
                            }
                        }
                    }
                    else if (_iFootMarkData.footMarkType == 2)
                    {
                        m_aIcon.gameObject.SetActive(true);
                        if (m_aIcon != null)
                        {
                            SetIcon(m_aIcon, m_aFootMark.CurFootMarkData.pic_id);
                        }
                    }
                }

                if (m_uiSptiteNoLockSprite != null)
                {
                    {
                        if (!bIsCanUnLock)
                        {
                            if (_iFootMarkData.footMarkType == 1)
                            {
                                SetFootMarkUnLock(!m_aFootMark.Open && !m_bIsNextGrade);
                            }
                            else if (_iFootMarkData.footMarkType == 2)
                            {
                                SetFootMarkUnLock(false);
                            }
                        }
                        else
                        {
                            // Holding an unlock item turns the icon back on even where the type 1
                            // branch above hid it.
                            if (m_aIcon != null)
                            {
                                m_aIcon.gameObject.SetActive(true);
                                SetIcon(m_aIcon, m_aFootMark.CurFootMarkData.pic_id);
                            }
                            SetFootMarkUnLock(false);
                        }
                    }
                }
            }
        }

        private void SetMountIcon()
        {
            m_aIcon.gameObject.SetActive(true);
            if(m_aIcon != null)
            {
                SetIcon(m_aIcon, m_aFootMark.CurFootMarkData.pic_id);
            }
        }
        public void RefreshStatus()
        {
            bool bCanUnLock = m_aLogic.HaveUnLockItem(m_aFootMark.FootMarkId);
            SetupOpen(m_aFootMark.Open);
            SetupUse(m_aLogic.IsFootMarkUse(m_aFootMark.FootMarkId));
            // The unlock hint appears only for a closed footprint whose unlock item is held.
            SetupUnLock(!m_aFootMark.Open && bCanUnLock); 
            // The icon and the question-mark sprite depend on whether this footprint is the next
            // grade.
            SetNextGrateFootMark(m_aFootMark.FootMarkId, m_aFootMark.CurFootMarkData.grade_id, bCanUnLock);
        }
    }
}
