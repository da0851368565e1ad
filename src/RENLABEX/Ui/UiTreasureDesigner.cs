/*
 * Drives the treasure chapter window by showing the current chapter's antique, fengshui progress
 * and collection totals, and by loading a right-hand page whose item clicks go to the logic. Init
 * takes the UiTreasureLogic, subscribes to role, antique and instance events, and wires the click
 * handlers. ShowFinished fills the antique block, hides the antique texture until a timer fires,
 * and refreshes the fengshui and collection figures. Later events refresh only the affected part.
 * Release undoes the same subscriptions, stops the timer and releases the page panel and the
 * effect.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor()]
    public class UiTreasureDesigner : NGUIDesignerBase
    {
        [SerializeField][Tooltip("古董部分根节点")]private GameObject antiqueRoot;
        [SerializeField][Tooltip("古董图片")]private UITexture antiqueTexture;
        [SerializeField][Tooltip("古董名称文本")]private UILabel antiqueNameLabel;
        [SerializeField][Tooltip("古董名称文本图片")]private UISprite antiqueNameIcon;
        [SerializeField][Tooltip("古董价值显示")]private UILabel antiqueValueLabel;
        [SerializeField][Tooltip("古董描述")]private UILabel descLabel;
        [SerializeField][Tooltip("古董套装文本")]private UILabel antiqueGroupNumLabel;
        [SerializeField][Tooltip("古董状态图片")]private UISprite antiqueStateIcon;
        [SerializeField][Tooltip("古董状态部分")]private GameObject antiqueStateObj;
        [SerializeField][Tooltip("古董收藏战力")]private UILabel antiqueCollectPower;
        [SerializeField][Tooltip("古董收藏描述")]private UILabel antiqueCollectProgressDesc;
        [SerializeField][Tooltip("古董收藏进度")]private UILabel antiqueCollectProgressLabel;
        [SerializeField][Tooltip("古董收藏进度条")]private UIProgressBar antiqueCollectProgress;
        [SerializeField][Tooltip("风水师进度条")]private UIProgressBar fengshuiProgressBar;
        [SerializeField][Tooltip("风水师等级")]private UILabel fengshuiLevel;
        [SerializeField][Tooltip("风水师战力")]private UILabel fengshuiPower;
        [Header("右侧部分挂点")]
        [SerializeField][Tooltip("右边部分子项挂点")]private Transform rightHook;
        [Header("事件挂点")]
        [SerializeField][Tooltip("点击关闭")]private GameObject clickClose;
        [SerializeField][Tooltip("点击古董")]private GameObject clickAntique;
        [SerializeField][Tooltip("风水帮助按钮")]private GameObject fengshuiTipsBtn;
        [SerializeField][Tooltip("点击跳过特效")]private GameObject clickCloseEffect;
        [Header("特效挂点")]
        [SerializeField][Tooltip("古董特效挂点")]private UiEffectLoadPanel antiqueEffectHook;
        [Header("参数配置")]
        [SerializeField][Tooltip("特效播放时间")]private float uiShowTime = 1.5f;

        private UiTreasureLogic m_logic;//逻辑脚本
        /// <summary>
        /// Used only as the owner key for TimeCallBack, so StopAllSelf cancels this panel's delayed
        /// callbacks and no others.
        /// </summary>
        private object timeEffObj = new object();//特效定时器值
        private UiTreasurePagePanel pagePanel;//右侧页面
        /// <summary>
        /// Overwritten by each RefreshFengShuiInfo with the current level's pairs: the key is a
        /// property type id and the value is a multiplier.
        /// </summary>
        private System.Collections.Generic.KeyValuePair<int, int>[] fengshuiProps;//风水属性

        public override void Init()
        {
            // Every later method dereferences m_logic without a check, so this designer must be
            // driven by a UiTreasureLogic.
            m_logic = UiLogic as UiTreasureLogic;

            // If role info already exists, the fengshui handler is hooked now; otherwise
            // OnRoleInfoInit adds the same hook later and refreshes once.
            if (m_logic.MoudlePlay.RoleInfo != null)
            {
                m_logic.MoudlePlay.RoleInfo.EventRoleFengShuiExpOrLevelUpdate += OnFengShuiExpOrLevelUpdate;
            }
            else
            {
                m_logic.MoudlePlay.EventRoleInfoInit += OnRoleInfoInit;
            }
            m_logic.MoudlePlay.LogicAntique.EventCollectAntique += OnCollectAntique;
            // Both instance events share one handler, which does nothing until LoadRightPanel has
            // created the page panel.
            m_logic.MoudlePlay.InstanceLogic.EventInstanceBoxRedPoint += RefreshPagePanelRedPoint;
            m_logic.MoudlePlay.InstanceLogic.EventInstanceGetFirstRewardRefresh += RefreshPagePanelRedPoint;

            ToolsForUI.AddClickEvent(clickClose, OnClickClose);
            ToolsForUI.AddClickEvent(clickAntique, OnClickAntique);
            ToolsForUI.AddClickEvent(clickCloseEffect, OnClickCloseEffect);
            ToolsForUI.AddClickEvent(fengshuiTipsBtn, OnClickFengshuiTips);
            base.Init();
        }

        /// <summary>
        /// The stage info and theme id are ignored, because any collection change recomputes the
        /// totals over the whole chapter.
        /// </summary>
        private void OnCollectAntique(CAntiqueCollectionStageInfo info,int nThemeId = 0)
        {
            RefreshAntiqueInfo();
        }

        private void OnClickFengshuiTips(GameObject go)
        {
            m_logic.MoudlePlay.LogicTreasure.FengshuiDetailLogic.Open();
        }

        private void OnClickAntique(GameObject go)
        {          
            // An antique_id of 0 makes the click do nothing.
            if (m_logic.CurChapterData.antique_id != 0)
            {            
                // If the collect logic is absent or rejects the key of treasure_show_id, a notice
                // is shown and the window is not opened.
                if (m_logic.MoudlePlay.UiAntiqueCollectLogic == null || !m_logic.MoudlePlay.UiAntiqueCollectLogic.IsCanShowThemeByCollectId(m_logic.CurChapterData.treasure_show_id.Key))
                {
                    m_logic.MoudlePlay.ShowNotice(90160002);
                    return;
                }
                // Both halves of treasure_show_id are passed to the antique window as its open
                // parameters.
                m_logic.MoudlePlay.OpenFunction(E_UIForType.AntiqueWindow , new int[]{m_logic.CurChapterData.treasure_show_id.Key , m_logic.CurChapterData.treasure_show_id.Value});
            }
        }


        /// <summary>
        /// Release removes this handler and the fengshui handler, so this late subscription is
        /// undone as well.
        /// </summary>
        private void OnRoleInfoInit()
        {
            m_logic.MoudlePlay.RoleInfo.EventRoleFengShuiExpOrLevelUpdate += OnFengShuiExpOrLevelUpdate;
            RefreshFengShuiInfo();
        }

        private void OnFengShuiExpOrLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            RefreshFengShuiInfo();
        }

        /// <summary>
        /// Sends a page item click to the logic method for its type, passing the item's parameter;
        /// a type with no case is ignored.
        /// </summary>
        private void OnClickTreasureItem(TreasureDataType type , int param)
        {
            switch (type)
            {
                case TreasureDataType.WorldBoss:
                    m_logic.ExecuteWorldBoss(param);
                    break;
                case TreasureDataType.FindCollarBone:
                    m_logic.ExecuteFindAcupoint(param);
                    break;
                case TreasureDataType.Instance:
                    m_logic.ExecuteInstance(param);
                    break;
                case TreasureDataType.Shovel:
                    m_logic.ExecuteShovel(param);
                    break;
            }
        }

        public override void ShowFinished()
        {
            if (antiqueRoot != null)
            {
                // The root follows antiqueHas, and the whole antique block below runs only when it
                // is true.
                antiqueRoot.SetActive(m_logic.antiqueHas);
            }

            //古董图片
            if (m_logic.antiqueHas)
            {
                if (antiqueTexture != null)
                {
                     SetTexture(antiqueTexture, m_logic.antiqueImageId);
                    if (antiqueTexture != null)
                    {
                        antiqueTexture.MakePixelPerfect();                        
                        // MakePixelPerfect first resets the widget to the texture's native size,
                        // then the uniform scale applies; for example, a 256x256 image with
                        // antiqueScale 0.5 appears at 128x128.
                        antiqueTexture.transform.localScale = new Vector3(m_logic.antiqueScale, m_logic.antiqueScale, m_logic.antiqueScale);
                    }
                }

                //古董名称
                if (antiqueNameLabel != null)
                {
                    antiqueNameLabel.text = CTools.GetTextByStrID ( m_logic.antiqueNameId);
                }
                SetIcon(antiqueNameIcon,m_logic.antiqueNameIconId);

                //古董价值
                if (antiqueValueLabel != null)
                {
                    // The coin value is formatted into text id 90099651.
                    antiqueValueLabel.text = CTools.GetTextByStrID(90099651,m_logic.antiqueCoins);
                }
                //古董描述
                if (descLabel != null)
                {
                    descLabel.text = CTools.GetTextByStrID(m_logic.antiqueDescId);
                }

                //古董套装描述
                if (antiqueGroupNumLabel != null)
                {
                    antiqueGroupNumLabel.text = string.Empty;
                }

                //古董收藏描述
                if (antiqueCollectProgressDesc != null)
                {
                    antiqueCollectProgressDesc.text = m_logic.CurChapterData.chapter_level_2_txt;
                }

                if (antiqueStateIcon != null)
                {
                    // Existing collection info for the show id hides antiqueStateObj and sets icon
                    // 91202887; no info shows the object and sets icon 91202888.
                    CAntiqueItemInfo info = m_logic.MoudlePlay.LogicAntique.GetAntiqueCollectionInfo(m_logic.CurChapterData.treasure_show_id.Key, m_logic.CurChapterData.treasure_show_id.Value);
                    if (info != null)
                    {
                        if (antiqueStateObj != null)
                        {
                            antiqueStateObj.SetActive(false);
                        }
                        SetIcon(antiqueStateIcon, 91202887);
                    }
                    else
                    {
                        if (antiqueStateObj != null)
                        {
                            antiqueStateObj.SetActive(true);
                        }
                        SetIcon(antiqueStateIcon, 91202888);
                    }
                }

                if (antiqueEffectHook != null)
                {
                    // The effect starts at once while the texture is hidden, and the timer shows
                    // it after uiShowTime seconds (1.5 by default), unless OnClickCloseEffect
                    // shows it sooner.
                    antiqueEffectHook.SetEffectIdAndParent(m_logic.antiqueEffId);
                }

                if (antiqueTexture != null)
                {
                    antiqueTexture.gameObject.SetActive(false);
                }

                TimeCallBack.BeginForNormalCallBack(timeEffObj, uiShowTime, (obj) =>
                {
                    if (antiqueTexture != null)
                    {
                        antiqueTexture.gameObject.SetActive(true);
                    }
                });
            }

            // Fengshui and collection figures refresh whether or not the chapter has an antique.
            RefreshFengShuiInfo();

            //辅助UI
            LoadRightPanel(m_logic.CurChapterData.template);

            RefreshAntiqueInfo();
            base.ShowFinished();
        }

        /// <summary>
        /// Sums the chapter's collection theme ids and skips any theme the antique logic does not
        /// return. For example, themes with 4 and 6 achievements, of which 3 and 6 are finished,
        /// give a bar value of 0.6 and the label "9/15". Power adds only the value written to the
        /// last ref argument, and baseArr2 is discarded.
        /// </summary>
        private void RefreshAntiqueInfo()
        {
  
            float FightPower = 0;       
            int allNum = 0;
            int finishNum = 0;       

            CAntiqueCollectThemeInfo themeinfo = null;

            for (int i = 0; i < m_logic.CurChapterData.collection.Length; i++)
            {
                themeinfo = m_logic.MoudlePlay.LogicAntique.GetAntiqueCAntiqueCollectionStage(m_logic.CurChapterData.collection[i]);
                if (themeinfo != null)
                {
                    float baseArr = 0;
                    float baseArr2 = 0;
                    allNum += themeinfo.Template.arrAchievementIds.Length;
                    finishNum += themeinfo.GetCollectFinishNum();
                    m_logic.MoudlePlay.LogicAntique.GetThemeFightPower(themeinfo, themeinfo.GetCollectFinishNum(),ref baseArr2,ref baseArr);
                    FightPower += baseArr;
                }
            }

            if (antiqueCollectPower != null)
            {
                // The cast truncates the float power toward zero, so 123.9 shows as "123".
                antiqueCollectPower.text = ((int)FightPower).ToString();
            }

            if (antiqueCollectProgress != null)
            {
                antiqueCollectProgress.value = ((float)finishNum / (float)allNum);
            }

            if (antiqueCollectProgressLabel != null)
            {
                antiqueCollectProgressLabel.text = finishNum.ToString() + "/" + allNum.ToString();
            }
        }

        private void OnClickCloseEffect(GameObject go)
        {
            // The pending timer is stopped first, so its callback cannot fire after the texture
            // has been shown here; then the page panel is told to cut its own effects.
            TimeCallBack.StopAllSelf(timeEffObj);
            if (antiqueTexture != null)
            {
                antiqueTexture.gameObject.SetActive(true);
            }

            if (pagePanel != null)
            {
                pagePanel.CloseEffect();
            }
        }

        public override void Release()
        {
            // The timer is stopped so its callback cannot touch the texture after release.
            TimeCallBack.StopAllSelf(timeEffObj);

            if (m_logic.MoudlePlay.RoleInfo != null)
            {
                m_logic.MoudlePlay.RoleInfo.EventRoleFengShuiExpOrLevelUpdate -= OnFengShuiExpOrLevelUpdate;
            }
            // This runs unconditionally, because removing a delegate that was never added leaves
            // the event unchanged.
            m_logic.MoudlePlay.EventRoleInfoInit -= OnRoleInfoInit;
            m_logic.MoudlePlay.LogicAntique.EventCollectAntique -= OnCollectAntique;
            m_logic.MoudlePlay.InstanceLogic.EventInstanceBoxRedPoint -= RefreshPagePanelRedPoint;
            m_logic.MoudlePlay.InstanceLogic.EventInstanceGetFirstRewardRefresh -= RefreshPagePanelRedPoint;

            if (pagePanel != null)
            {
                // The page is released before the logic removes its object. Clearing the reference
                // lets LoadRightPanel load a fresh page.
                pagePanel.Release();
                m_logic.RemovePanel(pagePanel.gameObject);
                pagePanel = null;
            }

            // The fengshui detail window opened from this panel is closed with it.
            if (m_logic.MoudlePlay.LogicTreasure.FengshuiDetailLogic.IsShowing)
            {
                m_logic.MoudlePlay.LogicTreasure.FengshuiDetailLogic.Close();
            }

            if (antiqueEffectHook != null)
            {
                antiqueEffectHook.Release();
            }

            base.Release();
        }

        /// <summary>
        /// Does nothing while RoleInfo is null. Power is the sum of multiplier times career value
        /// for each prop whose type id is in PropertyData.Dict, and unknown ids are skipped. For
        /// example, pairs (1,10) and (2,5) with career values 2 and 3 give 10*2 + 5*3 = 35. The bar
        /// is curExp over the level's exp, so 30 of 120 gives 0.25.
        /// </summary>
        private void RefreshFengShuiInfo()
        {
            if (m_logic.MoudlePlay.RoleInfo != null)
            {
                int curExp = m_logic.MoudlePlay.RoleInfo.FengShuiExp;
                int lev = m_logic.MoudlePlay.RoleInfo.FengShuiLevel;
                int maxExp = 0;
                float power = 0;

                FengShuiData data = FengShuiData.GetFengshuiData(lev);
                if (data != null)
                {
                    maxExp = data.exp;                                 
                    fengshuiProps = data.prop;
                    int carrerId = m_logic.MoudlePlay.RoleInfo.CareerType;

                    for (int i = 0; i < fengshuiProps.Length; i++)
                    {
                        int typeId = fengshuiProps[i].Key;
                        int valueRatio = fengshuiProps[i].Value;
                        PropertyData prop;
                        if (PropertyData.Dict.TryGetValue(typeId, out prop))
                        {
                            power += valueRatio * prop.GetValueByCareer(carrerId);
                        }
                    }
                }

                if (fengshuiProgressBar != null)
                {
                    fengshuiProgressBar.value = (float)curExp / (float)maxExp;
                }

                if (fengshuiLevel != null)
                {
                    // Level and power are formatted into text ids 90099588 and 90099589.
                    fengshuiLevel.text = CTools.GetTextByStrID(90099588, lev);
                }
                if (fengshuiPower != null)
                {
                    fengshuiPower.text = CTools.GetTextByStrID(90099589, power);
                }
            }
        }

        private void OnClickInstanceBtn(GameObject go)
        {
            m_logic.ExecuteInstance(0);
        }

        private void OnClickWorldBossBtn(GameObject go)
        {
            m_logic.ExecuteInstance(-1);
        }

        private void OnClickFindAcupointBtn(GameObject go)
        {
            m_logic.ExecuteInstance(1);
        }

        private void OnClickShovelBtn(GameObject go)
        {
            m_logic.ExecuteShovel(-1);
        }

        private void OnClickClose(GameObject go)
        {
            m_logic.Close();
        }

        /// <summary>
        /// Loads the page only while none exists, so repeat calls do nothing until Release clears
        /// it. Templates 1 to 3 select their prefab, and any other value falls back to Model1. The
        /// prefab is parented under rightHook. Item clicks are hooked only if the loaded object
        /// carries a UiTreasurePagePanel.
        /// </summary>
        public void LoadRightPanel(int type)
        {
            if (pagePanel == null)
            {
                string path = string.Empty;
                switch (type)
                {
                    case 1:
                        path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/Chapter_Model1.prefab";
                        break;
                    case 2:
                        path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/Chapter_Model2.prefab";
                        break;
                    case 3:
                        path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/Chapter_Model3.prefab";
                        break;
                    default:
                        path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/Chapter_Model1.prefab";
                        break;
                }
                GameObject go = UiLogic.AddPanelWithPathAndLoacalData(path, rightHook);
                if (go != null)
                {
                    pagePanel = (UiTreasurePagePanel)go.GetComponent(typeof(UiTreasurePagePanel));
                    if (pagePanel != null)
                    {
                        pagePanel.OnClickItem += OnClickTreasureItem;
                    }
                }
            }
        }

        /// <summary>
        /// Handler for both instance red-point events, which asks the loaded page to refresh its
        /// items.
        /// </summary>
        private void RefreshPagePanelRedPoint()
        {
            if (pagePanel != null)
            {
                pagePanel.RefreshItemsPanelRedPoint();
            }
        }
    }
}
