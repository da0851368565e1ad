/*
 * Loads a link-line effect model and connects it between two sprites in either order. SetLink
 * applies its endpoints at once if the model is already loaded, otherwise OnModelLoaded applies
 * them when loading finishes. Unload clears the target before the base unload.
 */
using UnityEngine;

namespace RENLABEX.Game{
    using Engine;
    public class LinkLineEffectLoader:EffectLoader{
        public LinklineEffectInterface linkLine;
        private CSprite from,to;
        /// <summary>
        /// Tells a later model load that endpoints are waiting.
        /// </summary>
        private bool linkLineInited;
        public void SetLink(CSprite from,CSprite to) {
            this.from = from;
            this.to = to;
            linkLineInited = true;
            if(Loaded){
                linkLine.SetTarget(from,to);
            }
        }

        protected override void OnModelLoaded(Transform loadedObj) {
            base.OnModelLoaded(loadedObj);
            linkLine = loadedObj.GetComponent(typeof(LinklineEffectInterface)) as LinklineEffectInterface;
            if(linkLineInited){
                linkLine.SetTarget(from,to);
            }
        }

        public override void Unload() {
            if (linkLine != null) {
                linkLine.ClearTarget();
                linkLine = null;
            }
            base.Unload();
        }
    }
}
