/*
 * Shows the local player's title in one of four forms, chosen by TitleData.title_type1: a
 * quality-colored label, a sprite with a texture, a label with a sprite and texture, or a prefab
 * instanced under m_objTitleType2. Init subscribes to the role's title-change event and hides
 * every part. ShowFinished builds a Get model from the role's current title and sends it through
 * UpdateRoleTitleInfo, the same handler the event uses. Each Get or Lose update first destroys any
 * instanced prefab and hides all parts. Release destroys the instance and unsubscribes.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiTitleIconDesiner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("称号type1形式")] UILabel m_uiLabelTitle = null;
        [SerializeField, Tooltip("称号type2形式")] GameObject m_objTitleType2 = null;
        [SerializeField, Tooltip("称号图片形式")] RenlabexUISprite m_uiSpriteTitle = null;
        [SerializeField, Tooltip("称号texture")] UITexture m_uiTextureTitle = null;
        // A: 描边颜色(更改数组只在Prefab中,为了降低耦合性)
        [SerializeField, Tooltip("描边颜色数组")] List<Color> m_ltOutLineColor = new List<Color>();

        UiTitleIconLogic m_iUiLogic = null;
        /// <summary>
        /// Holds the prefab instance created for title form 4. DestoryTitle destroys it.
        /// </summary>
        GameObject m_objRoleTitle = null;

        public override void Init()
        {
            // Without UiLogic, no subscription is made; Release checks m_iUiLogic before
            // unsubscribing.
            if (UiLogic != null)
            {
                m_iUiLogic = UiLogic as UiTitleIconLogic;
                CRoleInfo iRole = m_iUiLogic.MoudlePlay.RoleInfo;
                iRole.EventUpdateChangeTitleState += UpdateRoleTitleInfo;
            }

            SetTitleDefault();
            base.Init();
        }

        public override void ShowFinished()
        {
            // 设置自身称号
            SetSelfTitle();

            base.ShowFinished();
        }

        /// <summary>
        /// 设置当前拥有称号
        /// </summary>
        void SetSelfTitle()
        {
            // A TitleId of 0 means no title. Self must also exist, because the model's userId is
            // Self's SpriteId, and UpdateRoleTitleInfo checks that id.
            if (m_iUiLogic.MoudlePlay.RoleInfo.TitleId != 0 && m_iUiLogic.MoudlePlay.World.Self != null)
            {
                RoleTitleUpdateModel aModel = new RoleTitleUpdateModel() { type = E_TitleType.Get, titleId = m_iUiLogic.MoudlePlay.RoleInfo.TitleId,
                                                                            userId = m_iUiLogic.MoudlePlay.World.Self.SpriteId,
                                                                            titleName = m_iUiLogic.MoudlePlay.RoleInfo.TitleName };
                UpdateRoleTitleInfo(aModel);
            }
        }

        /// <summary>
        /// 默认都关掉
        /// </summary>
        void SetTitleDefault()
        {
            if (m_uiLabelTitle != null)
            {
                m_uiLabelTitle.gameObject.SetActive(false);
            }
            if (m_objTitleType2 != null)
            {
                m_objTitleType2.gameObject.SetActive(false);
            }
            if (m_uiSpriteTitle != null)
            {
                m_uiSpriteTitle.gameObject.SetActive(false);
            }
            if (m_uiTextureTitle != null)
            {
                m_uiTextureTitle.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 刷新称号
        /// </summary>
        void UpdateRoleTitleInfo(RoleTitleUpdateModel aModel)
        {
            if (m_iUiLogic != null && aModel != null)
            {
                // 非本人称号
                if (m_iUiLogic.MoudlePlay.World.Self == null || aModel.userId != m_iUiLogic.MoudlePlay.World.Self.SpriteId) 
                {
                    return;
                }

                // If no title is found, nothing is hidden or changed.
                TitleData aTitle = AData<TitleData>.Dict[aModel.titleId];
                if (aTitle != null)
                {
                    SetTitleDefault();
                    switch (aModel.type)
                    {
                        case E_TitleType.Get:
                            {
                                DestoryTitle();
                                if (aModel.titleId != 0)
                                {
                                    if (aTitle.title_type1 == 1)
                                    {
                                        if (m_uiLabelTitle != null)
                                        {
                                            // 先重置颜色
                                            m_uiLabelTitle.effectColor = Color.white;
                                            m_uiLabelTitle.gameObject.SetActive(true);
                                            // title_name must be a numeric text id here; int.Parse
                                            // throws on any other value.
                                            int nStrID = int.Parse(aTitle.title_name);
                                            m_uiLabelTitle.text = TxtData.GetItemNameFormatedByQuality(aTitle.title_color, CTools.GetTextByStrID(nStrID));
                                            // Only the upper bound is checked. With three colors,
                                            // title_color 3 uses index 2, while title_color 4
                                            // keeps white.
                                            if (m_ltOutLineColor != null && (aTitle.title_color - 1) < m_ltOutLineColor.Count)
                                            {
                                                m_uiLabelTitle.effectColor = m_ltOutLineColor[aTitle.title_color - 1];
                                            }
                                        }
                                    }
                                    else if (aTitle.title_type1 == 2)
                                    {
                                        if (m_uiSpriteTitle != null)
                                        {
                                            m_uiSpriteTitle.gameObject.SetActive(true);

                                            // Form 2 uses title_performance as both the sprite id
                                            // and the texture id.
                                            int nSpriteId = aTitle.title_performance;
                                            SetIcon(m_uiSpriteTitle, nSpriteId);
                                        }
                                        if (m_uiTextureTitle != null)
                                        {
                                            m_uiTextureTitle.gameObject.SetActive(true);

                                            int nTextureId = aTitle.title_performance;
                                            SetTexture(m_uiTextureTitle, nTextureId);
                                        }
                                    }
                                    else if (aTitle.title_type1 == 3)
                                    {
                                        if (m_uiLabelTitle != null)
                                        {
                                            m_uiLabelTitle.gameObject.SetActive(true);

                                            // The label text is built from the model's titleName
                                            // through GetTitlePerformanceName.
                                            string strTxt = aTitle.GetTitlePerformanceName(aModel.titleName);
                                            m_uiLabelTitle.text = strTxt;
                                        }
                                        if (m_uiSpriteTitle != null)
                                        {
                                            m_uiSpriteTitle.gameObject.SetActive(true);

                                            int nSpriteId = aTitle.title_performance;
                                            // In form 3, each image part's visibility follows the
                                            // result of SetIcon or SetTexture, overriding the
                                            // SetActive(true) just before it.
                                            CommonDesigner.SetObjectVisable(m_uiSpriteTitle.gameObject, SetIcon(m_uiSpriteTitle, nSpriteId));
                                        }
                                        if (m_uiTextureTitle != null)
                                        {
                                            m_uiTextureTitle.gameObject.SetActive(true);

                                            int nSpriteId = aTitle.title_performance;
                                            CommonDesigner.SetObjectVisable(m_uiTextureTitle.gameObject, SetTexture(m_uiTextureTitle, nSpriteId));
                                        }
                                    }
                                    else if (aTitle.title_type1 == 4)
                                    {
                                        if (m_objTitleType2 != null)
                                        {
                                            // title_performance is a SourceData id, and that
                                            // entry's SourcePath is instanced under
                                            // m_objTitleType2.
                                            SourceData aSource = AData<SourceData>.Dict[aTitle.title_performance];
                                            if (aSource != null)
                                            {
                                                m_objRoleTitle = UiLogic.AddPanelWithPathAndLoacalData(aSource.SourcePath, m_objTitleType2.transform);
                                            }
                                        }
                                    }
                                }

                                break;
                            }
                        case E_TitleType.Lose:
                            {
                                // A Lose update only clears the title; no new form is shown.
                                DestoryTitle();
                                break;
                            }
                    }
                }
            }
        }

        void DestoryTitle()
        {
            if (m_objRoleTitle != null)
            {
                GameObject.Destroy(m_objRoleTitle);
            }

            SetTitleDefault();
        }

        public override void Release()
        {
            // The prefab instance is destroyed before unsubscribing, so nothing this component
            // created outlives it.
            DestoryTitle();

            if (m_iUiLogic != null)
            {
                CRoleInfo iRole = m_iUiLogic.MoudlePlay.RoleInfo;
                iRole.EventUpdateChangeTitleState -= UpdateRoleTitleInfo;
            }

            base.Release();
        }
    }

}
