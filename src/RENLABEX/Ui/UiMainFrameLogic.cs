/*
 * Drives a tabbed full-screen window whose tabs are CFramePara entries, each holding the child
 * view logics to show plus icon, title, currency and optional parameter data. A caller supplies
 * the tab array through OpenDesigner or OpenByTypeList, or through one of the Open* helpers, which
 * keep only entries whose menu button is enabled and then open. Open picks the starting tab from
 * Paras[0], queues the panel prefabs, and resolves a backdrop texture from m_eBgType. ChangeFrame
 * switches tabs only after the current views agree to close and the new views agree to open,
 * keeping views shared by both tabs open. Close resets per-open state and may reopen another UI
 * described by the last parameters.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 主界面框架控制逻辑
    /// </summary>
    public class UiMainFrameLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Chooses which SourceData table id Open looks up for the backdrop texture. Normal and
        /// Shop have no branch there, so they use the default id.
        /// </summary>
        public enum EBackdropType
        {
            Normal = 0,
            Mount,
            Pet,
            Shop,
            Antique,
            Swallow,
            Template,
            EquipCollection,
            C16Word,
            FootMark,
            MouthCard,
        }

        /// <summary>
        /// Signature of EventChangeFrameUpdate, which ChangeFrame(int) raises after a successful
        /// tab switch.
        /// </summary>
        public delegate void DelegateChangeFrameUpdate();

        /// <summary>
        /// Signature of EventChangeToFrame; ChangeToFrame boxes the index into the object argument.
        /// </summary>
        public delegate bool DelegateChangeToFrame(object aIndex);

        /// <summary>
        /// Signature of delRefreshArrFramePara, used by OpenCollectionSystem and OpenTemplateFunc
        /// to pass a new tab array to a listener instead of reopening while the window is showing.
        /// </summary>
        public delegate void RefreshArrFramePara(CFramePara[] _arrFrams);

        /// <summary>
        /// Default window prefab; Open requests it as the UI resource whenever no other background
        /// path has been set.
        /// </summary>
        public const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/ui_CommonBigBGWindow.prefab";
        /// <summary>
        /// Default tab-bar panel prefab; Open falls back to it after Close has cleared
        /// m_strBtnPanel.
        /// </summary>
        public const string const_strBtnPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBGWindow_ToggleModel.prefab";
        /// <summary>
        /// The currency panel is requested on every Open, regardless of which tabs are present.
        /// </summary>
        public const string const_strCurrencyPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab";
        /// <summary>
        /// One-shot parameters for child views. They are filled from Paras[1..] in Open or by
        /// SetupChildPara(params), used by ChangeFrame only when the target tab has no
        /// arrFrameNeedParas, and cleared after each successful switch and in Close.
        /// </summary>
        List<object> m_ltParas = new List<object>();
        /// <summary>
        /// Index into m_arrFrames of the shown tab, where -1 means none. Open sets it to the
        /// matching tab or 0, ChangeFrame updates it, and Close resets it only when the window
        /// actually closes.
        /// </summary>
        private int m_nLastSelectIdx = -1;
        /// <summary>
        /// 框架页面
        /// </summary>
        CFramePara[] m_arrFrames;
        /// <summary>
        /// Exposes the tab array; assigning it does not open or refresh the window.
        /// </summary>
        public CFramePara[] ArrFrams
        {
            get { return m_arrFrames; }
            set { m_arrFrames = value; }
        }
        RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        /// <summary>
        /// Currencies of the selected tab. ChangeFrame replaces the contents and Close clears them,
        /// so holders of the ShowCurrency reference see the changes.
        /// </summary>
        List<E_CoinType> m_UiShowCurrency = new List<E_CoinType>();
        public List<E_CoinType> ShowCurrency
        {
            get { return m_UiShowCurrency; }
        }
        /// <summary>
        /// Tab-bar path for the next Open. Close sets it to null and Open restores the default, so
        /// a custom path only survives when set after Close, as OpenDesigner does.
        /// </summary>
        string m_strBtnPanel = const_strBtnPanel;
        /// <summary>
        /// Background window path with the same lifecycle as m_strBtnPanel.
        /// </summary>
        string m_strUiBg = strPathUi;
        /// <summary>
        /// Set by the Open* helpers before they open, so that Open picks the matching backdrop;
        /// Close resets it to Normal.
        /// </summary>
        EBackdropType m_eBgType = EBackdropType.Normal;
        /// <summary>
        /// Set in Open to the backdrop type whose table entry was found.
        /// </summary>
        EBackdropType m_eLastBgType = EBackdropType.Normal;
        /// <summary>
        /// Backdrop table id taken from FuncTemplateData for the Template backdrop. A value of 0
        /// makes Open use the default id, and Close resets it to 0.
        /// </summary>
        int m_eTemplateBGId = 0;
        public EBackdropType BackdropType
        {
            get
            {
                return m_eBgType;
            }
        }
        /// <summary>
        /// 背景图
        /// </summary>
        public string BgTexture
        {
            // Holds the last backdrop path that was found. It is not cleared, so when a lookup
            // misses, the previous path is requested again.
            get;
            private set;
        }
        /// <summary>
        /// Index of the selected tab, or -1 when none is selected.
        /// </summary>
        public int LastFramIdx
        {
            get
            {
                return m_nLastSelectIdx;
            }
        }
        /// <summary>
        /// Raised at the end of every successful ChangeFrame(int).
        /// </summary>
        public DelegateChangeFrameUpdate EventChangeFrameUpdate;
        /// <summary>
        /// Handler behind ChangeToFrame; without one, ChangeToFrame returns false.
        /// </summary>
        public DelegateChangeToFrame EventChangeToFrame;
        /// <summary>
        /// Listener that receives a rebuilt tab array while the window is already showing; a null
        /// listener means the rebuilt tabs are dropped.
        /// </summary>
        public RefreshArrFramePara delRefreshArrFramePara;
        public UiMainFrameLogic(RENLABEX.Game.CMoudlePlay _iMoudlePlay) {
            m_iMoudlePlay = _iMoudlePlay;
        }
        /// <summary>
        /// Opens the window with the current m_arrFrames. The tab selection and extra child
        /// parameters come from Paras, and all resources are queued before base.Open.
        /// </summary>
        public override void Open()
        {
            // Without a tab array, nothing opens; OpenByTypeList assigns the array before calling
            // here.
            if (m_arrFrames == null)
            {
                return;
            }
            // Calls CloseAndBackupParas before re-running the open sequence on a window that is
            // already showing.
            if(IsShowing) {
                CloseAndBackupParas();
            }
            // Paras[0] is unboxed as E_UIForType, so a caller passing parameters must put that
            // enum first or the cast throws. For example, with Paras {UI_Package, 5} and tabs
            // [UI_RoleInfo, UI_Package], the loop stops at i = 1 and SetupChildPara copies 5 into
            // m_ltParas.
            if(Paras != null && Paras.Length >= 1) {
                E_UIForType eType = (E_UIForType)Paras[0];
                CFramePara FrameType = null;
                UiFrameViewLogic[] FrameViews = null;
                for(int i = 0; i < m_arrFrames.Length; i++) {
                    FrameType = m_arrFrames[i];
                    if(FrameType != null && FrameType.eUiType == eType) {
                        FrameViews = FrameType.arrFrames;
                        m_nLastSelectIdx = i;
                        break;
                    }
                }
                // Extra parameters are kept only when the matched tab has views to receive them;
                // an unmatched type leaves m_nLastSelectIdx at its previous value.
                if(FrameViews != null && FrameViews.Length > 0) {
                    SetupChildPara();
                }
                // The opening parameters are consumed here, so later reads of Paras in this open
                // see them cleared.
                ClearParas();
            }
            // With no match and no earlier selection, the first tab becomes the selected one.
            if(m_nLastSelectIdx == -1) {
                m_nLastSelectIdx = 0;
            }
            // Restores the defaults cleared by Close, unless OpenDesigner supplied custom paths
            // after Close.
            m_strBtnPanel = (m_strBtnPanel == null) ? const_strBtnPanel : m_strBtnPanel;
            m_strUiBg = (m_strUiBg == null) ? strPathUi : m_strUiBg;
            AddNeedResources(m_strBtnPanel, TUiResourceType.EPanel, false);
            AddNeedResources(m_strUiBg, TUiResourceType.EUi, false);
            AddNeedResources(const_strCurrencyPanel, TUiResourceType.EPanel, false);
            // Maps the backdrop type to a SourceData id. For example, OpenMount sets Mount and the
            // lookup uses 91202268, while Template uses m_eTemplateBGId and falls back to the
            // default id when it is 0.
            int nBgId = 91202267;//默认背景
            if(m_eBgType == EBackdropType.Mount) {
                nBgId = 91202268;
            }
            else if(m_eBgType == EBackdropType.Pet) {
                nBgId = 91203540;
            }
            else if(m_eBgType == EBackdropType.Antique) {
                nBgId = 91203940;
            }
            else if(m_eBgType == EBackdropType.Swallow) {
                nBgId = 91204257;
            }
            else if(m_eBgType == EBackdropType.Template) {
                nBgId = m_eTemplateBGId == 0 ? 91202267 : m_eTemplateBGId;
            }
            else if(m_eBgType == EBackdropType.EquipCollection) {
                nBgId = 91206235;
            }
            else if(m_eBgType == EBackdropType.C16Word) {
                nBgId = 91206303;
            }
            else if (m_eBgType == EBackdropType.FootMark)
            {
                nBgId = 91204257;
            }
            else if(m_eBgType == EBackdropType.MouthCard) {
                nBgId = 91202267;
            }
            SourceData aD = null;
            // The type is recorded only when the id exists in the table; otherwise BgTexture keeps
            // its earlier value.
            if(SourceData.Dict.TryGetValue(nBgId, out aD)) {
                BgTexture = aD.SourcePath;
                m_eLastBgType = m_eBgType;
            }
            // On a first open whose lookup missed, BgTexture is still null and no texture resource
            // is requested.
            if(BgTexture != null) {
                AddNeedResources(BgTexture, TUiResourceType.ETexture, false);
            }
            // base.Open runs after all AddNeedResources calls so that every prefab and texture is
            // in the request list.
            base.Open();
        }

        /// <summary>
        /// Resets per-open state, closes the selected tab's views and the window only when every
        /// view agrees, and then lets CheckReOpen open a follow-up UI.
        /// </summary>
        public override void Close()
        {
            // These resets happen before the close checks, so they apply even when a view refuses
            // and the window stays open.
            m_UiShowCurrency.Clear();
            m_strBtnPanel = null;
            m_strUiBg = null;
            m_eBgType = EBackdropType.Normal;
            m_eTemplateBGId = 0;
            // Paras is captured first because CheckReOpen needs the parameters the window was
            // opened with.
            object[] arrLastPara = Paras;
            m_ltParas.Clear();
            // Disposes the viewed player's basic info when both LogicUi and that info are present.
            if(m_iMoudlePlay.LogicUi != null && m_iMoudlePlay.SocialLogic.OtherPlayerBasicInfo != null) {
                m_iMoudlePlay.SocialLogic.OtherPlayerBasicInfo.Dispose();
            }
            
            // With no tab array there are no views to check, so the window closes directly.
            if(m_arrFrames == null) {
                base.Close();
                m_nLastSelectIdx = -1;
                CheckReOpen(arrLastPara);
                return;
            }
            if(m_nLastSelectIdx >= 0 && m_nLastSelectIdx < m_arrFrames.Length) {
                CFramePara FrameType = m_arrFrames[m_nLastSelectIdx];
                if(FrameType != null) {
                    // Every view is asked, even after one refuses. Passing -1 distinguishes
                    // closing the window from the tab index that ChangeFrame passes.
                    bool bVerify = true;
                    UiFrameViewLogic[] FrameViews = FrameType.arrFrames;
                    if(FrameViews != null) {
                        for(int i = 0; i < FrameViews.Length; i++) {
                            if(FrameViews[i] != null && !FrameViews[i].VerifyClose(-1)) {
                                bVerify = false;
                            }
                        }
                    }
                    // All views agreed, so they are closed before the window itself and the
                    // selection is reset.
                    if(bVerify) {
                        for(int i = 0; FrameViews != null && i < FrameViews.Length; i++) {
                            if(FrameViews[i] != null) {
                                FrameViews[i].Close();
                            }
                        }
                        base.Close();
                        m_nLastSelectIdx = -1;
                        CheckReOpen(arrLastPara);
                        return;
                    }
                }
            }
            // Reached when the index is out of range, the tab is null, or a view refused; the
            // window stays open with its selection kept, but a reopen request is still honoured.
            CheckReOpen(arrLastPara);
        }
        /// <summary>
        /// 检查是否要重新打开UIForType界面
        /// </summary>
        /// <param name="arrLastPara"></param>
        void CheckReOpen(object[] arrLastPara) {
            if(arrLastPara != null && arrLastPara.Length >= 2) {
                if(arrLastPara[0] is bool && (bool)arrLastPara[0]) {
                    E_UIForType uiFor = (E_UIForType)arrLastPara[1];
                    int nTableId = 0, nTemplateId = 0;
                    if(arrLastPara.Length >= 3) {
                        nTableId = (int)arrLastPara[2];
                    }
                    if(arrLastPara.Length >= 4) {
                        nTemplateId = (int)arrLastPara[3];
                    }
                    m_iMoudlePlay.OpenUiForType(uiFor, nTableId, nTemplateId);
                }
            }
        }
        /// <summary>
        /// 切换到UI试图
        /// </summary>
        /// <param name="type"></param>
        /// <returns>-1失败  返回选中的index</returns>
        public int ChangeFrame(E_UIForType type) {
            for(int i = 0; i < m_arrFrames.Length; i++) {
                if(m_arrFrames[i] != null && m_arrFrames[i].eUiType == type) {
                    ChangeFrame(i);
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Switches tabs in a fixed order: check the target, load its currencies, ask the old views
        /// VerifyClose, ask the new views VerifyOpen, close the old views not shared with the
        /// target, open new views not yet showing, then record the index, raise the event and clear
        /// the one-shot parameters.
        /// </summary>
        public bool ChangeFrame(int nSelectIdx)
        {
            if(m_arrFrames == null) {
                return false;
            }
            if(nSelectIdx >= m_arrFrames.Length) {
                return false;
            }
            if(m_arrFrames[nSelectIdx] == null) {
                return false;
            }
            if(m_arrFrames[nSelectIdx].arrFrames == null){
                return false;
            }
            List<UiFrameViewLogic> closeLogic = new List<UiFrameViewLogic>();
            UiFrameViewLogic[] arrShowLogic = m_arrFrames[nSelectIdx].arrFrames;
            // ShowCurrency is set here, before either check, so it reflects nSelectIdx even when
            // the method later returns false.
            m_UiShowCurrency.Clear();
            if(m_arrFrames[nSelectIdx].ltShowCurrency != null) {
                m_UiShowCurrency.AddRange(m_arrFrames[nSelectIdx].ltShowCurrency);
            }
            // Reselecting the current tab makes the old and new arrays the same, so nothing is
            // closed, views already showing are skipped, and the call still returns true and
            // raises the event.
            if(m_nLastSelectIdx != -1 && m_nLastSelectIdx < m_arrFrames.Length && m_arrFrames[m_nLastSelectIdx] != null){
                UiFrameViewLogic[] arrCloseLogic = m_arrFrames[m_nLastSelectIdx].arrFrames;
                // A current tab without views cannot be left.
                if(arrCloseLogic == null){
                    return false;
                }
                bool bVerifyClose = true;
                // VerifyClose receives the target index so a view can accept or refuse depending
                // on where the user is going.
                for(int i = 0; i < arrCloseLogic.Length; i++) {
                    if(!arrCloseLogic[i].VerifyClose(nSelectIdx)) {
                        bVerifyClose = false;
                    }
                }
                if(!bVerifyClose) {
                    return false;
                }
                if(m_arrFrames[nSelectIdx] != null) {
                    // Views present in both tabs as the same instance stay open. For example,
                    // OpenRoleInfo puts one UiRoleInfoLogic in both its first and second tabs, so
                    // switching between them only closes aBagLogic and opens UiRolePropertyLogic.
                    for(int i = 0; i < arrCloseLogic.Length; i++) {
                        bool show = true;
                        for(int j = 0; j < arrShowLogic.Length; j++) {
                            if(arrCloseLogic[i] == arrShowLogic[j]) {
                                show = false;
                            }
                        }
                        if(show) {
                            closeLogic.Add(arrCloseLogic[i]);
                        }
                    }
                }
            }

            // Any new view that refuses aborts the switch before anything has been closed.
            for(int i = 0; i < arrShowLogic.Length; i++){
                if(arrShowLogic[i] != null && !arrShowLogic[i].VerifyOpen()){
                    closeLogic.Clear();
                    return false;
                }
            }
            // Closing happens only after both checks have passed, so a refused switch leaves the
            // old tab fully open.
            for(int i = 0; i < closeLogic.Count; i++) {
                if(closeLogic[i] != null) {
                    closeLogic[i].Close();
                }
            }
            // Parameter priority: the tab's own arrFrameNeedParas, then the one-shot m_ltParas,
            // then none.
            for(int i = 0; i < arrShowLogic.Length; i++)
            {
                if(arrShowLogic[i] != null && !arrShowLogic[i].IsShowing)
                {
                    if(m_arrFrames[nSelectIdx].arrFrameNeedParas != null && m_arrFrames[nSelectIdx].arrFrameNeedParas.Count > 0) {
                        arrShowLogic[i].Open(this, m_arrFrames[nSelectIdx].arrFrameNeedParas.ToArray());
                    }
                    else if(m_ltParas != null && m_ltParas.Count > 0) {
                        arrShowLogic[i].Open(this, m_ltParas.ToArray());
                    }
                    else
                    {
                        arrShowLogic[i].Open(this);
                    }
                }
            }
            // The index is updated before the event so that handlers read the new LastFramIdx.
            m_nLastSelectIdx = nSelectIdx;
            if (EventChangeFrameUpdate != null)
            {
                EventChangeFrameUpdate();
            }
            // One-shot parameters are cleared here so they reach only the first tab opened after
            // they were set.
            if(m_ltParas != null) {
                m_ltParas.Clear();
            }
            return true;
        }
        /// <summary>
        /// Forwards to the external handler, which decides how to switch; the index is boxed into
        /// object.
        /// </summary>
        public bool ChangeToFrame(int nIndex)
        {
            if(EventChangeToFrame != null)
            {
                return EventChangeToFrame(nIndex);
            }
            return false;
        }
        /// <summary>
        /// Appends Paras[1..] to m_ltParas without clearing it first. For example, Paras
        /// {UI_Package, 7, "x"} adds 7 and "x".
        /// </summary>
        void SetupChildPara(){
            if(Paras == null){
                return;
            }
            if(Paras.Length > 1){
                for(int i = 1; i < Paras.Length; i++){
                    m_ltParas.Add(Paras[i]);
                }
            }
        }
        /// <summary>
        /// 设置子界面参数
        /// </summary>
        /// <param name="ltObj"></param>
        public void SetupChildPara(params object[] ltObj){
            m_ltParas.Clear();
            m_ltParas.AddRange(ltObj);
        }
        /// <summary>
        /// 页签类型  打开方式
        /// </summary>
        /// <param name="arrFrames"></param>
        public void OpenByTypeList(CFramePara[] arrFrames)
        {
            if(IsShowing) {
                CloseAndBackupParas();
            }
            m_arrFrames = arrFrames;
            Open();
        }
        /// <summary>
        /// 打开界面  参数ui  背景   TabBtn
        /// </summary>
        /// <param name="arrFrams">FrameView集合</param>
        /// <param name="struiBG">背景</param>
        /// <param name="strBtn">TabBar</param>
        public void OpenDesigner(CFramePara[] arrFrams, string struiBG = null,string strBtn = null)
        {
            if (IsShowing)
            {
                // Close runs before the paths are assigned because Close sets both path fields to
                // null; assigning first would lose them.
                Close();
            }
            m_strBtnPanel = (strBtn == null) ? const_strBtnPanel : strBtn;
            m_strUiBg = (struiBG == null) ? strPathUi : struiBG;
            OpenByTypeList(arrFrams);
        }
        /// <summary>
        /// 依据界面类型填充图标和标题
        /// </summary>
        /// <param name="aFramePara"></param>
        /// <param name="eType"></param>
        public void SetupIconAndTitle(CFramePara aFramePara, E_UIForType eType)
        {
            if(aFramePara != null) {
                if(MoudlePlay.LogicUi == null) {
                    return;
                }
                CMainFuncinfo LogicMaindata = MoudlePlay.LogicUi.GetMainFuncinfo(eType);
                if(LogicMaindata == null) {
                    return;
                }
                MeunButtonData aData = LogicMaindata.MainFuncData;
                if(aData != null) {
                    aFramePara.eUiType = eType;
                    aFramePara.nIconId = aData.c_icon_id;
                    aFramePara.nTitleId = aData.c_name_text_id;
                    aFramePara.nFrameIconId = aData.left_nameId;
                    aFramePara.nFrameSelectIconId = aData.left_name_onId;
                    // Currency ids that map to E_CoinType.None are dropped. When the configuration
                    // lists none, ltShowCurrency is left as it was.
                    if(aData.ltCurrency != null) {
                        aFramePara.ltShowCurrency = new List<E_CoinType>();
                        E_CoinType eCurType = E_CoinType.None;
                        for(int i = 0; i < aData.ltCurrency.Length; i++) {
                            eCurType = CTools.GetCurrencyType(aData.ltCurrency[i]);
                            if(eCurType != E_CoinType.None) {
                                aFramePara.ltShowCurrency.Add(eCurType);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fills the same fields directly from a menu entry. eUiType comes from the entry's
        /// go_serial.eToUiType, so it overwrites any type set earlier, and a null entry leaves
        /// aFramePara untouched.
        /// </summary>
        public void SetupIconAndTitle(CFramePara aFramePara, MeunButtonData aBtn)
        {
            if(aFramePara != null && aBtn != null) {
                aFramePara.eUiType = aBtn.go_serial.eToUiType;
                aFramePara.nIconId = aBtn.c_icon_id;
                aFramePara.nTitleId = aBtn.c_name_text_id;
                aFramePara.nFrameIconId = aBtn.left_nameId;
                aFramePara.nFrameSelectIconId = aBtn.left_name_onId;
                if(aBtn.ltCurrency != null) {
                    aFramePara.ltShowCurrency = new List<E_CoinType>();
                    E_CoinType eCurType = E_CoinType.None;
                    for(int i = 0; i < aBtn.ltCurrency.Length; i++) {
                        eCurType = CTools.GetCurrencyType(aBtn.ltCurrency[i]);
                        if(eCurType != E_CoinType.None) {
                            aFramePara.ltShowCurrency.Add(eCurType);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获取是否打开菜单按钮
        /// </summary>
        /// <param name="eType">界面类型</param>
        /// <param name="aMenuButton">返回配置数据</param>
        /// <returns>返回是否开放</returns>
        public bool IsOpenMenuButton(E_UIForType eType, ref MeunButtonData aMenuButton)
        {
            if(MoudlePlay.LogicUi == null) {
                return false;
            }
            CMainFuncinfo LogicMaindata = MoudlePlay.LogicUi.GetMainFuncinfo(eType);
            if(LogicMaindata == null) {
                return false;
            }
            aMenuButton = LogicMaindata.MainFuncData;
            if(aMenuButton != null)
            {
                if(m_iMoudlePlay.LogicUi.MainFunctionIdList != null)
                {
                    for (int i = 0; i < m_iMoudlePlay.LogicUi.MainFunctionIdList.Count; i++)
                    {
                        if(m_iMoudlePlay.LogicUi.MainFunctionIdList[i].MainFuncId == aMenuButton.iId)
                        {
                            if (m_iMoudlePlay.LogicUi.MainFunctionIdList[i].MainFuncState)
                            {
                                return true;
                            }
                            return false;
                        }
                    }
                }
            }
            else
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same rules as the E_UIForType overload, with the configuration looked up by menu id.
        /// </summary>
        public bool IsOpenMenuButton(int nMenuId, ref MeunButtonData aMenuButton)
        {
            if(MoudlePlay.LogicUi == null) {
                return false;
            }
            CMainFuncinfo LogicMaindata = MoudlePlay.LogicUi.GetMainFuncinfo(nMenuId);
            if(LogicMaindata == null) {
                return false;
            }
            aMenuButton = LogicMaindata.MainFuncData;
            if(aMenuButton != null)
            {
                if(m_iMoudlePlay.LogicUi.MainFunctionIdList != null)
                {
                    for (int i = 0; i < m_iMoudlePlay.LogicUi.MainFunctionIdList.Count; i++)
                    {
                        if(m_iMoudlePlay.LogicUi.MainFunctionIdList[i].MainFuncId == aMenuButton.iId)
                        {
                            if (m_iMoudlePlay.LogicUi.MainFunctionIdList[i].MainFuncState)
                            {
                                return true;
                            }
                            return false;
                        }
                    }
                }
            }
            else
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 依据ButtonID填充标题和图标
        /// </summary>
        /// <param name="aFramePara"></param>
        /// <param name="nBtnId"></param>
        public void SetupIconAndTitle(CFramePara aFramePara, int nBtnId)
        {
            if(aFramePara != null) {
                MeunButtonData aBtnData = null;
                if(MeunButtonData.Dict.TryGetValue(nBtnId, out aBtnData)) {
                    aFramePara.eUiType = aBtnData.go_serial.eToUiType;
                    aFramePara.nIconId = aBtnData.c_icon_id;
                    aFramePara.nTitleId = aBtnData.c_name_text_id;
                    // This sets the frame icon from left_nameId, like the other overloads.
                    aFramePara.nFrameIconId = aBtnData.left_nameId;
                    aFramePara.nFrameSelectIconId = aBtnData.left_name_onId;
                    // Converts the currency ids through GetCurrencyType, which drops unknown
                    // types.
                    aFramePara.ltShowCurrency = aBtnData.ltCurrency != null ? GetCurrencyType(aBtnData.ltCurrency) : null;
                }
            }
        }
        /// <summary>
        /// 获取UI界面的逻辑
        /// </summary>
        /// <param name="eType"></param>
        /// <returns></returns>
        UiFrameViewLogic[] GetFrameArray(E_UIForType eType)
        {
            switch(eType) {
                // These three types all share the module's EquipStrengthenLogic instance.
                case E_UIForType.UI_RoleInfo:
                case E_UIForType.UI_Package:
                case E_UIForType.UI_Strengthen:
                    return GetFrameArray(m_iMoudlePlay.EquipStrengthenLogic);
                case E_UIForType.UI_Refining:
                    return GetFrameArray(m_iMoudlePlay.RefiningLogic);
                case E_UIForType.UI_BlackShop:
                    return GetFrameArray(new UiBlackMarketLogic(m_iMoudlePlay));
                case E_UIForType.UI_Mall:
                    return GetFrameArray(m_iMoudlePlay.UIMallLogic);
                case E_UIForType.UI_Shop:
                    return GetFrameArray(m_iMoudlePlay.ShopLogic);
                case E_UIForType.UI_InterestList:
                    return GetFrameArray(new UISecondJobLogic(m_iMoudlePlay));
                case E_UIForType.UI_InterestCombine:
                    return GetFrameArray(new UiCombineLogic(m_iMoudlePlay, E_CombineType.Combine));
                case E_UIForType.UI_InterestForging:
                    return GetFrameArray(new UiCombineLogic(m_iMoudlePlay, E_CombineType.Forge));
                case E_UIForType.UI_Union:
                    return GetFrameArray(m_iMoudlePlay.UnionMainLogic);
                case E_UIForType.UI_UnionMember:
                    return GetFrameArray(new UiUnionMemberListLogic(m_iMoudlePlay));
                case E_UIForType.UI_UnionBuild:
                    return GetFrameArray(new UiUnionBuildingIntroduceLogic());
                case E_UIForType.UI_UnionTechStudy:
                    return GetFrameArray(m_iMoudlePlay.LogicUnion.UnionTechStudy.UnionTechStudyLogic);
                case E_UIForType.Ui_UnionExchange:
                    return GetFrameArray(m_iMoudlePlay.LogicUnion.CUnionExchange.UnionExchangeLogic);
                case E_UIForType.UI_UnionActive:
                    return GetFrameArray(m_iMoudlePlay.UnionBigActiviteLogic);
                case E_UIForType.UI_BusinessCard:
                    return GetFrameArray(new UiBusinessCardLogic(m_iMoudlePlay));
                case E_UIForType.UI_Image:
                    return GetFrameArray(new UiCheckInfoImageLogic(m_iMoudlePlay));
                case E_UIForType.UI_Equip:
                    return GetFrameArray(new UiCheckInfoEquipLogic(m_iMoudlePlay));
                case E_UIForType.UI_Attribute:
                    return GetFrameArray(new UiCheckInfoPropertyLogic(m_iMoudlePlay));
                case E_UIForType.UI_Skill:
                    return GetFrameArray(m_iMoudlePlay.UiSkillUpgradeLogic);
                case E_UIForType.UI_Hexagrams:
                    return GetFrameArray(m_iMoudlePlay.UiSkillHexagramsLogic);
                case E_UIForType.UI_Talent:
                    return GetFrameArray(m_iMoudlePlay.UiTalentLogic);
                case E_UIForType.UI_Authenticate:
                    return GetFrameArray(new UiAntiqueCollectLogic(m_iMoudlePlay));
                case E_UIForType.Ui_Appraisal:
                    return GetFrameArray(new UiAppraisalWindowLogic(m_iMoudlePlay));
                case E_UIForType.UI_HideTreasure:
                    return GetFrameArray(new UiBuriedTreasureLogic(m_iMoudlePlay));
                case E_UIForType.Ui_MainAchievement:
                    return GetFrameArray(new UiAchievementPandectLogic(m_iMoudlePlay));
                case E_UIForType.Ui_AchievementParam:
                    return GetFrameArray(new UiAchievementShowLogic(m_iMoudlePlay));
                case E_UIForType.Ui_Mount:
                    return GetFrameArray(new UiMountMainLogic(m_iMoudlePlay));
                case E_UIForType.Ui_MountStrength:
                    return GetFrameArray(new UiMountUpgrateLogic(m_iMoudlePlay));
                case E_UIForType.Ui_MountRefit:
                    return GetFrameArray(new UiMountRefitLogic(m_iMoudlePlay));
                case E_UIForType.Ui_MountCombine:
                    return GetFrameArray(new UiMountCombineLogic(m_iMoudlePlay));
                case E_UIForType.Ui_StampCollecting:
                    return GetFrameArray(MoudlePlay.LogicStamp.UIStampLogic);
                case E_UIForType.Ui_DealAntique:
                    return GetFrameArray(new UiDealAntiqueLogic(m_iMoudlePlay));
                case E_UIForType.UI_Jewel:
                    return GetFrameArray(m_iMoudlePlay.PartJewelLogic);
                case E_UIForType.UI_UnionAuction:
                    return GetFrameArray(new UiAuctionTradeLogic(m_iMoudlePlay));
                case E_UIForType.UI_PetMain:
                    return GetFrameArray(MoudlePlay.PetLogic.UIPetMainLogic);
                case E_UIForType.UI_PetBattle:
                    return GetFrameArray(MoudlePlay.PetLogic.UIPetSetUpBattleLogic);
                case E_UIForType.UI_PetResolve:
                    return GetFrameArray(MoudlePlay.PetLogic.UIPetResolveLogic);
                case E_UIForType.UI_PetExtract:
                    return GetFrameArray(MoudlePlay.PetLogic.UIDrawCardLogic);
                case E_UIForType.UI_PetSoul:
                    return GetFrameArray(MoudlePlay.PetLogic.UiPetWarSoulLogic);
                case E_UIForType.UI_PetDispatch:
                    return GetFrameArray(MoudlePlay.PetLogic.UIPetDispatchMainLogic);
                case E_UIForType.UI_JingLian:
                    return GetFrameArray(new UiEquipCombineLogic());
                case E_UIForType.UI_BaiLian:
                    return GetFrameArray(new UiLingzhuangStrengthenLogic());
                case E_UIForType.UI_MountSpirit:
                    return GetFrameArray(new UiMountSpiritAnimalLogic(m_iMoudlePlay));
                case E_UIForType.UI_UNIONSTORE_EXCHANGE:
                    return GetFrameArray(m_iMoudlePlay.LogicUnion.UnionStoreExchangeLogic);
                case E_UIForType.UI_UNIONSTORE_PUTON:
                    return GetFrameArray(m_iMoudlePlay.LogicUnion.UnionStorePutOnLogic);
                case E_UIForType.UI_UNIONSTORE_SELFGOODS:
                    return GetFrameArray(m_iMoudlePlay.LogicUnion.UnionStoreSelfGoodsLogic);
                case E_UIForType.UI_UNIONSTORE_RECORD:
                    return GetFrameArray(m_iMoudlePlay.LogicUnion.UnionStoreRecordLogic);
                case E_UIForType.UI_EquipBreakThrough:
                    return GetFrameArray(new UiEquipBreakThroughLogic(m_iMoudlePlay));
                case E_UIForType.Ui_EquipCollectionWnd:
                    return GetFrameArray(m_iMoudlePlay.LogicCollectionSystem.UiEquipCollectionFieldGuideLogic);
                case E_UIForType.Ui_EquipCollectionDevourWnd:
                    return GetFrameArray(m_iMoudlePlay.LogicCollectionSystem.UiEquipCollectionSystemLogic);
                case E_UIForType.UI_LookStar:
                    return GetFrameArray(m_iMoudlePlay.Logic16Word.UiLookStarUpgradeLogic);
                case E_UIForType.UI_FootMark:
                    return GetFrameArray(m_iMoudlePlay.LogicFootMark.UiFootMarkMainLogic);
                case E_UIForType.UI_FootMarkStrength:
                    return GetFrameArray(m_iMoudlePlay.LogicFootMark.UiFootMarkUpgradeLogic);
                case E_UIForType.UI_NewMouthCardSpecialMain:
                    return GetFrameArray(m_iMoudlePlay.LogicNewMouthCard.UiNewMouthCardSpecialLogic);
                case E_UIForType.UI_NewMouthCardDevelop:
                    return GetFrameArray(m_iMoudlePlay.LogicNewMouthCard.UiNewMouthCardUpradeLogic);
                case E_UIForType.UI_NewMouthCardHelp:
                    return GetFrameArray(m_iMoudlePlay.LogicNewMouthCard.UiNewMouthCardHelpLogic);
                case E_UIForType.UI_MountSpiritStone:
                    return GetFrameArray(new UiMountSpiritStoneLogic(m_iMoudlePlay));
                case E_UIForType.UI_EightDiagram:
                    return GetFrameArray(m_iMoudlePlay.LogicEightDiagram.UiEightDiagramMainLogic);
                case E_UIForType.Ui_16Word:
                    return GetFrameArray(m_iMoudlePlay.Logic16Word.Ui16WordUpgrade);
                default:
                    return null;
            }
        }
        /// <summary>
        /// 获取数组
        /// </summary>
        /// <param name="arrFrams"></param>
        /// <returns></returns>
        UiFrameViewLogic[] GetFrameArray(params UiFrameViewLogic[] arrFrams) {
            return arrFrams;
        }
        /// <summary>
        /// Converts currency ids to coin types and skips any that map to E_CoinType.None; empty
        /// input gives an empty list.
        /// </summary>
        List<E_CoinType> GetCurrencyType(params int[] currencyId) {
            List<E_CoinType> arr = new List<E_CoinType>();
            E_CoinType eCurType = E_CoinType.None;
            for(int i = 0; i < currencyId.Length; i++) {
                eCurType = CTools.GetCurrencyType(currencyId[i]);
                if(eCurType != E_CoinType.None) {
                    arr.Add(eCurType);
                }
            }
            return arr;
        }
        /// <summary>
        /// 打开成就相关界面
        /// </summary>
        public void OpenAchievement()
        {
            E_UIForType[] arrType = new E_UIForType[]{ 
                E_UIForType.Ui_MainAchievement,
                E_UIForType.Ui_AchievementParam,
                E_UIForType.Ui_StampCollecting,};
            GetCanOpenSceneLogic(arrType);
        }
        /// <summary>
        /// Builds one tab per enabled type, in the given order, and opens them. nCount always
        /// equals the index of the tab just added, so disabled types leave no gaps.
        /// </summary>
        CFramePara[] GetCanOpenSceneLogic(params E_UIForType[] arrType)
        {
            List<CFramePara> ltCFrame = new List<CFramePara>();
            MeunButtonData aMenuButton = null;
            int nCount = 0;
            for(int i = 0; i < arrType.Length; i++) {
                if(IsOpenMenuButton(arrType[i], ref aMenuButton)) {
                    ltCFrame.Add(new CFramePara());
                    ltCFrame[nCount].arrFrames = GetFrameArray(arrType[i]);
                    SetupIconAndTitle(ltCFrame[nCount], aMenuButton);
                    nCount++;
                }
            }

            CFramePara[] arrFrames = ltCFrame.ToArray();
            OpenByTypeList(arrFrames);
            return arrFrames;
        }
        /// <summary>
        /// Builds tabs from menu ids. The view type comes from the entry's go_serial.eToUiType, not
        /// from the id, and entries whose configuration is null are skipped even though
        /// IsOpenMenuButton reports them as enabled.
        /// </summary>
        CFramePara[] GetCanOpenSceneLogic(params int[] arrType)
        {
            List<CFramePara> ltCFrame = new List<CFramePara>();
            MeunButtonData aMenuButton = null;
            int nCount = 0;
            for(int i = 0; i < arrType.Length; i++) {
                if(IsOpenMenuButton(arrType[i], ref aMenuButton)) {
                    if(aMenuButton != null) {
                        bool bLifeskillOpen = true;
                        // Profession-detail entries with a non-zero nPara1 become tabs only when
                        // that profession is opened.
                        if(aMenuButton.go_serial.eToUiType == E_UIForType.UI_ProfessionDetail && aMenuButton.go_serial.nPara1 != 0) {
                            bLifeskillOpen = MoudlePlay.ProfessionLogic.IsOpenedProfessions(aMenuButton.go_serial.nPara1);
                        }
                        if(bLifeskillOpen) {
                            ltCFrame.Add(new CFramePara());
                            ltCFrame[nCount].arrFrames = GetFrameArray(aMenuButton.go_serial.eToUiType);
                            SetupIconAndTitle(ltCFrame[nCount], aMenuButton);
                            nCount++;
                        }
                    }
                }
            }
            CFramePara[] arrFrames = ltCFrame.ToArray();
            OpenByTypeList(arrFrames);
            return arrFrames;
        }

        /// <summary>
        /// 打开角色主界面相关
        /// </summary>
        public void OpenRoleInfo() {
            E_UIForType[] arrType = new E_UIForType[] { 
                E_UIForType.UI_RoleInfo,
                E_UIForType.UI_Package,
                E_UIForType.UI_RoleMedal,
                E_UIForType.UI_UnionMedal,
                E_UIForType.UI_EquipFUMO,};
            int[] arrEntranceId = new int[] {
                79000001,    //角色信息
                79000002,    //背包
                79000003,    //战勋
                79000004,    //职勋
                79000005,    //辅魔
            };
            List<CFramePara> ltPara = new List<CFramePara>();
            MeunButtonData aMenuButton = null;

            // The bag logic comes from the module and the role logic is created here. Both receive
            // the window's current Paras before the window opens.
            UiBagLogic aBagLogic = m_iMoudlePlay.UIBagLogic;
            aBagLogic.SetupParas(Paras);
            UiRoleInfoLogic aRoleLogic = new UiRoleInfoLogic(m_iMoudlePlay);
            aRoleLogic.SetupParas(Paras);

            int nCount = 0;
            for (int i = 0; i < arrType.Length; i++) {
                if (IsOpenMenuButton(arrEntranceId[i], ref aMenuButton))
                {
                    ltPara.Add(new CFramePara());
                    switch (arrType[i])
                    {
                        case E_UIForType.UI_RoleInfo:
                            ltPara[nCount].arrFrames = GetFrameArray(aRoleLogic, aBagLogic);
                            break;
                        case E_UIForType.UI_Package:
                            ltPara[nCount].arrFrames = GetFrameArray(aRoleLogic, new UiRolePropertyLogic(m_iMoudlePlay));
                            break;
                        case E_UIForType.UI_RoleMedal:
                            ltPara[nCount].arrFrames = GetFrameArray(new UiMedalMainLogic(m_iMoudlePlay));
                            break;
                        case E_UIForType.UI_UnionMedal:
                            ltPara[nCount].arrFrames = GetFrameArray(new UiUnionMedalMainLogic(m_iMoudlePlay));
                            break;
                        case E_UIForType.UI_EquipFUMO:
                            ltPara[nCount].arrFrames = GetFrameArray(new UiRoleEquipFumoLogic(m_iMoudlePlay));
							break;
                    }
                    // When aMenuButton is non-null, the next call overwrites this eUiType with the
                    // entry's go_serial.eToUiType; the value set here remains only when the
                    // configuration is null.
                    if(ltPara[nCount] != null) {
                        ltPara[nCount].eUiType = arrType[i];
                    }
                    SetupIconAndTitle(ltPara[nCount], aMenuButton);
                    nCount++;
                }
            }
            CFramePara[] arrFrames = ltPara.ToArray();
            OpenByTypeList(arrFrames);

        }
        /// <summary>
        /// 打开装备相关
        /// </summary>
        public void OpenEquip() {
            int[] arrType = new int[] {
                79000045,      //分解
                79000048,      //洗练 
                79000047,      //熔炼
                79000046,      //精炼 
                79000049,      //宝石合成
                79000151,      //装备突破
            };
            GetCanOpenSceneLogic(arrType);
        }
        /// <summary>
        /// 打开商店相关
        /// </summary>
        public void OpenShop() {
            m_eBgType = EBackdropType.Shop;
            int[] arrType = new int[] {
                79000027,     //商城
                79000026,     //造化商店
                79000029      //黑市
            };
            GetCanOpenSceneLogic(arrType);
        }
        /// <summary>
        /// 打开信息查看相关
        /// </summary>
        public void OpenCheckInformation() {
            int[] arrType = new int[] {
                79000070,    //信息
                79000071,    //形象
                79000072,    //装备
                79000073     //属性
            };
            GetCanOpenSceneLogic(arrType);
        }
        /// <summary>
        /// 打开术法相关
        /// </summary>
        public void OpenSkill() {
            int[] arrType = new int[] {
                79000040,    //术法
                79000043,    //卦术
                79000042,    //天赋
                79000041,    //悬赏
                79000044,    //减伤
            };
            GetCanOpenSceneLogic(arrType);
        }
        /// <summary>
        /// Opens a single breakthrough tab when its menu entry is enabled; the backdrop is left as
        /// it is.
        /// </summary>
        public void OpenEquipBreakThrough() {
            int[] arrType = new int[] {
                79000215,   //装备突破
            };
            GetCanOpenSceneLogic(arrType);
        }
        /// <summary>
        /// 打开辨识鉴相关
        /// </summary>
        public void OpenAuthenticate() {
            m_eBgType = EBackdropType.Antique;
            int[] arrType = new int[] {
                79000050,  //辨识
                79000051,  //鉴赏
                79000052,
                79000235,
            };
            GetCanOpenSceneLogic(arrType);

        }
        /// <summary>
        /// 打开坐骑相关界面
        /// </summary>
        public void OpenMount() {
            m_eBgType = EBackdropType.Mount;
            int[] arrType = new int[] {
                79000060,   //坐骑
                79000061,   //进阶
                79000062,   //改造
                79000063,   //合成
                79000064,   //灵兽
                79000273,   //灵石
            };
            GetCanOpenSceneLogic(arrType);
        }

        /// <summary>
        /// Uses the C16Word backdrop.
        /// </summary>
        public void Open16Word()
        {
            m_eBgType = EBackdropType.C16Word;
            int[] arrType = new int[] {
                79000239,     //升级
                79000265,     //16字诀
            };
            GetCanOpenSceneLogic(arrType);
        }

        /// <summary>
        /// 打开君道相关界面
        /// </summary>
        public void OpenUnion() {
            int[] arrType = new int[] {
                79000055,  //君道
                79000059,  //君道建设
                79000216,  //君道活动
                79000056,  //帮派成员
                79000058,  //学习科技
                79000139,  //领脉位
            };
            GetCanOpenSceneLogic(arrType);
        }
        /// <summary>
        /// 打开灵兽相关
        /// </summary>
        public void OpenPet() {
            m_eBgType = EBackdropType.Pet;
            int[] arrType = new int[] {
                79000107,   //灵兽
                79000108,   //出战
                79000110,   //分解
                79000109,   //提取
                79000111,   //战骑
                79000228,   //派遣
            };
            GetCanOpenSceneLogic(arrType);
        }
        /// <summary>
        /// 打开联盟仓库
        /// </summary>
        public void OpenUnionStore() {
            int[] arrType = new int[] {
                79000180,         //联盟捐献
                79000181,         //联盟兑换
                79000182,         //联盟个人物品
                79000183,         //联盟仓库记录
            };
            GetCanOpenSceneLogic(arrType);
        }

        /// <summary>
        /// Builds the equipment collection tabs from two parallel arrays. While the window is
        /// showing, the tabs are handed to delRefreshArrFramePara instead of reopening.
        /// </summary>
        public void OpenCollectionSystem()
        {
            m_eBgType = EBackdropType.EquipCollection;
            E_UIForType[] arrType = new E_UIForType[] {
                E_UIForType.Ui_EquipCollectionWnd,         //装备图鉴
                E_UIForType.Ui_EquipCollectionDevourWnd,   //装备收集
            };
            int[] arrEntranceId = new int[] {
                79000225,  //装备图鉴
                79000226,  //装备收集
            };
            List<CFramePara> ltPara = new List<CFramePara>();
            MeunButtonData aMenuButton = null;

            int nCount = 0;
            for (int i = 0; i < arrType.Length; i++) {
                if (IsOpenMenuButton(arrEntranceId[i], ref aMenuButton))
                {
                    if (aMenuButton != null)
                    {
                        ltPara.Add(new CFramePara());
                        // Both cases resolve the views through GetFrameArray(E_UIForType); other
                        // types leave arrFrames null.
                        switch (arrType[i])
                        {
                            case E_UIForType.Ui_EquipCollectionWnd:
                                ltPara[nCount].arrFrames = GetFrameArray(arrType[i]);
                                break;
                            case E_UIForType.Ui_EquipCollectionDevourWnd:
                                ltPara[nCount].arrFrames = GetFrameArray(arrType[i]);
                                break;
                        }

                        // SetupIconAndTitle on the next line replaces this eUiType with the menu
                        // entry's type when one is configured.
                        if (ltPara[nCount] != null)
                        {
                            ltPara[nCount].eUiType = arrType[i];
                        }
                        SetupIconAndTitle(ltPara[nCount], aMenuButton);
                        nCount++;
                    }
                }
            }
            CFramePara[] arrFrames = ltPara.ToArray();
            if (IsShowing)
            {
                // While showing, every rebuilt tab is labelled Ui_EquipCollectionWnd before the
                // listener receives the array; Open is not run, so the backdrop is not reloaded.
                for (var i=0; i<arrFrames.Length; ++i)
                {
                    arrFrames[i].eUiType = E_UIForType.Ui_EquipCollectionWnd;
                }
                delRefreshArrFramePara?.Invoke(arrFrames);
            }
            else
            {
                OpenByTypeList(arrFrames);
            }
        }
        /// <summary>
        /// 打开星宿相关
        /// </summary>
        public void OpenAstrotech() {
            m_eBgType = EBackdropType.Swallow;
            E_UIForType[] arrType = new E_UIForType[]{ 
                E_UIForType.UI_Astrotech,
                E_UIForType.UI_Saintbeast,};
            int[] arrEntranceId = new int[] {
                79000152,     //星宿
                79000247      //四象
            };
            List<CFramePara> ltPara = new List<CFramePara>();
            MeunButtonData aMenuButton = null;

            UiAstrotechLogic aAstrotechLogic = new UiAstrotechLogic(m_iMoudlePlay);
            int nCount = 0;
            for (int i = 0; i < arrType.Length; i++) {
                if (IsOpenMenuButton(arrEntranceId[i], ref aMenuButton))
                {
                    ltPara.Add(new CFramePara());
                    switch (arrType[i])
                    {
                        case E_UIForType.UI_Astrotech:
                            ltPara[nCount].arrFrames = GetFrameArray(aAstrotechLogic);
                            break;
                        case E_UIForType.UI_Saintbeast:
                            ltPara[nCount].arrFrames = GetFrameArray(new UiSaintbeastMainLogic(m_iMoudlePlay));
                            break;
                    }
                    // SetupIconAndTitle below overwrites this type when the menu entry has
                    // configuration.
                    if(ltPara[nCount] != null) {
                        ltPara[nCount].eUiType = arrType[i];
                    }
                    SetupIconAndTitle(ltPara[nCount], aMenuButton);
                    nCount++;
                }
            }
            CFramePara[] arrFrames = ltPara.ToArray();
            OpenByTypeList(arrFrames);
        }

        /// <summary>
        /// FootMark resolves to the same table id as Swallow in Open.
        /// </summary>
        public void OpenFootMark()
        {
            m_eBgType = EBackdropType.FootMark;
            int[] arrType = new int[] {
                79000245,     //足迹
                79000246,     //足迹升级
            };
            GetCanOpenSceneLogic(arrType);
        }

        /// <summary>
        /// MouthCard resolves to the default table id in Open.
        /// </summary>
        public void OpenNewMouthCard()
        {
            m_eBgType = EBackdropType.MouthCard;
            int[] arrType = new int[] {
                79000260,     //辅魔
                79000261,     //发展
                79000262,     //帮助
            };
            GetCanOpenSceneLogic(arrType);
        }

        /// <summary>
        /// Expects objParam[0] to be a List&lt;int&gt; of {systemId, templateId, ...} with at least
        /// two entries. For example, {3, 11, 12} builds tabs for templates 11 and 12 of system 3; a
        /// wrong type, too few entries, or a non-positive systemId is logged and ignored.
        /// </summary>
        public void OpenTemplateFunc(params object[] objParam)
        {
            if (objParam == null || objParam.Length < 1)
            {
                BLog.E("open template func error!!! objParam is Null");
                return;
            }
            var objs = objParam[0] as List<int>;
            if (objs == null || objs.Count <= 1)
            {
                BLog.E("open template func error!!! objs is Null");
                return;
            }

            int systemId = objs[0];
            var templateIds = new List<int>();
            for (int i = 1; i < objs.Count; i++)
            {
                templateIds.Add(objs[i]);
            }
            if (systemId <= 0 || templateIds.Count <= 0)
            {
                BLog.E("open template func error: phase para error!!!");
                return;
            }
            // The backdrop type is set before any tab is built, so Open uses the template backdrop
            // id chosen in the loop.
            m_eBgType = EBackdropType.Template;

            /*  开启form 配置  */
            int nPara = 0;
            var meun = null as MeunButtonData;
            var funcTemplateData = null as FuncTemplateData;
            var cParamList = new List<CFramePara>();
            // nPara advances only when a tab is kept, so it always indexes the tab just added to
            // cParamList.
            for (int i = 0; i < templateIds.Count; i++)
            {
                if(!FuncTemplateData.Dict.TryGetValue(templateIds[i], out funcTemplateData)) {
                    continue;
                }
                int templateId = templateIds[i];

                // Recorded before the menu and function checks, so the last template found in the
                // table sets the backdrop even if it is skipped later.
                m_eTemplateBGId = funcTemplateData.nbgId;

                if(!MeunButtonData.Dict.TryGetValue(funcTemplateData.nConstruction_function_id, out meun)) {
                    continue;
                }
                
                var funcData = MoudlePlay.LogicTemplateSys.GetFuncInfoById(systemId, templateId);
                if (funcData == null)
                {
                    BLog.E("get function data fail, with id systemId: " + systemId + " functionId: " + templateId);
                    continue;
                }
                // A tab is added before the type switch; the default case removes it again so
                // unknown types leave no entry.
                cParamList.Add(new CFramePara());
                switch (funcData.eType) {
                    case E_FuncTemplateType.Strength:
                        var strengthLogic = new UiStrengthFuncTemplateLogic();
                        // The strength view receives {systemId, templateId} both here and through
                        // arrFrameNeedParas, which ChangeFrame passes when it opens the view.
                        strengthLogic.SetupParas(new object[] { systemId, templateId });
                        cParamList[nPara].arrFrames = GetFrameArray(strengthLogic);
                        cParamList[nPara].arrFrameNeedParas = new List<object>() { systemId, templateId };
                        break;
                    case E_FuncTemplateType.Swallow:
                        var devourLogic = new UiDevourFuncTemplateLogic(MoudlePlay);
                        // The devour and inlay views get their ids only through arrFrameNeedParas
                        // when ChangeFrame opens them.
                        cParamList[nPara].arrFrames = GetFrameArray(devourLogic);
                        cParamList[nPara].arrFrameNeedParas = new List<object>() { systemId, templateId };
                        break;
                    case E_FuncTemplateType.Inaly:
                        var consortLogic = new UiInlayFuncTemplateLogic(MoudlePlay);
                        cParamList[nPara].arrFrames = GetFrameArray(consortLogic);
                        cParamList[nPara].arrFrameNeedParas = new List<object>() { systemId, templateId };
                        break;
                    default:
                        BLog.E("function type error: " + funcData.eType);
                        cParamList.RemoveAt(cParamList.Count - 1);
                        continue;
                }

                SetupIconAndTitle(cParamList[nPara], meun);
                nPara++;
            }

            CFramePara[] arrFrames = cParamList.ToArray();
            // While showing, the tabs go to the listener without running Open, so the backdrop is
            // not reloaded until the next open.
            if (IsShowing) {
                delRefreshArrFramePara?.Invoke(arrFrames);
            }
            else {
                OpenByTypeList(arrFrames);
            }
        }

        /// <summary>
        /// Reports that this window occupies the whole scene.
        /// </summary>
        public override bool FullScene()
        {
            return true;
        }
    }
}
