/*
 * Shows one team peculiarity: its name, icon, the current effect, and either the next unlockable
 * entry or a max-level notice. SetUp looks the entry up by ID and compares its unlock level with
 * the team level. A locked entry moves its own level and tips into the "next" block; an unlocked
 * one shows them as current and then follows nNextOpenPeculiarityID to fill the "next" block.
 * SetNextSwitch makes the next block and the max-level block mutually exclusive. Init must run
 * first, because SetUp returns at once while m_iUiLogic is null.
 */
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMyDragonTeamDetailsPeculiarityPanel : NGUIPanelBase
    {
        [Header("上面等级")]
        [SerializeField]
        [Tooltip("当前等级")]
        private UILabel m_uiNewLevel;

        [SerializeField]
        [Tooltip("当前属性")]
        private UILabel m_uiNewProperty;

        [SerializeField]
        [Tooltip("当前属性开关")]
        private GameObject m_uiNewPropertySwitch;

        [SerializeField]
        [Tooltip("当前等级不足以开启特权")]
        private UILabel m_uiUnOpenPropertyTips;


        [Header("下面等级")]
        [SerializeField]
        [Tooltip("下一等级")]
        private UILabel m_uiNextLevelLv;

        [SerializeField]
        [Tooltip("下一等级属性")]
        private UILabel m_uiNextLevelProperty;

        [SerializeField]
        [Tooltip("下一等级开启要求")]
        private UILabel m_uiNextOpenLevelPropertyOpen;

        [SerializeField]
        [Tooltip("下一等级是否显示的开关")]
        private GameObject m_uiNextOpenSwitch;

        [SerializeField]
        [Tooltip("此特权满级的开关")]
        private GameObject m_uiMaxLevelPeculiaritySwitch;

        [SerializeField]
        [Tooltip("此特权满级为N级文字")]
        private UILabel m_uiMaxLevelPeculiarityText;
        [Header("名字")]
        [SerializeField]
        private UILabel m_uiPrerogativeName;
        [Header("图标")]
        [SerializeField]
        private UISprite m_uiIcon;
        
        private UiMyDragonTeamDetailsLogic m_iUiLogic;

        private MyDragonGroupMajorInfo aDragonGroupMajorInfo;

        /// <summary>
        /// Holds the entry from the last SetUp and is cleared in Release.
        /// </summary>
        private DragonTeamPeculiarityData m_aData;

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiMyDragonTeamDetailsLogic;
            base.Init();
        }
        public override void Release()
        {
            m_aData = null;
            base.Release();
        }

        public void SetUp(int nID,int nDragonTeamLevel)
        {
            //是否需要显示下一等级
            bool _boolIsShowNext = false;

            if (m_iUiLogic == null)
            {
                return;
            }
            aDragonGroupMajorInfo = m_iUiLogic.DragonGroupMajorInfo;

            // On a failed lookup the out parameter is set to null, so a missing ID leaves m_aData
            // null as well as logging an error.
            if (!DragonTeamPeculiarityData.Dict.TryGetValue(nID, out m_aData))
            {
                BLog.E("没有找到寻龙特权");
                return;
            }
            if (m_aData == null)
            {
                return;
            }

            
            //三绑
            #region 名字和图标和达到条件
            if (m_uiPrerogativeName != null) { m_uiPrerogativeName.text = CTools.GetTextByStrID(m_aData.nName); }
            if (m_uiIcon != null) { SetIcon(m_uiIcon, m_aData.nIcon); }
            // This first shows the entry's own unlock level. In the unlocked branch it is
            // overwritten with the next entry's level when a next entry exists.
            if (m_uiNextOpenLevelPropertyOpen != null) { m_uiNextOpenLevelPropertyOpen.text = CTools.GetTextByStrID(90095625, m_aData.nOpenPeculiarityLevel); }
            #endregion

            //修改为默认显示当前信息的ui
            if (m_uiNewPropertySwitch != null) { CommonDesigner.SetObjectVisable(m_uiNewPropertySwitch, true); }

            // Locked means the required level is strictly greater than the team level. A
            // requirement of 5 with team level 3 is locked, while team level 5 counts as unlocked.
            if (m_aData.nOpenPeculiarityLevel > nDragonTeamLevel)   //当前寻龙团等级不够开启这个特权
            {
                if (m_uiNewPropertySwitch != null) { CommonDesigner.SetObjectVisable(m_uiNewPropertySwitch, false); }
                if (m_uiUnOpenPropertyTips != null) { m_uiUnOpenPropertyTips.text = CTools.GetTextByStrID(90160764); }

                // While locked, the entry's own level and tips go into the "next" block, showing
                // what unlocking it would give.
                if (m_uiNextLevelLv != null) { m_uiNextLevelLv.text = m_aData.nLevel.ToString(); }
                if (m_uiNextLevelProperty != null) { m_uiNextLevelProperty.text = m_aData.GetPeculiarityTipsById(); }
                _boolIsShowNext = true;
                SetNextSwitch(_boolIsShowNext);
            }
            else
            {

                if (m_uiUnOpenPropertyTips != null) { m_uiUnOpenPropertyTips.text = string.Empty; }
                if (m_uiNewLevel != null) { m_uiNewLevel.text = m_aData.nLevel.ToString(); }
                if (m_uiNewProperty != null) { m_uiNewProperty.text = m_aData.GetPeculiarityTipsById(); }

                // An ID of 0 is treated as having no next entry, so the max-level block is shown
                // and the next-block labels are not touched.
                if (m_aData.nNextOpenPeculiarityID == 0)
                {//如果已经是下一层了，就不显示下一层的字样
                    _boolIsShowNext = false;
                    SetNextSwitch(_boolIsShowNext);
                    return;
                }

                DragonTeamPeculiarityData _theNextOpenData = m_aData.GetNextOpenPeculiarityData();
                // A next ID with no matching data is handled the same way as an ID of 0.
                if (_theNextOpenData == null)
                {
                    _boolIsShowNext = false;
                    SetNextSwitch(_boolIsShowNext);
                    return;
                }

                _boolIsShowNext = true;
                SetNextSwitch(_boolIsShowNext);

                //如果为真就设置，下一级的信息
                if (m_uiNextOpenLevelPropertyOpen != null) { m_uiNextOpenLevelPropertyOpen.text = CTools.GetTextByStrID(90095625, _theNextOpenData.nOpenPeculiarityLevel); }
                if (m_uiNextLevelLv != null) { m_uiNextLevelLv.text = _theNextOpenData.nLevel.ToString(); }
                if (m_uiNextLevelProperty != null) { m_uiNextLevelProperty.text = _theNextOpenData.GetPeculiarityTipsById(); }
            }
        }

        /// <param name="boolIsNextOpen">是否显示下一级开</param>
        void SetNextSwitch(bool boolIsNextOpen)
        {
            // Nothing is toggled unless both switches are assigned. When they are, the max-level
            // text is rewritten and exactly one of the two blocks is visible.
            if (m_uiNextOpenSwitch != null && m_uiMaxLevelPeculiaritySwitch != null)
            {
                if(m_uiMaxLevelPeculiarityText != null) { m_uiMaxLevelPeculiarityText.text = CTools.GetTextByStrID(90160763); }

                if (boolIsNextOpen) { CommonDesigner.SetObjectVisable(m_uiNextOpenSwitch, true); CommonDesigner.SetObjectVisable(m_uiMaxLevelPeculiaritySwitch, false); }
                else { CommonDesigner.SetObjectVisable(m_uiNextOpenSwitch, false); CommonDesigner.SetObjectVisable(m_uiMaxLevelPeculiaritySwitch, true); }
            }
        }
    }

}
