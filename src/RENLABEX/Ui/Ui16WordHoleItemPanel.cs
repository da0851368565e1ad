/*
 * Draws one slot on the 16-word advance path. It works under either of two logic types, or under
 * the global play module. SetData maps a slot index to an advance id and lights and selects the
 * slot against the current advance progress. AddLine creates a child line panel that points back
 * to the previous slot. PlayEffect lights both the slot and that line. Release destroys the line
 * and clears AdvanceId so the panel can be reused.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class Ui16WordHoleItemPanel : NGUIPanelBase
    {
        #region property

        [SerializeField]
        [Header("选中箭头")]
        private GameObject m_traChecked;
        [SerializeField]
        [Header("特效挂点")]
        private UiEffectLoadPanel m_traEffect;
        [SerializeField]
        [Header("加锁状态")]
        private GameObject lockState;

        private Ui16WordUpgradeLogic m_iUiLogic;

        private UiLookStarUpgradeLogic m_UiLogic;

        /// <summary>
        /// Owned by this slot: AddLine creates it, and Release releases and removes it.
        /// </summary>
        private Ui16WordLineItemPanel linePanel;

        #endregion

        #region private

        /// <summary>
        /// Resolves from the upgrade logic first, then the look-star logic, then the global
        /// CGameMaster module.
        /// </summary>
        private CLogic16Word Logic16Word
        {
            get
            {
                if (m_iUiLogic != null)
                {
                    return m_iUiLogic.MoudlePlay.Logic16Word;
                }
                if (m_UiLogic != null)
                {
                    return m_UiLogic.MoudlePlay.Logic16Word;
                }
                return CGameMaster.Instance.MoudlePlay.Logic16Word;

            }
        }

        /// <summary>
        /// 进阶ID对应，已解锁的格子高亮
        /// </summary>
        public int AdvanceId
        {
            get;
            private set;
        }

        #endregion

        #region methods override

        public override void Init()
        {
            if (UiLogic != null)
            {
                // The two checks are independent, so only the field matching the logic's actual
                // type is filled.
                if (UiLogic is Ui16WordUpgradeLogic)
                {
                    m_iUiLogic = (Ui16WordUpgradeLogic)UiLogic;
                }
                if (UiLogic is UiLookStarUpgradeLogic)
                {
                    m_UiLogic = (UiLookStarUpgradeLogic)UiLogic;
                }
            }

            base.Init();
        }

        #endregion

        #region func

        /// <summary>
        /// 进阶格子配置数据
        /// </summary>
        public void SetData(int index)
        {
            var data = Logic16Word.Cur16WordFengshuiInfo.FengshuiBaseData;
            // The index must lie within slot_relation; the stored value is an advance id, not a
            // position.
            var advanceData = data.slot_relation[index];
            AdvanceId = advanceData;

            C16WordAdvanceData levelData = C16WordAdvanceData.Dict[advanceData];
            SetSelect(Logic16Word.Cur16WordFengshuiInfo.AdvanceData.iId == advanceData);
            // For example, with current advance id 5 and slots mapped to 3, 5 and 7, slots 3 and 5
            // light up, 7 stays locked, and only 5 is selected. At full level every slot lights
            // up.
            var needLight = Logic16Word.IsFullLevel() || Logic16Word.Cur16WordFengshuiInfo.AdvanceData.iId >= advanceData;

            if (m_traEffect != null)
            {
                m_traEffect.SetActive(needLight);
            }
            ToolsForUI.FastSetActive(lockState, !needLight);
        }

        public override void Release()
        {
            if (m_traEffect != null)
            {
                m_traEffect.SetActive(false);
            }
            // Cleared so that a reused panel carries no stale id into PlayEffect's comparison.
            AdvanceId = 0;

            if (linePanel != null)
            {
                linePanel.Release();
                // The line is released before the logic removes its object, and the reference is
                // dropped so that a second Release skips this step.
                UiLogic.RemovePanel(linePanel.gameObject);
                linePanel = null;
            }
            base.Release();
        }

        public void PlayEffect()
        {
            if (m_traEffect != null)
            {
                m_traEffect.SetActive(true);
            }

            ToolsForUI.FastSetActive(lockState, false);

            // The line lights only when AdvanceId is below the current AdvanceLevel, so the line
            // into the newest slot stays dark.
            if (linePanel != null && AdvanceId < Logic16Word.Cur16WordFengshuiInfo.AdvanceLevel)
            {
                linePanel.PlayEffect();
            }

        }

        /// <summary>
        /// 设置是否选中
        /// </summary>
        /// <param name="isSelect"></param>
        public void SetSelect(bool isSelect)
        {
            ToolsForUI.FastSetActive(m_traChecked, isSelect);
        }

        /// <summary>
        /// 连线
        /// </summary>
        public void AddLine(Transform t, bool light, string strPath)
        {
            // The line is parented to this slot. Each call overwrites linePanel, so Release and
            // PlayEffect only reach the latest line.
            var line = UiLogic.AddPanelWithPathAndLoacalData(strPath, transform);
            if (line != null)
            {
                linePanel = line.GetComponent<Ui16WordLineItemPanel>();
                if (linePanel != null)
                {
                    // Both ends are taken in this slot's local space, where the line lives: the
                    // previous slot t projected into it, and this slot's own origin.
                    Vector3 pos_s = transform.InverseTransformPoint(t.position);
                    Vector3 pos_e = Vector3.zero;
                    var widget = Vector3.Distance(pos_s, pos_e);
                    // Vector3.Angle is unsigned (0 to 180), so the sign comes from the cross
                    // product's z. For example, start (0,-50,0) gives direction (0,50,0), angle 90
                    // and cross z of -50, so the angle stays 90. Start (0,50,0) gives cross z of
                    // 50 and an angle of -90.
                    var angle = Vector3.Angle(pos_e - pos_s, Vector3.right);
                    if (Vector3.Cross(pos_e - pos_s, Vector3.right).z > 0)
                    {
                        angle = -angle;
                    }

                    // The length is truncated to whole pixels; 141.4 becomes 141.
                    linePanel.SetData((int)widget, angle, light);
                }
            }
        }

        public void SetLookStarData(int order, bool isShow)
        {
            // Here an order number fills AdvanceId instead of a table id, and PlayEffect compares
            // it with AdvanceLevel.
            AdvanceId = order;

            bool needLight = isShow;

            if (m_traEffect != null)
            {
                m_traEffect.SetActive(needLight);
            }
            ToolsForUI.FastSetActive(lockState, !needLight);
        }
        #endregion
    }
}
