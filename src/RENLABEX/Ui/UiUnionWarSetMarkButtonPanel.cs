/*
 * Holds one mark button: a toggle with an icon, a label that says whether it is marked, and the
 * mark index it was set up with. SetUp fills it from a mark config entry and SetMarkText switches
 * the label, while Release clears the index and the label.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using UnityEngine;

    [BomberUiPanelEditor]
    public class UiUnionWarSetMarkButtonPanel : NGUIPanelBase
    {
        [SerializeField][Tooltip("按键Icon")]
        private UISprite uiIconSprite;
        [SerializeField][Tooltip("是否已标记")]
        private UILabel uiIsMark;
        [SerializeField][Tooltip("点击UIToggle")]
        public UIToggle aObjToggle;
        private int m_nMarkIndex;

        public UiUnionWarSetMarkButtonPanel()
        {
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            this.m_nMarkIndex = 0;
            if (this.uiIsMark != null)
            {
                this.uiIsMark.text = string.Empty;
            }
            base.Release();
        }

        private string GetTextById(int nTextId)
        {
            // Returns an empty string for an id that is missing from the text table, instead of
            // throwing.
            if (!LiteExtra.AData<TxtData>.Dict.ContainsKey(nTextId))
            {
                return string.Empty;
            }
            return LiteExtra.AData<TxtData>.Dict[nTextId].Txt;
        }

        public void SetMarkText(bool isMarked)
        {
            // Picks one of two text ids by isMarked; the label becomes empty when that id is
            // missing.
            if (this.uiIsMark != null)
            {
                if (isMarked)
                {
                    this.uiIsMark.text = this.GetTextById(90099674);
                }
                else
                {
                    this.uiIsMark.text = this.GetTextById(90099675);
                }
            }
        }

        public void SetUp(UnionWarMarkConfigInfo _info)
        {
            if (_info != null)
            {
                // NGUI toggles that share a non-zero group act as radio buttons, so every button
                // set up here is exclusive with the others in group 14. A null info leaves the
                // button unchanged.
                this.aObjToggle.group = 14;
                this.m_nMarkIndex = _info.nMarkIndex;
                this.SetIcon(this.uiIconSprite, _info.aMarkImg, null, false);
                this.aObjToggle.startsActive = false;
            }
        }

        /// <summary>
        /// Zero before any SetUp and after Release.
        /// </summary>
        public int MarkIndex
        {
            get
            {
                return this.m_nMarkIndex;
            }
        }
    }
}
