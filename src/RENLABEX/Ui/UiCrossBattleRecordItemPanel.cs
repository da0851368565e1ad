/*
 * One record row that copies a record's time and content strings into its two labels. SetData does
 * nothing for a null record, so the labels keep their previous text. Labels that are not assigned
 * are skipped. Init and Release only forward to the base class.
 */
namespace RENLABEX.Ui
{
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class UiCrossBattleRecordItemPanel : NGUIPanelBase
    {
        [Header("记录时间")]
        [SerializeField]
        private UILabel m_uiTimeLabel;
        [Header("记录内容")]
        [SerializeField]
        private UILabel m_uiContentLabel;

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        public void SetData(CCrossBattleItemRecord info)
        {
            if (info != null)
            {
                if (this.m_uiTimeLabel != null)
                {
                    this.m_uiTimeLabel.text = info.StrTime;
                }
                if (this.m_uiContentLabel != null)
                {
                    this.m_uiContentLabel.text = info.StrItem;
                }
            }
        }
    }
}
