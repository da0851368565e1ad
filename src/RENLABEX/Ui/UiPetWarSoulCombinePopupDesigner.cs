/*
 * Drives a popup for one pet war soul: the pet's quality, name and 3D model on one side, and the
 * soul's icons, descriptions, required item and combine state on the other. Init subscribes
 * CompoundResult to the pet logic's combine event and wires the buttons. ShowFinished passes the
 * logic's current soul to SetUpSelectPetModel, which stores it in m_aSoulSpriteInfo and rebuilds
 * the model and the property side. The combine button sends the soul id through the logic, and a
 * returning matching id marks the stored info combined, redraws the property side and replays the
 * effect root. Release unsubscribes, destroys the model and releases the effect panel.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
    public class UiPetWarSoulCombinePopupDesigner : NGUIDesignerBase
    {
        //--所需 Public 可视化属性--

        [SerializeField]
        [Tooltip("宠物的品质SS")]
        private UISprite m_uiPetQualityIcon = null;

        [SerializeField]
        [Tooltip("宠物名字")]
        private UILabel m_uiPetName = null;

        [SerializeField]
        [Tooltip("宠物模型的挂点")]
        private Transform m_uiPetModelPoint = null;

        [SerializeField]
        [Tooltip("宠物背景品质")]
        private UISprite m_uiPetQualityBg = null;

        [SerializeField]
        [Tooltip("宠物获得状态")]
        private UISprite m_uiPetGetStatus = null;

        [SerializeField]
        [Tooltip("合成需求道具")]
        public UiCommonSmallItemPanel m_ItemPanel = null;

        [SerializeField]
        [Tooltip("战魂Icon背景")]
        private UISprite m_uiSoulBg = null;

        [SerializeField]
        [Tooltip("战魂品质")]
        private UISprite m_uiSoulQuality = null;

        [SerializeField]
        [Tooltip("战魂Icon头像")]
        private RenlabexUISprite m_uiSoulIcon= null;

        [SerializeField]
        [Tooltip("战魂类型Icon")]
        private UISprite m_uiSoulTypeSprite = null;

        [SerializeField]
        [Tooltip("战魂名字")]
        private UILabel m_uiSoulName = null;

        [SerializeField]
        [Tooltip("战魂合成效果")]
        private UILabel m_uiCompoundDesc = null;

        [SerializeField]
        [Tooltip("战魂满级效果")]
        private UILabel m_uiMaxLevelDesc = null;

        [SerializeField]
        [Tooltip("未获得宠物 条件描述")]
        private UILabel m_uiCompoundCondition = null;

        [SerializeField]
        [Tooltip("合成按钮")]
        private GameObject m_uiBtnCompound = null;

        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_uiBtnClose = null;

        [SerializeField]
        [Tooltip("合成特效挂点")]
        private UiEffectLoadPanel m_uiEffectRoot = null;

        /// <summary>
        /// When false, AddPetModel starts no animation timer, so the model never receives the Stand
        /// triggers.
        /// </summary>
        [SerializeField]
        [Header("切换宠物的动画的开关")]
        private bool m_bPlayPetModelAnimation = true;

        //--Data域--
        private UiPetWarSoulCombinePopupLogic m_aUiLogic;
        /// <summary>
        /// The soul being shown. It is assigned only by SetUpSelectPetModel and read by every
        /// redraw, the combine button and CompoundResult.
        /// </summary>
        private CPetSoulSpriteInfo m_aSoulSpriteInfo;
        /// <summary>
        /// Owned 3D model, replaced in AddPetModel and nulled by DestroyPetModel; PlayPetAnimation
        /// re-arms only while it is non-null.
        /// </summary>
        private CSpriteModel m_aPetModel;
        /// <summary>
        /// Rotation of the model point captured when a model is attached, so DestroyPetModel can
        /// put the point back to it.
        /// </summary>
        private Quaternion aModelQuaternion = Quaternion.identity;
        /// <summary>
        /// Identity key for the animation timer: BeginForNormalCallBack registers under it and
        /// StopAllSelf cancels by it, so it must stay the same object for the designer's lifetime.
        /// </summary>
        private object objPlayPetAnimation = new object();
        private string strEffectPath;

        //--Methods域--

        //--初始化方法--
        public override void Init()
        {
            // Precondition: UiLogic must be a UiPetWarSoulCombinePopupLogic, because the cast
            // result is dereferenced on the next line with no null check.
            m_aUiLogic = UiLogic as UiPetWarSoulCombinePopupLogic;
            // Paired with the removal in Release; without it the pet logic would keep calling this
            // designer after release.
            m_aUiLogic.MoudlePlay.PetLogic.EventCombinePetWarSprite += CompoundResult;
            if (m_uiBtnCompound != null)
            {
                // onClick is assigned, not added, so this replaces any handler already on the
                // button.
                UIEventListener.Get(m_uiBtnCompound.gameObject).onClick = OnClickCompound;
            }
            if (m_uiBtnClose != null)
            {
                UIEventListener.Get(m_uiBtnClose.gameObject).onClick = OnClickClose;
            }
            base.Init();
        }

        /// <summary>
        /// The pet logic raises this for any soul, and only the shown soul's id is acted on; for
        /// example, soulId 5 while soul 7 is shown is ignored. The flag is set before the redraw so
        /// InitRightSoulProperty takes its combined branch and hides the button.
        /// </summary>
        private void CompoundResult(int soulId)
        {
            if(m_aSoulSpriteInfo != null)
            {
                if (m_aSoulSpriteInfo.soulSpriteId == soulId)
                {
                    m_aSoulSpriteInfo.isCompound = true;
                    m_aUiLogic.MoudlePlay.ShowNotice(90174859);
                    InitRightSoulProperty();
                    SetPlayCombineEffect();
                }
            }
        }

        public void SetPlayCombineEffect()
        {
            if (m_uiEffectRoot != null)
            {
                // Switched off before on so the root goes through a fresh activation even when an
                // earlier combine left it active.
                m_uiEffectRoot.SetActive(false);
                m_uiEffectRoot.SetActive(true);
            }
        }

        private void OnClickCompound(GameObject go)
        {
            // Sends only the id; nothing changes locally until CompoundResult receives the same id
            // back.
            m_aUiLogic.SendCombinePetWarSpriteMsg2319(m_aSoulSpriteInfo.soulSpriteId);
        }

        private void OnClickClose(GameObject go)
        {
            m_aUiLogic.Close();
        }

        //--右边战将的模型面板--
        public void SetUpSelectPetModel(CPetSoulSpriteInfo aSoulSpriteInfo)
        {
            // A null argument keeps the previous soul and model in place.
            if (aSoulSpriteInfo == null)
            {
                return;
            }
            m_aSoulSpriteInfo = aSoulSpriteInfo;
            bool b = aSoulSpriteInfo == null || aSoulSpriteInfo.PetTempLate == null;
            // A soul without a pet template takes its quality and name from the soul template;
            // otherwise the pet template gives the quality, and UpdateName gives the contact pet
            // name.
            if (b)
            {
                SetPetQuality(m_uiPetQualityIcon, (E_Quality)aSoulSpriteInfo.PetSoulTempLate.nGeneralSoulColor, E_PetQualityState.QualityIcon);
                SetPetQuality(m_uiPetQualityBg, (E_Quality)aSoulSpriteInfo.PetSoulTempLate.nGeneralSoulColor, E_PetQualityState.Bg);
                if (m_uiPetName != null)
                {
                    m_uiPetName.text = TxtData.GetItemNameFormatedByQuality(aSoulSpriteInfo.PetSoulTempLate.nGeneralSoulColor, CTools.GetTextByStrID(aSoulSpriteInfo.PetSoulTempLate.nSoulName));
                }
            }
            else
            {
                SetPetQuality(m_uiPetQualityIcon, (E_Quality)aSoulSpriteInfo.PetTempLate.nPetQuality, E_PetQualityState.QualityIcon);
                SetPetQuality(m_uiPetQualityBg,  (E_Quality)aSoulSpriteInfo.PetTempLate.nPetQuality, E_PetQualityState.Bg);
                UpdateName();
            }
            AddPetModel(aSoulSpriteInfo);
            InitRightSoulProperty();
        }

        /// <summary>
        /// Can refresh the name on its own, but it does nothing for a soul without a pet template,
        /// whose name is set only in SetUpSelectPetModel.
        /// </summary>
        public void UpdateName()
        {
            if(m_aSoulSpriteInfo == null || m_aSoulSpriteInfo.PetTempLate == null)
            {
                return;
            }
            //宠物名字
            if (m_uiPetName != null)
            {
                m_uiPetName.text = TxtData.GetItemNameFormatedByQuality(m_aSoulSpriteInfo.PetTempLate.nPetQuality, m_aSoulSpriteInfo.ContactPetName);
            }
        }

        /// <summary>
        /// Rebuilds the model at the model point. The old model is destroyed and the point's
        /// rotation saved. A new CSpriteModel is then loaded from the SourceData row keyed by the
        /// pet template's nPetModelHight, or by the soul template's nSoulModelSide when there is no
        /// pet. If the key has no row, the model object is kept but Create is never called on it.
        /// </summary>
        private void AddPetModel(CPetSoulSpriteInfo aSoulSpriteInfo)
        {
            // Without a model point, the old model is not destroyed and no timer starts.
            if (m_uiPetModelPoint == null)
            {
                return;
            }

            DestroyPetModel();
            if (m_uiPetModelPoint != null)
            {
                aModelQuaternion = m_uiPetModelPoint.rotation;
            }
            m_aPetModel = new CSpriteModel(null);
            // Subscribed before Create, so a load that completes during Create still reaches
            // OnModelFinish.
            m_aPetModel.EventOnModelFinish += OnModelFinish;
            m_aPetModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Role;
            SourceData aSourceData = null;
            if (SourceData.Dict.TryGetValue(aSoulSpriteInfo.PetTempLate != null ? aSoulSpriteInfo.PetTempLate.nPetModelHight : aSoulSpriteInfo.PetSoulTempLate.nSoulModelSide, out aSourceData))
            {
                if (aSourceData != null)
                {
                    m_aPetModel.Create("PetModel", aSourceData.SourcePath, true);
                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic,m_aPetModel, m_uiPetModelPoint, true);
                }
            }
            if (m_bPlayPetModelAnimation)
            {
                // The first tick comes after nPetPlayEffectTime, and PlayPetAnimation re-arms with
                // the same delay.
                TimeCallBack.BeginForNormalCallBack(objPlayPetAnimation, PetConfigData.Get().nPetPlayEffectTime, PlayPetAnimation);
            }

        }
      
        //--播放宠物展示动作--
        private void PlayPetAnimation(object iTarget)
        {
            // This re-arms itself at the end, and waits while the body is still loading. The chain
            // stops when the model is gone, or when DestroyPetModel stops the timer.
            if (m_aPetModel != null && m_aPetModel.HaveBody)
            {
                string strName = null;
                PetPlayEffectRandom petPlayEffectRandom = PetConfigData.Get().aPlayFacerand;
                if (petPlayEffectRandom != null)
                {
                    // Index 0 fires Stand01 and index 1 fires Stand02. Any other index leaves
                    // strName null, so that tick fires no trigger but still re-arms below.
                    switch (petPlayEffectRandom.GetPlayRandomValueIndex())
                    {
                        case 0:
                            strName = "Stand01";
                            break;
                        case 1:
                            strName = "Stand02";
                            break;
                    }
                }
                if (!string.IsNullOrEmpty(strName))
                {
                    m_aPetModel.AnimatorSetTrigger(strName);
                }
            }
            if (m_aPetModel != null)
            {
                TimeCallBack.BeginForNormalCallBack(objPlayPetAnimation, PetConfigData.Get().nPetPlayEffectTime, PlayPetAnimation);
            }
        }
     
        //--模型加载成功完毕后的回调--
        private void OnModelFinish()
        {
            // The handler removes itself only once a body exists, so the effects are added once
            // per loaded model; a completion without a body leaves it subscribed.
            if (m_aPetModel != null && m_aPetModel.HaveBody)
            {
                m_aPetModel.EventOnModelFinish -= OnModelFinish;
                if (m_aSoulSpriteInfo != null)
                {
                    PlayEffect(m_aSoulSpriteInfo);
                }
            }
        }
        //--宠物挂点去播放宠物阵法特效--
        public void PlayEffect(CPetSoulSpriteInfo aSoulSpriteInfo)
        {
            if (aSoulSpriteInfo != null)
            {
                // Paths come from the pet template when present, else from the soul template.
                // Empty entries are skipped, and each other path is attached at the model origin.
                string[] effects = aSoulSpriteInfo.PetTempLate != null ? aSoulSpriteInfo.PetTempLate.arrPetModelHightEffectPath : aSoulSpriteInfo.PetSoulTempLate.arrPetModelHightEffectPath;
                if (effects != null)
                {
                    for (int i = 0; i < effects.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(effects[i]))
                        {
                            m_aPetModel.AddArtEffect(effects[i], 0, new Vector3(0, 0, 0));
                        }
                    }
                }
            }
        }
     

        //--销毁宠物模型--
        private void DestroyPetModel()
        {
            // The timer is stopped first so no pending tick runs against the model being torn
            // down.
            TimeCallBack.StopAllSelf(objPlayPetAnimation);
            if (m_aSoulSpriteInfo != null)
            {
                m_aSoulSpriteInfo.StopPetAudio();
            }
            if (m_aPetModel != null)
            {
                if (m_uiPetModelPoint != null)
                {
                    // Puts back the rotation saved in AddPetModel.
                    m_uiPetModelPoint.rotation = aModelQuaternion;
                }
           
                if (!string.IsNullOrEmpty(strEffectPath))
                {
                    m_aPetModel.DelArtEffect(strEffectPath);
                    strEffectPath = null;
                }
                // Clearing the delegate also drops a still-pending OnModelFinish, so a late load
                // completion cannot add effects to a destroyed model.
                m_aPetModel.EventOnModelFinish = null ;
                m_aPetModel.Destroy();
                m_aPetModel = null;
            }
        }


        //--初始化右侧战魂属性--
        private void InitRightSoulProperty()
        {
            // Precondition: m_aSoulSpriteInfo is set, since it is dereferenced without a check;
            // both callers set it first. The get-status mark shows only for souls with a pet
            // template, and its sprite follows isGetPet.
            CommonDesigner.SetObjectVisable(m_uiPetGetStatus, m_aSoulSpriteInfo.PetTempLate != null ? true : false);
            this.SetIcon(m_uiPetGetStatus, m_aSoulSpriteInfo.isGetPet ? 91206051 : 91206050);//获得状态标记
            //合成消耗道具
            if (m_ItemPanel != null && m_aSoulSpriteInfo.CompoundNeedGoods != null)
            {
                m_ItemPanel.UiLogic = UiLogic;
                // An unknown item id leaves itemData null, which is still passed to the panel
                // together with the count.
                ItemBaseData.Dict.TryGetValue(m_aSoulSpriteInfo.CompoundNeedGoods.nID, out ItemBaseData itemData);
                m_ItemPanel.SetItemData(itemData, m_aSoulSpriteInfo.CompoundNeedGoods.nValue);
            }

            //战魂背景 战魂icon 宠物品质renshape
            this.SetIcon(m_uiSoulBg, m_aSoulSpriteInfo.PetSoulTempLate.nSoulIcon);//战魂背景

            // The icon and the quality frame prefer the pet template and fall back to the soul
            // template, matching the quality choice on the model side.
            this.SetIcon(m_uiSoulIcon, m_aSoulSpriteInfo.PetTempLate != null ? m_aSoulSpriteInfo.PetTempLate.nPetIcon : m_aSoulSpriteInfo.PetSoulTempLate.nGeneralSoulIcon);//战魂icon

            this.SetQualityIcon(m_uiSoulQuality, m_aSoulSpriteInfo.PetTempLate != null ?m_aSoulSpriteInfo.PetTempLate.nPetQuality: m_aSoulSpriteInfo.PetSoulTempLate.nGeneralSoulColor);

            //战魂类型
            this.SetIcon(m_uiSoulTypeSprite, m_aSoulSpriteInfo.PetSoulTempLate.nSoulTypeIcon);//战魂类型

            //战魂文字
            if (m_uiSoulName != null)
            {
                m_uiSoulName.text = CTools.GetTextByStrID(m_aSoulSpriteInfo.PetSoulTempLate.nSoulName);
            }

            //战魂合成效果
            SetDescByLevel(0, m_uiCompoundDesc);
            //战魂满级效果
            SetDescByLevel(m_aSoulSpriteInfo.PetSoulTempLate.nSoulMaxLevel, m_uiMaxLevelDesc);

            // Three states set the bottom area. A combined soul shows the condition label and
            // hides the button. A pet-linked soul shows the button only once the pet is owned, and
            // otherwise a condition naming the pet. A soul with no pet template always shows the
            // button.
            if (m_aSoulSpriteInfo.isCompound == true)
            {
                CommonDesigner.SetObjectVisable(m_uiCompoundCondition, true);
                CommonDesigner.SetObjectVisable(m_uiBtnCompound, false);
                if (m_uiCompoundCondition != null)
                {
                    m_uiCompoundCondition.text = CTools.GetTextByStrID(90174855);//已合成
                }
            }
            else if(m_aSoulSpriteInfo.PetTempLate != null)//获得对应的宠物  //目标合成未满足条件  无合成按钮
            {
                if (m_aSoulSpriteInfo.isGetPet)//target合成满足条件
                {
                    CommonDesigner.SetObjectVisable(m_uiCompoundCondition, false);
                    CommonDesigner.SetObjectVisable(m_uiBtnCompound, true);
                  
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_uiCompoundCondition, true);
                    CommonDesigner.SetObjectVisable(m_uiBtnCompound, false);
                    if (m_uiCompoundCondition != null)
                    {
                        // The condition text is formatted with the contact pet name coloured by
                        // quality.
                        m_uiCompoundCondition.text = CTools.GetTextByStrID(90174854, TxtData.GetItemNameFormatedByQuality(m_aSoulSpriteInfo.PetTempLate != null ? m_aSoulSpriteInfo.PetTempLate.nPetQuality : m_aSoulSpriteInfo.PetSoulTempLate.nGeneralSoulColor, m_aSoulSpriteInfo.ContactPetName) );
                    }
                }
            }
            else//没有合成目标
            {
                CommonDesigner.SetObjectVisable(m_uiCompoundCondition, false);
                CommonDesigner.SetObjectVisable(m_uiBtnCompound, true);
            }
        }

        /// <summary>
        /// Fills a label with the soul description for a level. Level 0 uses the soul template's
        /// fortified attribute values as format arguments, and any other level uses the upgrade row
        /// for this soul at that level. When the chosen source has no values, the description is
        /// evaluated as an expression with caster.petsoullevel bound to nLevel. For example, level
        /// 0 with values [30, 5] formats nSoulDesc with 30 and 5.
        /// </summary>
        private void SetDescByLevel(int nLevel, UILabel uiLabelDesc)
        {
            if (m_aSoulSpriteInfo == null || m_aSoulSpriteInfo.PetSoulTempLate == null)
                return;
            if (nLevel == 0)
            {
                if (m_aSoulSpriteInfo.PetSoulTempLate.arrFortifiedAttribute.Count > 0)
                {
                    int[] args = new int[m_aSoulSpriteInfo.PetSoulTempLate.arrFortifiedAttribute.Count];
                    for (int i = 0; i < m_aSoulSpriteInfo.PetSoulTempLate.arrFortifiedAttribute.Count; i++)
                    {
                        args[i] = m_aSoulSpriteInfo.PetSoulTempLate.arrFortifiedAttribute[i].nValue;
                    }
                    uiLabelDesc.text = CTools.GetTextByIdAndArrParam(m_aSoulSpriteInfo.PetSoulTempLate.nSoulDesc, args);
                }
                else
                {
                    ExpressionEnv env = new ExpressionEnv();
                    env.SetupVarible("caster.petsoullevel", nLevel);
                    string szDesc = CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(m_aSoulSpriteInfo.PetSoulTempLate.nSoulDesc),1 , env);
                    uiLabelDesc.text = szDesc;
                }
            }
            else
            {
                // A missing row gives null, which takes the expression path below.
                PetSoulUpgradeData addTemp = PetSoulUpgradeData.GetPetSoulCurLevelData(m_aSoulSpriteInfo.soulSpriteId, nLevel);
                if (addTemp != null && addTemp.arrFortifiedAttribute.Count > 0)
                {
                    int[] args = new int[addTemp.arrFortifiedAttribute.Count];
                    for (int i = 0; i < addTemp.arrFortifiedAttribute.Count; i++)
                    {
                        args[i] = addTemp.arrFortifiedAttribute[i].nValue;
                    }
                    uiLabelDesc.text = CTools.GetTextByIdAndArrParam(m_aSoulSpriteInfo.PetSoulTempLate.nSoulDesc, args);
                }
                else
                {
                    ExpressionEnv env = new ExpressionEnv();
                    env.SetupVarible("caster.petsoullevel", nLevel);
                    string szDesc = CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(m_aSoulSpriteInfo.PetSoulTempLate.nSoulDesc), 1, env);
                    uiLabelDesc.text = szDesc;
                }
            }
        }

        public override void ShowFinished()
        {
            // The model and the property side are built only once the show completes and only if
            // the logic already holds a current soul.
            if (m_aUiLogic != null && m_aUiLogic.m_aCurSoulSpriteInfo != null)
            {
                SetUpSelectPetModel(m_aUiLogic.m_aCurSoulSpriteInfo);
            }
            base.ShowFinished();
        }

        //--释放方法--   
        public override void Release()
        {
            base.Release();
            // Removes the handler added in Init so later combine results no longer reach this
            // popup.
            m_aUiLogic.MoudlePlay.PetLogic.EventCombinePetWarSprite -= CompoundResult;
            DestroyPetModel();
            if (m_uiEffectRoot != null)
            {
                // The effect panel is released and hidden so a reopened popup starts with no
                // effect showing.
                m_uiEffectRoot.Release();
                m_uiEffectRoot.SetActive(false);
            }
        }
    }
}
