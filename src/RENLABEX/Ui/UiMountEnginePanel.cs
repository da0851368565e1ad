/*
 * Draws one entry of the mount grade track. SetData reads the grade config and the current
 * strengthen level, then works out which ten-level tier the player has reached. From that it
 * switches the bar, arrow, bright and dark roots, icons and upgrade effect for the entry at the
 * given index. Init must run first, because it stores the logic object that SetData reads
 * everything through.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiMountEnginePanel : NGUIPanelBase
    {
        #region ------------------sprite
        [SerializeField]
        [Header("亮总挂点")]
        GameObject m_traBrightRoot;

        [SerializeField]
        [Header("暗总挂点")]
        GameObject m_traDarkRoot;

        [SerializeField]
        [Header("组件图片亮")]
        UISprite m_traEngineIconBright;

        [SerializeField]
        [Header("组件图片暗")]
        UISprite m_traEngineIconDark;

        [SerializeField]
        [Header("选中箭头")]
        GameObject m_traChecked;

        [SerializeField]
        [Header("横杠")]
        GameObject m_traBar;

        [SerializeField]
        [Header("特效挂点")]
        GameObject m_traEffect;
        #endregion
        /// <summary>
        /// Position of this entry in level_config, which SetData uses to pick the engine entry
        /// whose icons are shown.
        /// </summary>
        int m_nIndex; //组件id

        UiMountUpgrateLogic m_iUiLogic;
        MountGrateData.Engine m_aEngine;

        bool EffectKey = false; //播放特效开关  默认为false

        public override void Init()
        {
            if (UiLogic != null) //界面逻辑类
            {
                // The explicit cast throws InvalidCastException if UiLogic is some other logic
                // type. If UiLogic is null, m_iUiLogic stays null, and SetData dereferences it.
                m_iUiLogic = (UiMountUpgrateLogic)UiLogic;
            }
            base.Init();
        }

        public void SetData(int index)
        {
            m_nIndex = index;
             //阶级物品
            MountGrateData aMountGrateData = m_iUiLogic.MoudlePlay.LogicMount.GetMountGrateData();
            // The index must be a valid position in level_config, and each entry stands for ten
            // levels.
            m_aEngine = aMountGrateData.level_config [m_nIndex];

            //强化
            CMountSystemInfo aMountSys = m_iUiLogic.MoudlePlay.LogicMount.aMountInfo;
            MountBaseLevelData aMountBaseLevelData = MountBaseLevelData.Dict [aMountSys.nStrengthenLevel];

            int startLevel = aMountGrateData.startlevel_id; //阶级开始等级
            // The cap is ten levels per config entry above startLevel, so five entries give 50.
            int aMountLevelMax = aMountGrateData.level_config.Count * 10; //阶级等级上限
            int aCurrentLevel = aMountBaseLevelData.level;//强化等级

            #region 条件
            if (m_traBar != null) //横线!
            {
                // (aCurrentLevel - startLevel) / 10 is the tier reached, using integer division.
                // With startLevel 1 and level 25, 24 / 10 = 2: entries 0 and 1 are passed and get
                // the bar and bright root, entry 2 gets the arrow, and entries 2 and up stay dark.
                // When the difference equals the cap, SetActive is not called here.
                if ((aCurrentLevel - startLevel) / 10 > index)
                {
                    if (aCurrentLevel - startLevel != aMountLevelMax)
                    {
                        m_traBar.SetActive(true);
                    }
                }
                else
                {
                    m_traBar.SetActive(false);
                }
            }
            if (m_traChecked != null) //箭头
            {
                // At full level (IsFullLevel(false)) no entry shows the arrow, every entry lights
                // its bright root and every dark root is hidden.
                if ((aCurrentLevel - startLevel) / 10 == index && !m_iUiLogic.MoudlePlay.LogicMount.IsFullLevel(false))
                {
                    m_traChecked.SetActive(true);
                }
                else
                {
                    m_traChecked.SetActive(false);
                }
            }
            if (m_traBrightRoot != null) //亮父
            {
                if ((aCurrentLevel - startLevel) / 10 > index || m_iUiLogic.MoudlePlay.LogicMount.IsFullLevel(false))
                {
                    m_traBrightRoot.SetActive(true);
                }
                else
                {
                    m_traBrightRoot.SetActive(false);
                }
            }
            if (m_traDarkRoot != null) //暗父
            {
                if ((aCurrentLevel - startLevel) / 10 <= index && !m_iUiLogic.MoudlePlay.LogicMount.IsFullLevel(false))
                {
                    m_traDarkRoot.SetActive(true);
                }
                else
                {
                    m_traDarkRoot.SetActive(false);
                }
            }
            #endregion

            #region 图片设置
            if (m_traEngineIconBright != null)
            {
                SetIcon(m_traEngineIconBright, m_aEngine.nBright, null,false);
            }
            if (m_traEngineIconDark != null)
            {
                SetIcon(m_traEngineIconDark, m_aEngine.nDark, null,false);
            }
            #endregion

            #region 特效展示
            EMountUpgrateType aType = m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.curType;
            if (m_traEffect != null)
            {
                // The effect is switched off before the check, so after this call only the entry
                // that matches can show it.
                m_traEffect.SetActive(false);
            }
            if (aType == EMountUpgrateType.Grate) //阶级消耗
            {

                // The effect plays on the tier just completed. With level 21 and startLevel 1, 20
                // / 10 - 1 = 1, so entry 1 shows it, but only while bIsUpgrate is set and the
                // current upgrade type is Grate.
                if (m_iUiLogic.MoudlePlay.LogicMount.bIsUpgrate == true && ((aCurrentLevel - startLevel) / 10 - 1) == index && m_traEffect != null)
                {
                    UiEffectLoadPanel temp = m_traEffect.GetComponent<UiEffectLoadPanel>();
                    if (temp != null)
                    {
                        temp.SetActive(true);
                    }
                    m_traEffect.SetActive(true);
                }
            }
            #endregion



        }

        public override void Release()
        {
            base.Release();
        }

    }
}
