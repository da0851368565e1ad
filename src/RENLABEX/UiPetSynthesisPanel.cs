/*
 * Drives the pet synthesis screen. SetData takes the target pet and fills one material slot per
 * material pet id. It also shows the name, star and quality, loads the 3D model, and refreshes the
 * special item and fragment slots. Clicking a slot records its index and opens the shared pet
 * selector; Init pointed that selector's SelectPetHandler at OnSelectPet, so the chosen pet lands
 * in the slot held in curSelectPetIndex. Item-count and fragment events from the logic object
 * re-run the special-item and fragment refreshes. A successful compound shows the success effect
 * and blocker for one second before notifying listeners; Init must run before SetData, and Release
 * undoes what both set up.
 */
using System.Collections.Generic;
using System;
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;

namespace RENLABEX
{
    namespace Ui
    {
        /// <summary>
        /// Init casts UiLogic to UiPetResolveLogic, so the panel's logic must be of that type for
        /// every handler below to reach it.
        /// </summary>
        public class UiPetSynthesisPanel : NGUIPanelBase
        {
            [SerializeField][Header("宠物品质背景sprite")]
            private UISprite petQualityNameBg;
            [SerializeField][Header("宠物品质sprite")]
            private UISprite petQualityLabel;
            [SerializeField][Header("宠物名字label")]
            private UILabel petNameLabel;
            [SerializeField][Header("宠物星级label")]
            private UILabel petLevelLabel;
            [SerializeField][Header("宠物星级图标")]
            private GameObject petLevelIcon;
            [SerializeField][Header("进行分解的宠物Item")]
            private GameObject[] synthesisList;
            [SerializeField][Header("合成按钮")]
            private GameObject synthesisBtn;

            [SerializeField][Header("宠物模型挂点")]
            private Transform betModelRoot;

            [SerializeField]
            [Header("合成成功的特效")]
            private UiEffectLoadPanel successEffect;

            [SerializeField][Header("特效显示时的遮挡碰撞块")]
            private GameObject colloder;

            /// <summary>
            /// The loaded 3D model created by AddPetModel, or null when none is loaded.
            /// </summary>
            private CSpriteModel m_aPetModel;
            /// <summary>
            /// Pet data passed to SetData, used for the labels, the model effects, the detail view
            /// and stopping audio.
            /// </summary>
            private CPetModel m_aPetParamModel;

            /// <summary>
            /// Rotation of betModelRoot captured just before a model is attached, put back on the
            /// root when that model is destroyed.
            /// </summary>
            private Quaternion aModelQuaternion = Quaternion.identity;
            /// <summary>
            /// 选择宠物的索引
            /// </summary>
            private int? curSelectPetIndex = null;
            /// <summary>
            /// 已放置的材料宠物
            /// </summary>
            private Dictionary<int, MyValue> materialsDic = null;

            private UiPetResolveLogic logic;

            [Header("特殊道具(第四个孔)")]
            [SerializeField]
            [Header("特殊道具本身,点击使用(预留)")]
            private GameObject m_objSpecialItem;

            [SerializeField]
            [Header("特殊道具名字")]
            private UILabel m_labSpecialItemName;

            [SerializeField]
            [Tooltip("特殊道具图标")]
            private RenlabexUISprite m_sprSpecialItem;

            [SerializeField]
            [Tooltip("特殊道具背景")]
            private RenlabexUISprite m_sprSpecialIitemBG;
            
            [SerializeField]
            [Tooltip("特殊道具数量")]
            private UILabel m_LabSpecialItemCount;

            [SerializeField]
            [Tooltip("特殊道具红点")]
            private GameObject m_ObjSpecialRedTip;

            [SerializeField]
            [Tooltip("特殊道具线条特效")]
            private UiEffectLoadPanel m_EffectSpecialLine;

            [SerializeField]
            [Tooltip("特殊道具一闪特效,应该用不到")]
            private UiEffectLoadPanel m_EffectSpecialFlash;

            [Header("碎片道具(第五个孔)")]
            [SerializeField]
            [Header("碎片道具本身,点击使用")]
            private GameObject m_objPerlItem;
            
            [SerializeField]
            [Header("碎片道具名字")]
            private UILabel m_LabPerItemName;

            [SerializeField]
            [Tooltip("碎片道具图标")]
            private RenlabexUISprite m_sprPerItem;

            [SerializeField]
            [Tooltip("碎片道具背景")]
            private RenlabexUISprite m_sprPerIitemBG;

            [SerializeField]
            [Tooltip("碎片道具数量")]
            private UILabel m_LabPerItemCount;

            [SerializeField]
            [Tooltip("碎片道具加号")]
            private GameObject m_ObjPerItemAdd;

            [SerializeField]
            [Tooltip("碎片道具红点")]
            private GameObject m_ObjPerRedTip;

            [SerializeField]
            [Tooltip("碎片道具线条特效")]
            private UiEffectLoadPanel m_EffectPerLine;

            [SerializeField]
            [Tooltip("碎片道具一闪特效")]
            private UiEffectLoadPanel m_EffectPerFlash;

            /// <summary>
            /// Invoked from YieldPlayEffect one second after a successful compound, right after
            /// logic.EffectPlayFinish.
            /// </summary>
            public System.Action synthesisSuccessEffectFinish { get; set; }

            public override void Init()
            {
                base.Init();

                logic = UiLogic as UiPetResolveLogic;

                InitBtnsClick();

                // The selector holds a single handler, so results go to whichever panel ran Init
                // last; Release sets it back to null.
                CGameMaster.Instance.MoudlePlay.PetLogic.UIPetSelectPetLogic.SelectPetHandler = OnSelectPet;

                logic.EventUpdatePerCount += SetJewerPerData;
           
                // The two item-count handlers below are removed before being added, so repeated
                // Init calls leave one subscription of each.
                logic.PetCompoundResult += OnPetCompoundResult;

                //物品数量更新 新增一个特殊道具item
                logic.MoudlePlay.ItemLogic.EventUpdateMaterial -= SetSpecialGoodData;
                logic.MoudlePlay.ItemLogic.EventUpdateMaterial += SetSpecialGoodData;

                //新增方法判断红点
                logic.MoudlePlay.ItemLogic.EventUpdateMaterial -= SetJewelPerRedTip;
                logic.MoudlePlay.ItemLogic.EventUpdateMaterial += SetJewelPerRedTip;

                ToolsForUI.AddClickEvent(m_objPerlItem, OnOpenPer);

                ToolsForUI.AddClickEvent(m_objSpecialItem, OnSpecialItem);

                // Fallback lookup when the inspector field is empty.
                if (colloder == null)
                {
                    colloder = transform.Find("panel").gameObject;
                }

                // Start hidden; OnPetCompoundResult shows it and YieldPlayEffect hides it again.
                if (colloder != null)
                {
                    colloder.SetActive(false);
                }
            }

            /// <summary>
            /// Reverses Init and SetData: it drops the selector handler and all four subscriptions
            /// and clears the logic's picked pets. It also releases the four effects, releases and
            /// empties every slot, forgets the selected slot and destroys the model.
            /// </summary>
            public override void Release()
            {
                base.Release();
                CGameMaster.Instance.MoudlePlay.PetLogic.UIPetSelectPetLogic.SelectPetHandler = null;

                if (logic != null)
                {
                    logic.PetCompoundResult -= OnPetCompoundResult;

                    logic.EventUpdatePerCount -= SetJewerPerData;

                    logic.MoudlePlay.ItemLogic.EventUpdateMaterial -= SetSpecialGoodData;

                    logic.MoudlePlay.ItemLogic.EventUpdateMaterial -= SetJewelPerRedTip;

                    logic.ClearAlreadyPetList();
                }

                if (m_EffectSpecialLine != null)
                {
                    m_EffectSpecialLine.Release();
                }

                if (m_EffectSpecialFlash != null)
                {
                    m_EffectSpecialFlash.Release();
                }

                if (m_EffectPerLine != null)
                {
                    m_EffectPerLine.Release();
                }

                if (m_EffectPerFlash != null)
                {
                    m_EffectPerFlash.Release();
                }

                // Slots keep their dictionary entries but are marked empty; SetData clears the
                // dictionary on its next run anyway.
                if (materialsDic != null)
                {
                    foreach (var entry in materialsDic)
                    {
                        (entry.Value.panel as BomberUiPanel).Release();
                        entry.Value.spriteID = string.Empty;
                        entry.Value.isFill = false;
                    }
                }
                curSelectPetIndex = null;
                DestroyPetModel();
            }

            /// <summary>
            /// Rebuilds the panel for one target pet. The logic's earlier picks and the slot
            /// dictionary are cleared first, so selections for a previous pet do not carry over.
            /// </summary>
            public void SetData(CPetModel model)
            {
                m_aPetParamModel = model;

                if (materialsDic == null)
                {
                    materialsDic = new Dictionary<int, MyValue>();
                }

                logic.ClearAlreadyPetList();

                materialsDic.Clear();

                petNameLabel.text = TxtData.GetItemNameFormatedByQuality(m_aPetParamModel.PetTempLate.nPetQuality, m_aPetParamModel.PetName);
                petLevelLabel.text = m_aPetParamModel.PetStar.ToString();
                SetPetQuality(petQualityLabel, (E_Quality)model.PetTempLate.nPetQuality, E_PetQualityState.QualityIcon);

                // Fallback lookup of the quality background by its child path when the inspector
                // field is empty.
                if (petQualityNameBg == null)
                {
					petQualityNameBg = transform.Find("Pet/Title/spr_lvl").GetComponent<UISprite> ();
                }
				SetPetQuality(petQualityNameBg, (E_Quality)model.PetTempLate.nPetQuality, E_PetQualityState.NameBg);

                var petIdList = model.SynthesisMaterialPet;

                // Slots are only built when compound data exists for this model id; otherwise the
                // dictionary stays empty and no slot is set up.
                var condition = PetCompoundData.GetDataByPetId(model.PetModelId);

                if (condition != null)
                {
                    // conditionList is read with the same index as petIdList, so entry i holds the
                    // need count for material pet i.
                    var conditionList = condition.GetCondition();
                    //初始状态
                    for (int i = 0; i < synthesisList.Length; i++)
                    {
                        // Example: with 4 slot objects and 3 material ids, slots 0 to 2 are set up
                        // and slot 3 is left as it was.
                        if (i < petIdList.Length)
                        {
                            UiPetIconModelPanel panel = synthesisList[i].GetComponent<UiPetIconModelPanel>();
                            panel.UiLogic = UiLogic;

                            panel.SetUp(new CPetModel(petIdList[i]), conditionList[i], OnMaterialPet_Click);
                            // A slot stays greyed until a pet is chosen into it.
                            panel.SetIconGray(true);

                            var petlist = logic.FiltrateSynthesisPet(petIdList[i], conditionList[i]);

                            // Red point when enough candidates exist, e.g. 2 candidates against
                            // needCount 2 shows it, 1 against 2 hides it.
                            panel.SetRedPoint(petlist.Count >= conditionList[i].needCount);

                            panel.index = i;

                            // The slot starts unfilled; OnSelectPet sets isFill and spriteID once
                            // a full choice arrives.
                            materialsDic.Add(i, new MyValue(panel, false));
                        }
                    }
                }

                // Re-evaluates every slot's red point from the logic's current filter results.
                CheckRePoint();
                AddPetModel(model);

                //道具预留
                SetSpecialGoodData();

                //新增碎片道具
                SetJewerPerData();
            }

            /// <summary>
            /// 检查材料宠物红点
            /// </summary>
            private void CheckRePoint()
            {
                // Skips entries without a panel; otherwise it applies the same rule as SetData,
                // red when candidates reach needCount.
                var eDepth = materialsDic.GetEnumerator();   
                while (eDepth.MoveNext())
                {
                    MyValue value = eDepth.Current.Value;
                    if (value.panel != null)
                    {
                        int modelId = value.panel.aPetModel.PetModelId;
                        var condition = value.panel.condition;
                        var petlist = logic.FiltrateSynthesisPet(modelId, condition);
                        value.panel.SetRedPoint(petlist.Count >= condition.needCount);
                    }
                }
            }

            /// <summary>
            /// 检查材料宠物红点
            /// </summary>
            private void CheckMaterialPetsRedPoint()
            {
                // Same rule as CheckRePoint but without the null-panel check; run after the
                // success effect finishes.
                var eDepth = materialsDic.GetEnumerator();
                while (eDepth.MoveNext())
                {
                    MyValue value = eDepth.Current.Value;
                    var petlist = logic.FiltrateSynthesisPet(value.panel.aPetModel.PetModelId, value.panel.condition);
                    value.panel.SetRedPoint(petlist.Count >= value.panel.condition.needCount);
                }
            }

            private void OnMaterialPet_Click(CPetModel petModel, UiPetIconModelPanel self)
            {
                // Remembered because OnSelectPet receives only the chosen pet and uses this index
                // to find the slot to update.
                curSelectPetIndex = self.index;
                CGameMaster.Instance.MoudlePlay.PetLogic.UIPetSelectPetLogic.Open(petModel.PetModelId,self.condition);
            }

            /// <summary>
            /// Callback from the pet selector. When isFull is true, the slot shows the pet's fuse
            /// level, loses its red point and records the SpriteID. When false, the icon is only
            /// greyed. In both cases count becomes the slot's shown count.
            /// </summary>
            private void OnSelectPet(CPetModel model, bool isFull = true, int count = 0)
            {
                if(curSelectPetIndex == null)
                {
                    return;
                }

                // The index came from a slot panel's index, which SetData also used as this
                // dictionary's key.
                MyValue value = materialsDic[curSelectPetIndex.Value];

                if (isFull)
                {
                    SetMaterialPetFillState(value.panel, model, false);
                    value.panel.SetRedPoint(false);
                    value.isFill = true;
                    value.spriteID = model.SpriteID;
                }
                else
                {
                    value.panel.SetIconGray(true);
                }

                value.panel.SetCurCount(count);

                // Re-evaluates the red points of all slots, including the one just updated.
                CheckRePoint();
            }

            private void OnPetCompoundResult(int parentPetId, bool isSuccess)
            {
                // Failed results change nothing here; on success the effect and blocker are shown
                // and YieldPlayEffect runs one second later.
                if (isSuccess)
                {
                    //播放二个图标特效
                    if (successEffect != null)
                    {
                        successEffect.SetActive(true);
                    }

                    if (colloder != null)
                    {
                        colloder.SetActive(true);
                    }

                    TimeCallBack.BeginForNormalCallBack(this, 1f, YieldPlayEffect);
                }
            }

            /// <summary>
            /// 合成成功播放完成特效回调
            /// </summary>
            private void YieldPlayEffect(object obj)
            {
                // Order: hide the effect and blocker, notify the logic, notify outside listeners,
                // then refresh slot red points.
                if (successEffect != null)
                {
                    successEffect.SetActive(false);
                }

                if (colloder != null)
                {
                    colloder.SetActive(false);
                }

                if (logic.EffectPlayFinish != null)
                {
                    logic.EffectPlayFinish();
                }

                if (synthesisSuccessEffectFinish != null)
                {
                    synthesisSuccessEffectFinish();
                }
                
                CheckMaterialPetsRedPoint();
            }

            /// <summary>
            /// state false means filled: it shows the model's FuseLevel, removes the grey and plays
            /// the select effect. state true gives level 0, grey and no effect; this class passes
            /// only false.
            /// </summary>
            private void SetMaterialPetFillState(UiPetIconModelPanel panel, CPetModel model, bool state = false)
            {
                int level = state ? 0 : model.FuseLevel;
                panel.SetUpFuseLevel(level);
                panel.SetIconGray(state);
                panel.PlaySelectEffect(!state);
			}

			private void InitBtnsClick()
            {
				// Assigned with =, so any earlier onClick on these objects is replaced.
				UIEventListener.Get(petLevelIcon).onClick = OnPetLevelIcon_Click;
				UIEventListener.Get(synthesisBtn).onClick = OnSynthesisBtn_Click;
			}

			private void AddPetModel(CPetModel aPetModel)
            {
                if (betModelRoot == null)
                {
                    return;
                }

                // Any previous model goes first; DestroyPetModel restores the saved rotation
                // before it is captured again below.
                DestroyPetModel();

                //记录旋转角度
                if (betModelRoot != null)
                {
                    aModelQuaternion = betModelRoot.rotation;
                }

                m_aPetModel = new CSpriteModel(null);
                m_aPetModel.EventOnModelFinish += OnModelFinish;
                // Model resources persist for the scene rather than being tied to this panel.
                m_aPetModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Scene;

                SourceData petData = null;

                // The model is created only when nPetModelHight resolves to a SourceData entry;
                // otherwise no model appears.
                if (LiteExtra.AData<SourceData>.Dict.TryGetValue(aPetModel.PetTempLate.nPetModelHight, out petData) && petData != null)
                {
                    m_aPetModel.Create("PetModel", petData.SourcePath, true, 20);
                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aPetModel, betModelRoot, true);
                }
            }

            public void DestroyPetModel()
            {
                // The pet's audio is stopped even when no model is loaded.
                if (m_aPetParamModel != null)
                {
                    m_aPetParamModel.StopPetAudio();
                }

                if (m_aPetModel != null)
                {
                    //还原旋转角度
                    if (betModelRoot != null)
                    {
                        betModelRoot.rotation = aModelQuaternion;
                    }

                    // The finish event is cleared before Destroy, so the destroyed model no longer
                    // holds this panel's OnModelFinish.
                    m_aPetModel.EventOnModelFinish = null;
                    m_aPetModel.Destroy();
                    m_aPetModel = null;
                }
            }

            private void OnModelFinish()
            {
                // It unsubscribes only once the body exists, so a call without a body leaves the
                // handler for a later call.
                if (m_aPetModel != null && m_aPetModel.HaveBody)
                {
                    m_aPetModel.EventOnModelFinish -= OnModelFinish;

                    if (m_aPetParamModel != null)
                    {
                        PlayEffect(m_aPetParamModel);
                    }
                }
            }

            /// <summary>
            /// Attaches each non-empty path in arrPetModelHightEffectPath to the loaded model; null
            /// or empty entries are skipped.
            /// </summary>
            private void PlayEffect(CPetModel aPetModel)
            {
                if (aPetModel != null && aPetModel.PetTempLate != null)
                {
                    var effectList = aPetModel.PetTempLate.arrPetModelHightEffectPath;
                    if (effectList != null)
                    {
                        for (int i = 0; i < effectList.Length; i++)
                        {
                            if (string.IsNullOrEmpty(effectList[i])) continue;
                            m_aPetModel.AddArtEffect(effectList[i], 0, Vector3.zero, false);
                        }
                    }
                }
            }

            private void OnSynthesisBtn_Click(GameObject go)
            {
                logic.OnClickToHeCheng();
            }

            private void OnOpenPer(GameObject go)
            {
                // Nothing happens without a current pet; otherwise the fragment picker opens with
                // the fragment count required by the compound data.
                if (logic.CurSelectPetModel != null)
                {
                    PetCompoundData compoundConditiom = logic.GetCurHeChengData(logic.CurSelectPetModel.PetModelId);
                    logic.OnClickOpenPer(compoundConditiom.material_debris_num);
                }
            }

            private void OnSpecialItem(GameObject go)
            {
                logic.OnClickShowSpceialTip();
            }
            
            private void OnPetLevelIcon_Click(GameObject go)
            {
                CGameMaster.Instance.MoudlePlay.PetLogic.UIPetDetailsLogic.Open(m_aPetParamModel.PetModelId, false);
            }

            /// <summary>
            /// 新增特殊道具点击
            /// </summary>
            /// <param name="id"></param>
            public void SetSpecialGoodData(int id = 0)
            {
                PetCompoundData compoundConditiom = logic.GetCurHeChengData(logic.CurSelectPetModel.PetModelId);

                if (compoundConditiom != null)
                {
                    ItemBaseData itemData = null;
                    LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(compoundConditiom.SpecialItem.nID, out itemData);
                    // Leaves all special-item widgets unchanged when the item id is not in the
                    // item table.
                    if (itemData == null)
                    {
                        return;
                    }
                    if (m_labSpecialItemName != null)
                    {
                        m_labSpecialItemName.text = TxtData.GetItemNameFormatedByQuality(itemData.quality, itemData.name);
                    }
                    if (m_sprSpecialItem != null)
                    {
                        SetIcon(m_sprSpecialItem, itemData.icon, null, false);
                    }

                    if (m_sprSpecialIitemBG != null)
                    {
                        SetQualityIcon(m_sprSpecialIitemBG, itemData.quality);
                    }

                    //获得背包道具数量
                    var itemCount = logic.MoudlePlay.ItemLogic.GetItemCount(compoundConditiom.SpecialItem.nID, false);

                    if (m_LabSpecialItemCount != null)
                    {
                        // Example: owning 3 against nValue 2 uses the first color tag, owning 1
                        // against 2 uses the second; both numbers go through GetOverCount.
                        if (itemCount >= compoundConditiom.SpecialItem.nValue)
                        {
                            m_LabSpecialItemCount.text = string.Format("[4ace69]{0}[-]", ToolsForUI.GetOverCount(itemCount)) + "/" + ToolsForUI.GetOverCount(compoundConditiom.SpecialItem.nValue);
                        }
                        else
                        {
                            m_LabSpecialItemCount.text = string.Format("[fe4366]{0}[-]", ToolsForUI.GetOverCount(itemCount)) + "/" + ToolsForUI.GetOverCount(compoundConditiom.SpecialItem.nValue);
                        }
                    }

                    //红点逻辑
                    var isRed = itemCount >= compoundConditiom.SpecialItem.nValue;

                    CommonDesigner.SetObjectVisable(m_ObjSpecialRedTip, isRed);

                    //有红点播放特效
                    if (m_EffectSpecialLine != null)
                    {
                        m_EffectSpecialLine.SetActive(isRed);
                    }

                    //同理
                    if (m_EffectSpecialFlash != null)
                    {
                        m_EffectSpecialFlash.SetActive(isRed);
                    }
                }
            }

            /// <summary>
            /// 设置碎片item红点
            /// </summary>
            public void SetJewelPerRedTip(int count = 0)
            {
                PetCompoundData compoundConditiom = logic.GetCurHeChengData(logic.CurSelectPetModel.PetModelId);

                if (compoundConditiom != null)
                {
                    // Uses GetAllRedPerCount rather than the chosen count shown on the label,
                    // compared against material_debris_num.
                    int choicePerCount = logic.GetAllRedPerCount();

                    CommonDesigner.SetObjectVisable(m_ObjPerRedTip, choicePerCount >= compoundConditiom.material_debris_num);
                }
            }

            /// <summary>
            /// Shows chosen over required fragments, e.g. 3/5. When the chosen count reaches the
            /// requirement, the add icon hides and both fragment effects show.
            /// </summary>
            public void SetJewerPerData()
            {
                PetCompoundData compoundConditiom = logic.GetCurHeChengData(logic.CurSelectPetModel.PetModelId);

                if (compoundConditiom != null)
                {
                    if (m_LabPerItemName != null)
                    {
                        m_LabPerItemName.text = string.Empty;
                    }

                    int choicePerCount = logic.GetChoicePerCount();

                    if (m_LabPerItemCount != null)
                    {
                        m_LabPerItemCount.text = choicePerCount + "/" + compoundConditiom.material_debris_num;
                    }

                    // The red tip is set separately from the count label.
                    SetJewelPerRedTip();

                    bool isRed = choicePerCount >= compoundConditiom.material_debris_num;

                    CommonDesigner.SetObjectVisable(m_ObjPerItemAdd, !isRed);

                    if (m_EffectPerFlash != null)
                    {
                        m_EffectPerFlash.SetActive(isRed);
                    }

                    if (m_EffectPerLine != null)
                    {
                        m_EffectPerLine.SetActive(isRed);
                    }
                }
            }

			/// <summary>
			/// Per-slot state: the slot's icon panel, whether a pet has filled it and that pet's
			/// SpriteID, null until set. Being a class, entries read from materialsDic are changed
			/// in place.
			/// </summary>
			private class MyValue
			{
				public UiPetIconModelPanel panel;
				public bool isFill;
                public string spriteID;

				public MyValue(UiPetIconModelPanel _panel, bool _isFill)
				{
					panel = _panel;
					isFill = _isFill;
				}
			}

        }
    }
}
