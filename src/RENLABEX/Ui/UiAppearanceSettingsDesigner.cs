/*
 * Runs the appearance step of character creation: the player picks an outfit and a weapon, dyes
 * the outfit's two color parts, sets a name, and then submits role creation. Init binds the two
 * color-strip callbacks, subscribes to role-creation and random-name replies, and sets up name
 * filtering. ShowFinished then builds the clothes list, the swatches and the 3D model, equips the
 * first cached weapon and requests a random name. Choices build up in theClothesInfo and
 * theWeaponInfo, mirrored into the login cache, and ClickTheStartGame sends both to SetupRoleInfo.
 * Model dyeing follows EventOnModelFinish: InitTheColor handles the first finish after a load,
 * then hands over to ChangeTheBodyColor.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Engine;
using LiteExtra;
using static RENLABEX.Game.CMoudleLogin;
using message;
using RENLABEX.Net;
using RENLABEX.Data;
using static LiteCommon.Package.PackageLoader;

namespace RENLABEX.Ui
{
    ///UiAppearanceSettingsLogic
    [BomberUiPanelEditor]
    public class UiAppearanceSettingsDesigner : NGUIDesignerBase
    {
        #region PublicMemeber
        /// <summary>
        /// Kind of entry in the right-hand list; it is given to each item panel and returned
        /// through its click notice, so OnClickNotice can tell a weapon from an outfit.
        /// </summary>
        public enum theItemType
        {
            None,
            Weapon,
            Clothes
        }
        #endregion

        #region PrivateMemeber

        /// <summary>
        /// Root of the dyeing controls; it is hidden when the current outfit's dye state is Error
        /// and whenever the weapon tab is shown.
        /// </summary>
        [SerializeField]
        [Header("染色相关")]
        GameObject theColorSettingObj;
        /// <summary>
        /// Part-1 swatches are instantiated as children of this object's transform.
        /// </summary>
        [SerializeField]
        [Header("色卡挂点-1")]
        UICenterOnChild theColorsPos_1;
        [SerializeField]
        [Header("色卡挂点-1_UIScrollView")]
        UIScrollView theColor_UIScrollView_Part_1;
        /// <summary>
        /// Part-2 swatches are instantiated as children of this object's transform.
        /// </summary>
        [SerializeField]
        [Header("色卡挂点-2")]
        UICenterOnChild theColorsPos_2;
        [SerializeField]
        [Header("色卡挂点-2_UIScrollView")]
        UIScrollView theColor_UIScrollView_Part_2;
        /// <summary>
        /// Table that parents the weapon or clothes list items; Reposition is called after every
        /// refill so new rows are laid out.
        /// </summary>
        [SerializeField]
        [Header("模板挂点")]
        UITable theItemPos;

        [SerializeField]
        [Tooltip("物品列表scrollView")]
        private UIScrollView m_uiScrollViewItemList;


        /// <summary>
        /// Only tested for null; when it is null no model is loaded and every model-dependent call
        /// does nothing.
        /// </summary>
        [SerializeField]
        [Header("模型挂点")]
        GameObject theRolePos;
        /// <summary>
        /// Its target is set to the model root so touch-drags rotate the character; if unassigned,
        /// it is looked up among the children once the model finishes loading.
        /// </summary>
        [SerializeField]
        [Header("模型旋转脚本")]
        UITouchSpinNew m_uiTouchSpinNew = null;
        /// <summary>
        /// Part-1 strip; its CenterOnCallback drives ClickTheColor_Part_1, and a tap on a swatch
        /// moves its pointer through SetThePointPos.
        /// </summary>
        [SerializeField]
        [Header("色卡挂点-1_UiDragChangeItem")]
        UiDragChangeItem m_UiDragChangeItem_1 = null;
        [SerializeField]
        [Header("色卡挂点-2_UiDragChangeItem")]
        UiDragChangeItem m_UiDragChangeItem_2 = null;
        /// <summary>
        /// theCurToggle is set to this or the weapon toggle when a tab is chosen, so the active tab
        /// can be forced back on once creation is locked.
        /// </summary>
        [SerializeField]
        [Header("时装")]
        UIToggle m_Fashiondata_btn;
        [SerializeField]
        [Header("武器")]
        UIToggle m_weapon_btn;
        [SerializeField]
        [Header("未开启")]
        UIToggle m_notOpen_btn;
        [SerializeField]
        [Header("名字")]
        UIInput thePlayerName;
        [SerializeField]
        [Header("时装和武器标题")]
        UILabel theChangeLabel;
        /// <summary>
        /// Shown in place of theColorSettingObj when the chosen outfit cannot be dyed.
        /// </summary>
        [SerializeField]
        [Header("没有染色时的显示_父节点")]
        private GameObject noColors_parent;
        [SerializeField]
        [Header("没有染色时的描述")]
        private UILabel noColors_notice;

        /// <summary>
        /// Preview model owned by this panel; it is destroyed and replaced by InitTheModel and
        /// destroyed in Release.
        /// </summary>
        private CSpriteModel m_aSpriteModel = null;
        private UiAppearanceSettingsLogic mlogic = null;
        private UIToggle theCurToggle;
        /// <summary>
        /// Outfit selection sent at start: type 1, avatarId is the fashion id, and upColor and
        /// downColor are the color ids of parts 1 and 2.
        /// </summary>
        private NewColorInfo theClothesInfo;
        /// <summary>
        /// Weapon selection sent at start: type 2, and avatarId is the weapon id.
        /// </summary>
        private NewColorInfo theWeaponInfo;
        /// <summary>
        /// Color ids for part 1 of the current outfit, copied from the login cache each time the
        /// swatches are rebuilt.
        /// </summary>
        private List<int> theCurColors_1 = new List<int>();
        private List<int> theCurColors_2 = new List<int>();
        /// <summary>
        /// Part-1 swatch panels; lookups go by theIndex_InParent, which equals the position the
        /// swatch was added at.
        /// </summary>
        private List<UiApperanceSettingColorItemPanel> theColorList_Part1 = new List<UiApperanceSettingColorItemPanel>();
        private List<UiApperanceSettingColorItemPanel> theColorList_Part2 = new List<UiApperanceSettingColorItemPanel>();
        /// <summary>
        /// Every item panel now in the list, weapons or clothes; the two lists below hold only
        /// clothes, and the second holds only locked clothes.
        /// </summary>
        private List<UiAppearanceSettingItemPanel> theCurWeaponOrClothesItem = new List<UiAppearanceSettingItemPanel>();
        private List<UiAppearanceSettingItemPanel> theCurClothesItemList = new List<UiAppearanceSettingItemPanel>();
        private List<UiAppearanceSettingItemPanel> theLookClothesItemList = new List<UiAppearanceSettingItemPanel>();
        /// <summary>
        /// Swatches matching the cached selection; the strips are centered on them when the model
        /// finishes, and index 0 is used if they are null.
        /// </summary>
        private UiApperanceSettingColorItemPanel color_part_1;
        private UiApperanceSettingColorItemPanel color_part_2;
        /// <summary>
        /// Alpha for part 1 on a 0 to 255 scale, taken from the cache; it is divided by 255 when
        /// colouring, so 255 becomes 1.0.
        /// </summary>
        private float TheCurPart_1_a = 1f;
        private float TheCurPart_2_a = 1f;
        private string m_strNmaeValue;
        private bool IsHaveSeeLongtime = false;
        /// <summary>
        /// -1 means no centering has been seen since the last reset; the first index is only
        /// recorded, and key-point logging happens only on later indices that differ.
        /// </summary>
        private int lastcolor1index = -1;
        private int lastcolor2index = -1;
        public int Index_2 = 0;
        /// <summary>
        /// Set once the server confirms role creation; after that, tab, random-name, start and
        /// return actions are refused.
        /// </summary>
        private bool isClick = false;
        /// <summary>
        /// Rebuilt on every start press with the clothes info first and the weapon info second.
        /// </summary>
        private List<NewColorInfo> theColorInfos = new List<NewColorInfo>();
        #endregion

        #region Methods

        public override void Init()
        {

            // Touch stays disabled while the panel sets up, and ShowFinished turns it back on.
            if (Main.Instance.NGUIHandler != null)
            {
                Main.Instance.NGUIHandler.EnableTouch(false);
            }
            this.mlogic = (UiAppearanceSettingsLogic)base.UiLogic;
            if (m_UiDragChangeItem_1 != null)
            {
                // The strips report the centered swatch index here, which recolors the model;
                // InitTheColorItem binds these again each time swatches are rebuilt.
                m_UiDragChangeItem_1.CenterOnCallback = ClickTheColor_Part_1;
            }
            if (m_UiDragChangeItem_2 != null)
            {
                m_UiDragChangeItem_2.CenterOnCallback = ClickTheColor_Part_2;
            }
            // Fresh selection objects for each opening, so nothing carries over from a previous
            // session of this panel.
            theClothesInfo = new NewColorInfo();
            theWeaponInfo = new NewColorInfo();
            theColorInfos.Clear();
            theCurWeaponOrClothesItem.Clear();
            theLookClothesItemList.Clear();
            theCurClothesItemList.Clear();
            // Both subscriptions are undone in Release; without that, a closed panel would still
            // react to creation results and name replies.
            CGameMaster.Instance.MoudleLogin.EventCreateRoleComplete += OnCreateRoleComplete;
            ATPackage.Instance.RegistResponseCallback<SRandomName17>((int)ProtocolId.Server.SRandomName17, OnRecvRandNameMsg);
            isClick = false;
            if (thePlayerName != null)
            {
                thePlayerName.defaultText = CTools.GetTextByStrID(90191929);

                // 平台指定处理
                if (ToolsForUI.JudgeBelongPlatform())
                {
                    // On the matching platform the name is filtered on every change; elsewhere it
                    // is filtered only when the return key submits.
                    EventDelegate.Add(thePlayerName.onChange, OnInputRoleNameLimit);
                }
                else
                {
                    thePlayerName.onReturnKey = UIInput.OnReturnKey.Submit;
                    EventDelegate.Add(thePlayerName.onSubmit, OnInputRoleNameLimit);
                }
            }
            base.Init();
        }
        //点击键盘完成输入之后进行字符串的截取
        void OnInputRoleNameLimit()
        {
            if (thePlayerName != null)
            {
                // Unwanted characters are removed first, then the name is cut to 12 by
                // CutStringByWordNumber; the cut result is used only when the call returns true
                // with non-null output, otherwise the stripped value is kept.
                thePlayerName.value = ToolsForUI.GetStringValueRemove(thePlayerName.value);
                string strValueNow = null;
                if (ToolsForUI.CutStringByWordNumber(thePlayerName.value, 12, out strValueNow, false))
                {
                    if (strValueNow != null)
                    {
                        m_strNmaeValue = strValueNow;
                    }
                    else
                    {
                        m_strNmaeValue = thePlayerName.value;
                    }
                }
                else
                {
                    m_strNmaeValue = thePlayerName.value;
                }
                thePlayerName.value = m_strNmaeValue;
            }
        }

        public override void ShowFinished()
        {
            CommonDesigner.SetObjectVisable(theColorSettingObj, true);
            // InitTheDesigner must run first because it creates the model; ChangeTheWeapon does
            // nothing while m_aSpriteModel is null. The first cached weapon must exist, or
            // indexing [0] throws.
            InitTheDesigner();
            ChangeTheWeapon(CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.CurWeaponInfo[0].TheCompomentID);
            AskRandomName();
            if (Main.Instance.NGUIHandler != null)
            {
                Main.Instance.NGUIHandler.EnableTouch(true);
            }
            base.ShowFinished();
        }

        public override void Release()
        {

            if (m_aSpriteModel != null)
            {
                // The model-finish handler is detached before Destroy so it cannot fire on a model
                // that is being torn down.
                m_aSpriteModel.EventOnModelFinish -= ChangeTheBodyColor;
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }
            if (m_UiDragChangeItem_1 != null)
            {
                m_UiDragChangeItem_1.ReleaseSelf();
            }
            if (m_UiDragChangeItem_2 != null)
            {
                m_UiDragChangeItem_2.ReleaseSelf();
            }
            if (thePlayerName != null)
            {
                EventDelegate.Remove(thePlayerName.onChange, OnInputRoleNameLimit);
            }

            // Resetting the last-applied ids lets a reopened panel apply the same outfit or weapon
            // again instead of skipping it as unchanged.
            lastcolor1index = -1;
            lastcolor2index = -1;
            theClothesInfo = null;
            theWeaponInfo = null;
            m_nLastClothsId = 0;
            m_nLastWeaponId = 0;
            ReleaseTheWeaponOrClothesItem();
            ReleaseTheColorItem();

            CGameMaster.Instance.MoudleLogin.EventCreateRoleComplete -= OnCreateRoleComplete;
            ATPackage.Instance.UnregistResponseCallBack<SRandomName17>((int)ProtocolId.Server.SRandomName17, OnRecvRandNameMsg);
            // Both timer owners are stopped, this panel's and theModelInit_obj, which holds the
            // delayed spin-target assignment from OnMoudleLoadFinish.
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.StopAllSelf(theModelInit_obj);

            base.Release();
        }

        void InitTheDesigner()
        {
            InitTheClothes();
            // Swatches for the first cached outfit are built before the model, so color_part_1 and
            // color_part_2 are already set when InitTheColor runs on model finish.
            InitTheColorItem(CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.CurClotherInfo[0].TheCompomentID);
            InitTheModel();
            if (theCurWeaponOrClothesItem.Count > 0)
            {
                // The model now exists, so this applies the first listed outfit; ChangeTheClothes
                // also rebuilds the swatches for that outfit.
                ChangeTheClothes(theCurWeaponOrClothesItem[0].TheItemID);
                theCurWeaponOrClothesItem[0].SetSelected(true);
            }
        }

        void InitTheClothes()
        {
            if (theChangeLabel != null)
            {
                theChangeLabel.text = (CTools.GetTextByStrID(90098224));
            }
            // This also zeroes m_nLastClothsId, so picking the same outfit after a tab switch is
            // applied again rather than skipped.
            ReleaseTheWeaponOrClothesItem();
            if (theItemPos == null)
            {
                return;
            }
            // The dye panel visibility follows the last chosen outfit (theClothesInfo.avatarId),
            // not the first list entry.
            TheClothesInfo theShownClothes = CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.CurClotherInfo.Find(p => p.TheCompomentID == theClothesInfo.avatarId);
            bool isDyeError = theShownClothes != null && theShownClothes.theCurColorState == TheDyeState.Error;
            CommonDesigner.SetObjectVisable(theColorSettingObj, !isDyeError);
            CommonDesigner.SetObjectVisable(noColors_parent, isDyeError);
            // Each cached outfit becomes one row; outfits also found in LookClotherInfo are added
            // as locked.
            for (int i = 0; i < CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.CurClotherInfo.Count; i++)
            {
                if (CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.LookClotherInfo.Contains(CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.CurClotherInfo[i]))
                {
                    AddTheWeaponAndClothesItem(theItemPos.transform, theItemType.Clothes, CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.CurClotherInfo[i].TheCompomentID, true);
                }
                else
                {
                    AddTheWeaponAndClothesItem(theItemPos.transform, theItemType.Clothes, CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.CurClotherInfo[i].TheCompomentID, false);
                }
            }

            if (theItemPos != null)
            {
                theItemPos.Reposition();
            }

            if (m_uiScrollViewItemList != null)
            {
                m_uiScrollViewItemList.ResetPosition();
            }

            if (m_Fashiondata_btn != null)
            {
                m_Fashiondata_btn.value = true;
            }
            // Returning to this tab re-highlights the chosen outfit without reapplying it.
            if (theClothesInfo.avatarId > 0 && theCurWeaponOrClothesItem.Find(p => p.TheItemID == theClothesInfo.avatarId) != null)
            {
                theCurWeaponOrClothesItem.Find(p => p.TheItemID == theClothesInfo.avatarId).SetSelected(true);
            }
            // Clearing the recorded indices keeps the next strip centering from being logged as a
            // color change.
            lastcolor1index = -1;
            lastcolor2index = -1;

        }

        int m_nLastWeaponId = 0;
        void InitTheWeapon()
        {
            // Zeroing the last weapon id means the weapon is applied again even if it matches the
            // previous choice.
            m_nLastWeaponId = 0;
            if (theChangeLabel != null)
            {
                theChangeLabel.text = (CTools.GetTextByStrID(90098225));
            }
            CommonDesigner.SetObjectVisable(theColorSettingObj, false); //使染色错误也可以更换武器
            CommonDesigner.SetObjectVisable(noColors_parent, false);
            ReleaseTheWeaponOrClothesItem();
            if (theItemPos == null)
            {
                return;
            }

            // Each cached weapon becomes one row; weapons also found in LookWeaponInfo are added
            // as locked.
            for (int i = 0; i < CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.CurWeaponInfo.Count; i++)
            {
                if (CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.LookWeaponInfo.Contains(CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.CurWeaponInfo[i]))
                {
                    AddTheWeaponAndClothesItem(theItemPos.transform, theItemType.Weapon, CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.CurWeaponInfo[i].TheCompomentID, true);
                }
                else
                {
                    AddTheWeaponAndClothesItem(theItemPos.transform, theItemType.Weapon, CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.CurWeaponInfo[i].TheCompomentID, false);
                }
               
            }
            if (theItemPos != null)
            {
                theItemPos.Reposition();
            }

            if (m_uiScrollViewItemList != null)
            {
                m_uiScrollViewItemList.ResetPosition();
            }

            // A weapon chosen earlier is only re-highlighted; with no choice yet, the first row is
            // equipped and selected.
            if (theWeaponInfo.avatarId > 0)
            {
                if (theCurWeaponOrClothesItem.Find(p => p.TheItemID == theWeaponInfo.avatarId) != null)
                {
                    theCurWeaponOrClothesItem.Find(p => p.TheItemID == theWeaponInfo.avatarId).SetSelected(true);
                }
            }
            else if (theCurWeaponOrClothesItem.Count > 0)
            {
                ChangeTheWeapon(theCurWeaponOrClothesItem[0].TheItemID);
                theCurWeaponOrClothesItem[0].SetSelected(true);
            }
           
           
        }


        void InitTheColorItem(int _ClothesID)
        {
            // The swatch panels are destroyed and rebuilt from the cache entry for this outfit id.
            GetTheCurColors(_ClothesID);
            if (theClothesInfo != null)
                theClothesInfo.avatarId = _ClothesID;

            // The callbacks are bound again after every rebuild so the strips always report to the
            // current swatch lists.
            if (m_UiDragChangeItem_1 != null)
            {
                m_UiDragChangeItem_1.CenterOnCallback = ClickTheColor_Part_1;
            }
            if (m_UiDragChangeItem_2 != null)
            {
                m_UiDragChangeItem_2.CenterOnCallback = ClickTheColor_Part_2;
            }
        }

        private void GetTheCurColors(int _clothesID)
        {
            ReleaseTheColorItem();
            theCurColors_1.Clear();
            theCurColors_2.Clear();

            TheClothesInfo theCurClothes = CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.CurClotherInfo.Find(p => p.TheCompomentID == _clothesID);
            if (theCurClothes != null)
            {
                // Error hides the dyeing controls and shows the notice; OnePart and TwoPart both
                // show the controls.
                switch (theCurClothes.theCurColorState)
                {
                    case TheDyeState.Error:
                        CommonDesigner.SetObjectVisable(theColorSettingObj, false);
                        CommonDesigner.SetObjectVisable(noColors_parent, true);
                        SetUIlabel(noColors_notice, "该时装不可染色提示文字ID");
                        break;
                    case TheDyeState.OnePart:
                        CommonDesigner.SetObjectVisable(theColorSettingObj, true);
                        CommonDesigner.SetObjectVisable(noColors_parent, false);
                        break;
                    case TheDyeState.TwoPart:
                        CommonDesigner.SetObjectVisable(theColorSettingObj, true);
                        CommonDesigner.SetObjectVisable(noColors_parent, false);
                        break;
                }
                for (int i = 0; i < theCurClothes.AllColors_Part1.Count; i++)
                {
                    theCurColors_1.Add(theCurClothes.AllColors_Part1[i]);
                }

                for (int i = 0; i < theCurClothes.AllColors_Part2.Count; i++)
                {
                    theCurColors_2.Add(theCurClothes.AllColors_Part2[i]);
                }

                // The cache entry must hold at least two alpha values: index 0 is for part 1 and
                // index 1 is for part 2.
                TheCurPart_1_a = theCurClothes.theColor_a_Parts[0];
                TheCurPart_2_a = theCurClothes.theColor_a_Parts[1];
            }

            for (int j = 0; j < theCurColors_1.Count; j++)
            {
                AddTheColorItem(theColorsPos_1.transform, theCurColors_1[j], 1, j);
            }

            for (int i = 0; i < theCurColors_2.Count; i++)
            {
                // For a one-part outfit whose part 2 has exactly one color, that single swatch is
                // created with isCannotChange set to true.
                if (theCurColors_2.Count == 1 && theCurClothes.theCurColorState == TheDyeState.OnePart)
                {
                    AddTheColorItem(theColorsPos_2.transform, theCurColors_2[i], 2, i, true);
                }
                else
                {
                    AddTheColorItem(theColorsPos_2.transform, theCurColors_2[i], 2, i);
                }
            }
            // The swatch whose color id equals the cached selection is chosen; with no match, part
            // 1 stays null and the strips later fall back to index 0.
            color_part_1 = theColorList_Part1 == null ? null : theColorList_Part1.Find(p => p.curColorData != null && p.curColorData.iId == theCurClothes.CurSelectColor[0]);
            color_part_2 = theColorList_Part2 == null ? null : theColorList_Part2.Find(p => p.curColorData != null && p.curColorData.iId == theCurClothes.CurSelectColor[1]);
            // Part 2 falls back to its first swatch when the cached color is not among the
            // swatches.
            if (color_part_2 == null && theColorList_Part2.Count > 0)
            {
                color_part_2 = theColorList_Part2[0];
            }
            // The cached selection becomes the outgoing selection, so an outfit sent without
            // further dragging keeps its stored colors.
            theClothesInfo.upColor = theCurClothes.CurSelectColor[0];
            theClothesInfo.downColor = theCurClothes.CurSelectColor[1];

        }

        /// <summary>
        /// 初始化颜色物品
        /// </summary>
        void AddTheColorItem(Transform _pos, int _theCurColorID, int IndexPart, int _indexInParent, bool isCannotChange = false)
        {
            if (_pos == null)
            {
                return;
            }
            GameObject aplayer = null;

            // The swatch prefab is created through the logic object under _pos, and
            // ReleaseTheColorItem removes it again through RemovePanel.
            aplayer = mlogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_NewCreatRoleWindow/AdjustFaced_colorpalette_model.prefab", _pos);
            if (aplayer != null)
            {
                // The transform is reset so the strip controls the swatch's placement.
                aplayer.transform.localScale = Vector3.one;
                aplayer.transform.localPosition = Vector3.zero;
                UiApperanceSettingColorItemPanel theItemJS = (UiApperanceSettingColorItemPanel)aplayer.GetComponent(typeof(UiApperanceSettingColorItemPanel));
                if (theItemJS != null)
                {
                    theItemJS.UiLogic = mlogic;
                    theItemJS.InitItem(_theCurColorID, _indexInParent, isCannotChange, true);
                    // The part number picks both the list the swatch joins and the tap handler it
                    // reports to; any other value leaves the swatch unregistered.
                    if (IndexPart == 1)
                    {
                        theColorList_Part1.Add(theItemJS);
                        theItemJS.ClickNotice = ClickTheColor_1;
                    }
                    if (IndexPart == 2)
                    {
                        theColorList_Part2.Add(theItemJS);
                        theItemJS.ClickNotice = ClickTheColor_2;
                    }
                }
            }
        }

        /// <summary>
        /// 拨动色条,在此判断染色变化并给模型染色
        /// </summary>
        private void ClickTheColor_Part_1(int _theIndex)
        {
            // Only the first index after a reset is recorded and never updated, so with a first
            // index of 3, later indices 5 and 4 each log Info56, while a return to 3 does not.
            if (lastcolor1index == -1)
            {
                lastcolor1index = _theIndex;
            }
            else
            {
                if (lastcolor1index != _theIndex)
                {
                    CGameMaster.Instance.LogReport.CheckSendKeyPoint(EKeyPoint.Info56, true);
                }
            }
            if (m_aSpriteModel != null)
            {
                UiApperanceSettingColorItemPanel colorItem = theColorList_Part1.Find(p => p.theIndex_InParent == _theIndex);
                if (colorItem != null)
                {
                    // RGB comes from the color's tone_model and alpha from the outfit's 0 to 255
                    // value scaled to 0 to 1; slot 0 of the cloth avatar is dyed.
                    Vector4 color = Vector4.zero;
                    if (colorItem.curColorData != null)
                    {
                        color.x = colorItem.curColorData.tone_model.r;
                        color.y = colorItem.curColorData.tone_model.g;
                        color.z = colorItem.curColorData.tone_model.b;
                        color.w = TheCurPart_1_a / 255f;
                        m_aSpriteModel.DesignColorAvatar(E_AvatarType.AT_Cloth, 0, colorItem.curColorData.brightness, color, true);
                        // The choice is written both to the outgoing info and to the cache entry,
                        // so rebuilding the swatches later restores it.
                        theClothesInfo.upColor = colorItem.curColorData.iId;
                        TheClothesInfo data = CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.CurClotherInfo.Find(p => p.TheCompomentID == theClothesInfo.avatarId);
                        if (data != null)
                        {
                            data.CurSelectColor[0] = colorItem.curColorData.iId;
                        }

                    }
                }
            }

        }
        /// <summary>
        /// 拨动色条,在此判断染色变化并给模型染色
        /// </summary>
        private void ClickTheColor_Part_2(int _theIndex)
        {
            // Same first-index logging rule as part 1, using Info57.
            if (lastcolor2index == -1)
            {
                lastcolor2index = _theIndex;
            }
            else
            {
                if (lastcolor2index != _theIndex)
                {
                    CGameMaster.Instance.LogReport.CheckSendKeyPoint(EKeyPoint.Info57, true);
                }
            }
            if (m_aSpriteModel != null)
            {
                UiApperanceSettingColorItemPanel colorItem = theColorList_Part2.Find(p => p.theIndex_InParent == _theIndex);
                // Unlike part 1, a swatch without color data is skipped in a single check; slot 1
                // of the cloth avatar is dyed.
                if (colorItem != null && colorItem.curColorData != null)
                {
                    Vector4 color = Vector4.zero;
                    color.x = colorItem.curColorData.tone_model.r;
                    color.y = colorItem.curColorData.tone_model.g;
                    color.z = colorItem.curColorData.tone_model.b;
                    color.w = TheCurPart_2_a / 255f;
                    m_aSpriteModel.DesignColorAvatar(E_AvatarType.AT_Cloth, 1, colorItem.curColorData.brightness, color, true);
                    theClothesInfo.downColor = colorItem.curColorData.iId;

                    TheClothesInfo data = CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.CurClotherInfo.Find(p => p.TheCompomentID == theClothesInfo.avatarId);
                    if (data != null)
                    {
                        data.CurSelectColor[1] = colorItem.curColorData.iId;
                    }
                }
            }
        }

        private void ClickTheColor_1(int _theIndex)
        {
            // A tap on a swatch first moves the strip pointer to it, then applies the same color a
            // drag would.
            m_UiDragChangeItem_1.SetThePointPos(_theIndex);
            ClickTheColor_Part_1(_theIndex);
        }
        private void ClickTheColor_2(int _theIndex)
        {
            m_UiDragChangeItem_2.SetThePointPos(_theIndex);
            ClickTheColor_Part_2(_theIndex);
        }


        void ReleaseTheColorItem()
        {
            // Every swatch panel is removed through the logic object before the lists are cleared,
            // so the lists never refer to destroyed objects.
            for (int i = 0; i < theColorList_Part1.Count; i++)
            {
                mlogic.RemovePanel(theColorList_Part1[i].gameObject);
            }
            for (int i = 0; i < theColorList_Part2.Count; i++)
            {
                mlogic.RemovePanel(theColorList_Part2[i].gameObject);
            }
            theColorList_Part1.Clear();
            theColorList_Part2.Clear();
        }

        void ReleaseTheWeaponOrClothesItem()
        {
            // Zeroing both last-applied ids whenever the list is rebuilt forces the next selection
            // of either kind to be applied.
            m_nLastClothsId = 0;
            m_nLastWeaponId = 0;

            for (int i = 0; i < theCurWeaponOrClothesItem.Count; i++)
            {
                mlogic.RemovePanel(theCurWeaponOrClothesItem[i].gameObject);
            }
            theCurWeaponOrClothesItem.Clear();
            theCurClothesItemList.Clear();
            theLookClothesItemList.Clear();
        }

        void AddTheWeaponAndClothesItem(Transform _ts, theItemType m_theItemType, int _itemId, bool isLocked = false)
        {
            if (_ts == null)
            {
                return;
            }
            GameObject aplayer = null;

            // The list-row prefab is created through the logic object and removed again by
            // ReleaseTheWeaponOrClothesItem.
            aplayer = mlogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_NewCreatRoleWindow/AdjustFacedWindow_RightListModel.prefab", _ts);
            if (aplayer != null)
            {
                aplayer.transform.localScale = Vector3.one;
                aplayer.transform.localPosition = Vector3.zero;
                UiAppearanceSettingItemPanel theItemJS = (UiAppearanceSettingItemPanel)aplayer.GetComponent(typeof(UiAppearanceSettingItemPanel));
                if (theItemJS != null)
                {
                    theItemJS.UiLogic = mlogic;
                    // Init runs before InitItem, and the click notice is bound afterwards so a
                    // click cannot arrive on a half-initialised row.
                    theItemJS.Init();
                    theItemJS.InitItem(m_theItemType, _itemId, isLocked, false);
                    theItemJS.ClickNotice = OnClickNotice;
                    if (m_theItemType == theItemType.Clothes)
                    {
                        // Locked outfits go into the look list as well; every outfit goes into the
                        // clothes list and every row into the combined list.
                        if(isLocked)
                        theLookClothesItemList.Add(theItemJS);
                        theCurClothesItemList.Add(theItemJS);
                    }
                    theCurWeaponOrClothesItem.Add(theItemJS);
                }
            }
        }

        /// <summary>
        /// The second argument is used as the item id and passed straight to ChangeTheWeapon or
        /// ChangeTheClothes.
        /// </summary>
        private void OnClickNotice(theItemType _type, int _index)
        {
            if (_type == theItemType.Weapon)
            {
                CGameMaster.Instance.LogReport.CheckSendKeyPoint(EKeyPoint.Info58, true);
                ChangeTheWeapon(_index);
            }
            else if (_type == theItemType.Clothes)
            {
                CGameMaster.Instance.LogReport.CheckSendKeyPoint(EKeyPoint.Info55, true);
                ChangeTheClothes(_index);
            }

        }

        //创建角色服务器应答
        private void OnCreateRoleComplete(bool bIsSuccess)
        {
            // Only the first successful reply enters the scene; isClick then locks the panel, so
            // repeated success events are ignored.
            if (bIsSuccess && !isClick)
            {
                isClick = true;
                CGameMaster.Instance.MoudleLogin.SyncToServerEnterScene(CGameMaster.Instance.MoudleLogin.NRoleID, false);
            }
        }

        private void OnRecvRandNameMsg(SRandomName17 msg)
        {
            if (thePlayerName != null)
            {
                // A reply replaces whatever name the player has typed.
                thePlayerName.value = msg.name;
            }
        }
        private object theModelInit_obj = new object();
        void InitTheModel()
        {
            if (theRolePos != null)
            {
                // An existing model is destroyed before loading, so at most one preview model
                // exists.
                if (m_aSpriteModel != null)
                {
                    m_aSpriteModel.Destroy();
                    m_aSpriteModel = null;
                }

                CMoudleLogin LoginMoudle = CGameMaster.Instance.MoudleLogin;
                // When the selected avatar's body id is not the first cached outfit, it is looked
                // up as a fashion id and replaced with the outlook id for the current sex:
                // param[0] for boys, param[1] otherwise.
                if (LoginMoudle.theCurSelectcAvatar.aBody.m_nAcatarID != LoginMoudle.theLoginCacheInfo.CurClotherInfo[0].TheCompomentID)
                {
                    FashionData theFdata = null;
                    if (AData<FashionData>.Dict.TryGetValue(LoginMoudle.theCurSelectcAvatar.aBody.m_nAcatarID, out theFdata))
                    {
                        int Outlookid = 0;
                        if (CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.theCurSex == E_Sex.E_Sex_Boy)
                        {
                            Outlookid = theFdata.outlook_param[0];
                        }
                        else
                        {
                            Outlookid = theFdata.outlook_param[1];
                        }
                        LoginMoudle.theCurSelectcAvatar.aBody.m_nAcatarID = Outlookid;
                    }
                }
                // The load finish runs OnMoudleLoadFinish, and the model's own finish event runs
                // InitTheColor once.
                m_aSpriteModel = CGameMaster.Instance.MoudleLogin.LoginSceneHelper.LoadSelectRoleModel(CGameMaster.Instance.MoudleLogin.theCurSelectcAvatar, OnMoudleLoadFinish, true);

                m_aSpriteModel.EventOnModelFinish += InitTheColor;
                if (m_uiTouchSpinNew != null && m_aSpriteModel != null)
                {
                    m_uiTouchSpinNew.target = m_aSpriteModel.TransRoot;
                }


            }
        }

        void OnMoudleLoadFinish()
        {
            if (m_uiTouchSpinNew == null)
            {
                m_uiTouchSpinNew = this.GetComponentInChildren<UITouchSpinNew>();
            }
            // Pending timers are cancelled; one frame later, if the model root exists, the spin
            // target is assigned again after one second, so a quick reload replaces an older
            // pending assignment.
            TimeCallBack.StopAllSelf(theModelInit_obj);
            TimeCallBack.DelegateHowManyFramesAfterCallBack HowManyFramesAfterChangeHairCallBack = delegate(System.Object oTarget)
            {
                if (m_aSpriteModel != null && m_aSpriteModel.TransRoot != null)
                {
                    // 取消之前的处理
                    TimeCallBack.StopAllSelf(theModelInit_obj);

                    TimeCallBack.DelegateNormalCallBack DelayChangeHairPartCallBack = delegate(System.Object iTarget)
                    {
                        if (m_uiTouchSpinNew != null && m_aSpriteModel != null)
                        {
                            m_uiTouchSpinNew.target = m_aSpriteModel.TransRoot;
                        }
                    };

                    TimeCallBack.BeginForNormalCallBack(theModelInit_obj, 1f, DelayChangeHairPartCallBack);
                }
            };
            TimeCallBack.BeginForHowManyFramesAfterCallBack(theModelInit_obj, 1, HowManyFramesAfterChangeHairCallBack);
        }

        void ChangeTheWeapon(int weaponID)
        {
            if (m_aSpriteModel != null)
            {
                // The id is recorded before the data lookup, so an unknown id still counts as the
                // last weapon.
                m_nLastWeaponId = weaponID;

                WeaponData tmpWData = null;
                if (AData<WeaponData>.Dict.TryGetValue(weaponID, out tmpWData))
                {
                    theWeaponInfo.type = 2;
                    theWeaponInfo.avatarId = weaponID;
                    int Outlookid = 0;
                    // Weapons always use outlook_param[0], whatever the sex.
                    Outlookid = (tmpWData.outlook_param[0]);
                    string weaponModelLeft = string.Empty;
                    string weaponModelRight = string.Empty;
                    string weaponModelNone = string.Empty;
                    AvatarData adData = null;
                    if (AData<AvatarData>.Dict.TryGetValue(Outlookid, out adData))
                    {
                        // Up to three source paths are taken in order; missing entries stay empty
                        // and are passed to ChangeAvatar as empty strings.
                        if (adData.ltGameMenuHigh.Count > 0)
                            weaponModelLeft = (adData.ltGameMenuHigh[0]).SourcePath;
                        if (adData.ltGameMenuHigh.Count > 1)
                            weaponModelRight = (adData.ltGameMenuHigh[1]).SourcePath;
                        if (adData.ltGameMenuHigh.Count > 2)
                            weaponModelNone = (adData.ltGameMenuHigh[2]).SourcePath;

                    }

                    m_aSpriteModel.ChangeAvatar(E_AvatarType.AT_Weapon, weaponModelLeft, weaponModelRight, weaponModelNone);
                }
            }
        }

        private int m_nLastClothsId = 0;
        void ChangeTheClothes(int _clothesID)
        {
            // Clearing the recorded strip indices before the early return means even a repeated
            // selection resets change logging.
            lastcolor1index = -1;
            lastcolor2index = -1;

            if (m_aSpriteModel != null)
            {
                // Choosing the outfit already applied does nothing, for example clicking the
                // highlighted row twice applies it once.
                if (m_nLastClothsId == _clothesID)
                {
                    return;
                }
                m_nLastClothsId = _clothesID;

                FashionData theCurFashionData = null;
                if (AData<FashionData>.Dict.TryGetValue(_clothesID, out theCurFashionData))
                {
                    theClothesInfo.type = 1;
                    theClothesInfo.avatarId = _clothesID;
                    int Outlookid = 0;
                    // Outfits pick the outlook by sex: param[0] for boys, param[1] otherwise.
                    if (CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.theCurSex == E_Sex.E_Sex_Boy)
                    {
                        Outlookid = (theCurFashionData.outlook_param[0]);
                    }
                    else
                    {
                        Outlookid = (theCurFashionData.outlook_param[1]);
                    }

                    string outlookBody = string.Empty;
                    string outlookLeg = string.Empty;
                    string outlookhorseArmor = string.Empty;
                    AvatarData adData = null;
                    if (AData<AvatarData>.Dict.TryGetValue(Outlookid, out adData))
                    {
                        if (adData.ltGameMenuHigh.Count > 0)
                            outlookBody = (adData.ltGameMenuHigh[0]).SourcePath;
                        if (adData.ltGameMenuHigh.Count > 1)
                            outlookLeg = (adData.ltGameMenuHigh[1]).SourcePath;
                        if (adData.ltGameMenuHigh.Count > 2)
                            outlookhorseArmor = (adData.ltGameMenuHigh[2]).SourcePath;

                    }

                    m_aSpriteModel.ChangeAvatar(E_AvatarType.AT_Cloth, outlookBody, outlookLeg, outlookhorseArmor);
                    // The swatches are rebuilt for the new outfit; the model is dyed with them
                    // when ChangeTheBodyColor next runs on model finish.
                    InitTheColorItem(_clothesID);
                }
            }

        }

        void ChangeTheBodyColor()
        {
            // Each strip is centered on the restored swatch, or on index 0 when none was found,
            // and plays PlayTheVoice as it moves.
            if (m_UiDragChangeItem_1 != null)
            {
                if (color_part_1 != null)
                {
                    m_UiDragChangeItem_1.InitSelf(color_part_1.theIndex_InParent, 53);
                }
                else
                {
                    m_UiDragChangeItem_1.InitSelf(0, 53);
                }
                m_UiDragChangeItem_1.MovingPerlength = PlayTheVoice;
                m_UiDragChangeItem_1.RestThePos();
            }
            if (m_UiDragChangeItem_2 != null)
            {
                if (color_part_2 != null)
                {
                    m_UiDragChangeItem_2.InitSelf(color_part_2.theIndex_InParent, 53);
                }
                else
                {
                    m_UiDragChangeItem_2.InitSelf(0, 53);
                }
                m_UiDragChangeItem_2.MovingPerlength = PlayTheVoice;
                m_UiDragChangeItem_2.RestThePos();
            }
            // The centered colors are applied right away through the tap path, which also moves
            // the strip pointers.
            if (color_part_1 != null)
            {
                ClickTheColor_1(color_part_1.theIndex_InParent);
            }
            else
            {
                ClickTheColor_1(0);
            }

            if (color_part_2 != null)
            {
                ClickTheColor_2(color_part_2.theIndex_InParent);
            }
            else
            {
                ClickTheColor_2(0);
            }
        }
        private string theVoicePath;
        private void PlayTheVoice()
        {
            // The sound is looked up in SourceData by this id; if the id is absent nothing plays,
            // otherwise the resource is loaded and a pooled instance is spawned at the origin.
            int nVoiceid = 91901220;
            if (AData<SourceData>.Dict.ContainsKey(nVoiceid))
            {
                theVoicePath = AData<SourceData>.Dict[nVoiceid].SourcePath;
                ResourceManager.Instance.LoadResource(theVoicePath, ResourceManager.E_ResourcePersistType.Low, (strPath, obj) =>
                {
                    if (obj != null)
                    {
                        ResourceManager.Instance.GetPooled(theVoicePath, ResourceManager.E_ResourceTag.Effect, new Vector3(), new Quaternion(), null, null);
                    }
                });
            }
        }

        private void InitTheColor()
        {
            // The handler removes itself so it runs only for the first finish after InitTheModel
            // subscribes it.
            m_aSpriteModel.EventOnModelFinish -= InitTheColor;
            if (m_UiDragChangeItem_1 != null)
            {
                if (color_part_1 != null)
                {
                    m_UiDragChangeItem_1.InitSelf(color_part_1.theIndex_InParent, 53);
                }
                else
                {
                    m_UiDragChangeItem_1.InitSelf(0, 53);
                }
                m_UiDragChangeItem_1.MovingPerlength = PlayTheVoice;
                m_UiDragChangeItem_1.RestThePos();
            }
            if (m_UiDragChangeItem_2 != null)
            {
                if (color_part_2 != null)
                {
                    m_UiDragChangeItem_2.InitSelf(color_part_2.theIndex_InParent, 53);
                }
                else
                {
                    m_UiDragChangeItem_2.InitSelf(0, 53);
                }
                m_UiDragChangeItem_2.MovingPerlength = PlayTheVoice;
                m_UiDragChangeItem_2.RestThePos();
            }
            // For a one-part first outfit, the first list item is reapplied and slot 1 is painted
            // with the fashion's first tone_initial color.
            if (CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.CurClotherInfo[0].theCurColorState == TheDyeState.OnePart)
            {
                ChangeTheClothes(theCurWeaponOrClothesItem[0].TheItemID);
                FashionData _fData = null;
                TheColorData upData = null;
                if (AData<FashionData>.Dict.TryGetValue(CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.CurClotherInfo[0].TheCompomentID, out _fData))
                {
                    if (AData<TheColorData>.Dict.TryGetValue(_fData.tone_initial[0], out upData))
                    {
                        Vector4 color = Vector4.zero;
                        color.x = upData.tone_model.r;
                        color.y = upData.tone_model.g;
                        color.z = upData.tone_model.b;
                        color.w = TheCurPart_2_a / 255f;
                        m_aSpriteModel.DesignColorAvatar(E_AvatarType.AT_Cloth, 1, upData.brightness, color, true);
                    }
                }
            }
            // From now on each model finish reapplies the restored swatch colors through
            // ChangeTheBodyColor.
            m_aSpriteModel.EventOnModelFinish += ChangeTheBodyColor;
        }


        public string GetOutlookPath(int _id)
        {
            string path = string.Empty;

            return path;
        }

        /// <summary>
        /// A null label or a null message leaves the label unchanged.
        /// </summary>
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
                else
                {
                }
            }
            else
            {
            }
        }
        #endregion

        #region ResponseMethods


        //点击武器
        [BomberUiMethodEditor]
        void ClickTheWeapon()
        {
            // Once creation is locked, the previously active tab toggle is forced back on and the
            // weapon list is not built.
            if (isClick)
            {
                if (theCurToggle != null)
                    theCurToggle.value = true;
                return;
            }
            theCurToggle = m_weapon_btn;
            InitTheWeapon();
        }
        //点击时装
        [BomberUiMethodEditor]
        void ClickTheClother()
        {
            if (isClick)
            {
                if (theCurToggle != null)
                    theCurToggle.value = true;
                return;
            }
            theCurToggle = m_Fashiondata_btn;
            InitTheClothes();
        }

        //点击选项未开放
        [BomberUiMethodEditor]
        void ClickTheNotOpen()
        {
            // Shows a fixed notice unless creation is already locked.
            if (isClick)
                return;
            CGameMaster.Instance.UICommonNotice.ShowNotice(90098223, 0, true, false);
        }


        //点击随机名字
        [BomberUiMethodEditor]
        void ClickTheRandomName()
        {
            // The key point is logged even when the request is then refused because creation is
            // locked.
            CGameMaster.Instance.LogReport.CheckSendKeyPoint(EKeyPoint.Info59, true);
            if (isClick)
            {
                return;
            }
            AskRandomName();
        }


        private void AskRandomName()
        {
            // The request carries the current sex and language as ints; the reply comes back
            // through OnRecvRandNameMsg.
            CRandomName16 msg = new CRandomName16() { sex = (int)CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.theCurSex, language = (int)CGameMaster.Instance.CurLanguage };
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame, null);
        }

        private bool IsChooseTheLookClothes()
        {
            // Returns true only when the chosen outfit id equals a locked outfit's id; an empty
            // locked list gives false even when no outfit info exists.
            List<RENLABEX.Game.CMoudleLogin.TheClothesInfo> theLookClothesInfo = CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.LookClotherInfo;
            for (int i = 0; i < theLookClothesInfo.Count; i++)
            {
                if (theClothesInfo == null)
                {
                    return false;
                }
                if (theClothesInfo.avatarId == theLookClothesInfo[i].TheCompomentID)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsChooseTheLookWeapon()
        {
            // Same test for weapons against the locked weapon list.
            List<RENLABEX.Game.CMoudleLogin.TheWeaponInfo> theLookWeaponInfo = CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.LookWeaponInfo;
            for (int i = 0; i < theLookWeaponInfo.Count; i++)
            {
                if (theWeaponInfo == null)
                {
                    return false;
                }
                if (theWeaponInfo.avatarId == theLookWeaponInfo[i].TheCompomentID)
                {
                    return true;
                }
            }
            return false;
        }
        //点击开始游戏 发送创建角色到游戏服务器
        [BomberUiMethodEditor]
        void ClickTheStartGame()
        {
            // A locked outfit or weapon blocks the start; which notice is shown depends on whether
            // more than three rows are listed.
            if (IsChooseTheLookClothes())
            {
                if (theCurWeaponOrClothesItem.Count > 3)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90161220), 0, true, false);
                }
                else
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90161221), 0, true, false);
                }

                return;
            }
            if (IsChooseTheLookWeapon())
            {
                if (theCurWeaponOrClothesItem.Count > 3)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90161220), 0, true, false);
                }
                else
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90161221), 0, true, false);
                }
                return;
            }
            // Info60 is logged before the lock check, so presses after creation are still
            // reported.
            CGameMaster.Instance.LogReport.CheckSendKeyPoint(EKeyPoint.Info60, true);
            if (isClick)
                return;
            theColorInfos.Clear();
            // Types are set again here, so the server always receives clothes as 1 and weapons as
            // 2, even when no selection was ever applied.
            theClothesInfo.type = 1;
            theWeaponInfo.type = 2;
            theColorInfos.Add(theClothesInfo);
            theColorInfos.Add(theWeaponInfo);

            //发送创建角色到服务器
            CGameMaster.Instance.MoudleLogin.SetupRoleInfo(CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.theCurSex, CGameMaster.Instance.MoudleLogin.theLoginCacheInfo.CurRoleID, thePlayerName.value, theColorInfos);
        }

        //点击返回角色选择
        [BomberUiMethodEditor]
        void ClickReturnToRoleSelect()
        {
            if (isClick)
                return;
            // Reopens role creation, returns the login scene to character mode, and closes this
            // panel, unless creation is locked.
            CGameMaster.Instance.MoudleLogin.OpenUiCreateRole();
            CGameMaster.Instance.MoudleLogin.LoginSceneHelper.EnterScene(LoginSceneHelperBase.EnterSceneType.Type_CHARACTER, false);
            mlogic.Close();
        }

        #endregion

    }
}
