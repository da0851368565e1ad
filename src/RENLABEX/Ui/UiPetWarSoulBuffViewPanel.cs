/*
 * Renders one soul bonus row. SetUp resolves the soul template, its linked pet and the pet it is
 * fitted to, in the same way as the backpack item, then calls RefreshUI. RefreshUI fills the
 * icons, the names and a description that SetDescByLevel builds from the soul's current level.
 * Release drops every cached reference, so a later RefreshUI draws nothing until SetUp runs again.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    //战魂加成item
    public class  UiPetWarSoulBuffViewPanel: NGUIPanelBase
    {
        #region 属性

        [SerializeField]
        [Tooltip("战魂Icon背景")]
        private UISprite m_uiSoulBg;
        [SerializeField]
        [Tooltip("战魂品质")]
        private UISprite m_uiSoulQuality;
        [SerializeField]
        [Tooltip("战魂Icon头像")]
        private RenlabexUISprite m_uiSoulIcon;
        [SerializeField]
        [Tooltip("战魂装配宠物名字")]
        private UILabel m_uiSoulPetName;
        [SerializeField]
        [Tooltip("战魂类型")]
        private UISprite m_uiSoulTypeSprite;
        [SerializeField]
        [Tooltip("战魂名字")]
        private UILabel m_uiSoulName;
        [SerializeField]
        [Tooltip("战魂描述")]
        private UILabel m_uiSoulDesc;


        private CPetSoulSpriteBagInfo m_aSoulSpriteInfo;

        private PetSoulData m_aPetSoulData;
        private PetInfoData m_aPetData;
        private PetInfoData m_aTargetPetData;

        private UiPetWarSoulBackPackLogic m_UiLogic;
        #endregion

        #region 方法
        /// <summary>
        /// A null argument returns at once and keeps whatever the row showed before.
        /// </summary>
        public void SetUp(CPetSoulSpriteBagInfo aSoulSpriteInfo)
        {
            if (aSoulSpriteInfo == null)
                return;

            m_UiLogic = UiLogic as UiPetWarSoulBackPackLogic;

            m_aSoulSpriteInfo = aSoulSpriteInfo;
            m_aPetSoulData = m_aSoulSpriteInfo.PetSoulTempLate;

            // An id of 0 or a missed lookup leaves m_aPetData null, which selects the generic
            // colour and icon in RefreshUI.
            if (m_aPetSoulData.nSoulPetId != 0)
            {
                PetInfoData temp;
                PetInfoData.Dict.TryGetValue(m_aPetSoulData.nSoulPetId, out temp);
                m_aPetData = temp;
            }
            else
                m_aPetData = null;

            if (m_aSoulSpriteInfo.targetPetId != 0)
            {
                PetInfoData temp;
                PetInfoData.Dict.TryGetValue(m_aSoulSpriteInfo.targetPetId, out temp);
                m_aTargetPetData = temp;
            }
            else
                m_aTargetPetData = null;

            RefreshUI();
        }

        //清除
        public override void Release()
        {
            // With these references cleared, the guard at the top of RefreshUI stops any redraw of
            // a released row.
            m_aSoulSpriteInfo = null;
            m_aPetSoulData = null;
            m_aPetData = null;
            m_aTargetPetData = null;
            base.Release();
        }

        public void RefreshUI()
        {
            if (m_aSoulSpriteInfo == null || m_aPetSoulData == null)
                return;

            // 战魂背景
            SetIcon(m_uiSoulBg, m_aPetSoulData.nSoulIcon);
            // 战魂icon以及品质磕碜
            if (m_aPetData != null)
            {
                // A linked pet decides the quality frame and the icon. Without one, the template's
                // generic values are used.
                SetQualityIcon(m_uiSoulQuality, m_aPetData.nPetQuality);

                SetIcon(m_uiSoulIcon, m_aPetData.nPetIcon);
            }
            else
            {
                SetQualityIcon(m_uiSoulQuality, m_aPetSoulData.nGeneralSoulColor);
                SetIcon(m_uiSoulIcon, m_aPetSoulData.nGeneralSoulIcon);
            }


            // 战魂类型
            SetIcon(m_uiSoulTypeSprite, m_aPetSoulData.nSoulTypeIcon); 

            // 战魂名字
            if (m_uiSoulName != null)
                m_uiSoulName.text = CTools.GetTextByStrID(m_aPetSoulData.nSoulName);

            // 战魂装配名字
            if (m_aSoulSpriteInfo.targetPetId != 0)
            {
                // The fitted pet's quality formats its name when the pet resolves. Otherwise the
                // raw name is used, and an id of 0 clears the label.
                if(m_uiSoulPetName != null)
                    m_uiSoulPetName.text = m_aTargetPetData != null ? TxtData.GetItemNameFormatedByQuality(m_aTargetPetData.nPetQuality, m_aSoulSpriteInfo.TargetPetName) : m_aSoulSpriteInfo.TargetPetName; 
            }
            else
            {
                if (m_uiSoulPetName != null)
                    m_uiSoulPetName.text = string.Empty;
            }

            // 战魂描述
            SetDescByLevel(m_aSoulSpriteInfo.soulLevel, m_uiSoulDesc);
        }

        /// <summary>
        /// Level 0 reads its attribute values from the soul template. A higher level reads them
        /// from the upgrade row found by soulSpriteId and level. If that source has values, they
        /// fill the detailed text in list order. If it has none, or no upgrade row exists, the text
        /// is evaluated as an expression with caster.petsoullevel set to the level.
        /// </summary>
        void SetDescByLevel(int nLevel, UILabel uiLabelDesc)
        {
            if (m_aSoulSpriteInfo == null || m_aSoulSpriteInfo.PetSoulTempLate == null)
                return;

            if (nLevel == 0)
            {
                if (m_aSoulSpriteInfo.PetSoulTempLate.arrFortifiedAttribute.Count > 0)
                {
                    // The values are copied in list order. For example, attribute values 120 and 5
                    // give the params array {120, 5}, which fills the text's parameters in that
                    // order.
                    int[] arrParams = new int[m_aSoulSpriteInfo.PetSoulTempLate.arrFortifiedAttribute.Count];
                    for (int i = 0; i < m_aSoulSpriteInfo.PetSoulTempLate.arrFortifiedAttribute.Count; ++i)
                    {
                        arrParams[i] = m_aSoulSpriteInfo.PetSoulTempLate.arrFortifiedAttribute[i].nValue;
                    }
                    uiLabelDesc.text = CTools.GetTextByIdAndArrParam(m_aSoulSpriteInfo.PetSoulTempLate.nSoulDescDetailed, arrParams);

                }
                else
                {
                    // At level 0 the expression is evaluated with caster.petsoullevel equal to 0.
                    ExpressionEnv env = new ExpressionEnv();
                    env.SetupVarible("caster.petsoullevel", nLevel);
                    string txt = CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(m_aSoulSpriteInfo.PetSoulTempLate.nSoulDescDetailed), 1, env);
                    uiLabelDesc.text = txt;
                }
                
            }
            else
            {
                // A missing upgrade row sends level 1 and above to the expression path in the else
                // branch below.
                PetSoulUpgradeData aCurLevelData = PetSoulUpgradeData.GetPetSoulCurLevelData(m_aSoulSpriteInfo.soulSpriteId, nLevel);

                if (aCurLevelData != null && aCurLevelData.arrFortifiedAttribute.Count > 0)
                {
                    int[] arrParams = new int[aCurLevelData.arrFortifiedAttribute.Count];
                    for (int i = 0; i < aCurLevelData.arrFortifiedAttribute.Count; ++i)
                    {
                        arrParams[i] = aCurLevelData.arrFortifiedAttribute[i].nValue;
                    }
                    uiLabelDesc.text = CTools.GetTextByIdAndArrParam(m_aSoulSpriteInfo.PetSoulTempLate.nSoulDescDetailed, arrParams);

                }
                else
                {
                    ExpressionEnv env = new ExpressionEnv();
                    env.SetupVarible("caster.petsoullevel", nLevel);
                    string txt = CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(m_aSoulSpriteInfo.PetSoulTempLate.nSoulDescDetailed), 1, env);
                    uiLabelDesc.text = txt;
                }
            }
        }
        #endregion
    }
}
