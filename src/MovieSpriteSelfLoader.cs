/*
 * Loader that uses a copy of the player's own model when a movie session has a self player in its
 * world, and falls back to the base effect load for SourceDataId otherwise. The copy is parented
 * here with zero local position and rotation, unit scale and this object's layer.
 */
using System;
using UnityEngine;
using LiteCommon;

using RENLABEX.Engine;
using RENLABEX.Data;

public class MovieSpriteSelfLoader : MovieSpriteLoader
{
    CSpriteModel loadedSprite;

    public override void Load()
    {
        if (RENLABEX.Engine.Movie.MoviePlayerManager.Instance != null &&
            RENLABEX.Engine.Movie.MoviePlayerManager.Instance.MoudlePlay != null &&
            RENLABEX.Engine.Movie.MoviePlayerManager.Instance.MoudlePlay.World != null &&
            RENLABEX.Engine.Movie.MoviePlayerManager.Instance.MoudlePlay.World.Self != null)
        {
            this.loadedSprite = RENLABEX.Engine.Movie.MoviePlayerManager.Instance.GetPlayerSelfObjCopy();
            if (this.loadedSprite != null)
            {
                loadedSprite.ModelTransform.parent = transform;
                loadedSprite.ModelTransform.localPosition = new Vector3(0f, 0f, 0f);
                loadedSprite.ModelTransform.localEulerAngles = new Vector3(0f, 0f, 0f);
                loadedSprite.ModelTransform.localScale = Vector3.one;
                loadedSprite.ChangeLayer(gameObject.layer);
            }

            // OnLoadedEvt fires even when no copy was returned, so listeners should check
            // IsLoaded.
            if (this.OnLoadedEvt != null)
                this.OnLoadedEvt();
        }
        else
        {
            base.Load();
        }
    }

    public override void Unload()
    {
        if (this.loadedSprite != null)
        {
            // In play mode the model's own Destroy is used. In edit mode its HostModel is
            // destroyed immediately, because deferred Destroy cannot be used outside play mode.
            if (Application.isPlaying)
            {
                loadedSprite.Destroy();
            }
            else
            {
                DestroyImmediate(loadedSprite.HostModel);
            }
            this.loadedSprite = null;
        }
        // Also restores any effect that the fallback path loaded.
        base.Unload();
    }

    /// <summary>
    /// Both checks look only at the copy, so an effect loaded by the fallback path reports false
    /// here.
    /// </summary>
    public override bool IsLoaded()
    {
        return this.loadedSprite != null;
    }

    public override bool IsLoadFinished()
    {
        return (this.loadedSprite != null) && (this.loadedSprite.ModelTransform != null);
    }
}
