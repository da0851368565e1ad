/*
 * Shows which abilities a role is good at. Setup takes a RoleBase, shows only the ability picture
 * in the slot GetRoleIndex gives the role's id, then clears every ability panel and highlights
 * each panel whose type appears in the role's ability_goods. AbilityPanel pairs a normal and a
 * selected icon and label and swaps between them.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using System;
using LiteExtra;


namespace RENLABEX.Ui
{
    public class UiRoleAbilityGoodPanel : NGUIPanelBase
    {
        // -------------------------------------------------------------------------------
        // public
        //

        #region public
        [Serializable]
        public class AbilityPanel
        {
            [SerializeField]
            public EAbilityGoodType m_eAbilityGoodType;

            [SerializeField]
            public UISprite m_uiSpriteNoramlIcon;

            [SerializeField]
            public UISprite m_uiSpriteSelectIcon;

            [SerializeField]
            public UILabel m_uiLabelNormalName;

            [SerializeField]
            public UILabel m_uiLabelSelectName;


            /// <summary>
            /// True shows the selected icon and label and hides the normal ones, false the reverse;
            /// missing references are skipped, so a panel may lack either pair.
            /// </summary>
            public void Selected(bool isSelect)
            {
                if (m_uiSpriteNoramlIcon != null)
                {
                    m_uiSpriteNoramlIcon.gameObject.SetActive(!isSelect);
                }

                if (m_uiLabelNormalName != null)
                {
                    m_uiLabelNormalName.gameObject.SetActive(!isSelect);
                }

                if (m_uiSpriteSelectIcon != null)
                {
                    m_uiSpriteSelectIcon.gameObject.SetActive(isSelect);
                }

                if (m_uiLabelSelectName != null)
                {
                    m_uiLabelSelectName.gameObject.SetActive(isSelect);
                }
            }
        }

        /// <summary>
        /// Values run 0 to 4 in order; ability_goods entries are cast to this type, so an entry
        /// outside that range matches no panel.
        /// </summary>
        public enum EAbilityGoodType
        {
            None = 0,       // 无
            Speed,          // 速度
            Attack,         // 攻击
            Strength,       // 体力
            Defense,        // 防御
        }

        /// <summary>
        /// Role ids, the same numbers as the eJobType values in UiProfessionalTendencyPanel.
        /// </summary>
        public const int MoJinRoleId = 10000001;
        public const int XieLingRoleId = 10000002;
        public const int BanShanRoleId = 10000003;
        public const int FaQiuRoleId = 10000004;

        #endregion


        // -------------------------------------------------------------------------------
        // private
        //
        #region private


        [SerializeField]
        [Tooltip("不同职业擅长能力图列表")]
        private UISprite[] m_ltUiSpriteAbilityPictureList;


        /// <summary>
        /// Each entry's m_eAbilityGoodType decides which ability_goods value highlights it.
        /// </summary>
        [SerializeField]
        [Tooltip("擅长能力列表")]
        private AbilityPanel[] m_ltAbilityPanel;



        #endregion

        // -------------------------------------------------------------------------------
        // public
        //

        #region public

        public override void Init()
        {
            base.Init();
        }

        public override void Release() 
        {
            base.Release();
        }
        /// <summary>
        /// A null role leaves every picture and panel as it was; a null ability_goods still updates
        /// the pictures but leaves the panels untouched.
        /// </summary>
        public void Setup(RoleBase aRoleBase)
        {
            if (aRoleBase != null)
            {
                // 显示角色能力图
                if (m_ltUiSpriteAbilityPictureList != null)
                {
                    // An unknown id gives -1, which matches no slot, so every picture is hidden.
                    int index = GetRoleIndex(aRoleBase.iId);
                    for (int i = 0; i < m_ltUiSpriteAbilityPictureList.Length; i++)
                    {
                        if (m_ltUiSpriteAbilityPictureList[i] != null)
                        {
                            bool isActive = false;
                            if (i == index)
                            {
                                isActive = true;
                            }

                            m_ltUiSpriteAbilityPictureList[i].gameObject.SetActive(isActive);
                        }
                    }
                }

                // 显示角色能力列表
                if(m_ltAbilityPanel != null && aRoleBase.ability_goods != null)
                {
                    // Clearing all panels first stops highlights from a previously shown role from
                    // remaining.
                    for (int i = 0; i < m_ltAbilityPanel.Length; i++)
                    {
                        if(m_ltAbilityPanel[i]!= null)
                        {
                            m_ltAbilityPanel[i].Selected(false);
                        }
                    }

                    // Each ability is matched against every panel, so duplicates only reselect the
                    // same panels; ability_goods {1, 4} selects the Speed and Defense panels and
                    // leaves Attack and Strength normal.
                    for (int i = 0; i<aRoleBase.ability_goods.Length ;i++)
                    {
                        EAbilityGoodType aAbilityGoodType = (EAbilityGoodType)aRoleBase.ability_goods[i];

                        for (int j = 0; j < m_ltAbilityPanel.Length; j++)
                        {
                            if (m_ltAbilityPanel[j] != null && aAbilityGoodType == m_ltAbilityPanel[j].m_eAbilityGoodType)
                            {
                                m_ltAbilityPanel[j].Selected(true);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region other
        /// <summary>
        /// Maps a role id to its picture slot: MoJin 0, BanShan 1, XieLing 2, FaQiu 3, so the
        /// picture array follows that order rather than the numeric order of the ids; any other id
        /// returns -1.
        /// </summary>
        private int GetRoleIndex(int nRoleId)
        {
            int index = -1;
            switch (nRoleId)
            {
                case MoJinRoleId:
                    index = 0;
                    break;
                case BanShanRoleId:
                    index = 1;
                    break;
                case XieLingRoleId:
                    index = 2;
                    break;
                case FaQiuRoleId:
                    index = 3;
                    break;
            }

            return index;
        }

        #endregion
    }
}
