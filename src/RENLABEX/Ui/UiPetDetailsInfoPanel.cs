/*
 * Fills a pet detail panel from a CPetModel. SetUp switches between the has-pet and no-pet groups
 * and clears the labels when there is no pet. Otherwise it stores the model, writes star, name,
 * quality sprites and click handlers, then calls UpdateParam for skill, fight and level values and
 * AddPetModel to build the 3D model. A repeat SetUp with the same SpriteID only reruns
 * UpdateParam. The spawned CSpriteModel, its tracked effect path, a repeating idle-animation timer
 * keyed on objPlayPetAnimation and the saved mount rotation are shared state that DestroyPetModel
 * tears down, both before a new model is built and on Release. When the model body finishes
 * loading, OnModelFinish adds the template's high effects and can play the born animation and
 * audio.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPetDetailsInfoPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Tooltip("宠物类型(图标)")]
        RenlabexUISprite m_SprPetType;
        [SerializeField]
        [Tooltip("宠物的星级")]
        UILabel m_uiPetStar;
        [SerializeField]
        [Tooltip("宠物的名字")]
        UILabel m_uiPetName;
        [SerializeField]
        [Tooltip("宠物的品质")]
        UISprite m_uiPetQualityIcon;
        [SerializeField]
        [Tooltip("宠物的队长技能图标")]
        UISprite m_uiPetLeaderSkillIcon;
        [SerializeField]
        [Tooltip("宠物的队长技能等级")]
        UILabel m_uiPetLeaderSkillLevel;
        [SerializeField]
        [Tooltip("宠物的队长技能的品质")]
        UISprite m_uiPetLeaderSkillQualityIcon;
        [SerializeField]
        [Tooltip("宠物模型的挂点")]
        Transform m_uiPetModelPoint;
        [SerializeField]
        [Tooltip("战力")]
        UILabel m_uiPetFight;
        [SerializeField]
        [Tooltip("等级")]
        UILabel m_uiPetLevel;
        [SerializeField]
        [Tooltip("融合等级")]
        UILabel m_uiPetFuseLevel;
        [SerializeField]
        [Tooltip("宠物名字的背景品质")]
        UISprite m_uiPetQualityNameBg;
        [SerializeField]
        [Tooltip("宠物背景品质")]
        UISprite m_uiPetQualityBg;

        [Header("切换宠物的动画的开关")]
        [SerializeField]
        bool m_bPlayPetModelAnimation = true;

        [Header("开关")]
        [SerializeField]
        [Tooltip("融合等级开关")]
        GameObject m_uiFuseLevelSwitch;
        [SerializeField]
        [Tooltip("队长技能开关")]
        GameObject m_uiLeaderSkillSwitch;
        [SerializeField]
        [Tooltip("有宠物的开关")]
        GameObject m_uiHasPetSwitch;
        [SerializeField]
        [Tooltip("没有有宠物的开关")]
        GameObject m_uiUnHasPetSwitch;

        [Header("按钮")]
        [SerializeField]
        [Tooltip("宠物的修改名字按钮")]
        GameObject m_uiBtnSetName;
        [SerializeField]
        [Tooltip("宠物的帮助按钮")]
        GameObject m_uiBtnHelp;
        [SerializeField]
        [Tooltip("宠物点击事件")]
        GameObject m_uiBtnPetClick;
        [SerializeField]
        [Tooltip("宠物技能点击事件")]
        GameObject m_uiPetSkillCollider;

        [Header("钻石技能")]
        [SerializeField]
        [Tooltip("钻石技能整体显隐用")]
        GameObject m_objJewel;
        [SerializeField]
        [Tooltip("钻石技能点击事件")]
        GameObject m_objJewelSkill;
        [SerializeField]
        [Tooltip("钻石技能图标")]
        UISprite m_sprJewelSkillIcon;
        [SerializeField]
        [Tooltip("钻石技能等级")]
        UILabel m_LabJewelSkillLevel;
        [SerializeField]
        [Tooltip("钻石技能的品质")]
        UISprite m_sprJewelSkillQualityIcon;

        /// <summary>
        /// The spawned 3D model; null when no pet is shown or after DestroyPetModel has run.
        /// </summary>
        CSpriteModel m_aPetModel;
        /// <summary>
        /// Pet data currently displayed; its SpriteID decides whether SetUp rebuilds everything or
        /// only refreshes values, and the click handlers read it at click time.
        /// </summary>
        CPetModel m_aPetParamModel;
        /// <summary>
        /// Owner key for the idle-animation timer, so DestroyPetModel can stop exactly the
        /// callbacks this panel scheduled.
        /// </summary>
        object objPlayPetAnimation = new object();
        E_HelpExplain m_eHelpType; // 用于宠物身上的帮助按钮打开的界面区别
        bool m_bShowMaxLevel; // 是否显示带有/满级的宠物等级

        bool m_bShowBornAndAudio; //是否播放出生动作和语音

        /// <summary>
        /// Rotation of the model mount saved before a model is attached; DestroyPetModel writes it
        /// back so the mount returns to that rotation.
        /// </summary>
        Quaternion aModelQuaternion = Quaternion.identity;

        /// <summary>
        /// 设置面板
        /// </summary>
        /// <param name="aPetModel">宠物的数据</param>
        /// <param name="eHelpType">帮助说明的参数</param>
        /// <param name="bShowMaxLevel">是否显示带有/满级的宠物等级</param>
        public void SetUp(CPetModel aPetModel, E_HelpExplain eHelpType = 0, bool bShowMaxLevel = false, bool bShowBornAndAudio = false)
        {
            // Stored before the early return because OnModelFinish reads it later, when the model
            // finishes loading after SetUp has returned.
            m_bShowBornAndAudio = bShowBornAndAudio;
            // A pet counts as absent when either the model or its template is null; both groups
            // are set from this one flag, so only one of them is shown.
            bool bNoHasPet = aPetModel == null || aPetModel.PetTempLate == null;
            CommonDesigner.SetObjectVisable(m_uiHasPetSwitch, !bNoHasPet);
            CommonDesigner.SetObjectVisable(m_uiUnHasPetSwitch, bNoHasPet);
            m_bShowMaxLevel = bShowMaxLevel;
            if (bNoHasPet)
            {
                if (m_uiPetName != null)
                {
                    m_uiPetName.text = string.Empty;
                }

                if (m_uiPetLevel != null)
                {
                    m_uiPetLevel.text = string.Empty;
                }

                if (m_uiPetFuseLevel != null)
                {
                    m_uiPetFuseLevel.text = string.Empty;
                }

                if (m_uiPetFight != null)
                {
                    // Fight shows 0 rather than blank when there is no pet.
                    m_uiPetFight.text = "0";
                }
                CommonDesigner.SetObjectVisable(m_uiFuseLevelSwitch, false);
                // Removing the model and clearing the stored data makes the next SetUp with any
                // pet take the full rebuild path instead of the same-SpriteID shortcut.
                DestroyPetModel();

                m_aPetParamModel = null;

                // Quality None resets the quality icon, background and name background together.
                SetPetQuality(m_uiPetQualityIcon, E_Quality.E_Quality_None, NGUIPanelBase.E_PetQualityState.QualityIcon);
                SetPetQuality(m_uiPetQualityBg, E_Quality.E_Quality_None, NGUIPanelBase.E_PetQualityState.Bg);
                SetPetQuality(m_uiPetQualityNameBg, E_Quality.E_Quality_None, NGUIPanelBase.E_PetQualityState.NameBg);

                if (m_uiPetLeaderSkillIcon != null)
                {
                    m_uiPetLeaderSkillIcon.spriteName = null;
                }
                return;
            }
            // The help type is only stored for a real pet; on the no-pet path the previous value
            // stays.
            m_eHelpType = eHelpType;

            // 会进来两次，同一个宠物只刷新数值
            if (m_aPetParamModel != null
                && !string.IsNullOrEmpty(m_aPetParamModel.SpriteID)
                && m_aPetParamModel.SpriteID.Equals(aPetModel.SpriteID))
            {
                UpdateParam();
                return;
            }

            // Must be stored before UpdateName and UpdateParam, which read m_aPetParamModel rather
            // than the parameter, and before the model loads, since OnModelFinish reads it too.
            m_aPetParamModel = aPetModel;
            if (m_uiPetStar != null)
            {
                m_uiPetStar.text = aPetModel.PetStar.ToString();
            }

            int nQuality = m_aPetParamModel.PetTempLate.nPetQuality;
            // Quality 7 picks one type icon and any other quality picks the other; the numbers go
            // to SetIcon unchanged.
            SetIcon(m_SprPetType, (nQuality == 7) ? 91207005 : 91205072);
            UpdateName();
            SetPetQuality(m_uiPetQualityIcon, (E_Quality)nQuality, NGUIPanelBase.E_PetQualityState.QualityIcon);
            SetPetQuality(m_uiPetQualityIcon, (E_Quality)aPetModel.PetTempLate.nPetQuality, NGUIPanelBase.E_PetQualityState.QualityIcon);
            SetPetQuality(m_uiPetQualityBg, (E_Quality)aPetModel.PetTempLate.nPetQuality, NGUIPanelBase.E_PetQualityState.Bg);
            SetPetQuality(m_uiPetQualityNameBg, (E_Quality)aPetModel.PetTempLate.nPetQuality, NGUIPanelBase.E_PetQualityState.NameBg);
            
            // Handlers here are assigned with =, so repeat SetUp calls replace them rather than
            // stack them.
            if (m_uiPetSkillCollider != null)
            {
                UIEventListener.Get(m_uiPetSkillCollider).onClick = OnClickSkill;
            }
            ToolsForUI.AddClickEvent(m_objJewelSkill, OnClickJewelSkill);
            // Values are written before AddPetModel, so the labels are filled while the model may
            // still be loading.
            UpdateParam();
            AddPetModel(aPetModel);
            if (m_uiBtnSetName != null)
            {
                UIEventListener.Get(m_uiBtnSetName).onClick = OnClickSetName;
            }

            if (m_uiBtnHelp != null)
            {
                UIEventListener.Get(m_uiBtnHelp).onClick = OnClickHelp; //显示宠物详情界面
            }
        }

        /// <summary>
        /// Both calls use the stored pet data, so they act on whichever pet is shown when clicked.
        /// </summary>
        void OnClickJewelSkill(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.PetLogic.SendPetArchive();//通知服务器请求宠物图鉴数据
            CGameMaster.Instance.MoudlePlay.PetLogic.UiPetJewelSkillLogic.Open(m_aPetParamModel);
        }

        void OnClickSkill(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.PetLogic.UIPetLeaderSkillDetailsLogic.Open(m_aPetParamModel);
        }

        /// <summary>
        /// 播放宠物的特效
        /// </summary>
        /// <param name="nEffectId"></param>
        public void PlayEffect(int nEffectId)
        {
            // Without a spawned model nothing happens, and an id missing from the SourceData table
            // is ignored; effects added here are not recorded in strEffectPath.
            if (m_aPetModel != null)
            {
                SourceData aSourceData;
                if (AData<SourceData>.Dict.TryGetValue(nEffectId, out aSourceData) && aSourceData != null)
                {
                    m_aPetModel.AddArtEffect(aSourceData.SourcePath);
                }
            }
        }

        /// <summary>
        /// 播放宠物的特效
        /// </summary>
        /// <param name="aPetModel"></param>
        public void PlayEffect(CPetModel aPetModel)
        {
            if (aPetModel != null && aPetModel.PetTempLate != null)
            {
                string[] aszPetHighEffectPath = aPetModel.PetTempLate.arrPetModelHightEffectPath;
                if (aszPetHighEffectPath != null)
                {
                    // Empty entries in the template's effect path array are skipped; each
                    // remaining path is added to the panel's current model.
                    for (int i = 0; i < aszPetHighEffectPath.Length; i++)
                    {
                        if (string.IsNullOrEmpty(aszPetHighEffectPath[i]))
                        {
                            continue;
                        }
                        m_aPetModel.AddArtEffect(aszPetHighEffectPath[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Path of the one effect added by PlayerEffectByPetModel, kept so the next call or
        /// DestroyPetModel can remove it; only one such effect is tracked at a time.
        /// </summary>
        string strEffectPath;
        public void PlayerEffectByPetModel(int nEffectID)
        {
            if (m_aPetModel != null)
            {
                // Effects need the loaded body, so while there is no body the call is deferred to
                // the finish event.
                if (m_aPetModel.HaveBody)
                {
                    // The previously tracked effect is removed first, so repeated calls replace it
                    // instead of stacking effects.
                    if (!string.IsNullOrEmpty(strEffectPath))
                    {
                        m_aPetModel.DelArtEffect(strEffectPath);
                        strEffectPath = null;
                    }

                    SourceData aSourceData;
                    if (AData<SourceData>.Dict.TryGetValue(nEffectID, out aSourceData) && aSourceData != null)
                    {
                        strEffectPath = aSourceData.SourcePath;
                        m_aPetModel.AddArtEffect(aSourceData.SourcePath);
                    }
                }
                else
                {
                    // The deferred handler reruns the whole call once the model finishes; it stays
                    // subscribed until DestroyPetModel clears all finish handlers.
                    CSpriteModel.DelegateOnModelFinish aFinishHander = () => { PlayerEffectByPetModel(nEffectID); };
                    m_aPetModel.EventOnModelFinish += aFinishHander;
                }
            }
        }

        /// <summary>
        /// 设置宠物界面的队长标签
        /// </summary>
        /// <param name="OnClick"></param>
        public void SetPetBattleTeamLeader(Action<CPetModel> OnClick = null)
        {
            if (this.m_uiBtnPetClick != null)
            {
                // With a callback, a pet click hands the stored pet data to it; without one, the
                // click plays a random animation and audio. Either assignment replaces any earlier
                // handler.
                if(OnClick != null)
                {
                    UIEventListener.Get(this.m_uiBtnPetClick).onClick = obj =>
                    {// 设置该宠物为队长
                        if (OnClick != null)//设置为队长
                        {
                            // m_aPetParamModel is read at click time, so the callback gets
                            // whichever pet is shown then, which is null after a no-pet SetUp.
                            OnClick(m_aPetParamModel);
                        }
                    };
                }
                else
                {
                    UIEventListener.Get(this.m_uiBtnPetClick).onClick = this.PlayModelAnimator;
                }
            }
        }

        /// <summary>
        /// 播放宠物模型的动作
        /// </summary>
        /// <param name="go"></param>
        private void PlayModelAnimator(GameObject go)
        {
            if (null != this.m_aPetModel)
            {
                this.m_aPetModel.AnimatorRandomPlay();
            }
            if (null != this.m_aPetParamModel)
            {
                // Passes -1 to PlayPetAudio, while OnModelFinish passes 0 for the born audio.
                this.m_aPetParamModel.PlayPetAudio(-1);
            }
        }

        /// <summary>
        /// Reads m_aPetParamModel and its template without null checks, so it needs a prior SetUp
        /// with a real pet; SetUp only calls it once that holds.
        /// </summary>
        public void UpdateParam()
        {
            // The leader-skill group is shown from the flag alone; icon, quality and level are
            // filled only when the skill template is also present.
            CommonDesigner.SetObjectVisable(m_uiLeaderSkillSwitch, m_aPetParamModel.PetTempLate.bHasLeaderSkill);
            if (m_aPetParamModel.PetTempLate.bHasLeaderSkill && m_aPetParamModel.PetTempLate.PetLeaderSkillTempLete != null)
            {
                SetIcon(m_uiPetLeaderSkillIcon, m_aPetParamModel.PetTempLate.PetLeaderSkillTempLete.nSkillIcon);

                SetQualityIcon(m_uiPetLeaderSkillQualityIcon, m_aPetParamModel.PetTempLate.PetLeaderSkillTempLete.nSkillQuality);

                // When the pet has no leader skill instance, the level label keeps its earlier
                // text.
                if (m_uiPetLeaderSkillLevel != null && m_aPetParamModel.PetSkillManage.aPetLeaderSkill != null)
                {
                    m_uiPetLeaderSkillLevel.text = CTools.GetTextByStrID(90098479) + m_aPetParamModel.PetSkillManage.aPetLeaderSkill.nSkillLevel;
                }
            }

            // The jewel group is shown only when both the flag and its template are present, and
            // hidden otherwise.
            if (m_aPetParamModel.PetTempLate.bHasJewelSkill 
                && m_aPetParamModel.PetTempLate.PetJewelSkillTempLete != null)
            {
                CommonDesigner.SetObjectVisable(m_objJewel, true);
                SetIcon(m_sprJewelSkillIcon, m_aPetParamModel.PetTempLate.PetJewelSkillTempLete.nSkillIcon);

                SetQualityIcon(m_sprJewelSkillQualityIcon, m_aPetParamModel.PetTempLate.PetJewelSkillTempLete.nSkillQuality);

                if (m_LabJewelSkillLevel != null && m_aPetParamModel.nPetJewelSkillLevel != null)
                {
                    m_LabJewelSkillLevel.text = CTools.GetTextByStrID(90098479) + m_aPetParamModel.nPetJewelSkillLevel.skillLevel;
                }
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_objJewel, false);
            }

            if (m_uiPetFight != null)
            {
                m_uiPetFight.text = m_aPetParamModel.PetFight.ToString();
            }

            // A non-empty reincarnation name gets a leading space to separate it from the level;
            // an empty one appends nothing.
            string sReincarnName = m_aPetParamModel.PetReincarnName;
            if (!string.IsNullOrEmpty(sReincarnName))
            {
                sReincarnName = " " + sReincarnName;
            }

            if (m_uiPetLevel != null)
            {
                // With m_bShowMaxLevel the value is level/max, for example "35/60", otherwise just
                // "35"; it fills the localized text template and the reincarnation suffix is
                // appended after it.
                m_uiPetLevel.text = CTools.GetTextByStrID(90090623, new object[]{m_bShowMaxLevel
                    ?m_aPetParamModel.PetLevel+"/"+m_aPetParamModel.PetMaxLevel
                    :m_aPetParamModel.PetLevel.ToString()}) + sReincarnName;

            }

            if (m_uiPetFuseLevel != null)
            {
                // Fuse level 0 shows blank and hides its group below; any positive value shows the
                // number and the group.
                m_uiPetFuseLevel.text = m_aPetParamModel.FuseLevel == 0 ? string.Empty : m_aPetParamModel.FuseLevel.ToString();
            }

            CommonDesigner.SetObjectVisable(m_uiFuseLevelSwitch, m_aPetParamModel.FuseLevel > 0);
        }

        public void UpdateName()
        {
            // Returns early when no pet is stored, so it can be called on its own, for example
            // after a rename.
            if (m_aPetParamModel == null || m_aPetParamModel.PetTempLate == null)
            {
                return;
            }

            if (m_uiPetName != null)
            {
                // The name's formatting depends on the template quality as well as the pet name.
                m_uiPetName.text = TxtData.GetItemNameFormatedByQuality(m_aPetParamModel.PetTempLate.nPetQuality
                    , m_aPetParamModel.PetName);
            }
        }

        public override void Release()
        {
            // The model is destroyed while m_aPetParamModel is still set, so DestroyPetModel can
            // stop the pet audio before the data is dropped.
            DestroyPetModel();
            m_aPetParamModel = null;
            base.Release();
        }

        // 改名按钮
        void OnClickSetName(GameObject go)
        {
            // The click only has an effect when the owning logic is UiPetMainLogic; under any
            // other logic nothing happens.
            if (UiLogic != null && UiLogic is UiPetMainLogic)
            {
                (UiLogic as UiPetMainLogic).SetUpPetName(m_aPetParamModel.SpriteID);
            }
        }
        void OnClickHelp(GameObject go)
        {
            // A non-zero help type takes priority; with the default 0 the click opens the archive
            // for the shown pet's model id instead.
            if (m_eHelpType != 0)
            {
                RENLABEX.Game.CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(m_eHelpType);
            }
            else
            if (m_aPetParamModel != null)
            {
                RENLABEX.Game.CGameMaster.Instance.MoudlePlay.PetLogic.OpenPetArchive(m_aPetParamModel.PetModelId);
            }
        }
        void DestroyPetModel()
        {
            // The timer is stopped first so PlayPetAnimation does not run again for a model being
            // destroyed.
            TimeCallBack.StopAllSelf(objPlayPetAnimation);

            if (m_aPetParamModel != null)
            {
                m_aPetParamModel.StopPetAudio();
            }

            if (m_aPetModel != null)
            {
                if (m_uiPetModelPoint != null)
                {
                    // The mount gets back the rotation saved in AddPetModel before the model is
                    // removed.
                    m_uiPetModelPoint.rotation = this.aModelQuaternion;
                }
                if (!string.IsNullOrEmpty(strEffectPath))
                {
                    m_aPetModel.DelArtEffect(strEffectPath);
                    strEffectPath = null;
                }
                // Clearing all finish handlers drops OnModelFinish and any deferred
                // PlayerEffectByPetModel retries along with the model.
                m_aPetModel.EventOnModelFinish = null;

                m_aPetModel.Destroy();
                m_aPetModel = null;
            }
        }
        void AddPetModel(CPetModel aPetModel)
        {
            // Without a mount point no model is built, and any existing model is left as it is.
            if (m_uiPetModelPoint == null)
            {
                return;
            }

            // Destroying first restores the mount, so the rotation saved next is the pre-model
            // one, not whatever the previous pet left.
            DestroyPetModel();

            if (m_uiPetModelPoint != null)
            {
                this.aModelQuaternion = this.m_uiPetModelPoint.rotation;
            }

            m_aPetModel = new CSpriteModel(null);
            // OnModelFinish is subscribed before Create, so it is in place whenever the finish
            // event is raised.
            m_aPetModel.EventOnModelFinish += OnModelFinish;
            m_aPetModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Scene;
            SourceData aSourceData;
            // If the template's model id has no SourceData entry, the CSpriteModel object exists
            // but is neither created nor attached; the idle timer below still starts.
            if (AData<SourceData>.Dict.TryGetValue(aPetModel.PetTempLate.nPetModelHight, out aSourceData) && aSourceData != null)
            {
                m_aPetModel.Create("PetModel", aSourceData.SourcePath, true);
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aPetModel, m_uiPetModelPoint);
            }

            if (m_bPlayPetModelAnimation)
            {
                // Fires after nPetPlayEffectTime and is keyed on objPlayPetAnimation;
                // PlayPetAnimation re-arms it each time.
                TimeCallBack.BeginForNormalCallBack(objPlayPetAnimation, PetConfigData.Get().nPetPlayEffectTime, PlayPetAnimation);
            }
        }

        void PlayPetAnimation(object iTarget)
        {
            if (m_aPetModel != null
                && m_aPetModel.HaveBody)
            {
                string szPlayName = null;
                PetPlayEffectRandom aPetPlayEffectRandom = PetConfigData.Get().aPlayFacerand;
                if (aPetPlayEffectRandom!=null)
                {
                    // Random index 0 or 1 selects Stand01 or Stand02; any other index, or a
                    // missing random config, leaves szPlayName null and no trigger is set.
                    switch (aPetPlayEffectRandom.GetPlayRandomValueIndex())
                    {
                        case 0: szPlayName = "Stand01"; break;
                        case 1: szPlayName = "Stand02"; break;
                    }
                }
                if (!string.IsNullOrEmpty(szPlayName))
                {
                    m_aPetModel.AnimatorSetTrigger(szPlayName);
                }
            }
            // The timer re-arms while the model exists, also while its body is still loading. Once
            // the model is gone the loop ends on its own.
            if (m_aPetModel != null)
            {
                TimeCallBack.BeginForNormalCallBack(objPlayPetAnimation, PetConfigData.Get().nPetPlayEffectTime, PlayPetAnimation);   // 播放动作
            }
        }

        void OnModelFinish()
        {
            if (m_aPetModel != null
                && m_aPetModel.HaveBody)
            {
                // Unsubscribes only once the body exists, so a finish event without a body leaves
                // the handler in place for the next one.
                m_aPetModel.EventOnModelFinish -= OnModelFinish;
                if (m_aPetParamModel != null)
                {
                    PlayEffect(m_aPetParamModel);
                }
                // The born animation and audio 0 play only when SetUp was called with
                // bShowBornAndAudio set.
                if (m_bShowBornAndAudio)
                {
                    m_aPetModel.AnimatorPlay("born");
                    m_aPetParamModel.PlayPetAudio(0);
                }
            }
        }
    }
}
