/*
 * Stores a lightmap index and scale-offset for each listed renderer and writes them back when the
 * weather component is applied, then marks it completed.
 */
using UnityEngine;
using System;

namespace RENLABEX.Weather
{
    [Serializable]
    public class RenderInfo
    {
        public Renderer renderer;
        public int index;
        public Vector4 offset;
    }

    public class LightmapSerialize : WeatherCompBase
    {
        [SerializeField]
        private RenderInfo[] _infos;

        protected override void Apply()
        {
            base.Apply();

            for (int i = 0; i < _infos.Length; ++i)
            {
                // Unity's bool test on a Renderer is false for both unassigned and destroyed
                // renderers; statically batched renderers are skipped as well.
                if (_infos[i].renderer&&!_infos[i].renderer.isPartOfStaticBatch )
                {
                    _infos[i].renderer.lightmapIndex = _infos[i].index;
                    _infos[i].renderer.lightmapScaleOffset = _infos[i].offset;
                }
            }
            // Completion is set synchronously because nothing here waits on a load.
            Completed = true;
        }
        protected override void UnSet()
        {
            base.UnSet();
        }
    }
}
