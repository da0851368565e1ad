/*
 * A timeline global event that, when triggered, looks up sourceId in SourceData.Dict and passes
 * that entry's SourcePath to the CompLightMapManager singleton's SetLightMap. An unknown id or an
 * absent manager makes the trigger do nothing.
 */
using UnityEngine;
using CinemaDirector;
using RENLABEX.Engine;
using RENLABEX.Data;
using LiteExtra;

namespace CinemaDirector
{
    [CutsceneItem("Light", "Set Lightmap", CutsceneItemGenre.GlobalItem)]
    public class MovieSetLightmapEvent : CinemaGlobalEvent
    {
        public int sourceId = 0;
        /// <summary>
        /// Triggers the Cinema Director Event
        /// </summary>
        public override void Trigger()
        {
            SourceData aData = null;
            if (SourceData.Dict.TryGetValue(this.sourceId, out aData))
            {
                if (Singleton<CompLightMapManager>.Instance != null)
                {
                    Singleton<CompLightMapManager>.Instance.SetLightMap(aData.SourcePath, null);
                }
            }
        }
    }
}
