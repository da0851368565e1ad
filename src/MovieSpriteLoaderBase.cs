/*
 * Contract for model loaders keyed by SourceDataId; they also run in edit mode and raise
 * OnLoadedEvt after loading.
 */
using System;
using UnityEngine;
using LiteCommon;

[ExecuteInEditMode]
public abstract class MovieSpriteLoaderBase : MonoBehaviour
{
    public Action OnLoadedEvt = null;

    [HeaderAttribute("加载模型Id")]
    public int SourceDataId = 0;

    public abstract void Load();

    public abstract void Unload();

    public abstract bool IsLoaded();

    public abstract bool IsLoadFinished();
}
