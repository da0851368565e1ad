/*
 * Drives the pet formation screen by pairing a UiPetTacticalFormationLogic with formation eye
 * panels, a scrolling list of candidate pets, a 3D pet model and level, upgrade and cost widgets.
 * Init hooks four pet-logic events and the list's cell factory, ShowFinished wires the buttons,
 * and then InitPetModel rebuilds every eye and widget from the formation data. Clicking an eye
 * records its position and requirement array and refills the left list, whose cells come from
 * LeftPetListShow. Clicking a pet in that list asks the logic to place it in the recorded slot.
 * Release undoes the event hooks and frees the model and effects.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Engine;
    using RENLABEX.Game;
    using LiteExtra;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UiPetFormationDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("五个阵眼集合")]
        private List<UiPetFormationEyesItemPanel> m_uiPetFormationEyesList;
        [SerializeField, Tooltip("左侧宠物列表挂点")]
        private RENLABEXListControl m_uiLeftPetShowTablePoint;
        [SerializeField, Tooltip("阵法Icon")]
        private UISprite m_uiFoamationIcon;
        [SerializeField, Tooltip("提升等级按钮")]
        private GameObject m_uiUpLevelBth;
        [SerializeField, Tooltip("帮助按钮")]
        private GameObject m_uiHelpButn;
        [SerializeField, Tooltip("关闭按钮")]
        private GameObject m_uiCloseBtn;
        [SerializeField, Tooltip("总属性按钮")]
        private GameObject m_uiFromationAllPropetyBtn;
        [SerializeField, Tooltip("羁绊按钮")]
        private GameObject m_uiFromationFriend;
        [SerializeField, Tooltip("阵法等级显示")]
        private UILabel m_uiLevelLable;
        [SerializeField, Tooltip("特效挂点")]
        private UiEffectLoadPanel m_uiUpLevelEffectPoint1;
        [SerializeField, Tooltip("模型挂点")]
        private GameObject m_uiPetModelPoint;
        [SerializeField, Tooltip("提升等级按钮背景")]
        private RenlabexUISprite m_uiUpLevelBtnBg;
        [SerializeField, Tooltip("战力")]
        private UILabel m_uiPowerShow;
        [SerializeField, Tooltip("消耗图标")]
        private UISprite m_uiConsumeIcon;
        [SerializeField, Tooltip("消耗Label")]
        private UILabel m_uiConsumeLabel;
        [SerializeField, Tooltip("额外属性Label")]
        private UILabel m_uiAdditionalPropety;
        [SerializeField, Tooltip("消耗根节点")]
        private GameObject m_uiConsumeGo;
        [SerializeField, Tooltip("特效挂点")]
        private UiEffectLoadPanel m_uiUpLevelEffectPoint2;
        [SerializeField, Tooltip("召唤宠物按钮的显隐开关")]
        private GameObject m_uiJumpCallPetPanel;
        [SerializeField, Tooltip("召唤宠物提示Label")]
        private UILabel m_uiJumpCallPetPanelTipLabel;
        [SerializeField, Tooltip("跳转召唤鬼宠界面按钮")]
        private GameObject m_uiJumpCallPetPanelBtn;
        [SerializeField, Tooltip("背景特效掛點")]
        private UiEffectLoadPanel m_uiFormationBgEffect;

        /// <summary>
        /// Set in Init with an 'as' cast, so it is null when UiLogic is another type. Release and
        /// most handlers use it without a check, so they expect Init to have found the right logic
        /// type.
        /// </summary>
        private UiPetTacticalFormationLogic m_aUiLogic;
        private CMoudlePlay m_aModulePlay;
        /// <summary>
        /// Used here only for table lookups: the eye requirements, the next-level properties and
        /// the upgrade cost of a formation id.
        /// </summary>
        private CPetTacticalFormationModule m_nFormationModule = new CPetTacticalFormationModule();
        private List<IdAndIntValue> nIdAndValueList;
        /// <summary>
        /// Candidate pets for the selected eye. LeftPetListShow indexes it directly, so the list
        /// control's cell count must match its Count. A click on an eye with a negative position
        /// keeps the previous list.
        /// </summary>
        private List<CPetModel> canUpFormationPetList;
        /// <summary>
        /// Pet last clicked in the left list. Rebuilt cells are highlighted when they hold this
        /// same object reference.
        /// </summary>
        private CPetModel m_nSelectLeftPetModel;
        private CSpriteModel m_aPetModel;
        /// <summary>
        /// Position of the last clicked eye, sent as the target slot when a pet is placed.
        /// </summary>
        private int selectPos;
        /// <summary>
        /// Pet whose formation is shown, taken from GetPetFormationInfo. The level and max-level
        /// checks read aSelectPetModel instead.
        /// </summary>
        private CPetModel cPetModel;
        /// <summary>
        /// Requirement array of the selected eye. Index 0 feeds the quality colour, index 1 is a
        /// pet info id and index 2 is compared with rebirth count. SetUpSelectPetModel reads index
        /// 2 without a length check, so any non-null array needs at least three entries.
        /// </summary>
        private int[] m_nCurrFormationEyesCondition;

        public override void Init()
        {
            // The type test below guards only the event subscriptions. The module and the list
            // factory are set up either way.
            m_aUiLogic = this.UiLogic as UiPetTacticalFormationLogic;
            if ( m_aUiLogic is UiPetTacticalFormationLogic )
            {
                m_aUiLogic.MoudlePlay.PetLogic.EventUpdatePetCompleteParam += UpdatePetComplete;
                m_aUiLogic.MoudlePlay.PetLogic.EventRefreshPetListChange += InitPetModel;
                m_aUiLogic.MoudlePlay.PetLogic.EventFormationUpLevel += PlaySuccessEffect;
                m_aUiLogic.MoudlePlay.PetLogic.EventUpFormationSuccess += PlayUpFormationEffect;
            }
            m_aModulePlay = CGameMaster.Instance.MoudlePlay;
            if ( m_uiLeftPetShowTablePoint != null )
            {
                // The list control calls LeftPetListShow for each cell it needs when
                // RefreshCellCount runs.
                m_uiLeftPetShowTablePoint.EventSetupObj = LeftPetListShow;
            }
            base.Init();

        }

        public override void ShowFinished()
        {
            if ( m_aUiLogic is UiPetTacticalFormationLogic )
            {
                // Buttons are wired and data loaded only when the logic type matched in Init.
                InitBtn();
                UpdatePetParam();
            }
            base.ShowFinished();
        }

        public override void Release()
        {
            if ( m_aPetModel != null )
            {
                m_aPetModel.Destroy();
                m_aPetModel = null;
            }

            if ( m_uiUpLevelEffectPoint1 != null )
            {
                m_uiUpLevelEffectPoint1.Release();
            }

            if ( m_uiUpLevelEffectPoint2 != null )
            {
                m_uiUpLevelEffectPoint2.Release();
            }

            if ( m_uiFormationBgEffect != null )
            {
                m_uiFormationBgEffect.Release();
            }

            // Removes the same four handlers added in Init. This has to run before m_aUiLogic is
            // cleared, since the removal goes through it.
            m_aUiLogic.MoudlePlay.PetLogic.EventUpdatePetCompleteParam -= UpdatePetComplete;
            m_aUiLogic.MoudlePlay.PetLogic.EventRefreshPetListChange -= InitPetModel;
            m_aUiLogic.MoudlePlay.PetLogic.EventFormationUpLevel -= PlaySuccessEffect;
            m_aUiLogic.MoudlePlay.PetLogic.EventUpFormationSuccess -= PlayUpFormationEffect;
            m_aModulePlay = null;
            m_aUiLogic = null;
            base.Release();
        }

        #region 界面逻辑
        /// <summary>
        /// 界面数据更新
        /// </summary>
        private void UpdatePetParam()
        {
            // The screen is rebuilt first, and then the selected pet is asked to refresh its full
            // parameters.
            InitPetModel();
            if (m_aUiLogic.aSelectPetModel != null)
            {
                m_aUiLogic.aSelectPetModel.UpdatePetCompleteParam();
            }
        }

        /// <summary>
        /// 初始化Btn
        /// </summary>
        private void InitBtn()
        {
            if (null != m_uiUpLevelBth)
            {
                UIEventListener.Get(m_uiUpLevelBth).onClick = OnClickUpLevel;
            }
            if (null != m_uiHelpButn)
            {
                UIEventListener.Get(m_uiHelpButn).onClick = OnClickHelp;
            }
            if (null != m_uiCloseBtn)
            {
                UIEventListener.Get(m_uiCloseBtn).onClick = CloseUI;
            }
            if (null != m_uiFromationAllPropetyBtn)
            {
                UIEventListener.Get(m_uiFromationAllPropetyBtn).onClick = OnClickAllProp;
            }
            if (null != m_uiFromationFriend)
            {
                UIEventListener.Get(m_uiFromationFriend).onClick = OnClickFetter;
            }
            if (m_uiJumpCallPetPanelBtn != null)
            {
                UIEventListener.Get(m_uiJumpCallPetPanelBtn).onClick = OnClickJumpCallPetPanel;
            }
        }

        /// <summary>
        /// 初始化模型
        /// </summary>
        public void InitPetModel()
        {
            // Also runs as the EventRefreshPetListChange handler and after formation level
            // updates, so each call starts by destroying the previous model and hiding the upgrade
            // effect.
            cPetModel = m_aUiLogic.GetPetFormationInfo();
            if (m_aPetModel != null)
            {
                m_aPetModel.Destroy();
                m_aPetModel = null;
            }
            if (m_uiUpLevelEffectPoint1 != null)
            {
                // Hidden here so PlaySuccessEffect can turn it on again after a later upgrade.
                m_uiUpLevelEffectPoint1.SetActive(false);
            }
            PetInfoData aPetData = null;
            List<message.KeyValuePair> PositionInfo = cPetModel.PetFormationInfo.positionInfo;
            // Maps eye index to the pet id placed there. Dictionary.Add throws if positionInfo
            // repeats a key.
            Dictionary<int, int> dictPosInfo = new Dictionary<int, int>();
            for (int i = 0; i < PositionInfo.Count; i++)
            {
                dictPosInfo.Add(PositionInfo[i].key, PositionInfo[i].value);
            }
            if (m_uiPetFormationEyesList != null && m_uiPetFormationEyesList.Count > 0)
            {
                for (var i = 0; i < m_uiPetFormationEyesList.Count; i++)
                {
                    if (m_uiPetFormationEyesList[i] == null)
                    {
                        continue;
                    }
                    else
                    {
                        m_uiPetFormationEyesList[i].UiLogic = m_aUiLogic;
                        m_uiPetFormationEyesList[i].Init();
                        // When the eye has no entry, TryGetValue leaves 0. GetPetInfo is still
                        // called with 0, but the empty branch passes null to SetInfo instead.
                        int nPetID = 0;
                        dictPosInfo.TryGetValue(i, out nPetID);
                        aPetData = m_aUiLogic.GetPetInfo(nPetID);
                        // This per-eye requirement array goes to the panel and comes back as the
                        // third argument of OnClickFormationEeys.
                        int[] tmParam = m_nFormationModule.GetNeedPetByFormationID(cPetModel.PetFormationId, i);
                        nIdAndValueList = m_aUiLogic.GetCurrFormationProPety(cPetModel.PetFormationId, i);
                        if (dictPosInfo.ContainsKey(i))
                        {
                            m_uiPetFormationEyesList[i].SetInfo(aPetData, true, tmParam, OnClickFormationEeys, nIdAndValueList, i);
                        }
                        else
                        {
                            m_uiPetFormationEyesList[i].SetInfo(null, false, tmParam, OnClickFormationEeys, nIdAndValueList, i);
                            m_uiPetFormationEyesList[i].SetRedPoint();
                        }
                        // The default eye is selected by calling the click handler with a null
                        // pet. This never asks to remove a pet. It records the position, may show
                        // the requirement notice for an empty eye, and fills the left list.
                        if (m_aUiLogic.GetDefaultSelect() == i)
                        {
                            m_uiPetFormationEyesList[i].SetDefaultSelect(true);
                            OnClickFormationEeys(null, m_uiPetFormationEyesList[i], tmParam);
                        }
                    }
                }
            }

            #region 阵法模型及数值显隐
            // The model, icon, level text, upgrade button state, power, cost and extra properties
            // are refreshed from the same cPetModel after the eyes.
            AddPetModel(cPetModel);
            SetFormationIcon();
            ShowFormationLevel();
            SetUpLevel();
            SetPower();
            SetUpLevelConsume();
            if (m_uiAdditionalPropety != null)
            {
                SetUpLevelProperty();
            }
            #endregion
        }

        /// <summary>
        /// 额外属性
        /// </summary>
        private void SetUpLevelProperty()
        {
            if (m_uiAdditionalPropety != null)
            {
                // Hidden at max level, and the early return then leaves the text unchanged.
                CommonDesigner.SetObjectVisable(m_uiAdditionalPropety.gameObject, !IsMaxFormationLevel());
            }
            if (IsMaxFormationLevel())
            {
                return;
            }
            // The header text is followed by one line per next-level property, in the form
            // "[e1b24b]name:+value[-]\n". For example, a property showing "Attack" with value 30
            // adds "[e1b24b]Attack:+30[-]\n". TrimEnd removes the final newline.
            string msg = global::CTools.GetTextByStrID(90162687);
            List<IdAndIntValue> NextLevelProp = m_nFormationModule.GetUpLevelProp(cPetModel.PetFormationId);
            if (NextLevelProp != null && NextLevelProp.Count > 0)
            {
                for (int i = 0; i < NextLevelProp.Count; i++)
                {
                    string MsgOne = null;
                    PropertyData aProp = null;
                    // Property ids missing from the PropertyData table leave MsgOne null.
                    if (AData<PropertyData>.Dict.TryGetValue(NextLevelProp[i].nID,out aProp))
                    {
                        MsgOne = StringBuilderEx.Instance
                        .Append("[e1b24b]").Append(aProp.clt_show).Append(":")
                        .Append("+").Append(NextLevelProp[i].nValue + "[-]\n").Get();
                    }
                    msg += StringBuilderEx.Instance.Append(MsgOne).Get();
                }
            }
            m_uiAdditionalPropety.text = msg.TrimEnd('\n');
            m_uiAdditionalPropety.color = Color.white;
        }

        /// <summary>
        /// 阵法消耗
        /// </summary>
        private void SetUpLevelConsume()
        {
            // The whole cost block is hidden at max level, and nothing below runs.
            if (m_uiConsumeGo != null)
            {
                CommonDesigner.SetObjectVisable(m_uiConsumeGo, !IsMaxFormationLevel());
            }

            if (IsMaxFormationLevel())
            {
                return;
            }
            List<IdAndIntValue> formationConsume = m_nFormationModule.GetUpLevelConsume(cPetModel.PetFormationId);
            if ((null != formationConsume) && (formationConsume.Count > 0))
            {
                // Only the first cost entry is shown: its item icon and the required amount.
                IdAndIntValue aVauleID = formationConsume[0];
                if (aVauleID != null)
                {
                    ItemBaseData aItem;
                    if ((m_uiConsumeIcon != null) && (ItemBaseData.Dict.TryGetValue(aVauleID.nID, out aItem)))
                    {
                        this.SetIcon(m_uiConsumeIcon, aItem.icon);
                    }
                    // The held count ignores binding and is compared with the required nValue. For
                    // example, with 10 needed and 7 held the label reads "[FF0000]10[-]" (red),
                    // and with 12 held it reads "10". Only the required amount appears.
                    int consumeCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aVauleID.nID);
                    if (m_uiConsumeLabel != null)
                    {
                        m_uiConsumeLabel.text = (consumeCount < aVauleID.nValue) ?

                            StringBuilderEx.Instance.Append("[FF0000]").Append(aVauleID.nValue.ToString()).Append("[-]").Get() : aVauleID.nValue.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// 阵法战力
        /// </summary>
        private void SetPower()
        {
            if (m_uiPowerShow != null)
            {
                m_uiPowerShow.text = cPetModel.PetFight.ToString();
            }
        }

        /// <summary>
        /// 是否满级
        /// </summary>
        private bool IsMaxFormationLevel()
        {
            // Uses equality with the template's nPetFormationMaxLevel, so only a level exactly at
            // the max counts as maxed. This needs aSelectPetModel and its PetInfoData to be
            // non-null.
            PetInfoData petInfo = m_aUiLogic.GetPetInfo(m_aUiLogic.aSelectPetModel.PetModelId);
            return m_aUiLogic.aSelectPetModel.PetFormationLevel == petInfo.nPetFormationMaxLevel;
        }

        /// <summary>
        /// 设置阵法图标
        /// </summary>
        private void SetFormationIcon()
        {
            if ((cPetModel != null) && (m_uiFoamationIcon != null))
            {
                SetIcon(m_uiFoamationIcon, cPetModel.PetFormationIcon);
            }
        }

        /// <summary>
        ///显示阵法等级
        /// </summary>
        private void ShowFormationLevel()
        {
            PetInfoData aTemp = m_aUiLogic.GetPetInfo(m_aUiLogic.aSelectPetModel.PetModelId);
            if (m_uiLevelLable != null)
            {
                // Shown as current/max inside an NGUI colour tag. For example, level 3 of 10 gives
                // "[D2B79CFF]3/10[-]". The label tint is reset to white so the tag colour shows as
                // written.
                m_uiLevelLable.text = StringBuilderEx.Instance
                    .Append("[D2B79CFF]").Append(m_aUiLogic.GetCurrFormationLevel().ToString())
                    .Append("/").Append(aTemp.nPetFormationMaxLevel.ToString()).Append("[-]").Get();
                m_uiLevelLable.color = Color.white;
            }
        }

        /// <summary>
        /// 点击阵眼
        /// </summary>
        /// <param name="aPetModule"></param>
        /// <param name="aFormationEyes"></param>
        private void OnClickFormationEeys(PetInfoData aPetModule, UiPetFormationEyesItemPanel aFormationEyes, int[] needPetConditionCallBack)
        {
            // An occupied eye (non-null pet data) asks the logic to remove the pet at that
            // position. An empty eye with a three-entry requirement shows a notice instead. In
            // both cases the left list is then refilled for the position.
            selectPos = aFormationEyes.m_aFormationPos;
            m_nCurrFormationEyesCondition = needPetConditionCallBack;
            if (aPetModule != null)
            {
                m_aUiLogic.OnClickDownFormation(aFormationEyes.m_aFormationPos);
            }
            else if ((needPetConditionCallBack != null) && (needPetConditionCallBack.Length == 3) && !aFormationEyes.m_aIsFormationEyesHavePet)
            {
                string msg = null;
                var MsgFrist = global::CTools.GetTextByStrID(90162756);
                var MsgSecond = global::CTools.GetTextByStrID(90162757);
                var NoneColor = global::CTools.GetTextByStrID(90162758);
                // colorNone and color wrap a text in the quality colour from index 0. Index 2
                // above zero adds an order description looked up with index 2 minus one. Index 1
                // above zero names a specific pet.
                string colorNone = ToolsForUI.GetColorByQuality(needPetConditionCallBack[0], NoneColor);
                string MsgOrderLast = needPetConditionCallBack[2] > 0 ? global::CTools.GetTextByStrID(m_aUiLogic.GetEqualOrderDes(needPetConditionCallBack[2] - 1)) : string.Empty;
                PetInfoData PetTemp = m_aUiLogic.GetPetInfo(needPetConditionCallBack[1]);
                string petName = needPetConditionCallBack[1] > 0 ? global::CTools.GetTextByStrID(PetTemp.nPetName) : global::CTools.GetTextByStrID(90162757);
                string color = ToolsForUI.GetColorByQuality(needPetConditionCallBack[0], petName);
                // Index 0 equal to 5 picks one of two closing texts. That text is used only in the
                // message for no specific pet.
                var MsgThird = needPetConditionCallBack[0] == 5 ? 90162759 : 90162760;
                var MsgFormthird = global::CTools.GetTextByStrID(MsgThird);
                // With a specific pet the message is first text, order text and coloured pet name.
                // Otherwise it is first text, second text, order text, closing text and coloured
                // default text.
                if (needPetConditionCallBack[1] > 0)
                {
                    msg = StringBuilderEx.Instance.Append(MsgFrist).Append(MsgOrderLast).Append(color).Get();
                }
                else
                {
                    msg = StringBuilderEx.Instance.Append(MsgFrist).Append(MsgSecond).Append(MsgOrderLast).Append(MsgFormthird).Append(colorNone).Get();
                }
                m_aUiLogic.MoudlePlay.ShowNotice(msg, 0, true);
            }
            // A negative position keeps the previous candidate list.
            if (aFormationEyes.m_aFormationPos >= 0)
            {
                canUpFormationPetList = m_aUiLogic.aSelectPetModel.GetPetFormationEyesList(selectPos);
            }
            if (m_uiLeftPetShowTablePoint != null)
            {
                // Existing cells are released before the refill. RefreshCellCount then rebuilds
                // them through LeftPetListShow. With no candidates the list stays empty and the
                // summon-pet panel is shown instead.
                m_uiLeftPetShowTablePoint.Release(UiLogic);
            }
            if (m_uiLeftPetShowTablePoint != null)
            {
                if ((canUpFormationPetList != null) && (canUpFormationPetList.Count > 0))
                {
                    m_uiLeftPetShowTablePoint.RefreshCellCount(canUpFormationPetList.Count, true);
                    JumpCallPetPanelObjShowOrHide(false);
                }
                else
                {
                    JumpCallPetPanelObjShowOrHide(true);
                }
            }
        }

        /// <summary>
        /// 召唤宠物界面的显隐设置
        /// </summary>
        /// <param name="isShow"></param>
        void JumpCallPetPanelObjShowOrHide(bool isShow)
        {
            if (m_uiJumpCallPetPanel != null)
            {
                CommonDesigner.SetObjectVisable(m_uiJumpCallPetPanel, isShow);
            }
            if ((m_uiJumpCallPetPanelTipLabel != null) && isShow)
            {
                m_uiJumpCallPetPanelTipLabel.text = global::CTools.GetTextByStrID(90162690);
            }
        }

        /// <summary>
        /// 阵法提升等级
        /// </summary>
        /// <param name="go"></param>
        private void OnClickUpLevel(GameObject go)
        {
            if ((m_aUiLogic.aSelectPetModel != null) && (m_aUiLogic.aSelectPetModel.SpriteID != null))
            {
                // Upgrading requires exactly five filled positions, and then a confirmation box.
                // With any other count, only a notice is shown.
                if (m_aUiLogic.aSelectPetModel.PetFormationInfo.positionInfo.Count == 5)
                {
                    m_aUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(global::CTools.GetTextByStrID(90162689), () =>
                    {
                        m_aUiLogic.OnClickFormationUpLevel();
                    }, string.Empty);
                }
                else
                {
                    m_aUiLogic.MoudlePlay.ShowNotice(90162681);
                }
            }
        }

        /// <summary>
        /// 点击左侧宠物模型列表
        /// </summary>
        /// <param name="aPetModel"></param>
        /// <param name="panel"></param>
        private void OnClickLeftPetModel(CPetModel aPetModel, UiPetListModelPanel panel)
        {
            // Ignores null and the pet that is already selected (same SpriteID). Otherwise it
            // remembers the pet for highlighting and tries to place it.
            if ((aPetModel == null) || ((m_aUiLogic.aSelectPetModel != null) && aPetModel.SpriteID == m_aUiLogic.aSelectPetModel.SpriteID))
            {
                return;
            }
            m_nSelectLeftPetModel = aPetModel;
            SetUpSelectPetModel(aPetModel);
        }

        /// <summary>
        /// 提升或者替换宠物时间
        /// </summary>
        /// <param name="aPetModel"></param>
        private void SetUpSelectPetModel(CPetModel aPetModel)
        {
            if ((aPetModel == null) || ((m_aUiLogic.aSelectPetModel != null) && aPetModel.SpriteID == m_aUiLogic.aSelectPetModel.SpriteID))
            {
                return;
            }
            // Nothing happens until an eye has been clicked and its requirement recorded. A pet
            // whose rebirth count exceeds index 2 needs confirmation before it is placed in
            // selectPos. Any other pet is placed at once.
            if (m_nCurrFormationEyesCondition != null)
            {
                if (aPetModel.PetRebirthCount > m_nCurrFormationEyesCondition[2])
                {
                    m_aUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(global::CTools.GetTextByStrID(90162691), () =>
                    {
                        m_aUiLogic.OnClickUpFormation(aPetModel.SpriteID, selectPos);
                    }, string.Empty);
                }
                else
                {
                    m_aUiLogic.OnClickUpFormation(aPetModel.SpriteID, selectPos);
                }

            }
        }

        /// <summary>
        /// 左侧宠物滑动框列表
        /// </summary>
        /// <param name="index"></param>
        private GameObject LeftPetListShow(int index)
        {
            // Reuses a pooled cell from CellQueue when there is one, and otherwise loads the
            // list-cell prefab under the list's transform. An object without UiPetListModelPanel
            // is removed and no cell is returned.
            GameObject subGo = null;
            if ((m_uiLeftPetShowTablePoint != null) && (m_uiLeftPetShowTablePoint.CellQueue.Count > 0))
            {
                subGo = m_uiLeftPetShowTablePoint.CellQueue.Dequeue();
            }
            if (subGo == null)
            {
                subGo = this.m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_PetListModel.prefab", m_uiLeftPetShowTablePoint.transform);
            }
            if (subGo == null)
            {
                return null;
            }
            UiPetListModelPanel subPanel = subGo.GetComponent<UiPetListModelPanel>();
            if (subPanel == null)
            {
                this.UiLogic.RemovePanel(subGo);
                return null;
            }
            subPanel.UiLogic = this.UiLogic;
            subPanel.Init();
            // index comes from the list control and must be below canUpFormationPetList.Count.
            subPanel.SetUp(canUpFormationPetList[index], OnClickLeftPetModel, true, false, false, false);
            subPanel.RefreshFormation(true);
            if (canUpFormationPetList[index] == m_nSelectLeftPetModel)
            {
                subPanel.SetUpSelectToggleShow();
            }
            subPanel.transform.localPosition = Vector3.zero;
            return subGo;
        }

        /// <summary>
        /// 宠物更新参数回调
        /// </summary>
        /// <param name="eType"></param>
        private void UpdatePetComplete(string strSpriteID, E_PetUpdateParamType eType)
        {
            // Rebuilds only for a formation-level update of the currently selected pet. Other pets
            // and other update types are ignored.
            if ((m_aUiLogic.aSelectPetModel != null) && (m_aUiLogic.aSelectPetModel.SpriteID.Equals(strSpriteID)) && (eType == E_PetUpdateParamType.TypeFormationLvl))
            {
                InitPetModel();
            }
        }

        /// <summary>
        /// 添加宠物模型
        /// </summary>
        /// <param name="aPetModel"></param>
        private void AddPetModel(CPetModel aPetModel)
        {
            if (m_uiPetModelPoint == null)
            {
                return;
            }
            // Any earlier model is destroyed first so that only one is ever attached under
            // m_uiPetModelPoint.
            if (m_aPetModel != null)
            {
                m_aPetModel.Destroy();
                m_aPetModel = null;
            }
            m_aPetModel = new CSpriteModel(null);
            m_aPetModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.CurrentScene;
            SourceData aSourceData = null;
            // The template's nPetModelHight is used as the SourceData key. If there is no entry,
            // the new CSpriteModel is kept but never created or attached.
            if (AData<SourceData>.Dict.TryGetValue(aPetModel.PetTempLate.nPetModelHight, out aSourceData) && aSourceData != null)
            {
                m_aPetModel.Create("PetModel", aSourceData.SourcePath, true, 20);

                BomberUiManager.Instance.Attach3DSpriteModel(this.UiLogic, this.m_aPetModel, m_uiPetModelPoint.transform, true);
            }
        }

        /// <summary>
        /// 羁绊按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickFetter(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.OnClickFetter();
            }
        }

        /// <summary>
        /// 点击总属性
        /// </summary>
        /// <param name="go"></param>
        private void OnClickAllProp(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.OnClickAllProp();
            }
        }


        private void OnClickHelp(GameObject go)
        {
            m_aUiLogic.OnClickHelp();
        }

        private void CloseUI(GameObject go)
        {
            // Cells are released before closing, the same as before a list refill.
            if (m_uiLeftPetShowTablePoint != null)
            {
                m_uiLeftPetShowTablePoint.Release(UiLogic);
            }
            m_aUiLogic.Close();
        }

        private void SetUpLevel()
        {
            if (m_uiUpLevelBtnBg != null && m_uiUpLevelBth != null)
            {
                // At max level the click handler is removed and the background grayed. Otherwise
                // both are restored, which overrides what InitBtn set on each rebuild.
                if (IsMaxFormationLevel())
                {
                    UIEventListener.Get(m_uiUpLevelBth).onClick = null;
                    m_uiUpLevelBtnBg.gray = true;
                }
                else
                {
                    UIEventListener.Get(m_uiUpLevelBth).onClick = OnClickUpLevel;
                    m_uiUpLevelBtnBg.gray = false;
                }
            }
        }

        private void OnClickJumpCallPetPanel(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                UiMainFrameLogic mainFrameLogic = m_aUiLogic.MoudlePlay.GetUiMainFrameLogic(E_UIForType.GameMainFrame);
                if (mainFrameLogic != null)
                {
                    mainFrameLogic.ChangeFrame(E_UIForType.PetView);
                }
            }
            // The screen closes even when the main frame logic is not found.
            CloseUI(null);
        }

        private void PlaySuccessEffect()
        {
            if (m_uiUpLevelEffectPoint1 != null)
            {
                m_uiUpLevelEffectPoint1.SetActive(true);
            }
            if (m_uiUpLevelEffectPoint2 != null)
            {
                m_uiUpLevelEffectPoint2.SetActive(true);
            }

        }

        private void PlayUpFormationEffect(int posID)
        {
            if ((m_uiPetFormationEyesList != null) && (m_uiPetFormationEyesList.Count > 0))
            {
                for (int i = 0; i < m_uiPetFormationEyesList.Count; i++)
                {
                    // Only the eye whose list index equals posID plays the effect. An out-of-range
                    // posID plays nothing.
                    if (i == posID)
                    {
                        m_uiPetFormationEyesList[i].PlayUpFormationSuccessEffect();
                    }
                }
            }
        }
        #endregion
    }
}
