/*
 * Binds an NGUI sprite to a SourceData entry by id, immediately on Awake and after end of frame on
 * each enable. When a parent panel with UI logic exists, it passes icon setting to that panel.
 * Otherwise it parses the source path itself, either as a sprite name in the current atlas or as
 * atlas#sprite, with the atlas loaded asynchronously. On disable or destroy, if there is no panel,
 * it clears the asset for the source path.
 */
using System.Collections;
using UnityEngine;
using LiteCommon.Coroutine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;

public class SpriteDataBinder : MonoBehaviour {

    public NGUIPanelBase spriteDesignerPanel;

	public UISprite bindSprite;

    public int sourceId;

    public void ReplaceCoroutine()
    {
        CoroutineManager.Instance.StartCoroutine(DoReplace());
    }

    IEnumerator DoReplace()
    {
        yield return new WaitForEndOfFrame();
        // Unity's bool test is false once this component has been destroyed during the frame wait,
        // so a destroyed binder skips the replace.
        if (this == true)
        {
            ReplaceNow();
        }
    }

	void Awake()
	{
        ReplaceNow();
	}

	void OnEnable()
	{
        ReplaceCoroutine();
	}

    public void ReplaceNow()
    {
		bindSprite = GetComponent<UISprite>();

		if (spriteDesignerPanel == null)
		{
			spriteDesignerPanel = GetComponentInParent<NGUIPanelBase>();
		}

        // Unknown ids return before any icon is set; the error is logged only in the editor.
        if (!AData<SourceData>.Dict.ContainsKey(sourceId))
        {
            if (Application.isEditor)
            {
                string aParentName = spriteDesignerPanel == null ? "没有panel" : spriteDesignerPanel.name;
                LiteCommon.BLog.E("Source表中不包含此id  id：" + sourceId + "      panel:" + aParentName + "     gameobject:" + this.gameObject.name);
            }
            return;
        }

        if (bindSprite == null)
        {
            return;
        }

        // A sourceId of zero or less matches neither branch, so nothing is set.
        if (bindSprite != null && sourceId > 0 && spriteDesignerPanel != null && spriteDesignerPanel.UiLogic != null)
        {
            spriteDesignerPanel.SetIcon(bindSprite, sourceId, null, false);
        }
        else if (bindSprite != null && sourceId > 0)
        {
            SourceData aSourceData = AData<SourceData>.Dict[sourceId];

            SetIcon(bindSprite, aSourceData.SourcePath);
        }
    }

    /// <summary>
    /// 从本地资源目录读取UI贴图
    /// </summary>
    void SetIcon(UISprite aUISprite, string strIconPath)
    {
        if (aUISprite == null || string.IsNullOrEmpty(strIconPath))
            return;

        // Example: "Common#icon_gold" splits into atlas "Common" and sprite "icon_gold";
        // RemoveEmptyEntries turns "#icon_gold" into one part, and three or more parts match
        // neither branch and change nothing.
        string[] aPath = strIconPath.Split("#".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        if (aPath == null)
            return;

        UISpriteData aSpriteData = null;

        if (aPath.Length == 1)
        {
            if (aUISprite.atlas != null)
            {
                aSpriteData = aUISprite.atlas.GetSprite(aPath[0]);

                // The sprite name changes only if the current atlas contains that sprite.
                if(aSpriteData != null)
                   aUISprite.spriteName = aPath[0];
				else
				    return;
            }
			else 
			    return;
        }else if (aPath.Length == 2)
        {
            const string const_AtlasRootPath = "Assets/Source_UI/UISource/Source_Atlas/";

			string strAtlanPrefabPath = const_AtlasRootPath + aPath[0];
			string strSpriteName = aPath[1];

			// The name is set before the atlas loads, and the callback compares against it, so
			// after a later SetIcon with another name this older load returns without touching the
			// atlas.
			aUISprite.spriteName = strSpriteName;

			CMoudlePlay.DelegateAssetLoaded aDelegateAssetLoaded = (string strResourcePath, Object objResource) => 
			{
				if (objResource != null)
				{
				    if (aUISprite.spriteName != strSpriteName)
				    {
				        return;
				    }

					aUISprite.atlas = (objResource as GameObject).GetComponent<UIAtlas>();

				    aUISprite.spriteName = strSpriteName;
				}else
				{
					LiteCommon.BLog.E("SetIcon Error " + strIconPath + "Can't Find Atlas Prefab");
				}
			};
            // With no play module nothing loads, and the sprite keeps the new name on its old
            // atlas.
            if(CGameMaster.Instance.MoudlePlay != null)
			    CGameMaster.Instance.MoudlePlay.GetAsset(strAtlanPrefabPath, aDelegateAssetLoaded);
        }
    }

	void OnDestroy()
	{
        ReleaseAtlas();
	}

	void OnDisable()
	{
        ReleaseAtlas();
	}

    void ReleaseAtlas()
    {
        // Runs on both disable and destroy, so destroying a disabled binder clears the same path
        // twice.
        if (spriteDesignerPanel == null)
        {
            SourceData aSource = null;

	        if(AData<SourceData>.Dict.TryGetValue(sourceId, out aSource))
	        {
			    CGameMaster.Instance.MoudlePlay.ClearSingleAsset(aSource.SourcePath); 
	        }
        }
    }

    public delegate void DelegateSpriteLoadFinish(int sourceId);

    public DelegateSpriteLoadFinish LoadFinishCallBack;
}
