/*
 * Base for one settings page. It holds the page root and the owning UiSettingLogic, switches the
 * root's visibility and sets NGUI sprite icons. The id overload looks up SourceData.SourcePath and
 * forwards it to the path overload. The path overload treats "sprite" as a name in the sprite's
 * current atlas and "atlas#sprite" as an atlas prefab under a fixed root, applied when the
 * asynchronous load returns. That load goes through the stored logic, so Init must run before such
 * calls. Subclasses supply Release.
 */
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public abstract class UiSettingBoardBase
    {
        /// <summary>
        /// An atlas path is this prefix plus the text before '#', with nothing appended:
        /// "Common#icon" loads the prefix followed by "Common".
        /// </summary>
        private const string const_AtlasRootPath = "Assets/Source_UI/UISource/Source_Atlas/";
        public Transform m_trsRoot;
        public UiSettingLogic m_iLogic;

        public virtual void Init(UiSettingLogic iLogic)
        {
            m_iLogic = iLogic;
        }

        public virtual void SetActive(bool bActive)
        {
            // The bool cast uses Unity's object check, so a destroyed root is skipped like a null
            // one.
            if ((bool)m_trsRoot)
            {
                m_trsRoot.gameObject.SetActive(bActive);
            }
        }
        /// <summary>
        /// 设置Icon
        /// </summary>
        /// <param name="nSourceDataId"></param>
        /// <param name="bSetDefault">是否重新设置下尺寸</param>
        public bool SetIcon(UISprite aUISprite, int nSourceDataId, bool bSetDefault = false)
        {
            if (null == aUISprite)
            {
                return false;
            }
            // Checking the key first keeps the indexer from throwing on an unknown id.
            if (!AData<SourceData>.Dict.ContainsKey(nSourceDataId))
            {
                return false;
            }
            SourceData aSourceData = AData<SourceData>.Dict[nSourceDataId];

            if (null == aSourceData)
            {
                return false;
            }

            if (string.IsNullOrEmpty(aSourceData.SourcePath))
            {
                return false;
            }

            return SetIcon(aUISprite, aSourceData.SourcePath, bSetDefault);
        }

        public bool SetIcon(UISprite aUISprite, string strIconPath, bool bSetDefault = false)
        {
            if (null == aUISprite || string.IsNullOrEmpty(strIconPath))
            {
                return false;
            }
            // RemoveEmptyEntries drops empty pieces: "#a" and "a#" both give one piece and count
            // as current-atlas names, while "a#b#c" gives three and fails.
            string[] arrSource = strIconPath.Split("#".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

            if (null == arrSource)
            {
                return false;
            }

            UISpriteData spriteData = null;

            //当前使用的图集
            if (arrSource.Length == 1)
            {
                // A single name succeeds only if the current atlas holds it; otherwise the sprite
                // is left untouched.
                if (aUISprite.atlas != null)
                {
                    spriteData = aUISprite.atlas.GetSprite(arrSource[0]);
                    if (spriteData != null)
                    {
                        aUISprite.spriteName = arrSource[0];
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
            else if (arrSource.Length == 2)
            {
                //非本图集资源
                string strAtlasPath = const_AtlasRootPath + arrSource[0];
                string strSetSpriteName = arrSource[1];
                
                // The name is set at once so the callback can tell whether a later call changed
                // it; a true result means the load was requested, not that it finished.
                aUISprite.spriteName = strSetSpriteName;

                //加载图集
                BomberUiLogicBase.DelegateAssetLoaded assetLoadedCallback = (strResourcePath, objResource) =>
                {
                    //如果加载出来就
                    if (objResource != null)
                    {
                        // Drops a stale result. Request "A#x" and then "B#y": when A's atlas
                        // arrives the name is already "y", so A is ignored.
                        if (aUISprite.spriteName != strSetSpriteName)
                        {
                            return;
                        }

                        // The loaded object must be a GameObject carrying a UIAtlas.
                        aUISprite.atlas = (objResource as GameObject).GetComponent<UIAtlas>();
                        aUISprite.spriteName = strSetSpriteName;

                        if (aUISprite != null)
                        {
                            // MakePixelPerfect resizes to the sprite's native size, and only once
                            // the atlas is applied.
                            if (bSetDefault)
                            {
                                aUISprite.MakePixelPerfect();
                            }
                        }
                    }
                    else
                    {
                        LiteCommon.BLog.E("SetIcon Error " + strIconPath + "Can't Find Atlas Prefab");
                    }
                };

                // Without a logic no load is requested, yet the name stays set and the method
                // still returns true.
                if (m_iLogic != null)
                {
                    m_iLogic.GetAsset(strAtlasPath, assetLoadedCallback);
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The designer calls this right after hiding the board, when switching pages and on its
        /// own Release.
        /// </summary>
        public abstract void Release();
    }
}
