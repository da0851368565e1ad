/*
 * Shows one equipped-item slot and manages a pooled quality effect under uiQualityEffectPatent.
 * SetQualityEffect maps a quality value to an effect template ID, removes any current effect
 * through RemoveQualityEffect, and then starts a resource load in AddEffect. A load token shared
 * by these methods is bumped on every removal. A load callback that arrives after a newer
 * SetQualityEffect or a Release therefore frees its resource instead of attaching a stale effect.
 * Release, also run from OnDestroy, hides the lock and removes the effect.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiEquipedItem : UiItemCommonPanelBase
    {
	     public UISprite uiSpriteQuality;
        public UISprite uiSpriteIcon;
        public UISprite uiSpritePartIcon;
        public Transform uiQualityEffectPatent;
        public UISprite uiSpriteGuilig;
        public UILabel uiEquipBreakThroughLevl;
        public GameObject uiLockObj;
        public GameObject uiRedPoint;



        [BomberUiFieldEditor]
        public int nPosition;


        /// <summary>
        /// Quality value last applied, where -1 means none, so any quality other than -1 rebuilds
        /// the effect on the next SetQualityEffect call.
        /// </summary>
        private int qualityEffectLevel = -1;     
        private GameObject qualityEffectGo;

        /// <summary>
        /// Path of the loaded effect resource, set by the load callback so RemoveQualityEffect can
        /// release it.
        /// </summary>
        private string effectSourcePath;

        /// <summary>
        /// Incremented by each RemoveQualityEffect; a load callback compares it with the value
        /// captured when its load began.
        /// </summary>
        private int effectLoadToken;
      
        public void AddEffect(int EffectID,Transform aTransform)
        {
             GameObject goResult=null;

             // Only IDs present in the SourceData table start a load; unknown IDs add nothing.
             if (AData<SourceData>.Dict.ContainsKey(EffectID))
             {
                 // Captures the current token for the callback. Example: it captures 3, a removal
                 // before the callback makes the field 4, and the callback releases the resource
                 // and returns without attaching anything.
                 int nLoadToken = effectLoadToken;
                 ResourceManager.DelegateResourceLoaded aDelegateResourceLoaded=new ResourceManager.DelegateResourceLoaded((strResourcePath, objResource) =>
                 {
                     if (nLoadToken != effectLoadToken)
                     {
                         ResourceManager.Instance.ReleaseResource(strResourcePath);
                         return;
                     }

                     effectSourcePath=strResourcePath;

                     if (objResource != null)
                     {
                         // Takes an instance from the Effect pool under aTransform, then resets it
                         // to unit scale and zero local position and moves it to the parent's
                         // layer so it renders with the slot.
                         Transform aTransformObject = ResourceManager.Instance.GetPooled(strResourcePath,
                                                                                         ResourceManager.E_ResourceTag.Effect, Vector3.zero, Quaternion.identity,
                                                                                         aTransform);
                         if (aTransformObject != null)
                         {

                             goResult = aTransformObject.gameObject;

                             goResult.transform.parent = aTransform;
                             goResult.transform.localScale = Vector3.one;
                             goResult.transform.localPosition = Vector3.zero;

                             qualityEffectGo = goResult;

                             CEngineTools.ChangeLayer(aTransformObject, aTransform.gameObject.layer);
                         }
                     }
                 });

                 // If the callback runs after this call returns, the token check above is what
                 // keeps a superseded load from attaching.
                 ResourceManager.Instance.LoadResource(AData<SourceData>.Dict[EffectID].SourcePath,ResourceManager.E_ResourcePersistType.Steady,aDelegateResourceLoaded);
 
			 }
    
        }
        public void RemoveQualityEffect()
        {
            // Bumping the token first invalidates any pending load, even when no effect object
            // exists yet and the method returns early below.
            effectLoadToken++;
            qualityEffectLevel = -1;
            if (qualityEffectGo == null)
                return;
            // Returns the instance to the Effect pool, then releases the resource reference taken
            // when it was loaded.
            ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Effect, qualityEffectGo.transform);
           

            qualityEffectGo = null;

            if(effectSourcePath!=null)
            {
                ResourceManager.Instance.ReleaseResource(effectSourcePath);
            }

            qualityEffectLevel = -1;

            effectSourcePath = null;
        }
        public void SetQualityEffect(int qualityEnum)
        {
            // Same quality as last applied: the current effect is kept rather than reloaded.
            if(qualityEffectLevel==qualityEnum)
            {
                return;
            }

            int nEffectTemplateID = -1;

            // Only qualities 5 to 8 have an effect; any other value leaves -1, so the old effect
            // is removed and nothing is added.
            switch(qualityEnum)
            {
               case 5:
                   nEffectTemplateID = 91100993;
                   break;
              case 6:
                   nEffectTemplateID = 91100994;
                   break;
                case 7:
                   nEffectTemplateID = 91101621;
                   break;
                case 8:
                   nEffectTemplateID = 91101622;
                   break;
                default:
                   break;
            }


            RemoveQualityEffect();

            // Recorded after RemoveQualityEffect resets it to -1, so a repeat call with this value
            // hits the early return.
            qualityEffectLevel = qualityEnum;

            if(nEffectTemplateID!=-1)
            {
                this.AddEffect(nEffectTemplateID, uiQualityEffectPatent);
            }          
        }

        public void SetLockState(bool state)
        {
            CTools.SetActive(uiLockObj, state);
        }

        public void SetRedPoint(bool state)
        {
            CTools.SetActive(uiRedPoint, state);
        }
        public override void Release()
        {
        
            base.Release();

            SetLockState(false);

            RemoveQualityEffect();

        }

        void OnDestroy()
        {
            Release();
        }
    }
}
