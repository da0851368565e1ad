/*
 * Provides shared helpers for secondary UI panels: it loads icons, textures and effects, opens and
 * closes the panel with tweens, and manages a blurred click-off background. Icons and textures
 * usually come from a numeric SourceData id, which is resolved to an asset path. UiLogic then
 * loads that path asynchronously, and each callback discards stale results. Init resets the enter
 * tweens, builds the background and starts the effects. ShowFinished then plays the tweens
 * forward. Release destroys downloaded textures, tears down the background and effects, and stops
 * any pending delayed close.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using static RENLABEX.Ui.BomberUiLogicBase;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 基础界面，如果非顶层菜单界面则需要基础这个
    /// </summary>
    public class NGUIPanelBase : BomberUIDesignerBase
    {
        /// <summary>
        /// Callback passed to SetIcon; it receives the sprite only after a two-part path's atlas
        /// has loaded and been assigned.
        /// </summary>
        public delegate void DelegateLoadFinish(UISprite aUISprite);
        /// <summary>
        /// Selects which pet-quality visual SetPetQuality writes: a name background, a tinted
        /// background, or a large or small quality icon.
        /// </summary>
        public enum E_PetQualityState
        {
            None,
            NameBg,
            Bg,
            QualityIcon,
            QualitySmallIcon
        }
        //=================================Public========================================//
        #region  引用注入

        [SerializeField, Header("动画的挂点 会找到这个物体上的所有UiTween")]
        protected UITweener[] m_arrTweener;
        /// <summary>
        /// Read only by ClickMyBack in Color background mode: when set, the tweens run in reverse
        /// and the panel closes after a delay instead of at once.
        /// </summary>
        [SerializeField, Header("是否点击空白区域播放结束动画")]
        protected bool m_bPlayEndAnimate;
        /// <summary>
        /// Init gives each entry this panel's UiLogic and initialises it with its effect switched
        /// on. Release releases each one.
        /// </summary>
        [SerializeField, Header("界面打开的时候需要显示的特效挂点")]
        protected UiEffectLoadPanel[] m_arrUiEffect;
        /// <summary>
        /// Forwarded as a whole to a designer by AddUiPanelByDesigner and RemoveUiPanelByDesigner.
        /// </summary>
        public UIPanel[] m_arrUIPanel;
        #endregion
        //=================================private========================================//
        private List<UITweener> m_arrPlayTween;
        /// <summary>
        /// Built lazily on first read and then cached. When no tweener anchors are assigned it
        /// stays null, so every caller checks for null before using Count.
        /// </summary>
        protected List<UITweener> ArrTweener
        {
            get
            {
                if (m_arrPlayTween == null)
                {
                    if (null != m_arrTweener && m_arrTweener.Length > 0)
                    {
                        InitTweenerList();
                    }
                }
                return m_arrPlayTween;
            }
        }
        /// <summary>
        /// Rebuilds m_arrPlayTween from the assigned anchors. It reuses and clears the existing
        /// list, so calling it again does not leave stale entries.
        /// </summary>
        private void InitTweenerList()
        {
            if (null == m_arrTweener || m_arrTweener.Length == 0) return;
            if (null == m_arrPlayTween)
            {
                m_arrPlayTween = new List<UITweener>();
            }
            else
            {
                m_arrPlayTween.Clear();
            }
            UITweener[] tweens = null;
            for (int i = 0; i < m_arrTweener.Length; i++)
            {
                if (null != m_arrTweener[i])
                {
                    // Collects every UITweener on the anchor's GameObject, not only the referenced
                    // component. One anchor with a position tween and an alpha tween therefore
                    // adds both.
                    tweens = m_arrTweener[i].gameObject.GetComponents<UITweener>();
                    if (null != tweens)
                    {
                        for (int j = 0; j < tweens.Length; j++)
                        {
                            // Two anchors can sit on the same GameObject and return the same
                            // components. The IndexOf check adds each tweener once, so none is
                            // reset or played twice.
                            if (m_arrPlayTween.IndexOf(tweens[j]) == -1)
                            {
                                m_arrPlayTween.Add(tweens[j]);
                            }
                        }
                    }
                }
            }
        }
        // 设置贴图
        public bool SetTexture(UITexture texture, RENLABEX.Data.SourceData data)
        {
            // Overload taking a SourceData row; it forwards the row's SourcePath to the string
            // overload.
            if (null == texture || null == data)
            {
                return false;
            }
            SetTexture(texture, data.SourcePath);
            return true;
        }
        // 设置贴图
        public bool SetTexture(UITexture texture, string dataPath, bool bRestoreInitialSize = false)
        {
            // Returns false without loading when there is no target, no path or no UiLogic. A true
            // result means only that the load was requested, not that the texture is set yet.
            if (null == texture || string.IsNullOrEmpty(dataPath) || null == UiLogic)
            {
                return false;
            }

            // The asset arrives asynchronously. Only the most recently requested path is applied
            // to each UITexture, so an older load finishing later is dropped.
            m_dicTextureRequestPath[texture] = dataPath;
            // Runs when UiLogic delivers the asset. The asset is cast to Texture, so a non-texture
            // object leaves mainTexture null.
            BomberUiLogicBase.DelegateAssetLoaded aDA = (strPath, objTexture) =>
            {
                string strLatestPath;
                if (m_dicTextureRequestPath.TryGetValue(texture, out strLatestPath) && strLatestPath != dataPath)
                {
                    return;
                }
                texture.mainTexture = objTexture as Texture;
                // With bRestoreInitialSize, the widget takes the texture's pixel size; a 256x128
                // texture makes the widget 256 by 128.
                if (bRestoreInitialSize && null != texture.mainTexture)
                {
                    texture.width = texture.mainTexture.width;
                    texture.height = texture.mainTexture.height ;
                }
            };
            UiLogic.GetAsset(dataPath, aDA);
            return true;
        }//end SetTexture
        //设置贴图通过字符串
        public bool DownLoadTheTexture(UITexture texture, string dataPath, bool bRestoreInitialSize = false)
        {
            // Accepts either a numeric SourceData id or a download address in the same string
            // parameter.
            if (null == texture || string.IsNullOrEmpty(dataPath) || null == UiLogic)
            {
                return false;
            }
            int SourceID;
            // A string that parses as an int is treated as a SourceData id, so "1234" goes through
            // SetTexture(texture, 1234) and is not downloaded.
            if (Int32.TryParse(dataPath, out SourceID))
            {
                return SetTexture(texture, SourceID);
            }
            else
            {
                //直接进行下载的操作和实际用的操作类似||仍然是以原始大小为基准
                System.Action<Texture2D> action = (Texture2D t) =>
                {
                    // The callback can fire after the panel is torn down. The downloaded texture
                    // is always recorded for cleanup, and this check skips assignment when the
                    // UITexture is gone.
                    // Every texture delivered here is kept so Release can destroy it. The
                    // Contains check stops the same instance being destroyed twice when a
                    // download is reused.
                    if (!allTheTexture2Ds_downland.Contains(t))
                    {
                        allTheTexture2Ds_downland.Add(t);
                    }
                    if (texture != null && texture.gameObject != null)
                    {
                        texture.mainTexture = t;
                        if (bRestoreInitialSize && null != texture.mainTexture)
                        {
                            texture.width = texture.mainTexture.width;
                            texture.height = texture.mainTexture.height;
                        }
                    }
                };
                // Any other string is handed to the downloader, and the lambda above assigns the
                // result when it arrives.
                DownLoadThePic.Instance.DownloadPhoto(dataPath, action);
                return true;
            }
        }
        //载图完成的数组
        private List<Texture2D> allTheTexture2Ds_downland = new List<Texture2D>() { };
        // 每个贴图最后请求的路径
        private Dictionary<UITexture, string> m_dicTextureRequestPath = new Dictionary<UITexture, string>();
        // 设置贴图
        public bool SetTexture(UITexture texture, int dataID, bool bRestoreInitialSize = false)
        {
            // Resolves a SourceData id to its path and returns false for an unknown id before any
            // load starts.
            if (null == texture)
            {
                return false;
            }

            RENLABEX.Data.SourceData aData = null;
            if (!RENLABEX.Data.SourceData.Dict.TryGetValue(dataID, out aData))
            {
                return false;
            }

            return SetTexture(texture, aData.SourcePath, bRestoreInitialSize);
        }//end SetTexture

        /// <summary>
        /// Read-only access to the inherited strTypeName field.
        /// </summary>
        public string StrTypeName
        {
            get
            {
                return strTypeName;
            }
        }

        #region Common
        // 设置图标
        public bool SetIcon(UISprite aUISprite, int nSourceDataId, DelegateLoadFinish dl = null, bool bSetDefault = false)
        {
            // Resolves a SourceData id to its SourcePath and forwards it to the string overload.
            // It fails when the id is unknown, the row is null or the path is empty.
            if (null == aUISprite)
            {
                return false;
            }

            if (!RENLABEX.Data.SourceData.Dict.ContainsKey(nSourceDataId))
            {
                return false;
            }
            RENLABEX.Data.SourceData aData = RENLABEX.Data.SourceData.Dict[nSourceDataId];
            if (null == aData)
            {
                return false;
            }

            if (string.IsNullOrEmpty(aData.SourcePath))
            {
                return false;
            }

            return SetIcon(aUISprite, aData.SourcePath, dl, bSetDefault);
        }

        /// <summary>
        /// LoadKey is the caller's own flag and makes a second call a no-op until RemoveUiEffect
        /// clears it. The effect is loaded only when the id exists in SourceData.
        /// </summary>
        public void LoadUiEffect(int EffectID, Transform trans, ref bool LoadKey)
        {
            if (!LoadKey && RENLABEX.Data.SourceData.Dict.ContainsKey(EffectID))
            {
                RENLABEX.Engine.ResourceManager.DelegateResourceLoaded aDRL = (string strResourcePath, UnityEngine.Object objResource) =>
                {
                    if (null != objResource)
                    {
                        // The pooled instance is created as a child of trans, so RemoveUiEffect
                        // can later find it by walking trans's children.
                        Transform petGo = RENLABEX.Engine.ResourceManager.Instance.GetPooled(strResourcePath, RENLABEX.Engine.ResourceManager.E_ResourceTag.None, Vector3.zero, Quaternion.identity, trans);
                        if (null != petGo)
                        {
                            GameObject effectGo = petGo.gameObject;
                            // Matches the effect's layer to its parent's, so the effect is drawn
                            // by the same camera as the panel.
                            RENLABEX.Engine.CEngineTools.ChangeLayer(petGo, trans.gameObject.layer);
                            effectGo.transform.localScale = Vector3.one;
                            effectGo.transform.localPosition = Vector3.zero;
                            effectGo.transform.localRotation = Quaternion.Euler(Vector3.zero);
                            // Deactivating and reactivating the instance fires its OnDisable and
                            // OnEnable again, so a reused pooled effect restarts instead of
                            // continuing from where it was.
                            effectGo.SetActive(false);
                            effectGo.SetActive(true);
                        }
                    }
                };
                // The flag is set before the asynchronous load is requested, so a repeat call made
                // before the callback runs does not request the effect a second time.
                LoadKey = true;  
                RENLABEX.Engine.ResourceManager.Instance.LoadResource(RENLABEX.Data.SourceData.Dict[EffectID].SourcePath,
                RENLABEX.Engine.ResourceManager.E_ResourcePersistType.NormalCache,
                aDRL, null, false, RENLABEX.Engine.ResourceManager.E_LoadPRI.UI);
              
            }
        }

        /// <summary>
        /// Only acts when LoadKey is set. It returns every child of trans to the pool, not just the
        /// effect, then releases the effect resource and clears the flag.
        /// </summary>
        public void RemoveUiEffect(int EffectID, Transform trans, ref bool LoadKey)
        {
            if (LoadKey)
            {
                if (RENLABEX.Data.SourceData.Dict.ContainsKey(EffectID))
                {
                    // Always takes child 0. Unparenting that child lowers childCount, which moves
                    // the loop on and finally ends it.
                    while (trans.childCount > 0)
                    {
                        Transform child = trans.GetChild(0);
                        if (null != child)
                        {
                            RENLABEX.Engine.ResourceManager.Instance.ReleasePooled(RENLABEX.Engine.ResourceManager.E_ResourceTag.None, child);
                            child.transform.parent = null;
                            child.gameObject.SetActive(false);
                        }
                    }
                    // The resource is released after the instances, and only when the id still
                    // exists in SourceData. LoadKey is cleared either way.
                    RENLABEX.Engine.ResourceManager.Instance.ReleaseResource(RENLABEX.Data.SourceData.Dict[EffectID].SourcePath);
                }
                LoadKey = false;
            }
        }
        /// <summary>
        /// Same checks as the id overload, but takes an already-resolved SourceData row.
        /// </summary>
        public bool SetIcon(UISprite aUISprite, RENLABEX.Data.SourceData aData, DelegateLoadFinish dl = null, bool bSetDefault = false)
        {
            if (null == aUISprite)
            {
                return false;
            }
            if (null == aData)
            {
                return false;
            }
            if (string.IsNullOrEmpty(aData.SourcePath))
            {
                return false;
            }
            return SetIcon(aUISprite, aData.SourcePath, dl, bSetDefault);
        }
        // 设置性别图标
        public bool SetSexIcon(UISprite aUISprite, E_Sex eSex, DelegateLoadFinish dl = null, bool bSetDefault = false)
        {

            // Maps boy and girl to their icon ids. Any other value leaves the id at 0, which loads
            // an icon only if SourceData has an entry for 0.
            int nIconId = 0;
            switch (eSex)
            {
                case E_Sex.E_Sex_Boy:
                    nIconId = 91202386;
                    break;
                case E_Sex.E_Sex_Girl:
                    nIconId = 91202387;
                    break;
                default:
                    break;
            }
            return SetIcon(aUISprite, nIconId, dl, bSetDefault);
        }

        /// <summary>
        /// Registers this panel's UIPanel list with the given designer; it does nothing when the
        /// list is empty or no designer is given.
        /// </summary>
        public void AddUiPanelByDesigner(NGUIDesignerBase aDesigner)
        {
            if (null != m_arrUIPanel && m_arrUIPanel.Length > 0 && null != aDesigner)
            {
                aDesigner.AddUIPanel(m_arrUIPanel);
            }
        }

        /// <summary>
        /// Counterpart of AddUiPanelByDesigner; it unregisters the same list.
        /// </summary>
        public void RemoveUiPanelByDesigner(NGUIDesignerBase aDesigner)
        {
            if (null != m_arrUIPanel && m_arrUIPanel.Length > 0 && null != aDesigner)
            {
                aDesigner.RemoveUIPanel(m_arrUIPanel);
            }
        }

        /// <summary>
        /// The lambda captures eQuality itself, so the clamp to Red in the NameBg case is what the
        /// lambda sees when it runs.
        /// </summary>
        public void SetPetQuality(UISprite icon, E_Quality eQuality, E_PetQualityState eState)
        {
            System.Action<int> action = (nId) =>
            {
                // The ids for the offset-based states count downward as quality rises. Quality
                // value 3 uses the base id unchanged, value 4 uses base minus 1, and value 2 uses
                // base plus 1.
                int offset = (int)eQuality - 3;
                nId = nId - offset;
                SetIcon(icon, nId);
            };
            switch (eState)
            {
                case E_PetQualityState.NameBg:
                    // Qualities at or above Bian share the Red name background, so their offset is
                    // computed from Red's value.
                    if ((int)eQuality >= (int)E_Quality.Bian)
                    {
                        eQuality = E_Quality.E_Quality_Red;
                    }
                    action.Invoke(91203383);
                    break;
                case E_PetQualityState.Bg:
                    // Green to Red share one background sprite and differ only in tint. Bian and
                    // Spec get their own sprites with a white tint, so the sprite shows untinted.
                    float gb_r = 0, gb_g = 0, gb_b = 0;
                    switch (eQuality)
                    {
                        case E_Quality.E_Quality_Green:
                            SetIcon(icon, 91203387);
                            gb_r = 92;
                            gb_g = 160;
                            gb_b = 80;
                            break;
                        case E_Quality.E_Quality_Blue:
                            SetIcon(icon, 91203387);
                            gb_r = 75;
                            gb_g = 132;
                            gb_b = 209;
                            break;
                        case E_Quality.E_Quality_Purple:
                            SetIcon(icon, 91203387);
                            gb_r = 163;
                            gb_g = 75;
                            gb_b = 209;
                            break;
                        case E_Quality.E_Quality_Orange:
                            SetIcon(icon, 91203387);
                            gb_r = 244;
                            gb_g = 134;
                            gb_b = 45;
                            break;
                        case E_Quality.E_Quality_Red:
                            SetIcon(icon, 91203387);
                            gb_r = 255;
                            gb_g = 27;
                            gb_b = 59;
                            break;
                        case E_Quality.Bian:
                            SetIcon(icon, 91205093);
                            gb_r = 255;
                            gb_g = 255;
                            gb_b = 255;
                            break;
                        case E_Quality.Spec:
                            SetIcon(icon, 91205094);
                            gb_r = 255;
                            gb_g = 255;
                            gb_b = 255;
                            break;
                    }
                    if (icon != null)
                    {
                        // The tint components are in the 0–255 range and are divided down to
                        // Unity's 0–1 range; for example 92/255 is about 0.36. A quality outside
                        // the listed cases tints the sprite black.
                        icon.color = new Color(gb_r / 255, gb_g / 255, gb_b / 255, 1);
                    }
                    break;
                case E_PetQualityState.QualityIcon:
                    // Bian and Spec have dedicated icons; every other quality uses the offset rule
                    // from the lambda.
                    if (eQuality == E_Quality.Bian)
                    {
                        SetIcon(icon, 91205073);
                    }
                    else if (eQuality == E_Quality.Spec)
                    {
                        SetIcon(icon, 91205074);
                    }
                    else
                    {
                        action.Invoke(91203379);
                    }
                    break;
                case E_PetQualityState.QualitySmallIcon:
                    if (eQuality == E_Quality.Bian)
                    {
                        SetIcon(icon, 91205073);
                    }
                    else if (eQuality == E_Quality.Spec)
                    {
                        SetIcon(icon, 91205074);
                    }
                    else
                    {
                        action.Invoke(91203457);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Panels call CommonDesigner's visibility helpers without the class name.
        /// </summary>
        protected static void SetObjectVisable(GameObject pObj, bool bVisable)
        {
            // Lets panels call CommonDesigner's visibility helper without writing the class name;
            // both overloads only forward their arguments.
            CommonDesigner.SetObjectVisable(pObj, bVisable);
        }

        protected static void SetObjectVisable(Component pObj, bool bVisable)
        {
            CommonDesigner.SetObjectVisable(pObj, bVisable);
        }

        /// <summary>
        /// Honor data ids start at 45000001 for level 1, so level 3 looks up 45000003. The icon id
        /// then depends on the career id.
        /// </summary>
        public bool SetHonorIconByID(UISprite aUiSprite, int nHonorLevel, int nCareerID)
        {
            if (null == aUiSprite)
            {
                return false;
            }

            RENLABEX.Data.HonorData aData = null;
            int nHonorId = nHonorLevel + 45000001 - 1;
            if (RENLABEX.Data.HonorData.Dict.TryGetValue(nHonorId, out aData))
            {
                if (null != aData)
                {
                    return SetIcon(aUiSprite, aData.GetParamByCareerID(nCareerID, RENLABEX.Data.HonorData.EHonorParamType.ICON_ID));
                }
            }

            // When no honor row exists, the sprite name is cleared so no previous honor icon stays
            // visible.
            aUiSprite.spriteName = string.Empty;
            return false;
        }//end SetHonorIconByID

        /// <summary>
        /// Same lookup as SetHonorIconByID, but the icon parameter is chosen by career type instead
        /// of career id.
        /// </summary>
        public bool SetHonorIconByType(UISprite aUiSprite, int nHonorLevel, int nCareerType)
        {
            if (null == aUiSprite)
            {
                return false;
            }

            RENLABEX.Data.HonorData aData = null;
            int nHonorId = nHonorLevel + 45000001 - 1;
            if (RENLABEX.Data.HonorData.Dict.TryGetValue(nHonorId, out aData))
            {
                if (null != aData)
                {
                    return SetIcon(aUiSprite, aData.GetParamByCareerType(nCareerType, RENLABEX.Data.HonorData.EHonorParamType.ICON_ID));
                }
            }

            aUiSprite.spriteName = string.Empty;
            return false;
        }
        /// <summary>
        /// 设置物品右上角标记
        /// </summary>
        /// <param name="aUiLabel">UILabel</param>
        /// <param name="aData"></param>
        /// <param name="dl"></param>
        /// <returns></returns>
        public bool SetItemCornerMark(UILabel aUiLabel, RENLABEX.Data.ItemBaseData aData, DelegateLoadFinish dl = null, bool bSetDefault = false)
        {
            // Only HorseSkin and HouseSkin items have a corner text. Every other type leaves the
            // label unchanged and returns false.
            if (null == aUiLabel || null == aData)
            {
                return false;
            }
            int nStrId = 0;
            switch ((EItemType)aData.type)
            {
                case EItemType.Goods:
                    break;
                case EItemType.QuickAttribute:
                    break;
                case EItemType.HorseBuff:
                    break;
                case EItemType.Compose:
                    break;
                case EItemType.OpenBox:
                    break;
                case EItemType.Mapi:
                    break;
                case EItemType.EquipmentMatrix:
                    break;
                case EItemType.RotaryPart:
                    break;
                case EItemType.HorseSkin:
                    nStrId = 90097110;
                    break;
                case EItemType.HouseSkin:
                    nStrId = 90097109;
                    break;
                case EItemType.ExpBook:
                    break;
                case EItemType.NewGift:
                    break;
                case EItemType.RechargeGuidance:
                    break;
                case EItemType.Required:
                    break;
                case EItemType.Advanced:
                    break;
                case EItemType.Certificate:
                    break;
                case EItemType.Mysterious:
                    break;
                case EItemType.Shaft:
                    break;
                case EItemType.Close:
                    break;
                case EItemType.EItemType_WEAPON:
                    break;
                case EItemType.WeaponStone:
                    break;
                case EItemType.SecondaryWeapon:
                    break;
                case EItemType.CostumesMinute:
                    break;
                default:
                    break;


            }
            if (0 == nStrId)
            {
                return false;
            }

            // The text is looked up by string id through CTools.
            aUiLabel.text = CTools.GetTextByStrID(nStrId);
            return true;
        }

        /// <summary>
        /// Achievement icons use the general quality icon mapping unchanged.
        /// </summary>
        public bool SetAchievementQualityIcon(UISprite aUISprite, int nQuality)
        {
            return SetQualityIcon(aUISprite, nQuality);
        }

        /// <summary>
        /// strIconPath is either a sprite name in the sprite's current atlas, or
        /// "atlasPrefab#spriteName", where the prefab path is relative to const_AtlasRootPath.
        /// </summary>
        public bool SetIcon(UISprite aUISprite, string strIconPath, DelegateLoadFinish dl = null, bool bSetDefault = false)
        {
            if (null == aUISprite || string.IsNullOrEmpty(strIconPath))
            {
                return false;
            }

            // Empty segments are dropped, so "a##b" still counts as two parts, while "a#b#c" has
            // three and is rejected.
            string[] arrPath = strIconPath.Split("#".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            if (null == arrPath)
            {
                return false;
            }

            UISpriteData aUISpriteData = null;
            // A bare sprite name succeeds only when the sprite already has an atlas that contains
            // that name. Nothing is loaded in this case.
            if (arrPath.Length == 1)
            {
                // 一个参数的情况下 自动在一个图集中寻找
                if (null != aUISprite.atlas)
                {
                    aUISpriteData = aUISprite.atlas.GetSprite(arrPath[0]);
                    if (null != aUISpriteData)
                    {
                        aUISprite.spriteName = arrPath[0];
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (arrPath.Length == 2)
            {
                string strPrefab = const_AtlasRootPath + arrPath[0];
                string strSpriteName = arrPath[1];
                // The name is written before the atlas loads. A later SetIcon call on the same
                // sprite overwrites it, and the callback uses this to ignore a load that has
                // become stale.
                aUISprite.spriteName = strSpriteName;

                BomberUiLogicBase.DelegateAssetLoaded aDA = (strResourcePath, objResource) =>
                {
                    if (null != objResource)
                    {
                        // 如果图片改变 就不设置图片了
                        if (aUISprite.spriteName != strSpriteName)
                        {
                            return;
                        }

                        // The loaded prefab must be a GameObject with a UIAtlas; the atlas is
                        // assigned first and the sprite name applied again on the new atlas.
                        aUISprite.atlas = (objResource as GameObject).GetComponent<UIAtlas>();
                        aUISprite.spriteName = strSpriteName;
                        if (null != dl)
                        {
                            dl.Invoke(aUISprite);
                        }
                        if (null != aUISprite && bSetDefault)
                        {
                            // With bSetDefault, the sprite is resized to the native size of its
                            // new sprite.
                            aUISprite.MakePixelPerfect();
                        }
                    }
                    else
                    {
                        LiteCommon.BLog.E("SetIcon Error "+strIconPath+"Can't Find Atlas Prefab");
                    }
                };

                // Without UiLogic no load is requested, yet the method still returns true after
                // the sprite name has been changed.
                if (null != UiLogic)
                {
                    UiLogic.GetAsset(strPrefab, aDA);
                }
            }
            else
            {
                return false;
            }

            // For the two-part form, true means the request was made; the atlas arrives later
            // through the callback.
            return true;
        }
        //激活界面
        public virtual void SetActive(bool _Active)
        {
            // Virtual so subclasses can add work around showing or hiding the whole panel.
            this.gameObject.SetActive(_Active);
        }
        // 根据品质设置图标, 1~8 通用品质
        public bool SetMountHoleQualityIcon(UISprite aSprite, int nQuality)
        {
            // Accepts quality 1 to 8 and rejects 0 and anything from 9 up. Quality 6 has its own
            // icon.
            if (null == aSprite)
            {
                return false;
            }

            if (0 == nQuality)
            {
                LiteCommon.BLog.E(" SetQualityIcon Error, the Quality Value Is <0> ");
                return false;
            }
            if (nQuality >= 9)
            {
                LiteCommon.BLog.E(" SetQualityIcon Error, the Quality Value Is <Max> ");
                return false;
            }
            if (
                nQuality == 6
                )
            {
                SetIcon(aSprite, 91203932);

            }
            else
            {
                // The other qualities map linearly: quality 1 gives 91202245 and quality 8 gives
                // 91202252.
                int nIconID = 91202244 + (nQuality);
                SetIcon(aSprite, nIconID);
            }
            return true;
        }

        // 根据品质设置图标, 1~8 通用品质
        public bool SetQualityIcon(UISprite aSprite, int nQuality)
        {
            if (null == aSprite)
            {
                return false;
            }

            if (0 == nQuality)
            {
                LiteCommon.BLog.E(" SetQualityIcon Error, the Quality Value Is <0> ");
                return false;
            }
            if (nQuality >= 9)
            {
                LiteCommon.BLog.E(" SetQualityIcon Error, the Quality Value Is <Max> ");
                return false;
            }
            // Quality 3 gives 91200603. The switch below replaces this id only when the quality's
            // value equals Bian or Spec.
            int nIconID = 91200600 + (nQuality);
            switch ((E_Quality)nQuality)
            {
                case E_Quality.Bian:
                    nIconID = 91204318;
                    break;
                case E_Quality.Spec:
                    nIconID = 91204319;
                    break;
                default:
                    break;
            }
            SetIcon(aSprite, nIconID);
            return true;
        }

        public bool SetQuickItemQuality(UISprite aSprite, int nQuality)
        {
            if (null == aSprite)
            {
                return false;
            }

            // This mapping is zero-based: it rejects -1 and anything from 8 up, and quality 0
            // gives 91202379.
            if (nQuality+1 == 0)
            {
                LiteCommon.BLog.E(" SetQualityIcon Error, the Quality Value Is <0> ");
                return false;
            }
            if (nQuality+1 >= 9)
            {
                LiteCommon.BLog.E(" SetQualityIcon Error, the Quality Value Is <Max> ");
                return false;
            }
            int nIconID = 91202379 + nQuality;
            switch ((E_Quality)nQuality)
            {
                case E_Quality.Bian:
                    nIconID = 91204325;
                    break;
                case E_Quality.Spec:
                    nIconID = 91204326;
                    break;
                default:
                    break;
            }
            SetIcon(aSprite, nIconID);
            return true;
        }

        protected bool SetTaskQualityIcon(UISprite aSprite, int nQuality)
        {
            if (null == aSprite)
            {
                return false;
            }

            // No range check here; any quality is added straight onto the base id, so quality 2
            // gives 91201195.
            SetIcon(aSprite, 91201193 + nQuality);
            return true;
        }
        //设置阵营相关
        public void SetCompIcon(UISprite uiSprComp, global::E_Camp eComp)
        {
            // Own and enemy camps show their icon. Neutral hides the sprite and leaves its icon
            // unchanged.
            if (null == uiSprComp)
            {
                return;
            }
            switch (eComp)
            {
                case E_Camp.my:
                    ToolsForUI.FastSetActive(uiSprComp, true);
                    SetIcon(uiSprComp, 91201106);
                    break;
                case E_Camp.enemy:
                    ToolsForUI.FastSetActive(uiSprComp, true);
                    SetIcon(uiSprComp, 91201105);
                    break;
                case E_Camp.neutral:
                    ToolsForUI.FastSetActive(uiSprComp, false);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 根据表情标签换表情
        /// </summary>
        /// <param name="strFace"></param>
        /// <param name="sprFace"></param>
        public void SetFaceSpriteByFaceString(string strFace, UISprite sprFace)
        {
            // The lookarounds capture only the digits inside braces, so "{7}" yields "7".
            string pattern = @"(?<=\{)\d+(?=\})";//提取{}内的数字
            MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(strFace, pattern);
            if (matches.Count > 0)
            {
                // Only the first tag is used, padded to three digits: "{7}" selects sprite
                // lt_bq_007 in the expression atlas. A string with no tag changes nothing.
                SetIcon(sprFace, String.Format("package_ui_Atlas_expression/ExpressionAtlas.prefab#lt_bq_{0}", matches[0].Value.PadLeft(3, '0')));
            }
        }
        /// <summary>
        /// 等级额外标签显示
        /// </summary>
        /// <param name="uiLevel"></param>
        /// <param name="nLevel"></param>
        /// <param name="bComparison">是否目标和自己做等级比较</param>
        /// <param name="strDissatisfyAddText">当条件不满足的时候额外显示的文本</param>
        /// <returns></returns>
        public bool SetNeedLevel(UILabel uiLevel, int nLevel, bool bComparison = false, string strDissatisfyAddText = null)
        {
            // Writes a level label. The label turns red when the comparison is requested and the
            // player's role fails it.
            if (null == uiLevel)
            {
                return false;
            }

            int nFulShowlevel = 0;
            string strColor = string.Empty;
            // Without comparison, or when the play module or role info is missing, no colour
            // prefix is added.
            if (bComparison)
            {
                RENLABEX.Game.CMoudlePlay aMoudlePlay = RENLABEX.Game.CGameMaster.Instance.MoudlePlay;
                if (null != aMoudlePlay && null != aMoudlePlay.RoleInfo)
                {
                    if (!aMoudlePlay.RoleInfo.ComparisonLevel(nLevel))
                    {
                        // NGUI colour markup: the text after this prefix renders red.
                        strColor = "[ff0000]";
                    }
                }
            }
            string strText = null;
            // GetPlayerLevel converts nLevel into nFulShowlevel and picks one of two text formats;
            // both formats receive the converted level.
            if (CommonLogicDesigner.GetPlayerLevel(nLevel, ref nFulShowlevel))
            {
                strText = strColor + CTools.GetTextByStrID(90094665, nFulShowlevel);
            }
            else
            {
                strText = strColor + CTools.GetTextByStrID(90094664, nFulShowlevel);
            }

            // The extra text is added only in the red, unmet case.
            if (!string.IsNullOrEmpty(strColor) && !string.IsNullOrEmpty(strDissatisfyAddText))
            {
                strText += strDissatisfyAddText;
            }

            uiLevel.text = strText;

            return true;
        }
        /// <summary>
        /// A panel shown as a second view never gets a blur background, because the background type
        /// is forced to None before base.Init runs.
        /// </summary>
        public override void Init()
        {
            if (m_bShowSecondView)
            {
                m_eBackgroundType = E_BackGroundType.None;
            }
            base.Init();
           
            // The order matters. The background is built first, then the tweens are reset to their
            // start without playing, so the panel does not show its final pose before ShowFinished
            // plays them.
            SetBlackGroundInfo();
            PlayEnterSceneTween(false);
            InitENterSceneEffect(true);
        }

        /// <summary>
        /// Hands each effect loader this panel's UiLogic before its Init, then sets its show
        /// switch.
        /// </summary>
        private void InitENterSceneEffect(bool bShowEffect)
        {
            if (m_arrUiEffect!=null)
            {
                for (int i = 0; i < m_arrUiEffect.Length; i++)
                {
                    if (m_arrUiEffect[i]!=null)
                    {
                        m_arrUiEffect[i].UiLogic = UiLogic;
                        m_arrUiEffect[i].Init();
                        m_arrUiEffect[i].SetUpEffectShowSwitch(bShowEffect);
                    }
                }
            }
          
        }
        /// <summary>
        /// Releases each configured effect loader; Release calls this before base.Release.
        /// </summary>
        private void ReleaseENterSceneEffect()
        {
            if (m_arrUiEffect != null)
            {
                for (int i = 0; i < m_arrUiEffect.Length; i++)
                {
                    if (null != m_arrUiEffect[i])
                    {
                        m_arrUiEffect[i].Release();
                    }
                }
            }
        }

        /// <summary>
        /// The enter tweens play only here, once showing has finished; Init only rewinds them.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            PlayEnterSceneTween();
        }
        //黑色背景
        public void SetBlackGroundInfo()
        {
            // Does nothing without UiLogic. Otherwise a background is built when a type other than
            // None is set or a black background is requested.
            if (null == UiLogic)
            {
                return;
            }

            if (E_BackGroundType.None != m_eBackgroundType || m_bShowBlackBackground)
            {
                // Any earlier background is removed first, so calling this again replaces the blur
                // panel instead of stacking a second one.
                if (null != m_uiSetBlurBackGroundPanel)
                {
                    UiLogic.RemovePanel(m_uiSetBlurBackGroundPanel.gameObject);
                    m_uiSetBlurBackGroundPanel = null;
                }

                // The cached collider belonged to the old blur panel, so it is dropped and
                // SetBackgroundType fetches or adds one on the new panel.
                if (null != m_UiCollider)
                {
                    m_UiCollider = null;
                }
                GameObject goBlue = UiLogic.GetBlurBackGround(transform);
                if (null != goBlue)
                {
                    m_uiSetBlurBackGroundPanel = goBlue.GetComponent<UiBlurBackGroundPanel>();
                    if (null != m_uiSetBlurBackGroundPanel)
                    {
                        m_uiSetBlurBackGroundPanel.Init();
                        // The blur panel is initialised and coloured before SetBackgroundType
                        // attaches its collider and click handler.
                        m_uiSetBlurBackGroundPanel.SetBlackBagColor(m_bShowBlackBackground, m_setColorA, m_ColorA);
                        SetBackgroundType();
                    }
                }
            }
          
           
        }
        //设置顶层界面点击空白地方点击事件
        public void SetBackgroundType()
        {
            // Needs a blur panel from SetBlackGroundInfo; before that it does nothing.
            if (null == m_uiSetBlurBackGroundPanel)
            {
                return;
            }
            switch (m_eBackgroundType)
            {
                case E_BackGroundType.Color:
                    // The collider is created once and reused. Its large size lets clicks anywhere
                    // around the panel hit the background.
                    if (null == m_UiCollider)
                    {
                        BoxCollider collider = ToolsForUI.GetComponentOrAdd<BoxCollider>(m_uiSetBlurBackGroundPanel.gameObject);
                        collider.size = new Vector3(2000, 2000, 1);
                        m_UiCollider = collider;
                    }
                    //忽略碰撞体的控制
                    m_UiCollider.enabled = true;
                    // Only Color mode wires the background click to ClickMyBack.
                    UIEventListener.Get(m_uiSetBlurBackGroundPanel.gameObject).onClick = ClickMyBack;
                    break;
                // Same full-size collider as Color, but no click handler is set here.
                case E_BackGroundType.ClickOffView:
                    if (null == m_UiCollider)
                    {
                        BoxCollider collider = ToolsForUI.GetComponentOrAdd<BoxCollider>(m_uiSetBlurBackGroundPanel.gameObject);
                        collider.size = new Vector3(2000, 2000, 1);
                        m_UiCollider = collider;
                    }
                    //忽略碰撞体的控制
                    m_UiCollider.enabled = true;
                    break;
                // Disables an existing collider so clicks pass through; no collider is added.
                case E_BackGroundType.None:
                    m_UiCollider = m_uiSetBlurBackGroundPanel.gameObject.GetComponent<BoxCollider>();
                    if (null != m_UiCollider)
                    {
                        m_UiCollider.enabled = false;
                    }
                    break;
                default:
                    break;
            }
        }
        //点击关闭当前界面
        protected virtual void ClickMyBack(GameObject go)
        {
            // Only a Color background closes the panel on click. Other types ignore the click even
            // if this handler were attached.
            if (E_BackGroundType.Color == m_eBackgroundType)
            {
                if (null != UiLogic)
                {
                    if (m_bPlayEndAnimate)
                    {
                        float fShowTime = 0;
                        // The close delay is the first tweener's duration; with no tweeners it is
                        // 0.
                        if (ArrTweener != null && ArrTweener.Count > 0)
                        {
                            fShowTime = ArrTweener[0].duration;
                        }

                        // The timer handle is kept in aInfo so that Close and Release can stop it.
                        aInfo = TimeCallBack.BeginForNormalCallBack(this, fShowTime, Close);
                        // Plays the enter tweens in reverse while the timer runs, then Close shuts
                        // the panel.
                        SetHideSceneTween(false);
                    }
                    else
                    {
                        // Without an end animation the panel closes at once.
                        UiLogic.Close();
                    }
                }
            }
        }
        //释放资源
        public override void Release()
        {
            //加载的资源清理掉
            for (int i = 0; i < allTheTexture2Ds_downland.Count; i++)
            {
                // Destroys every texture DownLoadTheTexture delivered; each appears once in the
                // list, so none is destroyed twice.
                Destroy(allTheTexture2Ds_downland[i]);
            }
            allTheTexture2Ds_downland.Clear();
            // Clearing the map also drops its references to UITextures; a load for a cleared
            // texture can still assign when it finishes.
            m_dicTextureRequestPath.Clear();
            //释放底图
            if (null != m_uiSetBlurBackGroundPanel)
            {
                if (null != this.m_UiCollider)
                {
                    m_UiCollider = null;
                }
                m_uiSetBlurBackGroundPanel.Release();
                // The click handler is detached so the released blur panel no longer calls back
                // into this panel.
                UIEventListener.Get(m_uiSetBlurBackGroundPanel.gameObject).onClick = null;
                m_uiSetBlurBackGroundPanel = null;
            }
            // Effects are released before base.Release. Any pending delayed close is stopped
            // afterwards, so Close cannot fire on a released panel.
            ReleaseENterSceneEffect();
            base.Release();
            if (null != aInfo)
            {
                TimeCallBack.Stop(aInfo);
                aInfo = null;
            }
        }

        /// <summary>
        /// When m_CacheScaleKey is set, a disabled panel immediately reactivates itself through
        /// SetActive.
        /// </summary>
        private void OnDisable()
        {
            if (m_CacheScaleKey)
            {
                SetActive(true);
            }
        }

        //=================================Private========================================//
        // 缓存的要加载的图集预制件路径
        private const string const_AtlasRootPath = "Assets/Source_UI/UISource/Source_Atlas/";

        // 记录是否操作了active
        private bool m_CacheScaleKey = false;

      
        /// <summary>
        /// Collider on the blur background that catches clicks outside the panel; it is cached by
        /// SetBackgroundType and cleared whenever the background changes.
        /// </summary>
        private Collider m_UiCollider;

        /// <summary>
        /// The current blur background panel; at most one is held at a time.
        /// </summary>
        private UiBlurBackGroundPanel m_uiSetBlurBackGroundPanel;

        /// <summary>
        /// Handle of the delayed close that ClickMyBack started; it is null when no close is
        /// pending.
        /// </summary>
        public TimeCallBack.CNormalCallBackInfo aInfo;

        /// <summary>
        /// Timer callback for the delayed close. It stops and clears the handle first, so a later
        /// Release does not stop it again, then closes through UiLogic.
        /// </summary>
        public void Close(object iTarget)
        {
            if (null != aInfo)
            {
                TimeCallBack.Stop(aInfo);
                aInfo = null;
            }

            if (null != UiLogic)
            {
                UiLogic.Close();
            }
        }
        /// <summary>
        /// 场景进入的时候的动画
        /// </summary>
        /// <param name="bPlay"></param>
        public virtual void PlayEnterSceneTween(bool bPlay = true)
        {
            // Each tweener is rewound to its start. With bPlay false it stays there, which is how
            // Init prepares the tweens before ShowFinished plays them.
            if (ArrTweener != null && ArrTweener.Count > 0)
            {
                for (int i = 0; i < ArrTweener.Count; i++)
                {
                    if (null != ArrTweener[i])
                    {
                        ArrTweener[i].ResetToBeginning();
                        if (bPlay)
                        {
                            ArrTweener[i].PlayForward();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 关掉界面的时候的动画
        /// </summary>
        /// <param name="bPlay"></param>
        public void SetHideSceneTween(bool bPlay = true)
        {
            // bPlay true replays the tweens forward from the start. bPlay false runs them backward
            // from where they are, which ClickMyBack uses as the closing animation.
            if (ArrTweener != null && ArrTweener.Count > 0)
            {
                for (int i = 0; i < ArrTweener.Count; i++)
                {
                    if (null != ArrTweener[i])
                    {
                        //将动画的开始设置为最后一帧 让动画反播
                        if (bPlay)
                        {
                            ArrTweener[i].ResetToBeginning();
                            ArrTweener[i].PlayForward();
                        }
                        else
                        {
                            ArrTweener[i].PlayReverse();
                        }

                    }
                }
            }
        }

        #endregion 
        // 加载界面进入
        public override void OnSelfEnterScene()
        {
        }
        /// <summary>
        /// Maps quality 2 to 8 to background icons, and quality 100 shares quality 6's icon. Any
        /// other value, including 0 and 1, gets the default background.
        /// </summary>
        public void SetQualityBgIcon(UISprite background, int quality)
        {
            if (background == null)
                return;
            switch (quality)
            {
                case 2:
                    this.SetIcon(background, 91202757);
                    break;
                case 3:
                    this.SetIcon(background, 91202758);
                    break;
                case 4:
                    this.SetIcon(background, 91202759);
                    break;
                case 5:
                    this.SetIcon(background, 91202760);
                    break;
                case 100:
                    this.SetIcon(background, 91202761);
                    break;
                case 6:
                    this.SetIcon(background, 91202761);
                    break;
                case 7:
                    this.SetIcon(background, 91204320);
                    break;
                case 8:
                    this.SetIcon(background, 91204321);
                    break;
                default:
                    this.SetIcon(background, 91202756);
                    break;
            }
        }
        // 根据品质设置图标, 1~8 通用品质
        public bool SetEquipItemQuality(UISprite aSprite, int nQuality)
        {
            if (null == aSprite)
            {
                return false;
            }

            // Zero-based like SetQuickItemQuality: it rejects -1 and anything from 8 up.
            if (nQuality + 1 == 0)
            {
                LiteCommon.BLog.E(" SetEquipItemQuality Error, the Quality Value Is <0> ");
                return false;
            }
            if (nQuality + 1 >= 9)
            {
                LiteCommon.BLog.E(" SetEquipItemQuality Error, the Quality Value Is <Max> ");
                return false;
            }
            // Quality 0 gives 91206235 and quality 7 gives 91206242. The switch replaces the id
            // only when the value equals Bian or Spec.
            int nIconID = 91206235 + nQuality;
            switch ((E_Quality)nQuality)
            {
                case E_Quality.Bian:
                    nIconID = 91206242;
                    break;
                case E_Quality.Spec:
                    nIconID = 91206243;
                    break;
                default:
                    break;
            }
            SetIcon(aSprite, nIconID);
            return true;
        }

        /// <summary>
        /// 装备标签
        /// </summary>
        public void SetEquipTag( UISprite m_uiSpriteTag, RENLABEX.Data.ItemBaseData item)
        {
            // The tag shows only for items of type 99 with a positive corner icon id. Otherwise it
            // is hidden, so a reused cell does not keep an old tag.
            if (m_uiSpriteTag == null)
                return;
            if (item == null || item.type != 99 || item.corner_icon_id <= 0)
            {
                CTools.SetActive(m_uiSpriteTag.gameObject, false);
                return;
            }
            CTools.SetActive(m_uiSpriteTag.gameObject, true);
            SetIcon(m_uiSpriteTag, item.corner_icon_id);
        }
    }
}
