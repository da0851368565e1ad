/*
 * Attaches a pooled UI effect, chosen by an id in the SourceData table, under a mount point when
 * the object is enabled, and hands it back when the object is destroyed. If no mount point is set,
 * this GameObject is used. The bLoadEffect flag, passed by ref, lets a load happen at most once
 * until the matching removal, so disabling and re-enabling the object does not spawn a second
 * copy.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Engine;
using LiteCommon.Package;

namespace RENLABEX.Ui
{
    public class UiEffectLoad : MonoBehaviour 
    {
        [SerializeField,Header("Ui特效的ID")]
        int nEffectId;
        [SerializeField, Header("Ui特效的挂点（不挂默认是自己）")]
        GameObject traEffectPoint;

        bool bLoadEffect;

        void OnEnable()
        {
            if (traEffectPoint == null)
            {
                traEffectPoint = gameObject;
            }
            LoadUiEffect(nEffectId, traEffectPoint.transform, ref bLoadEffect);
        }

        void OnDestroy()
        {
            if (traEffectPoint == null)
            {
                traEffectPoint = gameObject;
            }
            RemoveUiEffect(nEffectId, traEffectPoint.transform, ref bLoadEffect);
        }

        public void LoadUiEffect(int EffectID, Transform trans, ref bool LoadKey)
        {
            // The flag is set before the asynchronous load is issued, so a second call while the
            // load is pending is ignored; an unknown id leaves the flag false and loads nothing.
            if (!LoadKey && AData<SourceData>.Dict.ContainsKey(EffectID))
            {
                ResourceManager.DelegateResourceLoaded iDel = (resourcePath, objFile) =>
                    {
                        if (objFile != null)
                        {
                            Transform addEffect = ResourceManager.Instance.GetPooled(resourcePath,
                            ResourceManager.E_ResourceTag.TAG_EFFECT, Vector3.zero, Quaternion.identity, trans, null);

                            if (addEffect != null)
                            {
                                GameObject tra = addEffect.gameObject;
                                CEngineTools.ChangeLayer(addEffect, trans.gameObject.layer);
                                tra.transform.localScale = Vector3.one;
                                tra.transform.localPosition = Vector3.zero;
                                tra.transform.localRotation = Quaternion.Euler(Vector3.zero);

                                // Toggling active makes the effect's components run OnDisable and
                                // OnEnable again after the effect has been reparented and reset.
                                tra.SetActive(false);
                                tra.SetActive(true);
                            }
                        }
                    };
                LoadKey = true;
                ResourceManager.Instance.LoadResource(AData<SourceData>.Dict[EffectID].SourcePath, ResourceManager.E_ResourcePersistType.PERSIST_SCRIPT,
                iDel, null, false, ResourceManager.E_LoadPRI.PRI_IMMEDIATE, false);
            }
        }
        public void RemoveUiEffect(int EffectID, Transform trans, ref bool LoadKey)
        {
            if (LoadKey)
            {
                if (AData<SourceData>.Dict.ContainsKey(EffectID))
                {
                    // Every child under trans is released to the effect pool, not only the one
                    // this script added; detaching each child lowers childCount, and that is what
                    // ends the loop.
                    while (trans.childCount > 0)
                    {
                        Transform child = trans.GetChild(0);
                        if (child != null)
                        {
                            ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.TAG_EFFECT, child);
                            child.transform.parent = null;
                            child.gameObject.SetActive(false);
                        }
                    }

                    ResourceManager.Instance.ReleaseResource(AData<SourceData>.Dict[EffectID].SourcePath);
                }
                // Cleared even when the id is missing from the table, so a later load can try
                // again.
                LoadKey = false;
            }
        }
    }
}
