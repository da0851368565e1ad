/*
 * Loads the effect for SourceDataId under this transform through EffectLoader, and raises
 * OnLoadedEvt from the load callback. IsLoaded becomes true as soon as a load starts, while
 * IsLoadFinished waits for the loader's Loaded flag.
 */
using UnityEngine;
using LiteCommon;

using RENLABEX.Engine;
using RENLABEX.Data;

public class MovieSpriteLoader : MovieSpriteLoaderBase
{
    protected EffectLoader effectLoader;

    public override void Load()
    {
        SourceData sd;
        // An unknown id loads nothing, so IsLoaded stays false and OnLoadedEvt never fires.
        if (SourceData.Dict.TryGetValue(this.SourceDataId, out sd))
        {
            this.effectLoader = EffectLoader.LoadEffect(sd, transform, OnLoaded);
        }
    }

    void OnLoaded(Transform trs, object[] prs)
    {
        if(this.OnLoadedEvt != null)
            this.OnLoadedEvt();
    }

    public override void Unload()
    {
        if (this.effectLoader != null)
        {
            EffectLoader.Restore(this.effectLoader);
            this.effectLoader = null;
        }
    }

    public override bool IsLoaded()
    {
        return this.effectLoader != null;
    }

    public override bool IsLoadFinished()
    {
        return this.effectLoader != null && this.effectLoader.Loaded;
    }
}
