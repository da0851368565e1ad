/*
 * Fills the left-hand level area of the profession detail screen from table data and the player's
 * profession info. Setup picks a display by nState: missing info or state 0 shows the lock group
 * with unlock progress on the blue bar and then returns; state 1 shows the level and advancement
 * title; state 2 shows the max-level group with a tip. For any state past the lock case, the
 * experience fill, the counter text and the max-level button are then set from the level table. As
 * a serializable plain class, its fields are filled through the owning component's inspector.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 副职业详情是左侧经验和等级相关数据
    /// 
    /// 由于有解锁还没有符号赋值，在解锁时，经验和等级会隐藏，再次显示的时候，需要当前界面的重新赋值
    /// </summary>
    [System.Serializable]
    public class UiInterestLevelPanel
    {
        /// <summary>
        /// Shown whenever the profession has info with a state other than 0; m_objLock is shown in
        /// the opposite case.
        /// </summary>
        public GameObject m_objLevel;

        public GameObject m_objLock;

        public GameObject m_objMaxLevel;

        /// <summary>
        /// Shown for state 1, while m_objMaxLevel is shown for state 2.
        /// </summary>
        public GameObject m_objUpgrade;

        /// <summary>
        /// Experience fill used once unlocked, while m_uiProgressBlue carries only unlock progress.
        /// </summary>
        public UISprite m_uiSpriteFillAmount;

        public UILabel m_uiLabelCurAndNextExp;

        public UILabel m_uiLabelUnLockCondition;

        public UILabel m_uiLabelCurAdvLevel;

        public UILabel m_uiLabelCurLevel;
        
        public UILabel m_uiLabelMaxTips;

        public UIButton m_uiButtonMaxLevel;

        public UIProgressBar m_uiProgressBlue;

        /// <summary>
        /// The blue title and frame go with the locked display, the red pair with the unlocked one.
        /// </summary>
        public GameObject m_objBlueTitle;

        public GameObject m_objRedTitle;

        public GameObject m_objBlueFrame;

        public GameObject m_objRedFrame;

        /// <summary>
        /// The callback receives the info that was passed to the Setup call that wired the button.
        /// </summary>
        public delegate void DelegateClickMaxLevel(RENLABEX.Game.CInterestInfo aIterestInfo);

        public UiInterestLevelPanel() { }

        public void Setup(RENLABEX.Data.InterestData aInterestData, RENLABEX.Game.CInterestInfo aIterestInfo, RENLABEX.Game.CMoudlePlay aMoudlePlay, DelegateClickMaxLevel eventClick)
        {
            // Returns with nothing changed, so the panel keeps whatever an earlier call displayed.
            if (aInterestData == null || aMoudlePlay == null || aMoudlePlay.RoleInfo == null)
            {
                return;
            }


            // State 0 or missing info shows unlock progress in the blue style in place of
            // experience.
            if (aIterestInfo == null || aIterestInfo.nState == 0)
            {
                if (m_objLevel != null)
                {
                    m_objLevel.SetActive(false);
                }

                if (m_objLock != null)
                {
                    m_objLock.SetActive(true);
                }

                //解锁进度
                int nNow = 0;
                int nDemand = 0;
                if (m_uiLabelUnLockCondition != null)
                {
                    // The role info supplies both the condition text and the current and required
                    // counts; for example nNow 2 and nDemand 5 give a bar value of 0.4 and the
                    // text "2/5".
                    m_uiLabelUnLockCondition.text = aMoudlePlay.RoleInfo.GetFirstDisConditionByInterestId(aInterestData.iId, out nNow, out nDemand);
                }

                // Unity's implicit bool conversion on these objects also treats destroyed objects
                // as missing.
                if (m_uiSpriteFillAmount)
                {
                    m_uiSpriteFillAmount.gameObject.SetActive(false);
                }

                if (m_uiProgressBlue)
                {
                    m_uiProgressBlue.gameObject.SetActive(true);
                    // With nDemand at 0 this float division gives NaN or infinity, which is passed
                    // on to the bar as it is.
                    m_uiProgressBlue.value = nNow / (float)nDemand;
                }

                if (m_uiLabelCurAndNextExp)
                {
                    m_uiLabelCurAndNextExp.text = nNow + "/" + nDemand;
                }

                if (m_objBlueTitle)
                {
                    m_objBlueTitle.SetActive(true);
                }

                if (m_objRedTitle)
                {
                    m_objRedTitle.SetActive(false);
                }

                if (m_objBlueFrame)
                {
                    m_objBlueFrame.SetActive(true);
                }

                if (m_objRedFrame)
                {
                    m_objRedFrame.SetActive(false);
                }

                // Returning here skips the level text, the experience display and the max-level
                // button wiring.
                return;
            }

            if (m_uiSpriteFillAmount)
            {
                m_uiSpriteFillAmount.gameObject.SetActive(true);
            }

            if (m_uiProgressBlue)
            {
                m_uiProgressBlue.gameObject.SetActive(false);
            }

            if (m_objBlueTitle)
            {
                m_objBlueTitle.SetActive(false);
            }

            if (m_objRedTitle)
            {
                m_objRedTitle.SetActive(true);
            }

            if (m_objBlueFrame)
            {
                m_objBlueFrame.SetActive(false);
            }

            if (m_objRedFrame)
            {
                m_objRedFrame.SetActive(true);
            }


            if (m_objLevel != null)
            {
                m_objLevel.SetActive(true);
            }

            if (m_objLock != null)
            {
                m_objLock.SetActive(false);
            }

            // States other than 1 and 2 leave the upgrade and max-level groups as they were but
            // still fill the experience display below.
            if (aIterestInfo.nState == 1)
            {
                if (m_objUpgrade != null)
                {
                    m_objUpgrade.SetActive(true);
                }

                if (m_objMaxLevel != null)
                {
                    m_objMaxLevel.SetActive(false);
                }

                if (m_uiLabelCurLevel != null)
                {
                    m_uiLabelCurLevel.text = CTools.GetTextByStrID(90161069, aIterestInfo.nLevel);
                }

                // nUpgrade is 1-based: nUpgrade 2 reads arrUpgradeTxt[1].
                if (m_uiLabelCurAdvLevel != null && aInterestData.arrUpgradeTxt.Length >= aIterestInfo.nUpgrade)
                {
                    RENLABEX.Data.TxtData aTxtData=null;
                    RENLABEX.Data.TxtData.Dict.TryGetValue(aInterestData.arrUpgradeTxt[aIterestInfo.nUpgrade - 1], out aTxtData);
                    m_uiLabelCurAdvLevel.text = aTxtData!=null ? aTxtData.Txt : string.Empty;
                }


            }
            else if (aIterestInfo.nState == 2)
            {
                if (m_objUpgrade != null)
                {
                    m_objUpgrade.SetActive(false);
                }

                if (m_objMaxLevel != null)
                {
                    m_objMaxLevel.SetActive(true);
                }

                if (m_uiLabelMaxTips != null)
                {
                    // The tip depends on whether every level is maxed or only the current stage.
                    if (aIterestInfo.IsAllLevelMax())
                    {
                        m_uiLabelMaxTips.text = CTools.GetTextByStrID(90090325);
                    }
                    else
                    {
                        m_uiLabelMaxTips.text = CTools.GetTextByStrID(90090324);
                    }
                }
            }


            //数据显示相关
            int nDemandExp = 1;
            // Required experience stays 1 when no level row exists for this id and level; with a
            // row, nCurExp 30 and exp 120 give a fill of 0.25 and the text "30/120".
            RENLABEX.Data.InterestLevelData aLevelData = RENLABEX.Data.InterestLevelData.GetLevelDataByInterestIdAndLevel(aInterestData.iId, aIterestInfo.nLevel);
            if (aLevelData != null)
            {
                nDemandExp = aLevelData.exp;
            }


            if (m_uiSpriteFillAmount != null)
            {
                if (aIterestInfo.IsAllLevelMax())
                {
                    // At full max level the bar is forced full, whatever nCurExp holds.
                    m_uiSpriteFillAmount.fillAmount = 1.0f;
                }
                else
                {
                    m_uiSpriteFillAmount.fillAmount = (float)aIterestInfo.nCurExp / (float)nDemandExp;
                }
            }

            if (m_uiLabelCurAndNextExp != null)
            {
                m_uiLabelCurAndNextExp.text = aIterestInfo.nCurExp.ToString() + "/" + nDemandExp.ToString();
            }

            //满级按钮
            if (m_uiButtonMaxLevel != null)
            {
                // The listener is added on each Setup, and the closure holds the info passed that
                // time.
                ToolsForUI.AddClickEvent(m_uiButtonMaxLevel.gameObject, delegate (GameObject go) 
                {
                    if (eventClick != null)
                    {
                        // In the detail screen this is OnClickFullLevel, which calls OpenAdvLogic
                        // on the screen's logic.
                        eventClick(aIterestInfo);
                    }
                });
            }
        }
    }
}
