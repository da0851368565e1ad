/*
 * Displays one spirit ball cell in a mount's spirit-grade row. SetData finds the grade's ball
 * configs and the mount's current spirit level, and works out how many balls are already filled.
 * SetBallActive then shows or hides the lock, name, icon, selection circle and effect for this
 * cell. Init must run before SetData, because SetData reads the animal logic that Init caches.
 * Balls before the current one show as unlocked, the current one as unlocked and selected, and
 * later ones as locked.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiMountSpiritBallPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("灵珠图片")]
        private UISprite m_uiSpBallIcon;
        [SerializeField]
        [Header("选中灵珠外匡")]
        private UISprite m_uiSelectedCircle;
        [SerializeField]
        [Header("解锁挂点")]
        private Transform m_transLock;
        [SerializeField]
        [Header("灵珠名字")]
        private UILabel m_uiLabelBallName;
        [SerializeField] 
        [Header("特效挂点")] 
        private GameObject m_traEffect;

        /// <summary>
        /// Cast from UiLogic in Init; SetData and SetBallActive dereference it without a check, so
        /// it must be set before either runs.
        /// </summary>
        private UiMountSpiritAnimalLogic m_mountSpiritAnimalLogic;
        /// <summary>
        /// The config of the ball this cell shows; SetBallActive reads its picture and name ids.
        /// </summary>
        private MountBaseSpiritGradeData.BallConfig m_ballConfig;
        
        /// <summary>
        /// Each ball covers this many levels, so the filled ball count is the level offset from the
        /// grade's start level divided by this step.
        /// </summary>
        private const int StarLevelStep = 10;

        /// <summary>
        /// The current level minus the grade's start level, stored by SetData so that SetBallActive
        /// can find the ball just completed during an upgrade.
        /// </summary>
        private int m_nSpiritBallIndexOffset = 0;

        //刷新灵珠列表时用于标记当前灵珠cell索引
        private int m_nBallIndex = 0;

        public override void Init()
        {
            if (UiLogic != null)
            {
                m_mountSpiritAnimalLogic = (UiMountSpiritAnimalLogic) UiLogic;
            }
            base.Init();
        }

        public void SetData(int index)
        {
            MountBaseSpiritGradeData mountBaseSpiritGradeData = m_mountSpiritAnimalLogic.MoudlePlay.LogicMount.GetMountSpiritGradeData();
            // A missing grade row logs the grade id and leaves the cell as it was.
            if (null == mountBaseSpiritGradeData) 
            {
                Debug.LogError("MountSpiritGradeID:" + m_mountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId +
                               " can't find in mountbase_spiritgrade'table !");
                return;
            }
            
            if (index < 0 || index >= mountBaseSpiritGradeData.arrBallConfig.Length)
            {
                Debug.LogError("Ball Index:" + index + "error !");
                return;
            }

            // Both the index and the config are stored before SetBallActive runs, since it reads
            // them rather than taking them as arguments.
            m_nBallIndex = index;
            m_ballConfig = mountBaseSpiritGradeData.arrBallConfig[index];
            CMountSystemInfo mountSystemInfo = m_mountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo;
            //单阶最小level
            int nMinLevel = mountBaseSpiritGradeData.startlevel_id;
            //单阶最大level
            int nMaxLevel = mountBaseSpiritGradeData.arrBallConfig.Length * StarLevelStep;
            MountBaseSpiritLevelData mountBaseSpiritLevelData =
                AData<MountBaseSpiritLevelData>.Dict[mountSystemInfo.MountSpiritStatrID];
            int nCurLevel = mountBaseSpiritLevelData.level;
            m_nSpiritBallIndexOffset = nCurLevel - nMinLevel;
            // Example: start level 100 and current level 125 give an offset of 25 and nRet 2, so
            // cells 0 and 1 are unlocked, cell 2 is unlocked and selected, and cells from 3 on are
            // locked.
            int nRet = (nCurLevel - nMinLevel) / StarLevelStep;
            if (index < nRet)
            {
                SetBallActive();
            }else if (index == nRet)
            {
                SetBallActive(true, true);
            }
            else
            {
                SetBallActive(false, false);
            }
        }

        /// <summary>
        /// The defaults (true, false) mean an unlocked ball that is not selected; the lock marker
        /// is always the inverse of bIsActive.
        /// </summary>
        private void SetBallActive(bool bIsActive = true, bool bSelected = false)
        {
            if (null != m_transLock)
            {
                m_transLock.gameObject.SetActive(!bIsActive);    
            }
            
            if (null != m_uiLabelBallName)
            {
                m_uiLabelBallName.gameObject.SetActive(bIsActive);    
            }
            
            if (null != m_traEffect)
            {
                m_traEffect.SetActive(bIsActive);
            }
            
            if (null != m_uiSelectedCircle)
            {
                // The circle shows only when the ball is both unlocked and selected.
                m_uiSelectedCircle.gameObject.SetActive(bIsActive && bSelected);
            }

            if (null != m_uiSpBallIcon)
            {
                m_uiSpBallIcon.gameObject.SetActive(bIsActive);
                
            }
            
            // Icon and name are filled in only for unlocked balls; locked balls keep their
            // previous values, but those widgets are hidden.
            if (bIsActive)
            {
                if (null != m_uiSpBallIcon)
                {
                    SetIcon(m_uiSpBallIcon, m_ballConfig.nBallPicId);
                }

                if (null != m_uiLabelBallName)
                {
                    m_uiLabelBallName.text = CTools.GetTextByStrID(m_ballConfig.nBallNameId);
                }
            }
            
            UiEffectLoadPanel mEffect = m_traEffect.GetComponent<UiEffectLoadPanel>();
            // An unlocked, unselected ball keeps its effect playing and the selected ball turns it
            // off; a locked ball takes neither branch, but its effect object was already hidden
            // above.
            if (bIsActive && !bSelected)
            {
                if (mEffect != null)
                { 
                    mEffect.SetActive(true);
                }
               
            }
            else if(bSelected)
            {
                mEffect.SetActive(false);
            }

            EMountSpiritUpgrateType type =
                m_mountSpiritAnimalLogic.MoudlePlay.LogicMount.aMountInfo.curUpSpiritType;
            // The upgrade highlight applies only when the upgrade type is spirit and LogicMount
            // reports a spirit upgrade in progress.
            if(type == EMountSpiritUpgrateType.EMountSpiritUpgrateTypeSpirit)
            {
                //当前只检查灵阶进阶
                if (m_mountSpiritAnimalLogic.MoudlePlay.LogicMount.IsSpiritUpgrte)
                {
                    // offset / step - 1 is the index of the ball completed last, for example
                    // offset 20 gives index 1; the effect is re-enabled there even if the selected
                    // branch just turned it off.
                    if ((m_nSpiritBallIndexOffset / StarLevelStep - 1) == m_nBallIndex)
                    {
                        UiEffectLoadPanel mUiEffect = m_traEffect.GetComponent<UiEffectLoadPanel>();
                        if (mUiEffect != null)
                        {
                            mUiEffect.SetActive(true);
                        }
                        m_traEffect.SetActive(true);
                    }
                }
            }
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
