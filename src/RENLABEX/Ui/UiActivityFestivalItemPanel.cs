/*
 * Fills one festival vote entry from an ActivityFestivalVoteInfo and sends that entry's vote when
 * its button is clicked. SetData stores the info and sets the button and marker states from the
 * two success flags. When the MultiplyActiveId is found in the MultipactivedayData table, it also
 * fills the description, progress label, slider and texture from that row. The click handler reads
 * the stored info and the logic object cached in Init, so both Init and SetData must run before a
 * click.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;


namespace RENLABEX.Ui
{
    public class UiActivityFestivalItemPanel : NGUIDesignerBase
    {
        #region Components
        [SerializeField()]
        [Header("节日名字")]
        private UILabel uiFestivalNameLabel;
        [SerializeField()]
        [Header("节日描述")]
        private UILabel uiFestivalDesLabel;
        [SerializeField()]
        [Header("投票进度")]
        private UILabel uiFestivalProgressLabel;
        [SerializeField()]
        [Header("节日特效?")]
        private GameObject uiFestivalObj;
        [SerializeField()]
        [Header("节日Texture")]
        private UITexture uiFestivalTexture;
        [SerializeField()]
        [Header("投票进度条")]
        private UISlider uiFestivalSlider;
        [SerializeField()]
        [Header("投票按钮")]
        private GameObject uiVoteBtn;
        [SerializeField()]
        [Header("当前投票选项")]
        private GameObject uiCurObj;
        #endregion
        private ActivityFestivalVoteInfo m_CurVoteInfo;
        private UiActivityFestivalVoteLogic m_iLogc;
        public override void Init()
        {
            // The as-cast leaves m_iLogc null when the owning logic is another type, and
            // OnClickVoteBtn would then fail on its first dereference.
            m_iLogc = UiLogic as UiActivityFestivalVoteLogic;
            base.Init();
        }
        public override void Release()
        {
            m_CurVoteInfo=null;
            m_iLogc = null;
            base.Release();
        }
        public void SetData(ActivityFestivalVoteInfo voteInfo)
        {
            m_CurVoteInfo = voteInfo;
            uiVoteBtn.SetBtnGray(voteInfo.SuccessComplete);
            CommonDesigner.SetObjectVisable(uiCurObj,voteInfo.Successful);
            // The progress label shows only while neither Successful nor SuccessComplete is set.
            CommonDesigner.SetObjectVisable(uiFestivalProgressLabel, (!voteInfo.Successful && !voteInfo.SuccessComplete));
            MultipactivedayData _multipactiveDayData = null;
            // When the id is missing from the table, the labels, slider and texture keep whatever
            // an earlier SetData put there, but the click handler below is still attached.
            if (AData<MultipactivedayData>.Dict.TryGetValue(voteInfo.MultiplyActiveId, out _multipactiveDayData))
            {
                if (uiFestivalNameLabel!=null)
                {
                    uiFestivalNameLabel.text = string.Empty;
                }
                if (uiFestivalDesLabel!=null)
                {
                    uiFestivalDesLabel.text =CTools.GetTextByStrID(_multipactiveDayData.describe_id);
                }
                // The string is parsed with the invariant culture, so a value such as "0.25" reads
                // the same under any device locale; with 3 votes it gives 0.75 for the slider. A
                // null or non-numeric string makes float.Parse throw.
                var val= float.Parse(voteInfo.MultiplyActiveValue, System.Globalization.CultureInfo.InvariantCulture)*voteInfo.MultiplyActiveNum;
                if (uiFestivalProgressLabel!=null)
                {
                    uiFestivalProgressLabel.text = CTools.GetTextByStrID(90176724,voteInfo.MultiplyActiveNum.ToString());
                }
                if (uiFestivalSlider!=null)
                {
                    uiFestivalSlider.value = val;
                }
                DownLoadTheTexture(uiFestivalTexture, _multipactiveDayData.vote_URLpic);
            }
            uiVoteBtn.AddClickEvent(OnClickVoteBtn);

        }
        void OnClickVoteBtn(GameObject go)
        {
            m_iLogc.MoudlePlay.LogicActivityFestival.SendMultiplyActiveDayVote2626(m_CurVoteInfo.MultiplyActiveId);
        }
    }
}
